using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Picks the column a filter condition is about, from the list's columns by caption, the
    /// condition's present column selected; SelectedColumn is its field name, empty on cancel.
    /// </summary>
    public class FilterColumnSelect : Form
    {
        private readonly ListBox m_Columns = new ListBox { Bounds = new Rectangle(12, 12, 256, 260), DisplayMember = "Caption" };

        public FilterColumnSelect(BandedGridView view, string startColumnName)
        {
            Text = Translator.Translate("Select column");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(280, 316);
            SelectedColumn = string.Empty;
            foreach (GridColumn column in view.Columns)
            {
                m_Columns.Items.Add(column);
                if (column.FieldName == startColumnName)
                    m_Columns.SelectedItem = column;
            }
            var ok = new Button { Text = Translator.Translate("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(112, 282, 76, 26) };
            var cancel = new Button { Text = Translator.Translate("Cancel"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(192, 282, 76, 26) };
            Controls.AddRange(new Control[] { m_Columns, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            m_Columns.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            FormClosing += (s, e) =>
            {
                var column = m_Columns.SelectedItem as GridColumn;
                SelectedColumn = DialogResult == DialogResult.OK && column != null ? column.FieldName : string.Empty;
            };
        }

        public string SelectedColumn { get; private set; }
    }
}
