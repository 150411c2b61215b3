/*
 * Main monitor window built on DevExpress bars and docked panels, whose state is held in the
 * fields declared here. The constructor builds the designer controls and publishes the instance
 * through a static field. Once the controller is ready, Initialized fetches the statistics,
 * settings and container brokers. It keeps the first statistics and settings objects, subscribes
 * to their change events and to the alarm list, and reads controller support info. Before any
 * broker is touched, UpdateFilterStrings rebuilds the layout-name-to-filter map from the saved
 * container summary layouts. The LGPRS indicator is refreshed last, after every broker has been
 * assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Windows;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using WpfContainerPlan;
using DevExpress.XtraSplashScreen;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using BelnoRen.Views;
using System.IO.IsolatedStorage;
using BelnoRen.Settings;
using BelnoRen.Printing;
using BelnoRen.Views.ContainerDetails2;
using BelnoRen.Views.ContainerPlanView;
using Valreren.Framework;
using DevExpress.XtraGrid.Columns;
using WpfGraphicsLibrary;
using ContainerPlanModel;
using Valreren.Domain.TechnicalServices.UserTasksClient;
using Valreren.Domain.TechnicalServices.UserTasksCommon;
using Valreren.Domain.DataInterChange.RDCclient;
using Valreren.Foundation.UserAuthenticationCommon;
using System.Deployment.Application;

namespace BelnoRen.Views
{
    public partial class BaseMonitor : Valreren.ModelViewController.MVCViewBase, IContainerActionHandler, IPrintable
    {
        //Name of the control on the the analog panel (friendly names)
        public const string c_ContainerAlarmSummary = "ContainerAlarmSummaryPic";
        public const string c_SystemAlarmSummary = "SystemAlarmSummaryPic";
        public const string c_ContainerPlan = "ContainerPlanPic";
        public const string c_EventList = "EventListPic";
        public const string c_SystemDevices = "SystemDevicesPic";
        public const string c_ContainerSummary = "ContainerSummaryPic";
        public const string c_ContainerCommandStatus = "ContainerCommandStatusField";
        public const string c_ImportPlanningData = "ImportPlanningDataField";
        public const string c_CreateNewList = "CreateNewList";
        public const string c_UserTasksViewer = "UserTasksViewer";
        public const string c_DisconnectAlarmSurveillance = "DisconnectAlarmSurveillance";
        /// <summary>
        /// A bare file name with no directory part.
        /// </summary>
        private const string c_MonitorPositionFileName = "MonitorPosition.txt";

        /// <summary>
        /// Static handle to the window, set by the constructor; it stays null until a BaseMonitor
        /// has been built. A later construction replaces it with the newer instance.
        /// </summary>
        public static BaseMonitor Instance;
        /// <summary>
        /// Broker references, assigned in Initialized; if an earlier step there throws, the later
        /// ones stay null.
        /// </summary>
        private Valreren.Framework.Business.IBroker.IStatisticsBroker m_StatBroker;
        private Valreren.Framework.Business.IBroker.ISystemSettingsBroker m_SettingsBroker;
        private Valreren.Framework.Business.IBroker.IReeferContainerBroker m_ContainerBroker;
        /// <summary>
        /// Element [0] of the broker's object list, kept so PropertyChanged can be subscribed on it
        /// in Initialized.
        /// </summary>
        private Valreren.Framework.Business.Interfaces.IStatistics m_Statistics;
        /// <summary>
        /// Element [0] of the settings broker's object list; Initialized subscribes to its security
        /// and planning parameter change events.
        /// </summary>
        private Valreren.Framework.Business.Interfaces.ISystemSettings m_Settings;
        private RDCmainClass m_RDCmainObject = null;
        private BelnoRen.Views.CommandStatusView.CommandStatusView m_CurrentCommand = null;
        private ContainerPlanModel.ContainerPlan m_ContainerPlan = null;
        private IAlarmFlash AtAGlanceFormAsIAlarmFlash;
        private List<IReeferContainer> m_TargetContainers;
        private IReeferContainer m_SelectedContainer;
        private ContainerDetailsUC m_ContainerDetails = null;
        private Form AtAGlanceForm = null;
        private DigitalIOsimulation m_DigitalIOsimulation = null;
        private ClockSettings m_ClockSettings = null;
        private UserPreferences m_UserPreferences;
        private int nLastAlarmsCount;
        private int nLastUnackedCount;
        private IContainerSupport m_ControllerSupport = null;
        private int m_LatestLargeUtcChangeUniqueID = 0;
        /// <summary>
        /// Starts as Normal, so it holds a usable value before any window state has been recorded.
        /// </summary>
        private FormWindowState m_LastNonMinimizedState = System.Windows.Forms.FormWindowState.Normal;
        private System.Drawing.Point m_LastNonMinimizedLocation;
        private System.Drawing.Size m_LastNonMinimizedSize;
        private AlarmSummaryViewUC m_ContainerAlarmSummaryUC = null;
        private AlarmSummaryViewUC m_SystemAlarmSummaryUC = null;
        private ContainerPlanViewUC m_ContainerPlanUC = null;
        private RcEventLogViewUC m_RcEventLogUC = null;
        private SystemItemsViewUC m_SystemDevicesUC = null;
        private UserTasksViewerUC m_UserTasksViewerUC = null;
        /// <summary>
        /// m_FilterStrings maps a saved layout name to its filter string. UpdateFilterStrings
        /// replaces it with a new dictionary on each call, so code holding the old reference keeps
        /// the old content.
        /// </summary>
        private Dictionary<string, ContainerSummaryViewUC> m_ContainerLists;
        private Dictionary<string, string> m_FilterStrings;
        private string m_CaptionText = "";
        private string m_ListBeingCreated = "";
        private ContainerSummaryViewUC m_CountList = null;
        private Timer m_RowCountTimer = null;
        private Timer m_AutoPrintExportTimer = null;
        /// <summary>
        /// Property-name lists start empty here; Initialized fills them through
        /// InitPropertiesPositiveLists before subscribing to statistics changes.
        /// </summary>
        List<String> m_StatisticsPropertiesCausingPbarUpdate = new List<string>();
        List<String> m_StatisticsPropertiesCausingPlanningIndicatorUpdate = new List<string>();
        List<String> m_StatisticsPropertiesCausingStatusIndicatorsUpdate = new List<string>();
        List<String> m_StatisticsPropertiesCausingLiveIndicatorUpdate = new List<string>();
        Timer m_UpdateGatheringTimer = null;
        public bool DoNotOpenAlarmSummary = false;
        private bool m_PrepreparedListActivated = false;
        private int m_UserLogOutItemId = 0;
        private int m_UserAdminItemId = 0;
        private int m_UserSetupItemId = 0;
        private UserAccountExtractList m_UserAccountExtractList = null;
        /// <summary>
        /// Pending-update flags all start false.
        /// </summary>
        bool m_StatusIndicatorsNeedsUpdate = false;
        bool m_PlanningIndicatorNeedsUpdate = false;
        bool m_PbarNeedsUpdate = false;
        string m_LargeUtcChangeMessage = string.Empty;
        string m_DebugMenuKey = "Not ready";

        private TestPerformanceBar m_tpb = null;

        BaseMonitorWpfLibrary.LGPRSdisplayStatus iDebugMenu_LGPRSdisplayStatus = null;
        int iDebugMenu_LGPRSdisplayStatus_Test = 0;

        /// <summary>
        /// Evaluated once, when the instance is created, as the folder returned for
        /// CommonApplicationData plus a fixed subpath with backslash separators. For example,
        /// C:\ProgramData gives C:\ProgramData\VALREREN6\LastActiveUser.txt.
        /// </summary>
        private string m_LastActiveUserPath = OS_Info.Environment_.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\VALREREN6\\LastActiveUser.txt";

        private string[] pdfFiles;
        private EventHandler<ContainerSelectedEventArgs> m_ContainerSelectedHandler;
        /// <summary>
        /// Static, so one handler value is shared by every BaseMonitor instance rather than held
        /// per window.
        /// </summary>
        private static EventHandler<AlarmFlashEventArgs> s_AlarmFlashHandler;

        #region " ------ fields for Preprepared reports ------ "

        private PictureUCbase m_PicToReportLoaded = null;
        /// <summary>
        /// Point.Empty is (0,0).
        /// </summary>
        private System.Drawing.Point m_AtAglanceInitialLocation = System.Drawing.Point.Empty;
        #endregion

        #region " ------ Fields for extra gatherings ------ "
        private int m_SecondCount = 0;
        private int m_TimesAsecond = 1;
        private int m_TimesAsecond2 = 1;
        private int m_LastReadInterval = 0;
        private int m_3timesAminuteCount = 20;
        private bool m_Flip = false;

        private PictureUCbase m_PicToReportLoadedWaitExtraTick = null;
        #endregion

        #region " For Testing QP "
        int testGALDALOR = 0;
        #endregion

        #region " Shutdown Planning Check "

        private bool m_QuickPollStarted = false;
        private BaseMonitorWpfLibrary.PlanningSysStatusFileBased m_LastPlanningSysStatusFileBased = null;
        private BaseMonitorWpfLibrary.PlanningSysStatusOnlineType m_LastPlanningSysStatusOnlineType = null;
        /// <summary>
        /// Starts at DateTime.MinValue, so any real file time compares as later than it.
        /// </summary>
        private DateTime m_LastSeenNewPlanningDataFileTime = DateTime.MinValue;

        #endregion
        private bool m_LGPRScommandInProgress = false;
        private ILGPRSnode m_LGPRSnode = null;

        /// <summary>
        /// Created by a field initializer, which runs before the constructor body and so before
        /// InitializeComponent.
        /// </summary>
        TemporaryUserTaskServer m_TemporaryUserTaskServer = new TemporaryUserTaskServer();

        #region " Designer controls "

        /// <summary>
        /// Designer-managed controls, all created by InitializeComponent, which the constructor
        /// calls first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.DefaultBarAndDockingController defaultBarAndDockingController1;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem1;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem2;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem3;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem4;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem5;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem6;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem7;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem8;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem9;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem10;
        private DevExpress.XtraEditors.PanelControl TopPanel;
        private DevExpress.XtraEditors.PanelControl ContainerDetailsPanel;
        private DevExpress.XtraEditors.PanelControl LeftSidePanel;
        private System.Windows.Forms.Integration.ElementHost sidePanelControlHost;
        private BaseMonitorWpfLibrary.SidePanelControl sidePanelControl1;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraBars.BarSubItem iMainMenu_File;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_Backup;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_Print;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_Exit;
        private DevExpress.XtraBars.BarSubItem iMainMenu_View;
        private DevExpress.XtraBars.BarLargeButtonItem iViewMenu_AtAglance;
        private DevExpress.XtraBars.BarLargeButtonItem iLanguageMenu_English;
        private DevExpress.XtraBars.BarLargeButtonItem iLanguageMenu_Danish;
        private DevExpress.XtraBars.BarSubItem iMainMenu_ContainerViews;
        private DevExpress.XtraBars.BarLargeButtonItem iContainerViewsMenu_Find;
        private DevExpress.XtraBars.BarLargeButtonItem iContainerViewsMenu_Search;
        private DevExpress.XtraBars.BarLargeButtonItem iContainerViewsMenu_ContainerPlan;
        private DevExpress.XtraBars.BarSubItem iContainerViewsMenu_ContainerSummary;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem25;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem26;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem27;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem24;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_SendAllPlanningdata;
        private DevExpress.XtraBars.BarSubItem iMainMenu_History;
        private DevExpress.XtraBars.BarLargeButtonItem iHistoryMenu_EventLog;
        private DevExpress.XtraBars.BarLargeButtonItem iHistoryMenu_ContainerHistory;
        private DevExpress.XtraBars.BarSubItem iMainMenu_GeneralViews;
        private DevExpress.XtraBars.BarLargeButtonItem iViewsMenu_SystemDevices;
        private DevExpress.XtraBars.BarLargeButtonItem iViewsMenu_DigitalIO;
        private DevExpress.XtraBars.BarLargeButtonItem iViewsMenu_Statistics;
        private DevExpress.XtraBars.BarSubItem iMainMenu_Tools;
        private DevExpress.XtraBars.BarLargeButtonItem iToolsMenu_GhostWizard;
        private DevExpress.XtraBars.BarSubItem iMainMenu_Adjustments;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem40;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem41;
        private DevExpress.XtraBars.BarLargeButtonItem iCommisioningMenu_ConfigureMasterGroups;
        private DevExpress.XtraBars.BarLargeButtonItem iCommisioningMenu_PermanentAlarmPriorities;
        private DevExpress.XtraBars.BarSubItem iMainMenu_Settings;
        private DevExpress.XtraBars.BarLargeButtonItem iSettingsMenu_ValrerenSetup;
        private DevExpress.XtraBars.BarLargeButtonItem iHelpMenu_ViewLicenseSettings;
        private DevExpress.XtraBars.BarLargeButtonItem iCommisioningMenu_CreateContainerPlan;
        private DevExpress.XtraBars.BarLargeButtonItem iCommisioningMenu_UpdateDefaultRdcWalkRoute;
        private DevExpress.XtraBars.BarSubItem iMainMenu_Help;
        private DevExpress.XtraBars.BarLargeButtonItem iHelpMenu_UserHelp;
        private DevExpress.XtraBars.BarLargeButtonItem iHelpMenu_About;
        private DevExpress.XtraBars.BarLargeButtonItem iHelpMenu_ThirdPartySW;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.PopupMenu ContainerOptions;
        private DevExpress.XtraBars.BarButtonItem but_Refresh;
        private DevExpress.XtraBars.BarButtonItem but_DeleteContainer;
        private DevExpress.XtraBars.BarButtonItem but_DeleteContainers;
        private DevExpress.XtraBars.BarButtonItem but_ForceDeleteContainer;
        private DevExpress.XtraBars.BarButtonItem but_ForceDeleteContainers;
        private DevExpress.XtraBars.BarButtonItem but_MarkSpecialContainer;
        private DevExpress.XtraBars.BarButtonItem but_UnmarkSpecialContainer;
        private DevExpress.XtraBars.BarButtonItem but_AcknowledgeContainerAlarms;
        private DevExpress.XtraBars.BarButtonItem but_ShowHistoricDataGraph;
        private DevExpress.XtraBars.BarButtonItem but_ShowHistoricDataTable;
        private DevExpress.XtraBars.BarSubItem SubMenu_Operations;
        private DevExpress.XtraBars.BarButtonItem but_ChangeSetpoint;
        private DevExpress.XtraBars.BarButtonItem butStartDefrost;
        private DevExpress.XtraBars.BarButtonItem but_MakeRDClist;
        private DevExpress.XtraBars.BarLargeButtonItem iSettingsMenu_ClockSetting;
        private DevExpress.XtraBars.BarLargeButtonItem iSettingsMenu_UserAdministrator;
        private DevExpress.XtraBars.BarSubItem iSettingsMenu_Commisioning;
        private DevExpress.XtraEditors.SplitContainerControl splitMainWindow;
        private DevExpress.XtraBars.BarLargeButtonItem iViewMenu_LogOff;
        private DevExpress.XtraBars.BarCheckItem iLanguageMenu_English1;
        private DevExpress.XtraBars.BarCheckItem iLanguageMenu_Danish1;
        private DevExpress.XtraBars.BarCheckItem iCommisioningMenu_EditContainerPlan;
        private DevExpress.XtraBars.BarSubItem iToolsMenu_Simulation;
        private DevExpress.XtraBars.BarLargeButtonItem iSimulationMenu_DigIO;
        private DevExpress.XtraBars.BarLargeButtonItem iSimulationMenu_RDC;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarLargeButtonItem iSimulationMenu_DataSimu;
        private DevExpress.XtraBars.BarLargeButtonItem iSimulationMenu_AlarmSimu;
        private System.Windows.Forms.Integration.ElementHost elementHostLineBottom;
        private WpfGraphicsLibrary.LineHorizontalBlue lineHorizontalBlue1;
        private DevExpress.XtraBars.BarSubItem iSettingsMenu_Views;
        private DevExpress.XtraBars.BarSubItem iMainMenu_Language;
        private DevExpress.XtraBars.BarCheckItem iLanguageMenu_German;
        private DevExpress.XtraBars.BarSubItem iMainMenu_Debug;
        private DevExpress.XtraBars.BarLargeButtonItem iDebugMenu_OpenOldDebugForm;
        private DevExpress.XtraBars.BarLargeButtonItem iDebugMenu_ShowPLS;
        private DevExpress.XtraBars.BarLargeButtonItem iDebugMenu_ZapAll;
        private System.Windows.Forms.Panel HiddenPanel;
        private DevExpress.XtraBars.BarCheckItem iDebugMenu_ToggleStressMode;
        private System.Windows.Forms.Label lab_Stress;
        private DevExpress.XtraBars.BarButtonItem but_CreateTask;
        private DevExpress.XtraBars.BarLargeButtonItem iHelpMenu_Documentation;
        private DevExpress.XtraBars.PopupMenu popupMenu_PDFfiles;
        private DevExpress.XtraBars.BarLargeButtonItem iSimulationMenu_SetLicenseData;
        private DevExpress.XtraBars.BarCheckItem iDebugMenu_PlugLimitTestMode;
        private DevExpress.XtraBars.BarLargeButtonItem iViewsMenu_CommunicationStatistics;
        private DevExpress.XtraBars.BarButtonItem iDebugMenu_OnlineWithSlave;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarLargeButtonItem iDebugMenu_TestPerformanceBar;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarCheckItem iDebugMenu_ToggleRDCconnectSimu;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_AutoPrint;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_ConfigExport;
        private System.Windows.Forms.Integration.ElementHost elementHostTopPanel;
        private BaseMonitorWpfLibrary.TopPanelControl topPanelControl1;
        private System.Windows.Forms.Timer PluginUpdateTimer;
        private DevExpress.XtraBars.BarLargeButtonItem iDebugMenu_ToggleShowLimitationWarning;
        private DevExpress.XtraBars.BarLargeButtonItem iFileMenu_MiniStatus;
        private DevExpress.XtraBars.BarLargeButtonItem iDebugMenu_EnableLGPRS;

        #endregion

        /// <summary>
        /// Read-only view of m_ContainerPlan, which starts as null; callers must handle a null
        /// plan.
        /// </summary>
        public ContainerPlanModel.ContainerPlan TheContainerPlan
        {
            get { return m_ContainerPlan; }
        }

        /// <summary>
        /// InitializeComponent runs before Instance is set, so the static handle is only published
        /// once the controls exist. If InitializeComponent throws, Instance keeps whatever it held
        /// before.
        /// </summary>
        public BaseMonitor()
        {
            InitializeComponent();
            Instance = this;
        }

        /// <summary>
        /// Rebuilds m_FilterStrings from the container summary grid layouts. The extra and prepared
        /// layout names are merged into one exclusion list, the layouts for the grid's owner are
        /// fetched, and the filter string is stored for every layout whose name is not in that
        /// list. Example: extra {A}, prepared {B}, layouts A, B, C gives a map holding only C. A
        /// null layout list leaves the map empty.
        /// </summary>
        private void UpdateFilterStrings()
        {
            m_FilterStrings = new Dictionary<string, string>();

            // The list constructor copies the names, so the Add calls below never change
            // ContainerSummaryGrid.ExtraLayoutNames itself.
            List<string> PrepreparedlayoutNames = new List<string>(ContainerSummaryGrid.ExtraLayoutNames);

            foreach (string s in ContainerSummaryGrid.PrepreparedLayoutNames)
            {
                PrepreparedlayoutNames.Add(s);
            }

            // The merged name list is passed along with the owner key taken from
            // FlashingGridBase.LayoutOwners; the result may be null, which is checked below.
            List<LayoutSetting> layouts = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.ContainerSummaryGrid], PrepreparedlayoutNames);
            string filterString;

            if (layouts != null)
            {
                foreach (LayoutSetting layout in layouts)
                {
                    // The filter string is read for every layout, including the excluded ones,
                    // before the name check.
                    filterString = layout.GetFilterString();
                    //Ignore prepreparedLayouts / do not add them to the FilterString dict
                    if (!PrepreparedlayoutNames.Contains(layout.Name))
                    {
                        // Indexer assignment, not Add, so a repeated layout name overwrites the
                        // earlier entry instead of throwing.
                        m_FilterStrings[layout.Name] = filterString;
                    }
                }
            }
        }

        /// <summary>
        /// Binds the window to the statistics, settings and container brokers once the controller
        /// is ready; any exception aborts the remaining steps and is written to the error log.
        /// </summary>
        public override void Initialized(object sender, EventArgs e)
        {
            try
            {
                // Runs first; if it throws, the catch skips every broker step below and all of
                // them stay null.
                UpdateFilterStrings();

                m_StatBroker = controller_.GetBroker<IStatisticsBroker, IStatistics>();
                m_SettingsBroker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();

                // The broker objects are cast to IList and element [0] is taken, so at least one
                // statistics object is assumed. If indexing fails, the rest of Initialized is
                // skipped.
                m_Statistics = (IStatistics)((IList)controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>())[0];
                // Called before the subscription on the next line, so the lists are filled before
                // this object's PropertyChanged events reach the handler.
                InitPropertiesPositiveLists();
                // Event subscriptions use +=, so calling Initialized twice would attach each
                // handler twice and run it twice per event.
                m_Statistics.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_Statistics_PropertyChanged);

                // Same first-element pattern as for statistics; the events below are bound to this
                // single settings object.
                m_Settings = (ISystemSettings)((IList)controller_.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>())[0];
                m_Settings.SecurityConfigParamsChanged += m_Settings_SecurityConfigParamsChanged;
                // The alarm list's ListChanged event is bound here, after m_Settings is set, so a
                // failure in the settings steps also leaves alarm changes unobserved.
                GetAllAlarms().ListChanged += new System.ComponentModel.ListChangedEventHandler(ActiveAlarms_ListChanged);
                m_Settings.PlanningSystemParamsChanged += m_Settings_PlanningSystemParamsChanged;

                // Fetched after the statistics and settings steps; an exception in those steps
                // leaves m_ContainerBroker null.
                m_ContainerBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();

                // Uses the container broker fetched just above, so it has to stay after that line.
                m_ControllerSupport = m_ContainerBroker.GetControllerSupportInfo();

                // Runs last, after every broker and subscription has been set up; an exception in
                // any earlier step skips it.
                UpdateLGPRSindicator();
            }
            catch (Exception ex)
            {
                // Logged rather than rethrown, which would end the monitor's start; Load skips its
                // set-up when the statistics are missing.
                Valreren.Utilities.Exceptions.ExceptionHelper.HandleException(ex);
            }
        }
    }
}
