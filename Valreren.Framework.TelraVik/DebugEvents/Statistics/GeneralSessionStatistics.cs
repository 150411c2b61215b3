/*
 * Adds a poll-round count to the poll-round statistics and works out the mean time per poll round
 * from the inherited elapsed time. The count is also the last tiebreak when comparing.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.DebugEvents.Statistics {
    public class GeneralSessionStatistics : GeneralPollRoundStatistic {

        int m_NoOfPollRounds;
        
        public GeneralSessionStatistics() {
        }
        
        [SchedulerEvent(true)]		
        public int NoOfPollRounds {
            get { return m_NoOfPollRounds; }
            set { m_NoOfPollRounds = value; }
        }

        [SchedulerEvent(true)]
        public TimeSpan MeanTimeOnPollRounds {
            get {
                // Divides the elapsed ticks by the poll-round count, with truncation. Reading
                // TimeElapsed may fix the elapsed value on first use, as its getter does. A count
                // of zero gives TimeSpan.Zero.
                if (NoOfPollRounds > 0)
                    return new TimeSpan(TimeElapsed.Ticks / NoOfPollRounds);
                else
                    return TimeSpan.Zero;
            }
        }

        public override int CompareTo(object obj) {
            GeneralSessionStatistics telegram = obj as GeneralSessionStatistics;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                if (result == 0)
                    result = NoOfPollRounds.CompareTo(telegram.NoOfPollRounds);
                return result;
            }
            throw new ArgumentException("object is not a GeneralSessionStatistics");
        }
    }
}
