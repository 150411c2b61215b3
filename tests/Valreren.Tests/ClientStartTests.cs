using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelnoRen.Views;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Xunit;

namespace Valreren.Tests
{
	/// <summary>The monitor's start against the started PLS stand-in and DataEngine, as its README command runs it.</summary>
	public class ClientStartTests : IClassFixture<ServerFixture>
	{
		private readonly ServerFixture server_;

		public ClientStartTests(ServerFixture server)
		{
			server_ = server;
		}

		/// <summary>
		/// A home of its own whose (Mono file) registry already holds the monitor's name, so the start
		/// does not ask for one; SKIPPROMPTS passes the version prompt and the demo dialog.
		/// </summary>
		private static string HomeWithMonitorName(string name)
		{
			string home = ProgramRunner.NewTempFolder();
			string key = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "valreren", "valreren6", "monitor");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"UniqueName\" type=\"string\">" + name + "</value></values>");
			return home;
		}

		[Fact]
		public void MonitorConnectsAndIsOnlineAsAMonitorNodeOfTheServer()
		{
			var environment = new Dictionary<string, string> { { "MONO_IOMAP", "all" }, { "HOME", HomeWithMonitorName("Start test PC") } };
			using (var monitor = ProgramRunner.Start("BelnoRen", "SKIPPROMPTS", environment))
			{
				monitor.OutputDataReceived += (sender, e) => { };
				monitor.ErrorDataReceived += (sender, e) => { };
				monitor.BeginOutputReadLine();
				monitor.BeginErrorReadLine();
				var nodes = server_.Broker<IMonitorNodeBroker>("MonitorNodeBroker");
				bool online = ServerFixture.WaitFor(() => nodes.GetAll().Any(n => n.UserDecidedNamePart == "Start test PC" && n.OnlineState == MonitorNodeStates.Online), 90);
				monitor.Kill();
				monitor.WaitForExit(10000);
				Assert.True(online, "The monitor did not register as an online monitor node");
			}
		}

		[Fact]
		public void DemoLicenceDataSetTheServersLimitsInDemoMode()
		{
			ClientDomain.Run<ClientStartScreens, bool>(client => client.SetDemoLicenceData(5, 250));
			var settings = server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker");
			Assert.Equal(5, settings.MaxNumberOfMonitors);
			Assert.Equal(250, settings.MaxNumberOfReefers);
		}

		[Fact]
		public void DigitalIoSimulationTogglesTheServersInputAndShowsIt()
		{
			Assert.True(ClientDomain.Run<ClientStartScreens, bool>(client => client.ToggleDigitalInput(2)), "The simulation does not show input 2 set");
			var channels = server_.Broker<IDigitalAndAnalogIOBroker>("DigitalAndAnalogIOBroker").GetAll();
			Assert.True(channels.Single(c => c.ModuleID.Contains("Input") && c.ChannelNumber == 2).ChannelState);
		}
	}

	/// <summary>The monitor's demo-licence and digital I/O simulation dialogs, run in the client's domain on a UI thread of their own.</summary>
	public class ClientStartScreens : MarshalByRefObject
	{
		/// <summary>Toggles the input in the simulation dialog; true once the dialog shows it set (the server's change came back).</summary>
		public bool ToggleDigitalInput(int channel)
		{
			return ClientDomain.OnUiThread(() =>
			{
				using (var simulation = new DigitalIOsimulation(true))
				{
					simulation.Show();
					var state = (DevExpress.XtraEditors.CheckEdit)simulation.Controls.Find("chkDigInState" + channel, true).Single();
					((Button)simulation.Controls.Find("cmdDigInToggle" + channel, true).Single()).PerformClick();
					return ClientDomain.PumpUntil(() => state.Checked, 20);
				}
			});
		}

		public bool SetDemoLicenceData(int monitors, int reefers)
		{
			return ClientDomain.OnUiThread(() =>
			{
				using (var form = new DemoSetLicenseData(RemotingConfigBase.Instance.GetBroker<ISystemSettingsBroker, ISystemSettings>()))
				{
					form.Show();
					var limits = form.Controls.OfType<NumericUpDown>().ToList();
					limits[0].Value = monitors;
					limits[1].Value = reefers;
					((Button)form.AcceptButton).PerformClick();
					return true;
				}
			});
		}
	}
}
