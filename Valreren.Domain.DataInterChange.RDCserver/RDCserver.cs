/*
 * Selects reefer containers from a host-supplied list and passes them to one of two data-file
 * formats, and imports fetched files back by trying one format and then the other. All host access
 * goes through callbacks handed to the constructor and kept in readonly fields, and the server
 * passes itself to the format classes. A static event lets any subscriber learn of container
 * updates. The interface's walk-route and alarm-definition members return fixed failure values.
 */
using System;
using System.Collections.Generic;
using Valreren.Domain.DataInterChange.RDCcommon;
using ContainerPlanModel;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using Valreren.Framework.Business.Interfaces;
using ContainerDataPoint = Valreren.Framework.Business.Interfaces.ContainerDataPoint;
using ReeferControllerType = Valreren.Framework.Business.Interfaces.ReeferControllerType;

namespace Valreren.Domain.DataInterChange.RDCserver
{
    /// <summary>
    /// Carries one container update to subscribers of the server's static event: the container, the
    /// source that updated it, and the quick-status telegram that came with it, which may be null.
    /// </summary>
    public class RDC_ContianerUpdatedEventArgs : EventArgs
    {
        private IReeferContainer _cont;
        private UpdateSource _origin;
        private QuickStatusTelegramsFromContainer _tlg17ForGALDALOR;

        public IReeferContainer Cont
        {
            get
            {
                return _cont;
            }
            set
            {
                _cont = value;
            }
        }

        public UpdateSource Source
        {
            get
            {
                return _origin;
            }
            set
            {
                _origin = value;
            }
        }

        public QuickStatusTelegramsFromContainer Tlg17ForGALDALOR
        {
            get
            {
                return _tlg17ForGALDALOR;
            }
            set
            {
                _tlg17ForGALDALOR = value;
            }
        }
    }

    public class RDCServer : IRDCServer
    {
        /// <summary>
        /// Being static, the event and its subscriber list are shared by every server instance in
        /// the process.
        /// </summary>
        public static event EventHandler<RDC_ContianerUpdatedEventArgs> RDC_ContainerUpdated;

        /// <summary>
        /// Fills a new argument object and raises the event with a null sender, because no instance
        /// is involved. Handlers must therefore take everything they need from the arguments. With
        /// no subscribers, the call does nothing.
        /// </summary>
        public static void OnRDC_ContainerUpdated(IReeferContainer cont, UpdateSource source, QuickStatusTelegramsFromContainer t17)
        {
            RDC_ContianerUpdatedEventArgs args = new RDC_ContianerUpdatedEventArgs();
            args.Cont = cont;
            args.Source = source;
            args.Tlg17ForGALDALOR = t17;

            if (RDC_ContainerUpdated != null)
                RDC_ContainerUpdated(null, args);
        }

        public delegate List<IReeferContainer> GetContainersDelegate();
        public delegate bool UpdateRDCAlarmTextDelegate(bool inAlarm, string desc, IReeferContainer cont, bool forceAck);
        public delegate IReeferContainer IGetExistingDelegate(string containerID);
        public delegate IReeferContainer CreateContainerDelegate(string containerID);
        /// <summary>
        /// Source of the containers for file preparation. It is called once per request, and the
        /// list it returns is walked in order.
        /// </summary>
        private readonly GetContainersDelegate m_GetContainers;
        public delegate string GetRDCalarmTextDelegate(IReeferContainer cont);
        /// <summary>
        /// These callbacks are internal rather than private, so other types in this assembly can
        /// reach them through a server instance.
        /// </summary>
        internal readonly UpdateRDCAlarmTextDelegate m_UpdateRDCalarmText;
        internal readonly GetRDCalarmTextDelegate m_GetRDCalarmText;
        internal readonly IGetExistingDelegate m_IGetExisting;
        internal readonly CreateContainerDelegate m_CreateContainer;
        /// <summary>
        /// The ref flag lets the host report something back about the failure source as well as the
        /// success result.
        /// </summary>
        public delegate bool SetContainerDataPointDelegate(Guid whichContainer, ContainerDataPoint whichDataPoint, string newValue, UpdateSource origin, DoubleTime lastUpdated, ref bool ErrorReasonSource);
        internal readonly SetContainerDataPointDelegate m_SetContainerDataPoint;
        public delegate List<IAlarm> GetAlarmsForContainerDelegate(IReeferContainer cont);
        internal readonly GetAlarmsForContainerDelegate m_GetAlarmsForContainer;
        public delegate bool UpdateAlarmsForContainerDelegate(IReeferContainer cont, List<AlarmKey> alarms, AlarmCreator creator);
        internal readonly UpdateAlarmsForContainerDelegate m_UpdateAlarmsForContainer;
        public delegate bool UpdateControllerGroupDelegate(int group, IReeferContainer cont);
        internal readonly UpdateControllerGroupDelegate m_UpdateControllerGroup;

