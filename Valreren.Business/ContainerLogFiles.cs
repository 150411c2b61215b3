/*
 * Collects logged values for one container at a time into a snapshot and hands finished snapshots
 * to a background thread that writes them to disk. It also offers static helpers that list, read,
 * archive and delete the XML log files in the active and base folders. The first static call that
 * goes through Instance creates the singleton and starts the writer thread. A caller runs
 * BeginNewContainer, then any AddValue calls, then EndNewContainer with the same name on the same
 * thread. Begin takes m_LockObj and keeps it until End releases it, so snapshots from different
 * threads are built one after another. End enqueues the snapshot on m_LogQueue, which the writer
 * drains.
 */
using System;
using System.IO;

using System.Globalization;
using System.Collections.Generic;
using System.Threading;

using Valreren.Framework.Utilities;

namespace Valreren.Business
{
    public class ContainerLogFiles
    {
        /// <summary>
        /// Created lazily by Instance; IsIdle and AwaitIdle read this field directly, so they never
        /// create it and treat a missing instance as idle.
        /// </summary>
        private static ContainerLogFiles m_Instance = null;
        private static ContainerLogFiles Instance
        {
            get 
            {
                if (m_Instance == null)
                    m_Instance = new ContainerLogFiles();
                return ContainerLogFiles.m_Instance; 
            }
        }

        /// <summary>
        /// Held by the building thread from CheckBeginNewContainer until EndNewContainer_ releases
        /// it; AddValue_ re-enters it on that thread, while a Begin from another thread blocks
        /// until then.
        /// </summary>
        private object m_LockObj = new object();

        /// <summary>
        /// Name of the snapshot under construction; empty means no Begin is pending, which is what
        /// CheckBeginNewContainer tests.
        /// </summary>
        private string m_CurContName = "";
        private ContainerLog m_CurContainer = null;

        /// <summary>
        /// Finished snapshots waiting for the writer thread; every access locks the queue object
        /// itself, not m_LockObj.
        /// </summary>
        private Queue<ContainerLog> m_LogQueue = new Queue<ContainerLog>();

        /// <summary>
        /// Cleared under the queue lock when End enqueues, and set again by the writer only after
        /// it finds the queue empty, so it stays false until the last queued snapshot has been
        /// written.
        /// </summary>
        private bool m_Idle = true;
        private DateTime m_StartWork;

        private ContainerLogFiles()
        {
            m_CurContainer = null;
            // A background thread does not keep the process alive; its endless loop ends only with
            // the process.
            Thread th = new Thread(UpdateDiskFiles_);
            th.IsBackground = true;
            th.Name = "Logfile Diskupdater";
            th.Start();
        }

        private void BeginNewContainer_(string contName, string controllerName)
        {
            // DateTime.MinValue serves as "no timestamp", so the snapshot gets ContainerLog's
            // parameterless preparation.
            BeginNewContainer_(contName, controllerName, DateTime.MinValue);
        }

        private void BeginNewContainer_(string contName, string controllerName, DateTime timeStamp)
        {
            // Must run first: it takes m_LockObj, held until EndNewContainer_, and throws if an
            // earlier Begin was not ended.
            CheckBeginNewContainer(contName);
            // The file name is the container name followed by " log.xml".
            m_CurContainer = new ContainerLog(contName, contName + " log.xml", controllerName);
            if (timeStamp != DateTime.MinValue)
                m_CurContainer.PrepareNewSnapshot(timeStamp);
            else
                m_CurContainer.PrepareNewSnapshot();
        }
        /// <summary>
        /// Like the overload above, but with an empty controller name, and the timestamp is always
        /// applied, even DateTime.MinValue.
        /// </summary>
        private void BeginNewContainer_(string contName, DateTime timeStamp)
        {
            CheckBeginNewContainer(contName);
            m_CurContainer = new ContainerLog(contName, contName + " log.xml", "");
            m_CurContainer.PrepareNewSnapshot(timeStamp);
        }
        private void AddValue_(string nameOfValue, string theKind, string theUnit, bool valueValid, string theValue, DateTime theDataTime, string theDataPoint)
        {
            // Values with valueValid false are skipped silently; without a pending Begin,
            // m_CurContainer is null.
            lock (m_LockObj)
            {
                if (valueValid)
                    m_CurContainer.AddValue(nameOfValue, theKind, theUnit, theValue, theDataTime, theDataPoint);
            }
        }
        private void AddValue_(string nameOfValue, string theKind, string theUnit, bool valueValid, string theValue, string theDataPoint)
        {
            lock (m_LockObj)
            {
                if (valueValid)
                    m_CurContainer.AddValue(nameOfValue, theKind, theUnit, theValue, theDataPoint);
            }
        }
 
