/*
 * Drives the main monitor's status feedback, printing, language switching and help-file layout. A
 * periodic alarm-flash call fans out to child views, the static `AlarmFlashEvent` subscribers and
 * the side panel. The side panel's planning, LGPRS and live-communication indicators are rebuilt
 * from `m_Statistics`, settings and alarm lists. The command status window is kept in
 * `m_CurrentCommand`, which is reused while open and cleared when it closes. Help `.chm` files are
 * moved between a culture folder and its `AllFiles` stash according to enabled options. Clicks on
 * any hooked WinForms or hosted WPF control are forwarded to the container search control.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using BaseMonitorWpfLibrary;
using ContainerPlanModel;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using ALVITIA.Valreren6.Business;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Business.Interfaces;
using Valreren.Domain.DataInterChange.RDCclient;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.LoadData.GenericCsvReader;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Domain.TechnicalServices.UserTasksClient;
using Valreren.Foundation;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Graphics;
using Valreren.ModelViewController;
using Valreren.Translation;
using Valreren.Utilities;
using BelnoRen.Printing;
using BelnoRen.Views.ContainerDetails2;
using BelnoRen.Views.PlanningDataView;
using BelnoRen.Views.UpdateCheck;
using WpfContainerPlan;
using Microsoft.VisualBasic;
using DevExpress.XtraBars.Docking;
using System.ComponentModel;

namespace BelnoRen.Views
{
    public partial class BaseMonitor : MVCViewBase, IContainerActionHandler, IPrintable
    {
        /// <summary>
        /// Reuses the open command window when one exists and only makes it visible. Otherwise it
        /// creates a window owned by this monitor and subscribes to its close and abort events.
        /// When `showWhileWorking` is false the window is still created and shown, then hidden
        /// straight away, so it exists before any command output arrives.
        /// </summary>
        public void ShowCommandStatusWindow(bool showWhileWorking, bool showSuccessMessage)//Monitor is multi instance so a static utility function will not work.
        {
            if (m_CurrentCommand != null)
                m_CurrentCommand.Visible = true;
            else
            {
                m_CurrentCommand = new BelnoRen.Views.CommandStatusView.CommandStatusView(showWhileWorking, showSuccessMessage, this);
                m_CurrentCommand.Show(this);
                if (!showWhileWorking)
                    m_CurrentCommand.Visible = false;
                m_CurrentCommand.FormClosed += new FormClosedEventHandler(m_CurrentCommand_FormClosed);
                m_CurrentCommand.AbortRequest += new EventHandler(m_CurrentCommand_AbortRequest);
            }
        }

        /// <summary>
        /// Asks the reefer container broker to cancel with `Guid.Empty` rather than a specific
        /// command id. Any exception is swallowed, so an abort click never raises an error in the
        /// UI.
        /// </summary>
        void m_CurrentCommand_AbortRequest(object sender, EventArgs e)
        {
            ICommandable irc = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            try
            {
                irc.CancelCommand(Guid.Empty);
            }
            catch
            { }
        }

        /// <summary>
        /// Unsubscribes both handlers and clears `m_CurrentCommand`, so the next
        /// `ShowCommandStatusWindow` call builds a fresh window instead of touching a closed one.
        /// Focus then returns to the monitor.
        /// </summary>
        void m_CurrentCommand_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_CurrentCommand.FormClosed -= new FormClosedEventHandler(m_CurrentCommand_FormClosed);
            m_CurrentCommand.AbortRequest -= new EventHandler(m_CurrentCommand_AbortRequest);
            m_CurrentCommand = null;
            this.Focus();
        }

        /// <summary>
        /// The base translation runs first, then a forced status refresh and a planning indicator
        /// rebuild, so indicator texts are regenerated under the new culture.
        /// </summary>
        protected override void LanguageChanged()
        {
            base.LanguageChanged();

            // Remaining phrases not automatically translated by the XtraGridView feature.....
            UpdateStatusIndications(true);

            UpdatePlanningIndicator();
        }

        /// <summary>
        /// `nextCulture` is a culture name compared against the current UI culture, and
        /// `nextLanguage` is only used in the message text. On a confirmed change the culture name
        /// is written to `StartLanguage.txt` in the application base directory and the application
        /// is restarted. `UpdateLanguageMenu` runs on every path, including cancel, so the check
        /// marks always match the culture actually in use.
        /// </summary>
        private void SetNextLanguage(string nextCulture, string nextLanguage)
        {
            if (nextCulture == Thread.CurrentThread.CurrentUICulture.Name)
                System.Windows.Forms.MessageBox.Show(Translator.Translate("Language is already set to ") + nextLanguage,
                                Translator.Translate("Language change"),
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                if (System.Windows.Forms.MessageBox.Show(Translator.Translate("BelnoRen will now restart using the new language"),
                                    Translator.Translate("Language change"),
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // Set only on the confirmed path, before the culture file is written and the
                    // restart is requested.
                    ValrerenForm.AllowClose = true;
                    // assume Culture is a string which contains the string "da" or "en" or other translation codes
                    string fileLoc = System.AppDomain.CurrentDomain.BaseDirectory + @"\StartLanguage.txt";

                    // `File.CreateText` overwrites any existing file, so the file holds just the
                    // single culture line written below.
                    System.IO.StreamWriter myFile = System.IO.File.CreateText(fileLoc);
                    // This text is added only once to the file.
                    myFile.WriteLine(nextCulture);

                    // The writer is flushed and closed before the restart, so the culture line is
                    // on disk when the restarted process reads the file.
                    myFile.Flush();
                    myFile.Close();

                    myFile.Dispose();

                    // Restart the applikation
                    ApplicationControl.ApplicationRestart();
                }
            }
            UpdateLanguageMenu();
        }

        private void LanguageChange_ItemClick(ItemClickEventArgs e)
        {            
            // Check that the user have the required authorisation
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ChangeUIlanguage, this))
                return;

            // The menu item's `Description` carries the culture name, for example "en", and its
            // `Caption` carries the display name shown to the user.
            SetNextLanguage((e.Item as BarCheckItem).Description, (e.Item as BarCheckItem).Caption);
        }

        /// <summary>
        /// An item is checked only when its `Description` equals the current UI culture name, so at
        /// most one of the three items ends up checked, and none if the active culture matches no
        /// item.
        /// </summary>
        private void UpdateLanguageMenu()
        {
            // Update check states of the language menu items to fit with the actual culture selection
            iLanguageMenu_English1.Checked = iLanguageMenu_English1.Description == Thread.CurrentThread.CurrentUICulture.Name;
            iLanguageMenu_Danish1.Checked  = iLanguageMenu_Danish1.Description  == Thread.CurrentThread.CurrentUICulture.Name;
            iLanguageMenu_German.Checked   = iLanguageMenu_German.Description == Thread.CurrentThread.CurrentUICulture.Name;
        }

        /// <summary>
        /// Only when alarms exist does the flash reach the static subscribers, the pictures in both
        /// split panels and the container details view. The at-a-glance form, the RDC object and
        /// the side panel are called on every tick regardless of alarm count. For the side panel,
        /// the flag is true only when the flash colour is red.
        /// </summary>
        protected override void AlarmFlashInternal(Color flashColor)
        {
            if (m_Statistics != null && m_Statistics.NoOfAlarms > 0)
            {
                // Let all the MDI sub-views flash.
                EventHandler<AlarmFlashEventArgs> lEd = em;
                if (lEd != null)
                    lEd(this, new AlarmFlashEventArgs(flashColor));

                // Flash also in all the spawned views not embedded in this one.

                PictureUCbase lPictUC1 = TryGetPicture(splitMainWindow.Panel1);
                if (lPictUC1 != null)
                    lPictUC1.AlarmFlashInternal(flashColor);
                PictureUCbase lPictUC2 = TryGetPicture(splitMainWindow.Panel2);
                if (lPictUC2 != null)
                    lPictUC2.AlarmFlashInternal(flashColor);
                
                // The container details view is flashed separately because it is not part of
                // either split panel.
                if(m_ContainerDetails != null)
                    m_ContainerDetails.AlarmFlashInternal(flashColor); 
            }
            if (AtAGlanceFormAsIAlarmFlash != null)
                AtAGlanceFormAsIAlarmFlash.AlarmFlash(flashColor);

            // Rides on this periodic call to drive the RDC object's per-second work, independent
            // of alarms.
            if (m_RDCmainObject != null)
                m_RDCmainObject.OnceAsecond();

            sidePanelControl1.OnceAsecond(flashColor == Color.Red);
        }

        /// <summary>
        /// Static backing delegate, shared by every monitor instance, so each subscriber is
        /// notified by whichever monitor flashes.
        /// </summary>
        private static EventHandler<AlarmFlashEventArgs> em;

        /// <summary>
        /// Declared `new` and static, so it hides any inherited event of the same name;
        /// subscriptions go straight into the shared `em` delegate.
        /// </summary>
        public new static event EventHandler<AlarmFlashEventArgs> AlarmFlashEvent
        {
            add { em += value; }
            remove { em -= value; }
        }

        #region IPrintable Members

        public override bool CanPrint()
        {
            return true;
        }

        /// <summary>
        /// Falls back to the base print when neither split panel holds a picture, or when only
        /// panel 1 holds the container plan. Otherwise the captions of every non-container-plan
        /// picture are collected. One caption prints that picture directly; any other count,
        /// including zero, opens the selection dialog. Example: panel 1 shows the container plan
        /// and panel 2 a chart, so one caption is gathered and only panel 2 prints.
        /// </summary>
        public override void Print()
        {
            PictureUCbase lPicture1 = TryGetPicture(splitMainWindow.Panel1);
            PictureUCbase lPicture2 = TryGetPicture(splitMainWindow.Panel2);
            if (lPicture1 == null && lPicture2 == null)
                base.Print();
            else if (lPicture1 != null && lPicture2 == null && lPicture1.MyUniqueName.Equals(c_ContainerPlan))
                base.Print();
            else
            {
                List<string> pictureTitels = new List<string>();
                if (lPicture1 != null && !lPicture1.MyUniqueName.Equals(c_ContainerPlan))
                    pictureTitels.Add(lPicture1.GetViewCaption());
                if (lPicture2 != null && !lPicture2.MyUniqueName.Equals(c_ContainerPlan))
                    pictureTitels.Add(lPicture2.GetViewCaption());
                if (pictureTitels.Count == 1)
                {
                    // The picture is identified by caption because only captions were gathered
                    // into the list.
                    if(lPicture1 != null && lPicture1.GetViewCaption().Equals(pictureTitels[0]))
                        lPicture1.PrintMe();
                    else if (lPicture2 != null && lPicture2.GetViewCaption().Equals(pictureTitels[0]))
                        lPicture2.PrintMe();
                }
                else
                {
                    // The handler is attached only for the lifetime of this modal dialog and
                    // removed once `ShowDialog` returns, so repeated prints never stack handlers.
                    SubPictureSelect sps = new SubPictureSelect(pictureTitels, Translator.Translate("Please select which picture to print"));
                    sps.SubPictureSelectEvent += new EventHandler<SubPictureSelectEventArgs>(sps_SubPictureSelectEvent);
                    sps.ShowDialog(this);
                    sps.SubPictureSelectEvent -= new EventHandler<SubPictureSelectEventArgs>(sps_SubPictureSelectEvent);
                }
            }
        }

        /// <summary>
        /// Pictures are looked up again rather than captured from `Print`, and they are matched on
        /// the chosen caption. If both panels share a caption, panel 1 wins.
        /// </summary>
        void sps_SubPictureSelectEvent(object sender, SubPictureSelectEventArgs e)
        {
            PictureUCbase lPicture1 = TryGetPicture(splitMainWindow.Panel1);
            PictureUCbase lPicture2 = TryGetPicture(splitMainWindow.Panel2);
            if (lPicture1 != null && lPicture1.GetViewCaption().Equals(e.SelectedText))
                lPicture1.PrintMe();
            else if (lPicture2 != null && lPicture2.GetViewCaption().Equals(e.SelectedText))
                lPicture2.PrintMe();
        }

        #endregion

        /// <summary>
        /// Returns the search control's identifier only while it has focus. An empty string means
        /// no control-specific help context applies.
        /// </summary>
        protected override string GetF1control()
        {
            if(topPanelControl1.TheContainerSearchControl.HasFocus)
                return topPanelControl1.TheContainerSearchControl.ToString();

            return string.Empty;
        }

        /// <summary>
        /// With `checkNewFileOnly` set, the method returns early unless a plan file newer than both
        /// the last load and the last seen write time has appeared. A full run rebuilds both
        /// planning status objects from System-group alarms and the load-data job state, then
        /// pushes them to the side panel. Example: load at 10:00, file written 10:05, last seen
        /// 10:05. The quick check returns early, while a full run reports new data.
        /// </summary>
        private void UpdatePlanningIndicator(bool checkNewFileOnly = false)
        {
            bool isAnyPlannningAlarmActive         = false;
            bool allCorePlannningAlarmsAreAck      = true;
            bool isPlanningServerDownAlarmActive   = false;
            bool isAnyOnlinePlannningAlarmActive   = false;
            bool allOnlinePlannningAlarmsAreAck    = true;
            
            FileInfo curPlanFileInfo = null;
            bool newDataReceived = false;
            // The file check needs a non-blank name, an existing file and a load time other than
            // `DateTime.MinValue`. Otherwise `newDataReceived` stays false.
            string curPlanFileNameFull = PlanningDataLocalFileImportHandler.GetLastReadFile(m_Statistics.LoadDataStatus.FileName);
            if (!string.IsNullOrWhiteSpace(curPlanFileNameFull) && File.Exists(curPlanFileNameFull) && m_Statistics.LoadDataStatus.Time.CompareTo(DateTime.MinValue) != 0)
            {
                curPlanFileInfo = new FileInfo(curPlanFileNameFull);
                if (m_Statistics.LoadDataStatus.Time.CompareTo(curPlanFileInfo.LastWriteTimeUtc) < 0)
                {
                    // In the quick-check mode only a write time later than the recorded one counts
                    // as new. A full update always re-flags and records a file that is newer than
                    // the last load.
                    if (m_LastSeenNewPlanningDataFileTime.CompareTo(curPlanFileInfo.LastWriteTimeUtc) < 0 || !checkNewFileOnly)
                    {
                        m_LastSeenNewPlanningDataFileTime = curPlanFileInfo.LastWriteTimeUtc;
                        newDataReceived = true;
                    }
                }
            }

            // Skips the costlier alarm scan when the caller only wanted to detect a newly arrived
            // plan file.
            if (checkNewFileOnly && !newDataReceived)
                return;

            // Both acknowledge flags start true and turn false only for an active, unacknowledged
            // alarm, so inactive alarms never affect them.
            IBusinessObjectList<IAlarm> allAlarms = GetAllAlarms();
            foreach (IAlarm alarm in allAlarms)
            {
                if ((AlarmGroupEnum)alarm.Key.Group.Value != AlarmGroupEnum.System)
                    continue;

                // Alarms 6, 7, 13 and 14 in the System group feed the file-based indicator.
                // Alarm 7 also marks the planning server as down.
                if (alarm.Key.AlarmNo == 7 || alarm.Key.AlarmNo == 6 || alarm.Key.AlarmNo == 13 || alarm.Key.AlarmNo == 14)
                {
                    if (alarm.InAlarm)
                    {
                        isAnyPlannningAlarmActive = true;
                        if (alarm.Key.AlarmNo == 7)
                            isPlanningServerDownAlarmActive = true;

                        if (!alarm.IsAcked)
                            allCorePlannningAlarmsAreAck = false;
                    }
                }
                else if (alarm.Key.AlarmNo == 3 || (alarm.Key.AlarmNo == 0 && alarm.OwnerName == "Planning System"))
                {
                    if (alarm.InAlarm)
                    {
                        isAnyOnlinePlannningAlarmActive = true;
                        if (alarm.Key.AlarmNo == 3)
                            isPlanningServerDownAlarmActive = true;

                        if (!alarm.IsAcked)
                            allOnlinePlannningAlarmsAreAck = false;
                    }
                }
            }
            // Fail maps to Bad, and NotStarted to Good. Done maps to Good unless the failure is
            // `FilenameTimeDateKeyIsUnprocessed`, which leaves `InformationNotAvailable`. Any
            // other job status also leaves `InformationNotAvailable`.
            StatusOfData lastPlanDataStatus = StatusOfData.InformationNotAvailable;
            if (m_Statistics.LoadDataStatus.JobStatus == LoadDataJobStatusEnum.Fail)
                lastPlanDataStatus = StatusOfData.Bad;
            else if (m_Statistics.LoadDataStatus.JobStatus == LoadDataJobStatusEnum.NotStarted)
                lastPlanDataStatus = StatusOfData.Good;
            else if (m_Statistics.LoadDataStatus.JobStatus == LoadDataJobStatusEnum.Done)
            {
                if (m_Statistics.LoadDataStatus.Failure != LoadDataJobFailure.FilenameTimeDateKeyIsUnprocessed)
                    lastPlanDataStatus = StatusOfData.Good;
            }

            // The server-up argument is the inverse of the down flag, which is set by alarm 7 or
            // alarm 3.
            m_LastPlanningSysStatusFileBased = new PlanningSysStatusFileBased
                                                (true,
                                                (m_Statistics.LoadDataStatus.JobStatus == LoadDataJobStatusEnum.Running),
                                                 newDataReceived,
                                                 curPlanFileNameFull,
                                                 true,
                                                 m_Settings.LoadDataParams.Active,
                                                 (!isPlanningServerDownAlarmActive),
                                                 m_Statistics.LoadDataStatus.Time,
                                                 isAnyPlannningAlarmActive,
                                                 allCorePlannningAlarmsAreAck,
                                                 lastPlanDataStatus);

            // The online status carries no data time or data status of its own, so it is fixed to
            // `DateTime.MinValue` and `InformationNotAvailable`.
            m_LastPlanningSysStatusOnlineType = new PlanningSysStatusOnlineType
                                                (m_Settings.TerminalServerSettings.ServerEnabled,
                                                 m_Settings.TerminalServerSettings.ServerEnabled,
                                                 m_Statistics.PlanningSystemConnected,
                                                 DateTime.MinValue,
                                                 isAnyOnlinePlannningAlarmActive,
                                                 allOnlinePlannningAlarmsAreAck,
                                                 StatusOfData.InformationNotAvailable);
            sidePanelControl1.UpdatePlanningDataStatus(m_LastPlanningSysStatusFileBased, m_LastPlanningSysStatusOnlineType, null);
        }

        /// <summary>
        /// While the command status is not Idle, the last slave is shown, the LGPRS display is
        /// reset if an LGPRS command was in progress, and the quick-poll flag is cleared. While
        /// Idle, the current command is shown either on the LGPRS element, when routed over LGPRS,
        /// or as the communicating container. The in-progress flag set here is what links the two
        /// branches.
        /// </summary>
        private void UpdateLiveIndicator()
        {
            if (m_Statistics.CurrentCommandStatus != CommandStatus.Idle.ToString())
            {
                string currentName = m_Statistics.LastSlave;
                // With four-pole monitoring, a name starting with LOSU (any case) that equals an
                // FMM's pseudo-container id is shown as "FMM " plus the text after the first four
                // characters. For example "LOSU0012" becomes "FMM 0012".
                if (m_SettingsBroker.OptionEnabled(ConfigOptions.FourPoleMonitoring) && currentName.ToUpper().StartsWith("LOSU"))
                {
                    IFourpoleBroker broker = controller_.GetBroker<IFourpoleBroker, IFMM_RMLNode>();
                    IEnumerable<IFMM_RMLNode> allFMMs = broker.GetAll();
                    foreach (IFMM_RMLNode fmm in allFMMs)
                    {
                        if (!string.IsNullOrWhiteSpace(fmm.MyPseudoContainersID) && currentName.Equals(fmm.MyPseudoContainersID))
                        {
                            currentName = "FMM " + currentName.Substring(4);
                            break;
                        }
                    }
                }

                // Update the sidebar
                sidePanelControl1.UpdateLastCommunicatingContainer(Translator.Translate("Last: ") + currentName, false);

                // Runs once per LGPRS command: the flag is cleared here after resetting the
                // display. A read is hastened only if a quick poll was started meanwhile.
                if (m_LGPRScommandInProgress)
                {
                    sidePanelControl1.UpdateLGPRSstatus(new LGPRSdisplayStatus("", true));
                    m_LGPRScommandInProgress = false;
                    if (m_QuickPollStarted)
                    {
                        ILGPRSbroker lgprs = controller_.GetBroker<ILGPRSbroker, ILGPRSnode>();
                        lgprs.HastenT33read();
                    }
                }

                m_QuickPollStarted = false;
            }
            else
            {
                // Setting the flag here makes the next non-Idle update reset the LGPRS display.
                if (m_Statistics.CurrentCommandRouting == CommandRouting.LGPRS.ToString())
                {
                    m_LGPRScommandInProgress = true;
                    sidePanelControl1.UpdateLGPRSstatus(new LGPRSdisplayStatus(m_Statistics.CurrentCommand, isEmprical: false));
                }
                else
                    // Update the sidebar
                    sidePanelControl1.UpdateLastCommunicatingContainer(m_Statistics.CurrentCommand, true);
            }
        }

        /// <summary>
        /// Does nothing while disconnected. The window flash is changed only when forced or when
        /// either cached alarm count differs. It flashes while unacknowledged alarms exist, so
        /// dropping from 2 unacknowledged to 0 stops the flash.
        /// </summary>
        private void UpdateStatusIndications(bool bForceUpdate)
        {
            if (IsConnected)
            {
                if (bForceUpdate || nLastAlarmsCount != m_Statistics.NoOfAlarms || nLastUnackedCount != m_Statistics.NoOfUnackedAlarms)
                {
                    nLastAlarmsCount = m_Statistics.NoOfAlarms;
                    nLastUnackedCount = m_Statistics.NoOfUnackedAlarms;

                    if (m_Statistics.NoOfUnackedAlarms > 0)
                        FlashWindow.StartFlash(Handle);
                    else
                        FlashWindow.StopFlash(Handle);
                }
            }
        }

        /// <summary>
        /// Every property change on the tracked LGPRS node rebuilds the whole indicator.
        /// </summary>
        void m_LGPRSnode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateLGPRSindicator();
        }
        /// <summary>
        /// This updates the LGPRS light on the sidepanel.
        /// </summary>
        private void UpdateLGPRSindicator()
        {
            // The first call with at least one LGPRS node performs a one-time setup: it adds the
            // side-panel element, sets the menu caption, registers the extended list layout and
            // filter, keeps the first node and subscribes to its changes. Without nodes the method
            // returns and setup is retried on the next call.
            if (m_LGPRSnode == null)
            {
                IBusinessObjectList bol = controller_.GetBrokerObjects<ILGPRSbroker, ILGPRSnode>();
                if (bol.Count == 0)
                    return;

                sidePanelControl1.AddSidePanelLGPRSelement();

                iViewsMenu_CommunicationStatistics.Caption = "Communication statistics";
                ContainerSummaryGrid.PrepreparedLayoutNames.Add("___CMN_extended_list");
                // The filter keeps only rows that have an LGPRS last-updated diagnostic value.
                ContainerSummaryGrid.PrepreparedLayoutFilters.Add("___CMN_extended_list", "[Generic_Diagnostic_LastUpdated_LGPRS] Is Not Null");
                m_LGPRSnode = (ILGPRSnode)bol[0];
                m_LGPRSnode.PropertyChanged += new PropertyChangedEventHandler(m_LGPRSnode_PropertyChanged);
            }

            LGPRSdisplayStatus lgprsIndicatorStatus = new LGPRSdisplayStatus();
            // The acknowledge state is set only when alarms exist, and is acknowledged only when
            // no alarm is unacknowledged.
            if (m_LGPRSnode.Alarms.Count > 0)
            {
                lgprsIndicatorStatus.IsInAlarm = true;
                lgprsIndicatorStatus.IsAcknowledged = (m_LGPRSnode.UnackedAlarms == 0);
            }
            lgprsIndicatorStatus.IsActive = (m_LGPRSnode.LGPRSstatus == LGPRSstates.Active);
            // Each connection flag is false only in its own error state, so an inactive node still
            // reports both links as connected.
            lgprsIndicatorStatus.CMNconnected = (!(m_LGPRSnode.LGPRSstatus == LGPRSstates.CMNinError));
            lgprsIndicatorStatus.LGMSconnected = (!(m_LGPRSnode.LGPRSstatus == LGPRSstates.LGMSinError));
            lgprsIndicatorStatus.LastContainer = m_LGPRSnode.LastContainer;
            lgprsIndicatorStatus.TimeSinceUpdate = m_LGPRSnode.TimeSinceActivity;

            sidePanelControl1.UpdateLGPRSstatus(lgprsIndicatorStatus);
        }

        /// <summary>
        /// Uses the help subfolder for the current UI culture, or the `DefaultCulture` app
        /// setting's folder when that is missing, and returns if neither exists. The `AllFiles`
        /// subfolder stashes optional `.chm` files. In demo mode every stashed file is copied out.
        /// Otherwise each optional file is shown or hidden per enabled option.
        /// </summary>
        private void OrganizeHelpFiles()
        {
            string helpPath = MainForm.ExecutingDir + @"\Help";
            string currentCulture = Thread.CurrentThread.CurrentUICulture.ToString();
            string fullPath = System.IO.Path.Combine(helpPath,currentCulture);
            if (!Directory.Exists(fullPath))
                fullPath = System.IO.Path.Combine(helpPath,ConfigurationManager.AppSettings.Get("DefaultCulture"));
            if (!Directory.Exists(fullPath))
                return;

            string allFilesPath = System.IO.Path.Combine(fullPath, "AllFiles");
            bool needToIterate = false;
            if (!Directory.Exists(allFilesPath))
            {
                Directory.CreateDirectory(allFilesPath);
                needToIterate=true;
            }
            // A freshly created stash is empty, so demo mode has nothing to copy and stops here.
            if (m_StatBroker.DemoMode && needToIterate)
                return;

            if (m_StatBroker.DemoMode)
            {
                string[] allLocalCHMs = Directory.GetFiles(allFilesPath, "*.chm", System.IO.SearchOption.TopDirectoryOnly);
                if (allLocalCHMs != null && allLocalCHMs.Length > 0)
                {
                    foreach (string currentFileOrigin in allLocalCHMs)
                    {
                        string currentFileDest = System.IO.Path.Combine(fullPath, System.IO.Path.GetFileName(currentFileOrigin));
                        // Existing help files are never overwritten in demo mode.
                        if (!File.Exists(currentFileDest))
                            File.Copy(currentFileOrigin, currentFileDest);
                    }
                }
            }
            else /*  REAL (not demo) */
            {
                PlaceOptionalHelpFile(m_SettingsBroker.OptionEnabled(ConfigOptions.RelayCard), "DigitalIO", fullPath, allFilesPath);
                PlaceOptionalHelpFile(m_SettingsBroker.OptionEnabled(ConfigOptions.RDC), "RDCinVALREREN", fullPath, allFilesPath);
                PlaceOptionalHelpFile(m_SettingsBroker.OptionEnabled(ConfigOptions.ContainerPlan), "ContainerPlan", fullPath, allFilesPath);
                PlaceOptionalHelpFile(m_SettingsBroker.OptionEnabled(ConfigOptions.EmailNotification), "EmailNotification", fullPath, allFilesPath);
                // The planning help file needs both the planning data and the planning interface
                // options.
                PlaceOptionalHelpFile(m_SettingsBroker.OptionEnabled(ConfigOptions.PlanningData) &&
                                      m_SettingsBroker.OptionEnabled(ConfigOptions.PlanningInterface),
                                      "PlanningSystemInterface", fullPath, allFilesPath);

                PlaceOptionalHelpFile(m_SettingsBroker.OptionEnabled(ConfigOptions.FourPoleMonitoring), "FourpoleMonitoring", fullPath, allFilesPath);
            }
        }

        /// <summary>
        /// Finds a `.chm` whose name contains `searchText`, case-sensitively, first in the help
        /// folder, where the last match wins, then in the stash. An enabled option copies a stashed
        /// file into the help folder. A disabled option stashes the file if needed and deletes it
        /// from the help folder. Example: `X_DigitalIO.chm` exists only in the help folder and the
        /// option is off, so it is copied to `AllFiles` and then deleted. Enabling the option later
        /// copies it back.
        /// </summary>
        private void PlaceOptionalHelpFile(bool isEnabled, string searchText, string helpPath, string allFilesPath)
        {
            string[] allCHMs = Directory.GetFiles(helpPath, "*.chm", System.IO.SearchOption.TopDirectoryOnly);
            string[] allLocalCHMs = Directory.GetFiles(allFilesPath, "*.chm", System.IO.SearchOption.TopDirectoryOnly);
            string targetName = string.Empty;
            bool existIn = false;
            bool existInLocal = false;
            foreach (string currentFileOrigin in allCHMs)
            {
                if (System.IO.Path.GetFileName(currentFileOrigin).Contains(searchText))
                {
                    targetName = System.IO.Path.GetFileName(currentFileOrigin);
                    existIn = true;
                }
            }
            // When the target came from the help folder, this loop only re-checks whether it also
            // exists in the stash. It runs only if the stash holds at least one `.chm`.
            foreach (string currentFileOrigin in allLocalCHMs)
            {
                if (targetName.Equals(string.Empty))
                {
                    if (System.IO.Path.GetFileName(currentFileOrigin).Contains(searchText))
                    {
                        targetName = System.IO.Path.GetFileName(currentFileOrigin);
                        existInLocal = true;
                    }
                }
                else
                    existInLocal = File.Exists(System.IO.Path.Combine(allFilesPath, targetName));
            }

            if (targetName.Equals(string.Empty)) // not found file to fit in the if statement below
                return;

            if (isEnabled)
            {
                // A match in the help folder means the file is already visible, so nothing is
                // copied.
                if (existIn) //exist in directory monitoered by HTML help
                    return;

                File.Copy(System.IO.Path.Combine(allFilesPath, targetName), System.IO.Path.Combine(helpPath, targetName));
            }
            else
            {
                // The stash copy is made before deleting, so the file can be restored when the
                // option is enabled again.
                if (!existInLocal)
                    File.Copy(System.IO.Path.Combine(helpPath, targetName), System.IO.Path.Combine(allFilesPath, targetName));
                if (existIn)
                    File.Delete(System.IO.Path.Combine(helpPath, targetName));
            }
        }

        /// To be used for filenames only
        public static string RemoveInvalidCharacters(string strIn)
        {
            // Replace invalid characters with empty strings.
            return Regex.Replace(strIn, @"[^\w\@.-]", "");
        }



        /// <summary>
        /// Tries to keep child window inside the parent area.
        /// </summary>
        /// <param name="form">Child form</param>
        public static void CenterParentNonModal(System.Windows.Forms.Form form)
        {
            // Positions the form over the centre of the static `Instance` monitor. Each coordinate
            // is only bounded below at 10, with no upper bound. Example: `Instance` left 0, width
            // 800 and form width 1000 give 0 + 400 − 500 = −100, which is raised to 10.
            form.StartPosition = FormStartPosition.Manual;

            System.Drawing.Point p = new System.Drawing.Point();
            // Make the location of the tool window in the middle of this form roughly.
            p.X = Instance.Left + Instance.Width / 2 - form.Width / 2;
            if (p.X < 10)
                p.X = 10;
            p.Y = Instance.Top + Instance.Height / 2 - form.Height / 2;
            if (p.Y < 10)
                p.Y = 10;
            form.Location = p;
        }

        /// <summary>
        /// The target list is cleared after use, so a later task creation cannot reuse an old
        /// selection.
        /// </summary>
        private void but_CreateTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            CreateUserTask(m_TargetContainers);
            m_TargetContainers = null;
        }

        /// <summary>
        /// Gather strip data and show the task editor for this specific task
        /// </summary>
        /// <param name="targetContainers"></param>
        private void CreateUserTask(List<IReeferContainer> targetContainers)
        {
            // The task id and the server both come from `m_TemporaryUserTaskServer`, and the
            // editor opens modally over this monitor.
            TaskEditor taskEditor = new TaskEditor(m_TemporaryUserTaskServer.GetNextTaskId(), targetContainers, m_TemporaryUserTaskServer);
            taskEditor.ShowDialog(this);
        }

        private void SomeMainMenu_ItemClick(object sender, ItemClickEventArgs e)
        {
            SomeElementClicked(e.Item.Caption);
        }

        /// <summary>
        /// Every click route ends here, passing the search control a caption, a WPF item string or
        /// this monitor's runtime type name.
        /// </summary>
        public void SomeElementClicked(string who)
        {
            topPanelControl1.TheContainerSearchControl.BaseMonitorClicked(who);
        }

        private void BaseMonitor_Click(object sender, EventArgs e)
        {
            SomeElementClicked(GetType().ToString());
        }

        private void wpfControl_SomeItemClicked(object sender, SingleStringArgs e)
        {
            SomeElementClicked(e.TheString);
        }

        /// <summary>
        /// Recurses through the control tree, attaching a `MouseClick` handler to every WinForms
        /// control. For WPF hosts it hooks `MouseDown` on the hosted child instead, since WPF input
        /// does not raise the host's WinForms click. The host control itself gets no `MouseClick`
        /// handler.
        /// </summary>
        private void HookControl(Control controlToHook)
        {
            controlToHook.MouseClick += new System.Windows.Forms.MouseEventHandler(AllControlsMouseClick);

            // Inherit mouse clicks in WPF components in sidepanel etc.
            foreach (Control ctrl in controlToHook.Controls)
            {
                if (ctrl is System.Windows.Forms.Integration.ElementHost)
                {
                    System.Windows.Forms.Integration.ElementHost eh = ctrl as System.Windows.Forms.Integration.ElementHost;
                    eh.Child.MouseDown += new System.Windows.Input.MouseButtonEventHandler(Child_MouseDown);
                }
                else
                    HookControl(ctrl);
            }
        }

        void Child_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SomeElementClicked(GetType().ToString());
        }

        private void AllControlsMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        { SomeElementClicked(GetType().ToString()); }


        /// <summary>
        /// Copies every web service client from the broker into a typed list and passes it to the
        /// plug-in update notifier on each tick.
        /// </summary>
        private void PluginUpdateTimer_Tick(object sender, EventArgs e)
        {
            IBusinessObjectList bol = controller_.GetBrokerObjects<IWebServiceClientBroker, IWebServiceClient>();

            List<IWebServiceClient> list = new List<IWebServiceClient>();
            for (int i = 0; i < bol.Count; i++)
                list.Add(bol[i] as IWebServiceClient);
            PlugInsUpdateAvailableForm.NotifyPlugInUpdates(list);
        }

        #region Debug stuff

        /// <summary>
        /// Debug toggle. With no warning shown it fills the limitation text and dialog data, using
        /// the licensed maximum reefer count, and shows the warning. Otherwise it clears the
        /// warning.
        /// </summary>
        private void iDebugMenu_ToggleShowLimitationWarning_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (topPanelControl1.TheTopPanelWarningControl.WarningType == TopPanelWarningControl.WarningTypes.NoWarning)
            {
                topPanelControl1.TheTopPanelWarningControl.VeryShortWarningText = Translator.Translate("Limitation exceeded");
                topPanelControl1.TheTopPanelWarningControl.DialogData =
                    new OpenLimitationDialogEventArgs(
                        Translator.Translate("Too many online containers"),
                        LicenseLimIcons.Warning,
                        Translator.Translate("More than the licensed maximum number ") +
                        Translator.Translate("of simultaneously communicating containers, ") + " " + m_SettingsBroker.MaxNumberOfReefers + ",  " +
                        Translator.Translate("are connected at the moment."),
                        Translator.Translate("You need to inspect the extra containers manually."),
                        Translator.Translate("Note: It is possible to purchase a higher ") + Translator.Translate("number of containers, please refer to:"));
                topPanelControl1.TheTopPanelWarningControl.WarningType = TopPanelWarningControl.WarningTypes.Warning;
            }
            else
                topPanelControl1.TheTopPanelWarningControl.WarningType = TopPanelWarningControl.WarningTypes.NoWarning;
        }

        #endregion

        /// <summary>
        /// Reshowing the monitor closes any open at-a-glance form.
        /// </summary>
        private void BaseMonitor_VisibleChanged(object sender, EventArgs e)
        {
            // Close At a glance from when it was started with WindowToolbox, Default<-->AAG button
            if (Visible && AtAGlanceForm != null)
                AtAGlanceForm.Close();
        }

        /// <summary>
        /// Disposes designer components only on explicit disposal, then always defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
