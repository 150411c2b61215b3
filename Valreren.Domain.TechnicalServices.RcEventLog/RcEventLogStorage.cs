using ValrerenTimeHandling;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using System.IO;
using Valreren.Foundation.LogHandling;


namespace Valreren.Domain.TechnicalServices.RcEventLog
{
    /// <summary>
    /// This class provides a log of key events that take place within VALREREN.
    /// These are events that are of importance for service and maintenance.
    /// 
    /// Handles storage of event log data (write, delete, deletion on timer etc.)
    /// </summary>
    [Serializable]
    public class RcEventLogStorage
    {
        //*** Constants

        public const int DummyEventID = Int32.MinValue;

        /// <summary>
        /// 3 hours
        /// </summary>
        private const int c_HouseKeepingTimerInterval = 3 * 1000 * 60 * 60;
        /// <summary>
        /// 5 Minutes
        /// </summary>
        private const int c_FirstStartDelay = 5 * 1000 * 60; 

        //******** XML Lookups

        private const string X_EventLog = "RcEventLog";
        private const string X_Type = "Type";
        private const string X_NumberOfLogs = "NumberOfLogs";
        private const string X_NextNewEventID = "NextNewEventID";
        private const string X_FileID = "FileID";

        //******** Class members

        System.Threading.Thread m_RcThread;
        System.Threading.EventWaitHandle _waitForEvents = new System.Threading.AutoResetEvent(false);
        System.Threading.Timer m_HouseKeepingTimer;
        static Queue<RcGeneralEvent> m_RcEventWriteBuffer;
        private object _queueLock = new object();

        private readonly GetLogSettingsDelegate m_GetLogSettings;
        private readonly GetActiveContainersDelegate m_GetActiveContainers;

        private object _eventFileLock = new object();
        private object m_Lock = new object();
        private string m_BasePath;
        private int m_KeepMonths = 36;
        private int m_ArchiveLimitDays = 5;
        private string m_LogFilesFolder = @"c:\temp";
        private string m_SiteName = string.Empty;

        private string m_SemaPathAndFile;

        private SimpleLog _log;

        //********** LOCAL DEF'S - CAN BE CHANGED

        private static string m_OldEventLogSubfolder = "Data\\EventLogFiles\\";
        private static string m_EventLogArchiveSubfolder = "EventLogFiles\\";
        private static string m_EventLogSubfolder = @"Active log files\";
        private static string m_FileNameSuffix = " EventLog";
        private static string m_FileExtension = ".xml";
        private static string m_BackupFileSuffix = " EventLog.back";
        private static string m_NameOfGeneralFile = "General";

        private static Semaphore m_RcEventLogFileSemaPool = new Semaphore(1, 1);

        private static int m_MaxNoOfEvents = 10000;
        private static int m_MaxNoOfEventsInOneFile = 10000;

        private static bool m_UnitTesting = false;

        //********** Singleton

        private RcEventLogStorage() { }

        //******** Operation functions

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="commonBaseDirectory"></param>
        public RcEventLogStorage(string commonBaseDirectory, GetLogSettingsDelegate getLogSettings, GetActiveContainersDelegate getActiveContainers)
        {
            m_BasePath = commonBaseDirectory;
            m_GetLogSettings = getLogSettings;
            m_GetActiveContainers = getActiveContainers;

        }

        //******** INTERNAL SUPPORT FUNCTIONS *********************

