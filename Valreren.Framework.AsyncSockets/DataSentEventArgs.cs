/*
 * Immutable event payload describing one send: a transmission handle, an AsyncSocket.ReasonType
 * outcome and two byte counts, all set once in the constructor and exposed only through read-only
 * properties.
 */
using System;

namespace Valreren.Framework.AsyncSockets
{
    public class DataSentEventArgs : EventArgs
    {
        private long MyTransmissonHandle;
        private AsyncSocket.ReasonType MyReason;
        private int MyUserBytesSent;
        private int MyBytesSentTotal;

        /// <summary>
        /// Arguments are stored exactly as given, with no range or consistency checks, so the
        /// counts hold whatever the caller passes, including zero or negative values.
        /// </summary>
        public DataSentEventArgs(long someHandle, AsyncSocket.ReasonType someReason, int someNoOfUserBytesSent, int someNoOfBytesSentTotal)
        {
            MyTransmissonHandle = someHandle;
            MyReason = someReason;
            MyUserBytesSent = someNoOfUserBytesSent;
            MyBytesSentTotal = someNoOfBytesSentTotal;
        }

        public long TransmissionHandle
        { get { return MyTransmissonHandle; } }

        public AsyncSocket.ReasonType Reason
        { get { return MyReason; } }

        public int UserBytesSent
        { get { return MyUserBytesSent; } }

        public int BytesSentTotal
        { get { return MyBytesSentTotal; } }
    }
}
