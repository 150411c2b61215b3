/*
 * Wraps one received packet as an ICallback so its handling can run later: the constructor
 * captures socket, packet type and payload, CallbackProc hands them to the socket's
 * HandleDataReceived, and ThreadName labels the work with the same values.
 */
namespace Valreren.Framework.AsyncSockets
{
    using System;
    using Valreren.Framework.Utilities;

    // Data can be processed ('HandleDataReceived') simultaneously in multiple threads by specifying
    // 'HandleDataReceived(false, ...)'.
    internal class HandleDataReceivedElement : ICallback
    {
        private readonly AsyncSocket m_AsyncSocket;
        private readonly AsyncSocket.PacketType m_PacketType;
        /// <summary>
        /// Kept by reference, not copied, so later changes to the caller's array reach the handler.
        /// </summary>
        private readonly byte[] m_Data;

        internal HandleDataReceivedElement(AsyncSocket socket, AsyncSocket.PacketType packetType, byte[] data)
        {
            this.m_AsyncSocket = socket;
            this.m_PacketType = packetType;
            this.m_Data = data;
        }

        public void CallbackProc()
        {
            this.m_AsyncSocket.HandleDataReceived(false, this.m_PacketType, this.m_Data);
        }

        public string ThreadName
        {
            get
            {
                return String.Format("Socket={0}, PacketType={1}, Data length={2}", this.m_AsyncSocket, this.m_PacketType, this.m_Data.Length);
            }
        }
    }
}
