using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Valreren.Utilities.Events;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;

namespace Valreren.Utilities.Remoting.Messaging
{
	/// <summary>
	/// Receives the server's messages and calls the handlers added for each message's type. One
	/// thread reads into a FloodingBuffer, another hands the messages on, so a slow handler does
	/// not hold up the line. A connection that ends without Disconnect is reported as Lost.
	/// </summary>
	public class TcpMessagingClient : TcpMessagingManagerBase
	{
		private static readonly object EndOfConnection = new object();

		private readonly string serverName_;
		private readonly int port_;
		private readonly bool enableClientUpdates_;
		private readonly IPAddress[] addresses_;
		private readonly Dictionary<Type, List<EventState<Delegate>>> handlers_ = new Dictionary<Type, List<EventState<Delegate>>>();
		private TcpClient client_;
		private FloodingBuffer buffer_ = new FloodingBuffer();
		private volatile bool connected_;

		/// <param name="enableClientUpdates">false: the client connects but hands no message on</param>
		public TcpMessagingClient(string serverName, int port, bool enableClientUpdates)
		{
			serverName_ = serverName;
			port_ = port;
			enableClientUpdates_ = enableClientUpdates;
			try
			{
				addresses_ = Dns.GetHostAddresses(serverName);
			}
			catch (Exception)
			{
				addresses_ = new IPAddress[0];
			}
		}

		public string ServerName
		{
			get { return serverName_; }
		}

		public bool ServerResolved
		{
			get { return addresses_.Length > 0; }
		}

		public bool IsConnected
		{
			get { return connected_; }
		}

		public bool IsFlooded
		{
			get { return buffer_.BufferLevelHigh; }
		}

		/// <summary>
		/// Throws when the server cannot be reached.
		/// </summary>
		public void Connect()
		{
			if (connected_)
				return;
			TcpClient client = null;
			foreach (IPAddress address in addresses_)
			{
				client = new TcpClient(address.AddressFamily);
				try
				{
					client.Connect(address, port_);
					break;
				}
				catch (SocketException)
				{
					client.Close();
					client = null;
					if (address == addresses_[addresses_.Length - 1])
						throw;
				}
			}
			FloodingBuffer buffer = new FloodingBuffer();
			client_ = client;
			buffer_ = buffer;
			connected_ = true;

			Thread readThread = new Thread(() => Read(client, buffer));
			readThread.IsBackground = true;
			readThread.Name = "TcpMessagingClient read";
			readThread.Start();
			Thread dispatchThread = new Thread(() => Dispatch(buffer));
			dispatchThread.IsBackground = true;
			dispatchThread.Name = "TcpMessagingClient dispatch";
			dispatchThread.Start();

			OnConnectionStatusChanged(client, GetIP(client), ConnectionStatus.Connected, 1);
		}

		public void Disconnect()
		{
			TcpClient client = client_;
			if (!connected_ || client == null)
				return;
			connected_ = false;
			client_ = null;
			string ip = GetIP(client);
			client.Close();
			OnConnectionStatusChanged(client, ip, ConnectionStatus.Closed, 0);
		}

		private void Read(TcpClient client, FloodingBuffer buffer)
		{
			string ip = GetIP(client);
			try
			{
				EventArgs message;
				while ((message = ReadMessage(client.GetStream())) != null)
					buffer.Enqueue(message);
			}
			catch (Exception)
			{
				// closed by Disconnect, or the line broke
			}
			buffer.Enqueue(EndOfConnection);
			if (client_ == client)
			{
				connected_ = false;
				client_ = null;
				client.Close();
				OnConnectionStatusChanged(client, ip, ConnectionStatus.Lost, 0);
			}
		}

		private void Dispatch(FloodingBuffer buffer)
		{
			object message;
			while ((message = buffer.Dequeue()) != EndOfConnection)
			{
				if (enableClientUpdates_)
					Dispatch((EventArgs)message);
			}
		}

		private void Dispatch(EventArgs message)
		{
			List<EventState<Delegate>> handlers;
			lock (handlers_)
			{
				if (!handlers_.TryGetValue(message.GetType(), out handlers))
					return;
				handlers = new List<EventState<Delegate>>(handlers);
			}
			foreach (EventState<Delegate> state in handlers)
			{
				if (state.Suspended)
					continue;
				try
				{
					state.Handler.DynamicInvoke(this, message);
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex, ValreRenCategory.BusinessLogicRemoting);
				}
			}
		}

		public void AddHandler<T>(EventHandler<T> handler) where T : EventArgs
		{
			lock (handlers_)
			{
				if (!handlers_.ContainsKey(typeof(T)))
					handlers_[typeof(T)] = new List<EventState<Delegate>>();
				handlers_[typeof(T)].Add(new EventState<Delegate>(handler, false));
			}
		}

		/// <summary>
		/// Removes the owner's handlers of messages of type T.
		/// </summary>
		public void RemoveHandler<T>(object owner) where T : EventArgs
		{
			lock (handlers_)
			{
				if (handlers_.ContainsKey(typeof(T)))
					handlers_[typeof(T)].RemoveAll(state => state.Handler.Target == owner);
			}
		}

		public void SuspendEvents<T>(object owner) where T : EventArgs
		{
			SetSuspended<T>(owner, true);
		}

		public void ResumeEvents<T>(object owner) where T : EventArgs
		{
			SetSuspended<T>(owner, false);
		}

		private void SetSuspended<T>(object owner, bool suspended)
		{
			lock (handlers_)
			{
				if (handlers_.ContainsKey(typeof(T)))
					foreach (EventState<Delegate> state in handlers_[typeof(T)])
						if (state.Handler.Target == owner)
							state.Suspended = suspended;
			}
		}

		public override void Dispose()
		{
			Disconnect();
		}
	}
}
