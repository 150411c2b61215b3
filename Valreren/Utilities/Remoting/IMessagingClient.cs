/*
 * Declares an asynchronous messaging channel in the Begin/End pattern, with each End call taking
 * its Begin call's IAsyncResult.
 */
using System;
using System.Net;

namespace Valreren.Utilities.Remoting
{
    public interface IMessagingClient
    {
        IAsyncResult BeginSend(byte[] buffer, IPEndPoint endPoint, AsyncCallback requestCallback, object state);
        int          EndSend(IAsyncResult asyncResult);
        IAsyncResult BeginRead(byte[] buffer, int offset, int size, AsyncCallback requestCallback, object state);
        /// <summary>
        /// Unlike EndSend's int, EndRead returns the received bytes.
        /// </summary>
        byte[]       EndRead(IAsyncResult asyncResult);
    }
}
