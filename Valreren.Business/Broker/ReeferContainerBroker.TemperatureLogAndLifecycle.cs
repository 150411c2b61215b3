/*
 * Keeps the reefer container broker running over time: hourly temperature logging, startup
 * handling of loaded containers, optional demo containers, deletion, alarm updates and writing
 * single datapoints. The temperature timer stops itself and logs the datapoints of qualifying
 * containers under the broker lock. Once per UTC day it also purges old archives and archives dead
 * log files, then calls InitializeTemperatureLogging again. AllBrokersCreated fetches m_Settings
 * and m_Statistics, which the timer handler and TestSetup read, and builds
 * m_RecentlyDeletedContainers, which RemoveItem fills. Alarm methods forward to AlarmBroker and
 * copy the alarm text onto the container, so InternalInitialize can raise it again after a
 * restart.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using ALVITIA.Valreren6.Business.LoadData;
using JALBERIO.ValreRen.Options;
using Valreren.Business.Alarms;
using Valreren.Business.DataPoints;
using Valreren.Business.Interfaces;
using Valreren.Business.PLS;
using Valreren.Business.Settings;
using Valreren.Business.Slaves;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;
using Valreren.Framework.TelraVik.Orders;
using Valreren.Framework.TelraVik.PlsContCommand;
using Valreren.Framework.TelraVik.PLSDebugInfo;
using Valreren.Framework.TelraVik.Setpoints;
using Valreren.Framework.Utilities;
using Valreren.Remoting.Configuration;
using Valreren.Utilities;
using Valreren.Utilities.Collections;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using ValrerenTimeHandling;
using LGPRSserver;
using Valreren.Business.Telegrams;

#endregion

namespace Valreren.Business.Broker
{
    /// <summary>
    /// Logic for the ReeferContainer object, which represents a reefer container, its vital signs and its connection to the
    /// Reefer Communication Controller.
    /// </summary>
    public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>, IReeferContainerBrokerBusiness
    {
        /// <summary>
        /// Timer handler for temperature logging. The timer is stopped first so no further tick
        /// starts while this run is in progress. InitializeTemperatureLogging is called on both the
        /// normal and the exception path, so a failed run still ends with that call. If m_Settings
        /// is still null, nothing is logged or cleaned, but InitializeTemperatureLogging is still
        /// called.
        /// </summary>
        private void m_TempLogTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                m_TempLogTimer.Stop();

                if (null != m_Settings)
                {
                    // While this flag is true, TestHourlyLogging refuses to start its own run;
                    // both exit paths clear it again.
                    m_LoggingOngoing = true;
                    // In stress mode the run waits until ContainerLogFiles reports idle before
                    // writing.
                    if (m_Settings.StressMode)
                        ContainerLogFiles.AwaitIdle();

                    DoHourlyTemperatureLoggingNow();

                    // Do the cleaning only once per day

                    bool m_LastCleanedUpIsToday = m_LastCleanedUp.Date == ValrerenTime.UtcNow.Date;
                    // Compares UTC calendar dates, so cleanup happens on the first tick of each
                    // UTC day. The timestamp is set before cleaning, so if cleanup throws, it is
                    // not retried until the next day.
                    if (!m_LastCleanedUpIsToday)
                    {
                        m_LastCleanedUp = ValrerenTime.UtcNow;

                        // TempLogMaxArchiveAge is counted in 30-day months, while
                        // TempLogRecycleLimit is used directly as days. For example, an archive
                        // age of 6 gives 180 days and a recycle limit of 14 gives 14 days.
                        const int daysPerMonth = 30;
                        TimeSpan logFileRecycleTime = new TimeSpan(
                            m_Settings.TempLogParams.TempLogRecycleLimit, 0, 0, 0);

                        TimeSpan archiveRecycleTime = new TimeSpan(
                            m_Settings.TempLogParams.TempLogMaxArchiveAge * daysPerMonth, 0, 0, 0);

                        // Old archives are purged before dead log files are archived, so files
                        // archived in this pass are not checked against the archive age until a
                        // later day.
                        ContainerLogFiles.DeleteTooOldArchives(archiveRecycleTime);

                        ContainerLogFiles.ArchiveDeadLogFiles(logFileRecycleTime, m_Statistics.SystemName);
                    }

                    m_LoggingOngoing = false;
                }

                InitializeTemperatureLogging();
            }
            catch (Exception exc)
            {                
                ExceptionHelper.HandleException(exc, ValreRenCategory.TempLog);
                // Clearing the flag here keeps an exception from blocking TestHourlyLogging for
                // good.
                m_LoggingOngoing = false;
                InitializeTemperatureLogging();
            }
        }

        /// <summary>
        /// Logs all Reefer container temperatures
        /// </summary>
        protected void DoHourlyTemperatureLoggingNow()
        {
            // Any exception, including one from a container's LogDataPoints, is swallowed, so one
            // run never reaches the timer handler's catch.
            try
            {
                // Ensure en-US number formatting in the xml output
                var oldUi = System.Threading.Thread.CurrentThread.CurrentUICulture;
                var oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // Both cultures are switched to en-US so numbers in the XML output use '.' as
                // decimal separator whatever the machine locale is; the old values are restored
                // after the loop.
                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");

                // The broker lock is held for the whole loop so the container collection cannot
                // change while it is being enumerated.
                using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
                {
                    DateTime start = ValrerenTime.UtcNow;

                    foreach (ReeferContainer oneContainer in brokerObjects_)
                    {
                        IDataPoint dp = oneContainer.GetDataPoint(ContainerDataPoint.RDC_control_object_status);
                        
                        // A container is logged when its RDC control object status datapoint was
                        // last updated from RDC_GOOD. A container without that datapoint, or with
                        // another source, is logged only if the FourPoleMonitoring option is on
                        // and the container is 4-pole monitored.
                        if ( dp != null && dp.LastUpdateSource == UpdateSource.RDC_GOOD)
                            oneContainer.LogDataPoints();
                        else if (OptionControl.OptionEnabled(ConfigOptions.FourPoleMonitoring))
                        {
                            if (oneContainer.Is4poleMonitored)
                                oneContainer.LogDataPoints();
                        }
                    }

                    TimeSpan time = ValrerenTime.UtcNow - start;

                    System.Threading.Thread.CurrentThread.CurrentUICulture = oldUi;

                    System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// This method performs the exact same functionality as the DoHourlyTemperatureLoggingNow
        /// method. But during acceptance testing we sometimes want to perform a synchronous call in 
        /// order to test the functionality.
        /// </summary>
        /// <returns>true if hourly logging was performed</returns>
        public bool TestHourlyLogging()
        {
            // Runs the same logging synchronously on the caller's thread. It returns false without
            // doing anything while a timer run has m_LoggingOngoing set. It does not set that flag
            // itself and skips the daily cleanup. Stopping the timer and then calling
            // InitializeTemperatureLogging leaves timer state the same as after a normal tick.
            bool retVal = false;
            if(!m_LoggingOngoing)
            {
                m_TempLogTimer.Stop();

                DoHourlyTemperatureLoggingNow();
                InitializeTemperatureLogging();

                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the xml log of temperature history for a given container
        /// </summary>
        /// <param name="whichContainer">Given container</param>
        /// <returns></returns>
        public string GetActiveXMLLog(string whichContainer)
        {
            return ContainerLogFiles.GetActiveXML(whichContainer);
        }

        /// <summary>
        /// Like the other log accessors here, this passes straight through to ContainerLogFiles
        /// with no locking or checks of its own.
        /// </summary>
        public string GetArchivedXMLLog(string fileName)
        {
            return ContainerLogFiles.GetArchivedXml(fileName);
        }

        /// <summary>
        /// The two flags choose whether current and/or archived logs are searched; contIDMask is
        /// handed to ContainerLogFiles unchanged.
        /// </summary>
        public List<string> GetContainerNamesHavingLogFiles(bool doIncludeCurrentLogs, bool doIncludeArchivedLogs, string contIDMask)
        {
            return ContainerLogFiles.GetContainerNamesHavingLogFiles(doIncludeCurrentLogs, doIncludeArchivedLogs, contIDMask);
        }

       
        public List<string> GetFileNamesOfArchivedFiles(string contName)
        {
            return ContainerLogFiles.GetFileNamesOfArchivedFiles(contName);
        }


        /// <summary>
        /// Prepares containers loaded at startup. Every container gets IsDedicatedToTruck reset.
        /// Containers marked as deleted are collected and removed only after the loop, because
        /// removing them inside the foreach would change the collection being enumerated. All
        /// others have their RDC alarm list and persisted text alarms raised again. InitializeRDC
        /// runs last, once every container is in its final state.
        /// </summary>
        protected override void InternalInitialize()
        {
            List<ReeferContainer> toBeRemoved = new List<ReeferContainer>();

            // One timestamp is shared by every datapoint reset in this pass.
            DoubleTime timeOfDeparture = DoubleTime.Now;

            foreach (IReeferContainerBusiness aContainer in brokerObjects_)
            {
                aContainer.UpdateDatapointValue(ContainerDataPoint.IsDedicatedToTruck, false, UpdateSource.None, false, ErrorState.DATA_CURRENT, timeOfDeparture);

                IDataPoint dpRm = aContainer.GetDataPoint(ContainerDataPoint.Status_reefer_module_not_refresh_OCS);
                // Only containers that carry the reefer module status datapoint get it reset and
                // are reported to LGPRSbroker, together with their plug location and last power
                // telegram time.
                if (dpRm != null)
                {
                    aContainer.UpdateDatapointValue(ContainerDataPoint.Status_reefer_module_not_refresh_OCS,
                                                    false, UpdateSource.None, false,
                                                    ErrorState.DATA_CURRENT, timeOfDeparture);

                    IDataPoint dpContLocation = aContainer.GetDataPoint(ContainerDataPoint.Container_plug_location);
                    string contLoc = String.Empty;
                    if (dpContLocation != null)
                        contLoc = dpContLocation.ValueNoUnitString;

                    IDataPoint dpTelegramDateTime = aContainer.GetDataPoint(ContainerDataPoint.DT_power_telegram_rec);

                    // Stays DateTime.MinValue when the telegram datapoint is missing or does not
                    // hold a DateTime; contLoc likewise stays empty without a location datapoint.
                    DateTime telegrDateTime = DateTime.MinValue;
                    if (dpTelegramDateTime != null)
                    {
                        object dtObj = dpTelegramDateTime.ObjectValue;
                        if (dtObj is DateTime)
                            telegrDateTime = (DateTime)dtObj;
                    }

                    LGPRSbroker.Instance.ContainerRecreated(aContainer.ContainerID,
                                                            telegrDateTime, contLoc);

                }
                // The cast assumes every broker object is a ReeferContainer, as the later removal
                // loop also does.
                if (((ReeferContainer)aContainer).IsDeleted())
                    toBeRemoved.Add(aContainer as ReeferContainer);
                else
                {
                    List<AlarmKey> containerAlarms = new List<AlarmKey>();

                    // The stored numeric RDC alarm keys are turned into AlarmKey values so they
                    // can be passed to UpdateAlarmsForContainer in one call.
                    foreach (AlarmKeyNumeric alKey in aContainer.RDCalarms.RDCalarms)
                    {
                        AlarmKey nAlKey = new AlarmKey(alKey.Group, alKey.AlarmNo);
                        containerAlarms.Add(nAlKey);
                    }

                    UpdateAlarmsForContainer(aContainer, containerAlarms, AlarmCreator.RDC);

                    // Persisted alarms are raised again with itsNew set to false, so the stored
                    // alarm text and user alarm data are left as they are rather than being
                    // rewritten. They come after the RDC alarms, which clear every other alarm
                    // of the container.
                    if (!aContainer.RDCalarmText.Trim().Equals(String.Empty))
                        UpdateRDCAlarmPriv(true, aContainer.RDCalarmText, aContainer, false);

                    if (!aContainer.UserAlarm.UserAlarmText.Trim().Equals(String.Empty))
                        UpdateUserAlarm(true, aContainer.UserAlarm.UserAlarmText, aContainer.Id, aContainer.UserAlarm.AutoDisappearDelay,
                                        aContainer.UserAlarm.AutoAck, aContainer.UserAlarm.AutoDisappAtAck, aContainer.UserAlarm.UserID, false);
                }
            }

            // RemoveItem with removeFromMasterToo false removes the container locally and also
            // sends a slave delete order to PLS.
            foreach (ReeferContainer aContainer in toBeRemoved)
                // das sind solche Container, die als "geloescht" markiert wurden.
                // Der Container soll also aus der Datenbank raus.
                RemoveItem(aContainer, false);
            
            InitializeRDC();
        }

        /// <summary>
        /// Outside demo mode, any container whose ID starts with "DEMO" is refused, so persisted
        /// demo containers are not loaded into a licensed system.
        /// </summary>
        protected override bool AcceptBusinessObject(IBusinessObject bObj)
        {
            if (DemoMode)
                return true;
            else
                return !(bObj as ReeferContainer).ContainerID.StartsWith("DEMO");
        }

        /// <summary>
        /// Returns false when no demo object exists, that is when AllBrokersCreated did not start
        /// demo mode; otherwise it returns the demo object's result. ToggleAlarmSimulation follows
        /// the same rule.
        /// </summary>
        public bool ToggleDataSimulation()
        {
            if (this.m_DemoClass == null)
                return false;
            else
            return m_DemoClass.ToggleDataSimulation();
        }

        public bool ToggleAlarmSimulation()
        {
            if (this.m_DemoClass == null)
                return false;
            else
            return m_DemoClass.ToggleAlarmSimulation();
        }

        /// <summary>
        /// Runs once all brokers exist. Demo containers are made and their data updates started
        /// only when they are not omitted and the license file check fails. After that, settings,
        /// statistics, supervision timers, temperature logging, the load data handler, time sync
        /// and container plan events are set up.
        /// </summary>
        public override void AllBrokersCreated()
        {
            base.AllBrokersCreated();

            if ((!OmitDemoContainers) && (!OptionControl.LicenseFileOK() ))
            {
                m_DemoClass = new ReeferContainerBrokerDemoMode(this.brokerObjects_, m_Statistics);
                System.Diagnostics.Debug.WriteLine("MAKE CONTAINERS START");
                m_DemoClass.MakeDemoContainers();
                System.Diagnostics.Debug.WriteLine("MAKE CONTAINERS END");
                m_DemoClass.StartUpdateData();
            }
            
            // Settings and statistics are read here, before the Initialize calls and the timer
            // handler use them.
            m_Settings = SystemSettingsBroker.BusinessInstance.Settings;
            m_Statistics = StatisticsBroker.BusinessInstance.GetStatistics();

            InitializeObsoletion();
            InitializeCheckForUnexpectedLossOfConnection();
            InitializeAutoDeletion();
            InitializeTemperatureLogging();
            // Obsoletion is checked once right away instead of waiting for its first timer tick.
            CheckForObsoletion();
            
            initializeLoadDataHandler();
            var controllerSupport = ControllerSupport.Instance;

            TerminalServer_SetSettings();
            ValrerenTime.SyncPartners += ValrerenTime_SyncPartners;

            ContainerPlanBroker.Instance.ContainerPlanUpdated +=
                new EventHandler(Instance_ContainerPlanUpdated);

            // Calling the handler once by hand applies the current container plan at startup, not
            // just on the next change event.
            Instance_ContainerPlanUpdated(null, null);

            // The recently deleted list is persisted to Data\RecentlyDeletedContainers.dat next to
            // the executing assembly and is built with spans of three days and one minute.
            string runtimePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            runtimePath = Path.Combine(runtimePath, @"Data\RecentlyDeletedContainers.dat");

            m_RecentlyDeletedContainers = new DeletedContainersList(TimeSpan.FromDays(3), 
                                                                    TimeSpan.FromMinutes(1),
                                                                    runtimePath);

            // Autodeletion starts only after the list exists, because RemoveItem records removed
            // containers in it when it is not null.
            StartAutodeletionOfMarkedContainers();
        }


        /// <summary>
        /// Only the load data handler is shut down here.
        /// </summary>
        public override void OnShutDown()
        {
            LoadDataHandler.ShutDown();
        }

        /// <summary>
        /// Resets the broker for tests. If the ID map exists, every container is removed under both
        /// the broker lock and the containerId2reefer lock. The guid and ID maps are then nulled,
        /// and the ListChanged handler is unhooked. After that the recently deleted list,
        /// autodeletion and RDC are set up again, and the plug timing fields are set to fixed small
        /// values.
        /// </summary>
        public override void TestSetup()
        {
            m_Settings = SystemSettingsBroker.BusinessInstance.Settings;
            if (null != containerId2reefer)
            {
                using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
                {
                    lock (containerId2reefer)
                    {
                        // ToList takes a snapshot, so RemoveItem can remove entries from
                        // brokerObjects_ while this loop runs.
                        foreach (IReeferContainer cont in brokerObjects_.ToList<IReeferContainer>())
                        {
                            RemoveItem(cont.Id);
                        }

                        guid2reefer = null;
                    }

                    brokerObjects_.ListChanged -= brokerObjects__ListChanged;
                    containerId2reefer = null;
                }
            }

            string runtimePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            runtimePath = Path.Combine(runtimePath, @"Data\RecentlyDeletedContainers.dat");

            m_RecentlyDeletedContainers = new DeletedContainersList(TimeSpan.FromDays(3), 
                                                                    TimeSpan.FromMinutes(1),
                                                                    runtimePath);


            StartAutodeletionOfMarkedContainers();

            InitializeRDC();

            this.c_PlugTimerInterval = 1;
            this.c_MaxPlugOverlapTime = 1;
            this.c_MaxPlugSecondsAminute = 3;
            this.c_MaxPlugOverlapCount = 0;
        }

        /// <summary>
        /// Removes one container by Guid under the broker lock; an unknown Guid does nothing. A
        /// container with a non-blank location is first recorded in the recently deleted list, with
        /// the deleted indicator stripped from the location if it is marked as deleted. Its alarms,
        /// setpoint supervision and datapoint calculations are then stopped before it leaves the
        /// collection.
        /// </summary>
        public void RemoveItem(Guid id)
        {
            ReeferContainer index;
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                index = this.brokerObjects_[id] as ReeferContainer;
                if (index != null)
                {
                    if ((!string.IsNullOrWhiteSpace(index.Location)) && (m_RecentlyDeletedContainers !=null))
                        if (index.IsDeleted())
                            m_RecentlyDeletedContainers.AddContainer(index.ContainerID, RemoveDeletedIndicator(index.Location));
                        else
                            m_RecentlyDeletedContainers.AddContainer(index.ContainerID, index.Location);
                    AlarmBroker.BusinessInstance.DeleteAllAlarmsForOwner(index);
                    SetpointSupervisor.StopSupervisionForOwner(index);
                    DatapointCalculator.StopCalculationForOwner(index);
                    this.brokerObjects_.Remove(id);
                }
            }
        }

        /// <summary>
        /// Local removal happens first. Any exception from sending the PLS delete order is
        /// swallowed, so the local removal stands even when PLS cannot be reached.
        /// </summary>
        public void RemoveItem(ReeferContainer cont, bool removeFromMasterToo)
        {
            this.RemoveItem(cont.Id);
            try
            {
                PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_SlaveDelete(cont.ContainerID, removeFromMasterToo));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The result is sized to the number of requested Guids. A Guid with no container is
        /// reported as "&lt;Unknown&gt;" with NotFound, because there is no container ID to report.
        /// Autodeletion marking is always off on this path.
        /// </summary>
        public ContainerDeleteResult DeleteContainers(List<Guid> toBeDeleted, bool force)
        {
            ContainerDeleteResult result = new ContainerDeleteResult(toBeDeleted.Count);
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                foreach (Guid id in toBeDeleted)
                {
                    IReeferContainer cont = brokerObjects_[id];
                    if (cont != null)
                    {
                        ContainerDeleteResult.FailureReason reason = DeleteContainer(cont, force, false);
                        if (reason != ContainerDeleteResult.FailureReason.None)
                            result.AddNotDeleted(cont.ContainerID, reason);
                        else
                            result.AddDeleted(cont.ContainerID);
                    }
                    else
                        result.AddNotDeleted("<Unknown>", ContainerDeleteResult.FailureReason.NotFound);
                }
            }
            return result;
        }

        public ContainerDeleteResult DeleteContainers(List<string> toBeDeleted, bool force, bool markForAutodeletionIfStillOnline = false)
        {
            ContainerDeleteResult result = null;
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                // A single entry "all", in any letter case, expands to the IDs of every container.
                // For example, ["All"] with three containers gives three IDs to delete.
                if (toBeDeleted.Count == 1 && toBeDeleted[0].ToUpper() == "ALL")
                {
                    toBeDeleted = new List<string>();
                    foreach (ReeferContainer container in brokerObjects_)
                        toBeDeleted.Add(container.ContainerID);
                }

                result = new ContainerDeleteResult(toBeDeleted.Count);
                foreach (string contID in toBeDeleted)
                {
                    // Unknown IDs are reported under the ID that was requested, unlike the Guid
                    // overload.
                    IReeferContainer cont = GetExisting(contID);
                    if (cont != null)
                    {
                        ContainerDeleteResult.FailureReason reason = DeleteContainer(cont, force, markForAutodeletionIfStillOnline);
                        if (reason != ContainerDeleteResult.FailureReason.None)
                            result.AddNotDeleted(cont.ContainerID, reason);
                        else
                            result.AddDeleted(cont.ContainerID);
                    }
                    else
                        result.AddNotDeleted(contID, ContainerDeleteResult.FailureReason.NotFound);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts only containers whose flag really changes; unknown IDs and containers already in
        /// the requested state add nothing. Alarm categories are recalculated once after the loop,
        /// even when the count is 0.
        /// </summary>
        public int MarkContainerSpecial(List<string> ContIDs, bool isSpecial)
        {
            int changedCount = 0;
            foreach (string contID in ContIDs)
            {
                IReeferContainerBusiness cont = GetExisting(contID);
                if (cont != null)
                {
                    if (cont.IsSpecialReefer != isSpecial)
                    {
                        cont.IsSpecialReefer = isSpecial;
                        changedCount++;
                    }
                }
            }
            AlarmBroker.BusinessInstance.RecalcAlarmCategories();
            return changedCount;
        }

        /// <summary>
        /// The public path always passes itsNew as true, so the alarm's text and options are stored
        /// on the container.
        /// </summary>
        public bool UpdateUserAlarm(bool inAlarm, string desc, Guid cont, int autoDisappearDelay, bool autoAck, bool autoDisappAtAck, string user)
        {
            return UpdateUserAlarm(inAlarm, desc, cont, 
                    autoDisappearDelay, autoAck, autoDisappAtAck, user, true);
        }

        /// <summary>
        /// Returns false only when no container has this ID; otherwise it returns the result of
        /// UpdateRDCAlarmPriv, which is always true.
        /// </summary>
        public bool UpdateRDCAlarm(bool inAlarm, string desc, string containerID)
        {
            IReeferContainerBusiness cont = this.GetExisting(containerID);
            if (cont != null)
                return this.UpdateRDCAlarmPriv(inAlarm, desc, cont, true);
            return false;
        }

        public bool UpdateRDCAlarm(bool inAlarm, string desc, IReeferContainer cont, bool forceAck)
        {
            // The condition is true when desc is null, empty or whitespace. In that case, with
            // forceAck, the RDC text alarm is force-acknowledged before the update. For example,
            // desc "" with forceAck true first acknowledges and then updates.
            if (!string.IsNullOrWhiteSpace(desc) == false && forceAck)
                AlarmBroker.BusinessInstance.ForceAcknowledgeUserAlarm(AlarmGroupEnum.ALM_GROUP_CONTAINER,
                                                                      (int)ContainerAlarmEnum.RDC_AlarmText,
                                                                      cont);
            return this.UpdateRDCAlarmPriv(inAlarm, desc, cont, true);
        }

        public bool UpdateRDCAlarm(bool inAlarm, AlarmKey key, string containerID)
        {
            IReeferContainerBusiness cont = this.GetExisting(containerID);
            if (cont != null)
            {
                AlarmParamsTemplate tmpl = AlarmParamsFactory.GetTemplate(key);

                // A key whose template defines a priority is updated as a configured alarm. Any
                // other key is raised as a dynamic alarm of its group at SHIPS_MID priority.
                if (tmpl != null && tmpl.Priority != null)
                    AlarmBroker.BusinessInstance.UpdateAlarm(key, cont, false, AlarmCreator.RDC);
                else
                    AlarmBroker.BusinessInstance.UpdateAlarmDynamic((AlarmGroupEnum)key.Group.Value, key.AlarmNo, cont, false, AlarmCreator.RDC, AlarmPriorityEnum.SHIPS_MID);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true even when the Guid matches no container, in which case nothing happens. The
        /// alarm is raised or cleared in AlarmBroker first. Then the container's UserAlarm is
        /// replaced with the new data only when itsNew is set. On clear it is reset to an empty
        /// UserAlarmData, so InternalInitialize finds empty text and raises nothing.
        /// </summary>
        private bool UpdateUserAlarm(bool inAlarm, string desc, Guid cont, int autoDisappearDelay,
                                       bool autoAck, bool autoDisappAtAck, string user, bool itsNew)
        {
            ReeferContainer reefer = this.brokerObjects_[cont] as ReeferContainer;
            if (reefer != null)
            {

                AlarmBroker.BusinessInstance.UpdateUserAlarm(AlarmGroupEnum.ALM_GROUP_CONTAINER,
                                                             (int)ContainerAlarmEnum.User_AlarmText,
                                                             reefer, inAlarm, desc, AlarmCreator.USER, user);
                if (inAlarm)
                {
                    if (itsNew)
                        reefer.UserAlarm = new UserAlarmData(desc, autoDisappearDelay, autoAck, autoDisappAtAck, user);
                }
                else
                {
                    reefer.UserAlarm = new UserAlarmData();
                }
            }

            return true;
        }


        /// <summary>
        /// Same pattern for the RDC alarm text, with creator RDC and user "RDC". Containers that
        /// are not ReeferContainer get the alarm but no stored text.
        /// </summary>
        private bool UpdateRDCAlarmPriv(bool inAlarm, string desc, IReeferContainer cont, bool itsNew)
        {
            if (cont != null)
            {
                AlarmBroker.BusinessInstance.UpdateUserAlarm(AlarmGroupEnum.ALM_GROUP_CONTAINER,
                                                             (int)ContainerAlarmEnum.RDC_AlarmText,
                                                             cont, inAlarm, desc, AlarmCreator.RDC, "RDC");
                
                ReeferContainer reefer = cont as ReeferContainer;
                if (reefer != null)
                {
                    if (inAlarm)
                    {
                        // only if its a new message store it
                        if (itsNew)
                            reefer.RDCalarmText = desc;
                    }
                    else
                    {
                        reefer.RDCalarmText = String.Empty;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Dispatcher method to set certain data points for Reefer containers, depending on which
        /// container the method is called for.
        /// </summary>
        /// <param name="whichContainer">Reefer container for which to set data point</param>
        /// <param name="whichDataPoint">Data point to set</param>
        /// <param name="newValue">new value for data point</param>
        /// <returns>true if successful</returns>
        public bool SetContainerDataPoint(Guid whichContainer,
                            ContainerDataPoint whichDataPoint,
                            string newValue,
                            UpdateSource origin,
                            DoubleTime lastUpdated,
                            ref bool ErrorReasonSource)
        {
            // Writes one datapoint from a string. It returns false with ErrorReasonSource false
            // for an unknown container. It returns false with ErrorReasonSource true when the
            // current value already comes from RDC_GOOD, whatever the origin. Parse failures
            // return false and leave ErrorReasonSource as the caller set it.
            double dTmp = 0.0;
            
            ErrorState errState = ErrorState.DATA_CURRENT;

            // Invalid data is possible

            if ((newValue == String.Empty) || (newValue == SlaveTelegram.NotAvailableString))
                errState = ErrorState.NO_DATA;


            // brokerObjects_ is indexed by Guid here without taking the broker lock.
            ReeferContainer rcZwerg = brokerObjects_[whichContainer] as ReeferContainer;

            if (rcZwerg == null)
            {
                ErrorReasonSource = false;
                return false;
            }


            System.Type typeOfDataPoint;
            IDataPoint dpReef = rcZwerg.GetDataPoint(whichDataPoint);
            
            if (dpReef != null)
            {
                typeOfDataPoint = dpReef.DataPointType;
                // if datapoint is already occupied by RDC and the new message comes from RDC
                // then don't overwrite it from message.
                if ((dpReef.State == ErrorState.DATA_CURRENT) &&
                    (dpReef.LastUpdateSource.Equals(UpdateSource.RDC_GOOD)))
                {
                    ErrorReasonSource = true;
                    return false;
                }
            }
            else
            {
                Unit Unit;
                Kind kind;
                // A datapoint the container does not hold yet gets its type from the static
                // datapoint parameters, so it can be created by this update.
                DataPoint<object>.GetDatapointParameters(whichDataPoint, out Unit, out kind, out typeOfDataPoint);
            }
            
            object InitialValue = newValue;

            // parse the currentValue string and convert into the proper data type for this datapoint
            if (typeOfDataPoint == typeof(Boolean))
            {
                // special case -- DCB sometimes gives order with empty value to release ownership of value
                bool bTmp = false;
                // With NO_DATA the value becomes false without parsing; the same applies to
                // doubles, which become 0.0. The datapoint is still written, carrying the NO_DATA
                // state.
                if (errState != ErrorState.DATA_CURRENT)
                    bTmp = false;
                else
                {
                    if (!bool.TryParse(newValue, out bTmp))
                        return false;
                }
                InitialValue = bTmp;
            }
            else if (typeOfDataPoint == typeof(Double))
            {
                // special case -- DCB sometimes gives order with empty value to release ownership of value
                if (errState != ErrorState.DATA_CURRENT)
                    dTmp = 0.0;
                else
                {
                    try
                    { 
                        if (!TemperatureAndAirFlowHelper.TryParseDouble(newValue, out dTmp))
                            return false;
                    }
                    catch (Exception exc)
                    {
                        ExceptionHelper.HandleException(exc, ValreRenCategory.Setpt);
                        return false;
                    }
                }
                InitialValue = dTmp;
            }
            else if (typeOfDataPoint == typeof(DateTime))
            {
                // DateTime values have no NO_DATA shortcut, so an empty string fails to parse and
                // the call returns false.
                try
                {
                    DateTime tmpDate = DateTime.Parse(newValue);
                    InitialValue = tmpDate;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // must be a string data point -- interpret data point as string
                if (typeOfDataPoint != typeof(String))
                {
                    return false;
                }
                
            }


            // Init and PLS updates are persisted only for Configuration group datapoints.
            // RDC_GOOD, EvanGuiChange, Operator and Steel3OptionConfiguration updates are always
            // persisted. For example, a PLS update of a non-configuration datapoint is stored in
            // memory only.
            bool serialize = false;
            if (origin == UpdateSource.Init)
                serialize = (ContainerDataPointConverter.GetDataPointGroup(whichDataPoint)==DataPointGroup.Configuration);
            else if (origin == UpdateSource.PLS && ContainerDataPointConverter.GetDataPointGroup(whichDataPoint) == DataPointGroup.Configuration)            
                serialize = true;
            else if (origin == UpdateSource.RDC_GOOD || 
                        origin == UpdateSource.EvanGuiChange ||
                        origin == UpdateSource.Operator ||
                        origin == UpdateSource.Steel3OptionConfiguration)
                    serialize = true;


            rcZwerg.UpdateDatapointValue(
                whichDataPoint, 
                InitialValue,
                origin,
                serialize,
                errState,
                lastUpdated);

            return true;
        }

        /// <summary>
        /// With no IDs, one global reset order goes to PLS and the three PLS counters are zeroed on
        /// every container. With IDs, one reset order goes out per ID, even for IDs not known here,
        /// and counters are zeroed only on known containers. It always returns true.
        /// </summary>
        public bool ResetCommunicationStatistics(List<string> containerIDs)
        {
            if (containerIDs == null || containerIDs.Count == 0)
            {
                PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_ResetMessageCounters());

                foreach (ReeferContainer container in this.brokerObjects_)
                {
                    container.UpdateDatapointValue(ContainerDataPoint.PLS_tmgr_att, 0, false, ErrorState.DATA_CURRENT);
                    container.UpdateDatapointValue(ContainerDataPoint.PLS_tev_rec, 0, false, ErrorState.DATA_CURRENT);
                    container.UpdateDatapointValue(ContainerDataPoint.PLS_tsta_send, 0, false, ErrorState.DATA_CURRENT);
                }
            }
            else
            {
                foreach (string contID in containerIDs)
                {
                    PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_ResetMessageCounters(contID));

                    IReeferContainer container = GetContainerFromContainerId(contID);
                    if (container != null)
                    {
                        ReeferContainer rcZwerg = container as ReeferContainer;
                        if (rcZwerg != null)
                        {
                            rcZwerg.UpdateDatapointValue(ContainerDataPoint.PLS_tmgr_att, 0, false, ErrorState.DATA_CURRENT);
                            rcZwerg.UpdateDatapointValue(ContainerDataPoint.PLS_tev_rec, 0, false, ErrorState.DATA_CURRENT);
                            rcZwerg.UpdateDatapointValue(ContainerDataPoint.PLS_tsta_send, 0, false, ErrorState.DATA_CURRENT);
                        }
                    }

                }

            }
            
            return true;
        }
        
        /// <summary>
        /// Copies the containers under the broker lock so the caller can enumerate the result
        /// without holding the lock.
        /// </summary>
        public List<IReeferContainer> GetContainers()
        {
            List<IReeferContainer> containers = new List<IReeferContainer>();
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                foreach (IReeferContainer cont in brokerObjects_)
                {
                    containers.Add(cont);
                }
            }

            return containers;
        }

        /// <summary>
        /// With the FourPoleMonitoring option on, clients receive a removed event for the
        /// container, with the next serial set, through BusinessObjectRemovedHandler. The container
        /// itself stays in brokerObjects_. Without the option it returns false and sends nothing.
        /// </summary>
        public bool HandleAsFMM(IReeferContainer cont)
        {
            if (!SystemSettingsBroker.ClientInstance.OptionEnabled(ConfigOptions.FourPoleMonitoring))
               return false;

            ItemRemovedEventArgs arg = new ItemRemovedEventArgs(cont);
            arg.SetNextSerialCreated();
            UpdateClients<ItemRemovedEventArgs>("BusinessObjectRemovedHandler", arg);

            return true;
        }

        public ReeferContainer GetNewOrExisting(string containerID)
        {
            // Whether changes need reporting is discarded here, and the recently deleted list is
            // never cleaned on this overload.
            bool informChanges = false;

            ReeferContainer reefer = GetNewOrExistingBasic(containerID, ref informChanges,
                ReeferContainerBroker.RecentlyDeletedListCleanup.NoCleanUp);            
            
            return reefer;
        }

        public ReeferContainer GetNewOrExisting(string containerID, RecentlyDeletedListCleanup recentlyDeletedListCleanup)
        {
            bool informChanges = false;
            
            return GetNewOrExistingBasic(containerID, ref informChanges, recentlyDeletedListCleanup);
        }
    }
}
