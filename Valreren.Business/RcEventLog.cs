using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business
{
    /// <summary>
    /// Main class for the RcEventLog
    /// </summary>
    [Serializable]
    [PrimaryClientInterface(typeof(IRcEventLog))]
    public class RcEventLog : BusinessObjectBase<RcEventLog>, IRcEventLog
    {
        /// <summary>
        /// Counter that clients watch. Only a change of value counts, so each new event needs a
        /// value different from the last one.
        /// </summary>
        private int m_RcEventAddedTrigCounter;

        private int m_OldestEventID;

        /// <summary>
        /// Constructor
        /// </summary>
        public RcEventLog()
            : base("")
        {
            m_RcEventAddedTrigCounter = 0;
            // int.MinValue marks that no oldest event ID has ever been set, meaning there is
            // nothing to read from the buffer. A real event ID must never be int.MinValue.
            m_OldestEventID = int.MinValue;
        }

        #region 'generalized attributes'

        /// <summary>
        /// [RoundTrip #"4.4.R(HC).09"]<br/>
        /// Incremented to notify the webclient, that a new event has arrived.
        /// </summary>
        public virtual int RcEventAddedTrigCounter
        {
            get { return m_RcEventAddedTrigCounter; }
            [Propagate(InterfaceType = typeof(RcEventLog))]
            set
            {
                // Assigning the same value leaves the field unchanged.
                if (m_RcEventAddedTrigCounter != value)
                {
                    m_RcEventAddedTrigCounter = value;
                }
            }
        }

        /// <summary>
        /// [RoundTrip #"4.4.R(HC).15"]<br/>
        /// The (lowest) EventID in the buffer. This is implemented as a overload of the LOG
        /// attribute, because LOG can't be modified directly. Module liable: HC<br/>
        /// If this value same as the minimum value of integer, it means this the INITIAL-value that has never been
        /// changed which implies that the HC-module doesn't need to read from the buffer. See the LOG-attribute for
        /// more information.
        /// </summary>
        public virtual int OldestEventID
        {
            get { return m_OldestEventID; }
            [Propagate(InterfaceType = typeof(RcEventLog))]
            set
            {
                if (m_OldestEventID != value)
                {
                    m_OldestEventID = value;
                }
            }
        }

        #endregion
    }
}
