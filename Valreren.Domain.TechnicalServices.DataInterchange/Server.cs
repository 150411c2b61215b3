using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Valreren.Domain.Protocol.Comspec;
using Valreren.Domain.Protocol.Comspec.Queues;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Foundation.LogHandling;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.DataInterchange
{
	/// <summary>
	/// The TCP server the planning system connects to. Each accepted connection gets its own
	/// clone of MessageHandler, made for the protocol version set when it connected.
	/// </summary>
	public class Server
	{
		public readonly EventDictionary<Guid, ConnectionState> connections = new EventDictionary<Guid, ConnectionState>();
		private readonly MessageHandler messageHandler;
		private TcpListener listener;

		public Server(ProtocolVersion protocolVersion, IPAddress ipAddress)
		{
			ProtocolVersion = protocolVersion;
			IPAddress = ipAddress;
			messageHandler = new MessageHandler(protocolVersion);
			messageHandler.PlanningMessageExchanged += messageHandler_PlanningMessageExchanged;
		}

		public event EventHandler Started;
		public event EventHandler Stopped;
		public event EventHandler<PlanningSystemEventArgs> PlanningMessageExchanged;

		public MessageHandler MessageHandler
		{
			get { return messageHandler; }
		}

		public ProtocolVersion ProtocolVersion { get; set; }

		/// <summary>
		/// The address to listen on; null listens on every address of this machine.
		/// </summary>
		public IPAddress IPAddress { get; set; }

		public int Port { get; set; }

		/// <summary>
		/// Connections beyond this number are closed as soon as they are accepted; 0 sets no limit.
		/// </summary>
		public int MaxConnections { get; set; }

		public int CurrentConnections
		{
			get { lock (connections) return connections.Count; }
		}

		public void Start()
		{
			listener = new TcpListener(IPAddress ?? IPAddress.Any, Port);
			listener.Start();
			listener.BeginAcceptSocket(EndAccept, listener);
			if (Started != null)
				Started(this, EventArgs.Empty);
		}

		public void Stop()
		{
			if (listener == null)
				return;
			listener.Stop();
			listener = null;
			ConnectionState[] all;
			lock (connections)
			{
				all = connections.Values.ToArray();
				connections.Clear();
			}
			foreach (ConnectionState state in all)
				Close(state);
			if (Stopped != null)
				Stopped(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sends the message to the connection its ClientId names, or to every connection when
		/// ClientId is Guid.Empty.
		/// </summary>
		public void SendMessage(IPlanningInterfaceMessage message)
		{
			ConnectionState[] targets;
			lock (connections)
				targets = connections.Values.Where(c => message.ClientId == Guid.Empty || message.ClientId == c.Id).ToArray();
			foreach (ConnectionState state in targets)
			{
				MessageHandler provider = (MessageHandler)state.provider;
				state.provider.BeginSendPackage(PackageBuilder.BuildPackage(message, provider.ProtocolVersion, state.RemoteEndPoint));
			}
		}

		private void EndAccept(IAsyncResult ar)
		{
			TcpListener acceptedOn = (TcpListener)ar.AsyncState;
			Socket socket;
			try
			{
				socket = acceptedOn.EndAcceptSocket(ar);
			}
			catch (Exception)
			{
				// The listener was stopped.
				return;
			}
			bool listening = acceptedOn == listener;
			try
			{
				if (listening)
					acceptedOn.BeginAcceptSocket(EndAccept, acceptedOn);
			}
			catch (Exception)
			{
				listening = false;
			}
			if (!listening)
			{
				// The listener was stopped meanwhile.
				socket.Close();
				return;
			}

			if (MaxConnections > 0 && CurrentConnections >= MaxConnections)
			{
				UniLog.Write(this, "Connection from " + socket.RemoteEndPoint + " refused: " + MaxConnections + " connections already", LogLevel.Warning);
				socket.Close();
				return;
			}
			ConnectionState state = new ConnectionState(this, socket, messageHandler.Clone(ProtocolVersion));
			lock (connections)
				connections.Add(state.Id, state);
			state.provider.OnAcceptConnection(state);
			BeginReceive(state);
		}

		private void BeginReceive(ConnectionState state)
		{
			try
			{
				state.socket.BeginReceive(state.receiveBuffer, 0, state.receiveBuffer.Length, SocketFlags.None, EndReceive, state);
			}
			catch (Exception)
			{
				DropConnection(state);
			}
		}

		private void EndReceive(IAsyncResult ar)
		{
			ConnectionState state = (ConnectionState)ar.AsyncState;
			int count;
			try
			{
				count = state.socket.EndReceive(ar);
			}
			catch (Exception)
			{
				count = 0;
			}
			if (count == 0)
			{
				DropConnection(state);
				return;
			}
			state.Append(count);
			try
			{
				state.provider.OnReceiveData(state);
			}
			catch (Exception ex)
			{
				UniLog.Write(this, "Data from " + state.RemoteEndPoint + " not handled: " + ex.Message, LogLevel.Error);
				DropConnection(state);
				return;
			}
			BeginReceive(state);
		}

		internal void DropConnection(ConnectionState state)
		{
			bool removed;
			lock (connections)
			{
				removed = connections.ContainsKey(state.Id);
				if (removed)
					connections.Remove(state.Id);
			}
			if (removed)
				Close(state);
		}

		private static void Close(ConnectionState state)
		{
			state.provider.OnDropConnection(state);
			try
			{
				state.socket.Close();
			}
			catch (Exception)
			{
			}
		}

		private void messageHandler_PlanningMessageExchanged(object sender, PlanningSystemEventArgs e)
		{
			UniLog.Write(this, e.ToString(), LogLevel.Info);
			if (PlanningMessageExchanged != null)
				PlanningMessageExchanged(this, e);
		}
	}
}
