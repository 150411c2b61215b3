/*
 * Defines the serializable settings groups (user credentials, temporary logging, data obsoletion,
 * alarms, four-pole timings and cleanup), each implementing a matching interface from
 * Valreren.Framework.Business.Interfaces. Under data contract serialization only the members
 * marked DataMember are written and read. Every class has a SetDefaultValues method that fills it
 * through its own Configure-style methods with fixed values, so defaults and later reconfiguration
 * take the same path. Most classes override Equals to compare their settings field by field, so
 * two separately built settings objects can be checked for equality.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Valreren.Business.Settings
{
    // ----------------------------------
    [Serializable]
    [DataContract]
    public class ValrerenDefinedUser : Valreren.Framework.Business.Interfaces.IValrerenDefinedUser
    {
        private string m_ValrerenDefinedUserPassword; // NOT serialized - decrypted only in memory, when needed...

        [DataMember]  
        public string ValrerenDefinedUserName { get; set; }

        
        /// <summary>
        /// The serializer reads this getter and writes it to the setter, so the stored form is the
        /// Encrypt output and a loaded value is turned back into plain text by Decrypt. The round
        /// trip works only if Decrypt reverses Encrypt.
        /// </summary>
        [DataMember]
        public string ValrerenDefinedUserPassword
        {
            get { return Foundation.UserAuthenticationCommon.UserAccount.Encrypt(m_ValrerenDefinedUserPassword); } // return encrypted version

            set { m_ValrerenDefinedUserPassword = Foundation.UserAuthenticationCommon.UserAccount.Decrypt(value); } // store decrypted string in memory
        }

        /// <summary>
        /// Reads and writes the plain text directly, bypassing Encrypt and Decrypt. Callers that
        /// already hold a plain password must use this, not ValrerenDefinedUserPassword.
        /// </summary>
        public string ValrerenDefinedUserPasswordDecrypted
        {
            get { return m_ValrerenDefinedUserPassword; }
            set { m_ValrerenDefinedUserPassword = value; }
        }

        /// <summary>
        /// Sets an empty user name and an empty plain password through Configure.
        /// </summary>
        public void SetDefaultValues() 
        {
            Configure("", "");
        }
        /// <summary>
        /// The password goes to the plain-text property, so it is stored as given and not passed
        /// through Decrypt.
        /// </summary>
        public void Configure(string userName, string password)
        {
            ValrerenDefinedUserName = userName;
            ValrerenDefinedUserPasswordDecrypted = password;
        }

        public override bool Equals(object obj)
        {
            ValrerenDefinedUser other = obj as ValrerenDefinedUser;
            if (other == null)
                return false;
            // Compares the plain in-memory passwords, not their encrypted forms.
            return ValrerenDefinedUserName == other.ValrerenDefinedUserName && ValrerenDefinedUserPasswordDecrypted == other.ValrerenDefinedUserPasswordDecrypted;
        }

    }

    // -------------------------------------------------------------------------
    [Serializable]
    [DataContract]
    public class TempLogParams : Valreren.Framework.Business.Interfaces.ITempLogParams
    {
        /// <summary>
        /// Together with the next two properties, this is set by the three-argument Configure.
        /// </summary>
        [DataMember]
        public bool TempLogEnabled { get; set; }

        [DataMember]
        public int TempLogMaxArchiveAge { get; set; }

        [DataMember]
        public int TempLogRecycleLimit { get; set; }

        /// <summary>
        /// Carries no DataMember attribute, so it is not written by the data contract serializer.
        /// Equals still compares it.
        /// </summary>
        public string TempLogStoreFolder { get; set; }

        //--------------

        [DataMember]
        public bool IsShared { get; set; }

        [DataMember]
        public string ShareName { get; set; }

        [DataMember]
        public string PermittedWindowsUser { get; set; }

        //*****************************************

        public void SetDefaultValues()
        {
            // Passes enabled, an archive age of 36, a recycle limit of 5, not shared, and empty
            // share name, user and folder, all unchanged into the seven-argument Configure.
            Configure(true, 36, 5, false, "", "", "");
        }

        /// <summary>
        /// Sets only the sharing and folder settings and leaves the enable flag, age and limit as
        /// they were.
        /// </summary>
        public void Configure(bool isShared, string shareName, string permittedUser, string tempLogStoreFolder)
        {
            IsShared = isShared;
            ShareName = shareName;
            PermittedWindowsUser = permittedUser;
            TempLogStoreFolder = tempLogStoreFolder;
        }

        public void Configure(bool tempLogEnabled, int tempLogMaxArchiveAge, int tempLogRecycleLimit)
        {
            TempLogEnabled = tempLogEnabled;
            TempLogMaxArchiveAge = tempLogMaxArchiveAge;
            TempLogRecycleLimit = tempLogRecycleLimit;
        }

        /// <summary>
        /// The two calls set disjoint properties, so their order does not change the result.
        /// </summary>
        public void Configure(bool tempLogEnabled, int tempLogMaxArchiveAge, int tempLogRecycleLimit,
            bool isShared, string shareName, string permittedUser, string tempLogStoreFolder)
        {
            Configure(tempLogEnabled, tempLogMaxArchiveAge, tempLogRecycleLimit);
            Configure(isShared, shareName, permittedUser, tempLogStoreFolder);
        }

        public override bool Equals(object obj)
        {
            TempLogParams other = obj as TempLogParams;
            if (other == null)
                return false;
            // These four values must match whatever the sharing mode. IsShared is compared here,
            // so both objects are in the same mode before the share fields are checked.
            bool isEqualShared = (TempLogEnabled == other.TempLogEnabled && TempLogMaxArchiveAge == other.TempLogMaxArchiveAge && TempLogRecycleLimit == other.TempLogRecycleLimit
                && IsShared == other.IsShared);
            if (!isEqualShared)
                return false;
            // Share name and permitted user count only while shared. With IsShared false, objects
            // that differ only in ShareName are equal.
            if (IsShared)
            {
                if (ShareName != other.ShareName)
                    return false;
                if (PermittedWindowsUser != other.PermittedWindowsUser)
                    return false;
            }
            return TempLogStoreFolder == other.TempLogStoreFolder;
        }
    }
    // -------------------------------------------------------------------------

    [Serializable]
    [DataContract]
    public class ObsoletionParams : Valreren.Framework.Business.Interfaces.IObsoletionParams
    {
        
        [DataMember]
        public bool ObsoletionEnabled
        {
            get { return m_ObsoletionEnabled; }
            set { m_ObsoletionEnabled = value; }
        }
        private bool m_ObsoletionEnabled;


        [DataMember]
        public TimeSpan ObsoletionTime_PWR
        {
            get { return m_ObsoletionTime_PWR; }
            set { m_ObsoletionTime_PWR = value; }
        }
        private TimeSpan m_ObsoletionTime_PWR;

        /// <summary>
        /// The only obsoletion value held as an int rather than a TimeSpan. It is passed through
        /// unchanged by ConfigureDataObsoletion and compared as a plain int.
        /// </summary>
        [DataMember]
        public int ObsoletionTime_RDCi
        {
            get { return m_ObsoletionTime_RDC; }
            set { m_ObsoletionTime_RDC = value; }
        }
        private int m_ObsoletionTime_RDC;

        [DataMember]
        public TimeSpan ObsoletionTime_EXT
        {
            get { return m_ObsoletionTime_EXT; }
            set { m_ObsoletionTime_EXT = value; }
        }
        private TimeSpan m_ObsoletionTime_EXT;

        [DataMember]
        public TimeSpan ObsoletionTime_LGPRS
        {
            get { return m_ObsoletionTime_LGPRS; }
            set { m_ObsoletionTime_LGPRS = value; }
        }
        private TimeSpan m_ObsoletionTime_LGPRS;


        public void ConfigureDataObsoletion(bool enabled, TimeSpan delay_PWR, int delay_RDC, TimeSpan delay_EXT, TimeSpan delay_LGPRS)
        {
            ObsoletionEnabled = enabled;
            ObsoletionTime_PWR = delay_PWR;
            ObsoletionTime_RDCi = delay_RDC;
            ObsoletionTime_EXT = delay_EXT;
            ObsoletionTime_LGPRS = delay_LGPRS;
        }

        public void SetDefaultValues()
        {
            // new TimeSpan(0, 90, 0) normalises to 1 h 30 min for PWR and EXT, and new TimeSpan(0,
            // 70, 0) to 1 h 10 min for LGPRS. RDC gets the int 24.
            ConfigureDataObsoletion(true, new TimeSpan(0, 90, 0), 24, new TimeSpan(0, 90, 0), new TimeSpan(0, 70, 0));
        }

        public override bool Equals(object obj)
        {
            ObsoletionParams other = obj as ObsoletionParams;
            if (other == null)
                return false;
            // Reads the backing fields directly, which hold the same values as the properties. All
            // durations must match exactly, with no tolerance.
            return (this.m_ObsoletionEnabled == other.m_ObsoletionEnabled && m_ObsoletionTime_PWR.Equals(other.m_ObsoletionTime_PWR) && m_ObsoletionTime_RDC.Equals(other.m_ObsoletionTime_RDC) && m_ObsoletionTime_EXT.Equals(other.m_ObsoletionTime_EXT) && m_ObsoletionTime_LGPRS.Equals(other.m_ObsoletionTime_LGPRS));
        }

        public ObsoletionParams()
        {

        }
    }

    [Serializable]
    [DataContract]
    public class AlarmOptions : Valreren.Framework.Business.Interfaces.IAlarmOptions
    {
        [DataMember]
        public TimeSpan LossOfPowerAlarmDelay
        {
            get { return m_DisconnectAlarmDelay; }
            set { m_DisconnectAlarmDelay = value; }
        }
        /// <summary>
        /// Starts at a zero TimeSpan, so an object built without SetDefaultValues has zero delays
        /// here and in the other initialised TimeSpan fields.
        /// </summary>
        private TimeSpan m_DisconnectAlarmDelay = new TimeSpan();

        [DataMember]
        public bool LossOfPowerSurveillanceEnabled
        {
            get; 
            set; 
        }
        public void ConfigureDisconnectAlarms(bool enabled, TimeSpan delay)
        {
            LossOfPowerSurveillanceEnabled = enabled;
            LossOfPowerAlarmDelay = delay;
        }

        [DataMember]
        public bool SetpointAlarmsEnabled
        {
            get;
            set;
        }

        [DataMember]
        public double SetpointDelta
        {
            get;
            set;
        }
        public void ConfigureSetpointAlarms(bool enable, double delta)
        {
            SetpointAlarmsEnabled = enable;
            SetpointDelta = delta;
        }

        [DataMember]
        public bool CommandAlarmsEnabled 
        { 
            get;
            set; 
        }

        [DataMember]
        public TimeSpan CommandDurationLimit
        {
            get { return m_CommandDurationLimit; }
            set { m_CommandDurationLimit = value; }
        }
        private TimeSpan m_CommandDurationLimit = new TimeSpan();

        public void ConfigureCommandAlarms(bool enabled, TimeSpan maxDuration) 
        {
            CommandAlarmsEnabled = enabled;
            CommandDurationLimit = maxDuration;
        }

        [DataMember]
        public bool GMSsendingStopsAlarmEnabled { get; set; }

        [DataMember]
        public int GMSsendingStopsAlarmDelay { get; set; }

        public void ConfigureGMSsendingStopsAlarm(bool enabled, int delay)
        {
            GMSsendingStopsAlarmEnabled = enabled;
            GMSsendingStopsAlarmDelay = delay;
        }

        [DataMember]
        public bool HarbourMode { get; set; }

        /// <summary>
        /// When justToggle is true, harbour is ignored and the current mode flips: HarbourMode true
        /// with (true, true) becomes false. A call with no arguments sets sea mode, not a toggle.
        /// </summary>
        public void ConfigureSeaHarbourMode(bool harbour = false, bool justToggle = false)
        {
            if (justToggle)
                HarbourMode = !HarbourMode;
            else
                HarbourMode = harbour;
            
        }
        [DataMember]
        public TimeSpan WrongIDalarmDelay
        {
            get { return m_WrongIDalarmDelay; }
            set { m_WrongIDalarmDelay = value; }
        }
        private TimeSpan m_WrongIDalarmDelay = new TimeSpan();

        [DataMember]
        public bool WrongIDsurveillanceEnabled { get; set; }

        public void ConfigureWrongIDalarms(bool enabled, TimeSpan delay)
        {
            WrongIDsurveillanceEnabled = enabled;
            WrongIDalarmDelay = delay;
        }

        public void SetDefaultValues()
        {
            // Defaults are power-loss surveillance on with a 3 h delay, harbour mode, and wrong-ID
            // alarms on after 2 h. Setpoint alarms are on with a 0.5 delta. Command alarms are off
            // with a 3 min limit, and the GALDALOR-sending-stops alarm is off with a delay of 25.
            ConfigureDisconnectAlarms(true, new TimeSpan(3, 0, 0));
            bool isHarbour = true;
            // justToggle keeps its default of false, so harbour mode is set to true outright
            // rather than flipped from its previous value.
            ConfigureSeaHarbourMode(isHarbour); 
            ConfigureWrongIDalarms(true, new TimeSpan(2, 0, 0));
            ConfigureSetpointAlarms(true, 0.5);
            ConfigureCommandAlarms(false, new TimeSpan(0, 3, 0));
            ConfigureGMSsendingStopsAlarm(false, 25);
        }

        public override bool Equals(object obj)
        {
            AlarmOptions other = obj as AlarmOptions;
            if (other == null)
                return false;
            // SetpointDelta is compared with a tolerance below 0.001. For example, 0.5 and 0.5004
            // count as equal, but 0.5 and 0.502 do not. Every other field must match exactly.
            return (LossOfPowerAlarmDelay.Equals(other.LossOfPowerAlarmDelay) && LossOfPowerSurveillanceEnabled == other.LossOfPowerSurveillanceEnabled &&
                HarbourMode == other.HarbourMode &&
                WrongIDalarmDelay == other.WrongIDalarmDelay && WrongIDsurveillanceEnabled == other.WrongIDsurveillanceEnabled &&
                SetpointAlarmsEnabled == other.SetpointAlarmsEnabled && Math.Abs(SetpointDelta - other.SetpointDelta) < 0.001 && 
                CommandAlarmsEnabled == other.CommandAlarmsEnabled && CommandDurationLimit.Equals(other.CommandDurationLimit) && 
                GMSsendingStopsAlarmEnabled == other.GMSsendingStopsAlarmEnabled && GMSsendingStopsAlarmDelay.Equals(other.GMSsendingStopsAlarmDelay));
        }
    }

    [Serializable]
    [DataContract]
    public class FourPoleParams : Valreren.Framework.Business.Interfaces.IFourPoleParams
    {
        public int MyProperty { get; set; }

        [DataMember]
        public bool CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled
        {
            get; set;
        }

        [DataMember]
        public bool DefrostingTooLongAlarmEnabled
        {
            get; set;
        }

        [DataMember]
        public bool FMMOfflineAlarmEnabled
        {
            get; set;
        }

        [DataMember]
        public TimeSpan TimeFromAllSignalsOffToDisconnected
        {
            get; set;
        }

        [DataMember]
        public TimeSpan CutOffTimeAfterPlugIn
        {
            get; set;
        }

        [DataMember]
        public TimeSpan CutOffTimeAfterDefrost
        {
            get; set;
        }

        [DataMember]
        public TimeSpan DefrostingTooLongTimeLimit
        {
            get; set;
        }

        [DataMember]
        public TimeSpan FMMOfflineAlarmDelay
        {
            get; set;
        }

        /// <summary>
        /// Sets all eight four-pole settings in one call, so partial updates need the current
        /// values passed back in.
        /// </summary>
        public void Configure(bool cutOffOutOfRangeAlarmWhileTimerIsRunning,
            TimeSpan timeFromAllSignalsOffToDisconnected,
            TimeSpan cutOffTimeAfterPlugIn, TimeSpan cutOffTimeAfterDefrost,
            bool enableDefrostingTooLongAlarm, TimeSpan defrostingTooLongTimeLimit,
            bool enableFMMOfflineAlarm, TimeSpan FMMOfflineAlarmDelay)
        {
            CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled = cutOffOutOfRangeAlarmWhileTimerIsRunning;
            TimeFromAllSignalsOffToDisconnected = timeFromAllSignalsOffToDisconnected;
            CutOffTimeAfterPlugIn = cutOffTimeAfterPlugIn;
            CutOffTimeAfterDefrost = cutOffTimeAfterDefrost;
            DefrostingTooLongAlarmEnabled = enableDefrostingTooLongAlarm;
            DefrostingTooLongTimeLimit = defrostingTooLongTimeLimit;
            FMMOfflineAlarmEnabled = enableFMMOfflineAlarm;
            // The parameter shares the property's name, so this. is required to assign the
            // property rather than the parameter to itself.
            this.FMMOfflineAlarmDelay = FMMOfflineAlarmDelay;
        }

        public void SetDefaultValues()
        {
            // Every duration is 1 h 5 min. The cut-off-while-timer-running alarm is enabled, and
            // the defrosting-too-long and FMM offline alarms are disabled.
            Configure(true, new TimeSpan(1, 5, 0), new TimeSpan(1, 5, 0), new TimeSpan(1, 5, 0), false, new TimeSpan(1, 5, 0), false, new TimeSpan(1, 5, 0));
        }

        public override bool Equals(object obj)
        {
            AlarmOptions other = obj as AlarmOptions;
            return true;
        }
    }

    [Serializable]
    [DataContract]
    public class CleaningUpParams : Valreren.Framework.Business.Interfaces.ICleaningUpParams
    {
        /// <summary>
        /// Leaves a zero delay and both flags false until SetDefaultValues or Configure is called.
        /// </summary>
        public CleaningUpParams()
        {

        }

        public void SetDefaultValues()
        {
            // Default is automatic deletion enabled after 6 h, with unacknowledged alarms not
            // disregarded.
            Configure(new TimeSpan(6, 0, 0), true, false);
        }
        /// <summary>
        /// Goes through Configure, so both constructors and SetDefaultValues share one assignment
        /// path.
        /// </summary>
        public CleaningUpParams(TimeSpan autoDeleteDelay, bool autoDeleteEnabled, bool disregardUnackedAlarms)
        {
            Configure(autoDeleteDelay, autoDeleteEnabled, disregardUnackedAlarms);
        }

        [DataMember]
        public TimeSpan AutoDeleteDelay
        {
            get
            {
                return m_AutoDeleteDelay;
            }
            set
            {
                m_AutoDeleteDelay = value;
            }
        }
        private TimeSpan m_AutoDeleteDelay = new TimeSpan();

        [DataMember]
        public bool AutoDeleteEnabled { get; set; }

        [DataMember]
        public bool DisregardUnackedAlarms { get; set; }

        public void Configure(TimeSpan autoDeleteDelay, bool autoDeleteEnabled, bool disregardUnackedAlarms)
        {
            AutoDeleteDelay = autoDeleteDelay;
            AutoDeleteEnabled = autoDeleteEnabled;
            DisregardUnackedAlarms = disregardUnackedAlarms;
        }

        public override bool Equals(object obj)
        {
            CleaningUpParams other = obj as CleaningUpParams;
            if (other == null)
                return false;
            // Compares the backing delay field, which is the same value as AutoDeleteDelay, along
            // with both flags. All must match exactly.
            return (m_AutoDeleteDelay.Equals(other.m_AutoDeleteDelay) && AutoDeleteEnabled == other.AutoDeleteEnabled && DisregardUnackedAlarms == other.DisregardUnackedAlarms);
        }
    }
}
