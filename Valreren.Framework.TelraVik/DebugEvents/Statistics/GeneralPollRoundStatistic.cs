/*
 * Extends the general statistics with counts and total durations of normal master rounds and quick
 * rounds, and works out mean round times from them. Callers set the counters and totals, and the
 * mean properties recompute on every read. The comparison adds the two round counts as tiebreaks
 * after the inherited ordering and ignores the durations and means.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.DebugEvents.Statistics {
    public class GeneralPollRoundStatistic : GeneralStatistics {

        int m_NoOfMasterRounds;
        int m_NoOfQuickRounds;
        TimeSpan m_TimeSpentOnNormalRounds;
        TimeSpan m_TimeSpentOnQuickRounds;
        
        public GeneralPollRoundStatistic() {
        }
        
        [SchedulerEvent(true)]		
        public int NoOfNormalMasterRounds {
            get { return m_NoOfMasterRounds; }
            set { m_NoOfMasterRounds = value; }
        }

        [SchedulerEvent(true)]
        public int NoOfQuickRounds {
            get { return m_NoOfQuickRounds; }
            set { m_NoOfQuickRounds = value; }
        }

        /// <summary>
        /// The two total durations are not marked with the SchedulerEvent attribute, unlike the
        /// counts and the means built from them.
        /// </summary>
        public TimeSpan TimeSpentOnNormalRounds {
            get { return m_TimeSpentOnNormalRounds; }
            set { m_TimeSpentOnNormalRounds = value; }
        }

        public TimeSpan TimeSpentOnQuickRounds {
            get { return m_TimeSpentOnQuickRounds; }
            set { m_TimeSpentOnQuickRounds = value; }
        }
        /// <summary>
        /// The mean is total ticks divided by the count, and integer division drops the remainder.
        /// For example, 10,000,005 ticks over 2 rounds gives 5,000,002 ticks. A count of zero or
        /// less returns TimeSpan.Zero instead of dividing.
        /// </summary>
        [SchedulerEvent(true)]        
        public TimeSpan MeanTimeOnQuickRounds {
            get {
                if (NoOfQuickRounds > 0)
                    return new TimeSpan(TimeSpentOnQuickRounds.Ticks / NoOfQuickRounds);
                else
                    return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Same rule as the quick-round mean: total normal-round ticks divided by the normal round
        /// count, truncated, and TimeSpan.Zero when the count is not positive.
        /// </summary>
        [SchedulerEvent(true)]        
        public TimeSpan MeanTimeOnNormalMasterRounds {
            get {
                if (NoOfNormalMasterRounds > 0)
                    return new TimeSpan(TimeSpentOnNormalRounds.Ticks / NoOfNormalMasterRounds);
                else
                    return TimeSpan.Zero;
            }
        }

        public override int CompareTo(object obj) {
            GeneralPollRoundStatistic telegram = obj as GeneralPollRoundStatistic;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                if (result == 0) {
                    // Normal master rounds are compared before quick rounds, and each is consulted
                    // only when everything before it ties.
                    result = NoOfNormalMasterRounds.CompareTo(telegram.NoOfNormalMasterRounds);
                    if (result == 0)
                        result = NoOfQuickRounds.CompareTo(telegram.NoOfQuickRounds);
                }
                return result;
            }
            throw new ArgumentException("object is not a GeneralPollRoundStatistic");
        }
    }
}
