using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;
using Valreren.Utilities;

namespace BelnoRen.Views.CommandStatusView
{
    /// <summary>
    /// Shows the status of the command the server is carrying out (the statistics object's
    /// CurrentCommandStatus), once a second, with an Abort button. It closes when the command has
    /// ended, after saying how it ended when that was asked for or the command did not succeed.
    /// </summary>
    public class CommandStatusView : MVCViewBase
    {
        private static readonly string[] s_Running = { "NotStarted", "InProgress", "Running", "Executing", "BusyWithOtherCommand" };
        private static readonly string[] s_Idle = { "NotDefined", "Unknown", "NoCommand", "NotActive", "Idle" };

        private readonly bool m_ShowSuccessMessage;
        private readonly Label m_Status = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Timer m_Timer = new Timer { Interval = 1000 };
        private bool m_SeenRunning;

        public event EventHandler AbortRequest;

        public CommandStatusView(bool showWhileWorking, bool showSuccessMessage, Form owner)
        {
            m_ShowSuccessMessage = showSuccessMessage;
            Text = Translator.Translate("Command status");
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            var abort = new Button { Text = Translator.Translate("Abort"), Dock = DockStyle.Bottom };
            abort.Click += (s, e) => { if (AbortRequest != null) AbortRequest(this, EventArgs.Empty); };
            Controls.Add(m_Status);
            Controls.Add(abort);
            m_Timer.Tick += (s, e) => ShowStatus();
            m_Timer.Start();
            FormClosed += (s, e) => m_Timer.Dispose();
        }

        public override void Initialized(object sender, EventArgs e)
        {
            ShowStatus();
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        private void ShowStatus()
        {
            if (controller_ == null)
                return;
            IList statistics = controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>();
            string status = statistics.Count > 0 ? ((IStatistics)statistics[0]).CurrentCommandStatus : CommandStatus.Unknown.ToString();
            m_Status.Text = Translator.Translate(status);
            if (Array.IndexOf(s_Running, status) >= 0)
            {
                m_SeenRunning = true;
                return;
            }
            if (!m_SeenRunning && Array.IndexOf(s_Idle, status) >= 0)
                return;
            m_Timer.Stop();
            bool succeeded = status == CommandStatus.Succeeded.ToString() || status == CommandStatus.Success.ToString()
                || status == CommandStatus.Completed.ToString() || status == CommandStatus.FinishedOk.ToString();
            if (m_ShowSuccessMessage || !succeeded)
                MessageBox.Show(this, Translator.Translate(status), Text, MessageBoxButtons.OK, succeeded ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            Close();
        }
    }

    /// <summary>
    /// Asks the user to confirm a command before it is sent.
    /// </summary>
    public class CommandConfirmation : IConfirmCommand
    {
        public bool ConfirmCommand(string targetDescription, string commandDescription)
        {
            return MessageBox.Show(commandDescription + " " + Translator.Translate("on") + " " + targetDescription + "?",
                                   Translator.Translate("Are you sure?"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
    }
}
