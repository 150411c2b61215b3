/*
 * Hosts the server's single system settings object as a remoting broker, and clients change
 * settings through it: most Configure methods store values on the SystemSettings held in
 * m_Settings and then notify the broker that depends on them. After load it fills zero values with
 * defaults, recreates the configured Windows account, and creates and shares the import and export
 * folders on background threads. Two timers started in AllBrokersCreated watch whether the folders
 * can be reached, drive a fallback GALDALOR file generation and check Windows users. It also runs
 * one backup command at a time, whose zip the client then fetches whole or in fragments, and it
 * handles network drive mapping, action evaluation and user account administration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Valreren.Interceptors;
using Valreren.Framework.Utilities;
using Valreren.Utilities;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Business.Interfaces;
using Valreren.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Business.Settings;
using ALVITIA.Valreren6.Business.LoadData;
using System.IO;
using aejw;
using System.Diagnostics;
using System.Management;
using Valreren.Foundation.EmailSending;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Translation;
using System.Net.Mail;
using System.Net.NetworkInformation;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Business.Alarms;
using JALBERIO.ValreRen.Options;
using Valreren.Domain.TechnicalServices.ActionsServer;
using GlobalMonitoring;
using System.Threading;
using System.DirectoryServices.AccountManagement;
using Valreren.Domain.TechnicalServices.BackupRestore;
using ALVITIA.JC.MC.Foundation.BackupRestore;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Foundation.UserAuthenticationServer;
using LGPRSserver;

//Disable static class is never used error due to it being managed in xml remoting configurations
#pragma warning disable 169

namespace Valreren.Business.Broker
{
    /// <summary>
    /// A remoting broker over ISystemSettings objects. It also implements the action and user
    /// authentication monitor interfaces, which the action and account regions below serve.
    /// </summary>
    [Serializable]
    public class SystemSettingsBroker :
        BrokerBase<ISystemSettings>
        , ISystemSettingsBroker, IActionGeneralMonitor, IUserAuthenticationMonitor
    {
        //Singleton stuff
        public static string RemotingName = "SystemSettingsBroker.rem";
        /// <summary>
        /// Set by the constructor every time an instance is built, so Instance returns the broker
        /// constructed last. It stays null until then.
        /// </summary>
        private static SystemSettingsBroker instance = null;

        #region Constructor
        /// <summary>
        /// Registers itself as the singleton at once, so the object created by remoting and the one
        /// Instance returns are the same object.
        /// </summary>
        public SystemSettingsBroker()
            : base()
        {
            instance = this;
        }
        #endregion

        #region Configuration
        protected override string GetBrokerName()
        {
            return "SystemSettingsBroker";
        }

        /// <summary>
        /// When no broker has been constructed yet, asks the remoting configuration for the
        /// ISystemSettingsBroker broker and caches it. The cast assumes that broker is this class.
        /// ClientInstance and BusinessInstance both go through here.
        /// </summary>
        private static SystemSettingsBroker Instance
        {
            get
            {
                if (instance == null)
                {
                    IBroker<ISystemSettings> broker =
                        RemotingConfigBase.Instance.GetBroker<ISystemSettingsBroker, ISystemSettings>();

                    instance = (SystemSettingsBroker) broker;
                }
                return instance;
            }
        }

        #region Properties
        /// <summary>
        /// Expose the singleton instance as an ISystemSettingsBroker, i.e. for Client use.
        /// </summary>
        public static ISystemSettingsBroker ClientInstance
        {
            get { return Instance; }
        }

        /// <summary>
        /// Expose the singleton instance as a SystemSettingsBroker, i.e. for use in other Business objects
        /// </summary>
        public static SystemSettingsBroker BusinessInstance
        {
            get { return Instance; }
        }
        #endregion

        /// <summary>
        /// Returning null from InitializeLifetimeService gives the remoted object an unlimited
        /// lease, so remoting does not disconnect it while it is idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Builds the action performer in normal mode, not unit-test mode.
        /// </summary>
        protected override void InternalInitialize()
        {
            InitActions(false);
        }

        /// <summary>
        /// Test path. Reuses a SystemSettings object that already exists, or else creates one and
        /// fills it from file. Then it lowers the reefer limit and builds the actions in unit-test
        /// mode.
        /// </summary>
        public override void TestSetup()
        {
            if (brokerObjects_.Count == 0)
            {
                // set up a new object
                m_Settings = brokerObjects_.GetNew<SystemSettings>();
                LoadFromFile();
            }
            else
            { 
                // With several objects, the loop leaves the last one in m_Settings.
                foreach (SystemSettings b in brokerObjects_) m_Settings = b; 
            }

            //Change max no of Reefers!!
            m_MaxNumberOfReefers = 10;

            // InitActions runs after m_Settings is set, because it reads MailServerParams from it.
            InitActions(true);
        }

        /// <summary>
        /// Lets the base broker persist these settings.
        /// </summary>
        protected override bool CanPersist()
        {
            return true;
        }

        protected override void BeforeLoad()
        {
            base.BeforeLoad();
        }

        /// <summary>
        /// Shared by MakeImportShare and MakeGALDALORShare, which AfterLoad starts on separate
        /// threads, so the two share checks never run at the same time.
        /// </summary>
        private object ShareLock = new object();

        /// <summary>
        /// Runs on its own thread, started from AfterLoad. Reads the current share state of the
        /// import folder. When the settings ask for a share that does not exist yet, it creates one
        /// with the configured share name and permitted Windows user. Every outcome is written to
        /// the HPLsLog custom log, and nothing is returned.
        /// </summary>
        private void MakeImportShare()
        {
            bool shared = false;
            lock (ShareLock) //Prevent this to be running at the same time as another MakeImportShare has been called
            {
                string shareName = string.Empty;
                string loginUser = string.Empty;
                    
                // Only set here as a starting value. ConfigureShare reuses the variable as its out
                // parameter, and on failure it holds the error text that is logged.
                string drive = System.IO.Path.GetPathRoot(m_Settings.LoadDataParams.FilePath);   // For eg: @"E:\"

                try
                {
                    // Any exception here, for example from the WMI query, is logged and ends the
                    // method, so no share is attempted.
                    GetShareInfoForFolder(m_Settings.LoadDataParams.FilePath, ref shared, ref shareName, ref loginUser);
                }
                catch (Exception exc)
                {
                    TextLog.WriteToCustomLog("HPLsLog", "Reading share info for folder " + m_Settings.LoadDataParams.FilePath + " resulted in error: " + exc.Message);
                    return;
                }

                // An existing share is left as it is, even if its name or user differs from the
                // settings.
                if (m_Settings.LoadDataParams.IsShared&& !shared)
                {
                    if (ShareHelper.ConfigureShare(m_Settings.LoadDataParams.FilePath, m_Settings.LoadDataParams.IsShared, m_Settings.LoadDataParams.ShareName, "", m_Settings.LoadDataParams.PermittedWindowsUser, out drive))
                        TextLog.WriteToCustomLog("HPLsLog", "Share " + m_Settings.LoadDataParams.ShareName + " created for folder " + m_Settings.LoadDataParams.FilePath);
                    else
                        TextLog.WriteToCustomLog("HPLsLog", "Setting share " + m_Settings.LoadDataParams.ShareName + " for folder " + m_Settings.LoadDataParams.FilePath + " resulted in error: " + drive);
                }
            }
        }

        /// <summary>
        /// Same steps as MakeImportShare, applied to the GALDALOR export folder and its share
        /// settings.
        /// </summary>
        private void MakeGALDALORShare()
        {
            bool shared = false;
            lock (ShareLock) //Prevent this to be running at the same time as another MakeGALDALORExportShare has been called
            {
                string shareName = string.Empty;
                string loginUser = string.Empty;

                string drive = System.IO.Path.GetPathRoot(m_Settings.GALDALORExportParams.GALDALORExportFileFolder);   // For eg: @"E:\"

                try
                {
                    GetShareInfoForFolder(m_Settings.GALDALORExportParams.GALDALORExportFileFolder, ref shared, ref shareName, ref loginUser);
                }
                catch (Exception exc)
                {
                    TextLog.WriteToCustomLog("HPLsLog", "Reading share info for folder " + m_Settings.GALDALORExportParams.GALDALORExportFileFolder + " resulted in error: " + exc.Message);
                    return;
                }

                if (m_Settings.GALDALORExportParams.IsShared && !shared)
                {
                    if (ShareHelper.ConfigureShare(m_Settings.GALDALORExportParams.GALDALORExportFileFolder, m_Settings.GALDALORExportParams.IsShared, m_Settings.GALDALORExportParams.ShareName, "", m_Settings.GALDALORExportParams.PermittedWindowsUser, out drive))
                        TextLog.WriteToCustomLog("HPLsLog", "Share " + m_Settings.GALDALORExportParams.ShareName + " created for folder " + m_Settings.GALDALORExportParams.GALDALORExportFileFolder);
                    else
                        TextLog.WriteToCustomLog("HPLsLog", "Setting share " + m_Settings.GALDALORExportParams.ShareName + " for folder " + m_Settings.GALDALORExportParams.GALDALORExportFileFolder + " resulted in error: " + drive);
                }
            }
        }

        /// <summary>
        /// Runs after the persisted objects are loaded. It picks the settings object, applies
        /// options and default values, and prepares the Windows account, folders and shares.
        /// Folders and shares are handled only on fixed drives.
        /// </summary>
        protected override void AfterLoad()
        {
            base.AfterLoad();

            #region SystemSettings & associated: check existance and set defaults if needed
            // No persisted object exists yet, so a fresh one is created. This way m_Settings is
            // never null after load.
            if (brokerObjects_.Count == 0)
            {
                // set up a new object
                m_Settings = brokerObjects_.GetNew<SystemSettings>();
            }
            else
            {
                foreach (SystemSettings b in brokerObjects_) m_Settings = b;
            }

            // && binds tighter than ||. Options are therefore enabled when the license file is OK
            // and the premium flag is set, or when IsSYSALIX is true on its own.
            m_Settings.ConfigureOptions(JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK() && GetFlag(ConfigFlags.configFlagPremiumSW) || JALBERIO.ValreRen.Options.OptionControl.IsSYSALIX);

            int lbMaxGroups = 0;
            if (JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK() && OptionEnabled(ConfigOptions.OptionNoOfMarshalling)) lbMaxGroups = 1;

            // Re-applies the loaded temp log values through ConfigureTempLog. Then it points the
            // temp log file data at the folder ContainerLogFiles currently uses, marked as not
            // shared.
            m_Settings.ConfigureTempLog(m_Settings.TempLogParams.TempLogEnabled, m_Settings.TempLogParams.TempLogMaxArchiveAge, m_Settings.TempLogParams.TempLogRecycleLimit);
            m_Settings.ConfigureTempLogFileData(ContainerLogFiles.LogFileFolder, false, "", "");

            // A zero delay means this alarm was never configured. Such settings get surveillance
            // switched on with a 3 hour delay.
            if (m_Settings.AlarmOptions.LossOfPowerAlarmDelay.Ticks == 0)
            {
                m_Settings.ConfigureDisconnectAlarms(true, new TimeSpan(3, 0, 0));
            }

            // Only the zero values are replaced: EXT becomes 2 h and LGPRS 1 h 10 min. The enabled
            // flag, PWR and RDCi pass through unchanged. Example: EXT 0 and LGPRS 30 min gives EXT
            // 2 h and LGPRS 30 min.
            if (m_Settings.ObsoletionParams.ObsoletionTime_EXT.Ticks == 0 || m_Settings.ObsoletionParams.ObsoletionTime_LGPRS.Ticks == 0)
            {
                TimeSpan EXTtime = m_Settings.ObsoletionParams.ObsoletionTime_EXT;
                if (EXTtime.Ticks == 0) EXTtime = new TimeSpan(2, 0, 0);
                TimeSpan LGPRStime = m_Settings.ObsoletionParams.ObsoletionTime_LGPRS;
                if (LGPRStime.Ticks == 0) LGPRStime = new TimeSpan(1, 10, 0);
                m_Settings.ConfigureDataObsoletion(m_Settings.ObsoletionParams.ObsoletionEnabled, m_Settings.ObsoletionParams.ObsoletionTime_PWR, m_Settings.ObsoletionParams.ObsoletionTime_RDCi, EXTtime, LGPRStime);
            }            
            #endregion

            #region User accounts
            // On every start, makes sure the configured Windows account exists with the stored
            // password. The outcome is only logged.
            if (m_Settings.ValrerenDefinedUser != null)
            {
                string error = string.Empty;
                // The account is handled only when a name is set.
                if (!string.IsNullOrEmpty(m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName))
                {
                    bool ok = SetMainPCuser(m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName, m_Settings.ValrerenDefinedUser.ValrerenDefinedUserPasswordDecrypted, ref error);
                    if (ok)
                        TextLog.WriteToCustomLog("HPLsLog", "User " + m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName + " was auto-created");
                    else
                        TextLog.WriteToCustomLog("HPLsLog", "SetMainPCuser failed when trying to create user " + m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName + ", error: " + error);

                }
            }
            #endregion

            #region LoadData folder, share
            // A null LoadDataParams or an empty path skips all folder and share handling.
            if (m_Settings.LoadDataParams != null && !string.IsNullOrEmpty(m_Settings.LoadDataParams.FilePath))
            {
                // GetFullPath runs first, so a relative FilePath is resolved before its root is
                // taken for DriveInfo.
                string drive = System.IO.Path.GetPathRoot(Path.GetFullPath(m_Settings.LoadDataParams.FilePath));
                DriveInfo loadDataDriveInfo = new DriveInfo(drive);
                // Network and removable drives are skipped: no folder is created and no share is
                // attempted for them.
                if (loadDataDriveInfo.DriveType == DriveType.Fixed)
                {
                    if (!Directory.Exists(m_Settings.LoadDataParams.FilePath))
                    {
                        Directory.CreateDirectory(m_Settings.LoadDataParams.FilePath);

                        TextLog.WriteToCustomLog("HPLsLog", "Folder " + m_Settings.LoadDataParams.FilePath + " was auto-created");
                    }

                    // The share work runs on its own thread, so AfterLoad does not wait for the
                    // share and WMI queries.
                    Thread LoadDataThread = new Thread(MakeImportShare);
                    LoadDataThread.Start();
                }
            }
            #endregion

            #region GMSexport folder, share
            // Same folder and share handling as for the import folder, applied to the GALDALOR
            // export folder.
            if (m_Settings.GALDALORExportParams != null && !string.IsNullOrEmpty(m_Settings.GALDALORExportParams.GALDALORExportFileFolder))
            {
                string drive = System.IO.Path.GetPathRoot(Path.GetFullPath(m_Settings.GALDALORExportParams.GALDALORExportFileFolder));
                DriveInfo loadDataDriveInfo = new DriveInfo(drive);
                if (loadDataDriveInfo.DriveType == DriveType.Fixed)
                {
                    if (!Directory.Exists(m_Settings.GALDALORExportParams.GALDALORExportFileFolder))
                    {
                        Directory.CreateDirectory(m_Settings.GALDALORExportParams.GALDALORExportFileFolder);

                        TextLog.WriteToCustomLog("HPLsLog", "Folder " + m_Settings.GALDALORExportParams.GALDALORExportFileFolder + " was auto-created");
                    }

                    Thread GALDALORExportThread = new Thread(MakeGALDALORShare);
                    GALDALORExportThread.Start();
                }
            }
            #endregion
        }

        /// <summary>
        /// Called once every broker exists. It reconnects the persisted network drives and starts
        /// two timers before calling the base. The folder check first fires after 2 minutes and
        /// then every 5 minutes, unless CheckFolderAccess changes the period. The Windows user
        /// check first fires after 7 seconds and then every minute.
        /// </summary>
        public override void AllBrokersCreated()
        {
            // BaseDirectory ends with a separator, so GetDirectoryName yields the application
            // folder itself, for example C:\App\ becomes C:\App. The drive list is kept in its
            // Data subfolder.
            string applBase = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
            string dataFolder = Path.Combine(applBase, "Data");
            string networkFile = Path.Combine(dataFolder, "NetworkDrives.xml");
            cNetworkDrive.PersistPath = networkFile;
            // A failed reconnect must not stop startup, so errors are dropped. CheckFolderAccess
            // can still remap persisted drives later.
            try
            {
                cNetworkDrive.ReconnectPersistedDrives();
            }
            catch { }   

            //Ensure we have certain files - Do as often as possible due to the polling
             m_FolderSupervisionTimer = new Timer(CheckFolderAccess, this,
                        new TimeSpan(0, 2, 0), new TimeSpan(0, 5, 0));

            //Enforcing windows user stuff
            m_CheckWindowsUsersTimer = new Timer(CheckWindowsUsers, this,
                        new TimeSpan(0, 0, 7), new TimeSpan(0, 1, 0));

            base.AllBrokersCreated();
        }

        /// <summary>
        /// Gives the base broker the type list that SystemSettings reports for persistence.
        /// </summary>
        protected override List<Type> GetPersistationTypesInvolved()
        {
            return SystemSettings.GetTypesInvolved();
        }
        #endregion

        /// <summary>
        /// Created in AllBrokersCreated. CheckFolderAccess switches its period between 3 seconds
        /// and 5 minutes.
        /// </summary>
        private Timer m_FolderSupervisionTimer;
        /// <summary>
        /// Runs CheckWindowsUsers every minute.
        /// </summary>
        private Timer m_CheckWindowsUsersTimer;

        /// <summary>
        /// These values are used only in demo mode: the getters of MaxNumberOfMonitors and
        /// MaxNumberOfReefers return them there, and the setters change them only there.
        /// </summary>
        private int m_MaxNumberOfMonitors = 3;
        private int m_MaxNumberOfReefers = 100;
        private int m_MaxNumberOfExtraReefers = 10;

        /// <summary>
        /// Filename suffix passed together with the data folder when the action configuration is
        /// loaded and saved.
        /// </summary>
        private const string c_ActionConfigFilenameSuffix = "Config";

        /// <summary>
        /// The one SystemSettings object this broker serves. It is set in AfterLoad or TestSetup,
        /// and most methods below assume it is not null.
        /// </summary>
        protected SystemSettings m_Settings;

        #region GetConfig... Part of interface
        /// <summary>
        /// Wraps OptionControl so that a failing option lookup is logged and read as disabled,
        /// rather than thrown to the caller.
        /// </summary>
        public bool OptionEnabled(ConfigOptions anOption)
        {
            bool ok = false;
            try
            {
                 ok = OptionControl.OptionEnabled(anOption);
            }
            catch (Exception exc)
            { 
                TextLog.WriteErrorLog("OptionEnabled(...) threw an exception: "+exc.ToString());         
            }
            return ok;
        }

        /// <summary>
        /// Like the overload above, but bFound also reports whether the option exists. After an
        /// exception, both results are false.
        /// </summary>
        public bool OptionEnabled(ConfigOptions anOption, out bool bFound)
        {
            bool ok = false;
            bFound = false;
            try
            {
                ok = OptionControl.OptionEnabled(anOption, out bFound);
            }
            catch (Exception exc)
            {
                TextLog.WriteErrorLog("OptionEnabled(...) threw an exception: " + exc.ToString());
            }
            return ok;
        }

        /// <summary>
        /// Returns "&lt;Unknown&gt;" when the lookup throws, after logging the exception.
        /// </summary>
        public string GetString(ConfigStrings aString)
        {
            string sReturn = "<Unknown>";
            try
            {
                sReturn = OptionControl.GetString(aString);
            }
            catch (Exception exc)
            {
                TextLog.WriteErrorLog("GetString threw an exception: " + exc.ToString());
            }
            return sReturn;
        }

        /// <summary>
        /// Unlike the other overload, exceptions from OptionControl reach the caller here.
        /// MaxNumberOfMonitors and MaxNumberOfReefers rely on bFound from this method.
        /// </summary>
        public string GetString(ConfigStrings aString, out bool bFound)
        {
            return OptionControl.GetString(aString, out bFound);
        }

        /// <summary>
        /// Lookup failures are logged and read as false.
        /// </summary>
        public bool GetFlag(ConfigFlags aFlag)
        {
            bool bReturn = false;
            try
            {
                bReturn = OptionControl.GetFlag(aFlag);
            }
            catch (Exception exc)
            {
                TextLog.WriteErrorLog("GetFlag threw an exception: " + exc.ToString());
            }
            return bReturn;
        }
        /// <summary>
        /// bFound is true whenever the lookup returns without throwing and false when it throws.
        /// Nothing is logged.
        /// </summary>
        public bool GetFlag(ConfigFlags aFlag, out bool bFound)
        {
            bool bReturn = false;
            try
            {
                bReturn = OptionControl.GetFlag(aFlag);
                bFound = true;
            }
            catch
            {
                    bFound = false;
            }
            return bReturn;
        }

        /// <summary>
        /// In demo mode, returns the settable field, which is 3 by default. Otherwise the
        /// configured string must parse as a positive integer: "4" gives 4, while a missing entry,
        /// "0" or "abc" falls back to 2.
        /// </summary>
        public int MaxNumberOfMonitors
        {
            get
            {
                if (StatisticsBroker.ClientInstance.DemoMode) return m_MaxNumberOfMonitors;

                bool bFound;
                string tmp = GetString(ConfigStrings.OptionNumberOfMonitors, out bFound);
                if (bFound)
                {
                    int tmpNo;
                    bFound = int.TryParse(tmp, out tmpNo);
                    if (bFound && tmpNo > 0) return tmpNo;
                }
                return 2; // default number of monitors
            }
            // Accepted only in demo mode and only for values from 1 to 99. Other values are
            // ignored without an error.
            set
            {
                // dangerous thing to do but only useful for testing and demos so allow
                if (StatisticsBroker.ClientInstance.DemoMode && value > 0 && value < 100) m_MaxNumberOfMonitors = value;
            }
        }

        /// <summary>
        /// In demo mode, returns the field (100 by default, 10 after TestSetup). Otherwise
        /// "unlimited" in any letter case gives int.MaxValue, a positive integer string gives its
        /// value, and anything else or a missing entry gives 200.
        /// </summary>
        public int MaxNumberOfReefers
        {
            get
            {
                if (StatisticsBroker.ClientInstance.DemoMode) return m_MaxNumberOfReefers;

                bool bFound;
                string tmp = GetString(ConfigStrings.NumberOfReefersAllowed, out bFound);
                if (bFound)
                {
                    int tmpNo;
                    if (tmp.ToLower().Equals("unlimited"))  
                        tmpNo = int.MaxValue;
                    else
                        bFound = int.TryParse(tmp, out tmpNo);
                    
                    if (bFound && tmpNo > 0) return tmpNo;
                }
                return 200;
            }
            // Accepted only in demo mode and only for values from 100 to 19999. TestSetup writes
            // the field directly, so this range does not apply there.
            set
            {
                // dangerous thing to do but only useful for testing and demos so allow
                if (StatisticsBroker.ClientInstance.DemoMode && value >= 100 && value < 20000) m_MaxNumberOfReefers = value;
            }
        }

        #endregion

        #region Configure Funtions - mostly part of interface, used by clients

        #region 4-Pole
        /// <summary>
        /// Stores the four-pole values first and only then tells FourpoleBroker, so the broker is
        /// notified after the new values are in place.
        /// </summary>
        public void ConfigureFourPoleSettings(bool cutOffOutOfRangeAlarmWhileTimerIsRunning, TimeSpan timeFromAllSignalsOffToDisconnected, TimeSpan cutOffTimeAfterPlugIn, TimeSpan cutOffTimeAfterDefrost, bool enableDefrostingTooLongAlarm, TimeSpan defrostingTooLongTimeLimit, bool enableFMMOfflineAlarm, TimeSpan FMMOfflineAlarmDelay)
        {
            m_Settings.ConfigureFourPoleSettings(cutOffOutOfRangeAlarmWhileTimerIsRunning, timeFromAllSignalsOffToDisconnected, cutOffTimeAfterPlugIn, cutOffTimeAfterDefrost, enableDefrostingTooLongAlarm, defrostingTooLongTimeLimit, enableFMMOfflineAlarm, FMMOfflineAlarmDelay);
            FourpoleBroker.Instance.UserSettingsChanged();
        }
        #endregion

        #region Data Obsoletion
        /// <summary>
        /// Stores the delays and then tells LGPRSbroker that its settings may have changed.
        /// </summary>
        public void ConfigureDataObsoletion(bool enabled, TimeSpan delay_PWR, int delay_RDC, TimeSpan delay_EXT, TimeSpan delay_LGPRS)
        {
            m_Settings.ConfigureDataObsoletion(enabled, delay_PWR, delay_RDC, delay_EXT, delay_LGPRS);
            LGPRSbroker.Instance.LGPRSsettingsMayHaveChanged();
        }
        #endregion

        #region LossOfPower
        /// <summary>
        /// The old enabled state is read first, so the statistics timestamp is set only when
        /// surveillance goes from off to on, not on every reconfigure. The loss-of-connection
        /// handler is then called directly with null arguments, so its check runs now with the new
        /// values.
        /// </summary>
        public void ConfigureLossOfPowerSurveillance(bool enabled, TimeSpan delay)
        {
            bool events = m_Settings.AlarmOptions.LossOfPowerSurveillanceEnabled;
            m_Settings.ConfigureDisconnectAlarms(enabled, delay);
            if (enabled && !events) StatisticsBroker.BusinessInstance.GetStatistics().TimeOfLastLossOfPowerSurveillanceEnable = DoubleTime.Now; 
            ReeferContainerBroker.Instance.m_LossOfConnectionTimer_Elapsed(this, null);
        }

        /// <summary>
        /// Both parameters default to false. SystemSettings.ConfigureSeaHarbourMode decides what
        /// they mean.
        /// </summary>
        public void ConfigureSeaHarbourMode(bool harbour = false, bool justToggle = false)
        {
            m_Settings.ConfigureSeaHarbourMode(harbour, justToggle);
        }

        #endregion

        #region WrongIDs
        public void ConfigureWrongIDsurveillance(bool enabled, TimeSpan delay)
        {
            m_Settings.ConfigureWrongIDalarms(enabled, delay);
        }
        #endregion

        #region LossOfPower_get
        /// <summary>
        /// suspended is taken from AlarmOptions.HarbourMode.
        /// </summary>
        public void GetLossOfPowerSurveillance(out bool enabled, out bool suspended)
        {
            enabled = m_Settings.AlarmOptions.LossOfPowerSurveillanceEnabled;
            suspended = m_Settings.AlarmOptions.HarbourMode;
        }
        #endregion

        #region Unacknowledged Command
        public void ConfigureCommandAlarms(bool enabled, TimeSpan maxDuration)
        {
            m_Settings.ConfigureCommandAlarms(enabled, maxDuration);
        }
        #endregion

        #region GMSsendingStops
        public void ConfigureGMSsendingStopsAlarm(bool enabled, int delay)
        {
            m_Settings.ConfigureGMSsendingStopsAlarm(enabled, delay);
        }

        #endregion

        #region Reefer AutoDelete
        public void ConfigureReeferAutoDelete(bool enabled, TimeSpan delay, bool disregardUnackedAlarms)
        {
            m_Settings.ConfigureReeferAutoDelete(enabled, delay, disregardUnackedAlarms);
        }
        #endregion

        #region ConfigureLoggingFileSettings
        /// <summary>
        /// An empty path skips folder creation and share setup and leaves bSuccess true. When the
        /// share step succeeds, RcEventLogBroker must first accept the log file move. Only then is
        /// the new folder set, logging reinitialised, the log folder checked and the settings
        /// written to file.
        /// </summary>
        public bool ConfigureLoggingFileSettings(string filePath, string notUsed, bool moveOldFiles, bool isShared, string shareName, string permittedWindowsUser, ref string errorText)
        {
            bool bSuccess = true;
            if (!filePath.Equals(string.Empty))
            {
                if (!Directory.Exists(filePath))
                    Directory.CreateDirectory(filePath);

                bSuccess = ShareHelper.ConfigureShare(filePath, isShared, shareName, "", permittedWindowsUser, out errorText);
            }
            if (bSuccess)
            {
                // possibly move log files first
                if (!RcEventLogBroker.MoveEventLogFiles(filePath, moveOldFiles))
                {
                    errorText = Translator.Translate("The previous selected move of log files has not completed.") + "\n" +
                                Translator.Translate("Please try again a little later.");
                    return false;
                }

                // ContainerLogFiles must hold the new folder before InitializeTemperatureLogging
                // runs, because that call comes right after.
                ContainerLogFiles.MoveFilesOnFolderChange = moveOldFiles;
                ContainerLogFiles.LogFileFolder = filePath;
                m_Settings.ConfigureTempLogFileData(filePath, isShared, shareName, permittedWindowsUser);    
                ReeferContainerBroker.Instance.InitializeTemperatureLogging();
                // Checks only the log folder. When only one folder is checked, a good result
                // leaves the timer period unchanged, and a bad one switches it to 3 seconds.
                CheckFolderAccess(false, true);
                PersistToFile();
            }
            return bSuccess;
        }
        #endregion

        #region ConfigureLogging
        /// <summary>
        /// Stores the temp log switches and reinitialises temperature logging, so they apply at
        /// once.
        /// </summary>
        public void ConfigureLogging(bool tempLogEnabled, int tempLogAutodeleteAge, int tempLogRecycleLimit)
        {
            m_Settings.ConfigureTempLog(tempLogEnabled, tempLogAutodeleteAge, tempLogRecycleLimit);
            ReeferContainerBroker.Instance.InitializeTemperatureLogging();
        }
        #endregion

        #region ConfigureTerminalServerSettings
        /// <summary>
        /// Replaces the whole terminal server settings object and pushes it to
        /// ReeferContainerBroker. Then it raises the planning-system change notification.
        /// </summary>
        public void ConfigureTerminalServerSettings(ITerminalServerSettings settings)
        {
            m_Settings.TerminalServerSettings = settings;
            ReeferContainerBroker.Instance.TerminalServer_SetSettings();
            m_Settings.OnPlanningSystemParamsChanged();
        }
        #endregion

        #region ConfigureSetpointAlarms
        /// <summary>
        /// After the rule changes, SetpointSupervisor evaluates every setpoint against the new
        /// delta.
        /// </summary>
        public void ConfigureSetpointAlarms(bool enable, double delta)
        {
            m_Settings.ConfigureSetpointAlarms(enable, delta);
            SetpointSupervisor.CheckAll();
        }
        #endregion

        #region ConfigureLoadDataFileSettings
        /// <summary>
        /// Unlike ConfigureLoggingFileSettings, this does not create the folder. On success it
        /// stores the import settings, checks the import folder, writes the settings to file and
        /// re-evaluates periodic loading. The planning-system change notification is raised whether
        /// or not the share step succeeded.
        /// </summary>
        public bool ConfigureLoadDataFileSettings(string filePath, string fileName, bool notUsed, bool isShared, string shareName, string permittedWindowsUser, ref string errorText)
        {
            bool bSuccess = true;
            if (!filePath.Equals(string.Empty))
            {
                bSuccess = ShareHelper.ConfigureShare(filePath, isShared, shareName, "", permittedWindowsUser, out errorText);
            }
            if (bSuccess)
            {
                m_Settings.ConfigureLoadDataFileData(filePath, fileName, isShared, shareName, permittedWindowsUser);
                // Checks only the import folder. The timer period changes as described at
                // ConfigureLoggingFileSettings.
                CheckFolderAccess(true, false);
                PersistToFile();
                ReeferContainerBroker.Instance.CheckPeriodicLoadSetting();
            }
            m_Settings.OnPlanningSystemParamsChanged();
            return bSuccess;
        }
        #endregion

        #region ConfigureLoadDataReadSettings
        /// <summary>
        /// Stores the import read rules. Then ReeferContainerBroker rechecks periodic loading
        /// before planning listeners are notified.
        /// </summary>
        public void ConfigureLoadDataReadSettings(bool active, LoadDataImportStrictnesses strictness, LoadDataImportLocationRequirements locationRequirement, LoadDataImportBadSetpointResults badSetpointResult, LoadDataImportErrorAlarmSettings importErrorAlarmSetting, bool enableTransferStopAlarm, int transferStopAlarmDelay)
        {
            m_Settings.ConfigureLoadDataReading(active, strictness, locationRequirement, badSetpointResult, importErrorAlarmSetting, enableTransferStopAlarm, transferStopAlarmDelay);
            ReeferContainerBroker.Instance.CheckPeriodicLoadSetting();
            m_Settings.OnPlanningSystemParamsChanged();
        }
        #endregion

        #region ConfigureValrerenDefinedUserSettings
        /// <summary>
        /// Stores the account and runs the Windows user check at once instead of waiting for the
        /// one-minute timer. If a check is already running, this call does no more.
        /// </summary>
        public void ConfigureValrerenDefinedUserSettings(string userName, string password)
        {
            m_Settings.ConfigureValrerenDefinedUser(userName, password);
            CheckWindowsUsers(this);
        }
        #endregion

        #region ConfigureGALDALORFileSettings
        /// <summary>
        /// Unlike the import and log variants, the share step runs even for an empty path. The
        /// settings are stored and persisted only when it succeeds.
        /// </summary>
        public bool ConfigureGALDALORFileSettings(string filePath, string notUsed, bool moveOldFiles, bool isShared, string shareName, string permittedWindowsUser, ref string errorText)
        {
            bool bSuccess = ShareHelper.ConfigureShare(filePath, isShared, shareName, "", permittedWindowsUser, out errorText);
            if (bSuccess)
            {
                m_Settings.ConfigureGALDALORExportFileSettings(filePath, isShared, shareName, permittedWindowsUser);
                PersistToFile();
            }
            return bSuccess;
        }

        /// <summary>
        /// Only switches the export flag. Folders and shares are not touched.
        /// </summary>
        public void ConfigureGALDALORExport(bool enableGALDALORExport)
        {
            m_Settings.ConfigureGALDALORExport(enableGALDALORExport);
        }

        /// <summary>
        /// Resetting the supervision counter to 0 restarts the fallback cycle in
        /// CheckFolderAccess(object). A file fetched here therefore delays the automatic generation
        /// by more than 70 minutes.
        /// </summary>
        public byte[] GenerateAndRetrieveGALDALORFileNow()
        {
            m_GMSpluginSupervisionCount = 0;

            return global::GlobalMonitoring.GALDALOR.GenerateGALDALORFile();
        }

        /// <summary>
        /// Confirms to GALDALOR that the file returned by GenerateAndRetrieveGALDALORFileNow was
        /// processed.
        /// </summary>
        public void RetrievedGALDALORFileHasBeenProcessedOK()
        {
            global::GlobalMonitoring.GALDALOR.GeneratedGMSfileHasBeenProcessedOK();
        }
        #endregion

        #region ConfigureGALDALORPlugInParams
        /// <summary>
        /// The argument order differs from the settings method: localFolderName moves to the front.
        /// </summary>
        public void ConfigureGALDALORPlugInParams(bool logToLocalFolder, bool deliverByEmail, bool deliverByWebService, string localFolderName, string receiverAddress, string webServerAddress)
        {
            m_Settings.ConfigureGALDALORPlugInParams(localFolderName, logToLocalFolder, deliverByEmail, deliverByWebService, receiverAddress, webServerAddress);
        }
        #endregion

        #region ConfigureMailServerParams
        /// <summary>
        /// SendTestEmail reads these stored values each time it builds a sender.
        /// </summary>
        public void ConfigureMailServerParams(string mailServerName, int mailServerPort, string mailSenderDomain, string mailUsername, string mailPassword, string mailDomain, bool mailUseSSL)
        {
            m_Settings.ConfigureMailServerParams(mailServerName, mailServerPort, mailSenderDomain, mailUsername, mailPassword, mailDomain, mailUseSSL);
        }
        #endregion

        #region ConfigureClock
        /// <summary>
        /// Passes the clock rules straight to the settings object.
        /// </summary>
        public void ConfigureClock(ClockConfigMainRule mainRule, ClockConfigControlOrigin whereToSet, bool warnIfLargeUTCchange, bool allowUTCSyncFromExternalSource, bool allowLMTSyncFromExternalSource, int largeUTCchangeLimit, ClockConfigLMTsetMethod howSetLMT, int advanceRetardStepSize)
        {
            m_Settings.ConfigureClock(mainRule, whereToSet, warnIfLargeUTCchange, allowUTCSyncFromExternalSource, allowLMTSyncFromExternalSource, largeUTCchangeLimit, howSetLMT, advanceRetardStepSize);
        }
        #endregion

        #region ConfigureSecurity
        /// <summary>
        /// This full overload also raises OnSecurityConfigParamsChange. The two-argument overload
        /// below only updates the log-out timer values and raises nothing.
        /// </summary>
        public void ConfigureSecurity(bool useUserAuthentication, bool usePasswords, bool bindToWindowsUser, bool logOutUserByTimer, int maxLogOutTime)
        {
            m_Settings.ConfigureSecurity(useUserAuthentication, usePasswords, bindToWindowsUser, logOutUserByTimer, maxLogOutTime);
            m_Settings.OnSecurityConfigParamsChange();
        }
        public void ConfigureSecurity(bool logOutUserByTimer, int actualLogOutTime)
        {
            m_Settings.ConfigureSecurity(logOutUserByTimer, actualLogOutTime);
        }
        #endregion

        #region GetNetworkInterfaces
        /// <summary>
        /// Collects every unicast address, IPv4 and IPv6 alike, of every non-loopback adapter as
        /// text, whether the adapter is up or not. An adapter with several addresses gives several
        /// entries.
        /// </summary>
        public string[] GetNetworkInterfaces()
        {
            var addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(i => i.GetIPProperties().UnicastAddresses, (i, ip) => ip.Address.ToString());

            return addresses.ToArray();
        }
        #endregion

        #region SetStressMode
        /// <summary>
        /// The flag is set before CheckStressMode runs, so that check sees the new value.
        /// </summary>
        public void SetStressMode(bool stressModeEnabled)
        {
            m_Settings.StressMode = stressModeEnabled;
            ReeferContainerBroker.Instance.CheckStressMode();            
        }
        #endregion

        #region BrowseFolder
        /// <summary>
        /// Returns null when startFolder does not exist or listing throws, for example when access
        /// is denied. Files is filled only when fileMask is not null, so a caller can list
        /// subfolders alone.
        /// </summary>
        public BrowseResult BrowseFolder(string startFolder, string fileMask)
        {
            BrowseResult l_Result = null;
            try
            {
                if (Directory.Exists(startFolder))
                {
                    l_Result = new BrowseResult();
                    l_Result.Folders = Directory.GetDirectories(startFolder);
                    if (fileMask != null)
                        l_Result.Files = Directory.GetFiles(startFolder, fileMask);
                }
            }
            catch (Exception)
            {
                l_Result = null;
            }
            return l_Result;
        }

        /// <summary>
        /// Returns false both when the folder already exists and when creation throws. A false
        /// result alone does not mean the folder is missing.
        /// </summary>
        public bool CreateServerFolder(string folderName)
        {
            bool success = false;
            if (!Directory.Exists(folderName))
            {
                try
                {
                    Directory.CreateDirectory(folderName);
                    success = true;
                }
                catch (Exception)
                {
                }
            }

            return success;
        }
        #endregion

        #region ConnectNetworkDrive
        /// <summary>
        /// Only the first character of driveLetter is used, so "X", "X:" and "X:\" all map X:. The
        /// mapping is persistent, saves the credentials and never prompts. ErrorText is "OK" on
        /// success and the exception message otherwise.
        /// </summary>
        public bool ConnectNetworkDrive(string driveLetter, string sharePath, string username, string password, out string ErrorText)
        {
            bool success = false;
            ErrorText = "OK";
            cNetworkDrive drive = new cNetworkDrive();
            drive.Force = true;
            drive.LocalDrive = driveLetter.Substring(0, 1) + ":";
            drive.Persistent = true;
            drive.PromptForCredentials = false;
            drive.SaveCredentials = true;
            drive.ShareName = sharePath;
            try
            {
                drive.MapDrive(username, password);
                success = true;
            }
            catch (Exception exc)
            {
                ErrorText = exc.Message;
            }
            return success;
        }
        #endregion

        #region DisconnectNetworkDrive
        /// <summary>
        /// Uses the same first-character rule as ConnectNetworkDrive. Returns true unless
        /// UnMapDrive throws.
        /// </summary>
        public bool DisconnectNetworkDrive(string driveLetter)
        {
            bool success = true;
            try
            {
                cNetworkDrive drive = new cNetworkDrive();
                drive.UnMapDrive(driveLetter.Substring(0, 1) + ":");
            }
            catch
            {
                success = false;
            }
            return success;
        }
        #endregion

        #region GetTotalDriveLetterList
        /// <summary>
        /// Builds text such as "C:|Fixed|READY": the two-character drive name, the DriveType name,
        /// and READY or NOT READY. For network drives it adds the mapped share name as a fourth
        /// field.
        /// </summary>
        private string BuildDriveString(DriveInfo di)
        {
            string result = "";
            cNetworkDrive drive = new cNetworkDrive();
            result+=di.Name.Substring(0,2);
            result += "|" + di.DriveType.ToString();
            if (di.IsReady)
                result += "|READY";
            else
                result += "|NOT READY";
            if (di.DriveType == DriveType.Network)
                result += "|" + drive.GetMappedShareName(di.Name);
            return result;
        }

        /// <summary>
        /// Returns exactly 26 entries, A: to Z: in order, each as pipe-separated text. A drive in
        /// the persisted network list wins even if Windows does not see it now. Otherwise a drive
        /// Windows reports is described by BuildDriveString. Any other letter is RESERVED for A:,
        /// B: and C: and VACANT for the rest, so an unused M: gives "M:|VACANT".
        /// </summary>
        public string[] GetTotalDriveLetterList()
        {
            // Populate the answer list with all available drive letters
            List<string> driveLetters =  new List<string>(){"A:","B:","C:","D:","E:","F:","G:","H:","I:","J:","K:","L:","M:","N:","O:","P:","Q:","R:","S:","T:","U:","V:","W:","X:","Y:","Z:"};
            
            // first get mapped drives (not too long a list normally so do first)
            DriveInfo[] l_Drives = DriveInfo.GetDrives();
            // Keyed by the two-character name, so C:\ becomes C:, matching the entries in
            // driveLetters.
            Dictionary<string,DriveInfo> driveDictionary = new Dictionary<string,DriveInfo>();
            foreach (DriveInfo di in l_Drives)
                driveDictionary.Add(di.Name.Substring(0,2), di );

            // Convert the  list to an array
            string[] fileDriveList = new string[driveLetters.Count];

            // now populate the list 
            for (int linx = 0; linx < driveLetters.Count; linx++ )
            {
                // get info from persisted network drive list - must have a $ to display user & password
                cNetworkDrive drive = cNetworkDrive.GetPersistedDrive(driveLetters[linx].Substring(0, 2));
                if (drive != null)
                {
                    // not to be seen as the drive may or may not be ready but sure is configured
                    string ready = "NOT READY";
                    if (driveDictionary.ContainsKey(driveLetters[linx].Substring(0, 2)))
                        if (driveDictionary[driveLetters[linx].Substring(0, 2)].IsReady)
                            ready = "READY";
                    // Persisted drives are always reported as Network, with their stored share
                    // name. User name and password are added as fifth and sixth fields only when a
                    // user name is stored.
                    string answerString = drive.LocalDrive + "|" + DriveType.Network.ToString() + "|" + ready + "|" + drive.ShareName;
                    if (!String.IsNullOrEmpty(drive.UserName))
                        answerString += "|" + drive.UserName + "|" + drive.Password;
                    fileDriveList[linx] = answerString;
                    continue;
                }
                else
                {
                    // not persisted but system knows about it
                    if (driveDictionary.ContainsKey(driveLetters[linx]))
                    {
                        fileDriveList[linx] = BuildDriveString(driveDictionary[driveLetters[linx]]);
                        continue;
                    }
                    else
                    { 
                        // Indexes 0 to 2 are A:, B: and C:.
                        if (linx < 3)
                             fileDriveList[linx] = driveLetters[linx] + "|RESERVED";
                        else
                        {
                            fileDriveList[linx] = driveLetters[linx] + "|VACANT";
                        }
                    }
                }
            }
            return fileDriveList;  
        }
        #endregion 

        #region GetDomainList - used to populate GUI
        /// <summary>
        /// Delegates to DomainCollector and passes both flags through unchanged.
        /// </summary>
        public string[] GetDomainList(bool includeIPs, bool examineExistingConnections)
        {
            return DomainCollector.GetDomainProposals(includeIPs, examineExistingConnections);
        }

        #endregion

        #region SetValrerenDefinedUser
        /// <summary>
        /// Compares the request with the account already recorded in the settings. An empty
        /// userName deletes that account and returns Deleted. The same name (ignoring case) with
        /// the same password returns AlreadyPresent without touching Windows. The same name with a
        /// new password resets the password and returns PasswordChangedOK. A different name deletes
        /// the old account first and returns ChangedOK. With no recorded account the result is
        /// CreateOK, and any failing Windows step returns Error.
        /// </summary>
        public SetValrerenDefinedUserResults SetValrerenDefinedUser(string userName, string password, ref string errorText)
        {
            SetValrerenDefinedUserResults results = SetValrerenDefinedUserResults.CreateOK;

            //Do we already have a user specified by Valreren
            if (m_Settings.ValrerenDefinedUser != null && !string.IsNullOrEmpty(m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName))
            {
                if (string.IsNullOrEmpty(userName))
                {
                    // We want to remove the existing user
                    if (!DeleteMainPCuser(m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName, m_Settings.ValrerenDefinedUser.ValrerenDefinedUserPasswordDecrypted, ref errorText))
                        return SetValrerenDefinedUserResults.Error;

                    ConfigureValrerenDefinedUserSettings(string.Empty, string.Empty);
                    return SetValrerenDefinedUserResults.Deleted;
                }

                //UserName is the same, so no need to recreate
                if (m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName.ToUpper().Equals(userName.ToUpper()))
                {
                    if (m_Settings.ValrerenDefinedUser.ValrerenDefinedUserPasswordDecrypted.Equals(password))
                        return SetValrerenDefinedUserResults.AlreadyPresent;

                    results = SetValrerenDefinedUserResults.PasswordChangedOK;
                }
                else //Delete the original user - so we can set the new below
                {
                    if (!DeleteMainPCuser(m_Settings.ValrerenDefinedUser.ValrerenDefinedUserName, m_Settings.ValrerenDefinedUser.ValrerenDefinedUserPasswordDecrypted, ref errorText))
                        return SetValrerenDefinedUserResults.Error;

                    results = SetValrerenDefinedUserResults.ChangedOK;
                }
            }


            // SetMainPCuser either creates the account or, when it already exists in the group,
            // only resets its password. This covers both the new account and the password change.
            // The settings are updated only after Windows succeeds.
            bool ok = SetMainPCuser(userName, password, ref errorText);
            if (ok)
                ConfigureValrerenDefinedUserSettings(userName, password);   
            else
                results = SetValrerenDefinedUserResults.Error;

            return results;

        }
        #endregion

        #region SetMainPCuser
        /// <summary>
        /// Gets the principal context and group from ShareHelper. If that step fails, returns false
        /// with ShareHelper's errorText. A new account gets the password, name and description,
        /// cannot change its own password and never expires; it is saved, added to the group, and
        /// the group is saved. An account already in the group only gets its password reset.
        /// Exceptions become false, with their message in errorText.
        /// </summary>
        private bool SetMainPCuser(string userName, string password, ref string errorText)
        {
            try
            {
                PrincipalContext principalContext;
                GroupPrincipal groupPrincipal;
                if (!ShareHelper.GetContextAndGroupPrincipal(false, false, out principalContext, out groupPrincipal, ref errorText))
                    return false;

                UserPrincipal alreadyUser = GetExistingUser(groupPrincipal, userName);

                if (alreadyUser == null)
                {
                    UserPrincipal userPrincipal = new UserPrincipal(principalContext);
                    userPrincipal.SetPassword(password);
                    userPrincipal.DisplayName = userName;
                    userPrincipal.Name = userName;
                    userPrincipal.Description = "This user account is used for automatic file transfer purposes";
                    userPrincipal.UserCannotChangePassword = true;
                    userPrincipal.PasswordNeverExpires = true;
                    userPrincipal.Save();

                    groupPrincipal.Members.Add(userPrincipal);
                    groupPrincipal.Save();
                }
                else
                {
                    //Change the password of an already created user
                    alreadyUser.SetPassword(password);
                    alreadyUser.Save();
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches only the group's members, matching the name exactly and with case, so an
        /// account outside the group or in another case is not found. A null group gives null.
        /// </summary>
        private UserPrincipal GetExistingUser(GroupPrincipal group, string userName)
        {
            if (group == null)
                return null;

            foreach (Principal p in @group.Members)
                if (p.Name.Equals(userName))
                    return p as UserPrincipal;
            return null;
        }

        /// <summary>
        /// An account that cannot be found counts as success. The account is removed from the group
        /// and the group saved before the account itself is deleted.
        /// </summary>
        private bool DeleteMainPCuser(string userName, string password, ref string errorText)
        {
            try
            {
                PrincipalContext principalContext;
                GroupPrincipal groupPrincipal;
                if (!ShareHelper.GetContextAndGroupPrincipal(false, false, out principalContext, out groupPrincipal, ref errorText))
                    return false;

                UserPrincipal alreadyUser = GetExistingUser(groupPrincipal, userName);
                if (alreadyUser == null)
                    return true; //There is nothing to delete, so we are done

                groupPrincipal.Members.Remove(alreadyUser);
                groupPrincipal.Save();

                alreadyUser.Delete();
            }
            catch (Exception e)
            {
                errorText = e.Message;
                return false;
            }
            return true;
        }
        #endregion

        #region GetShareInfoForFolder
        /// <summary>
        /// Returns false when the folder does not exist, is not on a fixed drive, or the list of
        /// main PC Windows users cannot be read. Otherwise it returns true, and isShared tells
        /// whether some share's path equals folderPath. For a matching share it fills shareName and
        /// sets windowsUser to the first trustee in the share's access list who is one of those
        /// users, or to an empty string.
        /// </summary>
        public bool GetShareInfoForFolder(string folderPath, ref bool isShared, ref string shareName, ref string windowsUser)
        {
            if (!Directory.Exists(folderPath))
                return false;

            string drive = Path.GetPathRoot(Path.GetFullPath(folderPath));
            DriveInfo logDataDriveInfo = new DriveInfo(drive);
            if (logDataDriveInfo.DriveType != DriveType.Fixed)
                return false;

            // Lists every share on the machine through Win32Share.
            IList<Win32Share> listOfAllShares = Win32Share.GetAllShares();
            // Both sides are lowercased and compared as whole strings without any path
            // normalisation, so the folder text must match the share path apart from letter case.
            string comparePathName = folderPath.ToLower();
            foreach (Win32Share share in listOfAllShares)
                if (share.Path.ToLower() == comparePathName)
                {
                    isShared = true;
                    shareName = share.Name;

                    string errorText = string.Empty;
                    List<string> windowsUsers = GetMainPcWindowsUsers(ref errorText);
                    if (windowsUsers == null)
                        return false;

                    string machineName = Environment.MachineName;
                    ConnectionOptions cOptions = new ConnectionOptions();
                    cOptions.Impersonation = ImpersonationLevel.Impersonate;
                    cOptions.EnablePrivileges = true;
                    // Opens a local WMI connection with impersonation and privileges enabled.
                    // Every share's security setting is then queried, and the entry with the
                    // share's name is used.
                    ManagementScope mScope = new ManagementScope("\\\\" + machineName + "\\root\\cimv2", cOptions);
                    mScope.Connect();

                    ObjectQuery ObjectQuery = new ObjectQuery("SELECT * FROM Win32_LogicalShareSecuritySetting");


                    ManagementObjectSearcher mSearcher = new ManagementObjectSearcher(mScope, ObjectQuery);

                    ManagementObjectCollection mObjectCollection = mSearcher.Get();


                    foreach (ManagementObject mObject in mObjectCollection)
                    {
                        if (mObject["Name"].Equals(share.Name))
                        {
                            InvokeMethodOptions iMethodOptions = new InvokeMethodOptions();
                            // GetSecurityDescriptor returns the descriptor in its Descriptor out
                            // parameter. Its DACL holds the access entries whose trustees are
                            // checked below.
                            ManagementBaseObject outParams = mObject.InvokeMethod("GetSecurityDescriptor",
                                                                                  (ManagementBaseObject)null, iMethodOptions);

                            ManagementBaseObject outPut = outParams["Descriptor"] as ManagementBaseObject;

                            if (null != outPut)
                            {
                                ManagementBaseObject[] acelist = outPut["DACL"] as ManagementBaseObject[];
                                foreach (ManagementBaseObject a in acelist)
                                {
                                    ManagementBaseObject trustee = a["Trustee"] as ManagementBaseObject;
                                    string name = (string)trustee["Name"];

                                    // Skip empty names
                                    if (string.IsNullOrEmpty(name))
                                        continue;

                                    // Skip non-user security principiles
                                    foreach (string permittedUser in windowsUsers)
                                        if (name.Equals(permittedUser))
                                        {
                                            // The first match in DACL order wins.
                                            windowsUser = name;
                                            return true;
                                        }
                                }
                            }
                        }
                    }
                    // The share exists, but no trustee in its list is a main PC Windows user.
                    windowsUser = "";
                    return true;
                }
            // No share matches, so shareName and windowsUser keep the values the caller passed in.
            isShared = false;
            return true;
        }

        /// <summary>
        /// If ShareHelper cannot produce the list, the Windows user check runs once. If another
        /// thread is already running it, this thread waits for that run by taking and releasing the
        /// same lock. The list is then read once more and may still be null.
        /// </summary>
        public List<string> GetMainPcWindowsUsers(ref string errorText)
        {
            List<string> usernames = ShareHelper.GetMainPcWindowsUsers(ref errorText);
            if (usernames == null)
            {
                //We should not end in a situation where nobody is qualified to do anything...
                if (Monitor.TryEnter(m_CheckingWindowsUsersSync))
                {
                    Monitor.Exit(m_CheckingWindowsUsersSync);
                    CheckWindowsUsers(this);
                }
                else
                    lock (m_CheckingWindowsUsersSync) {}

                usernames = ShareHelper.GetMainPcWindowsUsers(ref errorText);
            }

            return usernames;
        }

        #endregion

        #region ReadyForUse
        /// <summary>
        /// Runs ProbeDrive asynchronously and waits at most maxTimeToWait. If the probe finishes in
        /// time, its result and message are returned. Otherwise the result is false and the message
        /// names the first two characters of the path, so Z:\Import gives Z:. A probe that times
        /// out keeps running, and its later result is discarded.
        /// </summary>
        public bool ReadyForUse(string folderPath, bool needReadPermission, bool needWritePermission, TimeSpan maxTimeToWait, out string errorText)
        {
            bool bResult = false;
            errorText = "OK";

            // The delegate is stored in ProbingParams so that ProbeDriveEnd can call EndInvoke on
            // the same delegate that started the call.
            ParameterizedThreadStart pts = new ParameterizedThreadStart(ProbeDrive);
            // Populate the class with parameters and details on how to call back
            ProbingParams pParams = new ProbingParams
                    {
                       ProbingPath = folderPath,
                       NeedReadPermission = needReadPermission,
                       NeedWritePermission = needWritePermission,
                       ProbingResult = false,
                       Completed = false,
                       ErrorText = errorText,
                       ProbingDelegate = pts
                   };
            
            // start the process and retrieve an async handle
            IAsyncResult iar = pts.BeginInvoke(pParams, ProbeDriveEnd, pParams);
            // wait for the thing to complete - but no longer than timeout
            bool bOK = iar.AsyncWaitHandle.WaitOne(maxTimeToWait);
            // The wait handle is signalled only when the probe has returned, so ProbingResult and
            // ErrorText are final here.
            if (bOK)
            {
                bResult = pParams.ProbingResult;
                errorText = pParams.ErrorText;
            }
            else
            {
                errorText = "Network drive "+folderPath.Substring(0,2)+" seems to be offline.";
            }

            return bResult;         
        }

        /// <summary>
        /// Completion callback. EndInvoke on the starting delegate finishes the asynchronous call.
        /// </summary>
        private void ProbeDriveEnd(IAsyncResult ar)
        {
            (ar.AsyncState as ProbingParams).ProbingDelegate.EndInvoke(ar);
        }

        /// <summary>
        /// Carries the request into ProbeDrive and the result back out. ReadyForUse reads
        /// ProbingResult and ErrorText only after the wait handle is signalled.
        /// </summary>
        private class ProbingParams
        {
            public string ProbingPath
            { get; set; }

            public bool NeedReadPermission
            { get; set; }

            public bool NeedWritePermission
            { get; set; }

            public bool ProbingResult
            { get; set; }

            public bool Completed
            { get; set; }

            public string ErrorText
            { get; set; }

            public ParameterizedThreadStart ProbingDelegate
            { get; set; }
        }

        /// <summary>
        /// Succeeds only if every requested check passes. The drive must be ready; a read check
        /// lists the folder's files; a write check creates and removes a test file and a test
        /// subfolder. Each failure stores its own message and skips the later checks.
        /// </summary>
        private void ProbeDrive(object pParams)
        {
            ProbingParams proParams = pParams as ProbingParams;

            proParams.ProbingResult = false;
            proParams.ErrorText = "OK";
            bool bResult = true;
            try
            {
                // drive must exist and be ready
                if (bResult)
                {
                    // DriveInfo is built from the probed path. A drive that is not ready gets a
                    // network or a local message, using the first two characters of the path.
                    DriveInfo tempDrive = new DriveInfo(proParams.ProbingPath);

                    if (!tempDrive.IsReady)
                    {
                        if (tempDrive.DriveType == DriveType.Network)
                            proParams.ErrorText = "Network drive " + proParams.ProbingPath.Substring(0, 2) + " is not accessable.";
                        else
                            proParams.ErrorText = "Drive " + proParams.ProbingPath.Substring(0, 2) + " is not ready.";
                        bResult = false;
                    }
                }
                // check we can do as we are asked - i.e. read from a folder
                if (bResult && proParams.NeedReadPermission)
                {
                    try
                    {
                        // first shouldn't take to long to load from ethernet
                        if (!Directory.Exists(proParams.ProbingPath))
                            throw new DirectoryNotFoundException("The specified folder \"" + proParams.ProbingPath + "\" does not exist");
                        // Listing the files forces a real access, so missing read rights show up
                        // here as UnauthorizedAccessException.
                        string[] allFiles = Directory.GetFiles(proParams.ProbingPath);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        proParams.ErrorText = "The specified folder does not exist.";
                        bResult = false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        proParams.ErrorText = "Access denied: You have no read permission to this folder.";
                        bResult = false;
                    }
                    catch (Exception exc)
                    {
                        proParams.ErrorText = exc.GetType().ToString() + ": " + exc.Message;
                        bResult = false;
                    }
                }
                if (bResult && proParams.NeedWritePermission)
                {
                    try
                    {
                        // Build test file (first deleting if still there from earlier unfinished test
                        string testFilePath = Path.Combine(proParams.ProbingPath, "DeleteMe.txt");
                        string testDirPath = Path.Combine(proParams.ProbingPath, "DeleteMe");

                        // Leftovers from an interrupted earlier probe are removed first, the
                        // folder together with its contents.
                        if (File.Exists(testFilePath))
                            File.Delete(testFilePath);
                        if (Directory.Exists(testDirPath))
                            Directory.Delete(testDirPath, true);

                        // Creating and removing both a file and a folder shows that file writes
                        // and subfolder creation are both allowed.
                        File.WriteAllText(testFilePath, "This is a test file that can safely be deleted");
                        File.Delete(testFilePath);

                        Directory.CreateDirectory(testDirPath);
                        Directory.Delete(testDirPath);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        proParams.ErrorText = "The specified folder does not exist.";
                        bResult = false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        proParams.ErrorText = "Access denied: You have no write permission to this folder.";
                        bResult = false;
                    }
                    catch (Exception exc)
                    {
                        proParams.ErrorText = exc.GetType().ToString() + ": " + exc.Message;
                        bResult = false;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any other failure, including one from DriveInfo, reports the exception type,
                // message and stack trace.
                bResult = false;
                proParams.ErrorText = exc.GetType().ToString() + ": " + exc.Message + "\n\n" + exc.StackTrace;
            }
            proParams.ProbingResult = bResult;
             
            return;
        }


        /// <summary>
        /// Held for each whole folder check. The timer callback skips its run while another check
        /// holds it.
        /// </summary>
        private object m_CheckingDrivesSync = new object();
        /// <summary>
        /// Guards CheckWindowsUsers. GetMainPcWindowsUsers also uses it to wait for a check that is
        /// already running.
        /// </summary>
        private object m_CheckingWindowsUsersSync = new object();

        /// <summary>
        /// Receives only changes of folder state, not every check.
        /// </summary>
        private TextLog m_Log = new TextLog("NetworkDrives");

        /// <summary>
        /// Checks the selected folders, updates the settings alarms for the import and log folders,
        /// and adjusts the timer. A folder that is inactive in the settings counts as OK and clears
        /// its alarm. A remap of the persisted network drive is tried only when both folders are
        /// checked, the folder has never been OK since start, and this is the tenth call.
        /// </summary>
        private void CheckFolderAccess(bool CheckLoadData, bool CheckContainerLogFiles)
        {
            // Counts every call, from the timer and from the Configure methods alike, and is reset
            // after the tenth. So the remap attempt comes on every tenth call, about every 30
            // seconds at the 3 second period.
            ++EveryNNtimes;

            // When the timer callback already holds this lock, the same thread enters again
            // without blocking, since Monitor locks are reentrant for their owner.
            lock (m_CheckingDrivesSync)
            {
                try
                {
                    bool allOk = true;
                    bool probeIfNecessary = CheckLoadData && CheckContainerLogFiles;
                    string note = "OK";
                    if (CheckLoadData)
                    {
                        bool ok;
                        if (m_Settings.LoadDataParams.Active)
                        {
                            // Checks read access only and waits up to one minute.
                            ok = ReadyForUse(                                            
                                m_Settings.LoadDataParams.FilePath,
                                true, false,
                                new TimeSpan(0, 1, 0), out note);
                            if (ok) EverOK_LoadData = true;
                            if (!ok)
                            {
                                if (probeIfNecessary && !EverOK_LoadData && EveryNNtimes == 10)
                                {
                                    try
                                    {
                                        // The persisted drive is looked up by the first two
                                        // characters of the path, so Z:\Import gives Z:.
                                        // MapDriveAtStart is followed by one more probe.
                                        cNetworkDrive drive = cNetworkDrive.GetPersistedDrive(m_Settings.LoadDataParams.FilePath.Substring(0, 2));
                                        if (drive != null)
                                        {
                                            drive.MapDriveAtStart();
                                            ok = ReadyForUse(
                                               m_Settings.LoadDataParams.FilePath,
                                               true, false,
                                               new TimeSpan(0, 1, 0), out note);
                                        }
                                    }
                                    catch { ok = false; }
                                }
                                if (!ok) allOk = false;
                            }
                        }
                        else ok = true; // Inactive is the same as being all right

                        // The alarm is raised while the folder fails and cleared once it passes.
                        AlarmBroker.BusinessInstance.UpdateAlarm(
                            AlarmGroupEnum.Settings,
                            (int)AlarmSettingsTags.Type_ImportFolder,
                            m_Settings,
                            !ok, AlarmCreator.AlarmOriginator_System_Internal, "");
                        // Logs only when the state changes. LastOK starts false, so the first good
                        // check is logged and a failure at start is not.
                        if (ok != LastOK_LoadData)
                            m_Log.WriteToLog("LoadData: (" + m_Settings.LoadDataParams.FilePath + "): " + note, false, LogLevel.Log);
                        LastOK_LoadData = ok;
                    }
                    if (CheckContainerLogFiles)
                    {
                        bool ok;
                        if (m_Settings.TempLogParams.TempLogEnabled)
                        {
                            // The log folder must be both readable and writable.
                            ok = ReadyForUse(
                                m_Settings.TempLogParams.TempLogStoreFolder,
                                true, true,
                                new TimeSpan(0, 1, 0), out note);
                            if (ok) EverOK_ContainerLogFiles = true;
                            if (!ok)                                
                                if(probeIfNecessary && !EverOK_ContainerLogFiles && EveryNNtimes == 10)
                                {
                                    try
                                    {
                                        cNetworkDrive drive = cNetworkDrive.GetPersistedDrive(m_Settings.TempLogParams.TempLogStoreFolder.Substring(0, 2));
                                        if (drive != null)
                                        {
                                           drive.MapDriveAtStart();
                                           ok = ReadyForUse(
                                              m_Settings.TempLogParams.TempLogStoreFolder,
                                              true, true,
                                              new TimeSpan(0, 1, 0), out note);
                                        }
                                    }
                                    catch { ok = false; }
                                }
                            if (!ok) allOk=false;
                        }
                        else ok = true; // Inactive is the same as being all right

                        AlarmBroker.BusinessInstance.UpdateAlarm(
                            AlarmGroupEnum.Settings,
                            (int)AlarmSettingsTags.Type_LogFolder,
                            m_Settings,
                            !ok, AlarmCreator.AlarmOriginator_System_Internal, "");
                        if (ok != LastOK_ContainerLogFiles)
                            m_Log.WriteToLog("ContainerLogFiles: (" + m_Settings.TempLogParams.TempLogStoreFolder + "): " + note, false, LogLevel.Log);
                        LastOK_ContainerLogFiles = ok;
                    }
                    // Only a check of both folders may slow the timer back to 5 minutes. Any
                    // failure speeds it up to a 3 second period.
                    if(allOk)
                    {
                        if(probeIfNecessary)    // not testing swop on and off 
                            m_FolderSupervisionTimer.Change(300000,300000);  // fairly check interval - 5 minutes
                    }
                    else
                       m_FolderSupervisionTimer.Change(3000,3000);  // fast check interval - 3 seconds  
                    
                }
                catch (Exception)
                {
                    // Any failure in the checks, the alarms or the timer change is swallowed, so
                    // the timer keeps running.
                    Debug.WriteLine("CheckFolderAccess FAILED!");
                }
            }
            // The reset happens outside the lock, after the tenth call has had its chance to
            // remap.
            if (EveryNNtimes >= 10) EveryNNtimes = 0;
        }

        /// <summary>
        /// Set once the folder has passed. After that, failures never trigger the remap attempt.
        /// </summary>
        private bool EverOK_LoadData = false;
        private bool EverOK_ContainerLogFiles = false;

        private bool LastOK_GALDALOR = false;
        private bool LastOK_LoadData = false;
        private bool LastOK_ContainerLogFiles = false;
        private int EveryNNtimes = 0;

        /// <summary>
        /// State of the fallback GALDALOR generation: 0 starts the timing, 1 waits 70 minutes, 2
        /// generates now, 3 waits 5 minutes before generating again.
        /// </summary>
        private int m_GMSpluginSupervisionCount = 0;
        private DateTime m_GMSpluginSupervisionTime = DateTime.UtcNow;

        /// <summary>
        /// Timer callback. The folder check is skipped while another check holds the lock. The
        /// GALDALOR state then moves at most one step per tick. If no file has been fetched through
        /// GenerateAndRetrieveGALDALORFileNow for more than 70 minutes, the server generates and
        /// acknowledges a file itself, and repeats this every time more than 5 minutes pass. Each
        /// step waits for a tick, so real delays are longer than 70 and 5 minutes.
        /// </summary>
        private void CheckFolderAccess(object state)
        {
            if (Monitor.TryEnter(m_CheckingDrivesSync))
            {
                // Assume both directions are of interest 
                CheckFolderAccess(true, true);


                Monitor.Exit(m_CheckingDrivesSync);
            }

            // GALDALOR plugin surveillance
            if (m_GMSpluginSupervisionCount == 0)
            {
                m_GMSpluginSupervisionTime = DateTime.UtcNow;
                m_GMSpluginSupervisionCount = 1;
            }
            else if (m_GMSpluginSupervisionCount == 1)
            {
                System.TimeSpan noOfMinutes = DateTime.UtcNow.Subtract(m_GMSpluginSupervisionTime);
                if (noOfMinutes.TotalMinutes > 70.0)
                    m_GMSpluginSupervisionCount = 2;
            }
            else if (m_GMSpluginSupervisionCount == 2)
            {
                // make up a fictive buyer of the forgotten file
                global::GlobalMonitoring.GALDALOR.GenerateGALDALORFile();
                // A short pause between generating the file and acknowledging it.
                Thread.Sleep(20);
                global::GlobalMonitoring.GALDALOR.GeneratedGMSfileHasBeenProcessedOK();

                m_GMSpluginSupervisionTime = DateTime.UtcNow;
                m_GMSpluginSupervisionCount = 3;
            }
            else
            {                
                System.TimeSpan noOfMinutes = DateTime.UtcNow.Subtract(m_GMSpluginSupervisionTime);
                if (noOfMinutes.TotalMinutes > 5.0)
                    m_GMSpluginSupervisionCount = 2;
            }
        }

        /// <summary>
        /// Runs ShareHelper.CheckMainPcWindowsUsers unless a check is already running, in which
        /// case it returns at once.
        /// </summary>
        private void CheckWindowsUsers(object state)
        {
            if (Monitor.TryEnter(m_CheckingWindowsUsersSync))
            {
                try
                {
                    ShareHelper.CheckMainPcWindowsUsers();
                }
                catch (FileNotFoundException ex)
                {
                    // Windows account management (System.DirectoryServices.AccountManagement) is
                    // missing where the server runs on Mono; the timer thread must not die of it.
                    TextLog.WriteErrorLog("Windows users cannot be checked here: " + ex.Message);
                }
                finally
                {
                    Monitor.Exit(m_CheckingWindowsUsersSync);
                }
            }
        }

        #endregion
        #endregion

        #region Command tasks
        /// <summary>
        /// Starts an asynchronous backup and returns the handle that PollActionState takes. A
        /// second request is refused while a worker exists. The selected chunk numbers are cast to
        /// AllDefinedChunks, and the zip is written into a new random folder under the temp path.
        /// The zip's path is kept for the retrieval methods.
        /// </summary>
        public override CommandResult PerformCommand(CommandRequest commandRequest)
        {
            // m_BackupWorker is cleared when a backup completes, so a finished backup does not
            // block a new one.
            if (m_CurrentCommand != Guid.Empty && m_BackupWorker != null)
                return new CommandResult(Guid.Empty, CommandStatus.Failed, "A back up operation is already onging. Try again later.");
            m_CurrentCommand = Guid.NewGuid();
            // The requester is kept for the completion event and cleared there.
            m_who = commandRequest.Requester;

            // Log start of backup to event log
            RcGeneralEvent remevent = new RcGeneralEvent(RcUserActionIDs.AUA_PartnerDataConfiguration, "", "", "", Guid.Empty,
                "Backup operation started", "", m_who);
            RcEventLogBroker.GetInstance().RcSubmitEvent(remevent);

            string anAsyncFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            m_BackupWorker = new JalvaNor(false);
            m_BackupWorker.Progress += m_BackupWorker_Progress;
            m_BackupWorker.BackupCompleted += m_BackupWorker_BackupCompleted;

            // get a list of selected chunks and convert to a list of AllDefinedChunks
            List<Int32> ChunksSelectedForBackup = (commandRequest.Params as BackupCommandParams).IncludedChunks;
            // An empty or missing selection detaches the handlers and drops the worker before
            // failing, so the next request is not refused.
            if (ChunksSelectedForBackup == null || ChunksSelectedForBackup.Count == 0)
            {
                m_BackupWorker.Progress -= m_BackupWorker_Progress;
                m_BackupWorker.BackupCompleted -= m_BackupWorker_BackupCompleted;
                m_BackupWorker = null;
                return new CommandResult(Guid.Empty, CommandStatus.Failed, "No chunks selected.");                
            }
            List<AllDefinedChunks> beingBackedUp = new List<AllDefinedChunks>();
            foreach (int chunk in ChunksSelectedForBackup)
            {
                AllDefinedChunks wanted = (AllDefinedChunks)chunk;
                beingBackedUp.Add(wanted);
            }
            

            // The handlers were attached before this call, so the worker's progress and completion
            // are not missed.
            m_LatestBackupFile = m_BackupWorker.CreateBackupAsync(beingBackedUp, anAsyncFolder);

            return new CommandResult(m_CurrentCommand, CommandStatus.Running, "");
        }
 
        // Backup complete
        void m_BackupWorker_BackupCompleted(object sender, EventArgs e)
        {
            // The handlers are detached first, so this worker no longer updates the progress
            // fields.
            m_BackupWorker.Progress -= m_BackupWorker_Progress;
            m_BackupWorker.BackupCompleted -= m_BackupWorker_BackupCompleted;

            // Log end of backup to event log
            string finalMsg = "Backup operation completed successfully.";
            // On failure, the whole temp folder of the backup file is deleted and the path
            // cleared, so GetLatestBackup and the fragment methods find nothing to return. The
            // exception message becomes the failure text that polling reports.
            if (m_BackupWorker.LastException != null)
            {
                m_ErrorMsg = m_BackupWorker.LastException.Message;
                 // don't leave a file behind
                 try
                 {
                     System.IO.Directory.Delete(Path.GetDirectoryName(m_LatestBackupFile), true);
                 }
                 catch { }
                 m_LatestBackupFile = "";  // don't have a good file
                 finalMsg = "Backup operation failed.";
            }
            else
            {
                m_ErrorMsg = "Success";
            }
 
            // Clearing the worker marks the backup as finished for PollActionState and the
            // retrieval methods, and lets the next PerformCommand start.
            m_BackupWorker = null;

            RcGeneralEvent remevent = new RcGeneralEvent(RcUserActionIDs.AUA_PartnerDataConfiguration, "", "", "", Guid.Empty,
                finalMsg, "", m_who);
            RcEventLogBroker.GetInstance().RcSubmitEvent(remevent);
            m_who = "";
        }

        /// <summary>
        /// Stores the latest progress values, which PollActionState reports.
        /// </summary>
        void m_BackupWorker_Progress(object sender, BUProgressEventArgs e)
        {
            m_CurrentAction = e.Message;
            m_CurrentFile = e.CurrentFile;
            m_PercentCompleted = e.PercentCompleted;
        }

        private string m_who;

        private JalvaNor m_BackupWorker = null;

        /// <summary>
        /// Holds "Success" after a good backup and the failure message otherwise. PollActionState
        /// reads it.
        /// </summary>
        private string m_ErrorMsg = "";

        /// <summary>
        /// Full path of the zip from the last backup. It is emptied after a failure or once the
        /// file has been fully retrieved.
        /// </summary>
        private string m_LatestBackupFile = "";

        private string m_CurrentFile = "";
        private int m_PercentCompleted = 0;
        private string m_CurrentAction = "";

        /// <summary>
        /// Handle of the last started backup. It stays set after completion so that PollActionState
        /// can still report the outcome.
        /// </summary>
        private Guid m_CurrentCommand = Guid.Empty;
        public object ActionLock = "Lock";

        /// <summary>
        /// A handle other than the last one gives NotStarted. While the worker runs, the result
        /// carries the current file name, the percent done and the action text. After completion
        /// the result is Completed when m_ErrorMsg is "Success", and Failed with that message
        /// otherwise.
        /// </summary>
        public override CommandResult PollActionState(Guid commandHandle)
        {
            CommandResult result = null;
            if (commandHandle != m_CurrentCommand)
                result = new CommandResult(commandHandle, CommandStatus.NotStarted, "Unknown command");
            else
                if (m_BackupWorker != null)
                    result = new CommandResult(m_CurrentCommand, CommandStatus.Running, Path.GetFileName(m_CurrentFile), m_PercentCompleted, m_CurrentAction);

            if (result != null)
                return result;

            if (m_ErrorMsg == "Success")
                result = new CommandResult(m_CurrentCommand, CommandStatus.Completed, "", m_PercentCompleted, "Success");
            else
                result = new CommandResult(m_CurrentCommand, CommandStatus.Failed, m_ErrorMsg, m_PercentCompleted, "Failed");

            return result;
        }

        /// <summary>
        /// Asks the worker to cancel and reports Canceled at once, without waiting for the worker.
        /// </summary>
        public override CommandResult CancelCommand(Guid commandHandle)
        {
            m_BackupWorker.Cancel("Canceled by user");
            return new CommandResult(commandHandle, CommandStatus.Canceled, "Canceled by user");

        }

        /// <summary>
        /// Works only after the backup has finished and while a path is kept. It reads the whole
        /// zip into memory, then deletes its temp folder and clears the path, so a second call
        /// returns null.
        /// </summary>
        public byte[] GetLatestBackup(out string zipFileName)
        {
            byte[] zipFile = null;
            zipFileName = "";

            // when Action has returned Success or Failed call this to get result
            if (m_BackupWorker == null && m_LatestBackupFile != "")
            {
                zipFileName = System.IO.Path.GetFileName(m_LatestBackupFile);
                if (File.Exists(m_LatestBackupFile))
                {
                    zipFile = File.ReadAllBytes(m_LatestBackupFile);
                }

                // cleanup
                Directory.Delete(Path.GetDirectoryName(m_LatestBackupFile), true);
                m_LatestBackupFile = "";
            }

            return zipFile;
        }

        /// <summary>
        /// Reports the size without deleting anything, so a client can follow it with
        /// GetFragmentOfLatestBackup calls. A size of 0 and an empty name mean nothing is
        /// available.
        /// </summary>
        public long GetSizeOfLatestBackup(out string zipFileName)
        {
            long size = 0;
            zipFileName = "";

            if (m_BackupWorker == null && m_LatestBackupFile != "")
            {
                if (File.Exists(m_LatestBackupFile))
                {
                    zipFileName = System.IO.Path.GetFileName(m_LatestBackupFile);

                    // Create an instance of FileInfo
                    FileInfo fi = new FileInfo(m_LatestBackupFile);

                    // Get the file size in bytes
                    size = fi.Length;
                }
            }

            return size;
        }

        /// <summary>
        /// Returns up to noOfBytesWanted bytes starting at startPosition, trimmed when fewer bytes
        /// remain. If the file ends right after the returned bytes, the temp folder is deleted and
        /// the path cleared. Example: a 2500 byte file read in 1000 byte steps returns 1000, 1000
        /// and then 500 bytes, and the third call removes the file.
        /// </summary>
        public byte[] GetFragmentOfLatestBackup(long startPosition, long noOfBytesWanted)
        {
            byte[] zipFrag = null;
            bool callerHasReadItAll = false;


            if (File.Exists(m_LatestBackupFile))
            {
                using (FileStream fs = File.OpenRead(m_LatestBackupFile))
                {
                    fs.Seek(startPosition, SeekOrigin.Begin);
                    byte[] buffer = new byte[noOfBytesWanted];
                    int bytesRead = fs.Read(buffer, 0, (int)noOfBytesWanted);
                    if (bytesRead < noOfBytesWanted)
                    {
                        byte[] clean = new byte[bytesRead];
                        Array.Copy(buffer, clean, bytesRead);
                        buffer = clean;
                    }
                    zipFrag = buffer;

                    // Reading one more byte shows whether the caller has reached the end: -1 means
                    // nothing is left.
                    int test = fs.ReadByte();
                    callerHasReadItAll = test == -1;
                }
                // cleanup
                if (callerHasReadItAll)
                {
                    Directory.Delete(Path.GetDirectoryName(m_LatestBackupFile), true);
                    m_LatestBackupFile = "";
                }
            }

            return zipFrag;
        }
        #endregion

        #region Subclass references for usage from other assemblies
        /// <summary>
        /// Gives other assemblies the concrete settings object.
        /// </summary>
        public Settings.SystemSettings Settings
        {
            get { return m_Settings; }
        }
        #endregion

        #region Other functions
        /// <summary>
        /// Passes straight through to the settings object.
        /// </summary>
        public bool bSeaMode
        {
            get { return m_Settings.bSeaMode; }
            set { m_Settings.bSeaMode = value; }
        }

        /// <summary>
        /// Prevent the propagation of changes across the system. This should be used VERY sparingly. 
        /// e.g. during testing where clean onward propagation is not guaranteed.
        /// </summary>
        public void GloballySuspendPropagation()
        {
            PropagateBrokerChangesInterceptor.Instance.GloballySuspendUpdating();
        }
        /// <summary>
        /// Re-enable the propagation of changes across the system that was previously globally suspended.
        /// </summary>
        public void GloballyResumePropagation()
        {
            PropagateBrokerChangesInterceptor.Instance.GloballyResumeUpdating();
        }
        #endregion

        #region Action stuff
        /// <summary>
        /// Built in InitActions. It holds the action configuration and runs it.
        /// </summary>
        private ActionsPerformer m_ActionPerformer;

        /// <summary>
        /// Loads the action configuration from the application data folder with the Config suffix.
        /// It binds the configuration to the digital and analog IO broker and to the mail server
        /// parameters current at that moment.
        /// </summary>
        private void InitActions(bool unitTesting)
        {
            ActionsGeneralCommon ActionsGeneral = new ActionsGeneralCommon(GetActionConfigFolder(), c_ActionConfigFilenameSuffix, unitTesting);

            IDigitalAndAnalogIOBrokerBusiness ioInterface = DigitalAndAnalogIOBroker.Instance;
            m_ActionPerformer = new ActionsPerformer(ActionsGeneral, ioInterface, m_Settings.MailServerParams);
        }

        private string GetActionConfigFolder()
        {
            return GetThisApplicationsDataFolder();
        }

        public ActionsGeneralCommon GetActionsGeneral()
        {
            return m_ActionPerformer.ActionsConfig;
        }

        /// <summary>
        /// Replaces the configuration and saves it to the same folder and suffix it is loaded from.
        /// Always returns true.
        /// </summary>
        public bool SetActionsGeneral(ActionsGeneralCommon changedObject)
        {
            m_ActionPerformer.ActionsConfig = changedObject;
            //persist
            m_ActionPerformer.ActionsConfig.SaveActionsGeneral(GetActionConfigFolder(), c_ActionConfigFilenameSuffix, true);
            return true;
        }

        // event
        public event EventHandler<SetActionOperandEventArgs> ActionOperandNeeded;

        /// <summary>
        /// The operand handler is attached only for this run and removed afterwards. Repeated calls
        /// therefore never stack handlers, and operand requests are answered only during
        /// evaluation.
        /// </summary>
        public void EvaluateAndExecuteActions()
        {
            m_ActionPerformer.OperandNeeded += ActionPerformer_OperandNeeded;
            m_ActionPerformer.EvaluateAndExecute();
            m_ActionPerformer.OperandNeeded -= ActionPerformer_OperandNeeded;
        }

        /// <summary>
        /// Answers three operands here: the hospital name ("DEMO" in demo mode), the fixed program
        /// name, and the demo flag (demo mode or the OptionDemo option). Any other operand goes to
        /// ActionOperandNeeded subscribers; with none, the value is left as it is.
        /// </summary>
        private void ActionPerformer_OperandNeeded(object sender, SetActionOperandEventArgs e)
        {
            if (e.m_OperandName.Equals(ActionTags.OperandHospitalName.ToString()))
            {
                if (StatisticsBroker.ClientInstance.DemoMode)
                    e.Value = "DEMO";
                else
                    e.Value = GetString(ConfigStrings.HospitalName);
            }
            else if (e.m_OperandName.Equals(ActionTags.OperandProgramName.ToString()))
            {
                e.Value = "VALREREN";
            }
            else if (e.m_OperandName.Equals(ActionTags.OperandIsDemo.ToString()))
            {
                if (StatisticsBroker.ClientInstance.DemoMode)
                    e.Value = true;
                else
                    e.Value = OptionEnabled(ConfigOptions.OptionDemo);
            }
            else if (ActionOperandNeeded != null)
                ActionOperandNeeded(sender, e);
        }
        #endregion


        #region SendTestEmail
        /// <summary>
        /// Builds a sender from the mail server settings stored at the time of the call and returns
        /// the text that SendEmailMessage returns.
        /// </summary>
        public string SendTestEmail(string mailFrom, string mailTo, string subject, string body)
        {
            Emailsender messageSender = new Emailsender(m_Settings.MailServerParams.MailServerName, m_Settings.MailServerParams.MailUseSSL, m_Settings.MailServerParams.MailUsername, m_Settings.MailServerParams.MailPassword, m_Settings.MailServerParams.MailDomain, m_Settings.MailServerParams.MailServerPort);
            MailMessage mail = new MailMessage(mailFrom, mailTo, subject, body);

            return messageSender.SendEmailMessage(mail);
        }
        #endregion

        #region User accounts
        private UserAuthenticationServer m_UAserver = null;

        /// <summary>
        /// Created on first use. The demo mode flag is read at that moment and kept for the
        /// server's whole lifetime.
        /// </summary>
        private UserAuthenticationServer UAserver
        {
            get
            {
                if(m_UAserver == null)
                    m_UAserver = new UserAuthenticationServer(FileServerBroker.ClientInstance, RcEventLogBroker.GetInstance(), StatisticsBroker.ClientInstance.DemoMode);
                return m_UAserver;
            }
        }

        public UserAccountExtractList GetUserAccountExtracts()
        {
            return UAserver.GetUserAccountExtracts();
        }

        /// <summary>
        /// Fetches the account list and the role list in two separate calls.
        /// </summary>
        public void GetUserAccountsAndRoles(out UserAccountList userAccountList, out UserRoleList userRoleList)
        {
            userAccountList = UAserver.GetUserAccountList();
            userRoleList = UAserver.GetUserRoleList();
        }

        /// <summary>
        /// OnUserAccountsChange is raised only when the change succeeded. The role and delete
        /// methods below follow the same pattern.
        /// </summary>
        public bool CreateOrEditUser(string userID, string password, string userRoleName, string userName, string userDescription)
        {
            bool success = (UAserver.CreateOrEditUser(userID, password, userRoleName, userName, userDescription));
            if (success)
                m_Settings.OnUserAccountsChange();
            return success;
        }

        public bool CreateOrEditUserRole(int roleID, string roleName, string roleDescription, PermissionNode permissions)
        {
            bool success = (UAserver.CreateOrEditUserRole(roleID, roleName, roleDescription, permissions));
            if (success)
                m_Settings.OnUserAccountsChange();
            return success;
        }

        public PermissionNode GetOriginalPermissionNode()
        {
            return UAserver.GetOriginalPermissionNode();
        }

        /// <summary>
        /// notFound and userInUse come from the authentication server and explain a false result.
        /// </summary>
        public bool DeleteUser(string userID, out bool notFound, out bool userInUse)
        {
            bool success = (UAserver.DeleteUser(userID, out notFound, out userInUse));
            if (success)
                m_Settings.OnUserAccountsChange();
            return success;
        }

        public bool DeleteRole(int roleID, out bool notFound, out bool roleInUse)
        {
            bool success = (UAserver.DeleteRole(roleID, out notFound, out roleInUse));
            if (success)
                m_Settings.OnUserAccountsChange();
            return success;
        }
        #endregion

    }
}