        private void UpdateDiskFiles_()
        {
            // Formatting on the writer thread then follows en-US conventions, whatever the
            // machine's culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

            // doneFiles counts written snapshots; prevDone holds its value at the last empty-queue
            // pass, so a rise between them means files were written since.
            long doneFiles = 0;
            long prevDone = 0;
            ContainerLog curContainer;
            TimeSpan startDelta;

            for (; ; )
            {
                curContainer = null;

                // Only the dequeue runs under the queue lock; the disk write runs outside it, so
                // End can keep enqueuing meanwhile.
                lock (m_LogQueue)
                {
                    if (m_LogQueue.Count > 0)
                        curContainer = m_LogQueue.Dequeue();
                }

                if (curContainer != null)
                {
                    try
                    {
                        curContainer.UpdateDiskFile_UsingXPathNavigator();
                        ++doneFiles;
                        // Forces a full garbage collection after every 80th written file, e.g.
                        // after the 80th and the 160th.
                        if ((doneFiles % 80) == 0)
                            GC.Collect();
                    }
                    catch (Exception e)
                    {
                        // A failed write is logged and the snapshot is dropped, not requeued, and
                        // the loop goes on.
                        TextLog.WriteErrorLog("Error updating container log: " + e.Message);
                        TextLog.WriteErrorLog("Could not update log for container " + curContainer.FileName);
                    }
                }
                else
                {
                    // The update event fires when the queue runs dry after at least one write
                    // since the previous empty pass; exceptions from handlers are discarded so the
                    // loop keeps running.
                    if (doneFiles > prevDone)
                    {
                        startDelta = ValrerenTimeHandling.ValrerenTime.UtcNow - m_StartWork;
                        try { OnSomeContainerLogFilesUpdated(); }
                        catch { }
                    }
                    prevDone = doneFiles;
                    // Re-checked under the queue lock because End may have enqueued since the
                    // dequeue attempt; End clears m_Idle under the same lock, so a fresh enqueue
                    // is never followed by a stale true.
                    lock (m_LogQueue)
                    {
                        if (m_LogQueue.Count == 0)
                            m_Idle = true;
                    }
                    // Polls every 500 ms while idle, so the idle flag can lag the last write by up
                    // to that long.
                    Thread.Sleep(500);
                }
            }
        }

        private void CheckBeginNewContainer(string contName)
        {
            // No matching Exit on success: the hold lasts until EndNewContainer_ calls
            // Monitor.Exit, which is why Begin and End must run on the same thread.
            Monitor.Enter(m_LockObj);
            if (!string.IsNullOrEmpty(m_CurContName))
            {
                Monitor.Exit(m_LockObj);
                throw new ArgumentException("BeginNewContainer(..) called without having called EndNewContainer(...)");
            }

            m_CurContName = contName;
        }

        private void EndNewContainer_(string contName, bool awaitProcessed)
        {
            lock (m_LockObj)
            {
                if (contName != m_CurContName)
                {
                    // Drops the open snapshot and releases the Begin hold before throwing, because
                    // the extra Monitor.Exit after the block is not reached.
                    m_CurContName = "";
                    m_CurContainer = null;
                    Monitor.Exit(m_LockObj);
                    throw new ArgumentException("contName does not match the corresponding BeginNewContainer(...) call");
                }
                m_CurContName = "";
                // ContainerLoggingStarted fires on the caller's thread while m_LockObj is still
                // held.
                if (m_Idle)
                {
                    m_StartWork = ValrerenTimeHandling.ValrerenTime.UtcNow;
                    OnContainerLoggingStarted();
                }

                // Clearing m_Idle and enqueuing under one queue lock keeps the writer from marking
                // itself idle between the two steps.
                lock (m_LogQueue)
                {
                    m_Idle = false;
                    m_LogQueue.Enqueue(m_CurContainer);
                    m_CurContainer = null;
                }
            }
            // This extra Exit releases the hold taken in CheckBeginNewContainer, which the lock
            // statement above does not cover; after it, another thread's Begin can proceed.
            Monitor.Exit(m_LockObj);

            // Polls every 100 ms until the writer is idle, which means every queued snapshot has
            // been written, not just this one.
            if (awaitProcessed)
                while (!m_Idle)
                    Thread.Sleep(100);
        }

