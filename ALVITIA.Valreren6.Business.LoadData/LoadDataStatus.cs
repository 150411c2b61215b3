/*
 * Holds the settings, counters and outcome of one data-load job, together with per-reader results
 * and the enums that choose how an import treats errors, locations, set points and alarms. A
 * LoadDataStatus is built with the four import settings and a file name. Its counters, status
 * text, time, job status, failure and reader list are then filled in through plain properties. The
 * copy constructor gives an independent snapshot by copying each ReaderStatusData through that
 * type's own copy constructor. The enums give several names to one value, so comparisons treat
 * those aliases as the same setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALVITIA.Valreren6.Business.LoadData
{
    /// <summary>
    /// Marked serializable, so its serialized form is made of the private fields below, and
    /// renaming, removing or retyping one changes that form. The ReaderStatusData elements of
    /// _readerData are serializable as well, which this requires.
    /// </summary>
    [Serializable()]
    public class LoadDataStatus
    {
        #region fields

        /// <summary>
        /// Counters start at zero and change only through their setters; nothing here checks that
        /// they add up to any reader's record count.
        /// </summary>
        private Int32 _imported = 0;
        private Int32 _updated = 0;
        private Int32 _notImported = 0;

        /// <summary>
        /// These initializers, not the enums' zero values, give the defaults a new status gets. For
        /// example, default(LoadDataImportBadSetpointResults) is DryReefer (0), but a new status
        /// starts with IgnoredRecord.
        /// </summary>
        private LoadDataImportStrictnesses _strictness = LoadDataImportStrictnesses.RejectIfAnyError;
        private LoadDataImportLocationRequirements _locationRequirement = LoadDataImportLocationRequirements.AcceptAny;
        private LoadDataImportBadSetpointResults _badSetpointResult = LoadDataImportBadSetpointResults.IgnoredRecord;
        private LoadDataImportErrorAlarmSettings _importErrorAlarmSetting = LoadDataImportErrorAlarmSettings.AlarmIfRecordRejected;

        private Int32 _removed = 0;
        private Int32 _rejected = 0;

        private String _currentStatus = String.Empty;
        /// <summary>
        /// Exposed as the Time property; DateTime.MinValue stays until a caller sets it.
        /// </summary>
        private DateTime _lastRead = DateTime.MinValue;
        private LoadDataJobStatusEnum _jobStatus = LoadDataJobStatusEnum.NotStarted;
        /// <summary>
        /// NoFailure is value 2, so without this initializer the field would hold 0, which is
        /// UnknownDataType.
        /// </summary>
        private LoadDataJobFailure _failure = LoadDataJobFailure.NoFailure;

        /// <summary>
        /// Created here, so a new status has an empty list rather than null; the ReaderData setter
        /// can still replace it, even with null.
        /// </summary>
        private List<ReaderStatusData> _readerData = new List<ReaderStatusData>();

        private String _filename = String.Empty;

        #endregion fields

        #region constructor

        /// <summary>
        /// Leaves every field at its initializer, including an empty file name.
        /// </summary>
        public LoadDataStatus()
        {
            // nothing to do here
        }

        /// <summary>
        /// Constructor with name of file and import settings
        /// </summary>
        /// <param name="strictness">Data quality to accept</param>
        /// <param name="locationRequirement">Is there a need to check that reefers are inLocation</param>
        /// <param name="badSetpointResult">What to do with reefers that has error in setpoint</param>
        /// <param name="importErrorAlarmSetting">Reporting of failing records to admin</param>
        /// <param name="filename">Inportant filename</param>
        public LoadDataStatus(LoadDataImportStrictnesses strictness, LoadDataImportLocationRequirements locationRequirement, LoadDataImportBadSetpointResults badSetpointResult, LoadDataImportErrorAlarmSettings importErrorAlarmSetting, String filename)
        {
            // Only the settings and the file name are taken; counters, status text, time, job
            // status, failure and reader list keep their initial values.
            this._strictness = strictness;
            this._locationRequirement = locationRequirement;
            this._badSetpointResult = badSetpointResult;
            this._importErrorAlarmSetting = importErrorAlarmSetting;

            this._filename = filename;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">Object to copy from</param>
        public LoadDataStatus(LoadDataStatus source)
        {
            // A null source throws NullReferenceException at this first access.
            this._imported = source._imported;
            this._updated = source._updated;
            this._notImported = source._notImported;

            this._strictness = source._strictness;
            this._locationRequirement = source._locationRequirement;
            this._badSetpointResult = source._badSetpointResult;
            this._importErrorAlarmSetting = source._importErrorAlarmSetting;

            this._removed = source._removed;
            this._rejected = source._rejected;

            this._currentStatus = source._currentStatus;
            this._lastRead = source._lastRead;
            this._jobStatus = source._jobStatus;
            this._failure = source._failure;

            // Each entry is copied, so changing a reader in either object leaves the other
            // unaffected. If source.ReaderData was set to null, this loop throws.
            foreach (ReaderStatusData data in source._readerData)
            {
                this._readerData.Add(new ReaderStatusData(data));
            }

            this._filename = source._filename;
        }

        #endregion constructor

        #region properties

        public Int32 Imported
        {
            get { return _imported; }
            set { _imported = value; }
        }

        public Int32 Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }

        public Int32 NotImported
        {
            get { return _notImported; }
            set { _notImported = value; }
        }

        public LoadDataImportStrictnesses Strictness
        {
            get { return _strictness; }
            set { _strictness = value; }
        }

        public LoadDataImportLocationRequirements LocationRequirement
        {
            get { return _locationRequirement; }
            set { _locationRequirement = value; }
        }

        public LoadDataImportBadSetpointResults BadSetpointResult
        {
            get { return _badSetpointResult; }
            set { _badSetpointResult = value; }
        }

        public LoadDataImportErrorAlarmSettings ImportErrorAlarmSetting
        {
            get { return _importErrorAlarmSetting; }
            set { _importErrorAlarmSetting = value; }
        }

        public Int32 Removed
        {
            get { return _removed; }
            set { _removed = value; }
        }

        public Int32 Rejected
        {
            get { return _rejected; }
            set { _rejected = value; }
        }

        public String CurrentStatus
        {
            get { return _currentStatus; }
            set { _currentStatus = value; }
        }

        /// <summary>
        /// Backed by _lastRead; the property name differs from the field name.
        /// </summary>
        public DateTime Time
        {
            get { return _lastRead; }
            set { _lastRead = value; }
        }

        public LoadDataJobStatusEnum JobStatus
        {
            get { return _jobStatus; }
            set { _jobStatus = value; }
        }

        public LoadDataJobFailure Failure
        {
            get { return _failure; }
            set { _failure = value; }
        }

        /// <summary>
        /// Returns the live list, so adding to it changes this status directly; the copy
        /// constructor gives a detached copy.
        /// </summary>
        public List<ReaderStatusData> ReaderData
        {
            get { return _readerData; }
            set { _readerData = value; }
        }

        public String FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        #endregion properties
    }

    /// <summary>
    /// Values of ReaderStatusData.Rating: how far a reader got with an import file.
    /// </summary>
    public static class ReaderRatings
    {
        /// <summary>Every record of the file was read without error.</summary>
        public const Int32 FullyCompleted = 4;
    }

    /// <summary>
    /// One reader's result for the import file. An instance built from a name has Rating 0, which
    /// is below ReaderRatings.FullyCompleted.
    /// </summary>
    [Serializable()]
    public class ReaderStatusData
    {
        /// <summary>
        /// Set only by the constructors, so it stays fixed while DisplayName can change.
        /// </summary>
        public String UniqueName { get; private set; }

        public String DisplayName { get; set; }
        public Boolean ContentButNoRecords { get; set; }
        public Int32 TotalNoOfRecords { get; set; }
        public Int32 NoOfGoodRecords { get; set; }
        public Int32 NoOfBadButUsefulRecords { get; set; }
        public String TopOfFile { get; set; }
        public String TopOfErrorLog { get; set; }

        /// <summary>
        /// Not set by the name constructor, so it starts at 0; ReaderRatings.FullyCompleted is the
        /// only named value.
        /// </summary>
        public Int32 Rating { get; set; }

        /// <summary>
        /// DisplayName starts equal to the unique name, the counts start at zero, and the two text
        /// fields start empty rather than null.
        /// </summary>
        public ReaderStatusData(String uniqueName)
        {
            this.UniqueName = uniqueName;
            this.DisplayName = uniqueName;
            this.ContentButNoRecords = false;
            this.TotalNoOfRecords = 0;
            this.NoOfGoodRecords = 0;
            this.NoOfBadButUsefulRecords = 0;
            this.TopOfFile = String.Empty;
            this.TopOfErrorLog = String.Empty;
        }

        /// <summary>
        /// Copies every property, Rating included. All of them are value types or immutable
        /// strings, so the copy shares nothing mutable with the source.
        /// </summary>
        public ReaderStatusData(ReaderStatusData source)
        {
            this.UniqueName = source.UniqueName;
            this.DisplayName = source.DisplayName;
            this.ContentButNoRecords = source.ContentButNoRecords;
            this.TotalNoOfRecords = source.TotalNoOfRecords;
            this.NoOfGoodRecords = source.NoOfGoodRecords;
            this.NoOfBadButUsefulRecords = source.NoOfBadButUsefulRecords;
            this.TopOfFile = source.TopOfFile;
            this.TopOfErrorLog = source.TopOfErrorLog;
            this.Rating = source.Rating;
        }
    }

    /// <summary>
    /// RejectIfAnyError, RejectRecordsWithError and ReadAllMeaningful count 0, 1 and 2. Lenient is
    /// pinned at 3, so NominalPosition is 4 and strict is 5. A member inserted before Lenient would
    /// also take 3 and so equal it.
    /// </summary>
    [Serializable()]
    public enum LoadDataImportStrictnesses
    {
        RejectIfAnyError,
        RejectRecordsWithError,
        ReadAllMeaningful,
        // Named so by the business layer (Valreren.Business).
        Lenient = 3,
        NominalPosition,
        strict,
        // Named so by the client (BelnoRen).
        RequireErrorFree = RejectIfAnyError,
        RequireErrorFreeImportFile = RejectIfAnyError,
        IsErrorFreeFile = RejectIfAnyError,
        OnErrorStopImport = RejectIfAnyError,
        RejectRecordsWithErrors = RejectRecordsWithError,
        RejectRecordsWithAnyError = RejectRecordsWithError,
        ErrorFreeRecords = RejectRecordsWithError,
        RejectUnreadable = ReadAllMeaningful,
        RejectUnreadableRecords = ReadAllMeaningful,
        UnreadableRecords = ReadAllMeaningful,
    }

    /// <summary>
    /// MustBeInContainerPlan is 0, so default(LoadDataImportLocationRequirements) means it.
    /// AfterSetEqualsTrue is pinned at 3, then voyageExport is 4 and LocationFormat_BBBRRTT is 5.
    /// </summary>
    [Serializable()]
    public enum LoadDataImportLocationRequirements
    {
        MustBeInContainerPlan,
        MustBeNotEmpty,
        AcceptAny,
        // Named so by the business layer (Valreren.Business).
        AfterSetEqualsTrue = 3,
        voyageExport,
        // Named so by the client (BelnoRen): the location must be in the bay-row-tier form BBBRRTT.
        LocationFormat_BBBRRTT,
        /// <summary>
        /// These aliases map only onto the first three members, so no other name matches
        /// AfterSetEqualsTrue, voyageExport or LocationFormat_BBBRRTT.
        /// </summary>
        InContainerPlan = MustBeInContainerPlan,
        RequireLocationInCPplan = MustBeInContainerPlan,
        LocationNotEmpty = MustBeNotEmpty,
        RequireNonEmptyLocation = MustBeNotEmpty,
        NotEmpty = MustBeNotEmpty,
        LocationAny = AcceptAny,
        NoLocationRequirement = AcceptAny,
        Any = AcceptAny,
    }

    /// <summary>
    /// DryReefer through ReeferWithUnknownExpSp count 0 to 3, and DontProcess is pinned at 4.
    /// ImportWithError through ChangeToDefaultSetpoint then run from 5 to 10.
    /// </summary>
    [Serializable()]
    public enum LoadDataImportBadSetpointResults
    {
        DryReefer,
        BadRecord,
        IgnoredRecord,
        ReeferWithUnknownExpSp,
        // Named so by the business layer (Valreren.Business).
        DontProcess = 4,
        ImportWithError,
        ReplaceWithCZero,
        accept,
        reject,
        skipDRYreefers,
        // Named so by the client (BelnoRen): a bad set point is replaced by the default set point.
        ChangeToDefaultSetpoint,
        /// <summary>
        /// The aliases reuse only the first four values; for example, FlagMySelf,
        /// DryExpectedSPisDryReefer and IsDryReefer all equal DryReefer (0).
        /// </summary>
        FlagMySelf = DryReefer,
        DryExpectedSPisDryReefer = DryReefer,
        IsDryReefer = DryReefer,
        DryExpectedSPisBadRecord = BadRecord,
        IsBadRecord = BadRecord,
        Ignore = IgnoredRecord,
        DryExpectedSPisRecordToIgnore = IgnoredRecord,
        IsRecordToIgnore = IgnoredRecord,
        UnKnown = ReeferWithUnknownExpSp,
        DryExpectedSPisUnknownSP = ReeferWithUnknownExpSp,
        IsUnknownSetpoint = ReeferWithUnknownExpSp,
    }

    /// <summary>
    /// AlarmIfFileRejected is 0, AlarmIfRecordRejected 1 and NoAlarm 2. AddAlarm is pinned at 3,
    /// then WarnAndDontYardUpdate is 4, WarnAndYardUpdated 5 and OnError 6. The aliases below map
    /// only onto the first three.
    /// </summary>
    [Serializable()]
    public enum LoadDataImportErrorAlarmSettings
    {
        AlarmIfFileRejected,
        AlarmIfRecordRejected,
        NoAlarm,
        // Named so by the business layer (Valreren.Business).
        AddAlarm = 3,
        WarnAndDontYardUpdate,
        WarnAndYardUpdated,
        // Named so by the client (BelnoRen): an alarm is raised on any import error.
        OnError,
        AlarmOnFileReject = AlarmIfFileRejected,
        AlarmOnFileRejected = AlarmIfFileRejected,
        AlarmOnRecordReject = AlarmIfRecordRejected,
        AlarmOnRecordRejected = AlarmIfRecordRejected,
        NoAlarmOnImport = NoAlarm,
        NoErrorAlarms = NoAlarm,
    }

    /// <summary>
    /// UnknownDataType is 0, FileNotFound 1, NoFailure 2 and UnknownFormat 3.
    /// CouldNotIdentiyImportHandler is pinned at 4, so FileRejected is 5 and
    /// FilenameTimeDateKeyIsUnprocessed is 6.
    /// </summary>
    [Serializable()]
    public enum LoadDataJobFailure
    {
        UnknownDataType,
        FileNotFound,
        NoFailure,
        UnknownFormat,
        // Named so by the business layer (Valreren.Business).
        CouldNotIdentiyImportHandler = 4,
        FileRejected,
        // Named so by the client (BelnoRen): done, but the time/date key of the file name is not
        // processed yet.
        FilenameTimeDateKeyIsUnprocessed,
        /// <summary>
        /// Because None equals NoFailure, a test against None also matches a status built with
        /// NoFailure.
        /// </summary>
        None = NoFailure,
        NoFileFound = FileNotFound,
    }

    /// <summary>
    /// NotStarted is 0, Done 1, Inprogress 2 and Failure 3, and every alias below maps onto one of
    /// these four. So Executing, Read, Validating, Running and InProgress all compare equal to
    /// Inprogress, and the job status cannot tell these phases apart.
    /// </summary>
    [Serializable()]
    public enum LoadDataJobStatusEnum
    {
        NotStarted,
        Done,
        Inprogress,
        Failure,
        // Named so by the business layer (Valreren.Business): a job being validated, read or executed is in
        // progress, an imported one is done.
        Executing = Inprogress,
        Imported = Done,
        Read = Inprogress,
        Validating = Inprogress,
        // Named so by the client (BelnoRen).
        Fail = Failure,
        IsDone = Done,
        InProgress = Inprogress,
        Running = Inprogress,
    }
}
