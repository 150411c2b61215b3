using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using Valreren.Domain.DataInterChange.RDCcommon;
using static Valreren.Domain.DataInterChange.RDCcommon.RDCenums;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;
using System.IO;

namespace Valreren.Domain.DataInterChange.RDCserver
{
    static public class RDCmkI_IIdataFile
    {
        enum ReadRecordResult
        {
            NotAcontainerRecord = 0,
            ContainerNotFound = 1,
            NoChange = 2,
            IsOnPCT = 3,
            IsOnPCTnoteOrAlarmUsed = 4,
            DataWasUpdated = 5,
            DataWasUpdatedButWriteError = 6,
            DataWasUpdatedButSourceConflict = 7
        }

        static char sep = ';';

        #region Methods
        /// <summary>
        /// Prepares the textual RDC data file from the sorted container list
        /// </summary>
        /// <param name="contList"></param>
        /// <param name="rdcServer"></param>
        /// <returns></returns>
        static public RDCdataFileGeneric PrepareRDCfile(RDCdataFileCommon contList, RDCServer rdcServer)
        {
            // Both cultures are saved and set to en-US so that "F1" always writes a dot as the
            // decimal sign, which the import side expects; an exception thrown before the restore
            // lines leaves the thread in en-US.
            CultureInfo prevUICulture = Thread.CurrentThread.CurrentUICulture;
            CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;

            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            string strLine;
            // Two header lines, UTC first and local time second, are each read back by ReadTopLine
            // on import; "HH" is the 24-hour clock, so 17:04 is written as 17:04.
            string rdcFileContent = "#" + ValrerenTime.UtcNow.ToString("yyMMdd HH:mm") +"\r\n"+ "#" + ValrerenTime.Now.ToString("yyMMdd HH:mm");
            List<RDCcontRecord> sortedList = contList.GetSortedPreparedList();

            foreach (RDCcontRecord rec in sortedList)
            {

                string power = GetValueString(rec.Cont, ContainerDataPoint.Generic_General_PowerStatus, false);

                // An empty power status falls back to Power1 with "E0" for missing, so the file
                // matches what the server shows for a container without a circuit board.
                if (power.Equals(string.Empty))  //... to keep the RDC file equal to what the RDC server sees, i.e. no circuit board!
                    power = GetValueString(rec.Cont, ContainerDataPoint.Power1, true);

                rdcFileContent += "\r\n"; //always begin a new line at this point
                // The third field is a single space; on import a record whose third field is
                // exactly " " counts as empty and is skipped with NoChange, so every record
                // written here is skipped if read back.
                strLine = rec.ContID + ';' + rec.Location + ';' + " ";
                // Field order gives 11 fields over 10 separators: ID, location, blank, power,
                // return, disch1, disch3, disch5, setpoint, return code, alarm text. ReadRecord
                // reads items[3] to items[10] in this same order.
                strLine = strLine + ';' + power + ';' + GetValueString(rec.Cont, ContainerDataPoint.Generic_Measurement_ReturnTemp,true) + ';'
                    + GetValueString(rec.Cont, ContainerDataPoint.DischTemp1,true) + ';' + GetValueString(rec.Cont, ContainerDataPoint.DischTemp3,true) + ';' + GetValueString(rec.Cont, ContainerDataPoint.DischTemp5, true) + ';'
                    + GetValueString(rec.Cont, ContainerDataPoint.Generic_Setpoint_Temperature, true) + ';' + GetValueString(rec.Cont, ContainerDataPoint.ReturnCode, false) + ';' + rdcServer.m_GetRDCalarmText(rec.Cont);

                rdcFileContent += strLine;
            }
            rdcFileContent += "\r\n";

            Thread.CurrentThread.CurrentUICulture = prevUICulture;
            Thread.CurrentThread.CurrentCulture = prevCulture;
            // The ID list follows the same sorted order as the lines of the file content.
            RDCdataFileGeneric ret = new RDCdataFileGeneric(rdcFileContent, String.Empty, sortedList.Count);
            ret.ListOfIDs = new RDClistOfIDs();
            foreach (RDCcontRecord rec in sortedList)
            {
                ret.ListOfIDs.ListOfIDs.Add(rec.ContID);
            }

            return ret;
        }

