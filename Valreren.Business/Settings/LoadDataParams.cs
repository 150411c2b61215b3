using System;
using System.Runtime.Serialization;
using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Business.Settings
{
    /// <summary>
    /// Where planning (load) data files are read from, whether that folder is shared, and how
    /// strictly their records are accepted.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LoadDataParams : Valreren.Framework.Business.Interfaces.ILoadDataParams
    {
        [DataMember]
        public string FilePath { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public bool IsShared { get; set; }

        [DataMember]
        public string ShareName { get; set; }

        [DataMember]
        public string PermittedWindowsUser { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public LoadDataImportStrictnesses Strictness { get; set; }

        [DataMember]
        public LoadDataImportLocationRequirements LocationRequirement { get; set; }

        [DataMember]
        public LoadDataImportBadSetpointResults BadSetpointResult { get; set; }

        [DataMember]
        public LoadDataImportErrorAlarmSettings ImportErrorAlarmSetting { get; set; }

        [DataMember]
        public bool EnableTransferStopAlarm { get; set; }

        [DataMember]
        public int TransferStopAlarmDelay { get; set; }

        /// <summary>
        /// Reading is off until a folder is chosen; records with errors are rejected one by one.
        /// </summary>
        public void SetDefaultValues()
        {
            FilePath = string.Empty;
            FileName = string.Empty;
            ShareName = string.Empty;
            PermittedWindowsUser = string.Empty;
            Active = false;
            Strictness = LoadDataImportStrictnesses.RejectRecordsWithError;
            LocationRequirement = LoadDataImportLocationRequirements.AcceptAny;
            BadSetpointResult = LoadDataImportBadSetpointResults.BadRecord;
            ImportErrorAlarmSetting = LoadDataImportErrorAlarmSettings.AlarmIfFileRejected;
        }

        public void ConfigureFileData(string filePath, string fileName, bool isShared, string shareName, string permittedWindowsUser)
        {
            FilePath = filePath;
            FileName = fileName;
            IsShared = isShared;
            ShareName = shareName;
            PermittedWindowsUser = permittedWindowsUser;
        }

        public void ConfigureReading(bool active, LoadDataImportStrictnesses strictness, LoadDataImportLocationRequirements locationRequirement,
            LoadDataImportBadSetpointResults badSetpointResult, LoadDataImportErrorAlarmSettings importErrorAlarmSetting,
            bool enableTransferStopAlarm, int transferStopAlarmDelay)
        {
            Active = active;
            Strictness = strictness;
            LocationRequirement = locationRequirement;
            BadSetpointResult = badSetpointResult;
            ImportErrorAlarmSetting = importErrorAlarmSetting;
            EnableTransferStopAlarm = enableTransferStopAlarm;
            TransferStopAlarmDelay = transferStopAlarmDelay;
        }
    }
}
