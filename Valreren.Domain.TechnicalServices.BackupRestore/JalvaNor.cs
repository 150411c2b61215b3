/*
 * Drives backup/restore and export/import of installation data through a BackUpMachine. A
 * constructor fixes the installation folder of each application and builds a table of predefined
 * chunks, each a list of file patterns relative to one application's folder. Creating a backup
 * turns the requested chunks into a BackUpMachine setup and runs it either on the caller's thread
 * or on a low-priority background thread. Restoring needs MountBackupFile first, which loads the
 * archive into the shared m_bum and remaps its reference folders to the local ones. BackUpMachine
 * events are relayed as this object's events while handlers are attached, and Cancel reaches
 * whichever machine m_bum holds.
 */
using System;
using System.Collections.Generic;
using ALVITIA.VALREREN6.Install;
using ALVITIA.JC.MC.Foundation.BackupRestore;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using System.Globalization;

namespace Valreren.Domain.TechnicalServices.BackupRestore
{
    /// <summary>
    /// These are the chunks of a full backup. Their numeric values must equal those of the
    /// same-named AllDefinedChunks members, since ChunkNameDefinitions and JalvaNor cast between
    /// the enums.
    /// </summary>
    public enum BackupChunks
    {
        /*
         * Data that are shared among instances of Valreren on the site.
         * These data shall be part of a backup, but not part of an
         * export/import of configuration data.
         *
         * When the installation is made by the installer 'setup.exe', there
         * exists only one instance on the site, but if a user has chosen to
         * create multiple instances himself (which is not recommended), there
         * are more than one instance on the site.
         */
        SystemData = 0,

        /*
         * These are history/logging data that are not shared among instances of Valreren
         * on the site. These data shall be part of a backup, but not part of an
         * export/import of configuration data.
         */
        ContainerLogFiles = 1,

        /*
         * Log files that may be helpful during trouble shooting.
         * These log files should not be included unless they are explicitly requested.
         * If they are included, they may not always help too much [;-)]
         */
        DebugLogFiles = 2
    }

    /// <summary>
    /// These are the chunks used for configuration export/import. Values 10 to 15 must match
    /// AllDefinedChunks and stay distinct from the backup chunk values, because both sets share the
    /// int keys of m_PreDefChunks.
    /// </summary>
    public enum ExportChunks
    {
        /*
         * The direct or indirect alterations made by the operator to
         * 
         * - alarm priorities and categories. This data "module" is 
         *   utilized when parts of a configuration are exported/imported
         *   from one installation to another.
         */
        AlarmSettings = 11,

        /*
         * The direct or indirect alterations made by the operator to
         * 
         * - the planning credentials must be exported/imported to/from Valreren.
         * - transport mode settings must be exported/imported to/from Valreren.
         * - container booking fields settings must be exported/imported to/from Valreren.
         * - and port definitions must be exported/imported to/from Valreren.
         */
        ValrerenSettings = 10,

        /*
         * The container plan
         */
        ContainerPlan = 12,

        /*
         * Presentational lists etc.
         */
        ContainerLists = 13,

        /*
         * User roles
         */
        UserRoles = 14,

        /*
         * User accounts. Include UserRoles when exporting UserAccounts.
         */
        UserAccounts = 15
    }

    /// <summary>
    /// This is the union of both chunk sets used by the public API; each member mirrors one
    /// BackupChunks or ExportChunks member by value.
    /// </summary>
    [Serializable]
    public enum AllDefinedChunks
    {
        SystemData = 0,
        ContainerLogFiles = 1,
        DebugLogFiles = 2,
        ValrerenSettings = 10,
        AlarmSettings = 11,
        ContainerPlan = 12,
        ContainerLists = 13,
        UserRoles = 14,
        UserAccounts = 15,
    }

