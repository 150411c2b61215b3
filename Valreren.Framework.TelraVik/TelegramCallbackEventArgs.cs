/*
 * Event data that carries a single queued telegram element to a handler, read-only after
 * construction.
 */
using System;

namespace Valreren.Framework.TelraVik
{
    public class TelegramCallbackEventArgs : EventArgs
    {
        private readonly TelegramQueueElement m_Element;

        public TelegramCallbackEventArgs(TelegramQueueElement element)
        {
            m_Element = element;
        }

        public TelegramQueueElement Element
        {
            get { return m_Element; }
        }
    }
}
