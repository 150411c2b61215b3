/*
 * Base statistics event that notes its creation time and reports elapsed time and a command count.
 * The elapsed time is frozen the first time it is read, unless it is set directly from a tick
 * string. That value feeds both the text form and the comparison.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.DebugEvents.Statistics {
    public class GeneralStatistics : SchedulerEvent {

        private TimeStamp m_Started;
        private TimeSpan m_TimeElapsed;
        private int m_CommandsExecuted;
        
        /// <summary>
        /// A zero elapsed time marks the value as not yet measured.
        /// </summary>
        public GeneralStatistics() {
            m_Started = TimeStamp.Now;
            m_TimeElapsed = TimeSpan.Zero;
        }
        
        [SchedulerEvent(true)]		
        public TimeSpan TimeElapsed {
            get {
                while (m_TimeElapsed == TimeSpan.Zero) m_TimeElapsed = TimeStamp.Now - m_Started;
                return m_TimeElapsed;
            }
        }
        
        public string TimeElapsedAsString {
            get { return TimeElapsed.Ticks.ToString(); }
            // Parses a tick count back in, and Int64.Parse throws on null or non-numeric text.
            set { m_TimeElapsed = new TimeSpan(Int64.Parse(value)); }
        }

        [SchedulerEvent(true)]		
        public int CommandsExecuted {
            get { return m_CommandsExecuted; }
            set { m_CommandsExecuted = value; }
        }
        public override int IndentLevel {
            get { return 2; }
        }

        public override string ToString() {
            return string.Format("{0}, TimeElapsed={1}, CommandsExecuted={2}", 
                        base.ToString(),TimeElapsed.Ticks,CommandsExecuted);
            
        }
        
        public override int CompareTo(object obj) {
            GeneralStatistics telegram = obj as GeneralStatistics;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                if (result == 0) {
                    // Elapsed ticks are compared first, then the command count, and both only when
                    // the base comparison ties.
                    result = TimeElapsed.Ticks.CompareTo(telegram.TimeElapsed.Ticks);
                    if (result == 0)
                        result = CommandsExecuted.CompareTo(telegram.CommandsExecuted);
                }
                return result;
            }
            throw new ArgumentException("object is not a GeneralStatistics");
        }
    }
}
