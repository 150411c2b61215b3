/*
 * Handles events for the main monitor window: controls embedded in it, statistics and settings
 * changes, user log-on and preferences, keyboard shortcuts, closing, and the main menu. Changes to
 * monitored statistics, alarms and planning settings do not redraw the indicators directly. They
 * set "needs update" flags, which one Windows Forms timer then flushes, so a burst of changes
 * leads to few redraws. InitPropertiesPositiveLists builds that timer and the property-name lists,
 * so it must run before any statistics, alarm-list or settings event arrives. Many menu items open
 * dialogs modally with this form as owner, and several first check the current user's permission
 * through UserAuthenticationMonitor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Utilities;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Domain.TechnicalServices.RcEventLog;
using DevExpress.Printing;
using System.Reflection;
using Valreren.Remoting.Configuration;
using Valreren.Domain.TechnicalServices.DataInterchange;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using BelnoRen.Settings;
using Valreren.Framework.Business.Interfaces;
using System.Linq;
using Valreren.Framework.Business.IBroker;
using ALVITIA.Valreren6.Business;
using System.IO;

namespace BelnoRen.Views
{
    /// <summary>
    /// Win32 based MDI Parent
    /// </summary>
    public partial class BaseMonitor : MVCViewBase, WpfContainerPlan.IContainerActionHandler, BelnoRen.Printing.IPrintable
    {
        #region Event handlers (from controls embedded into this form)

        /// <summary>
        /// Unsubscribes and clears the field so the next request creates a new clock settings
        /// window instead of reusing a closed one.
        /// </summary>
        void m_ClockSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_ClockSettings.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(m_ClockSettings_FormClosed);
            m_ClockSettings = null;
        }
        /// <summary>
        /// Acts on an option chosen in the side panel's planning-system drop-down. Does nothing
        /// until a file-based planning status has been received.
        /// </summary>
        private void sidePanelControl1_LaunchPlanningDataView(object sender, BaseMonitorWpfLibrary.LaunchPlanningDataViewEventArgs e)
        {
            if ( m_LastPlanningSysStatusFileBased == null) {
                return;
            }
            // The cursor position is read on entry, before any permission check, so the action
            // form later opens at the point where the option was chosen.
            Point mousePosition = Cursor.Position;
            // Only the three planning-system actions need a permission, each with its own action
            // ID. Opening the data view or its setup goes through without a check.
            switch ( e.SelectedOption) {
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.ReadPlanFile:
                    if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.FetchPlanningDataFileNow, this))
                        return;
                    break;
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.ResendReadPlanFile:
                    if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ReadFromPlanningSystem, this))
                        return;
                    break;
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.ActOnPlanningData:
                    if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.SendToPlanningSystem, this))
                        return;
                    break;
            }
            // Example: with ReadPlanFile chosen and the user allowed, the action form opens with
            // its bottom edge at the cursor, because Y is reduced by the form's own height.
            switch( e.SelectedOption) {
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.ReadPlanFile:
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.ResendReadPlanFile:
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.ActOnPlanningData:
                    BelnoRen.Views.PlanningDataView.PlanningSystemActionForm form = new BelnoRen.Views.PlanningDataView.PlanningSystemActionForm(e.SelectedOption, e.LastReadFile);
                    form.Location = new Point( mousePosition.X, mousePosition.Y - form.Height);
                    form.ShowDialog(this);
                    break;
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.OpenPlanningDataView:
                    bool termServerConfigured = m_Settings.TerminalServerSettings.ServerEnabled;
                    Form planningDataView = new BelnoRen.Views.PlanningDataView.PlanningDataView(e.ShowPlanningsystem, termServerConfigured);
                    planningDataView.ShowDialog(this);
                    break;
                case BaseMonitorWpfLibrary.PlanningSysDropDownOptions.OpenPlanningDataViewSetup:
                    SettingsForm sfs = new BelnoRen.Views.SettingsForm();
                    // The two flags are always opposites, so the settings form opens on one of two
                    // start tabs, depending on ShowPlanningsystem.
                    sfs.SelectStartTab(!e.ShowPlanningsystem, e.ShowPlanningsystem);
                    sfs.ShowDialog(this);
                    break;
                default:
                    // Any option value not listed above is rejected here instead of being silently
                    // ignored.
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Marks the caption only when the next version name has more than one character, so an
        /// empty or one-character name restores the plain caption. The update form is shown either
        /// way.
        /// </summary>
        void m_Statistics_UpdateAvailable(object sender, EventArgs e)
        {
            if (m_Statistics.NextVersionName.Length > 1)
                this.Text = m_CaptionText + "        *** Update available! ***";
            else
                this.Text = m_CaptionText;
            BelnoRen.Views.UpdateCheck.UpdateAvailableForm.ShowMessage(m_Statistics.NextVersionName, m_Statistics.NextVersionReleaseNotes);
        }
        private void containerSearchControl1_RequestContainerList(object sender, BaseMonitorWpfLibrary.ContainerListEventArgs e)
        {
            // Populate container list for container search selector
            IBusinessObjectList allContainers = controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>();
            // Every container the broker returns is offered by ID, with no filtering, so the
            // search list is rebuilt from current data on each request.
            foreach (IReeferContainer container in allContainers)
                e.Containers.Add(container.ContainerID);
        }
        private void containerSearchControl1_ContainerSelected(object sender, BaseMonitorWpfLibrary.SelectedEventArgs e)
        {
            // An empty or null selection is ignored.
            if (!String.IsNullOrEmpty(e.SelectedContainer))
            {
                IBusinessObjectList allContainers = controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>();
                IReeferContainer isc = null;
                // A linear scan using an exact, case-sensitive string match. If two containers had
                // the same ID, the last one found would be the one selected.
                foreach (IReeferContainer container in allContainers)
                    if (container.ContainerID == e.SelectedContainer)
                        isc = container;
                if (isc != null)
                    NoteContainerSelected(isc, null);
            }
        }
        /// <summary>
        /// Applies the height the details control asks for, then reapplies the split layout so the
        /// other panels fit around the new height.
        /// </summary>
        private void cd_ContainerDetailsResized( object sender, ContainerDetails2.ContainerDetailsResizeEventArgs e)
        {
            ContainerDetailsPanel.Height = e.DesiredHeight;
            // The first flag is true only in Full split mode. The second is true for either
            // horizontal mode. The same expression is used after a window resize.
            ManipulateTheSplit(BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection == BaseMonitorWpfLibrary.SplitScreenStates.Full
                , BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection == BaseMonitorWpfLibrary.SplitScreenStates.HorizontalTop
                    || BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection == BaseMonitorWpfLibrary.SplitScreenStates.HorizontalBottom
                , true);
        }
        #endregion Event handlers (from controls embedded into this form)
        protected override WaitFormOptions ShowWaitWindow()
        {
            // A wait window is requested only when the form is opened for the first time.
            return WaitFormOptions.FirstTimeOpen;
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        /// <summary>
        /// CurrentUserPreferences manages the user specific settings that can be made in the monitor
        /// </summary>
        public UserPreferences CurrentUserPreferences
        {
            // Falls back to the standard preferences on first read. That fallback is stored
            // directly in the field, so the setter is skipped: there is no SettingChanged
            // subscription and no file write for it.
            get
            {
                if (m_UserPreferences == null)
                    m_UserPreferences = UserPreferences.Standard;
                return m_UserPreferences;
            }
            set
            {
                // Detaches from the old preferences first, so its later changes no longer reach
                // this form.
                if (m_UserPreferences != null)
                {
                    m_UserPreferences.SettingChanged -= UserPreferencesSettingChanged;
                }
                m_UserPreferences = value;
                // Assigning null leaves the form with no preferences and does not touch the
                // last-user file. The next read of the property then returns the standard
                // preferences.
                if (m_UserPreferences == null)
                    return;
                SetUserPrefs();
                m_UserPreferences.SettingChanged += UserPreferencesSettingChanged;
                
                // Update user.file
                string[] lines = { m_UserPreferences.Name };
                // Make sure the target directory exists
                if (!Directory.Exists(Path.GetDirectoryName(m_LastActiveUserPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(m_LastActiveUserPath));
                // Overwrites the file with a single line holding the preference set's name.
                File.WriteAllLines(m_LastActiveUserPath, lines);
            }
        }
        void UserPreferencesSettingChanged(object sender, EventArgs e)
        {
            // SettingChanged may fire on another thread, so the handler reposts itself to the UI
            // thread, where InvokeRequired is false and the preferences are applied.
            if (this.InvokeRequired)
                this.BeginInvoke(new EventHandler(UserPreferencesSettingChanged));
            else
                SetUserPrefs();
        }
        private void SetUserPrefs()
        {
        }

        /// <summary>
        /// Switches preference sets by the clicked item's caption, which is used as the preference
        /// name.
        /// </summary>
        private void LoadUserPrefences_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Save last layout
            barManager1.SaveToXml(CurrentUserPreferences.LayoutFileName);
            // Setup new user preferences
            CurrentUserPreferences = BelnoRen.Settings.UserPreferences.GetUserPreferences(e.Item.Caption);
            // Apply new user preferences
            if ( CurrentUserPreferences.LayoutSaved)
                barManager1.RestoreFromXml(CurrentUserPreferences.LayoutFileName);
            SetUserPrefs();
        }

        /// <summary>
        /// Fetches the account list on first use, and subscribes to account changes in the same
        /// step, so the subscription is made once while the list stays non-null.
        /// </summary>
        private UserAccountExtractList m_UserAccountExtracts
        {
            get
            {
                if (m_UserAccountExtractList == null)
                {
                    m_UserAccountExtractList = m_SettingsBroker.GetUserAccountExtracts();
                    m_Settings.UserAccountsChanged += mySettings_UserAccountsChanged;
                }
                return m_UserAccountExtractList;
            }
        }
        /// <summary>
        /// Refetches the whole list instead of patching it, then refreshes the user pop-up in the
        /// top panel.
        /// </summary>
        void mySettings_UserAccountsChanged(object sender, EventArgs e)
        {
            m_UserAccountExtractList = m_SettingsBroker.GetUserAccountExtracts();
            UpdateTopPanelUsers();
        }
        /// <summary>
        /// Hands the accounts, but the special ones (as the user administrator lists them), to the
        /// top panel's user pop-up, which logs the chosen one on through UserSelectPopupClicked.
        /// </summary>
        private void UpdateTopPanelUsers()
        {
            topPanelControl1.UpdateUserList(m_UserAccountExtracts.UserExtracts.Where(u => !u.Special).Select(u => u.UserID));
        }
        /// <summary>
        /// Tells menu items apart by their stored IDs. Any item that is not log-out, administration
        /// or setup is taken to be a user entry, and its caption is used as the user ID to log in.
        /// </summary>
        private void user_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item.Id == m_UserLogOutItemId)
                UserAuthenticationMonitor.ClearCurrentUser();
            else if (e.Item.Id == m_UserAdminItemId)
            {
                UserAdministrator sfs = new UserAdministrator();
                sfs.ShowDialog(this);
            }
            else if (e.Item.Id == m_UserSetupItemId)
            {
                MessageBox.Show("Missing: Opening of VALREREN Setup, Security tab");
            }
            else UserAuthenticationMonitor.LogUserIn(e.Item.Caption, this, false);
        }
        /// <summary>
        /// Same log-on and log-off path as the user menu, but driven by the top panel's pop-up.
        /// </summary>
        private void UserSelectPopupClicked(object sender, BaseMonitorWpfLibrary.UserSelectionEventArgs e)
        {
            if (e.DoLogOff)
                UserAuthenticationMonitor.ClearCurrentUser();
            else
                UserAuthenticationMonitor.LogUserIn(e.SelectedUserName, this, false);
        }

        #region Status indicators
        /// <summary>
        /// Records the name of the property in the lambda, for example "NoOfAlarms" from () =&gt;
        /// m_Statistics.NoOfAlarms. The lambda is only inspected as an expression tree, never
        /// compiled or run, so the property value is not read. A body that is not a plain member
        /// access adds nothing.
        /// </summary>
        private void AddPropertyNameToList<T>( List<string> list, System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            var memberExpression = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
            if (memberExpression != null)
                list.Add(memberExpression.Member.Name);
        }
        private void InitPropertiesPositiveLists()
        {
            // Starts disabled. m_Statistics_PropertyChanged and the list and settings handlers
            // below start it, and each tick stops it again.
            m_UpdateGatheringTimer = new Timer();
            m_UpdateGatheringTimer.Interval = 1000;
            m_UpdateGatheringTimer.Tick += new EventHandler(m_UpdateGatheringTimer_Tick);
            m_UpdateGatheringTimer.Enabled = false;

            AddPropertyNameToList( m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfUnackedSpecialReeferAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfUnackedStandardReeferAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfUnackedSystemAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfContainersMissingModem);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfContainersNoController);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfContainersShouldHaveModem);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfSpecialReeferAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfStandardReeferAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfObsoleteContainers);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfPCTmonitoredContainers);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfRDCmonitoredContainers);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfFourpoleMonitoredContainers);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfSystemAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPbarUpdate, () => m_Statistics.NoOfPlannedContainers);

            AddPropertyNameToList(m_StatisticsPropertiesCausingPlanningIndicatorUpdate, () => m_Statistics.PlanningSystemConnected);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPlanningIndicatorUpdate, () => m_Statistics.LoadDataStatus);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPlanningIndicatorUpdate, () => m_Statistics.NoOfAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingPlanningIndicatorUpdate, () => m_Statistics.TimeOfLastImport);

            // NoOfAlarms is also in the planning list, so a single change to it sets both the
            // status and planning flags.
            AddPropertyNameToList(m_StatisticsPropertiesCausingStatusIndicatorsUpdate, () => m_Statistics.NoOfAlarms);
            AddPropertyNameToList(m_StatisticsPropertiesCausingStatusIndicatorsUpdate, () => m_Statistics.NoOfUnackedAlarms);

            AddPropertyNameToList(m_StatisticsPropertiesCausingLiveIndicatorUpdate, () => m_Statistics.CurrentCommandStatus);
            AddPropertyNameToList(m_StatisticsPropertiesCausingLiveIndicatorUpdate, () => m_Statistics.LastSlave);
        }
        /// <summary>
        /// Stops the timer first, so the next qualifying change after this tick is handled at once
        /// again. Each flag is cleared before its update runs.
        /// </summary>
        private void m_UpdateGatheringTimer_Tick(object sender, EventArgs e)
        {
            m_UpdateGatheringTimer.Stop();

            try
            {
                if (m_StatusIndicatorsNeedsUpdate)
                {
                    m_StatusIndicatorsNeedsUpdate = false;
                    UpdateStatusIndications(false);
                }
                if (m_PlanningIndicatorNeedsUpdate)
                {
                    m_PlanningIndicatorNeedsUpdate = false;
                    UpdatePlanningIndicator(false);
                }
                if (m_PbarNeedsUpdate)
                {
                    m_PbarNeedsUpdate = false;
                    UpdatePerformanceBar();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Sorts a statistics change by property name into the lists built in
        /// InitPropertiesPositiveLists. Names in none of the lists cause no work.
        /// </summary>
        private void m_Statistics_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            bool timerOn = false;
            if ( m_StatisticsPropertiesCausingStatusIndicatorsUpdate.Contains( e.PropertyName)) {
                m_StatusIndicatorsNeedsUpdate = true;
                timerOn = true;
            }
            // The live indicator is not deferred: it is redrawn on every matching change, and its
            // exceptions are ignored.
            if ( m_StatisticsPropertiesCausingLiveIndicatorUpdate.Contains( e.PropertyName)) {
                try {
                    UpdateLiveIndicator();
                } catch {
                }
            }
            if ( m_StatisticsPropertiesCausingPlanningIndicatorUpdate.Contains( e.PropertyName)) {
                m_PlanningIndicatorNeedsUpdate = true;
                timerOn = true;
            }
            if ( m_StatisticsPropertiesCausingPbarUpdate.Contains( e.PropertyName)) {
                m_PbarNeedsUpdate = true;
                timerOn = true;
            }
            // Example: a first alarm count change at 0 s redraws at once and starts the 1000 ms
            // timer. Further changes up to 1 s only set flags, and the tick at 1 s flushes them
            // all in one pass.
            if ( timerOn) {
                if (!m_UpdateGatheringTimer.Enabled) {
                    m_UpdateGatheringTimer_Tick(sender, EventArgs.Empty); // Update indicators at once, then start the wait for next update
                    m_UpdateGatheringTimer.Start();
                }
            }
        }
        #endregion
        /// <summary>
        /// Any change in the active alarm list affects both the planning indicator and the
        /// performance bar. It uses the same immediate-then-deferred scheme as statistics changes.
        /// </summary>
        private void ActiveAlarms_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            m_PlanningIndicatorNeedsUpdate = true;
            m_PbarNeedsUpdate = true;
            if (!m_UpdateGatheringTimer.Enabled) {
                m_UpdateGatheringTimer_Tick(sender, EventArgs.Empty); // Update indicators at once, then start the wait for next update
                m_UpdateGatheringTimer.Start();
            }
        }
        /// <summary>
        /// A change in planning system parameters refreshes only the planning indicator, through
        /// the same deferred path.
        /// </summary>
        private void m_Settings_PlanningSystemParamsChanged(object sender, EventArgs e)
        {
            m_PlanningIndicatorNeedsUpdate = true;
            if (!m_UpdateGatheringTimer.Enabled) {
                m_UpdateGatheringTimer_Tick(sender, EventArgs.Empty); // Update indicators at once, then start the wait for next update
                m_UpdateGatheringTimer.Start();
            }
        }

        /// <summary>
        /// Minimized sizes are ignored, so the stored state, location and size always describe the
        /// last visible window.
        /// </summary>
        private void BaseMonitor_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                return;

            // Any visible resize or state change closes the at-a-glance form if it is open.
            if (AtAGlanceForm != null)
                AtAGlanceForm.Close();

            m_LastNonMinimizedState = WindowState;
            m_LastNonMinimizedLocation = Location;
            m_LastNonMinimizedSize = Size;

            ManipulateTheSplit(BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection == BaseMonitorWpfLibrary.SplitScreenStates.Full
                , BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection == BaseMonitorWpfLibrary.SplitScreenStates.HorizontalTop
                    || BaseMonitorWpfLibrary.SidePanelControl.ActualSplitScreenSelection == BaseMonitorWpfLibrary.SplitScreenStates.HorizontalBottom
                , true);
        }

        /// <summary>
        /// Closing is allowed only if the main form agrees to exit. With no main form instance,
        /// nothing is checked and closing goes ahead.
        /// </summary>
        private void BaseMonitor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MainForm.Instance != null)
                if (!MainForm.Instance.ExitBelnoRen())
                    e.Cancel = true;

            
            // Position is saved only for a close that is going ahead and a window that is not
            // minimized. Example content: "X=10\r\nY=20\r\nW=1280\r\nH=900\r\nS=Normal". The file
            // lives in the roaming application data folder and is overwritten each time.
            if (!e.Cancel && this.WindowState != FormWindowState.Minimized)
            {
                string fp = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), c_MonitorPositionFileName);
                System.IO.File.WriteAllText(fp, "X=" + this.Left.ToString() + "\r\nY=" + this.Top.ToString() + "\r\nW=" + this.Width.ToString()
                    + "\r\nH=" + this.Height.ToString() + "\r\nS=" + this.WindowState.ToString() );
            }
        }

        /// <summary>
        /// Tells the top panel whether authentication is enabled, whether someone is logged on, and
        /// their ID, which is an empty string when nobody is logged on. The handler below sends the
        /// same three values when the user changes.
        /// </summary>
        private void m_Settings_SecurityConfigParamsChanged(object sender, EventArgs e)
        {
            string UserLogOnName = string.Empty;
            if ( UserAuthenticationMonitor.CurrentUser != null)
                UserLogOnName = UserAuthenticationMonitor.CurrentUser.UserID;
            topPanelControl1.UpdateUserInfo(m_Settings.SecurityConfigParams.UseUserAuthentication
                                            , UserAuthenticationMonitor.CurrentUser != null
                                            , UserLogOnName);
        }
        private void UserAuthenticationMonitor_CurrentUserChanged(object sender, EventArgs e)
        {
            string UserLogOnName = string.Empty;
            if ( UserAuthenticationMonitor.CurrentUser != null)
                UserLogOnName = UserAuthenticationMonitor.CurrentUser.UserID;
            topPanelControl1.UpdateUserInfo(m_Settings.SecurityConfigParams.UseUserAuthentication
                                            , UserAuthenticationMonitor.CurrentUser != null
                                            , UserLogOnName);
        }

        /// <summary>
        /// Shows the log-on dialog modally over the given form, so the caller waits here until the
        /// dialog closes.
        /// </summary>
        public void DoShowLogOnForm(string prechosenUserID, Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs requestedAction, Form parentForm, bool force)
        {
            UserLogon logon = new UserLogon(prechosenUserID, requestedAction, m_Settings, force); // Block until user logs on
            logon.ShowDialog(parentForm);
        }
        /// <summary>
        /// Builds a warning text only on the Main PC, with the large-change warning enabled, and
        /// only when the time service reports a change newer than the one whose ID is held in
        /// m_LatestLargeUtcChangeUniqueID. Both that ID and the delta are passed by reference.
        /// </summary>
        void ValrerenTime_SyncPartners(object sender, EventArgs e)
        {
            TimeSpan deltaUTC = TimeSpan.Zero;
            if ((m_Settings != null) && m_Settings.ClockConfigParams.MainRule == ClockConfigMainRule.Main
                                     && m_Settings.ClockConfigParams.WarnIfLargeUTCchange && ValrerenTimeHandling.ValrerenTime.IsLatestLargeUtcChangeNew(ref m_LatestLargeUtcChangeUniqueID, ref deltaUTC))
            {
                string deltaMessage = Valreren.Translation.Translator.Translate("more than 1 hour.");
                // More than one hour in either direction keeps the "more than 1 hour" text.
                // Example: a delta of 90 s gives TotalHours 0.025 and TotalMinutes 1.5, so the
                // text becomes "1 minutes, 30 seconds". A delta of 40 s gives "40 seconds".
                if (Math.Abs(deltaUTC.TotalHours) <= 1)
                {
                    if (Math.Abs(deltaUTC.TotalMinutes) <= 1)
                        deltaMessage = deltaUTC.Seconds.ToString() + " " + Valreren.Translation.Translator.Translate("seconds");
                    else
                        deltaMessage = deltaUTC.Minutes.ToString() + " " + Valreren.Translation.Translator.Translate("minutes") + ", " 
                                        + Math.Abs( deltaUTC.Seconds).ToString() + " " + Valreren.Translation.Translator.Translate("seconds");
                }
                // The message is only stored in the field here, and nothing in this handler
                // displays it.
                m_LargeUtcChangeMessage = Valreren.Translation.Translator.Translate("The Windows UTC time on the Main PC was changed externally.\n")
                    + Valreren.Translation.Translator.Translate("The change was ") + deltaMessage + "\n\n"
                    + Valreren.Translation.Translator.Translate("Please be aware that this may cause\n")
                    + Valreren.Translation.Translator.Translate("logs, alarms and other time stamped items\n")
                    + Valreren.Translation.Translator.Translate("to appear in unexspected order or similar.");
            }
        }

        /// <summary>
        /// Works by comparing the Keys value's text. A key combination prints like "M, Shift,
        /// Control", so the single-letter checks below match only keys pressed without modifiers.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            string keyName = keyData.ToString();
            // Escape is passed on to both panels to cancel their pending interactions. It is not
            // consumed, so it also resets the debug key sequence and reaches the base handler.
            if ( keyName.Equals("Escape")) {
                sidePanelControl1.EscapeWasPressed(); // Cancel map stuff
                topPanelControl1.TheTimeViewingControl.EscapeWasPressed(); // Cancel UTC or local stuff
            }

            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Ctrl+Shift+M or Ctrl+Shift+A opens the at-a-glance form if it is not already
                // open, and the key is consumed either way.
                if (keyName == "M, Shift, Control" || keyName == "A, Shift, Control")
                {
                    if (AtAGlanceForm == null)
                        OpenAtAglanceForm();
                    return true;
                }
                // Ctrl+Shift+D hides a visible debug menu. Otherwise it arms the letter sequence
                // by setting the key buffer to an empty string, which the "L" check requires.
                if (keyName == "D, Shift, Control")
                {
                    if (iMainMenu_Debug.Visibility == DevExpress.XtraBars.BarItemVisibility.Always)
                        iMainMenu_Debug.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    else
                        m_DebugMenuKey = string.Empty;
                    return true;
                }
            }
            // Once armed, the debug menu appears after the plain keys L, S, D, E, B, U, G are
            // typed in order. Each step checks the exact buffer built so far.
            if (keyName.Equals("L") && m_DebugMenuKey.Equals(String.Empty))
            {
                m_DebugMenuKey = "L";
                return true;
            }
            if (keyName.Equals("S") && m_DebugMenuKey.Equals("L"))
            {
                m_DebugMenuKey += "S";
                return true;
            }
            if (keyName.Equals("D") && m_DebugMenuKey.Equals("LS"))
            {
                m_DebugMenuKey += "D";
                return true;
            }
            if (keyName.Equals("E") && m_DebugMenuKey.Equals("LSD"))
            {
                m_DebugMenuKey += "E";
                return true;
            }
            if (keyName.Equals("B") && m_DebugMenuKey.Equals("LSDE"))
            {
                m_DebugMenuKey += "B";
                return true;
            }
            if (keyName.Equals("U") && m_DebugMenuKey.Equals("LSDEB"))
            {
                m_DebugMenuKey += "U";
                return true;
            }
            if (keyName.Equals("G") && m_DebugMenuKey.Equals("LSDEBU"))
            {
                iMainMenu_Debug.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                m_DebugMenuKey = "Not ready";
                return true;
            }
            // Any other key, including a wrong letter mid-sequence, sets the buffer to "Not
            // ready". The sequence must then be armed again with Ctrl+Shift+D.
            m_DebugMenuKey = "Not ready";
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region BaseMonitor main menu
        /// <summary>
        /// Backup and configuration export open the same form and need the same permission. They
        /// differ only in the Boolean passed to the form.
        /// </summary>
        private void iFileMenu_Backup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.BackupSettingsAndLogs, this))
                return;

            Form backup = new BelnoRen.Views.BackupForm.BackupForm(controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>(), false);
            backup.ShowDialog(this);
        }
        private void iFileMenu_ConfigExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.BackupSettingsAndLogs, this))
                return;

            Form backup = new BelnoRen.Views.BackupForm.BackupForm(controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>(), true);
            backup.ShowDialog(this);
        }
        private void iFileMenu_Print_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Goes through the form's own Print, the same method it offers as a printable view.
            Print();
        }

        private void iFileMenu_AutoPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AutoPrintAdministrator sfs = new AutoPrintAdministrator();
            sfs.ShowDialog(this);
        }
        private void iFileMenu_SendAllPlanningdata_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show("Send Reefer Monitor messages\nfor all containers\nto Planning System\n(not found if auto-interface not enabled)");
        }
        private void iFileMenu_Exit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The result is ignored here. Whether the application really exits is decided by the
            // main form.
            MainForm.Instance.ExitBelnoRen();
        }
        private void iViewMenu_AtAglance_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (AtAGlanceForm == null)
                OpenAtAglanceForm();
        }
        /// <summary>
        /// The English, Danish and German items share one handler, which works out the language
        /// from the click arguments.
        /// </summary>
        private void iLanguageMenu_English_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LanguageChange_ItemClick(e);
        }
        private void iLanguageMenu_Danish_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LanguageChange_ItemClick(e);
        }
        private void iLanguageMenu_German_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LanguageChange_ItemClick(e);
        }
        private void iViewMenu_LogOff_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UserAuthenticationMonitor.ClearCurrentUser();
        }
        private void iContainerViewsMenu_Find_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show( "Search for container ID");
        }
        private void iContainerViewsMenu_Search_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show("Free text search in\nall container records, all columns.\n(future)");
        }
        private void iContainerViewsMenu_ContainerPlan_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenSubWindow(c_ContainerPlan, "");
        }
        private void iGeneralViewsMenu_SystemDevices_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenSubWindow(c_SystemDevices, "");
        }
        private void iGeneralViewsMenu_DigitalIO_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Keeps one simulation window at a time. A second click while it is open does nothing,
            // and the close handler clears the field so it can be opened again.
            if ( m_DigitalIOsimulation == null) {
                m_DigitalIOsimulation = new DigitalIOsimulation(false);
                m_DigitalIOsimulation.FormClosed += new System.Windows.Forms.FormClosedEventHandler(m_DigitalIOsimulation_FormClosed);
                m_DigitalIOsimulation.Show(this);
            }
        }
        /// <summary>
        /// Detaches the close handler before clearing the field, as is done for the clock settings
        /// window.
        /// </summary>
        void m_DigitalIOsimulation_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_DigitalIOsimulation.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(m_DigitalIOsimulation_FormClosed);
            m_DigitalIOsimulation = null;
        }
        private void iGeneralViewsMenu_Statistics_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show("Show various statistical data\nas known from GALDALOR\n(future)");
        }
        private void iViewsMenu_CommunicationStatistics_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The window title depends only on whether m_LGPRSnode is set.
            if (m_LGPRSnode == null)
                OpenSubWindow("PCT communication statistics", "");
            else
                OpenSubWindow("PCT and CMN communication statistics", "");
        }

        private void iHistoryMenu_EventLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenSubWindow(c_EventList, "");
        }
        #endregion
    }
}
