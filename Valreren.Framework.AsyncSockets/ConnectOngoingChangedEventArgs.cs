/*
 * Immutable event payload carrying a single flag, fixed at construction, that reports whether a
 * connect attempt is ongoing.
 */
using System;

namespace Valreren.Framework.AsyncSockets
{
    public class ConnectOngoingChangedEventArgs : EventArgs
    {
        private bool MyIsOngoing;

        public ConnectOngoingChangedEventArgs(bool isOngoing)
        {
            MyIsOngoing = isOngoing;
        }

        public bool IsOngoing
        { get { return MyIsOngoing; } }
    }
}
