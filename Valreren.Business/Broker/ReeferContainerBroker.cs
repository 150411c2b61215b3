/*
 * Keeps the server-side set of reefer containers and runs the background work around it: lookups
 * by container ID, removal of containers marked deleted, and timer-driven checks that raise or
 * clear container alarms. Lookups use two dictionaries, one keyed by container ID and one by Guid.
 * They are built on the first GetContainerFromContainerId call and then kept in step by handlers
 * on the object list and on each container's removal and property-change events. Each method shown
 * that takes both the list lock and the dictionary monitor takes the list lock first. Each timer
 * is created on its first Initialize call and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Timers;
using Valreren.Business;
using Valreren.Business.Danbuss;
using Valreren.Business.Slaves;
using Valreren.Business.Settings;
using Valreren.Business.Interfaces;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.DataInterchange;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using Valreren.Domain.TechnicalServices.DataInterchange.Messages;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Utilities.Logging;
using Valreren.Utilities;
using Valreren.Utilities.Exceptions;
using Valreren.Framework.Utilities;
using Valreren.Translation;
using Timer = System.Timers.Timer;
using LGPRSserver;

namespace Valreren.Business.Broker
{
    [Serializable]
    public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>, IReeferContainerBrokerBusiness, IReeferContainerBroker, ICommandable, IRDCServer
    {
        private DeletedContainersList m_RecentlyDeletedContainers;
        private Timer m_MaxPlugTimer;
        private IRDCServer m_RDCServer;

        #region Properties

        /// <summary>
        /// Fetches the broker from the remoting configuration only when instance is still null.
        /// Because the constructor also stores itself into instance, a broker built locally is
        /// returned directly, and the most recently constructed broker is the one returned.
        /// </summary>
        public static ReeferContainerBroker Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (ReeferContainerBroker)RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>();
                }
                return instance;
            }
        }

        #endregion Properties

        #region Construction and Initialization

        /// <summary>
        /// Registers this object as the shared instance, so Instance returns it without going
        /// through the remoting configuration.
        /// </summary>
        public ReeferContainerBroker()
        {
            instance = this;
        }

        /// <summary>
        /// Because this class exttends MarshalByRefObject, its default behaviour
        /// will cause it's lease to expire after 5 minutes. This override ensures
        /// that this object has an unlimited life span.
        /// </summary>
        /// <returns>A lease object whose initial lease time is infinite (null).</returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion Construction and Initialization

        #region List event handlers

        /// <summary>
        /// Only ItemAdded is handled here, because removals and ID changes arrive through each
        /// container's own events, which are subscribed below. This handler is attached only at the
        /// end of the first GetContainerFromContainerId call, after both dictionaries exist, so
        /// they are non-null whenever it runs.
        /// </summary>
        private void brokerObjects__ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType.Equals(ListChangedType.ItemAdded))
            {
                using (IDisposable brokerObjectsLock = SmartMonitor.Lock(brokerObjects_.GetLockObject()))
                {
                    IReeferContainer newReefer = brokerObjects_.GetItemAt(e.NewIndex);

                    if (newReefer == null)
                        TextLog.WriteToCustomLog("HPLsLog", "brokerObjects__ListChanged event, container object null");

                    bool gotLock = false;

                    try
                    {
                        // The list lock is taken first and the dictionary monitor second, the same
                        // order reeferListItemRemoved and GetContainerFromContainerId use. If one
                        // place reversed it, two threads could each hold one lock and wait for the
                        // other. gotLock tells the finally block whether Exit is owed.
                        System.Threading.Monitor.Enter(containerId2reefer, ref gotLock);

                        // A container whose ContainerID or Guid is already mapped is logged and
                        // skipped without subscribing to its events. An existing entry is
                        // therefore never overwritten and the handlers are not attached twice.
                        // When both keys collide, the ContainerID message is the one written.
                        if (containerId2reefer.ContainsKey(newReefer.ContainerID) || guid2reefer.ContainsKey(newReefer.Id))
                        {
                            if (containerId2reefer.ContainsKey(newReefer.ContainerID))
                                TextLog.WriteToCustomLog("HPLsLog", "brokerObjects__ListChanged event, " + newReefer.ContainerID + " already found, sender is " + sender.GetType().ToString());
                            else
                                TextLog.WriteToCustomLog("HPLsLog", "brokerObjects__ListChanged event, guid for container " + newReefer.ContainerID + " already found, sender is " + sender.GetType().ToString());

                            return;
                        }
                        else
                        {
                            // Both maps get the same object. The Guid map is never rekeyed later,
                            // because only ContainerID changes are tracked.
                            containerId2reefer.Add(newReefer.ContainerID, newReefer);
                            guid2reefer.Add(newReefer.Id, newReefer);

                            // Setup event handler for ContainerID changed
                            newReefer.ObjectRemoved += new EventHandler(reeferListItemRemoved);
                            newReefer.PropertyChanged += new PropertyChangedEventHandler(reeferListItemContainerIdChanged);
                        }
                    }
                    finally
                    {
                        if (gotLock)
                            System.Threading.Monitor.Exit(containerId2reefer);
                    }
                }
            }
        }

        /// <summary>
        /// Rekeys containerId2reefer when a container's ContainerID changes. The container already
        /// reports the new value, so the old key is recovered by scanning for the entry that holds
        /// this very object, which is one pass over the whole dictionary. Only the dictionary
        /// monitor is taken here, not the list lock. guid2reefer needs no change because the Guid
        /// stays the same.
        /// </summary>
        private void reeferListItemContainerIdChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ContainerID"))
            {
                IReeferContainer changedReefer = sender as IReeferContainer;

            if (changedReefer != null)
                TextLog.WriteToCustomLog("HPLsLog", "reeferListItemContainerIdChanged, container " + changedReefer.ContainerID);

                // New ContainerID
                string newContainerID = changedReefer.ContainerID;

                bool gotLock = false;

                try
                {
                    System.Threading.Monitor.Enter(containerId2reefer, ref gotLock);

                    // Get old ContainerID
                    string oldContainerID = containerId2reefer.FirstOrDefault(kv => ReferenceEquals(kv.Value, changedReefer)).Key;

                    // No entry holding this object means the dictionary and the list disagree.
                    // That case throws instead of adding a second key for the same container.
                    if (oldContainerID == null || !containerId2reefer.Remove(oldContainerID))
                    {
                        // Should not be possible not to find it
                        throw new Exception("ReeferContainer not found as excepted: oldContainerId:" + oldContainerID + "   newContainerId:" + newContainerID);
                    }

                    // Dictionary.Add throws ArgumentException when newContainerID is already a
                    // key, so two containers cannot share one ID in this map.
                    containerId2reefer.Add(newContainerID, changedReefer);
                }
                finally
                {
                    if (gotLock)
                        System.Threading.Monitor.Exit(containerId2reefer);
                }
            }
        }

        /// <summary>
        /// Undoes what the add path did: removes the container from both maps and detaches both
        /// handlers. A missing key throws, because every subscribed container was put into both
        /// maps at the moment it was subscribed. Removal uses the current ContainerID, which
        /// reeferListItemContainerIdChanged keeps equal to the dictionary key.
        /// </summary>
        private void reeferListItemRemoved(object sender, EventArgs e)
        {
            IReeferContainer removed = sender as IReeferContainer;

            using (IDisposable brokerObjectsLock = SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                bool gotLock = false;

                try
                {
                    System.Threading.Monitor.Enter(containerId2reefer, ref gotLock);

                    if (!containerId2reefer.Remove(removed.ContainerID))
                    {
                        // Should not be possible not to find it
                        throw new Exception("ReeferContainer not found as excepted. ContainerID:" + removed.ContainerID);
                    }

                    if (!guid2reefer.Remove(removed.Id))
                    {
                        // Should not be possible not to find it
                        throw new Exception("ReeferContainer not found as excepted. ContainerID:" + removed.ContainerID);
                    }

                    // Destroy event handler for ContainerID changed
                    removed.ObjectRemoved -= new EventHandler(reeferListItemRemoved);
                    // Removing a freshly created delegate detaches the one added earlier, because
                    // delegates compare equal by target and method.
                    removed.PropertyChanged -= new PropertyChangedEventHandler(reeferListItemContainerIdChanged);
                }
                finally
                {
                    if (gotLock)
                        System.Threading.Monitor.Exit(containerId2reefer);
                }
            }
        }

        #endregion List event handlers

        #region Container search methods

        /// <summary>
        /// Returns the container whose ContainerID equals containerId, or null when there is none.
        /// The first call builds both maps from the current list while holding the list lock, and
        /// attaches the ListChanged handler only at the end so that later additions get mapped.
        /// Later calls only perform the dictionary lookup under its monitor.
        /// </summary>
        public IReeferContainer GetContainerFromContainerId(string containerId)
        {
            using (IDisposable brokerObjectsLock = SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                // First find containerId and set ContainerID changed event for the ReeferContainer
                // this event look up the dictionary containerId2reefer

                if (null == containerId2reefer)
                {
                    // The dictionary is created before its monitor is entered because the
                    // dictionary itself is the lock object. guid2reefer is created once that
                    // monitor is held.
                    containerId2reefer = new Dictionary<string, IReeferContainer>();

                    bool gotLock = false;

                    try
                    {
                        System.Threading.Monitor.Enter(containerId2reefer, ref gotLock);

                        guid2reefer = new Dictionary<Guid, IReeferContainer>();

                        IReeferContainer ic = null;
                        foreach (object ob in brokerObjects_)
                        {
                            ic = ob as IReeferContainer;
                            // Unlike the ListChanged path, which logs and skips duplicates, Add
                            // throws here if two listed containers share a ContainerID or a Guid.
                            containerId2reefer.Add(ic.ContainerID, ic);
                            guid2reefer.Add(ic.Id, ic);

                            // Setup event handler for ContainerID changed
                            ic.ObjectRemoved += new EventHandler(reeferListItemRemoved);
                            ic.PropertyChanged += new PropertyChangedEventHandler(reeferListItemContainerIdChanged);
                        }

                        // Now setup event handler for adding containers to the collection brokerObjects_
                        brokerObjects_.ListChanged += new ListChangedEventHandler(brokerObjects__ListChanged);
                    }
                    finally
                    {
                        if (gotLock)
                            System.Threading.Monitor.Exit(containerId2reefer);
                    }
                }

                IReeferContainer result;

                bool gotLock2 = false;

                try
                {
                    System.Threading.Monitor.Enter(containerId2reefer, ref gotLock2);

                    // Returning from inside the try still runs the finally block, so the monitor
                    // is released on both the found and the not-found path.
                    if (containerId2reefer.TryGetValue(containerId, out result))
                        return result;
                }
                finally
                {
                    if (gotLock2)
                        System.Threading.Monitor.Exit(containerId2reefer);
                }

                return null;
            }
        }


        #endregion

        /// <summary>
        /// Puts the deleted marker at the start or the end of the string, depending on
        /// DeleteIndicatorPrefixed. Any existing marker is stripped first, so applying it twice
        /// gives the same result as applying it once. In suffix mode, "C1" becomes "C1" followed by
        /// the marker, and feeding that result back in strips the marker and re-appends it,
        /// producing the same string.
        /// </summary>
        public static string AddDeletedIndicator(string s)
        {
            return DeleteIndicatorPrefixed ? DeletedIndicator + RemoveDeletedIndicator(s) : RemoveDeletedIndicator(s) + DeletedIndicator;
        }
        /// <summary>
        /// Acts only when the marker sits at the configured end, but Replace then removes every
        /// occurrence of it in the string, including any elsewhere. Otherwise s is returned
        /// unchanged.
        /// </summary>
        public static string RemoveDeletedIndicator(string s)
        {
            if (DeleteIndicatorPrefixed)
                return s.StartsWith(DeletedIndicator) ? s.Replace(DeletedIndicator, "") : s;
            else
                return s.EndsWith(DeletedIndicator) ? s.Replace(DeletedIndicator, "") : s;
        }
        /// <summary>
        /// Only the configured end is tested, so a marker anywhere else does not count.
        /// </summary>
        public static bool HasDeletedIndicator(string s)
        {
            return DeleteIndicatorPrefixed ? s.StartsWith(DeletedIndicator) : s.EndsWith(DeletedIndicator);
        }

        /// <summary>
        /// As a background thread, it does not keep the process alive once the foreground threads
        /// end.
        /// </summary>
        private void StartAutodeletionOfMarkedContainers()
        {
            var deleteMarkThread = new Thread(AutoDeleteMarkedContainers)
            {
                Name = "AutodeleteMarkdedContainers",
                IsBackground = true
            };
            deleteMarkThread.Start();
        }
        /// <summary>
        /// Loops forever, waking every 5 seconds, or sooner when m_CheckNow is set. Each pass first
        /// collects, under the list lock, the containers that are marked deleted, not monitored and
        /// without unacknowledged alarms. Only then does it notify the Fourpole and LGPRS brokers
        /// and remove each one, so the list is not modified while it is being enumerated. The
        /// deletion events are submitted after the lock is released.
        /// </summary>
        private void AutoDeleteMarkedContainers()
        {
            while (true)
            {
                m_CheckNow.WaitOne(TimeSpan.FromSeconds(5));

                List<ReeferContainer> rfrs = new List<ReeferContainer>();
                List<RcGeneralEvent> gevs = new List<RcGeneralEvent>();

                using (IDisposable brokerObjectsLock = SmartMonitor.Lock((brokerObjects_.GetLockObject())))
                {
                    // Collect the containers that are deleted, unmonitored and without unacknowledged alarms
                    foreach (ReeferContainer rfr in brokerObjects_)
                        if (rfr.IsDeleted() && !rfr.Monitored && rfr.UnackedAlarms == 0)
                            rfrs.Add(rfr);

                    // Delete the ones with no alarms, unmonitored and deleted
                    foreach (ReeferContainer reeferContainer in rfrs)
                    {

                        IDataPoint positionDp = reeferContainer.GetDataPoint(ContainerDataPoint.PresentContainerID);
                        // The location is looked up while the container is still in the list,
                        // before RemoveItem runs.
                        string position = RcEventLogBroker.GetInstance().GetLocationForEvent(reeferContainer);
                        RcGeneralEvent gev = new RcGeneralEvent(
                            RcGeneralEvent.RcEventTypes.SystemEvent,
                            "Container data record deletion", "", "", "",
                            RcGeneralEvent.RcEventScopes.Container,
                            reeferContainer.Id,
                            reeferContainer.ContainerID,
                            position,
                            RcGeneralEvent.RcEventTriggers.DataProcessing,
                            "ReeferContainerBroker");
                        gevs.Add(gev);

                        FourpoleBroker.Instance.ContainerDeleted(reeferContainer.ContainerID);
                        LGPRSbroker.Instance.ContainerDeleted(reeferContainer.ContainerID);

                        RemoveItem(reeferContainer, false);
                    }
                }

                // Log events outside brokerlock
                foreach (RcGeneralEvent gev in gevs)
                    RcEventLogBroker.GetInstance().RcSubmitEvent(gev);
            }
        }
        private ControllerSupport m_ControllerSupport = null;
        /// <summary>
        /// Setting this event starts the next AutoDeleteMarkedContainers pass at once instead of
        /// waiting out the 5-second timeout. Being auto-reset, one Set releases one wait.
        /// </summary>
        private AutoResetEvent m_CheckNow = new AutoResetEvent(false);

        /// <summary>
        /// Stays null until the first GetContainerFromContainerId call, and until then no list or
        /// container handlers are attached. The dictionary is also the monitor that guards both
        /// maps.
        /// </summary>
        private Dictionary<string, IReeferContainer> containerId2reefer = null;
        private Dictionary<Guid, IReeferContainer> guid2reefer = null;

        #region timer procedures

        protected Timer m_AutoDeleteTimer = null;
        protected Timer m_ObsoletionTimer = null;
        protected Timer m_LossOfConnectionTimer = null;
        protected Timer m_TempLogTimer = null;

        protected bool m_LoggingOngoing = false;
        /// <summary>
        /// Starts at two days before the broker is created.
        /// </summary>
        private DateTime m_LastCleanedUp = ValrerenTimeHandling.ValrerenTime.UtcNow - new TimeSpan(2, 0, 0, 0);

        private SortedList<string, string> Locations = new SortedList<string, string>();

        /// <summary>
        /// Raised after each enabled auto-deletion pass with the containers DeleteContainers
        /// reports as deleted.
        /// </summary>
        public event EventHandler<AutoDeleteEventArgs> AutoDeletePerformed;

        /// <summary>
        /// Reads the interval in milliseconds from the AppSettings key "AutodeleteCheckTime",
        /// falling back to 10000 ms when it is missing or not a number. The timer is built and
        /// wired only once, so later calls just Start it and the setting is read only the first
        /// time. System.Timers.Timer repeats by default and raises Elapsed on thread pool threads,
        /// so a slow pass can overlap the next one.
        /// </summary>
        public void InitializeAutoDeletion()
        {
            if (m_AutoDeleteTimer == null)
            {
                string autodeleteTimeString = ConfigurationManager.AppSettings["AutodeleteCheckTime"];
                double autodeleteTime = 0;
                if (!double.TryParse(autodeleteTimeString, out autodeleteTime))
                    autodeleteTime = 10000;
                m_AutoDeleteTimer = new Timer(autodeleteTime);
                m_AutoDeleteTimer.Elapsed += new ElapsedEventHandler(m_AutoDeleteTimer_Elapsed);

            }
            m_AutoDeleteTimer.Start();
        }
        /// <summary>
        /// Exceptions are reported through ExceptionHelper instead of escaping the timer callback.
        /// </summary>
        private void m_AutoDeleteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Execute this procedure...
            try
            {
                AutodeleteContainers();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex, ValreRenCategory.System);
            }
        }

        /// <summary>
        /// Does nothing when the timer was never created or is already stopped.
        /// </summary>
        public void StopAutoDeletion()
        {
            if (m_AutoDeleteTimer != null)
                if (m_AutoDeleteTimer.Enabled)
                    m_AutoDeleteTimer.Stop();
        }

        /// <summary>
        /// Procedure to delete non active containers from the database. The procedure chacks every container in the system and selects
        /// the containers for deletion.
        /// </summary>
        public void AutodeleteContainers()
        {
            // Selects containers whose last relevant update is older than a limit and passes their
            // IDs to DeleteContainers. All three selection flags require isOnWithoutPower to be
            // false. The first branch that matches decides which data point and which limit apply.
            if (m_Settings.CleaningUpParams.AutoDeleteEnabled)
            {
                // What is the "time to live" after the container has been unplugged before it is automatically and permanently deleted
                TimeSpan ageLimitToUse = m_Settings.CleaningUpParams.AutoDeleteDelay;
                // Whether containers with unacknowledged alarms may be deleted as well
                bool disregardUnackedAlarms = m_Settings.CleaningUpParams.DisregardUnackedAlarms;

                DateTime now = ValrerenTimeHandling.ValrerenTime.UtcNow;

                // This is twice ObsoletionTime_RDCi, counted in hours. With 12 the tracking limit
                // is 24 hours; the TimeSpan constructor accepts hour counts above 23.
                TimeSpan trackingTTL = new TimeSpan(0, m_Settings.ObsoletionParams.ObsoletionTime_RDCi * 2, 0, 0);

                List<string> containerIdsForDeletion = new List<string>();

                foreach (ReeferContainer rfr in brokerObjects_)
                {
                    // if one or more of these criteria are fulfilled then delete the container
                    bool isOnWithoutPower;
                    bool isOn;
                    bool shouldHaveReeferSelected;
                    bool isOn24;
                    bool possibleTracking;
                    bool isPossibleTerminalContainer;

                    rfr.GetOriginInfo(out isOnWithoutPower, out isOn, out shouldHaveReeferSelected, out isOn24, out possibleTracking, out isPossibleTerminalContainer);

                    // When isOnWithoutPower is true, all three flags are false and the container
                    // is never selected. When it is false and isOn24 is true, the first branch
                    // applies whenever a TerminalConnectionLost data point exists, even if isOn is
                    // also true.
                    bool deleteOnWithoutPower = isOnWithoutPower ? false : isOn24;
                    bool deleteOn = isOn && !isOnWithoutPower;
                    bool deleteTracking = isOnWithoutPower ? false : possibleTracking;

                    // Tracking time to live of obsoletion time
                    IDataPoint dpTerminalConnectionLost = rfr.GetDataPoint(ContainerDataPoint.TerminalConnectionLost);
                    // This branch uses trackingTTL, not AutoDeleteDelay. With a 24 h limit, a
                    // TerminalConnectionLost point last updated 25 h ago selects the container. If
                    // that data point is missing, evaluation falls through to the next branches.
                    if (deleteOnWithoutPower && dpTerminalConnectionLost != null)
                    {
                        TimeSpan timePast = now - dpTerminalConnectionLost.LastUpdate.UTC;
                        if (timePast > trackingTTL)
                            containerIdsForDeletion.Add(rfr.ContainerID);
                    }
                    else if (deleteOn && !shouldHaveReeferSelected)
                    {
                        // Reached only by containers that should not have a reefer selected. Age
                        // is measured from the last update of LastSeenAt, and without that data
                        // point the container is not selected.
                        IDataPoint dpLastSeen = rfr.GetDataPoint(ContainerDataPoint.LastSeenAt);
                        if (dpLastSeen != null)
                        {
                            TimeSpan timePast = now - dpLastSeen.LastUpdate.UTC;
                            if (timePast > ageLimitToUse)
                                containerIdsForDeletion.Add(rfr.ContainerID);
                        }
                    }
                    else if (deleteTracking && dpTerminalConnectionLost != null)
                    {
                        // Uses the same data point as the first branch, but compares it against
                        // AutoDeleteDelay.
                        TimeSpan timePast = now - dpTerminalConnectionLost.LastUpdate.UTC;
                        if (timePast > ageLimitToUse)
                            containerIdsForDeletion.Add(rfr.ContainerID);
                    }
                }
                // Mark containers for deletion and some delayed time after remove permanently if not online
                ContainerDeleteResult res = DeleteContainers(containerIdsForDeletion, disregardUnackedAlarms, false);
                if (AutoDeletePerformed != null)
                    AutoDeletePerformed(this, new AutoDeleteEventArgs(res.DeletedContainers));
            }
        }

        /// <summary>
        /// Each container decides its own obsoletion from the two time-to-live settings. The
        /// current time is read again for each container, so later containers in the loop see a
        /// slightly later time.
        /// </summary>
        protected void CheckForObsoletion()
        {
            TimeSpan pwrTTL = m_Settings.ObsoletionParams.ObsoletionTime_PWR;
            int rdciTTL = m_Settings.ObsoletionParams.ObsoletionTime_RDCi;

            foreach (ReeferContainer rfr in brokerObjects_)
            {
                rfr.CheckForObsoletion(ValrerenTimeHandling.ValrerenTime.UtcNow, pwrTTL, rdciTTL);
            }
        }

        /// <summary>
        /// The interval in milliseconds comes from the AppSettings key "ObsoletionCheckTime", with
        /// 60000 ms as the fallback. Unlike auto-deletion, a repeat call stops and restarts the
        /// timer, which starts a full interval again. The setting itself is not reread.
        /// </summary>
        public void InitializeObsoletion()
        {
            if (m_ObsoletionTimer == null)
            {
                string intervalString = ConfigurationManager.AppSettings["ObsoletionCheckTime"];
                double interval = 0;

                if (!double.TryParse(intervalString, out interval))
                    interval = 60000;

                m_ObsoletionTimer = new Timer(interval);
                m_ObsoletionTimer.Elapsed += new ElapsedEventHandler(m_ObsoletionTimer_Elapsed);
            }
            else
            {
                m_ObsoletionTimer.Stop();
            }
            m_ObsoletionTimer.Start();
        }
        protected void m_ObsoletionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Execute this procedure...
            try
            {
                // ObsoletionEnabled is checked on every tick, so changing the setting takes effect
                // without restarting the timer.
                if (m_Settings.ObsoletionParams.ObsoletionEnabled)
                {
                    CheckForObsoletion();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex, ValreRenCategory.System);
            }
        }

        /// <summary>
        /// Brings the container alarm with this key in line with a target state, calling
        /// UpdateAlarm only where the current state differs. The current state comes from every
        /// active alarm with this key, mapped back to containers by owner ID. Containers for which
        /// IsLOSU is true are skipped entirely, so their alarm stays as it is.
        /// </summary>
        protected void CheckForContainerIDisWrongAlarm(TimeSpan TimeLimitToUse, bool surveillanceEnabled, bool surveillanceSuspended)
        {
            var alarmingConts = new List<IReeferContainer>();

            AlarmKey key = new AlarmKey(AlarmGroupEnum.Container, 8);

            IEnumerable<IAlarm> alarms = AlarmBroker.BusinessInstance.GetAll();
            foreach (IAlarm alarm in alarms)
                if (alarm.InAlarm && alarm.Key.Equals(key))
                {
                    IReeferContainer rfr = GetByID(alarm.OwnerID);
                    if (rfr != null)
                        alarmingConts.Add(rfr);
                }

            foreach (ReeferContainer rfr in brokerObjects_)
            {
                bool wrongContainerId = false;
                if (rfr.ContainerID.StartsWith("XXY"))
                    wrongContainerId = true;

                if (rfr.IsLOSU())
                    continue;

                bool isAlarming = alarmingConts.Contains(rfr);

                // The cases run in order. Disabled surveillance clears the alarm, and a non-blank
                // PresentContainerID clears it. Suspension leaves it unchanged. Only after those
                // does the time since ConnectedAt decide.
                if (!surveillanceEnabled)
                {
                    // surveillance disabled --> should not have alarm
                    if (isAlarming)
                    {
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, (IAlarmable)rfr, false, AlarmCreator.AlarmCreator_System, "System");
                    }
                    continue;
                }

                IDataPoint dpPresentContainerID = rfr.GetDataPoint(ContainerDataPoint.PresentContainerID);
                bool hasContainerID = dpPresentContainerID != null && !String.IsNullOrWhiteSpace(dpPresentContainerID.ObjectValue.ToString());

                if (hasContainerID)
                {
                    if (isAlarming)
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, (IAlarmable)rfr, false, AlarmCreator.AlarmCreator_System, "System");
                    continue;
                }

                // surveillance enabled && present container id is empty

                if (surveillanceSuspended)
                {
                    continue;
                }

                // Without a ConnectedAt data point, lastSeen stays at DateTime.MaxValue, so the
                // elapsed time is negative and never exceeds the limit, and no alarm is raised.
                // With a limit of zero, a ConnectedAt one second ago gives 1 s > 0, so the alarm
                // is raised.
                DateTime lastSeen = DateTime.MaxValue;
                IDataPoint dp = rfr.GetDataPoint(ContainerDataPoint.ConnectedAt);
                if (dp != null)
                    lastSeen = (DateTime)dp.ObjectValue;
                bool shouldNowBeAlarming = ValrerenTimeHandling.ValrerenTime.UtcNow - lastSeen > TimeLimitToUse;
                if (isAlarming != shouldNowBeAlarming)
                    AlarmBroker.BusinessInstance.UpdateAlarm(key, (IAlarmable)rfr, shouldNowBeAlarming, AlarmCreator.AlarmCreator_System, "System");
            }
        }
        /// <summary>
        /// Follows the same pattern for its own alarm key, with two differences. While suspended,
        /// it only clears alarms on containers whose connection is no longer lost. A
        /// lost-connection alarm is also withheld when the container's gateway node is known and
        /// reported as not online.
        /// </summary>
        protected void CheckForUnexpectedLossOfConnection(TimeSpan TimeLimitToUse, bool surveillanceEnabled, bool surveillanceSuspended)
        {
            var alarmingConts = new List<IReeferContainer>();

            AlarmKey key = new AlarmKey(AlarmGroupEnum.Container, 6);

            IEnumerable<IAlarm> alarms = AlarmBroker.BusinessInstance.GetAll();
            foreach (IAlarm alarm in alarms)
                if (alarm.InAlarm && alarm.Key.Equals(key))
                {
                    IReeferContainer rfr = GetByID(alarm.OwnerID);
                    if (rfr != null)
                        alarmingConts.Add(rfr);
                }

            DateTime now = ValrerenTimeHandling.ValrerenTime.UtcNow;

            foreach (ReeferContainer rfr in brokerObjects_)
            {
                bool isAlarming = alarmingConts.Contains(rfr);

                if (!surveillanceEnabled)
                {
                    // surveillance disabled --> should not have alarm
                    if (isAlarming)
                    {
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, (IAlarmable)rfr, false, AlarmCreator.AlarmCreator_System, "System");
                    }
                    continue;
                }

                // surveillance enabled

                bool lostConnection = rfr.CalcLostConnection(TimeLimitToUse, now);

                if (surveillanceSuspended)
                {
                    // clean alarm -> if any
                    if (isAlarming && !lostConnection)
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, (IAlarmable)rfr, false, AlarmCreator.AlarmCreator_System, "System");
                    continue;
                }

                bool masterAlreadyConnected = false;

                // The gateway lookup runs only for containers that are lost and not Online. A net
                // or node number of zero skips the lookup. Any exception is swallowed and leaves
                // masterAlreadyConnected false, so the alarm then follows lostConnection alone.
                if (lostConnection && !rfr.Online)
                {
                    try
                    {
                        // ... container is believed on DP, but not online, check if gateway is online ...
                        byte netNo = rfr.GetMasterNetNo();
                        byte nodeNo = rfr.GetMasterNodeNo();
                        if (netNo > 0 && nodeNo > 0)
                        {
                            DanbussNode dnode = DanbussNodeBroker.Instance.GetExisting((byte)netNo, (byte)nodeNo);
                            if (dnode != null)
                                masterAlreadyConnected = !dnode.Online;
                        }
                    }
                    catch { }
                }

                // Lost with the gateway node present and not online gives no alarm. Lost with the
                // node online or not found gives an alarm. Not lost gives no alarm.
                bool shouldNowBeAlarming = lostConnection && !masterAlreadyConnected;
                if (isAlarming != shouldNowBeAlarming)
                    AlarmBroker.BusinessInstance.UpdateAlarm(key, (IAlarmable)rfr, shouldNowBeAlarming, AlarmCreator.AlarmCreator_System, "System");
            }
        }

        /// <summary>
        /// The interval is fixed in code rather than read from AppSettings. A repeat call stops and
        /// restarts the timer.
        /// </summary>
        public void InitializeCheckForUnexpectedLossOfConnection()
        {
            if (m_LossOfConnectionTimer == null)
            {
                double intervalTime = 64200;

                m_LossOfConnectionTimer = new Timer(intervalTime);
                m_LossOfConnectionTimer.Elapsed += new ElapsedEventHandler(m_LossOfConnectionTimer_Elapsed);
            }
            else
            {
                m_LossOfConnectionTimer.Stop();
            }
            m_LossOfConnectionTimer.Start();
        }

        /// <summary>
        /// Must follow InitializeCheckForUnexpectedLossOfConnection, because before that call the
        /// timer is null and Stop throws NullReferenceException.
        /// </summary>
        public void DeactivateCheckForUnexpectedLossOfConnection()
        {
            m_LossOfConnectionTimer.Stop();
        }
        
        /// <summary>
        /// Just for testing purposes
        /// </summary>
        public void TestCheckForLostConnections()
        {
            // Runs the handler synchronously on the caller's thread. The handler ignores sender
            // and args, so nulls are accepted.
            m_LossOfConnectionTimer_Elapsed(null, null);
        }
        internal void m_LossOfConnectionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Statistics are fetched once and then cached. StillBusy makes a tick return at once
            // while an earlier one is still running, because System.Timers.Timer can raise Elapsed
            // again before the last handler finishes. The outer finally clears the flag even when
            // the checks throw.
            if (m_Statistics == null)
                m_Statistics = StatisticsBroker.BusinessInstance.GetStatistics();

            if (StillBusy)
                return;

            StillBusy = true;

            try
            {
                // Execute this procedure...
                try
                {
                    // Loss-of-connection surveillance is suspended in harbour mode on a
                    // non-terminal system, or when RunningHours has not exceeded the delay, or
                    // when surveillance was enabled less than the delay ago. With a 30-minute
                    // delay and surveillance enabled 10 minutes ago, safeAfterCosherOn is false,
                    // so the check is suspended: no new alarms are raised and only recovered
                    // containers are cleared.
                    bool hdon = m_Settings.AlarmOptions.LossOfPowerSurveillanceEnabled;
                    TimeSpan losbeen = m_Settings.AlarmOptions.LossOfPowerAlarmDelay;
                    bool engineCanBeCosheroff = m_Statistics.RunningHours > losbeen;
                    bool safeAfterCosherOn = true;

                    // When no enable time has been recorded, safeAfterCosherOn stays true.
                    if (m_Statistics.TimeOfLastLossOfPowerSurveillanceEnable != null)
                        safeAfterCosherOn = ValrerenTimeHandling.ValrerenTime.UtcNow - m_Statistics.TimeOfLastLossOfPowerSurveillanceEnable.UTC > losbeen;

                    bool hos = !m_Statistics.IsTerminal && m_Settings.AlarmOptions.HarbourMode;
                    if (!hos)
                        hos = !engineCanBeCosheroff || !safeAfterCosherOn;

                    CheckForUnexpectedLossOfConnection(losbeen, hdon, hos);

                    // The wrong-ID check reuses the same locals. On a non-terminal system the
                    // delay becomes zero and surveillance is forced on, so an empty
                    // PresentContainerID alarms at once unless harbour mode suspends the check. On
                    // a terminal, the WrongIDalarmDelay and WrongIDsurveillanceEnabled settings
                    // apply and the check is never suspended.
                    losbeen = m_Settings.AlarmOptions.WrongIDalarmDelay;
                    if (!m_Statistics.IsTerminal)
                        losbeen = TimeSpan.Zero;

                    hdon = m_Settings.AlarmOptions.WrongIDsurveillanceEnabled || !m_Statistics.IsTerminal;
                    hos = !m_Statistics.IsTerminal && m_Settings.AlarmOptions.HarbourMode;

                    CheckForContainerIDisWrongAlarm(losbeen, hdon, hos);
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex, ValreRenCategory.System);
                }
            }
            finally
            {
                StillBusy = false;
            }
        }
        /// <summary>
        /// Makes sure one timer exists and stops it. It restarts the timer only if temperature
        /// logging is enabled and m_LoggingOngoing is false, with the first tick set to the next
        /// log boundary. Calling it again after a settings change therefore reschedules the timer,
        /// or leaves it stopped if logging has been disabled.
        /// </summary>
        public void InitializeTemperatureLogging()
        {
            if (m_TempLogTimer == null)
            {
                m_TempLogTimer = new Timer();
                
                m_TempLogTimer.Elapsed += this.m_TempLogTimer_Elapsed;
            }
            if (m_TempLogTimer.Enabled)
            {
                m_TempLogTimer.Stop();
            }
            if (m_Settings.TempLogParams.TempLogEnabled)
            {
                if (!m_LoggingOngoing)
                {
                    var toNextLog = TimeToNextLog();
                    m_TempLogTimer.Interval = toNextLog.TotalMilliseconds;
                    m_TempLogTimer.Start();
                }
            }
        }

        /// <summary>
        /// Splits the day into equal slots counted from midnight of the current UTC date and
        /// returns the time left until the next slot boundary. Normal mode uses 24 one-hour slots;
        /// StressMode uses 24*240 = 5760 slots of 15 seconds each. At 10:20:00 with hourly slots,
        /// 10 h 20 min have passed, the remainder is 20 min, and the wait is 40 min.
        /// </summary>
        private TimeSpan TimeToNextLog()
        {
            var ticksBetweenLogs = new TimeSpan(1, 0, 0, 0).Ticks;
            var ticksBetweenLogsDividedBy = 24L;

            if (m_Settings.StressMode)
                ticksBetweenLogsDividedBy = ticksBetweenLogsDividedBy * 240;

            // Ticks passed since today at midnite (apprx. since our i.e. DST (summer time) or non DST time
            DateTime rnUtc = ValrerenTimeHandling.ValrerenTime.UtcNow;
            var rightnowMidnite = new DateTime(rnUtc.Year, rnUtc.Month, rnUtc.Day, 0, 0, 0);
            if (rightnowMidnite > rnUtc)
                rightnowMidnite = rightnowMidnite.Subtract(new TimeSpan(1, 0, 0, 0));

            long timePasses = rnUtc.Ticks - rightnowMidnite.Ticks;

            long intervalLengthInTicks = ticksBetweenLogs / ticksBetweenLogsDividedBy;
            // Exactly on a boundary the remainder is 0 and a full interval is returned, never
            // zero. This matters because System.Timers.Timer rejects an Interval of zero or less.
            long waitLimit = intervalLengthInTicks - timePasses % intervalLengthInTicks;

            // Time left until the next log time
            return new TimeSpan(waitLimit);
        }

        bool m_PlugFirstTime = true;

        private int c_PlugTimerInterval = 20;
        private int c_MaxPlugOverlapTime = 360;
        private int c_MaxPlugSecondsAminute = 60;
        private int c_MaxPlugOverlapCount = 0;

        private int m_ContainersOnlineCount = 0;
        private int m_ContainersTooManyCount = 0;

        private List<PlugTimer> m_PlugTimers = new List<PlugTimer>();

        private ReeferContainerBrokerDemoMode m_DemoClass = null;

        private AlarmOwner m_PlugMaxOwner = new AlarmOwner("System");

        #endregion timer procedures

        /// <summary>
        /// Created together with the broker. Being readonly, the reference cannot be replaced after
        /// construction.
        /// </summary>
        private readonly ServerController terminalServerController = new ServerController();
        private bool TerminalServerEnabled = false;
        private bool TerminalServerEverConnected = false;
        #region command queue
        private ContainerCommand m_CurrentCommand = null;
        private Dictionary<Guid, ContainerCommand> m_FinishedCommands = new Dictionary<Guid, ContainerCommand>();
        #endregion command queue
        // ******************************
        #region ChangeContainerIDfollowUpWorker
        /// <summary>
        /// Implemented for thread safety
        /// </summary>
        private bool m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
        #endregion ChangeContainerIDfollowUpWorker
        #region OnlineWithSlaveEvent
        private OnlineWithSlaveEventArgs m_OnlineWithSlaveEventArgsReturned = null;
        /// <summary>
        /// Starts unsignalled. Unlike an AutoResetEvent, once Set it stays signalled until Reset is
        /// called.
        /// </summary>
        private ManualResetEvent m_ResponsedEvent = new ManualResetEvent(false);
        #endregion OnlineWithSlaveEvent
    }
}
