/*
 * Sets up the monitor window when it loads and keeps its side panel in step with the stored
 * container list layouts. The load handler builds the caption, restores user preferences, attaches
 * the login monitor and fills the side panel. It also opens either the container plan or the
 * container alarm summary, creates the container details and optional RDC parts, and restores the
 * saved window position. A hidden all-containers list, polled once a second, supplies the row
 * counts shown beside each list entry, using the filters kept in m_FilterStrings. New lists go
 * through DoCreateNewContainerList, which sets m_ListBeingCreated. LayoutSetting_ListCreated then
 * opens that list and shows tailoring advice only when m_PrepreparedListActivated is false.
 */
#region Using directives

using System;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;
using System.Resources;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Valreren.ModelViewController;                   //MVC-stuff
using Valreren.Framework.Business.IBroker;            //MVC-stuff
using Valreren.Framework.Business.Interfaces;         //MVC-stuff
using Valreren.Business.Interfaces;
using Valreren.Domain.TechnicalServices.RcEventLog;   //#1
using Valreren.Framework.Utilities;                   //MVC-stuff
using Valreren.Utilities;
using Valreren.Utilities.Exceptions;
using Valreren.Translation;                           //For translations
using Valreren.Domain.TechnicalServices.UserTasksCommon;//To open a task
using Valreren.Domain.TechnicalServices.UserTasksClient; // -"-
using Valreren.Domain.DataInterChange.RDCcommon;      ///For RDC
using Valreren.Domain.DataInterChange.RDCclient;      ///For RDC
using Valreren.Graphics;
using Valreren.Foundation.TimeHandling;
using ValrerenTimeHandling;
using BaseMonitorWpfLibrary;
using System.Windows;
using System.IO.Pipes;

using BelnoRen.Printing;

using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraBars.Ribbon;

using Valreren.Framework;
using WpfContainerPlan;

using Valreren.Foundation.UserAuthenticationMonitor;

using BelnoRen.Settings;
using BelnoRen.Configuration;
using BelnoRen.Views.ContainerDetails2;
#endregion
using System.Diagnostics.CodeAnalysis;


namespace BelnoRen.Views
{
    #region class BaseMonitor
    // This gui-control is simply meant as a container for the real controller.
    public partial class BaseMonitor : MVCViewBase, IContainerActionHandler, IPrintable
    {

        #region Using base
        /// <summary>
        /// Runs the whole start-up sequence once per load and logs each step through StartUpLogger.
        /// It does nothing in the designer or when m_Statistics is null. Side panel entries are
        /// added before the first sub-window is opened, and most event handlers are attached only
        /// after the panels they touch exist.
        /// </summary>
        private void BaseMonitor_Load(object sender, EventArgs e)
        {
            if (DesignMode || m_Statistics == null) return; //In Design mode, we are not interested
            StartUpLogger.LogStartStep("BaseMonitor.Load starting...");
            iFileMenu_SendAllPlanningdata.Visibility = BarItemVisibility.Always;
            iMainMenu_View.Visibility = BarItemVisibility.Always;

            iCommisioningMenu_ConfigureMasterGroups.Visibility = BarItemVisibility.Always;
            iCommisioningMenu_PermanentAlarmPriorities.Visibility = BarItemVisibility.Always;
            iSettingsMenu_Commisioning.Visibility = BarItemVisibility.Always;

            iViewsMenu_Statistics.Visibility = BarItemVisibility.Always;
            iToolsMenu_GhostWizard.Visibility = BarItemVisibility.Always;

            iCommisioningMenu_UpdateDefaultRdcWalkRoute.Visibility = BarItemVisibility.Always;
            but_CreateTask.Visibility = BarItemVisibility.Always;



            StartUpLogger.LogStartStep("InitSearchControl");
            topPanelControl1.TheContainerSearchControl.InitContainerSearchControl(this);
            StartUpLogger.LogStartStep("Show license info in catption");
            // Caption example for a non-terminal with SystemName "Ship A" and IMONumber "9123456":
            // " - Ship A - IMO 9123456" is appended. For "IMO9123456" the result is " - Ship A -
            // IMO9123456", with no extra prefix. Any number starting with "UNKN" in any letter
            // case leaves out the IMO part, and terminals never show it.
            Text += " - " + m_Statistics.SystemName;
            if ((!m_Statistics.IsTerminal))
            {
                if (!m_Statistics.IMONumber.ToUpper().StartsWith("UNKN"))
                {
                    Text += " -";
                    if (!m_Statistics.IMONumber.StartsWith("IMO")) { Text += " IMO"; }
                    Text += " " + m_Statistics.IMONumber;
                }
            }
            // Stores the caption as built here, including the system name and IMO suffix.
            m_CaptionText = Text;

            timer1.Start();

            StartUpLogger.LogStartStep("Get and set user preferences");

            string[] lines;
            try
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                lines = File.ReadAllLines(m_LastActiveUserPath);
                CurrentUserPreferences = UserPreferences.GetUserPreferences(lines[0]);
            }
            catch { CurrentUserPreferences = null; }

