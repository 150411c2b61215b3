using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Business.Interfaces;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Settings
{
    /// <summary>
    /// The system-wide settings object that SystemSettingsBroker holds and persists: one part per
    /// area (alarms, obsoletion, temperature log, load data, exports, mail, clock, security, 4-pole,
    /// clean-up, terminal interface). Each Configure method sets one part.
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryClientInterface(typeof(ISystemSettings))]
    public class SystemSettings : BusinessObjectBase<SystemSettings>, ISystemSettings
    {
        /// <summary>
        /// The one settings object's name; the persisted copy does not carry it.
        /// </summary>
        private const string c_Name = "SystemSettings";

        [DataMember] private CleaningUpParams m_CleaningUpParams = new CleaningUpParams();
        [DataMember] private AlarmOptions m_AlarmOptions = new AlarmOptions();
        [DataMember] private FourPoleParams m_FourPoleParams = new FourPoleParams();
        [DataMember] private ObsoletionParams m_ObsoletionParams = new ObsoletionParams();
        [DataMember] private TempLogParams m_TempLogParams = new TempLogParams();
        [DataMember] private LoadDataParams m_LoadDataParams = new LoadDataParams();
        [DataMember] private ValrerenDefinedUser m_ValrerenDefinedUser = new ValrerenDefinedUser();
        [DataMember] private GALDALORExportParams m_GALDALORExportParams = new GALDALORExportParams();
        [DataMember] private GALDALORPlugInParams m_GALDALORPlugInParams = new GALDALORPlugInParams();
        [DataMember] private MailServerParams m_MailServerParams = new MailServerParams();
        [DataMember] private ClockConfigParams m_ClockConfigParams;
        [DataMember] private SecurityConfigParams m_SecurityConfigParams = new SecurityConfigParams();
        [DataMember] private TerminalServerSettings m_TerminalServerSettings = new TerminalServerSettings();
        [DataMember] private bool m_StressMode;
        [DataMember] private bool m_PremiumSW;

        [NonSerialized] private EventHandler<EventArgs> m_SecurityConfigParamsChanged;
        [NonSerialized] private EventHandler<EventArgs> m_PlanningSystemParamsChanged;
        [NonSerialized] private EventHandler<EventArgs> m_UserAccountsChanged;
        [NonSerialized] private EventHandler<EventArgs> m_StressModeChanged;

        /// <summary>
        /// New settings take each part's defaults; the clock defaults differ for a terminal and a
        /// ship.
        /// </summary>
        public SystemSettings()
            : base(c_Name)
        {
            bool isTerminal = !JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK()
                || JALBERIO.ValreRen.Options.OptionControl.GetFlag(Valreren.Utilities.ConfigFlags.IsTerminal);
            m_ClockConfigParams = new ClockConfigParams(isTerminal);

            m_CleaningUpParams.SetDefaultValues();
            m_AlarmOptions.SetDefaultValues();
            m_FourPoleParams.SetDefaultValues();
            m_ObsoletionParams.SetDefaultValues();
            m_TempLogParams.SetDefaultValues();
            m_LoadDataParams.SetDefaultValues();
            m_ValrerenDefinedUser.SetDefaultValues();
            m_GALDALORExportParams.SetDefaultValues();
            m_GALDALORPlugInParams.SetDefaultValues();
            m_MailServerParams.SetDefaultValues();
            m_ClockConfigParams.SetDefaultValues();
            m_SecurityConfigParams.SetDefaultValues();
        }

        /// <summary>
        /// Copy made for persisting, and back from the persisted copy: it shares the parts of the
        /// object it copies.
        /// </summary>
        public SystemSettings(object copyFrom)
            : base(copyFrom)
        {
            SystemSettings from = (SystemSettings)copyFrom;
            name_ = c_Name;
            m_CleaningUpParams = from.m_CleaningUpParams;
            m_AlarmOptions = from.m_AlarmOptions;
            m_FourPoleParams = from.m_FourPoleParams;
            m_ObsoletionParams = from.m_ObsoletionParams;
            m_TempLogParams = from.m_TempLogParams;
            m_LoadDataParams = from.m_LoadDataParams;
            m_ValrerenDefinedUser = from.m_ValrerenDefinedUser;
            m_GALDALORExportParams = from.m_GALDALORExportParams;
            m_GALDALORPlugInParams = from.m_GALDALORPlugInParams;
            m_MailServerParams = from.m_MailServerParams;
            m_ClockConfigParams = from.m_ClockConfigParams;
            m_SecurityConfigParams = from.m_SecurityConfigParams;
            m_TerminalServerSettings = from.m_TerminalServerSettings;
            m_StressMode = from.m_StressMode;
            m_PremiumSW = from.m_PremiumSW;
        }

        public static List<Type> GetTypesInvolved()
        {
            return new List<Type>
            {
                typeof(SystemSettings), typeof(CleaningUpParams), typeof(AlarmOptions), typeof(FourPoleParams),
                typeof(ObsoletionParams), typeof(TempLogParams), typeof(LoadDataParams), typeof(ValrerenDefinedUser),
                typeof(GALDALORExportParams), typeof(GALDALORPlugInParams), typeof(MailServerParams),
                typeof(ClockConfigParams), typeof(SecurityConfigParams), typeof(TerminalServerSettings)
            };
        }

        #region Parts

        public virtual CleaningUpParams CleaningUpParams { get { return m_CleaningUpParams; } }
        public virtual AlarmOptions AlarmOptions { get { return m_AlarmOptions; } }
        public virtual FourPoleParams FourPoleParams { get { return m_FourPoleParams; } }
        public virtual ObsoletionParams ObsoletionParams { get { return m_ObsoletionParams; } }
        public virtual TempLogParams TempLogParams { get { return m_TempLogParams; } }
        public virtual LoadDataParams LoadDataParams { get { return m_LoadDataParams; } }
        public virtual ValrerenDefinedUser ValrerenDefinedUser { get { return m_ValrerenDefinedUser; } }
        public virtual GALDALORExportParams GALDALORExportParams { get { return m_GALDALORExportParams; } }
        public virtual GALDALORPlugInParams GALDALORPlugInParams { get { return m_GALDALORPlugInParams; } }
        public virtual MailServerParams MailServerParams { get { return m_MailServerParams; } }
        public virtual ClockConfigParams ClockConfigParams { get { return m_ClockConfigParams; } }
        public virtual SecurityConfigParams SecurityConfigParams { get { return m_SecurityConfigParams; } }

        public virtual ITerminalServerSettings TerminalServerSettings
        {
            get { return m_TerminalServerSettings; }
            [Propagate(InterfaceType = typeof(ISystemSettings))]
            set { m_TerminalServerSettings = (TerminalServerSettings)value; }
        }

        ICleaningUpParams ISystemSettings.CleaningUpParams { get { return m_CleaningUpParams; } }
        IAlarmOptions ISystemSettings.AlarmOptions { get { return m_AlarmOptions; } }
        IFourPoleParams ISystemSettings.FourPoleParams { get { return m_FourPoleParams; } }
        IObsoletionParams ISystemSettings.ObsoletionParams { get { return m_ObsoletionParams; } }
        ITempLogParams ISystemSettings.TempLogParams { get { return m_TempLogParams; } }
        ILoadDataParams ISystemSettings.LoadDataParams { get { return m_LoadDataParams; } }
        IValrerenDefinedUser ISystemSettings.ValrerenDefinedUser { get { return m_ValrerenDefinedUser; } }
        IGMSExportParams ISystemSettings.GALDALORExportParams { get { return m_GALDALORExportParams; } }
        IGMSPlugInParams ISystemSettings.GALDALORPlugInParams { get { return m_GALDALORPlugInParams; } }
        IMailServerParams ISystemSettings.MailServerParams { get { return m_MailServerParams; } }
        IClockConfigParams ISystemSettings.ClockConfigParams { get { return m_ClockConfigParams; } }
        ISecurityConfigParams ISystemSettings.SecurityConfigParams { get { return m_SecurityConfigParams; } }

        /// <summary>
        /// At sea when the alarm options are not in harbour mode.
        /// </summary>
        public virtual bool bSeaMode
        {
            get { return !m_AlarmOptions.HarbourMode; }
            [Propagate(InterfaceType = typeof(ISystemSettings))]
            set { m_AlarmOptions.ConfigureSeaHarbourMode(!value); }
        }

        public virtual bool StressMode
        {
            get { return m_StressMode; }
            [Propagate(InterfaceType = typeof(ISystemSettings))]
            set
            {
                if (m_StressMode == value)
                    return;
                m_StressMode = value;
                if (m_StressModeChanged != null)
                    m_StressModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The premium software features the licence grants.
        /// </summary>
        public virtual bool PremiumSW
        {
            get { return m_PremiumSW; }
        }

        #endregion

        #region Configure

        public virtual void ConfigureOptions(bool premiumSW)
        {
            m_PremiumSW = premiumSW;
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureTempLog(bool tempLogEnabled, int tempLogMaxArchiveAge, int tempLogRecycleLimit)
        {
            m_TempLogParams.Configure(tempLogEnabled, tempLogMaxArchiveAge, tempLogRecycleLimit);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureTempLogFileData(string filePath, bool isShared, string shareName, string permittedWindowsUser)
        {
            m_TempLogParams.Configure(isShared, shareName, permittedWindowsUser, filePath);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureDisconnectAlarms(bool enabled, TimeSpan delay)
        {
            m_AlarmOptions.ConfigureDisconnectAlarms(enabled, delay);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureSetpointAlarms(bool enable, double delta)
        {
            m_AlarmOptions.ConfigureSetpointAlarms(enable, delta);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureCommandAlarms(bool enabled, TimeSpan maxDuration)
        {
            m_AlarmOptions.ConfigureCommandAlarms(enabled, maxDuration);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureGMSsendingStopsAlarm(bool enabled, int delay)
        {
            m_AlarmOptions.ConfigureGMSsendingStopsAlarm(enabled, delay);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureSeaHarbourMode(bool harbour, bool justToggle)
        {
            m_AlarmOptions.ConfigureSeaHarbourMode(harbour, justToggle);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureWrongIDalarms(bool enabled, TimeSpan delay)
        {
            m_AlarmOptions.ConfigureWrongIDalarms(enabled, delay);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureDataObsoletion(bool enabled, TimeSpan delay_PWR, int delay_RDC, TimeSpan delay_EXT, TimeSpan delay_LGPRS)
        {
            m_ObsoletionParams.ConfigureDataObsoletion(enabled, delay_PWR, delay_RDC, delay_EXT, delay_LGPRS);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureFourPoleSettings(bool cutOffOutOfRangeAlarmWhileTimerIsRunning, TimeSpan timeFromAllSignalsOffToDisconnected,
            TimeSpan cutOffTimeAfterPlugIn, TimeSpan cutOffTimeAfterDefrost, bool enableDefrostingTooLongAlarm, TimeSpan defrostingTooLongTimeLimit,
            bool enableFMMOfflineAlarm, TimeSpan FMMOfflineAlarmDelay)
        {
            m_FourPoleParams.Configure(cutOffOutOfRangeAlarmWhileTimerIsRunning, timeFromAllSignalsOffToDisconnected, cutOffTimeAfterPlugIn,
                cutOffTimeAfterDefrost, enableDefrostingTooLongAlarm, defrostingTooLongTimeLimit, enableFMMOfflineAlarm, FMMOfflineAlarmDelay);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureReeferAutoDelete(bool enabled, TimeSpan delay, bool disregardUnackedAlarms)
        {
            m_CleaningUpParams.Configure(delay, enabled, disregardUnackedAlarms);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureLoadDataFileData(string filePath, string fileName, bool isShared, string shareName, string permittedWindowsUser)
        {
            m_LoadDataParams.ConfigureFileData(filePath, fileName, isShared, shareName, permittedWindowsUser);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureLoadDataReading(bool active, LoadDataImportStrictnesses strictness, LoadDataImportLocationRequirements locationRequirement,
            LoadDataImportBadSetpointResults badSetpointResult, LoadDataImportErrorAlarmSettings importErrorAlarmSetting,
            bool enableTransferStopAlarm, int transferStopAlarmDelay)
        {
            m_LoadDataParams.ConfigureReading(active, strictness, locationRequirement, badSetpointResult, importErrorAlarmSetting,
                enableTransferStopAlarm, transferStopAlarmDelay);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureValrerenDefinedUser(string userName, string password)
        {
            m_ValrerenDefinedUser.Configure(userName, password);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureGALDALORExportFileSettings(string filePath, bool isShared, string shareName, string permittedWindowsUser)
        {
            m_GALDALORExportParams.Configure(isShared, shareName, permittedWindowsUser, filePath);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureGALDALORExport(bool enableGALDALORExport)
        {
            m_GALDALORExportParams.Configure(enableGALDALORExport);
        }

        /// <summary>
        /// Sets where the plug-in delivers; its sending intervals stay as they are.
        /// </summary>
        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureGALDALORPlugInParams(string localFolderName, bool logToLocalFolder, bool deliverByEmail, bool deliverByWebService,
            string receiverAddress, string webServerAddress)
        {
            GALDALORPlugInParams p = m_GALDALORPlugInParams;
            p.Configure(p.SendLogDataInterval_Minutes, p.SendEventDataInterval_Minutes, p.VALRERENLogInterval_Minutes,
                logToLocalFolder, deliverByEmail, deliverByWebService, localFolderName, webServerAddress, receiverAddress);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureMailServerParams(string mailServerName, int mailServerPort, string mailSenderDomain, string mailUsername,
            string mailPassword, string mailDomain, bool mailUseSSL)
        {
            m_MailServerParams.Configure(mailServerName, mailServerPort, mailSenderDomain, mailUsername, mailPassword, mailDomain, mailUseSSL);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureClock(ClockConfigMainRule mainRule, ClockConfigControlOrigin whereToSet, bool warnIfLargeUTCchange,
            bool allowUTCSyncFromExternalSource, bool allowLMTSyncFromExternalSource, int largeUTCchangeLimit, ClockConfigLMTsetMethod howSetLMT,
            int advanceRetardStepSize)
        {
            m_ClockConfigParams.ConfigureClock(mainRule, whereToSet, warnIfLargeUTCchange, allowUTCSyncFromExternalSource,
                allowLMTSyncFromExternalSource, largeUTCchangeLimit, howSetLMT, advanceRetardStepSize);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureSecurity(bool useUserAuthentication, bool usePasswords, bool bindToWindowsUser, bool logOutUserByTimer, int maxLogOutTime)
        {
            m_SecurityConfigParams.ConfigureSecurity(useUserAuthentication, usePasswords, bindToWindowsUser, logOutUserByTimer, maxLogOutTime);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void ConfigureSecurity(bool logOutUserByTimer, int actualLogOutTime)
        {
            m_SecurityConfigParams.ConfigureSecurity(logOutUserByTimer, actualLogOutTime);
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> SecurityConfigParamsChanged
        {
            add { m_SecurityConfigParamsChanged += value; }
            remove { m_SecurityConfigParamsChanged -= value; }
        }

        public event EventHandler<EventArgs> PlanningSystemParamsChanged
        {
            add { m_PlanningSystemParamsChanged += value; }
            remove { m_PlanningSystemParamsChanged -= value; }
        }

        public event EventHandler<EventArgs> UserAccountsChanged
        {
            add { m_UserAccountsChanged += value; }
            remove { m_UserAccountsChanged -= value; }
        }

        public event EventHandler<EventArgs> StressModeChanged
        {
            add { m_StressModeChanged += value; }
            remove { m_StressModeChanged -= value; }
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void OnSecurityConfigParamsChange()
        {
            if (m_SecurityConfigParamsChanged != null)
                m_SecurityConfigParamsChanged(this, EventArgs.Empty);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void OnPlanningSystemParamsChanged()
        {
            if (m_PlanningSystemParamsChanged != null)
                m_PlanningSystemParamsChanged(this, EventArgs.Empty);
        }

        [Propagate(InterfaceType = typeof(ISystemSettings))]
        public virtual void OnUserAccountsChange()
        {
            if (m_UserAccountsChanged != null)
                m_UserAccountsChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
