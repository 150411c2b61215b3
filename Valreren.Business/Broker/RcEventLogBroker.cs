using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security;

using JALBERIO.ValreRen.Options;

using Valreren.Utilities;

using Valreren.Remoting.Configuration;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;


namespace Valreren.Business.Broker
{
    /// <summary>
    /// Server-side broker for the site's event log. It holds a single RcEventLog object for
    /// client-visible counters and hands storage and queries to a static RcEventLogStorage rooted
    /// at the application base directory.
    /// </summary>
    public class RcEventLogBroker : BrokerBase<IRcEventLog>, IRcEventLogBroker
    {

        #region Variables

        private static object _instanceCreationLock = new object();
        /// <summary>
        /// Set only by AllBrokersCreated or TestSetup. Until then RcSubmitEvent drops events
        /// without storing them.
        /// </summary>
        private static bool _initialized = false;
        private static IRcEventLogBroker instance = null;

        protected RcEventLog m_RcEventLog;

        // This class manages the storage of RCEvents to the local filesystem
        static Valreren.Domain.TechnicalServices.RcEventLog.RcEventLogStorage m_RcEventLogManager;

        #endregion
        

        #region Constructors

        protected RcEventLogBroker()
        {
            // Publishes the instance before storage is built, so a later GetInstance call returns
            // this object without creating a second one.
            instance = this;

            // Storage calls back into this broker for log settings and active container IDs, so
            // those brokers must be reachable whenever storage asks.
            m_RcEventLogManager = new Valreren.Domain.TechnicalServices.RcEventLog.RcEventLogStorage(AppDomain.CurrentDomain.BaseDirectory,
                new GetLogSettingsDelegate(GetLogSettings), new GetActiveContainersDelegate(GetActiveContainers));
            // The storage field is static but these handlers bind to this instance, so building a
            // second broker would attach another pair of handlers to the new storage.
            m_RcEventLogManager.EventLogUpdated += new EventHandler<RcEventLogUpdatedEventArgs>(m_RcEventLogManager_EventLogUpdated);
            m_RcEventLogManager.EventsWrittenToFile += new EventHandler<EventsWrittenToFileEventArgs>(m_RcEventLogManager_EventsWrittenToFile);
        }

        /// <summary>
        /// Storage may deliver several events in one batch. Subscribers get one NewEventGenerated
        /// per event, in the order of the batch.
        /// </summary>
        private void m_RcEventLogManager_EventsWrittenToFile(object sender, EventsWrittenToFileEventArgs e)
        {
            // As new events are entered, we fire an event so that concsumers can be informed..
            foreach (RcGeneralEvent oneEvent in e.EventsWrittenToFile) OnNewEventGenerated(oneEvent);
        }

        public bool GetLogSettings(out int keepForMonths, out int newCargoDays, out string logFilesFolder, out string siteName)
        {
            // Contact the SystemSettingsBroker for the TempLogParams
            ITempLogParams oTLP = SystemSettingsBroker.BusinessInstance.Settings.TempLogParams;
            // With no temp log parameters the archive age is Int32.MaxValue, so nothing expires.
            // The recycle limit falls back to 7, and false reports that the values are defaults.
            if (oTLP == null)
            {
                keepForMonths = Int32.MaxValue;
                newCargoDays = 7;
                logFilesFolder = String.Empty;
                siteName = String.Empty;
                return false;
            }

            keepForMonths = oTLP.TempLogMaxArchiveAge;
            newCargoDays = oTLP.TempLogRecycleLimit;
            logFilesFolder = oTLP.TempLogStoreFolder;
            
            // Contact the StatisticsBroker for the terminal name
            IStatistics oS = StatisticsBroker.BusinessInstance.GetStatistics();
            // A missing statistics object still yields a usable result, with an empty site name
            // and a return of true.
            if (oS == null) siteName = String.Empty; else siteName = oS.SystemName;

            return true;
        }