            SetUserPrefs();

            // The login monitor is given the settings and DoShowLogOnForm as its way to ask for a
            // log-on. The current user is then cleared, so the session starts with nobody logged
            // on even though preferences were loaded above.
            UserAuthenticationMonitor.InitUserAuthenticationMonitor(m_SettingsBroker, m_Settings, DoShowLogOnForm);
            UserAuthenticationMonitor.CurrentUserChanged += UserAuthenticationMonitor_CurrentUserChanged;

            UserAuthenticationMonitor.ClearCurrentUser();
            topPanelControl1.UserSelectPopupClicked += UserSelectPopupClicked;
            UpdateTopPanelUsers();

            UpdateStatusIndications(true);

            iMainMenu_Debug.Visibility = BarItemVisibility.Always;
            #region Container plan and alarm
            bool preparedForCpSelect;
            bool showContainerPlanAtStart;
            StartUpLogger.LogStartStep("Handle container plan");
            // preparedForCpSelect decides whether a container plan entry goes into the side panel.
            // showContainerPlanAtStart is used further down to choose the first sub-window.
            PrepareContainerPlan(out preparedForCpSelect, out showContainerPlanAtStart); //showContainerPlanAtStart dictates what to show at start
            if (preparedForCpSelect)
            {
                sidePanelControl1.AddSidePanelItem(c_ContainerPlan, SidePanelControl.SidePanelSections.Container, SidePanelControl.SidePanelIcons.MainPicture,
                    Translator.Translate("Container Plan"), true, false, Translator.Translate("Open Container Plan"), Translator.Translate("Select where to open"));
                // With a plan present, editing it is offered only in demo mode or on a terminal.
                // Without one, both create and edit are offered.
                if (m_StatBroker.DemoMode || m_Statistics.IsTerminal) iCommisioningMenu_EditContainerPlan.Visibility = BarItemVisibility.Always;
            }
            else
            {
                iCommisioningMenu_CreateContainerPlan.Visibility = BarItemVisibility.Always;
                iCommisioningMenu_EditContainerPlan.Visibility = BarItemVisibility.Always;
            }
            #endregion

