/*
 * Builds the XML data file sent to an RDC unit from a sorted list of container records, and reads
 * XML files returned by the RDC back into the container model. PrepareRDCfile walks each record
 * and picks its sub-location, area, data points, alarms, notes and controller details, then
 * serializes everything under en-US culture. It relies on TryGetBayRowAndTier and
 * PrepareRdcRelevantDataPoints, which read static state that it sets first.
 * ImportFetchedRDCdataFile parses each fetched file, hands container entries to ReadRecord, and
 * folds the ReadRecordResult values into counters and one overall import status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;

using Valreren.Domain.DataInterChange.RDCcommon;

using Valreren.Framework.Business.Interfaces;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using ValrerenTimeHandling;
using RMMPlus.Telegrams;

using RDCdataFileRecordIgnoreReason = Valreren.Domain.DataInterChange.RDCcommon.RDCenums.RDCdataFileRecordIgnoreReason;
using RDCdataFileImportStatus = Valreren.Domain.DataInterChange.RDCcommon.RDCenums.RDCdataFileImportStatus;
using ContainerDataPoint = Valreren.Framework.Business.Interfaces.ContainerDataPoint;
using Kind = Valreren.Framework.Business.Interfaces.Kind;


namespace Valreren.Domain.DataInterChange.RDCserver
{
    public static class RDCplusDatafile
    {
        /// <summary>
        /// Cache of the data points treated as RDC-relevant. It is filled once by
        /// PrepareRdcRelevantDataPoints and never cleared by this class, so its order is the enum
        /// declaration order at first use.
        /// </summary>
        private static List<ContainerDataPoint> m_RdcRelevantDataPoints = new List<ContainerDataPoint>();

        /// <summary>
        /// Start offsets of the two-digit bay, row and tier parts of a location string, read by
        /// TryGetBayRowAndTier. PrepareRDCfile rewrites all three on every call, so their values
        /// only matter once that call has started.
        /// </summary>
        private static int m_BayIndex = 0;
        private static int m_RowIndex = 2;
        private static int m_TierIndex = 4;


        /// <summary>
        /// Returns one RDCdataFileGeneric holding the XML text and the container IDs, in the order
        /// given by contList.GetSortedPreparedList(). deletedIndicatorPrefixed tells whether a
        /// location marked as deleted carries deletedIndicator at its start (true) or at its end
        /// (false). The same pair is used both for the sub-location suffix and for the area lookup.
        /// </summary>
        public static RDCdataFileGeneric PrepareRDCfile(RDCdataFileCommon contList, RDCServer rdcServer, RDCwalkRoute walkRoute, String user, FileFormatVersions fileFormatVersion, String deletedIndicator, bool deletedIndicatorPrefixed)
        {
            int locBay, locRow, locTier;

            // Resets the offsets to the plain layout on each call, because the static fields keep
            // whatever the previous call chose. Without this, a plain yard built after a
            // carrier-level yard would be parsed with offsets 1, 4 and 7.
            m_BayIndex = 0;
            m_RowIndex = 2;
            m_TierIndex = 4;

            // Carrier-level yards use another location layout.
            if (walkRoute.SortedLocations.Keys.Count > 0)
            {
                // Is this a Carrier-Level Yard?
                bool isCarrierLevelYard = walkRoute.SortedLocations.Keys[0].ToUpper().Contains("B");
                // Only the first sorted location key is checked, and a "B" anywhere in it counts
                // after upper-casing, so a lower-case "b" also switches the layout. An empty walk
                // route keeps the plain offsets.
                if (isCarrierLevelYard)
                {
                    // In the carrier-level layout, bay, row and tier start at characters 1, 4 and
                    // 7, so a location needs at least 9 characters to parse.
                    m_BayIndex = 1;
                    m_RowIndex = 4;
                    m_TierIndex = 7;
                }
            }

            // Must run before the container loop, since both the loop and GetDataPointForRdc look
            // up m_RdcRelevantDataPoints.
            PrepareRdcRelevantDataPoints();

            ValrerenToRdcPlusXmlFileData x = new ValrerenToRdcPlusXmlFileData();
            x.CreatedDateTime.SetAll(ValrerenTime.Now, ValrerenTime.UtcNow);
            x.UserName = user;
            x.FileFormatVersion = fileFormatVersion;
            x.AreasData = walkRoute.AreasData;

            List<RDCcontRecord> contRecList = contList.GetSortedPreparedList();
            // Stays true only while every location so far has parsed. From the first record whose
            // location fails TryGetBayRowAndTier onward, that record and all later ones use the
            // raw location as their sub-location.
            bool usePositionFromBackup = true;
            foreach (RDCcontRecord rec in contRecList)
            {
                RdcPlusValrerenXmlFileContainerData cDat = new RdcPlusValrerenXmlFileContainerData();

                cDat.ContainerID = rec.ContID;
                cDat.Location = rec.Location;

                if ((usePositionFromBackup == true) && (TryGetBayRowAndTier(rec.Location, out locBay, out locRow, out locTier)))
                {
                    // Example with the plain layout: location "010203" gives bay 1, row 2 and tier
                    // 3, so the sub-location is "02/03". The bay is parsed but not used here.
                    cDat.SubLocation = locRow.ToString("00") + "/" + locTier.ToString("00");
                    // The two-digit parts drop any deleted marker, so the indicator is appended
                    // again when the location starts with it (prefixed mode) or ends with it
                    // (suffix mode). For example, "02/03" is followed by the indicator.
                    if ( (deletedIndicatorPrefixed && rec.Location.StartsWith(deletedIndicator)) ||
                         ((!deletedIndicatorPrefixed) && rec.Location.EndsWith(deletedIndicator)) )
                        cDat.SubLocation += deletedIndicator;
                }
                else
                {
                    cDat.SubLocation = rec.Location;
                    usePositionFromBackup = false;
                }

                // Determine which area the container belongs to.
                cDat.AreaId = walkRoute.GetAreaForLocation(rec.Location, deletedIndicator, deletedIndicatorPrefixed);

                // first stays true while no data point has been chosen as newestDP. It decides
                // RdcDataOrigin below.
                bool first = true;
                IDataPoint newestDP = rec.Cont.GetDataPoint(ContainerDataPoint.ThermoKing_DiagBackup_RetriveDateTime);
                // When the backup retrieve time came from the RDC or from the master live file,
                // that data point becomes newestDP, and the loop below no longer picks one.
                if ((newestDP != null) && (newestDP.LastUpdateSource == UpdateSource.RDC || newestDP.LastUpdateSource == UpdateSource.LiveXmlFileFromMaster))
                    first = false;

                // Walks every ContainerDataPoint value in enum order. Only data points that exist
                // and are DataOk take part.
                foreach (ContainerDataPoint cdp in System.Enum.GetValues(typeof(ContainerDataPoint)))
                {
                    IDataPoint dp = rec.Cont.GetDataPoint(cdp);
                    if (dp != null && dp.State == ErrorState.DataOk)
                    {
                        // Data points last set by source U, plus the two listed ids, go into the
                        // file whatever their source. They never become newestDP.
                        if (dp.LastUpdateSource == UpdateSource.U || cdp == ContainerDataPoint.Dummy_Used_For_Value_Without_Timestamp || cdp == ContainerDataPoint.Archive_UpdatedRdpLmt)
                        {
                            // Always include U-provided datapoints in the RDC file.
                            // Also always include the always modified dummy value.
                            if (cdp != ContainerDataPoint.LiveModuleCommunication_UtcToLmtDiff_hour_x2)
                            {
                                RdcPlusValrerenXmlFileDataPoint cDatDpFromU = new RdcPlusValrerenXmlFileDataPoint();
                                cDatDpFromU.DataPointID = RdcEnumConverter.ConvertContainerDataPointToPlus(cdp);
                                cDatDpFromU.DataPointType = RdcEnumConverter.ConvertKindToPlus(dp.Kind);
                                cDatDpFromU.DataPointValue = dp.ObjectValue;
                                cDatDpFromU.IsValid = true;
                                cDat.DataPoints.Add(cDatDpFromU);
                            }
                        }
                        else if (first && m_RdcRelevantDataPoints.Contains(cdp))
                        {
                            newestDP = dp;
                            first = false;
                        }
                    }
                }

                // Origin follows newestDP: if none was chosen it is Valreren, an RDC source gives
                // RdcUser, and any other source gives RmmPlus.
                if (first)
                    cDat.RdcDataOrigin = RdcDataOrigins.Valreren;
                else if (newestDP.LastUpdateSource == UpdateSource.RDC)
                    cDat.RdcDataOrigin = RdcDataOrigins.RdcUser;
                else
                    cDat.RdcDataOrigin = RdcDataOrigins.RmmPlus;

                if (!first)
                {
                    // For an RDC origin, every relevant data point last set by the RDC is added,
                    // including NoteState ones, which GetDataPointForRdc marks invalid. For any
                    // other origin only the module's Bluetooth address is copied, and only when it
                    // is DataOk.
                    if (newestDP.LastUpdateSource == UpdateSource.RDC)
                    {
                        foreach (ContainerDataPoint dpd in m_RdcRelevantDataPoints)
                        {
                            RdcPlusValrerenXmlFileDataPoint cDatDp = GetDataPointForRdc(dpd, rec.Cont);
                            if (cDatDp != null)
                                cDat.DataPoints.Add(cDatDp);
                        }
                    }
                    else
                    {
                        IDataPoint tmp = rec.Cont.GetDataPoint(ContainerDataPoint.Generic_Modem_BluetoothAddress);
                        if (tmp != null && tmp.State == ErrorState.DataOk)
                        {
                            cDat.RmmPlusBTmac = tmp.ValueString;
                        }
                    }
                }
                
                // Add the User generated Alarm text.
                String userAlarmText = rdcServer.m_GetRDCalarmText(rec.Cont);
                // A blank or whitespace-only alarm text adds no entry.
                if (!String.IsNullOrWhiteSpace(userAlarmText))
                {
                    RdcPlusValrerenXmlFileUserAlarmOrNote cDatAlarm = new RdcPlusValrerenXmlFileUserAlarmOrNote();
                    cDatAlarm.OldText = userAlarmText;
                    cDat.UserAlarms.Add(cDatAlarm);
                }

                // Collect Alarms... the user text alarm is already added above.
                List<IAlarm> alarms = rdcServer.m_GetAlarmsForContainer(rec.Cont);
                foreach (IAlarm alarm in alarms)
                {
                    // Alarm group 1 number 3 is left out here, so only the text entry added above
                    // stands for it. All other alarms keep their group and number, and RDC-created
                    // ones are tagged RdcUser.
                    if (alarm.Key.Group.Value != 1 || alarm.Key.AlarmNo != 3)
                    {
                        RdcPlusValrerenXmlFileUserAlarmOrNote cDatAlarm = new RdcPlusValrerenXmlFileUserAlarmOrNote();
                        cDatAlarm.OldAlarmGroup = alarm.Key.Group.Value;
                        cDatAlarm.OldAlarmNo = alarm.Key.AlarmNo;
                        cDatAlarm.Origin = RdcDataOrigins.Valreren;
                        if (alarm.AlarmCreator == AlarmCreator.RDC)
                            cDatAlarm.Origin = RdcDataOrigins.RdcUser;
                        cDat.UserAlarms.Add(cDatAlarm);
                    }
                }

                // And the controller type...

                IDataPoint dpct = rec.Cont.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
                if (dpct != null)
                {
                    // The data point value is cast straight to ReeferControllerType, so it must
                    // hold a value of that enum type.
                    Valreren.Framework.Business.Interfaces.ReeferControllerType ct = (Valreren.Framework.Business.Interfaces.ReeferControllerType)dpct.ObjectValue;
                    cDat.ControllerType = RdcEnumConverter.ConvertReeferControllerTypeToPlus(ct);

                    String hardwareBoardRev = String.Empty;
                    Object dpHardwareBoardRev = rec.Cont.GetDataPointValue(ContainerDataPoint.LiveModuleCommunication_Hardware_ProgramBoardSerialNumber);
                    if (dpHardwareBoardRev != null)
                        hardwareBoardRev = dpHardwareBoardRev.ToString();

                    // IsScroll must be set before ControllerTypeV1_0, which is derived from it. A
                    // missing board serial is passed as an empty string.
                    cDat.IsScroll = CarrierTypeInterpreter.IsEliteOrPrimeLINE(ct, hardwareBoardRev);
                    cDat.ControllerTypeV1_0 = RdcEnumConverter.ConvertReeferControllerTypeToPlusV1_0(ct, cDat.IsScroll);
                }
                else
                {
                    // Without a controller type data point, all three fields fall back to Unknown
                    // or false.
                    cDat.ControllerType = RdcPlusValrerenXmlFileLibrary.ReeferControllerType.Unknown;
                    cDat.ControllerTypeV1_0 = ReeferControllerTypeV1_0.Unknown;
                    cDat.IsScroll = false;
                }

                // Any group number that is not a defined enum value is sent as Unknown rather
                // than as a raw number.
                if (Enum.IsDefined(typeof(ControllerGroupNames), rec.Cont.ControllerGroup))
                    cDat.ControllerGroupName = (ControllerGroupNames)rec.Cont.ControllerGroup;
                else
                    cDat.ControllerGroupName = ControllerGroupNames.Unknown;

                // User note.
                IDataPoint dpDone = rec.Cont.GetDataPoint(ContainerDataPoint.RDC_General_NoteText);
                // Only a note that is DataOk and was last written by the RDC is sent back, and a
                // note holding only whitespace is skipped.
                if (dpDone != null && dpDone.State == ErrorState.DataOk && dpDone.LastUpdateSource == UpdateSource.RDC)
                {
                    String infoString = dpDone.ValueNoUnitString;
                    if (!(infoString.Trim().Equals(String.Empty)))
                    {
                        RdcPlusValrerenXmlFileUserAlarmOrNote cDatInfo = new RdcPlusValrerenXmlFileUserAlarmOrNote();
                        cDatInfo.OldText = infoString;
                        cDat.UserNotes.Add(cDatInfo);
                    }
                }

                x.ContainerData.Add(cDat);
            }

            // The XML file is always built with US culture.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
            CultureInfo currentCultureCC = Thread.CurrentThread.CurrentCulture;
            // Both the UI culture and the formatting culture are switched, so numbers and dates in
            // the XML use en-US separators (3.5 rather than 3,5). Both are restored right after
            // the content is built.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            String xmlFileContent = x.BuildXmlFileContent();
            Thread.CurrentThread.CurrentUICulture = currentCulture;
            Thread.CurrentThread.CurrentCulture = currentCultureCC;

            // The record count is the number of containers put in the file, and the second
            // argument is an empty string.
            RDCdataFileGeneric dataFil = new RDCdataFileGeneric(xmlFileContent, "", contRecList.Count);
            // The IDs are listed in the same sorted order as the XML entries.
            dataFil.ListOfIDs = new RDClistOfIDs();
            foreach (RDCcontRecord rec in contRecList)
            {
                dataFil.ListOfIDs.ListOfIDs.Add(rec.ContID);
            }

            return dataFil;
        }

        /// <summary>
        /// Fills the cache once, by enum name prefix, with every ContainerDataPoint named
        /// Generic_Measurement_*, Generic_Setpoint_* or ThermoKing_General_*. A non-empty list
        /// means this is already done, so later calls return at once.
        /// </summary>
        private static void PrepareRdcRelevantDataPoints()
        {
            if (m_RdcRelevantDataPoints.Count > 0)
                return;

            // Add the generic as well as the Thermoking general datapoints.
            String[] names = Enum.GetNames(typeof(ContainerDataPoint));
            foreach (String n in names)
            {
                if (n.StartsWith("Generic_Measurement_") || n.StartsWith("Generic_Setpoint_") || n.StartsWith("ThermoKing_General_"))
                    m_RdcRelevantDataPoints.Add((ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint), n));
            }
        }

        /// <summary>
        /// Builds one file data point from the container, or returns null when the container lacks
        /// it or its last update did not come from the RDC. Unlike the U-sourced path in
        /// PrepareRDCfile, DataOk state is not required here: a NoteState value is still sent, with
        /// IsValid set to false.
        /// </summary>
        private static RdcPlusValrerenXmlFileDataPoint GetDataPointForRdc(ContainerDataPoint dpId, IReeferContainer cont)
        {
            IDataPoint dp = cont.GetDataPoint(dpId);
            if (dp == null)
                return null;

            if (dp.LastUpdateSource != UpdateSource.RDC)
                return null;

            RdcPlusValrerenXmlFileDataPoint cDatDp = new RdcPlusValrerenXmlFileDataPoint();
            cDatDp.DataPointID = RdcEnumConverter.ConvertContainerDataPointToPlus(dpId);
            cDatDp.DataPointType = RdcEnumConverter.ConvertKindToPlus(dp.Kind);
            cDatDp.DataPointValue = dp.ObjectValue;
            if (dp.State == ErrorState.NoteState)
                cDatDp.IsValid = false;
            else
                cDatDp.IsValid = true;
            return cDatDp;
        }

        /// <summary>
        /// Locates the slot placement data, in the form of 'Bay', 'Row' and 'Tier',
        /// inside the location string. Each part is two digits long.
        /// </summary>
        /// <param name="location">The location String from the RDC-Plus Datafile.</param>
        /// <param name="bay">The output Bay information. This is the Bay (stack) identification.</param>
        /// <param name="row">The output Row information. This is the Row (position-inside-the-stack) identification.</param>
        /// <param name="tier">The output Tier information.</param>
        /// <returns>True if all three parts could be parsed.</returns>
        private static bool TryGetBayRowAndTier(String location, out int bay, out int row, out int tier)
        {
            // A null or empty location yields false, with all three parts set to 0.
            if (String.IsNullOrEmpty(location))
            {
                bay = 0;
                row = 0;
                tier = 0;
                return false;
            }

            // Substring throws ArgumentOutOfRangeException when the location is too short for the
            // current offsets: under 6 characters in the plain layout, under 9 in the
            // carrier-level one. The catch turns that into false.
            try
            {
                // The positions depend on the yard's location layout.
                String bayString = location.Substring(m_BayIndex, 2);
                String rowString = location.Substring(m_RowIndex, 2);
                String tierString = location.Substring(m_TierIndex, 2);

                // The non-short-circuit & runs all three TryParse calls, so every out value is
                // assigned even when an earlier part fails. A part that fails to parse is left at
                // 0 by TryParse.
                return int.TryParse(bayString, out bay) &
                       int.TryParse(rowString, out row) &
                       int.TryParse(tierString, out tier);
            }
            catch
            {
                // The outputs must be assigned before returning from the catch.
                bay = 0;
                row = 0;
                tier = 0;
                return false;
            }
        }

        /// <summary>
        /// Returns a display string for one data point. When the point is missing or in NoteState,
        /// the result is "E0" if showE0 is set and "" otherwise; in all other cases it is the
        /// point's value. Temperatures get one decimal and a "C" suffix in the current culture, so
        /// -18.0 gives "-18.0C" under en-US.
        /// </summary>
        private static String GetValueString(IReeferContainer cont, ContainerDataPoint cdp, bool showE0)
        {
            IDataPoint dp = cont.GetDataPoint(cdp);
            String returnVal = "";

            if (showE0)
                returnVal = "E0";

            if (dp == null)
                return returnVal;

            if (dp.State != ErrorState.NoteState)
            {
                if (dp.Kind == Kind.Temperature)
                {
                    // The cast requires the temperature value to be boxed as a double.
                    double tmpDbl = (double)dp.ObjectValue;
                    return tmpDbl.ToString("F1") + "C";
                }
                else
                    return dp.ObjectValue.ToString();
            }

            return returnVal;
        }

        /// <summary>
        /// Reads the fetched files in order and accumulates counters in one RDCimportResult. An
        /// unreadable file adds an ignored record named after the file and counts as one record; if
        /// it is the only file, the import ends at once as FileError. An empty list gives
        /// ImportedOK with zero counts.
        /// </summary>
        public static RDCimportResult ImportFetchedRDCdataFile(List<RDCdataFileGeneric> newFiles, RDCServer rdcServer)
        {
            RDCimportResult retVal = new RDCimportResult();
            bool fileDone = false;
            foreach (RDCdataFileGeneric fil in newFiles)
            {
                // Assume file's contents is a serialized XML document.
                ReadXmlFileContentFailures xmlErr;
                RdcPlusToValrerenXmlFileData dataFile;
                bool fileTypeCorrect = RdcPlusToValrerenXmlFileData.ReadXmlFileContent(fil.GetRawFileContent(), out dataFile, out xmlErr);
                if (!fileTypeCorrect)
                {
                    retVal.RDCdatafileLatestImport_IgnoredRecords.Add(new RDCignoredContainerRecord(fil.FileName,RDCdataFileRecordIgnoreReason.CorruptInputFile, fil.FileName, ""));
                    if (newFiles.Count == 1)
                    {
                        // It is the only file.
                        retVal.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.FileError;
                        return retVal;
                    }

                    // Marks that at least one file in a multi-file batch could not be read, which
                    // switches the final status logic below.
                    fileDone = true;
                    retVal.RDCdatafileLatestImport_TotalRecordCount++;
                    continue;
                }

                // If the file has no last-updated time, values are stamped with the import time.
                DoubleTime lastUpdated = DoubleTime.Now;
                if (dataFile.LastUpdatedDateTime.IsUsed)
                    lastUpdated = new DoubleTime(dataFile.LastUpdatedDateTime.DateTimeUtc, dataFile.LastUpdatedDateTime.DateTimeLmt);

                foreach (RdcPlusValrerenXmlFileContainerData contData in new[] { dataFile.ContainerData })
                {
                    RDCignoredContainerRecord ignoredRec;
                    QuickStatusTelegramsFromContainer tmpMsgToKeep;
                    // Containers count as discovered by the RDC, and so may be created, only when
                    // the file did not come from Valreren.
                    ReadRecordResult readResult = ReadRecord(contData, rdcServer, lastUpdated, !dataFile.FromValrerenFile, out ignoredRec, out tmpMsgToKeep);
                    
                    // Every listed result adds to the total. Not-found and deleted-carrier results
                    // count as changed but ignored, and NoChange counts only in the total. Update
                    // results split into fully used, partly used, or partly not used (the last
                    // with a write-error count where applicable). NotAcontainerRecord has no case
                    // and leaves all counters unchanged.
                    switch (readResult)
                    {
                        case ReadRecordResult.ContainerNotFound:
                        case ReadRecordResult.ContainerNotFoundDueToRdcUser:
                        case ReadRecordResult.IsMonitored:
                            retVal.RDCdatafileLatestImport_TotalRecordCount++;
                            retVal.RDCdatafileLatestImport_ChangedRecordCount++;
                            retVal.RDCdatafileLatestImport_ChangesIgnoredRecordCount++;
                            break;
                        case ReadRecordResult.NoChange:
                            retVal.RDCdatafileLatestImport_TotalRecordCount++;
                            break;
                        case ReadRecordResult.IsMonitoredNoteOrAlarmUsed:
                            retVal.RDCdatafileLatestImport_TotalRecordCount++;
                            retVal.RDCdatafileLatestImport_ChangedRecordCount++;
                            retVal.RDCdatafileLatestImport_PartlyUsedRecordCount++;
                            break;
                        case ReadRecordResult.DataWasUpdated:
                            retVal.RDCdatafileLatestImport_TotalRecordCount++;
                            retVal.RDCdatafileLatestImport_FullyUsedRecordCount++;
                            retVal.RDCdatafileLatestImport_ChangedRecordCount++;
                            break;
                        case ReadRecordResult.DataWasUpdatedButWriteError:
                            retVal.RDCdatafileLatestImport_TotalRecordCount++;
                            retVal.RDCdatafileLatestImport_ChangedRecordCount++;
                            retVal.RDCdatafileLatestImport_PartlyNotUsedRecordCount++;
                            retVal.RDCdatafileLatestImport_WriteErrorRecordCount++;
                            break;
                        case ReadRecordResult.DataWasUpdatedButSourceConflict:
                            retVal.RDCdatafileLatestImport_TotalRecordCount++;
                            retVal.RDCdatafileLatestImport_ChangedRecordCount++;
                            retVal.RDCdatafileLatestImport_PartlyNotUsedRecordCount++;
                            break;
                    }

                    if (ignoredRec != null)
                        retVal.RDCdatafileLatestImport_IgnoredRecords.Add(ignoredRec);
                }
            }
            // Starts from ImportedOK. If no file failed, any ignored-change, partly used or partly
            // not used record lowers the status to ImportedOK_SomeDataNotUsed.
            retVal.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK;
            // When a file failed, any partly used or partly not used record gives
            // ImportedPartlyOK_SomeFileError; otherwise any fully used record gives ImportedOK,
            // and else the result is FileError. Example: two files, one corrupt and one whose only
            // record is DataWasUpdated, give FullyUsed 1 and no partial counts, so the status is
            // ImportedOK.
            if (fileDone)
            {
                if (retVal.RDCdatafileLatestImport_PartlyUsedRecordCount > 0 || retVal.RDCdatafileLatestImport_PartlyNotUsedRecordCount > 0)
                    retVal.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedPartlyOK_SomeFileError;
                else if (retVal.RDCdatafileLatestImport_FullyUsedRecordCount > 0)
                    retVal.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK;
                else
                    retVal.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.FileError;
            }
            else if (retVal.RDCdatafileLatestImport_ChangesIgnoredRecordCount > 0 || retVal.RDCdatafileLatestImport_PartlyUsedRecordCount > 0 || retVal.RDCdatafileLatestImport_PartlyNotUsedRecordCount > 0)
                retVal.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed;

            return retVal;
        }

        /// <summary>
        /// Outcome of ReadRecord for one container entry, which ImportFetchedRDCdataFile maps to
        /// import counters.
        /// </summary>
        private enum ReadRecordResult
        {
            NotAcontainerRecord = 0,
            ContainerNotFound = 1,
            ContainerNotFoundDueToRdcUser = 2,
            NoChange = 3,
            IsMonitored = 4,
            IsMonitoredNoteOrAlarmUsed = 5,
            DataWasUpdated = 6,
            DataWasUpdatedButWriteError = 7,
            DataWasUpdatedButSourceConflict = 8
        };

        /// <summary>
        /// Checks the shape of a header line: "#", then digits at positions 1–6, digits at 8–9, ":"
        /// at 10 and digits at 11–12. Character 7 is not checked, and the numbers are not
        /// range-checked. A line too short for a Substring call that is reached makes it throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static bool ReadTopLine(String fileLine)
        {
            if (!fileLine.StartsWith("#"))
                return false;

            String dateString = fileLine.Substring(1, 6);
            int tmp;
            if (!int.TryParse(dateString, out tmp))
                return false;

            dateString = fileLine.Substring(8, 2);
            if (!int.TryParse(dateString, out tmp))
                return false;

            if (fileLine.Substring(10, 1) != ":")
                return false;

            dateString = fileLine.Substring(11, 2);
            if (!int.TryParse(dateString, out tmp))
                return false;

            return true;
        }

        /// <summary>
        /// Applies one container entry from an RDC file to the container model. It returns early
        /// for entries the RDC confirmed, did not visit or could not find, and for unknown
        /// containers. Otherwise it writes the Bluetooth address, note, alarm text and controller
        /// group, then, unless the carrier is marked deleted, alarm keys and either single data
        /// points or telegram 17 content. It raises the update event and stamps LastDoneTime, with
        /// three flags collecting the outcome.
        /// </summary>
        private static ReadRecordResult ReadRecord(RdcPlusValrerenXmlFileContainerData cDat, RDCServer rdcServer, DoubleTime lastUpdated, bool containerDiscoveredByRdc, out RDCignoredContainerRecord ignoredRec, out QuickStatusTelegramsFromContainer QuickStatusTelegramToKeep)
        {
            QuickStatusTelegramToKeep = null;
            ignoredRec = null;

            // Records the RDC did not handle carry no changes.
            if (cDat.ContainerFromRdcState == ContainerFromRdcStates.Confirmed || cDat.ContainerFromRdcState == ContainerFromRdcStates.NotVisited)
                return ReadRecordResult.NoChange;

            if (cDat.ContainerFromRdcState == ContainerFromRdcStates.NotFound)
                return ReadRecordResult.ContainerNotFoundDueToRdcUser;

            // Looks up the container by ContainerID. Creation is tried only for containers the RDC
            // discovered; a failed lookup or creation ends with ContainerNotFound and an ignored
            // record.
            IReeferContainer cont = rdcServer.m_IGetExisting(cDat.ContainerID);
            if (cont == null)
            {
                // Containers discovered by the RDC are created.
                if (containerDiscoveredByRdc)
                    cont = rdcServer.m_CreateContainer(cDat.ContainerID);

                if (cont == null)
                {
                    ignoredRec = new RDCignoredContainerRecord(cDat.ContainerID, RDCdataFileRecordIgnoreReason.ContainerIDisUnknown, cDat.ContainerID, "");
                    return ReadRecordResult.ContainerNotFound;
                }
            }

            bool usedSomething = false;
            bool writeError = false;
            bool somethingNotUsed = false;

            // Passed by ref to each m_SetContainerDataPoint call and read right after a failed
            // call. If it is false, the failure counts as a write error; if true, the value is
            // only marked as not used.
            bool isUpdateValueThatWasUsed = false;

            // Read once before any write, so the note comparison below uses the note value as it
            // was before this record.
            IDataPoint dpUser = cont.GetDataPoint(ContainerDataPoint.RDC_General_NoteText);

            // Bluetooth MAC of the monitoring module.
            if (!cDat.RmmPlusBTmac.Trim().Equals(String.Empty))
            {
                if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.Generic_Modem_BluetoothAddress, cDat.RmmPlusBTmac, UpdateSource.LiveXmlFileFromMaster, lastUpdated, ref isUpdateValueThatWasUsed))
                {
                    if (!isUpdateValueThatWasUsed)
                        writeError = true;
                    somethingNotUsed = true;
                }
            }

            // User note...
            if (cDat.UserNotes.Count == 1)
            {
                // Only an entry with exactly one note is applied; zero or several notes are
                // ignored.
                String str = cDat.UserNotes[0].NewText.Trim();

                // Do not set notes when there already is a note that says it all.
                if ( !(dpUser != null && dpUser.ValueNoUnitString.Equals(str) ) && !(dpUser == null && str.Equals("")) )
                {
                    // The note is written only when it differs from the current note, and not when
                    // there is no current note and the new text is empty. For example, current
                    // "check" and new " check " trim to the same text, so nothing is written.
                    if (rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.RDC_General_NoteText, str, UpdateSource.RDC, lastUpdated, ref isUpdateValueThatWasUsed))
                    {
                        usedSomething = true;
                    }
                    else
                    {
                        if (!isUpdateValueThatWasUsed)
                            writeError = true;
                        somethingNotUsed = true;
                    }
                }
            }

            // Check the alarms we have been told...
            List<AlarmKey> userAlarms = new List<AlarmKey>();
            if (cDat.UserAlarms.Count >= 1)
            {
                for (int i=0;i<cDat.UserAlarms.Count;i++)
                {
                    // Entries with no text on either side carry alarm keys, while entries with
                    // text update the RDC alarm text.
                    if (String.IsNullOrWhiteSpace(cDat.UserAlarms[i].NewText) && String.IsNullOrWhiteSpace(cDat.UserAlarms[i].OldText))
                    {
                        // Entries with a negative group or number are dropped.
                        if (cDat.UserAlarms[i].NewAlarmGroup >= 0 && cDat.UserAlarms[i].NewAlarmNo >= 0)
                            userAlarms.Add(new AlarmKey(cDat.UserAlarms[i].NewAlarmGroup, cDat.UserAlarms[i].NewAlarmNo));
                    }
                    else
                    {
                        String userAlarmText = cDat.UserAlarms[i].NewText.Trim();
                        // Both sides are trimmed before comparing, so differences in whitespace
                        // alone change nothing.
                        String contTextCompare = rdcServer.m_GetRDCalarmText(cont).Trim();
                        if (!contTextCompare.Equals(userAlarmText))
                        {
                            // An emptied text only clears the alarm. A new text first clears any
                            // existing one, waits 50 ms, then sets the new text.
                            if (userAlarmText.Equals(String.Empty))
                                rdcServer.m_UpdateRDCalarmText(false, "", cont, false);
                            else
                            {
                                if (!contTextCompare.Equals(String.Empty))
                                    rdcServer.m_UpdateRDCalarmText(false, "", cont, true);

                                System.Threading.Thread.Sleep(50);

                                rdcServer.m_UpdateRDCalarmText(true, userAlarmText, cont, false);
                            }

                            // Only a text change sets usedSomething; alarm-key entries do not.
                            usedSomething = true;
                        }
                    }
                }
            }

            // Set ControllerGroup.
            rdcServer.m_UpdateControllerGroup((int)cDat.ControllerGroupName, cont);
            // The controller group was written above as its int value for every found container,
            // deleted or not. A DataOk true value of this flag marks the carrier as deleted.
            IDataPoint dp74 = cont.GetDataPoint(ContainerDataPoint.BmuData_CarrierIsDeleted);
            if (dp74 != null && dp74.State == ErrorState.DataOk && (bool)dp74.ObjectValue)
            {
                // For a deleted carrier that is not only 4-pole monitored, the record stops here.
                // The collected alarm keys, data points and telegram are not applied and no update
                // event is raised. LastDoneTime is stamped only when a note or alarm text was
                // used.
                if (!cont.Is4poleMonitoredOnly)
                {
                    // Do NOT give Alarms in this case... so just note it.
                    ignoredRec = new RDCignoredContainerRecord(cDat.ContainerID, RDCdataFileRecordIgnoreReason.ContainerMarkedAsDeleted, cDat.ContainerID, "");

                    if (usedSomething)
                    {
                        rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.LastDoneTime, lastUpdated.UTC.ToString("u"), UpdateSource.RDC, lastUpdated, ref isUpdateValueThatWasUsed);
                        return ReadRecordResult.IsMonitoredNoteOrAlarmUsed;
                    }

                    return ReadRecordResult.IsMonitored;
                }
            }

            // Set all user Alarms.
            rdcServer.m_UpdateAlarmsForContainer(cont, userAlarms, AlarmCreator.RDC);

            // Single data points are applied only when there is no actual telegram 17; when a
            // telegram is present they are skipped entirely.
            if (cDat.Telegram17_Actual_BinaryContent == null)
            {
                // No telegram data, so the single data points are used.
                foreach (RdcPlusValrerenXmlFileDataPoint dp in cDat.DataPoints)
                {
                    bool success = false;
                    String valueString = dp.GetValueAsString(ref success);

                    // A value that cannot be converted to text is written as "E0".
                    if (!success)
                        valueString = "E0";

                    if (!rdcServer.m_SetContainerDataPoint(cont.Id, RdcEnumConverter.ConvertContainerDataPointToSix(dp.DataPointID), valueString, UpdateSource.RDC, lastUpdated, ref isUpdateValueThatWasUsed))
                    {
                        if (!isUpdateValueThatWasUsed)
                            writeError = true;
                        somethingNotUsed = true;
                    }
                }
            }

            QuickStatusTelegramsFromContainer rdcTelegrams = null;
            UpdateSource usforEvent = UpdateSource.RDC;
            if (cDat.Telegram17_Actual_BinaryContent != null)
            {
                // In this case we have a Telegram 17 (binary form) to use in full...
                rdcTelegrams = new QuickStatusTelegramsFromContainer();

                // Historic telegrams are ordered by their SequenceNumber. SortedList.Add throws
                // ArgumentException if two telegrams share a number.
                SortedList<uint, byte[]> tmpSorter = new SortedList<uint, byte[]>();
                foreach (byte[] hBl in cDat.Telegram17_Historic_BinaryContent)
                {
                    Telegram_17 recievedTel = new Telegram_17(hBl);
                    tmpSorter.Add(recievedTel.SequenceNumber, hBl);
                }

                rdcTelegrams.ActualValues = cDat.Telegram17_Actual_BinaryContent;
                rdcTelegrams.HistoricValues = new List<byte[]>(tmpSorter.Values);
                // A telegram import raises the event with LiveXmlFileFromMaster and the telegram
                // set; otherwise the event gets RDC and null.
                usforEvent = UpdateSource.LiveXmlFileFromMaster;
            }

            RDCServer.OnRDC_ContainerUpdated(cont, usforEvent, rdcTelegrams);

            // LastDoneTime is stored as UTC text in the "u" sortable pattern after the event, even
            // when earlier writes failed.
            rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.LastDoneTime, lastUpdated.UTC.ToString("u"), UpdateSource.RDC, lastUpdated, ref isUpdateValueThatWasUsed);

            // Any unused value makes the record an ignored CorruptInputFile entry, and a write
            // error takes precedence over a source conflict in the result.
            if (somethingNotUsed)
            {
                ignoredRec = new RDCignoredContainerRecord(cDat.ContainerID, RDCdataFileRecordIgnoreReason.CorruptInputFile, cDat.ContainerID, "");

                if (writeError)
                    return ReadRecordResult.DataWasUpdatedButWriteError;
                else
                    return ReadRecordResult.DataWasUpdatedButSourceConflict;
            }

            // Also reached when nothing was used: a record with no note, alarm or data changes
            // still returns DataWasUpdated.
            return ReadRecordResult.DataWasUpdated;
        }

    }
}
