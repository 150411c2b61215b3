/*
 * Event data pairing a queued telegram element with the reason it was cancelled. Both values are
 * set once in the constructor and read through getters.
 */
using System;

namespace Valreren.Framework.TelraVik
{
    public class TelegramCancelledEventArgs : EventArgs
    {
        private readonly TelegramQueueElement m_element;
        private readonly CancelReason m_reason;

        public TelegramCancelledEventArgs(TelegramQueueElement element, CancelReason reason)
        {
            m_element = element;
            m_reason = reason;
        }

        public CancelReason Reason
        {
            get { return m_reason; }
        }

        public TelegramQueueElement Element
        {
            get { return m_element; }
        }
    }
}
