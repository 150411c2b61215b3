using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;

namespace BelnoRen.Views.PlanningDataView
{
    /// <summary>
    /// The planning data information view: the status and options of the last planning data file
    /// import and, where the online planning system link (the terminal server) is configured, its
    /// connection state and the messages exchanged while the view is open. Setup opens the
    /// settings on the matching tab, with this view as owner, so that the settings' Info button
    /// returns here.
    /// </summary>
    public class PlanningDataView : MVCViewBase
    {
        private readonly bool m_ShowPlanningSystem;
        private readonly bool m_TerminalServerConfigured;
        private IStatistics m_Statistics;

        private TabControl tabControl;
        private TabPage tabFile;
        private TabPage tabOnline;
        private ImportContainersControl importContainersControl;
        private Label lblConnection;
        private ListBox lstMessages;
        private Button butSetup;
        private Button butClose;

        /// <param name="showPlanningSystem">Open on the planning system page.</param>
        /// <param name="terminalServerConfigured">The online planning system link is configured.</param>
        public PlanningDataView(bool showPlanningSystem, bool terminalServerConfigured)
        {
            m_ShowPlanningSystem = showPlanningSystem;
            m_TerminalServerConfigured = terminalServerConfigured;
            InitializeComponent();
        }

        public override void Initialized(object sender, EventArgs e)
        {
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        private void PlanningDataView_Load(object sender, EventArgs e)
        {
            Text = Translator.Translate("Planning data");
            importContainersControl.Initialize(controller_);
            m_Statistics = (IStatistics)((IList)controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>())[0];
            if (m_TerminalServerConfigured)
            {
                ShowConnection();
                m_Statistics.PropertyChanged += Statistics_PropertyChanged;
                m_Statistics.MessageExchanged += Statistics_MessageExchanged;
                if (m_ShowPlanningSystem)
                    tabControl.SelectedTab = tabOnline;
            }
            else
                tabControl.TabPages.Remove(tabOnline);
        }

        private void PlanningDataView_FormClosed(object sender, FormClosedEventArgs e)
        {
            importContainersControl.Dispose();
            if (m_Statistics != null && m_TerminalServerConfigured)
            {
                m_Statistics.PropertyChanged -= Statistics_PropertyChanged;
                m_Statistics.MessageExchanged -= Statistics_MessageExchanged;
            }
        }

        private void ShowConnection()
        {
            lblConnection.Text = m_Statistics.PlanningSystemConnected
                ? Translator.Translate("The planning system is connected.")
                : Translator.Translate("The planning system is not connected.");
            lblConnection.ForeColor = m_Statistics.PlanningSystemConnected ? Color.Green : Color.Red;
        }

        private void Statistics_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PlanningSystemConnected" && IsHandleCreated)
                BeginInvoke(new MethodInvoker(ShowConnection));
        }

        /// <summary>
        /// The newest message goes on top; a message also shows whether the link is up.
        /// </summary>
        private void Statistics_MessageExchanged(object sender, PlanningSystemEventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(() => { lstMessages.Items.Insert(0, e.ToString()); ShowConnection(); }));
        }

        private void butSetup_Click(object sender, EventArgs e)
        {
            bool online = tabControl.SelectedTab == tabOnline;
            SettingsForm settings = new SettingsForm();
            settings.SelectStartTab(!online, online);
            settings.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            tabControl = new TabControl();
            tabFile = new TabPage();
            tabOnline = new TabPage();
            importContainersControl = new ImportContainersControl();
            lblConnection = new Label();
            lstMessages = new ListBox();
            butSetup = new Button();
            butClose = new Button();
            SuspendLayout();
            // The size comes first, so that the anchored controls keep the distances laid out here.
            ClientSize = new Size(658, 466);
            tabOnline.Size = new Size(634, 392);

            tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl.Location = new Point(8, 8);
            tabControl.Size = new Size(642, 418);
            tabControl.TabPages.Add(tabFile);
            tabControl.TabPages.Add(tabOnline);

            tabFile.Text = Translator.Translate("Planning data file");
            importContainersControl.Location = new Point(0, 0);
            tabFile.Controls.Add(importContainersControl);

            tabOnline.Text = Translator.Translate("Planning system");
            lblConnection.Location = new Point(12, 12);
            lblConnection.AutoSize = true;
            lstMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstMessages.Location = new Point(12, 36);
            lstMessages.Size = new Size(606, 340);
            lstMessages.HorizontalScrollbar = true;
            lstMessages.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            tabOnline.Controls.Add(lblConnection);
            tabOnline.Controls.Add(lstMessages);

            butSetup.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            butSetup.Location = new Point(494, 434);
            butSetup.Size = new Size(75, 23);
            butSetup.Text = Translator.Translate("Setup...");
            butSetup.Click += butSetup_Click;
            butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            butClose.Location = new Point(575, 434);
            butClose.Size = new Size(75, 23);
            butClose.Text = Translator.Translate("Close");
            butClose.DialogResult = DialogResult.Cancel;

            CancelButton = butClose;
            Controls.Add(tabControl);
            Controls.Add(butSetup);
            Controls.Add(butClose);
            Name = "PlanningDataView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += PlanningDataView_Load;
            FormClosed += PlanningDataView_FormClosed;
            ResumeLayout(false);
        }
    }
}
