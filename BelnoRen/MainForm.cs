/*
 * Runs as a hidden tray form, kept off the taskbar, that drives client start-up and then stays in
 * the notification area. The constructor checks for an update, waits for the server and checks
 * versions. A failure either sets m_CancelTheStart, which makes MainForm_Load skip opening the
 * monitor, or closes the form. On success the Load handler hides this form and opens a lazily
 * created BaseMonitor window. A one-second timer then flashes alarm colours on the monitor and the
 * tray icon, and alarm changes reported through DataIsDirty update the tray text and icon. After
 * Initialized, closing is blocked until ExitBelnoRen allows it.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Valreren.Remoting.Configuration;
using Valreren.Framework.Business.IBroker;
using System.Reflection;
using Valreren.Utilities;
using BelnoRen.Views;
using BelnoRen.Printing;
using Valreren.Graphics;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Translation;
using Valreren.Foundation.UserAuthenticationMonitor;
using System.Collections.Generic;
using Valreren.Domain.TechnicalServices.RcEventLog;
using System.Threading;
using BelnoRen.Configuration;

#endregion

namespace BelnoRen
{
    public class MainForm : Valreren.ModelViewController.MVCViewBase
    {
        #region Fields

        private bool m_CancelTheStart = false;
        private BaseMonitor m_Monitor;
        int nLastAlarmCount;
        private System.ComponentModel.IContainer components = null;
        private bool m_ExitMonitorWithoutPassword = false;
        /// <summary>
        /// Static so ExecutingDir can be read without an instance. It stays empty until the first
        /// MainForm constructor runs.
        /// </summary>
        private static string m_executingDir = "";
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openMonitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewAlarmsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        #endregion

        #region Constructors

        public MainForm()
        {
            StartUpLogger.LogStartUpBeginning();
            StartUpLogger.LogStartStep("Show wait form (Initializing)");

            ValrerenForm.AllowClose = true;
            WaitForm.Show(Translator.Translate("Initializing..."), true);

            // This must be set before anything reads ExecutingDir, notably OnlineHelpInterface's
            // static constructor, which builds the help folder from it.
            if (m_executingDir.Length == 0)
                m_executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            StartUpLogger.LogStartStep("MainForm.InitializeComponent()");

            InitializeComponent();

            StartUpLogger.LogStartStep("Get Monitor node broker from controller");

            // CheckVersion reads this broker, so it has to be fetched before the version check.
            m_MonitorNodeBroker = controller_.GetBroker<IMonitorNodeBroker, IMonitorNode>();
            StartUpLogger.LogStartStep("Checking for update");
            // A true result from CheckForUpdate cancels this start, and so does a server that is
            // not ready within AwaitServerReady's wait. Both cases only set m_CancelTheStart, so
            // the form still loads and MainForm_Load returns at once.
            if (!BelnoRen.ClickOnce.ApplicationUpdaterForm.CheckForUpdate())
            {
                if (AwaitServerReady())
                {
                    if (CheckVersion())
                    {
                        Controller.SyncWithServer();
                        // The monitor's saved lists, layouts and preferences (BelnoRen.Settings) go through the server's file server.
                        BelnoRen.Settings.MonitorConfiguration.Init(controller_.GetBroker<IFileServerBroker, Valreren.Business.Interfaces.IFileServerStatus>(),
                            (Valreren.Business.Interfaces.IFileServerStatus)controller_.GetBrokerObjects<IFileServerBroker, Valreren.Business.Interfaces.IFileServerStatus>()[0]);

                        notifyIcon1.Icon = GraphicResources.ContCaptionGreen(false);
                        notifyIcon1.Text = "VALREREN 6";
                        notifyIcon1.Visible = true;
                        notifyIcon1.ShowBalloonTip(10, "VALREREN", "VALREREN 6", ToolTipIcon.Info);
                        timer1.Start();
                        // Instance is set only after a fully successful start, so it stays null
                        // when the start was cancelled or the form was closed.
                        Instance = this;
                    }
                    else
                    {
                        // Reached when the monitor may not start, the user declined the version
                        // conflict or the version check failed.
                        Close();
                    }
                }
                else
                    m_CancelTheStart = true;
            }
            else
                m_CancelTheStart = true;

            StartUpLogger.LogStartStep("Wating for UI to show");
        }

        private readonly IMonitorNodeBroker m_MonitorNodeBroker;

        private MainFormController Controller
        {
            get { return controller_ as MainFormController; }
        }

        private void SetNotifyIcon(Icon newIcon)
        {
            // The old icon is disposed only after the new one is in place, so the tray never shows
            // a disposed icon.
            Icon existingIcon = notifyIcon1.Icon;
            notifyIcon1.Icon = newIcon;
            if (existingIcon != null)
                existingIcon.Dispose();
        }

        private bool AwaitServerReady()
        {
            bool ready = false;
            try
            {
                StartUpLogger.LogStartStep("Getting statisticsbroker");
                IStatisticsBroker statisticsBroker = controller_.GetBroker<IStatisticsBroker, IStatistics>();

                // Polls once a second for up to 15 seconds, with the first check made at once. For
                // example, a server that becomes ready on the third check returns true after about
                // two seconds of sleep.
                TimeSpan awaitTimeSpan = new TimeSpan(0, 0, 0, 15);

                StartUpLogger.LogStartStep("Wating for server to be ready for client connect");
                DateTime waitStart = DateTime.UtcNow;
                do
                {
                    ready = statisticsBroker.ReadyForClientConnect;

                    if (!ready)
                        Thread.Sleep(1000);
                } while (!ready && DateTime.UtcNow - waitStart < awaitTimeSpan);
            }
            catch (Exception)
            {
            }

            return ready;
        }

        /// <summary>
        /// Returns false when the monitor may not start, when the user declines to continue after
        /// a version mismatch, or when any step of the check throws. Otherwise it returns true.
        /// </summary>
        private bool CheckVersion()
        {
            bool result = true;
            try
            {
                StartUpLogger.LogStartStep("Checking version");

                ISystemSettingsBroker systemSettingsBroker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();
                IRcEventLogBroker rcEventLogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();
                // When the monitor may not start, the tray menu items and double-click are
                // disabled. m_DoCloseTheOnlineHelp is also cleared, so MainForm_FormClosing leaves
                // running help viewers alone.
                if (!MonitorNodeHandler.CanMonitorStart(m_MonitorNodeBroker, systemSettingsBroker, rcEventLogBroker, this, controller_))
                {
                    openMonitorToolStripMenuItem.Enabled = false;
                    viewAlarmsToolStripMenuItem.Enabled = false;
                    notifyIcon1.DoubleClick -= new EventHandler(notifyIcon1_DoubleClick);
                    m_DoCloseTheOnlineHelp = false;
                    return false;
                }

                IStatisticsBroker statisticsBroker = controller_.GetBroker<IStatisticsBroker, IStatistics>();

                string monitorVersion = Utilities.SubWCVersion.VersionString;
                string serverVersion = statisticsBroker.GetVersionString();
                // With SkipPrompts set, a version mismatch continues with result still true.
                if (serverVersion != monitorVersion && !SkipPrompts)
                {
                    string caption = Translator.Translate("Version Conflict");
                    string warnTxt = Translator.Translate("Your BelnoRen does not match the version of the Valreren Server.");
                    string monitorVer = Translator.Translate("Monitor version = ");
                    string serverVer = Translator.Translate("Server version = ");
                    string warnTxt2 = Translator.Translate("Unpredictable results may occur! Continue anyway?");


                    // The question is shown on top of the wait form, so that form is reopened if
                    // an earlier step closed it.
                    if (!WaitForm.Active())
                        WaitForm.Show(Translator.Translate("Initializing..."), true);

                    // Log on time sucks...
                    StartUpLogger.SuspendStart();
                    Thread.Sleep(2000);
                    // result takes the user's answer. Declining makes CheckVersion return false,
                    // and the constructor then closes the form.
                    result = WaitForm.ShowMessageOnTop(warnTxt + "\n\n" + monitorVer + monitorVersion + "\n" + serverVer + serverVersion + "\n\n" + warnTxt2, caption, MessageBoxIcon.Warning, true);
                    StartUpLogger.ResumeStart();

                    WaitForm.Close();
                }

                StartUpLogger.LogStartStep("Checking for demo mode");
                // The demo dialog is also skipped under a debugger or with SkipPrompts, but demo
                // mode still sets m_ExitMonitorWithoutPassword below.
                if (result && statisticsBroker.DemoMode && !Debugger.IsAttached && !SkipPrompts)
                {
                    // Log on time sucks...
                    StartUpLogger.SuspendStart();

                    if (WaitForm.Active())
                    {
                        Thread.Sleep(2000);
                        WaitForm.Close();
                    }

                    DemoDialog dialog = new DemoDialog();
                    dialog.ShowDialog();

                    StartUpLogger.ResumeStart();
                }


                // Demo mode lets the user exit without a password check. In every other case
                // ExitBelnoRen asks for authorisation.
                if (result && !statisticsBroker.DemoMode)
                {
                    HeaderAndFooterPrinter.SetInstallationName(systemSettingsBroker.GetString(ConfigStrings.InstallationName));
                    m_ExitMonitorWithoutPassword = false;
                }
                else
                    m_ExitMonitorWithoutPassword = statisticsBroker.DemoMode;

                // The prompt or the demo step has closed the wait form, so it is shown again for
                // the rest of start-up.
                if (result)
                    WaitForm.Show(Translator.Translate("Initializing..."), true);
                
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Hiding the icon before disposal removes it from the notification area.
            notifyIcon1.Visible = false;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

            if (timer1 != null)
                timer1.Stop();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAlarmsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.AccessibleDescription = null;
            this.contextMenuStrip1.AccessibleName = null;
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.BackgroundImage = null;
            this.contextMenuStrip1.Font = null;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMonitorToolStripMenuItem,
            this.viewAlarmsToolStripMenuItem,
            this.exitToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // openMonitorToolStripMenuItem
            // 
            this.openMonitorToolStripMenuItem.AccessibleDescription = null;
            this.openMonitorToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.openMonitorToolStripMenuItem, "openMonitorToolStripMenuItem");
            this.openMonitorToolStripMenuItem.BackgroundImage = null;
            this.openMonitorToolStripMenuItem.Name = "openMonitorToolStripMenuItem";
            this.openMonitorToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.openMonitorToolStripMenuItem.Click += new System.EventHandler(this.openMonitorToolStripMenuItem_Click);
            // 
            // viewAlarmsToolStripMenuItem
            // 
            this.viewAlarmsToolStripMenuItem.AccessibleDescription = null;
            this.viewAlarmsToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.viewAlarmsToolStripMenuItem, "viewAlarmsToolStripMenuItem");
            this.viewAlarmsToolStripMenuItem.BackgroundImage = null;
            this.viewAlarmsToolStripMenuItem.Name = "viewAlarmsToolStripMenuItem";
            this.viewAlarmsToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.AccessibleDescription = null;
            this.exitToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.BackgroundImage = null;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.AccessibleDescription = null;
            this.helpToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.BackgroundImage = null;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Designer generated code

        #region Public helpers

        private void ChangeConfiguration()
        {
            // The colour-scheme data folder is a fixed path, not one derived from ExecutingDir.
            ColorScheme.DataPath = @"C:\Program Files\Common Files\Velledex\Valreren Client";
            ColorScheme.ApplyColorScheme(false);
            this.ApplyNightColor(false);
            // Through the override below, this also refreshes the tray alarm text and icon.
            this.LanguageChanged();
        }

        protected override void LanguageChanged()
        {
            base.LanguageChanged();
            ShowAlarms(true);
        }

        #endregion

        #region Private helpers

        private BaseMonitor Monitor
        {
            get
            {
                // The monitor is created on first access and created again after
                // monitor_FormClosed clears m_Monitor, so each read returns an open window.
                if (m_Monitor == null)
                    m_Monitor = CreateMonitor();

                return m_Monitor;
            }
        }

        private void OpenMonitor()
        {
            StartUpLogger.LogStartStep("OpenMonitor() - setting visible");
            if (!Monitor.Visible)
                Monitor.Visible = true;

            if (Monitor.WindowState == FormWindowState.Minimized)
                Monitor.WindowState = FormWindowState.Normal;

            StartUpLogger.LogStartStep("OpenMonitor() - Show()");
            Monitor.Show();

            StartUpLogger.LogStartStep("OpenMonitor() - Focus()");
            Monitor.Focus();

            StartUpLogger.LogStartStep("OpenMonitor() - Completed");
            StartUpLogger.LogStartComplete();
        }

        private BaseMonitor CreateMonitor()
        {
            BaseMonitor monitor = new BaseMonitor();
            monitor.FormClosed += new FormClosedEventHandler(monitor_FormClosed);
            return monitor;
        }

        void monitor_FormClosed(object sender, FormClosedEventArgs e)
        {
            BaseMonitor monitor = sender as BaseMonitor;
            monitor.FormClosed -= new FormClosedEventHandler(monitor_FormClosed);
            // The comparison stops the late close of an older window from discarding a newer one
            // held in m_Monitor.
            if (monitor == m_Monitor)
                m_Monitor = null;

        }

        private void ShowballoonHelp()
        {
            string AlarmTxt = string.Format(Translator.Translate("{0} alarms"), Controller.Statistics.NoOfAlarms);
            // int.MaxValue is passed as the balloon timeout in milliseconds.
            notifyIcon1.ShowBalloonTip(int.MaxValue, Translator.Translate("VALREREN"), AlarmTxt, ToolTipIcon.Warning);
        }

        private void ShowAlarms(bool bForceUpdate)
        {
            if (!IsConnected)
                return;

            // Tray text and icon change only when the alarm count differs from the last value
            // seen. Going from 0 to 3 alarms sets "VALREREN - 3 alarms", the red icon and a
            // balloon. Going back to 0 restores the plain text and the green icon. Initialized
            // resets the stored count to 0.
            if (nLastAlarmCount != Controller.Statistics.NoOfAlarms)
            {
                nLastAlarmCount = Controller.Statistics.NoOfAlarms;
                string sText;
                if (Controller.Statistics.NoOfAlarms > 0)
                {
                    sText = string.Format(Translator.Translate("VALREREN - {0} alarms"), Controller.Statistics.NoOfAlarms);
                    SetNotifyIcon(GraphicResources.ContCaptionRed(false));
                    ShowballoonHelp();
                }
                else
                {
                    sText = Translator.Translate("VALREREN");
                    SetNotifyIcon(GraphicResources.ContCaptionGreen(false));
                }
                notifyIcon1.Text = sText;
            }
        }
        private Color m_CurrentFlashColor = Color.Black;
        private bool m_DoCloseTheOnlineHelp = true;
        #endregion

        #region Event handlers

        private void timer1_Tick(object sender, EventArgs e)
        {
            // With unacknowledged alarms the colour alternates between red and black on each
            // one-second tick. Otherwise it stays red.
            if (IsConnected && Controller.Statistics.NoOfUnackedAlarms > 0)
            {
                if (m_CurrentFlashColor == Color.Red)
                    m_CurrentFlashColor = Color.Black;
                else
                    m_CurrentFlashColor = Color.Red;
            }
            else
            {
                m_CurrentFlashColor = Color.Red;
            }
            if (IsConnected)
            {
                // Reading Monitor here creates a monitor window if none exists.
                BaseMonitor monitor = Monitor;
                if (monitor != null)
                    monitor.AlarmFlash(m_CurrentFlashColor);

                AlarmFlash(m_CurrentFlashColor);
            }

            // This runs on every tick, whether or not the client is connected.
            MonitorNodeHandler.OnceAsecond();
        }

        protected override void AlarmFlashInternal(Color flashColor)
        {
            if (Controller.Statistics != null)
            {
                // With any alarms present, red maps to the red icon and every other colour to the
                // yellow one, so unacknowledged alarms make the tray icon alternate red and yellow
                // each second. With no alarms, the icon stays as ShowAlarms set it.
                if (Controller.Statistics.NoOfAlarms > 0)
                {
                    if (flashColor == Color.Red)
                        SetNotifyIcon(GraphicResources.ContCaptionRed(false));
                    else
                        SetNotifyIcon(GraphicResources.ContCaptionYellow(false));
                }
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Set by the constructor when the update check or the server wait cancelled the start.
            if (m_CancelTheStart)
                return;

            StartUpLogger.LogStartStep("MainForm_Load: ChangeConfiguratrion");

            ChangeConfiguration();
            this.Visible = false;

            StartUpLogger.LogStartStep("MainForm_Load: OpenMonitor()");
            OpenMonitor();

            StartUpLogger.LogStartStep("MainForm_Load: Completed");
        }

        public override void DataIsDirty(object sender, Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e)
        {
            ShowAlarms(false);
        }

        public override void Initialized(object sender, EventArgs e)
        {
            nLastAlarmCount = 0;
            // From here on, closing is blocked unless ExitBelnoRen allows it.
            ValrerenForm.AllowClose = false;
            // The suicide event hides the tray icon through CloseTrayIcon.
            Valreren.Framework.Utilities.ApplicationControl.MonitorCommittingSuicide += new EventHandler(ApplicationControl_MonitorCommittingSuicide);
        }

        void ApplicationControl_MonitorCommittingSuicide(object sender, EventArgs e)
        {
            CloseTrayIcon();
        }

        protected override void Disconnected()
        {
            Debug.WriteLine("MainForm.Disconnected");
            base.Disconnected();
        }

        private void openMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is true only during this call, so opening from Load or a double-click runs
            // with it false.
            Monitor.DoNotOpenAlarmSummary = true;
            OpenMonitor();
            Monitor.DoNotOpenAlarmSummary = false;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExitBelnoRen();
        }

        public bool ExitBelnoRen()
        {
            // If closing is already allowed, the form closes without a question. Otherwise demo
            // mode skips the authorisation check, an authorised user must still confirm, and the
            // return value tells whether the close went ahead.
            bool allow = ValrerenForm.AllowClose;

            if (!ValrerenForm.AllowClose)
            {
                bool allowed = m_ExitMonitorWithoutPassword;
                if (!allowed)
                    allowed = UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ExitBelnoRen, m_Monitor);

                if (allowed && !allow)
                {
                    allow = MessageBox.Show(Translator.Translate("Are you sure you want to shut down the BelnoRen?"),
                                                            Translator.Translate("Warning"),
                                                            MessageBoxButtons.YesNo,
                                                            MessageBoxIcon.Question) ==
                                                                System.Windows.Forms.DialogResult.Yes;
                }
            }

            if (allow)
            {
                ValrerenForm.AllowClose = true;
                Close();
            }

            return allow;
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpButtonAction(this, null);
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            OpenMonitor();
        }


        #endregion

        static public MainForm Instance;

        static public string ExecutingDir
        {
            get
            {
                return m_executingDir;
            }
        }

        private void CloseTrayIcon()
        {
            // This can run twice, from the suicide event and from FormClosing. Removing a handler
            // that is already removed has no effect.
            Valreren.Framework.Utilities.ApplicationControl.MonitorCommittingSuicide -= new EventHandler(ApplicationControl_MonitorCommittingSuicide);
            notifyIcon1.Visible = false;
            notifyIcon1.DoubleClick -= new EventHandler(notifyIcon1_DoubleClick);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MonitorNodeHandler.MonitorIsClosing();
            // CheckVersion clears this flag when the monitor may not start.
            if (m_DoCloseTheOnlineHelp)
                BelnoRen.Help.OnlineHelpInterface.CloseOnlineHelp();

            CloseTrayIcon();
        }

        /// <summary>
        /// When true, CheckVersion skips both the version-conflict prompt and the demo dialog.
        /// </summary>
        internal static bool SkipPrompts = false;
    }
}
