/*
 * Holds serializable settings objects for export, mail server, plug-in logging, clock and security
 * configuration. Each class marks its public properties as data members so a data contract
 * serializer can carry them. Each offers SetDefaultValues to fill a known starting state, plus one
 * or more Configure overloads that set groups of properties at once. Most defaults are applied by
 * calling the class's own Configure method, so defaults and setters stay in step. Only
 * SecurityConfigParams keeps rules between calls: a license flag blocks later changes to most
 * security fields, and the actual logout time is kept within the stored maximum.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace Valreren.Business.Settings
{
    #region GALDALORExportParams

    /// <summary>
    /// Settings for exporting files to a folder, optionally shared under a name for one Windows
    /// user. The enable flag is set apart from the location settings, so either can be changed
    /// alone.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GALDALORExportParams : Valreren.Framework.Business.Interfaces.IGMSExportParams
    {
        #region Constructor

        public GALDALORExportParams() { }

        #endregion

        [DataMember]
        public bool IsShared {get;set;}

        [DataMember]
        public string ShareName { get; set; }

        [DataMember]
        public string PermittedWindowsUser { get; set; }

        [DataMember]
        public string GALDALORExportFileFolder { get; set; }

        [DataMember]
        public bool GALDALORExportEnabled { get; set; }

        /// <summary>
        /// Defaults: export on, no share, empty share name and user, and files written under
        /// C:\GALDALORLogIF.
        /// </summary>
        public void SetDefaultValues()
        {
            this.Configure(true, false, "", "", @"C:\GALDALORLogIF");
        }

        /// <summary>
        /// Changes only the enable flag, leaving share and folder settings as they were.
        /// </summary>
        public void Configure(
            bool galdalorExportEnabled)
        {
            this.GALDALORExportEnabled = galdalorExportEnabled;
        }

        /// <summary>
        /// Sets the share and folder settings without touching the enable flag. Values are stored
        /// as given, with no check for empty strings or null.
        /// </summary>
        public void Configure(
            bool isShared,
            string shareName,
            string permittedUser,
            string galdalorExportFolder)
        {
            this.IsShared = isShared;
            this.ShareName = shareName;
            this.PermittedWindowsUser = permittedUser;
            this.GALDALORExportFileFolder = galdalorExportFolder;
        }

        public void Configure(
            bool galdalorExportEnabled,
            bool isShared,
            string shareName,
            string permittedUser,
            string galdalorExportFolder)
        {
            // The two overloads write disjoint properties, so together they set all five and their
            // order has no effect.
            this.Configure(galdalorExportEnabled);
            this.Configure(isShared, shareName, permittedUser, galdalorExportFolder);
        }
    }

    #endregion

    #region MailServerParams

    /// <summary>
    /// Connection and credential settings for a mail server, filled either by SetDefaultValues or
    /// by one Configure call.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MailServerParams : Valreren.Framework.Business.Interfaces.IMailServerParams
    {
        #region Constructor

        public MailServerParams() { }

        #endregion

        #region Properties

        [DataMember]
        public string MailServerName { get; set; }

        [DataMember]
        public int MailServerPort { get; set; }

        [DataMember]
        public string MailSenderDomain { get; set; }

        [DataMember]
        public string MailUsername { get; set; }

        [DataMember]
        public string MailPassword { get; set; }

        [DataMember]
        public string MailDomain { get; set; }

        [DataMember]
        public bool MailUseSSL { get; set; }

        #endregion

        /// <summary>
        /// Leaves server, domains and credentials empty with SSL off; port 25 is the standard SMTP
        /// port.
        /// </summary>
        public void SetDefaultValues()
        {
            MailServerName = "";
            MailServerPort = 25;
            MailSenderDomain = "";
            MailUsername = "";
            MailPassword = "";
            MailDomain = "";
            MailUseSSL = false;
        }

        /// <summary>
        /// Overwrites all seven properties at once, and the port is stored as given.
        /// </summary>
        public void Configure(
            string serverName,
            int serverPort,
            string senderDomain,
            string username,
            string password,
            string mailDomain,
            bool mailUseSSL)
        {
            this.MailServerName = serverName;
            this.MailServerPort = serverPort;
            this.MailSenderDomain = senderDomain;
            this.MailUsername = username;
            this.MailPassword = password;
            this.MailDomain = mailDomain;
            this.MailUseSSL = mailUseSSL;
        }
    }

    #endregion

    #region GALDALORPlugInParams

    /// <summary>
    /// Settings for how often log, event and VALREREN log data are handled, and by which routes:
    /// local folder, email or web service. The three route flags are independent, so any mix can be
    /// on.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GALDALORPlugInParams : Valreren.Framework.Business.Interfaces.IGMSPlugInParams
    {

        #region Constructor

        public GALDALORPlugInParams() { }

        #endregion

        #region Properties

        [DataMember]
        public int SendLogDataInterval_Minutes { get; set; }

        [DataMember]
        public int SendEventDataInterval_Minutes { get; set; }

        [DataMember]
        public int VALRERENLogInterval_Minutes { get; set; }

        [DataMember]
        public bool LogToLocalFolder { get; set; }

        [DataMember]
        public bool SendLogsByEmail { get; set; }

        [DataMember]
        public bool SendLogsByWebService { get; set; }

        [DataMember]
        public string LocalFolderPath { get; set; }

        [DataMember]
        public string WebServiceAddress { get; set; }

        [DataMember]
        public string MailReceiverAddress { get; set; }

        #endregion

        /// <summary>
        /// Defaults: log data every 1 minute, event data every 2 minutes, the VALREREN log every 60
        /// minutes. Only local-folder logging is on, and all paths and addresses are empty.
        /// </summary>
        public void SetDefaultValues()
        {
            this.Configure(1, 2, 60,
                true, false, false,
                "", "", "");
        }

        /// <summary>
        /// Sets all nine properties in parameter order. Intervals are stored as given in minutes,
        /// with no check for zero or negative values.
        /// </summary>
        public void Configure(
            int sendLogDataInterval_Minutes,
            int sendEventDataInterval_Minutes,
            int valrerenLogInterval_Minutes,
            bool logToLocalFolder,
            bool sendLogsByEmail,
            bool sendLogsByWebService,
            string localFolderPath,
            string webServiceAddress,
            string mailReceiverAddress)
        {
            this.SendLogDataInterval_Minutes = sendLogDataInterval_Minutes;
            this.SendEventDataInterval_Minutes = sendEventDataInterval_Minutes;
            this.VALRERENLogInterval_Minutes = valrerenLogInterval_Minutes;
            this.LogToLocalFolder = logToLocalFolder;
            this.SendLogsByEmail = sendLogsByEmail;
            this.SendLogsByWebService = sendLogsByWebService;
            this.LocalFolderPath = localFolderPath;
            this.WebServiceAddress = webServiceAddress;
            this.MailReceiverAddress = mailReceiverAddress;
        }
    }

    #endregion

    #region ClockConfigParams

    /// <summary>
    /// Clock control settings: which source rules the clock, where it is set from, when a UTC
    /// change counts as large, and how LMT is set. Whether the instance is for a terminal decides
    /// only its defaults.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ClockConfigParams : Valreren.Framework.Business.Interfaces.IClockConfigParams
    {

        #region Constructor

        /// <summary>
        /// Not a data member, so a data contract serializer does not carry it. Only
        /// SetDefaultValues reads it. The parameterless constructor leaves it false, which gives
        /// the server defaults.
        /// </summary>
        private bool m_isTerminal = false;

        public ClockConfigParams() { }

        public ClockConfigParams(bool isTerminal)
        {
            m_isTerminal = isTerminal;
        }

        #endregion

        #region Properties

        [DataMember]
        public Valreren.Framework.Business.Interfaces.ClockConfigMainRule MainRule { get; set; }

        [DataMember]
        public Valreren.Framework.Business.Interfaces.ClockConfigControlOrigin WhereToSet { get; set; }

        [DataMember]
        public bool WarnIfLargeUTCchange { get; set; }

        [DataMember]
        public bool AllowUTCSyncFromExternalSource { get; set; }

        [DataMember]
        public bool AllowLMTSyncFromExternalSource { get; set; }

        [DataMember]
        public int LargeUTCchangeLimit { get; set; }

        [DataMember]
        public Valreren.Framework.Business.Interfaces.ClockConfigLMTsetMethod HowSetLMT { get; set; }

        [DataMember]
        public int AdvanceRetardStepSize { get; set; }

        #endregion

        /// <summary>
        /// Both branches warn on large UTC changes with limit 60 and step size 60, and both forbid
        /// external UTC and LMT sync. They differ in the main rule and the LMT method: a terminal
        /// uses ExternalSyncSource with Internal, a server uses ValrerenSystemTime with Manual.
        /// </summary>
        public void SetDefaultValues()
        {
            if (m_isTerminal)
                this.ConfigureClock(
                    Framework.Business.Interfaces.ClockConfigMainRule.ExternalSyncSource,
                    Framework.Business.Interfaces.ClockConfigControlOrigin.Manual,
                    true, false, false, 60,
                    Framework.Business.Interfaces.ClockConfigLMTsetMethod.Internal,
                    60);
            else
                this.ConfigureClock(
                    Framework.Business.Interfaces.ClockConfigMainRule.ValrerenSystemTime,
                    Framework.Business.Interfaces.ClockConfigControlOrigin.Manual,
                    true, false, false, 60,
                    Framework.Business.Interfaces.ClockConfigLMTsetMethod.Manual,
                    60);
        }

        /// <summary>
        /// Overwrites all eight clock properties. SetDefaultValues passes positional arguments, so
        /// reordering these parameters would silently change the defaults.
        /// </summary>
        public void ConfigureClock(
            Valreren.Framework.Business.Interfaces.ClockConfigMainRule mainRule,
            Valreren.Framework.Business.Interfaces.ClockConfigControlOrigin whereToSet,
            bool warnIfLargeUTCchange,
            bool allowUTCSyncFromExternalSource,
            bool allowLMTSyncFromExternalSource,
            int largeUTCchangeLimit,
            Valreren.Framework.Business.Interfaces.ClockConfigLMTsetMethod howSetLMT,
            int advanceRetardStepSize)
        {
            this.MainRule = mainRule;
            this.WhereToSet = whereToSet;
            this.WarnIfLargeUTCchange = warnIfLargeUTCchange;
            this.AllowUTCSyncFromExternalSource = allowUTCSyncFromExternalSource;
            this.AllowLMTSyncFromExternalSource = allowLMTSyncFromExternalSource;
            this.LargeUTCchangeLimit = largeUTCchangeLimit;
            this.HowSetLMT = howSetLMT;
            this.AdvanceRetardStepSize = advanceRetardStepSize;
        }
    }

    #endregion

    #region SecurityConfigParams

    /// <summary>
    /// Security settings whose behaviour depends on DecidedByLicense. Once it is true, the shorter
    /// ConfigureSecurity overloads can no longer change the authentication, password, Windows
    /// binding or timer settings, and only ActualLogOutTime stays adjustable.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SecurityConfigParams : 
        Valreren.Framework.Business.Interfaces.ISecurityConfigParams
    {

        public SecurityConfigParams() { }

        #region Properties

        [DataMember]
        public bool DecidedByLicense { get; set; }

        [DataMember]
        public bool UseUserAuthentication { get; set; }

        [DataMember]
        public bool UsePasswords { get; set; }

        [DataMember]
        public bool BindToWindowsUser { get; set; }

        [DataMember]
        public bool LogOutUserByTimer { get; set; }

        [DataMember]
        public int MaxLogOutTime { get; set; }

        [DataMember]
        public int ActualLogOutTime { get; set; }

        [DataMember]
        public string UserAdmPassword { get; set; }

        #endregion

        /// <summary>
        /// The first call sets DecidedByLicense to false, so the second call is not blocked. It
        /// sets LogOutUserByTimer to true again, and because 1 is above 0 and within the maximum of
        /// 15, ActualLogOutTime becomes 1.
        /// </summary>
        public void SetDefaultValues()
        {
            this.ConfigureSecurity(false,
                true, true, false, true, 15, "<USER_ADM_PASSWORD>");
            this.ConfigureSecurity(true, 1);
        }

        /// <summary>
        /// The only overload that sets DecidedByLicense and UserAdmPassword, and it applies every
        /// argument whatever the current license flag is. It leaves ActualLogOutTime as it was,
        /// even when the new maximum is below it.
        /// </summary>
        public void ConfigureSecurity(
            bool decidedByLicense,
            bool useUserAuthentication,
            bool usePasswords,
            bool bindToWindowsUser,
            bool logOutUserByTimer,
            int maxLogOutTime,
            string userAdmPassword)
        {
            DecidedByLicense = decidedByLicense;
            UseUserAuthentication = useUserAuthentication;
            UsePasswords = usePasswords;
            BindToWindowsUser = bindToWindowsUser;
            LogOutUserByTimer = logOutUserByTimer;
            MaxLogOutTime = maxLogOutTime;
            UserAdmPassword = userAdmPassword;
        }

        public void ConfigureSecurity(
            bool useUserAuthentication,
            bool usePasswords,
            bool bindToWindowsUser,
            bool logOutUserByTimer,
            int maxLogOutTime)
        {
            // When the license decides, none of the five fields change, MaxLogOutTime included.
            if (DecidedByLicense)
                return;

            UseUserAuthentication = useUserAuthentication;
            UsePasswords = usePasswords;
            BindToWindowsUser = bindToWindowsUser;
            LogOutUserByTimer = logOutUserByTimer;
            MaxLogOutTime = maxLogOutTime;
        }

        public void ConfigureSecurity(bool logOutUserByTimer, int actualLogOutTime)
        {
            // The timer flag follows the same license rule as the five-argument overload.
            if (!DecidedByLicense)
                LogOutUserByTimer = logOutUserByTimer;

            // The time is applied whatever the license flag is, but only within 1..MaxLogOutTime;
            // otherwise the old value stays. With MaxLogOutTime 15, 20 and 0 are ignored and 10 is
            // kept.
            if (actualLogOutTime > 0 
                && actualLogOutTime <= MaxLogOutTime)
                ActualLogOutTime = actualLogOutTime;
        }
    }

    #endregion
}
