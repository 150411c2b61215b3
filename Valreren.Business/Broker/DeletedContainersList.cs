using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Timers;
using System.Diagnostics;
using ValrerenTimeHandling;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// this class implements the ability to hold a list of containers that 
    /// have been deleted and thus no longer are present in the active
    /// list of containers in the main container/line broker. 
    /// 
    /// the persistance of the list is important, as the deleted containers 
    /// are being deleted after the final stow has been done at export yard/terminal site.
    /// The containers are then again added to the ordinary container list
    /// if a new Category 8 arrival is received, and the last know location is known from the 
    /// the deleted container list.
    /// 
    /// </summary>
    public class DeletedContainersList
    {

        /// <summary>
        /// internal class for containing the information needed for deleted containers. 
        /// 
        /// </summary>
        public class DeletedContainer : ICloneable
        {
            #region ICloneable Members

            /// <summary>
            /// Returns a new entry with the same three values, so callers of CurrentInList can
            /// change their copy without touching the stored dictionary entry.
            /// </summary>
            public object Clone()
            {
                return new DeletedContainer()
                {
                    ContainerID = ContainerID,
                    LastKnownLocation = LastKnownLocation,
                    InsertionTime_UTC = InsertionTime_UTC
                };
            }

            #endregion

            private string m_ContainerID;
            public string ContainerID
            {
                get { return m_ContainerID; }
                set { m_ContainerID = value; }
            }

            private string m_LastKNownLocation;
            public string LastKnownLocation
            {
                get { return m_LastKNownLocation; }
                set { m_LastKNownLocation = value; }
            }

            private DateTime m_InsertionTime_UTC;
            public DateTime InsertionTime_UTC
            {
                get { return m_InsertionTime_UTC; }
                set { m_InsertionTime_UTC = value; }
            }


        }
        // how long the entries should be kept in the list
        private TimeSpan m_TimeToKeep;
        // how often the maintenance is done in the list (deleted entries that are too old are deleted)
        private TimeSpan m_MaintenanceInterval;
        // where should the persistance file be located
        private string m_PersistationFileName;
        // internal container holder, used to hold the non-serialized data.
        Dictionary<string, DeletedContainer> m_Containers;
        // the timer used for doing the recurring maintenance of the deleted containers list
        private Timer m_MaintenanceTimer;
        // flag used to determine if the timer is running or not
        private bool m_TimerDoingMaintanence;
        // flag used to determine if the dictionary has been changed, and needs to be persisted 
        private bool m_DataDirty;

        // constructor
        public DeletedContainersList( TimeSpan timeToKeep, TimeSpan maintenenceInterval, string persistationFileName)
        {
            // The maintenance interval is stored before Initialize runs, because Initialize builds
            // the timer from it. A zero or negative interval would make the timer's Interval
            // setter throw.
            m_TimeToKeep = timeToKeep;
            m_MaintenanceInterval = maintenenceInterval;
            m_PersistationFileName = persistationFileName;
            m_Containers = new Dictionary<string, DeletedContainer>();
            // Initialize loads the file and then starts the timer, so the first maintenance pass
            // always sees the entries restored from disk.
            Initialize();
        }

        public TimeSpan TimeToKeep
        {
            get { return m_TimeToKeep; }
            set 
            { 
                m_TimeToKeep = value;
                // Changing the keep time runs maintenance at once. Shortening it removes entries
                // that are now too old and writes the file without waiting for the next tick.
                DoMaintenance();
            }
        }

        public TimeSpan MaintenenceInterval
        {
            get { return m_MaintenanceInterval; }
            set 
            { 
                // turn off timer. 
                m_MaintenanceTimer.Enabled = false;
                // do maintenance according to current requirements
                DoMaintenance();
                // set new interval
                m_MaintenanceInterval = value;
                // Timer.Interval is a double in milliseconds. The long cast drops any fraction of
                // a millisecond, so an interval of 1.5 ms becomes 1 ms.
                m_MaintenanceTimer.Interval = (long)m_MaintenanceInterval.TotalMilliseconds;
                // re-enable the timer
                m_MaintenanceTimer.Enabled = true;
            }
        }

        /// <summary>
        /// called to add a container to the deleted container list
        /// </summary>
        /// <param name="containerID">ID of the deleted container</param>
        /// <param name="lastKnownLocation">last known locatino of the deleted container, if none, use ERROR</param>
        public void AddContainer( string containerID, string lastKnownLocation )
        {
            // The insertion time is taken before the lock, so the lock is held only for the
            // dictionary write.
            DeletedContainer tmpContainer = new DeletedContainer();

            tmpContainer.ContainerID = containerID;
            tmpContainer.LastKnownLocation = lastKnownLocation;
            tmpContainer.InsertionTime_UTC = GetCurrentUTCTime();

            lock (m_Containers)
            {
                // The indexer overwrites an existing entry with the same ID. Adding a container
                // twice keeps only the newest location and restarts its keep time.
                m_Containers[tmpContainer.ContainerID] = tmpContainer;
                // The change is only flagged here. It reaches the file on the next maintenance
                // pass, so a crash before then loses it.
                m_DataDirty = true;
            }
        }

        /// <summary>
        /// this method is used to remove a container. this wil normally be done if a container
        /// has been added with the same container ID as one of the ones already in here. Thus the old
        /// one is considered void and can be forgotten. 
        /// </summary>
        /// <param name="containerID"></param>
        public void RemoveContainer( string containerID )
        {
            lock (m_Containers)
            {
                // The dirty flag is set only when something was actually removed. An unknown ID
                // therefore causes no file rewrite.
                if (m_Containers.ContainsKey( containerID ))
                {
                    m_Containers.Remove( containerID );
                    m_DataDirty = true;
                }
            }
        }

        /// <summary>
        /// this method returns the last known location for a given container (if present in the deleted containers list
        /// </summary>
        /// <param name="containerID"></param>
        /// <returns></returns>
        public string GetLastKnownLocationForContainer( string containerID, bool removeFromList )
        {
            // An unknown container gives an empty string, never null, so callers must test for
            // empty rather than null.
            string ret = "";
            DeletedContainer tmp;

            lock (m_Containers)
            {
                tmp = null;
                if (m_Containers.TryGetValue( containerID, out tmp ))
                {
                    ret = tmp.LastKnownLocation;
                    // With removeFromList set, reading and removing happen under one lock, so two
                    // callers cannot both restore the same container.
                    if (removeFromList)
                    {
                        m_Containers.Remove( containerID );
                        m_DataDirty = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// fetch the list of entries contained - intended used for diagnostic/debugging only. 
        /// </summary>
        public IEnumerable<DeletedContainer> CurrentInList()
        {
            List<DeletedContainer> ret = new List<DeletedContainer>();

            lock (m_Containers)
            {
                foreach (DeletedContainer curContainer in m_Containers.Values)
                {
                    // Clones are returned so the caller can enumerate the list outside the lock
                    // while other threads keep changing the dictionary.
                    ret.Add( curContainer.Clone() as DeletedContainer );
                }
            }



            return ret;
        }





        #region delegates / events

        // event declared when the container list is doing maintenance.
        public event EventHandler DoingMainteneance;

        // event declared when doing persistation of the list.
        public event EventHandler DoingPersistation;

        #endregion // delegates/events


        #region private members

        private void m_CleanUpTimer_Elapsed( object sender, ElapsedEventArgs e )
        {
            // This is a plain bool with no lock around the test and the set. It only keeps ticks
            // that come after maintenance has started from overlapping. The AutoReset timer can
            // still raise Elapsed on another thread while a pass is running.
            if (!m_TimerDoingMaintanence)
            {
                m_TimerDoingMaintanence = true;
                DoMaintenance();
                m_TimerDoingMaintanence = false;
            }
        }

        /// <summary>
        /// this method tries to read the file, if the file exists
        /// </summary>
        private void TryInitializeFromFile()
        {
            lock (m_Containers)
            {
                // Clearing first means a missing file leaves an empty list rather than keeping
                // earlier contents.
                m_Containers.Clear();
                if (File.Exists( m_PersistationFileName ))
                {
                    try
                    {
                        string[] lines;
                        lines = File.ReadAllLines( m_PersistationFileName );
                        string[] elements;
                        DeletedContainer curContainer;
                        foreach (string curLine in lines)
                        {
                            try
                            {
                                curContainer = new DeletedContainer();
                                // Each line is ID,location,ticks. IDs that contain a
                                // comma do not survive the round trip through the file.
                                elements = curLine.Split( new char[] { ',' } );
                                curContainer.ContainerID = elements[0];
                                curContainer.LastKnownLocation = String.Join( ",", elements, 1, elements.Length - 2 );
                                // the date is stored as UTC date, so specify this in the constructor
                                curContainer.InsertionTime_UTC = new DateTime( long.Parse( elements[elements.Length - 1] ), DateTimeKind.Utc );
                                // A bad line is skipped, and the lines after it are still loaded.
                                m_Containers[curContainer.ContainerID] = curContainer;
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }

            }
        }

        /// <summary>
        /// this method checks if the state in memory is not the same as the 
        /// state in the persistance file, and if that is the case, the file is
        /// updated.
        /// </summary>
        private void PersistIfAnyChanges()
        {
            lock (m_Containers)
            {
                try
                {
                    // m_DataDirty is only cleared after the write succeeds. A failed write
                    // therefore leaves it set, and the next maintenance pass tries again.
                    if (m_DataDirty)
                    {
                        // Handlers run inside the lock, on the timer thread or the caller's
                        // thread. A handler that waits on another thread which calls into this
                        // list will deadlock.
                        if (DoingPersistation != null)
                            DoingPersistation( this, new EventArgs() );

                        List<string> toWrite = new List<string>();

                        // put all the entries in the dictionary into a string array
                        foreach (DeletedContainer curCont in m_Containers.Values)
                            toWrite.Add( String.Format( "{0},{1},{2}",
                                curCont.ContainerID,
                                curCont.LastKnownLocation,
                                curCont.InsertionTime_UTC.Ticks
                                ) );

                        // write the array to the file
                        File.WriteAllLines( m_PersistationFileName, toWrite.ToArray() );
                        // set the flag to false, meaning that there nomore changes to persist
                        m_DataDirty = false;
                    }
                }
                catch( Exception excDuringWrite )
                {
                    Debug.WriteLine( "Error: Could not do persistation to file: " + m_PersistationFileName );
                    Debug.WriteLine( excDuringWrite.Message );
                }
            }
        }

        // initialization of the container DB
        private void Initialize()
        {
            // try to initialize from the persistation file
            TryInitializeFromFile();

            // set the state of the dirty flag to false
            m_DataDirty = false;
            // reset the interlock flag, meaning that no clean up is currently done
            m_TimerDoingMaintanence = false;
            // create the clean up timer
            m_MaintenanceTimer = new Timer();
            m_MaintenanceTimer.Interval = m_MaintenanceInterval.TotalMilliseconds;
            m_MaintenanceTimer.AutoReset = true;
            m_MaintenanceTimer.Elapsed += new ElapsedEventHandler( m_CleanUpTimer_Elapsed );
            // Elapsed is raised on a thread-pool thread, so every dictionary access in this class
            // goes through lock(m_Containers).
            m_MaintenanceTimer.Enabled = true;
        }

        // this method does the maintenance of the list - deletes all entries
        // that are too old, and updates the persistation file if dirty state
        private void DoMaintenance()
        {
            // Cleanup runs before persisting, so entries that expire in this pass never reach the
            // file.
            CleanUpOldConctainers();
            PersistIfAnyChanges();
        }

        /// <summary>
        /// do clean up of old deleted containers. this method checks the time 
        /// of the insertion of the individual deleted containers, and if the time of
        /// insertion + timeToKeep is older than the current time, the entry is deleted
        /// </summary>
        private void CleanUpOldConctainers()
        {
            lock (m_Containers)
            {
                if (DoingMainteneance != null)
                    DoingMainteneance( this, new EventArgs() );

                DateTime curTime;
                curTime = GetCurrentUTCTime();

                List<string> containersToRemove = new List<string>();
                foreach (DeletedContainer curContainer in m_Containers.Values)
                    if (curTime - curContainer.InsertionTime_UTC > m_TimeToKeep)
                        containersToRemove.Add( curContainer.ContainerID );

                // The IDs are collected first and removed afterwards, because removing from a
                // Dictionary while enumerating its Values throws.
                foreach( string curToDelete in containersToRemove)
                {
                    m_Containers.Remove( curToDelete );
                    m_DataDirty = true;
                }
            }
        }

        /// <summary>
        /// get the current time, in UTC time
        /// </summary>
        /// <returns></returns>
        private DateTime GetCurrentUTCTime()
        {
            return ValrerenTime.UtcNow;
        }
        #endregion // private members
    }
}
