/*
 * Immutable event payload carrying the AsyncSocket.ReasonType given for a disconnect, fixed at
 * construction and exposed read-only.
 */
using System;

namespace Valreren.Framework.AsyncSockets
{
    public class DisconnectEventArgs : EventArgs
    {
        private AsyncSocket.ReasonType MyReason;

        public DisconnectEventArgs(AsyncSocket.ReasonType someReason)
        {
            MyReason = someReason;
        }

        public AsyncSocket.ReasonType Reason
        { get { return MyReason; } }
    }
}
