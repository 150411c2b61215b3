/*
 * Groups the enumerations shared by RDC container selection, data file transfer, retrieval and
 * import, software download, walk routes and side panel display state, all nested in one class.
 * Most members are numbered implicitly by their order. Wherever such a value is stored or
 * exchanged as a number, inserting a member shifts every member after it.
 */
namespace Valreren.Domain.DataInterChange.RDCcommon
{
    public class RDCenums
    {
        /// <summary>
        /// ContSummDecides has no branch of its own in RDCcontainerSelection.GetSelectionResult; it
        /// takes the stored filter path there, just as FilterDefinition does.
        /// </summary>
        public enum RDCcontainerSelectionTypes
        {
            ListOfIDs,
            FilterDefinition,
            BothListAndFilter,
            ContSummDecides
        }

        /// <summary>
        /// The first six members carry fixed values 0 to 5, and the four after All continue
        /// implicitly, so ContainersWithRealControllers is 6 and SpecialReefers is 9. AllContainers
        /// (0) and All (5) are different values, so a check against one does not match the other.
        /// </summary>
        public enum RDCcontainerSelectionFilters
        {
            AllContainers = 0,
            NoModemContainersOnly = 1,
            NoFreshDataContainersOnly = 2,
            ContainersWithAlarmsOnly = 3,
            SpecialReefersOnly = 4,
            // Named so by the business layer (Valreren.Business).
            All = 5,
            ContainersWithRealControllers,
            ContainersWithoutRealControllers,
            ContaintersWithAlarms,
            SpecialReefers,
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

		/// <summary>
		/// RDCFileWasImported follows Unknown, so it is 5 while Unknown stays 4.
		/// </summary>
		public enum RDCdataFileRetrieveResult
		{
			FileRetrievedOK,
			FileNotFound,
			RDCconnectionBroken,
			OtherError,
			Unknown,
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
			Unknown
		}

		public enum RDCdataFileInUnitStatus
		{
			FileReadOKAwaitsImport,
			FileNotFound,
			FileNotReadable,
			FileIsOld,
			FileIsFresh,
			Unknown
		}

		/// <summary>
		/// Numbered 0 to 10 by order: Unknown is 9 and NoFileToImport is 10.
		/// </summary>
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
			/// <summary>
			/// The unit held no data file, or none reached the import. Added after Unknown, so the
			/// numeric values of the earlier members do not change.
			/// </summary>
			NoFileToImport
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
			/// <summary>
			/// The side panel entry's state before the RDC handling has set one.
			/// </summary>
			Unknown
		}

		public enum RdcInfoStates
		{
			OK,
			Warning,
			Error
		}

		/// <summary>
		/// NotConnected and UnderConnection share a line but are separate members, 0 and 1.
		/// </summary>
		public enum RdcIconStates
		{
			NotConnected, UnderConnection,
			NewDataReady,
			WaitingForPreparation,
			IsPrepared,
			AttentionRequired,
			NoActiveSync,
			/// <summary>
			/// The side panel entry's state before the RDC handling has set one.
			/// </summary>
			Unknown
		}

		public enum RDCsoftwareVersionStatus
		{
			NotReadable,
			SWisOK,
			UnitSWisOlder,
			UnitSWisNewer,
			UnitSWmightNeedUpdate,
			Unknown
		}

		public enum RDCsoftwareDownloadStatus
		{
			AwaitingUser,
			CancelledByUser,
			BeingDownloaded,
			DownloadSucceeded,
			DownloadFailed,
			Unknown
		}

		/// <summary>
		/// RDCunitDecides and RDCmkI both take 0, so RDCmkII and RDCplus are 1 and 2 in both this
		/// enum and RDCtypes. The two are still distinct types and pass values only by cast.
		/// </summary>
		public enum RDCtypesAllowedByLicense
		{
			RDCunitDecides,
			RDCmkII,
			RDCplus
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

		/// <summary>
		/// ContainerWalkRoute is pinned to 3, the value it would take implicitly anyway after
		/// DefaultWalkRoute at 2.
		/// </summary>
		public enum RDCwalkRouteTypes
		{
			AlphabeticalByID,
			DefinedByFile,
			DefaultWalkRoute,
			// Named so by the business layer (Valreren.Business).
			ContainerWalkRoute = 3,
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
            SoftwareDownloadCancelledByUser
        }

	}
}