        public static bool IsIdle()
        {
            return m_Instance == null || m_Instance.m_Idle;
        }

        public static void AwaitIdle()
        {
            // Polls every 200 ms and returns at once if the instance was never created.
            if (m_Instance != null)
                while (!m_Instance.m_Idle)
                    Thread.Sleep(200);
        }

        public static void BeginNewContainer(string contName, string controllerName)
        {
            Instance.BeginNewContainer_(contName, controllerName);
        }
        
        public static void BeginNewContainer(string contName, string controllerName, DateTime logTimeUTC)
        {
            Instance.BeginNewContainer_(contName, controllerName, logTimeUTC);
        }
        public static void BeginNewContainer(string contName, DateTime timeStamp)
        {
            Instance.BeginNewContainer_(contName, timeStamp);
        }

        public static void AddValue(string nameOfValue, string theKind, string theUnit, bool valueValid, string theValue, DateTime theDataTime, string theDataPoint)
        {
            Instance.AddValue_(nameOfValue, theKind, theUnit, valueValid, theValue, theDataTime, theDataPoint);
        }
        public static void AddValue(string nameOfValue, string theKind, string theUnit, bool valueValid, string theValue, string theDataPoint)
        {
            Instance.AddValue_(nameOfValue, theKind, theUnit, valueValid, theValue, theDataPoint);
        }

        public static void EndNewContainer(string contName, bool awaitProcessed)
        {
            Instance.EndNewContainer_(contName, awaitProcessed);
        }

        public static string GetActiveXML(string whichContainer)
        {
            // The active log path is ActivePath plus the container name plus LogFileSuffix.
            string logPath = Path.Combine(ContainerLog.ActivePath, whichContainer + ContainerLog.LogFileSuffix);
            ContainerLog activeLog = new ContainerLog(whichContainer, logPath, "");
            return activeLog.GetXml();
        }

        public static string GetArchivedXml(string whichFile)
        {
            // The container name is the first 11 characters of the archive name, so a shorter name
            // makes Substring throw.
            ContainerLog activeLog = new ContainerLog(whichFile.Substring(0, 11), Path.Combine(ContainerLog.BaseDir, whichFile + ".xml"), "");
            return activeLog.GetXml();
        }

        public static void ArchiveLogFile(string containerName, string siteName)
        {
            string fName = containerName + ContainerLog.LogFileSuffix;
            // Passes the bare file name, with no ActivePath, to ContainerLog.
            ContainerLog log2archive = new ContainerLog(containerName, fName, "");
            log2archive.Archive(siteName);
            log2archive = null;
        }

        public static void ArchiveDeadLogFiles(TimeSpan maxTimeSinceLastUpdate, string siteName)
        {
            if (Directory.Exists(ContainerLog.ActivePath))
            {
                // Files last written before now minus maxTimeSinceLastUpdate get archived; e.g.
                // with a 2-hour limit, a file last written 3 hours ago qualifies.
                DateTime lastUpdateLimit = ValrerenTimeHandling.ValrerenTime.UtcNow.Subtract(maxTimeSinceLastUpdate);

                // Eleven '?' wildcards come before the suffix, and the container name is then
                // taken as the first 11 characters of the file name.
                string[] logFiles = Directory.GetFiles(ContainerLog.ActivePath, "???????????" + ContainerLog.LogFileSuffix);
                for (int fileIndex = 0; fileIndex < logFiles.Length; ++fileIndex)
                    try
                    {
                        // Errors on one file, including a name too short for Substring, are
                        // swallowed so the remaining files are still processed.
                        if (File.GetLastWriteTimeUtc(logFiles[fileIndex]) < lastUpdateLimit)
                            ArchiveLogFile(Path.GetFileName(logFiles[fileIndex]).Substring(0, 11), siteName);
                    }
                    catch
                    {
                    }
            }
        }

