using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelnoRen;
using BelnoRen.Views;
using Valreren.Business.Settings;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Remoting.Configuration;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Domain.TechnicalServices.UserTasksClient;
using Valreren.Domain.TechnicalServices.UserTasksCommon;
using BelnoRen.Configuration.EmailSettings;
using DevExpress.XtraEditors;
using BelnoRen.Settings;
using Valreren.Business.Interfaces;
using Valreren.ModelViewController;
using ValrerenTimeHandling;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// The clock configuration a new system starts with, as the setup tab's radio pairs and the
    /// clock-setting dialog read it: each default is one of the two choices they offer.
    /// </summary>
    public class ClockConfigurationTests
    {
        [Fact]
        public void AShipKeepsItsOwnClockSteppedByHandAndATerminalFollowsTheMainPcByTimeZone()
        {
            var ship = new ClockConfigParams(false);
            ship.SetDefaultValues();
            Assert.Equal(ClockConfigMainRule.RespectValrerenClock, ship.MainRule);
            Assert.Equal(ClockConfigLMTsetMethod.AdvanceRetardOnly, ship.HowSetLMT);
            Assert.Equal(ClockConfigControlOrigin.SetOnMainPC, ship.WhereToSet);
            Assert.Equal(60, ship.AdvanceRetardStepSize);

            var terminal = new ClockConfigParams(true);
            terminal.SetDefaultValues();
            Assert.Equal(ClockConfigMainRule.AllClocksOnMainPC, terminal.MainRule);
            Assert.Equal(ClockConfigLMTsetMethod.NoLMTsetMethod, terminal.HowSetLMT);
            Assert.Equal(ClockConfigControlOrigin.SetOnMainPC, terminal.WhereToSet);
        }
    }

    /// <summary>
    /// The monitor's setup screens (VALREREN Setup, its e-mail dialogs, users, the task editor), opened in the client's own
    /// domain against the started server as their menus open them; each job is done as a user does it and the server's
    /// broker is asked for the result.
    /// </summary>
    public class ClientSettingsTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server_;

        public ClientSettingsTests(ServerFixture server)
        {
            server_ = server;
        }

        private ISystemSettingsBroker SettingsBroker
        {
            get { return server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker"); }
        }

        private ISystemSettings Settings()
        {
            return SettingsBroker.GetAll().First();
        }

        [Fact]
        public void SetupOkSendsTheChangedDisconnectAlarmDelayToTheServer()
        {
            int minutes = (int)Settings().AlarmOptions.LossOfPowerAlarmDelay.TotalMinutes + 7;

            ClientDomain.Run((SettingsScreens client) => client.SetDisconnectAlarmDelay(minutes));

            Assert.True(Settings().AlarmOptions.LossOfPowerSurveillanceEnabled);
            Assert.Equal(TimeSpan.FromMinutes(minutes), Settings().AlarmOptions.LossOfPowerAlarmDelay);
        }

        [Fact]
        public void ANewMailAddressJoinsTheFirstNotificationGroupOnTheServer()
        {
            string group = ClientDomain.Run((SettingsScreens client) => client.AddRecipientToFirstGroup("Reefer deck", "deck@ship.example"));

            var actions = SettingsBroker.GetActionsGeneral();
            var recipient = actions.EmailNotificationParms.EmailRecipient.Single(r => r.EmailAddress == "deck@ship.example");
            Assert.Equal("Reefer deck", recipient.Description);
            int parameters = actions.Actions.ActionSpec.Single(spec => spec.Name == group).ParametersRef;
            Assert.Contains(actions.EmailNotificationParms.EmailRecipients, link => link.ParmSetRef == parameters && link.EmailRecipientRow.EmailAddress == "deck@ship.example");
        }

        [Fact]
        public void TestEmailGoesOutThroughTheServersMailSettings()
        {
            // A mail server address that names a folder has the server's mails written there.
            string pickup = ProgramRunner.NewTempFolder();

            ClientDomain.Run((SettingsScreens client) => client.SendTestEmail(pickup, "deck@ship.example"));

            Assert.Equal(pickup, Settings().MailServerParams.MailServerName);
            string mail = File.ReadAllText(Directory.GetFiles(pickup).Single());
            Assert.Contains("deck@ship.example", mail);
            Assert.Contains("Test email", mail);
        }

        [Fact]
        public void UserAdministratorAddsAUserWithTheChosenRole()
        {
            ClientDomain.Run((SettingsScreens client) => client.AddUser("Deck1", "Deck hand", "ReeferTechnicianDaily"));

            UserAccountList accounts;
            UserRoleList roles;
            SettingsBroker.GetUserAccountsAndRoles(out accounts, out roles);
            UserAccount account = accounts.GetUserAccount("Deck1");
            Assert.Equal("Deck hand", account.UserName);
            Assert.Equal("ReeferTechnicianDaily", account.AttachedRoleName);
        }

        [Fact]
        public void UserAdministratorShowsTheSelectedUserAndItsRole()
        {
            Assert.Equal(new[] { "John", "ReeferTechnicianDaily" }, ClientDomain.Run((SettingsScreens client) => client.ShowUser("John")));
        }

        [Fact]
        public void TaskEditorHandsTheNewTaskForTheContainerToTheTaskServer()
        {
            string[] task = ClientDomain.Run((SettingsScreens client) => client.CreateTask("Check the drain"));

            Assert.Equal("Check the drain", task[0]);
            Assert.NotEqual("", task[1]);

            // Only the task type chosen, the defaults kept: the task still holds the container.
            string[] plain = ClientDomain.Run((SettingsScreens client) => client.CreateTask(null));
            Assert.Equal(task[1], plain[1]);
        }

        [Fact]
        public void ClockSettingAdvanceStepsTheServersLocalTime()
        {
            var statistics = server_.Broker<IStatisticsBroker>("StatisticsBroker");
            TimeSpan before = statistics.GetAll().First().UTCOffset;
            int step = Settings().ClockConfigParams.AdvanceRetardStepSize;
            try
            {
                ClientDomain.Run((SettingsScreens client) => client.AdvanceClock());

                Assert.Equal(ValrerenTime.CalculateAdvanceRetardLMToffset((int)before.TotalMinutes, step), (int)statistics.GetAll().First().UTCOffset.TotalMinutes);
            }
            finally
            {
                statistics.SetServerTime_LMTOffset((int)before.TotalMinutes);
            }
        }

        [Fact]
        public void AutoPrintAdministratorListsTheJobTheServerHoldsForThisMonitor()
        {
            // The monitor's user registry: a folder of the test's, not the user's own.
            string registry = ProgramRunner.NewTempFolder(), folder = ProgramRunner.NewTempFolder();
            string[] row = ClientDomain.Run((SettingsScreens client) => client.AutoPrintJobList(registry, "Daily alarms", folder));

            var node = server_.Broker<IMonitorNodeBroker>("MonitorNodeBroker").GetAll().Single(n => n.UserDecidedNamePart == "Deck office");
            AutoPrintExportJob job = node.AutoPrintExportJobs.Single();
            Assert.Equal(new[] { "Daily alarms", "Container Alarm Summary", "Csv", "Unlimited", "24:00", "LMT", Path.Combine(folder, "Alarms'-yymmddN'.Csv"), job.Id },
                new[] { row[0], row[1], row[2], row[5], row[6], row[7], row[8], row[9] });
        }

        [Fact]
        public void DeletingAListThatPrintJobsUseDeletesTheJobsAndTheList()
        {
            string registry = ProgramRunner.NewTempFolder(), folder = ProgramRunner.NewTempFolder();
            Assert.Equal("0 jobs, list kept: False", ClientDomain.Run((SettingsScreens client) => client.DeleteListUsedByAJob(registry, "Deck reefers", folder)));
        }

        [Fact]
        public void ALayoutFileStoredBeforeAnyContainerListIsOpenedIsAnnounced()
        {
            Assert.Equal("Hold reefers", ClientDomain.Run((SettingsScreens client) => client.ListCreatedFor("Hold reefers")));
        }

        [Fact]
        public void ContainerListExportsTheServersContainersToCsv()
        {
            var broker = server_.Broker<IReeferContainerBroker>("ReeferContainerBroker");
            ServerFixture.WaitFor(() => broker.GetAll().Count(c => c.ContainerID.StartsWith("SIMU")) == 3, 90);
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "list.Csv");
            string result = ClientDomain.Run((SettingsScreens client) => client.ExportContainerList(PrintExportTargets.Csv, file));

            Assert.Equal("Success", result);
            var containers = broker.GetAll().Select(c => c.ContainerID).ToList();
            Assert.NotEmpty(containers);
            string[] lines = File.ReadAllLines(file);
            int column = Array.IndexOf(lines[0].Split(';'), "ContainerID");
            Assert.Equal(containers.OrderBy(id => id), lines.Skip(1).Select(line => line.Split(';')[column]).OrderBy(id => id));
        }

        [Fact]
        public void ExportToAMissingFolderIsReportedAsSuch()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "gone", "list.Pdf");
            Assert.Equal("FolderNotFound", ClientDomain.Run((SettingsScreens client) => client.ExportContainerList(PrintExportTargets.Pdf, file)));
        }

        [Fact]
        public void TheTaskServersFutureTasksLeaveOutThePassedOnes()
        {
            var tasks = new TemporaryUserTaskServer();

            Assert.Contains(tasks.GetUserTasks(false), t => t.TaskState == TaskEnums.TaskStates.Passed);
            Assert.Equal(tasks.GetUserTasks(false).Where(t => t.TaskState != TaskEnums.TaskStates.Passed), tasks.GetUserTasks(true));
        }

        [Fact]
        public void LicenceViewShowsTheServersDemoMode()
        {
            bool[] shown = ClientDomain.Run((SettingsScreens client) => client.LicenceView());

            Assert.True(server_.Broker<IStatisticsBroker>("StatisticsBroker").DemoMode);
            Assert.Equal(new[] { true, false, false }, shown);
        }
    }

    /// <summary>The setup screens in the client's domain, each on a UI thread of its own.</summary>
    public class SettingsScreens : MarshalByRefObject
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Shows the form and does the job, once the user authentication is watched as the monitor window starts it: with the
        /// server's settings, a log-on asked for failing the job; the user is logged on.
        /// </summary>
        private static void Open(Form form, string user, string password, Action<Form> job)
        {
            var broker = RemotingConfigBase.Instance.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            UserAuthenticationMonitor.InitUserAuthenticationMonitor(broker, broker.GetAll().First(),
                (id, action, parent, force) => { throw new InvalidOperationException("Log-on asked for " + action); });
            UserAuthenticationMonitor.SetCurrentUser(user, password);
            form.Show();
            Application.DoEvents();
            job(form);
            if (failure_ != null)
                throw new InvalidOperationException("In a dialog", failure_);
        }

        /// <summary>What went wrong in a dialog: it is closed then, and the job fails with it.</summary>
        private static Exception failure_;

        /// <summary>Once a dialog of the kind opens (it blocks the button that opens it), does the user's part in it.</summary>
        private static void WhenShown<TForm>(Action<TForm> act, Func<TForm, bool> which = null) where TForm : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                TForm dialog = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (dialog == null)
                    return;
                timer.Dispose();
                try { act(dialog); }
                catch (Exception failure) { failure_ = failure; dialog.Close(); }
            };
            timer.Start();
        }

        /// <summary>Closes the next message box the screen shows, as its OK does.</summary>
        private static void WhenMessageBoxShown()
        {
            WhenShown<Form>(box => box.Close(), form => form.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// The monitor's start in this domain as the tray form's start does it (MainForm.CheckVersion), the user registry
        /// being the given folder: the first start asks for this PC's description and keeps it in the registry.
        /// </summary>
        private static void StartMonitor(string userRegistry, string description)
        {
            // Mono keeps the user's registry under the home folder that the process read first; each domain looks it up once.
            typeof(Microsoft.Win32.Registry).Assembly.GetType("Microsoft.Win32.KeyHandler").GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, userRegistry);
            var config = RemotingConfigBase.Instance;
            var tray = new MVCViewBase();
            WhenShown<EditNodeDescription>(dialog =>
            {
                dialog.Controls.OfType<TextBox>().Single().Text = description;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            if (!MonitorNodeHandler.CanMonitorStart(config.GetBroker<IMonitorNodeBroker, IMonitorNode>(), config.GetBroker<ISystemSettingsBroker, ISystemSettings>(),
                config.GetBroker<IRcEventLogBroker, IRcEventLog>(), tray, tray.Controller<IMVCController>()))
                throw new InvalidOperationException("The monitor may not start");
        }

        /// <summary>
        /// Tools, Auto Print/Export: with the administrator open, a job for the container alarm summary (CSV, daily from
        /// tomorrow, name plus addition) reaches the server for this monitor as the job editor hands it (its OK names the main
        /// window, which Mono cannot load). Answers the administrator's row for it.
        /// </summary>
        public string[] AutoPrintJobList(string userRegistry, string title, string folder)
        {
            return ClientDomain.OnUiThread(() =>
            {
                StartMonitor(userRegistry, "Deck office");
                string[] row = null;
                Open(new AutoPrintAdministrator(), "xxx", "999", form =>
                {
                    RemotingConfigBase.Instance.GetBroker<IMonitorNodeBroker, IMonitorNode>().SetPrintExportJob(MonitorNodeHandler.GetLocalNode().UniqueName, JobChangeType.Create,
                        Guid.NewGuid().ToString(), title, MonitorNodeHandler.ContainerAlarmSummaryDisplayName, PrintExportTargets.Csv, "", FileNamingMethods.SelectedPlusAdditions,
                        folder, "Alarms", false, DateTime.Now.Date.AddDays(1), DateTime.MaxValue, TimeSpan.FromHours(24), true);
                    var jobs = Field<ListView>(form, "listView1");
                    if (!ClientDomain.PumpUntil(() => jobs.Items.Count > 0, 30))
                        throw new TimeoutException("The administrator lists no job");
                    row = jobs.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text).ToArray();
                    form.Close();
                });
                return row;
            });
        }

        /// <summary>
        /// A container list that an auto print/export job of this monitor prints, shown in its grid: "Delete list", Yes to deleting
        /// the jobs and then the list, No to a question after that. Answers the jobs left using the list and whether it is kept.
        /// </summary>
        public string DeleteListUsedByAJob(string userRegistry, string list, string folder)
        {
            return ClientDomain.OnUiThread(() =>
            {
                StartMonitor(userRegistry, "List office");
                var nodes = RemotingConfigBase.Instance.GetBroker<IMonitorNodeBroker, IMonitorNode>();
                nodes.SetPrintExportJob(MonitorNodeHandler.GetLocalNode().UniqueName, JobChangeType.Create, Guid.NewGuid().ToString(), "Deck print", list,
                    PrintExportTargets.Csv, "", FileNamingMethods.SelectedPlusAdditions, folder, "Deck", false, DateTime.Now.Date.AddDays(1), DateTime.MaxValue, TimeSpan.FromHours(24), true);
                var files = RemotingConfigBase.Instance.GetBroker<IFileServerBroker, IFileServerStatus>();
                MonitorConfiguration.Init(files, files.GetAll().First());
                LayoutOwnerDetails owner = FlashingGridBase.LayoutOwners[LayoutOwner.FlashingGrid];
                var layout = new LayoutSetting(list, owner);
                layout.SaveAppSettings();
                LayoutSetting.GetOrCreateLayoutsForType(owner);
                LayoutSetting.LayoutCreated(owner, layout);
                var grid = new ContainerSummaryGrid { CurrentLayout = layout };
                // The deleted list closes its form: the form stays, as the grid closing with it reaches the monitor window on Mono.
                var picture = new Form();
                picture.FormClosing += (sender, e) => e.Cancel = true;
                picture.Controls.Add(grid);
                picture.Show();
                // The grid loads before the first question (its load fails on Mono's missing WPF host and would end that question).
                Application.DoEvents();
                Func<string, Action<Form>> answer = button => box => box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                WhenShown<Form>(box => { WhenShown(answer("No"), form => form.GetType().Name == "MessageBoxForm"); answer("Yes")(box); }, form => form.GetType().Name == "MessageBoxForm");
                grid.DeleteLayout();
                return nodes.GetPrintExportJobsUsingList(list).Count + " jobs, list kept: " + LayoutSetting.GetOrCreateLayoutsForType(owner).Any(l => l.Name == list);
            });
        }

        /// <summary>
        /// The list a monitor is told of once a layout file of that name is stored on the server, no container list opened; the file
        /// server as the monitor's start hands it on (MainForm).
        /// </summary>
        public string ListCreatedFor(string list)
        {
            return ClientDomain.OnUiThread(() =>
            {
                var controller = new MVCViewBase().Controller<IMVCController>();
                var files = controller.GetBroker<IFileServerBroker, IFileServerStatus>();
                MonitorConfiguration.Init(files, (IFileServerStatus)controller.GetBrokerObjects<IFileServerBroker, IFileServerStatus>()[0]);
                string created = null;
                LayoutSetting.ListCreated += (s, e) => created = e.ListName;
                files.StoreFile("Layout\\" + list + ".xml", new byte[] { 0 });
                ClientDomain.PumpUntil(() => created != null, 30);
                return created;
            });
        }

        /// <summary>
        /// The "All containers" list exported as an auto print/export job's hidden container list picture has its grid do
        /// it, once the grid shows the server's containers. Answers the result.
        /// </summary>
        public string ExportContainerList(PrintExportTargets target, string destination)
        {
            return ClientDomain.OnUiThread(() =>
            {
                var files = RemotingConfigBase.Instance.GetBroker<IFileServerBroker, IFileServerStatus>();
                MonitorConfiguration.Init(files, files.GetAll().First());
                var grid = new ContainerSummaryGrid { CurrentLayout = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.FlashingGrid])
                    .Single(layout => layout.Name == FlashingGridBase.c_AllContainersListName) };
                // Not disposed: on Mono a selection change of the closing grid reaches the monitor window.
                var picture = new Form();
                picture.Controls.Add(grid);
                picture.Show();
                var containers = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>();
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.Controls.Find("m_gridControl", true).OfType<DevExpress.XtraGrid.GridControl>().Single().MainView;
                if (!ClientDomain.PumpUntil(() => view.RowCount == containers.GetAll().Count(), 30))
                    throw new TimeoutException("The container list does not show the server's containers");
                return grid.PrintExportDirect(target, destination, "", true, DateTime.Now.ToString()).ToString();
            });
        }

        /// <summary>Help, View License Settings: whether the demo text, the options and the settings show.</summary>
        public bool[] LicenceView()
        {
            return ClientDomain.OnUiThread(() =>
            {
                var config = RemotingConfigBase.Instance;
                using (var licence = new LicenseSettings(config.GetBroker<ISystemSettingsBroker, ISystemSettings>(), config.GetBroker<IStatisticsBroker, IStatistics>()))
                {
                    licence.Show();
                    Application.DoEvents();
                    return new[] { "lblDemoText", "lstOptions", "lstStrings" }.Select(name => licence.Controls[name].Visible).ToArray();
                }
            });
        }

        /// <summary>VALREREN Setup: disconnect alarms on, the delay set, OK.</summary>
        public bool SetDisconnectAlarmDelay(int minutes)
        {
            return ClientDomain.OnUiThread(() =>
            {
                var setup = new SettingsForm();
                Open(setup, "xxx", "999", form =>
                {
                    Field<CheckEdit>(form, "cbEnableDisconnectAlarms").Checked = true;
                    Field<SpinEdit>(form, "seDisconnectDelay").Value = minutes;
                    Field<Button>(form, "butOK").PerformClick();
                });
                return setup.IsDisposed;
            });
        }

        /// <summary>
        /// VALREREN Setup, alarms tab: e-mail notification on, "Email addresses..." adds the recipient, "Notification groups..."
        /// checks it in the first group, OK. Answers the group's name.
        /// </summary>
        public string AddRecipientToFirstGroup(string name, string address)
        {
            return ClientDomain.OnUiThread(() =>
            {
                string group = null;
                Open(new SettingsForm(), "xxx", "999", form =>
                {
                    var emailEnabled = Field<CheckEdit>(form, "cbEmailNotificationEnabled");
                    Field<TabControl>(form, "tabControl1").SelectedTab = (TabPage)emailEnabled.Parent.Parent;
                    if (!emailEnabled.Checked)
                    {
                        WhenMessageBoxShown();
                        emailEnabled.Checked = true;
                    }

                    WhenShown<EditMailAddressesForm>(addresses =>
                    {
                        WhenShown<EditRecipientForm>(recipient =>
                        {
                            Field<TextBox>(recipient, "txt_Name").Text = name;
                            Field<TextBox>(recipient, "txt_Email").Text = address;
                            Field<Button>(recipient, "but_OK").PerformClick();
                        });
                        addresses.Controls.OfType<Button>().Single(b => b.Text == "Add").PerformClick();
                        addresses.Controls.OfType<Button>().Single(b => b.Text == "Close").PerformClick();
                    });
                    Field<Button>(form, "butEditEmailAddresses").PerformClick();

                    WhenShown<EditNotificationGroupsForm>(groups =>
                    {
                        var recipients = Field<CheckedListBox>(groups, "lb_EmailRecipients");
                        recipients.SetItemChecked(recipients.Items.Cast<IRecipient>().ToList().FindIndex(r => r.EmailAddress == address), true);
                        group = Field<TextBox>(groups, "txt_GroupName").Text;
                        Field<Button>(groups, "but_OK").PerformClick();
                    });
                    Field<Button>(form, "butConfigureNotificationGroups").PerformClick();

                    Field<Button>(form, "butOK").PerformClick();
                });
                return group;
            });
        }

        /// <summary>
        /// VALREREN Setup: e-mail notification on, the Email server tab's mail server set, Apply, "Send test email..." to the
        /// address, Send; the result's message box closed.
        /// </summary>
        public bool SendTestEmail(string mailServer, string address)
        {
            return ClientDomain.OnUiThread(() =>
            {
                var setup = new SettingsForm();
                Open(setup, "xxx", "999", form =>
                {
                    var emailEnabled = Field<CheckEdit>(form, "cbEmailNotificationEnabled");
                    var tabs = Field<TabControl>(form, "tabControl1");
                    tabs.SelectedTab = (TabPage)emailEnabled.Parent.Parent;
                    if (!emailEnabled.Checked)
                    {
                        WhenMessageBoxShown();
                        emailEnabled.Checked = true;
                    }
                    tabs.SelectedTab = tabs.TabPages["EmailNotificationTab"];
                    Field<TextEdit>(form, "txtMailServer").Text = mailServer;
                    Field<TextEdit>(form, "txtSenderDomain").Text = "ship.example";
                    Field<Button>(form, "butApply").PerformClick();

                    WhenShown<SendTestEmailForm>(dialog =>
                    {
                        dialog.Controls.OfType<TextBox>().Single().Text = address;
                        dialog.Controls.OfType<Button>().Single(b => b.Text == "Send").PerformClick();
                    });
                    WhenMessageBoxShown();
                    Field<Button>(form, "butTestSendMail").PerformClick();
                    form.Close();
                });
                return setup.IsDisposed;
            });
        }

        /// <summary>Tools, User Administrator: Add, the new user's ID, name and role, OK, then OK.</summary>
        public bool AddUser(string id, string name, string role)
        {
            return ClientDomain.OnUiThread(() =>
            {
                var administrator = new UserAdministrator();
                Open(administrator, "UserAdm", "ADMIN_PASSWORD_PLACEHOLDER", form =>
                {
                    WhenShown<UserCreateEdit>(user =>
                    {
                        var boxes = user.Controls.OfType<TextBox>().ToList();
                        boxes[0].Text = id;
                        boxes[1].Text = name;
                        user.Controls.OfType<ComboBox>().Single().SelectedItem = role;
                        user.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    });
                    Field<Button>(form, "butAddUser").PerformClick();
                    Field<Button>(form, "butOK").PerformClick();
                });
                return administrator.IsDisposed;
            });
        }

        /// <summary>
        /// Tools, User Administrator: Show user with none selected (nothing opens), then the user selected and Show user. Answers the
        /// user ID the opened dialog shows and the role the administrator shows.
        /// </summary>
        public string[] ShowUser(string id)
        {
            return ClientDomain.OnUiThread(() =>
            {
                string[] shown = null;
                Open(new UserAdministrator(), "UserAdm", "ADMIN_PASSWORD_PLACEHOLDER", form =>
                {
                    var show = Field<Button>(form, "butShowUser");
                    show.PerformClick();
                    var users = Field<ListBox>(form, "lstDefinedUsers");
                    users.SelectedIndex = users.Items.Cast<string>().ToList().FindIndex(item => item.StartsWith(id + " ("));
                    WhenShown<UserCreateEdit>(user =>
                    {
                        shown = new[] { user.Controls.OfType<TextBox>().First().Text, Field<DevExpress.XtraEditors.LabelControl>(form, "lblAssignedRole").Text };
                        user.Close();
                    });
                    show.PerformClick();
                    Field<Button>(form, "butOK").PerformClick();
                });
                return shown;
            });
        }

        /// <summary>Tools → "Clock setting": the Advance button, in the dialog's reduced form.</summary>
        public bool AdvanceClock()
        {
            return ClientDomain.OnUiThread(() =>
            {
                var config = RemotingConfigBase.Instance;
                Open(new ClockSettings(config.GetBroker<IStatisticsBroker, IStatistics>(), config.GetBroker<ISystemSettingsBroker, ISystemSettings>().GetAll().First()), "xxx", "999",
                    form => Field<SimpleButton>(form, "cmdAdvance").PerformClick());
                return true;
            });
        }

        /// <summary>
        /// A container's "Create task": the task editor for the first container of the server, a task type chosen, the
        /// description typed (unless null), OK. Answers the description and the containers of the task the monitor's task server holds.
        /// </summary>
        public string[] CreateTask(string description)
        {
            return ClientDomain.OnUiThread(() =>
            {
                var tasks = new TemporaryUserTaskServer();
                var containers = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>();
                List<IReeferContainer> target = null;
                if (!ClientDomain.PumpUntil(() => (target = containers.GetAll().Take(1).ToList()).Count > 0, 60))
                    throw new TimeoutException("The server has no containers");
                string id = tasks.GetNextTaskId();
                Open(new TaskEditor(id, target, tasks), "xxx", "999", form =>
                {
                    Field<ComboBoxEdit>(form, "cmbTaskType").SelectedIndex = 1;
                    if (description != null)
                        Field<MemoEdit>(form, "memTaskDescription").Text = description;
                    Field<Button>(form, "butOK").PerformClick();
                });
                UserTask task = tasks.GetUserTasks(false).Single(t => t.TaskID == id);
                return new[] { task.TaskDescription, string.Join(",", task.AutoContainersGroup.ContainerIDs.Concat(task.RdcContainersGroup.ContainerIDs).Concat(task.ManualContainersGroup.ContainerIDs)) };
            });
        }
    }
}
