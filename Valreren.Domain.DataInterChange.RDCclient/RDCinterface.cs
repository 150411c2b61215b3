/*
 * Defines two interfaces and the event kinds they use. IRDCunit handles the handheld itself:
 * starting communication, transferring software and prepared data files, and deleting data files.
 * It reports connection, version, transfer, retrieve and software results through their own typed
 * events. IRDCmonitor exposes status values, counts and the user's choices (send or skip software,
 * import or ignore retrieved files). It reports changes through one general event tagged with an
 * RDCgeneralStateChangeEventTypes value.
 */
using System;
using System.Collections.Generic;


using Valreren.Domain.DataInterChange.RDCcommon;


namespace Valreren.Domain.DataInterChange.RDCclient
{
    /// <summary>
    /// One handler can use this tag to tell connection, software, retrieval, import, preparation
    /// and transfer changes apart. The members have no explicit values, so their numbers follow
    /// declaration order, and inserting a member shifts every member after it.
    /// </summary>
    public  enum RDCgeneralStateChangeEventTypes
    {
        PreparationGotOld,

        SoftwareTransferCompleted,
        SoftwareTransferInitiated,
        SoftwareTransferCancelled,
        SoftwareVersionRetrieved,
        FileRetrieved,
        FileImportInitiated,
        FileImportCancelled,
        FileImported,
        FilePreparationInitiated,
        FilePreparationCompleted,
        FilePreparedWasEmpty,
        FileTransfered,


        UnitConnectionChange,
        NotSpecified,
        /// <summary>
        /// Not a change of the unit: the monitor raises it itself on its timer to refresh the
        /// screen after a start delay or an import or preparation.
        /// </summary>
        SimulateOnceASecond
    }

    /// <summary>
    /// Results of data file transfers and retrievals and of software transfers arrive through
    /// separate event types, beside the bool return values of the methods.
    /// </summary>
    public interface IRDCunit
    {
        bool IsActiveSyncAvailable { get; }
        void StartCommunication();
        event EventHandler<RDCconnectionChangedEventArgs> RDCunitConnectionChanged;
  
        event EventHandler<RDCsoftwareVersionEventArgs> RDCsoftwareVersionInfoChanged;
        bool TransferRDCsoftware();
        /// <summary>
        /// Besides the data file, it takes a flag selecting the plus variant and three alarm
        /// definition paths: XML, XSD and Ver.
        /// </summary>
        bool TransferPreparedRDCdataFile(RDCdataFileGeneric newFile, bool isRDCplus, string alarmDefinitionsXmlPath, 
            string alarmDefinitionsXsdPath, string alarmDefinitionsVerPath);
        event EventHandler<RDCdataFileTransferResultEventArgs> RDCdataFileTransferResult;
        event EventHandler<RDCdataFileRetrieveResultEventArgs> RDCdataFileRetrieveResult;
        bool DeleteDataFileFromRDC();
        /// <summary>
        /// This overload restricts deletion to the given ignored-container records, while the
        /// parameterless overload takes no selection.
        /// </summary>
        bool DeleteDataFileFromRDC(List<RDCignoredContainerRecord> files);
        event EventHandler<RDCsoftwareTransferResultEventArgs> RDCsoftwareTransferResult;
        void SimulateJustConnected();
     
        
    }



    /// <summary>
    /// The Last properties keep the IDs and container counts from the most recent preparation,
    /// export and import.
    /// </summary>
    public  interface IRDCmonitor 
    {
        bool IsActiveSyncAvailable { get; }
        RDClistOfIDs LastPreparedListOfIDs { get; }
        int LastExportedContainerCount { get; }
        int LastImportedContainerCount { get; }
        /// <summary>
        /// It needs a container selection, a walk route with its route type, and the user name.
        /// </summary>
        bool PrepareInspection(RDCcontainerSelection contSelection, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, string user);
        
        bool TransferRDCsoftware();
        /// <summary>
        /// This is the decline counterpart of TransferRDCsoftware, as IgnoreRetrievedDataFiles is
        /// for ImportRetrievedDataFiles.
        /// </summary>
        bool DontTransferRDCsoftware();

        bool ImportRetrievedDataFiles();
        bool IgnoreRetrievedDataFiles();

        event EventHandler<RDCgeneralStateChangeEventArgs> RDCgeneralStateChanged;
        bool RDCisConnected { get; }
        /// <summary>
        /// This is a separate flag from RDCisConnected, for a unit that is connected but not yet
        /// ready.
        /// </summary>
        bool RDCisConnectedNotYetReady { get; }
        RDCenums.RDCdataFileInUnitStatus FileInUnitStatus { get; }
        RDCenums.RDCsoftwareVersionStatus RDCunitSWstatus { get;  }
        string RDCsoftwareVersion { get;  }
        RDCenums.RDCdataFileImportStatus RDCdataFileImportStatus { get;  }
        RDCenums.RDCdataFileTransferStatus RDCdataFileTransferStatus { get; }
        int RDCdataFileTransferedRecCount { get; }
        RDCenums.RDCsoftwareDownloadStatus RDCsoftwareDownloadStatus { get; }
        RDCimportResult RDCstatusMain { get; }
        void ForceClose();
        void StartDemo();
        void SimulateJustConnected();
    }
}
