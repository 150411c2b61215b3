using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Framework.Utilities;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// Lists the plug-in services (web service clients) installed beside the server. Each
    /// plug-in publishes its details under HKLM\Software\Valreren\Valreren PlugIns\&lt;name&gt;; a
    /// plug-in whose entry has gone turns offline when its time-out has passed, and stays in the
    /// list until it is removed.
    /// </summary>
    [Serializable()]
    public class WebServiceClientBroker : BrokerBase<IWebServiceClient>, IWebServiceClientBroker
    {
        public static string RemotingName = "WebServiceClientBroker.rem";

        private static readonly string[] c_PlugInRegistryPaths = { @"Software\Valreren\Valreren PlugIns", @"Software\JALBERIO\Valreren PlugIns" };
        private const int c_RefreshPeriodMs = 30000;

        private static WebServiceClientBroker instance = null;
        private System.Threading.Timer m_RefreshTimer;

        public WebServiceClientBroker()
            : base()
        {
            instance = this;
        }

        public static WebServiceClientBroker Instance
        {
            get
            {
                instance = instance ?? (WebServiceClientBroker)RemotingConfigBase.Instance.GetBroker<IWebServiceClientBroker, IWebServiceClient>();
                return instance;
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting lease never expires.
            return null;
        }

        protected override void InternalInitialize()
        {
            RefreshFromRegistry();
        }

        protected override bool CanPersist()
        {
            return true;
        }

        protected override List<Type> GetPersistationTypesInvolved()
        {
            return WebServiceClient.GetTypesInvolved();
        }

        public override void AllBrokersCreated()
        {
            m_RefreshTimer = new System.Threading.Timer(delegate { RefreshFromRegistry(); }, null, c_RefreshPeriodMs, c_RefreshPeriodMs);
        }

        public override void OnShutDown()
        {
            if (m_RefreshTimer != null)
                m_RefreshTimer.Dispose();
            m_RefreshTimer = null;
        }

        /// <summary>
        /// Adds a client for each plug-in entry in the registry, updates its details, and sets
        /// every client online exactly when its entry is there.
        /// </summary>
        public void RefreshFromRegistry()
        {
            try
            {
                HashSet<string> installed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string path in c_PlugInRegistryPaths)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path))
                    {
                        if (key != null)
                            installed.UnionWith(key.GetSubKeyNames());
                    }
                }

                foreach (string name in installed)
                {
                    if (FindByName(name) == null)
                        brokerObjects_.GetNewOrExisting<WebServiceClient>(Guid.Empty, name);
                }

                DateTime now = ValrerenTimeHandling.ValrerenTime.UtcNow;
                foreach (IWebServiceClient client in GetAll())
                {
                    WebServiceClient wsc = (WebServiceClient)client;
                    if (installed.Contains(wsc.Name))
                    {
                        wsc.UpdateFromRegistry();
                        wsc.NoteOnline(now, 2 * c_RefreshPeriodMs / 1000);
                    }
                    else if (wsc.Online && now - wsc.LastUpdated > TimeSpan.FromSeconds(wsc.TimeOutSeconds))
                        wsc.Online = false;
                }
            }
            catch (Exception ex)
            {
                TextLog.WriteErrorLog("WebServiceClientBroker.RefreshFromRegistry: " + ex.Message);
            }
        }

        private IWebServiceClient FindByName(string name)
        {
            foreach (IWebServiceClient client in GetAll())
                if (string.Equals(client.Name, name, StringComparison.OrdinalIgnoreCase))
                    return client;
            return null;
        }

        /// <summary>
        /// The content of a plug-in's help file, found by its file name; null if no plug-in has it
        /// or it cannot be read.
        /// </summary>
        public byte[] GetPlugInHelpFile(string fileName)
        {
            foreach (IWebServiceClient client in GetAll())
            {
                string helpFile = ((WebServiceClient)client).HelpFile;
                if (!string.IsNullOrEmpty(helpFile) && string.Equals(Path.GetFileName(helpFile), Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase)
                    && File.Exists(helpFile))
                    return File.ReadAllBytes(helpFile);
            }
            return null;
        }

        public List<string> GetOfflineDevices()
        {
            List<string> offline = new List<string>();
            foreach (IWebServiceClient client in GetAll())
                if (!((WebServiceClient)client).Online)
                    offline.Add(client.Name);
            return offline;
        }

        public int RemoveOfflineDevices(out List<string> itemsThatWereRemoved)
        {
            itemsThatWereRemoved = new List<string>();
            foreach (IWebServiceClient client in new List<IWebServiceClient>(GetAll()))
            {
                if (!((WebServiceClient)client).Online)
                {
                    itemsThatWereRemoved.Add(client.Name);
                    brokerObjects_.Remove(client);
                }
            }
            return itemsThatWereRemoved.Count;
        }
    }
}