    public class JalvaNor
    {
        /// <summary>
        /// Holds the machine of an async backup while it runs, or of an archive loaded by
        /// MountBackupFile. Restore, AvailableChunks and Cancel all read it.
        /// </summary>
        private BackUpMachine m_bum = null;
        /// <summary>
        /// Holds the last exception caught on a background backup or restore thread; nothing in the
        /// class resets it.
        /// </summary>
        private System.Exception m_Exception = null;
        /// <summary>
        /// Passed to each new BackUpMachine, and switches the progress wording between
        /// backup/restore and export/import.
        /// </summary>
        private bool m_ExportImport = false;

        /// <summary>
        /// Keys are Valreren6Apps names as given by ToString(). The same strings serve as reference
        /// folder names in an archive.
        /// </summary>
        private Dictionary<string, string> m_AppFolders;
        /// <summary>
        /// Predefined chunk contents keyed by the int value of their enum member, filled once per
        /// instance by InitializePreDefChunks.
        /// </summary>
        private Dictionary<int, ChunkDefinition> m_PreDefChunks;

        /// <summary>
        /// Uses only the four given folders. Apps not listed here, such as IntelligentReader, get
        /// no folder, so CreateBackup silently skips their file specs.
        /// </summary>
        public JalvaNor(string plsFolder, string dataEngineFolder, string monitorFolder, string valrerenManagerFolder)
        {
            m_AppFolders = new Dictionary<string, string>();
            m_AppFolders.Add(Valreren6Apps.ProcessLogicServer.ToString(), plsFolder);
            m_AppFolders.Add(Valreren6Apps.VALREREN6DataEngine.ToString(), dataEngineFolder);
            m_AppFolders.Add(Valreren6Apps.VALREREN6Monitor.ToString(), monitorFolder);
            m_AppFolders.Add(Valreren6Apps.VALREREN6Manager.ToString(), valrerenManagerFolder);

            InitializePreDefChunks();
        }

        /// <summary>
        /// Looks up every Valreren6Apps member through InstallationFolders and keeps those with a
        /// non-empty path, keyed by the enum name.
        /// </summary>
        public JalvaNor(bool exportImport)
        {
            m_ExportImport = exportImport;
            m_AppFolders = new Dictionary<string, string>();

            Type e = typeof(Valreren6Apps);
            string[] names = Enum.GetNames(e);
            foreach (string name in names)
            {
                object obj = Enum.Parse(e, name);
                if (obj is Valreren6Apps)
                {
                    Valreren6Apps app = (Valreren6Apps)obj;
                    string path = InstallationFolders.GetPath(app);
                    if (path != "") m_AppFolders[name] = InstallationFolders.GetPath(app);
                }
            }

            InitializePreDefChunks();
        }

        /// <summary>
        /// Completion events are forwarded with this object as sender. BackupCompleted can also
        /// come from DoBackupAsync when a backup throws.
        /// </summary>
        private void bum_BackupCompleted(object sender, EventArgs e)
        {
            if (BackupCompleted != null) BackupCompleted(this, e);
        }

        /// <summary>
        /// Turns the machine's start event into a Progress notification reading "Preparing
        /// backup..." or "Preparing export..."; there is no public start event.
        /// </summary>
        private void bum_BackupAboutToStart(object sender, EventArgs e)
        {
            if (Progress != null)
            {
                string what = "backup";
                if (m_ExportImport) what = "export";
                BUProgressEventArgs p = new BUProgressEventArgs("", 0, "Preparing " + what + "...");
                Progress(this, p);
            }
        }

        private void bum_RestoreCompleted(object sender, EventArgs e)
        {
            if (RestoreCompleted != null) RestoreCompleted(this, e);
        }

        private void bum_RestoreAboutToStart(object sender, EventArgs e)
        {
            if (Progress != null)
            {
                string what = "restore";
                if (m_ExportImport) what = "import";
                BUProgressEventArgs p = new BUProgressEventArgs("", 0, "Preparing " + what + "...");
                Progress(this, p);
            }
        }

        /// <summary>
        /// Relays each progress report unchanged, with this object as sender.
        /// </summary>
        private void bum_Progress(object sender, BUProgressEventArgs e)
        {
            if (Progress != null) Progress(this, e);
        }

