/*
 * Carries a connection status change: the TcpClient, the client's IP as a string, the new status
 * and a connection count. All four are set once in the constructor and exposed read-only.
 */
using System;

using System.Net.Sockets;

namespace Valreren.Utilities.Remoting.Messaging
{
	[Serializable]
	public class ConnectionStatusChangedEventArgs : EventArgs
	{
		private TcpClient client_ = null;
		private ConnectionStatus status_ = ConnectionStatus.Disconnected;
        private string clientIP_ = null;
		private int connectionCount_ = 0;
		/// <summary>
		/// Stores each argument as given, with no validation; a null client or IP is kept as null.
		/// </summary>
		public ConnectionStatusChangedEventArgs(TcpClient client, string clientIP, ConnectionStatus status, int connectionCount)
			: base()
		{
			this.client_ = client;
			this.status_ = status;
			this.connectionCount_ = connectionCount;
            this.clientIP_ = clientIP;
		}

		public TcpClient TcpClient
		{
			get
			{
				return client_;
			}
		}

		public ConnectionStatus Status
		{
			get
			{
				return status_;
			}
		}

		public int ConnectionCount
		{
			get
			{
				return connectionCount_;
			}
		}

        public string ClientIP
        {
            get
            {
                return clientIP_;
            }
        }
	}
}
