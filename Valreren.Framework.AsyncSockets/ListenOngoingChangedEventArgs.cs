/*
 * Immutable event payload with one flag, set in the constructor and never changed, reporting
 * whether listening is active.
 */
using System;

namespace Valreren.Framework.AsyncSockets
{
    public class ListenOngoingChangedEventArgs : EventArgs
    {
        private bool MyIsListening;

        public ListenOngoingChangedEventArgs(bool isListening)
        {
            MyIsListening = isListening;
        }

        public bool IsListening
        { get { return MyIsListening; } }
    }
}
