/*
 * Event data pairing a queued telegram element with the reason it is being retransmitted. Both
 * values are fixed at construction and exposed read-only.
 */
using System;

namespace Valreren.Framework.TelraVik
{
    public class TelegramRetransmittedEventArgs : EventArgs
    {
        private readonly TelegramQueueElement m_element;
        private readonly RetransReason m_reason;

        public TelegramRetransmittedEventArgs(TelegramQueueElement element, RetransReason reason)
        {
            m_element = element;
            m_reason = reason;
        }

        public RetransReason Reason
        {
            get { return m_reason; }
        }

        public TelegramQueueElement Element
        {
            get { return m_element; }
        }
    }
}