        public bool GetActiveContainers(out List<string> containerIDs)
        {
            containerIDs = new List<string>();
            IEnumerable<IReeferContainer> allContainers;

            // Every container the ReeferContainerBroker returns is listed, and the method returns
            // true in every case.
            allContainers = ReeferContainerBroker.Instance.GetContainers();

            foreach (IReeferContainer oneContainer in allContainers) containerIDs.Add(oneContainer.ContainerID);

            return true;
        }

        /// <summary>
        /// The maximum no of events in total, over all containers for this site..
        /// </summary>
        public static int MaxNoOfEvents
        {
            // Static and shared through the storage class, so a change affects every broker
            // instance.
            get { return RcEventLogStorage.MaxNoOfEvents; }
            set { RcEventLogStorage.MaxNoOfEvents = value; }
        }

        #endregion

        protected override string GetBrokerName()
        {
            return "RcEventLogBroker";
        }

        public static IRcEventLogBroker GetInstance()
        {
            lock (_instanceCreationLock)
            {
                if ( instance == null)
                {
                    // In the IsSYSALIX configuration a no-op broker is handed out and the real storage
                    // is never built.
                    if(OptionControl.IsSYSALIX) instance = new RcEventLogBrokerDummy();
                    else
                    {
                        // The cast assumes remoting configuration hands back this concrete type.
                        // Anything else ends in an InvalidCastException.
                        instance =(RcEventLogBroker)RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker,IRcEventLog>();
                        (instance as RcEventLogBroker).InternalInitialize();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Returning null gives the remoting object an unlimited lease, so it stays alive without
        /// being renewed.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        protected override void InternalInitialize()
        {
            if (!_initialized)
            {

                // Exactly one RcEventLog is allowed. None means one is created, and more than one,
                // or one of the wrong type, throws.
                if (brokerObjects_.Count == 0) {
                    m_RcEventLog = brokerObjects_.GetNew<RcEventLog>();
                }
                else {
                    m_RcEventLog = brokerObjects_[0] as RcEventLog;
                    if (brokerObjects_.Count > 1) throw new ApplicationException("Too many RcEventLogs loaded");
                    if (null == m_RcEventLog) throw new NullReferenceException("brokerObjects_[0] was not a RcEventLog object");
                }
            }
        }
        /// <summary>
        /// Always return false - RcEventLogs are never persisted to DB..
        /// </summary>
        /// <returns></returns>
        protected override bool CanPersist()
        {
            return false;
        }

        /// <summary>
        /// Used by the RCEvents system to submit new RcEvents to this broker
        /// for subsequent submission to the RcEventLog and the Historic Event
        /// Log read from file at system start..
        /// </summary>
        /// <param name="oEvent"></param>
        public void RcSubmitEvent(RcGeneralEvent oEvent)
        {
            // Events submitted before start-up completes are dropped, not queued.
            if ( _initialized )
            {
                m_RcEventLogManager.RcSubmitEvent(oEvent);
            }
        }

        /// <summary>
        /// Retrieves the last known event
        /// </summary>
        /// <returns></returns>
        public RcGeneralEvent GetLatestEvent()
        {
            return m_RcEventLogManager.GetLatestEvent();
        }

        /// <summary>
        /// Allows the caller to specify that we only have to read from the first NoOfLogsToFetch,
        /// and that only the newest N needs to be done. This improves performance.
        /// </summary>
        /// <returns></returns>
        public List<RcGeneralEvent> GetFullRcEventLog(bool NewestNNOnly, int NoOfLogsToFetch, int BackTo_ID)
        {
            return m_RcEventLogManager.RcGetFullEventLog(NewestNNOnly, NoOfLogsToFetch, BackTo_ID);
        }

        public List<RcGeneralEvent> GetContainerEventLog(string contID, bool currentLog, string historicLogName, int backTo_ID)
        {
            return m_RcEventLogManager.RcGetContainerEventLog(contID, currentLog, historicLogName, backTo_ID);
        }

        public List<String> GetArchivedEventFileNames(string contID)
        {
            return m_RcEventLogManager.GetArchivedEventFileNames(contID);
        }

        #region Events

        /// <summary>
        /// This event is fired whenever a new event is submitted to the RcEventLogBroker -
        /// this allows for any module to trigger alarms, or other actions, based on the submitted
        /// events..
        /// Note - the Add will only be done through the RcEventLogManager!
        /// </summary>
        public class EventGeneratedEventArgs : EventArgs
        {
            private RcGeneralEvent dc;

            public RcGeneralEvent NewEvent
            {
                get { return dc; }
                set { dc = value; }
            }
        }
        // Make the event..
        public event EventHandler<EventGeneratedEventArgs> NewEventGenerated;

        #endregion

        /// <summary>
        /// Return a location info as a string for the event
        /// </summary>
        public string GetLocationForEvent(IReeferContainer cont)
        {
            if (cont == null) return String.Empty;
            
            // Ask for the Location datapoint
		    IDataPoint dp = cont.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location); 
		    if (dp == null) return "(location unknown)";
		    if (dp.State == ErrorState.Error) return "(location unknown)";
		    return dp.ValueString;
        }

        /// <summary>
        /// This method is called by the RcEventLogManager whenever anything happens wrt. the overall
        /// RcEventLog. This includes that the log of events is updated with new/updated/deleted evnets,
        /// in correlation with world changes (e.g. Containers being added as Cargo). The LogChgdTrigger
        /// is then used as the main mechanism to tell connected clients that the RcEventLog has changed..
        /// </summary>
        private void m_RcEventLogManager_EventLogUpdated(object sender, RcEventLogUpdatedEventArgs eIn)
        {
            // Every add or delete bumps the counter clients poll for changes; pure updates do not.
            // At Int32.MaxValue it wraps to 0 rather than overflowing, so clients should look for
            // a change, not an increase.
            if (eIn.UpdatedKind != RcEventLogUpdatedEventArgs.RcEventLogUpdateKind.Updated)
            {
                // Increment the RcEventLogAddedTrigger if the size of the list of events has increased by one, since last time..
                if (m_RcEventLog.RcEventAddedTrigCounter < Int32.MaxValue) m_RcEventLog.RcEventAddedTrigCounter++;
                else m_RcEventLog.RcEventAddedTrigCounter = 0;
            }
            // update the RcEventLog with the ID of the oldest event - this is used to determine what is the
            // oldest event to get events up to..
            m_RcEventLog.OldestEventID = eIn.RcOldestEventID;
        }

        public override void AllBrokersCreated()
        {
            // Storage starts before _initialized is set, so the start-up event below is stored and
            // not dropped.
            m_RcEventLogManager.Start(false);
            _initialized = true;

            // Generate a log event per old requirements..
            this.RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Other, "VALREREN Data Engine started",
                    "", "", "", RcGeneralEvent.RcEventScopes.Site, Guid.Empty, "VALREREN Data Engine", "",
                    RcGeneralEvent.RcEventTriggers.ExternalEvent, "External"));
        }

        public override void TestSetup()
        {
            if (!_initialized)
            {
                // Starts storage with true and only once. This also makes the later start-up event
                // in AllBrokersCreated get stored.
                m_RcEventLogManager.Start(true);
                _initialized = true;
            }
        }

        // Static function to update the event log file location
        public static bool MoveEventLogFiles(string newPath, bool moveFiles)
        {
            // Static, and uses whatever storage the most recently constructed broker created.
            return m_RcEventLogManager.MoveEventLogFiles(newPath, moveFiles);
        }
		
        private void OnNewEventGenerated(RcGeneralEvent theEvent)
        {
            // Raised on the thread that runs storage's file-write notification.
            if (NewEventGenerated != null) NewEventGenerated(this, new EventGeneratedEventArgs() { NewEvent = theEvent });
        }


    }

    public class AutoDeleteEventArgs : EventArgs
    {
        private List<string> m_DeletedContainers;

        public AutoDeleteEventArgs(List<string> deletedContainers)
        {
            m_DeletedContainers = deletedContainers;
        }

        public List<string> DeletedContainers
        {
            get { return m_DeletedContainers; }
        }
    }
}
