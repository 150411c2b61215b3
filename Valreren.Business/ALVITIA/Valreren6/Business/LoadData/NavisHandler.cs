/*
 * Parses a Navis text load file and writes its records into reefer containers. Identify removes
 * any earlier status entry for this reader from the job, turns the job's bytes into text, parses
 * it with NavisReader and keeps the result in m_ParsedData. It claims the job only when every
 * record is good. Handle must run after Identify, because it imports from m_ParsedData: each
 * record is converted, written as datapoints, counted as new or updated, and added to the job's
 * container lists.
 */
using System;
using System.Collections.Generic;
using ALVITIA.Valreren.Utils.Domain.LoadData.Navis;
using Valreren.Business.IBroker;
using Valreren.Business.Interfaces;
using Valreren.Business.Slaves;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;
using Valreren.Utilities;


namespace ALVITIA.Valreren6.Business.LoadData
{
    class NavisHandler: ReaderHandlerBase
    {
        /// <summary>
        /// Holds the parse result from the latest Identify call; it stays null until Identify has
        /// run, and each later Identify replaces it.
        /// </summary>
        ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisResult m_ParsedData = null;
        public NavisHandler(GetNewOrExisting gNOE)
            : base(gNOE)
        {
            Name = "NavisReader";
        }

        protected override void Handle()
        {
          
            // With no parsed data, no container is touched, but the log is still closed with the
            // raw file bytes.
            if (m_ParsedData != null)
                BuildReefersFromNavis(m_ParsedData);
            
            Log.Close(_ldj.Data);
        }
        private void BuildReefersFromNavis(ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisResult nRes)
        {
            NavisRecord nr = null;
            bool isNew;
            int newCount = 0;
            int updCount = 0;
            // NotImported is derived from this total. For example, 10 records with 6 new and 2
            // updated give 10 - 8 = 2 not imported.
            int conCount = nRes.Records.Length;

            int notAdded = 0;
            foreach (NavisRecord rec in nRes.Records)
            {

                try
                {
                    nr = rec;
                    // Dry records are skipped here without being counted, so they only show up in
                    // NotImported.
                    if (nr.IsDry && (_ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.DontProcess || _ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.ImportWithError))
                    {
                        continue;
                    }
                    // isNew decides which counter and which job list the container goes into
                    // further down.
                    ReeferContainer rc = _gNOE(nr.ContainerID, out isNew,true);

                    IDataPoint idp = rc.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC);
                    // FirstUpdateUTC is written only when the datapoint does not exist yet, so a
                    // container seen again keeps its first-load time.
                    if (idp == null) rc.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC, ValrerenTime.UtcNow,
                        UpdateSource.SystemLoad, false, ErrorState.NoError, DoubleTime.Now);

                    rc.UpdateDatapointValue(ContainerDataPoint.PlanAtVessel, false, UpdateSource.SystemLoad, false, ErrorState.NoError, DoubleTime.Now);
                    // must set SetonLine to false when loading data !!!!!!!

                    double celsiusTemp = 0;
                    // The setpoint is always stored in Celsius; an unrecognised unit is taken as
                    // already Celsius.
                    if (!nr.IsDry)
                    {
                        if (nr.Unit == TemperatureUnit.Fahrenheit)
                            celsiusTemp = TemperatureAndAirFlowHelper.ConvertFahrenheitToCelsius(nr.Temp);
                        else if (nr.Unit == TemperatureUnit.Kelvin)
                            celsiusTemp = TemperatureAndAirFlowHelper.ConvertKelvinToCelsius(nr.Temp);
                        else
                            celsiusTemp = nr.Temp;
                        rc.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Temperature, celsiusTemp, UpdateSource.DockLink, false, ErrorState.NoError, now);
                    }
                    else
                        if (_ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.ReplaceWithCZero)
                           rc.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Temperature, 0, UpdateSource.RDC, false, ErrorState.NoData, now);
                        
