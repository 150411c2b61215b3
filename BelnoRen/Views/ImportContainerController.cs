/*
 * Reads a planning data file into memory and hands its bytes, four import settings and a timestamp
 * to a reefer container broker. The broker comes from a constructor or, on first use, from the
 * import containers control. Failures in either stage are logged, described through errorText, and
 * turn into a false return instead of an exception.
 */
using System;
using System.Linq;
using Valreren.Framework.Business.IBroker;
using System.IO;


namespace BelnoRen.Views
{
    public class ImportContainerController : Valreren.ModelViewController.MVCMultiBrokerControllerBase
    {
        /// <summary>
        /// View control whose m_containerBroker is used when no broker was supplied directly.
        /// </summary>
        private PlanningDataView.ImportContainersControl iP;
        private IReeferContainerBroker m_containerBroker;

        private Valreren.Foundation.LogHandling.SimpleLog sL = new Valreren.Foundation.LogHandling.SimpleLog("ImportContainerController", false);

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImportContainerController() : this(new Valreren.ModelViewController.NullObjectSynchronizer()) { }

        /// <summary>
        /// Stores only the control; the broker is taken from it on the first import.
        /// </summary>
        public ImportContainerController(PlanningDataView.ImportContainersControl _iP) : this(new Valreren.ModelViewController.NullObjectSynchronizer())
        {
            this.iP = _iP;
            
        }

        public ImportContainerController(IReeferContainerBroker containerBroker) : this(new Valreren.ModelViewController.NullObjectSynchronizer())
        {
            m_containerBroker = containerBroker;
        }


        /// <summary>
        /// Construct with a passed view
        /// </summary>
        /// <param name="view"></param>
        public ImportContainerController(Valreren.ModelViewController.IMVCView view) : base(view) { }


        /// <summary>
        /// Method that reads data from an existing file
        /// </summary>
        public bool ReadLoadDataHandler(string fileName, ref string errorText,
            ALVITIA.Valreren6.Business.LoadData.LoadDataImportStrictnesses strictness,
            ALVITIA.Valreren6.Business.LoadData.LoadDataImportLocationRequirements locationRequirement,
            ALVITIA.Valreren6.Business.LoadData.LoadDataImportBadSetpointResults badSetpointResult,
            ALVITIA.Valreren6.Business.LoadData.LoadDataImportErrorAlarmSettings importErrorAlarmSetting)
            
        {
            byte[] bytestoWRite = null;

            // Read the file
            try
            {
                // The whole file is loaded into memory in one read, so its size is bounded by
                // available memory.
                bytestoWRite = File.ReadAllBytes(fileName);
            }
            catch (Exception ex)
            {
                sL.Log(ex.Message);
                // errorText is only assigned on failure; on success the caller's value is left
                // unchanged.
                errorText = "Error when reading planning data file\n  " + fileName + ":\n" + ex.Message;
                return false;
            }


            // Hand it the reefer container broker
            try
            {
                // The broker taken from the control is kept in the field, so later calls reuse it.
                // This lookup sits inside the try, so any exception from it is reported with the
                // parse message below.
                if (this.m_containerBroker == null)
                this.m_containerBroker = iP.m_containerBroker;

                // The current Valreren time is passed as its tick count written as a decimal
                // string.
                string valrerenTime = ValrerenTimeHandling.ValrerenTime.Now.Ticks.ToString();

                m_containerBroker.HandleLoadData(bytestoWRite, fileName, strictness, locationRequirement, badSetpointResult, importErrorAlarmSetting, valrerenTime);
             

            }
            catch (Exception ex)
            {
                sL.Log(ex.Message);
                errorText = "Error when attempting to parse data read from planning data file\n  " + fileName + ":\n" + ex.Message;
                return false;
            }

            // True only after the broker call returned without throwing.
            return true;
        }



    }
}
