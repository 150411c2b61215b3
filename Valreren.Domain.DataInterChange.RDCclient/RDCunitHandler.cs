/*
 * Wraps one RDC unit, either a demo simulator form or the real unit interface, and turns its
 * asynchronous events into status fields that callers read through properties. After each change
 * it raises RDCgeneralStateChanged, and it reports notable outcomes through the
 * RcCreateEventDelegate callback. Outbound, PrepareInspection starts a worker thread that caches
 * the alarm definition files and asks the broker for a prepared data file. ThreadSafeStatusUpdate
 * then marshals that result onto the owner form's thread, where the file is handed to the unit for
 * transfer. Inbound, retrieved files collect in a list that ImportRetrievedDataFiles passes to a
 * worker for broker import, and the result comes back through the same marshaling path. A
 * disconnect resets most status fields, and a form timer marks a freshly transferred file as old.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;

namespace Valreren.Domain.DataInterChange.RDCclient
{
    //Container class declaration:
    /// <summary>
    /// The RDCunitHandler is intended to be a class that is used the make an instance of a RDC unit handling system
    /// </summary>
    public class RDCunitHandler : IRDCmonitor
    {
        //Class-level variables
        private IRDCunit m_RDCunit;                                                         // Global handlers
        /// <summary>
        /// Unit type derived from the license value in the constructor.
        /// </summary>
        private RDCenums.RDCtypes m_RDCtype;
        /// <summary>
        /// License value passed to the constructor; only RDCmkII and RDCunitDecides lead to a unit
        /// type being chosen.
        /// </summary>
        private readonly RDCenums.RDCtypesAllowedByLicense m_RDCtypesAllowedByLicense;
        private IRDCServer m_RDCbroker;
        private bool m_DemoMode;
        private RDCdemoSimulator m_DemoSimulatorForm = null;
        private Form m_OwnerForm;
        private RcCreateEventDelegate m_RcCreateEventDelegate;
        /// <summary>
        /// Stays null until the first connection event; the RDCisConnected property reports null as
        /// false.
        /// </summary>
        private Nullable<bool> m_RDCisConnected = null;
        /// <summary>
        /// Cleared when software version info arrives and set again on disconnect;
        /// RDCisConnectedNotYetReady combines it with the file flag below.
        /// </summary>
        private bool m_RDCisConnectedSWNotYetReady = true;                                  // Initial state is not ready
        /// <summary>
        /// Cleared by the first file retrieve event after a connect, whichever branch that event
        /// takes, and set again on disconnect.
        /// </summary>
        private bool m_RDCisConnectedFileNotYetReady = true;                                // Initial state is not ready
        /// <summary>
        /// Moves through FileIsFresh after a transfer, FileIsOld when the timer fires or the user
        /// ignores the file, and FileNotFound or FileNotReadable after an import.
        /// </summary>
        private RDCenums.RDCdataFileInUnitStatus m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.Unknown;
        private RDCenums.RDCsoftwareVersionStatus m_RDCunitSWstatus = RDCenums.RDCsoftwareVersionStatus.Unknown;
        private bool m_IsRDCplus = false;
        private FileFormatVersions m_FileFormatVersion = FileFormatVersions.Undefined;
        private string m_RDCsoftwareVersion = "";
        private RDCenums.RDCdataFileImportStatus m_RDCdataFileImportStatus = RDCenums.RDCdataFileImportStatus.Unknown;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler changes fields on the
        /// same thread as ThreadSafeStatusUpdate.
        /// </summary>
        private System.Windows.Forms.Timer m_PreparationObsoleteTimer = new System.Windows.Forms.Timer();
        private RDCenums.RDCdataFileTransferStatus m_RDCdataFileTransferStatus = RDCenums.RDCdataFileTransferStatus.Unknown;
        /// <summary>
        /// Stays -1 until a preparation result carrying a non-null file reaches
        /// ThreadSafeStatusUpdate.
        /// </summary>
        private int m_RDCdataFileTransferedRecCount = -1;                                   // For reporting purpose in demo mode
        private RDCenums.RDCsoftwareDownloadStatus m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.Unknown;
        private RDCimportResult m_RDCstatusMain = null;
        /// <summary>
        /// Null means nothing has been retrieved since the last connect or import. The first
        /// retrieve event replaces the list, and later ones merge into it by file name.
        /// </summary>
        private List<RDCdataFileGeneric> m_RetrievedDataFiles = null;                       // When connected and detected erxisting datafiles, these will be stored (load store analyze excluded by nature)
        /// <summary>
        /// Set only when a prepared file is handed to the unit for transfer.
        /// </summary>
        public RDClistOfIDs LastPreparedListOfIDs { get; private set; }                     // For reuse just as property
        public int LastExportedContainerCount { get; private set; }
        public int LastImportedContainerCount { get; private set; }
        /// <summary>
        /// An empty XML path means nothing is cached; CarryOutPrepareInspection fetches all three
        /// files only in that case.
        /// </summary>
        private string m_AlarmDefinitionsXmlPath = string.Empty;                            // Caching of alarm definition location
        private string m_AlarmDefinitionsXsdPath = string.Empty;                            // Caching of alarm definition location
        private string m_AlarmDefinitionsVerPath = string.Empty;                            // Caching of alarm definition location

        //Constructor
        public RDCunitHandler(RDCenums.RDCtypesAllowedByLicense AllowedRDCtype, 
                               IRDCServer theRDCbroker,
                               RcCreateEventDelegate rcCreateEvent, 
                               bool demoMode, 
                               Form ownerForm)
        {//Handled basedon a demo mode that is hardcoded
            // The RDCmkII license selects the MkII unit type, and RDCunitDecides starts with MkI.
            m_RDCtypesAllowedByLicense = AllowedRDCtype;

            // Keep it simple, because of MkII = fixed RDC or MkI = mobile, we could chose MkII if both are assigned
            if (m_RDCtypesAllowedByLicense == RDCenums.RDCtypesAllowedByLicense.RDCmkII)
                m_RDCtype = RDCenums.RDCtypes.RDCmkII;
            else if (m_RDCtypesAllowedByLicense == RDCenums.RDCtypesAllowedByLicense.RDCunitDecides)
                m_RDCtype = RDCenums.RDCtypes.RDCmkI;

            m_RDCbroker = theRDCbroker;
            m_RcCreateEventDelegate = rcCreateEvent;
            m_DemoMode = demoMode;
            m_OwnerForm = ownerForm;

            // The handler is attached once here; the interval is set each time the timer is
            // started after a successful transfer.
            m_PreparationObsoleteTimer.Tick += new EventHandler(m_PreparationObsoleteTimer_Tick);

            // In demo mode the simulator form also serves as the unit, so ForceClose and StartDemo
            // act on the same object that raises the unit events.
            if (m_DemoMode)
            {
                m_DemoSimulatorForm = new RDCdemoSimulator();
                m_RDCunit = m_DemoSimulatorForm;
            }
            else
                m_RDCunit = new RDCmkIIinterface("c:\\Temp\\RDCmkII", ownerForm);
       
            //Assign event handlers from RDC unit
            m_RDCunit.RDCunitConnectionChanged += new EventHandler<RDCconnectionChangedEventArgs>(m_RDCunit_RDCunitConnectionChanged);
            // Each unit event is routed to a handler that updates the matching status fields and
            // then raises RDCgeneralStateChanged.
            m_RDCunit.RDCsoftwareVersionInfoChanged += new EventHandler<RDCsoftwareVersionEventArgs>(m_RDCunit_RDCsoftwareVersionInfoChanged);
            m_RDCunit.RDCdataFileTransferResult += new EventHandler<RDCdataFileTransferResultEventArgs>(m_RDCunit_RDCdataFileTransferResult);
            m_RDCunit.RDCdataFileRetrieveResult += new EventHandler<RDCdataFileRetrieveResultEventArgs>(m_RDCunit_RDCdataFileRetrieveResult);
            m_RDCunit.RDCsoftwareTransferResult += new EventHandler<RDCsoftwareTransferResultEventArgs>(m_RDCunit_RDCsoftwareTransferResult);

            // Called only after all handlers are attached, so events raised as soon as
            // communication begins are already handled.
            m_RDCunit.StartCommunication();
        }
        /// <summary>
        /// Closes only the demo simulator form; outside demo mode nothing happens.
        /// </summary>
        public void ForceClose()
        {
            if (m_DemoSimulatorForm != null)
                m_DemoSimulatorForm.ForceClose();
        }
        /// <summary>
        /// Shows the simulator form; outside demo mode the call has no effect.
        /// </summary>
        public void StartDemo()
        {
            if (m_DemoMode)
                m_DemoSimulatorForm.Show();
        }
        /// <summary>
        /// Acts only while the file is still FileIsFresh: it marks the file old, notifies listeners
        /// and stops the timer. In any other status the tick changes nothing.
        /// </summary>
        private void m_PreparationObsoleteTimer_Tick(object sender, EventArgs e)
        {
            if (m_FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileIsFresh)
            {
                m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileIsOld;

                if (RDCgeneralStateChanged != null)
                    RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.PreparationGotOld));

                m_PreparationObsoleteTimer.Stop();
            }            
        }
        /// <summary>
        /// Maps the unit's software transfer result onto the download and version status. Success
        /// reports SoftwareDownloadOK, an Unknown result resets both fields without a callback, and
        /// any other result reports SoftwareDownloadFailed. Listeners are notified in every case.
        /// </summary>
        private void m_RDCunit_RDCsoftwareTransferResult(object sender, RDCsoftwareTransferResultEventArgs e)
        {//Possible events: SoftwareTransfered, SoftwareVersionRetrieved
            if (e.Result == RDCenums.RDCsoftwareTransferResult.SWtranferredOK)
            {
                m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.DownloadSucceeded;
                m_RDCunitSWstatus = RDCenums.RDCsoftwareVersionStatus.SWisOK;

                m_RcCreateEventDelegate(RDCenums.RDCeventTypes.SoftwareDownloadOK);
            }
            else if (e.Result == RDCenums.RDCsoftwareTransferResult.Unknown)
            {
                m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.Unknown;
                m_RDCunitSWstatus = RDCenums.RDCsoftwareVersionStatus.Unknown;
            }
            else
            {
                m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.DownloadFailed;
                // After a failed download the unit's version is no longer treated as known.
                m_RDCunitSWstatus = RDCenums.RDCsoftwareVersionStatus.Unknown;
                m_RcCreateEventDelegate(RDCenums.RDCeventTypes.SoftwareDownloadFailed);
            }

            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.SoftwareTransferCompleted));
        }
        /// <summary>
        /// The first retrieve event after a connect or import sets the file and import status and
        /// notifies listeners. Later events only merge files into the list by name, and they
        /// neither change the status nor raise the event. For example, holding A and B and
        /// receiving B2 (same name as B) and C leaves A, B2, C.
        /// </summary>
        private void m_RDCunit_RDCdataFileRetrieveResult(object sender, RDCdataFileRetrieveResultEventArgs e)
        {
            // Set before the branch so either path marks the file side as ready.
            m_RDCisConnectedFileNotYetReady = false;
            List<RDCdataFileGeneric> receivedFiles = e.RetrievedDataFiles;
            //Some spare coding (to allow extra commenting):
            if (m_RetrievedDataFiles == null)
            {
                //Results:
                m_RetrievedDataFiles = receivedFiles;
                // Cleared to Unknown first; only the FileNotFound branch replaces it, with
                // NoFileToImport.
                m_RDCdataFileImportStatus = RDCenums.RDCdataFileImportStatus.Unknown;

                //Serie of checks:
                if (e.Result == RDCenums.RDCdataFileRetrieveResult.FileNotFound)
                {
                    m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileNotFound;
                    m_RDCdataFileImportStatus = RDCenums.RDCdataFileImportStatus.NoFileToImport;
                }
                else if (e.Result == RDCenums.RDCdataFileRetrieveResult.FileRetrievedOK)
                    m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileReadOKAwaitsImport;
                else
                {
                    // Results other than FileNotFound and FileRetrievedOK become Unknown when the
                    // unit reported Unknown, and FileNotReadable otherwise.
                    if (e.Result == RDCenums.RDCdataFileRetrieveResult.Unknown)
                        m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.Unknown;
                    else m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileNotReadable;
                }

                if (RDCgeneralStateChanged != null)
                    RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FileRetrieved));

            }
            else
            {
                //Corresponding codes does not match, so go for adding files (unknown nature: Alarm defs & client data)
                //Only add if not exists already
                foreach (RDCdataFileGeneric rcvd in receivedFiles)
                {
                    RDCdataFileGeneric collectedDataFile = null;
                    foreach (RDCdataFileGeneric alreadyIn in m_RetrievedDataFiles)
                    {
                        // string.Equals here is an ordinal, case-sensitive comparison, so names
                        // differing only in case are kept as separate files.
                        if (rcvd.FileName.Equals(alreadyIn.FileName))
                        {
                            collectedDataFile = alreadyIn;
                            break;
                        }
                    }

                    // The older file of the same name is removed before the new one is appended,
                    // so the replacement ends up at the end of the list.
                    if (collectedDataFile != null)
                        m_RetrievedDataFiles.Remove(collectedDataFile);

                    m_RetrievedDataFiles.Add(rcvd);                
                }               
            }
        }
        /// <summary>
        /// Handles the unit's report after it receives a prepared file. Only success makes the file
        /// fresh and restarts the aging timer; an Unknown result changes only the transfer status,
        /// and any other result reports DataFileExportFailed.
        /// </summary>
        private void m_RDCunit_RDCdataFileTransferResult(object sender, RDCdataFileTransferResultEventArgs e)
        {   //Possible results: FileTransfered, FilePrepared
            // Reset first so that a failed or unknown transfer leaves the file status Unknown.
            m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.Unknown;
            if (e.Result == RDCenums.RDCdataFileTransferResult.FileTransferredOK)
            {
                m_RDCdataFileTransferStatus =  RDCenums.RDCdataFileTransferStatus.FileTransferredOK;
                m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileIsFresh;
                m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileExportOK);

                //Stop and restart the timer that will warn the user about the file being too old
                m_PreparationObsoleteTimer.Stop();
                m_PreparationObsoleteTimer.Interval = 600000;                                           //Set timeout to 10 minutes
                // Stopping before starting resets the countdown, so each successful transfer gets
                // the full interval before the file is marked old.
                m_PreparationObsoleteTimer.Start();
                
            }
            else
            {
                if (e.Result == RDCenums.RDCdataFileTransferResult.Unknown)
                    m_RDCdataFileTransferStatus =  RDCenums.RDCdataFileTransferStatus.Unknown;
                else
                {
                    m_RDCdataFileTransferStatus = RDCenums.RDCdataFileTransferStatus.FileTransferFailed;
                    m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileExportFailed);
                }
            }

            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FileTransfered));
        }
        /// <summary>
        /// Stores the version details reported by the unit. m_IsRDCplus and m_FileFormatVersion
        /// decide the format of the next prepared file.
        /// </summary>
        private void m_RDCunit_RDCsoftwareVersionInfoChanged(object sender, RDCsoftwareVersionEventArgs e)
        {
            m_RDCisConnectedSWNotYetReady = false;

            m_RDCunitSWstatus = e.RDCunitSWstatus;
            m_IsRDCplus = e.IsRdcPlus;
            m_FileFormatVersion = e.RdcPlusVersion;
            m_RDCsoftwareVersion = e.SoftwareVersion;                    

            // These three statuses leave the download in AwaitingUser, the state that
            // TransferRDCsoftware or DontTransferRDCsoftware moves on from.
            if (m_RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.UnitSWisOlder
                || m_RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.UnitSWmightNeedUpdate
                ||m_RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.NotReadable)
            {
                m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.AwaitingUser;
            }
            else
                m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.Unknown;

            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.SoftwareVersionRetrieved));
        }
        /// <summary>
        /// Both a null and a false value count as disconnected. A true value changes no other
        /// field, and the readiness flags stay set until the version and file events arrive.
        /// </summary>
        private void m_RDCunit_RDCunitConnectionChanged(object sender, RDCconnectionChangedEventArgs e)
        {
            m_RDCisConnected = e.IsConnected;

            //Re-initiate certain variables until RDC connected again
            if (!(m_RDCisConnected.HasValue) || !(m_RDCisConnected.Value))
            {
                //Reinitialize:
                m_RDCunitSWstatus = RDCenums.RDCsoftwareVersionStatus.Unknown;
                // The software download status, version string, RDC+ flag and format version are
                // not reset here and keep their last values.
                m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.Unknown;
                m_RDCdataFileTransferStatus = RDCenums.RDCdataFileTransferStatus.Unknown;             
                m_RDCdataFileImportStatus = RDCenums.RDCdataFileImportStatus.Unknown;
                m_RDCisConnectedSWNotYetReady = true;
                m_RDCisConnectedFileNotYetReady = true;
                // With the list null, the next retrieve event takes the first-retrieve branch and
                // sets the file status again.
                m_RetrievedDataFiles = null;
            }

            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.UnitConnectionChange));
        }
        //Public functions:
        public bool IsActiveSyncAvailable
        {
            get
            {
                // Passed straight through from the unit.
                return m_RDCunit.IsActiveSyncAvailable;
            }
        }
        /// <summary>
        /// Returns at once with true. The preparation runs on a worker thread, and its outcome
        /// arrives later through ThreadSafeStatusUpdate and RDCgeneralStateChanged.
        /// </summary>
        public bool PrepareInspection(RDCcontainerSelection contSelection, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, string user)
        {
            //Update flag
            m_RDCdataFileTransferStatus = RDCenums.RDCdataFileTransferStatus.FileIsBeingPrepared;

            //Start thread
            PrepareInspectionParameters parameters = new PrepareInspectionParameters(contSelection, walkRoute, walkRouteType, user);
            // The worker takes an object parameter, so the thread is built on a
            // ParameterizedThreadStart and gets its arguments through Start.
            Thread workerThread = new System.Threading.Thread(CarryOutPrepareInspection);
            workerThread.Start(parameters);

            //Before we had the pleasure of fetching the server... : Perhaps this is not the good place, but anyway
            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FilePreparationInitiated));

            return true;
        }
        //Threadded functions & protected variables and functions
        private delegate void StatusUpdateCallback(object newStatus);
        /// <summary>
        /// Callback supplied by the owner, through which this class reports event types such as
        /// export, import and download outcomes.
        /// </summary>
        public delegate void RcCreateEventDelegate(RDCenums.RDCeventTypes evTyp);
        /// <summary>
        /// Bundles the four preparation arguments, because Thread.Start passes a single object to
        /// the worker.
        /// </summary>
        private class PrepareInspectionParameters
        {
            public RDCcontainerSelection ContSelection;
            public RDCwalkRoute WalkRoute;
            public RDCenums.RDCwalkRouteTypes WalkRouteType;
            public string User;

            public PrepareInspectionParameters(RDCcontainerSelection contSelection, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, string user)
            {
                this.ContSelection = contSelection;
                this.WalkRoute = walkRoute;
                this.WalkRouteType = walkRouteType;
                this.User = user;
            }
        }
        /// <summary>
        /// Carries the preparation status and the prepared file from the worker thread to the UI
        /// thread.
        /// </summary>
        private class ReturnPreparationResult
        {
            public RDCenums.RDCdataFileTransferStatus Result;
            public RDCdataFileGeneric TheFile;

            public ReturnPreparationResult(RDCenums.RDCdataFileTransferStatus result, RDCdataFileGeneric theFile)
            {
                this.Result = result;
                this.TheFile = theFile;
            }
        }
        /// <summary>
        /// Runs on the worker thread. It makes sure the alarm definition files are cached, requests
        /// a prepared file from the broker and hands the outcome to ThreadSafeStatusUpdate. Any
        /// argument that is not a PrepareInspectionParameters is ignored.
        /// </summary>
        private void CarryOutPrepareInspection(object o)
        {
            PrepareInspectionParameters parameters = o as PrepareInspectionParameters;
            if (parameters != null)
            {
                // Nothing else in this class clears these paths once they are set, so after one
                // successful fetch every later preparation reuses the same temporary files.
                if (string.IsNullOrEmpty(m_AlarmDefinitionsXmlPath))                // If ZERO, then run it... else reuse the alarmdefinitions cached!
                {   //Use: In case of e.g. AAA changed, then the alarm definitions must be changed as well... otherwise use cached
                    try
                    {
                        RDCdataFileGeneric alarmDefiXml = null, alarmDefiXsd = null, alarmDefiVer = null;
                        // When the broker returns false, the paths stay empty and the later
                        // transfer receives empty alarm definition paths.
                        if (m_RDCbroker.RequestAlarmDefinitionFiles(out alarmDefiXml, out alarmDefiXsd, out alarmDefiVer))
                        {
                            // Each file goes into the user's temporary folder under its own name;
                            // File.WriteAllText overwrites any earlier copy.
                            string path = Path.Combine(Path.GetTempPath(), alarmDefiXml.FileName);
                            File.WriteAllText(path, alarmDefiXml.GetRawFileContent());
                            m_AlarmDefinitionsXmlPath = path;
                            path = Path.Combine(Path.GetTempPath(), alarmDefiXsd.FileName);
                            File.WriteAllText(path, alarmDefiXsd.GetRawFileContent());
                            m_AlarmDefinitionsXsdPath = path;
                            path = Path.Combine(Path.GetTempPath(), alarmDefiVer.FileName);
                            File.WriteAllText(path, alarmDefiVer.GetRawFileContent());
                            m_AlarmDefinitionsVerPath = path;
                        }
                    }
                    catch
                    {
                        // Any failure clears all three paths, so a partly written set is not
                        // treated as cached and the next preparation fetches again.
                        m_AlarmDefinitionsXmlPath = String.Empty;
                        m_AlarmDefinitionsXsdPath = String.Empty;
                        m_AlarmDefinitionsVerPath = String.Empty;
                    }
                }

                //See whether the format must be RDC+
                RDCdataFileGeneric theFile = new RDCdataFileGeneric("","");
                RDCenums.RDCfileTypes fileType = RDCenums.RDCfileTypes.RDCmkI_II;
                // Uses the RDC+ flag from the latest version info event; before that event it
                // stays false and the MkI/II format is requested.
                if (m_IsRDCplus)
                    fileType = RDCenums.RDCfileTypes.RDCplus;

                RDCenums.RDCdataFilePreparationResult PreparationResultCode =
                                                        m_RDCbroker.RequestPreparedRDCdataFile(fileType, 
                                                                                               m_FileFormatVersion,
                                                                                               parameters.ContSelection,
                                                                                               parameters.User,
                                                                                               parameters.WalkRoute,
                                                                                               parameters.WalkRouteType,
                                                                                               out theFile);

                //Interpret result
                RDCenums.RDCdataFileTransferStatus status = RDCenums.RDCdataFileTransferStatus.FilePreparationFailed;
                // FileOK maps to FileIsBeingTransferred and NoContainersSelected maps to
                // FileIsEmpty; every other result keeps FilePreparationFailed.
                if (PreparationResultCode == RDCenums.RDCdataFilePreparationResult.FileOK)
                    status = RDCenums.RDCdataFileTransferStatus.FileIsBeingTransferred;
                else if (PreparationResultCode == RDCenums.RDCdataFilePreparationResult.NoContainersSelected)
                    status = RDCenums.RDCdataFileTransferStatus.FileIsEmpty;

                //update status in main thread
                ReturnPreparationResult result = new ReturnPreparationResult(status, theFile);
                // Called from the worker thread; the method itself moves the work onto the owner
                // form's thread.
                ThreadSafeStatusUpdate(result);
            }
        }
        //Thread safe status handling
        private void ThreadSafeStatusUpdate(Object newStatus)
        {//Prepared list
            // Off the UI thread, Control.Invoke runs this same method again on the owner form's
            // thread and blocks the worker until it returns. All state changes below therefore
            // happen on the UI thread.
            if (m_OwnerForm.InvokeRequired)
            {
                StatusUpdateCallback d = new StatusUpdateCallback(ThreadSafeStatusUpdate);
                m_OwnerForm.Invoke(d, new object[] { newStatus });
            }
            else
            {//Prepared list
                // Accepts either a preparation result from CarryOutPrepareInspection or an import
                // result from CarryOutFileImport.
                if (newStatus is ReturnPreparationResult)
                {
                    m_RDCdataFileTransferStatus = ((ReturnPreparationResult)newStatus).Result;

                    // The record count is updated only when a file came back, so a null file
                    // leaves the previous count in place.
                    if (((ReturnPreparationResult)newStatus).TheFile != null)
                        m_RDCdataFileTransferedRecCount = ((ReturnPreparationResult)newStatus).TheFile.NoOfRecords;

                    // Only a successfully prepared file starts a transfer. Listeners hear
                    // FilePreparationCompleted before the unit is asked to transfer, and the
                    // outcome arrives later through the transfer result event.
                    if (m_RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileIsBeingTransferred)
                    {
                        //Use the event for offering to transfer the RDC file (size=format version or length or whatever, e-ta)
                        if (RDCgeneralStateChanged != null)
                            RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FilePreparationCompleted));

                        LastPreparedListOfIDs = ((ReturnPreparationResult)newStatus).TheFile.ListOfIDs;
                        // Counts the IDs listed in the prepared file.
                        LastExportedContainerCount = LastPreparedListOfIDs.ListOfIDs.Count;
                        // Passes the cached alarm definition paths, which are empty if the fetch
                        // failed or returned false.
                        m_RDCunit.TransferPreparedRDCdataFile(((ReturnPreparationResult)newStatus).TheFile, m_IsRDCplus, m_AlarmDefinitionsXmlPath, m_AlarmDefinitionsXsdPath, m_AlarmDefinitionsVerPath);
                    }
                    else
                    {
                        // An empty selection reports FilePreparedWasEmpty, and a failed
                        // preparation reports NotSpecified.
                        if (RDCgeneralStateChanged != null && m_RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileIsEmpty)
                            RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FilePreparedWasEmpty));
                        else if (RDCgeneralStateChanged != null)
                            RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.NotSpecified));
                    }

                }//Latest import status
                else if (newStatus is RDCimportResult)
                {
                    // Kept for the RDCstatusMain property, which returns the latest import result.
                    m_RDCstatusMain = (RDCimportResult)newStatus;

                    m_RDCdataFileImportStatus = m_RDCstatusMain.RDCdataFileLatestImport_Result;

                    // Set first and then possibly overwritten, so any status not handled below
                    // leaves the file marked as not found.
                    m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileNotFound;    //After it has been checked it is removed forcefully!

                    // Deletion from the unit is attempted only for the four success statuses,
                    // because of short-circuit evaluation. If deletion fails, the file is marked
                    // old. If it succeeds, it stays FileNotFound. RecordError and FileError mark
                    // it unreadable instead.
                    if ((m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedOK || 
                         m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed ||
                         m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedOK_SomeFileError ||
                         m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedPartlyOK_SomeFileError) &&
                        !m_RDCunit.DeleteDataFileFromRDC(m_RDCstatusMain.RDCdatafileLatestImport_IgnoredRecords))
                        m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileIsOld;
                    else if (m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.RecordError ||
                             m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.FileError)
                        m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileNotReadable;

                    // Listeners are notified after the file status is settled. The callback then
                    // gets DataFileImportOK or DataFileImportOKNoChanges, depending on whether any
                    // records changed. The three partial statuses give RecordError with write
                    // errors and WriteError without. FileError gives
                    // DataFileImportOKbutIgnoredData, and anything else gives
                    // DataFileImportFailedFileCorrupt.
                    if (RDCgeneralStateChanged != null)
                        RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FileImported));

                    //for feedback to e.g. a webservice... for reporting test results, it was in the old version sent directly from the status object, but due to 100% OO, must be passed indirectly
                    if (m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedOK)
                        if (m_RDCstatusMain.RDCdatafileLatestImport_ChangedRecordCount > 0)
                            m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportOK);
                        else
                            m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportOKNoChanges);
                    else if (m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed || 
                             m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedOK_SomeFileError || 
                             m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.ImportedPartlyOK_SomeFileError)
                        if (m_RDCstatusMain.RDCdatafileLatestImport_WriteErrorRecordCount > 0)
                            m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportFailedRecordError);
                        else
                            m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportFailedWriteError);
                    else if (m_RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.FileError)
                        m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportOKbutIgnoredData);
                    else
                        m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportFailedFileCorrupt);
                }
            }
        }
        //Other public functions
        public bool TransferRDCsoftware()
        {
            //Update flags
            m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.BeingDownloaded;

            //Inform G.U.I. about transfer
            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.SoftwareTransferInitiated));

            // The status and the GUI notice come before this call. The outcome arrives later
            // through the software transfer result handler. The method returns true in any case.
            m_RDCunit.TransferRDCsoftware();

            return true;
        }
        /// <summary>
        /// Records the user's refusal, marks the unit's version as Unknown and reports
        /// SoftwareDownloadCancelledByUser.
        /// </summary>
        public bool DontTransferRDCsoftware()
        {
            m_RDCsoftwareDownloadStatus = RDCenums.RDCsoftwareDownloadStatus.CancelledByUser;
            m_RDCunitSWstatus = RDCenums.RDCsoftwareVersionStatus.Unknown;

            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.SoftwareTransferCancelled));

            m_RcCreateEventDelegate(RDCenums.RDCeventTypes.SoftwareDownloadCancelledByUser);

            return true;
        }
        /// <summary>
        /// Hands the retrieved list to a worker thread for import and returns true at once. The
        /// result arrives through ThreadSafeStatusUpdate.
        /// </summary>
        public bool ImportRetrievedDataFiles()                                          
        {
            //Update flags
            m_RDCdataFileImportStatus = RDCenums.RDCdataFileImportStatus.BeingImported;

            //Can i actually determine it?............ Actually readonly
            List<RDCdataFileGeneric> fileTypes = m_RetrievedDataFiles;
            // Set to the number of files in the retrieved list.
            LastImportedContainerCount = fileTypes.Count;

            //Start thread
            Thread workerThread = new System.Threading.Thread(CarryOutFileImport);
            workerThread.Start( fileTypes);
            // The worker keeps its own reference to the list, so clearing the field after Start
            // makes later retrieve events build a new list and leaves the one being imported
            // untouched.
            m_RetrievedDataFiles = null;

            //Inform G.U.I. about transfer
            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FileImportInitiated));

            return true;
        }
        public void SimulateJustConnected()
        {
            // Forwarded unchanged to the unit.
            m_RDCunit.SimulateJustConnected();
        }
        private void CarryOutFileImport(object o)                                      // Could e.g. End up being threaded, e.g. in a R.D.C. G.U.I. application - in order to return immediately
        {//Check types and put them in the right channel
            // An argument that is not a file list is ignored, and then no import result is ever
            // reported.
            List<RDCdataFileGeneric> fileTypes = o as List<RDCdataFileGeneric>;
            if (fileTypes != null)
            {
                // Runs on the worker thread; the broker's result goes to ThreadSafeStatusUpdate,
                // which applies it on the UI thread.
                RDCimportResult result = m_RDCbroker.ImportFetchedRDCdataFile(fileTypes);

                //Update gui
                ThreadSafeStatusUpdate(result);
            }
        }
        /// <summary>
        /// Marks the file old and the import as cancelled, then reports
        /// DataFileImportCancelledByUser. The retrieved list is kept, so later retrieve events
        /// still merge into it.
        /// </summary>
        public bool IgnoreRetrievedDataFiles()
        {
            //Update flags
            m_FileInUnitStatus = RDCenums.RDCdataFileInUnitStatus.FileIsOld;
            m_RDCdataFileImportStatus = RDCenums.RDCdataFileImportStatus.CancelledByUser;

            //Inform G.U.I. about transfer
            if (RDCgeneralStateChanged != null)
                RDCgeneralStateChanged(this, new RDCgeneralStateChangeEventArgs(RDCgeneralStateChangeEventTypes.FileImportCancelled));

            m_RcCreateEventDelegate(RDCenums.RDCeventTypes.DataFileImportCancelledByUser);

            return true;
        }
        /// <summary>
        /// Carries only an event type; the new values are read from this class's properties.
        /// </summary>
        public event EventHandler<RDCgeneralStateChangeEventArgs> RDCgeneralStateChanged;
        //Properties
        public bool RDCisConnected
        {
            get
            {
                // Reports false until the first connection event arrives.
                if (m_RDCisConnected.HasValue)
                    return m_RDCisConnected.Value;
                else
                    return false;
            }
        }
        public bool RDCisConnectedNotYetReady
        {
            get
            {
                // Stays true until both the version info event and the first file retrieve event
                // have arrived since the last connect.
                return m_RDCisConnectedSWNotYetReady || m_RDCisConnectedFileNotYetReady;
            }
        }
        public RDCenums.RDCdataFileInUnitStatus FileInUnitStatus
        {
            get
            {
                return m_FileInUnitStatus;
            }
        }
        public RDCenums.RDCsoftwareVersionStatus RDCunitSWstatus
        {
            get
            {
                return m_RDCunitSWstatus;
            }
        }
        public string RDCsoftwareVersion
        {
            get
            {
                return m_RDCsoftwareVersion;
            }
        }
        public RDCenums.RDCdataFileImportStatus RDCdataFileImportStatus
        {
            get
            {
                return m_RDCdataFileImportStatus;
            }
        }
        public RDCenums.RDCdataFileTransferStatus RDCdataFileTransferStatus
        {
            get
            {
                return m_RDCdataFileTransferStatus;
            }
        }
        public int RDCdataFileTransferedRecCount
        {
            get
            {
                // Stays -1 until a prepared file has been returned.
                return m_RDCdataFileTransferedRecCount;
            }
        }
        public RDCenums.RDCsoftwareDownloadStatus RDCsoftwareDownloadStatus
        {
            get
            {
                return m_RDCsoftwareDownloadStatus;
            }
        }
        public RDCimportResult RDCstatusMain
        {
            get
            {
                // Null until the first import finishes; afterwards it holds the most recent import
                // result.
                return m_RDCstatusMain;
            }
        }
    }
}
