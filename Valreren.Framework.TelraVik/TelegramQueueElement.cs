/*
 * Wraps one outgoing telegram with its target node, completion callback and the timing state used
 * to schedule sending and resending. Every public constructor chains to the private one, which
 * records the creation time, draws a unique id and sets defaults: no delay, no resend interval and
 * a retransmit limit of -1. The public constructors then add the node, telegram and callback, plus
 * the optional delay or retransmit settings. ReadyToSend and TotalResponseTime are measured from
 * creation. Sent() counts each network transmission and restarts the clock that ResponseTime
 * reads.
 */
using System;

using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// Requests are internally wrapped up in an object that contains additional RS232 info
    /// about the request. This information can either be set by the caller, or will be initialized 
    /// with a default value
    /// </summary>
    public class TelegramQueueElement
    {
        private readonly byte m_NodeNumber;
        private byte m_TaskNumber;
        private readonly int m_UniqueId;
        private readonly object m_Telegram;
        private readonly Delegate m_Callback;
        private readonly TimeStamp m_RequestSend;
        private TimeStamp m_RequestSentOnNetwork;
        private int m_SentOnNetwork;
        private TimeSpan m_TimeToResend;
        private int m_MaxRetransmit;
        private bool m_CanceledByUser;
        private TimeSpan m_TimedDelay;

        /// <summary>
        /// Shared by all instances; NextUniqueId advances it before use, so the first id handed out
        /// is 1.
        /// </summary>
        private static int m_UniqueCounter = 0;

        private TelegramQueueElement()
        {
            m_TimedDelay = new TimeSpan(0);
            m_CanceledByUser = false;
            // Stays -1 unless a constructor that takes maxRetransmit supplies a limit.
            m_MaxRetransmit = -1;
            m_TimeToResend = new TimeSpan(0);
            m_SentOnNetwork = 0;
            m_RequestSend = TimeStamp.Now;
            m_UniqueId = NextUniqueId;
        }

        public TelegramQueueElement(byte node, object telegram, Delegate callback) : this()
        {
            m_NodeNumber = node;
            m_Telegram = telegram;
            m_Callback = callback;
        }

        public TelegramQueueElement(byte node, object telegram, Delegate callback, TimeSpan timedDelay) : this(node, telegram, callback)
        {
            m_TimedDelay = timedDelay;
        }

        //Här sätter man inte ett timedDelay. Garderet med att retransmitta
        public TelegramQueueElement(byte node, object telegram, Delegate callback, TimeSpan timeToResend, int maxRetransmit) : this(node, telegram, callback)
        {
            // No timed delay is set here, so the element is ready to send as soon as it is
            // created.
            m_MaxRetransmit = maxRetransmit;
            m_TimeToResend = timeToResend;
        }

        public TelegramQueueElement(byte node, object telegram, Delegate callback, TimeSpan timedDelay, TimeSpan timeToResend, int maxRetransmit) : this(node, telegram, callback)
        {
            m_TimedDelay = timedDelay;
            m_MaxRetransmit = maxRetransmit;
            m_TimeToResend = timeToResend;
        }

        public bool ReadyToSend
        {
            get
            {
                // Compares time since construction with the delay. With a 500 ms delay this turns
                // true once 500 ms have elapsed; with the default zero delay it is true at once.
                return TotalResponseTime >= m_TimedDelay;
            }
        }

        #region Properties

        public byte NodeNumber
        {
            get
            {
                return m_NodeNumber;
            }
        }

        /// <summary>
        /// No constructor sets this, so it is 0 until a caller assigns it.
        /// </summary>
        public byte TaskNumber
        {
            get { return m_TaskNumber; }
            set { m_TaskNumber = value; }
        }

        public int UniqueId
        {
            get { return m_UniqueId; }
        }

        private static int NextUniqueId
        {
            get
            {
                // The counter is incremented before it is returned and wraps to 1 on reaching
                // int.MaxValue, so ids run from 1 to int.MaxValue - 1 and are never 0 or negative.
                m_UniqueCounter++;
                if (m_UniqueCounter == int.MaxValue)
                    m_UniqueCounter = 1;
                return m_UniqueCounter;
            }
        }

        public TimeSpan TotalResponseTime
        {
            get
            {
                // m_RequestSend is set in the private constructor, so this measures the time since
                // creation; the null branch returns zero.
                return m_RequestSend != null ? TimeStamp.Now - m_RequestSend : new TimeSpan(0);
            }
        }

        public TimeSpan ResponseTime
        {
            get
            {
                // Zero until Sent() is first called; after that it measures the time since the
                // most recent transmission.
                return m_RequestSentOnNetwork != null ? (TimeStamp.Now - m_RequestSentOnNetwork) : new TimeSpan(0);
            }
        }

        public object RequestTelegram
        {
            get
            {
                return m_Telegram;
            }
        }

        public Delegate Callback
        {
            get
            {
                return m_Callback;
            }
        }

        public int SentOnNetwork
        {
            get { return m_SentOnNetwork; }
        }

        public TimeSpan TimeToResend
        {
            get { return m_TimeToResend; }
        }

        public int MaxRetransmit
        {
            get { return m_MaxRetransmit; }
        }

        public bool CanceledByUser
        {
            get { return m_CanceledByUser; }
            set { m_CanceledByUser = value; }
        }
        #endregion

        /// <summary>
        /// Updates the SentOnNetwork property and sets the RequestSentOnNetwork property to reflect when the request was sent.
        /// </summary>
        public void Sent()
        {
            // Only Sent() changes the count and the timestamp, and it updates both together, so
            // SentOnNetwork and ResponseTime describe the same latest transmission.
            m_SentOnNetwork++;
            m_RequestSentOnNetwork = TimeStamp.Now;
        }
    }
}
