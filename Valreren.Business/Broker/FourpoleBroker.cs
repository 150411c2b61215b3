/*
 * Tracks four-pole monitoring nodes (FMM_RMLNode objects) and the state of each configured plug,
 * and turns the plug signals they report into container data points, events and alarms. AfterLoad
 * reads the station and plug layout from Location.dat, falling back to Location.cpy, and starts
 * two timers; AllBrokersCreated then captures the settings and links nodes to their pseudo
 * containers, so it must run before any signal handling. HandleFourpoleSignalData decodes each
 * poll and matches every plug location to a real container, or creates a placeholder ("dummy")
 * container when none is found. It also starts countdowns in the shared m_FourpolePlugStates
 * dictionary. The main timer ticks those countdowns down, raising or clearing alarms and writing
 * pending configuration changes. The one-shot cleanup timer moves a dummy's data onto a real
 * container later entered at the same location.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Valreren.Business.Interfaces;
using Valreren.Business.Settings;
using Valreren.Business.Slaves;
using Valreren.Business.FMM_RML;
using Valreren.Framework.Utilities;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.DataBinding;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// Broker whose managed objects, held in the base class's brokerObjects_ list, are the FMM
    /// nodes. It also owns per-plug state that is keyed by location string rather than by node.
    /// </summary>
    [Serializable]
    public class FourpoleBroker : BrokerBase<IFMM_RMLNode>, IFourpoleBrokerBusiness
    {
        /// <summary>
        /// Set by the constructor. The Instance getter only asks the remoting configuration for the
        /// broker when no constructor has run yet.
        /// </summary>
        private static FourpoleBroker instance = null;

        public static string RemotingName = "FourpoleBroker.rem";

        /// <summary>
        /// Location.dat is the current configuration. Location.cpy is the previous Location.dat,
        /// renamed by SaveConfiguration. A Location.dat that fails to load while the copy loads is
        /// renamed to .bad.
        /// </summary>
        private const string c_LocationDatFileName = "Location";
        private const string c_LocationDatExtension = ".dat";
        private const string c_LocationDatCopyExtension = ".cpy";
        private const string c_LocationDatBadFileExtension = ".bad";

        //=========================================
        // See AlarmBroker for the corresponding enum
        //
        private const int c_AlarmNoTempOutOfRange = 0;
        /// <summary>
        /// Alarm numbers within AlarmGroupEnum.Unit4pole, passed to UpdateAlarm together with the
        /// container the alarm belongs to.
        /// </summary>
        private const int c_AlarmNoDefrostingTooLong = 1;

        //==========================================
        private AlarmOwner m_FourpoleFatalOwner = null;

        /// <summary>
        /// Null when the option is off or neither location file could be parsed. In either case
        /// m_FourpoleFunctionalityEnabled ends up false, and the public entry points rely on that
        /// pairing before dereferencing this.
        /// </summary>
        private FourpoleConfiguration m_FourpoleConfiguration = null;
        /// <summary>
        /// Every plug countdown is measured in ticks of this timer and computed as a TimeSpan's
        /// milliseconds divided by Interval. For example, a 60 s limit with a 7000 ms interval
        /// gives (int)(60000/7000) = 8 ticks.
        /// </summary>
        private System.Timers.Timer m_FourpoleTimer = null;
        private System.Timers.Timer m_FourpoleCleanupTimer = null;
        /// <summary>
        /// Not a constant despite its name. AfterLoad replaces it with the FourpoleDefaultPrefix
        /// app setting when that is exactly four characters. It is used both to build dummy
        /// container IDs and to recognise existing dummies by their prefix.
        /// </summary>
        private string c_FourpoleDummyPrefix = "FPMC";

        /// <summary>
        /// Set in AfterLoad from the Enable_Four_pole option and cleared again there when no
        /// configuration loads. Public and internal entry points return early while it is false.
        /// </summary>
        private bool m_FourpoleFunctionalityEnabled = false;
        
        /// <summary>
        /// Mutable state for one plug location. Each timer field counts down in main-timer ticks,
        /// and a value of -1 means the countdown is not running. RealContainerID takes precedence
        /// over DummyContainerID wherever both are consulted.
        /// </summary>
        private class FourpolePlugStatusClass
        {
            public bool ContainerConnected { get; set; }
            public bool BeingDefrosting { get; set; }
            public bool BeingInRange { get; set; }
            public string DummyContainerID { get; set; }
            public string RealContainerID { get; set; }
            public FourpoleStationConfiguration Station { get; set; }
            /// <summary>
            /// Set when all three signals of a connected plug drop. While DisconnectedTimer runs,
            /// the plug is still counted as connected, and it can hold back the out-of-range alarm
            /// when the cut-off setting is on.
            /// </summary>
            public bool DisconnectedRecently { get; set; }
            public int DisconnectedTimer { get; set; }
            /// <summary>
            /// Grace period after plug-in. GiveOutOfRangeAlarmIfNotCutOff refuses to alarm while
            /// this is true, and the check is repeated when ConnectedTimer expires.
            /// </summary>
            public bool ConnectedRecently { get; set; }
            public int ConnectedTimer { get; set; }
            /// <summary>
            /// Grace period after a defrost ends, with the same role as ConnectedRecently. It is
            /// cancelled when defrosting starts again.
            /// </summary>
            public bool DefrostedRecently { get; set; }
            public int DefrostingStoppedTimer { get; set; }
            /// <summary>
            /// Counts down only while BeingDefrosting and the value is zero or more. The alarm is
            /// raised once it reaches zero or below. A negative value therefore means either
            /// disabled or already expired, and UserSettingsChanged relies on that to decide
            /// whether an alarm must be cleared.
            /// </summary>
            public int DefrostingTooLongTimer { get; set; }
            public FourpolePlugStatusClass()
            {
                // Reset puts every countdown at -1, so a new entry starts with no timer running.
                Reset();
            }
            /// <summary>
            /// Called when a plug first shows signals without a known container, and from
            /// ContainerDeleted. Clearing both IDs makes the next poll with any signal bit set
            /// search for or create a container again.
            /// </summary>
            public void Reset()
            {
                ContainerConnected = false;
                BeingDefrosting = false;
                BeingInRange = false;
                DummyContainerID = string.Empty;
                RealContainerID = string.Empty;
                Station = null;
                DisconnectedRecently = false;
                DisconnectedTimer = -1;
                ConnectedRecently = false;
                ConnectedTimer = -1;
                DefrostedRecently = false;
                DefrostingStoppedTimer = -1;
                DefrostingTooLongTimer = -1;
            }
        }

        /// <summary>
        /// Keyed by FourpolePlugConfiguration.Location, the same string compared with a container's
        /// Generic_LoadData_Location data point. Entries are added in HandleFourpoleSignalData
        /// under a lock and are never removed, only Reset. The signal handler and both timer
        /// handlers use the same value objects.
        /// </summary>
        private Dictionary<string, FourpolePlugStatusClass> m_FourpolePlugStates = new Dictionary<string, FourpolePlugStatusClass>();

        /// <summary>
        /// Copies the key/value pairs under the lock so callers can loop while another thread adds
        /// keys. The values are the same objects, so changes made through the snapshot change the
        /// live state.
        /// </summary>
        private List<KeyValuePair<string, FourpolePlugStatusClass>> SnapshotPlugStates()
        {
            lock (m_FourpolePlugStates)
                return m_FourpolePlugStates.ToList();
        }

        /// <summary>
        /// Assigned only in AllBrokersCreated. HandleFMMalarms, UserSettingsChanged,
        /// GiveOutOfRangeAlarmIfNotCutOff and the timer handlers dereference it, so they depend on
        /// that call having run.
        /// </summary>
        private static SystemSettings m_Settings = null;        // Shadow settings, so we know about changes

        /// <summary>
        /// Last seen setting values. UserSettingsChanged compares them with m_Settings to detect
        /// off-to-on and on-to-off transitions, then stores the new values.
        /// </summary>
        private bool m_OldCutOffOutOfRangeAlarmWhileTimerIsRunningEnabled = false;
        private bool m_OldDefrostingTooLongAlarmEnabled = false;
        private bool m_OldFMMOfflineAlarmEnabled = false;

        /// <summary>
        /// Set by SaveConfigurationAsync and consumed at the end of each main-timer tick. Several
        /// changes within one interval therefore produce a single write on the timer thread.
        /// </summary>
        private bool m_DoSaveConfiguration = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public FourpoleBroker()
            : base()
        {
            // Registers this object so that later Instance calls return it without going through
            // RemotingConfigBase.
            instance = this;
        }



        /// <summary>
        /// Returns the Singleton instance
        /// </summary>
        public static FourpoleBroker Instance
        {
            get
            {
                // Lazily fetched from the remoting configuration when no constructor has run yet.
                // The cast assumes the broker registered for IFourpoleBroker is this class.
                instance = instance ?? (FourpoleBroker)Valreren.Remoting.Configuration.RemotingConfigBase.Instance.GetBroker<IFourpoleBroker, IFMM_RMLNode>();
                return instance;
            }
        }

        /// <summary>
        /// ClientInstance and BusinessInstance return the same object, exposed through two
        /// different interfaces.
        /// </summary>
        public static IFourpoleBroker ClientInstance
        {
            get { return Instance; }
        }

        public static IFourpoleBrokerBusiness BusinessInstance
        {
            get { return Instance; }
        }

        /// <summary>
        /// Returns the first node with the given station number, or null. UpdateConnectedCounts,
        /// ReplaceStation, ExchangePlugLocations and ChangeStationDescription look nodes up this
        /// way.
        /// </summary>
        public FMM_RMLNode GetExisting(int stationNo)
        {
            IFMM_RMLNode retval = brokerObjects_.Find(delegate(IFMM_RMLNode node)
            {
                return node.StationNo == stationNo;
            });

            return (FMM_RMLNode)retval;
        }

        /// <summary>
        /// Matches on the node's pseudo container ID, which is how ReplaceStation finds a node that
        /// has no configured station number.
        /// </summary>
        private FMM_RMLNode GetExisting(string slaveName)
        {
            IFMM_RMLNode retval = brokerObjects_.Find(delegate(IFMM_RMLNode node)
            {
                return node.MyPseudoContainersID == slaveName;
            });

            return (FMM_RMLNode)retval;
        }

        /// <summary>
        /// The lookup key is the station number when it is zero or more, otherwise fmm's container
        /// ID. A new node's ID is "FMM" plus either the station number padded to three digits
        /// (station 7 gives "FMM007"), the container ID from its fifth character on ("ABCD0001234"
        /// gives "FMM0001234"), or a timestamp. Callers subscribe OnlineChanged themselves when
        /// createdNew comes back true.
        /// </summary>
        private FMM_RMLNode GetNewOrExisting(int stationNo, IReeferContainer fmm, string nodeDescription, ref bool createdNew)
        {
            IFMM_RMLNode node;

            // Reset first so that a lookup hit reports false to the caller.
            createdNew = false;

            node = null;

            if (stationNo >= 0)
                node = brokerObjects_.Find(
                    delegate(IFMM_RMLNode mynode)
                    {
                        return mynode.StationNo == stationNo;
                    });
            else
                node = brokerObjects_.Find(
                    delegate(IFMM_RMLNode mynode)
                    {
                        return mynode.MyPseudoContainersID == fmm.ContainerID;
                    });

            if (node == null)
            {
                string id = "FMM";
                if (stationNo >= 0)
                    id += stationNo.ToString("D3");
                else
                    if (fmm != null)
                        id += fmm.ContainerID.Substring(4);
                    else
                        id += DateTime.Now.ToString("yyyyMMddHHmmssfff");
                node = DataBoundObject.CreateClassProxy<FMM_RMLNode>(id, stationNo, fmm, nodeDescription);
                ((IDataBoundObject)node).ResumeInterception();
                brokerObjects_.Add(node);

                RcGeneralEvent evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.UnitCreation, "Network unit creation", "", "", "",
                                        RcGeneralEvent.RcEventScopes.Unit, node.Id, node.Name, "",
                                        RcGeneralEvent.RcEventTriggers.System, "FourpoleBroker");
                // The unit-creation event is logged only for newly created nodes, not on lookup
                // hits.
                RcEventLogBroker.GetInstance().RcSubmitEvent(evt);

                createdNew = true;
            }

            return (FMM_RMLNode)node;
        }

        /// <summary>
        /// Under the broker list's lock, re-fetches the node by Id, deletes every alarm it owns,
        /// unsubscribes node_OnlineChanged and removes it. A null node, or one no longer in the
        /// list, is ignored.
        /// </summary>
        private void RemoveItem(FMM_RMLNode node)
        {
            if (node == null)
                return;
            
            FMM_RMLNode objectToDelete;

            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                objectToDelete = brokerObjects_[node.Id] as FMM_RMLNode;
                if (objectToDelete != null)
                {
                    AlarmBroker.BusinessInstance.DeleteAllAlarmsForOwner(objectToDelete);
                    objectToDelete.OnlineChanged -= new EventHandler<EventArgs>(node_OnlineChanged);
                    brokerObjects_.Remove(node.Id);
                }
            }
        }

        /// <summary>
        /// Returning null gives the remoting object an infinite lease, so the lifetime service
        /// never disconnects it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Lets the base class persist the node list, using the types from
        /// GetPersistationTypesInvolved.
        /// </summary>
        protected override bool CanPersist()
        {
            return true;
        }

        /// <summary>
        /// Online status changed
        /// </summary>
        private void node_OnlineChanged(object sender, EventArgs e)
        {
            // A sender that is not an FMM_RMLNode becomes null, which HandleFMMalarms ignores.
            // UserSettingsChanged also calls this directly to re-evaluate every node.
            FMM_RMLNode castedObjectChanged = sender as FMM_RMLNode;
            HandleFMMalarms(castedObjectChanged);
        }

        /// <summary>
        /// Key 1 is cleared when the node is online or assumeOnline is set. It is raised only when
        /// the node is offline, FMMOfflineAlarmEnabled is on and the node has a pseudo container;
        /// otherwise it is left untouched. Key 0 is only ever cleared here; AllBrokersCreated
        /// raises it at start-up. ReportNewFMM passes assumeOnline so both keys clear regardless of
        /// IsOnline.
        /// </summary>
        private void HandleFMMalarms(FMM_RMLNode node, bool assumeOnline = false)
        {
            if (node == null)
                return;

            AlarmKey key = new AlarmKey(AlarmGroupEnum.NetworkUnitGeneral, 1);
            if (node.IsOnline || assumeOnline)
                AlarmBroker.BusinessInstance.UpdateDelayedAlarm(key, node, 0, 0, false, AlarmCreator.System, AlarmCreator.System.ToString());
            else if (m_Settings.FourPoleParams.FMMOfflineAlarmEnabled && node.MyPseudoContainerExists)
                AlarmBroker.BusinessInstance.UpdateDelayedAlarm(key, node, 0, 0, true, AlarmCreator.System, AlarmCreator.System.ToString());

            if (node.IsOnline || assumeOnline)
            {
                key = new AlarmKey(AlarmGroupEnum.NetworkUnitGeneral, 0);
                AlarmBroker.BusinessInstance.UpdateDelayedAlarm(key, node, 0, 0, false, AlarmCreator.System, AlarmCreator.System.ToString());
            }
        }

        /// <summary>
        /// Resets only the first plug whose dummy or real ID equals id. The next poll of that plug
        /// with any signal bit set will then re-match a container by location or create a new
        /// dummy.
        /// </summary>
        internal void ContainerDeleted(string id)
        {
            if (!m_FourpoleFunctionalityEnabled || string.IsNullOrWhiteSpace(id))
                return;

            foreach (KeyValuePair<string, FourpolePlugStatusClass> dummyState in SnapshotPlugStates())
                if (id.Equals(dummyState.Value.DummyContainerID) || id.Equals(dummyState.Value.RealContainerID))
                {
                    dummyState.Value.Reset();
                    break;
                }
        }

        /// <summary>
        /// Acts only on transitions. When the cut-off setting is turned off, every plug's
        /// out-of-range alarm is re-evaluated, because a running disconnect countdown no longer
        /// holds it back. Turning the cut-off on needs no per-plug action.
        /// </summary>
        internal void UserSettingsChanged()
        {
            bool cutOffOff = false;
            bool cutOffOn = false;
            bool defrostOff = false;
            bool defrostOn = false;

            // Each flag is true only when the value changed in that direction since the last call.
            // Setting the same value twice produces no action.
            cutOffOff = m_OldCutOffOutOfRangeAlarmWhileTimerIsRunningEnabled && !m_Settings.FourPoleParams.CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled;
            cutOffOn = !m_OldCutOffOutOfRangeAlarmWhileTimerIsRunningEnabled && m_Settings.FourPoleParams.CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled;
            defrostOff = m_OldDefrostingTooLongAlarmEnabled && !m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled;
            defrostOn = !m_OldDefrostingTooLongAlarmEnabled && m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled;
            if (cutOffOff || cutOffOn || defrostOff || defrostOn)
            {
                foreach (KeyValuePair<string, FourpolePlugStatusClass> dummyState in SnapshotPlugStates())
                {
                    // Out-of-range is re-evaluated only for the cut-off-off transition; cut-off-on
                    // falls through to the defrost handling.
                    if (cutOffOff)
                        GiveOutOfRangeAlarmIfNotCutOff(dummyState.Value);
                    if (defrostOff)
                    {   // Defrosting too long alarm is disabled
                        if (dummyState.Value.BeingDefrosting && dummyState.Value.DefrostingTooLongTimer < 0)
                        {   // We are defrosting, and the defrosting too long alarm has already been given.
                            // Prefers the real container, falling back to the dummy only when no
                            // real ID is recorded.
                            ReeferContainer containerInstance = GetContainerInstance(dummyState.Value.RealContainerID, dummyState.Value.DummyContainerID);
                            if (containerInstance != null)
                                AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Unit4pole, c_AlarmNoDefrostingTooLong, containerInstance, false, AlarmCreator.Other, "Four-pole");
                        }
                        // Disable it for those defrosting
                        dummyState.Value.DefrostingTooLongTimer = -1;
                    }
                    else if (defrostOn)
                        dummyState.Value.DefrostingTooLongTimer = (int)(m_Settings.FourPoleParams.DefrostingTooLongTimeLimit.TotalMilliseconds / m_FourpoleTimer.Interval);
                }

                // The baseline is updated after the plug loop, and only when one of the four flags
                // was set.
                m_OldCutOffOutOfRangeAlarmWhileTimerIsRunningEnabled = m_Settings.FourPoleParams.CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled;
                m_OldDefrostingTooLongAlarmEnabled = m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled;
            }

            // A change to FMMOfflineAlarmEnabled re-runs HandleFMMalarms for every node, so
            // existing offline alarms follow the new setting at once.
            if (m_OldFMMOfflineAlarmEnabled != m_Settings.FourPoleParams.FMMOfflineAlarmEnabled)
            {
                IEnumerable<IFMM_RMLNode> allFMMs = GetAll();
                foreach (IFMM_RMLNode node in allFMMs)
                    node_OnlineChanged(node, EventArgs.Empty);
                m_OldFMMOfflineAlarmEnabled = m_Settings.FourPoleParams.FMMOfflineAlarmEnabled;
            }
        }


        protected override void InternalInitialize()
        {
        }


        /// <summary>
        /// Runs before AllBrokersCreated. It decides m_FourpoleFunctionalityEnabled, loads the
        /// configuration with a fallback to the copy file, and starts the timers only when a
        /// configuration exists.
        /// </summary>
        protected override void AfterLoad()
        {
            base.AfterLoad();

            // When the option is off nothing else here or in AllBrokersCreated runs, so the timers
            // are never created.
            m_FourpoleFunctionalityEnabled = SystemSettingsBroker.ClientInstance.OptionEnabled(Utilities.ConfigOptions.Enable_Four_pole);

            if (!m_FourpoleFunctionalityEnabled)
                return;

            // Configuration file stuff
            string locDatPath = GetThisApplicationsDataFolder();
            // Both paths share the application's data folder, the same one SaveConfiguration
            // writes to.
            string copyLocDatPath = Path.Combine(locDatPath, c_LocationDatFileName + c_LocationDatCopyExtension);
            locDatPath = Path.Combine(locDatPath, c_LocationDatFileName + c_LocationDatExtension);

            string[] fileContents;

            if (File.Exists(locDatPath))
            {
                try
                {
                    // Any exception, whether an I/O error or a parse failure, leaves the
                    // configuration null and triggers the copy-file attempt.
                    fileContents = File.ReadAllLines(locDatPath);
                    m_FourpoleConfiguration = FourpoleConfiguration.ConstructFromGetPersistationString(fileContents);
                }
                catch (Exception e)
                {
                    TextLog.WriteUnpleasantLog(c_LocationDatFileName + c_LocationDatExtension + " could not be read:\r\n" + e.Message);
                    m_FourpoleConfiguration = null;
                }
            }
            else
                TextLog.WriteUnpleasantLog(c_LocationDatFileName + c_LocationDatExtension + " not found");

            // Second attempt
            if (m_FourpoleConfiguration == null)
            {
                // The Location.dat failed - try Location.cpy
                if (File.Exists(copyLocDatPath))
                {
                    try
                    {
                        // After a successful parse the broken Location.dat becomes Location.bad
                        // and the copy becomes the new Location.dat, so no .cpy remains until the
                        // next save. An exception from any of these moves also discards the parsed
                        // configuration.
                        fileContents = File.ReadAllLines(copyLocDatPath);
                        m_FourpoleConfiguration = FourpoleConfiguration.ConstructFromGetPersistationString(fileContents);
                        TextLog.WriteUnpleasantLog("Safety copy file " + c_LocationDatFileName + c_LocationDatCopyExtension + " was used");

                        // Rename the defect Location.dat and copy the temporary Location.cpy to Location.dat
                        if (File.Exists(locDatPath))
                        {
                            // Any older .bad file is deleted first because File.Move throws when
                            // the target already exists.
                            string badLocDatPath = locDatPath.Replace(c_LocationDatExtension, c_LocationDatBadFileExtension);
                            if (File.Exists(badLocDatPath))
                                File.Delete(badLocDatPath);
                            File.Move(locDatPath, badLocDatPath);
                        }

                        File.Move(copyLocDatPath, locDatPath);
                    }
                    catch (Exception e)
                    {
                        TextLog.WriteUnpleasantLog(c_LocationDatFileName + c_LocationDatCopyExtension + " could not be read:\r\n" + e.Message);
                        m_FourpoleConfiguration = null;
                    }
                }
                else
                    TextLog.WriteUnpleasantLog(c_LocationDatFileName + c_LocationDatCopyExtension + " not found");
            }

            // With no configuration the whole function is switched off. A system alarm is raised
            // on a standalone AlarmOwner, since no node or container exists to own it.
            if (m_FourpoleConfiguration == null)
            {
                // No configuration, so disable the entire function
                m_FourpoleFunctionalityEnabled = false;

                // Create a unit independent "Fatal" alarm for the user to see
                AlarmKey fatalAlarm = new AlarmKey(AlarmGroupEnum.SystemGeneral, 22);
                m_FourpoleFatalOwner = new AlarmOwner("FourpoleSystem");
                AlarmBroker.BusinessInstance.UpdateAlarm(fatalAlarm, m_FourpoleFatalOwner, true, AlarmCreator.System, "Four-pole");
                TextLog.WriteUnpleasantLog("Gave alarm");
            }
            else
            {
                // Start the timing
                InitializeTiming();

                // Fetch the prefix used for dummy containers
                string tmp = ConfigurationManager.AppSettings["FourpoleDefaultPrefix"];
                // Only a non-blank four-character value replaces the default prefix, keeping the
                // 11-character dummy IDs built in HandleFourpoleSignalData in the same layout.
                if (!string.IsNullOrWhiteSpace(tmp) && tmp.Length == 4)
                    c_FourpoleDummyPrefix = tmp;
            }
        }

        /// <summary>
        /// Delegates to FMM_RMLNode for the list of types involved in persisting the nodes.
        /// </summary>
        protected override List<Type> GetPersistationTypesInvolved()
        {
            return FMM_RMLNode.GetTypesInvolved();
        }

        /// <summary>
        /// Called after all brokers have been created - reads all network nodes from persistation
        /// </summary>
        public override void AllBrokersCreated()
        {
            // In order, this method captures the settings and their baseline and names every
            // loaded node, raising offline alarms if enabled. It then links FMM-type containers to
            // nodes and subscribes to their online changes, creates nodes for configured stations
            // that have none, and finally listens for container auto-deletes. Later signal
            // handling relies on m_Settings set here.
            if (!m_FourpoleFunctionalityEnabled)
                return;

            m_Settings = SystemSettingsBroker.BusinessInstance.Settings;     // Current settings
            m_OldCutOffOutOfRangeAlarmWhileTimerIsRunningEnabled = m_Settings.FourPoleParams.CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled;
            m_OldDefrostingTooLongAlarmEnabled = m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled;
            m_OldFMMOfflineAlarmEnabled = m_Settings.FourPoleParams.FMMOfflineAlarmEnabled;
            IEnumerable<IReeferContainer> allReefers =  ReeferContainerBroker.Instance.GetAll();
            // Same object as this, so this is the broker's own node list.
            IEnumerable<IFMM_RMLNode> allNodes = Instance.GetAll();     // All FMM nodes

            // Set various stuff, give offline alarms
            foreach (IFMM_RMLNode fmmNode in allNodes)
            {
                FMM_RMLNode castedFmmNode = fmmNode as FMM_RMLNode;
                if (castedFmmNode != null)
                {
                    // Each loaded node's name is set from its stored description.
                    castedFmmNode.SetName(castedFmmNode.Description);       // Tell the container where we are

                    // Give off-line alarms for all nodes to start with. The nodes going off-/online will control the alarms from this point
                    if (m_Settings.FourPoleParams.FMMOfflineAlarmEnabled)
                        AlarmBroker.BusinessInstance.UpdateDelayedAlarm(new AlarmKey(AlarmGroupEnum.NetworkUnitGeneral, 0), castedFmmNode, -1, 0, true, AlarmCreator.System, AlarmCreator.System.ToString());
                }
            }

            // Set pseudo containers in nodes
            foreach (IReeferContainer reefer in allReefers)
            {
                ReeferContainer castedReefer = reefer as ReeferContainer;
                IDataPoint controllerTypeDP = castedReefer.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
                if (controllerTypeDP != null && controllerTypeDP.ObjectValue != null)
                {
                    ReeferControllerType controllerType = (ReeferControllerType)controllerTypeDP.ObjectValue;
                    // Only containers whose controller type data point is FMM are linked. Each
                    // goes to the first node whose pseudo container ID equals its container ID.
                    if (controllerType == ReeferControllerType.FMM)
                        foreach (IFMM_RMLNode fmmNode in allNodes)
                        {
                            FMM_RMLNode castedFmmNode = (FMM_RMLNode)fmmNode;
                            if (castedFmmNode.MyPseudoContainersID.Equals(castedReefer.ContainerID))
                            {   // The FMM
                                castedFmmNode.SetPseudoContainer(reefer);
                                castedFmmNode.OnlineChanged += new EventHandler<EventArgs>(node_OnlineChanged);
                                break;
                            }
                        }
                }
            }

            // Create new pseudo reefers
            foreach (FourpoleStationConfiguration stationConfig in m_FourpoleConfiguration.Stations)
            {
                bool matchFound = false;
                foreach (IFMM_RMLNode fmmNode in allNodes)
                {
                    FMM_RMLNode castedFmmNode = (FMM_RMLNode)fmmNode;
                    if (stationConfig.SlaveName.Equals(castedFmmNode.MyPseudoContainersID))
                    {   // The FMM
                        // Copy plug information to the node from the loaded configuration in case it is needed below
                        if (castedFmmNode.Plugs == null)
                        {
                            // An existing node gets plug settings copied from the configuration
                            // only when it has none; a node that already has Plugs keeps its own
                            // list.
                            castedFmmNode.Plugs = new List<FourpolePlugSettings>();
                            foreach (FourpolePlugConfiguration plugConfig in stationConfig.Plugs)
                            {
                                FourpolePlugConfiguration plug = plugConfig as FourpolePlugConfiguration;
                                FourpolePlugSettings temp = new FourpolePlugSettings(plug.PlugNo, plug.BayNo, plug.RowNo, plug.TierNo);
                                castedFmmNode.Plugs.Add(temp);
                            }
                        }

                        matchFound = true;
                        break;
                    }
                    // else not the correct node
                }

                // A station counts as matched when some node's pseudo container ID equals the
                // station's SlaveName. Otherwise a node keyed by station number is fetched or
                // created.
                if (!matchFound)
                {   // No node exists for the station configuration found
                    FMM_RMLNode fmmNode;
                    bool createdNew = false;

                    // A node that already exists for this station number is reused, and its Plugs
                    // are overwritten below. Only a freshly created node is subscribed to
                    // OnlineChanged.
                    fmmNode = GetNewOrExisting(stationConfig.StationNo, null, stationConfig.AlternativeName, ref createdNew);
                    if (createdNew)
                        fmmNode.OnlineChanged += new EventHandler<EventArgs>(node_OnlineChanged);

                    // Stays null when the station has no plugs configured, so such a node ends up
                    // with Plugs set to null.
                    List<FourpolePlugSettings> tempPlugs = null;
                    if (stationConfig.Plugs.Count > 0)
                    {
                        tempPlugs = new List<FourpolePlugSettings>();
                        foreach (FourpolePlugConfiguration plugConfig in stationConfig.Plugs)
                        {
                            FourpolePlugConfiguration plug = plugConfig as FourpolePlugConfiguration;
                            FourpolePlugSettings temp = new FourpolePlugSettings(plug.PlugNo, plug.BayNo, plug.RowNo, plug.TierNo);
                            tempPlugs.Add(temp);
                        }
                    }
                    fmmNode.Plugs = tempPlugs;

                    // Raised for these nodes regardless of FMMOfflineAlarmEnabled, unlike the
                    // start-up loop above.
                    AlarmBroker.BusinessInstance.UpdateDelayedAlarm(new AlarmKey(AlarmGroupEnum.NetworkUnitGeneral, 0), fmmNode, -1, 0, true, AlarmCreator.System, AlarmCreator.System.ToString());
                }
                //else 4 pole node previously created
            }

            (ReeferContainerBroker.Instance as ReeferContainerBroker).AutoDeletePerformed += new EventHandler<AutoDeleteEventArgs>(ReeferContainerBroker_AutoDeletePerformed);
        }

        /// <summary>
        /// For each auto-deleted container ID, detaches the pseudo container from the first node
        /// that uses it. The node itself remains in the broker.
        /// </summary>
        private void ReeferContainerBroker_AutoDeletePerformed(object sender, AutoDeleteEventArgs e)
        {
            IEnumerable<IFMM_RMLNode> allNodes = GetAll();     // All FMM nodes
            if (allNodes == null)
                return;

            foreach (string deletedContainerID in e.DeletedContainers)
                foreach (IFMM_RMLNode fmmNode in allNodes)
                {
                    if (fmmNode.MyPseudoContainersID.Equals(deletedContainerID))
                    {
                        FMM_RMLNode castedFmmNode = fmmNode as FMM_RMLNode;
                        if (castedFmmNode != null)
                            castedFmmNode.SetPseudoContainer(null);

                        break;
                    }
                }
        }

        /// <summary>
        /// Creates each timer at most once, so repeated calls only restart the main timer. A
        /// parsable FourpoleBaseTime app setting gives the main period in milliseconds. A missing
        /// or unparsable value gives 9000 ms, and an exception reading configuration gives 8000 ms.
        /// </summary>
        private void InitializeTiming()
        {
            double period;

            if (m_FourpoleTimer == null)
            {
                // Read configuration parameters
                period = 7000; // Port sample time is 5 sec, so we wait 2 sec. more
                try
                {
                    string config = System.Configuration.ConfigurationManager.AppSettings["FourpoleBaseTime"];
                    if (!double.TryParse(config, out period))
                        period = 9000;
                }
                catch
                {
                    period = 8000;
                }
                
                // Initialize the timer for alarm logic and creation of dummy fmm's
                m_FourpoleTimer = new System.Timers.Timer(period);
                m_FourpoleTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_FourpoleTimer_Elapsed);
            }

            // Elapsed runs on a thread-pool thread, so ticks can overlap with
            // HandleFourpoleSignalData. That is why the plug dictionary is read through
            // SnapshotPlugStates.
            m_FourpoleTimer.Start();

            // The cleanup timer is created here but not started. HandleFourpoleSignalData starts
            // it when it creates a dummy container.
            if (m_FourpoleCleanupTimer == null)
            {
                period = 3000;
                
                // Initialize the cleanup timer for toggling connected dummy status
                m_FourpoleCleanupTimer = new System.Timers.Timer(period);
                // One-shot: it fires 3 s after each Start, and its handler restarts it while
                // unmatched dummies remain.
                m_FourpoleCleanupTimer.AutoReset = false;
                m_FourpoleCleanupTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_FourpoleCleanupTimer_Elapsed);
            }           
        }

        /// <summary>
        /// Only raises the flag. The write happens at the end of the next main-timer tick, up to
        /// one interval later.
        /// </summary>
        private void SaveConfigurationAsync()
        {
            m_DoSaveConfiguration = true;
        }

        /// <summary>
        /// Rotates the files before writing. An existing Location.cpy moves to the system temp
        /// folder, replacing any earlier one there, Location.dat becomes Location.cpy, and the new
        /// content is written as Location.dat. The copy therefore holds the previous version, which
        /// AfterLoad falls back to.
        /// </summary>
        private void SaveConfiguration()
        {
            // Returns without writing when the function is off or there is no configuration. An
            // empty station list is never written.
            if (!m_FourpoleFunctionalityEnabled || m_FourpoleConfiguration == null || m_FourpoleConfiguration.Stations.Count == 0)
                return;

            string locDatPath = GetThisApplicationsDataFolder();
            string copyLocDatPath = Path.Combine(locDatPath, c_LocationDatFileName + c_LocationDatCopyExtension);
            locDatPath = Path.Combine(locDatPath, c_LocationDatFileName + c_LocationDatExtension);
            string tempCopy = string.Empty;

            if (File.Exists(locDatPath))
            {
                // Delete existing and save as one
                if (File.Exists(copyLocDatPath))
                {   // There already exists a temporary copy of the last location.dat,
                    // so it should be be saved in an archive in case the system decides it likes the bad Location.dat better...
                    tempCopy = System.IO.Path.GetTempPath();
                    tempCopy = Path.Combine(tempCopy, c_LocationDatFileName + c_LocationDatCopyExtension);
                    if (File.Exists(tempCopy))
                        File.Delete(tempCopy);
                    File.Move(copyLocDatPath, tempCopy);
                    TextLog.WriteUnpleasantLog(c_LocationDatFileName + c_LocationDatCopyExtension + " moved to " + tempCopy);
                }
                // File.Move cannot overwrite, so the old copy has to be moved away first.
                File.Move(locDatPath, copyLocDatPath);
            }

            string tempConfig = m_FourpoleConfiguration.GetPersistationString();

            File.WriteAllText(locDatPath, tempConfig);
        }

        /// <summary>
        /// For each plug that has a dummy, searches for a different container whose location data
        /// point equals the plug's location key, i.e. a real container entered by hand. On a match
        /// the dummy's data is moved onto it and the dummy is deleted.
        /// </summary>
        private void m_FourpoleCleanupTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Lets see if someone have plugged in by hand
            IEnumerable<IReeferContainer> reefers = ReeferContainerBroker.Instance.GetAll();
            // Despite its name, this becomes true when at least one dummy still has no matching
            // real container. That keeps the one-shot timer running.
            bool allpluggedIn = false;
            foreach (KeyValuePair<string, FourpolePlugStatusClass> dummyState in SnapshotPlugStates())
                if (!string.IsNullOrWhiteSpace(dummyState.Value.DummyContainerID))
                {
                    ReeferContainer newReefer = null;
                    foreach (IReeferContainer reeferContainer in reefers)
                    {
                        ReeferContainer fetchedAR = reeferContainer as ReeferContainer;
                        IDataPoint ardp = fetchedAR.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location);
                        if (ardp != null && ardp.ObjectValue != null && !string.IsNullOrWhiteSpace(ardp.ObjectValue.ToString()))
                        {
                            string ar = ardp.ObjectValue.ToString();
                            // The location must match the plug's key exactly, and the dummy itself
                            // is excluded because it carries the same location.
                            if (ar.Equals(dummyState.Key) && !fetchedAR.ContainerID.Equals(dummyState.Value.DummyContainerID))
                            {   // Correct station and not the dummy
                                newReefer = fetchedAR;
                                break;
                            }
                        }
                    }

                    if (newReefer == null)
                        allpluggedIn = true;
                    else
                    {   // Copy data
                        IReeferContainer dummyReferContainer = ReeferContainerBroker.Instance.IGetExisting(dummyState.Value.DummyContainerID);
                        if (dummyReferContainer != null)
                        {
                            List<IDataPoint> dataPoints = dummyReferContainer.GetAllDataPoints();
                            foreach (IDataPoint dp in dataPoints)
                            {
                                // Station and plug number are always overwritten on the real
                                // container. Other data points are copied only where the real
                                // container has none, so values it already has are kept.
                                if ((dp.Key == ContainerDataPoint.Fourpole_General_StationID) || (dp.Key == ContainerDataPoint.Fourpole_General_PlugNo))
                                    newReefer.UpdateDatapointValue(dp.Key, dp.ObjectValue, dp.LastUpdateSource, dp.Obsoletable, dp.State, dp.LastUpdate);
                                else
                                {
                                    IDataPoint ndp = newReefer.GetDataPoint(dp.Key);
                                    if (ndp == null)
                                        newReefer.UpdateDatapointValue(dp.Key, dp.ObjectValue, dp.LastUpdateSource, dp.Obsoletable, dp.State, dp.LastUpdate);
                                }
                            }
                            // Monitoring status is carried over, then the DataIsOK evaluation is
                            // refreshed.
                            newReefer.Is4poleMonitored = dummyReferContainer.Is4poleMonitored;
                            newReefer.UpdateMonitoredAndDataOK(null, null, null, null);     // Updates DataIsOK if necessary

                            // The IDs are switched before the dummy is deleted. From then on the
                            // plug state refers to the real container, so later polls and
                            // countdowns act on it.
                            dummyState.Value.DummyContainerID = string.Empty;
                            dummyState.Value.RealContainerID = newReefer.ContainerID;

                            Guid tempID = dummyReferContainer.Id;
                            dummyReferContainer = null;
                            ReeferContainerBroker.Instance.DeleteContainers(new List<Guid> { tempID }, true);
                        }
                    }
                }

            // Check again if any containers are still not plugged in
            if (allpluggedIn)
                m_FourpoleCleanupTimer.Start();
        }

        /// <summary>
        /// Looks up the station whose SlaveName equals the FMM's container ID. With no match the
        /// node is keyed by its pseudo container ID, with station -1 and the description "Not
        /// configured". An existing node only gets its pseudo container reference refreshed. Both
        /// offline alarm keys are then cleared.
        /// </summary>
        public void ReportNewFMM(IReeferContainer fmm)
        {
            if (!m_FourpoleFunctionalityEnabled)
                return;
            
            // Find the matching node in the configuration
            // If there is no configuration, add the FMM anyway as is, but not configured

            string tempAltName = "Not configured";
            int stationNo = -1;
            // Dereferenced without a null check. This relies on the functionality flag being false
            // whenever the configuration is null.
            foreach (FourpoleStationConfiguration stationConfigs in m_FourpoleConfiguration.Stations)
            {
                if (stationConfigs.SlaveName.Equals(fmm.ContainerID))
                {
                    stationNo = stationConfigs.StationNo;
                    tempAltName = stationConfigs.AlternativeName;
                    break;
                }
            }

            bool CreatedNew = false;
            FMM_RMLNode foundFMM = GetNewOrExisting(stationNo, fmm, tempAltName, ref CreatedNew);
            if (CreatedNew)
            {   // Old node replaced with a new one
                foundFMM.OnlineChanged += new EventHandler<EventArgs>(node_OnlineChanged);
            }
            else
                // The node already existed (with stationNo, or with the same container ID for the pseudo container, but with a fresh container reference for the pseudo container
                foundFMM.SetPseudoContainer(fmm);
            HandleFMMalarms(foundFMM, true);
        }

        /// <summary>
        /// id1 is tried first. id2 is consulted only when id1 is blank, so an id1 that is set but
        /// no longer exists returns null without trying id2.
        /// </summary>
        private ReeferContainer GetContainerInstance(string id1, string id2)
        {
            if (!string.IsNullOrWhiteSpace(id1))
            {
                IReeferContainer reefer = ReeferContainerBroker.Instance.IGetExisting(id1);
                if (reefer != null)
                    return reefer as ReeferContainer;
            }
            else if (!string.IsNullOrWhiteSpace(id2))
            {
                IReeferContainer reefer = ReeferContainerBroker.Instance.IGetExisting(id2);
                if (reefer != null)
                    return reefer as ReeferContainer;
            }
            return null;
        }

        /// <summary>
        /// Each tick runs four independent countdowns per plug: disconnect, plug-in grace,
        /// defrost-stopped grace and defrosting-too-long. It then writes any pending configuration.
        /// The countdowns are only decremented here.
        /// </summary>
        private void m_FourpoleTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            IReeferContainer reefer;
            ReeferContainer castedReefer;

            foreach (KeyValuePair<string, FourpolePlugStatusClass> dummyState in SnapshotPlugStates())
            {
                // Counts only while above zero. With TimeFromAllSignalsOffToDisconnected at 30 s
                // and a 7000 ms interval, the timer starts at 4 and expires on the fourth tick
                // after the drop, 21–28 s later depending on phase.
                if (dummyState.Value.DisconnectedRecently && dummyState.Value.DisconnectedTimer > 0)
                {
                    dummyState.Value.DisconnectedTimer -= 1;
                    if (dummyState.Value.DisconnectedTimer <= 0)
                    {
                        dummyState.Value.DisconnectedRecently = false;
                        // DisconnectedRecently is cleared first so that the recount no longer
                        // includes this plug.
                        UpdateConnectedCounts(dummyState.Value.Station);
                        if (!string.IsNullOrWhiteSpace(dummyState.Value.RealContainerID))
                        {
                            reefer = ReeferContainerBroker.Instance.IGetExisting(dummyState.Value.RealContainerID);
                            if (reefer != null)
                            {
                                castedReefer = reefer as ReeferContainer;
                                castedReefer.Is4poleMonitored = false;
                                castedReefer.UpdateMonitoredAndDataOK(null, null, null, null);     // Updates DataIsOK if necessary
                                RcGeneralEvent evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VoyageUpdated, "Four-pole cable unplugged", "", "", "",
                                                            RcGeneralEvent.RcEventScopes.Reefer, castedReefer.Id, castedReefer.Name, "",
                                                            RcGeneralEvent.RcEventTriggers.System, "FourpoleBroker");
                                RcEventLogBroker.GetInstance().RcSubmitEvent(evt);
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(dummyState.Value.DummyContainerID))
                        {
                            // A dummy is deleted outright once the plug counts as disconnected,
                            // while a real container is only marked as no longer monitored.
                            reefer = ReeferContainerBroker.Instance.IGetExisting(dummyState.Value.DummyContainerID);
                            if (reefer != null)
                            {
                                dummyState.Value.DummyContainerID = string.Empty;    // Prevents reefer from being dropped here
                                castedReefer = reefer as ReeferContainer;
                                RcGeneralEvent evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VoyageUpdated, "Four-pole cable unplugged", "", "", "",
                                                            RcGeneralEvent.RcEventScopes.Reefer, castedReefer.Id, castedReefer.Name, "",
                                                            RcGeneralEvent.RcEventTriggers.System, "FourpoleBroker");
                                RcEventLogBroker.GetInstance().RcSubmitEvent(evt);
                                Guid tempID = castedReefer.Id;
                                reefer = null;
                                castedReefer = null;
                                // The plug now has neither ID, so the next poll with any signal
                                // bit set runs the new-container path again.
                                ReeferContainerBroker.Instance.DeleteContainers(new List<Guid> { tempID }, true);
                            }
                        }
                    }
                }


                // When the grace period ends, ConnectedRecently is cleared before the alarm check,
                // because GiveOutOfRangeAlarmIfNotCutOff refuses to alarm while it is set.
                if (dummyState.Value.ConnectedRecently && dummyState.Value.ConnectedTimer > 0)
                {
                    dummyState.Value.ConnectedTimer -= 1;
                    if (dummyState.Value.ConnectedTimer <= 0)
                    {
                        dummyState.Value.ConnectedRecently = false;
                        if (dummyState.Value.ContainerConnected && !dummyState.Value.BeingInRange)
                            GiveOutOfRangeAlarmIfNotCutOff(dummyState.Value);
                    }
                }

                // Same pattern after a defrost: the flag is cleared first, then the out-of-range
                // alarm is re-evaluated.
                if (dummyState.Value.DefrostedRecently && dummyState.Value.DefrostingStoppedTimer > 0)
                {
                    dummyState.Value.DefrostingStoppedTimer -= 1;
                    if (dummyState.Value.DefrostingStoppedTimer <= 0)
                    {
                        dummyState.Value.DefrostedRecently = false;
                        GiveOutOfRangeAlarmIfNotCutOff(dummyState.Value);
                    }
                }

                // A countdown started at N raises the alarm on the tick it reaches 0. The next
                // tick takes it to -1, which raises again and then stops the count. Nothing is
                // raised while the setting is off.
                if (dummyState.Value.BeingDefrosting && dummyState.Value.DefrostingTooLongTimer >= 0)
                {
                    dummyState.Value.DefrostingTooLongTimer -= 1;
                    if (dummyState.Value.DefrostingTooLongTimer <= 0 && m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled)
                    {
                        ReeferContainer containerInstance = GetContainerInstance(dummyState.Value.RealContainerID, dummyState.Value.DummyContainerID);
                        if (containerInstance != null)
                            AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Unit4pole, c_AlarmNoDefrostingTooLong, containerInstance, true, AlarmCreator.Other, "Four-pole");
                    }
                }
            }

            // The flag is cleared before writing, so a save that throws is not retried until
            // another change sets it again.
            if (m_DoSaveConfiguration)
            {
                m_DoSaveConfiguration = false;
                SaveConfiguration();
            }
        }

        /// <summary>
        /// The alarm is raised only when the plug is out of range, no plug-in or defrost grace is
        /// running and it is not defrosting. A running disconnect countdown must also be absent, or
        /// the cut-off setting off. This method never clears the alarm; clearing happens when an
        /// in-range signal returns.
        /// </summary>
        private void GiveOutOfRangeAlarmIfNotCutOff(FourpolePlugStatusClass plugStatus)
        {
            if (!plugStatus.BeingInRange && !plugStatus.ConnectedRecently && !plugStatus.DefrostedRecently && !plugStatus.BeingDefrosting &&
                    (!plugStatus.DisconnectedRecently || !m_Settings.FourPoleParams.CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled))
            {   // No reason for cutting off alarm. Let's check that one of the two containers are still here
                ReeferContainer containerInstance = GetContainerInstance(plugStatus.RealContainerID, plugStatus.DummyContainerID);
                if (containerInstance != null)
                    AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Unit4pole, c_AlarmNoTempOutOfRange, containerInstance, true, AlarmCreator.Other, "Four-pole");
            }
        }

        /// <summary>
        /// Entry point for each poll of an FMM, where unitID is matched against station SlaveName.
        /// SingleOrDefault throws if two stations share that name. For every configured plug with a
        /// location this binds or creates a container, writes the signal data points and detects
        /// connect, defrost and range transitions.
        /// </summary>
        public void HandleFourpoleSignalData(FourpoleUnitTypes unitType, string unitID, byte[] data)
        {
            if (!m_FourpoleFunctionalityEnabled || m_FourpoleConfiguration == null)
                return;

            // Find the station
            FourpoleStationConfiguration station = m_FourpoleConfiguration.Stations.SingleOrDefault(item => item.SlaveName.Equals(unitID));

            // Unknown units and stations without plugs are ignored, so their signals are never
            // decoded.
            if (station == null || station.Plugs.Count == 0)
                return;

            // Extract the signals. We get the plug signals for all ten locations (the maximum number of plugs pr. FMM node)
            // even if they are not configured for the node. These can be used later to create ad hoc configurations
            Dictionary<int, FourpolePlug> plugSignals = ExtractFourpoleSignals(unitType, data);


            // Update the existing plug cache with the signals we just received
            // These two loops take care of a new cable plugged in and of the state changing for an exiting cable
            IEnumerable<IReeferContainer> allReefers = null;
            // plugSignals holds only keys 1 to 10, so a configured PlugNo outside that range makes
            // the lookups below throw.
            foreach (FourpolePlugConfiguration plugConfig in station.Plugs)
            {
                if (string.IsNullOrWhiteSpace(plugConfig.Location))
                    continue;

                ReeferContainer castedReefer = null;

                // Only the add is locked. Later reads and writes go straight to the entry object.
                lock (m_FourpolePlugStates)
                    if (!m_FourpolePlugStates.ContainsKey(plugConfig.Location))
                        m_FourpolePlugStates.Add(plugConfig.Location, new FourpolePlugStatusClass());

                string id = string.Empty;
                // The real container wins over the dummy when both IDs are set.
                if (!string.IsNullOrWhiteSpace(m_FourpolePlugStates[plugConfig.Location].RealContainerID))
                    id = m_FourpolePlugStates[plugConfig.Location].RealContainerID;
                else
                    if (!string.IsNullOrWhiteSpace(m_FourpolePlugStates[plugConfig.Location].DummyContainerID))
                        id = m_FourpolePlugStates[plugConfig.Location].DummyContainerID;

                if (string.IsNullOrWhiteSpace(id))
                {   // We don't have contact
                    // With no container and all three signals off, the plug is treated as empty
                    // and skipped without touching its state.
                    if (!plugSignals[plugConfig.PlugNo].CompressorRunning && !plugSignals[plugConfig.PlugNo].Defrosting && !plugSignals[plugConfig.PlugNo].TemperatureInRange)
                        // And nothing plugged in here
                        continue;

                    // We got signals without a conatiner - We are going to plug something in - or we've done so recently
                    m_FourpolePlugStates[plugConfig.Location].Reset();
                    // Fetched at most once per call and reused for every plug that needs a
                    // location search.
                    if (allReefers == null)
                        allReefers = ReeferContainerBroker.Instance.GetAll();
                    bool foundLocation = false;
                    foreach (IReeferContainer reeferContainer in allReefers)
                    {
                        ReeferContainer fetchedAR = reeferContainer as ReeferContainer;
                        IDataPoint ardp = fetchedAR.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location);
                        if (ardp != null && ardp.ObjectValue != null && !string.IsNullOrWhiteSpace(ardp.ObjectValue.ToString()))
                        {
                            string ar = ardp.ObjectValue.ToString();
                            if (ar.Equals(plugConfig.Location))
                            {   // We match the location, but the container may be have the dummy prefix or not
                                foundLocation = true;
                                castedReefer = fetchedAR;
                                // A container counts as a dummy when it is flagged as one or its
                                // ID starts with the current prefix.
                                if (fetchedAR.Is4poleDummy || fetchedAR.ContainerID.StartsWith(c_FourpoleDummyPrefix))
                                    m_FourpolePlugStates[plugConfig.Location].DummyContainerID = fetchedAR.ContainerID;
                                else
                                    m_FourpolePlugStates[plugConfig.Location].RealContainerID = fetchedAR.ContainerID;
                                // A container with no known controller type is marked Fourpole; a
                                // known type is left as it is.
                                object controllertype = castedReefer.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);
                                if (controllertype == null || (ReeferControllerType)controllertype == ReeferControllerType.Unknown)
                                    castedReefer.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.Fourpole, false, ErrorState.PossiblyModifiedDueToDataCollision);
                                break;
                            }
                        }
                    }


                    if (!foundLocation)
                    {   // No match on location, create new dummy container
                        // The dummy ID is the prefix plus the location, cut or padded with '9' to
                        // 11 characters. "FPMC" + "0102" gives "FPMC0102999", and "FPMC" +
                        // "0102030405" gives "FPMC0102030".
                        string newLocation = c_FourpoleDummyPrefix + plugConfig.Location;
                        if (newLocation.Length > 11)
                            newLocation = newLocation.Substring(0, 11);
                        else
                            for (; newLocation.Length < 11; newLocation = newLocation + '9')
                            { }

                        bool createdNew = false;
                        // If that ID already exists the plug is skipped. Its state was just reset
                        // and holds no ID, so the next poll tries again.
                        ReeferContainer reefer = ReeferContainerBroker.Instance.GetNewOrExisting(newLocation, out createdNew, false);
                        // If it's new, the rest is done below
                        if (!createdNew)        // Created new is not relevant because this is an extra assurance
                            continue;
                        // Else we have a new dummy reefer
                        
                        if (!m_FourpoleCleanupTimer.Enabled)
                            m_FourpoleCleanupTimer.Start();

                        // These will be the same
                        castedReefer = reefer;
                        // Dummy id
                        m_FourpolePlugStates[plugConfig.Location].DummyContainerID = reefer.ContainerID;

                        // The dummy is flagged and given the plug's location, which is what the
                        // cleanup timer and later polls match against.
                        reefer.Is4poleDummy = true;
                        castedReefer.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.Fourpole, false, ErrorState.PossiblyModifiedDueToDataCollision);
                        castedReefer.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Location, plugConfig.Location, false, ErrorState.PossiblyModifiedDueToDataCollision);
                    }

                    // The plug is marked connected straight away and the plug-in grace starts.
                    // With CutOffTimeAfterPlugIn at 60 s and a 7000 ms interval, ConnectedTimer is
                    // 8.
                    m_FourpolePlugStates[plugConfig.Location].Station = station;
                    m_FourpolePlugStates[plugConfig.Location].ContainerConnected = true;
                    m_FourpolePlugStates[plugConfig.Location].ConnectedRecently = true;
                    UpdateConnectedCounts(station);
                    m_FourpolePlugStates[plugConfig.Location].ConnectedTimer = (int)(m_Settings.FourPoleParams.CutOffTimeAfterPlugIn.TotalMilliseconds / m_FourpoleTimer.Interval);

                    // Tags the container with the station's alternative name and the plug number.
                    // The cleanup timer later copies these onto a real container.
                    castedReefer.UpdateDatapointValue(ContainerDataPoint.Fourpole_General_StationID, station.AlternativeName, false, ErrorState.PossiblyModifiedDueToDataCollision);
                    castedReefer.UpdateDatapointValue(ContainerDataPoint.Fourpole_General_PlugNo, plugConfig.PlugNo, false, ErrorState.PossiblyModifiedDueToDataCollision);
                    // Defrosting already under way at plug-in starts the too-long countdown now,
                    // because the transition check below sees no change.
                    if (plugSignals[plugConfig.PlugNo].Defrosting)
                    {
                        m_FourpolePlugStates[plugConfig.Location].BeingDefrosting = true;
                        RcGeneralEvent evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VoyageUpdated, "Defrosting according to four-pole signal", "", "", "",
                                                                    RcGeneralEvent.RcEventScopes.Reefer, castedReefer.Id, castedReefer.Name, "",
                                                                    RcGeneralEvent.RcEventTriggers.SystemDerived, "FourpoleBroker");
                        RcEventLogBroker.GetInstance().RcSubmitEvent(evt);
                        if (m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled)
                            m_FourpolePlugStates[plugConfig.Location].DefrostingTooLongTimer = (int)(m_Settings.FourPoleParams.DefrostingTooLongTimeLimit.TotalMilliseconds / m_FourpoleTimer.Interval);
                        else
                            m_FourpolePlugStates[plugConfig.Location].DefrostingTooLongTimer = -1;
                    }
                    // Seeding the range state here means the comparison below sees no change on
                    // this first poll. An out-of-range plug is therefore checked only when
                    // ConnectedTimer expires.
                    m_FourpolePlugStates[plugConfig.Location].BeingInRange = plugSignals[plugConfig.PlugNo].TemperatureInRange;
                    RcGeneralEvent evt2 = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VoyageUpdated, "Four-pole cable plugged in", "", "", "",
                                                                RcGeneralEvent.RcEventScopes.Reefer, castedReefer.Id, castedReefer.Name, "",
                                                                RcGeneralEvent.RcEventTriggers.System, "FourpoleBroker");
                    RcEventLogBroker.GetInstance().RcSubmitEvent(evt2);
                }
                else
                {
                    IReeferContainer tempReefer = ReeferContainerBroker.Instance.IGetExisting(id);
                    if (tempReefer != null)
                        castedReefer = tempReefer as ReeferContainer;
                }

                // A recorded ID whose container no longer exists leaves the plug state untouched,
                // and the plug is skipped.
                if (castedReefer == null)
                    continue;

                // Whether new or known plug at charger, update the status based on the most recent FMM node polling
                castedReefer.UpdateDatapointValue(ContainerDataPoint.Fourpole_General_CompressorRunning, plugSignals[plugConfig.PlugNo].CompressorRunning, UpdateSource.Nodebus, true, ErrorState.PossiblyModifiedDueToDataCollision, DoubleTime.Now);
                // Signal data points are rewritten on every poll with Nodebus as source and the
                // current time. The in-range flag also goes to the generic InRange point.
                castedReefer.UpdateDatapointValue(ContainerDataPoint.Fourpole_General_Defrosting, plugSignals[plugConfig.PlugNo].Defrosting, UpdateSource.Nodebus, true, ErrorState.PossiblyModifiedDueToDataCollision, DoubleTime.Now);
                castedReefer.UpdateDatapointValue(ContainerDataPoint.Fourpole_General_Defrosting, plugSignals[plugConfig.PlugNo].Defrosting, UpdateSource.Nodebus, true, ErrorState.PossiblyModifiedDueToDataCollision, DoubleTime.Now);
                castedReefer.UpdateDatapointValue(ContainerDataPoint.Fourpole_General_InRange, plugSignals[plugConfig.PlugNo].TemperatureInRange, UpdateSource.Nodebus, true, ErrorState.PossiblyModifiedDueToDataCollision, DoubleTime.Now);
                castedReefer.UpdateDatapointValue(ContainerDataPoint.Generic_General_InRange, plugSignals[plugConfig.PlugNo].TemperatureInRange, UpdateSource.Nodebus, true, ErrorState.PossiblyModifiedDueToDataCollision, DoubleTime.Now);

                // Any one of the three signals counts as the plug being alive. Monitoring is set
                // here, but it is only cleared when the disconnect countdown expires.
                bool updateColdOK = plugSignals[plugConfig.PlugNo].CompressorRunning || plugSignals[plugConfig.PlugNo].Defrosting || plugSignals[plugConfig.PlugNo].TemperatureInRange;
                if (updateColdOK)
                {
                    castedReefer.Is4poleMonitored = true;
                    castedReefer.UpdateMonitoredAndDataOK(null, null, null, null);     // Updates DataIsOK if necessary
                }

                // Changes in container status?

                // Plugged In/Out
                if (updateColdOK && !m_FourpolePlugStates[plugConfig.Location].ContainerConnected)
                {
                    // A reconnect while the disconnect countdown runs cancels it. The count is
                    // unchanged in practice, because a plug in countdown was already counted.
                    m_FourpolePlugStates[plugConfig.Location].ContainerConnected = true;
                    if (m_FourpolePlugStates[plugConfig.Location].DisconnectedRecently)
                    {
                        m_FourpolePlugStates[plugConfig.Location].DisconnectedTimer = -1;
                        m_FourpolePlugStates[plugConfig.Location].DisconnectedRecently = false;
                    }
                    UpdateConnectedCounts(station);
                }
                else if (!updateColdOK && m_FourpolePlugStates[plugConfig.Location].ContainerConnected)
                {
                    // All signals off on a connected plug starts the disconnect countdown rather
                    // than disconnecting at once.
                    m_FourpolePlugStates[plugConfig.Location].ContainerConnected = false;
                    m_FourpolePlugStates[plugConfig.Location].DisconnectedRecently = true;
                    m_FourpolePlugStates[plugConfig.Location].DisconnectedTimer = (int)(m_Settings.FourPoleParams.TimeFromAllSignalsOffToDisconnected.TotalMilliseconds / m_FourpoleTimer.Interval);
                    UpdateConnectedCounts(station);
                }

                // Defrosting started/stopped
                if (m_FourpolePlugStates[plugConfig.Location].BeingDefrosting && !plugSignals[plugConfig.PlugNo].Defrosting)
                {
                    // Defrost ended: the too-long alarm is cleared and stopped, and the
                    // post-defrost grace begins, holding back the out-of-range alarm for
                    // CutOffTimeAfterDefrost.
                    m_FourpolePlugStates[plugConfig.Location].BeingDefrosting = false;
                    m_FourpolePlugStates[plugConfig.Location].DefrostingTooLongTimer = -1;
                    AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Unit4pole, c_AlarmNoDefrostingTooLong, castedReefer, false, AlarmCreator.Other, "Four-pole");
                    m_FourpolePlugStates[plugConfig.Location].DefrostedRecently = true;
                    m_FourpolePlugStates[plugConfig.Location].DefrostingStoppedTimer = (int)(m_Settings.FourPoleParams.CutOffTimeAfterDefrost.TotalMilliseconds / m_FourpoleTimer.Interval);
                    RcGeneralEvent evt2 = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VoyageUpdated, "Stopped defrosting according to four-pole signal", "", "", "",
                                                                RcGeneralEvent.RcEventScopes.Reefer, castedReefer.Id, castedReefer.Name, "",
                                                                RcGeneralEvent.RcEventTriggers.SystemDerived, "FourpoleBroker");
                    RcEventLogBroker.GetInstance().RcSubmitEvent(evt2);
                }
                else if (!m_FourpolePlugStates[plugConfig.Location].BeingDefrosting && plugSignals[plugConfig.PlugNo].Defrosting)
                {
                    // Defrost started: the too-long countdown starts if enabled, and any
                    // post-defrost grace is cancelled.
                    m_FourpolePlugStates[plugConfig.Location].BeingDefrosting = true;
                    if (m_Settings.FourPoleParams.DefrostingTooLongAlarmEnabled)
                        m_FourpolePlugStates[plugConfig.Location].DefrostingTooLongTimer = (int)(m_Settings.FourPoleParams.DefrostingTooLongTimeLimit.TotalMilliseconds / m_FourpoleTimer.Interval);
                    else
                        m_FourpolePlugStates[plugConfig.Location].DefrostingTooLongTimer = -1;
                    m_FourpolePlugStates[plugConfig.Location].DefrostedRecently = false;
                    m_FourpolePlugStates[plugConfig.Location].DefrostingStoppedTimer = -1;
                    RcGeneralEvent evt2 = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VoyageUpdated, "Started defrosting according to four-pole signal", "", "", "",
                                                                RcGeneralEvent.RcEventScopes.Reefer, castedReefer.Id, castedReefer.Name, "",
                                                                RcGeneralEvent.RcEventTriggers.SystemDerived, "FourpoleBroker");
                    RcEventLogBroker.GetInstance().RcSubmitEvent(evt2);
                }

                // Out of range started/stopped
                if (m_FourpolePlugStates[plugConfig.Location].BeingInRange && !plugSignals[plugConfig.PlugNo].TemperatureInRange)
                {
                    // Leaving range only requests the alarm, which the grace and defrost rules may
                    // still hold back.
                    m_FourpolePlugStates[plugConfig.Location].BeingInRange = false;
                    GiveOutOfRangeAlarmIfNotCutOff(m_FourpolePlugStates[plugConfig.Location]);
                }
                else if (!m_FourpolePlugStates[plugConfig.Location].BeingInRange && plugSignals[plugConfig.PlugNo].TemperatureInRange)
                {
                    // Returning to range clears the alarm at once, with no grace period.
                    m_FourpolePlugStates[plugConfig.Location].BeingInRange = true;
                    AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Unit4pole, c_AlarmNoTempOutOfRange, castedReefer, false, AlarmCreator.Other, "Four-pole");
                }
            } // Update the existing plug cache done
        }

        /// <summary>
        /// Counts this station's plugs that are connected or in their disconnect countdown and
        /// stores the total on the station's node. For example, four plugs with two connected and
        /// one counting down gives 3. With no node for the station number it throws, and the
        /// exception reaches the caller.
        /// </summary>
        private void UpdateConnectedCounts(FourpoleStationConfiguration station)
        {
            int connectedCount = 0;
            foreach (FourpolePlugConfiguration plugConfig in station.Plugs)
                if (m_FourpolePlugStates.ContainsKey(plugConfig.Location))
                    if (m_FourpolePlugStates[plugConfig.Location].ContainerConnected || m_FourpolePlugStates[plugConfig.Location].DisconnectedRecently)
                        connectedCount++;

            FMM_RMLNode nodeFound = GetExisting(station.StationNo);
            if (nodeFound == null)
                throw new NullReferenceException();
            nodeFound.ConnectedCount = connectedCount;
        }

        /// <summary>
        /// Each plug takes three consecutive bits, running from the top bit of data[0] onwards:
        /// compressor, then defrosting, then in range. Ten plugs use 30 bits over data[0] to
        /// data[3], so shorter data throws. For example, data[0] = 0xA0 gives plug 1 compressor
        /// running and in range, but not defrosting.
        /// </summary>
        private Dictionary<int, FourpolePlug> ExtractFourpoleSignals(FourpoleUnitTypes unitType, byte[] data)
        {
            Dictionary<int, FourpolePlug> retval = new Dictionary<int, FourpolePlug>();

            // Each plug has three pieces of data: Compressor running, Defrosting, and Temeperature in range
            // In most cases, only some of the data is shown, but usually we pole all plugs
            FourpolePlug plug = new FourpolePlug(1);
            plug.CompressorRunning = (data[0] & 0x80) == 0x80;
            plug.Defrosting = (data[0] & 0x40) == 0x40;
            plug.TemperatureInRange = (data[0] & 0x20) == 0x20;
            retval.Add(1, plug);

            plug = new FourpolePlug(2);
            plug.CompressorRunning = (data[0] & 0x10) == 0x10;
            plug.Defrosting = (data[0] & 0x08) == 0x08;
            plug.TemperatureInRange = (data[0] & 0x04) == 0x04;
            retval.Add(2, plug);

            // Plug 3 straddles a byte boundary: its first two bits are the lowest two of data[0],
            // and its in-range bit is the top bit of data[1].
            plug = new FourpolePlug(3);
            plug.CompressorRunning = (data[0] & 0x02) == 0x02;
            plug.Defrosting = (data[0] & 0x01) == 0x01;
            plug.TemperatureInRange = (data[1] & 0x80) == 0x80;
            retval.Add(3, plug);

            plug = new FourpolePlug(4);
            plug.CompressorRunning = (data[1] & 0x40) == 0x40;
            plug.Defrosting = (data[1] & 0x20) == 0x20;
            plug.TemperatureInRange = (data[1] & 0x10) == 0x10;
            retval.Add(4, plug);

            plug = new FourpolePlug(5);
            plug.CompressorRunning = (data[1] & 0x08) == 0x08;
            plug.Defrosting = (data[1] & 0x04) == 0x04;
            plug.TemperatureInRange = (data[1] & 0x02) == 0x02;
            retval.Add(5, plug);

            // Plug 6 also straddles a boundary, with its compressor bit in data[1] and the other
            // two in data[2].
            plug = new FourpolePlug(6);
            plug.CompressorRunning = (data[1] & 0x01) == 0x01;
            plug.Defrosting = (data[2] & 0x80) == 0x80;
            plug.TemperatureInRange = (data[2] & 0x40) == 0x40;
            retval.Add(6, plug);

            plug = new FourpolePlug(7);
            plug.CompressorRunning = (data[2] & 0x20) == 0x20;
            plug.Defrosting = (data[2] & 0x10) == 0x10;
            plug.TemperatureInRange = (data[2] & 0x08) == 0x08;
            retval.Add(7, plug);

            plug = new FourpolePlug(8);
            plug.CompressorRunning = (data[2] & 0x04) == 0x04;
            plug.Defrosting = (data[2] & 0x02) == 0x02;
            plug.TemperatureInRange = (data[2] & 0x01) == 0x01;
            retval.Add(8, plug);

            plug = new FourpolePlug(9);
            plug.CompressorRunning = (data[3] & 0x80) == 0x80;
            plug.Defrosting = (data[3] & 0x40) == 0x40;
            plug.TemperatureInRange = (data[3] & 0x20) == 0x20;
            retval.Add(9, plug);

            plug = new FourpolePlug(10);
            plug.CompressorRunning = (data[3] & 0x10) == 0x10;
            plug.Defrosting = (data[3] & 0x08) == 0x08;
            plug.TemperatureInRange = (data[3] & 0x04) == 0x04;
            retval.Add(10, plug);

            // Remaining 5 bits reserved for future use

            return retval;
        }

        /// <summary>
        /// Moves an unconfigured node, found by its pseudo container ID, into a configured
        /// station's slot. The configured node's old pseudo container is deleted first, but only
        /// when that node is online. The configuration is then updated and saved, and the
        /// configured node takes over the newer pseudo container and software version. The
        /// unconfigured node and its alarms are removed.
        /// </summary>
        public bool ReplaceStation(string unconfigedLOSUno, int configedStationNo, ref string errorMessage)
        {
            if (!m_FourpoleFunctionalityEnabled)
            {
                errorMessage = "Four-pole functionality is disabled";
                return false;
            }

            FMM_RMLNode unconfigFMM = GetExisting(unconfigedLOSUno);
            FMM_RMLNode configedFMM = GetExisting(configedStationNo);
            if (unconfigFMM == null || configedFMM == null)
            {   // Should never happen
                errorMessage = "Replacement not possible";
                return false;
            }

            if (configedFMM.IsOnline)
            {   // Delete the previous pseudo container (And its alarms) and and its datapoints
                configedFMM.SetPseudoContainer(null);

                List<string> tempList = new List<string>();
                tempList.Add(configedFMM.MyPseudoContainersID);
                // When nothing is deleted the whole replacement stops here, and the configuration
                // and both nodes are left as they are.
                ContainerDeleteResult delRes = ReeferContainerBroker.Instance.DeleteContainers(tempList, true, false);

                if (delRes.NoOfDeleted == 0)
                {
                    errorMessage = "Replaced FMM record could not be deleted ";
                    if (delRes.NotDeletedContainers.Count > 0)
                    {
                        // Only the first failure reason is reported, even when several containers
                        // failed.
                        var failure = delRes.NotDeletedContainers.ElementAt(0);
                        switch (failure.Value)
                        {
                            case ContainerDeleteResult.FailureReason.None:
                                errorMessage = errorMessage + "for reason \"None\"";
                                break;
                            case ContainerDeleteResult.FailureReason.ContainerIsCommunicating:
                                errorMessage = errorMessage + "because still communicating";
                                break;
                            case ContainerDeleteResult.FailureReason.UnackedAlarmsExists:
                                errorMessage = errorMessage + "because unacked alarm(s)";
                                break;
                            case ContainerDeleteResult.FailureReason.ContainerDoesNotExist:
                                errorMessage = errorMessage + "because did not exist";
                                break;
                        }
                    }
                    else
                        errorMessage = errorMessage + "for unknown reason";

                    return false;
                }
            }
            //else Not in live view, but maybe on the station list, so just go on

            if (m_FourpoleConfiguration.ReplaceStation(configedStationNo, unconfigedLOSUno))
            {
                SaveConfigurationAsync();
                // The pseudo container comes from the unconfigured node, and RemoveItem then drops
                // that node.
                IReeferContainer reeferContainer = ReeferContainerBroker.Instance.IGetExisting(unconfigFMM.MyPseudoContainersID);
                configedFMM.SetPseudoContainer(reeferContainer);
                configedFMM.SoftwareVersion = unconfigFMM.SoftwareVersion;
                RemoveItem(unconfigFMM);
            }
            else
            {
                errorMessage = "Could not find station number " + configedStationNo.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Swaps bay, row and tier between two plugs in the loaded configuration and mirrors the
        /// swap in the nodes' plug settings, then schedules a save. For example, plug A at 10/2/82
        /// and plug B at 12/4/84 end up at 12/4/84 and 10/2/82.
        /// </summary>
        public bool ExchangePlugLocations(int plug1StationNo, int plug1PlugNo, int plug2StationNo, int plug2PlugNo, ref string errorMessage)
        {
            if (!m_FourpoleFunctionalityEnabled)
            {
                errorMessage = "Four-pole functionality is disabled";
                return false;
            }

            FourpolePlugConfiguration pc1 = null;
            FourpolePlugSettings ps1 = null;
            List<FourpolePlugSettings> l1 = new List<FourpolePlugSettings>();   // We may need to change the original that will be saved (a copy)
            FourpolePlugConfiguration pc2 = null;
            FourpolePlugSettings ps2 = null;
            List<FourpolePlugSettings> l2 = new List<FourpolePlugSettings>();   

            // When both plugs are on one station, both settings are taken from l1 and l2 stays
            // unused.
            bool identicalStation = plug1StationNo == plug2StationNo;       // Plugs on the same station

            // First the configuration
            foreach (FourpoleStationConfiguration allStationsConfigs in m_FourpoleConfiguration.Stations)
            {
                if (allStationsConfigs.StationNo == plug1StationNo)
                {   // Plug 1's parent station was found
                    foreach (FourpolePlugConfiguration plugConfigs in allStationsConfigs.Plugs)
                    {
                        FourpolePlugConfiguration temp = plugConfigs as FourpolePlugConfiguration;
                        if (temp.PlugNo == plug1PlugNo)
                        {   // And this is plug 1
                            pc1 = temp;
                            break;
                        }
                    }
                }

                if (allStationsConfigs.StationNo == plug2StationNo)
                {   // Plug 2's parent station was found
                    foreach (FourpolePlugConfiguration plugConfigs in allStationsConfigs.Plugs)
                    {
                        FourpolePlugConfiguration temp = plugConfigs as FourpolePlugConfiguration;
                        if (temp.PlugNo == plug2PlugNo)
                        {   // And this is plug 2
                            pc2 = temp;
                            break;
                        }
                    }
                }

                // Both station checks run in the same iteration, so two plugs on one station are
                // both found in a single pass.
                if (pc1 != null && pc2 != null)
                    break;
            }

            // Next the memory copy if the information shown on the station list
            FMM_RMLNode station1FMM = GetExisting(plug1StationNo);
            if (station1FMM != null && station1FMM.Plugs != null)
            {
                foreach (FourpolePlugSettings cur in station1FMM.Plugs)
                {
                    FourpolePlugSettings temp = cur as FourpolePlugSettings;
                    l1.Add(temp);
                }

                foreach (FourpolePlugSettings cur in l1)
                {
                    FourpolePlugSettings temp = cur as FourpolePlugSettings;
                    if (temp.PlugNo == plug1PlugNo)
                    {   // And this is plug 1
                        ps1 = temp;
                        break;
                    }
                }

                if (identicalStation)
                    foreach (FourpolePlugSettings cur in l1)
                    {
                        FourpolePlugSettings temp = cur as FourpolePlugSettings;
                        if (temp.PlugNo == plug2PlugNo)
                        {   // And this is plug 2
                            ps2 = temp;
                            break;
                        }
                    }
            }

            FMM_RMLNode station2FMM = null;
            if (!identicalStation)
            {
                station2FMM = GetExisting(plug2StationNo);
                if (station2FMM != null && station2FMM.Plugs != null)
                {
                    foreach (FourpolePlugSettings cur in station2FMM.Plugs)
                    {
                        FourpolePlugSettings temp = cur as FourpolePlugSettings;
                        l2.Add(temp);
                    }

                    foreach (FourpolePlugSettings cur in l2)
                    {
                        FourpolePlugSettings temp = cur as FourpolePlugSettings;
                        if (temp.PlugNo == plug2PlugNo)
                        {
                            ps2 = temp;
                            break;
                        }
                    }
                }
            }

            // All four objects are found before anything is changed, so a failure leaves the
            // configuration and nodes untouched.
            if (pc1 == null || pc2 == null || ps1 == null || ps2 == null)
            {
                errorMessage = "Inconsistent configuration";
                return false;
            }

            // Copy them over each other
            int tempInt = pc1.BayNo;
            int tempRowInt = pc1.RowNo;
            int tempTierInt = pc1.TierNo;
            pc1.BayNo = pc2.BayNo;
            pc1.RowNo = pc2.RowNo;
            pc1.TierNo = pc2.TierNo;
            pc2.BayNo = tempInt;
            pc2.RowNo = tempRowInt;
            pc2.TierNo = tempTierInt;

            // The settings copy the already swapped configuration values, keeping the two in step.
            ps1.BayNo = pc1.BayNo;
            ps1.RowNo = pc1.RowNo;
            ps1.TierNo = pc1.TierNo;
            ps2.BayNo = pc2.BayNo;
            ps2.RowNo = pc2.RowNo;
            ps2.TierNo = pc2.TierNo;

            // Plugs is reassigned with a new list holding the same setting objects.
            if(station1FMM != null)
                station1FMM.Plugs = l1;
            if(!identicalStation && station2FMM != null)
                station2FMM.Plugs = l2;


            SaveConfigurationAsync();
            return true;
        }

        /// <summary>
        /// Updates the node's description and the matching station's AlternativeName, then
        /// schedules a save. If no station in the configuration has that number, only the node
        /// changes, nothing is saved, and the method still returns true.
        /// </summary>
        public bool ChangeStationDescription(int stationNo, string newDescription, ref string errorMessage)
        {
            if (!m_FourpoleFunctionalityEnabled)
            {
                errorMessage = "Four-pole functionality is disabled";
                return false;
            }

            FMM_RMLNode castedObjectChanged = GetExisting(stationNo);
            if(castedObjectChanged == null)
            {
                errorMessage = "FMM No. " + stationNo.ToString() + " not found";
                return false;
            }
            castedObjectChanged.NodeDescription = newDescription;

            // Update respective configuration
            foreach (FourpoleStationConfiguration allStationsConfigs in m_FourpoleConfiguration.Stations)
            {
                // Only the first station with that number is updated.
                if(allStationsConfigs.StationNo == stationNo)
                {
                    allStationsConfigs.AlternativeName = newDescription;
                    SaveConfigurationAsync();
                    break;
                }
            }

            return true;
        }
    }
}
