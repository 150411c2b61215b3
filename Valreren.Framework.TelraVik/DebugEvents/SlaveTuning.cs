/*
 * Records a scheduler debug event for a slave in tuning, adding nothing to the base event.
 */
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;


namespace Valreren.Framework.TelraVik.DebugEvents {
    public class SlaveTuning : SchedulerSlaveEvent {

        public SlaveTuning() {
        }
        public SlaveTuning(string slave) : base(slave) {
        }
    }

}
