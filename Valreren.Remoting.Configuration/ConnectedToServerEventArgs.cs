/*
 * Subclass of ConnectToServerEventArgs whose constructor forwards promptUser and serverName to the
 * base, unchanged.
 */
namespace Valreren.Remoting.Configuration
{
    public class ConnectedToServerEventArgs : ConnectToServerEventArgs
    {
        public ConnectedToServerEventArgs(bool promptUser, string serverName) : base(promptUser, serverName) { }
    }
}
