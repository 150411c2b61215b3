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
using BelnoRen.Views.Settings.Forms;
using Ionic.Zip;
using Microsoft.Win32;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using ValrerenDataService;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// The plug-in's controller, started once (the plug-in registers once a process) against the
    /// started server (the server tests' fixture), through the data-service stand-in that answers
    /// from it, and the file-service stand-in on loopback. The server holds the plug-in's delivery
    /// settings as VALREREN Setup sets them. The machine-wide settings file is restored afterwards.
    /// </summary>
    public sealed class PluginFixture : IDisposable
    {
        /// <summary>Ports from 19610, 19630, 19650 or 19670 (the first that is free): data service, file service, +2 for the mail and +10 for the service test.</summary>
        public readonly int DataServicePort, FileServicePort;
        public readonly ServerFixture Server = new ServerFixture();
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
                    DataService = new ValrerenDataServiceStandIn(port, ServerFixture.Url, StandInSettings("PLUGIN-TEST"));
                    FileService = new FileServiceStandIn(port + 1, Path.Combine(Folder, "received"));
                    DataServicePort = port;
                    FileServicePort = port + 1;
                }
                catch (Exception) when (port < 19670)
                {
                    DataService?.Dispose();
                }
            }
            var settings = Server.Broker<ISystemSettingsBroker>("SystemSettingsBroker");
            settings.ConfigureGALDALORPlugInParams(true, false, true, Path.Combine(Folder, "logs"), "galdalor@localhost",
                "http://127.0.0.1:" + FileServicePort + "/GALDALOR.Interface/WebServices");
            settings.ConfigureMailServerParams("127.0.0.1", DataServicePort + 2, "localhost", "", "", "", false);
            Settings.Instance.ServerAdress = "127.0.0.1";
            Settings.Instance.ServerPort = DataServicePort;
            Controller.Start();
        }

        /// <summary>The stand-in's settings file (what the server holds no value for), with another site ID.</summary>
        public static string StandInSettings(string siteId) =>
            File.ReadAllText(Path.Combine(ProgramRunner.BinFolder("ValrerenDataService"), "IF_Settings_with_Defaults.xml")).Replace("SiteID=STANDIN-1", "SiteID=" + siteId);

        public static void WaitFor(Func<bool> condition, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds) Thread.Sleep(100);
        }

        /// <summary>How often the plug-in has told the server's event log that it enqueued a log.</summary>
        public int Enqueued() => Server.Broker<IRcEventLogBroker>("RcEventLogBroker").GetFullRcEventLog(false, 0, RcEventLogStorage.DummyEventID)
            .Count(e => e.RcEventDescription == "Enqueuing GALDALOR data for processing..." && e.RcItemDescription == ValrerenInterface.PlugInName);

        public void Dispose()
        {
            Controller.Stop();
            FileService.Dispose();
            DataService.Dispose();
            Server.Dispose();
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
        public void StartRegistersAndReadsItsSettingsFromValreren()
        {
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);

            Assert.Equal(ApplicationState.Started, m_plugin.Controller.State);
            Assert.Equal("PLUGIN-TEST", Settings.Instance.SiteId);
            Assert.True(Settings.Instance.SendWeb);
            Assert.Equal("http://127.0.0.1:" + m_plugin.FileServicePort + "/GALDALOR.Interface/WebServices", Settings.Instance.WebServiceAddress);
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Valreren\Valreren PlugIns\" + ValrerenInterface.PlugInName))
                Assert.Equal("0.9.2.0", key.GetValue("RunningVersion"));
        }

        [Fact]
        public void LogNowDeliversTheServersGALDALORFileZippedToTheFileServiceAndKeepsALocalCopy()
        {
            var containers = m_plugin.Server.Broker<IReeferContainerBroker>("ReeferContainerBroker");
            Assert.True(ServerFixture.WaitFor(() => containers.GetAll().Any(c => c.ContainerID == "SIMU0000018"
                && c.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp) != null), 90), "The PLS reefer has no polled values");
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);
            string received = m_plugin.FileService.Folder;
            int before = Directory.GetFiles(received).Length;
            int enqueued = m_plugin.Enqueued();

            using (var form = new MainForm())
                Field<ToolStripButton>(form, "btnLogNow").PerformClick();
            PluginFixture.WaitFor(() => Directory.GetFiles(received).Length > before, 30);

            string zipFile = Directory.GetFiles(received).OrderBy(f => f).Last();
            using (var zip = ZipFile.Read(zipFile))
            using (var content = new MemoryStream())
            {
                zip.Entries.Single().ExtractWithPassword(content, "standin");
                content.Position = 0;
                // The server's GALDALOR file as its GlobalMonitoring\zip.exe zipped it.
                using (var serverZip = ZipFile.Read(content))
                using (var file = new MemoryStream())
                {
                    serverZip["VALREREN.001"].Extract(file);
                    Assert.Matches("<Container ID=\"SIMU0000018\">\\s*<Measurements>\\s*<Float Name=\"Temp_Supply\">", System.Text.Encoding.UTF8.GetString(file.ToArray()));
                }
            }
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_plugin.Folder, "logs"), "VALREREN6_PLUGIN-TEST_*.log"));
            // The plug-in's events stand in the server's event log.
            Assert.True(ServerFixture.WaitFor(() => m_plugin.Enqueued() > enqueued, 10));
        }

        [Fact]
        public void WithSendMailTheLogIsMailedZippedToTheReceiver()
        {
            PluginFixture.WaitFor(() => Settings.Instance.SiteId == "PLUGIN-TEST", 20);
            using (var mail = new MailStandIn(m_plugin.DataServicePort + 2, Path.Combine(m_plugin.Folder, "mail")))
            {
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
            int enqueued = m_plugin.Enqueued();
            m_plugin.FileService.Dispose();
            try
            {
                File.WriteAllText("LogNow.txt", "Log now");
                PluginFixture.WaitFor(() => m_plugin.Enqueued() > enqueued, 20);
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
            int enqueued = m_plugin.Enqueued();

            // As VALREREN Setup's "Send test data to GALDALOR" asks for it.
            m_plugin.Server.Broker<IRcEventLogBroker>("RcEventLogBroker").RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.VALREREN_Setup,
                SendGALDALORTestData.c_SendRequestText, "", "", "", RcGeneralEvent.RcEventScopes.System, Guid.Empty, ValrerenInterface.PlugInName, "",
                RcGeneralEvent.RcEventTriggers.User, "PluginTests"));
            PluginFixture.WaitFor(() => m_plugin.Enqueued() > enqueued, 30);

            Assert.Equal(enqueued + 1, m_plugin.Enqueued());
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
        public void ASettingFromValrerenMayContainAnEqualsSign()
        {
            var settings = (Settings)Activator.CreateInstance(typeof(Settings), true);
            settings.SetSettingsFromValreren("<element>EncryptionPW=a=b</element>\r\n<element>WebServiceAddress=http://127.0.0.1/ws?site=1</element>\r\n<element>SiteID=EQUALS</element>\r\n");

            Assert.Equal("a=b", settings.ZipPassword);
            Assert.Equal("http://127.0.0.1/ws?site=1", settings.WebServiceAddress);
            Assert.Equal("EQUALS", settings.SiteId);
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
            string logNow = Path.Combine(ProgramRunner.BinFolder("GaldalorPlugin"), "LogNow.txt");
            var info = new ProcessStartInfo("mono-service", "--debug \"-l:" + Path.Combine(m_plugin.Folder, "service.lock") + "\" \"" + exe + "\" /service")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                try
                {
                    // VALREREN is not running yet: the service keeps waiting for it.
                    Thread.Sleep(3000);
                    Assert.False(process.HasExited);

                    using (new ValrerenDataServiceStandIn(port, ServerFixture.Url, PluginFixture.StandInSettings("SERVICE-TEST")))
                    {
                        // "Log Now!" of the service: LogNow.txt in its program folder.
                        int enqueued = m_plugin.Enqueued();
                        File.WriteAllText(logNow, "Log now");
                        PluginFixture.WaitFor(() => m_plugin.Enqueued() > enqueued, 60);
                        Assert.Equal(enqueued + 1, m_plugin.Enqueued());
                    }
                }
                finally
                {
                    File.Delete(logNow);
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
        }
    }
}