        /// <summary>
        /// Missing or Invalid data points give "E0" when showE0 is set and "" otherwise; doubles
        /// carry one decimal and a "C", so 4.25 becomes "4.2C" or "4.3C" depending on rounding.
        /// </summary>
        private static string GetValueString(IReeferContainer cont, ContainerDataPoint cdp, bool showE0)
        {
            IDataPoint dp = cont.GetDataPoint(cdp);
            string ret = "";
            if (showE0) ret = "E0"; //common RDC style e.g. like SC
            if (dp == null)
                return ret;
            if (dp.State == ErrorState.Invalid)
                return ret;
            if (dp.Kind == Kind.Double)
            {
                double val = (double)dp.ObjectValue;
                return val.ToString("F1") + "C";
            }
            return dp.ObjectValue.ToString();
        }

        #region Local Utilitites
        /// <summary>
        /// Splits a textual RDC datafile record into multiple fields and updates the Valreren container object
        /// according to new received data.
        /// </summary>
        /// <param name="fileLine"></param>
        /// <returns></returns>
        private static ReadRecordResult ReadRecord(string fileLine, RDCServer rdcServer, out RDCignoredContainerRecord ignoredRec)
        {
            ignoredRec = null;
            //currently there is two different formats used: 
            //RDC Mk I uses ','
            //RDC Mk II uses ';'
            char[] separator = new char[1];

            separator[0] = sep;
            IReeferContainer cont;
            bool somethingChanged;
            bool somethingIgnored;
            bool unsorted;
            bool unsortedSource;
            bool returnCodeError;

            // Tries ';' first and falls back to ','; a line needs at least 10 of either, and the
            // exact count is checked after the split.
            if (GetNoOfSeparators(fileLine, separator[0]) < 10)//only 10 separators for records with power 1 and ambient
            {
                separator[0] = ',';
                if (GetNoOfSeparators(fileLine, separator[0]) < 10)//but RDC Mk I server uses ',' a separator
                {
                    ignoredRec = new RDCignoredContainerRecord("", RDCdataFileRecordIgnoreReason.fileParsingProblem, fileLine, "");
                    return ReadRecordResult.NotAcontainerRecord;
                }
            }

            string[] items = null;
            items = fileLine.Split(separator); //Only 9 elements if power2 and ambient are dropped in the future

            // Exactly 11 fields are required, so a line with more separators, such as a comma
            // inside the alarm text, is rejected.
            if (items.Length != 11)
            {
                ignoredRec = new RDCignoredContainerRecord("", RDCdataFileRecordIgnoreReason.fileParsingProblem, fileLine, "");
                return ReadRecordResult.NotAcontainerRecord;
            }

            if (items[2].Equals(" "))
                return ReadRecordResult.NoChange; //the record is empty

            cont = rdcServer.m_IGetExisting(items[0]);
            if (cont == null)
            {
                ignoredRec = new RDCignoredContainerRecord(items[0], RDCdataFileRecordIgnoreReason.rdcIDneitherListed, fileLine, "");
                return ReadRecordResult.ContainerNotFound;
            }
            somethingChanged = false;
            somethingIgnored = false;
            unsorted = false;
            unsortedSource = false;
            returnCodeError = false;

            #region update data

            string s = items[9].Trim();

            // The return code is written only when it differs from the stored one, and it is
            // handled before the PCT check, so a container on PCT can still take a return code
            // change.
            if (GetValueString(cont, ContainerDataPoint.ReturnCode, false).Trim() != s)
            {
                if (rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.ReturnCode, s, UpdateSource.RDCserver, DoubleTime.Now,ref returnCodeError) == true)
                    somethingChanged = true;
                else
                {
                    // The flag is shared by all the setter calls in this record and is never reset
                    // between them, so a true value from an earlier call also decides the branch
                    // for later failures.
                    if (returnCodeError == true)
                        unsorted = true; //it was old news that is not needed flagging as ignored
                    else
                        unsortedSource = true;
                    somethingIgnored = true;
                }
            }

