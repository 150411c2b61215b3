/*
 * Event data holding a server name, fixed at construction, and a prompt-user flag that handlers
 * may change.
 */
using System;

namespace Valreren.Remoting.Configuration
{
	public class ConnectToServerEventArgs : EventArgs
	{
		private bool promptUser_ = false;
		private string serverName_ = "<unknown>";

		public ConnectToServerEventArgs(bool promptUser, string serverName)
		{
			promptUser_ = promptUser;
			// A null serverName is stored as null, replacing the "<unknown>" default.
			serverName_ = serverName;
		}

		public bool PromptUser
		{
			get { return promptUser_; }
			set { promptUser_ = value; }
		}

		public string ServerName
		{
			get { return serverName_; }
		}
	}
}
