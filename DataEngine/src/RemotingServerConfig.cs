using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Valreren.Remoting.Configuration;
using Valreren.Utilities.Remoting.Messaging;

namespace Valreren.DataEngine
{
	/// <summary>
	/// The server's remoting configuration, named by the RemotingConfigurator setting. The brokers
	/// are the well-known services of the remoting section in app.config, keyed by their URI
	/// without ".rem"; change notifications go to the clients through a TcpMessagingServer on
	/// ClientNotificationPort, created before the first broker asks for it.
	/// </summary>
	public class RemotingServerConfig : RemotingConfigBase
	{
		private TcpMessagingServer messagingServer_;

		public override string Type
		{
			get { return GetType().ToString(); }
		}

		public override TcpMessagingManagerBase TcpMessagingManager
		{
			get { return messagingServer_; }
		}

		protected override void InternalConfigure()
		{
			messagingServer_ = new TcpMessagingServer(clientNotificationPort_);
			foreach (WellKnownServiceTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownServiceTypes())
				remotableObjects_[Path.GetFileNameWithoutExtension(entry.ObjectUri)] = entry;
		}

		/// <summary>
		/// The URL under which the server's own channel serves the broker, e.g.
		/// tcp://127.0.0.1:9500/AlarmBroker.rem.
		/// </summary>
		protected override string GetBrokerUrl(TypeEntry entry)
		{
			string objectUri = ((WellKnownServiceTypeEntry)entry).ObjectUri;
			return ChannelServices.RegisteredChannels.OfType<IChannelReceiver>().SelectMany(c => c.GetUrlsForUri(objectUri)).First();
		}

		protected override Type GetBrokerType(TypeEntry entry)
		{
			return ((WellKnownServiceTypeEntry)entry).ObjectType;
		}
	}
}
