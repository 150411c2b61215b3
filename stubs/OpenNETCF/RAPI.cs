// Stand-in for OpenNETCF.Desktop.Communication (RAPI over ActiveSync to a Windows CE handheld), which
// no registry serves. Only the members that Valreren.Domain.DataInterChange.RDCclient PDAinterface calls. No handheld is ever present here:
// DevicePresent and Connected stay false, and every device call throws RAPIException.
using System;
using System.Collections.Generic;

namespace OpenNETCF.Desktop.Communication
{
    public enum SystemFolders
    {
        Desktop,
        Favorites,
        Fonts,
        Personal,
        Programs,
        Recent,
        StartUp
    }

    public delegate void ActiveHandler();
    public delegate void DisconnectHandler();

    public class ActiveSync
    {
        public event ActiveHandler Active;
        public event DisconnectHandler Disconnect;
    }

    public class RAPIException : Exception
    {
        public RAPIException(string message) : base(message) { }
    }

    public class FileInformation
    {
        public int FileAttributes { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        public long FileSize { get; set; }
        public string FileName { get; set; }
    }

    public class FileList : List<FileInformation>
    {
    }

    public class RAPI
    {
        private readonly ActiveSync m_ActiveSync = new ActiveSync();

        public ActiveSync ActiveSync { get { return m_ActiveSync; } }
        public bool DevicePresent { get { return false; } }
        public bool Connected { get { return false; } }

        public void Connect()
        {
        }

        private static RAPIException NoDevice()
        {
            return new RAPIException("No device connected");
        }

        public void CopyFileToDevice(string localFile, string remoteFile, bool overwrite) { throw NoDevice(); }
        public void CopyFileFromDevice(string localFile, string remoteFile, bool overwrite) { throw NoDevice(); }
        public long GetDeviceFileSize(string remoteFile) { throw NoDevice(); }
        public void DeleteDeviceFile(string remoteFile) { throw NoDevice(); }
        public void CreateDeviceDirectory(string remoteDirectory) { throw NoDevice(); }
        public bool DeviceFileExists(string remoteFile) { throw NoDevice(); }
        public FileList EnumFiles(string fileName) { throw NoDevice(); }
        public string GetDeviceSystemFolderPath(SystemFolders folder) { throw NoDevice(); }
    }
}
