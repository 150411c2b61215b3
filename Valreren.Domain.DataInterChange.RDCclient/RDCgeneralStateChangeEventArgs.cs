/*
 * Event data that carries one RDCgeneralStateChangeEventTypes value, which is set only through the
 * constructor because the property setter is private and nothing else assigns it.
 */
using System;

namespace Valreren.Domain.DataInterChange.RDCclient
{
    public class RDCgeneralStateChangeEventArgs : EventArgs
    {
        #region Private properties

        private RDCgeneralStateChangeEventTypes m_RDCeventType;

        #endregion

        #region Public properties

        public RDCgeneralStateChangeEventTypes RDCeventType
        {
            get { return m_RDCeventType; }
            private set { m_RDCeventType = value; }
        }

        #endregion

        #region Constructor

        public RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes typ)
        {
            RDCeventType = typ;
        }
        #endregion
    }
}
