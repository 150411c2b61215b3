/*
 * Records a scheduler debug event for a renewed slave, holding the renewal time and adding it to
 * the base text. It keeps the inherited error-log, indent and comparison behaviour.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;


namespace Valreren.Framework.TelraVik.DebugEvents {
    public class SlaveRenewed : SchedulerSlaveEvent {

        DateTime m_RenewTime;

        public SlaveRenewed() {
        }
        public SlaveRenewed(string slave, DateTime renewTime) : base(slave) {
            m_RenewTime = renewTime;
        }

        [SchedulerEvent(true)]
        public DateTime RenewTime {
            get { return m_RenewTime; }
            set { m_RenewTime = value; }
        }
  
        public override string ToString() {
            return base.ToString() + "  TimeStamp: " + m_RenewTime.ToString();
        }
    }
}
