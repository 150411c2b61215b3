/*
 * Records a scheduler debug event for a slave that was not renewed, keeping the slave's poll state
 * next to the base event's slave name. It stays out of the error log, indents three levels, and
 * adds the poll state to the base text. It sorts by the base comparison first and then by poll
 * state.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;


namespace Valreren.Framework.TelraVik.DebugEvents {
    public class SlaveNotRenewed : SchedulerSlaveEvent {

        SlavePollState m_PollState;

        public SlaveNotRenewed() {
        }
        public SlaveNotRenewed(string slave, SlavePollState state) : base(slave) {
            m_PollState = state;
        }

        [SchedulerEvent(true)]
        public SlavePollState PollState {
            get { return m_PollState; }
            set { m_PollState = value; }
        }

        public override Boolean WriteToErrorLog {
            get { return false; }
        }
        public override int IndentLevel {
            get { return 3; }
        }

        public override string ToString() {
            return string.Format("{0} {1}", base.ToString(), PollState.ToString());
        }
        
        public override int CompareTo(object obj) {
            SlaveNotRenewed telegram = obj as SlaveNotRenewed;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                // The poll state is compared only when the base ordering finds the two events
                // equal.
                if (result == 0) result = PollState.CompareTo(telegram.PollState);
                return result;
            }
            throw new ArgumentException("object is not a SlaveNotRenewed");
        }
    }
}
