using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valreren.Utilities.Remoting.Messaging
{
	/// <summary>
	/// Change notifications from the server to its clients over TCP. A message is one serializable
	/// EventArgs: its length as 4 bytes, then its binary serialization.
	/// </summary>
	public abstract class TcpMessagingManagerBase : IDisposable
	{
		public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged;

		protected void OnConnectionStatusChanged(TcpClient client, string clientIP, ConnectionStatus status, int connectionCount)
		{
			EventHandler<ConnectionStatusChangedEventArgs> handler = ConnectionStatusChanged;
			if (handler != null)
				handler(this, new ConnectionStatusChangedEventArgs(client, clientIP, status, connectionCount));
		}

		protected static byte[] Pack(EventArgs args)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(new byte[4], 0, 4);
				new BinaryFormatter().Serialize(ms, args);
				byte[] message = ms.ToArray();
				BitConverter.GetBytes(message.Length - 4).CopyTo(message, 0);
				return message;
			}
		}

		/// <summary>
		/// The next message on the stream, or null when the other end has closed it.
		/// </summary>
		protected static EventArgs ReadMessage(Stream stream)
		{
			byte[] length = ReadBytes(stream, 4);
			if (length == null)
				return null;
			byte[] body = ReadBytes(stream, BitConverter.ToInt32(length, 0));
			if (body == null)
				return null;
			using (MemoryStream ms = new MemoryStream(body))
				return (EventArgs)new BinaryFormatter().Deserialize(ms);
		}

		private static byte[] ReadBytes(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n == 0)
					return null;
				read += n;
			}
			return buffer;
		}

		protected static string GetIP(TcpClient client)
		{
			try
			{
				return ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
			}
			catch (Exception)
			{
				return null; // already closed
			}
		}

		public abstract void Dispose();
	}
}
