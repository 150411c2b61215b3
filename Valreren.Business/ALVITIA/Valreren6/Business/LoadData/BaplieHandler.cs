/*
 * Recognises a BAPLIE stowage message in load-data bytes and imports its containers into reefer
 * container records. Identify replaces this reader's status entry on the job and checks the first
 * 1200 bytes for the BAPLIE, EQD+ and LOC+147+ markers. It then parses the whole payload into
 * BaplieMsg and counts good, bad-but-useful and failed containers. Handle walks that same
 * BaplieMsg, so it depends on an earlier Identify that got as far as parsing. For each container
 * it fetches or creates the record through the injected delegate, writes its load data, and pushes
 * running counts to the job status.
 */
using System.Linq;
using Valreren.Business.DataPoints;
using Valreren.Business.Slaves;
using Valreren.Domain.LoadData.BaplieReader;
using Valreren.Framework.Business.Interfaces;

namespace ALVITIA.Valreren6.Business.LoadData
{
    public class BaplieHandler : ReaderHandlerBase
    {
        public BaplieHandler(GetNewOrExisting gNOE) : base(gNOE)
        {
            Name = "BaplieReader";
        }

        /// <summary>
        /// Holds the message most recently parsed by Identify; it stays null until a payload shows
        /// all three markers.
        /// </summary>
        private BaplieMessage BaplieMsg = null;

        /// <summary>
        /// Returns true only when every parsed container is good, so a file with one flawed
        /// container is not claimed, though its counts still land in the status entry.
        /// </summary>
        public override bool Identify(LoadDataJob ldj)
        {
            // Any earlier entry with this reader's name is dropped first, so repeated calls leave
            // one fresh entry for this reader.
            ReaderStatusData statD = ldj.status.ReaderData.Find(delegate(ReaderStatusData rsd) { return rsd.UniqueName == Name; });
            if (statD != null) ldj.status.ReaderData.Remove(statD);
            ReaderStatusData rData = new ReaderStatusData(Name);
            ldj.status.ReaderData.Add(rData);

            rData.TotalNoOfRecords = 0;
            rData.NoOfGoodRecords = 0;
            rData.NoOfBadButUsefulRecords = 0;

            if (ldj.Data == null || ldj.Data.Length < 50)
            {
                rData.ContentButNoRecords = true;
                rData.TopOfErrorLog = "No content, or too little content";
                return false;
            }

            // Only the head of the file is decoded, for the marker test and the status preview;
            // the parser gets the full bytes.
            string file = GetStringFromByteArray(ldj.Data.Take(1200).ToArray());
            rData.TopOfFile = file;
            if (file.IndexOf("BAPLIE") > 0 && file.IndexOf("EQD+") > 0 && file.IndexOf("LOC+147+") > 0)
            {
                BaplieMsg = new BaplieMessage(ldj.Data, ldj.status, rData);
                Log.WriteObjectAsXml(BaplieMsg);

                rData.TotalNoOfRecords = BaplieMsg.Containers.Count;
                // A container with no useful data fails whatever its error flag; one with errors
                // but useful data is bad but useful; the rest are good. For 10 containers, 2 with
                // no useful data and 1 with errors but useful data, good is 10 - 2 - 1 = 7, and
                // Identify returns false because 7 differs from 10.
                int failCnt = BaplieMsg.Containers.Count(c => (!c.MetaData_HasUsefulData));
                rData.NoOfBadButUsefulRecords = BaplieMsg.Containers.Count(c => c.MetaData_HasErrors && c.MetaData_HasUsefulData);
                rData.NoOfGoodRecords = BaplieMsg.Containers.Count - failCnt - rData.NoOfBadButUsefulRecords;
                return rData.NoOfGoodRecords > 0 && rData.NoOfGoodRecords == BaplieMsg.Containers.Count;
            }

            rData.TopOfErrorLog = "File content is not legal Baplie format";
            return false;
        }

