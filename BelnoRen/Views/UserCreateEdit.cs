using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Shows, edits or creates one user account: ID (fixed for an existing user), name,
    /// description, role and, when the system uses passwords, the password twice. OK stores it
    /// through the settings broker; a view-only dialog stores nothing.
    /// </summary>
    public class UserCreateEdit : OkCancelDialog
    {
        private readonly TextBox m_ID, m_Name, m_Description, m_Password, m_Confirm;
        private readonly ComboBox m_Role = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(120, 104, 208, 22) };

        public UserCreateEdit(bool existingUser, bool viewOnly, string userID, bool usePasswords,
                              IUserAuthenticationMonitor settingsBroker, UserAccountList accounts, UserRoleList roles)
            : base(Translator.Translate(existingUser ? (viewOnly ? "User" : "Edit user") : "New user"), 230)
        {
            m_ID = Field("User ID", 8);
            m_Name = Field("Name", 40);
            m_Description = Field("Description", 72);
            AddLabel(Translator.Translate("Role"), 106).Width = 100;
            Controls.Add(m_Role);
            m_Password = Field("Password", 136);
            m_Confirm = Field("Confirm password", 168);
            m_Password.UseSystemPasswordChar = m_Confirm.UseSystemPasswordChar = true;
            m_Password.Enabled = m_Confirm.Enabled = usePasswords && !viewOnly;

            foreach (UserRole role in roles.UserRoles.Where(r => !r.Hidden))
                m_Role.Items.Add(role.Name);
            UserAccount account = existingUser ? accounts.GetUserAccount(userID) : null;
            if (account != null)
            {
                m_ID.Text = account.UserID;
                m_Name.Text = account.UserName;
                m_Description.Text = account.Description;
                m_Role.SelectedItem = account.AttachedRoleName;
                m_Password.Text = m_Confirm.Text = account.Password;
            }
            m_ID.ReadOnly = existingUser;
            foreach (Control c in new Control[] { m_Name, m_Description, m_Role })
                c.Enabled = !viewOnly;

            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK || viewOnly)
                    return;
                string problem = m_ID.Text.Trim().Length == 0 ? "A user ID is required"
                    : m_Role.SelectedItem == null ? "A role is required"
                    : m_Password.Text != m_Confirm.Text ? "The passwords differ"
                    : null;
                if (problem == null && !settingsBroker.CreateOrEditUser(m_ID.Text.Trim(), m_Password.Text, (string)m_Role.SelectedItem, m_Name.Text.Trim(), m_Description.Text.Trim()))
                    problem = "The user could not be stored";
                if (problem != null)
                {
                    MessageBox.Show(this, Translator.Translate(problem), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            };
        }

        private TextBox Field(string caption, int top)
        {
            AddLabel(Translator.Translate(caption), top + 2).Width = 100;
            var box = AddTextBox(top);
            box.Bounds = new Rectangle(120, top, 208, 22);
            return box;
        }
    }

    /// <summary>
    /// Lists the user roles; a role is shown, edited or created in UserRoleCreateEditView, and
    /// removed through the settings broker.
    /// </summary>
    public class UserRoleAdministrator : MVCViewBase
    {
        private readonly ListBox m_Roles = new ListBox { Bounds = new Rectangle(12, 12, 260, 220), DisplayMember = "Name" };
        private UserRoleList m_RoleList;

        public UserRoleAdministrator()
        {
            Text = Translator.Translate("User roles");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(370, 244);
            Controls.Add(m_Roles);
            AddButton("New", 12, (s, e) => Open(null, false));
            AddButton("Edit", 44, (s, e) => { if (m_Roles.SelectedItem != null) Open((UserRole)m_Roles.SelectedItem, !((UserRole)m_Roles.SelectedItem).Editable); });
            AddButton("Remove", 76, (s, e) => Remove());
            AddButton("Close", 206, (s, e) => Close());
        }

        private void AddButton(string text, int top, System.EventHandler click)
        {
            var button = new Button { Text = Translator.Translate(text), Bounds = new Rectangle(282, top, 76, 26) };
            button.Click += click;
            Controls.Add(button);
        }

        private IUserAuthenticationMonitor Broker
        {
            get { return controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>(); }
        }

        public override void Initialized(object sender, System.EventArgs e)
        {
            ShowRoles();
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        private void ShowRoles()
        {
            UserAccountList accounts;
            Broker.GetUserAccountsAndRoles(out accounts, out m_RoleList);
            m_Roles.Items.Clear();
            foreach (UserRole role in m_RoleList.UserRoles.Where(r => !r.Hidden))
                m_Roles.Items.Add(role);
        }

        private void Open(UserRole role, bool viewOnly)
        {
            new UserRoleCreateEditView(role, viewOnly).ShowDialog(this);
            ShowRoles();
        }

        private void Remove()
        {
            var role = m_Roles.SelectedItem as UserRole;
            if (role == null || MessageBox.Show(this, Translator.Translate("Remove the role") + " " + role.Name + "?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            bool notFound, inUse;
            if (!Broker.DeleteRole(role.UniqueID, out notFound, out inUse))
                MessageBox.Show(this, Translator.Translate(inUse ? "The role is in use" : "The role could not be removed"), Text);
            ShowRoles();
        }
    }
}
