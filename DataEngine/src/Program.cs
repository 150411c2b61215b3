using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JALBERIO.ValreRen.Options;
using Valreren.Business.PLS;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;

namespace Valreren.DataEngine
{
	/// <summary>
	/// The DataEngine server: serves the brokers over .NET Remoting and polls the reefers through
	/// the PLS. Runs until Ctrl+C.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The brokers in the order the in-process configuration creates them, with the GPRS broker
		/// before its first user, then the client registry, the container plan and the plug-in
		/// registry. Each is created by the remoting service that serves it, on the first call.
		/// </summary>
		private static readonly string[] BrokerNames =
		{
			"DigitalAndAnalogIOBroker", "StatisticsBroker", "SystemSettingsBroker", "RcEventLogBroker", "FourpoleBroker",
			"DanbussNodeBroker", "AlarmBroker", "LGPRSbroker", "ReeferContainerBroker", "FileServerBroker", "MonitorNodeBroker", "ContainerPlanBroker",
			"WebServiceClientBroker"
		};

		public static void Main()
		{
			// No licence ships: without a valid file the server runs in demo mode.
			OptionControl.Initialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\License.xml"));

			var brokers = new List<IBrokerBase>();
			foreach (string name in BrokerNames)
			{
				var broker = (IBrokerBase)RemotingConfigBase.Instance.GetBroker(name);
				broker.Initialize();
				brokers.Add(broker);
			}
			foreach (IBrokerBase broker in brokers)
				broker.AllBrokersCreated();
			foreach (IBrokerBase broker in brokers)
				broker.ReadyForClientConnect = true;

			PLSInterface.StartInterface();
			Console.WriteLine("DataEngine started");

			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();

			foreach (IBrokerBase broker in brokers)
			{
				broker.OnShutDown();
				broker.PersistToFile();
			}
			PLSInterface.StopInterface();
		}
	}
}
