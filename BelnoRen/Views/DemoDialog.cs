using System;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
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

    /// <summary>
    /// The simulation menu's licence limits: in demo mode the server takes the number of monitors
    /// (1 to 99) and of containers (100 to 19999) from here; otherwise it keeps its licence's.
    /// </summary>
    public class DemoSetLicenseData : ValrerenForm
    {
        public DemoSetLicenseData(ISystemSettingsBroker settingsBroker)
        {
            Text = Translator.Translate("Set \"License\" data");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 110);
            var monitors = new NumericUpDown { Minimum = 1, Maximum = 99, Bounds = new Rectangle(190, 12, 90, 22) };
            var reefers = new NumericUpDown { Minimum = 100, Maximum = 19999, Bounds = new Rectangle(190, 42, 90, 22) };
            monitors.Value = Math.Max(monitors.Minimum, Math.Min(monitors.Maximum, settingsBroker.MaxNumberOfMonitors));
            reefers.Value = Math.Max(reefers.Minimum, Math.Min(reefers.Maximum, settingsBroker.MaxNumberOfReefers));
            var ok = new Button { Text = Translator.Translate("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(110, 74, 80, 28) };
            ok.Click += (s, e) =>
            {
                settingsBroker.MaxNumberOfMonitors = (int)monitors.Value;
                settingsBroker.MaxNumberOfReefers = (int)reefers.Value;
            };
            Controls.Add(new Label { Text = Translator.Translate("Number of monitors"), Bounds = new Rectangle(12, 14, 170, 20) });
            Controls.Add(new Label { Text = Translator.Translate("Number of containers"), Bounds = new Rectangle(12, 44, 170, 20) });
            Controls.AddRange(new Control[] { monitors, reefers, ok });
            AcceptButton = ok;
        }
    }
}