        private int JustForTest = 0;

        //for testing
        RDCServer()
        {
        }

        /// <summary>
        /// Only stores the callbacks, in the fields named after them, and checks none of them. A
        /// null callback fails only when it is invoked; for example, a null GetContainers throws
        /// when a file is prepared.
        /// </summary>
        public RDCServer(GetContainersDelegate GetContainers, UpdateRDCAlarmTextDelegate UpdateRDCalarm, GetRDCalarmTextDelegate GetRDCalarmText,
            IGetExistingDelegate IGetExisting, SetContainerDataPointDelegate SetContainerDataPoint, CreateContainerDelegate createContainer,
            GetAlarmsForContainerDelegate getAlarmsForContainer, UpdateAlarmsForContainerDelegate updateAlarmsForContainer, UpdateControllerGroupDelegate updateControllerGroup)
        {
            m_GetContainers = GetContainers;
            m_UpdateRDCalarmText = UpdateRDCalarm;
            m_GetRDCalarmText = GetRDCalarmText;
            m_IGetExisting = IGetExisting;
            m_CreateContainer = createContainer;
            m_SetContainerDataPoint = SetContainerDataPoint;
            m_GetAlarmsForContainer = getAlarmsForContainer;
            m_UpdateAlarmsForContainer = updateAlarmsForContainer;
            m_UpdateControllerGroup = updateControllerGroup;
        }

        /// <summary>
        /// This overload has no deleted-indicator arguments and does no work. It always yields a
        /// null file and OtherError.
        /// </summary>
        public RDCenums.RDCdataFilePreparationResult RequestPreparedRDCdataFile(RDCenums.RDCfileTypes typeOfRDCfile, FileFormatVersions versionOfRDCplusFile, RDCcontainerSelection contSelection, string user, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, out RDCdataFileGeneric preparedFile)
        {
            preparedFile = null;
            return RDCenums.RDCdataFilePreparationResult.OtherError;
        }

