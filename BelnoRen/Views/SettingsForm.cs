/*
 * Declares the state and controls of a Windows Forms settings dialog built on MVCViewBase. Its
 * settings are spread over tab pages for clean-up, alarm options, data obsoletion, logging, load
 * data import, terminal server, email notification, clock configuration, security and others.
 * Broker and settings-object references start as null, while the validator and the DXErrorProvider
 * are built by field initializers, which run before the constructor body. The constructor first
 * records the calling thread's culture and UI culture and only then calls InitializeComponent, so
 * the recorded values are the ones in force before control setup. Values are held in DevExpress
 * TimeEdit, SpinEdit, CheckEdit and TextEdit editors, most paired with a LabelControl caption and
 * often a separate unit label.
 */
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Valreren.Business.IBroker;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.ModelViewController;
using Valreren.Remoting.Configuration;

namespace BelnoRen.Views
{
    /// <summary>
    /// Summary description for SettingsForm.
    /// </summary>
    public partial class SettingsForm : MVCViewBase
    {
        /// <summary>
        /// Being const, this string is copied into each assembly that reads it when that assembly
        /// is compiled, so a changed value only reaches those callers once they are rebuilt.
        /// </summary>
        public const string c_ItemDesc = "VALREREN Setup";
        public const string c_AddDescEmailNotification = "Email Notification";

        /// <summary>
        /// The system settings broker and the ISystemSettings object both start as null, and any
        /// code that reads them before they are assigned gets null.
        /// </summary>
        private ISystemSettingsBroker m_SettBroker = null;
        private ISystemSettings m_SystemSettings = null;

        /// <summary>
        /// Same pattern for statistics: an IStatisticsBroker and an IStatistics object, each null
        /// until set.
        /// </summary>
        private IStatisticsBroker m_StatBroker = null;
        private IStatistics m_Statistics = null;

        /// <summary>
        /// Built by a field initializer, so every form instance gets its own validator, and it
        /// already exists before the constructor body and InitializeComponent run.
        /// </summary>
        private JALBERIO.ControlValidator.ControlValidator m_Validator = new JALBERIO.ControlValidator.ControlValidator();
        /// <summary>
        /// An IRcEventLogBroker reference, null until assigned.
        /// </summary>
        private IRcEventLogBroker m_RcEvLogBroker = null;

        /// <summary>
        /// Hold the thread culture and UI culture seen when the form was constructed; the
        /// constructor sets both before anything else, so they are filled once construction
        /// finishes.
        /// </summary>
        private CultureInfo m_OldCulture = null;
        private CultureInfo m_OldUICulture = null;

        /// <summary>
        /// Three strings for the PD import: a file path, a file name and a share name. They have no
        /// initializer, so each starts as null.
        /// </summary>
        private string m_PDimportFilePath;
        private string m_PDimportFileName;
        private string m_PDimportShareName;

        /// <summary>
        /// The GMS file path and share name, likewise null until assigned.
        /// </summary>
        private string m_GMSfilePath;
        private string m_GMSshareName;

        /// <summary>
        /// Starts false; C# already defaults a bool field to false, so the initializer only makes
        /// the starting state explicit.
        /// </summary>
        private bool _interceptClose = false;

        /// <summary>
        /// A DXErrorProvider shows an error icon beside an editor that has been given an error
        /// text; this one is created per instance by its field initializer rather than declared
        /// among the designer controls below.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider epLoadFilePath = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();

        //Email
        private BelnoRen.Configuration.EmailSettings.IEmailSettings m_EmailSettings = null;
        /// <summary>
        /// A TabPage reference that starts as null and is a separate field from the
        /// designer-declared EmailNotificationTab.
        /// </summary>
        private System.Windows.Forms.TabPage m_TheEmailServerTabPage = null;

