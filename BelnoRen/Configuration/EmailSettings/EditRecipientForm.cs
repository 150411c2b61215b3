/*
 * Dialog that edits one recipient's description and email address, prefilled from the recipient.
 * On closing, unless Cancel was clicked, the trimmed address is checked with Recipient.IsEmail. An
 * invalid address keeps the dialog open, and a valid one writes both trimmed values to the
 * recipient.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Valreren.Business.Interfaces;
namespace BelnoRen.Configuration.EmailSettings
{
    /// <summary>
    /// Form for editing IRecipient
    /// </summary>
    public partial class EditRecipientForm : ValrerenForm
    {
        private string m_OldDescription;
        private string m_OldEmail;

        IRecipient m_Recipient = null;
        /// <summary>
        /// Set only by the Cancel button, which Escape also presses. Closing with the window's
        /// close box still runs validation.
        /// </summary>
        bool m_Canceled = false ;

        public EditRecipientForm(IRecipient toEdit)
        {
            InitializeComponent();
            m_Recipient = toEdit;
            m_OldDescription = m_Recipient.Description;
            m_OldEmail = m_Recipient.EmailAddress;

            txt_Name.Text = m_OldDescription;
            txt_Email.Text = m_OldEmail;
        }

        private void but_Cancel_Click(object sender, EventArgs e)
        {
            m_Canceled = true;
        }

        private void but_OK_Click(object sender, EventArgs e)
        {
        }

        private void EditRecipientForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (! m_Canceled)
            {
                if (! Recipient.IsEmail(txt_Email.Text.Trim()))
                {
                    MessageBox.Show("Illegal email address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    // Cancelling the close keeps the dialog open so the address can be corrected.
                    e.Cancel = true;
                    txt_Email.Focus();
                }
                else
                {
                    m_Recipient.Description = txt_Name.Text.Trim();
                    m_Recipient.EmailAddress = txt_Email.Text.Trim();
                }
            }

        }
    }
}
