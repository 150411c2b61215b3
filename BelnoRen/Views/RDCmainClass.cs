/*
 * Connects an RDC unit handler to a side-panel element on the monitor. At startup it builds the
 * handler, restores the saved selector record and the last import and prepare statuses from the
 * file server, and sets the panel's first appearance. Clicks on the panel arrive in
 * sidepanel_RDCelement_MouseDown and start import, ignore, quick-prepare or select-prepare. State
 * changes from the handler arrive in m_RDCunitHandler_RDCgeneralStateChanged, which records, saves
 * and reports the results. Both handlers finish with UpdateSidePanelElement, which maps the
 * handler's current state to a panel appearance or leaves the panel as it is. OnceAsecond must be
 * driven by an outside timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BaseMonitorWpfLibrary;
using Valreren.Domain.DataInterChange.RDCcommon;
using static Valreren.Domain.DataInterChange.RDCcommon.RDCenums;
using Valreren.Domain.DataInterChange.RDCclient;
using Valreren.Domain.TechnicalServices.RcEventLog;
using BelnoRen.Settings;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.LogHandling.SimpleLogger;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Translation;
using ValrerenTimeHandling;

namespace BelnoRen.Views
{
    /// <summary>
    /// Any code can reach the object through the static Instance field. Three selector records are
    /// kept apart: the quick record, the temporary copy edited in the selector form, and the copy
    /// of the selection last sent to the unit. Transfer results are reported against that last
    /// copy.
    /// </summary>
    public class RDCmainClass
    {
        #region attributes

        /// <summary>
        /// Refers to the most recently constructed object and is null before any constructor runs.
        /// A second construction replaces the reference.
        /// </summary>
        public static RDCmainClass Instance;

        /// <summary>
        /// Panel element given to the constructor. Every icon, text, tooltip and command-list
        /// change, and every result popup, goes through it.
        /// </summary>
        private readonly BaseMonitorWpfLibrary.SidePanelRDCelement m_SidePanelRDCelement;
        /// <summary>
        /// Taken from BaseMonitor.Instance. It is the owner of the status and selector windows and
        /// the sender of the refresh events that OnceAsecond creates.
        /// </summary>
        private readonly BaseMonitor m_BaseMonitor;

        /// <summary>
        /// Every panel decision in UpdateSidePanelElement reads this handler's connection, file,
        /// transfer and software properties. Imports, ignores and preparations are also handed to
        /// it.
        /// </summary>
        private readonly IRDCmonitor m_RDCunitHandler;

        /// <summary>
        /// UpdateSidePanelElement sets it to true on each refresh while the unit is connected and
        /// to false on each refresh while it is not.
        /// </summary>
        private bool m_ConnectedBefore = false;
        /// <summary>
        /// Set by a successful load at startup and by a selector-form return marked SaveAsQuick. It
        /// is cleared when a container-summary selection has no layout or gives no IDs. While
        /// false, the PrepareQuick command opens the selector form instead.
        /// </summary>
        private bool m_QuickAvailable = false;
        /// <summary>
        /// Starts true. The state-change handler clears it on entry for any event, so at most one
        /// refresh event is injected by OnceAsecond for the start delay.
        /// </summary>
        private bool m_AwaitingStartDelay = true;
        /// <summary>
        /// Countdown that OnceAsecond lowers by 2 on each action, which happens every two seconds.
        /// A refresh event is raised when the value drops to zero or below: 5 goes to 3, then 1,
        /// then -1, and fires on the third action.
        /// </summary>
        private int m_ImportJustCompleted = 0;
        /// <summary>
        /// Same countdown scheme as the import countdown. OnceAsecond checks it only when the start
        /// delay is over and the import countdown is not positive.
        /// </summary>
        private int m_PreparationJustCompleted = 0;
        /// <summary>
        /// Default quick record: a filter definition with the NoFreshDataContainersOnly filter and
        /// an alphabetical walk route. It stays in use when no saved record is on the file server,
        /// or when loading throws and conversion fails.
        /// </summary>
        private RDCselectorRecord m_RDCselectorRecord = 
            new RDCselectorRecord(RDCenums.RDCcontainerSelectionTypes.FilterDefinition,
                                                                     false,
                                                             true, RDCenums.RDCcontainerSelectionFilters.NoFreshDataContainersOnly,
                                                                 string.Empty,RDCenums.RDCwalkRouteTypes.AlphabeticalByID,"");

        /// <summary>
        /// Copy of the selection last given to the handler. The FileTransfered branch builds the
        /// saved prepare status from it. It is null until a saved record loads at startup or the
        /// first preparation begins.
        /// </summary>
        private RDCselectorRecord m_RDCselectorRecordLastPrepare;

        /// <summary>
        /// Non-null while the selector form is open. Both prepare paths do nothing while it is set,
        /// and m_selectorForm_FormClosed sets it back to null.
        /// </summary>
        private RDCselector m_selectorForm = null;
        /// <summary>
        /// Stores the three persisted XML files named by the constants below. The constructor reads
        /// them, and the handlers write them after each result.
        /// </summary>
        private readonly Valreren.Framework.Business.IBroker.IFileServerBroker m_fileServer = null;
        /// <summary>
        /// Supplies the default walk route and its GUID to both prepare paths. It is also passed to
        /// the unit handler.
        /// </summary>
        private readonly IRDCServer m_RCB = null;

        /// <summary>
        /// Null when no saved status could be loaded and no import has finished since startup. A
        /// new status replaces it on each FileImported event.
        /// </summary>
        private RDClastImportStatus m_lastImportStatus = null;
        /// <summary>
        /// GetFilterDescription and GetWalkrouteDescription dereference this without a null check,
        /// so they need a prepare status to exist. It is replaced on FileTransfered and
        /// FilePreparedWasEmpty events.
        /// </summary>
        private RDClastPrepareStatus m_lastPrepareStatus = null;

        /// <summary>
        /// The selector form edits this copy. PrepareSelectReturn then sends it, and copies it into
        /// the quick record only when SaveAsQuick is set.
        /// </summary>
        private RDCselectorRecord m_RDCselectorRecordTemporary;

        /// <summary>
        /// File-server name of the quick selector record. It is written only when the record has
        /// converted bytes or the user chose SaveAsQuick.
        /// </summary>
        private const string c_persistFileNameSelectorRecord = "RDCselectorRecord.xml";
        /// <summary>
        /// Created on the first container-summary preparation and reused afterwards. It briefly
        /// hosts the summary control so the container IDs can be read.
        /// </summary>
        private System.Windows.Forms.Form m_HiddenForm = null;
        private const string c_persistFileNameRDClastImportStatus = "RDClastImportStatus.xml";
        private const string c_persistFileNameRDClastPrepareStatus = "RDClastPrepareStatus.xml";

        /// <summary>
        /// When true, the connected-state command lists also offer SimulateJustConnected.
        /// </summary>
        public bool AllowSimulatedConnect = false;

        /// <summary>
        /// Used only by RcCreateEvent, to submit one general event per handler report.
        /// </summary>
        private readonly Valreren.Framework.Business.IBroker.IRcEventLogBroker m_RcEvLogBroker;
        /// <summary>
        /// Passed to the handler, and checked by StartDemo before it forwards the call.
        /// </summary>
        private readonly bool m_DemoMode;
        /// <summary>
        /// Passed on to each ContainerSummaryViewUC created in PrepareInspection.
        /// </summary>
        private readonly bool m_IsTerminal;

        /// <summary>
        /// Counts OnceAsecond calls and is reset after every second call, so the body acts once per
        /// two calls.
        /// </summary>
        private int m_TimeCount = 0;

        #endregion attributes



        /// <summary>
        /// A new control is created for each container-summary preparation. It is closed and
        /// disposed as soon as its container IDs are read.
        /// </summary>
        private ContainerSummaryViewUC containerSummary = null;


        #region properties

        /// <summary>
        /// Null until a status is loaded at startup or an import finishes.
        /// </summary>
        public RDClastImportStatus LastImportStatus
        {
            get { return m_lastImportStatus; }
        }

        /// <summary>
        /// Null until a status is loaded at startup or a preparation reports a result.
        /// </summary>
        public RDClastPrepareStatus LastPrepareStatus
        {
            get { return m_lastPrepareStatus; }
        }

        public IRDCmonitor RDCunitHandler
        {
            get { return m_RDCunitHandler; }
        }

        #endregion properties


        #region constructor
        public RDCmainClass(BaseMonitorWpfLibrary.SidePanelRDCelement spe, Valreren.Framework.Business.IBroker.IRcEventLogBroker rcEvLogBroker,
            IRDCServer rdcServer, Valreren.Framework.Business.IBroker.IFileServerBroker fileServerBroker, bool DemoMode, bool isTerminal)
        {
            // Instance refers to this object from here on, even if a later step of the constructor
            // throws.
            Instance = this;

            m_BaseMonitor = BaseMonitor.Instance;
            m_SidePanelRDCelement = spe;
            m_RcEvLogBroker = rcEvLogBroker;
            m_DemoMode = DemoMode;
            m_IsTerminal = isTerminal;

            m_RCB = rdcServer;
            m_fileServer = fileServerBroker;
            
            // The license type is fixed at RDCunitDecides before the handler is built.
            RDCtypesAllowedByLicense licType = RDCtypesAllowedByLicense.RDCunitDecides;   //preliminary
            // RcCreateEvent is passed as a callback, so each event type the handler reports
            // through it ends up in the event log.
            m_RDCunitHandler = new RDCunitHandler(licType, m_RCB, RcCreateEvent, m_DemoMode, m_BaseMonitor);

            // The subscription is made before the first panel update and before the saved files
            // are read.
            m_RDCunitHandler.RDCgeneralStateChanged += m_RDCunitHandler_RDCgeneralStateChanged;
            

            //initial screen appearance for RDC icon/text
            spe.UpdateRdcElement( 
                RdcIconStates.NotConnected, Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection.")
                , RdcTextStates.NotSelectable, RdcCommands.NoCommand, Translator.Translate("Please connect RDC")
                                           ,Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection.")
                                           , false, null, string.Empty);

            //subscribe to RDC icon/text pressed
            spe.RDCelement_MouseDown += sidepanel_RDCelement_MouseDown;

            //read persistent selector record from Server
            if (m_fileServer.FileExists(c_persistFileNameSelectorRecord))
            {
                // Set both when Load throws and when the loaded record has a last walk route
                // without area criteria or area data. Either case sends the same bytes through the
                // conversion routine.
                bool parseException = false;
                // The raw bytes are kept so the conversion below can retry on exactly the same
                // content.
                byte[] prevSelRecXmlBytes = m_fileServer.ReadFile(c_persistFileNameSelectorRecord);

                try
                {
                    m_RDCselectorRecord = RDCselectorRecord.Load(prevSelRecXmlBytes);
                    //if walkroute was too long (old version of Valreren), then .Load() will not crash, but
                    //AreasCriteria and AreasData will go lost....


                    if (m_RDCselectorRecord.LastSelectedWalkRoute != null
                        && (m_RDCselectorRecord.LastSelectedWalkRoute.AreasCriteria == null
                        || m_RDCselectorRecord.LastSelectedWalkRoute.AreasData == null))
                        parseException = true;
                    else
                    {
                        // After a clean load, quick preparation is offered, and a copy becomes the
                        // last-prepared selection. A transfer reported before any new preparation
                        // then has a selection to describe.
                        m_QuickAvailable = true;
                        m_RDCselectorRecordLastPrepare = new RDCselectorRecord(m_RDCselectorRecord);
                    }
                }
                catch (System.Exception)
                {
                    parseException = true;
                }

                // If conversion fails, m_RDCselectorRecord keeps whatever it holds: the default
                // when Load threw, or the loaded record when only area data was missing. Quick
                // preparation stays unavailable in both cases.
                if (parseException)
                {
                    byte[] convertedBytes = null;
                    // The converted XML comes back through the ref argument, and the return value
                    // reports whether conversion worked.
                    bool success = RDCversionConversionCommon.ConvertRDCselectorRecordFrom600to620(
                                                            prevSelRecXmlBytes, ref convertedBytes);
                    if (success)
                    {   //if parse error AND sucess converting, then the problem is the walkroute is too large,
                        //but conversion has fixed that problem.
                        m_fileServer.StoreFile(c_persistFileNameSelectorRecord, convertedBytes);

                        // The converted bytes were stored back on the file server first, so the
                        // next startup loads them directly without converting again.
                        m_RDCselectorRecord = RDCselectorRecord.Load(convertedBytes);
                        m_QuickAvailable = true;
                        m_RDCselectorRecordLastPrepare = new RDCselectorRecord(m_RDCselectorRecord);
                    }
                }

            }

            // When the saved import status cannot be read or parsed, the file is deleted so later
            // startups do not fail on it again. The status then stays null.
            try
            {
                if (m_fileServer.FileExists(c_persistFileNameRDClastImportStatus))
                    m_lastImportStatus = RDClastImportStatus.Load(m_fileServer.ReadFile(c_persistFileNameRDClastImportStatus));
            }
            catch (System.Exception)
            {
                if (m_fileServer.FileExists(c_persistFileNameRDClastImportStatus))
                    m_fileServer.DeleteFile(c_persistFileNameRDClastImportStatus);
            }
            // Same recovery for the prepare status: on any failure the file is deleted and the
            // status stays null.
            try
            {
                if (m_fileServer.FileExists(c_persistFileNameRDClastPrepareStatus))
                    m_lastPrepareStatus = RDClastPrepareStatus.Load(m_fileServer.ReadFile(c_persistFileNameRDClastPrepareStatus));
            }
            catch
            {
                if (m_fileServer.FileExists(c_persistFileNameRDClastPrepareStatus))
                    m_fileServer.DeleteFile(c_persistFileNameRDClastPrepareStatus);
            }

            // Replaces the fixed startup appearance with one that matches the handler's actual
            // state.
            UpdateSidePanelElement();
        }


        #endregion constructor



        #region event handlers

        /// <summary>
        /// Dispatches a panel command, then refreshes the panel. Commands not listed fall through
        /// and still cause the refresh.
        /// </summary>
        private void sidepanel_RDCelement_MouseDown(object sender, RdcCommandEventArgs e)
        {
            switch (e.RdcCommand)
            {
                case RdcCommands.ImportDataFile:
                    ImportRetrievedFile();
                    break;
                case RdcCommands.IgnoreDataFile:
                    IgnoreRetrievedFile();
                    break;
                case RdcCommands.PrepareQuick:
                    // The quick preparation falls back to the full selection dialog when no quick
                    // record is available.
                    if (m_QuickAvailable)
                        PrepareInspectionQuick();
                    else
                        PrepareInspectionSelect();
                    break;
                case RdcCommands.PrepareSelect:
                    PrepareInspectionSelect();
                    break;
                // Re-preparing a prepared unit repeats the quick preparation, or opens the
                // selection dialog.
                case RdcCommands.ReprepareQuick:
                    // Goes to the quick path without checking m_QuickAvailable.
                    PrepareInspectionQuick();
                    break;
                case RdcCommands.ReprepareSelect:
                    PrepareInspectionSelect();
                    break;
                case RdcCommands.ShowStatus:
                    // A fresh status viewer is created for each request and shown with the monitor
                    // as owner.
                    var rdcStatus = new RDCstatusViewer();
                    rdcStatus.ShowDialog(m_BaseMonitor);
                    break;

                case RdcCommands.SimulateJustConnected:
                    SimulateJustConnected();
                    break;

                default:
                    break;
            }

            // Runs after every command, including ones that only opened a non-modal form. The
            // panel therefore reflects any state the command changed at once.
            UpdateSidePanelElement();

        }

        /// <summary>
        /// Any event, including the SimulateOnceASecond events from OnceAsecond, ends the start
        /// delay and refreshes the panel. Only FileImported, FileTransfered, FilePreparedWasEmpty
        /// and UnitConnectionChange do more work.
        /// </summary>
        private void m_RDCunitHandler_RDCgeneralStateChanged(object sender, RDCgeneralStateChangeEventArgs e)
        {
            // Cleared first, so the injected start-delay event stops OnceAsecond from injecting
            // again.
            m_AwaitingStartDelay = false;
            if (e.RDCeventType == RDCgeneralStateChangeEventTypes.FileImported)
            {
                // Label-to-value rows. The panel shows them in the result popup, and they are
                // saved inside the import status.
                Dictionary<string, string> dictResults = new Dictionary<string, string>();
                // Stays OK with no rows when the unit's file status is none of the three checked
                // below.
                RdcInfoStates irs = RdcInfoStates.OK;
                string statusMainText = Translator.Translate("Latest import was successful");
                // A file read and imported completely is removed from the unit (FileNotFound), or
                // left there as old when the removal fails.
                if (m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileNotFound
                    || m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileIsOld)
                {
                    dictResults.Add(Translator.Translate("Total number of containers in file:"), m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_TotalRecordCount.ToString());
                    dictResults.Add(Translator.Translate("Number of containers updated in VALREREN:"), m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_FullyUsedRecordCount.ToString());
                    // Rows are added only when more records changed than were fully used. For
                    // example, with 12 changed and 9 fully used, a row with 3 is added, and the
                    // state becomes Warning with the warning headline.
                    if (m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_ChangedRecordCount > m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_FullyUsedRecordCount)
                    {
                        dictResults.Add(Translator.Translate("Number of changed containers that were not or only partly updated in VALREREN:"),
                            (m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_ChangedRecordCount - m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_FullyUsedRecordCount).ToString());
                        irs = RdcInfoStates.Warning;
                        statusMainText = Translator.Translate("Latest import was completed with warnings");
                    }
                }
                else if (m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileNotReadable)
                {
                    // The headline doubles as the only row's label, with an empty value, and the
                    // state becomes Error.
                    statusMainText = Translator.Translate("File in RDC unit was not readable");
                    dictResults.Add(statusMainText, "");
                    irs = RdcInfoStates.Error;
                }

                // The popup is shown before the rows are cleared below, so the user still sees the
                // error row.
                m_SidePanelRDCelement.OperationCompleted(Translator.Translate("Result of RDC File Import:"), irs, dictResults);

                // On Error, the rows are dropped only from the status that is saved. The popup has
                // already received them.
                if (irs == RdcInfoStates.Error)
                    dictResults.Clear();

                string userLogin = UserAuthenticationMonitor.GetCurrentUserAsString();

                // Stays null when the handler or its main status is missing. The saved status then
                // carries no ignored records.
                List<RDCignoredContainerRecord> ignList = null;
                if (m_RDCunitHandler != null
                    && m_RDCunitHandler.RDCstatusMain != null)
                    ignList = m_RDCunitHandler.RDCstatusMain.RDCdatafileLatestImport_IgnoredRecords;

                // The time is taken as UTC, and the user is the current login string, which may be
                // empty.
                m_lastImportStatus = new RDClastImportStatus(irs, statusMainText, 
                                                            ValrerenTime.UtcNow, userLogin, dictResults, ignList);

                // Saved so the constructor can reload it after a restart.
                m_fileServer.StoreFile(c_persistFileNameRDClastImportStatus, m_lastImportStatus.Save());

            }
            else if (e.RDCeventType == RDCgeneralStateChangeEventTypes.FileTransfered)
            {
                Dictionary<string, string> dictResults = new Dictionary<string, string>();
                RdcInfoStates irs = RdcInfoStates.OK;
                string statusMainText = Translator.Translate("Latest preparation was successful");
                // Any transfer status other than FileTransferredOK switches the headline to the
                // failure text.
                if (m_RDCunitHandler.RDCdataFileTransferStatus != RDCenums.RDCdataFileTransferStatus.FileTransferredOK)
                    statusMainText = Translator.Translate("File transfer to RDC failed");

                string userLogin = UserAuthenticationMonitor.GetCurrentUserAsString();

                // Built from m_RDCselectorRecordLastPrepare, the selection actually sent. That
                // record is set at startup when a saved selector record loads, on every quick
                // preparation and on every return from the selector form.
                m_lastPrepareStatus = new RDClastPrepareStatus( irs, 
                                                                statusMainText, 
                                                                m_RDCunitHandler.RDCdataFileTransferedRecCount,
                                                                ValrerenTime.UtcNow, 
                                                                userLogin,
                                                                m_RDCselectorRecordLastPrepare.SelectionType, 
                                                                m_RDCselectorRecordLastPrepare.ExcludeIfNoLocationInLoadData,
                                                                m_RDCselectorRecordLastPrepare.ExcludeIfGhost, 
                                                                m_RDCselectorRecordLastPrepare.SelectionFilter,
                                                                m_RDCselectorRecordLastPrepare.SelectedContSumm, 
                                                                m_RDCselectorRecordLastPrepare.WalkRouteType,
                                                                m_RDCunitHandler.LastPreparedListOfIDs);

                // GetFilterDescription reads m_lastPrepareStatus, which was replaced just above.
                // The filter shown is therefore the one that was just sent.
                if (m_RDCunitHandler.RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileTransferredOK )
                {
                    dictResults.Add(Translator.Translate("Number of containers transferred to RDC:"), m_RDCunitHandler.RDCdataFileTransferedRecCount.ToString());
                    dictResults.Add(Translator.Translate("Used filter: ") + GetFilterDescription(false), "");
                }
                else
                {
                    // On failure, the headline becomes the only row and the popup state is Error.
                    dictResults.Add(statusMainText, "");
                    irs = RdcInfoStates.Error;
                }

                m_SidePanelRDCelement.OperationCompleted(Translator.Translate("Result of RDC Preparation:"), irs, dictResults);

                // The status is saved after the popup is shown, in the same way as the import
                // status.
                m_fileServer.StoreFile(c_persistFileNameRDClastPrepareStatus, m_lastPrepareStatus.Save());

            }
            else if (e.RDCeventType == RDCgeneralStateChangeEventTypes.FilePreparedWasEmpty)
            {
                // An empty preparation is reported as a Warning with 0 containers. The selection
                // fields come from the quick record m_RDCselectorRecord.
                Dictionary<string, string> dictResults = new Dictionary<string, string>();
                var rdcInfoState = RdcInfoStates.Warning;
                string statusMainText = Translator.Translate("Latest preparation found no containers for RDC");

                string userLogin = UserAuthenticationMonitor.GetCurrentUserAsString();

                m_lastPrepareStatus = new RDClastPrepareStatus(
                                                                rdcInfoState, 
                                                                statusMainText, 0, 
                                                                ValrerenTime.UtcNow, 
                                                                userLogin,
                                                                m_RDCselectorRecord.SelectionType, 
                                                                m_RDCselectorRecord.ExcludeIfNoLocationInLoadData,
                                                                m_RDCselectorRecord.ExcludeIfGhost, 
                                                                m_RDCselectorRecord.SelectionFilter,
                                                                m_RDCselectorRecord.SelectedContSumm, 
                                                                m_RDCselectorRecord.WalkRouteType,
                                                                m_RDCunitHandler.LastPreparedListOfIDs);

                // The transferred-count row is fixed at "0". The filter row again comes from the
                // status built just above.
                dictResults.Add(Translator.Translate("Number of containers transferred to RDC:"), "0");
                dictResults.Add(Translator.Translate("Used filter: ") + GetFilterDescription(false), "");

                m_SidePanelRDCelement.OperationCompleted(Translator.Translate("Result of RDC Preparation:"), rdcInfoState, dictResults);

                m_fileServer.StoreFile(c_persistFileNameRDClastPrepareStatus, m_lastPrepareStatus.Save());
            }
            else if (e.RDCeventType == RDCgeneralStateChangeEventTypes.UnitConnectionChange)
            {
                //"RDCisConnected" is already updated by this time:
                m_SidePanelRDCelement.RdcConnectionChanged(m_RDCunitHandler.RDCisConnected);
            }

            // Refreshes the panel for every event type, including ones not handled above.
            UpdateSidePanelElement();

        }

        /// <summary>
        /// Describes the last prepared selection. An unlisted selection type throws
        /// ArgumentOutOfRangeException. For BothListAndFilter the filter text is followed by ", "
        /// and the translated list clause. For ContSummDecides the text is the translated "Decided
        /// by", a space and the summary name.
        /// </summary>
        public string GetFilterDescription(bool longVersion)
        {
            string fd = "";
            switch (m_lastPrepareStatus.SelectionType)
            {
                case RDCenums.RDCcontainerSelectionTypes.ListOfIDs:
                    fd = Translator.Translate("Specific list of IDs");
                    break;
                case RDCenums.RDCcontainerSelectionTypes.FilterDefinition:
                    fd = GetFilterDefinitionAsText(m_lastPrepareStatus.SelectionFilter, 
                            m_lastPrepareStatus.ExcludeIfNoLocationInLoadData, m_lastPrepareStatus.ExcludeIfGhost);
                    break;
                case RDCenums.RDCcontainerSelectionTypes.BothListAndFilter:
                    fd = GetFilterDefinitionAsText(m_lastPrepareStatus.SelectionFilter, 
                            m_lastPrepareStatus.ExcludeIfNoLocationInLoadData, m_lastPrepareStatus.ExcludeIfGhost);
                    fd = fd + ", " + Translator.Translate("AND in specific list of IDs");
                    break;
                case RDCenums.RDCcontainerSelectionTypes.ContSummDecides:
                    fd = Translator.Translate("Decided by") + " " + m_lastPrepareStatus.SelectedContSumm;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return fd;

        }

        /// <summary>
        /// Builds the filter text and then adds exclusions. The caller passes ExcludeIfGhost as the
        /// third argument. An unlisted filter throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetFilterDefinitionAsText(RDCenums.RDCcontainerSelectionFilters filt, bool exclNoLocation, 
                                                                                       bool exclNoLoadData)
        {
            string fd = "";
            switch (filt)
            {
                case RDCenums.RDCcontainerSelectionFilters.AllContainers:
                    fd = Translator.Translate("All containers");
                    break;
                case RDCenums.RDCcontainerSelectionFilters.NoModemContainersOnly:
                    fd = Translator.Translate("Containers that never communicated");
                    break;
                case RDCenums.RDCcontainerSelectionFilters.NoFreshDataContainersOnly:
                    fd = Translator.Translate("Containers that never communicated or are missing data");
                    break;
                case RDCenums.RDCcontainerSelectionFilters.ContainersWithAlarmsOnly:
                    fd = Translator.Translate("Containers with alarms");
                    break;
                case RDCenums.RDCcontainerSelectionFilters.SpecialReefersOnly:
                    fd = Translator.Translate("Containers marked \"Special reefers\"");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // With AllContainers, true and true, the result is "All containers except containers
            // with unknown locations and ghosts". With false and true it is "All containers except
            // ghost containers". With false and false nothing is added. Each piece is translated
            // separately.
            if (exclNoLocation)
            {
                fd = fd + " " + Translator.Translate("except containers with unknown locations");
                if (exclNoLoadData)
                    fd = fd + " " + Translator.Translate("and ghosts");
            }
            else
                if (exclNoLoadData)
                    fd = fd + " " + Translator.Translate("except ghost containers");
                
            return fd;
        }

        /// <summary>
        /// Maps the last prepared walk-route type to a sentence. Any other value throws
        /// ArgumentOutOfRangeException, and a missing prepare status throws on access.
        /// </summary>
        public string GetWalkrouteDescription(bool longVersion)
        {
            string wd = "";
            switch (m_lastPrepareStatus.WalkRouteType)
            {
                case RDCenums.RDCwalkRouteTypes.AlphabeticalByID:
                    wd = Translator.Translate("Sorted alphabetically by ID");
                break;
                case RDCenums.RDCwalkRouteTypes.DefinedByFile:
                    wd = Translator.Translate("Sorted as defined by custom walkroute");
                break;
                case RDCenums.RDCwalkRouteTypes.DefaultWalkRoute:
                    wd = Translator.Translate("Sorted as defined by default walkroute");
                break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return wd;
        }


        /// <summary>
        /// Must be called by an outside timer. The body runs every second call, and then at most
        /// one of three sources raises a refresh event: the start delay first, then the import
        /// countdown, then the preparation countdown.
        /// </summary>
        public void OnceAsecond()
        {
            m_TimeCount++;
            if (m_TimeCount < 2)
                return;     //do it only every second time (2 seconds).

            m_TimeCount = 0;
            // While the start delay lasts, a synthetic event is fed through the normal
            // state-change handler, with the monitor as sender. That handler clears the delay.
            if (m_AwaitingStartDelay)
                m_RDCunitHandler_RDCgeneralStateChanged(m_BaseMonitor, new RDCgeneralStateChangeEventArgs(
                    RDCgeneralStateChangeEventTypes.SimulateOnceASecond));
            else if (m_ImportJustCompleted > 0)
            {
                // Subtracts 2 because the body runs once per two calls.
                m_ImportJustCompleted -= 2;
                if (m_ImportJustCompleted <= 0)
                    m_RDCunitHandler_RDCgeneralStateChanged(m_BaseMonitor, new RDCgeneralStateChangeEventArgs(
                        RDCgeneralStateChangeEventTypes.SimulateOnceASecond));
            }
            else if (m_PreparationJustCompleted > 0)
            {
                // Reached only when the start delay is over and the import countdown is zero or
                // less.
                m_PreparationJustCompleted -= 2;
                if (m_PreparationJustCompleted <= 0)
                    m_RDCunitHandler_RDCgeneralStateChanged(m_BaseMonitor, new RDCgeneralStateChangeEventArgs(
                        RDCgeneralStateChangeEventTypes.SimulateOnceASecond));
            }
            
            
        }

        #endregion event handlers



        #region private methods

        /// <summary>
        /// Maps handler state to one panel appearance. The unit is either disconnected or
        /// connected. When connected, the checks run in this order: not yet ready, a file waiting
        /// for import, software states, then transfer status before file status. Some software
        /// states, and an unknown software version, leave the panel unchanged.
        /// </summary>
        private void UpdateSidePanelElement()
        {
            // m_ConnectedBefore is updated on every call before any branch returns.
            if (!(m_RDCunitHandler.RDCisConnected))
            {
                //not connected:
                m_ConnectedBefore = false;
                // These four file statuses mean nothing is pending on the disconnected side, so
                // the panel only waits for a connection.
                if (m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.Unknown
                    || m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileNotFound
                    || m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileNotReadable
                    || m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileIsFresh)
                {   
                    //not connected AND we have started session (perhaps it was the last time we were connected)

                    if (m_RDCunitHandler.IsActiveSyncAvailable)
                    {   //if/once connected, this should be same situation as "nothing done yet" (lower in this method)

                        // Same appearance as at startup, except that the status hint "Click for
                        // Status" is added.
                        m_SidePanelRDCelement.UpdateRdcElement( 
                            RdcIconStates.NotConnected 
                            , Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection.")
                            , RdcTextStates.NotSelectable, RdcCommands.NoCommand 
                            , Translator.Translate("Please connect RDC")
                            , Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection.")
                            , false, null, Translator.Translate("Click for Status")); 
                    }
                    else
                    {
                        // Without sync the panel shows an error icon. Its tooltip asks for sync to
                        // be started and for the Monitor to be restarted, and no command is
                        // offered.
                        string tooltip = Translator.Translate("WARNING: Microsoft ActiveSync is not running.\n")
                            + Translator.Translate("Install/start ActiveSync and then restart Monitor.\n\n")
                            + Translator.Translate("Awaiting Monitor restart.");

                        m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.NoActiveSync
                            , tooltip, RdcTextStates.NotSelectable, RdcCommands.NoCommand 
                            , Translator.Translate("Error: No ActiveSync"), tooltip, false, null, Translator.Translate("Click for Status")); 
                    }

                }
                else if (m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileIsOld)
                {
                    // A file still marked old when the unit leaves means the unit went away
                    // without a new preparation. The text is shown as a failure that cannot be
                    // selected.
                    m_SidePanelRDCelement.UpdateRdcElement( 
                        RdcIconStates.NotConnected, Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection."), RdcTextStates.FailureNotSelectable, RdcCommands.NoCommand, Translator.Translate("Please connect RDC"), Translator.Translate("WARNING: The RDC unit was disconnected\nwithout having been prepared"), false, null, Translator.Translate("Click for Status")); 
                }
                else
                {
                    //not connected AND we have NOT started session (ie 1st/other time/session)

                    if (m_RDCunitHandler.RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.AwaitingUser)
                    {
                        // A non-imported file is still awaiting the user's choice, so import,
                        // ignore and status stay on offer while disconnected. A plain click
                        // imports.
                        List<RdcCommands> rdcCmdListB = new List<RdcCommands>();
                        rdcCmdListB.Add(RdcCommands.ImportDataFile);
                        rdcCmdListB.Add(RdcCommands.IgnoreDataFile);
                        rdcCmdListB.Add(RdcCommands.ShowStatus);

                        m_SidePanelRDCelement.UpdateRdcElement( 
                            RdcIconStates.NotConnected, Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection."), 
                            RdcTextStates.Normal, RdcCommands.ImportDataFile, string.Empty,
                            Translator.Translate("WARNING: The RDC unit was disconnected,\nbut a non-imported file is found"), true, rdcCmdListB, 
                            Translator.Translate("Click for options"));
                    }
                    else
                    {
                        // Any other import status is treated as an import still running, and no
                        // command is offered until it finishes.
                        m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.NotConnected, 
                            Translator.Translate("No RDC unit connected to this PC.\n\nAwaiting connection."), RdcTextStates.NotSelectable, 
                            RdcCommands.NoCommand, Translator.Translate("Importing file"),                                                                                                                       
                            Translator.Translate("WARNING: The RDC unit was disconnected\n")
                            + Translator.Translate("while a non-imported file is found.\n\n")
                            + Translator.Translate("Awaiting file importing to complete."), false, null, Translator.Translate("Click for Status")); 
                    }
                }
            }
            else
            {
                //connected:
                m_ConnectedBefore = true;
                // Checked first, before any file or software status, because those are not yet
                // known right after the unit attaches.
                if (m_RDCunitHandler.RDCisConnectedNotYetReady)
                {
                    //no communication with sw yet. just initiated.
                    m_SidePanelRDCelement.UpdateRdcElement( 
                        RdcIconStates.UnderConnection, Translator.Translate("RDC is connected."), RdcTextStates.NotSelectable, RdcCommands.NoCommand, Translator.Translate("Connecting"), 
                        Translator.Translate("An RDC unit was just connected to this PC.\n\n")
                        + Translator.Translate("Awaiting connection to complete."), false, null, Translator.Translate("Click for Status")); 
                }
                else if (m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileReadOKAwaitsImport)
                {
                    // While the file is being imported, no command is offered. Otherwise, import,
                    // ignore and status are offered, and a click imports.
                    if (m_RDCunitHandler.RDCdataFileImportStatus == RDCenums.RDCdataFileImportStatus.BeingImported)
                    {
                        //file reading/importing already in progress
                        m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.NewDataReady, 
                            Translator.Translate("RDC is connected."), RdcTextStates.NotSelectable, RdcCommands.NoCommand, Translator.Translate("Importing file")
                            , Translator.Translate("RDC data file is being checked/imported.\n\n")
                            + Translator.Translate("Awaiting import to complete."), false, null, Translator.Translate("Click for Status")); 
                    }
                    else
                    {
                        //file exists for impoting. us decide if import.
                        List<RdcCommands> rdcCmdListA = new List<RdcCommands>();
                        rdcCmdListA.Add(RdcCommands.ImportDataFile);
                        rdcCmdListA.Add(RdcCommands.IgnoreDataFile);
                        rdcCmdListA.Add(RdcCommands.ShowStatus);

                        // The click command is ImportDataFile and the text is empty, so the icon
                        // and tooltip carry the message.
                        m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.NewDataReady, 
                            Translator.Translate("RDC is connected."), RdcTextStates.Normal, RdcCommands.ImportDataFile, string.Empty
                            , Translator.Translate("RDC unit connected, new container data file found.\n\n")                                                                                                        
                            + Translator.Translate("Click icon or text to have file imported.\n\n")
                            + Translator.Translate("Click info button for other options\n")
                            + Translator.Translate("or additional information.\n\n")
                            + Translator.Translate("Awaiting user's decision."), true, rdcCmdListA, Translator.Translate("Click for Status"));
                    }
                }
                else if ((m_RDCunitHandler.RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.UnitSWisOlder
                    || m_RDCunitHandler.RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.UnitSWmightNeedUpdate
                    || m_RDCunitHandler.RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.UnitSWisNewer)
                    && (m_RDCunitHandler.RDCsoftwareDownloadStatus == RDCenums.RDCsoftwareDownloadStatus.DownloadFailed
                        || m_RDCunitHandler.RDCsoftwareDownloadStatus == RDCenums.RDCsoftwareDownloadStatus.CancelledByUser))
                {
                    //software version handling: the RDC element is left as it is
                }
                else
                {
                    
                    // Reached when the software status does not need attention or no download
                    // failed or was cancelled. A running download still leaves the panel as it is.
                    if (m_RDCunitHandler.RDCsoftwareDownloadStatus == RDCenums.RDCsoftwareDownloadStatus.BeingDownloaded)
                    {
                        //software download running: the RDC element is left as it is
                    }
                    else
                    {
                        // The return skips every preparation branch below. The panel keeps its
                        // earlier appearance until a later refresh finds the version.
                        if (m_RDCunitHandler.RDCunitSWstatus == RDCenums.RDCsoftwareVersionStatus.Unknown)
                            return;     //software version not known yet

                        // Transfer statuses are tested before the file status, so a failed or
                        // running transfer is shown even when the file in the unit is old.
                        if (m_RDCunitHandler.RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FilePreparationFailed)
                        {
                            // After a failed preparation, only the selection path is offered, and
                            // it is also the click command. Quick preparation is left out.
                            List<RdcCommands> rdcCmdListC = new List<RdcCommands>();
                            rdcCmdListC.Add(RdcCommands.PrepareSelect);
                            if (AllowSimulatedConnect)
                                rdcCmdListC.Add(RdcCommands.SimulateJustConnected);
                            rdcCmdListC.Add(RdcCommands.ShowStatus);
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.WaitingForPreparation, Translator.Translate("RDC is connected."), 
                                RdcTextStates.FailureSelectable, RdcCommands.PrepareSelect, string.Empty,
                                Translator.Translate("Creation of RDC file failed.\n")
                                + Translator.Translate("You may try changing selection or walk-route.\n\n")
                                + Translator.Translate("Awaiting preparation."), true, rdcCmdListC, Translator.Translate("Click for options"));
                            }
                        else if (m_RDCunitHandler.RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileIsEmpty)
                        {
                            // An empty result offers both prepare paths, and a click repeats the
                            // quick one.
                            List<RdcCommands> rdcCmdListF = new List<RdcCommands>();
                            rdcCmdListF.Add(RdcCommands.PrepareQuick);
                            rdcCmdListF.Add(RdcCommands.PrepareSelect);
                            if (AllowSimulatedConnect)
                                rdcCmdListF.Add(RdcCommands.SimulateJustConnected);
                            rdcCmdListF.Add(RdcCommands.ShowStatus);
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.WaitingForPreparation, Translator.Translate("RDC is connected."), 
                                RdcTextStates.Normal, RdcCommands.PrepareQuick, string.Empty,
                                Translator.Translate("Preparation result: No RDC containers were found.\n")
                                + Translator.Translate("You may try changing selection.\n\n")
                                + Translator.Translate("Awaiting preparation."), true, rdcCmdListF, Translator.Translate("Click for options"));
                            }
                        else if (m_RDCunitHandler.RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileIsBeingPrepared)
                        {
                            // No command is offered while the file is being built.
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.WaitingForPreparation, Translator.Translate("RDC is connected."), 
                                RdcTextStates.NotSelectable, RdcCommands.NoCommand, Translator.Translate("Being prepared"),
                                Translator.Translate("RDC file is being prepared.\n\n")
                                + Translator.Translate("Awaiting completion."), false, null, Translator.Translate("Click for Status"));
                            }
                        else if (m_RDCunitHandler.RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileIsBeingTransferred)
                        {
                            // No command is offered while the file is being transferred.
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.WaitingForPreparation, Translator.Translate("RDC is connected."), 
                                RdcTextStates.NotSelectable, RdcCommands.NoCommand, Translator.Translate("Being transferred"),
                                Translator.Translate("RDC file is being transferred.\n\n")
                                + Translator.Translate("Awaiting completion."), false, null, Translator.Translate("Click for Status")); 
                        }
                        else if (m_RDCunitHandler.RDCdataFileTransferStatus == RDCenums.RDCdataFileTransferStatus.FileTransferFailed)
                        {
                            // A failed transfer is shown as a selectable failure, and a click
                            // retries the quick preparation.
                            List<RdcCommands> rdcCmdListE = new List<RdcCommands>();
                            rdcCmdListE.Add(RdcCommands.PrepareQuick);
                            rdcCmdListE.Add(RdcCommands.PrepareSelect);
                            if (AllowSimulatedConnect)
                                rdcCmdListE.Add(RdcCommands.SimulateJustConnected);
                            rdcCmdListE.Add(RdcCommands.ShowStatus);
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.WaitingForPreparation, Translator.Translate("RDC is connected."), 
                                RdcTextStates.FailureSelectable, RdcCommands.PrepareQuick, string.Empty
                                , Translator.Translate("WARNING: Transfer of RDC file FAILED!\n\n")
                                + Translator.Translate("Awaiting preparation."), true, rdcCmdListE, Translator.Translate("Click for options"));
                            }
                        else if (m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileIsOld
                            || m_RDCunitHandler.FileInUnitStatus == RDCenums.RDCdataFileInUnitStatus.FileNotFound)
                        {
                            // The connected unit holds an old file or none, so the panel asks for
                            // a preparation, with quick preparation as the click command.
                            string staBrieef = Translator.Translate("Prepare inspection");
                            string tooltip = Translator.Translate("RDC unit connected.\n\n") + Translator.Translate("Awaiting preparation.");
                            List<RdcCommands> rdcCmdListD = new List<RdcCommands>();
                            rdcCmdListD.Add(RdcCommands.PrepareQuick);
                            rdcCmdListD.Add(RdcCommands.PrepareSelect);
                            if (AllowSimulatedConnect)
                                rdcCmdListD.Add(RdcCommands.SimulateJustConnected);
                            rdcCmdListD.Add(RdcCommands.ShowStatus);
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.WaitingForPreparation, Translator.Translate("RDC is connected."), 
                                RdcTextStates.Normal, RdcCommands.PrepareQuick, string.Empty, 
                                tooltip, true, rdcCmdListD, Translator.Translate("Click for options"));
                        }
                        else
                        {   //RDC file was transferred OK, or it was ready.
                            // Every remaining combination counts as prepared. The unit shows as
                            // ready, and its commands re-prepare instead of prepare.
                            List<RdcCommands> rdcCmdListG = new List<RdcCommands>();
                            rdcCmdListG.Add(RdcCommands.ReprepareQuick);
                            rdcCmdListG.Add(RdcCommands.ReprepareSelect);
                            if (AllowSimulatedConnect)
                                rdcCmdListG.Add(RdcCommands.SimulateJustConnected);
                            rdcCmdListG.Add(RdcCommands.ShowStatus);
                            m_SidePanelRDCelement.UpdateRdcElement( RdcIconStates.IsPrepared, Translator.Translate("RDC is connected."), 
                                RdcTextStates.Normal, RdcCommands.ReprepareQuick, string.Empty,
                                Translator.Translate("RDC unit is ready.\n")
                                + Translator.Translate("Please start your manual inspection.\n\n")
                                + Translator.Translate("Awaiting disconnection."), true, rdcCmdListG, Translator.Translate("Click for options"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The handler does the import only if the ReceiveListFromRDC permission check passes.
        /// Otherwise the method returns without importing.
        /// </summary>
        private void ImportRetrievedFile()
        {
            //Event is handled inside RDC_Monitor

            if (!(UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ReceiveListFromRDC, BaseMonitor.Instance)))
                return;

            m_RDCunitHandler.ImportRetrievedDataFiles();
        }

        /// <summary>
        /// Uses the same permission as import. The retrieved files are dropped only when the user
        /// answers Yes in the confirmation box.
        /// </summary>
        private void IgnoreRetrievedFile()
        {
            //Event is handled inside RDC_Monitor.

            if (!(UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ReceiveListFromRDC, BaseMonitor.Instance)))
                return;

            if (MessageBox.Show("Are you sure that there are no valuable data in the RDC?", "Warning", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                m_RDCunitHandler.IgnoreRetrievedDataFiles();
        }

        /// <summary>
        /// Passes straight to the handler. The panel is refreshed by the caller afterwards.
        /// </summary>
        private void SimulateJustConnected()
        {
            m_RDCunitHandler.SimulateJustConnected();
        }



        /// <summary>
        /// Does nothing while the selector form is open. After the SendListToRDC permission check,
        /// the stored default walk route is refreshed for non-alphabetical routes. A custom route
        /// is then checked against the plan, and the user may cancel. The quick record is then
        /// copied and sent.
        /// </summary>
        private void PrepareInspectionQuick()
        {
            //event message handled inside RDC_Monitor, if selectorForm was null
            if (m_selectorForm == null)
            {
                if (!(UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.SendListToRDC, BaseMonitor.Instance)))
                    return;

                // Alphabetical routes need no walk-route data, so the refresh and checks are
                // skipped for them.
                if (m_RDCselectorRecord.WalkRouteType != RDCenums.RDCwalkRouteTypes.AlphabeticalByID)
                {
                    //validate that walk route in selector record is same as current official default walkroute
                    //update wr. in record, and eventually selection(s) using old has to be changed.
                    bool updateDefRec = false;
                    // A missing route or an empty GUID causes the full default route to be fetched
                    // without a comparison.
                    if (m_RDCselectorRecord.DefaultWalkRouteLastRetrieved == null
                        || m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID == Guid.Empty)
                    {
                        m_RDCselectorRecord.DefaultWalkRouteLastRetrieved = m_RCB.GetWalkRoute(
                            RDCwalkRoute.DefaultWalkRouteFileName);
                        updateDefRec = true;
                    }
                    else
                    {
                        // Only the GUID is requested first. The full route is fetched only when
                        // that GUID differs from the stored one.
                        Guid currentDefGuid = m_RCB.GetWalkRouteGuid(RDCwalkRoute.DefaultWalkRouteFileName);
                        if (currentDefGuid != m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID)
                        {
                            m_RDCselectorRecord.DefaultWalkRouteLastRetrieved = m_RCB.GetWalkRoute(
                                RDCwalkRoute.DefaultWalkRouteFileName);
                            updateDefRec = true;
                        }
                    }
                    // The refresh changes the in-memory quick record, and that change stays even
                    // if the user cancels below.
                    if (updateDefRec)
                    {
                        if (m_RDCselectorRecord.WalkRouteType == RDCenums.RDCwalkRouteTypes.DefaultWalkRoute)
                            m_RDCselectorRecord.LastSelectedWalkRoute = m_RDCselectorRecord.DefaultWalkRouteLastRetrieved;
                        else if (m_RDCselectorRecord.WalkRouteType == RDCenums.RDCwalkRouteTypes.DefinedByFile)
                        {
                            //compare default to cust. wr: who is missing marks from each other ?
                            List<string> missingLocsInDefRoute = new List<string>();
                            List<string> missingLocsInCustomRoute = new List<string>();
                            // Fills both lists through ref and returns whether validation
                            // succeeded. Which warnings follow depends on the return value.
                            bool success = m_RDCselectorRecord.ValidateCustomWalkroute(ref missingLocsInDefRoute, ref missingLocsInCustomRoute);

                            //send mbox
                            if (success)
                            {
                                // The message lists up to four locations separated by tabs. With 6
                                // missing, it uses the "first four" heading and shows four names
                                // with three tabs. Answering No ends the method without sending
                                // anything.
                                if (missingLocsInCustomRoute.Count > 0)
                                {
                                    string mbText = Translator.Translate("In the container plan,\n")
                                        + missingLocsInCustomRoute.Count.ToString() + " "
                                        + Translator.Translate("locations are defined that are\n")
                                        + Translator.Translate("not found in the custom walk route.\n");
                                    if (missingLocsInCustomRoute.Count <= 4)
                                        mbText += Translator.Translate("The not covered locations are:\n");
                                    else
                                        mbText += Translator.Translate("The first four not covered locations are:\n");

                                    int antLocs = missingLocsInCustomRoute.Count;
                                    if (antLocs > 4)
                                        antLocs = 4;
                                    for (int i = 0; i < antLocs; i++)
                                    {
                                        mbText += missingLocsInCustomRoute[i];
                                        if (i < (antLocs - 1))
                                            mbText += "\t";
                                    }
                                    mbText += "\n\n" + Translator.Translate("Do you want to use the custom walk route anyway?");
                                    if (MessageBox.Show(mbText,
                                        Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                                        == DialogResult.No)
                                    {
                                        return;
                                    }

                                }
                                // A second, separate warning built the same way from the other
                                // list. Both can appear one after the other, and a No to either
                                // one cancels.
                                if (missingLocsInDefRoute.Count > 0)
                                {
                                    string mbText = Translator.Translate("In the container plan,\n")
                                        + missingLocsInDefRoute.Count.ToString() + " "
                                        + Translator.Translate("locations are defined that are\n")
                                        + Translator.Translate("not found in the custom walk route.\n");
                                    if (missingLocsInDefRoute.Count <= 4)
                                        mbText += Translator.Translate("The missing locations are:\n");
                                    else
                                        mbText += Translator.Translate("The first four missing locations are:\n");

                                    int antLocs = missingLocsInDefRoute.Count;
                                    if (antLocs > 4)
                                        antLocs = 4;
                                    for (int i = 0; i < antLocs; i++)
                                    {
                                        mbText += missingLocsInDefRoute[i];
                                        if (i < (antLocs - 1))
                                            mbText += "\t";
                                    }
                                    mbText += "\n\n" + Translator.Translate("Do you want to use the custom walk route anyway?");
                                    if (MessageBox.Show(mbText,
                                        Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                                        == DialogResult.No)
                                    {
                                        return;
                                    }
                                }

                            }
                            else
                            {
                                // When validation fails, only the first list is reported.
                                // Answering Yes still goes on to send the quick record.
                                if (missingLocsInDefRoute.Count > 0)
                                {
                                    string mbText = Translator.Translate("In the custom walk route,\n")
                                        + missingLocsInDefRoute.Count.ToString() + " "
                                        + Translator.Translate("locations are defined that are\n")
                                        + Translator.Translate("not found in the container plan.\n");
                                    if (missingLocsInDefRoute.Count <= 4)
                                        mbText += Translator.Translate("The missing locations are:\n");
                                    else
                                        mbText += Translator.Translate("The first four missing locations are:\n");

                                    int antLocs = missingLocsInDefRoute.Count;
                                    if (antLocs > 4)
                                        antLocs = 4;
                                    for (int i = 0; i < antLocs; i++)
                                    {
                                        mbText += missingLocsInDefRoute[i];
                                        if (i < (antLocs - 1))
                                            mbText += "\t";
                                    }
                                    mbText += "\n\n" + Translator.Translate("Do you want to use the custom walk route anyway?");
                                    if (MessageBox.Show(mbText,
                                        Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                                        == DialogResult.No)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                    
                // Two separate copies are made. PrepareInspection may rewrite SelectionType and
                // ListOfIDs for a container-summary selection, and the copies keep the quick
                // record and the last-prepared record from being changed by that.
                m_RDCselectorRecordLastPrepare = new RDCselectorRecord(m_RDCselectorRecord);
                PrepareInspection(new RDCselectorRecord(m_RDCselectorRecord));
            }
        }


        /// <summary>
        /// Does nothing while the selector form is open. It needs the DecidePreparationListForRdc
        /// permission. Unlike the quick path, it refreshes the default route for every walk-route
        /// type before opening the form.
        /// </summary>
        private void PrepareInspectionSelect()
        {
            //eventmessage handled inside RDC_Monitor, if m_selectorForm was null
            if (m_selectorForm == null)
            {
                if (!(UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.DecidePreparationListForRdc, BaseMonitor.Instance)))
                    return;

                //validate that walk route in selector record is same as current official default walkroute
                //update wr. in record, and eventually selection(s) using old has to be changed.
                bool updateDefRec = false;
                // Unlike the quick path, the route is fetched once below, after the decision is
                // made, rather than inside each branch.
                if (m_RDCselectorRecord.DefaultWalkRouteLastRetrieved == null
                    || m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID == Guid.Empty)
                    updateDefRec = true;
                else
                {
                    Guid currentDefGuid = m_RCB.GetWalkRouteGuid(RDCwalkRoute.DefaultWalkRouteFileName);
                    if (currentDefGuid != m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID)
                        updateDefRec = true;
                }
                if (updateDefRec)
                {
                    m_RDCselectorRecord.DefaultWalkRouteLastRetrieved = m_RCB.GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);

                    // Only a record set to the default route adopts the new route as its last
                    // selected one. A custom route is left for the form to handle.
                    if (m_RDCselectorRecord.WalkRouteType == RDCenums.RDCwalkRouteTypes.DefaultWalkRoute)
                        m_RDCselectorRecord.LastSelectedWalkRoute = m_RDCselectorRecord.DefaultWalkRouteLastRetrieved;
                }

                // The form works on a copy, so closing it without returning leaves the quick
                // record as it was apart from the route refresh.
                m_RDCselectorRecordTemporary = new RDCselectorRecord(m_RDCselectorRecord);
                m_selectorForm = new RDCselector(m_RDCselectorRecordTemporary, this);
                // Unsubscribed again in the close handler, so each form instance holds only its
                // own subscription.
                m_selectorForm.FormClosed += m_selectorForm_FormClosed;

                // Opened non-modally, with the monitor as owner. The method returns at once, and
                // the work continues in PrepareSelectReturn.
                m_selectorForm.Show(m_BaseMonitor);
            }
        }

        /// <summary>
        /// Detaches the handler and clears the field so the next prepare command can open a new
        /// form. The panel is then refreshed.
        /// </summary>
        private void m_selectorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_selectorForm.FormClosed -= m_selectorForm_FormClosed;
            m_selectorForm = null;

            UpdateSidePanelElement();
        }

        /// <summary>
        /// Called by the selector form. The temporary record is passed on directly, not copied, so
        /// a container-summary conversion rewrites that temporary record. The quick record and the
        /// last-prepared record are copies taken beforehand.
        /// </summary>
        internal void PrepareSelectReturn()
        {
            //update persistent status (file), and let the Monitor know it!
            //done so only it it was checked in local SelectorRecord 
            if (m_RDCselectorRecordTemporary.SaveAsQuick)
            {
                // The quick record is replaced and saved only when SaveAsQuick is set.
                m_QuickAvailable = true;
                m_RDCselectorRecord = new RDCselectorRecord(m_RDCselectorRecordTemporary);
                m_fileServer.StoreFile(c_persistFileNameSelectorRecord, m_RDCselectorRecord.Save());
            }

            m_RDCselectorRecordLastPrepare = new RDCselectorRecord(m_RDCselectorRecordTemporary);

            PrepareInspection(m_RDCselectorRecordTemporary);
        }

        /// <summary>
        /// A container-summary selection is first turned into an explicit ID list, taken from a
        /// summary control hosted briefly on a hidden form. The selection and walk route are then
        /// built and handed to the handler. An empty or unresolved summary disables quick
        /// preparation and sends nothing.
        /// </summary>
        private void PrepareInspection(RDCselectorRecord sr)
        {

            //handle Container Summary selection type. Must be converted to a listOfIDs for RDC.
            if (sr.SelectionType == RDCenums.RDCcontainerSelectionTypes.ContSummDecides)
            {
                //first find selected Container Summary
                LayoutSetting ls = LayoutSetting.GetLayout(sr.SelectedContSumm, FlashingGridBase.LayoutOwners[LayoutOwner.ContainerSummary], false);
                // No layout exists for the stored summary name, so the user is warned and quick
                // preparation is switched off until a new selection is made.
                if (ls == null)
                {
                    MessageBox.Show(Translator.Translate("The selected Container Summary version was not found.\n")
                                    + Translator.Translate("Please change your RDC selections."),
                                    Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_QuickAvailable = false;
                    UpdateSidePanelElement();
                    return;
                }

                // Placed 50 pixels past the right edge of the primary monitor, so it is off the
                // primary screen while shown.
                if (m_HiddenForm == null)
                {
                    m_HiddenForm = new System.Windows.Forms.Form();
                    m_HiddenForm.Size = new System.Drawing.Size(30, 30);
                    m_HiddenForm.StartPosition = FormStartPosition.Manual;
                    m_HiddenForm.ShowInTaskbar = false;

                    m_HiddenForm.Location = new System.Drawing.Point(System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width + 50, 100);
                }

                // The control is named after the layout's configuration name, with invalid
                // characters removed.
                containerSummary = new ContainerSummaryViewUC(m_IsTerminal, BaseMonitor.RemoveInvalidCharacters(((MonitorConfiguration)ls).Name), false, true);

                containerSummary.CurrentLayout = ls;
                // The form is shown and the control added before the IDs are read. The control is
                // then closed, disposed and removed, and the form is hidden again.
                m_HiddenForm.Show();
                m_HiddenForm.Controls.Add(containerSummary);

                List<IReeferContainer> listOfIDs = containerSummary.GetIDsOfAllContainersInList();
                containerSummary.Close();
                containerSummary.Dispose();
                m_HiddenForm.Controls.Clear();
                m_HiddenForm.Hide();

                // A summary that lists no containers sends nothing and switches quick preparation
                // off.
                if (listOfIDs.Count == 0)
                {
                    m_QuickAvailable = false;
                    UpdateSidePanelElement();
                    return;
                }

                // Only each container's ContainerID is kept.
                MyIDList cids = new MyIDList();
                foreach (IReeferContainer rc in listOfIDs)
                    cids.Add(rc.ContainerID);
                RDClistOfIDs myList = new RDClistOfIDs(cids);

                // The record now holds the ID list and ListOfIDs as its type, so the unit receives
                // a plain ID list.
                sr.ListOfIDs = myList;
                sr.SelectionType = RDCenums.RDCcontainerSelectionTypes.ListOfIDs;
            }

            // A new, empty walk route is used when the record has no last selected route.
            RDCcontainerSelection cs = new RDCcontainerSelection(sr);
            RDCwalkRoute wr = new RDCwalkRoute();
            if (sr.LastSelectedWalkRoute != null)
                wr = sr.LastSelectedWalkRoute;

            string userForEvents = UserAuthenticationMonitor.GetCurrentUserAsString();
            // An empty login string is replaced by the translated word "User" for the handler's
            // events.
            if (userForEvents.Equals(string.Empty))
                userForEvents = Translator.Translate("User");

            m_RDCunitHandler.PrepareInspection(cs, wr, sr.WalkRouteType, userForEvents);

        }


        #endregion private methods


        /// <summary>
        /// Callback given to the handler. It maps an event type to a user action, a text and a
        /// count, then submits one general event. The defaults are ReceiveListFromRDC and "RDC data
        /// imported OK". An unlisted type is logged with those defaults.
        /// </summary>
        public void RcCreateEvent(RDCeventTypes evTyp)
        {
            RcUserActionIDs usrActID = RcUserActionIDs.ReceiveListFromRDC;
            string infoText = Translator.Translate("RDC data imported OK");
            // Despite its name, this holds a count. Only the export-OK and import-OK cases fill
            // it, for example "37". The other cases leave it empty.
            string containerIDs = string.Empty;
            switch (evTyp)
            {
                case RDCeventTypes.DataFileExportOK:
                    usrActID = RcUserActionIDs.SendListToRDC;
                    infoText = Translator.Translate("RDC data exported OK");
                    containerIDs = m_RDCunitHandler.LastExportedContainerCount.ToString();
                    break;
                case RDCeventTypes.DataFileExportFailed:
                    usrActID = RcUserActionIDs.SendListToRDC;
                    infoText = Translator.Translate("RDC data export failed");
                    break;
                case RDCeventTypes.DataFileImportOK:
                    containerIDs = m_RDCunitHandler.LastImportedContainerCount.ToString();
                    break;
                case RDCeventTypes.DataFileImportOKNoChanges:
                    infoText = Translator.Translate("RDC data imported OK, no changes found");
                    break;
                case RDCeventTypes.DataFileImportCancelledByUser:
                    infoText = Translator.Translate("RDC data import cancelled by user");
                    break;
                case RDCeventTypes.DataFileImportOKbutIgnoredData:
                    infoText = Translator.Translate("RDC data imported OK, some changes were ignored (container deleted or monitored)");
                    break;
                case RDCeventTypes.DataFileImportFailedFileCorrupt:
                    infoText = Translator.Translate("RDC data import failed (file was corrupt)");
                    break;
                case RDCeventTypes.DataFileImportFailedRecordError:
                    infoText = Translator.Translate("RDC data import failed (one or more records in file not readable)");
                    break;
                case RDCeventTypes.DataFileImportFailedWriteError:
                    infoText = Translator.Translate("RDC data import failed (one or more containers could not be updated due to error)");
                    break;
                case RDCeventTypes.SoftwareDownloadOK:
                    usrActID = RcUserActionIDs.SendNewSoftwareToRDC;
                    infoText = Translator.Translate("RDC software downloaded OK");
                    break;
                case RDCeventTypes.SoftwareDownloadFailed:
                    usrActID = RcUserActionIDs.SendNewSoftwareToRDC;
                    infoText = Translator.Translate("RDC software download failed");
                    break;
                case RDCeventTypes.SoftwareDownloadCancelledByUser:
                    usrActID = RcUserActionIDs.SendNewSoftwareToRDC;
                    infoText = Translator.Translate("RDC software download cancelled by user");
                    break;
                default:
                    break;
            }

            // Unlike the other methods, this uses CurrentUser.UserID, and falls back to the
            // translated "User" when there is no current user.
            string userForEvents = Translator.Translate("User");
            if (UserAuthenticationMonitor.CurrentUser != null)
                userForEvents = UserAuthenticationMonitor.CurrentUser.UserID;

            m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(usrActID, containerIDs, string.Empty, string.Empty,
                Guid.Empty, infoText, string.Empty, userForEvents));
        }
            
        //Non-static, to help RDCselector closing itself when everything is complete.
        public bool CreateListOfIDs(MyIDList listOfIDs)
        {
            // An empty list returns false and changes nothing.
            if (listOfIDs.Count > 0)
            {
                // Stored in the in-memory quick record only. Nothing is written to the file server
                // here.
                m_RDCselectorRecord.ListOfIDs = new RDClistOfIDs(listOfIDs);
                // While the selector form is open, the list is passed on to the form and its
                // return value is returned.
                if (m_selectorForm != null)
                    return m_selectorForm.CreateListOfIDs(listOfIDs);
                else
                {
                    // Connected with no file waiting for import: a filter-only selection is
                    // widened to filter and list, and the selector form opens. The method returns
                    // true either way.
                    if (m_RDCunitHandler.RDCisConnected && 
                        m_RDCunitHandler.FileInUnitStatus != RDCenums.RDCdataFileInUnitStatus.FileReadOKAwaitsImport)
                    {
                        if (m_RDCselectorRecord.SelectionType == RDCenums.RDCcontainerSelectionTypes.FilterDefinition)
                            m_RDCselectorRecord.SelectionType = RDCenums.RDCcontainerSelectionTypes.BothListAndFilter; //vælg altså både filter og ID-list approach
                        PrepareInspectionSelect();
                    }
                    else
                    {
                        // Otherwise a help message says whether the unit still has to be
                        // connected. The method still returns true.
                        string helpText = Translator.Translate("The RDC list is ready.\n\n");
                        if (m_RDCunitHandler.RDCisConnected)
                            helpText += Translator.Translate("Please select and complete\nthe appropriate RDC command(s).\n\n");
                        else
                            helpText += Translator.Translate("Please connect the RDC unit,\nand then select and complete\nthe appropriate RDC command(s).\n\n");

                        MessageBox.Show(helpText
                            + Translator.Translate("After this, use RDC button\n\"Prepare inspection (select)\"\n")
                            + Translator.Translate("to send the list to the RDC."),
                            Translator.Translate("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Forwards to the handler only in demo mode and when the handler exists. Otherwise nothing
        /// happens.
        /// </summary>
        public void StartDemo()
        {
            if (m_DemoMode && m_RDCunitHandler != null)
                m_RDCunitHandler.StartDemo();
        }

    }
}
