/*
 * Fills the settings form from the stored system settings once the view is initialized, then
 * decides which controls and tabs appear. Initialized gets the settings, statistics and event-log
 * brokers from controller_, copies each settings group into its editors, replaces out-of-range
 * numbers with fallbacks, and registers loaded editors with m_Validator under numeric ids. Demo
 * mode and the configured options decide visibility, and some editors that end up hidden are never
 * registered. Data bindings then tie each dependent group's Enabled to a checkbox or radio button.
 * Translated SuperTips are attached to the clock options, and the email server tab is handled
 * last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using ALVITIA.Valreren6.Business.LoadData;
using BelnoRen.Properties;
using Valreren.Utilities;
using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Translation;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities.Logging;
using Valreren.ModelViewController;
using BelnoRen.Views.Settings.Controls;

namespace BelnoRen.Views
{
	public partial class SettingsForm : MVCViewBase
	{
        /// <summary>
        /// Runs once the view is set up; in the designer it returns at once, so no broker calls are
        /// made. An unknown enum value in the load-data settings throws and stops the rest of the
        /// setup, which leaves later tabs unfilled.
        /// </summary>
        override public void Initialized(object sender, EventArgs e)
		{
            if (DesignMode)
				return;

			// Looked up by key before any tab page is removed; the string indexer yields null if
			// no page has that key.
			m_TheEmailServerTabPage  = tabControl1.TabPages["EmailNotificationTab"];

			// Takes the first object the settings broker returns, so at least one settings record
			// is assumed; m_Statistics is read the same way.
			m_SystemSettings    = (ISystemSettings)((IList)controller_.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>())[0];
            m_RcEvLogBroker     = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();
            m_SettBroker        = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            m_StatBroker        = controller_.GetBroker<IStatisticsBroker, IStatistics>();
            m_Statistics        = (IStatistics)((IList)controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>())[0];

			// Gives the terminal server control its address choices, then the settings broker in
			// both broker slots, along with the settings object and the event log broker.
			terminalServerSettingsControl1.AvailableServerIPs = m_SettBroker.GetNetworkInterfaces();
			terminalServerSettingsControl1.SetServerObjects(m_SettBroker, m_SettBroker, m_SystemSettings, m_RcEvLogBroker);

			// Passes the first statistics object, read again from the broker.
			terminalServerSettingsControl1.SetIStats((IStatistics)((IList)controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>())[0]);


            cbEnableAutoDelete      .Checked  = m_SystemSettings.CleaningUpParams.AutoDeleteEnabled;
			// Inverted: the checkbox is checked when DisregardUnackedAlarms is false.
			cbBlockIfUnackedAlarms  .Checked  = ! m_SystemSettings.CleaningUpParams.DisregardUnackedAlarms;
			// The TimeSpan's ticks become a DateTime on the first day of year 1, so a 90-minute
			// delay shows as 01:30 in the time editor; spans of 24 hours or more carry into the
			// date part.
			teDeleteDelay           .Time     = new DateTime(m_SystemSettings.CleaningUpParams.AutoDeleteDelay.Ticks);

            // Each editor is registered only after its value is loaded, and the second argument is
            // the id the validator keeps for it; keep that order when adding editors.
            m_Validator.AddControl(cbEnableAutoDelete,     50   );
            m_Validator.AddControl(cbBlockIfUnackedAlarms, 49   );
            m_Validator.AddControl(teDeleteDelay,          48   );

			cbEnableDisconnectAlarms .Checked    = m_SystemSettings.AlarmOptions.LossOfPowerSurveillanceEnabled;
			// Whole minutes only: the cast truncates, so a stored 90 seconds shows 1 and 59
			// seconds shows 0.
			seDisconnectDelay        .EditValue  = (int)m_SystemSettings.AlarmOptions.LossOfPowerAlarmDelay.TotalMinutes;

            m_Validator.AddControl(cbEnableDisconnectAlarms, 62);
            m_Validator.AddControl(seDisconnectDelay,        63);

            cbEnableWrongIDalarms.Checked           = m_SystemSettings.AlarmOptions.WrongIDsurveillanceEnabled;
            // TotalHours is truncated to whole hours, and zero or less falls back to 2: a stored
            // 30 minutes gives 0.5, then 0, then 2, while 3 hours 40 minutes gives 3.
            int iWrongIDalarmDelay_Hours = (int)m_SystemSettings.AlarmOptions.WrongIDalarmDelay.TotalHours;
            if(iWrongIDalarmDelay_Hours <= 0)
                iWrongIDalarmDelay_Hours = 2;
            seWrongIDalarmDelay.EditValue = iWrongIDalarmDelay_Hours;
            m_Validator.AddControl(cbEnableWrongIDalarms, 145);
            m_Validator.AddControl(seWrongIDalarmDelay,   146);

            setpointAlarmsEnabledCheckBox.Checked               = m_SystemSettings.AlarmOptions.SetpointAlarmsEnabled;
            setpointDeltaSpinEdit        .Text                  = m_SystemSettings.AlarmOptions.SetpointDelta.ToString();

            m_Validator.AddControl(setpointAlarmsEnabledCheckBox, 58);
            // Registered with a 0 to 5 range, whereas the editors above use the overload without
            // bounds; the loaded delta is not clamped to that range here.
            m_Validator.AddControl(setpointDeltaSpinEdit, (decimal) 0.0, (decimal) 5.0, 59 );

			checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Checked        = m_SystemSettings.FourPoleParams.CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled;
			// Same tick conversion as the auto delete delay, so each four-pole span is shown as a
			// time of day.
			timeEdit_TimeFromAllSignalsOffToDisconnected      .Time           = new DateTime(m_SystemSettings.FourPoleParams.TimeFromAllSignalsOffToDisconnected.Ticks);
			timeEdit_CutOffTimeAfterPlugIn                    .Time           = new DateTime(m_SystemSettings.FourPoleParams.CutOffTimeAfterPlugIn.Ticks);
            timeEdit_CutOffTimeAfterDefrost                   .Time           = new DateTime(m_SystemSettings.FourPoleParams.CutOffTimeAfterDefrost.Ticks);

			m_Validator.AddControl(checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning,    158);
			m_Validator.AddControl(timeEdit_TimeFromAllSignalsOffToDisconnected,          159);
            m_Validator.AddControl(timeEdit_CutOffTimeAfterPlugIn,                        160);
			m_Validator.AddControl(timeEdit_CutOffTimeAfterDefrost,                       161);

			checkEdit_EnableDefrostingTooLongAlarm.Checked          = m_SystemSettings.FourPoleParams.DefrostingTooLongAlarmEnabled;
			timeEdit_DefrostingTooLongTimeLimit   .Time             = new DateTime(m_SystemSettings.FourPoleParams.DefrostingTooLongTimeLimit.Ticks);

			m_Validator.AddControl(checkEdit_EnableDefrostingTooLongAlarm, 162);
			m_Validator.AddControl(timeEdit_DefrostingTooLongTimeLimit,    163);

			checkEdit_EnableFMMOfflineAlarm.Checked            = m_SystemSettings.FourPoleParams.FMMOfflineAlarmEnabled;
			timeEdit_FMMOfflineAlarmDelay  .Time               = new DateTime(m_SystemSettings.FourPoleParams.FMMOfflineAlarmDelay.Ticks);

			m_Validator.AddControl(checkEdit_EnableFMMOfflineAlarm, 164);
			m_Validator.AddControl(timeEdit_FMMOfflineAlarmDelay,   165);

			// These bindings keep the label, editor and unit label enabled only while the matching
			// alarm checkbox is checked, and they follow later clicks as well.
			label_DefrostingTooLongTimeLimit    .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", checkEdit_EnableDefrostingTooLongAlarm, "Checked"));
			timeEdit_DefrostingTooLongTimeLimit .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", checkEdit_EnableDefrostingTooLongAlarm, "Checked"));
			label_DefrostingTooLongTimeLimitUnit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", checkEdit_EnableDefrostingTooLongAlarm, "Checked"));

			label_FMMOfflineAlarmDelay          .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", checkEdit_EnableFMMOfflineAlarm, "Checked"));
			timeEdit_FMMOfflineAlarmDelay       .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", checkEdit_EnableFMMOfflineAlarm, "Checked"));
			label_FMMOfflineAlarmDelayUnit      .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", checkEdit_EnableFMMOfflineAlarm, "Checked"));


			// Command alarm editors are filled and registered only in demo mode or when command
			// forcing is enabled; otherwise they and their labels are hidden and left out of the
			// validator.
			if ( m_StatBroker.DemoMode  ||  m_SettBroker.OptionEnabled(ConfigOptions.SupportsCommandForcing) )
			{                                          
				cb_commandAlarmsEnableCheckBox.Checked = m_SystemSettings.AlarmOptions.CommandAlarmsEnabled;
				te_maxTimeCommandEdit.Time             = new DateTime(m_SystemSettings.AlarmOptions.CommandDurationLimit.Ticks);

                m_Validator.AddControl(cb_commandAlarmsEnableCheckBox,  79);
                m_Validator.AddControl(te_maxTimeCommandEdit,           80);
			}
			else
			{
				cb_commandAlarmsEnableCheckBox.Visible    = false;
				te_maxTimeCommandEdit         .Visible    = false;
				maxOperationTimeLabel         .Visible    = false;
				maxOperationTimeUnitLabel     .Visible    = false;
			}

            
			chkGMSstopsAlarmEnable.Checked = m_SystemSettings.AlarmOptions.GMSsendingStopsAlarmEnabled;
			// Values outside 2 to 999 fall back to 25, matching the range given to the validator
			// below: a stored 0 or 1000 shows 25, and a stored 30 stays 30.
			int iGMSdelay = m_SystemSettings.AlarmOptions.GMSsendingStopsAlarmDelay;
			if(iGMSdelay < 2  ||  iGMSdelay > 999)
				iGMSdelay = 25;
			seGMSstopsAlarm.Value = iGMSdelay;

            m_Validator.AddControl(chkGMSstopsAlarmEnable, 93);
            m_Validator.AddControl(seGMSstopsAlarm, 2m, 999m, 94);


            cbDataObsoletionEnabled.Checked = m_SystemSettings.ObsoletionParams.ObsoletionEnabled;

            // The PWR and EXT obsoletion times are always loaded and registered, while RDC and
            // LGPRS depend on the checks below.
            teObsoletionDelay_PWR.Time     = new DateTime(m_SystemSettings.ObsoletionParams.ObsoletionTime_PWR .Ticks);
			// The RDC delay is shown only in demo mode or with the RDC option; when hidden, it is
			// neither loaded nor registered. The test is the negation of the demo-or-option test
			// used for command alarms.
			if ( ! m_StatBroker.DemoMode  &&  ! m_SettBroker.OptionEnabled(ConfigOptions.RDC) )
            {
                seObsoletionDelay_RDC.Visible = false;
				lblObsoletionDelay_RDC.Visible=false;
				lblObsoletionDelayUnit_RDC.Visible = false;
            }
            else
            {
				// ObsoletionTime_RDCi goes into a spin edit, unlike the time editors used for the
				// other obsoletion delays.
				seObsoletionDelay_RDC.Value    = m_SystemSettings.ObsoletionParams.ObsoletionTime_RDCi;

				m_Validator.AddControl(seObsoletionDelay_RDC, 53);
			}
			teObsoletionDelay_EXT.Time     = new DateTime(m_SystemSettings.ObsoletionParams.ObsoletionTime_EXT .Ticks);


			// The LGPRS row depends on that broker's IsEnabled rather than on a configuration
			// option, and when hidden it is not registered.
			ILGPRSbroker theBroker = controller_.GetBroker<ILGPRSbroker, ILGPRSnode>();
			if( theBroker.IsEnabled == false)
			{
				teObsoletionDelay_LGPRS.Visible=false;
				lblObsoletionDelay_LGPRS.Visible=false;
				lblObsoletionDelayUnit_LGPRS.Visible=false;
			}
			else
			{
				teObsoletionDelay_LGPRS.Time   = new DateTime(m_SystemSettings.ObsoletionParams.ObsoletionTime_LGPRS .Ticks);
				m_Validator.AddControl(teObsoletionDelay_LGPRS, 157);
			}

			// These three are registered whatever the RDC and LGPRS outcome.
			m_Validator.AddControl(cbDataObsoletionEnabled,   51);
			m_Validator.AddControl(teObsoletionDelay_PWR,     52);
			m_Validator.AddControl(teObsoletionDelay_EXT,    156);            



			cbEnableTempLog                 .Checked      = m_SystemSettings.TempLogParams.TempLogEnabled;
			// Age and recycle limits are loaded without clamping, unlike the alarm delays; the
			// ranges 1 to 365 and 1 to 14 apply only through the validator below.
			seTempLogAutodelteAge           .Value        = m_SystemSettings.TempLogParams.TempLogMaxArchiveAge;
			seAssumeRecycledDays            .Value        = m_SystemSettings.TempLogParams.TempLogRecycleLimit;
			tb_LogStoreFolder              .Text         = m_SystemSettings.TempLogParams.TempLogStoreFolder;

            m_Validator.AddControl(cbEnableTempLog,          54);
            m_Validator.AddControl(seTempLogAutodelteAge,     1m, 365m,     55);
            m_Validator.AddControl(seAssumeRecycledDays,      1m,  14m,     81);


			_loadDataCheckBox.Checked = m_SystemSettings.LoadDataParams.Active;
			// Set directly for the initial state; a binding added near the end keeps it following
			// the checkbox afterwards.
			groupBox1.Enabled         = _loadDataCheckBox.Checked;

			m_PDimportFilePath        = m_SystemSettings.LoadDataParams.FilePath;
			m_PDimportFileName        = m_SystemSettings.LoadDataParams.FileName;

			// The share name is kept only when the import location is marked shared and is set
			// empty otherwise.
			if(m_SystemSettings.LoadDataParams.IsShared)
				m_PDimportShareName   = m_SystemSettings.LoadDataParams.ShareName;
			else
				m_PDimportShareName = String.Empty;

			// Runs only after the path, file name and share name fields hold the stored values.
			DecideLoadDataFolderAndFileString();

			// Each switch checks the one radio button that matches the stored enum; a value with
			// no case throws ArgumentOutOfRangeException and ends Initialized before later tabs
			// are filled.
			switch(m_SystemSettings.LoadDataParams.Strictness)
			{
				case LoadDataImportStrictnesses.RequireErrorFreeImportFile: optRequireErrorFreeImportFile.Checked = true;                                                       break;
				case LoadDataImportStrictnesses.RejectRecordsWithAnyError:  optRejectRecordsWithAnyError .Checked = true;                                                       break;
				case LoadDataImportStrictnesses.RejectUnreadableRecords:    optRejectUnreadableRecords   .Checked = true;                                                       break;
				default:                                                         throw new ArgumentOutOfRangeException();
			}

			switch(m_SystemSettings.LoadDataParams.LocationRequirement)
			{
				//m_SystemSettings.LoadDataParams.LocationRequirement does not have the option of "Location could be anything available in the Container Plan" anymore.
				case LoadDataImportLocationRequirements.RequireLocationInCPplan: 
				// A stored RequireLocationInCPplan falls through to this case, so it shows as the
				// non-empty option, and optLocationInContainerPlan is never checked here.
				case LoadDataImportLocationRequirements.RequireNonEmptyLocation: optLocationNotEmpty .Checked = true;                                                       break;
				case LoadDataImportLocationRequirements.NoLocationRequirement:   optLocationAny      .Checked = true;                                                       break;
				default:                                                         throw new ArgumentOutOfRangeException();
			}

			switch(m_SystemSettings.LoadDataParams.BadSetpointResult)
			{
				case LoadDataImportBadSetpointResults.DryExpectedSPisDryReefer:        optBadExpSPisDryReefer   .Checked = true;                                            break;
				case LoadDataImportBadSetpointResults.DryExpectedSPisBadRecord:        optBadExpSPisBadRecord   .Checked = true;                                            break;
				case LoadDataImportBadSetpointResults.DryExpectedSPisRecordToIgnore:   optBadExpSPisRecordToIgnore.Checked = true;                                            break;
				case LoadDataImportBadSetpointResults.DryExpectedSPisUnknownSP:        optBadExpSPisUnknownSP   .Checked = true;                                            break;
				default:                                                         throw new ArgumentOutOfRangeException();
			}
			switch(m_SystemSettings.LoadDataParams.ImportErrorAlarmSetting)
			{
				case LoadDataImportErrorAlarmSettings.AlarmOnFileReject:    optAlarmOnFileReject .Checked = true;                                                       break;
				case LoadDataImportErrorAlarmSettings.AlarmOnRecordReject:  optAlarmOnRecordReject.Checked = true;                                                       break;
				case LoadDataImportErrorAlarmSettings.NoAlarmOnImport:      optNoAlarmOnImport   .Checked = true;                                                       break;
				default:                                                         throw new ArgumentOutOfRangeException();
			}
			chkLoaddataStopsAlarmEnable.Checked = m_SystemSettings.LoadDataParams.EnableTransferStopAlarm;
			// This reuses the GALDALOR delay variable for the load-data transfer stop alarm. It gets
			// the same 2..999 range and the same fallback of 25.
			iGMSdelay = m_SystemSettings.LoadDataParams.TransferStopAlarmDelay;
			if(iGMSdelay < 2  ||  iGMSdelay > 999)
				iGMSdelay = 25;
			seLoaddataStopsAlarm.Value = iGMSdelay;

			//Loaddata tab
            m_Validator.AddControl(_loadDataCheckBox,                    46);
            // Radio buttons of one group share one id, so each of the four option groups is
            // registered under a single number.
            m_Validator.AddControl(optBadExpSPisUnknownSP,               134);
			m_Validator.AddControl(optBadExpSPisRecordToIgnore,          134);
			m_Validator.AddControl(optBadExpSPisBadRecord,               134);
			m_Validator.AddControl(optBadExpSPisDryReefer,               134);
			m_Validator.AddControl(optLocationAny,                       133);
			m_Validator.AddControl(optLocationNotEmpty,                  133);
			m_Validator.AddControl(optLocationInContainerPlan,           133);
			m_Validator.AddControl(optRejectUnreadableRecords,           132);
			m_Validator.AddControl(optRejectRecordsWithAnyError,         132);
			m_Validator.AddControl(optRequireErrorFreeImportFile,        132);
			m_Validator.AddControl(optNoAlarmOnImport,                   135);
			m_Validator.AddControl(optAlarmOnRecordReject,               135);
			m_Validator.AddControl(optAlarmOnFileReject,                 135);
			m_Validator.AddControl(chkLoaddataStopsAlarmEnable,           91);
			m_Validator.AddControl(seLoaddataStopsAlarm, 2m, 999m,        92);

            // For the GALDALOR export, as for load data, the share name is kept only when the
            // folder is marked shared.
            ce_EnableGALDALOR.Checked = m_SystemSettings.GALDALORExportParams.GALDALORExportEnabled;
			m_GMSfilePath        = m_SystemSettings.GALDALORExportParams.GALDALORExportFileFolder;

			if(m_SystemSettings.GALDALORExportParams.IsShared)
				m_GMSshareName   = m_SystemSettings.GALDALORExportParams.ShareName;
			else
				m_GMSshareName = String.Empty;

            //Galdalor PlugIn
			m_Validator.AddControl(ce_EnableGALDALOR,                         96);

		    // The handler is attached before Enabled is toggled. If the button starts enabled,
		    // both assignments fire EnabledChanged; if it starts disabled, only the second does.
		    // Either way the handler runs at least once and the button ends enabled.
		    but_TestGALDALORFileCreation.EnabledChanged       += but_TestGALDALORFileCreation_EnabledChanged;
		    but_TestGALDALORFileCreation.Enabled               = false;
		    but_TestGALDALORFileCreation.Enabled               = true;            //Dummy to trigger test of hi-lite of button

			// Runs after m_GMSfilePath and m_GMSshareName are set from the stored export
			// parameters.
			DecideGMSfolderString();

		    // Each delivery option is set from its own flag, and nothing here makes the three
		    // flags exclusive.
		    rb_GALDALORPlugIn_StoreInLocalFolder  .Checked     = m_SystemSettings.GALDALORPlugInParams.LogToLocalFolder;
		    rb_GALDALORPlugIn_DeliverByEmail      .Checked     = m_SystemSettings.GALDALORPlugInParams.SendLogsByEmail;
		    rb_GALDALORPlugIn_DeliverByWebService .Checked     = m_SystemSettings.GALDALORPlugInParams.SendLogsByWebService;

		    // Each delivery panel is enabled only while its radio button is checked.
		    panelGALDALORLocalFolderOnly          .DataBindings.Add(new Binding("Enabled", rb_GALDALORPlugIn_StoreInLocalFolder,  "Checked"));
		    panelGALDALOREmail                    .DataBindings.Add(new Binding("Enabled", rb_GALDALORPlugIn_DeliverByEmail,      "Checked"));
		    panelGALDALORWebservice               .DataBindings.Add(new Binding("Enabled", rb_GALDALORPlugIn_DeliverByWebService, "Checked"));

		    te_GALDALORReceiver_PlugIn            .Text         = m_SystemSettings.GALDALORPlugInParams.MailReceiverAddress;
		    tb_GALDALORPlugIn_WebServiceURL       .Text         = m_SystemSettings.GALDALORPlugInParams.WebServiceAddress;

			// te_GALDALORFolder_PlugIn is registered but never loaded in this method, so its value
			// comes from DecideGMSfolderString or from elsewhere.
			m_Validator.AddControl(te_GALDALORFolder_PlugIn,                  97);
		    m_Validator.AddControl(rb_GALDALORPlugIn_StoreInLocalFolder,      148);
		    m_Validator.AddControl(rb_GALDALORPlugIn_DeliverByEmail,          149);
		    m_Validator.AddControl(rb_GALDALORPlugIn_DeliverByWebService,     150);
		    m_Validator.AddControl(te_GALDALORReceiver_PlugIn,                151);
		    m_Validator.AddControl(tb_GALDALORPlugIn_WebServiceURL,           152);



			// Mail server fields are loaded as stored, including the password into its text box.
			txtMailServer.Text                   = m_SystemSettings.MailServerParams.MailServerName;
			txtMailServerPort.Value              = m_SystemSettings.MailServerParams.MailServerPort;
			cbUseSSL.Checked                     = m_SystemSettings.MailServerParams.MailUseSSL;
			txtMailServerUserName.Text           = m_SystemSettings.MailServerParams.MailUsername;
			txtMailServerPassword.Text           = m_SystemSettings.MailServerParams.MailPassword;
			txt_Domain.Text                      = m_SystemSettings.MailServerParams.MailDomain;
			// The sender name comes from the first statistics record's SystemName, passed through
			// ConvertToSenderAddress, rather than from the mail settings; First throws if the
			// broker returns no records.
			txtSenderName.Text                   = ConvertToSenderAddress(m_StatBroker.GetAll().First().SystemName);
			txtSenderDomain.Text                 = m_SystemSettings.MailServerParams.MailSenderDomain;

		    m_Validator.AddControl(txtMailServer,                        83);
		    m_Validator.AddControl(txtMailServerPort,                   140);
		    m_Validator.AddControl(cbUseSSL,                            143);
		    m_Validator.AddControl(txtMailServerUserName,                84);
		    m_Validator.AddControl(txtMailServerPassword,               141);
		    m_Validator.AddControl(txt_Domain,                          142);
		    m_Validator.AddControl(txtSenderDomain,                      85);


            //Terminal server IP config tab
		    var  theTsIpConfigControl = terminalServerTab.Controls.OfType<TerminalServerSettingsControl>().First();

            // Settings are assigned before the control registers its own editors, matching the
            // load-then-register order used throughout.
            theTsIpConfigControl.CurrentSettings = m_SystemSettings.TerminalServerSettings;
		 	theTsIpConfigControl.AddControlsToValidator();


            //Clock settings tab

			optWindowsDecides.Checked          = m_SystemSettings.ClockConfigParams.MainRule == ClockConfigMainRule.EqualsMainPCclock;
			// Each option is checked only on an exact enum match, so a value matching neither
			// leaves both unchecked; the same holds for the setting-origin and LMT pairs.
			optValrerenClockIndependent.Checked  = m_SystemSettings.ClockConfigParams.MainRule == ClockConfigMainRule.Independent;

			optExternalSettingOnly.Checked        = m_SystemSettings.ClockConfigParams.WhereToSet == ClockConfigControlOrigin.Externally;
			optSettingBoth.Checked                = m_SystemSettings.ClockConfigParams.WhereToSet == ClockConfigControlOrigin.BothInternAndExtern;

			chkWarnIfLargeUtcChange.Checked       = m_SystemSettings.ClockConfigParams.WarnIfLargeUTCchange;

			cb_AllowUTCSyncFromExternalSouce.Checked= m_SystemSettings.ClockConfigParams.AllowUTCSyncFromExternalSource;
			cb_AllowLMTSyncFromExternalSouce.Checked= m_SystemSettings.ClockConfigParams.AllowLMTSyncFromExternalSource;

			int iUtcWarningDelta = m_SystemSettings.ClockConfigParams.LargeUTCchangeLimit;
			// Values outside 2 to 999 fall back to 60: a stored 1 shows 60, and a stored 120 stays
			// 120.
			if(iUtcWarningDelta < 2  ||  iUtcWarningDelta > 999)
				iUtcWarningDelta = 60;
			spinUtcWarningDelta.Value             = iUtcWarningDelta;

			optLMTstandard.Checked                = m_SystemSettings.ClockConfigParams.HowSetLMT == ClockConfigLMTsetMethod.ByTimeZones;
			optLMTcustom.Checked                  = m_SystemSettings.ClockConfigParams.HowSetLMT == ClockConfigLMTsetMethod.ByAdvanceRetard;

			int iAdvRetStepSize = m_SystemSettings.ClockConfigParams.AdvanceRetardStepSize;
			// Step sizes outside 5 to 60 fall back to 60, the upper end: a stored 4 or 90 shows
			// 60, and a stored 15 stays 15.
			if(iAdvRetStepSize < 5  ||  iAdvRetStepSize > 60)
				iAdvRetStepSize = 60;
			spinCustomStepSize.Value              = iAdvRetStepSize;


            // As on the load-data tab, each radio pair shares one id.
            m_Validator.AddControl(optWindowsDecides,                   98);
            m_Validator.AddControl(optValrerenClockIndependent,           98);
			    
			m_Validator.AddControl(optExternalSettingOnly,              99);
			m_Validator.AddControl(optSettingBoth,                      99);

			m_Validator.AddControl(chkWarnIfLargeUtcChange,            101);
			m_Validator.AddControl(cb_AllowUTCSyncFromExternalSouce,   153);
			m_Validator.AddControl(cb_AllowLMTSyncFromExternalSouce,   154);
			m_Validator.AddControl(spinUtcWarningDelta, 2m, 999m,      102);

			m_Validator.AddControl(optLMTstandard,                     100);
			m_Validator.AddControl(optLMTcustom,                       100);
			m_Validator.AddControl(spinCustomStepSize,  5m,  60m,      103);



            //Security tab

            cbUserAuthenticationEnabled.Checked    = m_SystemSettings.SecurityConfigParams.UseUserAuthentication;
			// When authentication is on and the configuration requires it, the checkbox is
			// disabled so it cannot be cleared; when authentication is off, it stays editable even
			// if the option requires it.
			if(m_SystemSettings.SecurityConfigParams.UseUserAuthentication  &&  m_SettBroker.OptionEnabled(ConfigOptions.UserAuthenticationRequired))
				cbUserAuthenticationEnabled.Enabled = false;
			chkUsePasswords.Checked                = m_SystemSettings.SecurityConfigParams.UsePasswords;
			chkBindToWindowsUser.Checked           = m_SystemSettings.SecurityConfigParams.BindToWindowsUser;
			// Loaded and registered below, but hidden from view.
			chkBindToWindowsUser.Visible           = false;
			chkLogOffByTimer.Checked               = m_SystemSettings.SecurityConfigParams.LogOutUserByTimer;
			spinActualLogOffTime.Value             = m_SystemSettings.SecurityConfigParams.ActualLogOutTime;
			// The upper limit comes from MaxLogOutTime and is set after the value has been
			// assigned.
			spinActualLogOffTime.Properties.MaxValue = m_SystemSettings.SecurityConfigParams.MaxLogOutTime;

			m_Validator.AddControl(cbUserAuthenticationEnabled,        109);
			m_Validator.AddControl(chkUsePasswords,                    110);
			m_Validator.AddControl(chkBindToWindowsUser,               111);
		 	m_Validator.AddControl(chkLogOffByTimer,                   112);
			m_Validator.AddControl(spinActualLogOffTime,               114);

			// Called once the security checkboxes hold their stored values and before the bindings
			// below.
			ArrangeSecurityLevelIndicators();
			// The whole security group follows the authentication checkbox, and the log-off time
			// editor and its labels follow the timer checkbox.
			grpSecurityConfig        .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbUserAuthenticationEnabled, "Checked"));
			spinActualLogOffTime     .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", chkLogOffByTimer,            "Checked"));
			lblActualLogOffTime      .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", chkLogOffByTimer,            "Checked"));
			lblActualLogOffTimeUnit  .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", chkLogOffByTimer,            "Checked"));


			// Hide some tabs, if not activated ************************

			tabControl1.TabPages.RemoveByKey("GALDALORTab");



			// Hide terminal server settings tab if terminal server not supported

			if(m_SettBroker.OptionEnabled(ConfigOptions.AnyTemperatureRecorders) == false  ||
			   m_SettBroker.OptionEnabled(ConfigOptions.AnyTerminalServers     ) == false   )
			{
				// The GALDALOR tab above is removed unconditionally, whereas this one goes when
				// either recorders or terminal servers are not enabled. Their controls were filled
				// above regardless, and RemoveByKey does nothing if the key is absent.
				tabControl1.TabPages.RemoveByKey("terminalServerTab");
			}



			// The four-pole tab stays only with Enable_Four_pole, although its editors were still
			// loaded and registered above.
			if(m_SettBroker.OptionEnabled(ConfigOptions.Enable_Four_pole) == false)
				tabControl1.TabPages.RemoveByKey("FourpoleTab");



			// Without demo mode or the email notification option, the notification controls are
			// hidden; this method registers none of them.
			if( ! m_StatBroker.DemoMode  &&  ! m_SettBroker.OptionEnabled(ConfigOptions.EmailNotification) )
			{
				cbEmailNotificationEnabled    .Visible = false;
				butConfigureNotificationGroups.Visible = false;
				butEditEmailAddresses         .Visible = false;
				panel1                        .Visible = false;
			}


			// Runs after the mail server editors are filled and before the web service option is
			// checked.
			InitEmailServerParams();
			// Web service delivery is hidden and disabled when the statistics broker reports no
			// support, although its radio button and URL were already loaded and registered.
			if(m_StatBroker.SupportsGALDALORWebService() == false)
			{
				rb_GALDALORPlugIn_DeliverByWebService.Enabled = false;
				rb_GALDALORPlugIn_DeliverByWebService.Visible = false;
				panelGALDALORWebservice.Enabled = false;
				panelGALDALORWebservice.Visible = false;
			}


			//Tab: Time & Capacity
			groupBox3      .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableAutoDelete,          "Checked"));
			lblDisconnectAlarmDelay.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableDisconnectAlarms,  "Checked"));
			seDisconnectDelay      .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableDisconnectAlarms,  "Checked"));
			lblDisconnectAlarmDelayUnit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableDisconnectAlarms,  "Checked"));
			bool bInSeaMode;
			// The return value says whether the flag is defined, and the flag's value is written
			// to bInSeaMode. Not being in sea mode forces IsSeaModeDefined to true, so it stays
			// false only when the flag is undefined and bInSeaMode came back true.
			bool IsSeaModeDefined = m_SettBroker.GetFlag(ConfigFlags.IAmInSeaMode, out bInSeaMode);
			if(!bInSeaMode)
				IsSeaModeDefined = true;

			// In that case the disconnect checkbox gains a translated suffix, which is skipped
			// when its text already holds a parenthesis, for example from an earlier run.
			if(!IsSeaModeDefined  &&  !cbEnableDisconnectAlarms.Text.Contains("("))
				cbEnableDisconnectAlarms.Text +=  Translator.Translate(" (in Sea mode only)");

			// Wrong-ID alarm controls get enable bindings when IsSeaModeDefined is true and are
			// hidden otherwise, though they stay registered with the validator.
			if (IsSeaModeDefined)
			{
				lblWrongIDalarmDelay    .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableWrongIDalarms,      "Checked"));
				seWrongIDalarmDelay     .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableWrongIDalarms,      "Checked"));
				lblWrongIDalarmDelayUnit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbEnableWrongIDalarms,      "Checked"));
			}
			else
			{
				cbEnableWrongIDalarms .Visible = false;
				lblWrongIDalarmDelay  .Visible = false;
				seWrongIDalarmDelay   .Visible = false;
				lblWrongIDalarmDelayUnit      .Visible = false;
			}


			// The setpoint and GALDALOR-stops editors and labels follow their enabling checkboxes,
			// like the disconnect group above.
			setpointDeltaSpinEdit .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", setpointAlarmsEnabledCheckBox, "Checked"));
			setpointDeltaLabel    .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", setpointAlarmsEnabledCheckBox, "Checked"));
			setpointUnitLabel     .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", setpointAlarmsEnabledCheckBox, "Checked"));

			lblGMSstopsAlarm      .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", chkGMSstopsAlarmEnable,         "Checked"));
			seGMSstopsAlarm       .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", chkGMSstopsAlarmEnable,         "Checked"));
			lblGMSstopsAlarmUnit  .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", chkGMSstopsAlarmEnable,         "Checked"));
     
			//Tab: Data Setup
			gbObsoletionDelays    .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", cbDataObsoletionEnabled,       "Checked"));
			// groupBox1 gets its binding only here, after its Enabled was set directly earlier;
			// the two clock groups follow their main rule radio buttons.
			groupBox1             .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", _loadDataCheckBox,             "Checked"));
			gb_GALDALORExport          .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", ce_EnableGALDALOR,                  "Checked"));
			grpMainRule1Settings  .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", optWindowsDecides,              "Checked"));
			grpMainRule2Settings  .DataBindings.Add(new System.Windows.Forms.Binding("Enabled", optValrerenClockIndependent,      "Checked"));

            //Become helpful and add some explaining text
			String sUtcChangeGuidelineText = Translator.Translate("Logging functions appear most reliable when UTC runs continuously. A small adjustment can be necessary if the PC clock is not accurate, but a larger change could be unintentional.");
			// GenerateGuidelineTip turns each translated text into a SuperTip; multi-part texts
			// are translated piece by piece and then joined.
			chkWarnIfLargeUtcChange.SuperTip = GenerateGuidelineTip(sUtcChangeGuidelineText);

			String sSetBothExplanationText =
				Translator.Translate("You should select this option if the Main PC is not externally time synchronised.\n")                     +
				Translator.Translate("We do in this case recommend that you use VALREREN's Clock Setting dialog to set the date and time rather than the Windows dialog. It is our experience that the latter can be a little difficult to use expediently.");
			optSettingBoth.SuperTip = GenerateGuidelineTip(sSetBothExplanationText);

			String sAllowUTCSyncExplanationText =
				Translator.Translate("You should select this option if you want the VALREREN UTC time to be synchronized from an external source, such as an attached GPS receiver, or another external system that VALREREN interfaces to.\n\n") +
				Translator.Translate("If you do not select this option, any attempt to adjust the VALREREN UTC time from the outside world is rejected.");
			cb_AllowUTCSyncFromExternalSouce.SuperTip = GenerateGuidelineTip(sAllowUTCSyncExplanationText);

			String sAllowLMTSyncExplanationText =
				Translator.Translate("You should select this option if you want the VALREREN LMT time to be synchronized from an external source, such as an attached GPS receiver, or another external system that VALREREN interfaces to.\n\n") +
				Translator.Translate("If you do not select this option, any attempt to adjust the VALREREN LMT time from the outside world is rejected.");
			cb_AllowLMTSyncFromExternalSouce.SuperTip = GenerateGuidelineTip(sAllowLMTSyncExplanationText);

			String sExternalOnlyGuidelineText =
				Translator.Translate("You need to select this option if the VALREREN Main PC is time synchronised via LAN.");
			optExternalSettingOnly.SuperTip = GenerateGuidelineTip(sExternalOnlyGuidelineText);

			String sClockMainRule2GuidelineText =
				Translator.Translate("Select main rule 2 if\n") +
				Translator.Translate(" - You use customised time zones; or\n") +
				Translator.Translate(" - You use Advance and Retard buttons; or\n") +
				Translator.Translate(" - You want to make sure the VALREREN clock is not set unintentionally (important for data logging); or\n") +
				Translator.Translate(" - You want to have the UTC or LMT time controlled by an external source (f.ex. a GPS receiver).");
			optValrerenClockIndependent.SuperTip = GenerateGuidelineTip(sClockMainRule2GuidelineText);

			String sClockMainRule1GuidelineText =
				Translator.Translate("Select main rule 1 if\n") +
				Translator.Translate(" - The VALREREN Main PC is time synchronised via LAN (NTP or similar); or\n") +
				Translator.Translate(" - It is important that VALREREN time equals time in other applications on the Main PC.");
			optWindowsDecides.SuperTip = GenerateGuidelineTip(sClockMainRule1GuidelineText);

			String sClockLmtStandardGuideLineText =
				Translator.Translate("Select this option to select LMT from a list of time zones. The time zone list is identical to the one found in Windows on the Main PC.");
			optLMTstandard.SuperTip = GenerateGuidelineTip(sClockLmtStandardGuideLineText);

			String sClockLmtCustomGuideLineText =
				Translator.Translate("Select this option to have Advance and Retard buttons displayed with selected value.\n") +
				Translator.Translate("It is additionally possible to select the LMT Offset directly and to select time zone.\n") +
				Translator.Translate("Note that daylight saving time is automatically applied ONLY IF selecting time zone.");
			optLMTcustom.SuperTip = GenerateGuidelineTip(sClockLmtCustomGuideLineText);

			// Runs last, once the email notification and mail server controls have been set up.
			ShowHideDisableEmailServerSettingsTab();
		}
	}
}
