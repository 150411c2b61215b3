/*
 * Simulates a handheld unit on the local PC by mapping device folders to a demo folder tree under
 * the user's personal documents folder. A timer calls Connect every 400 ms. Connect counts the
 * unit as connected only while a process named RDCplusSimulator runs and the demo folder and state
 * file both exist, and it raises OnUnitConnectChange when the status first becomes known or
 * changes. FolderExists, FileExists and EnumFiles all resolve paths through
 * ConvertUnitPathToDemoPath and treat its empty result as an unmapped folder. The path fields are
 * static and each constructor call overwrites them, so all instances share the values set by the
 * latest one.
 */
using System;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using Valreren.Domain.DataInterChange.RDCclient;


namespace Valreren.Domain.DataInterChange.RDCclient
{
    public class PDAdemoInterface : IPDAinterface
    {

        #region Constants

        /// <summary>
        /// The demo tree is RDCdemo under the personal folder, with InputsFromVALREREN and
        /// OutputsFromRDC beneath it and the state file at its root.
        /// </summary>
        private const string c_RDCfolderName = "RDCdemo";
        private const string c_ToRDCfolderName = "InputsFromVALREREN";
        private const string c_FromRDCfolderName = "OutputsFromRDC";

        private const string c_ToRDCfileName = "FromValreren.xml";

        private const string c_DemoStateFileName = "RDCdemoState.txt";
        private const string c_DemoStateIIcontent = "RDCIIdemoOnline";
        private const string c_DemoStatePlusContent = "RDC+DemoOnline";

        /// <summary>
        /// Joined by Path.Combine into the prefix that a Root subfolder must start with to map into
        /// the demo tree.
        /// </summary>
        private const string c_MyDocumentsFolderName = "My Documents";
        private const string c_Level2RDCsubFolderName = "RDC";

        private const string c_dataFileTransferName = "RDC file from VALREREN.TXT";
        private const string c_dataFileRetriveName = "RDC file to VALREREN.TXT";

        /// <summary>
        /// FileExists reports any file name containing one of these five names as present, without
        /// looking at the disk.
        /// </summary>
        private const string c_RDCmkIIMainFileName = "RDC Mk. II.exe";
        private const string c_RDCmkIIMainDebugFileName = "RDC Mk. II.pdb";
        private const string c_RDCmkIIMainVersionFileName = "RDC Mk. II version.txt";
        private const string c_RDCmkIIUtilityFileName = "Utilities.dll";
        private const string c_RDCmkIIUtilityDebugFileName = "Utilities.pdb";
        #endregion

        #region Private properties

        /// <summary>
        /// Holds the last text Connect read from the state file; an IOException during a read
        /// leaves the previous text in place.
        /// </summary>
        private string m_ActualDemoStateContent = "";

        #endregion

        #region Public properties

        /// <summary>
        /// Static, so every instance sees the paths set by the most recent constructor call.
        /// </summary>
        public static string m_MyDocuments;
        public static string m_RDCfolder;
        public static string m_ToRDCfolder;
        public static string m_FromRDCfolder;
        public static string m_DemoStateFile;
        public static string m_ToRDCfile;

        #endregion

        private System.Threading.Timer m_Timer;

        public PDAdemoInterface()
        {
            // Every other path field is built from this folder, so they must be assigned in this
            // order.
            m_MyDocuments = OS_Info.Environment_.GetFolderPath(Environment.SpecialFolder.Personal);
            m_RDCfolder = Path.Combine(m_MyDocuments, c_RDCfolderName);
            m_ToRDCfolder = Path.Combine(m_RDCfolder, c_ToRDCfolderName);
            m_FromRDCfolder = Path.Combine(m_RDCfolder, c_FromRDCfolderName);
            m_DemoStateFile = Path.Combine(m_RDCfolder, c_DemoStateFileName);
            m_ToRDCfile = Path.Combine(m_ToRDCfolder, c_ToRDCfileName);

            // The first tick comes after 100 ms and later ones every 400 ms, each on a thread-pool
            // thread; the field keeps the timer referenced.
            m_Timer = new System.Threading.Timer(TimerTick, null, 100, 400);

        }

