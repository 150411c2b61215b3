/*
 * Parses LoadStar load data into containers, sorts them into the job's reader statistics, and
 * creates or updates a ReeferContainer for each one through the get-new-or-existing delegate given
 * to the base class. Identify must run before Handle, because it builds the parsed message that
 * Handle reads. Handle filters containers by error state, by the job's strictness and by its bad
 * setpoint setting. It writes their data points in two batches with different update sources and
 * error states, and records new and updated IDs and counts on the job.
 */
using System.Collections.Generic;
using System.Linq;
using Valreren.Business.IBroker;
using Valreren.Business.Slaves;
using Valreren.Domain.LoadData.LoadStarReader;
using ValrerenTimeHandling;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Interfaces;

namespace ALVITIA.Valreren6.Business.LoadData
{
    public class LoadStarHandler : ReaderHandlerBase
    {
        #region locals...
        /// <summary>
        /// Set by each Identify call and read by the following Handle; it is null until Identify
        /// has run.
        /// </summary>
        LoadStarMessage LsMessage = null;
        #endregion //locals

        public LoadStarHandler(GetNewOrExisting gNOE)
            : base(gNOE)
        {
            Name = "LoadStarReader";
        }

        /// <summary>
        /// Any previous entry for this reader is replaced, so identifying again does not pile up
        /// statistics. Records are split three ways: no useful data, errors but useful data, and
        /// good. For 10 containers, 2 lacking useful data and 1 with errors but useful data, good
        /// is 7 and the result is false. True needs every container to be good, so an empty message
        /// also returns false.
        /// </summary>
        public override bool Identify(LoadDataJob ldj)
        {
            ReaderStatusData rsd1 = ldj.status.ReaderData.Find(r => { return r.UniqueName == Name; });
            if (rsd1 != null) ldj.status.ReaderData.Remove(rsd1);
            ReaderStatusData rsd = new ReaderStatusData(Name);
            ldj.status.ReaderData.Add(rsd);
            LsMessage = new LoadStarMessage(ldj.Data, ldj.status, rsd);
            rsd.TotalNoOfRecords = LsMessage.Containers.Count;
            int noOfErrorRecords = LsMessage.Containers.Count(c => !c.MetaData_HasUsefulData);
            rsd.NoOfBadButUsefulRecords = LsMessage.Containers.Count(c => c.MetaData_HasErrors && c.MetaData_HasUsefulData);
            rsd.NoOfGoodRecords = LsMessage.Containers.Count - noOfErrorRecords - rsd.NoOfBadButUsefulRecords;
            return (rsd.NoOfGoodRecords > 0 && rsd.NoOfGoodRecords == LsMessage.Containers.Count) ? true : false;
        }

