/*
 * Verifies and completes a container ID change on the master, handles RDC+ quick-status (T17)
 * bundles, and exposes RDC file preparation and import. After an ID change, a worker reads the
 * controller group and IR board from the old container. It puts the master into debug mode, polls
 * the new ID, leaves debug mode, and deletes the old ID. It then moves the old record's data
 * points onto the record for the new ID. Worker and event handler share
 * m_OnlineWithSlaveEventArgsReturned and m_ResponsedEvent. Quick-status handling picks a time
 * cutoff, applies only telegrams at or after it, then acknowledges the bundle.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Foundation.Persistation.CustomSerializing;
using Valreren.Business.Slaves;
using Valreren.Utilities;
using Valreren.Domain.DataInterChange.RDCcommon;
using static Valreren.Domain.DataInterChange.RDCcommon.RDCenums;
using Valreren.Domain.DataInterChange.RDCserver;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using ReeferControllerType = Valreren.Framework.Business.Interfaces.ReeferControllerType;
using ContainerDataPoint = Valreren.Framework.Business.Interfaces.ContainerDataPoint;
using RMMPlus.Telegrams;
using LGPRSserver;
using Valreren.Framework.Utilities;

namespace Valreren.Business.Broker
{
	public partial class ReeferContainerBroker: BrokerBase<Valreren.Framework.Business.Interfaces.IReeferContainer>, IReeferContainerBrokerBusiness, Valreren.Domain.DataInterChange.RDCcommon.IRDCServer
    {
        #region Command handling
        //-------------------------------------------
        // Methods
        //-------------------------------------------
        private void ChangeContainerIDfollowUpWorker(object parms)
        {
            // A parameter that is not a ChangeContainerIDContainerCommand ends the worker at once,
            // with no cleanup and no change to the running flag.
            var command = parms as ChangeContainerIDContainerCommand;
            if (command == null)
            {
                return;
            }
            // Only one follow-up may run at a time; a second start is logged and its command
            // cleaned up without touching the flag owned by the running worker.
            if (m_ChangeContainerIDfollowUpWorkerAlreadyRunning == true)
            {
                TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker started twice");
                CommandCleanUp(command);
                return;
            }

            // The flag is not yet set here, so this exit only needs to clean up the command.
            IReeferContainer oldBox = command.TargetContainer;
            if (oldBox == null)
            {
                CommandCleanUp(command);
                return;
            }
            // From this point every exit path must clear the flag again, or later ID changes will
            // be rejected as started twice.
            m_ChangeContainerIDfollowUpWorkerAlreadyRunning = true;
            //Find CTRL-group
            int ctrlGrp = -1;
            // The master net number is the controller group; anything not boxed as an int leaves
            // it at -1, which the range check below rejects.
            Object inObj = oldBox.GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo);
            if (inObj != null && inObj is int)
            {
                ctrlGrp = (int)inObj;
            }
            //if CTRL-group have not yet been set, we can't go ahead
            if(ctrlGrp<0 || ctrlGrp>255)
            {
                m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
                CommandCleanUp(command);
                return;
            }

            //Find IR-board
            int irbNo = -1;
            // The node number is the IR board; like the group it must lie in 0–255 so the later
            // byte casts keep its value.
            inObj = oldBox.GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo);
            if (inObj != null && inObj is int)
            {
                irbNo = (int)inObj;
            }
            //if IR-board have not yet been set, we can't go ahead
            if(irbNo <0 || irbNo>255)
            {
                m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
                CommandCleanUp(command);
                return;                
            }
            else
            {
                //---------------------------------------------------------------
                //If controller is online:
                //it already have power from other IR-board, 
                //so the old controllers location are known to the master
                //---------------------------------------------------------------

                Valreren.Business.Stats.Statistics stat = StatisticsBroker.BusinessInstance.GetStatistics();
                // Without a statistics object there is no source of debug events to wait on, so
                // the worker gives up.
                if (stat == null)
                {
                    m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
                    CommandCleanUp(command);
                    return;
                }
                var brok = StatisticsBroker.BusinessInstance;

                // These calls only publish progress text and status to the statistics broker for
                // display.
                brok.SetCurrentCommand(command.NewValue+":  Verifying new ID");
                brok.SetCurrentCommandStatus(CommandStatus.InProgress.ToString());
                brok.SetCurrentCommandStep("Waiting a while before checking new ID");
                // Debug and poll replies arrive through this event; the finally block removes the
                // handler on every exit from the try, including the early returns.
                stat.DebugEventReceived += new EventHandler<OnlineWithSlaveEventArgs>(DebugEventReceived); 
                try
                {
                    bool success = false; 
                    bool needDebugMode = true;
                    bool didDebugMode = false;
                    // One counter serves both phases: up to 5 attempts to enter debug mode, then,
                    // after a reset, up to 5 polls of the new ID.
                    Int32 numTries = 5;
                    // Thread.Sleep takes milliseconds, so each pass waits five seconds before
                    // acting.
                    Int32 sleepInSec = 5000;

                    String step = "Checking if new ID " + command.NewValue + " is present";
                    do
                    {
                        Thread.Sleep(sleepInSec);
                        brok.SetCurrentCommandStep(step);
                        // Each pass adds a dot to the shown step so progress is visible, e.g.
                        // "...is present" then "...is present.".
                        step = step + ".";

                        // Debug mode is entered only on the first pass, or again after a failed
                        // attempt set needDebugMode back to true.
                        if (needDebugMode)
                        {
                            needDebugMode = false;
                            //---------------------------------------------
                            //Enter debug mode (needed to reenable polling)
                            //---------------------------------------------
                            TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker enters debug mode");
                            // The field is cleared before each request so a reply left over from
                            // an earlier request is not taken as the answer to this one.
                            m_OnlineWithSlaveEventArgsReturned = null;
                            EnterDebugMode(); 
                            TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker now waits for enter debug mode response");
                            // Waits at most 60 seconds for DebugEventReceived; a timeout leaves
                            // the field null, which is handled as a failed attempt.
                            m_ResponsedEvent.WaitOne(1000 * 60);
                            // The signal is cleared right after waking so the next request's wait
                            // does not return at once on the old signal.
                            m_ResponsedEvent.Reset();
                            if (m_OnlineWithSlaveEventArgsReturned != null)
                            {
                                TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker got EnterDebugMode result = " + m_OnlineWithSlaveEventArgsReturned.EventKind.ToString());
                                // Only an EnteringManuel reply counts as success; any other event
                                // kind makes this pass a failed attempt.
                                if (m_OnlineWithSlaveEventArgsReturned.EventKind != DebugEventEnum.EnteringManuel)
                                {
                                    needDebugMode = true;
                                }
                            } else
                            {
                                needDebugMode = true;
                            }
                            if (needDebugMode)
                            {
                                string reason = " got unexpected result";
                                if (m_OnlineWithSlaveEventArgsReturned == null)
                                {
                                    reason = " timed out";
                                }
                                TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker" + reason);
                                // In a do-while, continue jumps to the loop condition; success is
                                // still false, so the loop repeats while attempts remain. After
                                // the fifth failed attempt the command is reported failed.
                                numTries--;
                                if (numTries > 0)
                                {
                                    continue;
                                }
                                step = "Could not verify new ID within time limit";
                                brok.SetCurrentCommandStep(step);

                                command.ReportFinished(CommandStatus.Failed, step, true);
                                m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
                                CommandCleanUp(command);
                                return;
                            }
                            // didDebugMode marks that debug mode must be left after polling; the
                            // counter is refilled so polling gets its own 5 attempts.
                            didDebugMode = true;
                            numTries = 5;
                        }
                        //---------------------------------------------
                        //Check new ID
                        //---------------------------------------------
                        TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker calls PollSlave");
                        m_OnlineWithSlaveEventArgsReturned = null;
                        // The new ID is polled on the same group and board that served the old ID.
                        PollSlave(command.NewValue, (byte)ctrlGrp, (byte)irbNo);
                        TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker now waits for PollSlave response");
                        m_ResponsedEvent.WaitOne(1000 * 60);
                        m_ResponsedEvent.Reset();
                        if (m_OnlineWithSlaveEventArgsReturned != null)
                        {
                            TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker got PollSlave result = " + m_OnlineWithSlaveEventArgsReturned.CommResult.ToString());
                            // Successful ends the loop; Busy sets the counter to 0, ending it at
                            // once as a failure; any other result or a timeout uses up one
                            // attempt.
                            if (m_OnlineWithSlaveEventArgsReturned.CommResult == CommResultEnum.Successful)
                            {
                                success = true;
                            }
                            else if (m_OnlineWithSlaveEventArgsReturned.CommResult == CommResultEnum.Busy)
                            {
                                numTries = 0;
                            }
                            else
                            {
                                numTries--;
                            }
                        }
                        else
                        {
                            TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker did not get PollSlave response");
                            numTries--;
                        }
                    }
                    while (!success && numTries > 0);
                    //---------------------------------------------
                    //return to polling (if needed)
                    //---------------------------------------------
                    if (didDebugMode)
                    {
                        TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker exiting debug mode");
                        // Leaving debug mode is tried at most twice; it stops early on a Ready
                        // reply. Its outcome does not change whether the ID change counts as
                        // verified.
                        numTries = 2;
                        do
                        {
                            m_OnlineWithSlaveEventArgsReturned = null;
                            ExitDebugMode();
                            TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker now waits for ExitDebugMode response");
                            m_ResponsedEvent.WaitOne(1000 * 60);
                            m_ResponsedEvent.Reset();
                            if (m_OnlineWithSlaveEventArgsReturned != null)
                            {
                                if (m_OnlineWithSlaveEventArgsReturned.EventKind == DebugEventEnum.Ready)
                                {
                                    break;
                                }
                            }
                            numTries--;
                        } while (numTries > 0);
                    }
                    // Reached when polling used all attempts or got Busy; the command is reported
                    // failed.
                    if (success == false)
                    {
                        step = "Could not verify new ID within time limit";
                        brok.SetCurrentCommandStep(step);
                        command.ReportFinished(CommandStatus.Failed, step, true);
                        m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
                        CommandCleanUp(command);
                        return;
                    }
                    //---------------------------------------------
                    //The new ID is now known to the master
                    //if so delete old ID from the Master
                    //---------------------------------------------
                    brok.SetCurrentCommandStep("Verified that new ID " + command.NewValue + " now responds");
                    Thread.Sleep(100);
                    // The old ID is taken from the target container, which still holds it; only
                    // after the new ID answered is the old one removed from the master.
                    String containerID = command.TargetContainer.ContainerID;
                    DeleteSlaveFromMaster(containerID, (byte)ctrlGrp, (byte)irbNo);
                    TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker did delete old container " + containerID + " from master");
                    Thread.Sleep(100);
                }
                catch (Exception)
                {
                    // The flag is cleared before rethrowing so later ID changes are not blocked;
                    // the finally block still cleans up the command.
                    TextLog.WriteErrorLog("ChangeContainerIDfollowUpWorker catched exception");
                    m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
                    throw;
                }
                finally
                {
                    // A new delegate built on the same method and target compares equal to the one
                    // added, so this removes the handler added before the try.
                    stat.DebugEventReceived -= new EventHandler<OnlineWithSlaveEventArgs>(DebugEventReceived);
                    CommandCleanUp(command);
                }

                // ---------------------------------------------
                // Now find the record that corresponds to the new ID
                // there may be an existing record for the ID. 
                // ---------------------------------------------
                IReeferContainer oldRec = GetContainerFromContainerId(command.NewValue);

                // The new ID may already have a record; if it does, that record receives the old
                // container's data instead of a new one.
                if (oldRec == null)
                {
                    // ---------------------------------------------
                    // In this situation the record for the new ID does not exist,
                    // so it is created
                    // ---------------------------------------------
                    TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker creates new record " + command.NewValue);
                    brok.SetCurrentCommandStep("Creates new container record");
                    // Runs only when the lookup found no record, so this call creates the record
                    // for the new ID.
                    oldRec = GetNewOrExisting(command.NewValue);
                }
                else
                {
                    TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker got existing (white) record " + command.NewValue);

                }

                System.Threading.Thread.Sleep(1000);

                //----------------------------------
                // Copy over all important data
                // fra gammelt slave record til nyt white list record
                //----------------------------------
                ReeferContainer oldRecSlave = oldRec as ReeferContainer;
                // The data copy and the deletion of the old container happen only when the record
                // is a ReeferContainer.
                if (oldRecSlave != null)
                {
                    // The new record is marked as having had its ID changed; the copy below skips
                    // this key, so the old container's value cannot overwrite the mark.
                    oldRecSlave.UpdateDatapointValue(ContainerDataPoint.everChangedSlaveID, true, false, ErrorState.Valid);
                    List<IDataPoint> dataPoints = command.TargetContainer.GetAllDataPoints();
                    foreach (IDataPoint point in dataPoints)
                    {
                        //everChangedSlaveID hos target skal vre uberrt
                        if (point.Key != ContainerDataPoint.everChangedSlaveID)
                        {
                            // Each point is copied with its value, source, obsolete flag, state
                            // and last-update time, so the new record keeps the old record's
                            // history.
                            oldRecSlave.UpdateDatapointValue(point.Key, point.ObjectValue, point.LastUpdateSource, point.Obsoletable, point.State, point.LastUpdate);
                        }
                    }
                    //------------------------------------------------------
                    //delete the old white, dummy or music history record
                    //------------------------------------------------------
                    DeleteContainer(command.TargetContainer, true, false);
                    // The old container is deleted only after all its data points have been copied
                    // to the new record.
                    TextLog.WriteToCustomLog("CommandSequenceLog", "ChangeContainerIDfollowUpWorker did copy datapoints and delete old container " + command.TargetContainer.ContainerID);
                    Thread.Sleep(1000);
                }

                //----------------------------------
                //Get Slave to display and serialize new ID
                //----------------------------------
                SendOrder_SlaveUpdate(oldRecSlave, (byte)ctrlGrp, (byte)irbNo);

                //----------------------------------
                //Do an update the behind the scenes way
                //----------------------------------
                Thread.Sleep(500);
                // A Refresh command for the new record's Id and ContainerID goes through the
                // normal command path, so the record is read again from the controller.
                CommandRequest getalive2 = new CommandRequest(11, "Refresh", new QuickPollParams(oldRec.Id, oldRec.ContainerID), "System", false);
                CommandResult result = PerformCommand(getalive2);
            }
            // Reached only on the verified path; every failure path before this has already
            // cleared the flag.
            m_ChangeContainerIDfollowUpWorkerAlreadyRunning = false;
        }
        void DebugEventReceived(object sender, OnlineWithSlaveEventArgs e)
        {
            // The reply is stored before the signal is set, so the woken worker always finds this
            // reply in the field.
            m_OnlineWithSlaveEventArgsReturned = e;
            m_ResponsedEvent.Set();
        }

        //-------------------------------------------
        //Get controller support implementation
        //-------------------------------------------
        public IContainerSupport GetControllerSupportInfo()
        {
            // Every call returns the same shared ControllerSupport instance.
            return Valreren.Business.Slaves.ControllerSupport.Instance;
        }     

        
        public override CommandResult PollActionState(Guid commandHandle)
		{
            CommandResult res;
            // A handle that matches the running command gets that command's live state and failure
            // reason.
            if (m_CurrentCommand != null && m_CurrentCommand.CommandID == commandHandle)
            {
                res = new CommandResult(commandHandle, m_CurrentCommand.State, m_CurrentCommand.FailureReason);
                
            }
            else
            {
                // A finished command can be read once: it is removed from the dictionary and
                // closed down, so a second poll with the same handle falls through to the "not
                // active" failure.
                if (m_FinishedCommands.ContainsKey(commandHandle))
                {
                    var command = m_FinishedCommands[commandHandle];
                    m_FinishedCommands.Remove(commandHandle);
                    res = new CommandResult(command.CommandID, command.State, command.FailureReason);
                    command.CloseDown();
                }
                else
                {
                    res = new CommandResult(commandHandle, CommandStatus.Failed, "Command not active any more");
                }
            }
            return res;
        }
        private void InitializeRDC()
        {
            // Create a class instance here
            m_RDCServer = new RDCServer(GetContainers, UpdateRDCAlarm, GetRDCalarmText, IGetExisting, SetContainerDataPoint, GetNewOrExisting, GetAlarmsForContainer, UpdateAlarmsForContainer, UpdateControllerGroup);

            // The event is attached through the type name, so it is static and fires for updates
            // from any RDCServer; the handler is added once for each call to this method.
            RDCServer.RDC_ContainerUpdated += new EventHandler<RDC_ContianerUpdatedEventArgs>(RDCServer_RDC_ContainerUpdated);
        }

        #region RDC server methods
        #region RDC client-server event
        void RDCServer_RDC_ContainerUpdated(object sender, RDC_ContianerUpdatedEventArgs e)
        {
            // The thread culture is switched to en-US while the update is handled and restored
            // afterwards, so numbers and dates formatted during handling do not depend on the
            // thread's culture.
            CultureInfo currentInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            // RDC+ updates carry a T17 bundle that goes through quick-status handling; updates
            // from other sources only log the container's data points.
            if (e.Source == UpdateSource.RDCPlus)
            {
                HandleQuickStatusTelegram((ReeferContainer)e.Cont, e.Tlg17ForGALDALOR, UpdateSource.RDCPlus);
            }
            else
            {
                ((ReeferContainer)e.Cont).LogDataPoints();
            }

            System.Threading.Thread.CurrentThread.CurrentCulture = currentInfo;
        }
        #endregion
        #region IRdcServer
        public RDCdataFilePreparationResult RequestPreparedRDCdataFile(RDCfileTypes typeOfRDCfile, FileFormatVersions versionOfRDCplusFile, RDCcontainerSelection contSelection, string user, RDCwalkRoute walkRoute, RDCwalkRouteTypes walkRouteType, out RDCdataFileGeneric preparedFile)
        {
            // This overload passes the broker's own DeletedIndicator and DeleteIndicatorPrefixed
            // settings to the full overload.
            return RequestPreparedRDCdataFile(typeOfRDCfile, versionOfRDCplusFile, contSelection, user, walkRoute, walkRouteType, out preparedFile, DeletedIndicator, DeleteIndicatorPrefixed);
        }
        public RDCdataFilePreparationResult RequestPreparedRDCdataFile(RDCfileTypes typeOfRDCfile, FileFormatVersions versionOfRDCplusFile, RDCcontainerSelection contSelection, string user, RDCwalkRoute walkRoute, RDCwalkRouteTypes walkRouteType, out RDCdataFileGeneric preparedFile, string deletedIndicator, bool deletedIndicatorPrefixed)
        {

            // File preparation is fully delegated to the RDC server created in InitializeRDC, so
            // that must have run before this is called.
            return m_RDCServer.RequestPreparedRDCdataFile(typeOfRDCfile, versionOfRDCplusFile, contSelection, user, walkRoute, walkRouteType, out preparedFile, deletedIndicator, deletedIndicatorPrefixed);
        }
        public RDCimportResult ImportFetchedRDCdataFile(List<RDCdataFileGeneric> newFiles)
        {
            // Import is delegated to the same RDC server instance.
            return m_RDCServer.ImportFetchedRDCdataFile(newFiles);
        }
        #endregion
        #endregion

        #region GALDALOR T17 within RDC+ (this might idealy be in the RDC+)
        private bool IsCarrierML2_ML2i_or_ML3(ReeferControllerType controllerType)
        {
            // True for eleven controller types: the ML2 variants, ML3, Scroll and ScrollC; any
            // other type returns false.
            bool isML2 = false;
            switch (controllerType)
            {
                case ReeferControllerType.ML2: isML2 = true; break;
                case ReeferControllerType.ML2i: isML2 = true; break;
                case ReeferControllerType.ML2_LX: isML2 = true; break;
                case ReeferControllerType.ML3: isML2 = true; break;
                case ReeferControllerType.ML2_SX: isML2 = true; break;
                case ReeferControllerType.ML2_EX: isML2 = true; break;
                case ReeferControllerType.Scroll: isML2 = true; break;
                case ReeferControllerType.ScrollC: isML2 = true; break;
                case ReeferControllerType.ML2_TX: isML2 = true; break;
                case ReeferControllerType.ML2_UX: isML2 = true; break;
                case ReeferControllerType.ML2_XX: isML2 = true; break;
            }
            return isML2;
        }
        private bool IsCarrierScroll(ReeferControllerType controllerType)
        {
            // True only for Scroll and ScrollC, a subset of the types accepted above.
            return (controllerType == ReeferControllerType.Scroll || controllerType == ReeferControllerType.ScrollC);
        }
        private bool IsMP3004000(ReeferControllerType controllerType)
        {
            // True for the five MM3 controller types and false for every other value.
            bool isMM3 = false;
            switch (controllerType)
            {
                case ReeferControllerType.MM3_Controller_1: isMM3 = true; break;
                case ReeferControllerType.MM3_Controller_2: isMM3 = true; break;
                case ReeferControllerType.MM3_Controller_3: isMM3 = true; break;
                case ReeferControllerType.MM3_Controller_4: isMM3 = true; break;
                case ReeferControllerType.MM3_Controller_5: isMM3 = true; break;
            }
            return isMM3;
        }
        private bool IsStarCool(ReeferControllerType controllerType)
        {
            // True for the two StarCool micro data logger types and StarCool_TraxSingleT.
            return (controllerType == ReeferControllerType.StarCool_MicroDataLogger ||
                    controllerType == ReeferControllerType.StarCool_MicroDataLogger2 ||
                    controllerType == ReeferControllerType.StarCool_TraxSingleT);
        }
        private bool IsDaikin(ReeferControllerType controllerType)
        {
            // True for the nine Daikin E1 and E2 types listed; any other type returns false.
            bool isDaikin = false;
            switch (controllerType)
            {
                case ReeferControllerType.DaikinE1_MStandard: isDaikin = true; break;
                case ReeferControllerType.DaikinE1_MOptimized1: isDaikin = true; break;
                case ReeferControllerType.DaikinE1_Blueline1_CO2Fresh: isDaikin = true; break;
                case ReeferControllerType.DaikinE2_FreshOptimizedOnePlusAndO2_CO2100: isDaikin = true; break;
                case ReeferControllerType.DaikinE2_FreshPro80CO2:isDaikin = true; break;
                case ReeferControllerType.DaikinE2_FreshOptimizedOnePlus: isDaikin = true; break;
                case ReeferControllerType.DaikinE2_FreshOptimizedOnePlusAndO2_CO280: isDaikin = true; break;
                case ReeferControllerType.DaikinE2_FreshOptimizedOnePlusAndO23G_CO2100: isDaikin = true; break;
                case ReeferControllerType.DaikinE2_FreshOptimizedOnePlusAndO23G_CO280: isDaikin = true; break;
            }
            return isDaikin;
        }
        public bool HandleQuickStatusTelegram(Valreren.Business.Slaves.ReeferContainer cont, QuickStatusTelegramsFromContainer QuickStatusTelegramsToKeep, UpdateSource usedSource)
        {
            DateTime stopLogFromTime = DateTime.MinValue;  //default value, will use the more recent of this and the time just below
            Int32 decisionChoice = 0;
            // The cutoff starts at the time the stored quick-status point was last updated.
            // decisionChoice records which rule (1–5) set the cutoff, only for the skip log lines.
            IDataPoint storedQuickStatusReceived = cont.GetDataPoint(ContainerDataPoint.LastQuickStatusReceivedTimeUtc);
            if (storedQuickStatusReceived != null)
            {
                stopLogFromTime = storedQuickStatusReceived.LastUpdate.UTC;
                decisionChoice = 1;
                // When that point was last written by an RDC source, the container log file's last
                // update time may be later; the later of the two is used (decision 2).
                if (storedQuickStatusReceived.LastUpdateSource == UpdateSource.RDC ||
                    storedQuickStatusReceived.LastUpdateSource == UpdateSource.RDCinact ||
                    storedQuickStatusReceived.LastUpdateSource == UpdateSource.RDCPlusInact)
                {
                    DateTime fileLastChange = ContainerLogFiles.GetLastUpdateTimeUTC(cont.ContainerID);
                    if (fileLastChange > stopLogFromTime)
                    {
                        stopLogFromTime = fileLastChange;
                        decisionChoice = 2;
                    }
                }
            }
            else
            {
                // With no quick status stored, the time value of the last low status is used
                // (decision 3); if that is also missing, the cutoff is 61 minutes before now
                // (decision 4).
                IDataPoint lastGMSlowStatus = cont.GetDataPoint(ContainerDataPoint.LastLowStatusReceivedTimeUtc);
                if (lastGMSlowStatus != null)
                {
                    // The data point's value is cast straight to DateTime, so a stored value of
                    // another type throws and ends up in the catch below.
                    stopLogFromTime = (DateTime)lastGMSlowStatus.ObjectValue;
                    decisionChoice = 3;
                }
                else
                {
                    // Example: at 12:00 UTC with no stored status the cutoff is 10:59; an RDC+ T17
                    // stamped 10:30 then moves it to 10:29:59 (decision 5).
                    stopLogFromTime = DateTime.UtcNow.AddMinutes(-61);
                    decisionChoice = 4;
                }
                // This applies only when no quick status was ever stored. The cutoff may be moved
                // back to one second before the actual T17, so that telegram is never skipped.
                if (usedSource == UpdateSource.RDCPlus && QuickStatusTelegramsToKeep != null && QuickStatusTelegramsToKeep.ActualValues != null)  //but overridden by the T17 time minus one second if that is earlier
                {
                    Telegram_17 t17 = new Telegram_17(QuickStatusTelegramsToKeep.ActualValues);
                    DateTime t17time = t17.UTC_DateTime.AddSeconds(-1);
                    if (t17time < stopLogFromTime)
                    {
                        stopLogFromTime = t17time;
                        decisionChoice = 5;
                    }
                }
            }
            bool handlingResult = false;
            try
            {
                Telegram_17 activeT17;
                string activeIMEI = string.Empty;
                // Sequence numbers of every telegram in the bundle, used or skipped, are gathered
                // for the acknowledgement.
                List<long> sequenceNoInBundle = new List<long>();

                if (QuickStatusTelegramsToKeep != null && QuickStatusTelegramsToKeep.HistoricValues != null)
                {
                    // Interception is suspended while the historic telegrams are applied. It is
                    // resumed even if an exception occurs inside the loop.
                    cont.SuspendInterception();  //Update it all in one rush
                    try
                    {
                    foreach (byte[] TelegramToKeep in QuickStatusTelegramsToKeep.HistoricValues)  //only those after last time the broker did get any telegram
                    {
                        activeT17 = new Telegram_17(TelegramToKeep);
                        // After each applied telegram the cutoff moves to its time, so an older
                        // telegram later in the list is skipped. Example: historic times 10:00,
                        // 10:05, 10:03 with cutoff 09:59 apply the first two and skip the third.
                        if (activeT17.UTC_DateTime >= stopLogFromTime)
                        {
                            this.UpdateDataPointsAndAlarmsAndLogFile(cont, activeT17, false, usedSource, true);
                            stopLogFromTime = activeT17.UTC_DateTime;
                        }
                        else
                        {
                            LGPRSbroker.Instance.DoCMNlog("ReeferContainerBroker.HandleQuickStatusTelegram: Did not use historic T17, cont.ID = " + activeT17.ContainerID + ", seq. no. " + activeT17.SequenceNumber + ", " + activeT17.UTC_DateTime.ToString() + " < " + stopLogFromTime.ToString() + ", decision " + decisionChoice.ToString(), true);
                        }
                        // Skipped telegrams are added here too, so they are acknowledged along
                        // with the applied ones.
                        sequenceNoInBundle.Add(activeT17.SequenceNumber);
                    }
                    }
                    finally
                    {
                    cont.ResumeInterception();
                    }
                }
                if (QuickStatusTelegramsToKeep != null && QuickStatusTelegramsToKeep.ActualValues != null)
                {
                    activeT17 = new Telegram_17(QuickStatusTelegramsToKeep.ActualValues);
                    // The actual T17 is compared against the cutoff as the historic telegrams left
                    // it, so it is skipped if it is older than the newest historic telegram
                    // applied.
                    if (activeT17.UTC_DateTime >= stopLogFromTime)
                    {
                        // For LoRa the receive time is stored first, before the telegram's data
                        // points, alarms and log file are updated.
                        if (usedSource == UpdateSource.RDCPlusLoRa)
                            cont.UpdateDatapointValue(ContainerDataPoint.LastQuickStatusReceivedTimeUtcViaRDCplus, activeT17.UTC_DateTime, UpdateSource.RDCPlusLoRa, false, ErrorState.Valid, Valreren.Framework.Business.Interfaces.DoubleTime.Now);
                        this.UpdateDataPointsAndAlarmsAndLogFile(cont, activeT17, true, usedSource, true);
                    }
                    else
                    {
                        LGPRSbroker.Instance.DoCMNlog("ReeferContainerBroker.HandleQuickStatusTelegram: Did not use actual T17, cont.ID = " + activeT17.ContainerID + ", seq. no. " + activeT17.SequenceNumber + ", " + activeT17.UTC_DateTime.ToString() + " < " + stopLogFromTime.ToString() + ", decision " + decisionChoice.ToString(), true);
                        // A skipped actual T17 still supplies the IMEI when the container has
                        // none, so later handling can identify the unit.
                        if (cont.GetDataPoint(ContainerDataPoint.Generic_General_IMEI) == null)
                        {
                            Valreren.Framework.Business.Interfaces.DoubleTime lmtnow = Valreren.Framework.Business.Interfaces.DoubleTime.Now;
                            // The stored time pairs the T17's UTC with local time made from the
                            // current LMT–UTC offset. Example: a two-hour offset turns 10:30 UTC
                            // into 12:30 local.
                            TimeSpan timeShift = lmtnow.LMT - lmtnow.UTC;
                            cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_IMEI, activeT17.IMEINumber, usedSource, false, ErrorState.Valid, new Valreren.Framework.Business.Interfaces.DoubleTime(activeT17.UTC_DateTime, activeT17.UTC_DateTime + timeShift));
                        }
                    }
                    // The IMEI comes only from the actual T17; a bundle with only historic
                    // telegrams leaves it empty and sends no acknowledgement.
                    activeIMEI = activeT17.IMEINumber;
                    sequenceNoInBundle.Add(activeT17.SequenceNumber);
                }
                // The acknowledgement goes to the GPRS broker keyed by IMEI and lists every
                // sequence number gathered above.
                if (!string.IsNullOrWhiteSpace(activeIMEI))
                {
                    Dictionary<string, List<long>> tlgsSuccessful = new Dictionary<string, List<long>>();
                    tlgsSuccessful.Add(activeIMEI, sequenceNoInBundle);
                    LGPRSserver.LGPRSbroker.Instance.AcknowledgeT17handling(tlgsSuccessful);
                }
                // The whole bundle is registered with GALDALOR monitoring, whether or not its
                // telegrams were applied.
                global::GlobalMonitoring.GALDALOR.RegisterTelegram17(cont.ContainerID, QuickStatusTelegramsToKeep);
                handlingResult = true;
            }
            catch (Exception)
            {
                // Any exception, e.g. a telegram that cannot be parsed, is logged and the method
                // returns false; it happens before the acknowledgement and registration, so those
                // are not sent.
                TextLog.WriteErrorLog("Illegal QuickStatus telegram received from RDC+");
            }
            return handlingResult;
        }
        #endregion
        #endregion

    }
}
