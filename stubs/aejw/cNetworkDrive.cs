// Stand-in for the aejw network drive class (cNetworkDrive), outside code that no package
// registry serves. It keeps the drive mappings the server makes, with their credentials, in the
// XML file at PersistPath, and reconnects them at start; it does not attach a share to a drive
// letter of the operating system. Only the members the server calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace aejw
{
    public class cNetworkDrive
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, cNetworkDrive> s_Mapped = new Dictionary<string, cNetworkDrive>(StringComparer.OrdinalIgnoreCase);

        public static string PersistPath { get; set; }

        public bool Force { get; set; }
        public bool Persistent { get; set; }
        public bool PromptForCredentials { get; set; }
        public bool SaveCredentials { get; set; }
        public string LocalDrive { get; set; }
        public string ShareName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Maps ShareName on LocalDrive. A drive letter already in use is an error unless Force is
        /// set. A persistent mapping is written to PersistPath.
        /// </summary>
        public void MapDrive(string username, string password)
        {
            if (string.IsNullOrEmpty(LocalDrive) || string.IsNullOrEmpty(ShareName))
                throw new ArgumentException("Drive letter and share name are required");
            lock (s_Lock)
            {
                if (s_Mapped.ContainsKey(LocalDrive) && !Force)
                    throw new InvalidOperationException("The drive " + LocalDrive + " is already in use");
                UserName = SaveCredentials ? username : null;
                Password = SaveCredentials ? password : null;
                s_Mapped[LocalDrive] = this;
                if (Persistent)
                    Save();
            }
        }

        /// <summary>
        /// Maps a persisted drive again with its stored credentials.
        /// </summary>
        public void MapDriveAtStart()
        {
            bool force = Force;
            Force = true;
            MapDrive(UserName, Password);
            Force = force;
        }

        public void UnMapDrive(string localDrive)
        {
            lock (s_Lock)
            {
                if (!s_Mapped.Remove(localDrive))
                    throw new InvalidOperationException("The drive " + localDrive + " is not mapped");
                Save();
            }
        }

        /// <summary>
        /// The share mapped on a drive ("X:" or "X:\"), or an empty string.
        /// </summary>
        public string GetMappedShareName(string localDrive)
        {
            lock (s_Lock)
            {
                cNetworkDrive drive;
                return s_Mapped.TryGetValue(localDrive.Substring(0, 2), out drive) ? drive.ShareName : string.Empty;
            }
        }

        public static cNetworkDrive GetPersistedDrive(string localDrive)
        {
            foreach (cNetworkDrive drive in Load())
                if (string.Equals(drive.LocalDrive, localDrive, StringComparison.OrdinalIgnoreCase))
                    return drive;
            return null;
        }

        public static void ReconnectPersistedDrives()
        {
            foreach (cNetworkDrive drive in Load())
                drive.MapDriveAtStart();
        }

        private static List<cNetworkDrive> Load()
        {
            if (string.IsNullOrEmpty(PersistPath) || !File.Exists(PersistPath))
                return new List<cNetworkDrive>();
            using (FileStream fs = File.OpenRead(PersistPath))
                return (List<cNetworkDrive>)new XmlSerializer(typeof(List<cNetworkDrive>)).Deserialize(fs);
        }

        private static void Save()
        {
            if (string.IsNullOrEmpty(PersistPath))
                return;
            List<cNetworkDrive> persistent = new List<cNetworkDrive>();
            foreach (cNetworkDrive drive in s_Mapped.Values)
                if (drive.Persistent)
                    persistent.Add(drive);
            Directory.CreateDirectory(Path.GetDirectoryName(PersistPath));
            using (FileStream fs = File.Create(PersistPath))
                new XmlSerializer(typeof(List<cNetworkDrive>)).Serialize(fs, persistent);
        }
    }
}