        protected override void Handle()
        {
            bool isNew;
            int newCount = 0;
            int updCount = 0;
            int dryCount = 0;
            int conCount = LsMessage.Containers.Count;

            int notAdded = 0;
            foreach (LoadStarContainer lsc in LsMessage.Containers)
            {

                try
                {
                    // A container with errors is kept only when it still has useful data and the
                    // strictness is Lenient.
                    if (lsc.MetaData_HasErrors && (!lsc.MetaData_HasUsefulData || _ldj.status.Strictness != LoadDataImportStrictnesses.Lenient))
                    {
                        Log.WriteLine("Skipping container " + (lsc.ContainerId == null? "@" + lsc.Position : lsc.ContainerId) + " because it has errors");
                        continue;
                    }
                    if (lsc.IsDryReefer)
                    {
                        dryCount++;
                        // A dry reefer goes on only for other bad setpoint results, such as
                        // ReplaceWithCZero, which gets a temperature in the second batch below.
                        if (_ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.DontProcess || _ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.ImportWithError)
                        {
                            Log.WriteLine("Skipping container with unreadable setpoint " + (lsc.ContainerId == null ? "@" + lsc.Position : lsc.ContainerId));
                            continue;
                        }
                    }

                    // isNew tells whether the delegate created the container. From here on the
                    // container counts as new or updated, even if a later step throws.
                    ReeferContainer rc = _gNOE(lsc.ContainerId, out isNew, true);
                    if (isNew) { newCount++; _ldj._newCon.Add(lsc.ContainerId);  Log.WriteLine("Added new container with id: " + lsc.ContainerId); }
                    else { updCount++; _ldj._upDatedCon.Add(lsc.ContainerId); Log.WriteLine("Updated container with id: " + lsc.ContainerId); }

                    // The first update time is written once, only while the container has no such
                    // data point.
                    IDataPoint idp = rc.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC);
                    if (idp == null) rc.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC, ValrerenTime.UtcNow,
                        UpdateSource.SystemLoad, false, ErrorState.NoError, DoubleTime.Now);

                    rc.UpdateDatapointValue(ContainerDataPoint.PlanAtVessel, false, UpdateSource.SystemLoad, false, ErrorState.NoError, DoubleTime.Now);
                    // must set SetonLine to false when loading data !!!!!!!
                    
                    List<ReeferContainer.DatapointValueUpdate> setOnlyIfNew = new List<ReeferContainer.DatapointValueUpdate>();
                   

                    // The first batch is sourced as DockLink with NoError. Fields that are empty
                    // or NaN are left out, so their existing values stay.
                    if (!lsc.IsDryReefer)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_Temperature, value = lsc.Temperature });
                    }
                    if (string.IsNullOrEmpty(lsc.Position) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_Location, value = lsc.Position });
                    }
                    if (string.IsNullOrEmpty(lsc.DischargePort) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_DischargePort, value = lsc.DischargePort });
                    }
                    if (string.IsNullOrEmpty(lsc.Note_Remark) == false)
                    {
                        IDataPoint ndp = rc.GetDataPoint(ContainerDataPoint.Generic_LoadData_FreeText);
                        // Free text is written only when none exists, it has no data, or it last
                        // came from DockLink, so text set from another source is kept.
                        if (ndp == null || ndp.State.Equals(ErrorState.NoData) || ndp.LastUpdateSource.Equals(UpdateSource.DockLink))
                        {
                            setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_FreeText, value = lsc.Note_Remark });
                        }
                    }
                    if (string.IsNullOrEmpty(lsc.Size_InFeetAndAndWeightInKg) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_Size, value = lsc.Size_InFeetAndAndWeightInKg });
                    }
                    // double.NaN.Equals(x) is true when x is NaN, unlike ==, and this is how a
                    // missing numeric value is detected.
                    if (double.NaN.Equals(lsc.Ventilation) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.FreshAirSpeed, value = lsc.Ventilation });
                    }
                    if (double.NaN.Equals(lsc.Humidity) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_Humidity, value = lsc.Humidity });
                    }
                    if (double.NaN.Equals(lsc.Oxygen) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_O2, value = lsc.Oxygen });
                    }
                    if (double.NaN.Equals(lsc.Carbondioxide) == false)
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_CO2, value = lsc.Carbondioxide });
                    }
                    rc.UpdateChangedDatapointValues(setOnlyIfNew, UpdateSource.DockLink, false, ErrorState.NoError, now);

                    setOnlyIfNew = new List<ReeferContainer.DatapointValueUpdate>();
                    // The second batch is sourced as RDC with NoData: the dry reefer's temperature
                    // when BadSetpointResult is ReplaceWithCZero, and an empty location when no
                    // position was given.
                    if (lsc.IsDryReefer && (_ldj.status.BadSetpointResult == LoadDataImportBadSetpointResults.ReplaceWithCZero))
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_Temperature, value = lsc.Temperature });
                    }

                    if (string.IsNullOrEmpty(lsc.Position))
                    {
                        setOnlyIfNew.Add(new ReeferContainer.DatapointValueUpdate() { datapoint = ContainerDataPoint.Generic_LoadData_Location, value = string.Empty});
                    }
                    rc.UpdateChangedDatapointValues(setOnlyIfNew, UpdateSource.RDC, false, ErrorState.NoData, now);

                    // Totals are recomputed after each container that gets this far, so notAdded
                    // is the number of containers not yet counted as new or updated. For 10
                    // containers with 7 handled, it ends at 3.
                    int total = updCount + newCount;
                    notAdded = conCount - total;

                    _ldj.status.Imported = newCount;
                    _ldj.status.Updated = updCount;
                    _ldj.status.NotImported = notAdded;
                    _ldj.status.JobStatus = LoadDataJobStatusEnum.Read;
                    UpdateStatus();
                }
                catch (System.Exception e)
                {
                    Log.WriteLine("Unable to handle import of container id " + lsc.ContainerId + System.Environment.NewLine + "Reason: " + e);
                }
            }
            
            // The parsed message is logged as XML, and the log is then closed with the job's raw
            // data.
            Log.WriteObjectAsXml(LsMessage);
            Log.Close(_ldj.Data);
        }
    }
}
