/*
 * Declares the server operations for RDC data: preparing a data file of a chosen type and format
 * version for a container selection, user and walk route, importing fetched files, building,
 * storing and loading walk routes by file name, and handing out alarm definition files.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    public interface IRDCServer
    {
        RDCenums.RDCdataFilePreparationResult RequestPreparedRDCdataFile(
            RDCenums.RDCfileTypes typeOfRDCfile, RdcPlusValrerenXmlFileLibrary.FileFormatVersions versionOfRDCplusFile,
            RDCcontainerSelection contSelection, string user, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, 
            out RDCdataFileGeneric preparedFile);
        /// <summary>
        /// Same request with a deleted indicator string and a flag saying whether it is prefixed;
        /// the result comes back as an enum with the file through the out parameter.
        /// </summary>
        RDCenums.RDCdataFilePreparationResult RequestPreparedRDCdataFile(
            RDCenums.RDCfileTypes typeOfRDCfile, RdcPlusValrerenXmlFileLibrary.FileFormatVersions versionOfRDCplusFile,
            RDCcontainerSelection contSelection, string user, RDCwalkRoute walkRoute, RDCenums.RDCwalkRouteTypes walkRouteType, 
            out RDCdataFileGeneric preparedFile, string deletedIndicator, bool deletedIndicatorPrefixed);
        RDCimportResult ImportFetchedRDCdataFile(List<RDCdataFileGeneric> newFiles);
        bool StoreWalkRoute(RDCwalkRoute walkRoute, string fileName, bool overWrite);
        bool CreateAndStoreWalkRoute(ContainerPlanModel.ContainerPlan bayPlan, RDCwalkRoute.DefaultWalkRouteTypes walkRouteType, Dictionary<string, string> openLocations, string fileName, bool overWrite);
        RDCwalkRoute GetWalkRoute(string fileName);
        Guid GetWalkRouteGuid(string fileName);
        bool RequestAlarmDefinitionFiles(out RDCdataFileGeneric xmlFile, out RDCdataFileGeneric xsdFile, out RDCdataFileGeneric verFile);
    }
}
