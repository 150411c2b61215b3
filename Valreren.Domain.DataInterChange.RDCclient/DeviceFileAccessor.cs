/*
 * Declares the device file operations a desktop client runs against a connected handheld through
 * ActiveSync: copying files to and from the device, reading a file size, deleting, checking
 * existence and listing files. Each operation addresses a location by a DeviceFolders root plus a
 * subfolder and a file name.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using OpenNETCF.Desktop.Communication;

using Valreren.Domain.DataInterChange.RDCcommon;

namespace Valreren.Domain.DataInterChange.RDCclient
{
    /// <summary>
    /// Every member has an explicit value, so renumbering or reordering members changes what a
    /// stored or passed integer means.
    /// </summary>
    public enum DeviceFolders
    {
        Personal = 0,
        StartUp_Programs = 1,
        Favorites = 2,
        StartUp = 3,
        Recent = 4,
        Desktop = 5,
        Fonts = 6,
        Root = 7,
        Program_Files = 8

    }

    public interface IPDAinterface
    {

        bool IsActiveSyncAvailable { get; }
        /// <summary>
        /// Being nullable and settable, this flag has a third state besides connected and not
        /// connected.
        /// </summary>
        bool? UnitConnected { get; set; }
        event EventHandler OnUnitConnectChange;
        void Connect();
        /// <summary>
        /// Unlike the other operations, this one takes the device subfolder as a list of segments
        /// rather than one string.
        /// </summary>
        bool TransferFileToDeviceFolder(DeviceFolders folder, List<string> deviceSubFolders, string fileName, string sourceFolder, bool overwrite);
        bool GetFileFromDeviceFolder(DeviceFolders folder, string deviceSubFolder, string fileName, string targetFolder, bool overWrite);
        /// <summary>
        /// The size comes back through the ref argument, next to the bool return value.
        /// </summary>
        bool GetDeviceFileSize(DeviceFolders folder, string deviceSubFolder, string fileName, ref long fileSize);
        bool DeleteFileOnDevice(DeviceFolders folder, string deviceSubFolder, string fileName);
        string CombineDeviceSubfolders(string subFolderPrimary, string subFolderSecondary);
        bool FolderExists(DeviceFolders folder, string subfolder); 
        bool FileExists(DeviceFolders folder, string subfolder, string fileName);
        List<FileData> EnumFiles(DeviceFolders folder, string deviceSubFolder, string fileName);
    }
}
