using System.Drawing;
using System.Windows.Forms;

namespace BelnoRen
{
    /// <summary>
    /// The one wait window of the monitor ("Initializing...", "Updating..."), shown and closed from
    /// anywhere on the UI thread.
    /// </summary>
    public static class WaitForm
    {
        private static ValrerenWaitForm.ValrerenWaitForm s_Form;

        public static bool Active()
        {
            return s_Form != null && !s_Form.IsDisposed;
        }

        /// <summary>
        /// Shows the text, in the open wait window if there is one; topMost keeps it above the
        /// other windows.
        /// </summary>
        public static void Show(string text, bool topMost)
        {
            if (!Active())
                s_Form = new ValrerenWaitForm.ValrerenWaitForm();
            s_Form.Message = text;
            s_Form.TopMost = topMost;
            s_Form.Show();
            s_Form.Refresh();
        }

        public static void Close()
        {
            if (Active())
                s_Form.Close();
            s_Form = null;
        }

        /// <summary>
        /// Asks a question above the wait window; true for Yes (or OK when yesNo is false).
        /// </summary>
        public static bool ShowMessageOnTop(string text, string caption, MessageBoxIcon icon, bool yesNo)
        {
            DialogResult result = MessageBox.Show(Active() ? s_Form : null, text, caption, yesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, icon);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }
    }
}

namespace ValrerenWaitForm
{
    /// <summary>
    /// The window behind BelnoRen.WaitForm: a small borderless box with one line of text.
    /// </summary>
    public class ValrerenWaitForm : Form
    {
        private readonly Label m_Label = new Label();

        public ValrerenWaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 80);
            Text = "VALREREN";
            m_Label.Dock = DockStyle.Fill;
            m_Label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(m_Label);
        }

        public string Message
        {
            get { return m_Label.Text; }
            set { m_Label.Text = value; }
        }
    }
}
