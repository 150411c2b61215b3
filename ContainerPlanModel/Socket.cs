/*
 * Binds a socket name to at most one reefer container and re-raises that reefer's property and
 * data point events with the socket as sender. Assigning Reefer unsubscribes from the old reefer
 * and subscribes to the new one. It then raises DataPointChanged with Generic_General_Online on
 * every assignment, including null.
 */
using System;
using System.Xml.Serialization;
using Valreren.Framework.Business.Interfaces;
using System.ComponentModel;

namespace ContainerPlanModel
{
    [Serializable]
    public class Socket
    {
        public String FullName;

        [NonSerialized]
        IReeferContainer m_Reefer = null;
        [XmlIgnore]
        public IReeferContainer Reefer
        {
            get
            {
                return m_Reefer;
            }

            set
            {
                // LinkOut must run before the field changes, because it unsubscribes from the
                // reefer still held there.
                if (null != m_Reefer) LinkOut();
                m_Reefer = value;
                if (null != m_Reefer) LinkIn();
                if (null != _dataPointChanged)
                {
                    _dataPointChanged(this, new DataPointChangedEventArgs(ContainerDataPoint.Generic_General_Online));
                }
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        #region Communicaion with Reefer

        /// <summary>
        /// Event backing fields are marked NonSerialized so that subscribers are not serialized
        /// with the socket.
        /// </summary>
        [NonSerialized]
        PropertyChangedEventHandler _propertyChanged = null;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        [NonSerialized]
        EventHandler<DataPointChangedEventArgs> _dataPointChanged;

        public event EventHandler<DataPointChangedEventArgs> DataPointChanged
        {
            add { _dataPointChanged += value; }
            remove { _dataPointChanged -= value; }
        }

        void LinkIn()
        {
            // The reefer must also implement INotifyPropertyChanged, or this cast throws
            // InvalidCastException.
            m_Reefer.DataPointChanged += new EventHandler<DataPointChangedEventArgs>(m_Reefer_DataPointChanged);
            ((INotifyPropertyChanged)m_Reefer).PropertyChanged += new PropertyChangedEventHandler(m_Reefer_PropertyChanged);
        }

        void LinkOut()
        {
            // New delegates for the same method and target compare equal, so these removals undo
            // LinkIn.
            m_Reefer.DataPointChanged -= new EventHandler<DataPointChangedEventArgs>(m_Reefer_DataPointChanged);
            ((INotifyPropertyChanged)m_Reefer).PropertyChanged -= new PropertyChangedEventHandler(m_Reefer_PropertyChanged);
        }

        void m_Reefer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (null != _propertyChanged) _propertyChanged(this, e);
        }

        void m_Reefer_DataPointChanged(object sender, DataPointChangedEventArgs e)
        {
            // This data point detaches the reefer, which raises the Online event before the
            // original event is forwarded.
            if ((int)e.ChangedDataPoint == 5001)
            {
                this.Reefer = null;
            }

            if (null != _dataPointChanged)
            {
                _dataPointChanged(this, e);
            }
        }

        #endregion
    }
}
