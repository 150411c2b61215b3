using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GaldalorFileService;
using GaldalorMail;
using GALDALOR.Interface.Valreren.Client;
using GALDALOR.Interface.Valreren.Client.Application;
using GALDALOR.Interface.Valreren.Client.Application.UI;
using Ionic.Zip;
using Microsoft.Win32;
using ValrerenDataService;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// The plug-in's controller, started once (the plug-in registers once a process) against the
    /// data-service and file-service stand-ins on loopback. The machine-wide settings file is
    /// restored afterwards.
    /// </summary>
    public sealed class PluginFixture : IDisposable
    {
        /// <summary>Ports from 19610, 19630, 19650 or 19670 (the first that is free): data service, file service, and +10 for the service test.</summary>
        public readonly int DataServicePort, FileServicePort;
        public readonly string Folder = ProgramRunner.NewTempFolder();
        public ValrerenDataServiceStandIn DataService;
        public FileServiceStandIn FileService;
        public readonly ApplicationController Controller = new ApplicationController();
        readonly string m_settingsFile = Settings.Instance.FileName;
        readonly byte[] m_savedSettings;

        public PluginFixture()
        {
            m_savedSettings = File.Exists(m_settingsFile) ? File.ReadAllBytes(m_settingsFile) : null;
            for (int port = 19610; FileService == null; port += 20)
            {
                try
                {
                    DataService = new ValrerenDataServiceStandIn(port, Configuration("PLUGIN-TEST", port + 1, Folder));
                    FileService = new FileServiceStandIn(port + 1, Path.Combine(Folder, "received"));
                    DataServicePort = port;
                    FileServicePort = port + 1;
                }
                catch (Exception) when (port < 19670)
                {
                    DataService?.Dispose();
                }
            }
            Settings.Instance.ServerAdress = "127.0.0.1";
            Settings.Instance.ServerPort = DataServicePort;
            Controller.Start();
        }

        /// <summary>The stand-in's settings file, with this machine's ports and folders.</summary>
        public static string Configuration(string siteId, int fileServicePort, string folder)
        {
            string text = File.ReadAllText(Path.Combine(ProgramRunner.BinFolder("ValrerenDataService"), "IF_Settings_with_Defaults.xml"));
            return text.Replace("SiteID=STANDIN-1", "SiteID=" + siteId).Replace(":6295/", ":" + fileServicePort + "/")
                .Replace("LocalFolderPath=Valreren6Logs", "LocalFolderPath=" + Path.Combine(folder, "logs"));
        }

        public static void WaitFor(Func<bool> condition, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds) Thread.Sleep(100);
        }

        public void Dispose()
        {
            Controller.Stop();
            FileService.Dispose();
            DataService.Dispose();
            if (m_savedSettings != null) File.WriteAllBytes(m_settingsFile, m_savedSettings);
            else File.Delete(m_settingsFile);
        }
    }

    public class PluginTests : IClassFixture<PluginFixture>
    {
        readonly PluginFixture m_plugin;

        public PluginTests(PluginFixture plugin) { m_plugin = plugin; }

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void StartRegistersAnnouncesAndReadsItsSettingsFromValreren()
        {
            PluginFixture.WaitFor(() => m_plugin.DataService.Connected.ContainsKey(ValrerenInterface.PlugInName) && Settings.Instance.SiteId == "PLUGIN-TEST", 20);

            Assert.Equal(ApplicationState.Started, m_plugin.Controller.State);
            Assert.True(m_plugin.DataService.Connected.ContainsKey(ValrerenInterface.PlugInName));
            Assert.Equal("PLUGIN-TEST", Settings.Instance.SiteId);
            Assert.True(Settings.Instance.SendWeb);
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Valreren\Valreren PlugIns\" + ValrerenInterface.PlugInName))
                Assert.Equal("0.9.2.0", key.GetValue("RunningVersion"));
        }

        [Fact]
        public void LogNowDeliversTheLogZippedToTheFileServiceAndKeepsALocalCopy()
        {
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);
            string received = m_plugin.FileService.Folder;
            int before = Directory.GetFiles(received).Length;

            using (var form = new MainForm())
                Field<ToolStripButton>(form, "btnLogNow").PerformClick();
            PluginFixture.WaitFor(() => Directory.GetFiles(received).Length > before, 30);

            string zipFile = Directory.GetFiles(received).OrderBy(f => f).Last();
            using (var zip = ZipFile.Read(zipFile))
            using (var content = new MemoryStream())
            {
                zip.Entries.Single().ExtractWithPassword(content, "standin");
                string log = System.Text.Encoding.UTF8.GetString(content.ToArray());
                Assert.Contains("CONTAINER;VALU1000001;A01;-18;", log);
                Assert.Contains("ALARM;VALU1000002;101;", log);
            }
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_plugin.Folder, "logs"), "VALREREN6_PLUGIN-TEST_*.log"));
        }

        [Fact]
        public void WithSendMailTheLogIsMailedZippedToTheReceiver()
        {
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);
            using (var mail = new MailStandIn(m_plugin.DataServicePort + 2, Path.Combine(m_plugin.Folder, "mail")))
            {
                Settings.Instance.MailServerAddress = "127.0.0.1";
                Settings.Instance.MailServerPort = m_plugin.DataServicePort + 2;
                Settings.Instance.SendMail = true;
                try
                {
                    File.WriteAllText("LogNow.txt", "Log now");
                    PluginFixture.WaitFor(() => Directory.GetFiles(mail.Folder).Length > 0, 30);
                }
                finally
                {
                    Settings.Instance.SendMail = false;
                }

                string message = File.ReadAllText(Directory.GetFiles(mail.Folder).Single());
                Assert.Contains("To: galdalor@localhost", message);
                Assert.Contains("VALREREN log from site PLUGIN-TEST", message);
                Assert.Matches("name=\"?VALREREN6_PLUGIN-TEST_[0-9_]+\\.log\\.zip", message);
            }
        }

        [Fact]
        public void ALogThatCannotBeDeliveredStaysQueuedAndIsDeliveredOnceTheServiceIsBack()
        {
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);
            string received = m_plugin.FileService.Folder;
            int generated = m_plugin.DataService.GeneratedLogs.Count;
            m_plugin.FileService.Dispose();
            try
            {
                File.WriteAllText("LogNow.txt", "Log now");
                PluginFixture.WaitFor(() => m_plugin.DataService.GeneratedLogs.Count > generated, 20);
                Thread.Sleep(1000);
            }
            finally
            {
                m_plugin.FileService = new FileServiceStandIn(m_plugin.FileServicePort, received);
            }
            int delivered = Directory.GetFiles(received).Length;

            File.WriteAllText("LogNow.txt", "Log now");
            PluginFixture.WaitFor(() => Directory.GetFiles(received).Length >= delivered + 2, 30);

            Assert.Equal(delivered + 2, Directory.GetFiles(received).Length);
        }

        [Fact]
        public void ASendRequestFromValrerensSetupSendsATestLogAtOnce()
        {
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);
            int generated = m_plugin.DataService.GeneratedLogs.Count;

            m_plugin.DataService.AddEvent("VALREREN_Setup", "Initiating sending VALREREN data to GALDALOR", "", "Setup");
            PluginFixture.WaitFor(() => m_plugin.DataService.GeneratedLogs.Count > generated, 20);

            Assert.True(m_plugin.DataService.GeneratedLogs.Skip(generated).First().Item1);
        }

        [Fact]
        public void WithoutWindowsServicesTheWindowOffersTheInProcessStartAndTheInstall()
        {
            using (var form = new MainForm())
            {
                form.Show();
                Application.DoEvents();

                Assert.True(Field<ToolStripButton>(form, "btnStart").Enabled);
                Assert.True(Field<ToolStripButton>(form, "btnInstallService").Enabled);
                Assert.False(Field<ToolStripButton>(form, "btnStartService").Enabled);
            }
        }

        [Fact]
        public void SettingsFormSavesAndTheSettingsReload()
        {
            using (var form = new SettingsForm())
            {
                form.Show();
                Field<ComboBox>(form, "cbLogInterval").SelectedIndex = 0;
                Field<TextBox>(form, "txtMainReceiver").Text = "test@localhost";
                Field<Button>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            var reloaded = (Settings)Activator.CreateInstance(typeof(Settings), true);
            Assert.Equal(5, reloaded.ContainerUpdateIntervalMin);
            Assert.Equal("test@localhost", reloaded.MailReceiver);
            Assert.Equal(m_plugin.DataServicePort, reloaded.ServerPort);
        }

        [Fact]
        public void ServicePathRunsTheSameControllerUnderMonoServiceAndWaitsForValreren()
        {
            int port = m_plugin.DataServicePort + 10;
            var saved = (Settings)Activator.CreateInstance(typeof(Settings), true);
            saved.ServerAdress = "127.0.0.1";
            saved.ServerPort = port;
            saved.Save();
            string exe = Path.Combine(ProgramRunner.BinFolder("GaldalorPlugin"), "GaldalorPlugin.exe");
            var info = new ProcessStartInfo("mono-service", "--debug \"-l:" + Path.Combine(m_plugin.Folder, "service.lock") + "\" \"" + exe + "\" /service")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                try
                {
                    // VALREREN is not running yet: the service keeps waiting for it.
                    Thread.Sleep(3000);
                    Assert.False(process.HasExited);

                    using (var dataService = new ValrerenDataServiceStandIn(port, PluginFixture.Configuration("SERVICE-TEST", m_plugin.FileServicePort, m_plugin.Folder)))
                    {
                        PluginFixture.WaitFor(() => dataService.Connected.ContainsKey(ValrerenInterface.PlugInName), 30);
                        Assert.True(dataService.Connected.ContainsKey(ValrerenInterface.PlugInName));
                    }
                }
                finally
                {
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
        }
    }
}