        private void TimerTick(object timer)
        {
            Connect();
        }

        #region IPDAinterface Members

        #region Property IsActiveSyncAvailable
        public bool IsActiveSyncAvailable
        {
            get { return true; }
        }
        #endregion

        #region Property UnitConnected
        /// <summary>
        /// Null until the first Connect, and Connect uses the null to raise the change event on its
        /// first run.
        /// </summary>
        private bool? m_UnitConnected;
        public bool? UnitConnected
        {
            get { return m_UnitConnected; }
            set { m_UnitConnected = value; }
        }
        #endregion

        #region Event PDAinterfaceOnUnitConnectChange

        public event EventHandler OnUnitConnectChange;

        #endregion

        #region function Connect()

        public void Connect()
        {
            // The previous status is captured before any branch below overwrites UnitConnected.
            bool lastConnectStatus = false;
            bool lastConnectStatusAssigned = UnitConnected.HasValue;
            if (lastConnectStatusAssigned)
                lastConnectStatus = UnitConnected.Value;

            // The simulator process is the first gate; when none is found, the folder and
            // state-file checks are skipped.
            Process[] processes = Process.GetProcessesByName("RDCplusSimulator");

            if (processes.Length == 0)
                UnitConnected = false;

            else
            {
                // A missing folder or state file counts as disconnected and still reaches the
                // change check below.
                if (!Directory.Exists(m_RDCfolder) || !File.Exists(m_DemoStateFile))
                {
                   UnitConnected = false;
                }
                else
                {
                    UnitConnected = true;

                    try
                    {
                        using (TextReader reader = new StreamReader(m_DemoStateFile))
                        {
                            m_ActualDemoStateContent = reader.ReadToEnd();
                        }
                    }
                    catch (IOException)
                    {
                        // The file may be locked or gone; keep the last content read.
                    }
                }
            }

            // Example: previous true and now false raises the event, previous true and now true
            // does not, and a previous null raises it whatever the new value.
            if ((!lastConnectStatusAssigned || lastConnectStatus != UnitConnected.Value)
                && OnUnitConnectChange != null)
                OnUnitConnectChange(this, new EventArgs());
        }

       
        #endregion

        #region function TransferFileToDeviceFolder()
        public bool TransferFileToDeviceFolder(DeviceFolders folder, List<string> deviceSubFolders, string fileName, string sourceFolder, bool overwrite)
        {
            throw new NotImplementedException();

        }
        #endregion

        #region function GetFileFromDeviceFolder()
        public bool GetFileFromDeviceFolder(DeviceFolders folder, string deviceSubFolder, string fileName, string targetFolder, bool overWrite)
        {
            throw new NotImplementedException();

        }
        #endregion

        #region function GetDeviceFileSize()
        public bool GetDeviceFileSize(DeviceFolders folder, string deviceSubFolder, string fileName, ref long fileSize)
        {
            throw new NotImplementedException();

        }
        #endregion

        #region function DeleteFileOnDevice()
        public bool DeleteFileOnDevice(DeviceFolders folder, string deviceSubFolder, string fileName)
        {
            throw new NotImplementedException();

        }
        #endregion

        #region function CombineDeviceSubfolders()
        /// <summary>
        /// On Windows "A" and "B" give "A\B"; if the second part is rooted, Path.Combine returns it
        /// alone.
        /// </summary>
        public string CombineDeviceSubfolders(string subFolderPrimary, string subFolderSecondary)
        {
            return Path.Combine(subFolderPrimary, subFolderSecondary);

        }
        #endregion

        #region function FolderExists

