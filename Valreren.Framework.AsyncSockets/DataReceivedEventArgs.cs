/*
 * Event payload that holds a received byte array by reference; GetData returns that same array,
 * not a copy, so changes by one handler are seen by others.
 */
using System;

namespace Valreren.Framework.AsyncSockets
{
    public class DataReceivedEventArgs : EventArgs
    {
        private byte[] MyData;

        public DataReceivedEventArgs(byte[] someData)
        {
            MyData = someData;
        }

        public byte[] GetData()
        {
            return MyData;
        }
    }
}
