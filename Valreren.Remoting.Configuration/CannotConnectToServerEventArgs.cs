/*
 * Event arguments that add no members and pass promptUser and serverName unchanged to
 * ConnectToServerEventArgs.
 */
namespace Valreren.Remoting.Configuration
{
    public class CannotConnectToServerEventArgs : ConnectToServerEventArgs
    {
        public CannotConnectToServerEventArgs(bool promptUser, string serverName) : base(promptUser, serverName) { }
    }
}
