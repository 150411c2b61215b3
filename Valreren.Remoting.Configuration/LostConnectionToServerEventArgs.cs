/*
 * Adds no state: the constructor hands promptUser and serverName straight to
 * ConnectToServerEventArgs.
 */
namespace Valreren.Remoting.Configuration
{
    public class LostConnectionToServerEventArgs : ConnectToServerEventArgs
    {
        public LostConnectionToServerEventArgs(bool promptUser, string serverName) : base(promptUser, serverName) { }
    }
}
