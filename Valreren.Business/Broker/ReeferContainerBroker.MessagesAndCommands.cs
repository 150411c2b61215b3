/*
 * Keeps reefer container records in step with incoming interchange messages and runs operator
 * commands against single containers. Data messages that pass ID, setpoint and optional
 * yard-location checks create or update a container's load-data datapoints. Key-change, delete and
 * missing-from-list paths all end in the private DeleteContainer, which refuses non-forced
 * deletion of plugged-in or alarmed containers. Container plan updates rebuild the Locations map
 * used by the location check. Commands run one at a time: m_CurrentCommand holds the active one,
 * and finished commands sit in m_FinishedCommands until their FinishedTimeOut event removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Valreren.Business.IBroker;
using Valreren.Translation;
using Valreren.Utilities;
using Valreren.Business.Interfaces;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Framework.Utilities;

using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.TechnicalServices.DataInterchange;
using Valreren.Domain.Protocol.IMessages.Fragments;

using ContainerPlanModel;
using Valreren.Domain.TechnicalServices.DataInterchange.Messages;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Business.PLS;

using ValrerenTimeHandling;

using Valreren.Business.Broker;
using Valreren.Domain.DataInterChange.RDCcommon;
using LGPRSserver;



namespace Valreren.Business.Broker
{
    public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>, IReeferContainerBrokerBusiness, IReeferContainerBroker, ICommandable, IRDCServer
    {

        #region Private methods

        /// <summary>
        /// Returns a flag set that is zero when the container was removed. A null container yields
        /// DoesNotExist. Without force, a plugged-in container or one with unacknowledged alarms is
        /// kept and gets PluggedIn and/or AlarmActive. With markForAutodeltionIfStillOnline it may
        /// also get a deleted indicator on its location. With force, or when neither condition
        /// holds, the container is removed and a deletion event is logged.
        /// </summary>
        private ContainerDeleteResult.FailureReason DeleteContainer(IReeferContainer Cont, bool force, bool markForAutodeltionIfStillOnline = false)
        {
            ContainerDeleteResult.FailureReason fr = 0;
            if (Cont != null)
            {
                // A missing plug-status datapoint counts as not plugged in, so such a container
                // can be deleted without force.
                IDataPoint ddp = (Cont as Slaves.ReeferContainer).GetDataPoint(ContainerDataPoint.Tag_IP_InPlugStatus);
                Boolean PlugState = false;
                if (ddp == null)
                    PlugState = false;
                else
                    PlugState = (Boolean)ddp.ObjectValue;

                bool hasAlarms = AlarmBroker.BusinessInstance.OwnerHasUnackedAlarms(Cont);

                if (!force && (PlugState || hasAlarms))
                {
                    if (PlugState)
                        fr |= ContainerDeleteResult.FailureReason.PluggedIn;
                    if (hasAlarms)
                        fr |= ContainerDeleteResult.FailureReason.AlarmActive;

                    string loc = (Cont as Slaves.ReeferContainer).Location;
                    // The location is marked only when it is non-blank and not "E0".
                    // HasDeletedIndicator stops a second marking, so AddDeletedIndicator is never
                    // applied twice to the same location string.
                    if (!string.IsNullOrWhiteSpace(loc) && loc != "E0" && markForAutodeltionIfStillOnline)
                        if (!HasDeletedIndicator(loc))
                        {
                            // The container is recorded as recently deleted and its location
                            // datapoint is rewritten with the indicator, while the container
                            // itself stays in the broker.
                            m_RecentlyDeletedContainers.AddContainer(Cont.ContainerID, loc);
                            (Cont as Slaves.ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Location, AddDeletedIndicator(loc), false, Valreren.Framework.Business.Interfaces.ErrorState.OK);
                        }
                }
                else
                {
                    IDataPoint dpn = Cont.GetDataPoint(Valreren.Framework.Business.Interfaces.ContainerDataPoint.Generic_LoadData_Location);
                    // The event and its location are built before RemoveItem, while the container
                    // can still be queried. The event is submitted only after removal.
                    string loc = RcEventLogBroker.GetInstance().GetLocationForEvent(Cont);
                    RcGeneralEvent e1 = new RcGeneralEvent(
                        RcGeneralEvent.RcEventTypes.ContainerDataDeletion,
                        "Container data record deletion",
                        "", "", "",
                        RcGeneralEvent.RcEventScopes.FromServer,
                        Cont.Id,
                        Cont.ContainerID,
                        loc,
                        RcGeneralEvent.RcEventTriggers.Manual,
                        "ReeferContainerBroker");

                    // A plugged-in container that is force-deleted is first reported as unplugged,
                    // so plug-status listeners see the change before the record disappears.
                    if (PlugState)
                        ContainerPlugStatusChanged(false, Cont.ContainerID);

                    // Both brokers are told by container ID before RemoveItem, so they can drop
                    // their own per-container state.
                    FourpoleBroker.Instance.ContainerDeleted(Cont.ContainerID);
                    LGPRSbroker.Instance.ContainerDeleted(Cont.ContainerID);

                    RemoveItem(Cont as Slaves.ReeferContainer, force);
                    RcEventLogBroker.GetInstance().RcSubmitEvent(e1);
                }
            }
            else
            {
                fr |= ContainerDeleteResult.FailureReason.DoesNotExist;
            }

            return fr;
        }

        /// <summary>
        /// Rebuilds Locations from the current container plan, with each socket's FullName as both
        /// key and value. The map is cleared first so sockets removed from the plan vanish. A null
        /// plan leaves it empty. UpdateContainerData then rejects every message while
        /// DiscardEmptyPos is set.
        /// </summary>
        private void Instance_ContainerPlanUpdated(object sender, EventArgs e)
        {
            ContainerPlan plan = ContainerPlanBroker.Instance.GetContainerPlan();
            Locations.Clear();
            if (plan != null)
            {
                foreach (Location row in plan.AllLocations)
                {
                    foreach (Socket bay in row.GetAllSockets())
                            Locations.Add(bay.FullName, bay.FullName);
                }
            }
        }

        /// <summary>
        /// Forwards each time-sync notification to the PLS interface.
        /// </summary>
        private void ValrerenTime_SyncPartners(object sender, EventArgs e)
        {
            PLSInterface.SyncPLSTime();
        }

        // Executed, when 
        //  1) a new message has been received and 
        //  2) all prior messages have been processed.
        private void UpdateContainerData(MessageHandler handler, IReeferDataMessage message)
        {
            // The message is accepted only when all of these hold: the ID passes NavisReader
            // verification, CorrectContID does not throw, the expected setpoint is valid, and, if
            // DiscardEmptyPos is set, the trimmed yard location is a key in Locations. Any failure
            // drops the message without a trace.
            bool isNew = false;
            string contId = "";
            bool conditionDefaultReeferVerify = ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisReader.VerifyContainerID(message.Ident.ToString());
            if (conditionDefaultReeferVerify)
            {
                try
                {
                    contId = CorrectContID(message.Ident.ToString());
                }
                catch (Exception)
                {
                    conditionDefaultReeferVerify = false;
                }
            }
            
            conditionDefaultReeferVerify &= message.Attributes.ExpectedSetpoint.IsValid();

            if (terminalServerController.CurrentSettings.DiscardEmptyPos)
                conditionDefaultReeferVerify &= Locations.ContainsKey(message.Location.YardLocation.Trim());

            if (conditionDefaultReeferVerify)
            {
                // The corrected ID, not the raw ident, selects or creates the container.
                Slaves.ReeferContainer cont = GetNewOrExisting(contId, out isNew, true);
                if (cont != null)
                {
                    // The first-update timestamp is written only while the datapoint is absent, so
                    // it keeps the time of the first accepted message.
                    IDataPoint arrTime = cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC);
                    if (arrTime == null)
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC, ValrerenTime.UtcNow, UpdateSource.NotImportant, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);

                    // Each accepted message clears the could-not-be-deleted flag that
                    // DeleteMissing sets after a failed deletion.
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LoadData_CouldNotBeDeleted, false, UpdateSource.NotImportant, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);

                    // Location and both ports are written on every message, even when blank. The
                    // fields below are written only when non-blank or valid, so a blank value
                    // never erases stored data.
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Location, message.Location.YardLocation.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_LoadPort, message.CarrierInfo.Inbound.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_DischargePort, message.CarrierInfo.Outbound.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);

                    if (message.CarrierInfo.Contents.Trim() != "")
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_NatureOfCargo, message.CarrierInfo.Contents.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);

                    // The same check already gated acceptance above, so in practice this branch
                    // always runs.
                    if (message.Attributes.ExpectedSetpoint.IsValid())
                    {
                        double value = message.Attributes.ExpectedSetpoint.TemperatureInCelsius;
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Temperature, value, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    }
                    if (message.Attributes.Client.Trim() != "")
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_ClientCode, message.Attributes.Client.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    if (message.Attributes.FanSetting.Trim() != "")
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_FanSetting, message.Attributes.FanSetting.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    if (message.Attributes.Drains.Trim() != "")
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Drain, message.Attributes.Drains.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    if (message.Attributes.BulpMode.Trim() != "")
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_BulpMode, message.Attributes.BulpMode.Trim(), UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);

                    if (message.Attributes.DefrostTemperature.IsValid())
                    {
                        double value = message.Attributes.DefrostTemperature.TemperatureInCelsius;
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_DefrostTemperature, value, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    }

                    if (message.Attributes.DefrostInterval.IsValid())
                    {
                        // Navis provides DefrTemp and DefrHour in floting point format, where angle represents hour 
                        int hr = (int)message.Attributes.DefrostInterval.Value.Value;
                        // The fractional part of the interval becomes minutes. For example, 2.5
                        // gives hr 2 and min 30, so 2:30. For -1.5, hr is -1 and min computes to
                        // -30, which is reset to 0, so -1:00.
                        int min = (int) ((message.Attributes.DefrostInterval.Value.Value-hr)*60);
                        if (min < 0 || min > 60)
                            min = 0;
                        TimeSpan ts = new TimeSpan(hr, min, 0);
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_DefrostInterval, ts, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    }

                    if (message.Attributes.Humidity.IsValid())
                    {
                        double value = message.Attributes.Humidity.Value.Value;
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Humidity, value, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    }

                    string tmpStr = message.Attributes.Remark.Trim();
                    if (tmpStr.Length > 0)             // not null or empty
                    {
                        // Only set this datapoint, if it is zero length+active, or not alread set (inactive).
                        object oldVal = cont.GetDataPointValue(ContainerDataPoint.Generic_LoadData_FreeText);
                        // overwrite is false only when the stored value is a string with non-blank
                        // content. A stored "keep cool" survives a new remark, while a null,
                        // non-string or all-blank value is replaced.
                        bool overwrite = !((oldVal != null) && (oldVal is string) && ((oldVal as string).Trim() != ""));
                        if (overwrite)
                            cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_FreeText, tmpStr, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    }

                    // The emptiness test uses the trimmed length, but the untrimmed value is what
                    // gets stored.
                    if (message.Attributes.SizeType.Length.Trim() != "")
                        cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Size, message.Attributes.SizeType.Length, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);

                    // Vent settings may be expressed in % (the prefered method) or FlowMinut (for legacy installations, not supported by RM-M)
                    if (message.Attributes.Vent.IsValid())
                    {
                        // A unit of exactly "%" goes to the relative fresh-air datapoint. Any
                        // other unit stores the AirFlow_M3H figure in the absolute datapoint.
                        if (message.Attributes.Vent.Unit == "%")
                            cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_FreshAirExchangeRelative, message.Attributes.Vent.Value.Value, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                        else
                            cont.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_FreshAirExchangeAbsolute, message.Attributes.Vent.AirFlow_M3H, UpdateSource.Interface, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
                    }
                }
            }
        }

        /// <summary>
        /// Replies with the container's current attributes, extended attributes and first and last
        /// communication times, echoing the request's Ident and ClientId. An unknown ident gets no
        /// reply.
        /// </summary>
        private void HandleMonitorRequest(MessageHandler handler, IReeferMonitorRequestMessage message)
        {
            // StampByUTC chooses whether TimeOfActivity is local time or UTC.
            DateTime timeStampFromMsg = ValrerenTime.Now;
            if (terminalServerController.CurrentSettings.StampByUTC)
                timeStampFromMsg = ValrerenTime.UtcNow;

            // The lookup uses message.Ident.ToString() as is, without the CorrectContID step
            // applied in UpdateContainerData.
            Slaves.ReeferContainer cont = GetExisting(message.Ident.ToString());
            if (cont != null)
            {
                ReeferMonitorMessage msg = new ReeferMonitorMessage
                {
                    Ident = message.Ident,
                    TimeOfActivity = timeStampFromMsg,
                    ClientId = message.ClientId,
                    Attributes = new Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments.Attributes(cont),
                    ExtAttributes = new Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments.ExtAttributes(cont),
                    FirstCommunication = cont.FirstComm,
                    LastCommunication = cont.LastComm
                };

                terminalServerController.SendMessage(msg);
            }
        }

        // Executed, when 
        //  1) a new message has been received and 
        //  2) all prior messages have been processed.
        private void ChangeKey(MessageHandler handler, IReeferChangeKeyMessage message)
        {
            // The rename applies only to a container that has never communicated (FirstComm still
            // MinValue). In any other case the message is ignored.
            Slaves.ReeferContainer existing = GetExisting(message.Ident.ToString());
            if (existing != null && existing.FirstComm == DateTime.MinValue) // account for sequence errors. 'Login' might arrive after [Re]new message
            {
                bool blinking = false;
                // The container under the new ident is fetched or created with NoCleanUp.
                // TransferDataPoints then copies the old container's datapoints into it.
                Slaves.ReeferContainer current = GetNewOrExistingBasic(message.NewIdent.ToString(), ref blinking, RecentlyDeletedListCleanup.NoCleanUp);
                current.TransferDataPoints(existing);
                // The deletion is not forced, so an old record that is plugged in or alarmed
                // survives next to the new one. The returned failure flags are not checked.
                DeleteContainer(existing, false);
            }
        }

        // Executed, when 
        //  1) a new message has been received and 
        //  2) all prior messages have been processed.
        private void DeleteContainer(MessageHandler handler, IReeferDeleteMessage message)
        {
            // A delete message forces removal, bypassing the plug and alarm guards. Unknown idents
            // are ignored.
            Slaves.ReeferContainer cont = GetExisting(message.Ident.ToString());
            if (cont != null)
            {
                DeleteContainer(cont, true);
            }
        }

        /// <summary>
        /// Returns the entries of strings1 that do not occur in strings2, in strings1's order,
        /// keeping duplicates. For example, {"A","B","C"} minus {"B"} gives {"A","C"}. Each test is
        /// a linear List.Contains, so the cost grows with the product of the two lengths.
        /// </summary>
        private List<string> GetDifference(string[] strings1, string[] strings2)
        {
            List<string> otherList = new List<string>(strings2);
            List<string> difference = new List<string>();
            for (int i = 0; !i.Equals(strings1.Length); i++)
            {
                if (!otherList.Contains(strings1[i]))
                    difference.Add(strings1[i]);
            }
            return difference;
        }

        private int DeleteMissing(string[] priorPresent, string[] newList)
        {
            // With an empty priorPresent list, missing stays empty and nothing is deleted.
            List<string> missing = new List<String>(100);
            if (priorPresent.Length != 0)
            {
                missing = GetDifference(priorPresent, newList);
            }
            List<string> toBeDeleted = new List<String>();
            foreach (string contID in missing)
            {
                IReeferContainer cont = GetContainerFromContainerId(contID);
                if (cont != null)
                {
                    IDataPoint dpLoc = cont.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location);
                    // A container becomes a candidate only when its location datapoint exists, is
                    // non-empty, is in OK state and was last set by neither a Local nor a
                    // ClientTransaction update. Locally entered locations therefore keep a
                    // container alive.
                    if (dpLoc != null)
                        if (!string.IsNullOrEmpty(dpLoc.ValueString) && dpLoc.State == Valreren.Framework.Business.Interfaces.ErrorState.OK && dpLoc.LastUpdateSource != UpdateSource.Local && dpLoc.LastUpdateSource != UpdateSource.ClientTransaction)
                            toBeDeleted.Add(contID);
                }
            }
            // Deletion is requested for all candidates in one call. Each one reported as not
            // deleted gets its could-not-be-deleted flag set, and the next accepted data message
            // clears that flag.
            ContainerDeleteResult delResult = DeleteContainers(toBeDeleted, false, true);
            foreach (KeyValuePair<string, ContainerDeleteResult.FailureReason> kv in delResult.NotDeletedContainers)
            {
                Slaves.ReeferContainer cont = GetExisting(kv.Key);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LoadData_CouldNotBeDeleted, true, UpdateSource.NotImportant, false, Valreren.Framework.Business.Interfaces.ErrorState.OK, DoubleTime.Now);
            }
            // The count is of candidates, including any that DeleteContainers reported as not
            // deleted.
            return toBeDeleted.Count;
        }

        /// <summary>
        /// Builds the command object for the request's CommandKey. ChangeSetpoint and
        /// ChangeContainerID read their extra value from Params through an as-cast to
        /// ChangeSetpointParams or ChangeContainerIDParams. Keys without their own subclass fall to
        /// the plain ContainerCommand. Every branch takes the ID from commandRequest.ID.
        /// </summary>
        static Slaves.ContainerCommand CreateContainerCommand(IReeferContainer Cont, CommandRequest commandRequest, Guid idToUse, CommandRouting routing)
        {
            Slaves.ContainerCommand newCommand = null;
            switch ((ContainerAction)commandRequest.CommandKey)
            {
                case ContainerAction.ChangeSetpoint:
                    newCommand = new Slaves.ChangeSetpointContainerCommand(
                            (Slaves.ReeferContainer)Cont, commandRequest.Description, commandRequest.Requester,
                            commandRequest.Synchronous, (commandRequest.Params as ChangeSetpointParams).NewSetpoint, commandRequest.ID, routing);
                    break;

                // QuickLogin and QuickLogout share one class, which receives the action so it can
                // tell them apart.
                case ContainerAction.QuickLogin:
                case ContainerAction.QuickLogout:
                    newCommand = new Slaves.QuickPollContainerCommand(
                        (Slaves.ReeferContainer)Cont, (ContainerAction)commandRequest.CommandKey, commandRequest.Description, commandRequest.Requester,
                        commandRequest.Synchronous, commandRequest.ID, routing);
                    break;

                case ContainerAction.StartDefrost:
                    newCommand = new Slaves.StartDefrostContainerCommand(
                        (Slaves.ReeferContainer)Cont, (ContainerAction)commandRequest.CommandKey, commandRequest.Description, commandRequest.Requester,
                        commandRequest.Synchronous, commandRequest.ID, routing);
                    break;

                case ContainerAction.ChangeContainerID:
                    newCommand = new Slaves.ChangeContainerIDContainerCommand(
                            (Slaves.ReeferContainer)Cont, commandRequest.Description, commandRequest.Requester,
                            commandRequest.Synchronous, (commandRequest.Params as ChangeContainerIDParams).NewID, commandRequest.ID, routing);
                    break;

                default:
                    newCommand = new Slaves.ContainerCommand(
                        (Slaves.ReeferContainer)Cont, (ContainerAction)commandRequest.CommandKey, commandRequest.Description, commandRequest.Requester,
                        commandRequest.Synchronous, commandRequest.ID, routing);
                    break;
            }
            return newCommand;
        }

        /// <summary>
        /// Detaches itself and drops the command from m_FinishedCommands if it is still there.
        /// PerformCommand also calls this directly for commands that never started executing.
        /// </summary>
        private void Command_FinishedTimeOut(object sender, EventArgs e)
        {
            Slaves.ContainerCommand comm = (Slaves.ContainerCommand)sender;
            comm.FinishedTimeOut -= Command_FinishedTimeOut;

            if (m_FinishedCommands.ContainsKey(comm.CommandID))
                m_FinishedCommands.Remove(comm.CommandID);
        }

        /// <summary>
        /// Detaches the Finished handler, so each command is handled by it at most once.
        /// </summary>
        private void Command_Finished(object sender, EventArgs e)
        {
            Slaves.ContainerCommand comm = (Slaves.ContainerCommand)sender;

            TextLog.WriteToCustomLog("CommandSequenceLog", "RCB.Command_Finished, key = " + comm.CommandKey.ToString() + ", state = " + comm.State.ToString());

            comm.Finished -= Command_Finished;

            // A successful container-ID change skips CommandCleanUp here.
            // ChangeContainerIDfollowUpWorker is started on a background, lowest-priority thread
            // and receives the command, while m_CurrentCommand is left set by this method.
            if ((comm.CommandKey == ContainerAction.ChangeContainerID) && (comm.State == CommandStatus.Success))
            {
                // Do not do the clean and remove.  We will do this later in the ChangeContainerIDfollowUpWorker
                Slaves.ChangeContainerIDContainerCommand ccidc = sender as Slaves.ChangeContainerIDContainerCommand;
                if (ccidc != null)
                {
                    TextLog.WriteToCustomLog("CommandSequenceLog", "Starting ChangeContainerIDfollowUpWorker");
                    ParameterizedThreadStart thSprocSendEventToFF = new ParameterizedThreadStart(ChangeContainerIDfollowUpWorker);
                    Thread thr = new Thread(thSprocSendEventToFF) { IsBackground = true, Priority = ThreadPriority.Lowest };
                    thr.Start(ccidc);
                }
            }
            else
            {
                // Every other outcome, whether success, failure or abort, is cleaned up at once.
                CommandCleanUp(comm);

                if (comm.CommandKey == ContainerAction.QuickLogin)
                {
                    string roos = comm.State.ToString();
                    TextLog.WriteToCustomLog("CommandSequenceLog", "Command_Finished with CommandKey = QuickLogin and State = " + roos);
                }
            }
        }
        /// <summary>
        /// Does nothing while no command is current. Otherwise it parks the command in
        /// m_FinishedCommands under its CommandID, clears the target container's CurrentCommand and
        /// BeingRenamed, and frees the broker for the next PerformCommand.
        /// </summary>
        private void CommandCleanUp(Slaves.ContainerCommand cc)
        {
            if (m_CurrentCommand == null)
                return;
            m_FinishedCommands.Add(cc.CommandID, cc);
            cc.TargetContainer.CurrentCommand = null;
            cc.TargetContainer.BeingRenamed = false;
            m_CurrentCommand = null;
        }

        #endregion

        #region ICommandable
        /// <summary>
        /// Runs one command at a time. While m_CurrentCommand is set, the request is turned away
        /// with PartialSuccess and the busy command's ID.
        /// </summary>
        public override CommandResult PerformCommand(CommandRequest commandRequest)
        {
            if (m_CurrentCommand != null)
            {
                return new CommandResult(m_CurrentCommand.CommandID, CommandStatus.PartialSuccess, "System is busy with another operation: " + m_CurrentCommand.TargetContainer.ContainerID + " - " + m_CurrentCommand.Description);
            }
            // Params must be ContainerCommandParams. The target is looked up by
            // TargetContainerGuid, and TargetContainerID is used only in the log text.
            ContainerCommandParams ccp = commandRequest.Params  as ContainerCommandParams;
            if (ccp == null)
            {
                TextLog.WriteErrorLog("PerformCommand called with null parameters");
                return new CommandResult(Guid.Empty, CommandStatus.PartialSuccess, "Illegal parameters");
            }
            IReeferContainer targetContainer = brokerObjects_.GetExisting<IReeferContainer>(ccp.TargetContainerGuid);
            if (targetContainer == null)
            {
                TextLog.WriteErrorLog("PerformCommand could not find container "+ccp.TargetContainerID);
                return new CommandResult(Guid.Empty, CommandStatus.PartialSuccess, "Could not locate container");
            }

            // Containers monitored by the LGPRS broker are routed through it, and all others go
            // through RDC.
            CommandRouting routingType = CommandRouting.VIA_RDC;
            if (LGPRSbroker.Instance.IsContainerMonitored(targetContainer.ContainerID))
                routingType = CommandRouting.VIA_LGRPS;

            Slaves.ContainerCommand containerCommand = CreateContainerCommand(targetContainer, commandRequest, commandRequest.ID, routingType);
            // The handlers are attached before Execute runs, so a command that reports its finish
            // during Execute is still handled.
            containerCommand.Finished += Command_Finished;
            containerCommand.FinishedTimeOut += Command_FinishedTimeOut;

            TextLog.WriteToCustomLog("CommandSequenceLog", "PerformCommand executes command for " + ccp.TargetContainerID);
            CommandResult result = containerCommand.Execute();
            TextLog.WriteToCustomLog("CommandSequenceLog", "PerformCommand got Execute result = " + result.Status.ToString());
            // Only a command whose Execute returns Executing becomes current. Any other status
            // closes it down, and the timeout handler detaches it and removes any
            // m_FinishedCommands entry.
            if (result.Status == CommandStatus.Executing)
            {
                m_CurrentCommand = containerCommand;
            }
            else
            {
                containerCommand.CloseDown();
                Command_FinishedTimeOut(containerCommand, new EventArgs());
            }
            return result; 
        }

        /// <summary>
        /// Acts on whatever command is current, and commandHandle is only echoed back in the
        /// result. With no current command the result is NoCommand.
        /// </summary>
        public override CommandResult CancelCommand(Guid commandHandle)
        {
            CommandResult result;
            Slaves.ContainerCommand comm = m_CurrentCommand;
            if (comm != null)
            {
                // For LGPRS routing the command only gets a progress note and the LGPRS broker is
                // asked to cancel, so the state returned is whatever the command holds at that
                // moment. RDC-routed commands are finished at once as Aborted.
                if (comm.Routing == CommandRouting.VIA_LGRPS)
                {
                    comm.ReportProgress("Aborted by user");
                    LGPRSbroker.Instance.CancelCommand();
                }
                else
                    comm.ReportFinished(CommandStatus.Aborted, "Aborted by user");
                result = new CommandResult(commandHandle, comm.State, comm.FailureReason);
            }
            else {
                result = new CommandResult(commandHandle, CommandStatus.NoCommand, "Unknown command");
            }
            return result;
        }

        #endregion
    }
}
