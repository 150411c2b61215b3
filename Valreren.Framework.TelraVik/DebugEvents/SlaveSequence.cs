/*
 * Abstract base for slave events that carry a sequence type, which subclasses pass in through the
 * protected constructor. The type is added to the base text and breaks ties after the base
 * comparison.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.TelraVik.DebugEvents;


namespace Valreren.Framework.TelraVik.DebugEvents {
    public abstract class SlaveSequence : SchedulerSlaveEvent {

        private SequenceType m_Sequence;
        /// <summary>
        /// Leaves the sequence type at its enum default, and the public setter can fill it in
        /// later.
        /// </summary>
        protected SlaveSequence() { }
        protected SlaveSequence(string slave, SequenceType type) : base(slave) {
            m_Sequence = type;
        }

        [SchedulerEvent(true)]
        public SequenceType SequenceType {
            get { return m_Sequence; }
            set { m_Sequence = value; }
        }
  
        public override string ToString() {
            return string.Format("{0} {1}", base.ToString(), SequenceType.ToString());
        }

        public override int CompareTo(object obj) {
            SlaveSequence telegram = obj as SlaveSequence;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                if (result == 0) result = SequenceType.CompareTo(telegram.SequenceType);
                return result;
            }
            throw new ArgumentException("object is not a SchedulerSlaveEvent");
        }
    }
}
