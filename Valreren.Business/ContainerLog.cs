/*
 * Keeps one container's data log as an XML file on disk, and moves log files when the base folder
 * changes. Samples are staged through PrepareNewSnapshot and AddValue into a pending snapshot. One
 * of the two UpdateDiskFile methods then appends that snapshot to the file under the active
 * folder, either by reloading and rewriting the whole document or by editing it in place through
 * an XPathNavigator. Archive later renames a finished active file by its name and date range and
 * moves it into the base folder itself. One static lock guards file writes, reads and folder
 * changes for every instance, and the static constructor settles the base folder before any
 * instance is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using Valreren.Framework.Utilities;
using ValrerenTimeHandling;
using ALVITIA.VALREREN6.Install;


namespace Valreren.Business
{
    /// <summary>
    /// Instances are either writers that append snapshots to their file, or readers built from XML
    /// text; the same ReadXml and WriteXml layout serves both.
    /// </summary>
    public class ContainerLog : IXmlSerializable
    {
        /// <summary>
        /// Subfolder of the base folder that holds logs still being written; archived files sit
        /// directly in the base folder.
        /// </summary>
        private const string m_ActiveDir = "Active log files";
        private string m_Name;
        private string m_RelativeFileName;
        private string m_ControllerName;
        private Series m_Series;		        //The series representation
        private int m_NoOfSnapshots;            //Number of snapshots in this container
        private DateTime m_TimeOfFirstSnapshot; //Timestamp of oldest snapshot in this container
        private DateTime m_TimeOfLastSnapshot;  //Timestamp of in recent snapshot in this container
        private List<Snapshot> m_Snapshots;     //The list of snapshots themselves
        private Snapshot m_SnapshotToAdd;       //The candidate for next snapshot to add
        /// <summary>
        /// Read by the BaseDir setter; the static constructor turns it off briefly when the stored
        /// folder's drive cannot be used.
        /// </summary>
        private static bool m_MoveFilesOnFolderChange = true;

        private static string m_RegKeyName = "ContainerLogFiles_BaseDir";
        private static string m_RegPath = "Software\\Valreren\\Valreren6";
        /// <summary>
        /// Application-relative Data\Logfiles folder, set in the static constructor; logs found
        /// there are moved into the active folder and the folder is then deleted.
        /// </summary>
        private static string m_OldLogFileDir;
        /// <summary>
        /// Fallback base folder, used when the stored one is the old application folder or its
        /// drive is not ready.
        /// </summary>
        private static string m_BaseDirDefault = @"C:\Container log files";

        public static bool MoveFilesOnFolderChange
        {
            get { return m_MoveFilesOnFolderChange; }
            set { m_MoveFilesOnFolderChange = value; }
        }

        /// <summary>
        /// Not cached: every read goes through InstallationFolders, so a change by the setter shows
        /// at once in ActivePath and in every file path built from it.
        /// </summary>
        internal static string BaseDir {
            get {
                return GetBaseDirFromRegistry();
            }
            set {
                // Shares the instance lock, so a folder change cannot run while a log file is
                // being written, read or updated.
                lock (m_LockObj) {
                    // Both old paths are taken before the new value is stored, because both
                    // getters read the stored value and would otherwise already return the new
                    // folder.
                    string oldActiveDir = ActivePath;
                    string oldBaseDir = BaseDir;
                    // Setting the current value again does nothing: no folder is created and no
                    // file moves.
                    if (oldBaseDir != value) {
                        SetBaseDirInRegistry(value);
                        string newBaseDir = BaseDir;
                        string newActiveDir = ActivePath;

                        // The new active folder is created before any moves, since File.Move needs
                        // the target folder to exist.
                        if (!Directory.Exists(ActivePath))
                            Directory.CreateDirectory(ActivePath);

                        // When this is off, the new folder is stored and created but files stay
                        // where they were.
                        if (m_MoveFilesOnFolderChange) {
                            string duplicationDirActive = Path.Combine(newActiveDir, "DuplicateFiles");
                            // move all active container log files before change directory

                            string[] allLogFiles = Directory.Exists(oldActiveDir) ? Directory.GetFiles(oldActiveDir, "???????????" + LogFileSuffix) : new string[0];
                            // The wildcard prefix plus " log.xml" picks active logs such as
                            // "TXHU3093614 log.xml"; other files in the active folder are left
                            // behind.
                            foreach (string logpath in allLogFiles) {
                                string name = Path.GetFileName(logpath);
                                string newLogfilename = Path.Combine(newActiveDir, name);
                                // On a name clash the incoming file wins: the file already in the
                                // new folder goes to DuplicateFiles, replacing any earlier copy of
                                // the same name there, so at most one displaced copy per name is
                                // kept.
                                if (File.Exists(newLogfilename)) {
                                    if (!Directory.Exists(duplicationDirActive)) Directory.CreateDirectory(duplicationDirActive);
                                    string duplicationFileActive = Path.Combine(duplicationDirActive, name);
                                    if (File.Exists(duplicationFileActive)) File.Delete(duplicationFileActive);
                                    File.Move(newLogfilename, duplicationFileActive);
                                }
                                File.Move(logpath, newLogfilename);
                            }

                            // Same move-and-displace steps for archived files, which are all the
                            // .xml files directly in the old base folder; subfolders are not
                            // searched.
                            string duplicationDirBase = Path.Combine(newBaseDir, "DuplicateFiles");
                            // move all container xml-files before change directory
                            string[] archivedFiles = Directory.Exists(oldBaseDir) ? Directory.GetFiles(oldBaseDir, "*.xml") : new string[0];
                            foreach (string logpath in archivedFiles) {
                                string name = Path.GetFileName(logpath);
                                string newLogfilename = Path.Combine(newBaseDir, name);
                                if (File.Exists(newLogfilename)) {
                                    if (!Directory.Exists(duplicationDirBase)) Directory.CreateDirectory(duplicationDirBase);
                                    string duplicationFileBase = Path.Combine(duplicationDirBase, name);
                                    if (File.Exists(duplicationFileBase)) File.Delete(duplicationFileBase);
                                    File.Move(newLogfilename, duplicationFileBase);
                                }
                                File.Move(logpath, newLogfilename);
                            }
                        }
                    }
                }
            }
            
            
        }

        /// <summary>
        /// The leading space is part of the suffix, so the active log of a container named by an id
        /// is "&lt;id&gt; log.xml".
        /// </summary>
        internal static string LogFileSuffix {
            get {
                return " log.xml";
            }
        }

        /// <summary>
        /// Worked out on each call from BaseDir, e.g. a base folder C:\Container log files gives
        /// C:\Container log files\Active log files.
        /// </summary>
        internal static string ActivePath {
            get {
                return Path.Combine(BaseDir, m_ActiveDir);
            }
        }

        /// <summary>
        /// Runs once before first use: it moves away from the old application folder, falls back to
        /// the default when the stored drive is unusable, makes sure the active folder exists and
        /// brings over logs from the old folder.
        /// </summary>
        static ContainerLog()
        {
            m_OldLogFileDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\Logfiles");
            // Setting the default here goes through the BaseDir setter, so with moves enabled the
            // active and archived files under Data\Logfiles are moved into the default folder
            // first.
            if (BaseDir == m_OldLogFileDir) {
                BaseDir = m_BaseDirDefault;
            }

            bool isRightBaseDir = true;
            string errorMessage = "ContainerLog BaseDir error";

            // Only the drive is checked: a path with no usable root, or a drive that is not ready,
            // leads to the fallback below.
            try {
                string baseDirRoot = Path.GetPathRoot(BaseDir);
                DriveInfo driveInfo = new DriveInfo(baseDirRoot);
                isRightBaseDir = driveInfo.IsReady;
                if(!isRightBaseDir)
                    errorMessage = "ContainerLog BaseDir, root " + baseDirRoot + " is not ready";
            } catch (Exception ex) {
                errorMessage = "ContainerLog BaseDir check caused exception:" + "\r\n" + ex.Message;
                isRightBaseDir = false;
            }

            if (!isRightBaseDir) {
                // Moves are turned off while switching, because the old folder's drive cannot be
                // read, and the caller's setting is restored afterwards.
                bool moveFilesOnFolderChange = m_MoveFilesOnFolderChange;
                m_MoveFilesOnFolderChange = false;
                BaseDir = m_BaseDirDefault;
                m_MoveFilesOnFolderChange = moveFilesOnFolderChange;
                TextLog.WriteErrorLog(errorMessage);
                TextLog.WriteErrorLog("ContainerLog redirected to default folder, registry overwritten");
            }

            if (!Directory.Exists(ActivePath))
                Directory.CreateDirectory(ActivePath);

            // Handles logs lying directly in the old Data\Logfiles folder, which the setter's
            // moves did not cover.
            MoveOldLogFiles();
        }

		//Example input parameters:
		//	name			=	"TXHU3093614 on CMA CGM LIBRA"
		//	fileName		=	"TXHU3093614 2016-06-03 to 2016-06-06 at NLRTM.xml"
		public ContainerLog(string name, string fileName, string controllerName){
            // A new log starts with empty series and snapshot lists; the count and the first and
            // last times are only set when snapshots are added or read.
            m_ControllerName = controllerName;
            m_Series = new Series();
            m_NoOfSnapshots = 0;
            m_Snapshots = new List<Snapshot>();
            m_SnapshotToAdd = null;

            m_Name = name;
            // Stored relative to BaseDir, so the full path is built again on each access and
            // follows any later base folder change.
            m_RelativeFileName = Path.Combine(m_ActiveDir, fileName);
		}

        /// <summary>
        /// A log read from its XML, as the server hands it to the trend and table views.
        /// </summary>
        public ContainerLog(string xml) : this(null, string.Empty, null)
        {
            // ReadXml replaces the empty name, controller, counts, series and snapshots set by the
            // chained constructor; the file name stays empty, so this instance is only read from,
            // never saved.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                ReadXml(reader);
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string ControllerName
        {
            get { return m_ControllerName; }
        }

        public Dictionary<string, Serie> AllSeries
        {
            get { return m_Series.AllSeries; }
        }

        public List<Snapshot> AllSnapshots
        {
            get { return m_Snapshots; }
        }

        /// <summary>
        /// Can run more than once: when the old folder is gone, nothing happens.
        /// </summary>
        public static void MoveOldLogFiles()
        {
            if (Directory.Exists(m_OldLogFileDir)) {
                // Each matching log is moved into the active folder under its own name; a failed
                // move throws out of this method before the folder is deleted.
                string[] allLogFiles = Directory.GetFiles(m_OldLogFileDir, "???????????" + LogFileSuffix);
                foreach (string oldpath in allLogFiles) {
                    string name = Path.GetFileName(oldpath);
                    string newpath = Path.Combine(ActivePath, name);
                    File.Move(oldpath, newpath);
                }
                // Deleting takes any files the pattern did not match along with the folder; a
                // failure is only written to the error stream.
                try {
                    Directory.Delete(m_OldLogFileDir, true);
                }
                catch (Exception ex) {
                    Console.Error.WriteLine("Failed to Delete '" + m_OldLogFileDir + "' folder in MoveOldLogFiles(): " + ex);
                }
            }
        }
        
        /// <summary>
        /// Needs a pending snapshot from PrepareNewSnapshot; its series are merged into the known
        /// series, and the snapshot is then appended.
        /// </summary>
        private void AddSnapshot() {
			
            foreach(Serie serie in m_SnapshotToAdd.SerieList)
                m_Series.AddSerie(serie);	//Will not be added, if already in m_Series

            m_Snapshots.Add(m_SnapshotToAdd);

            m_NoOfSnapshots = m_Snapshots.Count;
            // Counts and times come from the list ends, e.g. three snapshots read from the file
            // plus the new one give a count of 4, the first time from index 0 and the last from
            // index 3, which assumes snapshots are appended in time order.
            m_TimeOfFirstSnapshot = m_Snapshots[0].TimeOfSnapshot;
            m_TimeOfLastSnapshot = m_Snapshots[m_NoOfSnapshots - 1].TimeOfSnapshot;

            m_SnapshotToAdd = null;
        }

        /// <summary>
        /// Reads only the container name and the count and time elements; the controller, series
        /// and snapshots are left unread. Archive uses it to get the name and date range cheaply.
        /// </summary>
        public void ReadXmlHeader(XmlReader reader) {
            reader.Read();
            
            // The first Read puts the reader on the XML declaration, so the Container element is
            // found among its siblings.
            reader.ReadToNextSibling("Container");
            reader.MoveToAttribute("Name");
            m_Name = reader.GetAttribute("Name");
            reader.MoveToAttribute("Controller");
            reader.MoveToElement();
            reader.ReadToDescendant("NoOfSnapshots");
            
            // Each ReadElementContentAs call moves the reader past the element, which is why the
            // next step looks among siblings.
            m_NoOfSnapshots = reader.ReadElementContentAsInt();
            reader.ReadToNextSibling("TimeOfFirst");
            m_TimeOfFirstSnapshot = reader.ReadElementContentAsDateTime();
            reader.ReadToNextSibling("TimeOfLast");
            m_TimeOfLastSnapshot = reader.ReadElementContentAsDateTime();
        }
		                                                                        //Getting base directory for log files
        private static string GetBaseDirFromRegistry() {                        //from VALREREN6 Installation Folder
            return InstallationFolders.GetPath(Valreren6Apps.ContainerLogs);      //Registry variable (in HKCU\Software\Valreren\Valreren6 folder)
        }

        private static void SetBaseDirInRegistry(string newBaseDir) {
            InstallationFolders.SetPath(Valreren6Apps.ContainerLogs, newBaseDir);
        }

        //Called prior to adding serial values
        public void PrepareNewSnapshot()
        {
            // Must be called before AddValue, which writes into this pending snapshot; the
            // timestamp comes from ValrerenTime in UTC.
            m_SnapshotToAdd = new Snapshot(ValrerenTime.UtcNow);
        }

        public void PrepareNewSnapshot(DateTime timeStamp) {
            m_SnapshotToAdd = new Snapshot(timeStamp);
        }

        /// <summary>
        /// Adds one value to the pending snapshot with its own sample time; it needs
        /// PrepareNewSnapshot to have been called first.
        /// </summary>
        public void AddValue(string nameOfValue, string theKind, string theUnit, string theValue, DateTime theDataTime, string dataPoint) {
            m_SnapshotToAdd.AddLogPoint(nameOfValue, theKind, theUnit, theValue, theDataTime, dataPoint);
        }

        /// <summary>
        /// Uses the pending snapshot's own time as the value's sample time.
        /// </summary>
        public void AddValue(string nameOfValue, string theKind, string theUnit, string theValue, string dataPoint) {
            m_SnapshotToAdd.AddLogPoint(nameOfValue, theKind, theUnit, theValue, m_SnapshotToAdd.TimeOfSnapshot, dataPoint);
        }

		/// <summary>
		/// Static, so one lock covers every ContainerLog in the process: base folder changes, both
		/// update methods and GetXml all run one at a time.
		/// </summary>
		private static object m_LockObj = new object();

        /// <summary>
        /// Called after having added serial values
        /// This method does not use XmlNavigator and does not scale so well
        /// It is recommended to update file only every fifth minute? or so...
        /// </summary>
        public void UpdateDiskFile_UsingXmlWriter()
        {
            // Rewrites the whole file each time: the existing file is read into memory, the
            // pending snapshot is appended, and the full document is written back, so cost grows
            // with the file.
            try {
                lock (m_LockObj) {
                    if (!Directory.Exists(ActivePath))
                        Directory.CreateDirectory(ActivePath);

                    // Combining BaseDir with the relative name places a new log inside the active
                    // folder, or at its archived name once Archive has run.
                    string fullFilename = Path.Combine(BaseDir, m_RelativeFileName);

                    // With no pending snapshot nothing is written, but the in-memory state is
                    // still dropped after the lock is released.
                    if (m_SnapshotToAdd != null) {
                        if (File.Exists(fullFilename)) {
                            // ReadXml replaces the in-memory series and snapshots with what the
                            // file holds, so the file, not earlier memory, is the base the new
                            // snapshot joins.
                            using (XmlReader reader = XmlReader.Create(fullFilename)) {
                                ReadXml(reader);
                            }
                        }

                        AddSnapshot();   //Move m_SnapshotToAdd to m_Snapshots, that are serialized in WriteXml below

                        XmlWriterSettings settings = new XmlWriterSettings() {
                            Encoding = System.Text.Encoding.UTF8,
                            Indent = true,
                            IndentChars = "   ",
                            CloseOutput = true,
                        };
                        // Opened with append off, so the file is truncated and fully rewritten;
                        // the large buffer lets most of the document reach the disk in few writes.
                        using (StreamWriter streamWriter = new StreamWriter(fullFilename, false, settings.Encoding, 1024000)) {
                            using (XmlWriter writer = XmlWriter.Create(streamWriter, settings)) {
                                WriteXml(writer);
                                writer.Flush();
                                streamWriter.Flush();
                            }
                        }
                    }
                }
                // Outside critical section
                Clear();
            } catch (Exception ex) {
                // Failures are written to the error stream and not rethrown, so callers cannot
                // tell whether the snapshot was saved.
                Console.Error.WriteLine("Failed to UpdateDiskFile_UsingXmlWriter: " + ex);
            }
        }

        /// <summary>
        /// Drops the snapshot lists and series after a write, so the file is the one copy the
        /// instance keeps.
        /// </summary>
        private void Clear() {
            m_Snapshots = null;
            m_SnapshotToAdd = null;
            m_Series = null;
        }

        /// <summary>
        /// Called after having added serial values
        /// This method uses XmlNavigator and scales nicely
        /// It can be recommended to update file on every new datapoint.
        /// </summary>
        public void UpdateDiskFile_UsingXPathNavigator()
        {
            // Edits the loaded document in place: it updates the controller, merges series, raises
            // the count, sets the last time and appends one Snapshot element. A missing file is
            // created from the pending snapshot instead.
            lock (m_LockObj) {
                string fullFilename = Path.Combine(BaseDir, m_RelativeFileName);
                try {
                    if (File.Exists(fullFilename)) {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, external references in the file are not fetched while
                        // loading.
                        doc.XmlResolver = null;
                        doc.Load(fullFilename);
                        XPathNavigator coNavigator = doc.CreateNavigator();

                        // The steps below assume the layout WriteXml produces: Container, then
                        // DataSnapshots holding Contents (count, times, series) followed by
                        // Snapshots.
                        coNavigator.MoveToChild("Container", "");
                        //Change controller name in case it's not set yet (or changed if this is a none stat)
                        coNavigator.MoveToAttribute("Controller", "");
                        // The controller attribute is overwritten on each update with this
                        // instance's controller name.
                        coNavigator.SetValue(m_ControllerName);

                        coNavigator.MoveToParent();
                        coNavigator.MoveToChild("DataSnapshots", "");
                        coNavigator.MoveToChild("Contents", "");

                        //Read current serie elements into m_Series
                        coNavigator.MoveToChild("Serie", "");
                        // The loop leaves the navigator on the last Serie element, where new
                        // series are inserted after it.
                        do {
                            string currentSerieName = coNavigator.Value;

                            string kind = coNavigator.GetAttribute("Kind", "");
                            string unit = coNavigator.GetAttribute("Unit", "");
                            string dataPoint = coNavigator.GetAttribute("DataPoint", "");

                            // A series stored without a data point takes it from the pending
                            // series with the same name, kind and unit, as ReadXml does.
                            if (dataPoint == null || dataPoint == "") {
                                foreach (Serie s in m_SnapshotToAdd.SerieList) {
                                    if (s.Name == currentSerieName && s.Kind == kind && s.Unit == unit) {
                                        dataPoint = s.DataPoint;
                                        break;
                                    }
                                }
                            }
                            Serie newSerie = new Serie(currentSerieName, kind, unit, dataPoint);
                            m_Series.AddSerie(newSerie);
                        } while (coNavigator.MoveToNext());

                        //Add new serie elements to the file
                        List<Serie> theSeries = m_SnapshotToAdd.SerieList;
                        // Each insert moves the navigator onto the new element, so the next new
                        // series lands after it and file order follows the pending list.
                        foreach (Serie serie in theSeries) {
                            if (!m_Series.Contains(serie)) {
                                coNavigator.InsertElementAfter("", "Serie", "", serie.Name);
                                coNavigator.MoveToNext();
                                coNavigator.CreateAttribute("", "Kind", "", serie.Kind);
                                coNavigator.CreateAttribute("", "Unit", "", serie.Unit);
                                coNavigator.CreateAttribute("", "DataPoint", "", serie.DataPoint);
                            }
                        }

                        // From the last Serie the parent is Contents, e.g. a count of 4 is read
                        // and written back as 5.
                        coNavigator.MoveToParent();
                        coNavigator.MoveToChild("NoOfSnapshots", "");
                        // TimeOfFirst is not touched here; only the count and TimeOfLast change
                        // for an existing file.
                        int newNoOfSnapshots = coNavigator.ValueAsInt;
                        newNoOfSnapshots++;
                        coNavigator.SetValue(newNoOfSnapshots.ToString());

                        coNavigator.MoveToParent();
                        coNavigator.MoveToChild("TimeOfLast", "");
                        coNavigator.SetTypedValue(m_SnapshotToAdd.TimeOfSnapshot);

                        // Back at Contents, the next sibling is the Snapshots element whose last
                        // child the new snapshot follows.
                        coNavigator.MoveToParent();
                        coNavigator.MoveToNext();
                        coNavigator.MoveToChild("Snapshot", "");
                        //Move to last snapshot
                        do {
                        } while (coNavigator.MoveToNext());
                        // The new Snapshot element goes after the last existing one and is filled
                        // by the pending snapshot.
                        coNavigator.InsertElementAfter("", "Snapshot", "", "");
                        coNavigator.MoveToNext();
                        m_SnapshotToAdd.WriteNavigator(coNavigator);

                        doc.Save(fullFilename);
                    }

                    else {
                        // A new file is only started when the pending snapshot has at least one
                        // series; otherwise nothing is written and the snapshot is still cleared
                        // below.
                        if (m_SnapshotToAdd.SerieList.Count > 0) {
                            XmlDocument doc = new XmlDocument();
                            XPathNavigator coNavigator = doc.CreateNavigator();

                            // Builds Container with Name and Controller, then DataSnapshots
                            // holding Contents and Snapshots, which is the same layout ReadXml
                            // expects.
                            coNavigator.PrependChildElement("", "Container", "", "");
                            coNavigator.MoveToChild("Container", "");
                            coNavigator.CreateAttribute("", "Name", "", m_Name);
                            coNavigator.CreateAttribute("", "Controller", "", m_ControllerName);
                            coNavigator.MoveToChild("Container", "");
                            XmlDeclaration xmldecl;
                            xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                            // The declaration is prepended so it comes before the Container
                            // element in the saved file.
                            doc.PrependChild(xmldecl);


                            coNavigator.PrependChildElement("", "DataSnapshots", "", "");
                            coNavigator.MoveToChild("DataSnapshots", "");
                            coNavigator.PrependChildElement("", "Contents", "", "");
                            coNavigator.MoveToChild("Contents", "");
                            // A new file starts with a count of 1 and both time elements set to
                            // the one snapshot's time.
                            coNavigator.PrependChildElement("", "NoOfSnapshots", "", "1");
                            coNavigator.AppendChildElement("", "TimeOfFirst", "", "");
                            coNavigator.MoveToChild("TimeOfFirst", "");
                            coNavigator.SetTypedValue(m_SnapshotToAdd.TimeOfSnapshot);

                            // Serie elements are inserted after TimeOfLast, each one after the
                            // previous, so the Contents order matches WriteXml.
                            coNavigator.InsertElementAfter("", "TimeOfLast", "", "");
                            coNavigator.MoveToNext();
                            coNavigator.SetTypedValue(m_SnapshotToAdd.TimeOfSnapshot);

                            foreach (Serie serie in m_SnapshotToAdd.SerieList) {
                                coNavigator.InsertElementAfter("", "Serie", "", serie.Name);
                                coNavigator.MoveToNext();
                                coNavigator.CreateAttribute("", "Kind", "", serie.Kind);
                                coNavigator.CreateAttribute("", "Unit", "", serie.Unit);
                                coNavigator.CreateAttribute("", "DataPoint", "", serie.DataPoint);
                            }

                            coNavigator.MoveToParent();
                            // Snapshots is inserted as the sibling after Contents, inside
                            // DataSnapshots.
                            coNavigator.InsertElementAfter("", "Snapshots", "", "");
                            coNavigator.MoveToNext();
                            coNavigator.AppendChildElement("", "Snapshot", "", "");
                            coNavigator.MoveToChild("Snapshot", "");
                            m_SnapshotToAdd.WriteNavigator(coNavigator);

                            doc.Save(fullFilename);
                        }
                    }
                } catch (Exception) {
                    // On any failure the file is renamed to "<name>.Error" in the same folder (to
                    // "<name>.<ticks>.Error" when an earlier error file holds that name), so the next
                    // update starts a fresh file instead of failing on the same content again. The
                    // exception is then rethrown.
                    string blockFile = Path.GetFileNameWithoutExtension(fullFilename) + ".Error";
                    string blockPath = Path.Combine(Path.GetDirectoryName(fullFilename), blockFile);
                    
                    if (File.Exists(fullFilename)) {
                        if (File.Exists(blockPath)) blockPath = Path.ChangeExtension(blockPath, DateTime.UtcNow.Ticks + ".Error");
                        File.Move(fullFilename, blockPath);
                    }
                    throw;
                } finally {
                    // Clearing in finally means each prepared snapshot is used at most once,
                    // whether the update succeeded or failed.
                    m_SnapshotToAdd = null;
                }
            }
        }

        /// <summary>
        /// Returns the whole file text under the lock, so it never reads a file while an update is
        /// writing it; any read failure, such as a missing file, gives an empty string.
        /// </summary>
        internal string GetXml() {
            string result = "";
            lock (m_LockObj) {
                try {
                    string fullFilename = Path.Combine(BaseDir, m_RelativeFileName);
                    result = File.ReadAllText(fullFilename);
                } catch {
                }
            }
            return result;
        }

        /// <summary>
        /// Only a file lying directly in the active folder is archived; a log already at its
        /// archived name is left as it is.
        /// </summary>
        internal void Archive(string siteName) {
            string fullFilename = Path.Combine(BaseDir, m_RelativeFileName);
            string folderOfFullFilename = Path.GetDirectoryName(fullFilename);
            string activeFolder = ActivePath;
            
            if (folderOfFullFilename == activeFolder) {
                //File is in "Active log files" folder, and must be moved...
                string activeFullFilename = Path.Combine(BaseDir, m_RelativeFileName);

                //...to new container log name...
                XmlReader reader = XmlReader.Create(activeFullFilename);
                // Only the header is read, which is enough for the name and the first and last
                // snapshot times.
                ReadXmlHeader(reader);
                reader.Close();
                // The new name is the container name, then the first and last snapshot days in
                // yyyy-MM-dd form joined by " to ", then " at " and the site. It has no
                // active-folder part, so the file moves into the base folder.
                m_RelativeFileName = m_Name + " " + m_TimeOfFirstSnapshot.ToString("yyyy-MM-dd") + " to " + m_TimeOfLastSnapshot.ToString("yyyy-MM-dd") + " at " + siteName + ".xml";

                //...and finally away to archive folder
                string archiveFullFilename = Path.Combine(BaseDir, m_RelativeFileName);
                // When the archived name already exists, the earlier archive is kept and the
                // active file is deleted; the relative name points at the archived file either
                // way.
                if (!File.Exists(archiveFullFilename))
                    File.Move(activeFullFilename, archiveFullFilename);
                else
                    File.Delete(activeFullFilename);
            }
        }

        internal string FileName {
            get {
                return m_RelativeFileName;
            }
        }

#region IXmlSerializable Members

        /// <summary>
        /// No schema is offered; the layout is defined by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Fills every part of the log from a document in the layout WriteXml produces; the series
        /// and snapshot lists are replaced, not merged.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.Read();

            // Name and Controller are read while the reader is still on the Container element,
            // before it moves down into Contents.
            reader.ReadToNextSibling("Container");
            reader.MoveToAttribute("Name");
            m_Name = reader.GetAttribute("Name");
            m_ControllerName = reader.GetAttribute("Controller");
            reader.MoveToAttribute("Controller");
            reader.MoveToElement();
            // Moves down past DataSnapshots and Contents to the first element inside Contents,
            // which must be NoOfSnapshots.
            reader.ReadToDescendant("NoOfSnapshots");
            m_NoOfSnapshots = reader.ReadElementContentAsInt();
            reader.ReadToNextSibling("TimeOfFirst");
            m_TimeOfFirstSnapshot = reader.ReadElementContentAsDateTime();
            reader.ReadToNextSibling("TimeOfLast");
            m_TimeOfLastSnapshot = reader.ReadElementContentAsDateTime();
        
            m_Series = new Series();
            Serie aSerie;
            // Serie elements are read as siblings after TimeOfLast until there are no more.
            while (reader.ReadToNextSibling("Serie")) {
                aSerie = new Serie(reader);
                // An empty data point is filled from the pending series with the same name, kind
                // and unit; this looks at the pending snapshot, so it needs PrepareNewSnapshot to
                // have run first.
                if (aSerie.DataPoint == "") {
                    foreach (Serie aSerieToAdd in m_SnapshotToAdd.SerieList) {
                        if (aSerie.Name == aSerieToAdd.Name && aSerie.Kind == aSerieToAdd.Kind && aSerie.Unit == aSerieToAdd.Unit) {
                            aSerie.DataPoint = aSerieToAdd.DataPoint;
                            break;
                        }
                    }
                }
                m_Series.AddSerie(aSerie);
            }
            m_Snapshots = new List<Snapshot>();
            Snapshot aSnapshot;

            // ReadToFollowing finds the first Snapshot anywhere after the series; later ones are
            // siblings inside Snapshots.
            for (bool inSnapshotsSection = reader.ReadToFollowing("Snapshot"); inSnapshotsSection; inSnapshotsSection = reader.ReadToNextSibling("Snapshot")) {
                aSnapshot = new Snapshot(reader);
                m_Snapshots.Add(aSnapshot);
            }

        }

        /// <summary>
        /// Writes the layout ReadXml and the navigator update expect; the count is written from
        /// m_NoOfSnapshots, not from the list length.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartDocument();

            writer.WriteStartElement("Container");
            writer.WriteAttributeString("Name", m_Name);
            writer.WriteAttributeString("Controller", m_ControllerName);
            writer.WriteStartElement("DataSnapshots");
            writer.WriteStartElement("Contents");
            writer.WriteElementString("NoOfSnapshots", m_NoOfSnapshots.ToString());
            writer.WriteStartElement("TimeOfFirst");
            writer.WriteValue(m_TimeOfFirstSnapshot);
            writer.WriteEndElement();

            writer.WriteStartElement("TimeOfLast");
            writer.WriteValue(m_TimeOfLastSnapshot);
            writer.WriteEndElement();
            //Write the serie section
            m_Series.WriteXml(writer);
            // Closes Contents so Snapshots becomes its sibling inside DataSnapshots.
            writer.WriteEndElement();
            //Write the Snapshot section
            writer.WriteStartElement("Snapshots");
            foreach (Snapshot snapshot in m_Snapshots)
                snapshot.WriteXml(writer);
            writer.WriteEndElement();

            // The two closes end DataSnapshots and Container, in that order.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

 #endregion
    }

}
