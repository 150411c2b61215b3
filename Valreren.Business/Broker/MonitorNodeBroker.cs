namespace Valreren.Business.Broker
{
    using System;
    using System.Collections.Generic;
    using Valreren.Business.Interfaces;
    using Valreren.Framework.Business.Interfaces;
    using Valreren.Framework.Business.IBroker;
    using Valreren.Framework.Utilities;
    using System.Threading;
    using System.Diagnostics;
    using Valreren.Utilities.Remoting.Messaging;
    using Valreren.Remoting.Configuration;
    using Valreren.Utilities.DataBinding;

    /// <summary>
    /// The Monitor node broker.
    /// </summary>
    [Serializable]
    public class MonitorNodeBroker :
        BrokerBase <IMonitorNode>,
        Valreren.Framework.Business.IBroker.IMonitorNodeBroker
    {
        /// <summary>
        /// Name that is used when opening the remoting channel
        /// </summary>
        public static string RemotingName = "MonitorNodeBroker.rem";

        /// <summary>
        /// The instance.
        /// </summary>
        private static MonitorNodeBroker instance = null;

        /// <summary>
        /// our logging instance.
        /// </summary>
        private static TextLog m_Log = new TextLog("MonitorConnections");

        /// <summary>
        /// For periodic test of Monitor's alive status
        /// </summary>
        private System.Threading.Timer m_AliveTimer = null;

        /// <summary>
        /// Counter to avoid searching too often if nothing to do
        /// </summary>
        private int m_NotTooOften = 0;

        /// <summary>
        /// Alarm timer.
        /// </summary>
        private System.Threading.Timer m_CancelAlarmTimer = null;

        /// <summary>
        /// Running number for monitors whose name is not in **our** table.
        /// </summary>
        private int m_NextDefaultNameIndex = 1; 

        /// <summary>
        /// Dummy owner of alarms that are related to this broker.
        /// </summary>
        private AlarmOwner m_DummyOwner = new AlarmOwner("System");


        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorNodeBroker"/> class. 
        /// Hidden constructor. Protected needed for remoting client to server connection
        /// </summary>
        protected MonitorNodeBroker()
        {
            // For our own use
            instance = this; 
        }

        /// <summary>
        /// Gets Instance.
        /// </summary>
        public static MonitorNodeBroker Instance
        {
            get
            {
                if (null == instance)
                {
                    // Only get the client connections configuration broker
                    // as the server itself uses the instance field directly.

                    instance = (MonitorNodeBroker)RemotingConfigBase.Instance.GetBroker<IMonitorNodeBroker, IMonitorNode>();
                }

                return instance;
            }

        }

        /// <summary>
        /// Gets the client instance.
        /// </summary>
        public static IMonitorNodeBroker ClientInstance
        {
            get
            {
                return Instance;
            }

        }

        /// <summary>
        /// Make sure the broker lasts forever
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null; // make sure the broker lasts forever
        }

        /// <summary>
        ///   derived classes can do internal initialisation by overriding this method
        /// </summary>
        protected override void InternalInitialize()
        {
        }

        /// <summary>
        /// derived classes can make a list of types that are involved, so thay can be persisted correctly
        /// (for types used in collections).
        /// </summary>
        /// <returns>A list of types.</returns>
        protected override List<Type> GetPersistationTypesInvolved()
        {
            return MonitorNode.GetTypesInvolved();
        }

        /// <summary>
        /// All brokers have been created.
        /// </summary>
        public override void AllBrokersCreated()
        {
            // Listen to connection changes from remoting layer
            ((TcpMessagingManagerBase)NotificationManager).ConnectionStatusChanged += new EventHandler<ConnectionStatusChangedEventArgs>(NotificationManager_ConnectionStatusChanged);

            // Start periodic test of Monitor's alive status
            m_AliveTimer = new Timer(new TimerCallback(CheckAllNodesAliveState), null, 2000, 2000);
        }

        /// <summary>
        /// Check all monitor nodes' alive status.
        /// </summary>
        /// <param name="state">Not used.</param>
        private void CheckAllNodesAliveState(object state)
        {
            // This loop runs on a timer thread and walks a copy of brokerObjects_ taken under its
            // lock, so the alarm calls below run without holding it. Remoting calls such as
            // ImAlive, and the connection events, change node states at the same time.
            List<IMonitorNode> nodes;
            lock (brokerObjects_.GetLockObject())
                nodes = new List<IMonitorNode>(brokerObjects_);
            foreach (IMonitorNode monitorNode in nodes)
            {
                // Only nodes in the exact Online state are timed out. OnlineByChange,
                // OfflineByChange and the offline states all go to the overdue-job branch below.
                if (monitorNode.OnlineState == MonitorNodeStates.Online)
                {
                    // it's an Online Monitor: check alive status
                    MonitorNode aMonitorNode = monitorNode as MonitorNode;

                    if (aMonitorNode != null)
                    {
                        // This increment has to match the timer period set in AllBrokersCreated.
                        // If the period changes and this value does not, the 30-second timeout
                        // stretches or shrinks with it.
                        aMonitorNode.AliveCounter += 2; // because timer period is 2 sec.

                        // AliveCounter grows by 2 on each 2-second tick, so it counts seconds
                        // since the last reset. ImAlive and IsMonitorAllowedToStart set it back to
                        // 0. At 30 seconds three 10-second heartbeats have been missed in a row,
                        // and only then is the node marked OfflineLostContact.
                        if (aMonitorNode.AliveCounter >= 30) // because Monitors are instructed to send alive signal every 10 sec.
                        {
                            // Monitor hasn't sent alive signal for 30 seconds!
                            // ooops, we assume a communication failur
                            // mark the Monitor as -offline off (out of contact)
                            aMonitorNode.OnlineState = MonitorNodeStates.OfflineLostContact;

                            // log it
                            LogMonitor(aMonitorNode, "OFFLINE (by timeout)");
                        }
                    }
                }
                else
                {
                    // it's an off line Monitor: see if it's time to check auto-jobs
                    m_NotTooOften++;

                    // check every 60 secs
                    if (m_NotTooOften > 30)
                    {
                        // reset timer
                        m_NotTooOften = 0;

                        // check all overdue jobs
                        foreach (AutoPrintExportJob job in monitorNode.AutoPrintExportJobs ?? new List<AutoPrintExportJob>())
                        {
                            // take care of LMT vs UTC: convert TimeOfLast to UTC everywhere

                            DateTime sys = ValrerenTimeHandling.ValrerenTime.UtcNow;

                            // TimeOfNext is compared against local time for LMT jobs and against
                            // UTC for the rest. TimeOfNext has to be stored in the same clock that
                            // the job's UseLmt flag picks.
                            if (job.UseLmt == true)
                            {
                                sys = ValrerenTimeHandling.ValrerenTime.Now;
                            }

                            if (job.TimeOfNext < sys)
                            {
                                // a job is overdue => make an alarm

                                string alarmDesc = Valreren.Translation.Translator.Translate("Print/export job ")
                                    + job.JobTitle
                                    + Valreren.Translation.Translator.Translate(" is overdue as Monitor ")
                                    + monitorNode.UserDecidedNamePart
                                    + " - "
                                    + monitorNode.UsersWindowsLoginName
                                    + Valreren.Translation.Translator.Translate(" is off line");
                                
                                // The overdue alarm is raised and then cleared about 100 ms later,
                                // so it appears as a short event and is not left standing. Both
                                // calls must pass the same description so that the clear matches
                                // the raise.
                                AlarmBroker.BusinessInstance.UpdateUserAlarm(AlarmGroupEnum.SoftwareAlarm,
                                                                             (int)SoftwareAlarm.PrintExportJobOverdue,
                                                                             m_DummyOwner,
                                                                             true,
                                                                             alarmDesc,
                                                                             AlarmCreator.PrintExportBroker,
                                                                             "System");
                                
                                // wait a little for a dramatic flash
                                Thread.Sleep(100);
                                
                                AlarmBroker.BusinessInstance.UpdateUserAlarm(AlarmGroupEnum.SoftwareAlarm,
                                                                             (int)SoftwareAlarm.PrintExportJobOverdue,
                                                                             m_DummyOwner,
                                                                             false,
                                                                             alarmDesc,
                                                                             AlarmCreator.PrintExportBroker,
                                                                             "System");

                                // Only the first overdue job found raises an alarm for this node
                                // on this pass. Any other overdue jobs wait for later checks.
                                break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Log Monitor sesssion.
        /// </summary>
        /// <param name="node">Log this Monitor node.</param>
        /// <param name="logString">Log the preceding string along with the Monitor's IP address.</param>
        private void LogMonitor(IMonitorNode node, string logString)
        {
            string ipString = "";
            
            foreach (string ip in node.CurrentIPaddresses)
            {
                ipString = ipString + " " + ip;
            }

            string s = node.UniqueName + ipString + ": " + logString;

            m_Log.WriteToLog(s, true, LogLevel.Normal);

            Debug.WriteLine(s );

        }

        /// <summary>
        /// Entry on when connection to a Monitor becomes closed or established.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Connect/disconnect info.</param>
        private void NotificationManager_ConnectionStatusChanged(object sender, ConnectionStatusChangedEventArgs e)
        {
            MonitorNode monitorNode;

            // establish connection
            if (e.Status == ConnectionStatus.Connected)
            {
                // A connect event is matched to a node only by IP address. If several nodes share
                // an address, the first one in the list is taken.
                monitorNode = GetExistingByIp(e.ClientIP);

                if (monitorNode != null)
                {
                    // A node that was already announced as OnlineByChange is expected to
                    // reconnect, so this is not logged. Any other earlier state counts as
                    // unexpected.
                    if (monitorNode.OnlineState != MonitorNodeStates.OnlineByChange)
                    {
                        // log it
                        LogMonitor(monitorNode, "ONLINE (by unexpected new connection)");
                    }

                    monitorNode.OnlineState = MonitorNodeStates.Online;
                }

                // Nothing is created for an unknown IP. A new client is registered only through
                // TrySetMonitorUniqueName and IsMonitorAllowedToStart/ImAlive.
                return; // do nothing, ImAlive signal handles start uf monitor
            }

            // lost connection
            // determine if the client with given IP is still online (using this new connection to a new machine)
            // or was just waiting for a disconnect (calling IMinorNode.Refresh(), changing IP)

            if (string.IsNullOrEmpty(e.ClientIP) == true)
            {
                // do nothing
                return;
            }

            monitorNode = GetExistingByIp(e.ClientIP);

            if (monitorNode != null)
            {
                // A disconnect after ImClosing (OfflineByChange) is expected and so is not logged.
                // Either way the node ends up OfflineLostContact, which RemoveOfflineDevices
                // treats as removable.
                if (monitorNode.OnlineState != MonitorNodeStates.OfflineByChange)
                {
                    // log it
                    LogMonitor(monitorNode, "OFFLINE (by unexpected loss-of-connection)");
                }

                monitorNode.OnlineState = MonitorNodeStates.OfflineLostContact;
            }
        }

            /// <summary>
            /// Answer whether we can persist.
            /// </summary>
            /// <returns><c>true</c> if we can persist.</returns>
        protected override bool CanPersist()
        {
            return true;
        }

        /// <summary>
        /// This method is called by the Monitor to make sure a unique name is used.
        /// If the name is not found, include the new name in our list.
        /// </summary>
        /// <param name="newUniqueName">The new unique name.</param>
        /// <param name="userDecidedNamePart">The user decided name part.</param>
        /// <param name="monitorPCmachinename">Machine name</param>
        /// <param name="usersWindowsLoginName">User name</param>
        /// <param name="ipAddresses">All names</param>
        /// <param name="hasRDCnow">Is connected to RDC?</param>
        /// <returns>NameWasOK if the existing name is kept, NameCollision if a new name is used, Error otherwise</returns>
        public MonitorNamingResult TrySetMonitorUniqueName(out string newUniqueName,
                                                            string userDecidedNamePart,
                                                            string monitorPCmachinename,
            // the user's name makes the monitor identity more unique (to block too many clutter monitors)
                                                            string usersWindowsLoginName,
                                                            List<String> ipAddresses,
                                                            bool hasRDCnow)
        {
            // current set-up data for currently logged in user on this machine

            MonitorNode thisCurrentUserOnly = GetExistingByMachineNameAndUserId(monitorPCmachinename, usersWindowsLoginName);

            // Identity is first looked up by machine name plus Windows login. The same user on the
            // same PC keeps one node even after renaming, and only its name fields change.
            if (thisCurrentUserOnly != null)
            {
                // user has preset this name, hence switched - "set" is active in Monitor's local instance, but not in the Common node.
                
                if (userDecidedNamePart != thisCurrentUserOnly.UserDecidedNamePart)
                {
                    // OK, name has changed: copy content to new name
                    newUniqueName = ComposeUniqueName(userDecidedNamePart, monitorPCmachinename, usersWindowsLoginName);

                    // change the name!
                    thisCurrentUserOnly.UserDecidedNamePart = userDecidedNamePart;
                    // UniqueName is changed in place on the existing node. GetExisting matches on
                    // UniqueName, so callers still using the old name will no longer find this
                    // node.
                    thisCurrentUserOnly.UniqueName = newUniqueName;
                    thisCurrentUserOnly.CurrentIPaddresses = ipAddresses;
                    thisCurrentUserOnly.RDCisConnected = hasRDCnow;

                    // all done
                    return MonitorNamingResult.NameCollision;
                }
                else
                {
                    // OK, name has not changed
                    newUniqueName = thisCurrentUserOnly.UniqueName;

                    // proceed...
                    return MonitorNamingResult.NameWasOK;
                }

            }
            else
            {
                // name not used previously for **this** user

                // check name for other users
                newUniqueName = ComposeUniqueName(userDecidedNamePart, monitorPCmachinename, usersWindowsLoginName);
            }

            // find name among known monitors
            bool createdNew = false;
            // This path is reached only when no node exists for this machine/user pair. A node
            // with the composed name may still exist if another pair produced the same text. In
            // that case it is reused and NameWasOK is returned.
            MonitorNode monitorNode = GetNewOrExisting(newUniqueName, userDecidedNamePart, monitorPCmachinename, usersWindowsLoginName, ipAddresses, hasRDCnow, true, ref createdNew);

            if (monitorNode == null)
            {
                // oops
                return MonitorNamingResult.Error;
            }

            // NameCollision here means a new node was created with the composed name. The client
            // has to adopt newUniqueName.
            if (createdNew == true)
            {
                // OK, use new unique name
                return MonitorNamingResult.NameCollision;
            }

            // OK, name found and is OK
            return MonitorNamingResult.NameWasOK;
        }


        /// <summary>
        /// Ask as to whether this monitor my start now. Let monitors start one at a time and only one by PC.
        /// </summary>
        /// <param name="uniqueName">unique name as identifier</param>
        /// <returns>permission GIVEN YES/NO</returns>
        public bool IsMonitorAllowedToStart(string uniqueName)
        {
            // current registered data for this monitor
            MonitorNode monitorNode = (MonitorNode)GetExisting(uniqueName);

            if (monitorNode == null)
            {
                return false; // report to Monitor that it can't start
            }

            // check if the system is allowed to handle another monitor

            int numberOfMonitorsNow = 0;
            
            // The count leaves out the asking node itself, so a node that is already Online and
            // asks again does not use up a slot against itself.
            foreach (IMonitorNode node in brokerObjects_)
            {
                if (node.Equals(monitorNode))
                {
                    continue;
                }

                // online monitor count only
                if(node.OnlineState == MonitorNodeStates.Online)
                    numberOfMonitorsNow++;
            }

            // This allows up to MaxNumberOfMonitors nodes Online. For example, with a maximum of 3
            // and 3 others online, this node is refused. The count and the state change that
            // follows are not atomic, so two requests at the same time could both pass.
            if (numberOfMonitorsNow < SystemSettingsBroker.ClientInstance.MaxNumberOfMonitors)
            {
                // log it
                if ((monitorNode.OnlineState != MonitorNodeStates.Offline) &&
                    (monitorNode.OnlineState != MonitorNodeStates.OfflineLostContact))
                {
                    // log it
                    LogMonitor(monitorNode, "ONLINE (by unexpected logging on)");
                }
                else
                {
                    // log it
                    LogMonitor(monitorNode, "ONLINE (by logging on)");
                }

                monitorNode.OnlineState = MonitorNodeStates.Online;
                // The alive timeout is reset at start so the new node gets a full 30 seconds
                // before its first heartbeat is due.
                monitorNode.AliveCounter = 0;

                return true; // ok, we're online
            }
            else
            {
                return false; // report to Monitor that it can't start
            }
        }




        /// <summary>
        /// Tell us if RDC has seen this monitor.
        /// can be used for per-monitor checking of password protection.
        /// </summary>
        /// <param name="uniqueName">unique name as identifier</param>
        /// <param name="onlineNow">is connected now</param>
        public void SetRDCstatus(string uniqueName, bool onlineNow)
        {
            // current registered data for this monitor
            MonitorNode monitorNode = (MonitorNode)GetExisting(uniqueName);

            if (monitorNode == null)
            {
                return;
            }

            monitorNode.RDCisConnected = onlineNow;
        }


        /// <summary>
        /// Called periodically by the Monitor to show interconnection is OK.
        /// </summary>
        /// <param name="uniqueName">unique name as identifier</param>
        public void ImAlive(string uniqueName)
        {
            // who we got here?
            MonitorNode monitorNode = (MonitorNode)GetExisting(uniqueName);

            if (monitorNode == null)
            {
                return;
            }

            // The counter is reset before the state check, so any heartbeat from a known node
            // restarts its 30-second window, even when it was offline.
            monitorNode.AliveCounter = 0;

            // A heartbeat also brings a node out of OfflineLostContact or OfflineByChange. It does
            // this without the MaxNumberOfMonitors check that IsMonitorAllowedToStart applies.
            if (monitorNode.OnlineState != MonitorNodeStates.Online)
            {
                // log it
                LogMonitor(monitorNode, "ONLINE (by ImAlive)");
            }

            // switch state if needed to online
            monitorNode.OnlineState = MonitorNodeStates.Online;

        }

        /// <summary>
        /// Called by monitor going to close down
        /// </summary>
        /// <param name="uniqueName">unique name as identifier</param>
        public void ImClosing(string uniqueName)
        {
            // who we got here?
            MonitorNode monitorNode = (MonitorNode)GetExisting(uniqueName);

            if (monitorNode == null)
            {
                return;
            }

            monitorNode.OnlineState = MonitorNodeStates.OfflineByChange;

            // log it
            LogMonitor(monitorNode, "OFFLINE (by logging off)");
        }


        /// <summary>
        /// Pick a suitable default PC name if this specific one does not exist.
        /// </summary>
        /// <param name="machineName"></param>
        /// <returns></returns>
        public string GetDefaultPCname(string machineName)
        {
            MonitorNode monitorNode = GetExistingByMachineName(machineName);

            // Only a machine that has no node yet gets a generated name. A known machine keeps the
            // user part of the first node found for it.
            if (monitorNode == null)
            {
                string name;
                
                // The loop goes on until a "Container Office PC n" is found that no node uses as
                // its UserDecidedNamePart. m_NextDefaultNameIndex is not increased when a free
                // name is returned, so two calls in a row can suggest the same name. The index is
                // not persisted and starts at 1 again after a restart.
                do
                {
                    name = "Container Office PC " + m_NextDefaultNameIndex;

                    // find name among known monitors
                    IMonitorNode existingNode = GetExistingByPcName(name);
                    
                    if (existingNode == null)
                    {
                        return name;
                    }

                    m_NextDefaultNameIndex++;

                } while (true);
                
            }

            return monitorNode.UserDecidedNamePart;
        }


        /// <summary>
        /// Set new/changed/deleted print export job settings for this monitor.
        /// later on it can be requested by the monitor and thus activated at startup and changed on the fly
        /// </summary>
        /// <param name="uniqueName">unique name of monitor as identifier</param>
        /// <param name="jobChangeType"></param>
        /// <param name="id">unique id of print/export job</param>
        /// <param name="jobTitle">user decided job name</param>
        /// <param name="containerListName">unique id for container list</param>
        /// <param name="printExportTarget"></param>
        /// <param name="printerName">printer name or just port id, if printExportTarget is 'Printer'</param>
        /// <param name="method"></param>
        /// <param name="folderPath">file naming is needed, if printExportTarget is 'Export to file'</param>
        /// <param name="fileName">file name = file naming method</param>
        /// <param name="landscape">printing in landscape mode?</param>
        /// <param name="timeOfFirst">time for (UNIVERSAL time) first print/export job</param>
        /// <param name="timeOfLast">time for (UNIVERSAL time) last print/export job</param>
        /// <param name="interval">time for interval (UNIVERSAL time)print/export jobs</param>
        /// <param name="useLmt">Local mean time instead of UTC time</param>
        /// <returns>succeeded, yes/no</returns>
        public bool SetPrintExportJob(string uniqueName,
                                      JobChangeType jobChangeType,
                                      string id,
                                      string jobTitle,
                                      string containerListName,
                                      PrintExportTargets printExportTarget,
                                      string printerName,
                                      FileNamingMethods method,
                                      string folderPath,
                                      string fileName,
                                      bool landscape,
                                      DateTime timeOfFirst,
                                      DateTime timeOfLast,
                                      TimeSpan interval,
                                      bool useLmt)
        {
            // who we got here?
            MonitorNode monitorNode = (MonitorNode)GetExisting(uniqueName);

            if (monitorNode == null)
            {
                return false;
            }

            // Older persisted nodes may have no job list, so one is created before any lookup.
            // This also lets Modified and Remove run over an empty list and return false.
            if (monitorNode.AutoPrintExportJobs == null)
            {
                monitorNode.AutoPrintExportJobs = new List<AutoPrintExportJob>();
            }

            switch (jobChangeType)
            {
                case JobChangeType.New:
                    {
                        // save reference
                        AutoPrintExportJob job = new AutoPrintExportJob();

                        // unique code - may be "" if generated by the server
                        if (string.IsNullOrEmpty(id) == true)
                        {
                            // An empty id means the server makes one up, so every job has a
                            // non-empty Id for the Modified and Remove lookups that follow.
                            job.Id = System.Guid.NewGuid().ToString();
                        }
                        else
                        {
                            job.Id = id;
                        }

                        job.JobTitle = jobTitle;
                        job.ContainerListName = containerListName;
                        job.PrintExportTarget = printExportTarget;
                        job.PrinterName = printerName;
                        job.FileNamingMethod = method;
                        job.FolderPath = folderPath;
                        job.FileName = fileName;
                        job.Landscape = landscape;
                        job.TimeOfFirst = timeOfFirst;
                        job.TimeOfLast = timeOfLast;
                        job.Interval = interval;
                        job.UseLmt = useLmt;

                        // insert/replace job
                        monitorNode.SetAutoPrintExportJob(job);

                        // TimeOfNext is worked out after the job is stored, from the times just
                        // set. The overdue check in CheckAllNodesAliveState depends on that value.
                        monitorNode.CalcNextPrintExportTime(job.Id);

                        return true;
                    }

                case JobChangeType.Modified:
                    {
                        AutoPrintExportJob jobToModify = null;
                        
                        foreach (AutoPrintExportJob job in monitorNode.AutoPrintExportJobs)
                        {
                            if (job.Id.Equals(id))
                            {
                                // A copy is edited and then stored through SetAutoPrintExportJob,
                                // so the list being enumerated is not changed directly. The return
                                // right after storing means enumeration never continues over a
                                // changed list.
                                jobToModify = new AutoPrintExportJob(job);

                                jobToModify.JobTitle = jobTitle;
                                jobToModify.ContainerListName = containerListName;
                                jobToModify.PrintExportTarget = printExportTarget;
                                jobToModify.PrinterName = printerName;
                                jobToModify.FileNamingMethod = method;
                                jobToModify.FolderPath = folderPath;
                                jobToModify.FileName = fileName;
                                jobToModify.Landscape = landscape;
                                jobToModify.TimeOfFirst = timeOfFirst;
                                jobToModify.TimeOfLast = timeOfLast;
                                jobToModify.Interval = interval;
                                jobToModify.UseLmt = useLmt;

                                // insert/replace job
                                monitorNode.SetAutoPrintExportJob(jobToModify);

                                monitorNode.CalcNextPrintExportTime(id);

                                return true;
                            }
                        }
                    }
                    // An id that matches no job falls through to return false.
                    break;

                case JobChangeType.Remove:

                    AutoPrintExportJob jobToRemove = null;

                    AutoPrintExportJob thisJob;
                    
                    foreach (AutoPrintExportJob _thisJob in monitorNode.AutoPrintExportJobs)
                    {
                        thisJob = _thisJob;
                        if (thisJob.Id.Equals(id))
                        {
                            jobToRemove = thisJob;
                            // Only the first job with a matching id is removed.
                            break;
                        }
                    }

                    if (jobToRemove != null)
                    {
                        return monitorNode.RemoveAutoPrintExportJob(jobToRemove);
                    }

                    break;

                // Any JobChangeType value other than New, Modified or Remove throws, rather than
                // being ignored.
                default:
                    throw new ArgumentOutOfRangeException("jobChangeType");
            }

            return false;
        }


        /// <summary>
        /// Force recalculation of next auto export time.
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="id"></param>
        public void CalcNextPrintExportTime(string uniqueName, string id)
        {
            MonitorNode monitorNode = (MonitorNode)GetExisting(uniqueName);

            if (monitorNode == null)
            {
                return;
            }

            monitorNode.CalcNextPrintExportTime(id);
        }


        /// <summary>
        /// Get list of all jobs using the given template.
        /// </summary>
        /// <param name="whichList"></param>
        /// <returns>List of string</returns>
        public List<string> GetPrintExportJobsUsingList(string whichList)
        {
            // normal for jobs!
            List<string> jobsWithList = new List<string>();
                
            foreach (IMonitorNode node in brokerObjects_)
            {
                // A node without a job list is skipped. Every job must have a non-null
                // ContainerListName, or this throws. The list names are compared with exact,
                // case-sensitive equality.
                foreach (AutoPrintExportJob job in node.AutoPrintExportJobs ?? new List<AutoPrintExportJob>())
                {
                    if (job.ContainerListName.Equals(whichList))
                    {
                        jobsWithList.Add(job.JobTitle + "  -  " + node.UserDecidedNamePart + " (" + node.UsersWindowsLoginName + ")");
                    }
                }
            }

            return jobsWithList;
        }

        /// <summary>
        /// Delete all jobs using the given template.
        /// </summary>
        /// <param name="whichList">given template</param>
        /// <returns>all done well</returns>
        public bool DeletePrintExportJobsUsingList(string whichList)
        {
            List<AutoPrintExportJob> jobsToDelete;

            AutoPrintExportJob job;

            foreach (IMonitorNode node in brokerObjects_)
            {
                // Matching jobs are gathered first and removed afterwards, so the job list is
                // never changed while it is being enumerated.
                jobsToDelete = new List<AutoPrintExportJob>();
                    
                foreach (AutoPrintExportJob _job in node.AutoPrintExportJobs ?? new List<AutoPrintExportJob>())
                {
                    job = _job;
                    if (job.ContainerListName.Equals(whichList))
                    {
                        jobsToDelete.Add(job);
                    }
                }

                foreach (AutoPrintExportJob _job in jobsToDelete)
                {
                    job = _job;
                    // The first failed removal stops the whole operation. Jobs already removed on
                    // earlier nodes stay removed.
                    if (((MonitorNode)node).RemoveAutoPrintExportJob(job) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Update a system alarm.
        /// </summary>
        /// <param name="inAlarm">Is it in alarm.</param>
        /// <param name="desc">Description.</param>
        /// <param name="autoDisappearDelay">Auto disappear delay (in seconds).</param>
        /// <param name="autoAck">Auto acknowledge.</param>
        /// <param name="autoDisappAtAck">Disappear when acknowledged.</param>
        /// <param name="user">User that triggers the alarm, or empty string for system.</param>
        /// <param name="makeDisappear">Make the alarm disappear after autoDisappearDelay.</param>
        public void UpdateSystemAlarm(bool inAlarm, string desc, int autoDisappearDelay, bool autoAck, bool autoDisappAtAck, string user, bool makeDisappear)
        {
            // set alarm (true)
            AlarmBroker.BusinessInstance.UpdateUserAlarm(AlarmGroupEnum.SoftwareAlarm, 
                                                         (int)SoftwareAlarm.SystemAlarm, 
                                                         m_DummyOwner, 
                                                         inAlarm, 
                                                         desc, 
                                                         AlarmCreator.PrintExportBroker, 
                                                         user);

            if ((inAlarm == true) && (makeDisappear == true))
            {
                // The cancel runs once, 100 ms later, so the alarm only flashes. The delay
                // argument is not used. Each call replaces the reference to the previous timer,
                // and an earlier cancel still pending may still fire.
                m_CancelAlarmTimer = new Timer(new TimerCallback(CancelSystemAlarm), desc, 100, Timeout.Infinite);
            }
        }
        
        /// <summary>
        /// Cancel alarm state.
        /// </summary>
        /// <param name="state">State.</param>
        private void CancelSystemAlarm(object state)
        {
            string desc = state as string;

            // A null or empty description has nothing to match against, so no cancel is sent.
            if (string.IsNullOrEmpty(desc) == true)
            {
                return;
            }

            // cancel alarm (false)
            AlarmBroker.BusinessInstance.UpdateUserAlarm(AlarmGroupEnum.SoftwareAlarm, 
                                                         (int)SoftwareAlarm.SystemAlarm, 
                                                         m_DummyOwner, 
                                                         false, 
                                                         desc, 
                                                         AlarmCreator.PrintExportBroker, 
                                                         string.Empty);
        }


        /// <summary>
        /// Remove all knowledge of devices that are offline.
        /// </summary>
        /// <param name="itemsThatWereRemoved">The items that got thrown out.</param>
        /// <returns>The number of items thrown out.</returns>
        public int RemoveOfflineDevices(out List<string> itemsThatWereRemoved)
        {
            List<IMonitorNode> removed = new List<IMonitorNode>();

            itemsThatWereRemoved = new List<string>();

            // The list's lock is held through both the scan and the removal, so other users of
            // that lock cannot change the list in between. Nodes are removed after enumeration
            // ends to avoid changing the collection while looping over it.
            lock (brokerObjects_.GetLockObject())
            {
                foreach (IMonitorNode node in brokerObjects_)
                {
                    // Online, OnlineByChange and OfflineByChange are kept because they are live or
                    // in a planned transition. Offline and OfflineLostContact nodes are dropped,
                    // and so are any other states.
                    if (node.OnlineState != MonitorNodeStates.Online   &&
                        node.OnlineState != MonitorNodeStates.OnlineByChange &&
                        node.OnlineState != MonitorNodeStates.OfflineByChange)
                    {
                        removed.Add(node);
                        itemsThatWereRemoved.Add(node.Name);
                    }
                }

                // and remove from active list
                foreach (IMonitorNode node in removed)
                {
                    brokerObjects_.Remove(node);
                }
            }

            return itemsThatWereRemoved.Count;
        }

        /// <summary>
        /// Forgets one monitor; false if none has this unique name.
        /// </summary>
        public bool RemoveMonitorNode(string uniqueName)
        {
            lock (brokerObjects_.GetLockObject())
            {
                IMonitorNode node = GetExisting(uniqueName);
                if (node == null)
                    return false;
                LogMonitor(node, "REMOVED");
                brokerObjects_.Remove(node);
                return true;
            }
        }

        /// <summary>
        /// Get a Monitor by its unique data.
        /// </summary>
        /// <param name="uniqueName">unique name as identifier</param>
        /// <returns></returns>
        public IMonitorNode GetExisting(string uniqueName)
        {
            // An unknown name gives null, and every caller returns early on that. Names are
            // matched exactly, and the first match wins.
            IMonitorNode result = brokerObjects_.Find(delegate(IMonitorNode node) { return node.UniqueName == uniqueName; });

            return result;
        }

        /// <summary>
        /// Get Monitor with name with given owner name.
        /// </summary>
        /// <param name="usersPCname"></param>
        /// <returns></returns>
        IMonitorNode GetExistingByPcName(string usersPCname)
        {
            IMonitorNode result = brokerObjects_.Find(delegate(IMonitorNode node) { return node.UserDecidedNamePart == usersPCname; });

            return result;
        }

        /// <summary>
        /// Get Monitor with same machine name as this one.
        /// </summary>
        /// <param name="machineName"></param>
        /// <returns></returns>
        MonitorNode GetExistingByMachineName(string machineName)
        {
            IMonitorNode result = brokerObjects_.Find(delegate(IMonitorNode node) 
            {
                return node.MonitorMachineName == machineName;

            });

            return (MonitorNode)result;
        }

        /// <summary>
        /// Get Monitor with same machine name as this one.
        /// </summary>
        /// <param name="machineName">machine name of machine to search for</param>
        /// <param name="userId">user id of user logged on to machine</param>
        /// <returns>the found monitor or null</returns>
        MonitorNode GetExistingByMachineNameAndUserId(string machineName, string userId)
        {
            IMonitorNode result = brokerObjects_.Find(delegate(IMonitorNode node)
            {
                return (node.MonitorMachineName == machineName) && (node.UsersWindowsLoginName == userId);

            });

            return (MonitorNode)result;
        }

        /// <summary>
        /// Get a Monitor by its IP address.
        /// </summary>
        /// <param name="ipAddress">IP address of monitor in question</param>
        /// <returns></returns>
        MonitorNode GetExistingByIp(string ipAddress)
        {
            IMonitorNode result = brokerObjects_.Find(delegate(IMonitorNode node)
            {
                // Every node must have a non-null CurrentIPaddresses list, or this throws.
                foreach (string ip in node.CurrentIPaddresses)
                {
                    if (ip.Equals(ipAddress))
                        return true;
                }
                return false;
            }
                );

            return (MonitorNode)result;
        }


        /// <summary>
        /// Get a Monitor by this unique name.
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="userDecidedNamePart"></param>
        /// <param name="monitorMachineName"></param>
        /// <param name="usersWindowsLoginName"></param>
        /// <param name="ipAddresses"></param>
        /// <param name="hasRDCnow"></param>
        /// <param name="createNewIfNotFound"></param>
        /// <param name="createdNew"></param>
        /// <returns></returns>
        MonitorNode GetNewOrExisting(string uniqueName, string userDecidedNamePart, string monitorMachineName, string usersWindowsLoginName, List<String> ipAddresses, bool hasRDCnow, bool createNewIfNotFound, ref bool createdNew)
        {
            createdNew = false;

            IMonitorNode result = GetExisting(uniqueName);

            if (result == null)
            {
                if (createNewIfNotFound == false)
                {
                    return null;
                }

                // The node is created as a data-bound proxy, and interception is resumed before it
                // is added to the broker list.
                result = DataBoundObject.CreateClassProxy<MonitorNode>(uniqueName, userDecidedNamePart, monitorMachineName, usersWindowsLoginName, ipAddresses, hasRDCnow);
                ((IDataBoundObject)result).ResumeInterception();
                brokerObjects_.Add(result);

                createdNew = true;
            }

            return (MonitorNode)result;
        }


        /// <summary>
        /// Compose a unique name to be used as the index to the Monitor HashTable.
        /// </summary>
        /// <param name="userDecidedNamePart">The user decided name part.</param>
        /// <param name="monitorMachineName">Name of computer running Monitor</param>
        /// <param name="usersWindowsLoginName">User name</param>
        /// <returns>The unique name.</returns>
        public string ComposeUniqueName(string userDecidedNamePart,
                                        string monitorMachineName,
                                        string usersWindowsLoginName)
        {
            // the user's name makes the monitor identity more unique (to block too many clutter monitors)
            string newUniqueName = userDecidedNamePart;

            // contains at least a space?
            if (string.IsNullOrEmpty(newUniqueName) == true
                || newUniqueName.Trim().Equals(string.Empty) == true)
            {
                // A blank or whitespace-only user part is left out. For example, part "" on
                // machine "PC7" with login "joe" gives "PC7 - joe", while part "Desk" gives "Desk
                // - PC7 - joe". A user part that happens to contain " - " could produce the same
                // text as another combination.
                newUniqueName = monitorMachineName;
            }
            else
            {
                // marry in the machine's name
                newUniqueName = newUniqueName + " - " + monitorMachineName;
            }

            // marry in the user's (windows) login name
            newUniqueName = newUniqueName + " - " + usersWindowsLoginName;

            return newUniqueName;
        }
    }
}
