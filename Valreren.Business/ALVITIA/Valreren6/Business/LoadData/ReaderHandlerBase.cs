using System.Text;
using Valreren.Business.Broker;
using Valreren.Business.Slaves;
using Valreren.Framework.Business.Interfaces;

namespace ALVITIA.Valreren6.Business.LoadData
{
    /// <summary>
    /// Finds or creates the container with the given ID; createdNew tells which.
    /// </summary>
    public delegate ReeferContainer GetNewOrExisting(string containerID, out bool createdNew, bool creatingFromPlanningData);

    /// <summary>
    /// Deletes the containers that a planning file no longer holds (those in toRemove that are not
    /// among justCreated) and returns how many went.
    /// </summary>
    public delegate int DeleteRemovedContainers(string[] toRemove, string[] justCreated);

    /// <summary>
    /// The IDs of the containers present (with a location) before an import.
    /// </summary>
    public delegate string[] GetPresentContainersIdDeletegate();

    public delegate void JobCompletedDelegate(LoadDataStatus status);

    /// <summary>
    /// Base of the planning data readers (CSV, Navis, BAPLIE, LoadStar). Identify tells whether a
    /// reader can take a file and records its counts in the job's status; HandleLoadData then
    /// imports the file's containers through the GetNewOrExisting callback. Each reader writes an
    /// import log, stored by the file server when it is closed.
    /// </summary>
    public abstract class ReaderHandlerBase
    {
        protected readonly GetNewOrExisting _gNOE;
        protected LoadDataJob _ldj;
        protected DoubleTime now;
        protected ImportLog Log;

        protected ReaderHandlerBase(GetNewOrExisting gNOE)
        {
            _gNOE = gNOE;
            now = DoubleTime.Now;
            Log = new ImportLog(this, now);
        }

        /// <summary>
        /// The reader's unique name, as recorded in ReaderStatusData.UniqueName.
        /// </summary>
        public string Name { get; protected set; }

        public abstract bool Identify(LoadDataJob ldj);

        /// <summary>
        /// True if the reader's own configuration changed since it was last used.
        /// </summary>
        public virtual bool IsConfigChanged()
        {
            return false;
        }

        protected abstract void Handle();

        public void HandleLoadData(LoadDataJob job)
        {
            _ldj = job;
            now = DoubleTime.Now;
            Handle();
        }

        /// <summary>
        /// Publishes the job's progress through the statistics.
        /// </summary>
        protected void UpdateStatus()
        {
            StatisticsBroker.BusinessInstance.SetLoadDataStatus(_ldj.status);
        }

        public static string GetStringFromByteArray(byte[] data)
        {
            return data == null ? string.Empty : Encoding.Default.GetString(data);
        }
    }
}
