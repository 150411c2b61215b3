using System;
using System.IO;
using ValrerenTimeHandling;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>
    /// A simple class that ensures that the program keeps track of both UTC times and Local Times together
    /// </summary>
    [Serializable]
    public class DoubleTime : IComparable
    {
        DateTime m_UTC;
        DateTime m_LMT;

        /// <summary>
        /// Get the current system time into two nice bins...
        /// </summary>
        public static DoubleTime Now
        {
            get
            {
                // UTC and local time are read in two calls, so they may differ by a small amount.
                DateTime utc = ValrerenTime.UtcNow;
                DateTime lmt = ValrerenTime.Now;

                return new DoubleTime(utc, lmt);
            }
        }

        /// <summary>
        /// To access the UTC time
        /// </summary>
        public DateTime UTC { get { return m_UTC; } }
        /// <summary>
        /// To access the local time
        /// </summary>
        public DateTime LMT { get { return m_LMT; } }

        /// <summary>
        /// Provide both sets of time like this - it's useful for testing
        /// </summary>
        /// <param name="utc"></param>
        /// <param name="lmt"></param>
        public DoubleTime(DateTime utc, DateTime lmt)
        {
            m_UTC = utc;
            m_LMT = lmt;
        }

        /// <summary>
        /// To write this time to a binary writer
        /// </summary>
        /// <param name="bw"></param>
        public void WriteTo(BinaryWriter bw)
        {
            // ToBinary keeps the DateTimeKind. ReadFrom must read both values in this same order.
            bw.Write(m_UTC.ToBinary());
            bw.Write(m_LMT.ToBinary());
        }

        /// <summary>
        /// to read a double time from a binary reader
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public static DoubleTime ReadFrom(BinaryReader br)
        {
            long utc = br.ReadInt64();
            long lmt = br.ReadInt64();

            DoubleTime theReturn = new DoubleTime(DateTime.FromBinary(utc),DateTime.FromBinary(lmt));

            return theReturn;
        }

        /// <summary>
        /// to print out this object in a useful fashion...
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Displays local time only; ordering uses UTC.
            return m_LMT.ToString();
        }

        public int CompareTo(object obj)
        {
            DoubleTime compareTo = obj as DoubleTime;
            // The test is on obj, not the cast, so a non-DoubleTime argument makes the next line
            // throw a null reference.
            if (obj == null) return -1;

            // Ordering uses UTC only, so shifts in local offset do not affect sort order.
            return this.m_UTC.CompareTo(compareTo.m_UTC);
        }
    }
}
