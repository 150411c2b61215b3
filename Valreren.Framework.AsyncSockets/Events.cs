/*
 * Defines the delegates and event-argument classes that AsyncSocket raises; each args class only
 * stores its constructor values, and AsyncSocket's own handlers read them to update statistics and
 * its state string.
 */
using System;
using System.Net.Sockets;

namespace Valreren.Framework.AsyncSockets
{

    public delegate void OnDisconnectEventHandler(object sender, DisconnectEventArgs e);

    public delegate void OnDataReceivedEventHandler(object sender, DataReceivedEventArgs e);

    public delegate void OnDataSentEventHandler(object sender, DataSentEventArgs e);

    public delegate void OnConnectOngoingChangedEventHandler(object sender, ConnectOngoingChangedEventArgs e);

    public delegate void OnDisconnectOngoingChangedEventHandler(object sender, DisconnectOngoingChangedEventArgs e);

    public delegate void OnListenOngoingChangedEventHandler(object sender, ListenOngoingChangedEventArgs e);

    public class DisconnectEventArgs : EventArgs
    {
        /// <summary>
        /// AsyncSocket's monitor timer raises disconnects with SystemHungUp, and its own handler
        /// then drops a server's connected socket.
        /// </summary>
        public AsyncSocket.ReasonType Reason;

        public DisconnectEventArgs(AsyncSocket.ReasonType reason)
        {
            Reason = reason;
        }
    }

    public class DataReceivedEventArgs : EventArgs
    {
        byte[] m_packet;

        public DataReceivedEventArgs(byte[] packet)
        {
            m_packet = packet;
        }

        /// <summary>
        /// Returns the very array given to the constructor, so every handler of one event shares it
        /// and sees changes made by another.
        /// </summary>
        public byte[] GetData()
        {
            return m_packet;
        }
    }

    public class DataSentEventArgs : EventArgs
    {
        public long TransHandle;
        public AsyncSocket.ReasonType Reason;
        /// <summary>
        /// In chunk mode this leaves out the 3-byte header that BytesSentTotal counts, e.g. 10 data
        /// bytes give 10 and 13; statistics add them only when Reason is OK.
        /// </summary>
        public int UserBytesSent;
        public int BytesSentTotal;

        public DataSentEventArgs(long transHandle, AsyncSocket.ReasonType reason, int nUserBytesSent, int totalBytes)
        {
            TransHandle = transHandle;
            Reason = reason;
            UserBytesSent = nUserBytesSent;
            BytesSentTotal = totalBytes;
        }
    }

    public class ConnectOngoingChangedEventArgs : EventArgs
    {
        /// <summary>
        /// True sets the socket state to CONNECTING...; false sets CONNECTED or DISCONNECTED from
        /// the live connection.
        /// </summary>
        public bool IsOngoing;

        public ConnectOngoingChangedEventArgs(bool isOngoing)
        {
            IsOngoing = isOngoing;
        }
    }

    public class DisconnectOngoingChangedEventArgs : EventArgs
    {
        public bool IsOngoing;

        public DisconnectOngoingChangedEventArgs(bool isOngoing)
        {
            IsOngoing = isOngoing;
        }
    }

    public class ListenOngoingChangedEventArgs : EventArgs
    {
        public bool IsOngoing;

        public ListenOngoingChangedEventArgs(bool isOngoing)
        {
            IsOngoing = isOngoing;
        }
    }
}
