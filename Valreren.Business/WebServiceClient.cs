/*
 * Holds a data-contract description of one named plug-in service and fills in its installation
 * details from the local machine's registry. UpdateFromRegistry drives the flow. It checks that
 * the plug-in's key exists, then reads each value through helpers that each reopen the key via
 * GetKey, trying the newer path before the older one. m_Name is the registry subkey name, so it
 * must be set before any registry read. NoteOnline records reachability and timing separately, and
 * those members carry no DataMember attribute, so they are not part of the data contract.
 */
using System;
using System.Net.NetworkInformation;
using Valreren.Framework.Business.Interfaces;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Microsoft.Win32;
using System.Net;

namespace Valreren.Business
{
    [Serializable]
    [PrimaryClientInterface(typeof(IWebServiceClient)), DataContract]
    public class WebServiceClient : BusinessObjectBase<WebServiceClient>, IWebServiceClient
    {
        /// <summary>
        /// These are the two base paths under HKEY_LOCAL_MACHINE. GetKey appends the plug-in name
        /// to each, so a plug-in named "X" is looked up at the new path plus "\X" first, then at
        /// the old one.
        /// </summary>
        private string RegPath_New = @"Software\Valreren\Valreren PlugIns";
        private string RegPath_Old = @"Software\JALBERIO\Valreren PlugIns";

        private string m_Name;
        private int m_TimeOutSeconds;
        private DateTime m_LastUpdated;
        private bool m_IsOnline;

        private string m_ServiceDescription;
        private string m_MachineInstalledOn;
        private string m_InstallationFolder;
        private string m_LogFilesFolder;
        private Version m_CurrentVersion;
        private Version m_NextVersion;
        private bool m_UninstallsWithValreren;
        private string m_HelpFile;
        private bool m_InstalledLocally;
        private bool m_Disregarded;

        #region Construction
        
        /// <summary>
        /// Copies every field from another WebServiceClient. If wsc is anything else, the fields
        /// keep their type defaults (null name, zero timeout), unlike the parameterless
        /// constructor, which sets the " - Unknown -" placeholder. The Version references are
        /// shared rather than cloned, which is harmless because Version is immutable.
        /// </summary>
        public WebServiceClient(object wsc)
            : base(wsc)
        {
            WebServiceClient copyFrom = wsc as WebServiceClient;
            if(copyFrom == null)
                return;

            m_Name = copyFrom.m_Name;
            m_TimeOutSeconds = copyFrom.m_TimeOutSeconds;
            m_LastUpdated = copyFrom.m_LastUpdated;
            m_IsOnline = copyFrom.m_IsOnline;
            m_CurrentVersion = copyFrom.m_CurrentVersion;
            m_ServiceDescription = copyFrom.m_ServiceDescription;
            m_HelpFile = copyFrom.m_HelpFile;
            m_InstallationFolder = copyFrom.m_InstallationFolder;
            m_LogFilesFolder = copyFrom.m_LogFilesFolder;
            m_MachineInstalledOn = copyFrom.m_MachineInstalledOn;
            m_NextVersion = copyFrom.m_NextVersion;
            m_UninstallsWithValreren = copyFrom.m_UninstallsWithValreren;
            m_InstalledLocally = copyFrom.m_InstalledLocally;
            m_Disregarded = copyFrom.m_Disregarded;
        }

        /// <summary>
        /// The placeholder name and the MinValue timestamp mark a client that has not been seen
        /// online. The installation fields stay null until UpdateFromRegistry runs.
        /// </summary>
        public WebServiceClient() : base("")
        {
            m_Name = " - Unknown -";
            m_TimeOutSeconds = 0;
            m_LastUpdated = DateTime.MinValue;
            m_IsOnline = false;
        }

        /// <summary>
        /// The name also serves as the registry subkey name that GetKey uses.
        /// </summary>
        public WebServiceClient(string name) : base("")
        {
            m_Name = name;
            m_TimeOutSeconds = 0;
            m_LastUpdated = DateTime.MinValue;
            m_IsOnline = false;
        }

        #endregion Construction

        public override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        #region properties

        [DataMember]
        public virtual string Name
        {
            get { return m_Name; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_Name = value; }
        }

        [DataMember]
        public virtual string ServiceDescription
        {
            get { return m_ServiceDescription; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_ServiceDescription = value; }
        }
        
        [DataMember]
        public virtual string MachineInstalledOn
        {
            get { return m_MachineInstalledOn; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_MachineInstalledOn = value; }
        }

        [DataMember]
        public virtual string InstallationFolder
        {
            get { return m_InstallationFolder; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_InstallationFolder = value; }
        }

        [DataMember]
        public virtual string LogFilesFolder
        {
            get { return m_LogFilesFolder; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_LogFilesFolder = value; }
        }

        [DataMember]
        public virtual Version CurrentVersion
        {
            get { return m_CurrentVersion; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_CurrentVersion = value; }
        }

        [DataMember]
        public virtual Version NextVersion
        {
            get { return m_NextVersion; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_NextVersion = value; }
        }

        [DataMember]
        public virtual bool UninstallsWithValreren
        {
            get { return m_UninstallsWithValreren; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_UninstallsWithValreren = value; }
        }

        [DataMember]
        public virtual string HelpFile
        {
            get { return m_HelpFile; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_HelpFile = value; }
        }

        [DataMember]
        public virtual bool InstalledLocally
        {
            get { return m_InstalledLocally; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_InstalledLocally = value; }
        }

