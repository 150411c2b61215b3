using System;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Translation;
using ValrerenTimeHandling;

namespace BelnoRen.Views
{
    /// <summary>
    /// Shows the RDC status of this monitor: the connected unit, the latest preparation with its
    /// selection and walk route, and the latest import with its counts and the records it ignored.
    /// </summary>
    public class RDCstatusViewer : Form
    {
        private readonly ListView m_List = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public RDCstatusViewer()
        {
            Text = Translator.Translate("RDC status");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);
            m_List.Columns.Add(string.Empty, 280);
            m_List.Columns.Add(string.Empty, 260);
            m_List.HeaderStyle = ColumnHeaderStyle.None;
            var close = new Button { Text = Translator.Translate("Close"), Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(m_List);
            Controls.Add(close);
            CancelButton = close;
            Fill(RDCmainClass.Instance);
        }

        private void Fill(RDCmainClass rdc)
        {
            if (rdc == null)
                return;
            AddGroup(Translator.Translate("RDC unit"));
            bool connected = rdc.RDCunitHandler.RDCisConnected;
            AddLine(Translator.Translate("Connected"), Translator.Translate(connected ? "Yes" : "No"));
            if (connected)
                AddLine(Translator.Translate("Software version"), rdc.RDCunitHandler.RDCsoftwareVersion);

            RDClastPrepareStatus prepare = rdc.LastPrepareStatus;
            AddGroup(Translator.Translate("Latest preparation"));
            if (prepare == null)
                AddLine(Translator.Translate("No preparation made yet"), string.Empty);
            else
            {
                AddLine(prepare.StatusLastPrepare, string.Empty);
                AddLine(Translator.Translate("Time"), ValrerenTime.CalculateLmt(prepare.LastPrepareTime).ToString());
                AddLine(Translator.Translate("User"), prepare.LastPrepareUser);
                AddLine(Translator.Translate("Number of containers transferred to RDC:"), prepare.NoOfContainers.ToString());
                AddLine(Translator.Translate("Used filter: "), rdc.GetFilterDescription(true));
                AddLine(Translator.Translate("Walk route"), rdc.GetWalkrouteDescription(true));
            }

            RDClastImportStatus import = rdc.LastImportStatus;
            AddGroup(Translator.Translate("Latest import"));
            if (import == null)
                AddLine(Translator.Translate("No import made yet"), string.Empty);
            else
            {
                AddLine(import.StatusLastImport, string.Empty);
                AddLine(Translator.Translate("Time"), ValrerenTime.CalculateLmt(import.LastImportTime).ToString());
                AddLine(Translator.Translate("User"), import.LastImportUser);
                if (import.Statistics != null)
                    foreach (var statistic in import.Statistics)
                        AddLine(statistic.Key, statistic.Value);
                if (import.ProblemList != null)
                    foreach (RDCignoredContainerRecord ignored in import.ProblemList)
                        AddLine(ignored.ContainerID, Translator.Translate(ignored.IgnoreReason.ToString()) + " " + ignored.Remark);
            }
        }

        private void AddGroup(string header)
        {
            var item = m_List.Items.Add(header);
            item.Font = new Font(m_List.Font, FontStyle.Bold);
        }

        private void AddLine(string name, string value)
        {
            m_List.Items.Add(new ListViewItem(new[] { "   " + name, value ?? string.Empty }));
        }
    }
}
