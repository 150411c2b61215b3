/*
 * Records a scheduler debug event saying a slave went into recovery, carrying the cause next to
 * the slave name held by the base event. It stays out of the error log, indents three levels, and
 * orders first by the base comparison and then by cause.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;


namespace Valreren.Framework.TelraVik.DebugEvents {
    public class SlaveInRecover : SchedulerSlaveEvent {

        CauseOfRecovery m_Cause;

        public SlaveInRecover() {
        }
        public SlaveInRecover(string slave, CauseOfRecovery cause) : base(slave) {
            m_Cause = cause;
        }

        [SchedulerEvent(true)]
        public CauseOfRecovery Cause {
            get { return m_Cause; }
            set { m_Cause = value; }
        }

        public override Boolean WriteToErrorLog {
            get { return false; }
        }
        public override int IndentLevel {
            get { return 3; }
        }
        
        public override int CompareTo(object obj) {
            SlaveInRecover telegram = obj as SlaveInRecover;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                // The cause is used only as a tiebreak, when the base comparison returns 0.
                if (result == 0) result = Cause.CompareTo(telegram.Cause);
                return result;
            }
            throw new ArgumentException("object is not a SchedulerSlaveEvent");
        }
    }
}
