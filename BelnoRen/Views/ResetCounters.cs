using System.Drawing;
using System.Windows.Forms;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Asks whose PCT communication counters to reset: all containers' or the selected ones'.
    /// ResetCountersDecision is DoNothing when the user cancels.
    /// </summary>
    public class ResetCounters : OkCancelDialog
    {
        public ResetCounters() : base(Translator.Translate("Reset communication statistics"), 100)
        {
            var all = new RadioButton { Text = Translator.Translate("for all containers"), Bounds = new Rectangle(12, 10, 316, 20), Checked = true };
            var selected = new RadioButton { Text = Translator.Translate("for selected container(s)"), Bounds = new Rectangle(12, 34, 316, 20) };
            Controls.Add(all);
            Controls.Add(selected);
            ResetCountersDecision = ResetCountersDecisions.DoNothing;
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    ResetCountersDecision = all.Checked ? ResetCountersDecisions.AllForAll : ResetCountersDecisions.AllForSelected;
            };
        }

        public ResetCountersDecisions ResetCountersDecision { get; private set; }
    }
}