        /// <summary>
        /// Builds a common record list from the containers that pass the sensor, flag and type
        /// filters, each record with a walk-route index and port. It then hands the list to the
        /// converter for the requested file type. The result is NoContainersSelected if nothing
        /// passed, OtherError for an unknown file type, and otherwise FileOK.
        /// </summary>
        public RDCenums.RDCdataFilePreparationResult RequestPreparedRDCdataFile(RDCenums.RDCfileTypes typeOfRDCfile, FileFormatVersions versionOfRDCplusFile, RDCcontainerSelection contSelection, string user, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, out RDCdataFileGeneric preparedFile, string deletedIndicator, bool deletedIndicatorPrefixed)
        {
            RDCdataFileCommon dataFile;

            dataFile = new RDCdataFileCommon();
            foreach (IReeferContainer container in m_GetContainers())
            {
                // Containers whose reefer type is a modem without controller (a sensor) are never put into a data file, whatever
                // the selection filters say.
                IDataPoint value = container.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
                // The type test keeps the cast from throwing when the data point holds some other
                // kind of value.
                if (value != null && value.ObjectValue is ReeferControllerType && (ReeferControllerType)value.ObjectValue == ReeferControllerType.ModemWithoutController)
                {
                    continue;
                }
                // These defaults are passed by ref for the selection to overwrite. When
                // GetSelectionResult returns false, the container is dropped, whatever these hold.
                RDCenums.RDCcontainerSelectionFilters containertype = RDCenums.RDCcontainerSelectionFilters.AllContainers;
                bool alarmFilter = false, emptyFilter = false;
                if (contSelection.GetSelectionResult(container.ContainerID, ref containertype, ref alarmFilter, ref emptyFilter))
                {
                    IDataPoint dblPrt;
                    // With the empty flag set, only containers whose location point was
                    // last set manually are kept.
                    if (emptyFilter)
                    {
                        dblPrt = container.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location);
                        if (dblPrt == null || dblPrt.LastUpdateSource != UpdateSource.Manual)
                            continue;
                    }
                    // The alarm flag repeats the empty flag's manual-location test. It also drops
                    // locations whose state is Unknown or whose value is blank. When both flags
                    // are set, a container must pass both tests.
                    if (alarmFilter)
                    {
                        dblPrt = container.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location);
                        if (dblPrt == null || dblPrt.State == ErrorState.Unknown || dblPrt.LastUpdateSource != UpdateSource.Manual
                            || dblPrt.ValueString.Trim().Equals(string.Empty))
                            continue;
                    }
                    // The port is read as a value here, not as a data point, so it is taken even
                    // when neither flag required it; a container without one gets an empty port.
                    string activePort = Convert.ToString(container.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location));

