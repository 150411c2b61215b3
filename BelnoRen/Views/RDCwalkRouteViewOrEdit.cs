using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Shows a handheld walk route: its locations in the order the inspector walks them, with
    /// their areas.
    /// </summary>
    public class RDCwalkRouteViewOrEdit : Form
    {
        public RDCwalkRouteViewOrEdit(RDCwalkRoute walkRoute, string header)
        {
            Text = Translator.Translate("Walk route") + ": " + header;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 420);
            var list = new ListBox { Dock = DockStyle.Fill };
            if (walkRoute != null && walkRoute.SortedLocations != null)
            {
                foreach (var location in walkRoute.SortedLocations.OrderBy(l => l.Value.WalkRouteIndex))
                    list.Items.Add((location.Value.WalkRouteIndex + 1) + ". " + location.Key + "  (" + Translator.Translate("area") + " " + location.Value.AreaId + ")");
            }
            var close = new Button { Text = Translator.Translate("Close"), Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(list);
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
