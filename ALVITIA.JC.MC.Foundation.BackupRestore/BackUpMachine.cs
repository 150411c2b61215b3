/*
 * Builds zip backups of file sets grouped into named chunks, where each file spec is tied to a
 * named reference folder, and restores files from them. Callers define chunks and reference
 * folders, add include and exclude targets, set FullZipFileName, and then call Backup. Backup
 * copies the selected files into a private temp folder, binary-serializes the whole object beside
 * them, zips that folder and moves the archive to the destination. ReadBackup recovers the
 * serialized object from an archive, and Restore on it extracts each recorded file to its absolute
 * path. Progress and start/complete events are raised throughout, Cancel sets a flag that is
 * checked along the way, and Dispose removes the temp folder.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using ALVITIA.VALREREN6.Install;
using Ionic.Zip;
#endregion

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    /// <summary>
    /// The whole instance, including chunks, references, paths and counters, is written into each
    /// archive with BinaryFormatter, so these fields form part of the archive content. The event
    /// delegates are marked non-serialized so that handlers are not stored.
    /// </summary>
    [Serializable]
    public class BackUpMachine : IDisposable
    {
        #region types

        /// <summary>
        /// Name of the temp subfolder that holds the serialized object. The whole temp folder is
        /// zipped, so this is also the archive folder where ReadBackup finds that file.
        /// </summary>
        private const string SerializeFolder = "BackUpInfo";

        /// <summary>
        /// Temp subfolder, and archive folder, under which copied files are stored as
        /// &lt;ReferenceName&gt;/&lt;relative path&gt;.
        /// </summary>
        private const string FileFolder = "BackupFiles";


        /// <summary>
        /// Chunks keyed by chunk name; DefineChunk rejects a name that is already present.
        /// </summary>
        readonly Dictionary<string, Chunk> m_Chunks;

        /// <summary>
        /// Folder references keyed by reference name; their paths can later be changed by
        /// AlterReferenceFolder.
        /// </summary>
        readonly Dictionary<string, FolderReference> m_References;
        #endregion

        #region data

        string m_BackupDestinationFolder = "";
        string m_BackupDestinationFile = "";

        /// <summary>
        /// Set by SetTempDir, either to a fresh random folder for a backup or to ReadBackup's
        /// extraction folder; Dispose deletes it recursively.
        /// </summary>
        string m_TempFolder = "";
        string m_TempSerializeFolder = "";
        string m_TempFilesFolder = "";

        /// <summary>
        /// Progress denominator: 2 × files + 1 during a backup, and the number of files during a
        /// restore.
        /// </summary>
        int m_TotalSteps = 0;
        int m_TotalFiles = 0;
        int m_FilesProcessed = 0;
        int m_FilesZipped = 0;

        bool m_UnitTestFlag = false;

        /// <summary>
        /// Set by Cancel. ProcessFile and RestoreFile throw when it is set, and zip_SaveProgress
        /// asks the zip library to stop.
        /// </summary>
        bool m_CancelFlag = false;

        string m_CancelReason = "";

        /// <summary>
        /// Only switches the progress texts from backup/restore wording to export/import wording.
        /// </summary>
        bool m_ExportImport = false;

        bool m_Disposed = false;
        #endregion

        #region events

        [NonSerialized]
        EventHandler BackupAboutToStart_;

        [NonSerialized]
        EventHandler BackupCompleted_;

        [NonSerialized]
        EventHandler RestoreAboutToStart_;

        [NonSerialized]
        EventHandler RestoreCompleted_;

        [NonSerialized]
        EventHandler<BUProgressEventArgs> Progress_;
        #endregion

        #region constructor & destructor

        public BackUpMachine(bool exportImport)
        {
            m_Chunks = new Dictionary<string, Chunk>();
            m_References = new Dictionary<string, FolderReference>();
            m_BackupDestinationFile = "";
            m_ExportImport = exportImport;
        }

        /// <summary>
        /// The finalizer falls back to Dispose so the temp folder is removed even if the caller
        /// never disposes.
        /// </summary>
        ~BackUpMachine()
        {
            Dispose();
        }

        /// <summary>
        /// The flag limits the delete to one attempt. Any failure is swallowed, including a temp
        /// folder that was never set because no backup or read took place.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
                try
                {
                    Directory.Delete(m_TempFolder, true);
                }
                catch { }
            }
        }

        #endregion

        #region helpers

        /// <summary>
        /// Derives both subfolder paths from the root so all three stay consistent; it creates
        /// nothing on disk.
        /// </summary>
        void SetTempDir(string TempDir)
        {
            m_TempFolder = TempDir;
            m_TempSerializeFolder = Path.Combine(TempDir, SerializeFolder);
            m_TempFilesFolder = Path.Combine(TempDir, FileFolder);
        }

        /// <summary>
        /// Probes write access by creating a file and a subfolder with fixed names inside the
        /// folder, then removing both; it returns false on any exception. A missing folder is
        /// created for the test and deleted again afterwards. The non-recursive delete succeeds
        /// because the probes are removed first.
        /// </summary>
        static bool CheckWriteAccessToFolder(string folderName)
        {
            bool Rslt = false;
            string rndFileName = "";
            string rndFolderName = "";
            bool junk = false;
            try
            {
                //check the user is allowed to write to the filename
                rndFileName = Path.Combine(folderName, "fadefd.saasdf");
                rndFolderName = Path.Combine(folderName, "hsjssafds");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                    junk = true;
                }
                using (Stream S = File.Create(rndFileName))
                {
                    S.Close();
                }
                Directory.CreateDirectory(rndFolderName);
                Rslt = true;
            }
            catch (Exception) { }
            finally
            {
                //cleanup
                if ((rndFileName != "") && File.Exists(rndFileName)) File.Delete(rndFileName);
                if ((rndFolderName != "") && Directory.Exists(rndFolderName)) Directory.Delete(rndFolderName);
                if (junk) Directory.Delete(folderName);
            }
            return Rslt;
        }
        /// <summary>
        /// checks backup we are about to create:
        /// our destination is a valid location to create the backupfile
        /// we can write to the backupfile
        /// </summary>
        void CheckDestination()
        {
            // An unset destination combines two empty strings into "", which is not rooted, so
            // this check also catches a missing FullZipFileName.
            if (!Path.IsPathRooted(FullZipFileName)) throw new BackupException("Illegal backup destination (maybe not set at all?) : " + FullZipFileName);
            if (!CheckWriteAccessToFolder(m_BackupDestinationFolder)) throw new BackupException("Could not create back up file: \"" + FullZipFileName + "\"");
            if (File.Exists(FullZipFileName))
            {
                FileInfo fi = new FileInfo(FullZipFileName);
                // A read-only existing archive is rejected up front because Zip deletes the old
                // file before moving the new one in.
                if (fi.IsReadOnly) throw new BackupException("Back up file already exists on target drive (read-only): \"" + FullZipFileName + "\"");
            }
        }

        /// <summary>
        /// checks if there's sufficient space on the target device to hold the file (+ overwritten portion, if any)
        /// </summary>
        /// <param name="nameOfFileToCopy">the name of the file to be copied (finished zip file)</param>
        /// <param name="destinationFolder">the folder to copy to</param>
        /// <param name="errorText">description of the shortage, if any</param>
        /// <returns>true if sufficient space is available</returns>
        bool CheckDestinationSpace(string nameOfFileToCopy, string destinationFolder, out string errorText)
        {
            bool isSufficient = false;
            FileInfo fi = new FileInfo(nameOfFileToCopy);
            // Starts from the new file's size. A same-named file already in the destination folder
            // will be replaced, so its size is subtracted: a 100-byte file replacing a 40-byte one
            // needs 60 bytes free.
            long requiredSpace = fi.Length;

            long availableSPace = 0;

            errorText = "";

            //subtract size of werwrittern file                       
            string destinationFile = Path.Combine(destinationFolder, Path.GetFileName(nameOfFileToCopy));
            if (File.Exists(destinationFile))
            {
                fi = new FileInfo(destinationFile);
                requiredSpace -= fi.Length;
            }

            // check destination space; a network share (UNC path) has no drive to ask, so its
            // space is not checked and a shortage fails the move instead
            if (m_UnitTestFlag)
                availableSPace = 27;
            else if (destinationFolder.StartsWith(@"\\"))
                availableSPace = long.MaxValue;
            else
                availableSPace = new DriveInfo(destinationFolder).AvailableFreeSpace;

            isSufficient = availableSPace >= requiredSpace;

            if (!isSufficient) errorText = "Insufficient space on target drive (" + PathExtensions.GetDrive(destinationFolder) + "). Required: " + requiredSpace + "   Available: " + availableSPace;

            return isSufficient;
        }

        void PrepareBackupTempFolder()
        {
            // Each backup gets its own random folder under the system temp path, with the files
            // and serialize subfolders created inside it.
            SetTempDir(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            Directory.CreateDirectory(m_TempFolder);
            Directory.CreateDirectory(m_TempFilesFolder);
            Directory.CreateDirectory(m_TempSerializeFolder);
        }

        /// <summary>
        /// Writes this instance into the serialize temp folder. It must run after BackupChunks so
        /// the counters and file targets are current, and before Zip so the file ends up in the
        /// archive. The simple assembly style stores assembly names without version details.
        /// </summary>
        void SerializeMe()
        {
            // serialize me away
            using (FileStream fs = new FileStream(Path.Combine(m_TempSerializeFolder, "BackUpMachine.bin"), FileMode.Create))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.AssemblyFormat = FormatterAssemblyStyle.Simple;
                bf.Serialize(fs, this);
                fs.Flush();
            }
        }

        /// <summary>
        /// Copies one file to FileFolder/&lt;ReferenceName&gt;/&lt;relative path&gt; inside the
        /// temp folder, creating missing subfolders and overwriting any earlier copy.
        /// </summary>
        void ProcessFile(FileTarget ft)
        {
            if (m_CancelFlag) throw new BackupException(m_CancelReason);

            // fire report
            if (Progress_ != null)
            {
                string opString = "Backing up files...";
                if (m_ExportImport)
                    opString = "Exporting files...";
                // Progress is computed before the increment. With 10 files (21 steps), the fifth
                // file reports 4 × 100 / 21 = 19 percent.
                int progress = (m_FilesProcessed * 100) / m_TotalSteps;
                BUProgressEventArgs pea = new BUProgressEventArgs(ft.FileNameAbsolute, progress, opString);
                Progress_(this, pea);
            }

            // copy the file and keep it's path intact
            string newTarget = Path.Combine(m_TempFilesFolder, ft.Reference.ReferenceName);
            string pathAndFile = Path.Combine(newTarget, ft.FileNameRelative);
            string targetDirectory = Path.GetDirectoryName(pathAndFile);
            if (targetDirectory != "" && !Directory.Exists(targetDirectory)) Directory.CreateDirectory(targetDirectory);
            File.Copy(ft.FileNameAbsolute, pathAndFile, true);
            m_FilesProcessed++;
        }



        /// <summary>
        /// Resets the counters and has each chunk compute its file targets. It then copies each
        /// distinct absolute path once, even when several chunks select it; the first target seen
        /// for a path is kept.
        /// </summary>
        void BackupChunks(IEnumerable<Chunk> chunks)
        {
            // count how many chunks we have...
            m_TotalSteps = 0;
            m_TotalFiles = 0;
            m_FilesProcessed = 0;
            m_FilesZipped = 0;

            Dictionary<string, FileTarget> filesProcessed = new Dictionary<string, FileTarget>();

            foreach (Chunk c in chunks)
            {
                c.CalcFileTargets();

                foreach (FileTarget ft in c.FilesToProcess)
                {
                    if (!filesProcessed.Keys.Contains(ft.FileNameAbsolute)) filesProcessed[ft.FileNameAbsolute] = ft;
                }
            }

            m_TotalFiles = filesProcessed.Count;
            // With 10 files this gives 21 steps. ProcessFile counts through the first 10, and
            // zip_SaveProgress continues counting from 10.
            m_TotalSteps = (2 * m_TotalFiles) + 1;

            // duplicate entries are weeded out...
            foreach (FileTarget ft in filesProcessed.Values)
            {
                ProcessFile(ft);
            }
        }

        /// <summary>
        /// Zips the whole temp folder, including the serialized object, into a randomly named file
        /// in the system temp path. It then checks that the destination has room and replaces any
        /// existing archive with the new file.
        /// </summary>
        void Zip()
        {
            CheckWriteAccessToFolder(Path.GetDirectoryName(FullZipFileName));

            // zip to temp file - add some unique id for next step
            string tempfileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (ZipFile zip = new ZipFile(tempfileName))
            {
                zip.AlternateEncoding = System.Text.Encoding.Unicode;
                zip.UseZip64WhenSaving = Zip64Option.AsNecessary; // allow large files
                zip.AddDirectory(m_TempFolder);
                // The handler is attached only for the duration of Save, so zipping progress and
                // cancellation pass through zip_SaveProgress.
                zip.SaveProgress += new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);
                zip.Save(); //zip stuff - lots of state here...
                zip.SaveProgress -= new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);
            }
            string errTxt;
            bool CanCopy = CheckDestinationSpace(tempfileName, Path.GetDirectoryName(this.FullZipFileName), out errTxt);
            if (!CanCopy)
            {
                File.Delete(tempfileName);
                throw new BackupException(errTxt);
            }
            //move zip file to destination
            if (!Directory.Exists(Path.GetDirectoryName(FullZipFileName))) Directory.CreateDirectory(Path.GetDirectoryName(FullZipFileName));
            // File.Move fails when the target exists, so the old archive is deleted first; a
            // read-only old archive was already rejected by CheckDestination.
            if (File.Exists(FullZipFileName)) File.Delete(FullZipFileName);
            File.Move(tempfileName, FullZipFileName); // move (actually rename) is much faster than copy (for a 100MB file: Move=0.05sec-Copy=19.2sec) unless copy to another drive or on a network, of course

            // remove temp file
            File.Delete(tempfileName);
        }

        /// <summary>
        /// Skips events for directory entries, whose names end in '/'. The count continues from the
        /// copy phase: with 10 files, after 3 counted events progress is (10 + 3) × 100 / 21 = 61
        /// percent.
        /// </summary>
        void zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            if (m_CancelFlag) e.Cancel = true; // try to stop zipping...
            if (Progress_ != null && e.CurrentEntry != null)
            {
                if (e.CurrentEntry.FileName.EndsWith("/")) return; //ignore directory names
                m_FilesZipped++;
                int progress = ((m_TotalFiles + m_FilesZipped) * 100) / m_TotalSteps;
                BUProgressEventArgs pea = new BUProgressEventArgs(e.CurrentEntry.FileName, progress, "Zipping files...");
                Progress_(this, pea);
            }
        }

        /// <summary>
        /// Runs the backup phases in a fixed order. The completed event fires only if every phase
        /// succeeds, because nothing here catches or wraps failures. The temp folder remains until
        /// Dispose.
        /// </summary>
        void Backup(IEnumerable<Chunk> chunkList)
        {
            if (BackupAboutToStart_ != null) BackupAboutToStart_(this, new EventArgs());

            CheckDestination();

            PrepareBackupTempFolder();

            BackupChunks(chunkList);

            SerializeMe();

            Zip();

            if (BackupCompleted_ != null) BackupCompleted_(this, new EventArgs());
        }

        /// <summary>
        /// Extracts one file from the already opened archive into the temp folder, then moves it to
        /// the target's absolute path.
        /// </summary>
        void RestoreFile(FileTarget ft, ZipFile zip)
        {
            if (m_CancelFlag) throw new BackupException(m_CancelReason);

            string fullZipFile = Path.Combine(FileFolder, Path.Combine(ft.Reference.ReferenceName, ft.FileNameRelative));
            string restoreFolder = Path.GetDirectoryName(ft.FileNameAbsolute);
            string restoreFile = ft.FileNameAbsolute;
            string unpackedFile = Path.Combine(m_TempFolder, fullZipFile);
            m_FilesProcessed++;
            // fire report
            if (Progress_ != null)
            {
                string opString = "Restoring file";
                if (m_ExportImport)
                    opString = "Importing file";
                // The counter is incremented before progress is computed here, so the last of n
                // files reports 100 percent.
                int progress = (m_FilesProcessed * 100) / m_TotalSteps;
                BUProgressEventArgs pea = new BUProgressEventArgs(unpackedFile, progress, opString);
                Progress_(this, pea);
            }

            // Zip entry names use forward slashes, so the Windows-style path is converted before
            // comparing. Extraction keeps the entry's folders, which places the file exactly at
            // unpackedFile.
            fullZipFile = fullZipFile.Replace("\\", "/");
            foreach (ZipEntry e in zip)
            {
                if (e.FileName == fullZipFile) e.Extract(m_TempFolder, ExtractExistingFileAction.OverwriteSilently);
            }

            // restore destination folder if it doesn't exist
            if (!Directory.Exists(restoreFolder)) Directory.CreateDirectory(restoreFolder);
            // existing target files are replaced, except those inside the VALREREN2 folder
            bool replaceExisting = !restoreFile.StartsWith(InstallationFolders.GetPath(Valreren6Apps.VALREREN2));
            // When a file under that folder already exists, the extracted copy stays in the temp
            // folder and is removed with it on Dispose.
            if (File.Exists(restoreFile))
            {
                if (replaceExisting)
                {
                    File.Delete(restoreFile);
                    File.Move(unpackedFile, restoreFile);
                }
            }
            else
            {
                File.Move(unpackedFile, restoreFile);
            }
        }

        /// <summary>
        /// Adjusts paths first, then gathers each distinct file target and destination folder.
        /// Every destination folder is checked for write access before any file is written, so one
        /// inaccessible folder aborts the restore.
        /// </summary>
        void RestoreChunks(IEnumerable<Chunk> chunkList)
        {
            AdjustReferncePaths(chunkList);
            List<FileTarget> filesWanted = new List<FileTarget>();
            List<FolderReference> destinations = new List<FolderReference>();

            foreach (Chunk chk in chunkList)
            {
                foreach (FileTarget ft in chk.FilesToProcess)
                {
                    if (!filesWanted.Contains(ft)) filesWanted.Add(ft);
                    if (!destinations.Contains(ft.Reference)) destinations.Add(ft.Reference);
                }
            }

            foreach (FolderReference fr in destinations)
            {
                if (!CheckWriteAccessToFolder(fr.ReferencePath))
                    throw new BackupException("Destination path \"" + fr.ReferencePath + "\" cannot be accessed and/or be written to");
            }

            m_FilesProcessed = 0;
            m_TotalFiles = filesWanted.Count;
            m_TotalSteps = m_TotalFiles;

            // The archive is opened once and shared by every RestoreFile call.
            using (ZipFile zf = ZipFile.Read(FullZipFileName))
            {
                foreach (FileTarget ft in filesWanted)
                {
                    RestoreFile(ft, zf);
                }
            }

        }

        /// <summary>
        /// Rewrites each file spec's reference path in place to suit the current operating system's
        /// Program Files folder.
        /// </summary>
        private void AdjustReferncePaths(IEnumerable<Chunk> chunkList)
        {
            //if we are restoring a 32 bit file, adjust to 64 bit if need be
            foreach (Chunk chk in chunkList)
            {
                foreach (FileSpec fs in chk.FileSpecs)
                {
                    fs.Reference.ReferencePath = AdjustProgramFilesFolder(fs.Reference.ReferencePath);
                }
            }
        }
        /// <summary>
        /// On a 64-bit system, "C:\Program Files\App" becomes "C:\Program Files (x86)\App". A path
        /// already under Program Files (x86) is left unchanged, because the trailing backslash
        /// keeps "\Program Files\" from matching it.
        /// </summary>
        private string AdjustProgramFilesFolder(string p)
        {

            string tmp = p;
            if (Environment.Is64BitOperatingSystem)
                tmp = p.Replace(@"\Program Files\", @"\Program Files (x86)\");
            else
                tmp = p.Replace(@"\Program Files (x86)\", @"\Program Files\");
            return tmp;
        }

        /// <summary>
        /// Unlike backup, the completed event fires in a finally block, so listeners are told the
        /// restore ended even when it throws or is cancelled.
        /// </summary>
        void Restore(IEnumerable<Chunk> chunkList)
        {
            if (RestoreAboutToStart_ != null) RestoreAboutToStart_(this, new EventArgs());
            try
            {
                RestoreChunks(chunkList);
            }
            finally
            {
                if (RestoreCompleted_ != null) RestoreCompleted_(this, new EventArgs());
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Both names must already be defined. For an absolute path, the reference folder is
        /// subtracted to give a relative folder; a relative path is used as given. The last path
        /// part is taken as the file mask and validated. The new FileSpec receives the chunk and
        /// reference in its constructor; nothing is stored here.
        /// </summary>
        void AddTarget(string chunkName, string referenceName, string filePathAndMask, bool recursive, bool Exclude)
        {
            if (!m_Chunks.ContainsKey(chunkName)) throw new BackupException("Undefined chunk name \"" + chunkName + "\"");
            if (!m_References.ContainsKey(referenceName)) throw new BackupException("Undefined reference name \"" + referenceName + "\"");

            string targetPath;
            if (PathExtensions.IsAbsolute(filePathAndMask)) targetPath = Path.GetDirectoryName(filePathAndMask.SubtractPath(m_References[referenceName].ReferencePath));
            else if (PathExtensions.IsPathRelative(filePathAndMask)) targetPath = Path.GetDirectoryName(filePathAndMask);
            else throw new BackupException("Illegal file path specified");

            string fileName = Path.GetFileName(filePathAndMask);
            if (!fileName.FileMaskValid()) throw new BackupException("Invalid file mask: \"" + fileName + "\"");

            new FileSpec(m_Chunks[chunkName], m_References[referenceName], targetPath, fileName, recursive, Exclude);
        }

        /// <summary>
        /// Only sets state. The running operation throws BackupException with this reason at its
        /// next file, or the zip library is asked to stop.
        /// </summary>
        public void Cancel(string cancelReason)
        {
            m_CancelReason = cancelReason;
            m_CancelFlag = true;
        }

        /// <summary>
        /// Stored as separate folder and file parts, which the getter rejoins.
        /// </summary>
        public string FullZipFileName
        {
            get
            {
                return Path.Combine(m_BackupDestinationFolder, m_BackupDestinationFile);
            }
            set
            {
                if (PathExtensions.ContainsWildCards(value)) throw new BackupException("Wildcards in destination path");
                try
                {
                    // GetFullPath resolves a relative name against the current directory, so the
                    // stored folder is rooted. Any failure is rewrapped as BackupException.
                    string FullPath = Path.GetFullPath(value);
                    m_BackupDestinationFolder = Path.GetDirectoryName(FullPath);
                    m_BackupDestinationFile = Path.GetFileName(FullPath);
                }
                catch (Exception e)
                {
                    throw new BackupException("Illegal destination file", e);
                }
            }
        }

        public void DefineChunk(string chunkName)
        {
            if (!m_Chunks.ContainsKey(chunkName)) m_Chunks.Add(chunkName, new Chunk(chunkName));
            else throw new BackupException("Chunk name \"" + chunkName + "\" already defined.");
        }


        public void DefineReferenceFolder(string referenceName, string folderPath)
        {
            // Trailing backslashes are removed, so "C:\Data\" is stored as "C:\Data".
            if (folderPath.EndsWith("\\")) folderPath = folderPath.TrimEnd(new char[] { '\\' });

            if (!m_References.ContainsKey(referenceName))
            {
                try
                {
                    // This exception is thrown inside the try, so it reaches the caller rewrapped
                    // as "Illegal path".
                    if (!PathExtensions.IsAbsolute(folderPath)) throw new BackupException("Path must be properly rooted. (Was: \"" + folderPath + "\")");
                    m_References.Add(referenceName, new FolderReference(referenceName, folderPath));
                }
                catch (Exception e)
                {
                    throw new BackupException("Illegal path", e);
                }
            }
            else throw new BackupException("Reference name \"" + referenceName + "\" already defined.");
        }

        public void AddIncludeTarget(string chunkName, string referenceName, string filePathAndMask, bool recursive)
        {
            AddTarget(chunkName, referenceName, filePathAndMask, recursive, false);
        }

        public void AddExcludeTarget(string chunkName, string referenceName, string filePathAndMask, bool recursive)
        {
            AddTarget(chunkName, referenceName, filePathAndMask, recursive, true);
        }

        /// <summary>
        /// Backs up every defined chunk into one archive.
        /// </summary>
        public void Backup()
        {
            List<string> chunkList = new List<string>();
            foreach (Chunk c in m_Chunks.Values) chunkList.Add(c.ChunkName);
            Backup(chunkList);
        }

        public void Backup(string chunkName)
        {
            List<string> chunkList = new List<string>();
            chunkList.Add(chunkName);
            Backup(chunkList);
        }

        /// <summary>
        /// All names are resolved before any work starts, so one unknown name aborts the whole
        /// backup.
        /// </summary>
        public void Backup(List<string> chunkList)
        {
            List<Chunk> chunksToBackup = new List<Chunk>();
            foreach (string chunkName in chunkList)
            {
                if (m_Chunks.ContainsKey(chunkName)) chunksToBackup.Add(m_Chunks[chunkName]);
                else throw new BackupException("Specified chunk does not exist: " + chunkName);
            }

            Backup(chunksToBackup);
        }

        /// <summary>
        /// Extracts each entry whose name contains the serialized file name into a new temp folder,
        /// keeping entry folders, so the file lands at &lt;tmp&gt;/BackUpInfo/BackUpMachine.bin
        /// where it is opened. The loaded object is pointed at the given archive and uses this
        /// folder for restore extraction and cleanup. Null is returned when the data is not a
        /// BackUpMachine.
        /// </summary>
        public static BackUpMachine ReadBackup(string BackupFileName)
        {
            BackUpMachine bum = null;
            if (!File.Exists(BackupFileName)) throw new BackupException("Back up file: \"" + BackupFileName + "\" could not be found");

            // unpack, read serializer and deserialize
            string tmp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tmp);
            using (ZipFile zip = ZipFile.Read(BackupFileName))
            {
                foreach (ZipEntry ze in zip)
                {
                    if (ze.FileName.Contains("BackUpMachine.bin")) ze.Extract(tmp);
                }
            }

            using (FileStream fs = new FileStream(Path.Combine(tmp, SerializeFolder, "BackUpMachine.bin"), FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                // A custom binder decides how the stored type names are mapped to types on load.
                bf.Binder = new BackUpMachineBinder();
                bum = bf.Deserialize(fs) as BackUpMachine;
                fs.Flush();
            }


            if (bum != null)
            {
                bum.FullZipFileName = BackupFileName;
                bum.SetTempDir(tmp);
            }

            return bum;
        }

        public List<string> GetChunks()
        {
            return new List<string>(m_Chunks.Keys);
        }

        /// <summary>
        /// An unknown chunk name yields an empty dictionary rather than an error; each reference
        /// name appears once, with the path from the first spec that uses it.
        /// </summary>
        public Dictionary<string, string> GetReferenceFoldersForChunk(string chunkName)
        {
            Dictionary<string, string> refs = new Dictionary<string, string>();
            Chunk c = null;
            if (m_Chunks.ContainsKey(chunkName)) c = m_Chunks[chunkName];
            if (c != null)
            {
                foreach (FileSpec spec in c.FileSpecs)
                {
                    if (!refs.ContainsKey(spec.Reference.ReferenceName)) refs[spec.Reference.ReferenceName] = spec.Reference.ReferencePath;
                }
            }
            return refs;
        }

        public Dictionary<string, string> GetReferenceFolders()
        {
            Dictionary<string, string> refs = new Dictionary<string, string>();
            foreach (FolderReference fr in m_References.Values) { refs[fr.ReferenceName] = fr.ReferencePath; }
            return refs;
        }

        /// <summary>
        /// Lets a caller redirect a reference before Restore. Unknown names are ignored, and the
        /// new path is neither validated nor trimmed, unlike in DefineReferenceFolder.
        /// </summary>
        public void AlterReferenceFolder(string referenceName, string newFolderPath)
        {
            if (m_References.ContainsKey(referenceName))
            {
                m_References[referenceName].ReferencePath = newFolderPath;
            }
        }

        /// <summary>
        /// Restores every chunk recorded in the archive.
        /// </summary>
        public void Restore()
        {
            List<string> chunkList = new List<string>(m_Chunks.Keys);
            Restore(chunkList);
        }

        public void Restore(string chunkName)
        {
            List<string> chunkList = new List<string>();
            chunkList.Add(chunkName);

            Restore(chunkList);
        }

        /// <summary>
        /// All names are resolved before any work starts, so one unknown name aborts the whole
        /// restore.
        /// </summary>
        public void Restore(List<string> chunkList)
        {
            List<Chunk> chunksToRestore = new List<Chunk>();

            foreach (string chunkName in chunkList)
            {
                if (m_Chunks.ContainsKey(chunkName)) chunksToRestore.Add(m_Chunks[chunkName]);
                else throw new BackupException("Specified chunk does not exist: " + chunkName);
            }

            Restore(chunksToRestore);
        }


        /// <summary>
        /// Explicit accessors store handlers in the non-serialized delegate fields.
        /// </summary>
        public event EventHandler BackupAboutToStart
        {
            add { BackupAboutToStart_ += value; }
            remove { BackupAboutToStart_ -= value; }
        }

        public event EventHandler BackupCompleted
        {
            add { BackupCompleted_ += value; }
            remove { BackupCompleted_ -= value; }
        }

        public event EventHandler RestoreAboutToStart
        {
            add { RestoreAboutToStart_ += value; }
            remove { RestoreAboutToStart_ -= value; }
        }

        public event EventHandler RestoreCompleted
        {
            add { RestoreCompleted_ += value; }
            remove { RestoreCompleted_ -= value; }
        }

        public event EventHandler<BUProgressEventArgs> Progress
        {
            add { Progress_ += value; }
            remove { Progress_ -= value; }
        }

        public string TempFolder
        {
            get { return m_TempFolder; }
        }

        /// <summary>
        /// Affects only CheckDestinationSpace, which then uses a fixed available space instead of
        /// asking the drive.
        /// </summary>
        public void SetUnitTesting(bool testing)
        {
            m_UnitTestFlag = testing;
        }
        #endregion
    }
}
