/*
 * Keeps a running series of TimeSpan samples and reports their count, extremes and mean. Add
 * updates the minimum, maximum and sum as each sample arrives, so the properties read stored
 * values without rescanning the list. The constructor starts empty by calling Reset.
 */
using System;
using System.Collections;

namespace Valreren.Framework.TelraVik
{
    public class TelegramStatistics
    {
        ArrayList m_Data;

        TimeSpan m_MaxTime;

        TimeSpan m_MinTime;

        TimeSpan m_Sum;

        public TelegramStatistics()
        {
            Reset();
        }

        public void Add( TimeSpan timeSpan)
        {
            // The first sample after construction or Reset seeds both extremes, so earlier
            // extremes are never compared against.
            if( m_Data.Count == 0)
            {
                m_MaxTime = timeSpan;
                m_MinTime = timeSpan;
            }
            else
            {
                if( timeSpan > m_MaxTime)
                    m_MaxTime = timeSpan;

                if( timeSpan < m_MinTime)
                    m_MinTime = timeSpan;
            }

            m_Data.Add( timeSpan);
            
            m_Sum += timeSpan;
        }

        public void Reset()
        {
            m_Data = new ArrayList();

            m_Sum = new TimeSpan(0);
        }

        public double MeanTimeInMilliseconds
        {
            get
            {
                if( m_Data.Count > 0)
                    return m_Sum.TotalMilliseconds / m_Data.Count;

                // With no samples, zero is returned instead of dividing by zero.
                return 0;
            }
        }

        public TimeSpan MeanTime
        {
            get
            {
                // Tick division truncates: samples of 1 and 2 ticks give 1 tick, while
                // MeanTimeInMilliseconds keeps the fraction.
                if( m_Data.Count > 0)
                    return new TimeSpan( m_Sum.Ticks / m_Data.Count);

                return new TimeSpan(0);
            }
        }

        public TimeSpan MaxTime
        {
            get
            {
                return m_MaxTime;
            }
        }

        public TimeSpan MinTime
        {
            get
            {
                return m_MinTime;
            }
        }

        public int NoOfEntries
        {
            get
            {
                return m_Data.Count;
            }
        }
    }
}
