using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Picks one container from those with log files, and whether its history shows as a
    /// temperature table or as a graph; empty when cancelled.
    /// </summary>
    public class ChooseContainerForm : OkCancelDialog
    {
        private readonly ListBox m_List = new ListBox { Bounds = new Rectangle(12, 12, 316, 220) };
        private readonly RadioButton m_Table = new RadioButton { Bounds = new Rectangle(12, 238, 150, 22), Checked = true };
        private readonly RadioButton m_Graph = new RadioButton { Bounds = new Rectangle(170, 238, 150, 22) };

        private ChooseContainerForm(string caption, List<string> names) : base(caption, 310)
        {
            m_Table.Text = Translator.Translate("Temperature log");
            m_Graph.Text = Translator.Translate("Graph");
            foreach (string name in names)
                m_List.Items.Add(name);
            m_List.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { m_List, m_Table, m_Graph });
        }

        public static string GetContainerName(string caption, List<string> names, out bool tempLog)
        {
            using (var form = new ChooseContainerForm(caption, names))
            {
                bool chosen = form.ShowDialog() == DialogResult.OK && form.m_List.SelectedItem != null;
                tempLog = form.m_Table.Checked;
                return chosen ? (string)form.m_List.SelectedItem : "";
            }
        }
    }

    /// <summary>
    /// Picks one of a container's archived log files; empty when cancelled.
    /// </summary>
    public class ChooseLogFileForm : OkCancelDialog
    {
        private readonly ListBox m_List = new ListBox { Bounds = new Rectangle(12, 12, 316, 220) };

        private ChooseLogFileForm(List<string> fileNames) : base(Translator.Translate("Choose log file"), 280)
        {
            foreach (string name in fileNames)
                m_List.Items.Add(name);
            m_List.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            Controls.Add(m_List);
        }

        public static string GetLogFileName(List<string> fileNames)
        {
            using (var form = new ChooseLogFileForm(fileNames))
                return form.ShowDialog() == DialogResult.OK && form.m_List.SelectedItem != null ? (string)form.m_List.SelectedItem : "";
        }
    }
}
