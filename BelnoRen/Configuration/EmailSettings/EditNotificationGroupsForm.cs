/*
 * Edits the notification groups of an email-settings object. A list shows the groups; the detail
 * controls show the selected group's name, enabled flag, mail template and checked recipients.
 * TransferFromGroup fills the controls from a group and TransferToGroup writes them back.
 * Switching groups, leaving the name box, toggling Enabled, releasing the mouse over the recipient
 * list and closing the form each write back. LastIndex remembers which group the controls
 * currently hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Valreren.Business.Interfaces;

namespace BelnoRen.Configuration.EmailSettings
{
    public partial class EditNotificationGroupsForm : ValrerenForm
    {
        /// <summary>
        /// A BindingList over a copy of the settings' group collection, so ResetItem can make the
        /// list box redraw one row.
        /// </summary>
        private BindingList<INotificationGroup> m_groups;
        private IEmailSettings m_EmailSettings ;

        public EditNotificationGroupsForm(IEmailSettings emailSettings)
        {
            InitializeComponent();
            m_EmailSettings = emailSettings;
            cb_EmailTemplate.DataSource = m_EmailSettings.MailTemplates;
            lb_EmailRecipients.DataSource = m_EmailSettings.AllRecipients;

            m_groups = new System.ComponentModel.BindingList<INotificationGroup>(
                new System.Collections.Generic.List<INotificationGroup>(m_EmailSettings.NotificationGroups));

            lb_NotificationGroups.DataSource = m_groups;

            lb_NotificationGroups.SelectedIndex = 0;
        }

        void TransferFromGroup(INotificationGroup group)
        {
            // Unhooked while loading, so setting Checked does not call UpdateSelectedGroup, which
            // would write the half-loaded controls (old recipient checks) back into the group.
            cb_Enabled.CheckedChanged -= new EventHandler(cb_Enabled_CheckedChanged);

            lblGroupIDvalue.Text = group.ID.ToString();

            txt_GroupName.Text = group.Name;
            m_CurGroupName = group.Name;
            cb_Enabled.Checked = group.Enabled;
            cb_EmailTemplate.SelectedItem = group.MailTemplate;

            // The recipient list holds all recipients. A row is checked only if this group
            // contains that recipient.
            for (int i = 0; i < lb_EmailRecipients.Items.Count; i++)
            {
                IRecipient rec = lb_EmailRecipients.Items[i] as IRecipient;
                CheckState cs = CheckState.Unchecked;
                if (group.Recipients.Contains(rec)) cs = CheckState.Checked;
                lb_EmailRecipients.SetItemCheckState(i, cs);
            }
            cb_Enabled.CheckedChanged += new EventHandler(cb_Enabled_CheckedChanged);

        }

        void TransferToGroup(INotificationGroup group)
        {
            group.Name = txt_GroupName.Text;
            group.Enabled = cb_Enabled.Checked;
            group.MailTemplate = cb_EmailTemplate.SelectedItem as IEmailTemplate;

            // Recipients are rebuilt from scratch, so an unchecked row drops out of the group.
            group.RemoveAllRecipients();
            foreach (IRecipient rec in lb_EmailRecipients.CheckedItems) group.AddRecipient(rec);
        }

        /// <summary>
        /// Index of the group whose values the controls hold; -1 means none loaded yet.
        /// </summary>
        private int LastIndex = -1;
        private string m_CurGroupName = "";
        private bool m_DoRefresh = false;

        private void lb_NotificationGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex already points at the new group, so LastIndex is needed to save the
            // old one first. For example, moving from row 0 to row 2 writes the controls into
            // group 0, then loads group 2.
            int curIndex = lb_NotificationGroups.SelectedIndex; 
            if (-1 != LastIndex )
                TransferToGroup(lb_NotificationGroups.Items[LastIndex] as INotificationGroup);
            if (-1 != curIndex )
                TransferFromGroup(lb_NotificationGroups.Items[curIndex] as INotificationGroup);

            LastIndex = curIndex;
        }

        private void EditNotificationGroupsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            TransferToGroup(lb_NotificationGroups.Items[LastIndex] as INotificationGroup);
        }

        private void lb_EmailRecipients_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the highlight so that only the check marks show state. The nested event sees
            // -1 and changes nothing more.
            lb_EmailRecipients.SelectedIndex = -1;
        }

        private void lb_EmailRecipients_MouseClick(object sender, MouseEventArgs e)
        {
        }


        private void but_AddRecipient_Click(object sender, EventArgs e)
        {
            // The recipient is added to the settings before editing and removed again if the
            // dialog does not return OK.
            IRecipient newOne = m_EmailSettings.CreateAndAddGlobalRecipient();
            EditRecipientForm erf = new EditRecipientForm(newOne);
            if (DialogResult.OK != erf.ShowDialog())
                m_EmailSettings.RemoveGlobalRecipient(newOne);
            else
            {
                TransferToGroup(lb_NotificationGroups.SelectedItem as INotificationGroup);
                // Clearing and re-binding the data source makes the list pick up the new
                // recipient. The current group's checks are saved before this and restored after.
                lb_EmailRecipients.DataSource = null;
                lb_EmailRecipients.DataSource = m_EmailSettings.AllRecipients;
                TransferFromGroup(lb_NotificationGroups.SelectedItem as INotificationGroup);

                // The new recipient is only checked in the list here. It joins the group at the
                // next TransferToGroup.
                int index = lb_EmailRecipients.Items.IndexOf(newOne);
                lb_EmailRecipients.SetItemChecked(index, true);
            }
        }

        private void cb_Enabled_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSelectedGroup();
        }

        private void txt_GroupName_Leave(object sender, EventArgs e)
        {
            UpdateSelectedGroup();
        }

        private void UpdateSelectedGroup()
        {
            if (-1 != lb_NotificationGroups.SelectedIndex)
            {
                int index = lb_NotificationGroups.SelectedIndex;
                TransferToGroup(lb_NotificationGroups.SelectedItem as INotificationGroup);
                // ResetItem redraws the row, for instance after a rename. The index is then
                // selected again so the same group stays shown.
                m_groups.ResetItem(index);
                lb_NotificationGroups.SelectedIndex = index;
            }
        }

        private void txt_GroupName_Enter(object sender, EventArgs e)
        {
            String s = "You are about to change the name of\r\nthis notification group.\r\n\r\nIs that what you want?" ;
            // Answering No moves focus back to the group list, which fires Leave and writes the
            // unchanged name back.
            if (DialogResult.No == MessageBox.Show(s, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                 lb_NotificationGroups.Focus();
        }

        /// <summary>
        /// CheckOnClick toggles a check on click, and MouseUp then rewrites the group's recipients
        /// from the checked rows.
        /// </summary>
        private void lb_EmailRecipients_MouseUp(object sender, MouseEventArgs e)
        {
            UpdateSelectedGroup();
        }
   }

}
