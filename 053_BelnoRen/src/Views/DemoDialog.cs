using System.Drawing;
using System.Windows.Forms;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Shown once at start when the server runs without a licence: the system runs in demo mode.
    /// </summary>
    public class DemoDialog : ValrerenForm
    {
        public DemoDialog()
        {
            Text = "VALREREN";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 130);
            var label = new Label
            {
                Text = Translator.Translate("The VALREREN server runs in demo mode: no licence has been installed."),
                Bounds = new Rectangle(12, 12, 336, 60),
                TextAlign = ContentAlignment.MiddleCenter
            };
            var ok = new Button { Text = Translator.Translate("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(140, 86, 80, 28) };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    /// <summary>
    /// A small window over the monitor that stays open in demo mode and says so.
    /// </summary>
    public class DemoIndicator : Form
    {
        public DemoIndicator(Form owner)
        {
            Owner = owner;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(120, 30);
            Location = new Point(owner.Left + 10, owner.Top + 10);
            BackColor = Color.Yellow;
            Controls.Add(new Label { Text = Translator.Translate("DEMO"), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold) });
        }
    }
}
