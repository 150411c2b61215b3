using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

using OpenNETCF.Desktop.Communication;

namespace Valreren.Domain.DataInterChange.RDCclient
	{
	/// <summary>
	/// Wrap ActiveSync functions provided by OpenNetCF with
	/// function provided by the Microsoft ActiveSync API.
	/// Incease the capablity by adding function to ease the 
	/// copying of files to and from specific directories on pocket PC's,
	/// and notifing event subscribers when a pocket pc is or is not connected.
	/// Requries the .Net framework 2.0 or higher.
	///</summary>

	public class PDAinterface : IPDAinterface
		{
		readonly RAPI _myrapi;
		
		/// <summary>
		/// Notify connect/disconnect change.
		/// </summary>
		public event EventHandler OnUnitConnectChange;

		/// <summary>
		/// 'true' is Active Sync is installed, else false.
		/// If Active Sync is not installed, then it cannot
		/// query for the presence of RDC running on the
		/// Pocket PC.
		/// </summary>
		public bool IsActiveSyncAvailable { get; private set; }

		/// <summary>
		/// Connect status:
		///		true = pocket pc is connected.
		///		false = pocket pc is not connected.
		/// Can return null if status is UNKNOWN. However, the function
		/// Connect() maybe be used to determine if it is connected
		/// or not.
		/// </summary>
		public bool? UnitConnected { get; set; }	
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDAinterface()
			{
			IsActiveSyncAvailable = OS_Info.Environment_.ActiveSyncInstalled();

			// When ActiveSync is missing, _myrapi stays null and no events are wired. Every public
			// method checks IsActiveSyncAvailable before touching _myrapi, and new members must
			// keep that rule.
			if (!IsActiveSyncAvailable)
				return;

			//
			// Calling the constructor below can throw exceptions
			// if RAPI is not available on the system.
			//
			try
				{
				_myrapi = new RAPI();
				IsActiveSyncAvailable = true;
				}
			catch
				{
				// RAPI could not be created, so the flag is cleared and the event wiring below is
				// skipped. _myrapi stays null.
				IsActiveSyncAvailable = false;
				return;
				}

			//
			// Wire up events
			//
			_myrapi.ActiveSync.Active += ActiveSync_Active;
			// These handlers run on ActiveSync notifications, separately from calls to Connect().
			// Both paths update UnitConnected.
			_myrapi.ActiveSync.Disconnect += ActiveSync_Disconnect;
			}
		
		/// <summary>
		/// Query if pocket PC is connected.
		/// Sync connect change event.
		/// </summary>
		public void Connect()
			{
			if (!IsActiveSyncAvailable)
				{
				UnitConnected = false;
				return;
				}

			// There are three cases: no device present, device present and already connected, or
			// device present but not yet connected. Only the last one tries to open a connection.
			if (!_myrapi.DevicePresent)
				{
				// OnUnitConnectChange is raised only when the state changes. A null (unknown)
				// state counts as a change, so the first call always raises the event.
				if (UnitConnected.HasValue == false || UnitConnected.Value == true)
					{
					UnitConnected = false;

					if (OnUnitConnectChange != null)
						OnUnitConnectChange(this, new EventArgs());
					}
				}
			else if (_myrapi.Connected)
				{
				if (UnitConnected.HasValue == false || UnitConnected.Value == false)
					{
					UnitConnected = true;

					if (OnUnitConnectChange != null)
						OnUnitConnectChange(this, new EventArgs());
					}
				}
			else
				{
				// The device is present but RAPI is not connected, so a connection is attempted.
				// The result is read back from Connected, not from this call.
				_myrapi.Connect();

				if (_myrapi.Connected)
					{
					if (UnitConnected.HasValue == false || UnitConnected.Value == false)
						{
						UnitConnected = true;

						if (OnUnitConnectChange != null)
							OnUnitConnectChange(this, new EventArgs());
						}
					}
				else
					{
					if (UnitConnected.HasValue == false || UnitConnected.Value == true)
						{
						UnitConnected = false;
						if (OnUnitConnectChange != null)
							OnUnitConnectChange(this, new EventArgs());
						}
					}
				}
			}

		//
		//	Event handler
		//
		private void ActiveSync_Active()
			{
			// The Active notification does not mean RAPI is connected, so a connection is opened
			// here first if needed.
			if (!_myrapi.Connected)
				_myrapi.Connect();

			if (_myrapi.Connected)
				{
				if (UnitConnected.HasValue == false || UnitConnected.Value == false)
					{
					UnitConnected = true;

					if (OnUnitConnectChange != null)
						OnUnitConnectChange(this, new EventArgs());
					}
				}
			else
				{
				if (UnitConnected.HasValue == false || UnitConnected.Value == true)
					{
					UnitConnected = false;
					if (OnUnitConnectChange != null)
						OnUnitConnectChange(this, new EventArgs());
					}
				}

			}

		//
		//	Event handler
		//
		private void ActiveSync_Disconnect()
			{
			// Unlike the other paths, this raises the event even when UnitConnected was already
			// false. Subscribers may see repeated disconnect notifications.
			UnitConnected = false;

			if (OnUnitConnectChange != null)
				OnUnitConnectChange(this, new EventArgs());
			}

		#region Copy File to and from Active Sync Folders
		/// <summary>
		/// Transfer files to pocket pc folder.
		/// Allow the creation of sub folder to a device subfolder inthe Personal directory.
		/// For example, to copy to a folder called MyData\Rdc 5.4, from the PC 
		/// to the device, enter:
		///		folder = DeviceFolders.Personal,
		///		devicesubfolder{0} = "MyData"
		///		devicesubfolder{1} = "Rdc 5.4"
		/// Returns: true if successful, otherwise false.
		/// </summary>
		/// <param name="folder">
		///		Enum value of the folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="deviceSubFolders">
		///		null or List of sub folders.
		///		If not null, then add the range of folders.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="fileName">
		///		Desitiation file name.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="sourceFolder">
		///		Windows source folder where the input file is located.
		/// </param>
		/// <param name="overwrite">
		///		true to overwrite an exisiting file.
		///		otherwise false.
		///		Refer to other member functions for more details.
		/// </param>
		/// <returns>
		///		true of successful, otherwise false.
		/// </returns>
		public bool TransferFileToDeviceFolder(DeviceFolders folder,
			List<string> deviceSubFolders, string fileName, string sourceFolder,
			bool overwrite)
			{
			//	Ensure Active Sync is Available.
			if (!IsActiveSyncAvailable)
				return false;

			//	Ensure the .EndsWith()= does not contain 
			//	a slash at the end of String.
			if (sourceFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				sourceFolder = sourceFolder.Substring(0, sourceFolder.Length - 1);

			//	If the windows directory exists, add the file name.
			if (Directory.Exists(sourceFolder))
				sourceFolder = Path.Combine(sourceFolder, fileName);

			//	Ensure the source file exists.
			if (!File.Exists(sourceFolder))
				return false;

			//	Query if the unit is connected.
			Connect();

			//	Return false if.  Cannot copy to a PDA, if not connected.
			if (!UnitConnected.HasValue || UnitConnected.Value == false)
				return false;

			//	Create destination folder.
			CreateFolderInDeviceFolder(folder, string.Empty, string.Empty);

			//	Create the destination sub folder path if there is one....
			string existingSubFolder = string.Empty;

			// Folders are created one level at a time because each parent must exist before its
			// child. For example, ["MyData", "Rdc 5.4"] creates Personal\MyData and then
			// Personal\MyData\Rdc 5.4. A failed create, such as for an existing folder, is ignored
			// and the copy still goes ahead.
			if (deviceSubFolders != null && deviceSubFolders.Count > 0)
				{
				for (int idx = 0; idx < deviceSubFolders.Count; ++idx)
					{
					// existingSubFolder holds the path built so far, and the new level is created
					// under it.
					CreateFolderInDeviceFolder(folder, existingSubFolder, deviceSubFolders[idx]);
					existingSubFolder = CombineDeviceSubfolders(existingSubFolder, deviceSubFolders[idx]);
					}
				}

			//	The input arguments are valid read it the file....
			string targetDeviceFolder = MakeDeviceFilePath(folder, existingSubFolder, fileName);
			string deviceErrMsg = string.Empty;

			try
				{
				// sourceFolder now holds the full local file path, not a folder.
				_myrapi.CopyFileToDevice(sourceFolder, targetDeviceFolder, overwrite);
				return true;
				}
			catch (RAPIException ex)
				{
				//	Remote file exists exception.
				if (ex.Message.Equals("Could not open remote file"))
					return true;

				// The message is kept only in a local and is never returned, so callers see just
				// true or false.
				deviceErrMsg = ex.Message;
				}
			catch (Exception ex)
				{
				deviceErrMsg = ex.Message;
				}

			return false;
			}

		/// <summary>
		/// Get/copy a pocket pc file to a local windows directory.
		/// Allow the creation of sub folder to a device subfolder inthe Personal directory.
		/// For example, to copy to a folder called MyData\Rdc 5.4, from the PC 
		/// to the device, enter:
		///		folder = DeviceFolders.Personal,
		///		devicesubfolder = "MyData\Rdc 5.4"
		/// Returns true if successful, otherwise false.
		/// </summary>
		/// <param name="folder">
		///		Enum value of the folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="deviceSubFolder">
		///		null or a subolder.
		///		If not null, then make sub folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="fileName">
		///		Source file name (on device).
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="targetFolder">
		///		Target folder to put the file.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="overWrite">
		///		true to overwrite an exisiting file.
		///		otherwise false.
		///		Refer to other member functions for more details.
		/// </param>
		/// <returns>
		///		true of successful, otherwise false.
		/// </returns>
		public bool GetFileFromDeviceFolder(DeviceFolders folder, string deviceSubFolder,
			string fileName, string targetFolder, bool overWrite)
			{
			//	Ensure Active Sync is Available.
			if (!IsActiveSyncAvailable)
				return false;

			//	Query if the unit is connected.
			Connect();

			//	Return false if.  Cannot copy to a PDA, if not connected.
			if (!UnitConnected.HasValue || UnitConnected.Value == false)
				return false;

			//	Get the device path of the file.
			string deviceFile;

			// The same path building is used for every device operation: system folder, then sub
			// folder, then file name.
			deviceFile = MakeDeviceFilePath(folder, deviceSubFolder, fileName);

			// Checking first lets a missing device file return false without relying on an
			// exception from the copy.
			if (!FileExists(deviceFile))
				return false;

			//	Ensure the windows directory exists.
			if (targetFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				targetFolder = targetFolder.Substring(0, targetFolder.Length - 1);

			//	Ensure the windows directory exists.
			if (!Directory.Exists(targetFolder))
				return false;

			//	Define the locale file path.
			targetFolder = Path.Combine(targetFolder, fileName);

			//	Read the device file, create a copy of it.
			try
				{
				// The argument order is local target first, then device source.
				_myrapi.CopyFileFromDevice(targetFolder, deviceFile, overWrite);
				}
			catch (RAPIException)
				{ return false; }
			catch (Exception)
				{ return false; }

			return true;
			}

		/// <summary>
		/// Get a pocket PC file size.
		/// Allow the creation of sub folder to a device subfolder inthe Personal directory.
		/// For example, to copy to a folder called MyData\Rdc 5.4, from the PC 
		/// to the device, enter:
		///		folder = DeviceFolders.Personal,
		///		devicesubfolder = "MyData\Rdc 5.4"
		/// Returns true if successful, otherwise false.
		/// </summary>
		/// <param name="folder">
		///		Enum value of the folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="deviceSubFolder">
		///		null or a subolder.
		///		If not null, then make sub folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="fileName">
		///		Source file name (on device).
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="fileSize">
		/// Return the number of bytes in a file.
		/// </param>
		/// <returns>
		///		true of successful, otherwise false.
		/// </returns>
		public bool GetDeviceFileSize(DeviceFolders folder, string deviceSubFolder,
			string fileName, ref long fileSize)
			{
			//	Ensure Active Sync is Available.
			if (!IsActiveSyncAvailable)
				return false;

			//	Query if the unit is connected.
			Connect();

			//	Return false if.  Cannot copy to a PDA, if not connected.
			if (!UnitConnected.HasValue || UnitConnected.Value == false)
				return false;

			//	Get the device path of the file.
			string deviceFile;

			// fileSize is only written on success. On failure the caller's value is left
			// unchanged.
			deviceFile = MakeDeviceFilePath(folder, deviceSubFolder, fileName);

			try
				{
				// Any exception, including a missing file, becomes false, so "no file" and "read
				// error" cannot be told apart.
				fileSize = _myrapi.GetDeviceFileSize(deviceFile);
				return true;
				}
			catch
				{ }

			return false;
			}

		/// <summary>
		/// Delete a file on the device.
		/// Allow the creation of sub folder to a device subfolder inthe Personal directory.
		/// For example, to copy to a folder called MyData\Rdc 5.4, from the PC 
		/// to the device, enter:
		///		folder = DeviceFolders.Personal,
		///		devicesubfolder = "MyData\Rdc 5.4"
		/// Returns true if successful, otherwise false.
		/// </summary>
		/// <param name="folder">
		///		Enum value of the folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="deviceSubFolder">
		///		null or a subolder.
		///		If not null, then make sub folder.
		///		Refer to other member functions for more details.
		/// </param>
		/// <param name="fileName">
		///		Source file name (on device).
		///		Refer to other member functions for more details.
		/// </param>
		/// <returns>
		///		true of successful, otherwise false.
		/// </returns>
		public bool DeleteFileOnDevice(DeviceFolders folder, string deviceSubFolder,
			string fileName)
			{
			//	Ensure Active Sync is Available.
			if (!IsActiveSyncAvailable)
				return false;

			//	Query if the unit is connected.
			Connect();

			//	Return false if.  Cannot copy to a PDA, if not connected.
			if (!UnitConnected.HasValue || UnitConnected.Value == false)
				return false;

			//	Get the device path of the file.
			string deviceFile;

			deviceFile = MakeDeviceFilePath(folder, deviceSubFolder, fileName);

			// A file that does not exist counts as deleted, so repeated calls return true.
			if (FileExists(deviceFile))
				{
				try
					{
					// Only a failure while deleting an existing file returns false.
					_myrapi.DeleteDeviceFile(deviceFile);
					return true;
					}
				catch (RAPIException)
					{ return false; }
				catch (Exception)
					{ return false; }
				}

			//	return true, file alrady deleted.
			return true;
			}

		#endregion

		#region Device Folder routines....

		/// <summary>
		/// Method to make concatenated device sub folders.
		/// If the PathPrimary + PathSecondary exceed 248, then a
		/// PathTooLong is thrown.  Could cause an error if you 
		/// search for the file again.
		/// </summary>
		///	<param name="subFolderPrimary">First Device folder to combine.</param>
		///	<param name="subFolderSecondary">Second Device folder to combine.</param>
		///	<returns>Combined Sub folder string.  This can be
		///		used in the CreateFolderInDeviceFolder or
		///		MakeDeviceFilePath functions.
		///	</returns>
		public string CombineDeviceSubfolders(string subFolderPrimary, string subFolderSecondary)
			{
			// If subFolderSecondary is rooted (starts with '\'), Path.Combine returns it alone and
			// drops subFolderPrimary. An empty part adds nothing.
			return Path.Combine(subFolderPrimary, subFolderSecondary);
			}

		#region Private Fuction - Create Device Subfolders....
		 
		private bool CreateFolderInDeviceFolder(DeviceFolders folder, string ExistingSubFolder, string NewSubFolder)
			{
			// NewSubFolder goes in the file-name slot, so it becomes the last path level. When
			// both sub folders are empty, this targets the system folder itself.
			string newFolder = MakeDeviceFilePath(folder, ExistingSubFolder, NewSubFolder);

			try
				{
				_myrapi.CreateDeviceDirectory(newFolder);
				return true;
				}
			catch (RAPIException)
				{
				}
			catch (Exception)
				{ }

			return false;
			}

		#endregion

		//
		//	Create the path to the device file path.
		//
		private string MakeDeviceFilePath(DeviceFolders folder, string subfolder, string fileName)
			{
			// An empty subfolder is skipped by Path.Combine. For example, Root with subfolder
			// "MyData" and file "a.txt" gives "\MyData\a.txt".
			return Path.Combine(Path.Combine(ResolveDeviceFolder(folder), subfolder), fileName);
			}

		/// <summary>
		/// Check if a specfic folders exists on a pocket pc device.
		/// </summary>
		/// <param name="folder">
		/// Pocket PC internal folder to search.
		///		For example, to checked if 'My Documents\VALREREN EE\sys'
		///		exists, enter DeviceFolders.Person.
		///		'My Documents' in DeviceFolders.Personal, then add 'VALREREN EE\sys' to the subfolder.
		///		If folder == Root? then subfolder includes the base folder.
		/// </param>
		/// <param name="subfolder">
		/// If 'VALREREN EE\sys' is to be cecked for:
		///		Personal 'My Documents'
		///		VALREREN EE\sys
		/// Subfolders have back slashes and may not end with a back slash.
		/// </param>
		/// <returns>
		///		false if retrictions in function arugments.
		///		false if folder does ont exists.
		///		true if folder exists.
		/// </returns>
		public bool FolderExists(DeviceFolders folder, string subfolder)
			{
			if (!IsActiveSyncAvailable)
				return false;

			// The file-existence check is reused for folders. Unlike the transfer methods, this
			// does not call Connect() first, so it relies on the current RAPI connection.
			return FileExists(Path.Combine(ResolveDeviceFolder(folder), subfolder));
			}

		/// <summary>
		/// Check if a specfic folders and file exists on a pocket pc device.
		/// Allow the creation of sub folder to a device subfolder inthe Personal directory.
		/// For example, to copy to a folder called MyData\Rdc 5.4, from the PC 
		/// to the device, enter:
		///		folder = DeviceFolders.Personal,
		///		devicesubfolder = "MyData\Rdc 5.4"
		/// </summary>
		/// <param name="folder">
		/// Pocket PC internal folder to search.
		///		For example, to checked if 'My Documents\VALREREN EE\sys'
		///		exists, enter DeviceFolders.Person.
		///		'My Documents' in DeviceFolders.Personal, then add 'VALREREN EE\sys' to the subfolder.
		///		If folder == Root, then subfolder includes the base folder.
		/// </param>
		/// <param name="subfolder">
		/// If 'VALREREN EE\sys' is to be cecked for:
		///		Personal 'My Documents'
		///		VALREREN EE\sys
		/// Subfolders have back slashes and may not end with a back slash.
		/// </param>
		/// <param name="fileName">
		/// File to check for.
		/// </param>
		/// <returns>
		///		false if retrictions in function arugments.
		///		false if file does ont exists.
		///		true if file exists.
		/// </returns>
		public bool FileExists(DeviceFolders folder, string subfolder, string fileName)
			{
			if (!IsActiveSyncAvailable)
				return false;

			return FileExists(MakeDeviceFilePath(folder, subfolder, fileName));
			}

		/// <summary>
		/// Check if a specfic folders and file exists on a pocket pc device.
		/// Allow the creation of sub folder to a device subfolder inthe Personal directory.
		/// For example, to copy to a folder called MyData\Rdc 5.4, from the PC
		/// to the device, enter:
		///		folder = DeviceFolders.Personal,
		///		devicesubfolder = "MyData\Rdc 5.4"
		/// </summary>
		/// <param name="devicePath">
		///		Windows folder and file name.
		///		Such as Path.Combine(Path.Combine(ResolveDeviceFolder(folder), subfolder), fileName);
		///		If device file specxity the device name..'
		/// </param>
		private bool FileExists(string devicePath)
			{
			try
				{
				// All exceptions map to false, so callers cannot tell "absent" from "query
				// failed".
				return _myrapi.DeviceFileExists(devicePath);
				}
			catch (RAPIException)
				{ }
			catch (Exception)
				{ }

			return false;
			}

		/// <summary>
		/// Returns null when ActiveSync is unavailable, the unit is not connected, or enumeration
		/// throws. A successful query with no matches returns an empty list, not null. fileName is
		/// passed into the device path, so it may carry a search pattern.
		/// </summary>
		public List<FileData> EnumFiles(DeviceFolders folder, string deviceSubFolder, string fileName)
			{
			//	Ensure Active Sync is Available.
			if (!IsActiveSyncAvailable)
				return null;

			//	Query if the unit is connected.
			Connect();

			//	Return false if.  Cannot copy to a PDA, if not connected.
			if (!UnitConnected.HasValue || UnitConnected.Value == false)
				return null;

			//	Get the device path of the file.
			string deviceFile;

			deviceFile = MakeDeviceFilePath(folder, deviceSubFolder, fileName);
			FileList fileList;

			try
				{
				fileList = _myrapi.EnumFiles(deviceFile);
				}
			catch (RAPIException)
				{ return null; }
			catch (Exception)
				{ return null; }

			List<FileData> data = new List<FileData>();

			// 0x10 is the Windows directory attribute bit and 0x01 is the read-only bit.
			if (fileList != null && fileList.Count > 0)
				foreach (FileInformation fi in fileList)
					{
					//	FileData is a struct.
					FileData fileData = new FileData(((fi.FileAttributes & 0x10) == 0x10),
						((fi.FileAttributes & 0x01) == 0x01),
						fi.CreateTime,
						fi.LastAccessTime,
						fi.LastWriteTime,
						fi.FileSize,
						fi.FileName);

					data.Add(fileData);
					}

			return data;
			}


		/// <summary>
		/// Return a string to a pocket pc folder.
		/// </summary>
		/// <param name="folder">
		/// Pocket PC internal folder define by the eunm.
		/// </param>
		/// <returns>
		/// Path to the folder is Active Sync is available.
		/// </returns>
		private string ResolveDeviceFolder(DeviceFolders folder)
			{
			// Enum values not listed below leave this empty. The resulting paths are then built
			// from the sub folder and file name alone, with no device root.
			string devicePath = string.Empty;

			switch (folder)
				{
				case DeviceFolders.Desktop:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.Desktop);
					break;

				case DeviceFolders.Favorites:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.Favorites);
					break;

				case DeviceFolders.Fonts:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.Fonts);
					break;

				case DeviceFolders.Personal:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.Personal);
					break;

				case DeviceFolders.StartUp_Programs:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.Programs);
					break;

				case DeviceFolders.Recent:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.Recent);
					break;

				case DeviceFolders.StartUp:
					devicePath = _myrapi.GetDeviceSystemFolderPath(SystemFolders.StartUp);
					break;

				case DeviceFolders.Program_Files:
					// This is a fixed path, not queried from the device, and gives "\Program
					// Files".
					devicePath = string.Concat(Path.DirectorySeparatorChar, @"Program Files");
					break;

				case DeviceFolders.Root:
					//	THE LAST CHARACTER IN THE DeviceFolders.Root
					//	NEEDS TO BE A '\'.  BE CAREFULT IF ADDING TO THIS
					//	ENUM SINCE YOU MIGHT HAVE TO ADD A LAST '\'.
					devicePath = Path.DirectorySeparatorChar.ToString();
					// For Root, the path is just '\', so the sub folder must carry the whole path
					// below the root.
					break;
				}

			return devicePath;
			}
		#endregion
		}
	}