        /// <summary>
        /// Reads the end date from an archive name laid out like the template below: characters
        /// 26–29 give the year, 31–32 the month and 34–35 the day, i.e. the date after " to ".
        /// Names shorter than the template, or with non-numeric or invalid parts, return false with
        /// the current time.
        /// </summary>
        static private bool GetEndDate(string fullFileName, out DateTime endDate)
        {
            bool parsedOk = false;
            DateTime whenItWasArchived = ValrerenTimeHandling.ValrerenTime.UtcNow;

            string fileNameOnly = Path.GetFileNameWithoutExtension(fullFileName);
            if (fileNameOnly.Length >= "MWCU2456743 2009-05-13 to 2009-11-28 at".Length)
            {
                try
                {
                    int endYear = int.Parse(fileNameOnly.Substring(26, 4));
                    int endMonth = int.Parse(fileNameOnly.Substring(31, 2));
                    int endDay = int.Parse(fileNameOnly.Substring(34, 2));
                    // The parsed date is at midnight with unspecified Kind.
                    whenItWasArchived = new DateTime(endYear, endMonth, endDay);
                    parsedOk = true;
                }
                catch (Exception)
                {
                    whenItWasArchived = ValrerenTimeHandling.ValrerenTime.UtcNow;
                }
            }

            endDate = whenItWasArchived;
            return parsedOk;
        }

        public static void DeleteTooOldArchives(TimeSpan maxAge)
        {
            if (Directory.Exists(ContainerLog.BaseDir))
            {
                string[] allXmlFiles = Directory.GetFiles(ContainerLog.BaseDir, "*.xml");
                DateTime whenItWasArchived, whenItWasChecked = ValrerenTimeHandling.ValrerenTime.UtcNow;
                string curFileName;
                TimeSpan curAge;

                foreach (string file in allXmlFiles)
                {
                    curFileName = file;
                    // Files whose names yield no end date are never deleted.
                    if (GetEndDate(curFileName, out whenItWasArchived))
                    {
                        // Age counts from the date in the name, not the file timestamps; an
                        // exception from File.Delete is not caught and ends the loop.
                        curAge = whenItWasChecked - whenItWasArchived;
                        if (curAge > maxAge)
                            File.Delete(curFileName);
                    }
                }
            }
        }