            #region Container Summary Lists
            StartUpLogger.LogStartStep("Handle container lists");
            // allNames and allLocks are filled in parallel from the server-owned layouts, so index
            // i in both refers to the same stored layout.
            var allLayoutConfs = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.Server]);
            var allNames = new string[allLayoutConfs.Count];
            var allLocks = new List<SidePanelControl.SidePanelIcons>();
            for (int i = 0; i < allLayoutConfs.Count; i++)
            {
                allNames[i] = allLayoutConfs[i].Name;
                if (allLayoutConfs[i].Locked) allLocks.Add(SidePanelControl.SidePanelIcons.OpenLocked);
                else allLocks.Add(SidePanelControl.SidePanelIcons.OpenUnlocked);

            }
            for (int i = 0; i < allNames.Length; i++)
            {
                // Extra and prepared layouts get no side panel entry here; prepared ones are
                // offered through BuildPrepreparedListList instead. The item key is the name
                // passed through RemoveInvalidCharacters, while the visible text keeps the raw
                // name. UpdateRowCount and ListDeleted build the key the same way, so the keys
                // must match.
                if (ContainerSummaryGrid.ExtraLayoutNames.Contains(allNames[i]) || ContainerSummaryGrid.PrepreparedLayoutNames.Contains(allNames[i])) continue;
                var tt = Translator.Translate("Open unlocked Container List");
                if (allLocks[i] == SidePanelControl.SidePanelIcons.OpenLocked) tt = Translator.Translate("Open locked Container List");
                sidePanelControl1.AddSidePanelItem(RemoveInvalidCharacters(allNames[i]), SidePanelControl.SidePanelSections.ContainerList, allLocks[i], allNames[i], true, false, tt, Translator.Translate("Select where to open"));
            }
            // The "create new list" entry is added after all stored lists, so it comes last in the
            // ContainerList section.
            sidePanelControl1.AddSidePanelItem(c_CreateNewList, SidePanelControl.SidePanelSections.ContainerList, SidePanelControl.SidePanelIcons.CreateNewList, "", false, false, Translator.Translate("Add new Container List"), "");
            sidePanelControl1.BuildPrepreparedListList += sidePanelControl1_BuildPrepreparedListList;
            sidePanelControl1.PrepreparedListSelected += sidePanelControl1_PrepreparedListSelected;
            #endregion

            StartUpLogger.LogStartStep("Misc. UI...");
            sidePanelControl1.AddSidePanelItem(c_EventList, SidePanelControl.SidePanelSections.Eventlog, SidePanelControl.SidePanelIcons.EventList, Translator.Translate("Events"), true, false, Translator.Translate("Open Event List"), Translator.Translate("Select where to open"));
            sidePanelControl1.AddSidePanelItem(c_ContainerAlarmSummary, SidePanelControl.SidePanelSections.Container, SidePanelControl.SidePanelIcons.MainPicture, Translator.Translate("Container Alarm Summary"), true, false, Translator.Translate("Open Container Alarm Summary"), Translator.Translate("Select where to open"));
            sidePanelControl1.AddSidePanelItem(c_SystemAlarmSummary, SidePanelControl.SidePanelSections.Eventlog, SidePanelControl.SidePanelIcons.MainPicture, Translator.Translate("System Alarm Summary"), true, false, Translator.Translate("Open System Alarm Summary"), Translator.Translate("Select where to open"));
            sidePanelControl1.AddSidePanelItem(c_UserTasksViewer, SidePanelControl.SidePanelSections.Eventlog, SidePanelControl.SidePanelIcons.EventList, Translator.Translate("User Tasks Viewer"), true, false, Translator.Translate("Open User Tasks Viewer"), Translator.Translate("Select where to open"));

            // Harbour mode starts as false here. UpdateRowCount passes the real harbour setting on
            // every timer tick.
            topPanelControl1.DecideSeaHarbourMode(!m_Statistics.IsTerminal, false);
            topPanelControl1.SeaHarbourChangePopupClicked += topPanelControl1_SeaHarbourChangePopupClicked;

            sidePanelControl1.AddSidePanelPlanningDataElement();
            sidePanelControl1.LaunchPlanningDataView += sidePanelControl1_LaunchPlanningDataView;
            sidePanelControl1.PanelHideShowChanged += sidePanelControl1_PanelHideShowChanged;

            // Opens exactly one start-up view: the container plan when PrepareContainerPlan asked
            // for it, otherwise the container alarm summary.
            if (showContainerPlanAtStart)
            {
                StartUpLogger.LogStartStep("Show container plan");
                OpenSubWindow(c_ContainerPlan, "");
            }
            else
            {
                StartUpLogger.LogStartStep("Show container alarm list");
                OpenSubWindow(c_ContainerAlarmSummary, "");
            }

            StartUpLogger.LogStartStep("Preparing container details window");
            // A single container details control is created with no container and fills
            // ContainerDetailsPanel. Remote operations are enabled according to the
            // RemoteOperations option.
            m_ContainerDetails = new ContainerDetailsUC(null, this, m_StatBroker.DemoMode, m_SettingsBroker.OptionEnabled(ConfigOptions.RemoteOperations), controller_);
            m_ContainerDetails.Dock = DockStyle.Fill;
            m_ContainerDetails.ContainerDetailsResized += cd_ContainerDetailsResized;
            ContainerDetailsPanel.Controls.Add(m_ContainerDetails);
            StartUpLogger.LogStartStep("Preparing RDC UI");
            // In demo mode or with the RDC option, this adds the RDC side panel item and a
            // prepared list. That list uses its filter to show containers whose online-data flag
            // is null or false. The RDC main object is created only if none exists yet, and the
            // debug menu check mirrors its simulated-connect setting.
            if (m_StatBroker.DemoMode || m_SettingsBroker.OptionEnabled(ConfigOptions.RDC))
            {
                var testMenu = sidePanelControl1.AddSidePanelRdcItem(SidePanelControl.SidePanelSections.RDC, SidePanelControl.SidePanelIcons.RDC, SidePanelControl.SidePanelIcons.RDCconnected, SidePanelControl.SidePanelIcons.RDCdisconnected, SidePanelControl.SidePanelIcons.RDCbusy, RdcCommands.SimulatedConnectToggling, "RDC testing",
                    RDCenums.RdcIconStates.Unknown, RDCenums.RdcTextStates.Unknown, "", "", Translator.Translate("Click for options"), false, null, Handle);
                ContainerSummaryGrid.PrepreparedLayoutNames.Add("___RDC_Containers_list");
                ContainerSummaryGrid.PrepreparedLayoutFilters.Add("___RDC_Containers_list", "[Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False");
                if (m_RDCmainObject == null)
                    m_RDCmainObject = new RDCmainClass(testMenu, controller_.GetBroker<IRcEventLogBroker, IRcEventLog>(), controller_.GetBroker<IReeferContainerBroker, IReeferContainer>(), controller_.GetBroker<IFileServerBroker, IFileServerStatus>(), m_StatBroker.DemoMode, m_Statistics.IsTerminal);
                iDebugMenu_ToggleRDCconnectSimu.Checked = m_RDCmainObject.AllowSimulatedConnect;
            }

            // The four-pole prepared list shows only containers that have a four-pole station ID.
            if (m_StatBroker.DemoMode || m_SettingsBroker.OptionEnabled(ConfigOptions.Enable_Four_pole))
            {
                ContainerSummaryGrid.PrepreparedLayoutNames.Add("___Four_pole_list");
                ContainerSummaryGrid.PrepreparedLayoutFilters.Add("___Four_pole_list", "[Fourpole_General_StationID] Is Not Null");
            }

            StartUpLogger.LogStartStep("Handle Demo and stress mode indicatiors");
            if (m_StatBroker.DemoMode)
            {
                // The demo indicator is shown non-modally, so start-up carries on past this call.
                DemoIndicator d = new DemoIndicator(this);
                d.Show(); //Non-modal
            }
            if (m_Settings.StressMode)
            {
                lab_Stress.Visible = true;
            }
            // Attached even when stress mode is off, so the label and menu check follow later
            // changes.
            m_Settings.StressModeChanged += m_Settings_StressModeChanged;
            StartUpLogger.LogStartStep("Misc 2..");
            // Outside demo mode, the language menu depends on whether any ConfigOptions member
            // named "Language..." is enabled. If one is, the Danish and German items are shown for
            // whichever of the two is not enabled. If none is, the whole language menu is shown.
            if (!m_StatBroker.DemoMode)
            {
                if (!m_SettingsBroker.OptionEnabled(ConfigOptions.RelayCard)) { iViewsMenu_DigitalIO.Visibility = BarItemVisibility.Always; }
                iToolsMenu_Simulation.Visibility = BarItemVisibility.Always; //Alwas on - as this hold manual bcd input also, which is not to be trusted
                var isTranslated = false;
                foreach (var item in (ConfigOptions[])Enum.GetValues(typeof(ConfigOptions))) if (item.ToString().StartsWith("Language") && m_SettingsBroker.OptionEnabled(item)) { isTranslated = true; break; }
                if (isTranslated)
                {
                    if (!m_SettingsBroker.OptionEnabled(ConfigOptions.Language_Danish)) iLanguageMenu_Danish1.Visibility = BarItemVisibility.Always;
                    if (!m_SettingsBroker.OptionEnabled(ConfigOptions.Language_German)) iLanguageMenu_German.Visibility = BarItemVisibility.Always;
                }
                else iMainMenu_Language.Visibility = BarItemVisibility.Always;
            }

            // Records the large-UTC-change ID current at load time before subscribing to time sync
            // notifications.
            m_LatestLargeUtcChangeUniqueID = ValrerenTime.LargeUtcChangeUniqueID;
            ValrerenTime.SyncPartners += ValrerenTime_SyncPartners;
            sidePanelControl1.MainPictureSelected += sidePanelControl1_MainPictureSelected;
            sidePanelControl1.CreateNewContainerList += sidePanelControl1_CreateNewContainerList;

            sidePanelControl1.SomeItemClicked += wpfControl_SomeItemClicked;

            StartUpLogger.LogStartStep("Organize Help Files");
            OrganizeHelpFiles();

            StartUpLogger.LogStartStep("Activate form");
            Activate();

            StartUpLogger.LogStartStep("Attach event handlers to Container Search Control");
            topPanelControl1.TheContainerSearchControl.ContainerSelected += containerSearchControl1_ContainerSelected;
            topPanelControl1.TheContainerSearchControl.RequestContainerList += containerSearchControl1_RequestContainerList;

            // Seeds the last non-minimized window state, location and size with the values at load
            // time.
            m_LastNonMinimizedState = WindowState;
            m_LastNonMinimizedLocation = Location;
            m_LastNonMinimizedSize = Size;

            m_Statistics.UpdateAvailable += m_Statistics_UpdateAvailable;

            LayoutSetting.ListCreated += LayoutSetting_ListCreated;
            LayoutSetting.ListDeleted += LayoutSetting_ListDeleted;
            LayoutSetting.ListModified += LayoutSetting_ListModified;
            UpdateLanguageMenu();

            topPanelControl1.TheTimeViewingControl.OpenClockSetting += timeViewingControl1_OpenClockSetting;
            topPanelControl1.TheTimeViewingControl.SomeItemClicked += wpfControl_SomeItemClicked;

            bool isPrepreparedDummy = false;
            StartUpLogger.LogStartStep("Prepare hidden list for row counting");
            // A list of all containers is created only for counting rows. It is placed in a
            // zero-size panel shifted left by the border width but still made visible, because the
            // list must load its data to give counts.
            m_CountList = (ContainerSummaryViewUC)PrepareContent(FlashingGridBase.c_AllContainersListName, true, out isPrepreparedDummy);
            HiddenPanel.Controls.Add(m_CountList);
            HiddenPanel.Width = 0;
            HiddenPanel.Height = 0;
            HiddenPanel.Left = -7; // left border
            HiddenPanel.Visible = true; // Force loading of ContainerList, though otherwise of no use
            // Every 1000 ms the tick refreshes the side panel row counts and the harbour mode
            // display through UpdateRowCount.
            m_RowCountTimer = new System.Windows.Forms.Timer();
            m_RowCountTimer.Interval = 1000;
            m_RowCountTimer.Tick += m_RowCountTimer_Tick;
            m_RowCountTimer.Enabled = true;
            //
            m_AutoPrintExportTimer = new System.Windows.Forms.Timer();
            m_AutoPrintExportTimer.Interval = 3000;
            m_AutoPrintExportTimer.Tick += m_AutoPrintExportTimer_Tick;
            m_AutoPrintExportTimer.Enabled = true;

            StartUpLogger.LogStartStep("Prepare Plug Limitation and Performance bar");
            // Calls the handler once directly so the warning matches the current limitation state
            // before change events arrive. The handler ignores sender and args, so nulls are fine.
            m_Statistics_PlugLimitationChanged(null, null);
            m_Statistics.PlugLimitationChanged += m_Statistics_PlugLimitationChanged;
            topPanelControl1.TheTopPanelWarningControl.OpenLimitationDialog += topPanelWarningControl1_OpenLimitationDialog;
            UpdateLiveIndicator();
            UpdatePlanningIndicator(false);
            UpdatePerformanceBar();

            HookControl(this);

            StartUpLogger.LogStartStep("Activate form");

            // The position file in roaming application data holds lines "X=", "Y=", "W=", "H=" and
            // "S=". A parse error stops reading, so values after the bad line stay at their -1 or
            // false defaults.
            string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), c_MonitorPositionFileName);
            if (File.Exists(configPath))
            {
                int monitorLocationX = -1;
                int monitorLocationY = -1;
                int monitorSizeWidth = -1;
                int monitorSizeHeight = -1;
                bool maximized = false;
                try
                {
                    string[] stringLines = File.ReadAllLines(configPath);
                    foreach (string stringLine in stringLines)
                    {
                        if (stringLine.StartsWith("X=")) monitorLocationX = int.Parse(stringLine.Substring(2));
                        else if (stringLine.StartsWith("Y=")) monitorLocationY = int.Parse(stringLine.Substring(2));
                        else if (stringLine.StartsWith("W=")) monitorSizeWidth = int.Parse(stringLine.Substring(2));
                        else if (stringLine.StartsWith("H=")) monitorSizeHeight = int.Parse(stringLine.Substring(2));
                        else if (stringLine.StartsWith("S=")) maximized = stringLine.Substring(2).ToLower().Equals("maximized");
                    }
                }
                catch { }
                // "S=maximized" in any letter case wins over the stored coordinates. Otherwise a
                // position is restored only with X and Y of 0 or more and a width and height above
                // 100.
                if (maximized) WindowState = FormWindowState.Maximized;
                else if ((monitorLocationX >= 0) && (monitorLocationY >= 0) && (monitorSizeWidth > 100) && (monitorSizeHeight > 100))
                {
                    // Fits the window into the virtual screen width. Example with a width of 1920:
                    // X=1800, W=800 gives 2600 > 1920, so X becomes 0, and 800 then fits. With X=0
                    // and W=2500, W becomes 1920. Each loop ends after at most two passes.
                    while ((monitorLocationX + monitorSizeWidth) > SystemInformation.VirtualScreen.Width)
                    {
                        if (monitorLocationX > 0) monitorLocationX = 0;
                        else monitorSizeWidth = SystemInformation.VirtualScreen.Width;
                    }
                    // The same fitting rule is applied vertically against the virtual screen
                    // height.
                    while ((monitorLocationY + monitorSizeHeight) > SystemInformation.VirtualScreen.Height)
                    {
                        if (monitorLocationY > 0) monitorLocationY = 0;
                        else monitorSizeHeight = SystemInformation.VirtualScreen.Height;
                    }
                    WindowState = FormWindowState.Normal;
                    Left = monitorLocationX;
                    Top = monitorLocationY;
                    Width = monitorSizeWidth;
                    Height = monitorSizeHeight;
                }
            }

            // Activates again after any window move or resize, then starts the plugin update timer
            // as the last step of loading.
            Activate();
            PluginUpdateTimer.Enabled = true;
        }

        /// <summary>
        /// Fills the options shown for adding prepared lists. Each prepared name becomes a display
        /// name by removing "___" and turning underscores into spaces, so "___RDC_Containers_list"
        /// becomes "RDC Containers list". A prepared list is offered, with a plus icon and keyed by
        /// its raw name, only when no stored layout already has that display name. No options are
        /// added if the layout lookup returns null.
        /// </summary>
        void sidePanelControl1_BuildPrepreparedListList(object sender, BuildPrepreparedListListArgs e)
        {
            var allLayoutConfs = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.Server]);
            if (allLayoutConfs != null)
            {
                foreach (var item in ContainerSummaryGrid.PrepreparedLayoutNames)
                {
                    var listName = item.Replace("___", "").Replace("_", " ");
                    var isInSidePanel = false;
                    foreach (var lay in allLayoutConfs)
                    {
                        if (lay.Name.Equals(listName))
                        {
                            isInSidePanel = true;
                            break;
                        }
                    }
                    if (!isInSidePanel)
                    {
                        var data = new GeneralOptionData(listName, Translator.Translate("Add preprepared list to side panel"), true);
                        data.GeneralOptionIcon = GeneralOptionIcons.Plus;
                        e.Options.Add(item, data);
                    }
                }
            }
        }

        void sidePanelControl1_PrepreparedListSelected(object sender, SingleStringArgs e)
        {
            // A blank selection does nothing. Otherwise the raw prepared name is passed on as the
            // layout to copy.
            if (!string.IsNullOrWhiteSpace(e.TheString))
            {
                // Set before the list is created so that ListCreated skips the tailoring message
                // for prepared lists. ListCreated clears it again, as does a missing permission.
                m_PrepreparedListActivated = true;
                DoCreateNewContainerList(e.TheString);
            }
        }

        /// <summary>
        /// Handles a user's choice of sea or harbour mode. Toggle requests and users without the
        /// SwitchHarbourSeaMode permission are ignored.
        /// </summary>
        void topPanelControl1_SeaHarbourChangePopupClicked(object sender, SeaHarbourChangeEventArgs e)
        {
            if (e.SeaHarbourOption == SeaHarbourOptions.Toggle) return;
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.SwitchHarbourSeaMode, this)) return;
            // After the mode is configured, an event of type SwitchHarbourSeaMode is logged with
            // "Sea mode" or "Harbour mode" and the current user's name.
            m_SettingsBroker.ConfigureSeaHarbourMode(e.SeaHarbourOption == SeaHarbourOptions.Harbour, false);
            var msg = "Sea mode";
            if (e.SeaHarbourOption == SeaHarbourOptions.Harbour) msg = "Harbour mode";
            IRcEventLogBroker el = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();
            el.RcSubmitEvent(new RcGeneralEvent((RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), (int)RcUserActionIDs.SwitchHarbourSeaMode), msg, "", "", Guid.Empty, "User action", "", CurrentUser.Name));

        }

        /// <summary>
        /// True when the time control is showing local mean time instead of UTC.
        /// </summary>
        public bool UsingLMT { get { return topPanelControl1.TheTimeViewingControl.ShowingLMT; } }
        public string DateTimeNowAsStandardLong
        {
            get
            {
                // Takes UtcNow or, when LMT is shown, ValrerenTime.Now. It formats with seconds
                // and a unit suffix that matches the chosen clock.
                var now = ValrerenTime.UtcNow;
                if (topPanelControl1.TheTimeViewingControl.ShowingLMT) now = ValrerenTime.Now;
                return DateTimeAsStandard(now,true,true,topPanelControl1.TheTimeViewingControl.ShowingLMT);
            }
        }
        
        /// <summary>
        /// Formats a time without converting it, so the caller must pass a value that matches
        /// lmtUnit. withUnit false adds no suffix. Otherwise " LMT" is added when lmtUnit is true
        /// and " UTC" when it is false. withSeconds chooses ToStandardDateAndTime over
        /// ToStandardDateAndShortTime.
        /// </summary>
        public string DateTimeAsStandard(DateTime now, bool withSeconds, bool withUnit, bool lmtUnit)
        {
            var unit = string.Empty;
            if (withUnit)
            {
                unit = " UTC";
                if (lmtUnit) unit = " LMT";
            }
            var d = now.ToStandardDateAndShortTime();
            if (withSeconds) d = now.ToStandardDateAndTime();
            return d + unit;
        }
        #endregion

        #region Event handler: OpenLimitationDialog
        /// <summary>
        /// Shows the license limitation details carried by the event args in a modal dialog centred
        /// on the monitor.
        /// </summary>
        public void topPanelWarningControl1_OpenLimitationDialog(object sender, OpenLimitationDialogEventArgs e)
        {
            var showWarning = new LicenseLimitationWarning()
            {
                WarningCaption = e.WarningCaption,
                LicenseLimIcon = e.Icon,
                WarningDescription = e.WarningDescription,
                ImmediateRemidy = e.ImmediateRemidy,
                LinkIntro = e.LinkIntro,
                StartPosition = FormStartPosition.CenterParent,
            };
            showWarning.ShowDialog(this);
        }
        #endregion

        #region Event handler: PlugLimitationChanged
        /// <summary>
        /// When the limitation becomes active, the warning is filled in only if the panel currently
        /// shows no warning, so any other warning already shown is kept. The text includes
        /// MaxNumberOfReefers. When the limitation clears, the warning type is set back to
        /// NoWarning whatever it was.
        /// </summary>
        private void m_Statistics_PlugLimitationChanged(object sender, EventArgs e)
        {
            if (m_Statistics.PlugLimitationActive)
            {
                if (topPanelControl1.TheTopPanelWarningControl.WarningType == TopPanelWarningControl.WarningTypes.NoWarning) //The text represent no warning and we will only override this type
                {
                    topPanelControl1.TheTopPanelWarningControl.VeryShortWarningText = Translator.Translate("Limitation exceeded");
                    topPanelControl1.TheTopPanelWarningControl.DialogData = new OpenLimitationDialogEventArgs(Translator.Translate("Too many online containers"), LicenseLimIcons.Warning, Translator.Translate("More than the licensed maximum number ")
                              + Translator.Translate("of simultaneously communicating containers, ") + " " + m_SettingsBroker.MaxNumberOfReefers.ToString() + ",  "
                              + Translator.Translate("are connected at the moment."), Translator.Translate("You need to inspect the extra containers manually."), Translator.Translate("Note: It is possible to purchase a higher ")
                              + Translator.Translate("number of containers, please refer to:"));
                    topPanelControl1.TheTopPanelWarningControl.WarningType = TopPanelWarningControl.WarningTypes.Warning;
                }
            }
            else topPanelControl1.TheTopPanelWarningControl.WarningType = TopPanelWarningControl.WarningTypes.NoWarning;
        }

        /// <summary>
        /// Keeps the debug menu check and the stress label matching the current stress mode.
        /// </summary>
        void m_Settings_StressModeChanged(object sender, EventArgs e)
        {
            iDebugMenu_ToggleStressMode.Checked = m_Settings.StressMode;
            lab_Stress.Visible = m_Settings.StressMode;
        }
        #endregion

        #region Handling m_CountList

        /// <summary>
        /// For each entry in m_FilterStrings, the key is a list name and the value its filter. The
        /// hidden all-containers list counts the rows matching that filter, and the count is shown
        /// in parentheses on the side panel item with the cleaned key. Counting is skipped until
        /// the hidden list exists, but harbour mode is refreshed on every call.
        /// </summary>
        private void UpdateRowCount()
        {
            if (m_CountList != null)
                foreach (var item in m_FilterStrings)
                {
                    int c = m_CountList.GetFilteredRowCount(item.Value);
                    sidePanelControl1.UpdateParanthesesText(RemoveInvalidCharacters(item.Key), c.ToString());
                }
            topPanelControl1.DecideSeaHarbourMode(!m_Statistics.IsTerminal, m_Settings.AlarmOptions.HarbourMode);
        }

        void m_RowCountTimer_Tick(object sender, EventArgs e)
        {
            UpdateRowCount();
        }

        void m_AutoPrintExportTimer_Tick(object sender, EventArgs e)
        {
            MonitorNodeHandler.Regularly();
        }

        /// <summary>
        /// Removes the side panel item using the same cleaned key it was added with, then rebuilds
        /// the filters used for counting.
        /// </summary>
        void LayoutSetting_ListDeleted(object sender, ListCreatedEventArgs e)
        {
            sidePanelControl1.RemoveSidePanelItem(RemoveInvalidCharacters(e.ListName));
            UpdateFilterStrings();
        }

        void LayoutSetting_ListModified(object sender, ListCreatedEventArgs e)
        {
            UpdateFilterStrings();
        }

        /// <summary>
        /// Every newly stored list gets an unlocked side panel entry. Only the list requested
        /// through DoCreateNewContainerList is opened. For that list, the tailoring message and
        /// MarkAsNew apply unless it came from a prepared list, and the prepared flag is then
        /// reset. UpdateFilterStrings runs last so the new list is counted.
        /// </summary>
        void LayoutSetting_ListCreated(object sender, ListCreatedEventArgs e)
        {
            sidePanelControl1.AddSidePanelItem(RemoveInvalidCharacters(e.ListName), SidePanelControl.SidePanelSections.ContainerList, SidePanelControl.SidePanelIcons.OpenUnlocked, e.ListName, true, false, Translator.Translate("Open unlocked Container List"), Translator.Translate("Select where to open"));
            if (e.ListName == m_ListBeingCreated)
            {
                m_ListBeingCreated = "";
                OpenSubWindow(e.ListName, "");
                if (!m_PrepreparedListActivated)
                {
                    System.Windows.Forms.MessageBox.Show("Please tailor the view to meet your specific needs:\n\n" +
                        "   - Set up the filter criteria to include only relevant containers\n\n" +
                        "   - Add/remove/rearrange relevant columns and bands\n\n" +
                        "   - Choose the default sorting to be active every time the view is openend.\n\n\n" +
                        "The changes you make will automatically be saved once the view is closed.", "Your new container view has been created", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    (GetAlreadyOpen(e.ListName) as ContainerSummaryViewUC).MarkAsNew();
                }
                m_PrepreparedListActivated = false;
            }
            UpdateFilterStrings();
        }

        /// <summary>
        /// Takes the layout to copy from the list shown in the panel the user picked. It checks the
        /// first returned panel before hp and falls back to the all-containers list when neither
        /// holds a container list.
        /// </summary>
        void sidePanelControl1_CreateNewContainerList(object sender, EventArgs e)
        {
            SplitGroupPanel wp = null;
            SplitGroupPanel hp = null;
            bool isWide;
            wp = GetUserSelectedPanel(out hp, out isWide);

            ContainerSummaryViewUC uc = null;
            if (wp != null && wp.Controls.Count > 0) uc = wp.Controls[0] as ContainerSummaryViewUC;
            if (uc == null)
            {
                if (hp != null && hp.Controls.Count > 0) uc = hp.Controls[0] as ContainerSummaryViewUC;
            }
            var oo = FlashingGridBase.c_AllContainersListName;
            if (uc != null) oo = uc.MyUniqueName;
            DoCreateNewContainerList(oo);
        }

        /// <summary>
        /// A user without the CreateNewListLayout permission gets nothing, and the prepared flag is
        /// cleared. Otherwise a throw-away view loads the named layout and, while hosted in
        /// HiddenPanel, creates the copy. Its returned name is stored so LayoutSetting_ListCreated
        /// can recognise the list. The temporary view is then removed, closed and disposed.
        /// </summary>
        public void DoCreateNewContainerList(string original)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.CreateNewListLayout, this))
            {
                m_PrepreparedListActivated = false;
                return;
            }
            ContainerSummaryViewUC tempU = null;
            var toConfigFrom = LayoutSetting.GetLayout(original, FlashingGridBase.LayoutOwners[LayoutOwner.Server]);
            if (toConfigFrom != null)
            {
                tempU = new ContainerSummaryViewUC(m_Statistics.IsTerminal, "Dummy", false, false);
                tempU.CurrentLayout = toConfigFrom;
                HiddenPanel.Controls.Add(tempU);
                m_ListBeingCreated = tempU.CreateNewLayout();
                HiddenPanel.Controls.Remove(tempU);
                tempU.Close();
                tempU.Dispose();
                tempU = null;
            }

        }

        /// <summary>
        /// A new clock settings dialog is created and shown modally only while m_ClockSettings is
        /// null, so a second request is ignored while a dialog is held in that field.
        /// </summary>
        void timeViewingControl1_OpenClockSetting(object sender, EventArgs e)
        {
            if (m_ClockSettings == null)
            {
                m_ClockSettings = new ClockSettings(m_StatBroker, m_Settings);
                m_ClockSettings.FormClosed += m_ClockSettings_FormClosed;
                m_ClockSettings.ShowDialog(this);
            }
        }
        #endregion
    } //Class BaseMonitor ends here

    #endregion
}
