namespace Valreren.Domain.DataInterChange.RDCcommon
{
    public class RDCenums
    {
        /// <summary>
        /// ContSummDecides is never tested in RDCcontainerSelection, so it is handled like
        /// FilterDefinition there.
        /// </summary>
        public enum RDCcontainerSelectionTypes
        {
            ListOfIDs,
            FilterDefinition,
            BothListAndFilter,
            ContSummDecides,
            // Names the monitor uses for the same values
            listOnly = ListOfIDs, filterOnly = FilterDefinition, filter_list = BothListAndFilter, FilterDefAndListOfIDs = BothListAndFilter, ContainerSummary = ContSummDecides
        }

        /// <summary>
        /// Numbers are fixed explicitly, so these values must stay stable wherever they are stored
        /// as integers.
        /// </summary>
        public enum RDCcontainerSelectionFilters
        {
            AllContainers = 0,
            NoModemContainersOnly = 1,
            NoFreshDataContainersOnly = 2,
            ContainersWithAlarmsOnly = 3,
            SpecialReefersOnly = 4,
            // Names the monitor uses for the same values
            All = AllContainers, allContainersInList = AllContainers, NoModemOnly = NoModemContainersOnly, NoModemOrMissingData = NoModemContainersOnly,
            DataMissing = NoFreshDataContainersOnly, NoTempTransm = NoFreshDataContainersOnly, WithAlarms = ContainersWithAlarmsOnly, AlarmsPresent = ContainersWithAlarmsOnly, UserTag = SpecialReefersOnly
        }

		public enum RDCdataFilePreparationResult
		{
			FileOK,
			NoContainersSelected,
			OtherError,
			Unknown
		}

		public enum RDCdataFileTransferResult
		{
			FileTransferredOK,
			RDCconnectionBroken,
			RDCoutOfMemory,
			OtherError,
			Unknown
		}

		public enum RDCsoftwareTransferResult
		{
			SWtranferredOK,
			SWtransferError,
			RDCconnectionBroken,
			RDCoutOfMemory,
			OtherError,
			Unknown
		}

		public enum RDCdataFileRetrieveResult
		{
			FileRetrievedOK,
			FileNotFound,
			RDCconnectionBroken,
			OtherError,
			Unknown,
            /// <summary>
            /// Added after Unknown, so the numeric values of the earlier members do not change.
            /// </summary>
            RDCFileWasImported
		}

		public enum RDCdataFileTransferStatus
		{
			FileTransferredOK,
			FileIsBeingPrepared,
			FileIsBeingTransferred,
			FileTransferFailed,
			FilePreparationFailed,
			FileIsEmpty,
			Unknown,
			// Names the monitor uses for the same values
			TransferStatusOK = FileTransferredOK, InProgress = FileIsBeingTransferred, TransferStatusTransferInProgress = FileIsBeingTransferred,
			TransferStatusTransferFailed = FileTransferFailed, NoRecordsFound = FileIsEmpty, NoRDCrecordsExported = FileIsEmpty
		}

		public enum RDCdataFileInUnitStatus
		{
			FileReadOKAwaitsImport,
			FileNotFound,
			FileNotReadable,
			FileIsOld,
			FileIsFresh,
			Unknown,
			// Names the monitor uses for the same values
			ReadCompletedOK = FileReadOKAwaitsImport, FileNotPresent = FileNotFound, ReadStartedTerminatedWithError = FileNotReadable, ReadyForPreparation = FileIsOld,
			InspectInProgress = FileIsFresh, NotInitialized = Unknown
		}

		public enum RDCdataFileImportStatus
		{
			AwaitingUser,
			CancelledByUser,
			BeingImported,
			ImportedOK,
			ImportedOK_SomeDataNotUsed,
			ImportedOK_SomeFileError,
			ImportedPartlyOK_SomeFileError,
			FileError,
			RecordError,
			Unknown,
			// Names the monitor uses for the same values
			UnhandledFileInInCBox = AwaitingUser, InitialOrFileImportInProgress = BeingImported
		}

		public enum RDCdataFileRecordIgnoreReason
		{
			BeingMonitored,
			FileError,
			ContainerWasDeleted,
			CorruptInputFile,
			ContainerIDisUnknown,
			ContainerMarkedAsDeleted,
			fileParsingProblem,
			rdcIDneitherListed,
			containerIsOnPCT,
			UnitCountNotSpecified
		}

