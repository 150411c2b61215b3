using System.Drawing;
using System.Windows.Forms;
using Valreren.Translation;

namespace BackUpModule
{
    /// <summary>
    /// Asks before the container log files go into a backup: they can be large and slow it down.
    /// Yes takes them, No leaves them out.
    /// </summary>
    public class WarningForm : Form
    {
        public WarningForm()
        {
            Text = Translator.Translate("Warning");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(380, 120);
            Controls.Add(new Label
            {
                Text = Translator.Translate("The container log files can be very large, and the backup may take a long time. Include them?"),
                Bounds = new Rectangle(12, 12, 356, 56)
            });
            var yes = new Button { Text = Translator.Translate("Yes"), DialogResult = DialogResult.Yes, Bounds = new Rectangle(200, 80, 80, 28) };
            var no = new Button { Text = Translator.Translate("No"), DialogResult = DialogResult.No, Bounds = new Rectangle(288, 80, 80, 28) };
            Controls.Add(yes);
            Controls.Add(no);
            AcceptButton = no;
            CancelButton = no;
        }
    }
}