            s = items[10].Trim();
            string alarmText = rdcServer.m_GetRDCalarmText(cont).Trim();
            if (alarmText != s)
            {
                if (s == "") //no text
                    rdcServer.m_UpdateRDCalarmText(false, "", cont, false); //clear alarm
                else //if not nothing, it is something!
                {
                    // An existing alarm text is cleared before the new one is set, with a short
                    // pause in between; the new text is never written on top of the old one.
                    if (!alarmText.Equals(string.Empty))
                        rdcServer.m_UpdateRDCalarmText(false, "", cont, true); //update alarm

                    Thread.Sleep(50); //giv container the opportunity to register new text

                    rdcServer.m_UpdateRDCalarmText(true, s, cont, false); //update alarm
                }
                somethingChanged = true;
            }

            IDataPoint dp = cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_ReturnTemp);
            // A return temperature with no communication that was last updated by PCT means the
            // container is under PCT, and its readings from this file are not applied.
            if ((dp != null) && (dp.State == ErrorState.NoCommunication) && (dp.LastUpdateSource == UpdateSource.PCT))
            {
                ignoredRec = new RDCignoredContainerRecord(items[0], RDCdataFileRecordIgnoreReason.containerIsOnPCT, fileLine, "");
                if (somethingChanged)
                    return ReadRecordResult.IsOnPCTnoteOrAlarmUsed;
                return ReadRecordResult.IsOnPCT; //no update permitted from local databasefile in this case! No communication is implied!
            }