                    bool filtermatch = false;
                    // A filter value with no case here leaves filtermatch false, so the container
                    // is dropped.
                    switch (containertype)
                    {
                        case RDCenums.RDCcontainerSelectionFilters.AllContainers:
                            filtermatch = true;
                            break;
                        case RDCenums.RDCcontainerSelectionFilters.NoModemContainersOnly:
                            dblPrt = container.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
                            // A controller type that is missing, reads "Unknown", or was set by
                            // the system counts as having no modem.
                            filtermatch = dblPrt == null || dblPrt.ValueNoUnitString.Equals("Unknown") || dblPrt.LastUpdateSource == UpdateSource.System;
                            break;
                        // First applies the no-modem test. A container that fails it is checked on
                        // quick-status point 0, and it matches if that point is missing, was set
                        // by System or Operator, or is in any state other than NotAvailable.
                        // Example: a modem-reported controller type with point 0 from another
                        // source in state NotAvailable does not match.
                        case RDCenums.RDCcontainerSelectionFilters.NoFreshDataContainersOnly:
                            dblPrt = container.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
                            filtermatch = dblPrt == null || dblPrt.ValueNoUnitString.Equals("Unknown") || dblPrt.LastUpdateSource == UpdateSource.System;
                            if (!filtermatch)
                            {
                                dblPrt = container.GetDataPoint(ContainerDataPoint.MonitoredContainerQuickStatusDataPoint0);
                                filtermatch = dblPrt == null;
                                if (!filtermatch)
                                {
                                    if (dblPrt.LastUpdateSource == UpdateSource.System || dblPrt.LastUpdateSource == UpdateSource.Operator)
                                        filtermatch = true;
                                    else
                                        filtermatch = dblPrt.State != ErrorState.NotAvailable;
                                }
                            }
                            break;
                        case RDCenums.RDCcontainerSelectionFilters.ContainersWithAlarmsOnly:
                            // Assumes every container implements IAlarmable. One that does not
                            // throws InvalidCastException.
                            filtermatch = ((IAlarmable)container).Alarms.Count > 0;
                            break;
                        case RDCenums.RDCcontainerSelectionFilters.SpecialReefersOnly:
                            filtermatch = container.IsSpecialReefer;
                            break;
                    }
                    if (filtermatch)
                    {
                        // Alphabetical routes give every record index 0. Any other route type
                        // looks up the port in walkRoute, so walkRoute must not be null then, and
                        // a container with an empty port is looked up by that empty string.
                        int routeValue = 0;
                        if (walkRouteType != RDCenums.RDCwalkRouteTypes.AlphabeticalByID)
                            routeValue = walkRoute.GetWalkRouteIndex(activePort);

                        dataFile.Add(new RDCcontRecord(routeValue, container.ContainerID, activePort, container));
                    }
                }
            }
            // Set before the count check so the out file is null on both the NoContainersSelected
            // and OtherError returns.
            preparedFile = null;
            if (dataFile.Count() == 0)
                return RDCenums.RDCdataFilePreparationResult.NoContainersSelected;

            // Only this converter gets the walk route, user, format version and deleted-indicator
            // settings. The other one receives just the records and the server.
            switch (typeOfRDCfile)
            {
                case RDCenums.RDCfileTypes.RDCmkI_II:
                    preparedFile = RDCmkI_IIdataFile.PrepareRDCfile(dataFile, this);
                    break;
                case RDCenums.RDCfileTypes.RDCplus:
                    preparedFile = RDCplusDatafile.PrepareRDCfile(dataFile, this, walkRoute, user, versionOfRDCplusFile, deletedIndicator, deletedIndicatorPrefixed);
                    break;
                default:
                    return RDCenums.RDCdataFilePreparationResult.OtherError;
            }

            return RDCenums.RDCdataFilePreparationResult.FileOK;
        }

        /// <summary>
        /// Tries the older format only when exactly one file is given. Any result other than
        /// FileError from it is returned as is. Otherwise the newer format's importer gets the
        /// whole list.
        /// </summary>
        public RDCimportResult ImportFetchedRDCdataFile(System.Collections.Generic.List<RDCdataFileGeneric> newFiles)
        {
            // FileError is also the trigger for the newer-format attempt. With two or more files,
            // the first import is skipped, this default remains, and the newer importer runs.
            RDCimportResult fileImportResult = new RDCimportResult();
            // Set the default values...
            fileImportResult.RDCdataFileLatestImport_Result = RDCenums.RDCdataFileImportStatus.FileError;

            // If no files were given as argument to the method then report an error
            if (newFiles == null || newFiles.Count == 0)
            {
                fileImportResult.RDCdataFileLatestImport_Result = RDCenums.RDCdataFileImportStatus.NoFileToImport;
                return fileImportResult;
            }

            // Determine the file type and load it accordingly into the application
            // If more than one file was retrieved we currently expect it to be the companion file to the main informations file...
            if (newFiles.Count == 1)
                fileImportResult = RDCmkI_IIdataFile.ImportFetchedRDCdataFile(newFiles[0], this);
            // Example: one file that the older importer rejects with FileError is retried by the
            // newer importer as a one-element list, and that importer's result replaces the first.
            if (fileImportResult.RDCdataFileLatestImport_Result == RDCenums.RDCdataFileImportStatus.FileError)
                fileImportResult = RDCplusDatafile.ImportFetchedRDCdataFile(newFiles, this);

            return fileImportResult;

        }

        /// <summary>
        /// This and the next three walk-route members ignore their arguments and return a fixed
        /// failure value: false, null or Guid.Empty.
        /// </summary>
        public bool StoreWalkRoute(RDCwalkRoute walkRoute, string fileName, bool overWrite)
        {
            return false;
        }

        public bool CreateAndStoreWalkRoute(ContainerPlan bayPlan, RDCwalkRoute.DefaultWalkRouteTypes walkRouteType, Dictionary<string, string> openLocations, string fileName, bool overWrite)
        {
            return false;
        }

        public RDCwalkRoute GetWalkRoute(string fileName)
        {
            return null;
        }

        public Guid GetWalkRouteGuid(string fileName)
        {
            return Guid.Empty;
        }

        /// <summary>
        /// Never supplies alarm-definition files. All three outputs are null, and the result is
        /// false.
        /// </summary>
        public bool RequestAlarmDefinitionFiles(out RDCdataFileGeneric xmlFile, out RDCdataFileGeneric xsdFile, out RDCdataFileGeneric verFile)
        {
            xmlFile = null;
            xsdFile = null;
            verFile = null;
            return false;
        }
    }
}
