/*
 * Records a scheduler debug event saying a slave was suspended. It adds no data and only changes
 * the indent to four levels.
 */
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;


namespace Valreren.Framework.TelraVik.DebugEvents {
    public class SlaveSuspended : SchedulerSlaveEvent {

        public SlaveSuspended() {
        }
        public SlaveSuspended(string slave) : base(slave) {
        }
        public override int IndentLevel {
            get { return 4; }
        }
    }
}