        /// <remarks>
        ///     The VALREREN data path is already created - read the possible common 
        ///     base directory as parameter
        /// </remarks>
        private void InitFilesAndFolders()
        {
            if (!m_BasePath.EndsWith(@"\"))
                m_BasePath += @"\";
            // m_BasePath is extended in place, so calling this a second time would append the
            // subfolder again.
            m_BasePath += m_OldEventLogSubfolder;

            // In unit testing the old folder is created and used directly, and no migration is
            // done.
            if (!Directory.Exists(m_BasePath) && m_UnitTesting)
                Directory.CreateDirectory(m_BasePath);

            // If logs still exists - they will be moved
            if (Directory.Exists(m_BasePath) && !m_UnitTesting)
            {
                // An old general log is moved into the active-log folder. If a current file
                // already exists there, the old one becomes the .back file, which AquireEventFile
                // restores only when the current file is missing.
                String OldGeneralEventLogFilePathAndName = m_BasePath + m_NameOfGeneralFile + m_FileNameSuffix + m_FileExtension;

                if (File.Exists(OldGeneralEventLogFilePathAndName))
                {
                    // File exits in "old" path - try to move the old one.

                    String TargetGeneralEventLogFilePathAndName = GetCurrentGeneralPathAndFile(true);

                    // If current path/file already exists into new path - try with a back file
                    if (File.Exists(TargetGeneralEventLogFilePathAndName))
                    {
                        // First try if backup path/file exists or may be created
                        string backupfile = GetCurrentGeneralPathAndBackupFile(true);
                        // Could not access path for backup.back file - carry on without moving 
                        if (!backupfile.Equals(string.Empty) && !File.Exists(backupfile))
                        {
                            File.Move(OldGeneralEventLogFilePathAndName, backupfile);

                            // Attempt to delete base old directory - if empty
                            try
                            {
                                // Directory.Delete fails on a folder that still holds files. That
                                // failure is ignored and the folder is kept.
                                Directory.Delete(m_BasePath);
                            }
                            catch 
                            {
                                // Directory may still contain files
                            }
                        }
                    }
                    else
                    {
                        File.Move(OldGeneralEventLogFilePathAndName, TargetGeneralEventLogFilePathAndName);

                        // Attempt to delete base old directory - if empty
                        try
                        {
                            Directory.Delete(m_BasePath);
                        }
                        catch 
                        {
                            // Directory may still contain files
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assemble current Path for the general log
        /// </summary>
        private string GetCurrentGeneralPathAndFile(bool createPathIfNotExists)
        {
            //+ Unit testing
            if (m_UnitTesting)
                return Path.Combine(m_BasePath, m_NameOfGeneralFile + m_FileNameSuffix + m_FileExtension);

            string path = GetCurrentPath(createPathIfNotExists);

            // An empty string means the folder does not exist and was not created.
            if (path.Equals(string.Empty))
                return string.Empty;

            return Path.Combine(path, m_NameOfGeneralFile + m_FileNameSuffix + m_FileExtension);
        }
        /// <summary>
        /// Assemble current Path/file name for a container log
        /// </summary>
        private string GetCurrentContainerPathAndFile(string contID, bool createPathIfNotExists)
        {
            string path = GetCurrentPath(createPathIfNotExists);

            if (path.Equals(string.Empty))
                return string.Empty;

            return Path.Combine(path, contID + m_FileNameSuffix + m_FileExtension);
        }
        /// <summary>
        /// Assemble current Path/file name for an old event log backup
        /// </summary>
        private string GetCurrentGeneralPathAndBackupFile(bool createPathIfNotExists)
        {
            string path = GetCurrentPath(createPathIfNotExists);

            if (path.Equals(string.Empty))
                return string.Empty;

            return Path.Combine(path, m_NameOfGeneralFile + m_BackupFileSuffix);
        }
        /// <summary>
        /// Assemble current Path/file name for an old event log backup
        /// </summary>
        private string GetCurrentContainerPathAndBackupFile(string contID, bool createPathIfNotExists)
        {
            string path = GetCurrentPath(createPathIfNotExists);

            if (path.Equals(string.Empty))
                return string.Empty;

            return Path.Combine(path, contID + m_BackupFileSuffix);
        }

        /// <summary>
        /// Determines the archive path on the base path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="createPathIfNotExists">if set to <c>true</c> [create path if not exists].</param>
        /// <returns></returns>
        private string GetArchivePath(string basePath, bool createPathIfNotExists)
        {
            // Neither folder is created when the base folder itself is missing.
            if (!Directory.Exists(basePath))
                return string.Empty;

            // Folders nest as follows: with a log folder of c:\temp, archives go to
            // c:\temp\EventLogFiles\ and active logs to c:\temp\EventLogFiles\Active log files\.
            string path = Path.Combine(basePath, m_EventLogArchiveSubfolder);

            if (createPathIfNotExists && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            if (!Directory.Exists(path))
                return string.Empty;
            return path;
        }

        /// <summary>
        /// Determines the archive path on the current base path.
        /// </summary>
        /// <param name="createPathIfNotExists">if set to <c>true</c> [create path if not exists].</param>
        /// <returns></returns>
        private string GetArchivePath(bool createPathIfNotExists)
        {
            return GetArchivePath(m_LogFilesFolder, createPathIfNotExists);
        }

        /// <summary>
        /// Determines the current event log path on the base path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="createPathIfNotExists">if set to <c>true</c> [create path if not exists].</param>
        /// <returns></returns>
        private string GetCurrentPath(string basePath, bool createPathIfNotExists)
        {
            string archivePath = GetArchivePath(basePath, createPathIfNotExists);
            if (archivePath.Equals(string.Empty))
                return string.Empty;
            
            string path = Path.Combine(archivePath, m_EventLogSubfolder);

            if (createPathIfNotExists && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            if (!Directory.Exists(path))
                return string.Empty;

            return path;
        }

        /// <summary>
        /// Determines the current event log path on the current base path.
        /// </summary>
        /// <param name="createPathIfNotExists">if set to <c>true</c> [create path if not exists].</param>
        /// <returns></returns>
        private string GetCurrentPath(bool createPathIfNotExists)
        {
            return GetCurrentPath(m_LogFilesFolder, createPathIfNotExists);
        }

        /// <summary>
        /// Initialisation
        /// </summary>
        private bool Init()
        {
            bool bSuccess = false;

            _log = new SimpleLog(this);

            // The settings delegate overwrites the default keep months, archive limit, folder and
            // site name before any path is built.
            m_GetLogSettings(out m_KeepMonths, out m_ArchiveLimitDays, out m_LogFilesFolder, out m_SiteName);

            // Migration needs the folder from the settings, so it must follow the settings call.
            InitFilesAndFolders();

            // Set up buffer queue
            m_RcEventWriteBuffer = new Queue<RcGeneralEvent>();

            // Start threads used for buffering events
            bSuccess = StartWorkThread();

            // Start housekeeping timer
            System.Threading.TimerCallback MyDelegate = new System.Threading.TimerCallback(CheckTimedArchiving);
            // The first housekeeping run comes 5 minutes (300000 ms) after start, then every 3
            // hours (10800000 ms).
            m_HouseKeepingTimer = new System.Threading.Timer(MyDelegate, null, c_FirstStartDelay, c_HouseKeepingTimerInterval);

            return bSuccess;
        }
        private bool started = false;

        /// <summary>
        /// Starts the specified unit testing.
        /// </summary>
        public void Start(bool unitTesting)
        {
            if (started) return;

            m_UnitTesting = unitTesting;
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                _log.Log("Start caused an exception - Reason was: " + ex.Message);
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            try
            {
                m_RcThread.Abort();
            }
            catch (System.Threading.ThreadAbortException)
            {
                _log.Log(m_RcThread + " stopped by request");
            }
        }

        /// <summary>
        /// Startup of work thread
        /// </summary>
        /// <returns>True if successful</returns>
        private bool StartWorkThread()
        {
            bool bOk = false;

            try
            {
                m_RcThread = new Thread(new ThreadStart(RcSubmitEventBuffer));
                m_RcThread.Name = "RcEventLogStorageThread";
                m_RcThread.IsBackground = true;

                m_RcThread.Start();

                bOk = true;

            }
            catch (ThreadAbortException tab)
            {
                Console.WriteLine(m_RcThread.Name + " aborted - Reason was:" + tab.Message);
            }
            catch (Exception e)
            {
                _log.Log(m_RcThread.Name + " caused an exception - Reason was: " + e.Message);
            }

            return bOk;
        }

        /// <summary>
        /// ThreadWorker for buffering events to be written to file.
        /// </summary>
        private void RcSubmitEventBuffer()
        {
            List<RcGeneralEvent> events = new List<RcGeneralEvent>();

            while (m_RcThread.ThreadState != ThreadState.AbortRequested)
            {
                int lastCount = 0;

                // get the events from the worker thread and place them in a work list
                lock (_queueLock)
                {
                    while (m_RcEventWriteBuffer.Count > 0)
                    {
                        RcGeneralEvent re = m_RcEventWriteBuffer.Dequeue();
                        events.Add(re);
                    }

                    lastCount = 0;

                } //end lock (_queueLock)

                RcSubmitEventsBuffered(events);
                events.Clear();

                // Collect new events for 4 time slices of 0.5 seconds each, as long
                // as new events appear - otherwise stop collecting
                for (int i = 0; i < 4 && lastCount != m_RcEventWriteBuffer.Count; i++)
                {
                    lastCount = m_RcEventWriteBuffer.Count;
                    Thread.Sleep(500);
                }

                // The auto-reset event is set by each submit, so one wait is released per signal
                // set since the last wait.
                _waitForEvents.WaitOne();

            }
        }

        /// <summary>
        /// Submits an RCC event object in a buffered queue
        /// </summary>
        /// <param name="oEvent">The O event.</param>
        public void RcSubmitEvent(RcGeneralEvent oEvent)
        {
            lock (_queueLock)
            {
                #region VALREREN time handling

                /************* 
                 *************  HERE IS THE UTC TIMESTAMPING!   *************
                 */

                oEvent.UTC = ValrerenTime.UtcNow;

                oEvent.LMT = ValrerenTime.Now;
                #endregion

                // The queue is static and Init replaces it, so all instances share the one created
                // last.
                m_RcEventWriteBuffer.Enqueue(oEvent);

                _waitForEvents.Set();

            } //lock (_queueLock)
        }

        /// <summary>
        /// Moves the event log files.
        /// </summary>
        /// <param name="newPath">The new path.</param>
        /// <returns></returns>
        private bool m_FilesBeingMoved = false;
        private string m_NewPath;
        private bool m_MoveFiles;
        public bool MoveEventLogFiles(string newPath, bool moveFiles)
        {
            // Only one move runs at a time. A second request made while one is running returns
            // false.
            if (m_FilesBeingMoved)
                return false;

            // Asking for the folder already in use succeeds at once and starts no thread.
            if (m_LogFilesFolder.Equals(newPath))
                return true;

            m_FilesBeingMoved = true;

            m_NewPath = newPath;
            m_MoveFiles = moveFiles;

            System.Threading.Thread MoveEventLogFilesThread = new Thread(new ThreadStart(MoveEventLogFilesWorker));
            MoveEventLogFilesThread.Name = "MoveEventLogFilesThread";
            MoveEventLogFilesThread.IsBackground = true;
            MoveEventLogFilesThread.Start();

            return true;
        }


        private void MoveEventLogFilesWorker()
        {
            // The move holds the same lock as the writers, so no event is written to the old
            // folder while its files are being moved.
            lock (_eventFileLock)
            {
                string[] files;
                if (m_MoveFiles)
                {
                    files = Directory.GetFiles(GetCurrentPath(false), "*.xml");

                    string destinationPath = GetCurrentPath(m_NewPath, true);

                    string dupbackuppath = Path.Combine(destinationPath, "DuplicateFiles");

                    foreach (string sourceFile in files)
                    {
                        string filename = Path.GetFileName(sourceFile);
                        string destinationFile = Path.Combine(destinationPath, filename);

                        // An existing file at the destination is moved into a DuplicateFiles
                        // subfolder there before the source file takes its name. An older
                        // duplicate of the same name is deleted first.
                        if (File.Exists(destinationFile))
                        {
                            //move away duplicate to a safe place
                            if (!Directory.Exists(dupbackuppath))
                                Directory.CreateDirectory(dupbackuppath);

                            string dupbackupfullpath = Path.Combine(dupbackuppath, filename);

                            if (File.Exists(dupbackupfullpath))
                                File.Delete(dupbackupfullpath);

                            File.Move(destinationFile, dupbackupfullpath);
                        }

                        File.Move(sourceFile, destinationFile);
                    }

                    files = Directory.GetFiles(GetArchivePath(false), "*.xml");

                    destinationPath = GetArchivePath(m_NewPath, true);

                    dupbackuppath = Path.Combine(destinationPath, "DuplicateFiles");

                    foreach (string sourceFile in files)
                    {
                        string filename = Path.GetFileName(sourceFile);
                        string destinationFile = Path.Combine(destinationPath, filename);

                        if (File.Exists(destinationFile))
                        {
                            //move away duplicate to a safe place
                            if (!Directory.Exists(dupbackuppath))
                                Directory.CreateDirectory(dupbackuppath);

                            string dupbackupfullpath = Path.Combine(dupbackuppath, filename);

                            if (File.Exists(dupbackupfullpath))
                                File.Delete(dupbackupfullpath);

                            File.Move(destinationFile, dupbackupfullpath);
                        }

                        File.Move(sourceFile, destinationFile);
                    }

                }

                // The folder switches even when moveFiles is false. In that case new logs start in
                // the new folder and the old files stay where they are.
                m_LogFilesFolder = m_NewPath;
            }

            // The flag is cleared outside the lock, only after the new folder is in effect.
            m_FilesBeingMoved = false;
        }

        private bool AquireEventFile(string contID, out string current, out string backup)
        {
            bool aquired = false;
            current = string.Empty;
            backup = string.Empty;

            string path = GetCurrentPath(true);
            if (path.Equals(string.Empty))
                return false;

            string vFirstName = contID;
            // A null or empty container ID selects the general file.
            if (vFirstName == null || vFirstName.Equals(string.Empty))
                vFirstName = m_NameOfGeneralFile;

            //+ Unit testing
            if (m_UnitTesting)
                current = Path.Combine(m_BasePath, vFirstName + m_FileNameSuffix + m_FileExtension);
            else
                current = Path.Combine(path, vFirstName + m_FileNameSuffix + m_FileExtension);
            backup = Path.Combine(path, vFirstName + m_BackupFileSuffix);

            // Check for current file - else use backup - else create new file!
            if (File.Exists(current))
                aquired = true;
            else if (File.Exists(backup))
            {
                File.Move(backup, current);
                aquired = true;
            }
            else
            {
                // Neither current or backup exist - this can be the first startup
                // or the system administrator has moved away the files, so in the
                // last case the system must carry on rather than give up

                if (!CreateRcEventLogFile(current, contID != null && !contID.Equals(string.Empty)))
                    throw new System.ArgumentException("The file could not be created: " + current);

                aquired = true;
            }

            return aquired;
        }

        public static int MaxNoOfEvents { get { return m_MaxNoOfEvents; } set { m_MaxNoOfEvents = value; } }

        /// <summary>
        /// RcSubmitEvents - Submit a full buffer of events to write to file
        /// </summary>
        /// <param name="oEvents"></param>
        /// <returns></returns>
        private void RcSubmitEventsBuffered(List<RcGeneralEvent> oEvents)
        {
            //default to general
            Dictionary<string, List<RcGeneralEvent>> dic = new Dictionary<string, List<RcGeneralEvent>>();
            foreach (RcGeneralEvent e in oEvents)
            {
                // These two user actions go to every active container, whatever scope the event
                // has. If the delegate returns false, they reach only the general log.
                if (e.RcUserActionID == RcUserActionIDs.ChangeUTCDateTime
                    || e.RcUserActionID == RcUserActionIDs.SelectTempSPdelta)
                {
                    //get all active containers and write to them as well.
                    List<string> activeContainers;
                    if (m_GetActiveContainers(out activeContainers))
                    {
                        foreach (string active in activeContainers)
                        {
                            if (!dic.ContainsKey(active))
                            {
                                List<RcGeneralEvent> list = new List<RcGeneralEvent>();
                                dic.Add(active, list);
                            }
                            List<RcGeneralEvent> l;
                            if (dic.TryGetValue(active, out l)) l.Add(e);
                        }
                    }
                }
                else
                {
                    // Other events reach a container file only when their scope is Container. The
                    // file is keyed by RcItemDescription.
                    if (e.RcEventScope == RcGeneralEvent.RcEventScopes.Container)
                    {
                        //create an empty list we write to later
                        string contID = e.RcItemDescription;
                        if (!dic.ContainsKey(contID))
                        {
                            List<RcGeneralEvent> list = new List<RcGeneralEvent>();
                            dic.Add(contID, list);
                        }
                        List<RcGeneralEvent> l;
                        if (dic.TryGetValue(contID, out l)) l.Add(e);
                    }
                }
            }

            // The general log receives every event in the batch. Container files then get their
            // own lists holding the same event objects. Each write assigns EventID on those
            // objects, so after this method their IDs are the ones from the last file written.
            RcWriteEventsToFile(oEvents, string.Empty);

            // create a list per container
            foreach (var item in dic)
            {
                RcWriteEventsToFile(item.Value, item.Key);
            }
            return;
        }

        private void RcWriteEventsToFile(List<RcGeneralEvent> oEvents, string contID)
        {
            string currentPath;
            string currentBackupPath;
            int firstEventIDInFile = DummyEventID;
            XmlDocument xmlDoc = null;
            XPathNavigator xmlNav = null;
            bool fileLoaded = false;
            List<RcGeneralEvent> newEventsInThisFileSinceLastUpdate = new List<RcGeneralEvent>();
            RcEventLogUpdatedEventArgs.RcEventLogUpdateKind UpdateKind = RcEventLogUpdatedEventArgs.RcEventLogUpdateKind.RcEL_Inserted;

            lock (_eventFileLock)
            {
                // Aquire a full path/file name - a file that cannot be loaded is deleted and created again
                do
                {
                    try
                    {
                        // If no file can be acquired, this batch is dropped without any log entry.
                        if (!AquireEventFile(contID, out currentPath, out currentBackupPath))
                            return;
                    }
                    catch
                    {
                        return;
                    }

                    try
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(currentPath);

                        xmlNav = xmlDoc.CreateNavigator();

                        xmlNav.MoveToChild(X_EventLog, "");
                        fileLoaded = true;
                    }
                    catch
                    {
                        try
                        {
                            File.Delete(currentPath);
                        }
                        catch (System.Exception e)
                        {
                            _log.Log(" RcSubmitEventsBuffered could not delete file - Reason was " + e.Message);
                            return;
                        }
                    }

                } while (!fileLoaded);

                //----------------------------

                try
                {
                    string numbstr = xmlNav.GetAttribute(X_NumberOfLogs, "");

                    xmlNav.MoveToAttribute(X_NumberOfLogs, "");

                    int countEvents = int.Parse(numbstr);

                    int newnumb = oEvents.Count + countEvents;

                    int countDelete = 0;
                    while (newnumb > m_MaxNoOfEvents)
                    {
                        newnumb--;
                        countDelete++;
                    }

                    // Adjust number of events in attribute
                    if (countEvents != newnumb)
                        xmlNav.SetValue(newnumb.ToString());


                    // Pick out events to delete (above MaxNoOfEvents)
                    // Remove these from the "events to write" list
                    for (; countDelete > countEvents; countDelete--)
                    {
                        RcGeneralEvent v = oEvents[0];
                        oEvents.Remove(v);
                    }

                    xmlNav.MoveToParent();

                    //---------------------
                    if (countDelete > 0)
                    {
                        xmlNav.MoveToChild("EventRecord", "");
                        // Move to last element
                        while (xmlNav.MoveToNext("EventRecord", "")) ;

                        if (countDelete == 1)
                        {
                            xmlNav.DeleteSelf();
                        }
                        else
                        {
                            // Use ID to seek - and remove
                            xmlNav.MoveToChild("EventID", "");

                            string valstr = xmlNav.Value;

                            XPathNavigator last = xmlNav.SelectSingleNode("//RcEventLog/EventRecord/EventID[. ='" + valstr + "']");

                            last.MoveToParent();

                            XPathNavigator markdelbefore = xmlNav.SelectSingleNode("//RcEventLog/EventRecord/EventID[. ='" + valstr + "']");

                            markdelbefore.MoveToParent();

                            // Count valid records - started from the last one
                            for (int i = 1; i < countDelete; i++)
                            {
                                markdelbefore.MoveToPrevious();
                            }

                            xmlNav.MoveTo(markdelbefore);
                            xmlNav.DeleteRange(last);
                        }

                        UpdateKind = RcEventLogUpdatedEventArgs.RcEventLogUpdateKind.RcEL_InsertedAndRemoved;
                    }
                    //----------------------

                    string eventidstr = xmlNav.GetAttribute(X_NextNewEventID, "");

                    xmlNav.MoveToAttribute(X_NextNewEventID, "");

                    int FirstID = int.Parse(eventidstr);
                    // IDs run consecutively from the stored NextNewEventID. For example, a stored
                    // value of -2147483647 and 3 events gives IDs -2147483647 to -2147483645, and
                    // -2147483644 is stored back.
                    int NextNewEventID = FirstID + oEvents.Count;

                    if (NextNewEventID >= int.MaxValue)
                        throw new IndexOutOfRangeException("The total number of events since system first start reached int.MaxValue * 2");

                    xmlNav.SetValue(NextNewEventID.ToString());

                    xmlNav.MoveToParent();

                    for (int i = 0; i < oEvents.Count; i++)
                    {
                        oEvents[i].EventID = FirstID + i;
                        oEvents[i].RcComposeXMLEventElement(xmlNav);

                        newEventsInThisFileSinceLastUpdate.Add(oEvents[i]);
                    }

                    // The record count is subtracted from the next free ID. For example, next ID
                    // 100 with 10 records in the file gives 90.
                    firstEventIDInFile = NextNewEventID - newnumb;

                    xmlDoc.Save(currentPath);
                }
                catch (System.Exception e)
                {
                    _log.Log(" RcSubmitEventsBuffered failed - Reason was " + e.Message);
                }
            }

            // Both notifications are raised only for the general log and only after the file lock
            // is released. Handlers therefore run on the writer thread without holding the lock.
            if ((contID == null || string.IsNullOrEmpty(contID.Trim())) && m_EventLogUpdated != null)
#pragma warning disable 612, 618
                m_EventLogUpdated(this, new RcEventLogUpdatedEventArgs(UpdateKind, firstEventIDInFile));
#pragma warning restore 612, 618

            if ((contID == null || string.IsNullOrEmpty(contID.Trim())) && (newEventsInThisFileSinceLastUpdate.Count > 0))
                OnEventsWrittenToFile(newEventsInThisFileSinceLastUpdate);
        }

        public event EventHandler<EventsWrittenToFileEventArgs> EventsWrittenToFile;

        private void OnEventsWrittenToFile(List<RcGeneralEvent> EventsWritten)
        {
            if (EventsWrittenToFile != null)
                EventsWrittenToFile(this, new EventsWrittenToFileEventArgs() { EventsWrittenToFile = EventsWritten });
        }

        /// <summary>
        /// Locate a general or container event log file and return the newest event
        /// </summary>
        /// <param name="contID">Container ID - empty for the general log</param>
        /// <returns></returns>
        private RcGeneralEvent DoGetLatestEvent(string contID)
        {
            string PathAndFile;

            // If c'tor container parameter if given - we must get the container log rather than the
            // general
            if (!string.IsNullOrEmpty(contID))
                PathAndFile = GetCurrentContainerPathAndFile(contID, false);
            else
                PathAndFile = GetCurrentGeneralPathAndFile(false);

            RcGeneralEvent oEvent = (RcGeneralEvent)null;
            try
            {
                lock (_eventFileLock)
                {
                    XmlDocument xmlLogDoc = new XmlDocument();

                    // A missing or unreadable file is logged and yields null.
                    xmlLogDoc.Load(PathAndFile);

                    XPathNavigator xmlLogNav = xmlLogDoc.CreateNavigator();

                    // Direct us to event log and to first event
                    xmlLogNav.MoveToChild(X_EventLog, "");
                    xmlLogNav.MoveToChild("EventRecord", "");

                    // The first EventRecord in the file is taken as the latest event, so records
                    // are expected newest first.
                    oEvent = new RcGeneralEvent(xmlLogNav);
                }
            }
            catch (System.Exception e)
            {
                _log.Log(" DoGetLatestEvent failed - Reason was " + e.Message);
            }
            return oEvent;
        }

        //--------------------------------------------------
        //  Provide event log contents - General and Container
        //--------------------------------------------------

        /// <summary>
        /// Reads the events of the general log
        /// </summary>
        /// <returns></returns>
        public List<RcGeneralEvent> RcGetFullEventLog(bool NewestNNOnly, int NoOfLogsToFetch, int BackTo_ID)
        {
            bool ContinueTo_ID = BackTo_ID != DummyEventID;
            // DummyEventID as BackTo_ID means "no stop ID".
            List<RcGeneralEvent> list = EventListFromFile(NewestNNOnly, NoOfLogsToFetch, BackTo_ID, ContinueTo_ID, GetCurrentGeneralPathAndFile(false), "RcGetFullEventLog");

            return list;
        }

        /// <summary>
        /// Reads the events of a container log - the current one or a historic one
        /// </summary>
        /// <returns></returns>
        public List<RcGeneralEvent> RcGetContainerEventLog(string contID, bool currentLog, string historicLogName, int backTo_ID)
        {
            bool ContinueTo_ID = backTo_ID != DummyEventID;

            string PathAndFile;
            if (currentLog)
                PathAndFile = GetCurrentContainerPathAndFile(contID, false);
            else
                PathAndFile = historicLogName;

            // A missing container file gives a placeholder event, unless the caller is continuing
            // back to an ID. In that case it gives an empty list.
            if (!File.Exists(PathAndFile))
            {
                List<RcGeneralEvent> emptyList = new List<RcGeneralEvent>();
                if (!ContinueTo_ID)
                {
                    // No events in the log - report this as a start_up event
                    RcGeneralEvent oStarted = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Other
                        , "No events found regarding this container", "", "", "", RcGeneralEvent.RcEventScopes.System, Guid.Empty, "System", "", RcGeneralEvent.RcEventTriggers.System, "");
                    // The placeholder takes the first ID a new file would hand out.
                    oStarted.EventID = Int32.MinValue + 1;
                    oStarted.TimestampIt();

                    emptyList.Add(oStarted);
                }
                return emptyList;
            }

            // Only the first record is counted toward a limit, but NewestNNOnly is false, so the
            // whole file up to backTo_ID is returned.
            List<RcGeneralEvent> list = EventListFromFile(false, 1, backTo_ID, ContinueTo_ID, PathAndFile, "RcGetContainerEventLog");

            return list;
        }

        private List<RcGeneralEvent> EventListFromFile(bool NewestNNOnly, int NoOfLogsToFetch, int BackTo_ID, bool ContinueTo_ID, string PathAndFile, string operationName)
        {
            List<RcGeneralEvent> list = new List<RcGeneralEvent>();
            try
            {
                lock (_eventFileLock)
                {
                    XmlDocument xmlLogDoc = new XmlDocument();
                    xmlLogDoc.Load(PathAndFile);
                    XPathNavigator xmlLogNav = xmlLogDoc.CreateNavigator();
                    xmlLogNav.MoveToChild(X_EventLog, "");

                    // Count number of events in log
                    int noOfEvents = int.Parse(xmlLogNav.GetAttribute(X_NumberOfLogs, ""));
                    int countEvents = 0;

                    // Direct us to event log and to first event
                    xmlLogNav.MoveToChild("EventRecord", "");

                    bool continueToEventFound = false;
                    RcGeneralEvent eventRecord;

                    do
                    {
                        eventRecord = new RcGeneralEvent(xmlLogNav);

                        // If we have found an old event
                        if (ContinueTo_ID)
                        {
                            // The event with BackTo_ID stops the read and is not itself returned.
                            continueToEventFound = eventRecord.EventID == BackTo_ID;
                        }

                        // Do we want to add this event
                        if (!continueToEventFound)
                        {
                            list.Add(eventRecord);

                            countEvents++;

                            // Reading more records than the NumberOfLogs attribute states is
                            // treated as a damaged file. The caller then gets the error event
                            // instead of a partial list.
                            if (countEvents > noOfEvents)
                                throw new IndexOutOfRangeException("Problem reading event log XML file");
                        }
                    } while (!continueToEventFound && (countEvents < NoOfLogsToFetch || !NewestNNOnly) && xmlLogNav.MoveToNext());
                }

            }
            catch (System.Exception e)
            {
                _log.Log(" " + operationName + " failed - Reason was " + e.Message);

                // General event defaults to timestamp by constructor.
                RcGeneralEvent oError = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Other
                    , "No events in log, or error while reading the log", "", "", "", RcGeneralEvent.RcEventScopes.Other, Guid.Empty, "Event Log", "", RcGeneralEvent.RcEventTriggers.System, "VALREREN");

                oError.TimestampIt();
                list.Add(oError);
            }

            return list;
        }
        //--------------------------------------------------
        //  Get archived event files


        public List<string> GetArchivedEventFileNames(string contID)
        {
            return null;
        }


        /// <summary>
        /// Get the latest event file General event
        /// </summary>
        /// <returns>Latest (last) event</returns>
        public RcGeneralEvent GetLatestEvent()
        {
            return DoGetLatestEvent(string.Empty);
        }

        /// <summary>
        /// Get the latest event of a container log
        /// </summary>
        /// <returns></returns>
        public RcGeneralEvent GetLatestEvent(string contID)
        {
            RcGeneralEvent oGenEvent;
            oGenEvent = DoGetLatestEvent(contID);

            return oGenEvent;
        }

        //-------------------------------------------------
        //  Utility functions

        /// <summary>
        /// Archives the general log when it holds the maximum number of events
        /// </summary>
        private void CheckGeneralFileSize()
        {
            int NumberOfEvents = 0;

            string newestdate = string.Empty;
            string latestdate = string.Empty;

            string PathAndFile = string.Empty;
            try
            {
                lock (_eventFileLock)
                {
                    // Settings are read again here, so a changed folder, site name or limit takes
                    // effect at the next size check.
                    m_GetLogSettings(out m_KeepMonths, out m_ArchiveLimitDays, out m_LogFilesFolder, out m_SiteName);
                    //Load the current log
                    XmlDocument xmlLogDoc = new XmlDocument();
                    PathAndFile = GetCurrentGeneralPathAndFile(false);
                    xmlLogDoc.Load(PathAndFile);

                    XPathNavigator xmlLogNav = xmlLogDoc.CreateNavigator();

                    // Direct us to event log
                    xmlLogNav.MoveToChild(X_EventLog, "");

                    string numbstr = xmlLogNav.GetAttribute(X_NumberOfLogs, "");
                    NumberOfEvents = int.Parse(numbstr);

                    // Archiving happens only once the general log holds at least
                    // m_MaxNoOfEventsInOneFile records.
                    if (NumberOfEvents < m_MaxNoOfEventsInOneFile)
                        return;

                    xmlLogNav.MoveToChild("EventRecord", "");

                    RcGeneralEvent newestEvent = new RcGeneralEvent(xmlLogNav);
                    latestdate = newestEvent.UTC.ToString("yyyy-MM-dd hh-mm");

                    while (xmlLogNav.MoveToNext()) ;

                    RcGeneralEvent oldestEvent = new RcGeneralEvent(xmlLogNav);
                    newestdate = oldestEvent.UTC.ToString("yyyy-MM-dd hh-mm");
                }
            }
            catch (System.Exception e)
            {
                _log.Log(" CheckGeneralFileSize reading file size failed - Reason was " + e.Message);
                // No file can be found - ???? (E.g. events can be written)
                // Carry on
                return;
            }

            // (Something is wrong if we have more events in the general log than the limit)
            if (NumberOfEvents >= m_MaxNoOfEventsInOneFile)
            {
                String pathName = GetArchivePath(true);

                if (String.IsNullOrEmpty(pathName))
                    // If this fails we cannot do anything - exit
                    return;

                if (String.IsNullOrEmpty(m_SiteName))
                    m_SiteName = string.Empty;

                string siteNametxt = string.Empty;

                if (m_SiteName.Trim().Equals(string.Empty))
                    siteNametxt = string.Empty;
                else
                    siteNametxt = " at " + m_SiteName;

                // The archive name holds the dates of the file's first and last records and, if
                // one is set, the site name.
                pathName = Path.Combine(pathName, m_NameOfGeneralFile + m_FileNameSuffix + " " + newestdate + " to " + latestdate + siteNametxt + m_FileExtension);

                // If an archive of the same name exists, the general file is left unchanged and is
                // tried again at a later check.
                if (!File.Exists(pathName))
                {
                    lock (_eventFileLock)
                    {
                        File.Move(PathAndFile, pathName);
                        // The replacement file starts empty, with IDs counting again from
                        // Int32.MinValue + 1.
                        CreateRcEventLogFile(PathAndFile, false);
                    }
                }

            }
        }


        // Event performed doing house keeping:
        /// <summary>
        /// Deletes expired archive files and archives container logs that ended with a deletion
        /// </summary>
        /// <param name="dummy"></param>
        public void CheckTimedArchiving(Object dummy)
        {
            m_GetLogSettings(out m_KeepMonths, out m_ArchiveLimitDays, out m_LogFilesFolder, out m_SiteName);
            // A month counts as 30 days here. For example, the default 36 months gives 1080 days.
            int keepDays = m_KeepMonths * 30;

            String pathName = GetArchivePath(false);

            if (pathName == null || pathName.Equals(string.Empty))
                return;

            // Only the top level of the archive folder is aged. The active-log subfolder and
            // DuplicateFiles are not touched.
            String[] files = Directory.GetFiles(pathName, "*.xml", SearchOption.TopDirectoryOnly);
            foreach (string file in files)
            {
                // Age comes from the file's last write time, not from the events it holds.
                TimeSpan age = ValrerenTime.UtcNow.Subtract(File.GetLastWriteTimeUtc(file));
                if (age.TotalDays > keepDays)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (System.Exception e)
                    {
                        _log.Log(" CheckTimedArchiving deleting file failed - Reason was " + e.Message);
                    }
                }
            }

            string siteNametxt = string.Empty;

            if (m_SiteName == null)
                siteNametxt = string.Empty;
            else
            {
                if (m_SiteName.Trim().Equals(string.Empty))
                    siteNametxt = string.Empty;
                else
                    siteNametxt = " at " + m_SiteName;
            }

            String currentPathName = GetCurrentPath(false);

            if (currentPathName == null || currentPathName.Equals(string.Empty))
                return;

            files = Directory.GetFiles(currentPathName, "*.xml", SearchOption.TopDirectoryOnly);
            foreach (string file in files)
            {
                string fileName = Path.GetFileNameWithoutExtension(file);

                // If this is the general files - skip this check
                if (fileName.StartsWith(m_NameOfGeneralFile))
                    continue;

                string latestDate = fileName.Substring(0, 11);

                RcGeneralEvent firstEvent = null;
                RcGeneralEvent latesetEvent = null;
                RcGeneralEvent lastEvent = null;

                try
                {
                    lock (_eventFileLock)
                    {
                        //Load the current log
                        XmlDocument xmlLogDoc = new XmlDocument();
                        xmlLogDoc.Load(file);

                        XPathNavigator xmlLogNav = xmlLogDoc.CreateNavigator();

                        // Direct us to event log
                        xmlLogNav.MoveToChild(X_EventLog, "");

                        // go to first event - Transfer
                        xmlLogNav.MoveToChild("EventRecord", "");

                        firstEvent = new RcGeneralEvent(xmlLogNav);
                        lastEvent = firstEvent;

                        bool hit = true;
                        while (hit && lastEvent.RcEventScope != RcGeneralEvent.RcEventScopes.Container)
                        {
                            hit = xmlLogNav.MoveToNext();
                            lastEvent = new RcGeneralEvent(xmlLogNav);
                        }

                        while (xmlLogNav.MoveToNext()) ;

                        latesetEvent = new RcGeneralEvent(xmlLogNav);
                    }
                }
                catch (System.Exception e)
                {
                    _log.Log(" CheckGeneralFileSize reading newest event failed - Reason was " + e.Message);
                    // No file can be found - ???? (E.g. events can be written)
                    // Carry on
                    continue;
                }

                // Old log must end with a deletion
                if (lastEvent.RcEventType == RcGeneralEvent.RcEventTypes.Deletion)
                {
                    TimeSpan age = ValrerenTime.UtcNow.Subtract(firstEvent.UTC);
                    if (age.TotalDays >= m_ArchiveLimitDays)
                    {
                        //move it
                        String rename = Path.Combine(pathName, fileName + " " + latesetEvent.UTC.ToString("yyyy-MM-dd hh-mm") + " to " + firstEvent.UTC.ToString("yyyy-MM-dd hh-mm") + siteNametxt + m_FileExtension);
                        // If an archive file of that name already exists, the container log stays
                        // in the active folder.
                        if (File.Exists(rename)) continue;

                        lock (_eventFileLock)
                        {
                            File.Move(file, rename);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Creates an empty event log file
        /// </summary>
        /// <param name="pathAndFile"></param>
        /// <param name="contTyp"></param>
        /// <returns></returns>
        private bool CreateRcEventLogFile(string pathAndFile, bool contTyp)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                settings.Indent = true;
                settings.IndentChars = "   ";

                // The writer is closed only on success. An exception makes the method return
                // false, and AquireEventFile then throws.
                XmlWriter w = XmlWriter.Create(pathAndFile, settings);
                w.WriteStartDocument();
                w.WriteStartElement(X_EventLog);

                if (contTyp)
                    w.WriteAttributeString(X_Type, "Container");
                else
                    w.WriteAttributeString(X_Type, "General");

                w.WriteAttributeString(X_NumberOfLogs, "0");

                // A new file starts its IDs one above DummyEventID, so the first event written to
                // it cannot equal that marker value.
                w.WriteAttributeString(X_NextNewEventID, (Int32.MinValue + 1).ToString());

                // FileID is the whole number of minutes between this fixed date and file creation.
                // For example, a file created one day after it gets 1440.
                DateTime uniqueDate = new DateTime(2010, 08, 01);
                TimeSpan span = ValrerenTime.UtcNow.Subtract(uniqueDate);
                w.WriteAttributeString(X_FileID, ((int)span.TotalMinutes).ToString());

                w.Close();
            }
            catch (System.Exception e)
            {
                _log.Log(e.Message);
                return false;
            }

            return true;
        }

        //----------------------------------------------

        [NonSerialized()]
        private EventHandler<RcEventLogUpdatedEventArgs> m_EventLogUpdated;
        public event EventHandler<RcEventLogUpdatedEventArgs> EventLogUpdated
        {
            add { m_EventLogUpdated += value; }
            remove { m_EventLogUpdated -= value; }
        }

    }
}