        protected override void Handle()
        {
            bool pAdded = false;
            int newContainers = 0;
            int reefersUpdated = 0;
            int dryReeferCnt = 0;
            int total = BaplieMsg.Containers.Count;
            int totalHandled = 0;
            int totalNotImported = 0;
            foreach (BaplieContainer c in BaplieMsg.Containers)
            {
                //Added an outer try-catch, since the handling went wrong for all containers in file, when one container caused an error
                try
                {
                    if (c.MetaData_HasErrors)
                    {
                        Log.WriteLine("Skipping container " + (c.ContainerId ?? ("@" + c.Position)) + " because it HasErrors");
                        continue;
                    }

                    // Dry reefers are counted, and imported only when the job accepts bad
                    // setpoints; an imported dry reefer gets no temperature written below.
                    if (c.IsDryReefer)
                    {
                        dryReeferCnt++;
                        if (_ldj.status.BadSetpointResult != LoadDataImportBadSetpointResults.accept)
                        {
                            Log.WriteLine("Skipping dry reefer container " + (c.ContainerId ?? ("@" + c.Position)));
                            continue;
                        }
                    }

                    string containerId = c.ContainerId;
                    if (string.IsNullOrEmpty(containerId))
                    {
                        Log.WriteLine("Skipping container missing a ContainerId");
                        continue;
                    }

                    // The delegate returns the stored container for this id, creating it when
                    // missing, and pAdded decides whether the id goes to the new or the updated
                    // list.
                    ReeferContainer con = _gNOE.Invoke(containerId, out pAdded, true);
                    if (pAdded)
                    {
                        newContainers++;
                        _ldj._newCon.Add(containerId);
                        Log.WriteLine("Added new container with id: " + containerId);
                    }
                    else
                    {
                        reefersUpdated++;
                        _ldj._upDatedCon.Add(containerId);
                        Log.WriteLine("Updated container with id: " + containerId);
                    }

                    IDataPoint last = con.GetDataPoint(ContainerDataPoint.LastUpdateTimeFromRDC);
                    if (last == null) con.UpdateDatapointValue(ContainerDataPoint.LastUpdateTimeFromRDC, ValrerenTimeHandling.ValrerenTime.UtcNow, UpdateSource.System, errorState: ErrorState.Good);//No history, thus trying this =>

                    con.UpdateDatapointValue(ContainerDataPoint.BookingIsSoonToBeExported, false, errorState: ErrorState.Good);//All Baplie-imports cannot be left BookingIsSoonToBeExported=true or place in yard, since the container if import/transshipment
                    // Only fields the message actually carries are collected, so empty fields in
                    // the file leave stored values untouched; the batch is written with source
                    // ImportBooking.
                    var tempUpdates = new System.Collections.Generic.List<ReeferContainer.DatapointValueUpdate>();
                    if (!c.IsDryReefer) tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_Temperature, value = c.Temperature });
                    if (!string.IsNullOrEmpty(c.Position)) tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_Location, value = c.Position });
                    if (!string.IsNullOrEmpty(c.LoadPort)) tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_LoadPort, value = c.LoadPort });
                    if (!string.IsNullOrEmpty(c.DischargePort)) tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_DischargePort, value = c.DischargePort });
                    if (!string.IsNullOrEmpty(c.Note_AllFTXsegments))
                    {
                        IDataPoint dp = con.GetDataPoint(ContainerDataPoint.Generic_LoadData_FreeText);
                        // Free text is replaced only when absent, marked missing, or last written
                        // by a booking import, so text set through another source is kept.
                        if (dp == null || dp.State.Equals(ErrorState.Missing) || dp.LastUpdateSource.Equals(UpdateSource.ImportBooking))
                            tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_FreeText, value = c.Note_AllFTXsegments });
                    }
                    if (!string.IsNullOrEmpty(c.Contents_DGSandGDSsegments)) tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_NatureOfCargo, value = c.Contents_DGSandGDSsegments });
                    if (!string.IsNullOrEmpty(c.Size_InFeetAndContainerTypeAndKgm)) tempUpdates.Add(new ReeferContainer.DatapointValueUpdate { datapoint = ContainerDataPoint.Generic_LoadData_Size, value = c.Size_InFeetAndContainerTypeAndKgm });
                    con.UpdateChangedDatapointValues(tempUpdates, UpdateSource.ImportBooking, errorState: ErrorState.Good, when: now);
                    // Mid-run, NotImported also covers containers not reached yet: for 20
                    // containers after 5 new and 3 updated it reads 12.
                    totalHandled = reefersUpdated + newContainers;
                    totalNotImported = total - totalHandled;
                    this._ldj.status.Imported = newContainers;
                    this._ldj.status.Updated = reefersUpdated;
                    this._ldj.status.NotImported = totalNotImported;
                    this._ldj.status.JobStatus = LoadDataJobStatusEnum.Executing;
                    base.UpdateStatus();
                }
                catch (System.Exception e)
                {
                    Log.WriteLine("Unable to handle import of container id " + c.ContainerId + System.Environment.NewLine + "Reason: " + e);
                }
            }
            // The log is closed with the raw input bytes after the loop, also when some containers
            // threw.
            Log.Close(_ldj.Data);
        }
    }
}
