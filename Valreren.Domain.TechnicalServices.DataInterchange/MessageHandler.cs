using System;
using Valreren.Domain.Protocol.Comspec;
using Valreren.Domain.Protocol.Comspec.Messages;
using Valreren.Domain.Protocol.Comspec.Queues;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Foundation.LogHandling;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.DataInterchange
{
	/// <summary>
	/// Reads the planning system's packages from a connection and hands the messages to the
	/// business layer; writes the packages the server sends. The server's own handler holds the
	/// events and the incoming queue; each connection works through a clone of it. Messages from
	/// all connections are handled one at a time, in the order they arrived.
	/// </summary>
	public class MessageHandler : IServiceProvider
	{
		public delegate void MessageRecievedHandler<TMessage>(MessageHandler handler, TMessage message);

		public event MessageRecievedHandler<IReeferDataMessage> OnDataMessageRecieved;
		public event MessageRecievedHandler<IReeferDeleteMessage> OnDeleteMessageRecieved;
		public event MessageRecievedHandler<IReeferChangeKeyMessage> OnKeyChangeMessageRecieved;
		public event MessageRecievedHandler<IReeferMonitorRequestMessage> OnMonitorRequestMessageRecieved;
		public event EventHandler<PlanningSystemEventArgs> PlanningMessageExchanged;

		/// <summary>
		/// Header bytes: 0-1 hold the package length, header included.
		/// </summary>
		private const int headerLength = 10;

		private readonly MessageHandler root;
		private readonly IncomingQueue incoming;
		private bool handling;
		private ConnectionState connection;

		public MessageHandler(ProtocolVersion protocolVersion)
		{
			root = this;
			ProtocolVersion = protocolVersion;
			incoming = new IncomingQueue();
		}

		private MessageHandler(MessageHandler root, ProtocolVersion protocolVersion)
		{
			this.root = root;
			ProtocolVersion = protocolVersion;
		}

		public ProtocolVersion ProtocolVersion { get; private set; }

		public IServiceProvider Clone(ProtocolVersion protocolVersion)
		{
			return new MessageHandler(root, protocolVersion);
		}

		public void OnAcceptConnection(ConnectionState state)
		{
			connection = state;
		}

		public void OnDropConnection(ConnectionState state)
		{
			connection = null;
		}

		/// <summary>
		/// Takes every complete package received so far. A length field shorter than the header
		/// means the stream is out of step, and the connection is closed.
		/// </summary>
		public void OnReceiveData(ConnectionState state)
		{
			while (state.AvailableData >= 2)
			{
				byte[] lengthBytes = state.Peek(2);
				int length = lengthBytes[0] * 256 + lengthBytes[1];
				if (length < headerLength)
				{
					UniLog.Write(this, "Package length " + length + " from " + state.RemoteEndPoint + ": connection closed", LogLevel.Error);
					state.EndConnection();
					return;
				}
				if (state.AvailableData < length)
					return;
				Package package = new Package(state.Read(length), state.RemoteEndPoint, ProtocolVersion);
				IReeferMessage message;
				try
				{
					message = package.ReeferMessage;
				}
				catch (Exception ex)
				{
					UniLog.Write(this, "Package " + package.MessageType + " from " + state.RemoteEndPoint + " not read: " + ex.Message, LogLevel.Error);
					continue;
				}
				if (message == null)
					continue;
				message.ClientId = state.Id;
				root.OnExchanged(package.MessageType, message, false);
				root.Enqueue(message);
			}
		}

		public void BeginSendPackage(Package p)
		{
			ConnectionState state = connection;
			if (state == null)
				return;
			state.Write(p.RawData);
			root.OnExchanged(p.MessageType, p.ReeferMessage, true);
		}

		private void Enqueue(IReeferMessage message)
		{
			lock (incoming)
			{
				incoming.Enqueue(message);
				if (handling)
					return;
				handling = true;
			}
			while (true)
			{
				IReeferMessage next;
				lock (incoming)
				{
					if (incoming.Count == 0)
					{
						handling = false;
						return;
					}
					next = incoming.Dequeue();
				}
				try
				{
					Dispatch(next);
				}
				catch (Exception ex)
				{
					UniLog.Write(this, "Handling " + next.GetType().Name + " failed: " + ex, LogLevel.Error);
				}
			}
		}

		private void Dispatch(IReeferMessage message)
		{
			if (message is IReeferDataMessage)
			{
				if (OnDataMessageRecieved != null)
					OnDataMessageRecieved(this, (IReeferDataMessage)message);
			}
			else if (message is IReeferDeleteMessage)
			{
				if (OnDeleteMessageRecieved != null)
					OnDeleteMessageRecieved(this, (IReeferDeleteMessage)message);
			}
			else if (message is IReeferChangeKeyMessage)
			{
				if (OnKeyChangeMessageRecieved != null)
					OnKeyChangeMessageRecieved(this, (IReeferChangeKeyMessage)message);
			}
			else if (message is IReeferMonitorRequestMessage)
			{
				if (OnMonitorRequestMessageRecieved != null)
					OnMonitorRequestMessageRecieved(this, (IReeferMonitorRequestMessage)message);
			}
		}

		private void OnExchanged(MessageType type, IReeferMessage message, bool tx)
		{
			if (PlanningMessageExchanged == null)
				return;
			PlanningSystemEventArgs args = new PlanningSystemEventArgs
			{
				Tx = tx,
				MessageType = ToPlanningSystemMessageType(type),
				TimeOfAct = message != null ? message.TimeOfActivity : DateTime.MinValue,
				ContID = message != null ? IdentText(message.Ident) : "",
				ContID2 = message is IReeferChangeKeyMessage ? IdentText(((IReeferChangeKeyMessage)message).NewIdent) : "",
				Location = message is IReeferDataMessage && ((IReeferDataMessage)message).Location != null ? ((IReeferDataMessage)message).Location.YardLocation.Trim() : ""
			};
			PlanningMessageExchanged(this, args);
		}

		private static string IdentText(IIdent ident)
		{
			return ident == null ? "" : ((ident.Prefix ?? "") + (ident.Number ?? "")).Trim();
		}

		private static PlanningSystemMessageType ToPlanningSystemMessageType(MessageType type)
		{
			switch (type)
			{
				case MessageType.Initialize: return PlanningSystemMessageType.Initialize;
				case MessageType.ImAlive: return PlanningSystemMessageType.Alive;
				case MessageType.ReeferData: return PlanningSystemMessageType.ReeferData;
				case MessageType.ReeferDelete: return PlanningSystemMessageType.ReeferDelete;
				case MessageType.ReeferKeyChange: return PlanningSystemMessageType.ReeferKeyChange;
				case MessageType.ReeferMonitor: return PlanningSystemMessageType.ReeferMonitor;
				case MessageType.ReloadAllReeferData: return PlanningSystemMessageType.RecallAllReeferData;
				case MessageType.ReeferMonitorRequest: return PlanningSystemMessageType.ReeferMonitorRequest;
				default: return PlanningSystemMessageType.Unknown;
			}
		}
	}
}
