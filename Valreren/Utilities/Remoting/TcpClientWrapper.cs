/*
 * Adapts a TcpClient's network stream to IMessagingClient's asynchronous begin/end pairs. Values
 * needed by the End methods travel in the stream's AsyncState: the buffer length for sends and the
 * buffer itself for reads.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Valreren.Utilities.Remoting
{
	public class TcpClientWrapper : IMessagingClient
	#region IMessagingClient Interface
	{
		private TcpClient client_ = new TcpClient();
		public IAsyncResult BeginSend(byte[] buffer, IPEndPoint endPoint, AsyncCallback requestCallback, object state)
		{
			return client_.GetStream().BeginWrite(buffer, 0, buffer.Length, requestCallback, buffer.Length);
		}

		public int EndSend(IAsyncResult asyncResult)
		{
			// The length comes from the AsyncState set in BeginSend, since EndWrite returns
			// nothing.
			int length = (int)asyncResult.AsyncState;
			client_.GetStream().EndWrite(asyncResult);
			return length;
		}

		public IAsyncResult BeginRead(byte[] buffer, int offset, int size, AsyncCallback callback, object state)
		{
			return client_.GetStream().BeginRead(buffer, offset, size, callback, buffer);
		}
        public byte[] EndRead(IAsyncResult asyncResult)
		{
			int bytesRead = client_.GetStream().EndRead(asyncResult);
			// Returns the same array passed to BeginRead, now filled from the given offset.
			return (byte[])asyncResult.AsyncState;
		}
	}
	#endregion
}
