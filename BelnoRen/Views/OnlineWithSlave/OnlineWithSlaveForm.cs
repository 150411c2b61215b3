using System;
using System.Drawing;
using System.Windows.Forms;
using BaseMonitorWpfLibrary;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;

namespace BelnoRen.Views.OnlineWithSlave
{
    /// <summary>
    /// Debug window: puts the PLS in debug mode while open, polls a slave node of a master
    /// controller or deletes it from the master, and lists the debug events the server reports.
    /// The owner fills the container and master lists through the two request events.
    /// </summary>
    public class OnlineWithSlaveForm : ValrerenForm
    {
        public event EventHandler<ContainerListEventArgs> RequestContainerList;
        public event EventHandler<ContainerListEventArgs> RequestMasterList;

        private readonly IReeferContainerBroker m_ContainerBroker;
        private readonly IStatistics m_Statistics;
        private readonly ComboBox m_Container = new ComboBox { Bounds = new Rectangle(110, 12, 170, 22) };
        private readonly NumericUpDown m_NetworkNo = new NumericUpDown { Minimum = 1, Maximum = 7, Bounds = new Rectangle(110, 42, 60, 22) };
        private readonly NumericUpDown m_NodeNo = new NumericUpDown { Minimum = 1, Maximum = 32, Bounds = new Rectangle(220, 42, 60, 22) };
        private readonly ListBox m_Masters = new ListBox { Bounds = new Rectangle(300, 12, 280, 82) };
        private readonly ListBox m_Events = new ListBox { Bounds = new Rectangle(12, 104, 568, 240), HorizontalScrollbar = true };

        public OnlineWithSlaveForm(IReeferContainerBroker containerBroker, IStatistics statistics)
        {
            m_ContainerBroker = containerBroker;
            m_Statistics = statistics;
            Text = Translator.Translate("Online with slave");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(592, 356);
            var poll = new Button { Text = Translator.Translate("Poll slave"), Bounds = new Rectangle(12, 72, 130, 26) };
            var delete = new Button { Text = Translator.Translate("Delete slave from master"), Bounds = new Rectangle(150, 72, 130, 26) };
            poll.Click += (s, e) => m_ContainerBroker.PollSlave(m_Container.Text, (byte)m_NetworkNo.Value, (byte)m_NodeNo.Value);
            delete.Click += (s, e) => m_ContainerBroker.DeleteSlaveFromMaster(m_Container.Text, (byte)m_NetworkNo.Value, (byte)m_NodeNo.Value);
            Controls.Add(new Label { Text = Translator.Translate("Container"), Bounds = new Rectangle(12, 15, 95, 18) });
            Controls.Add(new Label { Text = Translator.Translate("Network/node"), Bounds = new Rectangle(12, 45, 95, 18) });
            Controls.AddRange(new Control[] { m_Container, m_NetworkNo, m_NodeNo, m_Masters, poll, delete, m_Events });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var containers = new ContainerListEventArgs();
            if (RequestContainerList != null)
                RequestContainerList(this, containers);
            m_Container.Items.AddRange(containers.Containers.ToArray());
            var masters = new ContainerListEventArgs();
            if (RequestMasterList != null)
                RequestMasterList(this, masters);
            m_Masters.Items.AddRange(masters.Containers.ToArray());
            m_Statistics.DebugEventReceived += Statistics_DebugEventReceived;
            m_ContainerBroker.EnterDebugMode();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_ContainerBroker.ExitDebugMode();
            m_Statistics.DebugEventReceived -= Statistics_DebugEventReceived;
            base.OnFormClosed(e);
        }

        private void Statistics_DebugEventReceived(object sender, OnlineWithSlaveEventArgs e)
        {
            string line = DateTime.Now.ToLongTimeString() + "  " + e.EventKind + "  " + e.ContainerID + " " + e.NetworkNo + "/" + e.NodeNo
                + "  " + e.CommResult + (e.HighPower ? " high power" : "") + (e.Tuning ? " tuning" : "")
                + "  " + e.FragmentsRepeated + "/" + e.FragmentsTotal + "  " + e.ErrorMessage;
            BeginInvoke(new Action(() => m_Events.Items.Insert(0, line)));
        }
    }
}
