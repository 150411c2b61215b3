/*
 * Declares the contract for a broker over ISystemSettings objects. Besides the broker, command,
 * action-monitor, browsing and user-authentication contracts it inherits, it gathers setters for
 * alarm, logging, load-data, export, mail, clock, security and terminal-server settings, and typed
 * lookups of config options, strings and flags. A backup can be fetched whole or in pieces: read
 * its size first, then ask for fragments by offset. The interface itself holds no state.
 */
using System;
using Valreren.Business.IBroker;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using ContainerPlanModel;
using ALVITIA.Valreren6.Business.LoadData;


namespace Valreren.Framework.Business.IBroker
{
    #region interface ISystemSettingsBroker

    public interface ISystemSettingsBroker :
		Valreren.Framework.Business.IBroker.IBroker<Valreren.Framework.Business.Interfaces.ISystemSettings>,
		Valreren.Utilities.ICommandable,
		Valreren.Domain.TechnicalServices.ActionsGeneral.IActionGeneralMonitor,
		Valreren.Business.IBroker.IBrowsable,
		Valreren.Foundation.UserAuthenticationCommon.IUserAuthenticationMonitor
    {
  		/// <summary>
  		/// Write-only, so this interface gives callers no way to read the mode back.
  		/// </summary>
  		bool bSeaMode { set; }

        /// <summary>
        /// The whole four-pole configuration goes in one call; each time limit is a TimeSpan,
        /// placed next to the bool that enables the matching alarm.
        /// </summary>
        void					ConfigureFourPoleSettings(	bool cutOffOutOfRangeAlarmWhileTimerIsRunning,
                                                            TimeSpan timeFromAllSignalsOffToDisconnected,
                                                            TimeSpan cutOffTimeAfterPlugIn,
                                                            TimeSpan cutOffTimeAfterDefrost,
                                                            bool enableDefrostingTooLongAlarm,
                                                            TimeSpan defrostingTooLongTimeLimit,
                                                            bool enableFMMOfflineAlarm,
                                                            TimeSpan FMMOfflineAlarmDelay);

        /// <summary>
        /// Only delay_RDC is an int rather than a TimeSpan, so this signature does not fix its
        /// unit; the other three delays are durations.
        /// </summary>
        void                    ConfigureDataObsoletion(bool enabled, TimeSpan delay_PWR, int delay_RDC, 
                                                            TimeSpan delay_EXT, TimeSpan delay_LGPRS);
        void                    ConfigureLossOfPowerSurveillance(bool enabled, TimeSpan delay);
        /// <summary>
        /// Both parameters default to false, so a bare ConfigureSeaHarbourMode() call passes
        /// harbour = false and justToggle = false.
        /// </summary>
        void                    ConfigureSeaHarbourMode(bool harbour = false, bool justToggle = false);
        void                    ConfigureWrongIDsurveillance(bool enabled, TimeSpan delay);
		/// <summary>
		/// Returns two flags through out parameters rather than a return value; as out requires,
		/// the implementation assigns both before it returns.
		/// </summary>
		void					GetLossOfPowerSurveillance(out bool enabled, out bool suspended);
		void					ConfigureReeferAutoDelete(bool enabled, TimeSpan delay, bool disregardUnackedAlarms);
        /// <summary>
        /// errorText is ref, so the caller must initialise it before the call, and the
        /// implementation may replace it as well as returning the bool. The parameter named notUsed
        /// still has to be supplied.
        /// </summary>
        bool                    ConfigureLoggingFileSettings(string filePath, string notUsed, bool moveOldFiles,
                                                                bool isShared, string shareName, string permittedWindowsUser,
                                                            ref string errorText);
		void					ConfigureLogging(bool tempLogEnabled, int tempLogAutodeleteAge, int tempLogRecycleLimit);
        /// <summary>
        /// Same shape as ConfigureLoggingFileSettings, but the second parameter is a file name and
        /// the unused parameter is a bool.
        /// </summary>
        bool                    ConfigureLoadDataFileSettings(string filePath, string fileName, bool notUsed, bool isShared,
                                                                string shareName, string permittedWindowsUser,
                                                                ref string errorText);
        void                    ConfigureLoadDataReadSettings(bool active,
                                LoadDataImportStrictnesses strictness, 
                                LoadDataImportLocationRequirements locationRequirement, 
                                LoadDataImportBadSetpointResults badSetpointResult,
                                LoadDataImportErrorAlarmSettings importErrorAlarmSetting,
                                bool enableTransferStopAlarm, int transferStopAlarmDelay);
        void                    ConfigureValrerenDefinedUserSettings(string userName, string password);
        void                    ConfigureTerminalServerSettings(Valreren.Business.Interfaces.ITerminalServerSettings settings);

        /// <summary>
        /// Each lookup has two overloads; the second also hands back bFound through an out
        /// parameter, which the single-argument form does not give the caller.
        /// </summary>
        bool OptionEnabled(Valreren.Utilities.ConfigOptions anOption);
        bool OptionEnabled(Valreren.Utilities.ConfigOptions anOption, out bool bFound);
        string GetString(Valreren.Utilities.ConfigStrings aString);
        string GetString(Valreren.Utilities.ConfigStrings aString, out bool bFound);
        bool GetFlag(Valreren.Utilities.ConfigFlags aFlag);
        bool GetFlag(Valreren.Utilities.ConfigFlags aFlag, out bool bFound);
		/// <summary>
		/// Both limits can be read and written, unlike bSeaMode.
		/// </summary>
		int MaxNumberOfMonitors { set; get; }
		int MaxNumberOfReefers { set; get; }

		void ConfigureSetpointAlarms(bool enable, double delta);
		void ConfigureCommandAlarms(bool enabled, TimeSpan maxDuration);

		void ConfigureGMSsendingStopsAlarm(bool enabled, int delay);
		/// <summary>
		/// Same parameter layout as ConfigureLoggingFileSettings, including the ref errorText that
		/// must be initialised before the call.
		/// </summary>
		bool ConfigureGALDALORFileSettings(string filePath, string notUsed, bool moveOldFiles,
                                                                bool isShared, string shareName, string permittedWindowsUser,
													  ref string errorText);
        void ConfigureGALDALORExport(bool enableGALDALORExport);
        void ConfigureGALDALORPlugInParams(bool logToLocalFolder, bool deliverByEmail, bool deliverByWebService,
                            string localFolderName, string receiverAddress, string webServerAddress);
        void ConfigureMailServerParams(string mailServerName, int mailServerPort,
                                string mailSenderDomain, string mailUsername,
                                        string mailPassword, string mailDomain, bool mailUseSSL);
		/// <summary>
		/// Pairs with RetrievedGALDALORFileHasBeenProcessedOK, which the caller invokes once the
		/// returned bytes are handled.
		/// </summary>
		byte[] GenerateAndRetrieveGALDALORFileNow();
		void RetrievedGALDALORFileHasBeenProcessedOK();

        void ConfigureClock(ClockConfigMainRule mainRule,
                            ClockConfigControlOrigin whereToSet,
                            bool warnIfLargeUTCchange,
                            bool allowUTCSyncFromExternalSource,
                            bool allowLMTSyncFromExternalSource,
                            int largeUTCchangeLimit,
                            ClockConfigLMTsetMethod howSetLMT,
                            int advanceRetardStepSize);
        /// <summary>
        /// Two overloads: this one takes the full security policy, and the two-argument one below
        /// takes only the timer-logout flag and a time, so argument count picks the overload.
        /// </summary>
        void ConfigureSecurity(bool useUserAuthentication, bool usePasswords,
                                                        bool bindToWindowsUser, 
                                                    bool logOutUserByTimer, int maxLogOutTime);
        void ConfigureSecurity(bool logOutUserByTimer, int actualLogOutTime);


        /// <summary>
        /// Returns the whole backup in one array and its name through zipFileName. The
        /// size-and-fragment pair below lets a caller read it in pieces: a 10,000,000-byte backup
        /// can be fetched in ten calls with startPosition 0, 1,000,000, and so on, each with
        /// noOfBytesWanted 1,000,000.
        /// </summary>
        byte[] GetLatestBackup(out string zipFileName);
        long GetSizeOfLatestBackup(out string zipFileName);
        byte[] GetFragmentOfLatestBackup(long startPosition, long noOfBytesWanted);

        /// <summary>
        /// Neither call takes an argument, so callers must pair suspend with resume themselves.
        /// </summary>
        void GloballySuspendPropagation();
        void GloballyResumePropagation();

        string[] GetNetworkInterfaces();

        void SetStressMode(bool stressModeEnabled);

        string SendTestEmail(string mailFrom, string mailTo, string subject, string body);
    }
    #endregion
}
    //interface ISystemSettingsBroker