        public bool FolderExists(DeviceFolders folder, string subfolder)
        {
            
            string fullPath = ConvertUnitPathToDemoPath(folder, subfolder);

            // An empty path means the device folder has no demo mapping.
            if (fullPath.Equals(string.Empty))
                return false;

            else
                return Directory.Exists(fullPath);

        }

        #endregion

        #region function FileExists

        public bool FileExists(DeviceFolders folder, string subfolder, string fileName)
        {
            // This is a substring test, so any longer name containing one of these names also
            // returns true.
            if (fileName.Contains(c_RDCmkIIMainFileName) ||
                fileName.Contains(c_RDCmkIIMainDebugFileName) ||
                fileName.Contains(c_RDCmkIIMainVersionFileName) ||
                fileName.Contains(c_RDCmkIIUtilityFileName) ||
                fileName.Contains(c_RDCmkIIUtilityDebugFileName)
                )
                return true;

            string fullPath = ConvertUnitPathToDemoPath(folder, subfolder);

            if (fullPath.Equals(string.Empty))
                return false;

            if (!Directory.Exists(fullPath))
                return false;

            else
                return File.Exists(Path.Combine(fullPath, fileName));

        }

        #endregion

        /// <summary>
        /// Maps a device folder and subfolder to a local demo folder, or returns an empty string
        /// when there is no mapping. Root maps only for subfolders that start with "My
        /// Documents\RDC". Those ending in the inputs folder name map to InputsFromVALREREN, and any
        /// other maps to OutputsFromRDC. Program_Files always maps to the demo root, whatever the
        /// subfolder.
        /// </summary>
        private string ConvertUnitPathToDemoPath(DeviceFolders folder, string subfolder)
        {
            string ret = string.Empty;

            if (folder == DeviceFolders.Root)
            {
                // Example: "My Documents\RDC\InputsFromVALREREN" gives the inputs folder and "My
                // Documents\RDC\Data" gives the outputs folder, while "Temp" stays empty.
                if (subfolder.StartsWith(Path.Combine(c_MyDocumentsFolderName, c_Level2RDCsubFolderName)))
                {
                    ret = m_RDCfolder;

                    if (subfolder.EndsWith(c_ToRDCfolderName))
                        ret = Path.Combine(ret, c_ToRDCfolderName);

                    else
                        ret = Path.Combine(ret, c_FromRDCfolderName);
                }
            }

            else if (folder == DeviceFolders.Program_Files)
            {
                ret = m_RDCfolder;
            }


            return ret;
        }

        #region function EnumFiles

        /// <summary>
        /// Returns null, not an empty list, when the folder is unmapped or missing; otherwise it
        /// returns one FileData per matching file or subfolder.
        /// </summary>
        public List<FileData> EnumFiles(DeviceFolders folder, string deviceSubFolder, string fileName)
        {
            string fullPath = ConvertUnitPathToDemoPath(folder, deviceSubFolder);

            if (fullPath.Equals(string.Empty))
                return null;

            if (!Directory.Exists(fullPath))
                return null;


            // fileName acts as a search pattern, so wildcards such as "*.TXT" match several
            // entries.
            string[] files = Directory.GetFileSystemEntries(fullPath, fileName);

            List<FileData> ret = new List<FileData>();

            foreach (string file in files)
            {
                // FileInfo.Length throws for a directory entry, so a matching subfolder reports
                // a length of zero.
                bool isDirectory = (File.GetAttributes(file) & FileAttributes.Directory) == FileAttributes.Directory;
                FileData tmp = new FileData(isDirectory,
                                             (File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly,
                                              File.GetCreationTime(file),
                                              File.GetLastAccessTime(file),
                                              File.GetLastWriteTime(file),
                                              isDirectory ? 0 : new FileInfo(file).Length,
                                              Path.GetFileName(file)
                                             );

                ret.Add(tmp);
            }

            return ret;
        }

        #endregion



        #endregion

    }
}
