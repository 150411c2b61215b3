/*
 * Imports reefer container load data from CSV files whose layout is defined by CsvReaderFormat.xml
 * on the file server. Identify loads that format and parses the payload into a DataTable. It then
 * checks required columns and the share of bad rows, and dry-runs every row through
 * CheckAndHandleRow in check-only mode to count good records. It keeps the parsed table and the
 * raw bytes, so Handle can reuse the table when the job data is byte-for-byte the same and reparse
 * otherwise. Handle runs the same row check in write mode, storing each column as the data point
 * named by its header. It then logs the table as XML, with per-row and per-column errors when
 * there are any.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ALVITIA.Valreren.Utils.Domain.LoadData.Navis;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Business.Broker;
using Valreren.Business.DataPoints;
using Valreren.Business.Slaves;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;

namespace Valreren.Domain.LoadData.GenericCsvReader
{
    public class CsvHandler : ReaderHandlerBase
    {
        /// <summary>
        /// Reset at the start of Handle and raised by CheckAndHandleRow for each container written
        /// in write mode.
        /// </summary>
        int newContainers;
        int reefersUpdated;
        IFileServerBroker fileServer = FileServerBroker.ClientInstance;
        CsvReaderFormat reader = new CsvReaderFormat();
        /// <summary>
        /// Ids seen in the current pass. Rows run from last to first, so for a repeated id the last
        /// row in the file is used and earlier rows are skipped as already handled.
        /// </summary>
        HashSet<string> alreadyHandledContainerIds;
        /// <summary>
        /// Raw bytes that Identify parsed, compared with the job data in Handle to decide whether
        /// tempDataTable can be reused; the initial empty array forces a reparse unless the job
        /// data is also empty.
        /// </summary>
        byte[] tempData = new byte[0];
        DataTable tempDataTable = null;
        /// <summary>
        /// Captured in Identify; CheckAndHandleRow reads the setpoint and location rules from it,
        /// so Identify must have run before Handle.
        /// </summary>
        LoadDataStatus loadDataStatus = null;

        public CsvHandler(GetNewOrExisting gNOE) : base(gNOE)
        {
            Name = "CsvReader";
        }
        /// <summary>
        /// Write time of the format file that Identify last found. MinValue makes any existing file
        /// count as newer until Identify has seen one.
        /// </summary>
        System.DateTime m_LatestConfigFile = DateTime.MinValue;
        public override bool IsConfigChanged()
        {
            DateTime time;
            if (fileServer.FileExists("CsvReaderFormat.xml", out time))
            {
                if (time.CompareTo(m_LatestConfigFile) > 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true only if at least one row is good and every row passes the check-only run. A
        /// missing format file or column returns false with a reason in the status entry; a parse
        /// exception is only logged before returning false.
        /// </summary>
        public override bool Identify(LoadDataJob ldj)
        {
            ReaderStatusData statD = ldj.status.ReaderData.Find(rsd => rsd.UniqueName == Name);

            if (statD != null) ldj.status.ReaderData.Remove(statD);

            ReaderStatusData rData = new ReaderStatusData(Name);
            ldj.status.ReaderData.Add(rData);

            DateTime time;
            if (fileServer.FileExists("CsvReaderFormat.xml", out time))
            {
                m_LatestConfigFile = time;
                Log.WriteLine("CsvReaderFormat.xml file exist on server - trying to Identify() using it!");
                reader = CsvReaderFormat.Load(fileServer.ReadFile("CsvReaderFormat.xml"));
            }
            else
            {
                rData.TopOfErrorLog = "No CSV reader format file found";
                return false;
            }

            // The head is only a preview for the status entry; parsing uses the full data.
            string file = GetStringFromByteArray(ldj.Data.Take(400).ToArray());
            rData.TopOfFile = file;

            bool anyUseful = false;
            string error = string.Empty;
            rData.TotalNoOfRecords = 0;
            rData.NoOfGoodRecords = 0;
            rData.NoOfBadButUsefulRecords = 0;
            int loggedErrorRows = 0;

            try
            {
                tempDataTable = reader.ParseFile(ldj.Data);

                //Verification against optional numeric fields as well
                string temp = ContainerDataPoint.Generic_LoadData_Temperature.ToString();
                // A missing temperature column is fatal here only when strictness is not strict
                // and bad setpoints are to be rejected; other settings let rows through without a
                // setpoint.
                if (!tempDataTable.Columns.Contains(temp) && ldj.status.Strictness != LoadDataImportStrictnesses.strict && ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.reject)
                {
                    Log.WriteLine("Temperature setpoint column not found in file");
                    rData.TopOfErrorLog = "Temperature setpoint column not found using " + Name;
                    return false;
                }

                string pos = ContainerDataPoint.Generic_LoadData_Location.ToString();
                // Likewise, a missing location column is fatal only outside strict mode and when
                // the location requirement is not voyageExport.
                if (!tempDataTable.Columns.Contains(pos) && ldj.status.Strictness != LoadDataImportStrictnesses.strict && ldj.status.LocationRequirement != LoadDataImportLocationRequirements.voyageExport)
                {
                    Log.WriteLine("Location column not found in file");
                    rData.TopOfErrorLog = "Location column not found using " + Name;
                    return false;
                }


                if (tempDataTable.HasErrors)
                {
                    int errorRowCnt = tempDataTable.Rows.Cast<DataRow>().Count(z => z.HasErrors);
                    // The table is rejected when more than half its rows have errors: with 10
                    // rows, 5 error rows give 10 > 10, false, and the file is kept, while 6 give
                    // 12 > 10 and it is rejected.
                    if ((errorRowCnt * 2) > tempDataTable.Rows.Count)
                    {
                        Log.WriteLine("The resulting DataTable.HasErrors: More then 50% of the rows, thus rejecting it!");
                        rData.TopOfErrorLog = "More than 50% of lines in file had errors using " + Name;
                        return false;
                    }
                    Log.WriteLine("The resulting DataTable.HasErrors: But less then 50% of the rows, thus accepting it!");
                }
                if (tempDataTable.Columns.Count < 3)
                {
                    Log.WriteLine("Too few columns in csv file (less than three)");
                    rData.TopOfErrorLog = "Too few columns in csv file (less than three)";
                    return false;
                }
                tempData = ldj.Data;

                loadDataStatus = ldj.status;
                // The id set is fresh for the dry run, so each repeat of an id after the first one
                // met counts as a good record.
                alreadyHandledContainerIds = new HashSet<string>();
                foreach (DataRow drow in tempDataTable.Rows.Cast<DataRow>().Reverse().ToArray())
                {
                    rData.TotalNoOfRecords++;
                    if (CheckAndHandleRow(drow, true, ref anyUseful, ref error)) rData.NoOfGoodRecords++;
                    else 
                    { 
                        // Only the first five failing records are copied into the status error
                        // log, so the log stays bounded.
                        if (loggedErrorRows < 5)
                        {
                            rData.TopOfErrorLog += Environment.NewLine + "Errors detected in following record";
                            rData.TopOfErrorLog += Environment.NewLine;
                            foreach (object o in drow.ItemArray)
                                rData.TopOfErrorLog += "  " + o.ToString();
                            rData.TopOfErrorLog += Environment.NewLine + "Error description: " + error;
                            loggedErrorRows++;
                        }
                        // A failed row counts as bad but useful only in strict mode and when the
                        // check left anyUseful set, as with a row that has a setpoint but an empty
                        // location.
                        if (anyUseful && ldj.status.Strictness == LoadDataImportStrictnesses.strict) rData.NoOfBadButUsefulRecords++;
                    }
                }


                return rData.NoOfGoodRecords > 0 && rData.NoOfGoodRecords == rData.TotalNoOfRecords;
            }
            catch (Exception e)
            {
                Log.WriteLine("Failed to parse the data. Reason: " + e);
                return false;
            }
        }



        protected override void Handle()
        {
            newContainers = 0;
            reefersUpdated = 0;

            byte[] newdata = _ldj.Data;
            // A byte-by-byte comparison decides whether the table parsed in Identify still matches
            // the job data; any difference in length or content leads to a fresh parse.
            bool equals = tempData.Length == newdata.Length;
            if (tempData.Length == newdata.Length)
            {
                for (int i = 0; i < tempData.Length; i++)
                {
                    equals = tempData[i].Equals(newdata[i]);
                    if (!equals)
                    {
                        break;
                    }
                }
            }
            if (!equals)
            {
                tempData = new byte[0];
                tempDataTable = reader.ParseFile(newdata);
                Log.WriteLine("Could not reuse the data already parsed, since it was changed in between => potential bug");
            }
            alreadyHandledContainerIds = new HashSet<string>();
            Log.WriteLine("Reversing all rows, such that they are parsed from the end to the first line in the csv-file");
            // Reversing makes the last occurrence of a repeated container id the one that is
            // written.
            DataRow[] rows = tempDataTable.Rows.Cast<DataRow>().Reverse().ToArray();
            bool anyUseful = false;
            string error = string.Empty;
            foreach (DataRow row in rows)
            {
                try
                {
                    CheckAndHandleRow(row, false, ref anyUseful, ref error);
                }
                catch (Exception e)
                {
                    row.RowError += "CheckAndHandleRow(..) exception: " + e + Environment.NewLine;
                }
                finally
                {
                    // Status is pushed after every row, including one that threw. NotImported
                    // counts ids seen but not written: with 8 distinct ids, 2 of them skipped as
                    // dry reefers and 6 written, it reads 2.
                    int totalHandled = reefersUpdated + newContainers;
                    this._ldj.status.NotImported = alreadyHandledContainerIds.Count - totalHandled;
                    this._ldj.status.Imported = newContainers;
                    this._ldj.status.Updated = reefersUpdated;
                    this._ldj.status.JobStatus = LoadDataJobStatusEnum.Executing;
                    base.UpdateStatus();
                }
            }
            if (tempDataTable.HasErrors)
            {
                // When any row has errors, a copy is logged with a Row_Error column, and each
                // original column gets a companion column ending in _Error that holds that cell's
                // error text.
                DataTable logDataTable = new DataTable(tempDataTable.TableName + "_HasErrors");

                DataColumn rowErrorCol = logDataTable.Columns.Add("Row_Error");
                foreach (object oldcol in tempDataTable.Columns)
                {
                    DataColumn olddatacol = (DataColumn)oldcol;
                    logDataTable.Columns.Add(olddatacol.ColumnName, olddatacol.DataType);
                    logDataTable.Columns.Add(olddatacol + "_Error");
                }
                foreach (object oldrow in tempDataTable.Rows)
                {
                    DataRow oldData = (DataRow)oldrow;
                    DataRow logDataRow = logDataTable.NewRow();
                    if (oldData.HasErrors)
                    {
                        logDataRow[rowErrorCol] = oldData.RowError;
                    }
                    foreach (object oldcol in oldData.Table.Columns)
                    {
                        DataColumn oldCol = (DataColumn)oldcol;
                        logDataRow[oldCol.ColumnName] = oldData[oldCol];
                    }
                    foreach (DataColumn oldCol in oldData.GetColumnsInError())
                    {
                        logDataRow[oldCol.ColumnName + "_Error"] = oldData.GetColumnError(oldCol);
                    }
                    logDataTable.Rows.Add(logDataRow);
                }
                LogDataTable(logDataTable);
            }
            else
            {
                LogDataTable(tempDataTable);
            }
            Log.Close(_ldj.Data);

        }

        /// <summary>
        /// Serialises the table with its schema into memory and appends the XML bytes to the log
        /// data, framed by blank lines.
        /// </summary>
        private void LogDataTable(DataTable dataTable)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.CloseOutput = true;
                settings.Indent = true;
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(ms, settings))
                {
                    dataTable.WriteXml(writer, XmlWriteMode.WriteSchema, true);                    
                    writer.Flush();
                    ms.Flush();
                    Log.WriteLine("");
                    Log.Data.AddRange(ms.ToArray());
                    Log.WriteLine("");
                }
            }
        }

        /// <summary>
        /// Shared by the dry run and the import. Returns false for a row that must be rejected,
        /// with the reason in errorMsg and anyUseful telling whether the row still carries usable
        /// data. Returns true for good rows, repeated ids and skipped dry reefers. With checkOnly
        /// set it stops after validation and writes nothing.
        /// </summary>
        private bool CheckAndHandleRow(DataRow row, bool checkOnly, ref bool anyUseful, ref string errorMsg)
        {
            string containerId = null;
            if (!row.IsNull("* Container ID *"))
            {
                containerId = row["* Container ID *"] as string;
                if (!NavisReader.VerifyContainerID(containerId))
                {
                    errorMsg = "Invalid container id: " + containerId;
                    row.SetColumnError("* Container ID *", errorMsg);
                    Log.WriteLine(errorMsg + ", skipping line");
                    anyUseful = false;
                    return false;
                }
            }
            else
            {
                Log.WriteLine("Skipping missing containerId");
                errorMsg = "Container ID not found";
                anyUseful = false;
                return false;
            }
            // A repeated id returns true without touching the container, so a duplicate never
            // fails a file.
            if (alreadyHandledContainerIds.Contains(containerId))
            {
                Log.WriteLine("Skipping aldready handled containerId: " + containerId);
                return true;
            }

            // The id is recorded before the setpoint and location checks, so a row rejected below
            // still causes earlier rows with the same id to be skipped.
            alreadyHandledContainerIds.Add(containerId);

            string temp = ContainerDataPoint.Generic_LoadData_Temperature.ToString();
            // NaN means no usable setpoint. An unparsable value ends up NaN, and so does an
            // out-of-range value when bad setpoints are not rejected; both are then handled as
            // missing.
            double optionalTempSP = double.NaN;
            if (row.Table.Columns.Contains(temp))
            {
                if (!row.IsNull(temp))
                {
                    object tempValue = row[temp];
                    if (double.TryParse(tempValue.ToString(), out optionalTempSP))
                    {
                        if (!NavisReader.IsTempSPinRange(optionalTempSP))
                        {
                            if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.reject)
                            {
                                Log.WriteLine("Skipping record due to temp SP out of range");
                                errorMsg = "Temperature " + optionalTempSP + " out of range (" + Rejected.TempSPrangeMin + " to " + Rejected.TempSPrangeMax + ")";
                                anyUseful = false;
                                return false;
                            }
                            optionalTempSP = double.NaN;
                        }
                    }
                    else
                        optionalTempSP = double.NaN;
                }
                // A row without a setpoint counts as a dry reefer: skipped as a success under
                // skipDRYreefers, rejected under reject, and imported under any other setting.
                if (double.IsNaN(optionalTempSP))
                {
                    if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.skipDRYreefers)
                    {
                        Log.WriteLine("Skipping dry reefer container " + containerId);
                        return true;
                    }
                    if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.reject)
                    {
                        Log.WriteLine("Setpoint not found " + containerId);
                        errorMsg = "Temperature setpoint not found";
                        anyUseful = false;
                        return false;
                    }
                }
            }
            string pos = ContainerDataPoint.Generic_LoadData_Location.ToString();
            string position = null;
            if (row.Table.Columns.Contains(pos))
            {
                if (!row.IsNull(pos))
                {
                    position = row[pos].ToString();
                    // An empty location fails the row unless the location requirement is
                    // voyageExport; anyUseful then says whether a setpoint was found.
                    if (string.IsNullOrEmpty(position) && loadDataStatus.LocationRequirement != LoadDataImportLocationRequirements.voyageExport)
                    {
                        Log.WriteLine("Skipping record due to not-defined location");
                        errorMsg = "Location not found";
                        anyUseful = (double.IsNaN(optionalTempSP) == false);
                        return false;
                    }
                }
            }

            if (checkOnly)
                return true;

            bool pAdded = false;
            ReeferContainer con = null;
            // Every column other than the container id must be named after a ContainerDataPoint.
            // Enum.Parse runs outside the inner try, so an unknown header throws out of this
            // method and Handle records the exception on the row.
            foreach (DataColumn dcol in row.Table.Columns)
            {
                if ("* Container ID *".Equals(dcol.ColumnName))
                {
                    continue;
                }
                ContainerDataPoint dp = (ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint), dcol.ColumnName);
                Unit u = default(Unit);
                Kind k = default(Kind);
                Type t = null;
                DataPoint<object>.GetDatapointParameters(dp, out u, out k, out t);
                try
                {
                    if (row.IsNull(dcol))
                    {
                        continue;
                    }
                    object datarowValue = row[dcol];
                    if (string.Empty.Equals(datarowValue))
                    {
                        continue;
                    }

                    // A column whose saved type no longer matches the data point's type is skipped
                    // and noted on the row instead of being written.
                    if (!t.Equals(dcol.DataType))
                    {
                        row.RowError += "ContainerDataPoint-type changed since the CsvReaderFormat was saved: " + dp + ":" + t.FullName +
                            " (persisted type: " + dcol.DataType.FullName + ")";
                        continue;
                    }
                    // The container is fetched or created on the first value to write, so a row
                    // whose other cells are all null or empty creates no container.
                    if (null == con)
                    {
                        con = _gNOE.Invoke(containerId, out pAdded, true);
                        IDataPoint last = con.GetDataPoint(ContainerDataPoint.LastUpdateTimeFromRDC);
                        if (last == null) con.UpdateDatapointValue(ContainerDataPoint.LastUpdateTimeFromRDC, ValrerenTime.UtcNow, UpdateSource.System, errorState: ErrorState.Good);//No history, thus trying this =>
                        con.UpdateDatapointValue(ContainerDataPoint.BookingIsSoonToBeExported, false, errorState: ErrorState.Good);
                    }
                    con.UpdateDatapointValue(dp, datarowValue, UpdateSource.ImportBooking, errorState: ErrorState.Good, when: now);
                }
                catch (Exception ge)
                {
                    // A failure in one column is appended to the row error and the loop moves on,
                    // so the other columns are still written and the table reports HasErrors for
                    // the log.
                    row.RowError += ge.Message + " @Column:" + dcol.ColumnName + Environment.NewLine;
                }
            }
            // pAdded decides whether the id goes to the new or the updated list and which counter
            // the status shows.
            if (pAdded)
            {
                newContainers++;
                _ldj._newCon.Add(containerId);
                Log.WriteLine("Added new container with id: " + containerId);
            }
            else
            {
                _ldj._upDatedCon.Add(containerId);
                reefersUpdated++;
                Log.WriteLine("Updated container with id: " + containerId);
            }
            return true;
        }
    }
}
