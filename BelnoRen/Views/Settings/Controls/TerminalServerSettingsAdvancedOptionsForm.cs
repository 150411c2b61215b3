using System.Drawing;
using System.Windows.Forms;
using JALBERIO.ControlValidator;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Translation;

namespace BelnoRen.Views.Settings.Controls
{
    /// <summary>
    /// The planning-system server's advanced options: send alarms, ignore containers without
    /// communication or without RMM, stamp by UTC, ignore illegal positions. A modal dialog that
    /// stays after closing; the settings control reads the boxes when it builds its settings.
    /// </summary>
    public class TerminalServerSettingsAdvancedOptionsForm : ValrerenForm
    {
        private readonly CheckBox m_SendAlarms = NewBox("Send alarms", 0);
        private readonly CheckBox m_IgnoreNonComm = NewBox("Ignore containers without communication", 1);
        private readonly CheckBox m_IgnoreNonRMM = NewBox("Ignore containers without RMM", 2);
        private readonly CheckBox m_StampByUTC = NewBox("Time stamps in UTC", 3);
        private readonly CheckBox m_IgnoreIllegalPositions = NewBox("Ignore illegal positions", 4);

        public TerminalServerSettingsAdvancedOptionsForm()
        {
            Text = Translator.Translate("Advanced options");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 200);
            Controls.AddRange(new Control[] { m_SendAlarms, m_IgnoreNonComm, m_IgnoreNonRMM, m_StampByUTC, m_IgnoreIllegalPositions });
            var ok = new Button { Text = Translator.Translate("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(228, 164, 80, 28) };
            Controls.Add(ok);
            AcceptButton = ok;
        }

        private static CheckBox NewBox(string text, int row)
        {
            return new CheckBox { Text = Translator.Translate(text), Bounds = new Rectangle(12, 12 + row * 28, 296, 24) };
        }

        /// <summary>
        /// Shows the stored options; enabled tells whether the user may change them.
        /// </summary>
        public void SetData(bool sendAlarms, bool ignoreNonComm, bool ignoreNonRMM, bool stampByUTC, bool ignoreIllegalPositions, bool enabled)
        {
            m_SendAlarms.Checked = sendAlarms;
            m_IgnoreNonComm.Checked = ignoreNonComm;
            m_IgnoreNonRMM.Checked = ignoreNonRMM;
            m_StampByUTC.Checked = stampByUTC;
            m_IgnoreIllegalPositions.Checked = ignoreIllegalPositions;
            foreach (Control c in new Control[] { m_SendAlarms, m_IgnoreNonComm, m_IgnoreNonRMM, m_StampByUTC, m_IgnoreIllegalPositions })
                c.Enabled = enabled;
        }

        /// <summary>
        /// The boxes count as settings changes that need the settings-change right.
        /// </summary>
        public void RegisterValidator(ControlValidator validator)
        {
            foreach (Control c in new Control[] { m_SendAlarms, m_IgnoreNonComm, m_IgnoreNonRMM, m_StampByUTC, m_IgnoreIllegalPositions })
                validator.AddControl(c, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
        }

        public bool sendOnAlarms { get { return m_SendAlarms.Checked; } }
        public bool IgnoreNonComm { get { return m_IgnoreNonComm.Checked; } }
        public bool IgnoreNonRMM { get { return m_IgnoreNonRMM.Checked; } }
        public bool StampByUTC { get { return m_StampByUTC.Checked; } }
        public bool IgnoreIllegalPositions { get { return m_IgnoreIllegalPositions.Checked; } }
    }
}
