using System.Collections.Generic;


namespace ALVITIA.Valreren6.Business.LoadData
{
    /// <summary>
    /// Represents a load data job
    /// </summary>
    /// <remarks>Intented to be a combining object, combining
    /// the content from previous work, encoding etc.</remarks>
    public class LoadDataJob
    {
        /// <summary>   
        /// Create a new job, with the specified data.
        /// </summary>
        public LoadDataJob(byte[] o, string requestID)
        {
            status = new LoadDataStatus();
            Data = o;
            _requestID = requestID;
        }
        /// <summary>
        /// Raw data for the job.
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Various statistics on the job
        /// </summary>
        public LoadDataStatus status { get; set; }

        /// <summary>
        /// Private lock object exposed through Completed, so Complete and Submitted pulse and wait
        /// on the same monitor.
        /// </summary>
        readonly object _signal = new object();

        /// <summary>
        /// Set under the lock on Completed once Complete has run.
        /// </summary>
        bool _isCompleted;



        /// <summary>
        /// The object to use for monitoring
        /// </summary>
        /// <remarks>If you want to use this for monitoring, be sure to
        /// also set BlockingCall to true, otherwise the status of this
        /// object is unpredictable.</remarks>
        public object Completed
        {
            get { return _signal; }
        }

        /// <summary>
        /// Should this instance be regarded as a blocking call.
        /// </summary>
        /// <remarks>Use this in conjunction with the Completed object
        /// when you want to wait for a load to complete.</remarks>
        public bool blockingCall { get; set; }
        #region create object and its delegate
        /// <summary>
        /// Returns the identifier for the request.
        /// Use to start/stop/cancel a request.
        /// </summary>
        public string RequestID
        {
            get { return _requestID; }
        }
        #endregion

        private string[] _newContainers;

        public List<string> _newCon = new List<string>();

        public string[] NewContainers
        {
            // Each read builds a new array from the list, so callers get a snapshot that later
            // additions to _newCon do not change.
            get
            {
                _newContainers = new string[_newCon.Count];
                _newCon.CopyTo(_newContainers);
                return _newContainers;
            }
        }


        private string[] _updatedContainers;

        public List<string> _upDatedCon = new List<string>();

        public string[] UpdatedContainers
        {
            // Built the same way as NewContainers: a fresh copy of _upDatedCon on every read.
            get
            {
                _updatedContainers = new string[_upDatedCon.Count];
                _upDatedCon.CopyTo(_updatedContainers);
                return _updatedContainers;
            }
        }
        /// <summary>
        /// Event that is called when the job completes.
        /// </summary>
        public event JobCompletedDelegate JobCompleted {
            add { _jobComplete += value; }
            remove { _jobComplete -= value; }
        }

        private event JobCompletedDelegate _jobComplete;

        string _requestID = string.Empty;

        /// <summary>
        /// Completes the LoadDataJob.
        /// Blocking calls waiting in Submitted() are released.
        /// </summary>
        public void Complete()
        {
            // Pulse only releases a thread already waiting in Submitted(); a waiter that arrives
            // after Complete has run sees the completed flag and does not wait.
            if (blockingCall)
            {
                lock (Completed)
                {
                    _isCompleted = true;
                    System.Threading.Monitor.Pulse(Completed);
                }
            }
            // Subscribers are called after any waiter has been pulsed, and on the thread that
            // called Complete.
            if (_jobComplete != null) _jobComplete(status);
        }

        /// <summary>
        /// Waits for the load data to "complete"
        /// </summary>
        public void Submitted()
        {
            if (blockingCall)
            {
                lock (Completed)
                {
                    // Wait gives up the lock on Completed while blocked and takes it back before
                    // returning, which is why Complete can take the same lock to pulse.
                    while (!_isCompleted)
                    {
                        System.Threading.Monitor.Wait(Completed);
                    }
                }
            }
        }
    }
}
