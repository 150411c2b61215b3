/*
 * Talks to a handheld data unit through an IPDAinterface, in two layouts: a newer unit with
 * folders under My Documents\RDC, and an older one using Program Files\YORK\RDC. Each time the
 * unit connects, a background thread polls the newer unit's output folder for XML files and
 * reports new or changed ones. If that folder has nothing, the thread reads the older unit's
 * single text file instead. Results, version checks and transfers all run on background threads
 * and report through ThreadSafeStatusUpdate, which moves each result to the owner form's thread
 * and raises the matching event. Each retrieve result delivered there starts a software version
 * check. The known-file list is shared by the polling thread and the delete methods, and the stop
 * flag ends polling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;

namespace Valreren.Domain.DataInterChange.RDCclient
{
    /// <summary>
    /// Callers construct it with the software folder and a form, subscribe to the events, then call
    /// StartCommunication. Every event is raised on the form's thread.
    /// </summary>
    public class RDCmkIIinterface : IRDCunit
    {
        #region Implementation details

        /// <summary>
        /// Has the same signature as ThreadSafeStatusUpdate, so that method can pass itself to
        /// Control.Invoke.
        /// </summary>
        private delegate void StatusCallback(object newStatus);

        /// <summary>
        /// Carries the arguments of a data transfer as one object, since a ParameterizedThreadStart
        /// thread accepts only a single parameter.
        /// </summary>
        private class DataFileTransferInfo
        {
            /// <summary>
            /// Local path of the temporary file that TransferPreparedRDCdataFile wrote with the
            /// data to send.
            /// </summary>
            public string TempFile { get; set; }

            public bool IsRDCplus { get; set; }

            public string AlarmDefinitionsXmlPath { get; set; }

            public string AlarmDefinitionsXsdPath { get; set; }

            /// <summary>
            /// Local alarm-definition version file. If no file exists at this path, no alarm files
            /// are sent. Otherwise its text is compared with the device's copy to decide whether to
            /// send them.
            /// </summary>
            public string AlarmDefinitionsVerPath { get; set; }

            public DataFileTransferInfo(string tempFile, bool isRDCplus, string alarmDefinitionsXmlPath, string alarmDefinitionsXsdPath, string alarmDefinitionsVerPath)
            {
                TempFile = tempFile;
                IsRDCplus = isRDCplus;
                AlarmDefinitionsXmlPath = alarmDefinitionsXmlPath;
                AlarmDefinitionsXsdPath = alarmDefinitionsXsdPath;
                AlarmDefinitionsVerPath = alarmDefinitionsVerPath;
            }
        }

        /// <summary>
        /// First folder level under the device's Program Files for the older unit. Combined with
        /// "RDC", it gives the folder for the exe, version file and data files.
        /// </summary>
        private const string c_Level1RDCsubFolderName = "YORK";

        private const string c_RDCplusSoftwareSubFolderName = @"JALBERIO\RDC";

        /// <summary>
        /// Combined with "RDC" under the device root, it gives the newer unit's base folder. The
        /// input and output folders sit below it.
        /// </summary>
        private const string c_MyDocumentsFolderName = "My Documents";

        private const string c_Level2RDCsubFolderName = "RDC";

        /// <summary>
        /// Name of the data file sent to the older unit, and also of the local temporary file that
        /// holds outgoing data for both unit types.
        /// </summary>
        private const string c_dataFileTransferName = "RDC file from VALREREN.TXT";

        /// <summary>
        /// Name of the data file read from the older unit. The same name is used for the local
        /// temporary file of every download in the retrieval thread.
        /// </summary>
        private const string c_dataFileRetriveName = "RDC file to VALREREN.TXT";

        private const string c_RDCmkIIMainFileName = "RDC Mk. II.exe";

        private const string c_RDCplusMainFileName = "RDC Plus.exe";

        private const string c_RDCmkIIMainDebugFileName = "RDC Mk. II.pdb";

        /// <summary>
        /// Text file on the older unit holding the exe's version string. It is written by
        /// CreateVersionFileOnDevice and read by the version check.
        /// </summary>
        private const string c_RDCmkIIMainVersionFileName = "RDC Mk. II version.txt";

        private const string c_RDCmkIIUtilityFileName = "Utilities.dll";

        private const string c_RDCmkIIUtilityDebugFileName = "Utilities.pdb";

        /// <summary>
        /// Input folder of the newer unit; outgoing data and alarm files go here.
        /// </summary>
        private const string c_ToRDCfolderName = "InputsFromVALREREN";

        private const string c_FromRDCfolderName = "OutputsFromRDC";

        private const string c_ToRDCfileName = "FromValreren.xml";

        /// <summary>
        /// Used only for InvokeRequired and Invoke, so that events reach subscribers on the form's
        /// thread.
        /// </summary>
        private readonly Form m_OwnerForm;

        private readonly IPDAinterface m_PDAinterface;

        /// <summary>
        /// Local folder holding the exe, utility library and their debug files. These are installed
        /// on the older unit and used as the reference in version checks.
        /// </summary>
        private readonly string m_SWdownloadFileFolder;

        /// <summary>
        /// True only when the folder exists and all four software files are in it. When false, the
        /// version check only looks for the newer unit's version file.
        /// </summary>
        private readonly bool b_SWversionCheckPossible = false;

        /// <summary>
        /// FileData entries of XML files already seen in the newer unit's output folder. The
        /// polling thread uses them to spot changes, and the delete methods use them as the list of
        /// files to remove from the device.
        /// </summary>
        private List<FileData> m_LastReadImportFiles = new List<FileData>();

        /// <summary>
        /// Checked by the polling loop between sleeps. It is set on disconnect and before a data
        /// transfer, and cleared on each new connection.
        /// </summary>
        private bool m_StopDataFileRetrieval = false;

        /// <summary>
        /// Only stores settings and subscribes to connection changes. No device access happens
        /// until StartCommunication.
        /// </summary>
        public RDCmkIIinterface(string swDownloadFileFolder, Form owner)
        {
            m_SWdownloadFileFolder = swDownloadFileFolder;

            m_OwnerForm = owner;

            m_PDAinterface = new PDAinterface();
            // The PDA interface may raise this on any thread, so the handler routes its event
            // through ThreadSafeStatusUpdate.
            m_PDAinterface.OnUnitConnectChange += new EventHandler(m_interrogator_OnRDCconnectChange);

            // A missing folder leaves the flag false. Otherwise all four file checks must pass.
            if (Directory.Exists(m_SWdownloadFileFolder))
                    b_SWversionCheckPossible = 
                    File.Exists(Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainFileName))
                    &&
                    File.Exists(Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainDebugFileName))
                    &&
                    File.Exists(Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIUtilityFileName))
                    &&
                    File.Exists(Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIUtilityDebugFileName));
        }

        public bool IsActiveSyncAvailable 
        { get { return m_PDAinterface.IsActiveSyncAvailable; } 
        }

        /// <summary>
        /// Connection state arrives later through the connect-change handler, not as a return
        /// value.
        /// </summary>
        public void StartCommunication()
        {
            m_PDAinterface.Connect();
        }

        /// <summary>
        /// Runs the connect-change path by hand. The handler ignores its EventArgs, so passing null
        /// is fine, and the outcome depends on the interface's current UnitConnected value.
        /// </summary>
        public void SimulateJustConnected()
        {
            m_interrogator_OnRDCconnectChange(this, null);
        }

        /// <summary>
        /// On connect, it reports the change, resets the stop flag and the known-file list, and
        /// starts a fresh polling thread. On disconnect, it reports the change and sets the stop
        /// flag so the running loop ends.
        /// </summary>
        void m_interrogator_OnRDCconnectChange(object sender, EventArgs e)
        {
            // UnitConnected is nullable, and a null value counts as disconnected.
            RDCconnectionChangedEventArgs connectionChangedArgs = new RDCconnectionChangedEventArgs(
                                (m_PDAinterface.UnitConnected.HasValue) && (m_PDAinterface.UnitConnected.Value));

            // Raised before the polling thread starts, so subscribers see the connection before
            // any retrieve result.
            ThreadSafeStatusUpdate(connectionChangedArgs);

            if ((m_PDAinterface.UnitConnected.HasValue) && (m_PDAinterface.UnitConnected.Value))
            {
                m_StopDataFileRetrieval = false;

                // With the list empty, the new thread's first listing counts as a first pass, and
                // every XML file already in the output folder is read.
                m_LastReadImportFiles.Clear();

                Thread dataFileRetrievalThread = new Thread(new ThreadStart(this.CarryOutDataFileRetrieval));
                // A background thread does not keep the process alive after the form closes.
                dataFileRetrievalThread.IsBackground = true;
                dataFileRetrievalThread.Start();
            }
            else
            {
                // The loop checks the flag once per 100 ms wait, so it ends within about that
                // long.
                m_StopDataFileRetrieval = true;
            }
        }

        /// <summary>
        /// Called from background threads, it re-enters itself on the form's thread through Invoke,
        /// which blocks the caller until the handlers return. It then tests the argument against
        /// each event-args type in turn. An argument whose event has no subscriber, or of an
        /// unknown type, is dropped, except that a retrieve result always starts the version check.
        /// </summary>
        private void ThreadSafeStatusUpdate(object newStatus)
        {
            if (m_OwnerForm.InvokeRequired)
            {
                StatusCallback d = new StatusCallback(ThreadSafeStatusUpdate);
                // Invoke is synchronous, so a background thread resumes only after the subscribers
                // have handled the status.
                m_OwnerForm.Invoke(d, new object[] { newStatus });
            }
            else
            {
                //connection change?
                if ((RDCunitConnectionChanged != null) && (newStatus is RDCconnectionChangedEventArgs))
                    RDCunitConnectionChanged(this, (RDCconnectionChangedEventArgs)newStatus);
                else
                {
                    //data retrieve event?
                    if (newStatus is RDCdataFileRetrieveResultEventArgs)
                    {
                        // The check below starts even when nobody is subscribed to retrieve
                        // results.
                        if (RDCdataFileRetrieveResult != null)
                            RDCdataFileRetrieveResult(this, (RDCdataFileRetrieveResultEventArgs)newStatus);

                        //call SW check
                        Thread check = new Thread(new ThreadStart(this.CarryOutSWstatusRetrieval));
                        // Each retrieve result starts its own version-check thread, so the form's
                        // thread returns at once.
                        check.IsBackground = true;
                        check.Start();
                    }
                    else
                    {
                        //SW status?
                        if ((RDCsoftwareVersionInfoChanged != null) && (newStatus is RDCsoftwareVersionEventArgs))
                            RDCsoftwareVersionInfoChanged(this, (RDCsoftwareVersionEventArgs)newStatus);
                        else
                        {
                            // data transfer?
                            if ((RDCdataFileTransferResult != null) && (newStatus is RDCdataFileTransferResultEventArgs))
                                RDCdataFileTransferResult(this, (RDCdataFileTransferResultEventArgs)newStatus);
                        else
                        {
                            //SW transfer?
                            if ((RDCsoftwareTransferResult != null) && (newStatus is RDCsoftwareTransferResultEventArgs))
                                RDCsoftwareTransferResult(this, (RDCsoftwareTransferResultEventArgs)newStatus);
                        }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First looks for the newer unit's output folder and polls it about every 10 seconds while
        /// files keep turning up. Each pass that reads at least one file raises one retrieve event
        /// holding only that pass's files. If the folder is missing or nothing is read, it fetches
        /// the older unit's text file once. It then raises one event carrying that file, or an
        /// empty placeholder.
        /// </summary>
        private void CarryOutDataFileRetrieval()
        {
            RDCenums.RDCdataFileRetrieveResult retrieveRes = RDCenums.RDCdataFileRetrieveResult.FileRetrievedOK;
            // Empty placeholder. It becomes the only entry of the fallback event when the older
            // unit's file is missing, empty or unreadable.
            RDCdataFileGeneric file = new RDCdataFileGeneric(string.Empty, c_dataFileRetriveName);
            // One temporary path serves every download in this method. Each file is deleted after
            // reading, so the next download can reuse the path.
            string tempFile = Path.Combine(Path.GetTempPath(), c_dataFileRetriveName);
            List<RDCdataFileGeneric> containerFiles = new List<RDCdataFileGeneric>();

            //retrieve from RDCplus
            string targetFolder = m_PDAinterface.CombineDeviceSubfolders(c_MyDocumentsFolderName, c_Level2RDCsubFolderName);
            // Both levels, My Documents\RDC and then its output folder, must exist before polling
            // starts.
            if (m_PDAinterface.FolderExists(DeviceFolders.Root, targetFolder))
            {
                targetFolder = m_PDAinterface.CombineDeviceSubfolders(targetFolder, c_FromRDCfolderName);
                if (m_PDAinterface.FolderExists(DeviceFolders.Root, targetFolder))
                {
                    bool anyFilesFound = false;
                    bool firstPass = true;

                    do 
                    { 
                        // A fresh list each pass, so every event carries only the files read in
                        // that pass.
                        containerFiles= new List<RDCdataFileGeneric>();

                        bool newFileFound = false;
                        // A null or empty listing skips the whole pass, including the wait. The
                        // loop condition then decides alone whether to list again.
                        List<FileData> dataFiles = m_PDAinterface.EnumFiles(DeviceFolders.Root, targetFolder, "*.xml");
                        if ((dataFiles != null) && (dataFiles.Count > 0))
                        {
                            // Held while files are compared, downloaded and read, so a delete call
                            // waits until the pass is done.
                            lock (m_LastReadImportFiles)
                            {
                                // On the first pass the listing's entries fill the known-file
                                // list, and every file in it is read below.
                                if (m_LastReadImportFiles.Count == 0)
                                    m_LastReadImportFiles.AddRange(dataFiles);
                                else
                                {
                                    // Once known files exist, the loop keeps running even when
                                    // this pass finds nothing new.
                                    anyFilesFound = true;
                                    //select non-equal files - and eliminate new files from old files
                                    List<FileData> toBeDeleted = new List<FileData>();
                                    foreach (FileData newFile in dataFiles)
                                    {
                                        bool isNew = true;
                                        foreach (FileData oldFile in m_LastReadImportFiles)
                                        {
                                            // string.Equals compares ordinally, so names differing
                                            // only in case count as different files.
                                            if (newFile.FileName.Equals(oldFile.FileName))
                                            {
                                                // For a known name, FileData.Update decides the
                                                // outcome: false drops the entry from this pass's
                                                // downloads, and true keeps it so the file is read
                                                // again.
                                                isNew = false;

                                                //found the same name?
                                                if (newFile.Update(oldFile) == false)
                                                    toBeDeleted.Add(newFile);

                                                break;
                                            }
                                        }

                                        // A name not seen before joins the known list. It stays in
                                        // dataFiles, so it is read in this same pass.
                                        if (isNew)
                                            m_LastReadImportFiles.Add(newFile);
                                    }

                                    // Entries are removed after the loop because dataFiles is
                                    // being enumerated above.
                                    foreach (FileData file2Drop in toBeDeleted)
                                        dataFiles.Remove(file2Drop);
                                }

                                //select changed files
                                foreach (FileData file2open in dataFiles)
                                {
                                    // Directories and files whose download fails are skipped
                                    // silently, without changing the result.
                                    if ((file2open.IsDirectory == false)
                                        &&
                                        (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Root, targetFolder, file2open.FileName, tempFile, true)))
                                    {
                                        //read file contents; [add to list of container contents]
                                        try
                                        {
                                            using (StreamReader input = new StreamReader(tempFile))
                                            {
                                                string fileContents = input.ReadToEnd();
                                                // Empty content counts as an error and does not
                                                // count as a found file.
                                                if (fileContents != string.Empty)
                                                {
                                                    containerFiles.Add(new RDCdataFileGeneric(fileContents, file2open.FileName));

                                                    anyFilesFound = true;
                                                    newFileFound = true;
                                                }
                                                else
                                                    retrieveRes = RDCenums.RDCdataFileRetrieveResult.OtherError;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Any read error, such as a missing temporary file,
                                            // marks the result as OtherError and moves on to the
                                            // next file.
                                            retrieveRes = RDCenums.RDCdataFileRetrieveResult.OtherError;
                                        }

                                        //and delete temporary file
                                        File.Delete(tempFile);
                                    }
                                }

                                // Clearing the list when nothing was read keeps the delete methods
                                // from removing files that were listed but never delivered. It
                                // also ends the loop, which drops to the older-unit path.
                                if (!anyFilesFound)
                                    m_LastReadImportFiles.Clear();
                            }

                            // On a first pass, anyFilesFound is set only where newFileFound is, so
                            // in practice the event fires when this pass read at least one file.
                            if ((newFileFound) || ((firstPass) && (anyFilesFound)))
                            {
                                // The event reports OK whenever this branch runs, even if another
                                // file in the same pass failed to read.
                                retrieveRes = RDCenums.RDCdataFileRetrieveResult.FileRetrievedOK;
                                RDCdataFileRetrieveResultEventArgs e = new RDCdataFileRetrieveResultEventArgs(retrieveRes, containerFiles);
                                ThreadSafeStatusUpdate(e);
                            }

                            // Up to 100 sleeps of 100 ms, about 10 seconds between listings. Once
                            // the stop flag is set, the remaining iterations skip the sleep, so
                            // the wait ends almost at once.
                            for (int counter = 0; counter < 100; counter++)
                            {
                                if (anyFilesFound && (!m_StopDataFileRetrieval))
                                    Thread.Sleep(100);
                            }
                            // From here on, an event needs a newly read file.
                            firstPass = false;
                        }
                    }
                    while (anyFilesFound && (!m_StopDataFileRetrieval));

                    // After any success in the newer unit's folder, the older-unit fallback is
                    // skipped and no further event is raised.
                    if (anyFilesFound)
                        return;
                }
            }

            //retrieve from 2007 version
            if (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Program_Files, 
                                                    m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                                    c_dataFileRetriveName, tempFile, true))
            {
                //read file contents; [add to list of container contents]
                try
                {
                    // The older unit's file is read only when GetFileFromDeviceFolder copied it
                    // into the temporary path. If that fails, the result is FileNotFound.
                    using (StreamReader input = new StreamReader(tempFile))
                    {
                        string fileContents = input.ReadToEnd();
                        if (fileContents != string.Empty)
                            file = new RDCdataFileGeneric(fileContents, c_dataFileRetriveName);
                        else
                            retrieveRes = RDCenums.RDCdataFileRetrieveResult.OtherError;
                    }
                }
                catch (Exception)
                {
                    retrieveRes = RDCenums.RDCdataFileRetrieveResult.OtherError;
                }

                //and delete temporary file
                File.Delete(tempFile);
            }
            else
            {
                //no file on RDC
                retrieveRes = RDCenums.RDCdataFileRetrieveResult.FileNotFound;
            }

            //fill container files
            containerFiles.Add(file);

            //send outcome event
            RDCdataFileRetrieveResultEventArgs args = new RDCdataFileRetrieveResultEventArgs(retrieveRes, containerFiles);
            // The fallback event always holds exactly one entry: the file read, or the empty
            // placeholder.
            ThreadSafeStatusUpdate(args);
        }

        /// <summary>
        /// Without local software files, it only reads the newer unit's version file. Otherwise it
        /// runs a chain of checks on the older unit and stops at the first one that decides:
        /// assembly versions of the exes, then file sizes, then the version text file, then a byte
        /// comparison of the debug files.
        /// </summary>
        private void CarryOutSWstatusRetrieval()
        {
            string pathNameOfExeFileToCompareWith = Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainFileName);
            // These temporary names are shared with CompareRDCexeVersions. In the first branch,
            // exeFileCopy receives the version XML, not an exe.
            string exeFileCopy = Path.Combine(Path.GetTempPath(), "RDCTEMP.EXE");
            string debugFileCopy = Path.Combine(Path.GetTempPath(), "RDCTEMP.RDC");

            RDCenums.RDCsoftwareVersionStatus stat = RDCenums.RDCsoftwareVersionStatus.SWisOK;
            string statMsg = string.Empty;

            if (!b_SWversionCheckPossible)
            {
                //CONFIRM RDCPLUS
                RDCsoftwareVersionEventArgs rdcArgs = new RDCsoftwareVersionEventArgs(stat, statMsg);

                string targetFolderVersion = m_PDAinterface.CombineDeviceSubfolders(c_MyDocumentsFolderName, c_Level2RDCsubFolderName);
                 // The version file sits in My Documents\RDC, not in the output folder polled for
                 // data.
                 if ((m_PDAinterface.FolderExists(DeviceFolders.Root, targetFolderVersion))
                     && (m_PDAinterface.FileExists(DeviceFolders.Root, targetFolderVersion, RDCversion.CVersionFileName)))
                {
                    rdcArgs.IsRdcPlus = false;
                    if (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Root, targetFolderVersion, RDCversion.CVersionFileName, exeFileCopy, true))
                    {
                        //read version file
                        string readFormatString;
                        using (TextReader reader = new StreamReader(exeFileCopy))
                        {
                            readFormatString = reader.ReadToEnd();
                        }
                        RDCversion readRDCversion;
                        ReadXmlFileContentFailures readFileErrors;
                        // IsRdcPlus becomes true only if the XML parses and names the RDCplus
                        // software. The reported version is the file's FileFormatVersion.
                        if (RDCversion.ReadXmlFileContent(readFormatString, out readRDCversion, out readFileErrors))
                        {
                            if (readRDCversion.RDCswVersion == RDCversions.RDCplus)
                            {
                                rdcArgs.IsRdcPlus = true;
                                rdcArgs.RdcPlusVersion = readRDCversion.FileFormatVersion;
                            }
                        }
                        // Reached only when reading did not throw.
                        File.Delete(exeFileCopy);
                    }
                }
                else
                    rdcArgs.IsRdcPlus = false;

                //send it
                ThreadSafeStatusUpdate(rdcArgs);

                // Skips every exe, size, version-file and debug-file check below.
                return;
            }

            //get prototype EXE-file binary size
            if (CompareRDCexeVersions(out stat, out statMsg))
            {
                //this is okay; send out what we got
                RDCsoftwareVersionEventArgs args = new RDCsoftwareVersionEventArgs(stat, statMsg);
                // CompareRDCexeVersions returns true as soon as the device exe could be copied, so
                // any of its statuses ends the check here. The remaining checks run only when that
                // copy failed.
                ThreadSafeStatusUpdate(args);
                return;
            }

            //no exe version available!
            //get EXE-file binary size
            long deviceFileSize = 0;
            // Differing sizes decide at once; for example, 512000 bytes on the device against
            // 498176 locally gives UnitSWmightNeedUpdate. Equal sizes, or a size that cannot be
            // read, fall through to the version file.
            if (m_PDAinterface.GetDeviceFileSize(DeviceFolders.Program_Files,
                                m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                c_RDCmkIIMainFileName, ref deviceFileSize))
            {
                FileInfo localFI = new FileInfo(pathNameOfExeFileToCompareWith);
                long localFileSize = localFI.Length;
                if (deviceFileSize != localFileSize)
                {
                    stat = RDCenums.RDCsoftwareVersionStatus.UnitSWmightNeedUpdate;
                    RDCsoftwareVersionEventArgs args = new RDCsoftwareVersionEventArgs(stat, "Different sizes");
                    ThreadSafeStatusUpdate(args);
                    return;
                }
            }

            //get version information from RDC
            if (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Program_Files,
                                                       m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                                       c_RDCmkIIMainVersionFileName, debugFileCopy, true))
            {
                //read it
                bool okay = false;
                // An empty or unreadable version file leaves okay false and goes straight to the
                // debug-file comparison.
                string devVersion = string.Empty;
                try
                {
                    using (StreamReader input = new StreamReader(debugFileCopy))
                    {
                        devVersion = input.ReadToEnd();
                        if (devVersion != string.Empty)
                            okay = true;
                    }
                }
                catch
                { }

                // Deleted before comparing, because the same temporary path receives the debug
                // file below.
                File.Delete(debugFileCopy);

                if (okay)
                {
                    //version string identical to local exe version?
                    try
                    {
                        System.Reflection.AssemblyName asm = System.Reflection.AssemblyName.GetAssemblyName(pathNameOfExeFileToCompareWith);
                        Version exeVersion = (Version)asm.Version.Clone();
                        // Exact string match against Version.ToString(). CreateVersionFileOnDevice
                        // writes that same text without a newline, so a file written by this class
                        // matches when the versions are equal.
                        if (devVersion == exeVersion.ToString())
                        {
                            stat = RDCenums.RDCsoftwareVersionStatus.SWisOK;
                            RDCsoftwareVersionEventArgs args = new RDCsoftwareVersionEventArgs(stat, devVersion);
                            ThreadSafeStatusUpdate(args);
                            return;
                        }
                    }
                    catch
                    { }
                }
            }

            //version info missing or version info not compatible with RDC software, too
            //file sizes are different - compare debug data!
            RDCsoftwareVersionEventArgs resultArgs;
            // The last check. A matching debug file counts as the same software, and a differing
            // or unreadable one decides the final status.
            if (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Program_Files,
                                    m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                    c_RDCmkIIMainDebugFileName, debugFileCopy, true))
            {
                //compare contents
                if (FilesAreIdentical(debugFileCopy, Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainDebugFileName)))
                {
                    stat = RDCenums.RDCsoftwareVersionStatus.SWisOK;
                    FileInfo localFI = new FileInfo(Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainDebugFileName));

                    // The message is the local debug file's last write time as text, not a version
                    // number.
                    resultArgs = new RDCsoftwareVersionEventArgs(stat, localFI.LastWriteTime.ToString());
                }
                else
                {
                    //if debug is different => assume EXE different as well => file copy required
                    stat = RDCenums.RDCsoftwareVersionStatus.UnitSWmightNeedUpdate;
                    resultArgs = new RDCsoftwareVersionEventArgs(stat, "Different PDBs");
                }
            }
            else
            {
                //things are way off
                stat = RDCenums.RDCsoftwareVersionStatus.Unknown;
                resultArgs = new RDCsoftwareVersionEventArgs(stat, "Neither exe nor pdb could be read");
            }
            // Every path reaching this line raises exactly one status event.
            ThreadSafeStatusUpdate(resultArgs);

            //delete temporary file
            if (File.Exists(debugFileCopy))
                File.Delete(debugFileCopy);
        }

        private bool CompareRDCexeVersions(out RDCenums.RDCsoftwareVersionStatus stat, out string statMsg)
        {
            //not known upfront
            stat = RDCenums.RDCsoftwareVersionStatus.Unknown;
            statMsg = string.Empty;

            string pathNameOfExeFileToCompareWith = Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainFileName);
            string exeFileCopy = Path.Combine(Path.GetTempPath(), "RDCTEMP.EXE");

            Version devVersion = null;
            Version exeVersion = null;
            // Set only when the local exe's assembly version was read.
            bool fVjustThere = false;

            if (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Program_Files,
                                                       m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                                       c_RDCmkIIMainFileName, exeFileCopy, true))
            {
                System.Reflection.AssemblyName asm = System.Reflection.AssemblyName.GetAssemblyName(exeFileCopy);
                // The version comes from the copied exe's assembly metadata. A version file is
                // then written on the device only if none exists there yet, since overwrite is
                // false.
                devVersion = (Version)asm.Version.Clone();

                File.Delete(exeFileCopy);

                //create version file
                CreateVersionFileOnDevice(devVersion.ToString(), false);
            }
            else
            {
                // A failed copy may still leave a partial file behind, so it is removed before
                // returning.
                if (File.Exists(exeFileCopy))
                    File.Delete(exeFileCopy);
                return false;
            }

            //get local exe version
            try
            {
                System.Reflection.AssemblyName asm = System.Reflection.AssemblyName.GetAssemblyName(pathNameOfExeFileToCompareWith);
                exeVersion = (Version)asm.Version.Clone();
                fVjustThere = true;
            }
            catch
            { }

            if (!fVjustThere)
            {
                stat = RDCenums.RDCsoftwareVersionStatus.SWisOK;
                statMsg = "No RDC software found in VALREREN";
                return true;
            }

            // Uses Version ordering, field by field from major to revision.
            if (exeVersion > devVersion)
                stat = RDCenums.RDCsoftwareVersionStatus.UnitSWisOlder;
            else
            {
                if (exeVersion == devVersion)
                    stat = RDCenums.RDCsoftwareVersionStatus.SWisOK;
                else
                    stat = RDCenums.RDCsoftwareVersionStatus.UnitSWisNewer;
            }

            statMsg = devVersion.ToString();
            return true;
        }

        /// <summary>
        /// Files of different length are unequal at once. Equal-length files are compared in
        /// 4096-byte blocks; for example, 10000 bytes are read as 4096, 4096 and 1808. Two empty
        /// files count as identical.
        /// </summary>
        private static bool FilesAreIdentical(string f1, string f2)
        {
            long len = new FileInfo(f1).Length;

            // First, Check if files sizes equal
            if (len != new FileInfo(f2).Length)
                return false;

            byte[] f1Block = new byte[4096];
            byte[] f2Block = new byte[4096];
            int n_f1Block, n_f2Block;

            // Compare Files
            using (FileStream fs1 = File.OpenRead(f1))
            using (FileStream fs2 = File.OpenRead(f2))
            {
                while (len > 0)
                {
                    n_f1Block = f1Block.Length;
                    if (n_f1Block > len)
                        n_f1Block = (int)(len);
                    // len drops by the requested block size, so the loop ends after the computed
                    // number of blocks whatever Read returns.
                    len -= n_f1Block;

                    n_f1Block = fs1.Read(f1Block, 0, n_f1Block);
                    n_f2Block = fs2.Read(f2Block, 0, n_f1Block);

                    for (int counter = 0; counter < n_f1Block; counter++)
                        if (f1Block[counter] != f2Block[counter])
                            return false;
                }
            }

            return true;
        }

        #endregion

        #region IRDCunit Members

        public event EventHandler<RDCconnectionChangedEventArgs> RDCunitConnectionChanged;

        public event EventHandler<RDCsoftwareVersionEventArgs> RDCsoftwareVersionInfoChanged;

        /// <summary>
        /// Always returns true at once. The actual outcome arrives later through
        /// RDCsoftwareTransferResult.
        /// </summary>
        public bool TransferRDCsoftware()
        {
            //keep it running in the background
            Thread transferThread = new Thread(new ThreadStart(this.CarryOutRDCsoftwareTransfer));
            transferThread.IsBackground = true;
            transferThread.Start();

            return true;
        }

        /// <summary>
        /// Reuses CompareRDCexeVersions. SWisOK reports success without copying. Every other
        /// status, including UnitSWisNewer, copies the exe, its debug file, the utility library and
        /// its debug file, each step only if the one before succeeded. On success, the device's
        /// version file is rewritten with the local exe version.
        /// </summary>
        private void CarryOutRDCsoftwareTransfer()
        {
            //double the safety
            RDCenums.RDCsoftwareVersionStatus ret = RDCenums.RDCsoftwareVersionStatus.Unknown;
            string devVersion = string.Empty;

            // Default result, reported as-is when the versions already match.
            RDCsoftwareTransferResultEventArgs info = new RDCsoftwareTransferResultEventArgs(RDCenums.RDCsoftwareTransferResult.SWtranferredOK);

            if (CompareRDCexeVersions(out ret, out devVersion))
            {
                // nothing to do
                if (ret == RDCenums.RDCsoftwareVersionStatus.SWisOK)
                    ThreadSafeStatusUpdate(info);
                else
                {
                    //ok tranfer!
                    List<string> path = new List<string>();
                    // Program Files\YORK\RDC on the device.
                    path.Add(c_Level1RDCsubFolderName);
                    path.Add(c_Level2RDCsubFolderName);

                    //transfer
                    bool res = m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Program_Files, path,
                                c_RDCmkIIMainFileName, m_SWdownloadFileFolder, true);

                    if (res)
                        res = m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Program_Files, path,
                                c_RDCmkIIMainDebugFileName, m_SWdownloadFileFolder, true);

                    if (res)
                        res = m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Program_Files, path,
                                c_RDCmkIIUtilityFileName, m_SWdownloadFileFolder, true);

                    if (res)
                        res = m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Program_Files, path,
                                c_RDCmkIIUtilityDebugFileName, m_SWdownloadFileFolder, true);

                    //version file on RDC device
                    if (res)
                    {
                        // Overwrite is true here, because CompareRDCexeVersions may already have
                        // written the old device version into this file.
                        System.Reflection.AssemblyName asm = System.Reflection.AssemblyName.GetAssemblyName(Path.Combine(m_SWdownloadFileFolder, c_RDCmkIIMainFileName));
                        Version vers = (Version)asm.Version.Clone();
                        CreateVersionFileOnDevice(vers.ToString(), true);
                    }

                    //tell result
                    RDCenums.RDCsoftwareTransferResult transferRes = RDCenums.RDCsoftwareTransferResult.SWtranferredOK;
                    // Any failed copy makes the whole transfer SWtransferError, even if the
                    // earlier files were copied.
                    if (!res)
                        transferRes = RDCenums.RDCsoftwareTransferResult.SWtransferError;
                    info = new RDCsoftwareTransferResultEventArgs(transferRes);

                    ThreadSafeStatusUpdate(info);
                }
            }
            else
            { 
                //not able to get RDC software version!
                info = new RDCsoftwareTransferResultEventArgs(RDCenums.RDCsoftwareTransferResult.OtherError);

                // Reached when the device exe could not be copied, so the versions are unknown.
                ThreadSafeStatusUpdate(info);
            }
        }

        /// <summary>
        /// Writes the version text to a temporary file of the same name and sends it to Program
        /// Files\YORK\RDC. With overwrite false, an existing device file is left alone. Errors are
        /// swallowed, and no result is reported.
        /// </summary>
        private void CreateVersionFileOnDevice(string version, bool overwrite)
        {
            //create if not yet existent
            if (!overwrite)
            {
                if (m_PDAinterface.FileExists(DeviceFolders.Program_Files,
                                m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                c_RDCmkIIMainVersionFileName))
                    return;
            }

            // The local file carries the device file's name because the transfer is given that
            // name plus the temp folder.
            string writeVersionFile = Path.Combine(Path.GetTempPath(), c_RDCmkIIMainVersionFileName);

            if (File.Exists(writeVersionFile))
                File.Delete(writeVersionFile);

            try
            {
                using (StreamWriter output = File.CreateText(writeVersionFile))
                {
                    output.Write(version);
                    // Close flushes the text to disk before the transfer reads the file.
                    output.Close();

                    List<string> path = new List<string>();
                    path.Add(c_Level1RDCsubFolderName);
                    path.Add(c_Level2RDCsubFolderName);

                    //transfer
                    m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Program_Files, path,
                                c_RDCmkIIMainVersionFileName, Path.GetTempPath(), true);
                }
            }
            catch
            { }
            
            if (File.Exists(writeVersionFile))
                File.Delete(writeVersionFile);
        }

        /// <summary>
        /// Returns false only when the temporary file cannot be written, and then no thread starts
        /// and no result event is raised. Otherwise the transfer runs in the background and reports
        /// through RDCdataFileTransferResult.
        /// </summary>
        public bool TransferPreparedRDCdataFile(RDCdataFileGeneric newFile, bool isRDCplus, string alarmDefinitionsXmlPath, string alarmDefinitionsXsdPath, string alarmDefinitionsVerPath)
        {
            // Order matters: the delete below walks the known-file list, and only afterwards is
            // the list cleared. Clearing first would leave the newer unit's output files on the
            // device.
            m_StopDataFileRetrieval = true;     //end delay thread: responsibility is transfered to transfer thread

            //delete file from RDC device (if any)
            DeleteDataFileFromRDC(isRDCplus);

            //forget about old RDCplus data files
            m_LastReadImportFiles.Clear();

            //store file in temporary location
            string tempFile = Path.Combine(Path.GetTempPath(), c_dataFileTransferName);

            // Any earlier outgoing file at this path is removed first.
            if (File.Exists(tempFile))
                File.Delete(tempFile);
            try
            {
                using (StreamWriter output = File.CreateText(tempFile))
                {
                    // Writes the data file's raw content as text. This file is what the transfer
                    // thread sends.
                    output.Write(newFile.GetRawFileContent());
                    output.Close();
                }

            }
            catch (Exception)
            {
                return false;
            }

            //then carry out task in the background
            DataFileTransferInfo dataTransferInfo = new DataFileTransferInfo(tempFile, isRDCplus, alarmDefinitionsXmlPath, alarmDefinitionsXsdPath, alarmDefinitionsVerPath);
            // The thread receives all transfer settings in one DataFileTransferInfo.
            Thread transferThread = new Thread(new ParameterizedThreadStart(this.CarryOutDataFileTransfer));
            transferThread.IsBackground = true;
            transferThread.Start(dataTransferInfo);

            return true;
        }

        /// <summary>
        /// The argument must be a DataFileTransferInfo; anything else reports a transfer error. An
        /// RDC Plus unit gets the data as FromValreren.xml in its input folder, plus the alarm
        /// definition files when needed. The older unit gets the data file in its program folder.
        /// Exactly one result event is always raised.
        /// </summary>
        private void CarryOutDataFileTransfer(object tempFile)
        {
            //template check
            RDCenums.RDCdataFileTransferResult transferResult = RDCenums.RDCdataFileTransferResult.FileTransferredOK;

            // The type check comes before the cast, so a wrong argument still produces a result
            // event.
            if (!(tempFile is DataFileTransferInfo))
                transferResult = RDCenums.RDCdataFileTransferResult.OtherError;
            else
            {
                //transfer
                DataFileTransferInfo info = tempFile as DataFileTransferInfo;
                if (info.IsRDCplus)
                { 
                    //Transfer RDC2 file to RDCplus
                    List<string> path = new List<string>();
                    path.Add(c_MyDocumentsFolderName);
                    path.Add(c_Level2RDCsubFolderName);
                    path.Add(c_ToRDCfolderName);

                    // The outcome depends only on this copy. Alarm-file problems below are
                    // swallowed and never change the result.
                    if (m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Root, path,
                                c_ToRDCfileName, info.TempFile, true) == false)
                        transferResult = RDCenums.RDCdataFileTransferResult.OtherError;
                    else
                    {
                        try
                        {
                            //"transfer" alarm def files
                            if (File.Exists(info.AlarmDefinitionsVerPath))
                            {
                                // Alarm files are sent unless the device already holds a version
                                // file with the same text.
                                bool transferFiles = true;

                                //compare version data on device
                                string checkFolder = Path.Combine(c_MyDocumentsFolderName, Path.Combine(c_Level2RDCsubFolderName, c_ToRDCfolderName));
                                // Local temp subfolder that receives the device's copy of the
                                // version file for comparison.
                                string checkFolderLocal = Path.Combine(Path.GetTempPath(), "VALREREN");
                                if (!Directory.Exists(checkFolderLocal))
                                    Directory.CreateDirectory(checkFolderLocal);
                                
                                // If the device copy cannot be fetched, transferFiles stays true
                                // and all three alarm files are sent.
                                if (m_PDAinterface.GetFileFromDeviceFolder(DeviceFolders.Root, checkFolder, info.AlarmDefinitionsVerPath, checkFolderLocal, true))
                                {
                                    //if versions equal, then nothing to be done
                                    string original = File.ReadAllText(info.AlarmDefinitionsVerPath);
                                    string current = File.ReadAllText(Path.Combine(checkFolderLocal, Path.GetFileName(info.AlarmDefinitionsVerPath)));
                                    // Exact ordinal match, so any whitespace difference causes a
                                    // resend.
                                    if (original.Equals(current))
                                        transferFiles = false;
                                }

                                //only transfer if necessary
                                if (transferFiles)
                                {
                                    // Results are not checked, and the version file is sent last.
                                    m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Root, path, Path.GetFileName(info.AlarmDefinitionsXsdPath), info.AlarmDefinitionsXsdPath, true);
                                    m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Root, path, Path.GetFileName(info.AlarmDefinitionsXmlPath), info.AlarmDefinitionsXmlPath, true);
                                    m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Root, path, Path.GetFileName(info.AlarmDefinitionsVerPath), info.AlarmDefinitionsVerPath, true);
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
                else
                {
                    //transfer to Valreren2007 for read
                    List<string> path = new List<string>();
                    // The older unit takes the data file under its own name in Program
                    // Files\YORK\RDC.
                    path.Add(c_Level1RDCsubFolderName);
                    path.Add(c_Level2RDCsubFolderName);
                    if (m_PDAinterface.TransferFileToDeviceFolder(DeviceFolders.Program_Files, path,
                                c_dataFileTransferName, ((DataFileTransferInfo)tempFile).TempFile, true) == false)
                        transferResult = RDCenums.RDCdataFileTransferResult.OtherError;
                }
            }

            // Each path through this method reaches here once.
            RDCdataFileTransferResultEventArgs args = new RDCdataFileTransferResultEventArgs(transferResult);
            ThreadSafeStatusUpdate(args);

            return;
        }

        public event EventHandler<RDCdataFileTransferResultEventArgs> RDCdataFileTransferResult;

        public event EventHandler<RDCdataFileRetrieveResultEventArgs> RDCdataFileRetrieveResult;

        /// <summary>
        /// Unknown unit type: it tries the newer unit's output files first, then the older unit's
        /// text file.
        /// </summary>
        public bool DeleteDataFileFromRDC()
        {
            return DeleteDataFileFromRDC(false, false);
        }

        /// <summary>
        /// For each record ignored because of UnitCountNotSpecified, it drops from the known list
        /// the first file whose name contains the container ID, so the delete below leaves that
        /// file on the device. A later poll then sees the name as new and reads it again. The match
        /// is a substring test: ID "C12" also matches "C123.xml".
        /// </summary>
        public bool DeleteDataFileFromRDC(List<RDCignoredContainerRecord> files)
        { 
            foreach (RDCignoredContainerRecord file in files)
            { 
                //if - for some reason - the file may not be deleted it should not be handled in the future by this additional counter
                if (file.IgnoreReason == RDCenums.RDCdataFileRecordIgnoreReason.UnitCountNotSpecified)
                {
                    FileData fdDelete = null;

                    foreach (FileData fd in m_LastReadImportFiles)
                    { 
                        if (fd.FileName.Contains(file.ContainerID))
                        {
                            fdDelete = fd;
                            break;
                        }
                    }

                    //remove this item
                    if (fdDelete != null)
                        m_LastReadImportFiles.Remove(fdDelete);
                }
            }

            // Deletes with the unit type unknown, like the parameterless overload.
            return DeleteDataFileFromRDC(false, false);
        }

        /// <summary>
        /// Unit type known. For the newer unit, only its output files are tried; for the older
        /// unit, only its text file.
        /// </summary>
        public bool DeleteDataFileFromRDC(bool isRDCplus)
        {
            return DeleteDataFileFromRDC(isRDCplus, true);
        }

        /// <summary>
        /// Without a known type, or for the newer unit, it deletes every known output file,
        /// retrying the failures once. Full success returns true, and an empty known list also
        /// counts as success without touching the older unit's file. Otherwise a known newer unit
        /// returns false, and every other case deletes the older unit's file and returns that
        /// result.
        /// </summary>
        public bool DeleteDataFileFromRDC(bool isRDCplus, bool isRDCversionKnown)
        {
            if ((!isRDCversionKnown) || (isRDCplus))
            {
                //retrieve from RDCplus first
                string targetFolder = m_PDAinterface.CombineDeviceSubfolders(c_MyDocumentsFolderName, c_Level2RDCsubFolderName);
                if (m_PDAinterface.FolderExists(DeviceFolders.Root, targetFolder))
                {
                    targetFolder = m_PDAinterface.CombineDeviceSubfolders(targetFolder, c_FromRDCfolderName);
                    if (m_PDAinterface.FolderExists(DeviceFolders.Root, targetFolder))
                    {
                        //but do that using a lock
                        int tryCount = 0;
                        bool isOkayAll = true;
                        // Waits for any running poll pass, so files are never deleted while they
                        // are being read.
                        lock (m_LastReadImportFiles)
                        {
                            do
                            {
                                isOkayAll = true;
                                // Same object as the field. Deleted entries are collected and
                                // removed after the foreach, since a list cannot change while it
                                // is being enumerated.
                                List<FileData> list = m_LastReadImportFiles;
                                List<FileData> toBeDeleted = new List<FileData>();
                                if ((list != null) && (list.Count > 0))
                                {
                                    //delete files
                                    foreach (FileData file in list)
                                    {
                                        if (!file.IsDirectory)
                                        {
                                            if (m_PDAinterface.DeleteFileOnDevice(DeviceFolders.Root, targetFolder, file.FileName))
                                                toBeDeleted.Add(file);
                                            else
                                                isOkayAll = false;
                                        }
                                    }

                                    //remove those that could be deleted definitely
                                    foreach (FileData file in toBeDeleted)
                                        m_LastReadImportFiles.Remove(file);
                                }

                                // At most two passes. The second retries only the files that
                                // failed, because successes were removed from the list.
                                tryCount++;
                            }
                            while ((tryCount < 2) && (!isOkayAll));

                            if (isOkayAll)
                                return true; 
                        }
                    }
                }
            }

            //then retrieve from Valreren
            if (isRDCversionKnown && isRDCplus)
                return false;


            // Deletes "RDC file to VALREREN.TXT" from Program Files\YORK\RDC and returns whether
            // that succeeded.
            return m_PDAinterface.DeleteFileOnDevice(DeviceFolders.Program_Files,
                                                     m_PDAinterface.CombineDeviceSubfolders(c_Level1RDCsubFolderName, c_Level2RDCsubFolderName),
                                                     c_dataFileRetriveName);
        }

        public event EventHandler<RDCsoftwareTransferResultEventArgs> RDCsoftwareTransferResult;

        #endregion
    }
}
