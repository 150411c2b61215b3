using System;
using System.Collections.Generic;
using Valreren.Business;
using Valreren.Business.Broker;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities;

namespace LGPRSserver
{
    /// <summary>
    /// The local GPRS server side of the system: keeps the node that shows the state of the
    /// connection to the GPRS modem gateway, the containers reported through it, and the quick
    /// status (T17) and call (T33) telegrams the container broker has handled. It runs inside the
    /// server only, so it is created on first use rather than by the remoting configuration.
    /// </summary>
    [Serializable()]
    public class LGPRSbroker : BrokerBase<ILGPRSnode>, ILGPRSbroker
    {
        public static string RemotingName = "LGPRSbroker.rem";

        private const string c_NodeName = "LGPRS";
        private const string c_CMNLogName = "CMNLog";

        private static LGPRSbroker instance = null;
        private static readonly object instanceLock = new object();

        private readonly HashSet<string> m_MonitoredContainers = new HashSet<string>();
        private readonly Dictionary<string, List<long>> m_HandledT17 = new Dictionary<string, List<long>>();
        private readonly Dictionary<string, int> m_HandledT33 = new Dictionary<string, int>();
        private LGPRSnode m_Node;

        public LGPRSbroker()
            : base()
        {
            instance = this;
        }

        public static LGPRSbroker Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        new LGPRSbroker().Initialize();
                    return instance;
                }
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting lease never expires.
            return null;
        }

        protected override void InternalInitialize()
        {
        }

        protected override bool CanPersist()
        {
            return false;
        }

        /// <summary>
        /// GPRS needs its licence option; the node exists once InitializeLGPRS has run.
        /// </summary>
        public bool IsEnabled
        {
            get { return m_Node != null && SystemSettingsBroker.ClientInstance.OptionEnabled(ConfigOptions.GPRS); }
        }

        public ILGPRSnode GetLGPRSnode()
        {
            return m_Node;
        }

        /// <summary>
        /// Creates the status node (once); it starts online.
        /// </summary>
        public void InitializeLGPRS()
        {
            if (m_Node == null)
                m_Node = brokerObjects_.GetNewOrExisting<LGPRSnode>(Guid.Empty, c_NodeName);
        }

        public bool IsContainerMonitored(string containerID)
        {
            lock (m_MonitoredContainers)
                return IsEnabled && m_MonitoredContainers.Contains(containerID);
        }

        public void ContainerCreated(string containerID)
        {
            lock (m_MonitoredContainers)
                m_MonitoredContainers.Add(containerID);
            SetLastContainer(containerID);
        }

        /// <summary>
        /// A container that existed before the server started: it is known to the GPRS side
        /// again, as of its last expected connection.
        /// </summary>
        public void ContainerRecreated(string containerID, DateTime lastConnectExpected, string description)
        {
            lock (m_MonitoredContainers)
                m_MonitoredContainers.Add(containerID);
            DoCMNlog("Container recreated: " + containerID + " (" + description + "), last connect expected " + lastConnectExpected, false);
        }

        public void ContainerDeleted(string containerID)
        {
            lock (m_MonitoredContainers)
                m_MonitoredContainers.Remove(containerID);
        }

        /// <summary>
        /// Records the sequence numbers of the quick status telegrams handled, per modem IMEI, so
        /// that a telegram delivered again is recognised.
        /// </summary>
        public void AcknowledgeT17handling(Dictionary<string, List<long>> handledPerImei)
        {
            lock (m_HandledT17)
            {
                foreach (KeyValuePair<string, List<long>> pair in handledPerImei)
                {
                    List<long> handled;
                    if (!m_HandledT17.TryGetValue(pair.Key, out handled))
                        m_HandledT17[pair.Key] = handled = new List<long>();
                    handled.AddRange(pair.Value);
                    SetLastContainer(pair.Key);
                }
            }
        }

        public void AcknowledgeT33handling(Dictionary<string, List<byte[]>> handledPerImei)
        {
            lock (m_HandledT33)
            {
                foreach (KeyValuePair<string, List<byte[]>> pair in handledPerImei)
                {
                    int count;
                    m_HandledT33.TryGetValue(pair.Key, out count);
                    m_HandledT33[pair.Key] = count + pair.Value.Count;
                    SetLastContainer(pair.Key);
                }
            }
        }

        /// <summary>
        /// Asks for the call telegrams (T33) to be read now instead of at the next regular read.
        /// </summary>
        public void HastenT33read()
        {
            DoCMNlog("T33 read requested", false);
        }

        public void CancelCommand()
        {
            DoCMNlog("Command to GPRS container cancelled", true);
        }

        public void AfterReeferContainersPersist()
        {
            DoCMNlog("Containers persisted, " + m_MonitoredContainers.Count + " known to GPRS", false);
        }

        public void LGPRSsettingsMayHaveChanged()
        {
            if (m_Node != null)
                m_Node.LGPRSstatus = IsEnabled ? LGPRSstates.Active : LGPRSstates.NotEnabled;
        }

        /// <summary>
        /// Writes to the CMN log; important lines also go to the ordinary log.
        /// </summary>
        public void DoCMNlog(string text, bool important)
        {
            TextLog.WriteToCustomLog(c_CMNLogName, text);
            if (important)
                TextLog.WriteUnpleasantLog(text);
        }

        private void SetLastContainer(string containerID)
        {
            if (m_Node != null)
            {
                m_Node.LastContainer = containerID;
                m_Node.TimeSinceActivity = TimeSpan.Zero;
            }
        }
    }
}
