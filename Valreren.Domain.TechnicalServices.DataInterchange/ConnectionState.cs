using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Valreren.Domain.TechnicalServices.DataInterchange
{
	/// <summary>
	/// One planning system connection: its socket, the service provider that reads and writes its
	/// packages, and the bytes received and not yet read.
	/// </summary>
	public class ConnectionState
	{
		internal readonly Socket socket;
		internal readonly IServiceProvider provider;
		internal readonly byte[] receiveBuffer = new byte[4096];
		private readonly Server server;
		private readonly List<byte> received = new List<byte>();

		internal ConnectionState(Server server, Socket socket, IServiceProvider provider)
		{
			this.server = server;
			this.socket = socket;
			this.provider = provider;
			Id = Guid.NewGuid();
			RemoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;
		}

		/// <summary>
		/// The key of this connection in the server's connections; messages received on it carry
		/// it as ClientId.
		/// </summary>
		public Guid Id { get; private set; }

		public IPEndPoint RemoteEndPoint { get; private set; }

		public int AvailableData
		{
			get { lock (received) return received.Count; }
		}

		/// <summary>
		/// The next count bytes, left in place.
		/// </summary>
		public byte[] Peek(int count)
		{
			lock (received)
				return received.GetRange(0, count).ToArray();
		}

		public byte[] Read(int count)
		{
			lock (received)
			{
				byte[] bytes = received.GetRange(0, count).ToArray();
				received.RemoveRange(0, count);
				return bytes;
			}
		}

		internal void Append(int count)
		{
			lock (received)
				received.AddRange(new ArraySegment<byte>(receiveBuffer, 0, count));
		}

		/// <summary>
		/// A failed send shows as a dropped connection on the receiving side.
		/// </summary>
		public void Write(byte[] data)
		{
			try
			{
				socket.BeginSend(data, 0, data.Length, SocketFlags.None, EndWrite, null);
			}
			catch (Exception)
			{
			}
		}

		private void EndWrite(IAsyncResult ar)
		{
			try
			{
				socket.EndSend(ar);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Closes the connection and removes it from the server.
		/// </summary>
		public void EndConnection()
		{
			server.DropConnection(this);
		}
	}
}