        public static void DeleteDemoContainers()
        {
            string folder = ContainerLog.BaseDir;
            if (Directory.Exists(folder))
            {
                // DEMO*.xml files are removed from both the base and the active folder, ignoring
                // individual delete failures.
                string[] files = Directory.GetFiles(folder, "DEMO*.xml");
                for (int fileIndex = 0; fileIndex < files.Length; ++fileIndex)
                    try
                    {
                        File.Delete(files[fileIndex]);
                    }
                    catch { }
            }

            folder = ContainerLog.ActivePath;
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "DEMO*.xml");
                for (int fileIndex = 0; fileIndex < files.Length; ++fileIndex)
                    try
                    {
                        File.Delete(files[fileIndex]);
                    }
                    catch { }
            }
        }

        public static List<string> GetContainerNamesHavingLogFiles(bool doIncludeCurrentLogs, bool doIncludeArchivedLogs, string contIDMask)
        {
            // A null mask becomes eleven '?' wildcards.
            if (contIDMask == null)
                contIDMask = "???????????";

            List<string> nameOfContainersHavingLogFiles = new List<string>();
            if (doIncludeCurrentLogs)
            {
                string folder = ContainerLog.ActivePath;
                if (Directory.Exists(folder))
                    foreach (string fileName in Directory.GetFiles(folder, contIDMask + ContainerLog.LogFileSuffix))
                    {
                        string justFileName = Path.GetFileNameWithoutExtension(fileName);
                        // Each active name is the first 11 characters of the file name.
                        nameOfContainersHavingLogFiles.Add(justFileName.Substring(0, 11));
                    }
            }

            if (doIncludeArchivedLogs)
            {
                List<string> files = new List<string>(Directory.GetFiles(ContainerLog.BaseDir, contIDMask + "*.xml"));
                List<string> namesWithDuplicates = new List<string>(files.Count);
                foreach (string fullFileName in files)
                {
                    string fileNameWoPath = Path.GetFileName(fullFileName);
                    // Archived file names shorter than 11 characters are skipped.
                    if (fileNameWoPath.Length >= 11)
                        nameOfContainersHavingLogFiles.Add(fileNameWoPath.Substring(0, 11));
                }
            }

            // Sorting puts equal names side by side, so dropping each name equal to its
            // predecessor removes duplicates, e.g. B, A, B becomes A, B; this pass runs only when
            // archived names are included.
            nameOfContainersHavingLogFiles.Sort();

            if (doIncludeArchivedLogs)
            {
                // removing duplictes
                List<string> uniqueNamesSorted = nameOfContainersHavingLogFiles;
                nameOfContainersHavingLogFiles = new List<string>();
                string prevName = "";
                foreach (string fullFileName in uniqueNamesSorted)
                {
                    if (fullFileName != prevName)
                    {
                        nameOfContainersHavingLogFiles.Add(fullFileName);
                        prevName = fullFileName;
                    }
                }
            }

            return nameOfContainersHavingLogFiles;
        }

        public static List<string> GetFileNamesOfArchivedFiles(string contName)
        {
            List<string> fileNames = new List<string>();
            // Any failure, such as a missing BaseDir, yields an empty list.
            try
            {
                string[] fullNames = Directory.GetFiles(ContainerLog.BaseDir, contName + "*.xml");
                foreach (string fullName in fullNames)
                    fileNames.Add(Path.GetFileNameWithoutExtension(fullName));
            }
            catch (Exception)
            {
            }
            return fileNames;
        }
        public static string LogFileFolder
        {
            get
            {
                return ContainerLog.BaseDir;
            }
            set
            {
                ContainerLog.BaseDir = value;
            }
        }
        
        public static void TestMoveOldFiles()
        {
            ContainerLog.MoveOldLogFiles();
        }

        public static bool MoveFilesOnFolderChange
        {
            get
            {
                return ContainerLog.MoveFilesOnFolderChange;
            }

            set
            {
                ContainerLog.MoveFilesOnFolderChange = value;
            }
        }

        /// <summary>
        /// Both events are raised with a null sender; SomeContainerLogfilesUpdated runs on the
        /// writer thread and ContainerLoggingStarted on the thread calling EndNewContainer.
        /// </summary>
        public static event EventHandler SomeContainerLogfilesUpdated;
        public static event EventHandler ContainerLoggingStarted;

        private static void OnSomeContainerLogFilesUpdated()
        {
            if (SomeContainerLogfilesUpdated != null)
                SomeContainerLogfilesUpdated(null, new EventArgs());
        }
        private static void OnContainerLoggingStarted()
        {
            if (ContainerLoggingStarted != null)
                ContainerLoggingStarted(null, new EventArgs());
        }

        internal static DateTime GetLastUpdateTime(string ContID)
        {
            DateTime UpdateTime = DateTime.MinValue;
            string logPath = Path.Combine(ContainerLog.ActivePath, ContID + ContainerLog.LogFileSuffix);
            if (File.Exists(logPath))
            {
                // Local file write time, or DateTime.MinValue when the active file does not exist.
                UpdateTime = File.GetLastWriteTime(logPath);
            }
            return UpdateTime;
        }

        internal static DateTime GetLastUpdateTimeUTC(string ContID)
        {
            DateTime UpdateTime = DateTime.MinValue;
            string logPath = Path.Combine(ContainerLog.ActivePath, ContID + ContainerLog.LogFileSuffix);
            if (File.Exists(logPath))
            {
                System.IO.StreamReader aStreamReader;
                System.Xml.XmlReader aXmlReader;

                aStreamReader = File.OpenText(logPath);
                aXmlReader = System.Xml.XmlReader.Create(aStreamReader);
                // Reads the first TimeOfLast element with no namespace from the log's XML; a
                // missing file or element leaves DateTime.MinValue.
                if (aXmlReader.ReadToFollowing("TimeOfLast", ""))
                {
                    UpdateTime = aXmlReader.ReadElementContentAsDateTime();
                }
                aXmlReader.Close();
                aStreamReader.Close();
                aStreamReader.Dispose();
            }
            return UpdateTime;
        }
    }

}
