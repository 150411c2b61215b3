/*
 * Handles the actions offered for reefer containers in the monitor view: tracking the single
 * selected container, setting up the action menu, deleting, marking or unmarking special reefers,
 * acknowledging alarms, opening history views, building an RDC ID list, and sending quick-poll,
 * setpoint, defrost and ID-change commands. The menu handlers work on m_TargetContainers, which is
 * filled outside this file, and most of them clear it after acting. Each action runs a permission
 * check through UserAuthenticationMonitor, asks the user to confirm, calls the matching broker,
 * and then reports through message boxes and, for delete and mark, the event log broker. The
 * public overloads without a caller pass this view as the caller. The broker commands all go
 * through ConfirmAndCarryOut, which refuses to start while another command is running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;

using Valreren.ModelViewController;
using Valreren.Graphics;

using Valreren.Utilities;
using Valreren.Framework.Utilities;

using Valreren.Foundation.TimeHandling;
using Valreren.Foundation.UserAuthenticationMonitor;

using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Domain.DataInterChange.RDCcommon;

using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Translation;

using WpfContainerPlan;
using BelnoRen.Printing;


namespace BelnoRen.Views
{
    /// <summary>
    /// Class BaseMonitor.
    /// </summary>
    public partial class BaseMonitor : MVCViewBase, IContainerActionHandler, IPrintable
    {

        #region public events

        /// <summary>
        /// Handler for ContainerSelectedEvent.
        /// </summary>
        public event EventHandler<ContainerSelectedEventArgs> ContainerSelectedEvent;

        #endregion

        #region public methods

        /// <summary>
        /// Implements NoteContainerSelected.
        /// </summary>
        /// <param name="selectedContainer"></param>
        /// <param name="whereSelected"></param>
        public void NoteContainerSelected(IReeferContainer selectedContainer, object whereSelected)
        {
            // The selection changes only when nothing is selected yet or the new container has a
            // different Id. Selecting the same container again raises no event and keeps the
            // existing subscription.
            if (m_SelectedContainer == null || (!m_SelectedContainer.Id.Equals(selectedContainer.Id)))
            {
                // The handler is detached from the previous container before it is replaced. This
                // keeps a later removal of the old container from clearing the new selection, and
                // it keeps the handler attached to at most one container.
                if (m_SelectedContainer != null) m_SelectedContainer.ObjectRemoved -= new EventHandler(m_SelectedContainer_ObjectRemoved);

                m_SelectedContainer = selectedContainer;
                // Subscribing lets m_SelectedContainer_ObjectRemoved drop the reference once the
                // container is removed, so WhichContainerIsSelected then returns null.
                m_SelectedContainer.ObjectRemoved += new EventHandler(m_SelectedContainer_ObjectRemoved);

                // The event is raised only on an actual change, and whereSelected is passed to
                // listeners unchanged.
                if (ContainerSelectedEvent != null) ContainerSelectedEvent
                   (this, new ContainerSelectedEventArgs(selectedContainer, whereSelected));
            }
        }

        /// <summary>
        /// Runs when the selected container raises ObjectRemoved. It detaches itself and clears the
        /// field, so the next NoteContainerSelected call counts as a change whatever container it
        /// gets.
        /// </summary>
        private void m_SelectedContainer_ObjectRemoved(object sender, EventArgs e)
        {
            m_SelectedContainer.ObjectRemoved -= new EventHandler(m_SelectedContainer_ObjectRemoved);
            m_SelectedContainer = null;
        }

        /// <summary>
        /// Implements WhichContainerIsSelected.
        /// </summary>
        /// <returns></returns>
        public IReeferContainer WhichContainerIsSelected()
        {
            // Returns null before any selection and after the selected container has been removed.
            return m_SelectedContainer;
        }


        /// <summary>
        /// Sets which action menu items are enabled and visible, based on how many containers are
        /// targeted and their special-reefer flags.
        /// </summary>
        private void CustomizeContainerActionMenu(List<IReeferContainer> targetContainers)
        {
            bool oneNonSpeialSelected = false;
            bool oneSpecialSelected = false;
            IReeferContainer cont;

            foreach (IReeferContainer targCont in targetContainers)
            {
                cont = targCont;
                // Example: with one ordinary and one special reefer both flags become true, so
                // both Mark and Unmark are enabled; MarkSpecialContainers later skips the
                // containers already in the requested state. For an empty list both flags stay
                // false.
                oneNonSpeialSelected |= (!cont.IsSpecialReefer);
                oneSpecialSelected |= (cont.IsSpecialReefer);
            }

            but_MarkSpecialContainer.Enabled = oneNonSpeialSelected;
            but_UnmarkSpecialContainer.Enabled = oneSpecialSelected;
            but_DeleteContainer.Enabled = true;
            but_ForceDeleteContainer.Enabled = true;
            but_DeleteContainers.Enabled = true;
            but_ForceDeleteContainers.Enabled = true;

            // The RDC list item appears in demo mode or when the RDC option is enabled, and is
            // hidden otherwise.
            if (m_StatBroker.DemoMode || m_SettingsBroker.OptionEnabled(ConfigOptions.RDC))
                but_MakeRDClist.Visibility = BarItemVisibility.Always; 
            else 
                but_MakeRDClist.Visibility = BarItemVisibility.Never;

            // With exactly one container, the single delete items are shown and the plural ones
            // are kept only for customizing, and the per-container actions are enabled.
            if (targetContainers.Count == 1)
            {
                cont = targetContainers[0];

                ReeferControllerType crt = ReeferControllerType.Unknown;
                object data = cont.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);

                // When the data point has no value, the controller type stays Unknown.
                if (data != null) crt = (ReeferControllerType)data;
                string ctrlType = crt.ToString();

                but_DeleteContainer.Visibility = BarItemVisibility.Always;
                but_ForceDeleteContainer.Visibility = BarItemVisibility.Always;
                but_DeleteContainers.Visibility = BarItemVisibility.OnlyInCustomizing;
                but_ForceDeleteContainers.Visibility = BarItemVisibility.OnlyInCustomizing;
                // Acknowledge is enabled only when the container reports at least one
                // unacknowledged alarm.
                but_AcknowledgeContainerAlarms.Enabled = (cont.UnackedAlarms > 0);
                but_Refresh.Visibility = BarItemVisibility.Always;
                but_ShowHistoricDataGraph.Enabled = true;
                but_ChangeSetpoint.Enabled = true;
                butStartDefrost.Enabled = true;
                but_Refresh.Enabled = true;
                
            }
            else
            {
                // With zero or several containers, the plural delete items are shown and the
                // per-container actions are disabled. Refresh stays visible but disabled.
                but_DeleteContainer.Visibility = BarItemVisibility.OnlyInCustomizing;
                but_ForceDeleteContainer.Visibility = BarItemVisibility.OnlyInCustomizing;
                but_DeleteContainers.Visibility = BarItemVisibility.Always;
                but_ForceDeleteContainers.Visibility = BarItemVisibility.Always;
                but_AcknowledgeContainerAlarms.Enabled = false;
                but_ShowHistoricDataGraph.Enabled = false;
                but_ChangeSetpoint.Enabled = false;
                butStartDefrost.Enabled = false;
                but_Refresh.Visibility = BarItemVisibility.Always;
                but_Refresh.Enabled = false;
            }


            // Force-delete is kept only in demo mode while Shift is held as the menu is prepared.
            // Otherwise both force items are hidden, which overrides the visibility set above.
            if (m_StatBroker.DemoMode && ((ModifierKeys & Keys.Shift) == Keys.Shift))
            {
                but_ForceDeleteContainer.Enabled = true;
                but_ForceDeleteContainers.Enabled = true;
            }
            else
            {
                but_ForceDeleteContainer.Visibility = BarItemVisibility.Never;
                but_ForceDeleteContainers.Visibility = BarItemVisibility.Never;
            }

        }


        #region container actions


        /// <summary>
        /// Acts on m_TargetContainers and then clears it, so a later click without a new target
        /// list finds null.
        /// </summary>
        private void but_DeleteContainer_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteContainers(m_TargetContainers, false);
            m_TargetContainers = null;
        }

        private void but_ForceDeleteContainer_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteContainers(m_TargetContainers, true);
            m_TargetContainers = null;
        }

        /// <summary>
        /// Deletes containers from system.
        /// Two tree ways for information: Reply from broker, action confirmation int and event log 
        /// </summary>
        /// <param name="targetContainers">List of containers to delete.</param>
        /// <param name="force">Force deletion without checks.</param>
        public void DeleteContainers(List<IReeferContainer> targetContainers, bool force)
        {
            // Uses this view as the caller for the permission check.
            DeleteContainers(targetContainers, force, this);
       }


        /// <summary>
        /// Deletes containers from system.
        /// Two tree ways for information: Reply from broker, action confirmation int and event log 
        /// </summary>
        /// <param name="targetContainers">List of containers to delete.</param>
        /// <param name="force">Force deletion without checks.</param>
        /// <param name="caller"></param>
        public void DeleteContainers(List<IReeferContainer> targetContainers, bool force, Control caller)
        {
            IReeferContainerBroker reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            IRcEventLogBroker rcEvLogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();

                // An empty list skips the permission check and the confirmation and only shows a
                // "No containers selected" message.
                if (targetContainers.Count > 0)
            {
                // Permission is checked before the confirmation dialog. If it is refused, this
                // method returns before showing any dialog of its own.
                if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.UserDeletesContainers, caller)) return;

                if (ConfirmDelteContainers(targetContainers))
                {
                    ContainerDeleteResult delRes = null;
                    List<Guid> ids = new List<Guid>();

                    // The broker deletes by Guid Id, not by the ContainerID string.
                    foreach (IReeferContainer cont in targetContainers) ids.Add(cont.Id);

                    try
                    {

                        // force is passed straight to the broker. Only InvalidOperationException
                        // is caught here; it is logged, the user is told, and nothing is written
                        // to the event log.
                        delRes = reeferBroker.DeleteContainers(ids, force);
                    }
                    catch (InvalidOperationException ioEx)
                    {
                        TextLog.WriteErrorLog("Problem deleting containers: " + ioEx.ToString());
                        MessageBox.Show(Translator.Translate("There was a problem deleting containers."));
                        return;
                    }
                        

                    // "container" is used only for exactly one, so a result of zero reads "0
                    // containers deleted."
                    string contWordSingOrPlu;
                    if (delRes.NoOfDeleted == 1) 
                        contWordSingOrPlu = Translator.Translate("container"); 
                    else 
                        contWordSingOrPlu = Translator.Translate("containers");


                    string contWordDelNoDel;
                    if (delRes.NoOfDeleted == 1) 
                        contWordDelNoDel = Translator.Translate("container"); 
                    else 
                        contWordDelNoDel = Translator.Translate("containers");


                    string contWordNotDel;
                    if (delRes.NoOfNotDeleted == 1) 
                        contWordNotDel = Translator.Translate("container"); 
                    else 
                        contWordNotDel = Translator.Translate("containers");


                    // One event covers the whole batch, with an empty Guid and the text
                    // "Container(s)". It is written only when at least one container was deleted.
                    if (delRes.NoOfDeleted > 0)
                        rcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.UserDeletesContainers, "", "", "",
                            System.Guid.Empty, "Container(s)", "", ValrerenForm.CurrentUser.Name));

                    // Example: 3 deleted and 1 refused gives "3 containers deleted." and then "1
                    // container could not be deleted:", followed by one line per refused
                    // container.
                    string delMsg = delRes.NoOfDeleted + " " + contWordDelNoDel + " " + Translator.Translate("deleted.");

                    if (delRes.NoOfNotDeleted > 0)
                    {
                        delMsg += "\n\n" + delRes.NoOfNotDeleted + " " + contWordNotDel + " " +
                                  Translator.Translate("could not be deleted: ") + "\n";

                        // NotDeletedContainers is keyed by container ID string; each key is quoted
                        // and followed by its value in parentheses.
                        foreach (string cid in delRes.NotDeletedContainers.Keys)
                            delMsg += "\n'" + cid + "' (" + delRes.NotDeletedContainers[cid] + ") ";
                    }

                    // The caption word is chosen from the deleted count, not from the number
                    // requested.
                    MessageBox.Show(delMsg, Translator.Translate("Delete") + " " + contWordSingOrPlu);


                }

            }
            else
                MessageBox.Show(Translator.Translate("No containers selected"));
        }

        /// <summary>
        /// Shows a Yes/No question listing the container IDs. It returns true only when the user
        /// answers Yes.
        /// </summary>
        private bool ConfirmDelteContainers(List<IReeferContainer> targetContainers)
        {
            string contWord;
            if (targetContainers.Count == 1) 
                contWord = Translator.Translate("container"); 
            else 
                contWord = Translator.Translate("containers");

            string caption = Translator.Translate("Delete") + " " + contWord;
            string contItemString = "";

            // At most 10 IDs are listed. Example: for 25 containers the first 10 IDs are shown,
            // then "..." and "(25 containers total)".
            if (!(targetContainers.Count > 10))
                foreach (IReeferContainer cont in targetContainers)
                    contItemString += "\n'" + cont.ContainerID + "'";
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    contItemString += "\n'" + targetContainers[i].ContainerID + "'";
                }

                contItemString += "\n...\n (" + targetContainers.Count.ToString() + " " + Translator.Translate("containers total") + ")";
            }

            DialogResult result = MessageBox.Show(Translator.Translate("Are you sure you want to delete ")
                + contWord + "\n" + contItemString, caption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            return (result == DialogResult.Yes);
        }

        #endregion // container actions


        #region mark / unmark special container actions

        /// <summary>
        /// special is true and the result is shown; the target list is then cleared as in the
        /// delete handlers.
        /// </summary>
        private void but_MarkSpecialContainer_ItemClick(object sender, ItemClickEventArgs e)
        {
            MarkSpecialContainers(m_TargetContainers, true, true);
            m_TargetContainers = null;
        }

        private void but_UnmarkSpecialContainer_ItemClick(object sender, ItemClickEventArgs e)
        {
            MarkSpecialContainers(m_TargetContainers, false, true);
            m_TargetContainers = null;
        }

        /// <summary>
        /// Marks and unmarks containers as special.
        /// </summary>
        /// <param name="targetContainers">Containers to mark/unmark.</param>
        /// <param name="special">true if container is to be marked as special.</param>
        /// <param name="showResult">True if result of call is to be shown to the user.</param>
        public void MarkSpecialContainers(List<IReeferContainer> targetContainers, bool special, bool showResult)
        {
            MarkSpecialContainers(targetContainers, special, showResult, this);
        }


        /// <summary>
        /// Marks and unmarks containers as special.
        /// </summary>
        /// <param name="targetContainers">Containers to mark/unmark.</param>
        /// <param name="special">true if container is to be marked as special.</param>
        /// <param name="showResult">True if result of call is to be shown to the user.</param>
        /// <param name="caller"></param>
        public void MarkSpecialContainers(List<IReeferContainer> targetContainers, bool special, bool showResult, Control caller)
        {
            IReeferContainerBroker reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            IRcEventLogBroker rcEvLogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();

            // ids collects ContainerID strings for the broker, and concount collects the Guid, ID
            // and location needed for one event log entry per container.
            List<string> ids = new List<string>();
            List<contInfo> concount = new List<contInfo>();
            contInfo myContInfo = default(contInfo);

            // Only containers whose flag differs from special are collected, so containers already
            // in the wanted state are neither sent nor logged.
            foreach (IReeferContainer cont in targetContainers)
                if (cont.IsSpecialReefer != special)
                {
                    ids.Add(cont.ContainerID);

                    myContInfo.Id = cont.Id;
                    myContInfo.containerID = cont.ContainerID;
                    // The location is fetched per container before the broker call and is later
                    // used in its log entry.
                    myContInfo.location = rcEvLogBroker.GetLocationForEvent(cont);

                    concount.Add(myContInfo);
                }

            // When nothing needs changing, which includes an empty list, the combined message is
            // shown and no permission check is made.
            if (ids.Count > 0)
            {
                RcUserActionIDs uaId = (special) 
                    ? RcUserActionIDs.SelectSpecialReefer 
                    : RcUserActionIDs.DeselectSpecialReefer;

                // The permission asked for depends on the direction: selecting or deselecting a
                // special reefer.
                if (!UserAuthenticationMonitor.IsCurrentUserAllowed(uaId, caller)) return;

                int changed = reeferBroker.MarkContainerSpecial(ids, special);

                // Compares the number of containers collected with the number the broker reports
                // as changed. A mismatch only shows a message; logging still goes ahead for every
                // collected container.
                if (concount.Count != changed) MessageBox.Show("Special reefer selection count mismatch");

                RcUserActionIDs eventType =
                    (!special) ? RcUserActionIDs.DeselectSpecialReefer : RcUserActionIDs.SelectSpecialReefer;

                // Writes one event per collected container, with its own Guid, ContainerID and
                // location.
                foreach (contInfo id in concount)
                {
                    rcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(eventType, "", "", "",
                        id.Id, id.containerID, id.location, ValrerenForm.CurrentUser.Name));
                }

                if (showResult)
                {
                    string contWord;
                    if (changed == 1)
                        contWord = Translator.Translate("container");
                    else
                        contWord = Translator.Translate("containers");

                    string message;
                    if (special)
                        message = contWord + Translator.Translate(" marked as 'Special reefer'.");
                    else
                        message = contWord + Translator.Translate(" unmarked as 'Special reefer'.");

                    // Example: changed = 2 and special = true gives "2 containers marked as
                    // 'Special reefer'." The translated fragment supplies its own leading space.
                    message = changed.ToString() + " " + message;

                    string caption = Translator.Translate("Mark/Unmark containers");

                    MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
                MessageBox.Show(Translator.Translate("No containers selected, or \"Special\" already OK"));
        }

        #endregion



        /// <summary>
        /// Works only when exactly one container is targeted; otherwise the click does nothing and
        /// the list is left as it is.
        /// </summary>
        private void but_AcknowledgeContainerAlarms_ItemClick(object sender, ItemClickEventArgs e)
        {

            if (m_TargetContainers != null && m_TargetContainers.Count == 1)
            {
                IReeferContainer cont = m_TargetContainers[0];

                IAlarmBroker alarmBroker = controller_.GetBroker<IAlarmBroker, IAlarm>();
                // Fetches the full alarm list from the broker and keeps only the alarms whose Id
                // is in the container's Alarms collection.
                IBusinessObjectList<IAlarm> aList = (IBusinessObjectList<IAlarm>)controller_.GetBrokerObjects<IAlarmBroker, IAlarm>();
                List<Guid> alarmIds = new List<Guid>();

                string mBoxString = Translator.Translate("Unacked alarms on ") +
                                    cont.ContainerID + ":\n\n";

                // The list is read while the SmartMonitor lock is held. The lock is released at
                // the end of the using block, before the permission check and the dialog.
                using (IDisposable actAlarm = SmartMonitor.Lock(aList))
                {

                    foreach (IAlarm alarm in aList)
                    {
                        // An alarm is offered only when it belongs to this container, is still in
                        // alarm and is not acknowledged.
                        if (cont.Alarms.Contains(alarm.Id) && alarm.InAlarm && (!alarm.IsAcked))
                        {
                            mBoxString += "\"" + alarm.AlarmText + "\"\n";
                            alarmIds.Add(alarm.Id);
                        }
                    }
                }

                if (alarmIds.Count > 0)
                {
                    // Permission is checked only when there is something to acknowledge. The "No
                    // alarms" message needs no permission.
                    if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.AcknowledgeAlarm, this)) return;

                    mBoxString += Translator.Translate("\nAcknowledge?");

                    if (MessageBox.Show(mBoxString, Translator.Translate("Acknowledge alarms"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        alarmBroker.AcknowledgeAlarms(alarmIds, ValrerenForm.CurrentUser);
                }
                else
                    MessageBox.Show(Translator.Translate("No alarms to acknowledge."), Translator.Translate("Acknowledge alarms"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Cleared whether the user confirmed, declined or had nothing to acknowledge.
                m_TargetContainers = null;

            }
        }

        /// <summary>
        /// Uses the broker's active XML log for the single targeted container. An empty string
        /// means there is no history; otherwise a trend window owned by this view is shown.
        /// </summary>
        private void but_ShowHistoricData_ItemClick(object sender, ItemClickEventArgs e)
        {

            if (m_TargetContainers != null && m_TargetContainers.Count == 1)
            {
                string contID = m_TargetContainers[0].ContainerID;
                IReeferContainerBroker reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
                string logResult = reeferBroker.GetActiveXMLLog(contID);

                if (logResult.Length > 0)
                {
                    BelnoRen.Views.Trend.ContainerTrend trend =
                        new BelnoRen.Views.Trend.ContainerTrend(logResult, true);

                    trend.Show(this);
                }
                else
                    MessageBox.Show(Translator.Translate("No historic data available"),
                        Translator.Translate("History for container " + contID),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same lookup as the graph handler, but the log is shown in the table view instead of the
        /// trend window.
        /// </summary>
        private void but_ShowHistoricDataTable_ItemClick(object sender, ItemClickEventArgs e)
        {

            if (m_TargetContainers != null && m_TargetContainers.Count == 1)
            {
                string contID = m_TargetContainers[0].ContainerID;
                IReeferContainerBroker reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
                string logResult = reeferBroker.GetActiveXMLLog(contID);

                if (logResult.Length > 0)
                {
                    BelnoRen.Views.TempLog.TempLogView tlv =
                        new BelnoRen.Views.TempLog.TempLogView(logResult);

                    tlv.Show(this);
                }
                else
                    MessageBox.Show(Translator.Translate("No historic data available"),
                        Translator.Translate("History for container " + contID),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Needs both the RDC object and at least one target container; if either is missing, a
        /// warning is shown. Unlike the other handlers, it does not clear m_TargetContainers.
        /// </summary>
        private void but_MakeRDClist_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_RDCmainObject != null && m_TargetContainers != null && m_TargetContainers.Count > 0)
            {
                MyIDList idList = new MyIDList();

                foreach (IReeferContainer cont in m_TargetContainers)
                    idList.Add(cont.ContainerID);

                m_RDCmainObject.CreateListOfIDs(idList);   
            }
            else
                MessageBox.Show(Translator.Translate("The RDC list could not be created."), Translator.Translate("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);       
        }


        private void but_Refresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_TargetContainers != null && m_TargetContainers.Count == 1)
            {
                // Refresh polls without a confirmation dialog because AskConfirm is false.
                MakeQuickPoll(m_TargetContainers[0], false);
            }
        }


        /// <summary>
        /// Always use this function to do quick polling.
        /// </summary>
        /// <param name="TheReefer"></param>
        /// <param name="AskConfirm"></param>
        public void MakeQuickPoll(IReeferContainer TheReefer, bool AskConfirm)
        {
            MakeQuickPoll(TheReefer, AskConfirm, this);
        }

        /// <summary>
        /// Always use this function to do quick polling.
        /// </summary>
        /// <param name="TheReefer"></param>
        /// <param name="AskConfirm"></param>
        /// <param name="caller"></param>
        public void MakeQuickPoll(IReeferContainer TheReefer, bool AskConfirm, Control caller)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.RefreshContainerData, caller)) return;

            IConfirmCommand myCOnfirmer = null;

            // When no confirmation is wanted, the command gets a null confirmer.
            if (AskConfirm)
                myCOnfirmer = new BelnoRen.Views.CommandStatusView.CommandConfirmation();

            ICommandable reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            QuickPollBrokerCommand com = new QuickPollBrokerCommand(reeferBroker, TheReefer, ValrerenForm.CurrentUser.Name, myCOnfirmer);

            // The flag is set before the command starts. It is reset only when ConfirmAndCarryOut
            // returns false (busy or declined), so it stays true after a poll has been executed.
            m_QuickPollStarted = true;

            if (!ConfirmAndCarryOut(com, true, true))
                m_QuickPollStarted = false;
        }


        private void but_ChangeSetpoint_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_TargetContainers != null && m_TargetContainers.Count == 1)
            {
                IReeferContainer rc = m_TargetContainers[0];

                // The old setpoint defaults to NoSetpoint. DeepFrozenTemp is preferred, and
                // RemoteTemperature is used when that data point is absent.
                double oldSp = SetpointEntryForm.NoSetpoint;
                IDataPoint datap = rc.GetDataPoint(ContainerDataPoint.DeepFrozenTemp);

                if (datap == null) datap = rc.GetDataPoint(ContainerDataPoint.RemoteTemperature);

                if (datap != null)
                {
                    // The value is used only when its state is AccurateData or
                    // ConsiderableAccurateData, and it is cast straight to double.
                    if (datap.State == ErrorState.AccurateData || datap.State == ErrorState.ConsiderableAccurateData)
                        oldSp = (double)datap.ObjectValue;
                }

                double newSp = SetpointEntryForm.GetNewSetpoint(oldSp, rc.ContainerID);

                // When the form returns NoSetpoint, no command is sent.
                if (newSp != SetpointEntryForm.NoSetpoint) 
                    MakeTempSPchange(m_TargetContainers[0], newSp, true);
                
            }
        }

        /// <summary>
        /// Unlike quick poll and defrost, this method has no caller overload; the permission check
        /// always uses this view.
        /// </summary>
        public void MakeTempSPchange(IReeferContainer TheReefer, double NewSP, bool AskConfirm)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ChangeSetpoint, this)) return;

            IConfirmCommand myCOnfirmer = null;

            if (AskConfirm)
                myCOnfirmer = new BelnoRen.Views.CommandStatusView.CommandConfirmation();

            ICommandable reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            ChangeSetpointBrokerCommand com = new ChangeSetpointBrokerCommand(reeferBroker, TheReefer, NewSP, ValrerenForm.CurrentUser.Name, myCOnfirmer);

            ConfirmAndCarryOut(com, true, true);
        }

        private void butStartDefrost_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_TargetContainers != null && m_TargetContainers.Count == 1)
            {
                MakeStartDefrost(m_TargetContainers[0], true);
            }
        }

        public void MakeStartDefrost(IReeferContainer TheReefer, bool AskConfirm)
        {
            MakeStartDefrost(TheReefer, AskConfirm, this);
        }

        /// <summary>
        /// Same pattern as quick poll: permission check, optional confirmer, then a defrost command
        /// through ConfirmAndCarryOut.
        /// </summary>
        public void MakeStartDefrost(IReeferContainer TheReefer, bool AskConfirm, Control caller)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.StartDefrost, caller)) return;

            IConfirmCommand myCOnfirmer = null;

            if (AskConfirm)
                myCOnfirmer = new BelnoRen.Views.CommandStatusView.CommandConfirmation();

            ICommandable reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            StartDefrostBrokerCommand com = new StartDefrostBrokerCommand(reeferBroker, TheReefer, ValrerenForm.CurrentUser.Name, myCOnfirmer);

            ConfirmAndCarryOut(com, true, true);
        }

        /// <summary>
        /// Checks permission, then shows a modal dialog prefilled with the current ID. If the
        /// dialog returns an empty NewID, nothing is sent.
        /// </summary>
        public void MakeContainerIDchange(IReeferContainer theReefer, bool askConfirm)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ChangeContainerID, this)) return;

            ContainerIDEntryForm cForm = new ContainerIDEntryForm();
            cForm.OldID = theReefer.ContainerID;
            cForm.ShowDialog(this);

            string newID = cForm.NewID;

            if (!newID.Equals(string.Empty))
            {
                IConfirmCommand myCOnfirmer = null;

                if (askConfirm)
                    myCOnfirmer = new BelnoRen.Views.CommandStatusView.CommandConfirmation();

                ICommandable reeferBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
                ChangeContainerIDBrokerCommand com = new ChangeContainerIDBrokerCommand(reeferBroker, theReefer, newID, ValrerenForm.CurrentUser.Name, myCOnfirmer);

                ConfirmAndCarryOut(com, true, true);
            }
        }

        /// <summary>
        /// Confirms to user and issues the command.
        /// </summary>
        /// <param name="command">Command to carry out.</param>
        /// <param name="showCommandStatusWindow">Show command status window after confirm.</param>
        /// <param name="showSuccessMessage">Display success message after command is carried out.</param>
        /// <returns>true on success. False otherwise.</returns>
        private bool ConfirmAndCarryOut(BrokerCommand command, bool showCommandStatusWindow,
            bool showSuccessMessage)
        {
            // Compares the status string with the enum's name. While another command is running,
            // it returns false before any confirmation.
            if (m_Statistics.CurrentCommandStatus == CommandStatus.BusyWithOtherCommand.ToString())
            {
                MessageBox.Show(Translator.Translate("System is currently busy with another operation. Try again later."),
                    Translator.Translate("Error"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // After confirmation, the status window is set up before Execute is called. The method
            // returns true once Execute returns.
            if (command.Confirm())
            {
                ShowCommandStatusWindow(showCommandStatusWindow, showSuccessMessage);

                command.Execute();
                return true;
            }
            else
            {
                // The cancel message takes the target container ID from the command's request
                // parameters, read as ContainerCommandParams.
                MessageBox.Show("\"" + command.Description + "\" on " + (command.Request.Params as ContainerCommandParams).TargetContainerID
                    + "\":\n\n" + Translator.Translate("Operation has been canceled."),
                    Translator.Translate("Operation canceled"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
        }

        #endregion
    }
}
