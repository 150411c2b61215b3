using System;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// A small fixed dialog with OK and Cancel at its bottom right, the base of the one-field
    /// dialogs below.
    /// </summary>
    public class OkCancelDialog : ValrerenForm
    {
        protected OkCancelDialog(string caption, int height)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, height);
            var ok = new Button { Text = Translator.Translate("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(168, height - 36, 76, 26) };
            var cancel = new Button { Text = Translator.Translate("Cancel"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(252, height - 36, 76, 26) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected Label AddLabel(string text, int top)
        {
            var label = new Label { Text = text, Bounds = new Rectangle(12, top, 316, 18) };
            Controls.Add(label);
            return label;
        }

        protected TextBox AddTextBox(int top)
        {
            var box = new TextBox { Bounds = new Rectangle(12, top, 316, 22) };
            Controls.Add(box);
            return box;
        }
    }

    /// <summary>
    /// Asks for a container's new ID; NewID stays empty when the user cancels or keeps the old ID.
    /// </summary>
    public class ContainerIDEntryForm : OkCancelDialog
    {
        private readonly Label m_Old;
        private readonly TextBox m_New;

        public ContainerIDEntryForm() : base(Translator.Translate("Change container ID"), 110)
        {
            m_Old = AddLabel("", 10);
            m_New = AddTextBox(34);
            NewID = string.Empty;
            FormClosing += (s, e) =>
            {
                string id = m_New.Text.Trim().ToUpperInvariant();
                NewID = DialogResult == DialogResult.OK && id != OldID ? id : string.Empty;
            };
        }

        public string OldID
        {
            get { return m_New.Tag as string; }
            set { m_New.Tag = value; m_Old.Text = Translator.Translate("Old ID") + ": " + value; m_New.Text = value; }
        }

        public string NewID { get; private set; }
    }

    /// <summary>
    /// Edits a description (of a PC or a node); TheText keeps the old text when the user cancels.
    /// </summary>
    public class EditNodeDescription : OkCancelDialog
    {
        private readonly Label m_Guide;
        private readonly TextBox m_Text;
        private string m_Value;

        public EditNodeDescription() : base(Translator.Translate("Edit description"), 120)
        {
            m_Guide = AddLabel("", 10);
            m_Guide.Height = 36;
            m_Text = AddTextBox(48);
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) m_Value = m_Text.Text.Trim(); };
        }

        public string TheText
        {
            get { return m_Value; }
            set { m_Value = value; m_Text.Text = value; }
        }

        public string TheCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string TheGuide
        {
            get { return m_Guide.Text; }
            set { m_Guide.Text = value; }
        }
    }

    /// <summary>
    /// Signs a user on (user ID and, when the settings use passwords, password) through the user
    /// authentication monitor; it stays open on a wrong user or password until cancelled.
    /// </summary>
    public class UserLogon : OkCancelDialog
    {
        private readonly TextBox m_User;
        private readonly TextBox m_Password;

        public UserLogon(string prechosenUserID, RcUserActionIDs requestedAction, ISystemSettings settings, bool force)
            : base(Translator.Translate("Log on"), 170)
        {
            if (requestedAction != RcUserActionIDs.Undefined)
                AddLabel(Translator.Translate("Log on to") + ": " + requestedAction, 4);
            AddLabel(Translator.Translate("User ID"), 26);
            m_User = AddTextBox(46);
            m_User.Text = prechosenUserID ?? string.Empty;
            AddLabel(Translator.Translate("Password"), 76);
            m_Password = AddTextBox(96);
            m_Password.UseSystemPasswordChar = true;
            m_Password.Enabled = settings.SecurityConfigParams.UsePasswords;
            if (!string.IsNullOrEmpty(prechosenUserID))
                ActiveControl = m_Password;
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK)
                    return;
                if (!UserAuthenticationMonitor.SetCurrentUser(m_User.Text.Trim(), m_Password.Text))
                {
                    MessageBox.Show(this, Translator.Translate("Unknown user or wrong password"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_Password.Clear();
                    e.Cancel = true;
                }
            };
        }
    }
}