		public enum RdcTextStates
		{
			NotSelectable,
			Normal,
			Success,
			FailureNotSelectable,
			FailureSelectable,
			// Names the monitor uses for the same values
			NoInfoAvailable = NotSelectable, Unknown = NotSelectable, ActionNeeded = Normal, WarningPresent = FailureNotSelectable, ErrorOrAlarm = FailureSelectable
		}

		public enum RdcInfoStates
		{
			OK,
			Warning,
			Error,
			// Names the monitor uses for the same values
			ImportOK = OK
		}

		public enum RdcIconStates
		{
			/// <summary>
			/// NotConnected and UnderConnection share one line but are two separate values, 0 and
			/// 1.
			/// </summary>
			NotConnected, UnderConnection,
			NewDataReady,
			WaitingForPreparation,
			IsPrepared,
			AttentionRequired,
			NoActiveSync,
			// Names the monitor uses for the same values
			NoConnectionYet = NotConnected, ConnectedNoCommunicationYet = UnderConnection, ReadyForUse = NewDataReady, WaitingForPrepareOrInspect = WaitingForPreparation,
			ReadyForInspection = IsPrepared, ErrorOccurred = AttentionRequired, Unknown = NoActiveSync
		}

		public enum RDCsoftwareVersionStatus
		{
			NotReadable,
			SWisOK,
			UnitSWisOlder,
			UnitSWisNewer,
			UnitSWmightNeedUpdate,
			Unknown,
			// Names the monitor uses for the same values
			LowerVersionMust = UnitSWisOlder, LowerVersionRecommended = UnitSWmightNeedUpdate, HigherVersionAlarm = UnitSWisNewer
		}

		public enum RDCsoftwareDownloadStatus
		{
			AwaitingUser,
			CancelledByUser,
			BeingDownloaded,
			DownloadSucceeded,
			DownloadFailed,
			Unknown,
			// Names the monitor uses for the same values
			Aborted = CancelledByUser, InProgress = BeingDownloaded, VersionOKowerVersion = DownloadSucceeded
		}

		/// <summary>
		/// Lists the unit types a license may allow; RDCunitDecides leaves the choice to the
		/// connected unit.
		/// </summary>
		public enum RDCtypesAllowedByLicense
		{
			RDCunitDecides,
			RDCmkII,
			RDCplus,
			// Names the monitor uses for the same values
			T200_T300_T500 = RDCunitDecides
		}

		public enum RDCtypes
		{
			RDCmkI,
			RDCmkII,
			RDCplus
		}
        
		public enum RDCfileTypes
		{
			RDCmkI_II,
			RDCplus
		}

		public enum RDCwalkRouteTypes
		{
			AlphabeticalByID,
			DefinedByFile,
			DefaultWalkRoute,
			// Names the monitor uses for the same values
			alphabeticByID = AlphabeticalByID, Alphabet = AlphabeticalByID, Custom = DefinedByFile, CustomWalkRoute = DefinedByFile, Default = DefaultWalkRoute
		}

        public enum RDCeventTypes
        {
            DataFileExportOK,
            DataFileExportFailed,
            DataFileImportOK,
            DataFileImportOKNoChanges,
            DataFileImportOKbutIgnoredData,
            DataFileImportFailedFileCorrupt,
            DataFileImportFailedRecordError,
            DataFileImportFailedWriteError,
            DataFileImportCancelledByUser,
            SoftwareDownloadOK,
            SoftwareDownloadFailed,
            SoftwareDownloadCancelledByUser,
            // Names the monitor uses for the same values
            WriteOk = DataFileExportOK, WriteFailed = DataFileExportFailed, ImportCompletedOk = DataFileImportOK, ImportCompletedNoChange = DataFileImportOKNoChanges,
            ImportCompletedSystemWarnings = DataFileImportOKbutIgnoredData, ImportFileIsCorrupt = DataFileImportFailedFileCorrupt, ImportRecordCorrupt = DataFileImportFailedRecordError,
            ImportSystemProblem = DataFileImportFailedWriteError, ImportCancelledByUser = DataFileImportCancelledByUser, SwDownloadOk = SoftwareDownloadOK, SwDowloadFailed = SoftwareDownloadFailed,
            SwDownloadCancelledByUser = SoftwareDownloadCancelledByUser
        }

	}
}