                    // Location and both ports are written for every processed record, with no
                    // check for empty values.
                    rc.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Location, nr.Location, UpdateSource.DockLink, false, ErrorState.NoError, now);
                    rc.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_LoadPort, nr.ArrivalCarrier, UpdateSource.DockLink, false, ErrorState.NoError, now);
                    rc.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_DischargePort, nr.DepartureCarrier, UpdateSource.DockLink, false, ErrorState.NoError, now);
                    // For dry records celsiusTemp stays 0, so the log shows TempInC=0 even when no
                    // temperature was stored.
                    string setos = " : TempInC={0};Pos={1};Load={2};Disc={3}";
                    string resr = string.Format(setos, celsiusTemp, nr.Location, nr.ArrivalCarrier, nr.DepartureCarrier);
                    // Counting happens only after all datapoint writes. A record that throws
                    // partway is left out of the counts, though its earlier writes have already
                    // been made.
                    if (isNew) { ; newCount++; _ldj._newCon.Add(nr.ContainerID);  Log.WriteLine("Added new container with id: " + nr.ContainerID + resr); }
                    else { _ldj._upDatedCon.Add(nr.ContainerID); updCount++; Log.WriteLine("Updated container with id: " + nr.ContainerID+resr); }

                    int total = updCount + newCount;
                    notAdded = conCount - total;

                    // Status is written back after each record, so the counts can be seen while
                    // the import is still running.
                    _ldj.status.Imported = newCount;
                    _ldj.status.Updated = updCount;
                    _ldj.status.NotImported = notAdded;
                    _ldj.status.JobStatus = LoadDataJobStatusEnum.Read;
                    UpdateStatus();
                }
                catch (System.Exception e)
                {
                    // nr holds the last record that was assigned, which is the failing record,
                    // because it is set first in the try block.
                    Log.WriteLine("Unable to handle import of container id " + nr.ContainerID + System.Environment.NewLine+"Reason: "+e);
                }
            }

        }
        /// <summary>
        /// Strips every carriage return and space, including spaces inside a line, so "AB 12"
        /// becomes "AB12". The text is then split on line feeds.
        /// </summary>
        protected static string[] Cleanup(string rawtext)
        {
            char[] count = { '\n'}; // getting rid of all CR
 
            // i is stepped back after each removal because Remove shifts the following characters
            // left; for example "a \r\nb" becomes "a\nb" and splits into "a" and "b".
            for (int i = 0; i < rawtext.Length; i++)
            {
                if ('\r'.Equals(rawtext[i]) || ' '.Equals(rawtext[i]))
                {
                    rawtext = rawtext.Remove(i, 1);
                    i--;
                }
            }
            
            // RemoveEmptyEntries also drops lines made up only of spaces, because those are empty
            // once the spaces are removed.
            return rawtext.Split(count, StringSplitOptions.RemoveEmptyEntries);;
        }

        public override bool Identify(LoadDataJob ldj)
        {
            // Keeps one ReaderStatusData per reader name on the job, so running Identify again
            // does not stack entries.
            ReaderStatusData rsd1 = ldj.status.ReaderData.Find(r => { return r.UniqueName == Name; });
            if (rsd1 != null) ldj.status.ReaderData.Remove(rsd1);
            ReaderStatusData rsd = new ReaderStatusData(Name);
            ldj.status.ReaderData.Add(rsd);
            
            ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisReader nr = new ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisReader(false, true);
            string rawtext = ReaderHandlerBase.GetStringFromByteArray(ldj.Data);
            // The accept decision below depends on the counts left on rsd once ReadNavis returns.
            m_ParsedData = nr.ReadNavis(rawtext, ldj.status, rsd);
            // Rating 4 is only set when every record is good; the parsed result is kept in
            // m_ParsedData for Handle in either case.
            if (rsd.NoOfGoodRecords > 0 && rsd.NoOfGoodRecords == rsd.TotalNoOfRecords)
            {
                rsd.Rating = 4;
                return true;
            }
            else
                return false;
        }


    }
}
