namespace BelnoRen.Views
{
    partial class BaseMonitor
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMonitor));
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.iMainMenu_File = new DevExpress.XtraBars.BarSubItem();
            this.iFileMenu_Backup = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iFileMenu_ConfigExport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iFileMenu_Print = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iFileMenu_AutoPrint = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iFileMenu_SendAllPlanningdata = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iFileMenu_MiniStatus = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iFileMenu_Exit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_Language = new DevExpress.XtraBars.BarSubItem();
            this.iLanguageMenu_English1 = new DevExpress.XtraBars.BarCheckItem();
            this.iLanguageMenu_Danish1 = new DevExpress.XtraBars.BarCheckItem();
            this.iLanguageMenu_German = new DevExpress.XtraBars.BarCheckItem();
            this.iMainMenu_View = new DevExpress.XtraBars.BarSubItem();
            this.iViewMenu_AtAglance = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_Tools = new DevExpress.XtraBars.BarSubItem();
            this.iSettingsMenu_UserAdministrator = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iHistoryMenu_ContainerHistory = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iToolsMenu_GhostWizard = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iToolsMenu_Simulation = new DevExpress.XtraBars.BarSubItem();
            this.iSimulationMenu_DigIO = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iSimulationMenu_RDC = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iSimulationMenu_DataSimu = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iSimulationMenu_AlarmSimu = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iSimulationMenu_SetLicenseData = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_Settings = new DevExpress.XtraBars.BarSubItem();
            this.iSettingsMenu_ValrerenSetup = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iSettingsMenu_Views = new DevExpress.XtraBars.BarSubItem();
            this.iViewsMenu_SystemDevices = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iViewsMenu_DigitalIO = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iViewsMenu_Statistics = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iViewsMenu_CommunicationStatistics = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iCommisioningMenu_CreateContainerPlan = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iCommisioningMenu_EditContainerPlan = new DevExpress.XtraBars.BarCheckItem();
            this.iCommisioningMenu_UpdateDefaultRdcWalkRoute = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iSettingsMenu_Commisioning = new DevExpress.XtraBars.BarSubItem();
            this.iCommisioningMenu_ConfigureMasterGroups = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iCommisioningMenu_PermanentAlarmPriorities = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_Help = new DevExpress.XtraBars.BarSubItem();
            this.iHelpMenu_UserHelp = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iHelpMenu_Documentation = new DevExpress.XtraBars.BarLargeButtonItem();
            this.popupMenu_PDFfiles = new DevExpress.XtraBars.PopupMenu(this.components);
            this.iHelpMenu_About = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iHelpMenu_ViewLicenseSettings = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iHelpMenu_ThirdPartySW = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_Debug = new DevExpress.XtraBars.BarSubItem();
            this.iDebugMenu_OpenOldDebugForm = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iDebugMenu_ShowPLS = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iDebugMenu_ZapAll = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iDebugMenu_ToggleStressMode = new DevExpress.XtraBars.BarCheckItem();
            this.iDebugMenu_PlugLimitTestMode = new DevExpress.XtraBars.BarCheckItem();
            this.iDebugMenu_OnlineWithSlave = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.iDebugMenu_TestPerformanceBar = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iDebugMenu_ToggleRDCconnectSimu = new DevExpress.XtraBars.BarCheckItem();
            this.iDebugMenu_ToggleShowLimitationWarning = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem2 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem3 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem4 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem5 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem6 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem7 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem8 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem9 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem10 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iLanguageMenu_English = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iLanguageMenu_Danish = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_ContainerViews = new DevExpress.XtraBars.BarSubItem();
            this.iContainerViewsMenu_Find = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iContainerViewsMenu_Search = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iContainerViewsMenu_ContainerPlan = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem24 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iContainerViewsMenu_ContainerSummary = new DevExpress.XtraBars.BarSubItem();
            this.barLargeButtonItem25 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem26 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem27 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_History = new DevExpress.XtraBars.BarSubItem();
            this.iHistoryMenu_EventLog = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iMainMenu_GeneralViews = new DevExpress.XtraBars.BarSubItem();
            this.iMainMenu_Adjustments = new DevExpress.XtraBars.BarSubItem();
            this.barLargeButtonItem40 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem41 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.but_Refresh = new DevExpress.XtraBars.BarButtonItem();
            this.but_DeleteContainer = new DevExpress.XtraBars.BarButtonItem();
            this.but_DeleteContainers = new DevExpress.XtraBars.BarButtonItem();
            this.but_ForceDeleteContainer = new DevExpress.XtraBars.BarButtonItem();
            this.but_ForceDeleteContainers = new DevExpress.XtraBars.BarButtonItem();
            this.but_MarkSpecialContainer = new DevExpress.XtraBars.BarButtonItem();
            this.but_UnmarkSpecialContainer = new DevExpress.XtraBars.BarButtonItem();
            this.but_AcknowledgeContainerAlarms = new DevExpress.XtraBars.BarButtonItem();
            this.but_ShowHistoricDataGraph = new DevExpress.XtraBars.BarButtonItem();
            this.but_ShowHistoricDataTable = new DevExpress.XtraBars.BarButtonItem();
            this.SubMenu_Operations = new DevExpress.XtraBars.BarSubItem();
            this.but_ChangeSetpoint = new DevExpress.XtraBars.BarButtonItem();
            this.butStartDefrost = new DevExpress.XtraBars.BarButtonItem();
            this.but_MakeRDClist = new DevExpress.XtraBars.BarButtonItem();
            this.iSettingsMenu_ClockSetting = new DevExpress.XtraBars.BarLargeButtonItem();
            this.iViewMenu_LogOff = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.but_CreateTask = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.defaultBarAndDockingController1 = new DevExpress.XtraBars.DefaultBarAndDockingController(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.TopPanel = new DevExpress.XtraEditors.PanelControl();
            this.lab_Stress = new System.Windows.Forms.Label();
            this.elementHostTopPanel = new System.Windows.Forms.Integration.ElementHost();
            this.topPanelControl1 = new BaseMonitorWpfLibrary.TopPanelControl();
            this.HiddenPanel = new System.Windows.Forms.Panel();
            this.elementHostLineBottom = new System.Windows.Forms.Integration.ElementHost();
            this.lineHorizontalBlue1 = new WpfGraphicsLibrary.LineHorizontalBlue();
            this.LeftSidePanel = new DevExpress.XtraEditors.PanelControl();
            this.sidePanelControlHost = new System.Windows.Forms.Integration.ElementHost();
            this.sidePanelControl1 = new BaseMonitorWpfLibrary.SidePanelControl();
            this.ContainerDetailsPanel = new DevExpress.XtraEditors.PanelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.ContainerOptions = new DevExpress.XtraBars.PopupMenu(this.components);
            this.splitMainWindow = new DevExpress.XtraEditors.SplitContainerControl();
            this.PluginUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.iDebugMenu_EnableLGPRS = new DevExpress.XtraBars.BarLargeButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_PDFfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopPanel)).BeginInit();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeftSidePanel)).BeginInit();
            this.LeftSidePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerDetailsPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitMainWindow)).BeginInit();
            this.splitMainWindow.SuspendLayout();
            this.SuspendLayout();
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.LookAndFeel.SkinName = "Valreren6Skin";
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barLargeButtonItem1,
            this.barLargeButtonItem2,
            this.barLargeButtonItem3,
            this.barLargeButtonItem4,
            this.barLargeButtonItem5,
            this.barLargeButtonItem6,
            this.barLargeButtonItem7,
            this.barLargeButtonItem8,
            this.barLargeButtonItem9,
            this.barLargeButtonItem10,
            this.iMainMenu_File,
            this.iFileMenu_Backup,
            this.iFileMenu_Print,
            this.iFileMenu_Exit,
            this.iMainMenu_View,
            this.iViewMenu_AtAglance,
            this.iLanguageMenu_English,
            this.iLanguageMenu_Danish,
            this.iMainMenu_ContainerViews,
            this.iContainerViewsMenu_Find,
            this.iContainerViewsMenu_Search,
            this.iContainerViewsMenu_ContainerPlan,
            this.barLargeButtonItem24,
            this.iContainerViewsMenu_ContainerSummary,
            this.barLargeButtonItem25,
            this.barLargeButtonItem26,
            this.barLargeButtonItem27,
            this.iFileMenu_SendAllPlanningdata,
            this.iMainMenu_History,
            this.iHistoryMenu_EventLog,
            this.iHistoryMenu_ContainerHistory,
            this.iMainMenu_GeneralViews,
            this.iViewsMenu_SystemDevices,
            this.iViewsMenu_DigitalIO,
            this.iViewsMenu_Statistics,
            this.iMainMenu_Tools,
            this.iToolsMenu_GhostWizard,
            this.iMainMenu_Adjustments,
            this.barLargeButtonItem40,
            this.barLargeButtonItem41,
            this.iCommisioningMenu_ConfigureMasterGroups,
            this.iCommisioningMenu_PermanentAlarmPriorities,
            this.iMainMenu_Settings,
            this.iSettingsMenu_ValrerenSetup,
            this.iCommisioningMenu_CreateContainerPlan,
            this.iHelpMenu_ViewLicenseSettings,
            this.iCommisioningMenu_UpdateDefaultRdcWalkRoute,
            this.iMainMenu_Help,
            this.iHelpMenu_UserHelp,
            this.iHelpMenu_About,
            this.iHelpMenu_ThirdPartySW,
            this.but_Refresh,
            this.but_DeleteContainer,
            this.but_DeleteContainers,
            this.but_ForceDeleteContainer,
            this.but_ForceDeleteContainers,
            this.but_MarkSpecialContainer,
            this.but_UnmarkSpecialContainer,
            this.but_AcknowledgeContainerAlarms,
            this.but_ShowHistoricDataGraph,
            this.but_ShowHistoricDataTable,
            this.SubMenu_Operations,
            this.but_ChangeSetpoint,
            this.butStartDefrost,
            this.but_MakeRDClist,
            this.iSettingsMenu_ClockSetting,
            this.iSettingsMenu_UserAdministrator,
            this.iSettingsMenu_Commisioning,
            this.iViewMenu_LogOff,
            this.iLanguageMenu_English1,
            this.iLanguageMenu_Danish1,
            this.iCommisioningMenu_EditContainerPlan,
            this.iToolsMenu_Simulation,
            this.iSimulationMenu_DigIO,
            this.iSimulationMenu_RDC,
            this.barCheckItem1,
            this.iSimulationMenu_DataSimu,
            this.iSimulationMenu_AlarmSimu,
            this.iSettingsMenu_Views,
            this.iMainMenu_Language,
            this.iLanguageMenu_German,
            this.iMainMenu_Debug,
            this.iDebugMenu_OpenOldDebugForm,
            this.iDebugMenu_ShowPLS,
            this.iDebugMenu_ZapAll,
            this.iDebugMenu_ToggleStressMode,
            this.but_CreateTask,
            this.iHelpMenu_Documentation,
            this.iSimulationMenu_SetLicenseData,
            this.iDebugMenu_PlugLimitTestMode,
            this.iViewsMenu_CommunicationStatistics,
            this.iDebugMenu_OnlineWithSlave,
            this.barButtonItem2,
            this.barSubItem1,
            this.iDebugMenu_TestPerformanceBar,
            this.barButtonItem1,
            this.iDebugMenu_ToggleRDCconnectSimu,
            this.iFileMenu_AutoPrint,
            this.iFileMenu_ConfigExport,
            this.iDebugMenu_ToggleShowLimitationWarning,
            this.iFileMenu_MiniStatus,
            this.iDebugMenu_EnableLGPRS});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 107;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_File),
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_Language),
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_View),
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_Tools),
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_Settings),
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_Help),
            new DevExpress.XtraBars.LinkPersistInfo(this.iMainMenu_Debug)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // iMainMenu_File
            // 
            this.iMainMenu_File.Caption = "File";
            this.iMainMenu_File.Id = 10;
            this.iMainMenu_File.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_Backup),
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_ConfigExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_Print),
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_AutoPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_SendAllPlanningdata, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_MiniStatus, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.iFileMenu_Exit, true)});
            this.iMainMenu_File.Name = "iMainMenu_File";
            this.iMainMenu_File.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iFileMenu_Backup
            // 
            this.iFileMenu_Backup.Caption = "Backup...";
            this.iFileMenu_Backup.Id = 11;
            this.iFileMenu_Backup.Name = "iFileMenu_Backup";
            this.iFileMenu_Backup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iFileMenu_Backup_ItemClick);
            // 
            // iFileMenu_ConfigExport
            // 
            this.iFileMenu_ConfigExport.Caption = "Configuration export...";
            this.iFileMenu_ConfigExport.Id = 102;
            this.iFileMenu_ConfigExport.Name = "iFileMenu_ConfigExport";
            this.iFileMenu_ConfigExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iFileMenu_ConfigExport_ItemClick);
            // 
            // iFileMenu_Print
            // 
            this.iFileMenu_Print.Caption = "Print/Export (Ctrl+P)...";
            this.iFileMenu_Print.Id = 12;
            this.iFileMenu_Print.Name = "iFileMenu_Print";
            this.iFileMenu_Print.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iFileMenu_Print_ItemClick);
            // 
            // iFileMenu_AutoPrint
            // 
            this.iFileMenu_AutoPrint.Caption = "Auto print/export...";
            this.iFileMenu_AutoPrint.Id = 101;
            this.iFileMenu_AutoPrint.Name = "iFileMenu_AutoPrint";
            this.iFileMenu_AutoPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iFileMenu_AutoPrint_ItemClick);
            // 
            // iFileMenu_SendAllPlanningdata
            // 
            this.iFileMenu_SendAllPlanningdata.Caption = "Send all Monitoring Data";
            this.iFileMenu_SendAllPlanningdata.Id = 36;
            this.iFileMenu_SendAllPlanningdata.Name = "iFileMenu_SendAllPlanningdata";
            this.iFileMenu_SendAllPlanningdata.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iFileMenu_SendAllPlanningdata_ItemClick);
            // 
            // iFileMenu_MiniStatus
            // 
            this.iFileMenu_MiniStatus.Caption = "Switch to Mini Status (Shift+Ctrl+M)";
            this.iFileMenu_MiniStatus.Id = 105;
            this.iFileMenu_MiniStatus.Name = "iFileMenu_MiniStatus";
            this.iFileMenu_MiniStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iViewMenu_AtAglance_ItemClick);
            // 
            // iFileMenu_Exit
            // 
            this.iFileMenu_Exit.Caption = "Exit";
            this.iFileMenu_Exit.Id = 13;
            this.iFileMenu_Exit.Name = "iFileMenu_Exit";
            this.iFileMenu_Exit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iFileMenu_Exit_ItemClick);
            // 
            // iMainMenu_Language
            // 
            this.iMainMenu_Language.Caption = "Language";
            this.iMainMenu_Language.Id = 82;
            this.iMainMenu_Language.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iLanguageMenu_English1),
            new DevExpress.XtraBars.LinkPersistInfo(this.iLanguageMenu_Danish1),
            new DevExpress.XtraBars.LinkPersistInfo(this.iLanguageMenu_German)});
            this.iMainMenu_Language.Name = "iMainMenu_Language";
            this.iMainMenu_Language.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iLanguageMenu_English1
            // 
            this.iLanguageMenu_English1.Caption = "English";
            this.iLanguageMenu_English1.Description = "en-US";
            this.iLanguageMenu_English1.Id = 72;
            this.iLanguageMenu_English1.Name = "iLanguageMenu_English1";
            this.iLanguageMenu_English1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iLanguageMenu_English_ItemClick);
            // 
            // iLanguageMenu_Danish1
            // 
            this.iLanguageMenu_Danish1.Caption = "Danish";
            this.iLanguageMenu_Danish1.Description = "da-DK";
            this.iLanguageMenu_Danish1.Id = 73;
            this.iLanguageMenu_Danish1.Name = "iLanguageMenu_Danish1";
            this.iLanguageMenu_Danish1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iLanguageMenu_Danish_ItemClick);
            // 
            // iLanguageMenu_German
            // 
            this.iLanguageMenu_German.Caption = "German";
            this.iLanguageMenu_German.Description = "de-DE";
            this.iLanguageMenu_German.Id = 83;
            this.iLanguageMenu_German.Name = "iLanguageMenu_German";
            this.iLanguageMenu_German.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.iLanguageMenu_German_CheckedChanged);
            // 
            // iMainMenu_View
            // 
            this.iMainMenu_View.Caption = "View";
            this.iMainMenu_View.Id = 14;
            this.iMainMenu_View.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iViewMenu_AtAglance, true)});
            this.iMainMenu_View.Name = "iMainMenu_View";
            this.iMainMenu_View.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iViewMenu_AtAglance
            // 
            this.iViewMenu_AtAglance.Caption = "Switch to Mini Status (Shift+Ctrl+M)";
            this.iViewMenu_AtAglance.Id = 15;
            this.iViewMenu_AtAglance.Name = "iViewMenu_AtAglance";
            this.iViewMenu_AtAglance.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iViewMenu_AtAglance_ItemClick);
            // 
            // iMainMenu_Tools
            // 
            this.iMainMenu_Tools.Caption = "Tools";
            this.iMainMenu_Tools.Id = 45;
            this.iMainMenu_Tools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iSettingsMenu_UserAdministrator),
            new DevExpress.XtraBars.LinkPersistInfo(this.iHistoryMenu_ContainerHistory),
            new DevExpress.XtraBars.LinkPersistInfo(this.iToolsMenu_GhostWizard),
            new DevExpress.XtraBars.LinkPersistInfo(this.iToolsMenu_Simulation)});
            this.iMainMenu_Tools.Name = "iMainMenu_Tools";
            this.iMainMenu_Tools.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iSettingsMenu_UserAdministrator
            // 
            this.iSettingsMenu_UserAdministrator.Caption = "User Administrator...";
            this.iSettingsMenu_UserAdministrator.Id = 69;
            this.iSettingsMenu_UserAdministrator.Name = "iSettingsMenu_UserAdministrator";
            this.iSettingsMenu_UserAdministrator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSettingsMenu_UserAdministrator_ItemClick);
            // 
            // iHistoryMenu_ContainerHistory
            // 
            this.iHistoryMenu_ContainerHistory.Caption = "Container History...";
            this.iHistoryMenu_ContainerHistory.Id = 39;
            this.iHistoryMenu_ContainerHistory.Name = "iHistoryMenu_ContainerHistory";
            this.iHistoryMenu_ContainerHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iHistoryMenu_ContainerHistory_ItemClick);
            // 
            // iToolsMenu_GhostWizard
            // 
            this.iToolsMenu_GhostWizard.Caption = "Ghost Wizard";
            this.iToolsMenu_GhostWizard.Id = 47;
            this.iToolsMenu_GhostWizard.Name = "iToolsMenu_GhostWizard";
            this.iToolsMenu_GhostWizard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iToolsMenu_GhostWizard_ItemClick);
            // 
            // iToolsMenu_Simulation
            // 
            this.iToolsMenu_Simulation.Caption = "Simulation";
            this.iToolsMenu_Simulation.Id = 75;
            this.iToolsMenu_Simulation.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iSimulationMenu_DigIO),
            new DevExpress.XtraBars.LinkPersistInfo(this.iSimulationMenu_RDC),
            new DevExpress.XtraBars.LinkPersistInfo(this.iSimulationMenu_DataSimu),
            new DevExpress.XtraBars.LinkPersistInfo(this.iSimulationMenu_AlarmSimu),
            new DevExpress.XtraBars.LinkPersistInfo(this.iSimulationMenu_SetLicenseData)});
            this.iToolsMenu_Simulation.Name = "iToolsMenu_Simulation";
            // 
            // iSimulationMenu_DigIO
            // 
            this.iSimulationMenu_DigIO.Caption = "Simulate digital I/O";
            this.iSimulationMenu_DigIO.Id = 76;
            this.iSimulationMenu_DigIO.Name = "iSimulationMenu_DigIO";
            this.iSimulationMenu_DigIO.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSimulationMenu_DigIO_ItemClick);
            // 
            // iSimulationMenu_RDC
            // 
            this.iSimulationMenu_RDC.Caption = "Simulate RDC unit";
            this.iSimulationMenu_RDC.Id = 77;
            this.iSimulationMenu_RDC.Name = "iSimulationMenu_RDC";
            this.iSimulationMenu_RDC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSimulationMenu_RDC_ItemClick);
            // 
            // iSimulationMenu_DataSimu
            // 
            this.iSimulationMenu_DataSimu.Caption = "Stop data simulation";
            this.iSimulationMenu_DataSimu.Id = 79;
            this.iSimulationMenu_DataSimu.Name = "iSimulationMenu_DataSimu";
            this.iSimulationMenu_DataSimu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSimulationMenu_DataSimu_ItemClick);
            // 
            // iSimulationMenu_AlarmSimu
            // 
            this.iSimulationMenu_AlarmSimu.Caption = "Start alarm simulation";
            this.iSimulationMenu_AlarmSimu.Id = 80;
            this.iSimulationMenu_AlarmSimu.Name = "iSimulationMenu_AlarmSimu";
            this.iSimulationMenu_AlarmSimu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSimulationMenu_AlarmSimu_ItemClick);
            // 
            // iSimulationMenu_SetLicenseData
            // 
            this.iSimulationMenu_SetLicenseData.Caption = "Set \"License\" data";
            this.iSimulationMenu_SetLicenseData.Id = 92;
            this.iSimulationMenu_SetLicenseData.Name = "iSimulationMenu_SetLicenseData";
            this.iSimulationMenu_SetLicenseData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSimulationMenu_SetLicenseData_ItemClick);
            // 
            // iMainMenu_Settings
            // 
            this.iMainMenu_Settings.Caption = "Settings";
            this.iMainMenu_Settings.Id = 53;
            this.iMainMenu_Settings.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iSettingsMenu_ValrerenSetup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.iSettingsMenu_Views),
            new DevExpress.XtraBars.LinkPersistInfo(this.iCommisioningMenu_CreateContainerPlan, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.iCommisioningMenu_EditContainerPlan),
            new DevExpress.XtraBars.LinkPersistInfo(this.iCommisioningMenu_UpdateDefaultRdcWalkRoute),
            new DevExpress.XtraBars.LinkPersistInfo(this.iSettingsMenu_Commisioning, true)});
            this.iMainMenu_Settings.Name = "iMainMenu_Settings";
            this.iMainMenu_Settings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iSettingsMenu_ValrerenSetup
            // 
            this.iSettingsMenu_ValrerenSetup.Caption = "VALREREN Setup...";
            this.iSettingsMenu_ValrerenSetup.Id = 54;
            this.iSettingsMenu_ValrerenSetup.Name = "iSettingsMenu_ValrerenSetup";
            this.iSettingsMenu_ValrerenSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iCommisioningMenu_ValrerenSetup_ItemClick);
            // 
            // iSettingsMenu_Views
            // 
            this.iSettingsMenu_Views.Caption = "Views";
            this.iSettingsMenu_Views.Id = 81;
            this.iSettingsMenu_Views.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iViewsMenu_SystemDevices),
            new DevExpress.XtraBars.LinkPersistInfo(this.iViewsMenu_DigitalIO),
            new DevExpress.XtraBars.LinkPersistInfo(this.iViewsMenu_Statistics),
            new DevExpress.XtraBars.LinkPersistInfo(this.iViewsMenu_CommunicationStatistics)});
            this.iSettingsMenu_Views.Name = "iSettingsMenu_Views";
            // 
            // iViewsMenu_SystemDevices
            // 
            this.iViewsMenu_SystemDevices.Caption = "System Devices";
            this.iViewsMenu_SystemDevices.Id = 42;
            this.iViewsMenu_SystemDevices.Name = "iViewsMenu_SystemDevices";
            this.iViewsMenu_SystemDevices.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iGeneralViewsMenu_SystemDevices_ItemClick);
            // 
            // iViewsMenu_DigitalIO
            // 
            this.iViewsMenu_DigitalIO.Caption = "Digital I/O";
            this.iViewsMenu_DigitalIO.Id = 43;
            this.iViewsMenu_DigitalIO.Name = "iViewsMenu_DigitalIO";
            this.iViewsMenu_DigitalIO.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iGeneralViewsMenu_DigitalIO_ItemClick);
            // 
            // iViewsMenu_Statistics
            // 
            this.iViewsMenu_Statistics.Caption = "Statistics";
            this.iViewsMenu_Statistics.Id = 44;
            this.iViewsMenu_Statistics.Name = "iViewsMenu_Statistics";
            this.iViewsMenu_Statistics.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.iViewsMenu_Statistics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iGeneralViewsMenu_Statistics_ItemClick);
            // 
            // iViewsMenu_CommunicationStatistics
            // 
            this.iViewsMenu_CommunicationStatistics.Caption = "PCT communication statistics";
            this.iViewsMenu_CommunicationStatistics.Id = 94;
            this.iViewsMenu_CommunicationStatistics.Name = "iViewsMenu_CommunicationStatistics";
            this.iViewsMenu_CommunicationStatistics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iViewsMenu_CommunicationStatistics_ItemClick);
            // 
            // iCommisioningMenu_CreateContainerPlan
            // 
            this.iCommisioningMenu_CreateContainerPlan.Caption = "Create Container Plan...";
            this.iCommisioningMenu_CreateContainerPlan.Id = 55;
            this.iCommisioningMenu_CreateContainerPlan.Name = "iCommisioningMenu_CreateContainerPlan";
            this.iCommisioningMenu_CreateContainerPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iCommisioningMenu_CreateContainerPlan_ItemClick);
            // 
            // iCommisioningMenu_EditContainerPlan
            // 
            this.iCommisioningMenu_EditContainerPlan.Caption = "Edit Container Plan";
            this.iCommisioningMenu_EditContainerPlan.Id = 74;
            this.iCommisioningMenu_EditContainerPlan.Name = "iCommisioningMenu_EditContainerPlan";
            this.iCommisioningMenu_EditContainerPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iCommisioningMenu_EditContainerPlan_ItemClick);
            // 
            // iCommisioningMenu_UpdateDefaultRdcWalkRoute
            // 
            this.iCommisioningMenu_UpdateDefaultRdcWalkRoute.Caption = "Update Default RDC Walk Route";
            this.iCommisioningMenu_UpdateDefaultRdcWalkRoute.Id = 58;
            this.iCommisioningMenu_UpdateDefaultRdcWalkRoute.Name = "iCommisioningMenu_UpdateDefaultRdcWalkRoute";
            this.iCommisioningMenu_UpdateDefaultRdcWalkRoute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iCommisioningMenu_UpdateDefaultRdcWalkRoute_ItemClick);
            // 
            // iSettingsMenu_Commisioning
            // 
            this.iSettingsMenu_Commisioning.Caption = "Configuration";
            this.iSettingsMenu_Commisioning.Id = 70;
            this.iSettingsMenu_Commisioning.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iCommisioningMenu_ConfigureMasterGroups),
            new DevExpress.XtraBars.LinkPersistInfo(this.iCommisioningMenu_PermanentAlarmPriorities)});
            this.iSettingsMenu_Commisioning.Name = "iSettingsMenu_Commisioning";
            // 
            // iCommisioningMenu_ConfigureMasterGroups
            // 
            this.iCommisioningMenu_ConfigureMasterGroups.Caption = "Configure Master Groups...";
            this.iCommisioningMenu_ConfigureMasterGroups.Id = 51;
            this.iCommisioningMenu_ConfigureMasterGroups.Name = "iCommisioningMenu_ConfigureMasterGroups";
            toolTipItem1.Text = "(future)";
            superToolTip1.Items.Add(toolTipItem1);
            this.iCommisioningMenu_ConfigureMasterGroups.SuperTip = superToolTip1;
            this.iCommisioningMenu_ConfigureMasterGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iCommisioningMenu_ConfigureMasterGroups_ItemClick);
            // 
            // iCommisioningMenu_PermanentAlarmPriorities
            // 
            this.iCommisioningMenu_PermanentAlarmPriorities.Caption = "Permanent Alarm Priorities...";
            this.iCommisioningMenu_PermanentAlarmPriorities.Id = 52;
            this.iCommisioningMenu_PermanentAlarmPriorities.Name = "iCommisioningMenu_PermanentAlarmPriorities";
            toolTipItem2.Text = "Edit the permanent alarm priorities\r\n(future)";
            superToolTip2.Items.Add(toolTipItem2);
            this.iCommisioningMenu_PermanentAlarmPriorities.SuperTip = superToolTip2;
            this.iCommisioningMenu_PermanentAlarmPriorities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iCommisioningMenu_PermanentAlarmPriorities_ItemClick);
            // 
            // iMainMenu_Help
            // 
            this.iMainMenu_Help.Caption = "Help";
            this.iMainMenu_Help.Id = 59;
            this.iMainMenu_Help.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iHelpMenu_UserHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.iHelpMenu_Documentation),
            new DevExpress.XtraBars.LinkPersistInfo(this.iHelpMenu_About, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.iHelpMenu_ViewLicenseSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.iHelpMenu_ThirdPartySW)});
            this.iMainMenu_Help.Name = "iMainMenu_Help";
            this.iMainMenu_Help.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iHelpMenu_UserHelp
            // 
            this.iHelpMenu_UserHelp.Caption = "User Help (F1)...";
            this.iHelpMenu_UserHelp.Id = 60;
            this.iHelpMenu_UserHelp.Name = "iHelpMenu_UserHelp";
            this.iHelpMenu_UserHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iHelpMenu_UserHelp_ItemClick);
            // 
            // iHelpMenu_Documentation
            // 
            this.iHelpMenu_Documentation.ActAsDropDown = true;
            this.iHelpMenu_Documentation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.iHelpMenu_Documentation.Caption = "Documentation";
            this.iHelpMenu_Documentation.DropDownControl = this.popupMenu_PDFfiles;
            this.iHelpMenu_Documentation.Hint = "Open documents";
            this.iHelpMenu_Documentation.Id = 91;
            this.iHelpMenu_Documentation.Name = "iHelpMenu_Documentation";
            this.iHelpMenu_Documentation.ShowCaptionOnBar = false;
            // 
            // popupMenu_PDFfiles
            // 
            this.popupMenu_PDFfiles.Manager = this.barManager1;
            this.popupMenu_PDFfiles.Name = "popupMenu_PDFfiles";
            this.popupMenu_PDFfiles.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_PDFfiles_BeforePopup);
            // 
            // iHelpMenu_About
            // 
            this.iHelpMenu_About.Caption = "About VALREREN...";
            this.iHelpMenu_About.Id = 65;
            this.iHelpMenu_About.Name = "iHelpMenu_About";
            this.iHelpMenu_About.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iHelpMenu_About_ItemClick);
            // 
            // iHelpMenu_ViewLicenseSettings
            // 
            this.iHelpMenu_ViewLicenseSettings.Caption = "View License Settings...";
            this.iHelpMenu_ViewLicenseSettings.Id = 57;
            this.iHelpMenu_ViewLicenseSettings.Name = "iHelpMenu_ViewLicenseSettings";
            this.iHelpMenu_ViewLicenseSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSettingsMenu_ViewLicenseSettings_ItemClick);
            // 
            // iHelpMenu_ThirdPartySW
            // 
            this.iHelpMenu_ThirdPartySW.Caption = "Third party software...";
            this.iHelpMenu_ThirdPartySW.Id = 66;
            this.iHelpMenu_ThirdPartySW.Name = "iHelpMenu_ThirdPartySW";
            this.iHelpMenu_ThirdPartySW.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iHelpMenu_ThirdPartySW_ItemClick);
            // 
            // iMainMenu_Debug
            // 
            this.iMainMenu_Debug.Caption = "Debug";
            this.iMainMenu_Debug.Id = 84;
            this.iMainMenu_Debug.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_OpenOldDebugForm),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_ShowPLS),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_ZapAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_ToggleStressMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_PlugLimitTestMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_OnlineWithSlave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_EnableLGPRS)});
            this.iMainMenu_Debug.Name = "iMainMenu_Debug";
            this.iMainMenu_Debug.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SomeMainMenu_ItemClick);
            // 
            // iDebugMenu_OpenOldDebugForm
            // 
            this.iDebugMenu_OpenOldDebugForm.Caption = "Open old debug form";
            this.iDebugMenu_OpenOldDebugForm.Id = 85;
            this.iDebugMenu_OpenOldDebugForm.Name = "iDebugMenu_OpenOldDebugForm";
            this.iDebugMenu_OpenOldDebugForm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_OpenOldDebugForm_ItemClick);
            // 
            // iDebugMenu_ShowPLS
            // 
            this.iDebugMenu_ShowPLS.Caption = "Show PLS window";
            this.iDebugMenu_ShowPLS.Id = 86;
            this.iDebugMenu_ShowPLS.Name = "iDebugMenu_ShowPLS";
            this.iDebugMenu_ShowPLS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_ShowPLS_ItemClick);
            // 
            // iDebugMenu_ZapAll
            // 
            this.iDebugMenu_ZapAll.Caption = "Zap all containers";
            this.iDebugMenu_ZapAll.Id = 87;
            this.iDebugMenu_ZapAll.Name = "iDebugMenu_ZapAll";
            this.iDebugMenu_ZapAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_ZapAll_ItemClick);
            // 
            // iDebugMenu_ToggleStressMode
            // 
            this.iDebugMenu_ToggleStressMode.Caption = "Stress mode";
            this.iDebugMenu_ToggleStressMode.Id = 89;
            this.iDebugMenu_ToggleStressMode.Name = "iDebugMenu_ToggleStressMode";
            this.iDebugMenu_ToggleStressMode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_ToggleStressMode_ItemClick);
            // 
            // iDebugMenu_PlugLimitTestMode
            // 
            this.iDebugMenu_PlugLimitTestMode.Caption = "Plug limit test mode";
            this.iDebugMenu_PlugLimitTestMode.Id = 93;
            this.iDebugMenu_PlugLimitTestMode.Name = "iDebugMenu_PlugLimitTestMode";
            this.iDebugMenu_PlugLimitTestMode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_PlugLimitTestMode_ItemClick);
            // 
            // iDebugMenu_OnlineWithSlave
            // 
            this.iDebugMenu_OnlineWithSlave.Caption = "Online With Slave";
            this.iDebugMenu_OnlineWithSlave.Id = 95;
            this.iDebugMenu_OnlineWithSlave.Name = "iDebugMenu_OnlineWithSlave";
            this.iDebugMenu_OnlineWithSlave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_OnlineWithSlave_ItemClick);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Monitor tests";
            this.barSubItem1.Id = 97;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_TestPerformanceBar),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_ToggleRDCconnectSimu),
            new DevExpress.XtraBars.LinkPersistInfo(this.iDebugMenu_ToggleShowLimitationWarning)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // iDebugMenu_TestPerformanceBar
            // 
            this.iDebugMenu_TestPerformanceBar.Caption = "Test Performance Bar";
            this.iDebugMenu_TestPerformanceBar.Id = 98;
            this.iDebugMenu_TestPerformanceBar.Name = "iDebugMenu_TestPerformanceBar";
            this.iDebugMenu_TestPerformanceBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_TestPerformanceBar_ItemClick);
            // 
            // iDebugMenu_ToggleRDCconnectSimu
            // 
            this.iDebugMenu_ToggleRDCconnectSimu.Caption = "Allow RDC connect simulation";
            this.iDebugMenu_ToggleRDCconnectSimu.Id = 100;
            this.iDebugMenu_ToggleRDCconnectSimu.Name = "iDebugMenu_ToggleRDCconnectSimu";
            this.iDebugMenu_ToggleRDCconnectSimu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_ToggleRDCconnectSimu_ItemClick);
            // 
            // iDebugMenu_ToggleShowLimitationWarning
            // 
            this.iDebugMenu_ToggleShowLimitationWarning.Caption = "Toggle show Limitation Warning";
            this.iDebugMenu_ToggleShowLimitationWarning.Id = 104;
            this.iDebugMenu_ToggleShowLimitationWarning.Name = "iDebugMenu_ToggleShowLimitationWarning";
            this.iDebugMenu_ToggleShowLimitationWarning.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_ToggleShowLimitationWarning_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Test hourly logging";
            this.barButtonItem1.Id = 99;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1016, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 734);
            this.barDockControlBottom.Size = new System.Drawing.Size(1016, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 710);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1016, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 710);
            // 
            // barLargeButtonItem1
            // 
            this.barLargeButtonItem1.Caption = "File";
            this.barLargeButtonItem1.Id = 0;
            this.barLargeButtonItem1.Name = "barLargeButtonItem1";
            // 
            // barLargeButtonItem2
            // 
            this.barLargeButtonItem2.Caption = "View";
            this.barLargeButtonItem2.Id = 1;
            this.barLargeButtonItem2.Name = "barLargeButtonItem2";
            // 
            // barLargeButtonItem3
            // 
            this.barLargeButtonItem3.Caption = "Container Views";
            this.barLargeButtonItem3.Id = 2;
            this.barLargeButtonItem3.Name = "barLargeButtonItem3";
            // 
            // barLargeButtonItem4
            // 
            this.barLargeButtonItem4.Caption = "Planning Data";
            this.barLargeButtonItem4.Id = 3;
            this.barLargeButtonItem4.Name = "barLargeButtonItem4";
            // 
            // barLargeButtonItem5
            // 
            this.barLargeButtonItem5.Caption = "History";
            this.barLargeButtonItem5.Id = 4;
            this.barLargeButtonItem5.Name = "barLargeButtonItem5";
            // 
            // barLargeButtonItem6
            // 
            this.barLargeButtonItem6.Caption = "Service";
            this.barLargeButtonItem6.Id = 5;
            this.barLargeButtonItem6.Name = "barLargeButtonItem6";
            // 
            // barLargeButtonItem7
            // 
            this.barLargeButtonItem7.Caption = "Tools";
            this.barLargeButtonItem7.Id = 6;
            this.barLargeButtonItem7.Name = "barLargeButtonItem7";
            // 
            // barLargeButtonItem8
            // 
            this.barLargeButtonItem8.Caption = "Adjustments";
            this.barLargeButtonItem8.Id = 7;
            this.barLargeButtonItem8.Name = "barLargeButtonItem8";
            // 
            // barLargeButtonItem9
            // 
            this.barLargeButtonItem9.Caption = "Settings";
            this.barLargeButtonItem9.Id = 8;
            this.barLargeButtonItem9.Name = "barLargeButtonItem9";
            // 
            // barLargeButtonItem10
            // 
            this.barLargeButtonItem10.Caption = "Help";
            this.barLargeButtonItem10.Id = 9;
            this.barLargeButtonItem10.Name = "barLargeButtonItem10";
            // 
            // iLanguageMenu_English
            // 
            this.iLanguageMenu_English.Caption = "English";
            this.iLanguageMenu_English.Id = 21;
            this.iLanguageMenu_English.Name = "iLanguageMenu_English";
            this.iLanguageMenu_English.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iLanguageMenu_English_ItemClick);
            // 
            // iLanguageMenu_Danish
            // 
            this.iLanguageMenu_Danish.Caption = "Danish";
            this.iLanguageMenu_Danish.Id = 22;
            this.iLanguageMenu_Danish.Name = "iLanguageMenu_Danish";
            this.iLanguageMenu_Danish.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iLanguageMenu_Danish_ItemClick);
            // 
            // iMainMenu_ContainerViews
            // 
            this.iMainMenu_ContainerViews.Caption = "Container Views";
            this.iMainMenu_ContainerViews.Id = 23;
            this.iMainMenu_ContainerViews.Name = "iMainMenu_ContainerViews";
            // 
            // iContainerViewsMenu_Find
            // 
            this.iContainerViewsMenu_Find.Caption = "Find (Ctrl+F)...";
            this.iContainerViewsMenu_Find.Id = 24;
            this.iContainerViewsMenu_Find.Name = "iContainerViewsMenu_Find";
            this.iContainerViewsMenu_Find.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iContainerViewsMenu_Find_ItemClick);
            // 
            // iContainerViewsMenu_Search
            // 
            this.iContainerViewsMenu_Search.Caption = "Search (Shift+Ctrl+F)...";
            this.iContainerViewsMenu_Search.Id = 25;
            this.iContainerViewsMenu_Search.Name = "iContainerViewsMenu_Search";
            this.iContainerViewsMenu_Search.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iContainerViewsMenu_Search_ItemClick);
            // 
            // iContainerViewsMenu_ContainerPlan
            // 
            this.iContainerViewsMenu_ContainerPlan.Caption = "Container Plan";
            this.iContainerViewsMenu_ContainerPlan.Id = 26;
            this.iContainerViewsMenu_ContainerPlan.Name = "iContainerViewsMenu_ContainerPlan";
            this.iContainerViewsMenu_ContainerPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iContainerViewsMenu_ContainerPlan_ItemClick);
            // 
            // barLargeButtonItem24
            // 
            this.barLargeButtonItem24.Caption = "barLargeButtonItem24";
            this.barLargeButtonItem24.Id = 27;
            this.barLargeButtonItem24.Name = "barLargeButtonItem24";
            // 
            // iContainerViewsMenu_ContainerSummary
            // 
            this.iContainerViewsMenu_ContainerSummary.Caption = "Container Summary";
            this.iContainerViewsMenu_ContainerSummary.Id = 28;
            this.iContainerViewsMenu_ContainerSummary.Name = "iContainerViewsMenu_ContainerSummary";
            // 
            // barLargeButtonItem25
            // 
            this.barLargeButtonItem25.Caption = "All containers standard";
            this.barLargeButtonItem25.Id = 29;
            this.barLargeButtonItem25.Name = "barLargeButtonItem25";
            // 
            // barLargeButtonItem26
            // 
            this.barLargeButtonItem26.Caption = "Malfunction List";
            this.barLargeButtonItem26.Id = 30;
            this.barLargeButtonItem26.Name = "barLargeButtonItem26";
            // 
            // barLargeButtonItem27
            // 
            this.barLargeButtonItem27.Caption = "Special Reefers";
            this.barLargeButtonItem27.Id = 31;
            this.barLargeButtonItem27.Name = "barLargeButtonItem27";
            // 
            // iMainMenu_History
            // 
            this.iMainMenu_History.Caption = "History";
            this.iMainMenu_History.Id = 37;
            this.iMainMenu_History.Name = "iMainMenu_History";
            // 
            // iHistoryMenu_EventLog
            // 
            this.iHistoryMenu_EventLog.Caption = "Event Log";
            this.iHistoryMenu_EventLog.Id = 38;
            this.iHistoryMenu_EventLog.Name = "iHistoryMenu_EventLog";
            this.iHistoryMenu_EventLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iHistoryMenu_EventLog_ItemClick);
            // 
            // iMainMenu_GeneralViews
            // 
            this.iMainMenu_GeneralViews.Caption = "General Views";
            this.iMainMenu_GeneralViews.Id = 40;
            this.iMainMenu_GeneralViews.Name = "iMainMenu_GeneralViews";
            // 
            // iMainMenu_Adjustments
            // 
            this.iMainMenu_Adjustments.Caption = "Adjustments";
            this.iMainMenu_Adjustments.Id = 48;
            this.iMainMenu_Adjustments.Name = "iMainMenu_Adjustments";
            // 
            // barLargeButtonItem40
            // 
            this.barLargeButtonItem40.Caption = "Clock Setting...";
            this.barLargeButtonItem40.Id = 49;
            this.barLargeButtonItem40.Name = "barLargeButtonItem40";
            // 
            // barLargeButtonItem41
            // 
            this.barLargeButtonItem41.Caption = "User Administrator...";
            this.barLargeButtonItem41.Id = 50;
            this.barLargeButtonItem41.Name = "barLargeButtonItem41";
            // 
            // but_Refresh
            // 
            this.but_Refresh.Caption = "Refresh now";
            this.but_Refresh.Id = 67;
            this.but_Refresh.Name = "but_Refresh";
            this.but_Refresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_Refresh_ItemClick);
            // 
            // but_DeleteContainer
            // 
            this.but_DeleteContainer.Caption = "Delete container";
            this.but_DeleteContainer.Id = 151;
            this.but_DeleteContainer.Name = "but_DeleteContainer";
            this.but_DeleteContainer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_DeleteContainer_ItemClick);
            // 
            // but_DeleteContainers
            // 
            this.but_DeleteContainers.Caption = "Delete containers";
            this.but_DeleteContainers.Id = 163;
            this.but_DeleteContainers.Name = "but_DeleteContainers";
            this.but_DeleteContainers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_DeleteContainer_ItemClick);
            // 
            // but_ForceDeleteContainer
            // 
            this.but_ForceDeleteContainer.Caption = "Force delete container";
            this.but_ForceDeleteContainer.Id = 152;
            this.but_ForceDeleteContainer.Name = "but_ForceDeleteContainer";
            this.but_ForceDeleteContainer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_ForceDeleteContainer_ItemClick);
            // 
            // but_ForceDeleteContainers
            // 
            this.but_ForceDeleteContainers.Caption = "Force delete containers";
            this.but_ForceDeleteContainers.Id = 164;
            this.but_ForceDeleteContainers.Name = "but_ForceDeleteContainers";
            this.but_ForceDeleteContainers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_ForceDeleteContainer_ItemClick);
            // 
            // but_MarkSpecialContainer
            // 
            this.but_MarkSpecialContainer.Caption = "Mark special reefer";
            this.but_MarkSpecialContainer.Id = 153;
            this.but_MarkSpecialContainer.Name = "but_MarkSpecialContainer";
            this.but_MarkSpecialContainer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_MarkSpecialContainer_ItemClick);
            // 
            // but_UnmarkSpecialContainer
            // 
            this.but_UnmarkSpecialContainer.Caption = "Unmark special reefer";
            this.but_UnmarkSpecialContainer.Id = 154;
            this.but_UnmarkSpecialContainer.Name = "but_UnmarkSpecialContainer";
            this.but_UnmarkSpecialContainer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_UnmarkSpecialContainer_ItemClick);
            // 
            // but_AcknowledgeContainerAlarms
            // 
            this.but_AcknowledgeContainerAlarms.Caption = "Acknowledge container\'s alarms";
            this.but_AcknowledgeContainerAlarms.Id = 155;
            this.but_AcknowledgeContainerAlarms.Name = "but_AcknowledgeContainerAlarms";
            this.but_AcknowledgeContainerAlarms.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_AcknowledgeContainerAlarms_ItemClick);
            // 
            // but_ShowHistoricDataGraph
            // 
            this.but_ShowHistoricDataGraph.Caption = "Show historic data (graph)";
            this.but_ShowHistoricDataGraph.Id = 156;
            this.but_ShowHistoricDataGraph.Name = "but_ShowHistoricDataGraph";
            this.but_ShowHistoricDataGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_ShowHistoricData_ItemClick);
            // 
            // but_ShowHistoricDataTable
            // 
            this.but_ShowHistoricDataTable.Caption = "Show historic data (table)";
            this.but_ShowHistoricDataTable.Id = 166;
            this.but_ShowHistoricDataTable.Name = "but_ShowHistoricDataTable";
            this.but_ShowHistoricDataTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_ShowHistoricDataTable_ItemClick);
            // 
            // SubMenu_Operations
            // 
            this.SubMenu_Operations.Caption = "Operations";
            this.SubMenu_Operations.Id = 157;
            this.SubMenu_Operations.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.but_ChangeSetpoint),
            new DevExpress.XtraBars.LinkPersistInfo(this.butStartDefrost)});
            this.SubMenu_Operations.Name = "SubMenu_Operations";
            this.SubMenu_Operations.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // but_ChangeSetpoint
            // 
            this.but_ChangeSetpoint.Caption = "Change setpoint";
            this.but_ChangeSetpoint.Id = 158;
            this.but_ChangeSetpoint.Name = "but_ChangeSetpoint";
            this.but_ChangeSetpoint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_ChangeSetpoint_ItemClick);
            // 
            // butStartDefrost
            // 
            this.butStartDefrost.Caption = "Start defrost";
            this.butStartDefrost.Id = 159;
            this.butStartDefrost.Name = "butStartDefrost";
            this.butStartDefrost.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.butStartDefrost_ItemClick);
            // 
            // but_MakeRDClist
            // 
            this.but_MakeRDClist.Caption = "Make RDC list";
            this.but_MakeRDClist.Id = 175;
            this.but_MakeRDClist.Name = "but_MakeRDClist";
            this.but_MakeRDClist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_MakeRDClist_ItemClick);
            // 
            // iSettingsMenu_ClockSetting
            // 
            this.iSettingsMenu_ClockSetting.Caption = "Clock Setting...";
            this.iSettingsMenu_ClockSetting.Id = 68;
            this.iSettingsMenu_ClockSetting.Name = "iSettingsMenu_ClockSetting";
            this.iSettingsMenu_ClockSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iSettingsMenu_ClockSetting_ItemClick);
            // 
            // iViewMenu_LogOff
            // 
            this.iViewMenu_LogOff.Caption = "Log User Off";
            this.iViewMenu_LogOff.Id = 71;
            this.iViewMenu_LogOff.Name = "iViewMenu_LogOff";
            this.iViewMenu_LogOff.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iViewMenu_LogOff_ItemClick);
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "Start data simulation";
            this.barCheckItem1.Id = 78;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // but_CreateTask
            // 
            this.but_CreateTask.Caption = "Create task";
            this.but_CreateTask.Id = 90;
            this.but_CreateTask.Name = "but_CreateTask";
            this.but_CreateTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_CreateTask_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "OnlineWithSlave (debug)";
            this.barButtonItem2.Id = 96;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // defaultBarAndDockingController1
            // 
            this.defaultBarAndDockingController1.Controller.AppearancesBar.MainMenu.BackColor = System.Drawing.Color.SteelBlue;
            this.defaultBarAndDockingController1.Controller.AppearancesBar.MainMenu.Options.UseBackColor = true;
            this.defaultBarAndDockingController1.Controller.LookAndFeel.SkinName = "Valreren6Skin";
            this.defaultBarAndDockingController1.Controller.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Valreren6Skin";
            // 
            // TopPanel
            // 
            this.TopPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.TopPanel.Appearance.Options.UseBackColor = true;
            this.TopPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.TopPanel.Controls.Add(this.lab_Stress);
            this.TopPanel.Controls.Add(this.elementHostTopPanel);
            this.TopPanel.Controls.Add(this.HiddenPanel);
            this.TopPanel.Controls.Add(this.elementHostLineBottom);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 24);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(1016, 41);
            this.TopPanel.TabIndex = 4;
            // 
            // lab_Stress
            // 
            this.lab_Stress.AutoSize = true;
            this.lab_Stress.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Stress.ForeColor = System.Drawing.Color.Chartreuse;
            this.lab_Stress.Location = new System.Drawing.Point(466, 6);
            this.lab_Stress.Name = "lab_Stress";
            this.lab_Stress.Size = new System.Drawing.Size(173, 24);
            this.lab_Stress.TabIndex = 9;
            this.lab_Stress.Text = "*STRESS MODE*";
            this.lab_Stress.Visible = false;
            // 
            // elementHostTopPanel
            // 
            this.elementHostTopPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHostTopPanel.Location = new System.Drawing.Point(0, 0);
            this.elementHostTopPanel.Name = "elementHostTopPanel";
            this.elementHostTopPanel.Size = new System.Drawing.Size(1016, 39);
            this.elementHostTopPanel.TabIndex = 11;
            this.elementHostTopPanel.Text = "elementHost1";
            this.elementHostTopPanel.Child = this.topPanelControl1;
            // 
            // HiddenPanel
            // 
            this.HiddenPanel.Location = new System.Drawing.Point(415, 6);
            this.HiddenPanel.Name = "HiddenPanel";
            this.HiddenPanel.Size = new System.Drawing.Size(13, 23);
            this.HiddenPanel.TabIndex = 8;
            this.HiddenPanel.Visible = false;
            // 
            // elementHostLineBottom
            // 
            this.elementHostLineBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.elementHostLineBottom.Location = new System.Drawing.Point(0, 39);
            this.elementHostLineBottom.Name = "elementHostLineBottom";
            this.elementHostLineBottom.Size = new System.Drawing.Size(1016, 2);
            this.elementHostLineBottom.TabIndex = 5;
            this.elementHostLineBottom.Text = "elementHost1";
            this.elementHostLineBottom.Child = this.lineHorizontalBlue1;
            // 
            // LeftSidePanel
            // 
            this.LeftSidePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.LeftSidePanel.Controls.Add(this.sidePanelControlHost);
            this.LeftSidePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftSidePanel.Location = new System.Drawing.Point(0, 65);
            this.LeftSidePanel.Name = "LeftSidePanel";
            this.LeftSidePanel.Size = new System.Drawing.Size(200, 669);
            this.LeftSidePanel.TabIndex = 5;
            // 
            // sidePanelControlHost
            // 
            this.sidePanelControlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sidePanelControlHost.Location = new System.Drawing.Point(0, 0);
            this.sidePanelControlHost.Name = "sidePanelControlHost";
            this.sidePanelControlHost.Size = new System.Drawing.Size(200, 669);
            this.sidePanelControlHost.TabIndex = 0;
            this.sidePanelControlHost.Text = "elementHost2";
            this.sidePanelControlHost.Child = this.sidePanelControl1;
            // 
            // ContainerDetailsPanel
            // 
            this.ContainerDetailsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ContainerDetailsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ContainerDetailsPanel.Location = new System.Drawing.Point(200, 484);
            this.ContainerDetailsPanel.Name = "ContainerDetailsPanel";
            this.ContainerDetailsPanel.Size = new System.Drawing.Size(816, 250);
            this.ContainerDetailsPanel.TabIndex = 6;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ContainerOptions
            // 
            this.ContainerOptions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.but_Refresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.but_DeleteContainer, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_DeleteContainers),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_ForceDeleteContainer),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_ForceDeleteContainers),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_MarkSpecialContainer, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_UnmarkSpecialContainer),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_ShowHistoricDataTable, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_ShowHistoricDataGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_AcknowledgeContainerAlarms, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_CreateTask),
            new DevExpress.XtraBars.LinkPersistInfo(this.SubMenu_Operations),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_MakeRDClist)});
            this.ContainerOptions.Manager = this.barManager1;
            this.ContainerOptions.Name = "ContainerOptions";
            // 
            // splitMainWindow
            // 
            this.splitMainWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMainWindow.Location = new System.Drawing.Point(200, 65);
            this.splitMainWindow.Name = "splitMainWindow";
            this.splitMainWindow.Panel1.Text = "Panel1";
            this.splitMainWindow.Panel2.Text = "Panel2";
            this.splitMainWindow.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            this.splitMainWindow.Size = new System.Drawing.Size(816, 419);
            this.splitMainWindow.SplitterPosition = 383;
            this.splitMainWindow.TabIndex = 7;
            this.splitMainWindow.Text = "splitContainerControl1";
            // 
            // PluginUpdateTimer
            // 
            this.PluginUpdateTimer.Interval = 1000;
            this.PluginUpdateTimer.Tick += new System.EventHandler(this.PluginUpdateTimer_Tick);
            // 
            // iDebugMenu_EnableLGPRS
            // 
            this.iDebugMenu_EnableLGPRS.Caption = "Enable LGPRS";
            this.iDebugMenu_EnableLGPRS.Id = 106;
            this.iDebugMenu_EnableLGPRS.Name = "iDebugMenu_EnableLGPRS";
            this.iDebugMenu_EnableLGPRS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iDebugMenu_EnableLGPRS_ItemClick);
            // 
            // BaseMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitMainWindow);
            this.Controls.Add(this.ContainerDetailsPanel);
            this.Controls.Add(this.LeftSidePanel);
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "BaseMonitor";
            this.Text = "BelnoRen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseMonitor_FormClosing);
            this.Load += new System.EventHandler(this.BaseMonitor_Load);
            this.SizeChanged += new System.EventHandler(this.BaseMonitor_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.BaseMonitor_VisibleChanged);
            this.Click += new System.EventHandler(this.BaseMonitor_Click);
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_PDFfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopPanel)).EndInit();
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeftSidePanel)).EndInit();
            this.LeftSidePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ContainerDetailsPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitMainWindow)).EndInit();
            this.splitMainWindow.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