        /// <summary>
        /// The dialog buttons butOK, butApply and butCancel are plain WinForms Buttons, not the
        /// DevExpress SimpleButtons used for the browse and test buttons further down.
        /// </summary>
        private System.Windows.Forms.Button butApply;
        private System.Windows.Forms.Button butCancel;
        /// <summary>
        /// The TabControl for the dialog; alongside it the form declares one TabPage field per
        /// settings area, such as AutoCleanUpTab, AlarmOptionsTab, LoggingTab and SecurityTab.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage AutoCleanUpTab;
        private System.Windows.Forms.TabPage AlarmOptionsTab;
        private DevExpress.XtraEditors.LabelControl lblDeleteDelay;
        /// <summary>
        /// Delay and limit editors come with a caption LabelControl and a separate unit
        /// LabelControl; for example, teDeleteDelay goes with lblDeleteDelay and
        /// lblDeleteDelayUnit.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit teDeleteDelay;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.TabPage DataObsoletionTab;
        private DevExpress.XtraEditors.LabelControl lblDisconnectAlarmDelay;
        private System.Windows.Forms.GroupBox gbObsoletionDelays;
        /// <summary>
        /// Obsoletion delays exist per kind: PWR, LGPRS and EXT use TimeEdit, while RDC uses a
        /// SpinEdit (seObsoletionDelay_RDC). The RDC value is therefore entered as a plain number
        /// rather than as a time.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit teObsoletionDelay_PWR;
        private System.Windows.Forms.TabPage LoggingTab;
        private System.Windows.Forms.GroupBox gbTempLogConfiguration;
        /// <summary>
        /// A WinForms BindingSource, the component through which controls can be data-bound to an
        /// object and share one current item.
        /// </summary>
        private System.Windows.Forms.BindingSource iSystemSettingsBindingSource;
        /// <summary>
        /// A SpinEdit, so this age is entered as a number with up/down stepping rather than as
        /// text.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit seTempLogAutodelteAge;
        private System.Windows.Forms.TabPage LoadDataImportTab;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// TextEdit for the load data folder name. The related controls are _loadDataCheckBox, the
        /// _loadDataShareLabel and _loadDataSharePath pair, and but_BrowseImportFolder, all
        /// declared further down.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit _loadDataFolderName;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TabPage terminalServerTab;
        /// <summary>
        /// A custom control type from BelnoRen.Views.Settings.Controls; terminal server settings
        /// are held by this separate control rather than by individual editor fields of this form.
        /// </summary>
        private BelnoRen.Views.Settings.Controls.TerminalServerSettingsControl terminalServerSettingsControl1;
        private DevExpress.XtraEditors.SpinEdit setpointDeltaSpinEdit;
        /// <summary>
        /// te_maxTimeCommandEdit is a TimeEdit, with maxOperationTimeLabel as its caption and
        /// maxOperationTimeUnitLabel as its unit label.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit te_maxTimeCommandEdit;
        private DevExpress.XtraEditors.LabelControl maxOperationTimeLabel;
        private DevExpress.XtraEditors.LabelControl lblDeleteDelayUnit;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelayUnit_PWR;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelayUnit_LGPRS;
        /// <summary>
        /// CheckEdit is the DevExpress check box; each of these turns a single feature on or off,
        /// such as blocking on unacknowledged alarms or auto delete.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit cbBlockIfUnackedAlarms;
        private DevExpress.XtraEditors.CheckEdit cbEnableAutoDelete;
        private DevExpress.XtraEditors.CheckEdit setpointAlarmsEnabledCheckBox;
        private DevExpress.XtraEditors.LabelControl setpointUnitLabel;
        private DevExpress.XtraEditors.LabelControl setpointDeltaLabel;
        private DevExpress.XtraEditors.LabelControl lblDisconnectAlarmDelayUnit;
        private DevExpress.XtraEditors.LabelControl maxOperationTimeUnitLabel;
        private DevExpress.XtraEditors.CheckEdit cb_commandAlarmsEnableCheckBox;
        private DevExpress.XtraEditors.CheckEdit cbEnableDisconnectAlarms;
        private DevExpress.XtraEditors.CheckEdit cbDataObsoletionEnabled;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelay_LGPRS;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelay_PWR;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.CheckEdit cbEnableTempLog;
        private DevExpress.XtraEditors.LabelControl lbl_2;
        private DevExpress.XtraEditors.CheckEdit _loadDataCheckBox;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.SpinEdit seAssumeRecycledDays;
        private DevExpress.XtraEditors.LabelControl lbl_4;
        private DevExpress.XtraEditors.LabelControl lbl_1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl label_3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// _csvReaderEditButton is a plain WinForms Button, unlike the DevExpress SimpleButton
        /// browse buttons.
        /// </summary>
        private System.Windows.Forms.Button _csvReaderEditButton;
        private System.Windows.Forms.TabPage EmailNotificationTab;
        private System.Windows.Forms.GroupBox gbEmailNotificationConfiguration;
        private DevExpress.XtraEditors.LabelControl lblMailServer;
        private DevExpress.XtraEditors.TextEdit txtMailServerUserName;
        private DevExpress.XtraEditors.LabelControl lblIDonMailServer;
        private DevExpress.XtraEditors.TextEdit txtMailServer;
        private DevExpress.XtraEditors.TextEdit txtSenderDomain;
        private DevExpress.XtraEditors.LabelControl lblResultingSenderAddress;
        private System.Windows.Forms.Button butTestSendMail;
        private DevExpress.XtraEditors.SpinEdit seObsoletionDelay_RDC;
        /// <summary>
        /// The GMS and load data stop alarms each come as a set of four controls: a SpinEdit value,
        /// an enable CheckEdit, a caption and a unit label.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit seGMSstopsAlarm;
        private DevExpress.XtraEditors.CheckEdit chkGMSstopsAlarmEnable;
        private DevExpress.XtraEditors.LabelControl lblGMSstopsAlarmUnit;
        private DevExpress.XtraEditors.LabelControl lblGMSstopsAlarm;
        private DevExpress.XtraEditors.SpinEdit seLoaddataStopsAlarm;
        private DevExpress.XtraEditors.CheckEdit chkLoaddataStopsAlarmEnable;
        private DevExpress.XtraEditors.LabelControl lblLoaddataStopsAlarmUnit;
        private DevExpress.XtraEditors.LabelControl lblLoaddataStopsAlarm;
        private DevExpress.XtraEditors.SimpleButton but_BrowseForLogFolder;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// TextEdit for the log store folder, declared next to its browse button
        /// but_BrowseForLogFolder.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit tb_LogStoreFolder;
        private DevExpress.XtraEditors.SimpleButton but_BrowseImportFolder;
        private System.Windows.Forms.TabPage GaldalorTab;
        private DevExpress.XtraEditors.CheckEdit ce_EnableGALDALOR;
        private System.Windows.Forms.GroupBox gb_GALDALORExport;
        private DevExpress.XtraEditors.SimpleButton but_BrowseForGALDALORFolder;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit te_GALDALORFolder;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private System.Windows.Forms.TabPage ClockConfigTab;
        private System.Windows.Forms.GroupBox grpMainRule2Settings;
        private DevExpress.XtraEditors.SpinEdit spinCustomStepSize;
        private DevExpress.XtraEditors.LabelControl lblCustomSetpSize;
        /// <summary>
        /// Two LMT options, standard and custom, declared next to spinCustomStepSize and its label
        /// lblCustomSetpSize.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit optLMTcustom;
        private DevExpress.XtraEditors.CheckEdit optLMTstandard;
        private System.Windows.Forms.GroupBox grpMainRule1Settings;
        /// <summary>
        /// spinUtcWarningDelta holds a number with its own unit label, declared next to
        /// chkWarnIfLargeUtcChange.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinUtcWarningDelta;
        private DevExpress.XtraEditors.LabelControl lblUtcWarningDeltaUnit;
        private DevExpress.XtraEditors.CheckEdit chkWarnIfLargeUtcChange;
        private DevExpress.XtraEditors.CheckEdit optSettingBoth;
        private DevExpress.XtraEditors.CheckEdit optExternalSettingOnly;
        private System.Windows.Forms.GroupBox grpClockSettingMainRule;
        /// <summary>
        /// optWindowsDecides and optValrerenClockIndependent form the main clock-setting choice
        /// within grpClockSettingMainRule.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit optValrerenClockIndependent;
        private DevExpress.XtraEditors.CheckEdit optWindowsDecides;
        private DevExpress.XtraEditors.SimpleButton but_TestGALDALORFileCreation;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private System.Windows.Forms.TabPage SecurityTab;
        private DevExpress.XtraEditors.CheckEdit cbUserAuthenticationEnabled;
        private System.Windows.Forms.GroupBox grpSecurityConfig;
        private DevExpress.XtraEditors.CheckEdit chkUsePasswords;
        private DevExpress.XtraEditors.CheckEdit chkBindToWindowsUser;
        private DevExpress.XtraEditors.CheckEdit chkLogOffByTimer;
        /// <summary>
        /// spinActualLogOffTime is a SpinEdit with caption and unit labels, declared next to
        /// chkLogOffByTimer.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinActualLogOffTime;
        private DevExpress.XtraEditors.LabelControl lblActualLogOffTimeUnit;
        private DevExpress.XtraEditors.LabelControl lblActualLogOffTime;
        /// <summary>
        /// Five PictureEdit padlock images: one open and four locked. The locked ones are numbered
        /// 1 to 4 but declared in the order 1, 4, 3, 2.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit picPadLockOpen;
        private DevExpress.XtraEditors.PictureEdit picPadLockLocked1;
        private DevExpress.XtraEditors.PictureEdit picPadLockLocked4;
        private DevExpress.XtraEditors.PictureEdit picPadLockLocked3;
        private DevExpress.XtraEditors.PictureEdit picPadLockLocked2;
        private System.Windows.Forms.GroupBox grpPlanningDataImportAlarming;
        /// <summary>
        /// The three import alarming options, the three strictness options and the three location
        /// options below are each declared right after their GroupBox.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit optNoAlarmOnImport;
        private DevExpress.XtraEditors.CheckEdit optAlarmOnRecordReject;
        private DevExpress.XtraEditors.CheckEdit optAlarmOnFileReject;
        private System.Windows.Forms.GroupBox grpStrictness;
        private DevExpress.XtraEditors.CheckEdit optRejectRecordsWithAnyError;
        private DevExpress.XtraEditors.CheckEdit optRequireErrorFreeImportFile;
        private DevExpress.XtraEditors.CheckEdit optRejectUnreadableRecords;
        private System.Windows.Forms.GroupBox grpLocationStrictness;
        private DevExpress.XtraEditors.CheckEdit optLocationAny;
        private DevExpress.XtraEditors.CheckEdit optLocationNotEmpty;
        private DevExpress.XtraEditors.CheckEdit optLocationInContainerPlan;
        private System.Windows.Forms.GroupBox grpExpectedSetpointRequirements;
        /// <summary>
        /// Four options for how an expected setpoint that does not fit is treated: as a record to
        /// ignore, a bad record, a dry reefer or an unknown setpoint.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit optBadExpSPisRecordToIgnore;
        private DevExpress.XtraEditors.CheckEdit optBadExpSPisBadRecord;
        private DevExpress.XtraEditors.CheckEdit optBadExpSPisDryReefer;
        private DevExpress.XtraEditors.CheckEdit optBadExpSPisUnknownSP;
        private System.Windows.Forms.GroupBox gbSenderAddress;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtSenderName;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private System.Windows.Forms.GroupBox gbSecurity;
        private DevExpress.XtraEditors.TextEdit txtMailServerPassword;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.CheckEdit cbUseSSL;
        private DevExpress.XtraEditors.TextEdit txt_Domain;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl _loadDataShareLabel;
        private DevExpress.XtraEditors.TextEdit _loadDataSharePath;
        /// <summary>
        /// A WinForms ToolTip component, which shows hover text for each control it has been given
        /// text for.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.XtraEditors.LabelControl te_GALDALORFolderShareLabel;
        private DevExpress.XtraEditors.TextEdit te_GALDALORFolderSharePath;
        /// <summary>
        /// Despite the txt prefix, the mail server port is a SpinEdit, so it carries a number
        /// rather than free text.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit txtMailServerPort;
        /// <summary>
        /// seDisconnectDelay is a SpinEdit, while its caption lblDisconnectAlarmDelay and unit
        /// lblDisconnectAlarmDelayUnit are declared further up.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit seDisconnectDelay;
        /// <summary>
        /// The wrong ID alarm follows the same set of four: SpinEdit delay, enable CheckEdit, unit
        /// label and caption.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit seWrongIDalarmDelay;
        private DevExpress.XtraEditors.CheckEdit cbEnableWrongIDalarms;
        private DevExpress.XtraEditors.LabelControl lblWrongIDalarmDelayUnit;
        private DevExpress.XtraEditors.LabelControl lblWrongIDalarmDelay;
        private System.Windows.Forms.Button but_Info;
        /// <summary>
        /// The plug-in tab repeats the GALDALOR folder, share label and share path trio of the
        /// GaldalorTab, with a _PlugIn suffix so the two sets stay separate fields.
        /// </summary>
        private System.Windows.Forms.TabPage GALDALORPlugInTab;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevExpress.XtraEditors.LabelControl te_GALDALORFolderShareLabel_PlugIn;
        private DevExpress.XtraEditors.TextEdit te_GALDALORFolderSharePath_PlugIn;
        private DevExpress.XtraEditors.SimpleButton butEditGMSfolder;
        private DevExpress.XtraEditors.TextEdit te_GALDALORFolder_PlugIn;
        private System.Windows.Forms.Panel panelGALDALORWebservice;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit tb_GALDALORPlugIn_WebServiceURL;
        private System.Windows.Forms.Panel panelGALDALOREmail;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.TextEdit te_GALDALORReceiver_PlugIn;
        /// <summary>
        /// Three delivery options (web service, email, local folder), declared alongside three
        /// panels, panelGALDALORWebservice, panelGALDALOREmail and panelGALDALORLocalFolderOnly.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit rb_GALDALORPlugIn_DeliverByWebService;
        private DevExpress.XtraEditors.CheckEdit rb_GALDALORPlugIn_DeliverByEmail;
        private DevExpress.XtraEditors.CheckEdit rb_GALDALORPlugIn_StoreInLocalFolder;
        private DevExpress.XtraEditors.CheckEdit cbEmailNotificationEnabled;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button butEditEmailAddresses;
        private System.Windows.Forms.Button butConfigureNotificationGroups;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private System.Windows.Forms.Button button1;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private System.Windows.Forms.Panel panelGALDALORLocalFolderOnly;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        /// <summary>
        /// Two CheckEdits for external sync, one for UTC and one for LMT, with the plain WinForms
        /// Label label2 declared between them.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit cb_AllowUTCSyncFromExternalSouce;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.CheckEdit cb_AllowLMTSyncFromExternalSouce;
        private DevExpress.XtraEditors.TimeEdit teObsoletionDelay_LGPRS;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelay_RDC;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelay_EXT;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelayUnit_RDC;
        private DevExpress.XtraEditors.LabelControl lblObsoletionDelayUnit_EXT;
        private DevExpress.XtraEditors.TimeEdit teObsoletionDelay_EXT;
        private System.Windows.Forms.TabPage FourpoleTab;
        private System.Windows.Forms.GroupBox groupBox5;
        /// <summary>
        /// The FMM offline alarm and the defrosting-too-long alarm each pair an enable CheckEdit
        /// with a TimeEdit, a caption and a unit label.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit_EnableFMMOfflineAlarm;
        private DevExpress.XtraEditors.LabelControl label_FMMOfflineAlarmDelayUnit;
        private DevExpress.XtraEditors.TimeEdit timeEdit_FMMOfflineAlarmDelay;
        private DevExpress.XtraEditors.LabelControl label_FMMOfflineAlarmDelay;
        private DevExpress.XtraEditors.CheckEdit checkEdit_EnableDefrostingTooLongAlarm;
        private DevExpress.XtraEditors.LabelControl label_DefrostingTooLongTimeLimitUnit;
        private DevExpress.XtraEditors.TimeEdit timeEdit_DefrostingTooLongTimeLimit;
        private DevExpress.XtraEditors.LabelControl label_DefrostingTooLongTimeLimit;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        /// <summary>
        /// Cut-off times after defrost and after plug-in are TimeEdits whose captions are
        /// generically named labelControl fields.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit timeEdit_CutOffTimeAfterDefrost;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.TimeEdit timeEdit_CutOffTimeAfterPlugIn;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.CheckEdit checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning;
        private DevExpress.XtraEditors.LabelControl label_TimeFromAllSignalsOffToDisconnectedUnit;
        /// <summary>
        /// A TimeEdit for the time from all signals off to disconnected, with its own caption and
        /// unit label.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit timeEdit_TimeFromAllSignalsOffToDisconnected;
        private DevExpress.XtraEditors.LabelControl label_TimeFromAllSignalsOffToDisconnected;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Runs after all field initializers, so the validator and error provider already exist
        /// when the body starts.
        /// </summary>
        public SettingsForm()
        {
            // Both cultures are read from the current thread before InitializeComponent, so they
            // reflect the thread's state as it was before any control setup.
            m_OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            m_OldUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

            // Kept after the culture capture. If it ran first and control setup changed the thread
            // culture, the recorded values would no longer be the earlier ones.
            InitializeComponent();

        }
    }
}