            //old data , may not be newer than already registered
            if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.Generic_General_PowerStatus, StripPossibleUnitCharacter(items[3]), UpdateSource.RDCserver, DoubleTime.Now,ref returnCodeError)) //value is old
            {
                if (returnCodeError == true)
                    unsorted = true; //it was old news that is not needed flagging as ignored
                else
                    unsortedSource = true;
                somethingIgnored = true;
            }
            //old data , may not be newer than already registered

            if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.Generic_Measurement_ReturnTemp, StripPossibleUnitCharacter(items[4]), UpdateSource.RDCserver, DoubleTime.Now,ref returnCodeError)) //value is old
            {
                if (returnCodeError == true)
                    unsorted = true; //it was old news that is not needed flagging as ignored
                else
                    unsortedSource = true;
                somethingIgnored = true;
            }
            //old data , may not be newer than already registered

            if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.DischTemp1, StripPossibleUnitCharacter(items[5]), UpdateSource.RDCserver, DoubleTime.Now, ref returnCodeError)) //value is old
            {
                if (returnCodeError == true)
                    unsorted = true; //it was old news that is not needed flagging as ignored
                else
                    unsortedSource = true;
                somethingIgnored = true;
            }
            //old data , may not be newer than already registered
            if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.DischTemp3, StripPossibleUnitCharacter(items[6]), UpdateSource.RDCserver, DoubleTime.Now, ref returnCodeError)) //value is old
            {
                if (returnCodeError == true)
                    unsorted = true; //it was old news that is not needed flagging as ignored
                else
                    unsortedSource = true;
                somethingIgnored = true;
            }
            //old data , may not be newer than already registered

            if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.DischTemp5, StripPossibleUnitCharacter(items[7]), UpdateSource.RDCserver, DoubleTime.Now, ref returnCodeError)) //value is old
            {
                if (returnCodeError == true)
                    unsorted = true; //it was old news that is not needed flagging as ignored
                else
                    unsortedSource = true;
                somethingIgnored = true;
            }
            //old data , may not be newer than already registered

            if (!rdcServer.m_SetContainerDataPoint(cont.Id, ContainerDataPoint.Generic_Setpoint_Temperature, StripPossibleUnitCharacter(items[8]), UpdateSource.RDCserver, DoubleTime.Now, ref returnCodeError)) //value is old
            {
                if (returnCodeError == true)
                    unsorted = true; //it was old news that is not needed flagging as ignored
                else
                    unsortedSource = true;
                somethingIgnored = true;
            }
            #endregion update data

            // Fires once for each record that reaches this point, whether or not any setter
            // succeeded.
            RDCServer.OnRDC_ContainerUpdated(cont, UpdateSource.RDCserver, null); //commit it

            if (somethingIgnored)
            {
                ignoredRec = new RDCignoredContainerRecord(items[0], RDCdataFileRecordIgnoreReason.fileParsingProblem, fileLine, "");
                // unsortedSource is set when a setter fails without returnCodeError, yet it maps
                // to WriteError, while returnCodeError failures map to SourceConflict; the import
                // counts depend on this mapping.
                if (unsortedSource)
                    return ReadRecordResult.DataWasUpdatedButWriteError;
                return ReadRecordResult.DataWasUpdatedButSourceConflict;
            }
            else
                return ReadRecordResult.DataWasUpdated;

        }

        /// <summary>
        /// each temperature/power/alarm text etc of the RDC data file may contain an RDC unit characted appended at the end. This is normally not problematic for numerics.
        /// However, there may exist some dynamic types of values also e.g. power may be both -5.0 or +2 or ON/OFF . Therefore the type character is stripped at this 
        /// place for all string received, assuming that there will be no RDC values for the User that ends with a character.  
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static string StripPossibleUnitCharacter(string source)
        {
            // A value that is only a unit, such as "C", becomes empty; a value ending in a digit
            // is kept as it is, so "5.0C" becomes "5.0" and "OFF" becomes "OF".
            if (source == string.Empty)
                return string.Empty;
            string suspectChar = source.Substring(source.Length - 1);
            int x;
            if (int.TryParse(suspectChar, out x))
                return source;
            return source.Substring(0, source.Length - 1); //suspected character seems to be an unit character!
        }



        /// <summary>
        /// Counts every occurrence of separator in source, so "a;b;;c" gives 3 and a string without
        /// it gives 0.
        /// </summary>
        private static int GetNoOfSeparators(string source, char separator)
        {
            int position = source.IndexOf(separator);
            int ret;
            int nextPosition;
            if (position < 0)
                return 0;
            ret = 1;
            do
            {
                nextPosition = source.IndexOf(separator, position + 1);
                if (nextPosition < 0)
                    return ret;
                else
                {
                    position = nextPosition;
                    ret += 1;
                }
            } while (nextPosition >= 0);
            return ret;
        }

        #endregion

        /// <summary>
        /// Imports a newly fetched RDC datafile
        /// </summary>
        /// <param name="newFile">fetched RDC data file to be read in</param>
        /// <returns></returns>
        public static RDCimportResult ImportFetchedRDCdataFile(RDCdataFileGeneric newFile, RDCServer rdcServer)
        {
            RDCimportResult ret = new RDCimportResult();

            string strLine;
            // StringReader is never null here, so the check below does not catch a missing file.
            TextReader s = new StringReader(newFile.GetRawFileContent());

            if (s == null)
            {
                ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.FileError;
                return ret;
            }

            ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK;

            int recCount = 0;
            while (true)
            {
                strLine = s.ReadLine();
                if (strLine == null)
                {
                    // A file holding only its two header lines, or fewer, is reported as
                    // unreadable; a file with at least one record is not.
                    if (recCount <= 2)
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.FileError;
                    break; //no more lines to read
                }
                recCount++;
                // The first two lines must be the UTC and local headers; either one failing the
                // format check stops the whole import.
                if (recCount <= 2)
                {
                    if (!ReadTopLine(strLine))
                    {
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.FileError;
                        return ret;
                    }
                    continue;
                }
                RDCignoredContainerRecord ignoredRec;

                switch (ReadRecord(strLine, rdcServer, out ignoredRec))
                {
                    case RDCmkI_IIdataFile.ReadRecordResult.NotAcontainerRecord:
                        ret.RDCdatafileLatestImport_IllegalRecordsCount++;
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.RecordError; //unusable because of non-reconize format
                        break;
                    // ContainerNotFound and IsOnPCT add to the changed and ignored counts; the
                    // record can be used again after the container appears or PCT control ends.
                    case RDCmkI_IIdataFile.ReadRecordResult.ContainerNotFound: //may re-try the record after the next packed of containers has arrived still?
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        ret.RDCdatafileLatestImport_ChangedRecordCount++;
                        ret.RDCdatafileLatestImport_ChangesIgnoredRecordCount++;
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed; //container is not existing
                        break;
                    case RDCmkI_IIdataFile.ReadRecordResult.NoChange:
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        //ignore
                        break;
                    case RDCmkI_IIdataFile.ReadRecordResult.IsOnPCT: //may re-try later since the PCT control may expire
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        ret.RDCdatafileLatestImport_ChangedRecordCount++;
                        ret.RDCdatafileLatestImport_ChangesIgnoredRecordCount++;
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed; //is on PCT
                        break;
                    // A record on PCT whose alarm or return code was still applied counts as
                    // partly used, not as ignored.
                    case RDCmkI_IIdataFile.ReadRecordResult.IsOnPCTnoteOrAlarmUsed:
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        ret.RDCdatafileLatestImport_ChangedRecordCount++;
                        ret.RDCdatafileLatestImport_PartlyUsedRecordCount++;
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed;
                        break;
                    case RDCmkI_IIdataFile.ReadRecordResult.DataWasUpdated:
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        ret.RDCdatafileLatestImport_FullyUsedRecordCount++;
                        ret.RDCdatafileLatestImport_ChangedRecordCount++;
                        //Update okay, nothing to do
                        break;
                    case RDCmkI_IIdataFile.ReadRecordResult.DataWasUpdatedButWriteError:
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed; //good chance that the datafile is old
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        ret.RDCdatafileLatestImport_ChangedRecordCount++;
                        ret.RDCdatafileLatestImport_PartlyNotUsedRecordCount++;
                        ret.RDCdatafileLatestImport_WriteErrorRecordCount++;
                        break;
                    case RDCmkI_IIdataFile.ReadRecordResult.DataWasUpdatedButSourceConflict:
                        ret.RDCdataFileLatestImport_Result = RDCdataFileImportStatus.ImportedOK_SomeDataNotUsed; //good chance that the datafile is using PCT, Serial port etc.
                        ret.RDCdatafileLatestImport_TotalRecordCount++;
                        ret.RDCdatafileLatestImport_ChangedRecordCount++;
                        ret.RDCdatafileLatestImport_PartlyNotUsedRecordCount++;
                        break;
                    default:
                        //assert notPossible
                        break;
                }
                // Records that fail only on parsing, and not on a known container, are listed here
                // as well as counted as illegal.
                if (ignoredRec != null)
                    ret.RDCdatafileLatestImport_IgnoredRecords.Add(ignoredRec);
            }
            return ret;
        }

        /// <summary>
        /// check for physical plausibility. i.e. not involving reefer internal containter knowledge and business logic
        /// </summary>
        /// <param name="fileLine"></param>
        /// <returns></returns>
        private static bool ReadTopLine(string fileLine)
        {
            //Standard 	Reduced
            //#010918 17:04:28	#010918 19:04
            //Expected format is "#" +RRmmdd hh:mm
            //For use as a very basic correctness check we check if we can read the date/time
            //and if the positions of some characters are as we expect.

            if (!fileLine.StartsWith("#"))
                return false;

            // 13 characters cover "#", 6 date digits, a space, HH, ":" and MM; seconds after that
            // are allowed and not checked.
            if (fileLine.Length < 13)
                return false;

            string dateDigits = fileLine.Substring(1, 6);
            int x;
            if (!int.TryParse(dateDigits, out x))
                return false;

            // Positions 8 and 9 are the hour; position 7, between date and time, is never checked,
            // so any character there is accepted.
            dateDigits = fileLine.Substring(8, 2);
            if (!int.TryParse(dateDigits, out x))
                return false;

            if (fileLine.Substring(10, 1) != ":")
                return false;

            dateDigits = fileLine.Substring(11, 2);
            if (!int.TryParse(dateDigits, out x))
                return false;

            return true;

        }
        #endregion Methods
    }
}
