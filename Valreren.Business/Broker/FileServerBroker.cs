/*
 * Stores, reads, deletes and lists files under one server folder for remote clients, who name
 * files by paths relative to that folder. Each public file operation turns the client name into a
 * server path through the Calc and Validate helpers. These helpers reject rooted names and any
 * path that resolves outside the storage folder. The disk work runs while holding one static lock.
 * StoreFile and DeleteFile then report Created, Modified or Deleted to the status object set in
 * AfterLoad, after the lock is released. Clients reach the broker through the static
 * ClientInstance or BusinessInstance properties.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

using Valreren.Framework.Business.IBroker;

using Valreren.Foundation.UserAuthenticationCommon;

using Valreren.Foundation.Persistation;
using Valreren.Business.Interfaces;
using JALBERIO.ValreRen.Options;
using Valreren.Framework.Utilities;
using Valreren.Remoting.Configuration;



namespace Valreren.Business.Broker
{
   [Serializable]
   public class FileServerBroker : 
      BrokerBase<IFileServerStatus>,
      Valreren.Framework.Business.IBroker.IFileServerBroker,
      IFileServerBrokerBusiness
   {

      // member data
      public static string RemotingName = "FileServerBroker.rem";
      /// <summary>
      /// Static, so every broker instance in the process serializes its file access on the same
      /// lock.
      /// </summary>
      private static object LockObj = new object();

      private string m_StorageFolder;


      /// <summary>
      /// Set by the constructor, so in the process that creates the broker the static accessors
      /// return that object instead of asking the remoting configuration.
      /// </summary>
      private static Valreren.Framework.Business.IBroker.IFileServerBroker instance = null;
      private Valreren.Business.FileServerStatus.IFileServerStatusBusiness m_Status;

      #region Constructor
      public FileServerBroker()
      {
         instance = this;
         // The default storage folder is Data\FileServerFiles beside the executing assembly. The
         // option check below may replace it. The folder is created if missing, so later
         // operations can assume it exists.
         m_StorageFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Data\\FileServerFiles");
         if (OptionControl.IsSYSALIX) m_StorageFolder = GetThisApplicationsDataFolder();
         if (!Directory.Exists(m_StorageFolder)) Directory.CreateDirectory(m_StorageFolder);
      }
      #endregion


      #region Broker Name

      protected override string GetBrokerName()
      {
         return "FileServerBroker";
      }

      #endregion

      #region Instantiation

      private static IFileServerBroker Instance
      {
         get
         {
            if (instance == null)
               instance = RemotingConfigBase.Instance.GetBroker<IFileServerBroker, IFileServerStatus>();
            return instance;
         }
      }

      public static IFileServerBroker ClientInstance
      {
         get
         {
            return Instance;
         }
      }

      public static IFileServerBrokerBusiness BusinessInstance
      {
         get
         {
            return Instance as IFileServerBrokerBusiness;
         }
      }

      /// <summary>
      /// Returning null gives the remoted object an infinite lease, so it is not disconnected while
      /// clients hold proxies to it.
      /// </summary>
      public override object InitializeLifetimeService()
      {
         // By default lifetime isn't set.
         return null;
      }

      #endregion

      #region Persistence

      protected override void InternalInitialize()
      {
      }

      public override void TestSetup()
      {
         Initialize();
      }

      protected override bool CanPersist()
      {
         return false;
      }

      protected override void AfterLoad()
      {
         // Creates or fetches the status object under Guid.Empty and reads it back as entry 0 of
         // the broker list. StoreFile and DeleteFile report through m_Status, which is set only
         // here, so this must run before they are used.
         bool isNew;
         IFileServerStatus status = brokerObjects_.GetNewOrExistingOutsideList<Valreren.Business.FileServerStatus.FileServerStatus>(Guid.Empty, out isNew);
         brokerObjects_.AddNewlyCreatedObject(status);
         m_Status = brokerObjects_[0] as Valreren.Business.FileServerStatus.IFileServerStatusBusiness;
      }


      #endregion Persistence

      #region IFileServerBroker Members

      /// <summary>
      /// Both paths go through GetFullPath so segments such as .. collapse before comparing. The
      /// root's trailing separator is trimmed and then re-added, so a sibling such as
      /// FileServerFiles2 does not count as inside. Case is ignored.
      /// </summary>
      private bool IsInsideStorageFolder(string path)
      {
         string root = Path.GetFullPath(m_StorageFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
         string full = Path.GetFullPath(path);
         return full.Equals(root, StringComparison.OrdinalIgnoreCase) ||
            full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Rejects rooted names and names that resolve outside the storage folder, such as ..\x. A
      /// name ending in a separator, like sub\, has an empty file part and is rejected. Exceptions
      /// from path parsing, for example on invalid characters, leave the result false.
      /// </summary>
      private bool ValidateClientFileName(string clientFileName)
      {
         bool valid = false;
         try
         {
            if (!Path.IsPathRooted(clientFileName))
            {
               string filePath = Path.Combine(m_StorageFolder, clientFileName);
               string folder = Path.GetDirectoryName(filePath);
               string file = Path.GetFileName(filePath);
               valid = filePath != null && folder != null && file != null &&
                  file.Length > 0 && IsInsideStorageFolder(filePath);
            }
         }
         catch { }
         return valid;
      }

      /// <summary>
      /// Same rules as ValidateClientFileName, except an empty file part is allowed, so the storage
      /// folder itself is valid.
      /// </summary>
      private bool ValidateClientFolder(string clientFolder)
      {
         bool valid = false;
         try
         {
            if (!Path.IsPathRooted(clientFolder))
            {
               string folder = Path.Combine(m_StorageFolder, clientFolder);
               valid = folder != null && IsInsideStorageFolder(folder);
            }
         }
         catch { }

         return valid;
      }

      /// <summary>
      /// Returns the full server path, or an empty string when validation fails; the empty string
      /// never names an existing file.
      /// </summary>
      private string CalcServerFileName(string clientFileName)
      {
         if (ValidateClientFileName(clientFileName))
            return Path.Combine(m_StorageFolder, clientFileName);
         else return "";
      }

      private string CalcServerFolder(string folderName)
      {
         if (ValidateClientFolder(folderName))
            return Path.Combine(m_StorageFolder, folderName);
         else return "";
      }

      /// <summary>
      /// Strips the storage folder and the separator after it. For example, with folder
      /// C:\App\Data\FileServerFiles, the path C:\App\Data\FileServerFiles\a\b.txt becomes a\b.txt.
      /// Paths that do not start with the folder come back unchanged.
      /// </summary>
      private string CalcClientFileName(string serverFileName)
      {
         string clientFileName = serverFileName;
         if (serverFileName.StartsWith(m_StorageFolder))
            clientFileName = serverFileName.Remove(0, m_StorageFolder.Length + 1);
         return clientFileName;
      }

      public bool FileExists(string fileName)
      {
         DateTime lastUpdated;
         return FileExists(fileName, out lastUpdated);
      }

      /// <summary>
      /// lastUpdated is the file's last write time in UTC, or DateTime.MinValue when the file is
      /// absent or the name is invalid.
      /// </summary>
      public bool FileExists(string fileName, out DateTime lastUpdated)
      {
         bool exists = false;
         lastUpdated = DateTime.MinValue;

         string serverFileName;
         using (SmartMonitor.Lock(LockObj))
         {
            serverFileName = CalcServerFileName(fileName);
            if (serverFileName != null)
            {
               exists = File.Exists(serverFileName);
               if (exists)
                  lastUpdated = File.GetLastWriteTimeUtc(serverFileName);
            }
         }

         return exists;
      }

      /// <summary>
      /// Null arguments and invalid names return without error. An existing file is deleted and
      /// rewritten, and missing subfolders are created first.
      /// </summary>
      public void StoreFile(string fileName, byte[] fileContents)
      {
         if (fileName == null || fileContents == null) return;

         bool exists;
         string serverFileName;
         using (SmartMonitor.Lock(LockObj))
         {

            serverFileName = CalcServerFileName(fileName);
            if (serverFileName == "") return;

            exists = File.Exists(serverFileName);
            if (exists)
               File.Delete(serverFileName);

            if (!Directory.Exists(Path.GetDirectoryName(serverFileName)))
               Directory.CreateDirectory(Path.GetDirectoryName(serverFileName));

            File.WriteAllBytes(serverFileName, fileContents);

         }

         // Raised after the lock is released: Modified when the file existed before the write,
         // Created otherwise.
         if (exists)
            m_Status.OnFileTouched(fileName, FileEvent.Modified);
         else
            m_Status.OnFileTouched(fileName, FileEvent.Created);
      }

      /// <summary>
      /// An invalid name maps to an empty path, for which File.Exists is false, so nothing is
      /// deleted and no event is raised.
      /// </summary>
      public void DeleteFile(string fileName)
      {
         bool result = false;
         string serverFileName;

         using (SmartMonitor.Lock(LockObj))
         {
            serverFileName = CalcServerFileName(fileName);
            if (File.Exists(serverFileName))
            {
               File.Delete(serverFileName);
               result = true;
            }
         }

         if (result)
            m_Status.OnFileTouched(fileName, FileEvent.Deleted);
      }

      /// <summary>
      /// Returns an empty array when the file is missing or the name is invalid, so an empty result
      /// cannot tell a missing file from an empty one.
      /// </summary>
      public byte[] ReadFile(string fileName)
      {
         byte[] fileContents = new byte[0];

         string serverFileName;

         using (SmartMonitor.Lock(LockObj))
         {
            serverFileName = CalcServerFileName(fileName);
            if (File.Exists(serverFileName))
               fileContents = File.ReadAllBytes(serverFileName);
         }

         return fileContents;
      }

      /// <summary>
      /// Lists files directly inside the client folder that match searchPattern, as client-relative
      /// names. Null arguments, an invalid folder or a missing folder all give an empty array,
      /// never null.
      /// </summary>
      public string[] FilesInFolder(string folderName, string searchPattern)
      {
         string[] result = null;

         if (folderName != null && searchPattern != null)
         {
            string serverFolder = CalcServerFolder(folderName);
            using (SmartMonitor.Lock(LockObj))
            {
               if (Directory.Exists(serverFolder))
               {
                  result = Directory.GetFiles(serverFolder, searchPattern);
                  for (int i = 0; i < result.Length; i++)
                     result[i] = CalcClientFileName(result[i]);
               }
            }
         }

         if (result == null)
            result = new string[0];

         return result;
      }
      #endregion
   }
}
