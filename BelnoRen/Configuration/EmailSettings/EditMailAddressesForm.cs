using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Translation;

namespace BelnoRen.Configuration.EmailSettings
{
    /// <summary>
    /// Edits the list of mail recipients: add, edit (EditRecipientForm) and remove. The settings
    /// take the edited list over with UpdateRecipients.
    /// </summary>
    public class EditMailAddressesForm : ValrerenForm
    {
        private readonly ListBox m_List = new ListBox { Bounds = new Rectangle(12, 12, 300, 200) };

        public EditMailAddressesForm(IEmailSettings emailSettings)
        {
            Text = Translator.Translate("Email recipients");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(410, 224);
            foreach (IRecipient recipient in emailSettings.AllRecipients)
                m_List.Items.Add(recipient);
            Controls.Add(m_List);
            AddButton("Add", 12, (s, e) =>
            {
                var recipient = new Recipient("", "");
                if (new EditRecipientForm(recipient).ShowDialog(this) == DialogResult.OK)
                    m_List.Items.Add(recipient);
            });
            AddButton("Edit", 44, (s, e) =>
            {
                if (m_List.SelectedItem != null)
                {
                    new EditRecipientForm((IRecipient)m_List.SelectedItem).ShowDialog(this);
                    m_List.Items[m_List.SelectedIndex] = m_List.SelectedItem;
                }
            });
            AddButton("Remove", 76, (s, e) => { if (m_List.SelectedItem != null) m_List.Items.Remove(m_List.SelectedItem); });
            AddButton("Close", 184, (s, e) => Close());
        }

        private void AddButton(string text, int top, System.EventHandler click)
        {
            var button = new Button { Text = Translator.Translate(text), Bounds = new Rectangle(322, top, 76, 26) };
            button.Click += click;
            Controls.Add(button);
        }

        public IList<IRecipient> GetEditedRecipients()
        {
            var result = new List<IRecipient>();
            foreach (IRecipient recipient in m_List.Items)
                result.Add(recipient);
            return result;
        }
    }

    /// <summary>
    /// Asks for the address a test mail goes to.
    /// </summary>
    public class SendTestEmailForm : ValrerenForm
    {
        private readonly TextBox m_Address = new TextBox { Bounds = new Rectangle(12, 32, 296, 22) };

        public SendTestEmailForm()
        {
            Text = Translator.Translate("Send Test Email");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 100);
            Controls.Add(new Label { Text = Translator.Translate("Send a test email to:"), Bounds = new Rectangle(12, 10, 296, 18) });
            Controls.Add(m_Address);
            var ok = new Button { Text = Translator.Translate("Send"), DialogResult = DialogResult.OK, Bounds = new Rectangle(148, 64, 76, 26) };
            var cancel = new Button { Text = Translator.Translate("Cancel"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(232, 64, 76, 26) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK && !Recipient.IsEmail(m_Address.Text.Trim()))
                {
                    MessageBox.Show(this, Translator.Translate("Illegal email address"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            };
        }

        public string GetEmailAddress()
        {
            return m_Address.Text.Trim();
        }
    }
}
