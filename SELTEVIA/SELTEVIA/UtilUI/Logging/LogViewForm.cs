using System;
using System.Drawing;
using System.Windows.Forms;
using SELTEVIA.Util.Logging;
using SELTEVIA.UtilUI.Resources;

namespace SELTEVIA.UtilUI.Logging {
    /// <summary>
    /// Shows the log entries of this process and adds new ones as they are written.
    /// </summary>
    internal class LogViewForm : Form {
        private readonly TextBox txtLog;

        internal LogViewForm() {
            txtLog = new TextBox();
            txtLog.Dock = DockStyle.Fill;
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.WordWrap = false;
            txtLog.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            Controls.Add(txtLog);
            ClientSize = new Size(760, 400);
            Icon = IconsAndImages.LogViewFormIcon;
            Load += delegate {
                txtLog.Lines = LogManager.GetEntries();
                LogManager.EntryWritten += LogManager_EntryWritten;
            };
            FormClosed += delegate { LogManager.EntryWritten -= LogManager_EntryWritten; };
        }

        private void LogManager_EntryWritten(object sender, LogEntryEventArgs e) {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(() => txtLog.AppendText(e.Entry + Environment.NewLine)));
        }
    }
}
