namespace BelnoRen.Views
{
    public partial class SettingsForm : Valreren.ModelViewController.MVCViewBase
    {
        /// <summary>
        /// Methode pour la prise en charge de Designer - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.butApply = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.AutoCleanUpTab = new System.Windows.Forms.TabPage();
            this.cbEnableAutoDelete = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbBlockIfUnackedAlarms = new DevExpress.XtraEditors.CheckEdit();
            this.lblDeleteDelayUnit = new DevExpress.XtraEditors.LabelControl();
            this.teDeleteDelay = new DevExpress.XtraEditors.TimeEdit();
            this.lblDeleteDelay = new DevExpress.XtraEditors.LabelControl();
            this.AlarmOptionsTab = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbEmailNotificationEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butEditEmailAddresses = new System.Windows.Forms.Button();
            this.butConfigureNotificationGroups = new System.Windows.Forms.Button();
            this.seWrongIDalarmDelay = new DevExpress.XtraEditors.SpinEdit();
            this.cbEnableWrongIDalarms = new DevExpress.XtraEditors.CheckEdit();
            this.lblWrongIDalarmDelayUnit = new DevExpress.XtraEditors.LabelControl();
            this.lblWrongIDalarmDelay = new DevExpress.XtraEditors.LabelControl();
            this.seDisconnectDelay = new DevExpress.XtraEditors.SpinEdit();
            this.seGMSstopsAlarm = new DevExpress.XtraEditors.SpinEdit();
            this.chkGMSstopsAlarmEnable = new DevExpress.XtraEditors.CheckEdit();
            this.lblGMSstopsAlarmUnit = new DevExpress.XtraEditors.LabelControl();
            this.lblGMSstopsAlarm = new DevExpress.XtraEditors.LabelControl();
            this.cbEnableDisconnectAlarms = new DevExpress.XtraEditors.CheckEdit();
            this.cb_commandAlarmsEnableCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.lblDisconnectAlarmDelayUnit = new DevExpress.XtraEditors.LabelControl();
            this.maxOperationTimeUnitLabel = new DevExpress.XtraEditors.LabelControl();
            this.setpointUnitLabel = new DevExpress.XtraEditors.LabelControl();
            this.setpointDeltaLabel = new DevExpress.XtraEditors.LabelControl();
            this.setpointAlarmsEnabledCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.te_maxTimeCommandEdit = new DevExpress.XtraEditors.TimeEdit();
            this.maxOperationTimeLabel = new DevExpress.XtraEditors.LabelControl();
            this.setpointDeltaSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.lblDisconnectAlarmDelay = new DevExpress.XtraEditors.LabelControl();
            this.DataObsoletionTab = new System.Windows.Forms.TabPage();
            this.cbDataObsoletionEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.gbObsoletionDelays = new System.Windows.Forms.GroupBox();
            this.teObsoletionDelay_LGPRS = new DevExpress.XtraEditors.TimeEdit();
            this.lblObsoletionDelay_RDC = new DevExpress.XtraEditors.LabelControl();
            this.lblObsoletionDelay_EXT = new DevExpress.XtraEditors.LabelControl();
            this.lblObsoletionDelayUnit_RDC = new DevExpress.XtraEditors.LabelControl();
            this.lblObsoletionDelayUnit_EXT = new DevExpress.XtraEditors.LabelControl();
            this.teObsoletionDelay_EXT = new DevExpress.XtraEditors.TimeEdit();
            this.seObsoletionDelay_RDC = new DevExpress.XtraEditors.SpinEdit();
            this.lblObsoletionDelay_LGPRS = new DevExpress.XtraEditors.LabelControl();
            this.lblObsoletionDelay_PWR = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.lblObsoletionDelayUnit_LGPRS = new DevExpress.XtraEditors.LabelControl();
            this.lblObsoletionDelayUnit_PWR = new DevExpress.XtraEditors.LabelControl();
            this.teObsoletionDelay_PWR = new DevExpress.XtraEditors.TimeEdit();
            this.LoggingTab = new System.Windows.Forms.TabPage();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.cbEnableTempLog = new DevExpress.XtraEditors.CheckEdit();
            this.gbTempLogConfiguration = new System.Windows.Forms.GroupBox();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.but_BrowseForLogFolder = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.tb_LogStoreFolder = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_4 = new DevExpress.XtraEditors.LabelControl();
            this.seAssumeRecycledDays = new DevExpress.XtraEditors.SpinEdit();
            this.lbl_2 = new DevExpress.XtraEditors.LabelControl();
            this.seTempLogAutodelteAge = new DevExpress.XtraEditors.SpinEdit();
            this.label_3 = new DevExpress.XtraEditors.LabelControl();
            this.LoadDataImportTab = new System.Windows.Forms.TabPage();
            this._loadDataCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.but_Info = new System.Windows.Forms.Button();
            this._loadDataShareLabel = new DevExpress.XtraEditors.LabelControl();
            this._loadDataSharePath = new DevExpress.XtraEditors.TextEdit();
            this.grpExpectedSetpointRequirements = new System.Windows.Forms.GroupBox();
            this.optBadExpSPisUnknownSP = new DevExpress.XtraEditors.CheckEdit();
            this.optBadExpSPisRecordToIgnore = new DevExpress.XtraEditors.CheckEdit();
            this.optBadExpSPisBadRecord = new DevExpress.XtraEditors.CheckEdit();
            this.optBadExpSPisDryReefer = new DevExpress.XtraEditors.CheckEdit();
            this.grpLocationStrictness = new System.Windows.Forms.GroupBox();
            this.optLocationAny = new DevExpress.XtraEditors.CheckEdit();
            this.optLocationNotEmpty = new DevExpress.XtraEditors.CheckEdit();
            this.optLocationInContainerPlan = new DevExpress.XtraEditors.CheckEdit();
            this.grpStrictness = new System.Windows.Forms.GroupBox();
            this.optRejectUnreadableRecords = new DevExpress.XtraEditors.CheckEdit();
            this.optRejectRecordsWithAnyError = new DevExpress.XtraEditors.CheckEdit();
            this.optRequireErrorFreeImportFile = new DevExpress.XtraEditors.CheckEdit();
            this.grpPlanningDataImportAlarming = new System.Windows.Forms.GroupBox();
            this.optNoAlarmOnImport = new DevExpress.XtraEditors.CheckEdit();
            this.optAlarmOnRecordReject = new DevExpress.XtraEditors.CheckEdit();
            this.optAlarmOnFileReject = new DevExpress.XtraEditors.CheckEdit();
            this.chkLoaddataStopsAlarmEnable = new DevExpress.XtraEditors.CheckEdit();
            this.lblLoaddataStopsAlarm = new DevExpress.XtraEditors.LabelControl();
            this.lblLoaddataStopsAlarmUnit = new DevExpress.XtraEditors.LabelControl();
            this.seLoaddataStopsAlarm = new DevExpress.XtraEditors.SpinEdit();
            this._csvReaderEditButton = new System.Windows.Forms.Button();
            this.but_BrowseImportFolder = new DevExpress.XtraEditors.SimpleButton();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this._loadDataFolderName = new DevExpress.XtraEditors.TextEdit();
            this.terminalServerTab = new System.Windows.Forms.TabPage();
            this.terminalServerSettingsControl1 = new BelnoRen.Views.Settings.Controls.TerminalServerSettingsControl();
            this.FourpoleTab = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkEdit_EnableFMMOfflineAlarm = new DevExpress.XtraEditors.CheckEdit();
            this.label_FMMOfflineAlarmDelayUnit = new DevExpress.XtraEditors.LabelControl();
            this.timeEdit_FMMOfflineAlarmDelay = new DevExpress.XtraEditors.TimeEdit();
            this.label_FMMOfflineAlarmDelay = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit_EnableDefrostingTooLongAlarm = new DevExpress.XtraEditors.CheckEdit();
            this.label_DefrostingTooLongTimeLimitUnit = new DevExpress.XtraEditors.LabelControl();
            this.timeEdit_DefrostingTooLongTimeLimit = new DevExpress.XtraEditors.TimeEdit();
            this.label_DefrostingTooLongTimeLimit = new DevExpress.XtraEditors.LabelControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.timeEdit_CutOffTimeAfterDefrost = new DevExpress.XtraEditors.TimeEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.timeEdit_CutOffTimeAfterPlugIn = new DevExpress.XtraEditors.TimeEdit();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning = new DevExpress.XtraEditors.CheckEdit();
            this.label_TimeFromAllSignalsOffToDisconnectedUnit = new DevExpress.XtraEditors.LabelControl();
            this.timeEdit_TimeFromAllSignalsOffToDisconnected = new DevExpress.XtraEditors.TimeEdit();
            this.label_TimeFromAllSignalsOffToDisconnected = new DevExpress.XtraEditors.LabelControl();
            this.EmailNotificationTab = new System.Windows.Forms.TabPage();
            this.butTestSendMail = new System.Windows.Forms.Button();
            this.gbSenderAddress = new System.Windows.Forms.GroupBox();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lblResultingSenderAddress = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txtSenderName = new DevExpress.XtraEditors.TextEdit();
            this.txtSenderDomain = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.gbEmailNotificationConfiguration = new System.Windows.Forms.GroupBox();
            this.txtMailServerPort = new DevExpress.XtraEditors.SpinEdit();
            this.gbSecurity = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.txt_Domain = new DevExpress.XtraEditors.TextEdit();
            this.cbUseSSL = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailServerPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailServerUserName = new DevExpress.XtraEditors.TextEdit();
            this.lblIDonMailServer = new DevExpress.XtraEditors.LabelControl();
            this.txtMailServer = new DevExpress.XtraEditors.TextEdit();
            this.lblMailServer = new DevExpress.XtraEditors.LabelControl();
            this.GaldalorTab = new System.Windows.Forms.TabPage();
            this.ce_EnableGALDALOR = new DevExpress.XtraEditors.CheckEdit();
            this.gb_GALDALORExport = new System.Windows.Forms.GroupBox();
            this.te_GALDALORFolderShareLabel = new DevExpress.XtraEditors.LabelControl();
            this.te_GALDALORFolderSharePath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.but_TestGALDALORFileCreation = new DevExpress.XtraEditors.SimpleButton();
            this.but_BrowseForGALDALORFolder = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.te_GALDALORFolder = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.GALDALORPlugInTab = new System.Windows.Forms.TabPage();
            this.te_GALDALORFolder_PlugIn = new DevExpress.XtraEditors.TextEdit();
            this.butEditGMSfolder = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.te_GALDALORFolderSharePath_PlugIn = new DevExpress.XtraEditors.TextEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelGALDALORLocalFolderOnly = new System.Windows.Forms.Panel();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.rb_GALDALORPlugIn_DeliverByWebService = new DevExpress.XtraEditors.CheckEdit();
            this.rb_GALDALORPlugIn_DeliverByEmail = new DevExpress.XtraEditors.CheckEdit();
            this.rb_GALDALORPlugIn_StoreInLocalFolder = new DevExpress.XtraEditors.CheckEdit();
            this.panelGALDALORWebservice = new System.Windows.Forms.Panel();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.tb_GALDALORPlugIn_WebServiceURL = new DevExpress.XtraEditors.TextEdit();
            this.panelGALDALOREmail = new System.Windows.Forms.Panel();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.te_GALDALORReceiver_PlugIn = new DevExpress.XtraEditors.TextEdit();
            this.te_GALDALORFolderShareLabel_PlugIn = new DevExpress.XtraEditors.LabelControl();
            this.ClockConfigTab = new System.Windows.Forms.TabPage();
            this.spinUtcWarningDelta = new DevExpress.XtraEditors.SpinEdit();
            this.grpMainRule2Settings = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_AllowLMTSyncFromExternalSouce = new DevExpress.XtraEditors.CheckEdit();
            this.cb_AllowUTCSyncFromExternalSouce = new DevExpress.XtraEditors.CheckEdit();
            this.spinCustomStepSize = new DevExpress.XtraEditors.SpinEdit();
            this.lblCustomSetpSize = new DevExpress.XtraEditors.LabelControl();
            this.optLMTcustom = new DevExpress.XtraEditors.CheckEdit();
            this.optLMTstandard = new DevExpress.XtraEditors.CheckEdit();
            this.lblUtcWarningDeltaUnit = new DevExpress.XtraEditors.LabelControl();
            this.chkWarnIfLargeUtcChange = new DevExpress.XtraEditors.CheckEdit();
            this.grpMainRule1Settings = new System.Windows.Forms.GroupBox();
            this.optSettingBoth = new DevExpress.XtraEditors.CheckEdit();
            this.optExternalSettingOnly = new DevExpress.XtraEditors.CheckEdit();
            this.grpClockSettingMainRule = new System.Windows.Forms.GroupBox();
            this.optValrerenClockIndependent = new DevExpress.XtraEditors.CheckEdit();
            this.optWindowsDecides = new DevExpress.XtraEditors.CheckEdit();
            this.SecurityTab = new System.Windows.Forms.TabPage();
            this.picPadLockLocked4 = new DevExpress.XtraEditors.PictureEdit();
            this.picPadLockLocked3 = new DevExpress.XtraEditors.PictureEdit();
            this.picPadLockLocked2 = new DevExpress.XtraEditors.PictureEdit();
            this.picPadLockLocked1 = new DevExpress.XtraEditors.PictureEdit();
            this.picPadLockOpen = new DevExpress.XtraEditors.PictureEdit();
            this.cbUserAuthenticationEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.grpSecurityConfig = new System.Windows.Forms.GroupBox();
            this.spinActualLogOffTime = new DevExpress.XtraEditors.SpinEdit();
            this.lblActualLogOffTimeUnit = new DevExpress.XtraEditors.LabelControl();
            this.lblActualLogOffTime = new DevExpress.XtraEditors.LabelControl();
            this.chkLogOffByTimer = new DevExpress.XtraEditors.CheckEdit();
            this.chkBindToWindowsUser = new DevExpress.XtraEditors.CheckEdit();
            this.chkUsePasswords = new DevExpress.XtraEditors.CheckEdit();
            this.butOK = new System.Windows.Forms.Button();
            this.iSystemSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.AutoCleanUpTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableAutoDelete.Properties)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBlockIfUnackedAlarms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDeleteDelay.Properties)).BeginInit();
            this.AlarmOptionsTab.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEmailNotificationEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seWrongIDalarmDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableWrongIDalarms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seDisconnectDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seGMSstopsAlarm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGMSstopsAlarmEnable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableDisconnectAlarms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_commandAlarmsEnableCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpointAlarmsEnabledCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_maxTimeCommandEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpointDeltaSpinEdit.Properties)).BeginInit();
            this.DataObsoletionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDataObsoletionEnabled.Properties)).BeginInit();
            this.gbObsoletionDelays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teObsoletionDelay_LGPRS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teObsoletionDelay_EXT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seObsoletionDelay_RDC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teObsoletionDelay_PWR.Properties)).BeginInit();
            this.LoggingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableTempLog.Properties)).BeginInit();
            this.gbTempLogConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_LogStoreFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seAssumeRecycledDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTempLogAutodelteAge.Properties)).BeginInit();
            this.LoadDataImportTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._loadDataCheckBox.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._loadDataSharePath.Properties)).BeginInit();
            this.grpExpectedSetpointRequirements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisUnknownSP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisRecordToIgnore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisBadRecord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisDryReefer.Properties)).BeginInit();
            this.grpLocationStrictness.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optLocationAny.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLocationNotEmpty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLocationInContainerPlan.Properties)).BeginInit();
            this.grpStrictness.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optRejectUnreadableRecords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRejectRecordsWithAnyError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRequireErrorFreeImportFile.Properties)).BeginInit();
            this.grpPlanningDataImportAlarming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optNoAlarmOnImport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAlarmOnRecordReject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAlarmOnFileReject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoaddataStopsAlarmEnable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLoaddataStopsAlarm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._loadDataFolderName.Properties)).BeginInit();
            this.terminalServerTab.SuspendLayout();
            this.FourpoleTab.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_EnableFMMOfflineAlarm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_FMMOfflineAlarmDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_EnableDefrostingTooLongAlarm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_DefrostingTooLongTimeLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_CutOffTimeAfterDefrost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_CutOffTimeAfterPlugIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties)).BeginInit();
            this.EmailNotificationTab.SuspendLayout();
            this.gbSenderAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderDomain.Properties)).BeginInit();
            this.gbEmailNotificationConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServerPort.Properties)).BeginInit();
            this.gbSecurity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_Domain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServerPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServerUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServer.Properties)).BeginInit();
            this.GaldalorTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ce_EnableGALDALOR.Properties)).BeginInit();
            this.gb_GALDALORExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolderSharePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolder.Properties)).BeginInit();
            this.GALDALORPlugInTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolder_PlugIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolderSharePath_PlugIn.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panelGALDALORLocalFolderOnly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rb_GALDALORPlugIn_DeliverByWebService.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rb_GALDALORPlugIn_DeliverByEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties)).BeginInit();
            this.panelGALDALORWebservice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_GALDALORPlugIn_WebServiceURL.Properties)).BeginInit();
            this.panelGALDALOREmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORReceiver_PlugIn.Properties)).BeginInit();
            this.ClockConfigTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinUtcWarningDelta.Properties)).BeginInit();
            this.grpMainRule2Settings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cb_AllowLMTSyncFromExternalSouce.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_AllowUTCSyncFromExternalSouce.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinCustomStepSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLMTcustom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLMTstandard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarnIfLargeUtcChange.Properties)).BeginInit();
            this.grpMainRule1Settings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optSettingBoth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optExternalSettingOnly.Properties)).BeginInit();
            this.grpClockSettingMainRule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optValrerenClockIndependent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWindowsDecides.Properties)).BeginInit();
            this.SecurityTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockOpen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUserAuthenticationEnabled.Properties)).BeginInit();
            this.grpSecurityConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinActualLogOffTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogOffByTimer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBindToWindowsUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePasswords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iSystemSettingsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // butApply
            // 
            resources.ApplyResources(this.butApply, "butApply");
            this.butApply.Name = "butApply";
            this.butApply.UseVisualStyleBackColor = true;
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.AutoCleanUpTab);
            this.tabControl1.Controls.Add(this.AlarmOptionsTab);
            this.tabControl1.Controls.Add(this.DataObsoletionTab);
            this.tabControl1.Controls.Add(this.LoggingTab);
            this.tabControl1.Controls.Add(this.LoadDataImportTab);
            this.tabControl1.Controls.Add(this.terminalServerTab);
            this.tabControl1.Controls.Add(this.FourpoleTab);
            this.tabControl1.Controls.Add(this.EmailNotificationTab);
            this.tabControl1.Controls.Add(this.GaldalorTab);
            this.tabControl1.Controls.Add(this.GALDALORPlugInTab);
            this.tabControl1.Controls.Add(this.ClockConfigTab);
            this.tabControl1.Controls.Add(this.SecurityTab);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // AutoCleanUpTab
            // 
            this.AutoCleanUpTab.Controls.Add(this.cbEnableAutoDelete);
            this.AutoCleanUpTab.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.AutoCleanUpTab, "AutoCleanUpTab");
            this.AutoCleanUpTab.Name = "AutoCleanUpTab";
            this.AutoCleanUpTab.UseVisualStyleBackColor = true;
            // 
            // cbEnableAutoDelete
            // 
            resources.ApplyResources(this.cbEnableAutoDelete, "cbEnableAutoDelete");
            this.cbEnableAutoDelete.Name = "cbEnableAutoDelete";
            this.cbEnableAutoDelete.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbEnableAutoDelete.Properties.Appearance.Font")));
            this.cbEnableAutoDelete.Properties.Appearance.Options.UseFont = true;
            this.cbEnableAutoDelete.Properties.AutoWidth = true;
            this.cbEnableAutoDelete.Properties.Caption = resources.GetString("cbEnableAutoDelete.Properties.Caption");
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.cbBlockIfUnackedAlarms);
            this.groupBox3.Controls.Add(this.lblDeleteDelayUnit);
            this.groupBox3.Controls.Add(this.teDeleteDelay);
            this.groupBox3.Controls.Add(this.lblDeleteDelay);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cbBlockIfUnackedAlarms
            // 
            resources.ApplyResources(this.cbBlockIfUnackedAlarms, "cbBlockIfUnackedAlarms");
            this.cbBlockIfUnackedAlarms.Name = "cbBlockIfUnackedAlarms";
            this.cbBlockIfUnackedAlarms.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbBlockIfUnackedAlarms.Properties.Appearance.Font")));
            this.cbBlockIfUnackedAlarms.Properties.Appearance.Options.UseFont = true;
            this.cbBlockIfUnackedAlarms.Properties.AutoWidth = true;
            this.cbBlockIfUnackedAlarms.Properties.Caption = resources.GetString("cbBlockIfUnackedAlarms.Properties.Caption");
            // 
            // lblDeleteDelayUnit
            // 
            this.lblDeleteDelayUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblDeleteDelayUnit.Appearance.Font")));
            resources.ApplyResources(this.lblDeleteDelayUnit, "lblDeleteDelayUnit");
            this.lblDeleteDelayUnit.Name = "lblDeleteDelayUnit";
            // 
            // teDeleteDelay
            // 
            resources.ApplyResources(this.teDeleteDelay, "teDeleteDelay");
            this.teDeleteDelay.Name = "teDeleteDelay";
            this.teDeleteDelay.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("teDeleteDelay.Properties.Appearance.Font")));
            this.teDeleteDelay.Properties.Appearance.Options.UseFont = true;
            this.teDeleteDelay.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.teDeleteDelay.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.teDeleteDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teDeleteDelay.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("teDeleteDelay.Properties.Mask.BeepOnError")));
            this.teDeleteDelay.Properties.Mask.EditMask = resources.GetString("teDeleteDelay.Properties.Mask.EditMask");
            // 
            // lblDeleteDelay
            // 
            this.lblDeleteDelay.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblDeleteDelay.Appearance.Font")));
            resources.ApplyResources(this.lblDeleteDelay, "lblDeleteDelay");
            this.lblDeleteDelay.Name = "lblDeleteDelay";
            // 
            // AlarmOptionsTab
            // 
            this.AlarmOptionsTab.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.AlarmOptionsTab, "AlarmOptionsTab");
            this.AlarmOptionsTab.Name = "AlarmOptionsTab";
            this.AlarmOptionsTab.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.cbEmailNotificationEnabled);
            this.groupBox4.Controls.Add(this.panel1);
            this.groupBox4.Controls.Add(this.butEditEmailAddresses);
            this.groupBox4.Controls.Add(this.butConfigureNotificationGroups);
            this.groupBox4.Controls.Add(this.seWrongIDalarmDelay);
            this.groupBox4.Controls.Add(this.cbEnableWrongIDalarms);
            this.groupBox4.Controls.Add(this.lblWrongIDalarmDelayUnit);
            this.groupBox4.Controls.Add(this.lblWrongIDalarmDelay);
            this.groupBox4.Controls.Add(this.seDisconnectDelay);
            this.groupBox4.Controls.Add(this.seGMSstopsAlarm);
            this.groupBox4.Controls.Add(this.chkGMSstopsAlarmEnable);
            this.groupBox4.Controls.Add(this.lblGMSstopsAlarmUnit);
            this.groupBox4.Controls.Add(this.lblGMSstopsAlarm);
            this.groupBox4.Controls.Add(this.cbEnableDisconnectAlarms);
            this.groupBox4.Controls.Add(this.cb_commandAlarmsEnableCheckBox);
            this.groupBox4.Controls.Add(this.lblDisconnectAlarmDelayUnit);
            this.groupBox4.Controls.Add(this.maxOperationTimeUnitLabel);
            this.groupBox4.Controls.Add(this.setpointUnitLabel);
            this.groupBox4.Controls.Add(this.setpointDeltaLabel);
            this.groupBox4.Controls.Add(this.setpointAlarmsEnabledCheckBox);
            this.groupBox4.Controls.Add(this.te_maxTimeCommandEdit);
            this.groupBox4.Controls.Add(this.maxOperationTimeLabel);
            this.groupBox4.Controls.Add(this.setpointDeltaSpinEdit);
            this.groupBox4.Controls.Add(this.lblDisconnectAlarmDelay);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // cbEmailNotificationEnabled
            // 
            resources.ApplyResources(this.cbEmailNotificationEnabled, "cbEmailNotificationEnabled");
            this.cbEmailNotificationEnabled.Name = "cbEmailNotificationEnabled";
            this.cbEmailNotificationEnabled.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbEmailNotificationEnabled.Properties.Appearance.Font")));
            this.cbEmailNotificationEnabled.Properties.Appearance.Options.UseFont = true;
            this.cbEmailNotificationEnabled.Properties.AutoWidth = true;
            this.cbEmailNotificationEnabled.Properties.Caption = resources.GetString("cbEmailNotificationEnabled.Properties.Caption");
            this.cbEmailNotificationEnabled.CheckedChanged += new System.EventHandler(this.cbEmailNotificationEnabled_CheckedChanged_1);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.ForeColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // butEditEmailAddresses
            // 
            resources.ApplyResources(this.butEditEmailAddresses, "butEditEmailAddresses");
            this.butEditEmailAddresses.Name = "butEditEmailAddresses";
            this.butEditEmailAddresses.UseVisualStyleBackColor = true;
            this.butEditEmailAddresses.Click += new System.EventHandler(this.butEditEmailAddresses_Click);
            // 
            // butConfigureNotificationGroups
            // 
            resources.ApplyResources(this.butConfigureNotificationGroups, "butConfigureNotificationGroups");
            this.butConfigureNotificationGroups.Name = "butConfigureNotificationGroups";
            this.butConfigureNotificationGroups.UseVisualStyleBackColor = true;
            this.butConfigureNotificationGroups.Click += new System.EventHandler(this.butConfigureNotificationGroups_Click);
            // 
            // seWrongIDalarmDelay
            // 
            resources.ApplyResources(this.seWrongIDalarmDelay, "seWrongIDalarmDelay");
            this.seWrongIDalarmDelay.Name = "seWrongIDalarmDelay";
            this.seWrongIDalarmDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seWrongIDalarmDelay.Properties.IsFloatValue = false;
            this.seWrongIDalarmDelay.Properties.Mask.EditMask = resources.GetString("seWrongIDalarmDelay.Properties.Mask.EditMask");
            this.seWrongIDalarmDelay.Properties.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.seWrongIDalarmDelay.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbEnableWrongIDalarms
            // 
            resources.ApplyResources(this.cbEnableWrongIDalarms, "cbEnableWrongIDalarms");
            this.cbEnableWrongIDalarms.Name = "cbEnableWrongIDalarms";
            this.cbEnableWrongIDalarms.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbEnableWrongIDalarms.Properties.Appearance.Font")));
            this.cbEnableWrongIDalarms.Properties.Appearance.Options.UseFont = true;
            this.cbEnableWrongIDalarms.Properties.AutoWidth = true;
            this.cbEnableWrongIDalarms.Properties.Caption = resources.GetString("cbEnableWrongIDalarms.Properties.Caption");
            // 
            // lblWrongIDalarmDelayUnit
            // 
            this.lblWrongIDalarmDelayUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblWrongIDalarmDelayUnit.Appearance.Font")));
            resources.ApplyResources(this.lblWrongIDalarmDelayUnit, "lblWrongIDalarmDelayUnit");
            this.lblWrongIDalarmDelayUnit.Name = "lblWrongIDalarmDelayUnit";
            // 
            // lblWrongIDalarmDelay
            // 
            this.lblWrongIDalarmDelay.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblWrongIDalarmDelay.Appearance.Font")));
            resources.ApplyResources(this.lblWrongIDalarmDelay, "lblWrongIDalarmDelay");
            this.lblWrongIDalarmDelay.Name = "lblWrongIDalarmDelay";
            // 
            // seDisconnectDelay
            // 
            resources.ApplyResources(this.seDisconnectDelay, "seDisconnectDelay");
            this.seDisconnectDelay.Name = "seDisconnectDelay";
            this.seDisconnectDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDisconnectDelay.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.seDisconnectDelay.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.seDisconnectDelay.Properties.IsFloatValue = false;
            this.seDisconnectDelay.Properties.Mask.EditMask = resources.GetString("seDisconnectDelay.Properties.Mask.EditMask");
            this.seDisconnectDelay.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.seDisconnectDelay.Properties.MinValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // seGMSstopsAlarm
            // 
            resources.ApplyResources(this.seGMSstopsAlarm, "seGMSstopsAlarm");
            this.seGMSstopsAlarm.Name = "seGMSstopsAlarm";
            this.seGMSstopsAlarm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seGMSstopsAlarm.Properties.IsFloatValue = false;
            this.seGMSstopsAlarm.Properties.Mask.EditMask = resources.GetString("seGMSstopsAlarm.Properties.Mask.EditMask");
            this.seGMSstopsAlarm.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.seGMSstopsAlarm.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // chkGMSstopsAlarmEnable
            // 
            resources.ApplyResources(this.chkGMSstopsAlarmEnable, "chkGMSstopsAlarmEnable");
            this.chkGMSstopsAlarmEnable.Name = "chkGMSstopsAlarmEnable";
            this.chkGMSstopsAlarmEnable.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkGMSstopsAlarmEnable.Properties.Appearance.Font")));
            this.chkGMSstopsAlarmEnable.Properties.Appearance.Options.UseFont = true;
            this.chkGMSstopsAlarmEnable.Properties.AutoWidth = true;
            this.chkGMSstopsAlarmEnable.Properties.Caption = resources.GetString("chkGMSstopsAlarmEnable.Properties.Caption");
            // 
            // lblGMSstopsAlarmUnit
            // 
            this.lblGMSstopsAlarmUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblGMSstopsAlarmUnit.Appearance.Font")));
            resources.ApplyResources(this.lblGMSstopsAlarmUnit, "lblGMSstopsAlarmUnit");
            this.lblGMSstopsAlarmUnit.Name = "lblGMSstopsAlarmUnit";
            // 
            // lblGMSstopsAlarm
            // 
            this.lblGMSstopsAlarm.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblGMSstopsAlarm.Appearance.Font")));
            resources.ApplyResources(this.lblGMSstopsAlarm, "lblGMSstopsAlarm");
            this.lblGMSstopsAlarm.Name = "lblGMSstopsAlarm";
            // 
            // cbEnableDisconnectAlarms
            // 
            resources.ApplyResources(this.cbEnableDisconnectAlarms, "cbEnableDisconnectAlarms");
            this.cbEnableDisconnectAlarms.Name = "cbEnableDisconnectAlarms";
            this.cbEnableDisconnectAlarms.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbEnableDisconnectAlarms.Properties.Appearance.Font")));
            this.cbEnableDisconnectAlarms.Properties.Appearance.Options.UseFont = true;
            this.cbEnableDisconnectAlarms.Properties.AutoWidth = true;
            this.cbEnableDisconnectAlarms.Properties.Caption = resources.GetString("cbEnableDisconnectAlarms.Properties.Caption");
            // 
            // cb_commandAlarmsEnableCheckBox
            // 
            resources.ApplyResources(this.cb_commandAlarmsEnableCheckBox, "cb_commandAlarmsEnableCheckBox");
            this.cb_commandAlarmsEnableCheckBox.Name = "cb_commandAlarmsEnableCheckBox";
            this.cb_commandAlarmsEnableCheckBox.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cb_commandAlarmsEnableCheckBox.Properties.Appearance.Font")));
            this.cb_commandAlarmsEnableCheckBox.Properties.Appearance.Options.UseFont = true;
            this.cb_commandAlarmsEnableCheckBox.Properties.AutoWidth = true;
            this.cb_commandAlarmsEnableCheckBox.Properties.Caption = resources.GetString("cb_commandAlarmsEnableCheckBox.Properties.Caption");
            // 
            // lblDisconnectAlarmDelayUnit
            // 
            this.lblDisconnectAlarmDelayUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblDisconnectAlarmDelayUnit.Appearance.Font")));
            resources.ApplyResources(this.lblDisconnectAlarmDelayUnit, "lblDisconnectAlarmDelayUnit");
            this.lblDisconnectAlarmDelayUnit.Name = "lblDisconnectAlarmDelayUnit";
            // 
            // maxOperationTimeUnitLabel
            // 
            this.maxOperationTimeUnitLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("maxOperationTimeUnitLabel.Appearance.Font")));
            resources.ApplyResources(this.maxOperationTimeUnitLabel, "maxOperationTimeUnitLabel");
            this.maxOperationTimeUnitLabel.Name = "maxOperationTimeUnitLabel";
            // 
            // setpointUnitLabel
            // 
            this.setpointUnitLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("setpointUnitLabel.Appearance.Font")));
            resources.ApplyResources(this.setpointUnitLabel, "setpointUnitLabel");
            this.setpointUnitLabel.Name = "setpointUnitLabel";
            // 
            // setpointDeltaLabel
            // 
            this.setpointDeltaLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("setpointDeltaLabel.Appearance.Font")));
            resources.ApplyResources(this.setpointDeltaLabel, "setpointDeltaLabel");
            this.setpointDeltaLabel.Name = "setpointDeltaLabel";
            // 
            // setpointAlarmsEnabledCheckBox
            // 
            resources.ApplyResources(this.setpointAlarmsEnabledCheckBox, "setpointAlarmsEnabledCheckBox");
            this.setpointAlarmsEnabledCheckBox.Name = "setpointAlarmsEnabledCheckBox";
            this.setpointAlarmsEnabledCheckBox.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("setpointAlarmsEnabledCheckBox.Properties.Appearance.Font")));
            this.setpointAlarmsEnabledCheckBox.Properties.Appearance.Options.UseFont = true;
            this.setpointAlarmsEnabledCheckBox.Properties.AutoWidth = true;
            this.setpointAlarmsEnabledCheckBox.Properties.Caption = resources.GetString("setpointAlarmsEnabledCheckBox.Properties.Caption");
            // 
            // te_maxTimeCommandEdit
            // 
            resources.ApplyResources(this.te_maxTimeCommandEdit, "te_maxTimeCommandEdit");
            this.te_maxTimeCommandEdit.Name = "te_maxTimeCommandEdit";
            this.te_maxTimeCommandEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("te_maxTimeCommandEdit.Properties.Appearance.Font")));
            this.te_maxTimeCommandEdit.Properties.Appearance.Options.UseFont = true;
            this.te_maxTimeCommandEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.te_maxTimeCommandEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.te_maxTimeCommandEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.te_maxTimeCommandEdit.Properties.Mask.EditMask = resources.GetString("te_maxTimeCommandEdit.Properties.Mask.EditMask");
            // 
            // maxOperationTimeLabel
            // 
            this.maxOperationTimeLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("maxOperationTimeLabel.Appearance.Font")));
            resources.ApplyResources(this.maxOperationTimeLabel, "maxOperationTimeLabel");
            this.maxOperationTimeLabel.Name = "maxOperationTimeLabel";
            // 
            // setpointDeltaSpinEdit
            // 
            resources.ApplyResources(this.setpointDeltaSpinEdit, "setpointDeltaSpinEdit");
            this.setpointDeltaSpinEdit.Name = "setpointDeltaSpinEdit";
            this.setpointDeltaSpinEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.setpointDeltaSpinEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("setpointDeltaSpinEdit.Properties.Appearance.Font")));
            this.setpointDeltaSpinEdit.Properties.Appearance.Options.UseFont = true;
            this.setpointDeltaSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.setpointDeltaSpinEdit.Properties.DisplayFormat.FormatString = "f1";
            this.setpointDeltaSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.setpointDeltaSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.setpointDeltaSpinEdit.Properties.Mask.EditMask = resources.GetString("setpointDeltaSpinEdit.Properties.Mask.EditMask");
            this.setpointDeltaSpinEdit.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.setpointDeltaSpinEdit.EditValueChanged += new System.EventHandler(this.setpointDeltaSpinEdit_EditValueChanged);
            // 
            // lblDisconnectAlarmDelay
            // 
            this.lblDisconnectAlarmDelay.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblDisconnectAlarmDelay.Appearance.Font")));
            resources.ApplyResources(this.lblDisconnectAlarmDelay, "lblDisconnectAlarmDelay");
            this.lblDisconnectAlarmDelay.Name = "lblDisconnectAlarmDelay";
            // 
            // DataObsoletionTab
            // 
            this.DataObsoletionTab.Controls.Add(this.cbDataObsoletionEnabled);
            this.DataObsoletionTab.Controls.Add(this.gbObsoletionDelays);
            resources.ApplyResources(this.DataObsoletionTab, "DataObsoletionTab");
            this.DataObsoletionTab.Name = "DataObsoletionTab";
            this.DataObsoletionTab.UseVisualStyleBackColor = true;
            // 
            // cbDataObsoletionEnabled
            // 
            resources.ApplyResources(this.cbDataObsoletionEnabled, "cbDataObsoletionEnabled");
            this.cbDataObsoletionEnabled.Name = "cbDataObsoletionEnabled";
            this.cbDataObsoletionEnabled.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbDataObsoletionEnabled.Properties.Appearance.Font")));
            this.cbDataObsoletionEnabled.Properties.Appearance.Options.UseFont = true;
            this.cbDataObsoletionEnabled.Properties.AutoWidth = true;
            this.cbDataObsoletionEnabled.Properties.Caption = resources.GetString("cbDataObsoletionEnabled.Properties.Caption");
            // 
            // gbObsoletionDelays
            // 
            resources.ApplyResources(this.gbObsoletionDelays, "gbObsoletionDelays");
            this.gbObsoletionDelays.Controls.Add(this.teObsoletionDelay_LGPRS);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelay_RDC);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelay_EXT);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelayUnit_RDC);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelayUnit_EXT);
            this.gbObsoletionDelays.Controls.Add(this.teObsoletionDelay_EXT);
            this.gbObsoletionDelays.Controls.Add(this.seObsoletionDelay_RDC);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelay_LGPRS);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelay_PWR);
            this.gbObsoletionDelays.Controls.Add(this.label1);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelayUnit_LGPRS);
            this.gbObsoletionDelays.Controls.Add(this.lblObsoletionDelayUnit_PWR);
            this.gbObsoletionDelays.Controls.Add(this.teObsoletionDelay_PWR);
            this.gbObsoletionDelays.Name = "gbObsoletionDelays";
            this.gbObsoletionDelays.TabStop = false;
            // 
            // teObsoletionDelay_LGPRS
            // 
            resources.ApplyResources(this.teObsoletionDelay_LGPRS, "teObsoletionDelay_LGPRS");
            this.teObsoletionDelay_LGPRS.Name = "teObsoletionDelay_LGPRS";
            this.teObsoletionDelay_LGPRS.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("teObsoletionDelay_LGPRS.Properties.Appearance.Font")));
            this.teObsoletionDelay_LGPRS.Properties.Appearance.Options.UseFont = true;
            this.teObsoletionDelay_LGPRS.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.teObsoletionDelay_LGPRS.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.teObsoletionDelay_LGPRS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teObsoletionDelay_LGPRS.Properties.Mask.EditMask = resources.GetString("teObsoletionDelay_LGPRS.Properties.Mask.EditMask");
            // 
            // lblObsoletionDelay_RDC
            // 
            this.lblObsoletionDelay_RDC.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelay_RDC.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelay_RDC, "lblObsoletionDelay_RDC");
            this.lblObsoletionDelay_RDC.Name = "lblObsoletionDelay_RDC";
            // 
            // lblObsoletionDelay_EXT
            // 
            this.lblObsoletionDelay_EXT.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelay_EXT.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelay_EXT, "lblObsoletionDelay_EXT");
            this.lblObsoletionDelay_EXT.Name = "lblObsoletionDelay_EXT";
            // 
            // lblObsoletionDelayUnit_RDC
            // 
            this.lblObsoletionDelayUnit_RDC.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelayUnit_RDC.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelayUnit_RDC, "lblObsoletionDelayUnit_RDC");
            this.lblObsoletionDelayUnit_RDC.Name = "lblObsoletionDelayUnit_RDC";
            // 
            // lblObsoletionDelayUnit_EXT
            // 
            this.lblObsoletionDelayUnit_EXT.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelayUnit_EXT.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelayUnit_EXT, "lblObsoletionDelayUnit_EXT");
            this.lblObsoletionDelayUnit_EXT.Name = "lblObsoletionDelayUnit_EXT";
            // 
            // teObsoletionDelay_EXT
            // 
            resources.ApplyResources(this.teObsoletionDelay_EXT, "teObsoletionDelay_EXT");
            this.teObsoletionDelay_EXT.Name = "teObsoletionDelay_EXT";
            this.teObsoletionDelay_EXT.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("teObsoletionDelay_EXT.Properties.Appearance.Font")));
            this.teObsoletionDelay_EXT.Properties.Appearance.Options.UseFont = true;
            this.teObsoletionDelay_EXT.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.teObsoletionDelay_EXT.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.teObsoletionDelay_EXT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teObsoletionDelay_EXT.Properties.Mask.EditMask = resources.GetString("teObsoletionDelay_EXT.Properties.Mask.EditMask");
            // 
            // seObsoletionDelay_RDC
            // 
            resources.ApplyResources(this.seObsoletionDelay_RDC, "seObsoletionDelay_RDC");
            this.seObsoletionDelay_RDC.Name = "seObsoletionDelay_RDC";
            this.seObsoletionDelay_RDC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seObsoletionDelay_RDC.Properties.IsFloatValue = false;
            this.seObsoletionDelay_RDC.Properties.Mask.EditMask = resources.GetString("seObsoletionDelay_RDC.Properties.Mask.EditMask");
            this.seObsoletionDelay_RDC.Properties.MaxValue = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.seObsoletionDelay_RDC.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblObsoletionDelay_LGPRS
            // 
            this.lblObsoletionDelay_LGPRS.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelay_LGPRS.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelay_LGPRS, "lblObsoletionDelay_LGPRS");
            this.lblObsoletionDelay_LGPRS.Name = "lblObsoletionDelay_LGPRS";
            // 
            // lblObsoletionDelay_PWR
            // 
            this.lblObsoletionDelay_PWR.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelay_PWR.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelay_PWR, "lblObsoletionDelay_PWR");
            this.lblObsoletionDelay_PWR.Name = "lblObsoletionDelay_PWR";
            // 
            // label1
            // 
            this.label1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label1.Appearance.Font")));
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblObsoletionDelayUnit_LGPRS
            // 
            this.lblObsoletionDelayUnit_LGPRS.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelayUnit_LGPRS.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelayUnit_LGPRS, "lblObsoletionDelayUnit_LGPRS");
            this.lblObsoletionDelayUnit_LGPRS.Name = "lblObsoletionDelayUnit_LGPRS";
            // 
            // lblObsoletionDelayUnit_PWR
            // 
            this.lblObsoletionDelayUnit_PWR.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblObsoletionDelayUnit_PWR.Appearance.Font")));
            resources.ApplyResources(this.lblObsoletionDelayUnit_PWR, "lblObsoletionDelayUnit_PWR");
            this.lblObsoletionDelayUnit_PWR.Name = "lblObsoletionDelayUnit_PWR";
            // 
            // teObsoletionDelay_PWR
            // 
            resources.ApplyResources(this.teObsoletionDelay_PWR, "teObsoletionDelay_PWR");
            this.teObsoletionDelay_PWR.Name = "teObsoletionDelay_PWR";
            this.teObsoletionDelay_PWR.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("teObsoletionDelay_PWR.Properties.Appearance.Font")));
            this.teObsoletionDelay_PWR.Properties.Appearance.Options.UseFont = true;
            this.teObsoletionDelay_PWR.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.teObsoletionDelay_PWR.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.teObsoletionDelay_PWR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.teObsoletionDelay_PWR.Properties.Mask.EditMask = resources.GetString("teObsoletionDelay_PWR.Properties.Mask.EditMask");
            // 
            // LoggingTab
            // 
            resources.ApplyResources(this.LoggingTab, "LoggingTab");
            this.LoggingTab.Controls.Add(this.checkEdit1);
            this.LoggingTab.Controls.Add(this.cbEnableTempLog);
            this.LoggingTab.Controls.Add(this.gbTempLogConfiguration);
            this.LoggingTab.Name = "LoggingTab";
            this.LoggingTab.UseVisualStyleBackColor = true;
            // 
            // checkEdit1
            // 
            resources.ApplyResources(this.checkEdit1, "checkEdit1");
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkEdit1.Properties.Appearance.Font")));
            this.checkEdit1.Properties.Appearance.Options.UseFont = true;
            this.checkEdit1.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("checkEdit1.Properties.AppearanceDisabled.ForeColor")));
            this.checkEdit1.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.checkEdit1.Properties.AutoWidth = true;
            this.checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // cbEnableTempLog
            // 
            resources.ApplyResources(this.cbEnableTempLog, "cbEnableTempLog");
            this.cbEnableTempLog.Name = "cbEnableTempLog";
            this.cbEnableTempLog.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbEnableTempLog.Properties.Appearance.Font")));
            this.cbEnableTempLog.Properties.Appearance.Options.UseFont = true;
            this.cbEnableTempLog.Properties.AutoWidth = true;
            this.cbEnableTempLog.Properties.Caption = resources.GetString("cbEnableTempLog.Properties.Caption");
            // 
            // gbTempLogConfiguration
            // 
            resources.ApplyResources(this.gbTempLogConfiguration, "gbTempLogConfiguration");
            this.gbTempLogConfiguration.Controls.Add(this.labelControl12);
            this.gbTempLogConfiguration.Controls.Add(this.but_BrowseForLogFolder);
            this.gbTempLogConfiguration.Controls.Add(this.labelControl3);
            this.gbTempLogConfiguration.Controls.Add(this.tb_LogStoreFolder);
            this.gbTempLogConfiguration.Controls.Add(this.labelControl1);
            this.gbTempLogConfiguration.Controls.Add(this.lbl_1);
            this.gbTempLogConfiguration.Controls.Add(this.labelControl2);
            this.gbTempLogConfiguration.Controls.Add(this.lbl_4);
            this.gbTempLogConfiguration.Controls.Add(this.seAssumeRecycledDays);
            this.gbTempLogConfiguration.Controls.Add(this.lbl_2);
            this.gbTempLogConfiguration.Controls.Add(this.seTempLogAutodelteAge);
            this.gbTempLogConfiguration.Controls.Add(this.label_3);
            this.gbTempLogConfiguration.Name = "gbTempLogConfiguration";
            this.gbTempLogConfiguration.TabStop = false;
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl12.Appearance.Font")));
            resources.ApplyResources(this.labelControl12, "labelControl12");
            this.labelControl12.Name = "labelControl12";
            // 
            // but_BrowseForLogFolder
            // 
            resources.ApplyResources(this.but_BrowseForLogFolder, "but_BrowseForLogFolder");
            this.but_BrowseForLogFolder.Name = "but_BrowseForLogFolder";
            this.but_BrowseForLogFolder.Click += new System.EventHandler(this.but_BrowseForLogFolder_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // tb_LogStoreFolder
            // 
            resources.ApplyResources(this.tb_LogStoreFolder, "tb_LogStoreFolder");
            this.tb_LogStoreFolder.Name = "tb_LogStoreFolder";
            this.tb_LogStoreFolder.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("tb_LogStoreFolder.Properties.Appearance.BackColor")));
            this.tb_LogStoreFolder.Properties.Appearance.Options.UseBackColor = true;
            this.tb_LogStoreFolder.Properties.ReadOnly = true;
            this.tb_LogStoreFolder.Click += new System.EventHandler(this.tb_LogStoreFolder_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Click += new System.EventHandler(this.labelControl1_Click);
            // 
            // lbl_1
            // 
            this.lbl_1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_1.Appearance.Font")));
            resources.ApplyResources(this.lbl_1, "lbl_1");
            this.lbl_1.Name = "lbl_1";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl2.Appearance.Font")));
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // lbl_4
            // 
            this.lbl_4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_4.Appearance.Font")));
            resources.ApplyResources(this.lbl_4, "lbl_4");
            this.lbl_4.Name = "lbl_4";
            this.lbl_4.Click += new System.EventHandler(this.lbl_4_Click);
            // 
            // seAssumeRecycledDays
            // 
            resources.ApplyResources(this.seAssumeRecycledDays, "seAssumeRecycledDays");
            this.seAssumeRecycledDays.Name = "seAssumeRecycledDays";
            this.seAssumeRecycledDays.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("seAssumeRecycledDays.Properties.Appearance.Font")));
            this.seAssumeRecycledDays.Properties.Appearance.Options.UseFont = true;
            this.seAssumeRecycledDays.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seAssumeRecycledDays.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seAssumeRecycledDays.Properties.Mask.BeepOnError")));
            this.seAssumeRecycledDays.Properties.Mask.EditMask = resources.GetString("seAssumeRecycledDays.Properties.Mask.EditMask");
            this.seAssumeRecycledDays.Properties.MaxValue = new decimal(new int[] {
            366,
            0,
            0,
            0});
            this.seAssumeRecycledDays.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seAssumeRecycledDays.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.seAssumeRecycledDays_Spin);
            this.seAssumeRecycledDays.EditValueChanged += new System.EventHandler(this.seAssumeRecycledDays_EditValueChanged);
            // 
            // lbl_2
            // 
            this.lbl_2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_2.Appearance.Font")));
            resources.ApplyResources(this.lbl_2, "lbl_2");
            this.lbl_2.Name = "lbl_2";
            this.lbl_2.Click += new System.EventHandler(this.lbl_2_Click);
            // 
            // seTempLogAutodelteAge
            // 
            resources.ApplyResources(this.seTempLogAutodelteAge, "seTempLogAutodelteAge");
            this.seTempLogAutodelteAge.Name = "seTempLogAutodelteAge";
            this.seTempLogAutodelteAge.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("seTempLogAutodelteAge.Properties.Appearance.Font")));
            this.seTempLogAutodelteAge.Properties.Appearance.Options.UseFont = true;
            this.seTempLogAutodelteAge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seTempLogAutodelteAge.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seTempLogAutodelteAge.Properties.Mask.BeepOnError")));
            this.seTempLogAutodelteAge.Properties.Mask.EditMask = resources.GetString("seTempLogAutodelteAge.Properties.Mask.EditMask");
            this.seTempLogAutodelteAge.Properties.MaxValue = new decimal(new int[] {
            366,
            0,
            0,
            0});
            this.seTempLogAutodelteAge.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seTempLogAutodelteAge.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.seTempLogAutodelteAge_Spin);
            this.seTempLogAutodelteAge.EditValueChanged += new System.EventHandler(this.seTempLogAutodelteAge_EditValueChanged);
            // 
            // label_3
            // 
            this.label_3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_3.Appearance.Font")));
            resources.ApplyResources(this.label_3, "label_3");
            this.label_3.Name = "label_3";
            this.label_3.Click += new System.EventHandler(this.label_3_Click);
            // 
            // LoadDataImportTab
            // 
            this.LoadDataImportTab.Controls.Add(this._loadDataCheckBox);
            this.LoadDataImportTab.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.LoadDataImportTab, "LoadDataImportTab");
            this.LoadDataImportTab.Name = "LoadDataImportTab";
            this.LoadDataImportTab.UseVisualStyleBackColor = true;
            // 
            // _loadDataCheckBox
            // 
            resources.ApplyResources(this._loadDataCheckBox, "_loadDataCheckBox");
            this._loadDataCheckBox.Name = "_loadDataCheckBox";
            this._loadDataCheckBox.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_loadDataCheckBox.Properties.Appearance.Font")));
            this._loadDataCheckBox.Properties.Appearance.Options.UseFont = true;
            this._loadDataCheckBox.Properties.AutoWidth = true;
            this._loadDataCheckBox.Properties.Caption = resources.GetString("_loadDataCheckBox.Properties.Caption");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.but_Info);
            this.groupBox1.Controls.Add(this._loadDataShareLabel);
            this.groupBox1.Controls.Add(this._loadDataSharePath);
            this.groupBox1.Controls.Add(this.grpExpectedSetpointRequirements);
            this.groupBox1.Controls.Add(this.grpLocationStrictness);
            this.groupBox1.Controls.Add(this.grpStrictness);
            this.groupBox1.Controls.Add(this.grpPlanningDataImportAlarming);
            this.groupBox1.Controls.Add(this._csvReaderEditButton);
            this.groupBox1.Controls.Add(this.but_BrowseImportFolder);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._loadDataFolderName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // but_Info
            // 
            resources.ApplyResources(this.but_Info, "but_Info");
            this.but_Info.Name = "but_Info";
            this.but_Info.UseVisualStyleBackColor = true;
            this.but_Info.Click += new System.EventHandler(this.but_Info_Click);
            // 
            // _loadDataShareLabel
            // 
            this._loadDataShareLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_loadDataShareLabel.Appearance.Font")));
            resources.ApplyResources(this._loadDataShareLabel, "_loadDataShareLabel");
            this._loadDataShareLabel.Name = "_loadDataShareLabel";
            // 
            // _loadDataSharePath
            // 
            resources.ApplyResources(this._loadDataSharePath, "_loadDataSharePath");
            this._loadDataSharePath.Name = "_loadDataSharePath";
            this._loadDataSharePath.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_loadDataSharePath.Properties.Appearance.BackColor")));
            this._loadDataSharePath.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_loadDataSharePath.Properties.Appearance.Font")));
            this._loadDataSharePath.Properties.Appearance.Options.UseBackColor = true;
            this._loadDataSharePath.Properties.Appearance.Options.UseFont = true;
            this._loadDataSharePath.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("_loadDataSharePath.Properties.Mask.BeepOnError")));
            this._loadDataSharePath.Properties.ReadOnly = true;
            // 
            // grpExpectedSetpointRequirements
            // 
            this.grpExpectedSetpointRequirements.Controls.Add(this.optBadExpSPisUnknownSP);
            this.grpExpectedSetpointRequirements.Controls.Add(this.optBadExpSPisRecordToIgnore);
            this.grpExpectedSetpointRequirements.Controls.Add(this.optBadExpSPisBadRecord);
            this.grpExpectedSetpointRequirements.Controls.Add(this.optBadExpSPisDryReefer);
            resources.ApplyResources(this.grpExpectedSetpointRequirements, "grpExpectedSetpointRequirements");
            this.grpExpectedSetpointRequirements.Name = "grpExpectedSetpointRequirements";
            this.grpExpectedSetpointRequirements.TabStop = false;
            // 
            // optBadExpSPisUnknownSP
            // 
            resources.ApplyResources(this.optBadExpSPisUnknownSP, "optBadExpSPisUnknownSP");
            this.optBadExpSPisUnknownSP.Name = "optBadExpSPisUnknownSP";
            this.optBadExpSPisUnknownSP.Properties.AutoWidth = true;
            this.optBadExpSPisUnknownSP.Properties.Caption = resources.GetString("optBadExpSPisUnknownSP.Properties.Caption");
            this.optBadExpSPisUnknownSP.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optBadExpSPisUnknownSP.Properties.RadioGroupIndex = 0;
            this.optBadExpSPisUnknownSP.TabStop = false;
            // 
            // optBadExpSPisRecordToIgnore
            // 
            resources.ApplyResources(this.optBadExpSPisRecordToIgnore, "optBadExpSPisRecordToIgnore");
            this.optBadExpSPisRecordToIgnore.Name = "optBadExpSPisRecordToIgnore";
            this.optBadExpSPisRecordToIgnore.Properties.AutoWidth = true;
            this.optBadExpSPisRecordToIgnore.Properties.Caption = resources.GetString("optBadExpSPisRecordToIgnore.Properties.Caption");
            this.optBadExpSPisRecordToIgnore.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optBadExpSPisRecordToIgnore.Properties.RadioGroupIndex = 0;
            this.optBadExpSPisRecordToIgnore.TabStop = false;
            // 
            // optBadExpSPisBadRecord
            // 
            resources.ApplyResources(this.optBadExpSPisBadRecord, "optBadExpSPisBadRecord");
            this.optBadExpSPisBadRecord.Name = "optBadExpSPisBadRecord";
            this.optBadExpSPisBadRecord.Properties.AutoWidth = true;
            this.optBadExpSPisBadRecord.Properties.Caption = resources.GetString("optBadExpSPisBadRecord.Properties.Caption");
            this.optBadExpSPisBadRecord.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optBadExpSPisBadRecord.Properties.RadioGroupIndex = 0;
            this.optBadExpSPisBadRecord.TabStop = false;
            // 
            // optBadExpSPisDryReefer
            // 
            resources.ApplyResources(this.optBadExpSPisDryReefer, "optBadExpSPisDryReefer");
            this.optBadExpSPisDryReefer.Name = "optBadExpSPisDryReefer";
            this.optBadExpSPisDryReefer.Properties.AutoWidth = true;
            this.optBadExpSPisDryReefer.Properties.Caption = resources.GetString("optBadExpSPisDryReefer.Properties.Caption");
            this.optBadExpSPisDryReefer.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optBadExpSPisDryReefer.Properties.RadioGroupIndex = 0;
            this.optBadExpSPisDryReefer.TabStop = false;
            // 
            // grpLocationStrictness
            // 
            this.grpLocationStrictness.Controls.Add(this.optLocationAny);
            this.grpLocationStrictness.Controls.Add(this.optLocationNotEmpty);
            this.grpLocationStrictness.Controls.Add(this.optLocationInContainerPlan);
            resources.ApplyResources(this.grpLocationStrictness, "grpLocationStrictness");
            this.grpLocationStrictness.Name = "grpLocationStrictness";
            this.grpLocationStrictness.TabStop = false;
            // 
            // optLocationAny
            // 
            resources.ApplyResources(this.optLocationAny, "optLocationAny");
            this.optLocationAny.Name = "optLocationAny";
            this.optLocationAny.Properties.AutoWidth = true;
            this.optLocationAny.Properties.Caption = resources.GetString("optLocationAny.Properties.Caption");
            this.optLocationAny.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optLocationAny.Properties.RadioGroupIndex = 0;
            this.optLocationAny.TabStop = false;
            // 
            // optLocationNotEmpty
            // 
            resources.ApplyResources(this.optLocationNotEmpty, "optLocationNotEmpty");
            this.optLocationNotEmpty.Name = "optLocationNotEmpty";
            this.optLocationNotEmpty.Properties.AutoWidth = true;
            this.optLocationNotEmpty.Properties.Caption = resources.GetString("optLocationNotEmpty.Properties.Caption");
            this.optLocationNotEmpty.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optLocationNotEmpty.Properties.RadioGroupIndex = 0;
            this.optLocationNotEmpty.TabStop = false;
            // 
            // optLocationInContainerPlan
            // 
            resources.ApplyResources(this.optLocationInContainerPlan, "optLocationInContainerPlan");
            this.optLocationInContainerPlan.Name = "optLocationInContainerPlan";
            this.optLocationInContainerPlan.Properties.AutoWidth = true;
            this.optLocationInContainerPlan.Properties.Caption = resources.GetString("optLocationInContainerPlan.Properties.Caption");
            this.optLocationInContainerPlan.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optLocationInContainerPlan.Properties.RadioGroupIndex = 0;
            this.optLocationInContainerPlan.TabStop = false;
            // 
            // grpStrictness
            // 
            this.grpStrictness.Controls.Add(this.optRejectUnreadableRecords);
            this.grpStrictness.Controls.Add(this.optRejectRecordsWithAnyError);
            this.grpStrictness.Controls.Add(this.optRequireErrorFreeImportFile);
            resources.ApplyResources(this.grpStrictness, "grpStrictness");
            this.grpStrictness.Name = "grpStrictness";
            this.grpStrictness.TabStop = false;
            // 
            // optRejectUnreadableRecords
            // 
            resources.ApplyResources(this.optRejectUnreadableRecords, "optRejectUnreadableRecords");
            this.optRejectUnreadableRecords.Name = "optRejectUnreadableRecords";
            this.optRejectUnreadableRecords.Properties.AutoWidth = true;
            this.optRejectUnreadableRecords.Properties.Caption = resources.GetString("optRejectUnreadableRecords.Properties.Caption");
            this.optRejectUnreadableRecords.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optRejectUnreadableRecords.Properties.RadioGroupIndex = 0;
            this.optRejectUnreadableRecords.TabStop = false;
            // 
            // optRejectRecordsWithAnyError
            // 
            resources.ApplyResources(this.optRejectRecordsWithAnyError, "optRejectRecordsWithAnyError");
            this.optRejectRecordsWithAnyError.Name = "optRejectRecordsWithAnyError";
            this.optRejectRecordsWithAnyError.Properties.AutoWidth = true;
            this.optRejectRecordsWithAnyError.Properties.Caption = resources.GetString("optRejectRecordsWithAnyError.Properties.Caption");
            this.optRejectRecordsWithAnyError.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optRejectRecordsWithAnyError.Properties.RadioGroupIndex = 0;
            this.optRejectRecordsWithAnyError.TabStop = false;
            // 
            // optRequireErrorFreeImportFile
            // 
            resources.ApplyResources(this.optRequireErrorFreeImportFile, "optRequireErrorFreeImportFile");
            this.optRequireErrorFreeImportFile.Name = "optRequireErrorFreeImportFile";
            this.optRequireErrorFreeImportFile.Properties.AutoWidth = true;
            this.optRequireErrorFreeImportFile.Properties.Caption = resources.GetString("optRequireErrorFreeImportFile.Properties.Caption");
            this.optRequireErrorFreeImportFile.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optRequireErrorFreeImportFile.Properties.RadioGroupIndex = 0;
            this.optRequireErrorFreeImportFile.TabStop = false;
            // 
            // grpPlanningDataImportAlarming
            // 
            this.grpPlanningDataImportAlarming.Controls.Add(this.optNoAlarmOnImport);
            this.grpPlanningDataImportAlarming.Controls.Add(this.optAlarmOnRecordReject);
            this.grpPlanningDataImportAlarming.Controls.Add(this.optAlarmOnFileReject);
            this.grpPlanningDataImportAlarming.Controls.Add(this.chkLoaddataStopsAlarmEnable);
            this.grpPlanningDataImportAlarming.Controls.Add(this.lblLoaddataStopsAlarm);
            this.grpPlanningDataImportAlarming.Controls.Add(this.lblLoaddataStopsAlarmUnit);
            this.grpPlanningDataImportAlarming.Controls.Add(this.seLoaddataStopsAlarm);
            resources.ApplyResources(this.grpPlanningDataImportAlarming, "grpPlanningDataImportAlarming");
            this.grpPlanningDataImportAlarming.Name = "grpPlanningDataImportAlarming";
            this.grpPlanningDataImportAlarming.TabStop = false;
            // 
            // optNoAlarmOnImport
            // 
            resources.ApplyResources(this.optNoAlarmOnImport, "optNoAlarmOnImport");
            this.optNoAlarmOnImport.Name = "optNoAlarmOnImport";
            this.optNoAlarmOnImport.Properties.AutoWidth = true;
            this.optNoAlarmOnImport.Properties.Caption = resources.GetString("optNoAlarmOnImport.Properties.Caption");
            this.optNoAlarmOnImport.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optNoAlarmOnImport.Properties.RadioGroupIndex = 0;
            this.optNoAlarmOnImport.TabStop = false;
            // 
            // optAlarmOnRecordReject
            // 
            resources.ApplyResources(this.optAlarmOnRecordReject, "optAlarmOnRecordReject");
            this.optAlarmOnRecordReject.Name = "optAlarmOnRecordReject";
            this.optAlarmOnRecordReject.Properties.AutoWidth = true;
            this.optAlarmOnRecordReject.Properties.Caption = resources.GetString("optAlarmOnRecordReject.Properties.Caption");
            this.optAlarmOnRecordReject.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optAlarmOnRecordReject.Properties.RadioGroupIndex = 0;
            this.optAlarmOnRecordReject.TabStop = false;
            // 
            // optAlarmOnFileReject
            // 
            resources.ApplyResources(this.optAlarmOnFileReject, "optAlarmOnFileReject");
            this.optAlarmOnFileReject.Name = "optAlarmOnFileReject";
            this.optAlarmOnFileReject.Properties.AutoWidth = true;
            this.optAlarmOnFileReject.Properties.Caption = resources.GetString("optAlarmOnFileReject.Properties.Caption");
            this.optAlarmOnFileReject.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optAlarmOnFileReject.Properties.RadioGroupIndex = 0;
            this.optAlarmOnFileReject.TabStop = false;
            // 
            // chkLoaddataStopsAlarmEnable
            // 
            resources.ApplyResources(this.chkLoaddataStopsAlarmEnable, "chkLoaddataStopsAlarmEnable");
            this.chkLoaddataStopsAlarmEnable.Name = "chkLoaddataStopsAlarmEnable";
            this.chkLoaddataStopsAlarmEnable.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkLoaddataStopsAlarmEnable.Properties.Appearance.Font")));
            this.chkLoaddataStopsAlarmEnable.Properties.Appearance.Options.UseFont = true;
            this.chkLoaddataStopsAlarmEnable.Properties.AutoWidth = true;
            this.chkLoaddataStopsAlarmEnable.Properties.Caption = resources.GetString("chkLoaddataStopsAlarmEnable.Properties.Caption");
            // 
            // lblLoaddataStopsAlarm
            // 
            this.lblLoaddataStopsAlarm.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLoaddataStopsAlarm.Appearance.Font")));
            resources.ApplyResources(this.lblLoaddataStopsAlarm, "lblLoaddataStopsAlarm");
            this.lblLoaddataStopsAlarm.Name = "lblLoaddataStopsAlarm";
            // 
            // lblLoaddataStopsAlarmUnit
            // 
            this.lblLoaddataStopsAlarmUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLoaddataStopsAlarmUnit.Appearance.Font")));
            resources.ApplyResources(this.lblLoaddataStopsAlarmUnit, "lblLoaddataStopsAlarmUnit");
            this.lblLoaddataStopsAlarmUnit.Name = "lblLoaddataStopsAlarmUnit";
            // 
            // seLoaddataStopsAlarm
            // 
            resources.ApplyResources(this.seLoaddataStopsAlarm, "seLoaddataStopsAlarm");
            this.seLoaddataStopsAlarm.Name = "seLoaddataStopsAlarm";
            this.seLoaddataStopsAlarm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seLoaddataStopsAlarm.Properties.IsFloatValue = false;
            this.seLoaddataStopsAlarm.Properties.Mask.EditMask = resources.GetString("seLoaddataStopsAlarm.Properties.Mask.EditMask");
            this.seLoaddataStopsAlarm.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.seLoaddataStopsAlarm.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // _csvReaderEditButton
            // 
            resources.ApplyResources(this._csvReaderEditButton, "_csvReaderEditButton");
            this._csvReaderEditButton.Name = "_csvReaderEditButton";
            this._csvReaderEditButton.UseVisualStyleBackColor = true;
            this._csvReaderEditButton.Click += new System.EventHandler(this._csvReaderEditButton_Click);
            // 
            // but_BrowseImportFolder
            // 
            resources.ApplyResources(this.but_BrowseImportFolder, "but_BrowseImportFolder");
            this.but_BrowseImportFolder.Name = "but_BrowseImportFolder";
            this.but_BrowseImportFolder.Click += new System.EventHandler(this.but_BrowseImportFile_Click);
            // 
            // label4
            // 
            this.label4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label4.Appearance.Font")));
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _loadDataFolderName
            // 
            resources.ApplyResources(this._loadDataFolderName, "_loadDataFolderName");
            this._loadDataFolderName.Name = "_loadDataFolderName";
            this._loadDataFolderName.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_loadDataFolderName.Properties.Appearance.BackColor")));
            this._loadDataFolderName.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_loadDataFolderName.Properties.Appearance.Font")));
            this._loadDataFolderName.Properties.Appearance.Options.UseBackColor = true;
            this._loadDataFolderName.Properties.Appearance.Options.UseFont = true;
            this._loadDataFolderName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("_loadDataFolderName.Properties.Mask.BeepOnError")));
            this._loadDataFolderName.Properties.ReadOnly = true;
            // 
            // terminalServerTab
            // 
            this.terminalServerTab.Controls.Add(this.terminalServerSettingsControl1);
            resources.ApplyResources(this.terminalServerTab, "terminalServerTab");
            this.terminalServerTab.Name = "terminalServerTab";
            this.terminalServerTab.UseVisualStyleBackColor = true;
            // 
            // terminalServerSettingsControl1
            // 
            this.terminalServerSettingsControl1.AvailableServerIPs = null;
            this.terminalServerSettingsControl1.CurrentSettings = ((Valreren.Business.Interfaces.ITerminalServerSettings)(resources.GetObject("terminalServerSettingsControl1.CurrentSettings")));
            this.terminalServerSettingsControl1.HasChanged = false;
            resources.ApplyResources(this.terminalServerSettingsControl1, "terminalServerSettingsControl1");
            this.terminalServerSettingsControl1.Name = "terminalServerSettingsControl1";
            this.terminalServerSettingsControl1.Load += new System.EventHandler(this.terminalServerSettingsControl1_Load);
            // 
            // FourpoleTab
            // 
            this.FourpoleTab.Controls.Add(this.groupBox5);
            resources.ApplyResources(this.FourpoleTab, "FourpoleTab");
            this.FourpoleTab.Name = "FourpoleTab";
            this.FourpoleTab.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.checkEdit_EnableFMMOfflineAlarm);
            this.groupBox5.Controls.Add(this.label_FMMOfflineAlarmDelayUnit);
            this.groupBox5.Controls.Add(this.timeEdit_FMMOfflineAlarmDelay);
            this.groupBox5.Controls.Add(this.label_FMMOfflineAlarmDelay);
            this.groupBox5.Controls.Add(this.checkEdit_EnableDefrostingTooLongAlarm);
            this.groupBox5.Controls.Add(this.label_DefrostingTooLongTimeLimitUnit);
            this.groupBox5.Controls.Add(this.timeEdit_DefrostingTooLongTimeLimit);
            this.groupBox5.Controls.Add(this.label_DefrostingTooLongTimeLimit);
            this.groupBox5.Controls.Add(this.labelControl28);
            this.groupBox5.Controls.Add(this.timeEdit_CutOffTimeAfterDefrost);
            this.groupBox5.Controls.Add(this.labelControl29);
            this.groupBox5.Controls.Add(this.labelControl26);
            this.groupBox5.Controls.Add(this.timeEdit_CutOffTimeAfterPlugIn);
            this.groupBox5.Controls.Add(this.labelControl27);
            this.groupBox5.Controls.Add(this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning);
            this.groupBox5.Controls.Add(this.label_TimeFromAllSignalsOffToDisconnectedUnit);
            this.groupBox5.Controls.Add(this.timeEdit_TimeFromAllSignalsOffToDisconnected);
            this.groupBox5.Controls.Add(this.label_TimeFromAllSignalsOffToDisconnected);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // checkEdit_EnableFMMOfflineAlarm
            // 
            resources.ApplyResources(this.checkEdit_EnableFMMOfflineAlarm, "checkEdit_EnableFMMOfflineAlarm");
            this.checkEdit_EnableFMMOfflineAlarm.Name = "checkEdit_EnableFMMOfflineAlarm";
            this.checkEdit_EnableFMMOfflineAlarm.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkEdit_EnableFMMOfflineAlarm.Properties.Appearance.Font")));
            this.checkEdit_EnableFMMOfflineAlarm.Properties.Appearance.Options.UseFont = true;
            this.checkEdit_EnableFMMOfflineAlarm.Properties.AutoWidth = true;
            this.checkEdit_EnableFMMOfflineAlarm.Properties.Caption = resources.GetString("checkEdit_EnableFMMOfflineAlarm.Properties.Caption");
            // 
            // label_FMMOfflineAlarmDelayUnit
            // 
            this.label_FMMOfflineAlarmDelayUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_FMMOfflineAlarmDelayUnit.Appearance.Font")));
            resources.ApplyResources(this.label_FMMOfflineAlarmDelayUnit, "label_FMMOfflineAlarmDelayUnit");
            this.label_FMMOfflineAlarmDelayUnit.Name = "label_FMMOfflineAlarmDelayUnit";
            // 
            // timeEdit_FMMOfflineAlarmDelay
            // 
            resources.ApplyResources(this.timeEdit_FMMOfflineAlarmDelay, "timeEdit_FMMOfflineAlarmDelay");
            this.timeEdit_FMMOfflineAlarmDelay.Name = "timeEdit_FMMOfflineAlarmDelay";
            this.timeEdit_FMMOfflineAlarmDelay.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("timeEdit_FMMOfflineAlarmDelay.Properties.Appearance.Font")));
            this.timeEdit_FMMOfflineAlarmDelay.Properties.Appearance.Options.UseFont = true;
            this.timeEdit_FMMOfflineAlarmDelay.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.timeEdit_FMMOfflineAlarmDelay.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.timeEdit_FMMOfflineAlarmDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit_FMMOfflineAlarmDelay.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("timeEdit_FMMOfflineAlarmDelay.Properties.Mask.BeepOnError")));
            this.timeEdit_FMMOfflineAlarmDelay.Properties.Mask.EditMask = resources.GetString("timeEdit_FMMOfflineAlarmDelay.Properties.Mask.EditMask");
            // 
            // label_FMMOfflineAlarmDelay
            // 
            this.label_FMMOfflineAlarmDelay.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_FMMOfflineAlarmDelay.Appearance.Font")));
            resources.ApplyResources(this.label_FMMOfflineAlarmDelay, "label_FMMOfflineAlarmDelay");
            this.label_FMMOfflineAlarmDelay.Name = "label_FMMOfflineAlarmDelay";
            // 
            // checkEdit_EnableDefrostingTooLongAlarm
            // 
            resources.ApplyResources(this.checkEdit_EnableDefrostingTooLongAlarm, "checkEdit_EnableDefrostingTooLongAlarm");
            this.checkEdit_EnableDefrostingTooLongAlarm.Name = "checkEdit_EnableDefrostingTooLongAlarm";
            this.checkEdit_EnableDefrostingTooLongAlarm.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkEdit_EnableDefrostingTooLongAlarm.Properties.Appearance.Font")));
            this.checkEdit_EnableDefrostingTooLongAlarm.Properties.Appearance.Options.UseFont = true;
            this.checkEdit_EnableDefrostingTooLongAlarm.Properties.AutoWidth = true;
            this.checkEdit_EnableDefrostingTooLongAlarm.Properties.Caption = resources.GetString("checkEdit_EnableDefrostingTooLongAlarm.Properties.Caption");
            // 
            // label_DefrostingTooLongTimeLimitUnit
            // 
            this.label_DefrostingTooLongTimeLimitUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_DefrostingTooLongTimeLimitUnit.Appearance.Font")));
            resources.ApplyResources(this.label_DefrostingTooLongTimeLimitUnit, "label_DefrostingTooLongTimeLimitUnit");
            this.label_DefrostingTooLongTimeLimitUnit.Name = "label_DefrostingTooLongTimeLimitUnit";
            // 
            // timeEdit_DefrostingTooLongTimeLimit
            // 
            resources.ApplyResources(this.timeEdit_DefrostingTooLongTimeLimit, "timeEdit_DefrostingTooLongTimeLimit");
            this.timeEdit_DefrostingTooLongTimeLimit.Name = "timeEdit_DefrostingTooLongTimeLimit";
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("timeEdit_DefrostingTooLongTimeLimit.Properties.Appearance.Font")));
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.Appearance.Options.UseFont = true;
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("timeEdit_DefrostingTooLongTimeLimit.Properties.Mask.BeepOnError")));
            this.timeEdit_DefrostingTooLongTimeLimit.Properties.Mask.EditMask = resources.GetString("timeEdit_DefrostingTooLongTimeLimit.Properties.Mask.EditMask");
            // 
            // label_DefrostingTooLongTimeLimit
            // 
            this.label_DefrostingTooLongTimeLimit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_DefrostingTooLongTimeLimit.Appearance.Font")));
            resources.ApplyResources(this.label_DefrostingTooLongTimeLimit, "label_DefrostingTooLongTimeLimit");
            this.label_DefrostingTooLongTimeLimit.Name = "label_DefrostingTooLongTimeLimit";
            // 
            // labelControl28
            // 
            this.labelControl28.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl28.Appearance.Font")));
            resources.ApplyResources(this.labelControl28, "labelControl28");
            this.labelControl28.Name = "labelControl28";
            // 
            // timeEdit_CutOffTimeAfterDefrost
            // 
            resources.ApplyResources(this.timeEdit_CutOffTimeAfterDefrost, "timeEdit_CutOffTimeAfterDefrost");
            this.timeEdit_CutOffTimeAfterDefrost.Name = "timeEdit_CutOffTimeAfterDefrost";
            this.timeEdit_CutOffTimeAfterDefrost.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("timeEdit_CutOffTimeAfterDefrost.Properties.Appearance.Font")));
            this.timeEdit_CutOffTimeAfterDefrost.Properties.Appearance.Options.UseFont = true;
            this.timeEdit_CutOffTimeAfterDefrost.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.timeEdit_CutOffTimeAfterDefrost.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.timeEdit_CutOffTimeAfterDefrost.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit_CutOffTimeAfterDefrost.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("timeEdit_CutOffTimeAfterDefrost.Properties.Mask.BeepOnError")));
            this.timeEdit_CutOffTimeAfterDefrost.Properties.Mask.EditMask = resources.GetString("timeEdit_CutOffTimeAfterDefrost.Properties.Mask.EditMask");
            // 
            // labelControl29
            // 
            this.labelControl29.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl29.Appearance.Font")));
            resources.ApplyResources(this.labelControl29, "labelControl29");
            this.labelControl29.Name = "labelControl29";
            // 
            // labelControl26
            // 
            this.labelControl26.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl26.Appearance.Font")));
            resources.ApplyResources(this.labelControl26, "labelControl26");
            this.labelControl26.Name = "labelControl26";
            // 
            // timeEdit_CutOffTimeAfterPlugIn
            // 
            resources.ApplyResources(this.timeEdit_CutOffTimeAfterPlugIn, "timeEdit_CutOffTimeAfterPlugIn");
            this.timeEdit_CutOffTimeAfterPlugIn.Name = "timeEdit_CutOffTimeAfterPlugIn";
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("timeEdit_CutOffTimeAfterPlugIn.Properties.Appearance.Font")));
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.Appearance.Options.UseFont = true;
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("timeEdit_CutOffTimeAfterPlugIn.Properties.Mask.BeepOnError")));
            this.timeEdit_CutOffTimeAfterPlugIn.Properties.Mask.EditMask = resources.GetString("timeEdit_CutOffTimeAfterPlugIn.Properties.Mask.EditMask");
            // 
            // labelControl27
            // 
            this.labelControl27.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl27.Appearance.Font")));
            resources.ApplyResources(this.labelControl27, "labelControl27");
            this.labelControl27.Name = "labelControl27";
            // 
            // checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning
            // 
            resources.ApplyResources(this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning, "checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning");
            this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Name = "checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning";
            this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties.Appearance.Font")));
            this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties.Appearance.Options.UseFont = true;
            this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties.AutoWidth = true;
            this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties.Caption = resources.GetString("checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties.Caption");
            // 
            // label_TimeFromAllSignalsOffToDisconnectedUnit
            // 
            this.label_TimeFromAllSignalsOffToDisconnectedUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_TimeFromAllSignalsOffToDisconnectedUnit.Appearance.Font")));
            resources.ApplyResources(this.label_TimeFromAllSignalsOffToDisconnectedUnit, "label_TimeFromAllSignalsOffToDisconnectedUnit");
            this.label_TimeFromAllSignalsOffToDisconnectedUnit.Name = "label_TimeFromAllSignalsOffToDisconnectedUnit";
            // 
            // timeEdit_TimeFromAllSignalsOffToDisconnected
            // 
            resources.ApplyResources(this.timeEdit_TimeFromAllSignalsOffToDisconnected, "timeEdit_TimeFromAllSignalsOffToDisconnected");
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Name = "timeEdit_TimeFromAllSignalsOffToDisconnected";
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Appearance.Font")));
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Appearance.Options.UseFont = true;
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Mask.BeepOnError")));
            this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Mask.EditMask = resources.GetString("timeEdit_TimeFromAllSignalsOffToDisconnected.Properties.Mask.EditMask");
            // 
            // label_TimeFromAllSignalsOffToDisconnected
            // 
            this.label_TimeFromAllSignalsOffToDisconnected.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label_TimeFromAllSignalsOffToDisconnected.Appearance.Font")));
            resources.ApplyResources(this.label_TimeFromAllSignalsOffToDisconnected, "label_TimeFromAllSignalsOffToDisconnected");
            this.label_TimeFromAllSignalsOffToDisconnected.Name = "label_TimeFromAllSignalsOffToDisconnected";
            // 
            // EmailNotificationTab
            // 
            this.EmailNotificationTab.Controls.Add(this.butTestSendMail);
            this.EmailNotificationTab.Controls.Add(this.gbSenderAddress);
            this.EmailNotificationTab.Controls.Add(this.labelControl4);
            this.EmailNotificationTab.Controls.Add(this.gbEmailNotificationConfiguration);
            resources.ApplyResources(this.EmailNotificationTab, "EmailNotificationTab");
            this.EmailNotificationTab.Name = "EmailNotificationTab";
            this.EmailNotificationTab.UseVisualStyleBackColor = true;
            // 
            // butTestSendMail
            // 
            resources.ApplyResources(this.butTestSendMail, "butTestSendMail");
            this.butTestSendMail.Name = "butTestSendMail";
            this.butTestSendMail.UseVisualStyleBackColor = true;
            this.butTestSendMail.Click += new System.EventHandler(this.butTestSendMail_Click);
            // 
            // gbSenderAddress
            // 
            this.gbSenderAddress.Controls.Add(this.labelControl13);
            this.gbSenderAddress.Controls.Add(this.labelControl9);
            this.gbSenderAddress.Controls.Add(this.lblResultingSenderAddress);
            this.gbSenderAddress.Controls.Add(this.labelControl7);
            this.gbSenderAddress.Controls.Add(this.txtSenderName);
            this.gbSenderAddress.Controls.Add(this.txtSenderDomain);
            resources.ApplyResources(this.gbSenderAddress, "gbSenderAddress");
            this.gbSenderAddress.Name = "gbSenderAddress";
            this.gbSenderAddress.TabStop = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl13.Appearance.Font")));
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl9.Appearance.Font")));
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // lblResultingSenderAddress
            // 
            resources.ApplyResources(this.lblResultingSenderAddress, "lblResultingSenderAddress");
            this.lblResultingSenderAddress.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblResultingSenderAddress.Appearance.Font")));
            this.lblResultingSenderAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblResultingSenderAddress.Name = "lblResultingSenderAddress";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl7.Appearance.Font")));
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // txtSenderName
            // 
            resources.ApplyResources(this.txtSenderName, "txtSenderName");
            this.txtSenderName.Name = "txtSenderName";
            this.txtSenderName.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtSenderName.Properties.Appearance.Font")));
            this.txtSenderName.Properties.Appearance.Options.UseFont = true;
            this.txtSenderName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtSenderName.Properties.Mask.BeepOnError")));
            this.txtSenderName.EditValueChanged += new System.EventHandler(this.txtSenderName_EditValueChanged);
            this.txtSenderName.Enter += new System.EventHandler(this.txtSenderName_Enter);
            // 
            // txtSenderDomain
            // 
            resources.ApplyResources(this.txtSenderDomain, "txtSenderDomain");
            this.txtSenderDomain.Name = "txtSenderDomain";
            this.txtSenderDomain.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtSenderDomain.Properties.Appearance.Font")));
            this.txtSenderDomain.Properties.Appearance.Options.UseFont = true;
            this.txtSenderDomain.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtSenderDomain.Properties.Mask.BeepOnError")));
            this.txtSenderDomain.EditValueChanged += new System.EventHandler(this.txtSenderName_EditValueChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl4.Appearance.Font")));
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // gbEmailNotificationConfiguration
            // 
            this.gbEmailNotificationConfiguration.Controls.Add(this.txtMailServerPort);
            this.gbEmailNotificationConfiguration.Controls.Add(this.gbSecurity);
            this.gbEmailNotificationConfiguration.Controls.Add(this.txtMailServer);
            this.gbEmailNotificationConfiguration.Controls.Add(this.lblMailServer);
            resources.ApplyResources(this.gbEmailNotificationConfiguration, "gbEmailNotificationConfiguration");
            this.gbEmailNotificationConfiguration.Name = "gbEmailNotificationConfiguration";
            this.gbEmailNotificationConfiguration.TabStop = false;
            // 
            // txtMailServerPort
            // 
            resources.ApplyResources(this.txtMailServerPort, "txtMailServerPort");
            this.txtMailServerPort.Name = "txtMailServerPort";
            this.txtMailServerPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtMailServerPort.Properties.IsFloatValue = false;
            this.txtMailServerPort.Properties.Mask.EditMask = resources.GetString("txtMailServerPort.Properties.Mask.EditMask");
            this.txtMailServerPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.txtMailServerPort.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // gbSecurity
            // 
            this.gbSecurity.Controls.Add(this.button1);
            this.gbSecurity.Controls.Add(this.txt_Domain);
            this.gbSecurity.Controls.Add(this.cbUseSSL);
            this.gbSecurity.Controls.Add(this.labelControl11);
            this.gbSecurity.Controls.Add(this.txtMailServerPassword);
            this.gbSecurity.Controls.Add(this.labelControl10);
            this.gbSecurity.Controls.Add(this.txtMailServerUserName);
            this.gbSecurity.Controls.Add(this.lblIDonMailServer);
            resources.ApplyResources(this.gbSecurity, "gbSecurity");
            this.gbSecurity.Name = "gbSecurity";
            this.gbSecurity.TabStop = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // txt_Domain
            // 
            resources.ApplyResources(this.txt_Domain, "txt_Domain");
            this.txt_Domain.Name = "txt_Domain";
            this.txt_Domain.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txt_Domain.Properties.Appearance.Font")));
            this.txt_Domain.Properties.Appearance.Options.UseFont = true;
            // 
            // cbUseSSL
            // 
            resources.ApplyResources(this.cbUseSSL, "cbUseSSL");
            this.cbUseSSL.Name = "cbUseSSL";
            this.cbUseSSL.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbUseSSL.Properties.Appearance.Font")));
            this.cbUseSSL.Properties.Appearance.Options.UseFont = true;
            this.cbUseSSL.Properties.AutoWidth = true;
            this.cbUseSSL.Properties.Caption = resources.GetString("cbUseSSL.Properties.Caption");
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl11.Appearance.Font")));
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            // 
            // txtMailServerPassword
            // 
            resources.ApplyResources(this.txtMailServerPassword, "txtMailServerPassword");
            this.txtMailServerPassword.Name = "txtMailServerPassword";
            this.txtMailServerPassword.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtMailServerPassword.Properties.Appearance.Font")));
            this.txtMailServerPassword.Properties.Appearance.Options.UseFont = true;
            this.txtMailServerPassword.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtMailServerPassword.Properties.Mask.BeepOnError")));
            this.txtMailServerPassword.Properties.UseSystemPasswordChar = true;
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl10.Appearance.Font")));
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // txtMailServerUserName
            // 
            resources.ApplyResources(this.txtMailServerUserName, "txtMailServerUserName");
            this.txtMailServerUserName.Name = "txtMailServerUserName";
            this.txtMailServerUserName.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtMailServerUserName.Properties.Appearance.Font")));
            this.txtMailServerUserName.Properties.Appearance.Options.UseFont = true;
            this.txtMailServerUserName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtMailServerUserName.Properties.Mask.BeepOnError")));
            // 
            // lblIDonMailServer
            // 
            this.lblIDonMailServer.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblIDonMailServer.Appearance.Font")));
            resources.ApplyResources(this.lblIDonMailServer, "lblIDonMailServer");
            this.lblIDonMailServer.Name = "lblIDonMailServer";
            // 
            // txtMailServer
            // 
            resources.ApplyResources(this.txtMailServer, "txtMailServer");
            this.txtMailServer.Name = "txtMailServer";
            this.txtMailServer.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("txtMailServer.Properties.Appearance.Font")));
            this.txtMailServer.Properties.Appearance.Options.UseFont = true;
            this.txtMailServer.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtMailServer.Properties.Mask.BeepOnError")));
            // 
            // lblMailServer
            // 
            this.lblMailServer.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblMailServer.Appearance.Font")));
            resources.ApplyResources(this.lblMailServer, "lblMailServer");
            this.lblMailServer.Name = "lblMailServer";
            // 
            // GaldalorTab
            // 
            this.GaldalorTab.Controls.Add(this.ce_EnableGALDALOR);
            this.GaldalorTab.Controls.Add(this.gb_GALDALORExport);
            resources.ApplyResources(this.GaldalorTab, "GaldalorTab");
            this.GaldalorTab.Name = "GaldalorTab";
            this.GaldalorTab.UseVisualStyleBackColor = true;
            // 
            // ce_EnableGALDALOR
            // 
            resources.ApplyResources(this.ce_EnableGALDALOR, "ce_EnableGALDALOR");
            this.ce_EnableGALDALOR.Name = "ce_EnableGALDALOR";
            this.ce_EnableGALDALOR.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ce_EnableGALDALOR.Properties.Appearance.Font")));
            this.ce_EnableGALDALOR.Properties.Appearance.Options.UseFont = true;
            this.ce_EnableGALDALOR.Properties.AutoWidth = true;
            this.ce_EnableGALDALOR.Properties.Caption = resources.GetString("ce_EnableGALDALOR.Properties.Caption");
            // 
            // gb_GALDALORExport
            // 
            resources.ApplyResources(this.gb_GALDALORExport, "gb_GALDALORExport");
            this.gb_GALDALORExport.Controls.Add(this.te_GALDALORFolderShareLabel);
            this.gb_GALDALORExport.Controls.Add(this.te_GALDALORFolderSharePath);
            this.gb_GALDALORExport.Controls.Add(this.labelControl6);
            this.gb_GALDALORExport.Controls.Add(this.but_TestGALDALORFileCreation);
            this.gb_GALDALORExport.Controls.Add(this.but_BrowseForGALDALORFolder);
            this.gb_GALDALORExport.Controls.Add(this.labelControl5);
            this.gb_GALDALORExport.Controls.Add(this.te_GALDALORFolder);
            this.gb_GALDALORExport.Controls.Add(this.labelControl8);
            this.gb_GALDALORExport.Name = "gb_GALDALORExport";
            this.gb_GALDALORExport.TabStop = false;
            // 
            // te_GALDALORFolderShareLabel
            // 
            this.te_GALDALORFolderShareLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("te_GALDALORFolderShareLabel.Appearance.Font")));
            resources.ApplyResources(this.te_GALDALORFolderShareLabel, "te_GALDALORFolderShareLabel");
            this.te_GALDALORFolderShareLabel.Name = "te_GALDALORFolderShareLabel";
            // 
            // te_GALDALORFolderSharePath
            // 
            resources.ApplyResources(this.te_GALDALORFolderSharePath, "te_GALDALORFolderSharePath");
            this.te_GALDALORFolderSharePath.Name = "te_GALDALORFolderSharePath";
            this.te_GALDALORFolderSharePath.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("te_GALDALORFolderSharePath.Properties.Appearance.BackColor")));
            this.te_GALDALORFolderSharePath.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("te_GALDALORFolderSharePath.Properties.Appearance.Font")));
            this.te_GALDALORFolderSharePath.Properties.Appearance.Options.UseBackColor = true;
            this.te_GALDALORFolderSharePath.Properties.Appearance.Options.UseFont = true;
            this.te_GALDALORFolderSharePath.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("te_GALDALORFolderSharePath.Properties.Mask.BeepOnError")));
            this.te_GALDALORFolderSharePath.Properties.ReadOnly = true;
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // but_TestGALDALORFileCreation
            // 
            resources.ApplyResources(this.but_TestGALDALORFileCreation, "but_TestGALDALORFileCreation");
            this.but_TestGALDALORFileCreation.Name = "but_TestGALDALORFileCreation";
            this.but_TestGALDALORFileCreation.Click += new System.EventHandler(this.but_TestGALDALORFileCreation_Click);
            // 
            // but_BrowseForGALDALORFolder
            // 
            resources.ApplyResources(this.but_BrowseForGALDALORFolder, "but_BrowseForGALDALORFolder");
            this.but_BrowseForGALDALORFolder.Name = "but_BrowseForGALDALORFolder";
            this.but_BrowseForGALDALORFolder.Click += new System.EventHandler(this.but_BrowseForGALDALORFolder_Click);
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl5.Appearance.Font")));
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Click += new System.EventHandler(this.labelControl5_Click);
            // 
            // te_GALDALORFolder
            // 
            resources.ApplyResources(this.te_GALDALORFolder, "te_GALDALORFolder");
            this.te_GALDALORFolder.Name = "te_GALDALORFolder";
            this.te_GALDALORFolder.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("te_GALDALORFolder.Properties.Appearance.BackColor")));
            this.te_GALDALORFolder.Properties.Appearance.Options.UseBackColor = true;
            this.te_GALDALORFolder.Properties.ReadOnly = true;
            this.te_GALDALORFolder.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl8.Appearance.Font")));
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // GALDALORPlugInTab
            // 
            this.GALDALORPlugInTab.Controls.Add(this.te_GALDALORFolder_PlugIn);
            this.GALDALORPlugInTab.Controls.Add(this.butEditGMSfolder);
            this.GALDALORPlugInTab.Controls.Add(this.labelControl16);
            this.GALDALORPlugInTab.Controls.Add(this.te_GALDALORFolderSharePath_PlugIn);
            this.GALDALORPlugInTab.Controls.Add(this.groupBox2);
            this.GALDALORPlugInTab.Controls.Add(this.te_GALDALORFolderShareLabel_PlugIn);
            resources.ApplyResources(this.GALDALORPlugInTab, "GALDALORPlugInTab");
            this.GALDALORPlugInTab.Name = "GALDALORPlugInTab";
            this.GALDALORPlugInTab.UseVisualStyleBackColor = true;
            // 
            // te_GALDALORFolder_PlugIn
            // 
            resources.ApplyResources(this.te_GALDALORFolder_PlugIn, "te_GALDALORFolder_PlugIn");
            this.te_GALDALORFolder_PlugIn.Name = "te_GALDALORFolder_PlugIn";
            this.te_GALDALORFolder_PlugIn.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("te_GALDALORFolder_PlugIn.Properties.Appearance.BackColor")));
            this.te_GALDALORFolder_PlugIn.Properties.Appearance.Options.UseBackColor = true;
            this.te_GALDALORFolder_PlugIn.Properties.ReadOnly = true;
            // 
            // butEditGMSfolder
            // 
            resources.ApplyResources(this.butEditGMSfolder, "butEditGMSfolder");
            this.butEditGMSfolder.Name = "butEditGMSfolder";
            this.butEditGMSfolder.Click += new System.EventHandler(this.but_BrowseForGALDALORFolder_Click);
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl16.Appearance.Font")));
            resources.ApplyResources(this.labelControl16, "labelControl16");
            this.labelControl16.Name = "labelControl16";
            // 
            // te_GALDALORFolderSharePath_PlugIn
            // 
            resources.ApplyResources(this.te_GALDALORFolderSharePath_PlugIn, "te_GALDALORFolderSharePath_PlugIn");
            this.te_GALDALORFolderSharePath_PlugIn.Name = "te_GALDALORFolderSharePath_PlugIn";
            this.te_GALDALORFolderSharePath_PlugIn.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("te_GALDALORFolderSharePath_PlugIn.Properties.Appearance.BackColor")));
            this.te_GALDALORFolderSharePath_PlugIn.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("te_GALDALORFolderSharePath_PlugIn.Properties.Appearance.Font")));
            this.te_GALDALORFolderSharePath_PlugIn.Properties.Appearance.Options.UseBackColor = true;
            this.te_GALDALORFolderSharePath_PlugIn.Properties.Appearance.Options.UseFont = true;
            this.te_GALDALORFolderSharePath_PlugIn.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("te_GALDALORFolderSharePath_PlugIn.Properties.Mask.BeepOnError")));
            this.te_GALDALORFolderSharePath_PlugIn.Properties.ReadOnly = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.panelGALDALORLocalFolderOnly);
            this.groupBox2.Controls.Add(this.simpleButton1);
            this.groupBox2.Controls.Add(this.rb_GALDALORPlugIn_DeliverByWebService);
            this.groupBox2.Controls.Add(this.rb_GALDALORPlugIn_DeliverByEmail);
            this.groupBox2.Controls.Add(this.rb_GALDALORPlugIn_StoreInLocalFolder);
            this.groupBox2.Controls.Add(this.panelGALDALORWebservice);
            this.groupBox2.Controls.Add(this.panelGALDALOREmail);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // panelGALDALORLocalFolderOnly
            // 
            this.panelGALDALORLocalFolderOnly.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelGALDALORLocalFolderOnly.Controls.Add(this.labelControl19);
            resources.ApplyResources(this.panelGALDALORLocalFolderOnly, "panelGALDALORLocalFolderOnly");
            this.panelGALDALORLocalFolderOnly.Name = "panelGALDALORLocalFolderOnly";
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl19.Appearance.Font")));
            resources.ApplyResources(this.labelControl19, "labelControl19");
            this.labelControl19.Name = "labelControl19";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // rb_GALDALORPlugIn_DeliverByWebService
            // 
            resources.ApplyResources(this.rb_GALDALORPlugIn_DeliverByWebService, "rb_GALDALORPlugIn_DeliverByWebService");
            this.rb_GALDALORPlugIn_DeliverByWebService.Name = "rb_GALDALORPlugIn_DeliverByWebService";
            this.rb_GALDALORPlugIn_DeliverByWebService.Properties.Appearance.Options.UseTextOptions = true;
            this.rb_GALDALORPlugIn_DeliverByWebService.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.rb_GALDALORPlugIn_DeliverByWebService.Properties.AutoHeight = ((bool)(resources.GetObject("rb_GALDALORPlugIn_DeliverByWebService.Properties.AutoHeight")));
            this.rb_GALDALORPlugIn_DeliverByWebService.Properties.Caption = resources.GetString("rb_GALDALORPlugIn_DeliverByWebService.Properties.Caption");
            this.rb_GALDALORPlugIn_DeliverByWebService.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.rb_GALDALORPlugIn_DeliverByWebService.Properties.RadioGroupIndex = 0;
            this.rb_GALDALORPlugIn_DeliverByWebService.TabStop = false;
            // 
            // rb_GALDALORPlugIn_DeliverByEmail
            // 
            resources.ApplyResources(this.rb_GALDALORPlugIn_DeliverByEmail, "rb_GALDALORPlugIn_DeliverByEmail");
            this.rb_GALDALORPlugIn_DeliverByEmail.Name = "rb_GALDALORPlugIn_DeliverByEmail";
            this.rb_GALDALORPlugIn_DeliverByEmail.Properties.Appearance.Options.UseTextOptions = true;
            this.rb_GALDALORPlugIn_DeliverByEmail.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.rb_GALDALORPlugIn_DeliverByEmail.Properties.AutoHeight = ((bool)(resources.GetObject("rb_GALDALORPlugIn_DeliverByEmail.Properties.AutoHeight")));
            this.rb_GALDALORPlugIn_DeliverByEmail.Properties.Caption = resources.GetString("rb_GALDALORPlugIn_DeliverByEmail.Properties.Caption");
            this.rb_GALDALORPlugIn_DeliverByEmail.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.rb_GALDALORPlugIn_DeliverByEmail.Properties.RadioGroupIndex = 0;
            this.rb_GALDALORPlugIn_DeliverByEmail.TabStop = false;
            this.rb_GALDALORPlugIn_DeliverByEmail.CheckedChanged += new System.EventHandler(this.rb_GALDALORPlugIn_DeliverByEmail_CheckedChanged);
            // 
            // rb_GALDALORPlugIn_StoreInLocalFolder
            // 
            resources.ApplyResources(this.rb_GALDALORPlugIn_StoreInLocalFolder, "rb_GALDALORPlugIn_StoreInLocalFolder");
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Name = "rb_GALDALORPlugIn_StoreInLocalFolder";
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties.Appearance.Options.UseTextOptions = true;
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties.AutoHeight = ((bool)(resources.GetObject("rb_GALDALORPlugIn_StoreInLocalFolder.Properties.AutoHeight")));
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties.Caption = resources.GetString("rb_GALDALORPlugIn_StoreInLocalFolder.Properties.Caption");
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties.RadioGroupIndex = 0;
            // 
            // panelGALDALORWebservice
            // 
            this.panelGALDALORWebservice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelGALDALORWebservice.Controls.Add(this.labelControl18);
            this.panelGALDALORWebservice.Controls.Add(this.tb_GALDALORPlugIn_WebServiceURL);
            resources.ApplyResources(this.panelGALDALORWebservice, "panelGALDALORWebservice");
            this.panelGALDALORWebservice.Name = "panelGALDALORWebservice";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl18.Appearance.Font")));
            resources.ApplyResources(this.labelControl18, "labelControl18");
            this.labelControl18.Name = "labelControl18";
            // 
            // tb_GALDALORPlugIn_WebServiceURL
            // 
            resources.ApplyResources(this.tb_GALDALORPlugIn_WebServiceURL, "tb_GALDALORPlugIn_WebServiceURL");
            this.tb_GALDALORPlugIn_WebServiceURL.Name = "tb_GALDALORPlugIn_WebServiceURL";
            this.tb_GALDALORPlugIn_WebServiceURL.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("tb_GALDALORPlugIn_WebServiceURL.Properties.Appearance.Font")));
            this.tb_GALDALORPlugIn_WebServiceURL.Properties.Appearance.Options.UseFont = true;
            this.tb_GALDALORPlugIn_WebServiceURL.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("tb_GALDALORPlugIn_WebServiceURL.Properties.Mask.BeepOnError")));
            // 
            // panelGALDALOREmail
            // 
            this.panelGALDALOREmail.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelGALDALOREmail.Controls.Add(this.labelControl15);
            this.panelGALDALOREmail.Controls.Add(this.labelControl14);
            this.panelGALDALOREmail.Controls.Add(this.labelControl17);
            this.panelGALDALOREmail.Controls.Add(this.te_GALDALORReceiver_PlugIn);
            resources.ApplyResources(this.panelGALDALOREmail, "panelGALDALOREmail");
            this.panelGALDALOREmail.Name = "panelGALDALOREmail";
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl15.Appearance.Font")));
            resources.ApplyResources(this.labelControl15, "labelControl15");
            this.labelControl15.Name = "labelControl15";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl14.Appearance.Font")));
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Click += new System.EventHandler(this.labelControl14_Click);
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl17.Appearance.Font")));
            resources.ApplyResources(this.labelControl17, "labelControl17");
            this.labelControl17.Name = "labelControl17";
            // 
            // te_GALDALORReceiver_PlugIn
            // 
            resources.ApplyResources(this.te_GALDALORReceiver_PlugIn, "te_GALDALORReceiver_PlugIn");
            this.te_GALDALORReceiver_PlugIn.Name = "te_GALDALORReceiver_PlugIn";
            this.te_GALDALORReceiver_PlugIn.Properties.Appearance.Options.UseFont = true;
            this.te_GALDALORReceiver_PlugIn.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("te_GALDALORReceiver_PlugIn.Properties.Mask.BeepOnError")));
            // 
            // te_GALDALORFolderShareLabel_PlugIn
            // 
            this.te_GALDALORFolderShareLabel_PlugIn.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("te_GALDALORFolderShareLabel_PlugIn.Appearance.Font")));
            resources.ApplyResources(this.te_GALDALORFolderShareLabel_PlugIn, "te_GALDALORFolderShareLabel_PlugIn");
            this.te_GALDALORFolderShareLabel_PlugIn.Name = "te_GALDALORFolderShareLabel_PlugIn";
            // 
            // ClockConfigTab
            // 
            this.ClockConfigTab.Controls.Add(this.spinUtcWarningDelta);
            this.ClockConfigTab.Controls.Add(this.grpMainRule2Settings);
            this.ClockConfigTab.Controls.Add(this.lblUtcWarningDeltaUnit);
            this.ClockConfigTab.Controls.Add(this.chkWarnIfLargeUtcChange);
            this.ClockConfigTab.Controls.Add(this.grpMainRule1Settings);
            this.ClockConfigTab.Controls.Add(this.grpClockSettingMainRule);
            resources.ApplyResources(this.ClockConfigTab, "ClockConfigTab");
            this.ClockConfigTab.Name = "ClockConfigTab";
            this.ClockConfigTab.UseVisualStyleBackColor = true;
            // 
            // spinUtcWarningDelta
            // 
            resources.ApplyResources(this.spinUtcWarningDelta, "spinUtcWarningDelta");
            this.spinUtcWarningDelta.Name = "spinUtcWarningDelta";
            this.spinUtcWarningDelta.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinUtcWarningDelta.Properties.IsFloatValue = false;
            this.spinUtcWarningDelta.Properties.Mask.EditMask = resources.GetString("spinUtcWarningDelta.Properties.Mask.EditMask");
            this.spinUtcWarningDelta.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.spinUtcWarningDelta.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // grpMainRule2Settings
            // 
            resources.ApplyResources(this.grpMainRule2Settings, "grpMainRule2Settings");
            this.grpMainRule2Settings.Controls.Add(this.label2);
            this.grpMainRule2Settings.Controls.Add(this.cb_AllowLMTSyncFromExternalSouce);
            this.grpMainRule2Settings.Controls.Add(this.cb_AllowUTCSyncFromExternalSouce);
            this.grpMainRule2Settings.Controls.Add(this.spinCustomStepSize);
            this.grpMainRule2Settings.Controls.Add(this.lblCustomSetpSize);
            this.grpMainRule2Settings.Controls.Add(this.optLMTcustom);
            this.grpMainRule2Settings.Controls.Add(this.optLMTstandard);
            this.grpMainRule2Settings.Name = "grpMainRule2Settings";
            this.grpMainRule2Settings.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cb_AllowLMTSyncFromExternalSouce
            // 
            resources.ApplyResources(this.cb_AllowLMTSyncFromExternalSouce, "cb_AllowLMTSyncFromExternalSouce");
            this.cb_AllowLMTSyncFromExternalSouce.Name = "cb_AllowLMTSyncFromExternalSouce";
            this.cb_AllowLMTSyncFromExternalSouce.Properties.Caption = resources.GetString("cb_AllowLMTSyncFromExternalSouce.Properties.Caption");
            // 
            // cb_AllowUTCSyncFromExternalSouce
            // 
            resources.ApplyResources(this.cb_AllowUTCSyncFromExternalSouce, "cb_AllowUTCSyncFromExternalSouce");
            this.cb_AllowUTCSyncFromExternalSouce.Name = "cb_AllowUTCSyncFromExternalSouce";
            this.cb_AllowUTCSyncFromExternalSouce.Properties.Caption = resources.GetString("cb_AllowUTCSyncFromExternalSouce.Properties.Caption");
            // 
            // spinCustomStepSize
            // 
            resources.ApplyResources(this.spinCustomStepSize, "spinCustomStepSize");
            this.spinCustomStepSize.Name = "spinCustomStepSize";
            this.spinCustomStepSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinCustomStepSize.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.spinCustomStepSize.Properties.IsFloatValue = false;
            this.spinCustomStepSize.Properties.Mask.EditMask = resources.GetString("spinCustomStepSize.Properties.Mask.EditMask");
            this.spinCustomStepSize.Properties.MaxValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.spinCustomStepSize.Properties.MinValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblCustomSetpSize
            // 
            this.lblCustomSetpSize.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblCustomSetpSize, "lblCustomSetpSize");
            this.lblCustomSetpSize.Name = "lblCustomSetpSize";
            // 
            // optLMTcustom
            // 
            resources.ApplyResources(this.optLMTcustom, "optLMTcustom");
            this.optLMTcustom.Name = "optLMTcustom";
            this.optLMTcustom.Properties.AutoWidth = true;
            this.optLMTcustom.Properties.Caption = resources.GetString("optLMTcustom.Properties.Caption");
            this.optLMTcustom.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optLMTcustom.Properties.RadioGroupIndex = 0;
            this.optLMTcustom.TabStop = false;
            // 
            // optLMTstandard
            // 
            resources.ApplyResources(this.optLMTstandard, "optLMTstandard");
            this.optLMTstandard.Name = "optLMTstandard";
            this.optLMTstandard.Properties.AutoWidth = true;
            this.optLMTstandard.Properties.Caption = resources.GetString("optLMTstandard.Properties.Caption");
            this.optLMTstandard.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optLMTstandard.Properties.RadioGroupIndex = 0;
            this.optLMTstandard.TabStop = false;
            // 
            // lblUtcWarningDeltaUnit
            // 
            this.lblUtcWarningDeltaUnit.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblUtcWarningDeltaUnit, "lblUtcWarningDeltaUnit");
            this.lblUtcWarningDeltaUnit.Name = "lblUtcWarningDeltaUnit";
            // 
            // chkWarnIfLargeUtcChange
            // 
            resources.ApplyResources(this.chkWarnIfLargeUtcChange, "chkWarnIfLargeUtcChange");
            this.chkWarnIfLargeUtcChange.Name = "chkWarnIfLargeUtcChange";
            this.chkWarnIfLargeUtcChange.Properties.Caption = resources.GetString("chkWarnIfLargeUtcChange.Properties.Caption");
            // 
            // grpMainRule1Settings
            // 
            resources.ApplyResources(this.grpMainRule1Settings, "grpMainRule1Settings");
            this.grpMainRule1Settings.Controls.Add(this.optSettingBoth);
            this.grpMainRule1Settings.Controls.Add(this.optExternalSettingOnly);
            this.grpMainRule1Settings.Name = "grpMainRule1Settings";
            this.grpMainRule1Settings.TabStop = false;
            // 
            // optSettingBoth
            // 
            resources.ApplyResources(this.optSettingBoth, "optSettingBoth");
            this.optSettingBoth.Name = "optSettingBoth";
            this.optSettingBoth.Properties.AutoWidth = true;
            this.optSettingBoth.Properties.Caption = resources.GetString("optSettingBoth.Properties.Caption");
            this.optSettingBoth.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optSettingBoth.Properties.RadioGroupIndex = 0;
            this.optSettingBoth.TabStop = false;
            // 
            // optExternalSettingOnly
            // 
            resources.ApplyResources(this.optExternalSettingOnly, "optExternalSettingOnly");
            this.optExternalSettingOnly.Name = "optExternalSettingOnly";
            this.optExternalSettingOnly.Properties.AutoWidth = true;
            this.optExternalSettingOnly.Properties.Caption = resources.GetString("optExternalSettingOnly.Properties.Caption");
            this.optExternalSettingOnly.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optExternalSettingOnly.Properties.RadioGroupIndex = 0;
            this.optExternalSettingOnly.TabStop = false;
            // 
            // grpClockSettingMainRule
            // 
            resources.ApplyResources(this.grpClockSettingMainRule, "grpClockSettingMainRule");
            this.grpClockSettingMainRule.Controls.Add(this.optValrerenClockIndependent);
            this.grpClockSettingMainRule.Controls.Add(this.optWindowsDecides);
            this.grpClockSettingMainRule.Name = "grpClockSettingMainRule";
            this.grpClockSettingMainRule.TabStop = false;
            // 
            // optValrerenClockIndependent
            // 
            resources.ApplyResources(this.optValrerenClockIndependent, "optValrerenClockIndependent");
            this.optValrerenClockIndependent.Name = "optValrerenClockIndependent";
            this.optValrerenClockIndependent.Properties.Appearance.Options.UseTextOptions = true;
            this.optValrerenClockIndependent.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.optValrerenClockIndependent.Properties.AutoHeight = ((bool)(resources.GetObject("optValrerenClockIndependent.Properties.AutoHeight")));
            this.optValrerenClockIndependent.Properties.Caption = resources.GetString("optValrerenClockIndependent.Properties.Caption");
            this.optValrerenClockIndependent.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optValrerenClockIndependent.Properties.RadioGroupIndex = 0;
            this.optValrerenClockIndependent.TabStop = false;
            this.optValrerenClockIndependent.CheckedChanged += new System.EventHandler(this.optValrerenClockIndependent_CheckedChanged);
            this.optValrerenClockIndependent.Leave += new System.EventHandler(this.optValrerenClockIndependent_Leave);
            // 
            // optWindowsDecides
            // 
            resources.ApplyResources(this.optWindowsDecides, "optWindowsDecides");
            this.optWindowsDecides.Name = "optWindowsDecides";
            this.optWindowsDecides.Properties.Appearance.Options.UseTextOptions = true;
            this.optWindowsDecides.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.optWindowsDecides.Properties.AutoHeight = ((bool)(resources.GetObject("optWindowsDecides.Properties.AutoHeight")));
            this.optWindowsDecides.Properties.Caption = resources.GetString("optWindowsDecides.Properties.Caption");
            this.optWindowsDecides.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style6 | DevExpress.XtraEditors.Controls.CheckStyles.Style8) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined)));
            this.optWindowsDecides.Properties.RadioGroupIndex = 0;
            this.optWindowsDecides.TabStop = false;
            // 
            // SecurityTab
            // 
            this.SecurityTab.Controls.Add(this.picPadLockLocked4);
            this.SecurityTab.Controls.Add(this.picPadLockLocked3);
            this.SecurityTab.Controls.Add(this.picPadLockLocked2);
            this.SecurityTab.Controls.Add(this.picPadLockLocked1);
            this.SecurityTab.Controls.Add(this.picPadLockOpen);
            this.SecurityTab.Controls.Add(this.cbUserAuthenticationEnabled);
            this.SecurityTab.Controls.Add(this.grpSecurityConfig);
            resources.ApplyResources(this.SecurityTab, "SecurityTab");
            this.SecurityTab.Name = "SecurityTab";
            this.SecurityTab.UseVisualStyleBackColor = true;
            // 
            // picPadLockLocked4
            // 
            this.picPadLockLocked4.EditValue = global::BelnoRen.Properties.Resources.Padlock_Single;
            resources.ApplyResources(this.picPadLockLocked4, "picPadLockLocked4");
            this.picPadLockLocked4.Name = "picPadLockLocked4";
            this.picPadLockLocked4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPadLockLocked4.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPadLockLocked4.Click += new System.EventHandler(this.picPadLock_Click);
            // 
            // picPadLockLocked3
            // 
            this.picPadLockLocked3.EditValue = global::BelnoRen.Properties.Resources.Padlock_Single;
            resources.ApplyResources(this.picPadLockLocked3, "picPadLockLocked3");
            this.picPadLockLocked3.Name = "picPadLockLocked3";
            this.picPadLockLocked3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPadLockLocked3.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPadLockLocked3.Click += new System.EventHandler(this.picPadLock_Click);
            // 
            // picPadLockLocked2
            // 
            this.picPadLockLocked2.EditValue = global::BelnoRen.Properties.Resources.Padlock_Single;
            resources.ApplyResources(this.picPadLockLocked2, "picPadLockLocked2");
            this.picPadLockLocked2.Name = "picPadLockLocked2";
            this.picPadLockLocked2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPadLockLocked2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPadLockLocked2.Click += new System.EventHandler(this.picPadLock_Click);
            // 
            // picPadLockLocked1
            // 
            this.picPadLockLocked1.EditValue = global::BelnoRen.Properties.Resources.Padlock_Single;
            resources.ApplyResources(this.picPadLockLocked1, "picPadLockLocked1");
            this.picPadLockLocked1.Name = "picPadLockLocked1";
            this.picPadLockLocked1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPadLockLocked1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPadLockLocked1.Click += new System.EventHandler(this.picPadLock_Click);
            // 
            // picPadLockOpen
            // 
            this.picPadLockOpen.EditValue = global::BelnoRen.Properties.Resources.Padlock_Unlocked;
            resources.ApplyResources(this.picPadLockOpen, "picPadLockOpen");
            this.picPadLockOpen.Name = "picPadLockOpen";
            this.picPadLockOpen.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPadLockOpen.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPadLockOpen.Click += new System.EventHandler(this.picPadLock_Click);
            // 
            // cbUserAuthenticationEnabled
            // 
            resources.ApplyResources(this.cbUserAuthenticationEnabled, "cbUserAuthenticationEnabled");
            this.cbUserAuthenticationEnabled.Name = "cbUserAuthenticationEnabled";
            this.cbUserAuthenticationEnabled.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbUserAuthenticationEnabled.Properties.Appearance.Font")));
            this.cbUserAuthenticationEnabled.Properties.Appearance.Options.UseFont = true;
            this.cbUserAuthenticationEnabled.Properties.AutoWidth = true;
            this.cbUserAuthenticationEnabled.Properties.Caption = resources.GetString("cbUserAuthenticationEnabled.Properties.Caption");
            // 
            // grpSecurityConfig
            // 
            resources.ApplyResources(this.grpSecurityConfig, "grpSecurityConfig");
            this.grpSecurityConfig.Controls.Add(this.spinActualLogOffTime);
            this.grpSecurityConfig.Controls.Add(this.lblActualLogOffTimeUnit);
            this.grpSecurityConfig.Controls.Add(this.lblActualLogOffTime);
            this.grpSecurityConfig.Controls.Add(this.chkLogOffByTimer);
            this.grpSecurityConfig.Controls.Add(this.chkBindToWindowsUser);
            this.grpSecurityConfig.Controls.Add(this.chkUsePasswords);
            this.grpSecurityConfig.Name = "grpSecurityConfig";
            this.grpSecurityConfig.TabStop = false;
            // 
            // spinActualLogOffTime
            // 
            resources.ApplyResources(this.spinActualLogOffTime, "spinActualLogOffTime");
            this.spinActualLogOffTime.Name = "spinActualLogOffTime";
            this.spinActualLogOffTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinActualLogOffTime.Properties.IsFloatValue = false;
            this.spinActualLogOffTime.Properties.Mask.EditMask = resources.GetString("spinActualLogOffTime.Properties.Mask.EditMask");
            this.spinActualLogOffTime.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.spinActualLogOffTime.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblActualLogOffTimeUnit
            // 
            this.lblActualLogOffTimeUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblActualLogOffTimeUnit.Appearance.Font")));
            resources.ApplyResources(this.lblActualLogOffTimeUnit, "lblActualLogOffTimeUnit");
            this.lblActualLogOffTimeUnit.Name = "lblActualLogOffTimeUnit";
            // 
            // lblActualLogOffTime
            // 
            this.lblActualLogOffTime.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblActualLogOffTime.Appearance.Font")));
            resources.ApplyResources(this.lblActualLogOffTime, "lblActualLogOffTime");
            this.lblActualLogOffTime.Name = "lblActualLogOffTime";
            // 
            // chkLogOffByTimer
            // 
            resources.ApplyResources(this.chkLogOffByTimer, "chkLogOffByTimer");
            this.chkLogOffByTimer.Name = "chkLogOffByTimer";
            this.chkLogOffByTimer.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkLogOffByTimer.Properties.Appearance.Font")));
            this.chkLogOffByTimer.Properties.Appearance.Options.UseFont = true;
            this.chkLogOffByTimer.Properties.AutoWidth = true;
            this.chkLogOffByTimer.Properties.Caption = resources.GetString("chkLogOffByTimer.Properties.Caption");
            // 
            // chkBindToWindowsUser
            // 
            resources.ApplyResources(this.chkBindToWindowsUser, "chkBindToWindowsUser");
            this.chkBindToWindowsUser.Name = "chkBindToWindowsUser";
            this.chkBindToWindowsUser.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkBindToWindowsUser.Properties.Appearance.Font")));
            this.chkBindToWindowsUser.Properties.Appearance.Options.UseFont = true;
            this.chkBindToWindowsUser.Properties.AutoWidth = true;
            this.chkBindToWindowsUser.Properties.Caption = resources.GetString("chkBindToWindowsUser.Properties.Caption");
            // 
            // chkUsePasswords
            // 
            resources.ApplyResources(this.chkUsePasswords, "chkUsePasswords");
            this.chkUsePasswords.Name = "chkUsePasswords";
            this.chkUsePasswords.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkUsePasswords.Properties.Appearance.Font")));
            this.chkUsePasswords.Properties.Appearance.Options.UseFont = true;
            this.chkUsePasswords.Properties.AutoWidth = true;
            this.chkUsePasswords.Properties.Caption = resources.GetString("chkUsePasswords.Properties.Caption");
            // 
            // butOK
            // 
            resources.ApplyResources(this.butOK, "butOK");
            this.butOK.Name = "butOK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // iSystemSettingsBindingSource
            // 
            this.iSystemSettingsBindingSource.DataSource = typeof(Valreren.Framework.Business.Interfaces.ISystemSettings);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.ReshowDelay = 100;
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingsForm_FormClosed);
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.AutoCleanUpTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableAutoDelete.Properties)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBlockIfUnackedAlarms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDeleteDelay.Properties)).EndInit();
            this.AlarmOptionsTab.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEmailNotificationEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seWrongIDalarmDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableWrongIDalarms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seDisconnectDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seGMSstopsAlarm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGMSstopsAlarmEnable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableDisconnectAlarms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_commandAlarmsEnableCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpointAlarmsEnabledCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_maxTimeCommandEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpointDeltaSpinEdit.Properties)).EndInit();
            this.DataObsoletionTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDataObsoletionEnabled.Properties)).EndInit();
            this.gbObsoletionDelays.ResumeLayout(false);
            this.gbObsoletionDelays.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teObsoletionDelay_LGPRS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teObsoletionDelay_EXT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seObsoletionDelay_RDC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teObsoletionDelay_PWR.Properties)).EndInit();
            this.LoggingTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnableTempLog.Properties)).EndInit();
            this.gbTempLogConfiguration.ResumeLayout(false);
            this.gbTempLogConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_LogStoreFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seAssumeRecycledDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTempLogAutodelteAge.Properties)).EndInit();
            this.LoadDataImportTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._loadDataCheckBox.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._loadDataSharePath.Properties)).EndInit();
            this.grpExpectedSetpointRequirements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisUnknownSP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisRecordToIgnore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisBadRecord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optBadExpSPisDryReefer.Properties)).EndInit();
            this.grpLocationStrictness.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optLocationAny.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLocationNotEmpty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLocationInContainerPlan.Properties)).EndInit();
            this.grpStrictness.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optRejectUnreadableRecords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRejectRecordsWithAnyError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRequireErrorFreeImportFile.Properties)).EndInit();
            this.grpPlanningDataImportAlarming.ResumeLayout(false);
            this.grpPlanningDataImportAlarming.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optNoAlarmOnImport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAlarmOnRecordReject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAlarmOnFileReject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoaddataStopsAlarmEnable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLoaddataStopsAlarm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._loadDataFolderName.Properties)).EndInit();
            this.terminalServerTab.ResumeLayout(false);
            this.FourpoleTab.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_EnableFMMOfflineAlarm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_FMMOfflineAlarmDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_EnableDefrostingTooLongAlarm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_DefrostingTooLongTimeLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_CutOffTimeAfterDefrost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_CutOffTimeAfterPlugIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit_TimeFromAllSignalsOffToDisconnected.Properties)).EndInit();
            this.EmailNotificationTab.ResumeLayout(false);
            this.EmailNotificationTab.PerformLayout();
            this.gbSenderAddress.ResumeLayout(false);
            this.gbSenderAddress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderDomain.Properties)).EndInit();
            this.gbEmailNotificationConfiguration.ResumeLayout(false);
            this.gbEmailNotificationConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServerPort.Properties)).EndInit();
            this.gbSecurity.ResumeLayout(false);
            this.gbSecurity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_Domain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServerPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServerUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailServer.Properties)).EndInit();
            this.GaldalorTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ce_EnableGALDALOR.Properties)).EndInit();
            this.gb_GALDALORExport.ResumeLayout(false);
            this.gb_GALDALORExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolderSharePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolder.Properties)).EndInit();
            this.GALDALORPlugInTab.ResumeLayout(false);
            this.GALDALORPlugInTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolder_PlugIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORFolderSharePath_PlugIn.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.panelGALDALORLocalFolderOnly.ResumeLayout(false);
            this.panelGALDALORLocalFolderOnly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rb_GALDALORPlugIn_DeliverByWebService.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rb_GALDALORPlugIn_DeliverByEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rb_GALDALORPlugIn_StoreInLocalFolder.Properties)).EndInit();
            this.panelGALDALORWebservice.ResumeLayout(false);
            this.panelGALDALORWebservice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_GALDALORPlugIn_WebServiceURL.Properties)).EndInit();
            this.panelGALDALOREmail.ResumeLayout(false);
            this.panelGALDALOREmail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_GALDALORReceiver_PlugIn.Properties)).EndInit();
            this.ClockConfigTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinUtcWarningDelta.Properties)).EndInit();
            this.grpMainRule2Settings.ResumeLayout(false);
            this.grpMainRule2Settings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cb_AllowLMTSyncFromExternalSouce.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_AllowUTCSyncFromExternalSouce.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinCustomStepSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLMTcustom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLMTstandard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarnIfLargeUtcChange.Properties)).EndInit();
            this.grpMainRule1Settings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optSettingBoth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optExternalSettingOnly.Properties)).EndInit();
            this.grpClockSettingMainRule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optValrerenClockIndependent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWindowsDecides.Properties)).EndInit();
            this.SecurityTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockLocked1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPadLockOpen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUserAuthenticationEnabled.Properties)).EndInit();
            this.grpSecurityConfig.ResumeLayout(false);
            this.grpSecurityConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinActualLogOffTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogOffByTimer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBindToWindowsUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePasswords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iSystemSettingsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
