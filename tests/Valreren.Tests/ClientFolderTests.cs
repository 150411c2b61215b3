using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelnoRen.Views;
using DevExpress.XtraEditors;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Remoting.Configuration;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// VALREREN Setup's log store folder and planning data import file, chosen in the folder browser of the server's file
    /// system: the browser hands them to the server's settings broker, which checks them on the server and keeps them.
    /// </summary>
    public class ClientFolderTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server_;

        public ClientFolderTests(ServerFixture server)
        {
            server_ = server;
        }

        private string LogFolder()
        {
            return server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker").GetAll().First().TempLogParams.TempLogStoreFolder;
        }

        [Fact]
        public void TheFolderChosenInTheBrowserBecomesTheServersLogFolder()
        {
            string folder = ProgramRunner.NewTempFolder();

            string shown = ClientDomain.Run((FolderScreens client) => client.ChooseLogFolder(folder));

            Assert.Equal(folder, shown);
            Assert.Equal(folder, LogFolder());
        }

        [Fact]
        public void AFolderTheServerDoesNotHaveIsRefusedAndTheLogFolderStays()
        {
            string before = LogFolder();
            string missing = Path.Combine(ProgramRunner.NewTempFolder(), "missing");

            string message = ClientDomain.Run((FolderScreens client) => client.ChooseMissingLogFolder(missing));

            Assert.Contains("does not exist", message);
            Assert.Equal(before, LogFolder());
            Assert.False(Directory.Exists(missing));
        }

        [Fact]
        public void TheImportFolderAndFileChosenInTheBrowserBecomeTheServersLoadDataFile()
        {
            string folder = ProgramRunner.NewTempFolder();
            File.WriteAllText(Path.Combine(folder, "plan.csv"), "");

            string shown = ClientDomain.Run((FolderScreens client) => client.ChooseImportFile(folder, "plan.csv"));

            var loadData = server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker").GetAll().First().LoadDataParams;
            Assert.Equal(folder, loadData.FilePath);
            Assert.Equal("plan.csv", loadData.FileName);
            Assert.Equal(Path.Combine(folder, "plan.csv"), shown);
        }
    }

    /// <summary>VALREREN Setup and its folder browser in the client's domain, on a UI thread of their own.</summary>
    public class FolderScreens : MarshalByRefObject
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>What went wrong on the UI thread, besides the browser's icons (see Open).</summary>
        private static Exception failure_;

        /// <summary>
        /// Opens Setup as user "xxx" with the user authentication watched as the monitor window starts it, and does the job.
        /// The program's ThreadException handler logs what a window's event throws: the folder browser's Load takes its icons
        /// from shell32.dll, which Mono has not, so its tree stays empty here and the folder is typed into its box.
        /// </summary>
        private static void Open(Action<SettingsForm> job)
        {
            var broker = RemotingConfigBase.Instance.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            UserAuthenticationMonitor.InitUserAuthenticationMonitor(broker, broker.GetAll().First(),
                (id, action, parent, force) => { throw new InvalidOperationException("Log-on asked for " + action); });
            UserAuthenticationMonitor.SetCurrentUser("xxx", "999");
            Application.ThreadException += (s, e) =>
            {
                if (!(e.Exception is DllNotFoundException && e.Exception.Message.Contains("shell32")))
                    failure_ = e.Exception;
            };
            var setup = new SettingsForm();
            setup.Show();
            Application.DoEvents();
            job(setup);
            if (failure_ != null)
                throw new InvalidOperationException("In a dialog", failure_);
        }

        /// <summary>
        /// Once a dialog of the kind opens (it blocks the button that opens it), does the user's part in it, after the timer's
        /// tick (Mono ticks no timer again while a tick runs a dialog).
        /// </summary>
        private static void WhenShown<TForm>(Action<TForm> act, Func<TForm, bool> which = null) where TForm : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                TForm dialog = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (dialog == null)
                    return;
                timer.Dispose();
                dialog.BeginInvoke((Action)(() =>
                {
                    try { act(dialog); }
                    catch (Exception failure) { failure_ = failure; dialog.Close(); }
                }));
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with the button; gives its text to the action.</summary>
        private static void WhenMessageBoxShown(string button, Action<string> text = null)
        {
            WhenShown<Form>(box =>
            {
                if (text != null)
                    text((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            }, form => form.GetType().Name == "MessageBoxForm");
        }

        /// <summary>A "Browse..." button of Setup, on its tab.</summary>
        private static void Browse(SettingsForm setup, string button)
        {
            var browse = Field<SimpleButton>(setup, button);
            Control page = browse;
            while (!(page is TabPage))
                page = page.Parent;
            Field<TabControl>(setup, "tabControl1").SelectedTab = (TabPage)page;
            browse.PerformClick();
        }

        /// <summary>
        /// Setup, log store folder "Browse...": the folder typed, OK, the old log files not moved; Setup's OK. Answers the log
        /// store folder Setup showed then.
        /// </summary>
        public string ChooseLogFolder(string folder)
        {
            return ClientDomain.OnUiThread(() =>
            {
                string shown = null;
                Open(setup =>
                {
                    WhenShown<FolderBrowserForm>(browser =>
                    {
                        Field<TextBox>(browser, "tb_SelectedFolder").Text = folder;
                        WhenMessageBoxShown("No");
                        Field<SimpleButton>(browser, "but_OK").PerformClick();
                    });
                    Browse(setup, "but_BrowseForLogFolder");
                    shown = Field<TextEdit>(setup, "tb_LogStoreFolder").Text;
                    Field<Button>(setup, "butOK").PerformClick();
                });
                return shown;
            });
        }

        /// <summary>Setup, log store folder "Browse...": the folder typed, OK, the message closed, Cancel; Setup's Cancel. Answers the message.</summary>
        public string ChooseMissingLogFolder(string folder)
        {
            return ClientDomain.OnUiThread(() =>
            {
                string message = null;
                Open(setup =>
                {
                    WhenShown<FolderBrowserForm>(browser =>
                    {
                        Field<TextBox>(browser, "tb_SelectedFolder").Text = folder;
                        WhenMessageBoxShown("OK", text => message = text);
                        Field<SimpleButton>(browser, "but_OK").PerformClick();
                        Field<SimpleButton>(browser, "but_Cancel").PerformClick();
                    });
                    Browse(setup, "but_BrowseForLogFolder");
                    Field<Button>(setup, "butCancel").PerformClick();
                });
                return message;
            });
        }

        /// <summary>
        /// Setup, planning data import on, its "Browse...": the folder and the file typed, OK; Setup's OK. Answers the import
        /// file Setup showed then.
        /// </summary>
        public string ChooseImportFile(string folder, string file)
        {
            return ClientDomain.OnUiThread(() =>
            {
                string shown = null;
                Open(setup =>
                {
                    WhenShown<FolderBrowserForm>(browser =>
                    {
                        Field<TextBox>(browser, "tb_SelectedFolder").Text = folder;
                        Field<TextBox>(browser, "tb_SelectedFile").Text = file;
                        Field<SimpleButton>(browser, "but_OK").PerformClick();
                    });
                    Field<CheckEdit>(setup, "_loadDataCheckBox").Checked = true;
                    Browse(setup, "but_BrowseImportFolder");
                    shown = Field<TextEdit>(setup, "_loadDataFolderName").Text;
                    Field<Button>(setup, "butOK").PerformClick();
                });
                return shown;
            });
        }
    }
}
