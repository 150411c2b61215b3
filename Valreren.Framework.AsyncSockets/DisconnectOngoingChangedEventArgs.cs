/*
 * Immutable event payload with one flag, set in the constructor and never changed, reporting
 * whether a disconnect is ongoing.
 */
using System;

namespace Valreren.Framework.AsyncSockets
{
    public class DisconnectOngoingChangedEventArgs : EventArgs
    {
        private bool MyIsOngoing;

        public DisconnectOngoingChangedEventArgs(bool isOngoing)
        {
            MyIsOngoing = isOngoing;
        }

        public bool IsOngoing
        { get { return MyIsOngoing; } }
    }
}