        [DataMember]
        public virtual bool Disregarded
        {
            get { return m_Disregarded; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_Disregarded = value; }
        }

        public virtual bool Online
        {
            get { return m_IsOnline; }
            [Propagate(InterfaceType = typeof(WebServiceClient))]
            set { m_IsOnline = value; }
        }

        public DateTime LastUpdated
        {
            get { return m_LastUpdated; }
            set { m_LastUpdated = value; }
        }


        public int TimeOutSeconds
        {
            get { return m_TimeOutSeconds; }
            set { m_TimeOutSeconds = value; }
        }

        #endregion

        /// <summary>
        /// Lists the types that appear in this object's data contract: the class itself and
        /// Version, which is the type of CurrentVersion and NextVersion.
        /// </summary>
        public static List<Type> GetTypesInvolved()
        {
            List<Type> classTypesInvolved = new List<Type>();
            classTypesInvolved.Add(typeof (WebServiceClient));
            classTypesInvolved.Add(typeof (Version));
            return classTypesInvolved;
        }

        /// <summary>
        /// Online is set through its property setter, while the timestamp and timeout are written
        /// straight to their fields.
        /// </summary>
        internal void NoteOnline(DateTime lastUpdated, int timeOutSeconds)
        {
            Online = true;
            m_LastUpdated = lastUpdated;
            m_TimeOutSeconds = timeOutSeconds;
        }

        /// <summary>
        /// When no key exists under either path, nothing is changed, so InstalledLocally and the
        /// other fields keep whatever values they already had. Each helper reopens the key, so one
        /// full update opens it nine times.
        /// </summary>
        internal void UpdateFromRegistry()
        {
            if (HasRegistryEntries())
            {
                InstalledLocally = true;

                ServiceDescription = GetStringFromRegistry("ShortDescription");
                // The machine name comes from the current host, not from the registry.
                MachineInstalledOn = GetFQDN();
                InstallationFolder = GetStringFromRegistry("InstallationFolder");
                LogFilesFolder = GetStringFromRegistry("LogFilesLocation");
                CurrentVersion = GetVersionFromRegistry("RunningVersion");
                NextVersion = GetVersionFromRegistry("AvailableVersion");
                // Only presence matters here: any non-empty Uninstaller value gives true, while a
                // missing or empty one gives false.
                UninstallsWithValreren = !string.IsNullOrEmpty(GetStringFromRegistry("Uninstaller"));
                HelpFile = GetStringFromRegistry("HelpFile");
                // Only an exact 1 counts. A missing value reads as 0, and a stored 2 also gives
                // false.
                Disregarded = GetWordFromRegistry("IgnoreUpdate") == 1;
            }
        }

        /// <summary>
        /// Joins the host name and the IP domain name with a dot unless the host name already
        /// contains the domain; for example, host "srv1" in domain "corp.local" gives
        /// "srv1.corp.local". With no domain the domain name is empty, Contains("") is true, and
        /// the bare host name is returned.
        /// </summary>
        public static string GetFQDN()
        {
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string hostName = Dns.GetHostName();

            string fqdn = "";
            if (!hostName.Contains(domainName))
                fqdn = hostName + "." + domainName;
            else
                fqdn = hostName;

            return fqdn;
        }

        #region helper methods

        /// <summary>
        /// Returns "" when the key or the value is missing, so callers get an empty string rather
        /// than null. The value must be stored as a string, since it is cast directly.
        /// </summary>
        private string GetStringFromRegistry(string valueName)
        {
            string stringValueFromRegistry = "";
            RegistryKey key = GetKey();
            if (key != null)
            {
                using (key)
                {
                    stringValueFromRegistry = (string)key.GetValue(valueName, "");
                }
                key.Close();
            }
            return stringValueFromRegistry;
        }

        private RegistryKey GetKey()
        {
            // OpenSubKey with one argument opens the key read-only and returns null when the path
            // is absent, which is what lets the fallback test below work.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(RegPath_New + "\\" + m_Name);
            if (key == null)
                key = Registry.LocalMachine.OpenSubKey(RegPath_Old + "\\" + m_Name);

            return key;
        }

        /// <summary>
        /// The default 0 is boxed as an int, so a missing value unboxes to 0. A stored value must
        /// be a DWORD for the int cast to succeed.
        /// </summary>
        private int GetWordFromRegistry(string valueName)
        {
            int val = 0;
            RegistryKey key = GetKey();
            if (key != null)
            {
                using (key)
                {
                    object value = key.GetValue(valueName, 0);
                    val = (int)value;
                }
                key.Close();
            }
            return val;
        }

        private Version GetVersionFromRegistry(string valueName)
        {
            Version versionValueFromRegistry = new Version(0, 0, 0, 0);

            string stringValueFromRegistry = GetStringFromRegistry(valueName);
            try
            {
                Version versionToReturn = new Version(stringValueFromRegistry);
                versionValueFromRegistry = versionToReturn;
            }
            catch (Exception)
            {
            }
            return versionValueFromRegistry;
        }

        /// <summary>
        /// Only tests that the key can be opened and releases it at once. It does not check that
        /// any of the expected values are present.
        /// </summary>
        private bool HasRegistryEntries()
        {
            bool exists;
            RegistryKey key = GetKey();
            if (key == null)
                exists = false;
            else
            {
                exists = true;
                key.Close();
                key.Dispose();
            }
            return exists;
        }
        
        #endregion helper methods

    }
}
