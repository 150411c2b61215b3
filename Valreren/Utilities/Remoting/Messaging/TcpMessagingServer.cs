using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Valreren.Utilities.Remoting.Messaging
{
	/// <summary>
	/// Listens for clients on the notification port and sends each message to every connected
	/// client. A client that goes away is dropped and reported as Disconnected (it closed) or Lost
	/// (a send to it failed, or did not complete within SendTimeout, so a client that takes no
	/// messages does not hold up the others).
	/// </summary>
	public class TcpMessagingServer : TcpMessagingManagerBase
	{
		private const int SendTimeout = 5000;

		private readonly TcpListener listener_;
		private readonly List<TcpClient> clients_ = new List<TcpClient>();

		public TcpMessagingServer(int port)
		{
			listener_ = new TcpListener(IPAddress.Any, port);
			listener_.Start();
			Thread acceptThread = new Thread(AcceptClients);
			acceptThread.IsBackground = true;
			acceptThread.Name = "TcpMessagingServer accept";
			acceptThread.Start();
		}

		public int ConnectionCount
		{
			get { lock (clients_) return clients_.Count; }
		}

		private void AcceptClients()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener_.AcceptTcpClient();
				}
				catch (Exception)
				{
					return; // the listener was stopped
				}
				client.SendTimeout = SendTimeout;
				int count;
				lock (clients_)
				{
					clients_.Add(client);
					count = clients_.Count;
				}
				Thread watchThread = new Thread(() => WatchClient(client));
				watchThread.IsBackground = true;
				watchThread.Name = "TcpMessagingServer client " + GetIP(client);
				watchThread.Start();
				OnConnectionStatusChanged(client, GetIP(client), ConnectionStatus.Connected, count);
			}
		}

		/// <summary>
		/// Clients send nothing, so a read ends only when the client closes the connection.
		/// </summary>
		private void WatchClient(TcpClient client)
		{
			string ip = GetIP(client);
			try
			{
				byte[] buffer = new byte[256];
				while (client.GetStream().Read(buffer, 0, buffer.Length) > 0)
				{
				}
			}
			catch (Exception)
			{
			}
			Drop(client, ip, ConnectionStatus.Disconnected);
		}

		private void Drop(TcpClient client, string ip, ConnectionStatus status)
		{
			int count;
			lock (clients_)
			{
				if (!clients_.Remove(client))
					return;
				count = clients_.Count;
			}
			client.Close();
			OnConnectionStatusChanged(client, ip, status, count);
		}

		public void Send<T>(T args) where T : EventArgs
		{
			byte[] message = Pack(args);
			List<TcpClient> lost = new List<TcpClient>();
			lock (clients_)
			{
				foreach (TcpClient client in clients_)
				{
					try
					{
						client.GetStream().Write(message, 0, message.Length);
					}
					catch (Exception)
					{
						lost.Add(client);
					}
				}
			}
			foreach (TcpClient client in lost)
				Drop(client, GetIP(client), ConnectionStatus.Lost);
		}

		public override void Dispose()
		{
			listener_.Stop();
			List<TcpClient> clients;
			lock (clients_)
			{
				clients = new List<TcpClient>(clients_);
				clients_.Clear();
			}
			foreach (TcpClient client in clients)
				client.Close();
		}
	}
}
