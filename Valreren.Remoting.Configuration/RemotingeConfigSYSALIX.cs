/*
 * Builds a fixed set of broker objects in this process and hands them out by name. Configure
 * creates each broker by reflection from the "Valreren.Business" assembly, initializes it and
 * stores it in m_Brokers, and only once all are stored does it call AllBrokersCreated on each. The
 * GetBroker overloads all read that dictionary; the Type-based ones first reduce a type to the
 * last segment of its name. Until Configure has run, the dictionary is empty and the non-generic
 * lookups return null.
 */
using System.Collections.Generic;
using System;
using Castle.DynamicProxy;
using Valreren.Framework.Remoting.IConfiguration;

using System.IO;
using System.IO.Compression;
using Valreren.Utilities.Remoting.Messaging;

namespace Valreren.Remoting.Configuration
{
    public class RemotingeConfigSYSALIX : IRemotingConfig
    {

        #region IRemotingConfig Members

        public string Type
        {
            // GetType() is the runtime type, so a subclass reports its own full name rather than
            // this class's.
            get { return GetType().ToString(); }
        }

        public object GetBroker(Type brokerType, Type businessType)
        {
            // Only the last dot-separated segment of the type name is used as the key, e.g.
            // "Valreren.Framework.Business.IBroker.IAlarmBroker" gives "IAlarmBroker"; businessType
            // plays no part in the lookup.
            string[] spl = brokerType.ToString().Split('.');
            // Split always returns at least one element, so the last index is valid even for a
            // name with no dot.
            string myType = spl[spl.Length - 1];
            return GetBroker(myType);

        }

        public object GetBroker(string brokerTypeName)
        {
            object theBroker = null;
            // Names that were never registered give null rather than a KeyNotFoundException, and
            // matching is case-sensitive because the dictionary uses the default string comparer.
            if (m_Brokers.ContainsKey(brokerTypeName))
                theBroker = m_Brokers[brokerTypeName];
            return theBroker;


        }


        public BrokerType GetBroker<BrokerType, BusinessType>()
            where BrokerType : Valreren.Framework.Business.IBroker.IBroker<BusinessType>
            where BusinessType : class,Valreren.Framework.Business.Interfaces.IBusinessObject
        {
            // If the stored broker does not implement BrokerType, the cast throws
            // InvalidCastException.
            return (BrokerType)GetBroker(typeof(BrokerType), typeof(BusinessType));
        }

        public int ClientNotificationPort
        {
            get { throw new NotImplementedException(); }
        }

        public string ServerName
        {
            get { throw new NotImplementedException(); }
        }

        public void Configure()
        {
            string myName = "";

            // One variable is reused for every broker, and each instance is stored before the
            // variable is reassigned.
            Valreren.Framework.Business.IBroker.IBrokerBase bk = null;

            // The ObjectHandle is unwrapped and cast to IBrokerBase. If this or Initialize throws,
            // Configure stops, the earlier brokers stay registered, and AllBrokersCreated is never
            // called.
            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.DigitalAndAnalogIOBroker").Unwrap();
            bk.Initialize();

            myName = "IDigitalAndAnalogIOBroker";
            // Each key must equal the last segment of the interface name that GetBroker(Type,
            // Type) derives. The indexer overwrites an existing entry, so a second Configure call
            // replaces each broker with a new instance.
            m_Brokers[myName] = bk;

            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.StatisticsBroker").Unwrap();
            bk.Initialize();
            myName = "IStatisticsBroker";
            m_Brokers[myName] = bk;

            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.SystemSettingsBroker").Unwrap();
            bk.Initialize();
            myName = "ISystemSettingsBroker";
            m_Brokers[myName] = bk;

            // The dummy event-log class is registered under the IRcEventLogBroker key, so lookups
            // for that interface receive it.
            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.RcEventLogBrokerDummy").Unwrap();
            bk.Initialize();
            myName = "IRcEventLogBroker";
            m_Brokers[myName] = bk;

            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.FourpoleBroker").Unwrap();
            bk.Initialize();
            myName = "IFourpoleBroker";
            m_Brokers[myName] = bk;

            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.DanbussNodeBroker").Unwrap();
            bk.Initialize();
            myName = "IDanbussNodeBroker";
            m_Brokers[myName] = bk;

            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.AlarmBroker").Unwrap();
            bk.Initialize();
            myName = "IAlarmBroker";
            m_Brokers[myName] = bk;


            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.ReeferContainerBroker").Unwrap();
            bk.Initialize();
            myName = "IReeferContainerBroker";
            m_Brokers[myName] = bk;

            bk = (Valreren.Framework.Business.IBroker.IBrokerBase)Activator.CreateInstance("Valreren.Business", "Valreren.Business.Broker.FileServerBroker").Unwrap();
            bk.Initialize();
            myName = "IFileServerBroker";
            m_Brokers[myName] = bk;

            // This pass runs only after every broker is in the dictionary, so each broker's
            // AllBrokersCreated can already look up the others.
            foreach (Valreren.Framework.Business.IBroker.IBrokerBase _bk in m_Brokers.Values)
                _bk.AllBrokersCreated();
        }

        public void OnShutDown()
        {
            throw new NotImplementedException();
        }

        public IInterceptor CastleInterceptor
        {
            get { throw new NotImplementedException(); }
        }

        public TcpMessagingManagerBase TcpMessagingManager
        {
            get { throw new NotImplementedException(); }
        }

        public bool EnableClientUpdates
        {
            get { throw new NotImplementedException(); }
        }

        public Stream GetCompressor()
        {
            throw new NotImplementedException();
        }

        public Stream GetCompressor(Stream stream, CompressionMode mode)
        {
            throw new NotImplementedException();
        }

        public Stream GetCompressor(byte[] buffer, CompressionMode mode)
        {
            throw new NotImplementedException();
        }

        public bool IsContainerCompressionEnabled
        {
            get { throw new NotImplementedException(); }
        }


        public bool IsInTestMode
        {
            // The value is fixed at false.
            get { return false; }
        }

        public bool IsInStressMode
        {
            get
            {
                return false;
            }

            // The setter discards the assigned value, so IsInStressMode always reads false.
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// The field initializer creates the dictionary at construction, so a GetBroker call before
        /// Configure finds an empty dictionary rather than a null one.
        /// </summary>
        private Dictionary<string, Valreren.Framework.Business.IBroker.IBrokerBase> m_Brokers = new Dictionary<string, Valreren.Framework.Business.IBroker.IBrokerBase>();
    }
}
