using System;
using System.Diagnostics;
using ValrerenTimeHandling;

namespace Valreren.Framework.Utilities
{
    /// <summary>
    /// One reading of the Valreren clock: UTC, LMT and the milliseconds since the program
    /// started, which a change of the clock does not move. Now raises UTCDateChanged when it is
    /// the first reading on a new UTC date.
    /// </summary>
    [Serializable]
    public class TimeStamp
    {
        private static readonly Stopwatch m_Running = Stopwatch.StartNew();
        private static readonly object m_Lock = new object();
        private static DateTime m_LatestUtcDate = DateTime.MinValue;

        public static readonly TimeStamp MinValue = new TimeStamp(DateTime.MinValue, DateTime.MinValue, 0);

        public static event DummyEventHandler UTCDateChanged;

        private readonly DateTime m_UTC;
        private readonly DateTime m_LMT;
        private readonly double m_TotalMilliseconds;

        private TimeStamp(DateTime utc, DateTime lmt, double totalMilliseconds)
        {
            m_UTC = utc;
            m_LMT = lmt;
            m_TotalMilliseconds = totalMilliseconds;
        }

        /// <summary>
        /// The clock always has a time: this PC's until Valreren time is synchronized.
        /// </summary>
        public static bool SyncedToSystemTime
        {
            get { return true; }
        }

        public static TimeStamp Now
        {
            get
            {
                TimeStamp now;
                bool dateChanged;
                lock (m_Lock)
                {
                    now = Now_UnSafe;
                    dateChanged = m_LatestUtcDate != DateTime.MinValue && now.UTC.Date != m_LatestUtcDate;
                    m_LatestUtcDate = now.UTC.Date;
                }
                DummyEventHandler handler = UTCDateChanged;
                if (dateChanged && handler != null)
                    handler(null, EventArgs.Empty);
                return now;
            }
        }

        /// <summary>
        /// A reading without the lock and without the date check.
        /// </summary>
        public static TimeStamp Now_UnSafe
        {
            get
            {
                DateTime utc = ValrerenTime.UtcNow;
                return new TimeStamp(utc, ValrerenTime.CalculateLmt(utc), m_Running.Elapsed.TotalMilliseconds);
            }
        }

        public DateTime UTC { get { return m_UTC; } }

        public DateTime LMT { get { return m_LMT; } }

        public long Ticks { get { return m_UTC.Ticks; } }

        public double TotalMilliseconds { get { return m_TotalMilliseconds; } }

        public static TimeSpan operator -(TimeStamp a, TimeStamp b)
        {
            return TimeSpan.FromMilliseconds(a.m_TotalMilliseconds - b.m_TotalMilliseconds);
        }

        public static bool operator ==(TimeStamp a, TimeStamp b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.m_UTC == b.m_UTC;
        }

        public static bool operator !=(TimeStamp a, TimeStamp b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as TimeStamp;
        }

        public override int GetHashCode()
        {
            return m_UTC.GetHashCode();
        }

        public override string ToString()
        {
            return m_UTC.ToString();
        }
    }
}
