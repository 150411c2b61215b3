/*
 * Carries a newly created data point and the ReeferContainer that owns it to event handlers. Both
 * are fixed in the constructor and exposed only for reading.
 */
using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Slaves
{
    public class DataPointCreatedEventArgs : EventArgs
    {
        private IDataPoint m_TheDataPoint;
        private ReeferContainer m_TheOwner;

        public DataPointCreatedEventArgs(IDataPoint dataPoint, ReeferContainer owner)
        {
            m_TheDataPoint = dataPoint;
            m_TheOwner = owner;
        }

        public IDataPoint TheDataPoint
        {
            get { return m_TheDataPoint; }
        }

        public ReeferContainer Owner
        {
            get { return m_TheOwner; }
        }
    }
}
