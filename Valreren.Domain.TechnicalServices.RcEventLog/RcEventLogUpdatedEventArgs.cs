/*
 * Event arguments that report how the event log changed; the update kind and the oldest event ID
 * are set once by the constructor and can only be read afterwards.
 */
using System;

namespace Valreren.Domain.TechnicalServices.RcEventLog
{
    public class RcEventLogUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The three RcEL_ members take the implicit values 0 to 2, so the explicit Updated = 3
        /// continues the sequence without sharing a value.
        /// </summary>
        public enum RcEventLogUpdateKind { RcEL_Inserted, RcEL_Removed, RcEL_InsertedAndRemoved,
		// Named so by the business layer (Valreren.Business).
		Updated = 3,
};

        private RcEventLogUpdateKind m_UpdatedKind;
        private int m_RcOldestEventID;

        //------------------------------------------------------------------

        public RcEventLogUpdatedEventArgs(RcEventLogUpdateKind UpdatedKind, int OldestEventID)
        {
            m_UpdatedKind = UpdatedKind;
            m_RcOldestEventID = OldestEventID;
        }

        //------------------------------------------------------------------

        public RcEventLogUpdateKind UpdatedKind
        {
            get { return m_UpdatedKind;}
        }
        public int RcOldestEventID
        {
            get { return m_RcOldestEventID; }
        }

    } // ... end of class definition
}