        /// <summary>
        /// Returns "Unknown" unless m_AppFolders has a "DataEngine" key and its Data\License.xml
        /// can be read. It visits every String element and takes the element's text when its name
        /// attribute is "InstallationName"; if several match, the last one wins. Any load or parse
        /// error is swallowed, keeping whatever value was found so far.
        /// </summary>
        private string GetSiteName()
        {
            string siteName = "Unknown";
            if (m_AppFolders.ContainsKey("DataEngine"))
            {
                string licFile = Path.Combine(m_AppFolders["DataEngine"], @"Data\License.xml");
                if (File.Exists(licFile))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(licFile);
                        XPathNavigator nav = doc.CreateNavigator();
                        while (nav.MoveToFollowing("String", ""))
                        {
                            string v = nav.Value;
                            if (nav.MoveToAttribute("name", "")) 
                            {
                                if (nav.Value == "InstallationName") siteName = v;
                            }
                        }
                    }
                    catch { }
                }
            }
            return siteName;
        }

        /// <summary>
        /// Formats with the da-DK culture, whose short date is day-month-year and long time is
        /// hour-minute-second, then cuts fixed positions. Date characters 0-1 give the day, 3-4 the
        /// month and 6-9 the year; time characters 0-1, 3-4 and 6-7 give hours, minutes and
        /// seconds. So "DD-MM-YYYY" with "hh:mm:ss" becomes "YYYY-MM-DD-hhmmssz". The thread
        /// culture is put back before returning.
        /// </summary>
        private static string GetCurentUTCDateAndTime()
        {
            CultureInfo saveCultureInfo = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("da-DK");

            // YYYY-MM-DD-HHMMSSz
            string s = DateTime.UtcNow.ToShortDateString();
            string year = s.Substring(6, 4);
            string month = s.Substring(3, 2);
            string day = s.Substring(0, 2);

            s = DateTime.UtcNow.ToLongTimeString();
            string hh = s.Substring(0, 2);
            string mm = s.Substring(3, 2);
            string ss = s.Substring(6, 2);

            Thread.CurrentThread.CurrentCulture = saveCultureInfo;
            return year + "-" + month + "-" + day + "-" + hh + mm + ss + "z";
        }

        /// <summary>
        /// Initials are appended in list order, with no separator or de-duplication. For example,
        /// [SystemData, ContainerLogFiles] at a site with no readable licence gives
        /// "Unknown_&lt;stamp&gt;_SL.zip". Export chunks add two letters each, such as "AS".
        /// </summary>
        private string CalcBackupFileName(List<AllDefinedChunks> chunks)
        {
            /*
            *  siteName_datetimestamp_{I}
            *  
            *  siteName = the name of the site e.g. Denmark_I, UK_London etc. 
            *      If siteName is not known, use Unknown.
            *  
            *  datetimestamp = YYYY-MM-DD-HHmmss
            *  
            *  I = D - debug log files
            *      L - container log files
            *      S - operating data
            *      
            *      initial didentifies the contents wen 
            *  
            */
            string chunkInitials = "";
            foreach(AllDefinedChunks c in chunks) chunkInitials += ChunkNameDefinitions.GetChunkInitials(c);
            string siteName = GetSiteName();
            string datetime = GetCurentUTCDateAndTime();
            return siteName + "_" + datetime + "_" + chunkInitials + ".zip";
        }

        /// <summary>
        /// RemoveEventHandlers must later be called with the same machine so that it stops
        /// forwarding into this object.
        /// </summary>
        private void AddEventHandlers(BackUpMachine bum)
        {
            bum.Progress += this.bum_Progress;
            bum.BackupAboutToStart += this.bum_BackupAboutToStart;
            bum.BackupCompleted += this.bum_BackupCompleted;
            bum.RestoreAboutToStart += this.bum_RestoreAboutToStart;
            bum.RestoreCompleted += this.bum_RestoreCompleted;
        }

        private void RemoveEventHandlers(BackUpMachine bum)
        {
            bum.Progress -= this.bum_Progress;
            bum.BackupAboutToStart -= this.bum_BackupAboutToStart;
            bum.BackupCompleted -= this.bum_BackupCompleted;
            bum.RestoreAboutToStart -= this.bum_RestoreAboutToStart;
            bum.RestoreCompleted -= this.bum_RestoreCompleted;
        }

        /// <summary>
        /// Thread entry for an async backup. It stores the machine in m_bum so Cancel can reach it
        /// while it runs.
        /// </summary>
        private void DoBackupAsync(object o)
        {
            m_bum = o as BackUpMachine;
            AddEventHandlers(m_bum);
            try
            {
                m_bum.Backup();
            }
            catch (Exception e)
            {
                // A failure is kept for LastException, and BackupCompleted is still raised so
                // listeners waiting for the end are notified.
                m_Exception = e;
                if (BackupCompleted != null) BackupCompleted(this, new EventArgs());
            }
            // After the run m_bum is cleared, so Cancel and AvailableChunks no longer see a
            // machine.
            RemoveEventHandlers(m_bum);
            m_bum = null;
        }

        /// <summary>
        /// Runs on the caller's thread. Exceptions from Backup propagate to the caller and are not
        /// stored in m_Exception.
        /// </summary>
        private void DoBackupSync(BackUpMachine bum)
        {
            AddEventHandlers(bum);
            bum.Backup();
            RemoveEventHandlers(bum);
        }

        /// <summary>
        /// Thread entry for an async restore of the named chunks from the archive already in m_bum,
        /// which MountBackupFile must have set. A failure is only stored in m_Exception; this catch
        /// raises no completion event. m_bum stays set afterwards.
        /// </summary>
        private void DoRestoreAsync(object o)
        {
            List<string> chunkNames = o as List<string>;
            AddEventHandlers(m_bum);
            try
            {
                m_bum.Restore(chunkNames);
            }
            catch (Exception e)
            {
                m_Exception = e;
            }
            RemoveEventHandlers(m_bum);
        }

        /// <summary>
        /// Does nothing when no archive is mounted. It attaches no handlers, so no Progress or
        /// RestoreCompleted is relayed during a synchronous restore.
        /// </summary>
        private void DoRestoreSync(List<string> chunkNames)
        {
            if (m_bum != null) m_bum.Restore(chunkNames);
        }

        /// <summary>
        /// Builds a fresh machine from the predefined chunks; requested ids with no entry in
        /// m_PreDefChunks are ignored.
        /// </summary>
        private void CreateBackup(List<int> chunks, string zipFileName, bool async)
        {
            BackUpMachine bum = new BackUpMachine(m_ExportImport);
            bum.FullZipFileName = zipFileName;

            foreach (int c in chunks)
            {
                if (m_PreDefChunks.ContainsKey(c))
                {
                    ChunkDefinition chunk = m_PreDefChunks[c];
                    bum.DefineChunk(chunk.ChunkName);
                    foreach (TargetFileSpec spec in chunk.TargetFiles)
                    {
                        bool exists = true;
                        // Each application's folder is registered on the machine once, on first
                        // use. Specs for an app with no known local folder are dropped without
                        // error.
                        Dictionary<string, string> refFolders = bum.GetReferenceFolders();
                        if (!refFolders.ContainsKey(spec.App.ToString()))
                        {
                            if (m_AppFolders.ContainsKey(spec.App.ToString()))
                                bum.DefineReferenceFolder(spec.App.ToString(), m_AppFolders[spec.App.ToString()]);
                            else exists = false;
                        }

                        if (exists)
                        {
                            // Targets name the app's reference folder rather than an absolute
                            // path; the two spec flags are passed on as given.
                            if (spec.Exclude) bum.AddExcludeTarget(chunk.ChunkName, spec.App.ToString(), spec.FilePath, spec.Recursive);
                            else bum.AddIncludeTarget(chunk.ChunkName, spec.App.ToString(), spec.FilePath, spec.Recursive);
                        }
                    }
                }
            }

            // The async path returns at once and runs on a lowest-priority background thread that
            // does not keep the process alive. Completion or failure is reported through
            // BackupCompleted.
            if (async)
            {
                ParameterizedThreadStart thrStart = new ParameterizedThreadStart(DoBackupAsync);
                Thread t = new Thread(thrStart);
                t.IsBackground = true;
                t.Priority = System.Threading.ThreadPriority.Lowest;
                t.Start(bum);
            }
            else
            {
                DoBackupSync(bum);
            }

            bum = null;
        }

        /// <summary>
        /// Fills m_PreDefChunks with one entry per ExportChunks and BackupChunks member. A member
        /// without a case throws ArgumentOutOfRangeException, and Add throws on a repeated key.
        /// Adding an enum member therefore needs a case here, a name in ChunkNameDefinitions and a
        /// value unused by the other enum.
        /// </summary>
        private void InitializePreDefChunks()
        {
            m_PreDefChunks = new Dictionary<int,ChunkDefinition>();

            // Valreren settings
            foreach (ExportChunks c in Enum.GetValues(typeof(ExportChunks)))
            {
                // The name comes from ChunkNameDefinitions and would be empty if the member had no
                // entry there.
                string chunkName = ChunkNameDefinitions.GetChunkUniqueName(c);
                ChunkDefinition chunk = new ChunkDefinition(chunkName);

                switch (c)
                {
                    case ExportChunks.ValrerenSettings:
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\ISystemSettings.xml", false, false));
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\IIOchannel.xml", false, false));
                        
                        // These are the data for the multiple parameters that can be defined
                        // with the "Various" parameters.
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Valreren.Domain.TechnicalServices.ActionsGeneral.VariousParametersDataSetConfig.xml", false, false));

                        // Action system conditions
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Valreren.Domain.TechnicalServices.ActionsGeneral.ConditionsDataSetConfig.xml", false, false));

                        // Action system e-mail notifications
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Valreren.Domain.TechnicalServices.ActionsGeneral.EmailNotificationDataSetConfig.xml", false, false));

                        // Action system e-mail templates
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Valreren.Domain.TechnicalServices.ActionsGeneral.EmailTemplateDataSetConfig.xml", false, false));

                        // Action system actions
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Valreren.Domain.TechnicalServices.ActionsGeneral.ActionsDataSetConfig.xml", false, false));

                        // CSV Reader Import Format Files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\CsvReaderFormat.xml", false, false));

                        // Web Service settings
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\WebServiceConfig.txt", false, false));

                        // Email list settings
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\MasterGroups.txt", false, false));

                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    case ExportChunks.AlarmSettings:
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\AlarmPrioritiesAndCategories.xml", false, false));

                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    case ExportChunks.ContainerPlan:
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\ContainerPlan.xml", false, false));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                             @"Data\FileServerFiles\OpenLocations.txt", false, false));

                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    // The Layout and List folders are taken by wildcard, so their files need no
                    // listing here.
                    case ExportChunks.ContainerLists:
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\Layout\*.*", false, false));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\List\*.*", false, false));

                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    case ExportChunks.UserRoles:
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\UserRoles.xml", false, false));
                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    // UserRoles.xml is repeated here so that an account export carries the roles
                    // the accounts refer to.
                    case ExportChunks.UserAccounts:
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\UserRoles.xml", false, false));
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\UserAccounts.xml", false, false));
                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Backup chunks follow the same pattern; their keys 0 to 2 do not collide with the
            // export keys 10 to 15.
            foreach (BackupChunks c in Enum.GetValues(typeof(BackupChunks)))
            {
                string chunkName = ChunkNameDefinitions.GetChunkUniqueName(c);
                ChunkDefinition chunk = new ChunkDefinition(chunkName);

                switch (c)
                {
                    case BackupChunks.SystemData:
                        // Valreren installation settings etc.
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\*.*", true, false));

                        // The upper stowage accommodation data binary file (<license key>.bin).
                        // The <license key> is uncertain, so the informaion has to be extracted
                        // in another way.
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\*.bin", true, true));
                        
                        // Message log files (00-00-00.log, 00-00-01.log ... 00-00-59.log)
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Logfiles\*.*", false, true));

                        // CSV import log files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\LoadDataImportLogs\*.*", false, true));

                        // Process logic server station information and monitoring
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                            @"MasterFinderStats.xml", false, false));

                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    case BackupChunks.ContainerLogFiles:
                        // Valreren container log files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\Logfiles\*.*", false, false));

                        // Intelligent reader log files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.IntelligentReader,
                            @"*.*", true, false));
                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    case BackupChunks.DebugLogFiles:
                        // Pls terminal log files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"TerminalLogFiles\*.log", false, false));

                        // S02 log files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                            @"*.txt", true, false));

                        // Valreren license
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\License.xml", false, false));

                        // Valreren server log files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"*.log", false, false));

                        // Valreren server error dictionary
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"Dictionary.xml", false, false));

                        // The error files "Errors.txt", "4_Days_Errors.txt" etc.
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"Errors.txt", false, false));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"?_Days_Errors.txt", true, false));

                        // The unpleasant events file "UnpleasentEvents.txt", "5_Days_UnpleasentEvents.txt" etc.
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"UnpleasentEvents.txt", false, false));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"?_Days_UnpleasentEvents.txt", true, false));

                        // Valreren server datebase files
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6Monitor,
                                @"-0-*.*", false, false));

                        // CSV import log files and zip archives (comming from pre 7.3.3 versions
                        // where import data file backup zip archives were stored here.
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.VALREREN6DataEngine,
                            @"Data\FileServerFiles\LoadDataImportLogs\*.*", false, false));

                        // Intelligent reader communication server
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                            @"ServerCom.txt", false, true));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                            @"?_Days_ServerCom.txt", false, true));

                        // Valreren server scheduler
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                                @"Scheduler*.txt", false, true));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                            @"?_Days_Scheduler*.txt", false, true));

                        // Intelligent reader email notification hander events log file 
                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                                @"MasterGroup*.txt", false, true));

                        chunk.TargetFiles.Add(new TargetFileSpec(Valreren6Apps.ProcessLogicServer,
                            @"?_Days_MasterGroup*.txt", false, true));
                        m_PreDefChunks.Add((int)c, chunk);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Synchronous backup that returns the full path of the archive named by CalcBackupFileName
        /// under targetFolder.
        /// </summary>
        public string CreateBackup(List<AllDefinedChunks> chunks, string targetFolder)
        {
            string zipFileName = Path.Combine(targetFolder, CalcBackupFileName(chunks));
            List<int> cs = new List<int>();
            foreach (AllDefinedChunks dc in chunks) cs.Add((int)dc);
            CreateBackup(cs, zipFileName, false);
            return zipFileName;
        }

        /// <summary>
        /// Returns the path immediately, before the archive is complete. The end is signalled by
        /// BackupCompleted, and a failure is then found in LastException.
        /// </summary>
        public string CreateBackupAsync(List<AllDefinedChunks> chunks, string targetFolder)
        {
            string zipFileName = Path.Combine(targetFolder, CalcBackupFileName(chunks));
            List<int> cs = new List<int>();
            foreach (AllDefinedChunks dc in chunks) cs.Add((int)dc);
            CreateBackup(cs, zipFileName, true);
            return zipFileName;
        }

        /// <summary>
        /// Loads an archive into m_bum and points each reference folder of its SystemData chunk at
        /// the local folder of the same app. Folders with no local match are collected and reported
        /// together. For example, missing A and B give: Could not determine installation folder(s)
        /// for "A" and "B". m_bum stays set even when this throws.
        /// </summary>
        public void MountBackupFile(string zipFileName)
        {
            m_bum = BackUpMachine.ReadBackup(zipFileName);

            Dictionary<string, string> refFolders = m_bum.GetReferenceFoldersForChunk(ChunkNameDefinitions.GetChunkUniqueName(BackupChunks.SystemData));
            List<string> missingFolders = new List<string>();
            foreach (string key in refFolders.Keys)
            {
                if (m_AppFolders.ContainsKey(key)) m_bum.AlterReferenceFolder(key, m_AppFolders[key]);
                else missingFolders.Add(key);
            }

            if (missingFolders.Count > 0)
            {
                string names = "";
                for (int i = 0; i < missingFolders.Count; i++)
                {
                    names += "\"" + missingFolders[i] + "\"";
                    if (i + 1 < missingFolders.Count) names += " and ";
                }
                throw new BackupException("Could not determine installation folder(s) for " + names + ".");
            }
               
        }

        /// <summary>
        /// Converts AvailableChunks to enum values; names unknown to ChunkNameDefinitions are
        /// dropped.
        /// </summary>
        public List<AllDefinedChunks> GetAvailableChunks()
        {
            List<string> chunkNames = AvailableChunks;
            List<AllDefinedChunks> chunks = new List<AllDefinedChunks>();
            foreach (string name in chunkNames)
            {
                AllDefinedChunks chunk;
                if (ChunkNameDefinitions.GetChunkEnumValue(name, out chunk)) chunks.Add(chunk);
            }
            return chunks;
        
        
        }
        /// <summary>
        /// Lists chunk names in the mounted archive whose every reference folder has a local folder
        /// in m_AppFolders. A chunk with no reference folders passes. The list is empty when
        /// nothing is mounted.
        /// </summary>
        public List<string> AvailableChunks
        {
            get
            {
                List<string> chunks;
                if (m_bum != null) chunks = m_bum.GetChunks();
                else chunks = new List<string>();

                List<string> ret = new List<string>();
                foreach (string ch in chunks)
                {
                    bool match = true;
                    List<string> refFolders = new List<string>(m_bum.GetReferenceFoldersForChunk(ch).Keys);
                    foreach (string k in refFolders)
                    {
                        if (!m_AppFolders.ContainsKey(k)) match = false;
                    }

                    if (match) ret.Add(ch);
                }
                return ret;
            }
        }

        /// <summary>
        /// Needs MountBackupFile first; otherwise nothing happens.
        /// </summary>
        public void Restore(List<string> chunkNames)
        {
            DoRestoreSync(chunkNames);
        }

        /// <summary>
        /// Starts a background restore and returns at once; m_bum must already hold a mounted
        /// archive.
        /// </summary>
        public void RestoreAsync(List<string> chunkNames)
        {
            ParameterizedThreadStart thrStart = new ParameterizedThreadStart(DoRestoreAsync);
            Thread t = new Thread(thrStart);
            t.IsBackground = true;
            t.Priority = System.Threading.ThreadPriority.Lowest;
            t.Start(chunkNames);
        }

        /// <summary>
        /// Only failures on the async paths land here, and the value persists across later runs.
        /// </summary>
        public Exception LastException
        {
            get { return m_Exception; }
        }

        /// <summary>
        /// Reaches only a machine held in m_bum: a running async backup or a mounted archive.
        /// </summary>
        public void Cancel(string cancelReason)
        {
            if (m_bum != null) m_bum.Cancel(cancelReason);
        }

        /// <summary>
        /// On async runs this is raised from the worker thread.
        /// </summary>
        public event EventHandler<BUProgressEventArgs> Progress;
        /// <summary>
        /// Also raised by DoBackupAsync when the backup throws.
        /// </summary>
        public event EventHandler BackupCompleted;
        public event EventHandler RestoreCompleted;
    }

    /// <summary>
    /// Pairs a chunk's archive name with the file specs it covers. InitializePreDefChunks fills
    /// TargetFiles after construction, and CreateBackup reads both properties.
    /// </summary>
    class ChunkDefinition
    {
        public ChunkDefinition(string chunkName)
        {
            ChunkName = chunkName;
            TargetFiles = new List<TargetFileSpec>();
        }

        public string ChunkName { get; set; }
        public List<TargetFileSpec> TargetFiles { get; set; }
    }
}
