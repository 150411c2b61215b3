/*
 * Shows a dialog listing the system's user accounts, sorted by user ID and shown as "ID (name)",
 * with special accounts left out. Accounts and roles come from a settings broker. The list is
 * reloaded when the form loads and whenever the shared settings object raises UserAccountsChanged.
 * Choosing an entry looks up its role for the label and the Show role button. Add, edit and remove
 * first pass a permission check for the current user, then open the create/edit dialog or delete
 * through the broker, and finally clear the current user.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;

using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.ModelViewController;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Translation;

namespace BelnoRen.Views
{
	/// <summary>
	/// User administration dialog.
	/// Lists the user accounts known by the system and lets the user
	/// show, add, edit and remove accounts and view the assigned role.
	/// </summary>
	public class UserAdministrator: MVCViewBase
	{
		/// <summary>
		/// Broker that loads the account and role lists, deletes users, and is handed to every
		/// UserCreateEdit dialog.
		/// </summary>
		private readonly IUserAuthenticationMonitor m_SettingsBroker;
        readonly private ISystemSettings m_SystemSettings; // The management instance for system settings

        // The object containing a list of user accounts known by the system
		// as defined/selected in this view.
		private UserAccountList m_UserAccountList;

		// The object containing a list of user roles known by the system
		// as defined/selected in this view.
		private UserRoleList m_UserRoleList;

		private SortedList<string, RcUserAction> m_RcUserActions = new SortedList<string, RcUserAction>();

		/// <summary>
		/// Role of the most recently matched list entry; read by butShowRole_Click. It is not reset
		/// when the selection clears, but butShowRole is disabled then.
		/// </summary>
		private UserRole m_LastSelectedUsersRole = null;


        /// <summary>
		/// Standard constructor
		/// </summary>
		public UserAdministrator()
		{
			// Required for Windows Form Designer support

			this.InitializeComponent();

            m_SettingsBroker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();

            // Retrieve 'the' SystemSettings object from which to get
            // Simulated User Action properties.
            var settings = controller_.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>();
            // Only the first object the broker returns is used, so it must return at least one.
            m_SystemSettings = (ISystemSettings)((IList)settings)[0];
        }


        #region Overridden methods from baseclass


		#region Initialize model and view

        /// <summary>
        /// Fills the list before subscribing, so later account changes made elsewhere trigger a
        /// refresh.
        /// </summary>
        private void UserAdministrator_Load(object sender, EventArgs e)
		{
			UpdateUserList();

            m_SystemSettings.UserAccountsChanged += systemSettings_UserAccountsChanged;
		}

        private void systemSettings_UserAccountsChanged(object sender, EventArgs e)
		{
			UpdateUserList();
		}

		private void UpdateUserList()
		{
			// The broker replaces both lists through the out parameters, so the cached lists
			// are reloaded on every refresh.
			m_SettingsBroker.GetUserAccountsAndRoles(out m_UserAccountList, out m_UserRoleList);

			// Covers a null list, a null collection and an empty collection alike: a single hint
			// entry replaces the list, and every button that needs a selected account is disabled.
			// Add and role setup stay enabled.
			if( m_UserAccountList == null || m_UserAccountList.UserAccounts == null
				|| m_UserAccountList.UserAccounts.Count == 0 )
			{
                // This is the initial setup ==> User must create at least one User account at the first run

                lstDefinedUsers.BeginUpdate();
				lstDefinedUsers.Items.Clear();
				lstDefinedUsers.Items.Add( Translator.Translate("<< You must define at least one user >>") );
				lstDefinedUsers.EndUpdate();

				butShowUser.Enabled = false;
				butShowRole.Enabled = false;
				butEditUser.Enabled = false;
				butRemove.Enabled = false;
			}
			else
			{
				butShowUser.Enabled = true;
				butShowRole.Enabled = true;
				butEditUser.Enabled = true;
				butRemove.Enabled = true;

				// Create a list of items to show in alphabetic order
				SortedList<string, string> userAccounts = new SortedList<string, string>();
				foreach( UserAccount u in m_UserAccountList.UserAccounts )
				{
					// SortedList keys on UserID, so entries appear in key order and a duplicate
					// UserID would make Add throw.
					if( !u.Special ) userAccounts.Add( u.UserID, u.UserName );
				}

				lstDefinedUsers.BeginUpdate();
				lstDefinedUsers.Items.Clear();
				foreach( KeyValuePair<string, string> items in userAccounts )
				{
					// Builds the display text, for example UserID "op1" with name "Operator One"
					// gives "op1 (Operator One)". Other handlers recover the ID by cutting at the
					// first " (".
					string itemStr = items.Key + " (" + items.Value + ")";
					lstDefinedUsers.Items.Add( itemStr );
				}
				lstDefinedUsers.EndUpdate();
			}
		}


		private void lstDefinedUsers_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( lstDefinedUsers.SelectedItem != null )
			{
				string selection = lstDefinedUsers.SelectedItem.ToString();
				// Takes the text before the first " (", for example "op1 (Operator One)" gives
				// "op1", and matches it against UserID.
				int split = selection.IndexOf( " (" );
				// Entries without " (", such as the hint entry, return here and leave the label
				// and button as they were.
				if( split < 0 ) return;
				selection = selection.Substring(0, split);

				foreach( UserAccount u in m_UserAccountList.UserAccounts )
				{
					if( u.UserID.Equals( selection ) )
					{
						m_LastSelectedUsersRole = m_UserRoleList.GetRole( u.AttachedRoleId );
						lblAssignedRole.Text = m_LastSelectedUsersRole.Name;
						butShowRole.Enabled = true;
						return;
					}
				}
			}
			// Reached when nothing is selected or no account has the parsed ID.
			lblAssignedRole.Text = string.Empty;
			butShowRole.Enabled = false;
		}
		#endregion

		#region Handle model data changes

		/// <summary>
		/// These methods handle the events generated by the Subject Part.
		/// </summary>
		public override void Initialized( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// Method called by the associated Part when the containing data
		/// has become dirty (i.e. has been updated).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void DataIsDirty( object sender, Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e )
		{
		}

		#endregion

		#region Set suitable thread wait window
		protected override WaitFormOptions ShowWaitWindow()
		{
			// The base class is told to show its wait window in every case.
			return WaitFormOptions.Always;
		}
		#endregion
		#endregion

		#region Clean up

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Event handlers for buttons

		/// <summary>
		/// butOK is also the form's accept and cancel button, and its DialogResult is Cancel.
		/// </summary>
		private void butOK_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void butShowUser_Click( object sender, EventArgs e )
		{ 
			// The list's entries are plain items, so the selected entry is SelectedItem
			// (SelectedValue is always null); with none selected the button does nothing.
			if( lstDefinedUsers.SelectedItem == null ) return;
			string selection = lstDefinedUsers.SelectedItem.ToString();
			int split = selection.IndexOf( " (" );
			// With no " (" in the text, the whole entry is used as the ID.
			if( split > 0 ) selection = selection.Substring(0, split );

			// The first two flags differ per button: show passes true, true; edit passes true,
			// false; add passes false, false with an empty ID.
			UserCreateEdit newUser = new UserCreateEdit( true, true, selection,
				m_SystemSettings.SecurityConfigParams.UsePasswords, m_SettingsBroker, m_UserAccountList, m_UserRoleList );
			
			newUser.ShowDialog( this ); // Will wait until returning...
		}

		private void butAddUser_Click( object sender, EventArgs e )
		{
			// The button is passed to the check. If the check refuses, the handler returns before
			// any dialog opens and without clearing the current user.
			if( !UserAuthenticationMonitor.IsCurrentUserAllowed(
				RcUserActionIDs.CreateNewUser, butAddUser ) ) return;

			UserCreateEdit newUser = new UserCreateEdit( false, false, string.Empty,
				m_SystemSettings.SecurityConfigParams.UsePasswords, m_SettingsBroker, m_UserAccountList, m_UserRoleList ); // Create new user
			
			newUser.ShowDialog( this ); // Will wait until returning...

			// Runs after the modal dialog closes, whatever its result.
			UserAuthenticationMonitor.ClearCurrentUser();
			return;
		}

		private void butEditUser_Click( object sender, EventArgs e )
		{ 
			if( lstDefinedUsers.SelectedItem == null ) return;
			if( !UserAuthenticationMonitor.IsCurrentUserAllowed(
				RcUserActionIDs.EditUser, butEditUser ) ) return;

			string selection = lstDefinedUsers.SelectedItem.ToString();
			int split = selection.IndexOf( " (" );
			if( split > 0 ) selection = selection.Substring(0, split );

			UserCreateEdit newUser = new UserCreateEdit( true, false, selection,
				m_SystemSettings.SecurityConfigParams.UsePasswords, m_SettingsBroker, m_UserAccountList, m_UserRoleList );
			
			newUser.ShowDialog( this ); // Will wait until returning...

			UserAuthenticationMonitor.ClearCurrentUser();
			return;
		}

		private void butRemove_Click( object sender, EventArgs e )
		{ 
			if( lstDefinedUsers.SelectedItem == null ) return;
			if( !UserAuthenticationMonitor.IsCurrentUserAllowed(
				Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs.DeleteUser, butRemove ) ) return;

			string selection = lstDefinedUsers.SelectedItem.ToString();

			// The confirmation shows the full entry text, name included, but only the parsed ID is
			// sent to DeleteUser.
			if( MessageBox.Show( Translator.Translate("Are you sure you want to\n")
				+ Translator.Translate("delete user ") + selection + "?\n"
				+ Translator.Translate("Note that if the user account is logged on\n")
				+ Translator.Translate("at another BelnoRen (if any),\n")
				+ Translator.Translate("this should be logged off first."), Translator.Translate("Warning"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes )
			{
				int split = selection.IndexOf( " (" );
				if( split > 0 ) selection = selection.Substring(0, split );

				bool notFound = false, inUse = false;
				// On failure, notFound takes precedence over inUse when building the message. If
				// neither is set, the reason is reported as unknown.
				if( !m_SettingsBroker.DeleteUser( selection, out notFound, out inUse ) )
				{
					selection = Translator.Translate("User account could not be removed\n");
					if( notFound )
						selection += Translator.Translate("because it was not found.");
					else if( inUse )
						selection += Translator.Translate("because it is in use.");
					else
						selection += Translator.Translate("for unknown reason.");				
					MessageBox.Show( selection, Translator.Translate("Warning"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}

			// Runs whether the user confirmed or not, and whether the deletion succeeded or
			// failed.
			UserAuthenticationMonitor.ClearCurrentUser();
			return;
		}

		private void butUserRoleSetup_Click( object sender, EventArgs e )
		{
			UserRoleAdministrator userRoleSetup = new UserRoleAdministrator();
			userRoleSetup.ShowDialog( this );
		}

		private void butShowRole_Click( object sender, EventArgs e )
		{
			// Opens the role last matched in lstDefinedUsers_SelectedIndexChanged. The button is
			// enabled only after such a match or when the list is refilled.
			UserRoleCreateEditView view = new UserRoleCreateEditView( m_LastSelectedUsersRole, true );
			view.ShowDialog( this );
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Holds designer components; Dispose releases them when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button butOK;
		private DevExpress.XtraEditors.ListBoxControl lstDefinedUsers;
		private DevExpress.XtraEditors.LabelControl lblDefinedUsers;
		private System.Windows.Forms.Button butAddUser;
		private System.Windows.Forms.Button butEditUser;
		private System.Windows.Forms.Button butRemove;
		private DevExpress.XtraEditors.LabelControl lblAssignedRoleIntro;
		private DevExpress.XtraEditors.LabelControl lblAssignedRole;
		private System.Windows.Forms.Button butUserRoleSetup;
		private System.Windows.Forms.Button butShowRole;
		private System.Windows.Forms.Button butShowUser;

		/// <summary>
		/// Creates and places the controls, and wires the buttons' Click, the list's
		/// SelectedIndexChanged and the form's Load to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAdministrator));
			this.butOK = new System.Windows.Forms.Button();
			this.lstDefinedUsers = new DevExpress.XtraEditors.ListBoxControl();
			this.lblDefinedUsers = new DevExpress.XtraEditors.LabelControl();
			this.butAddUser = new System.Windows.Forms.Button();
			this.butEditUser = new System.Windows.Forms.Button();
			this.butRemove = new System.Windows.Forms.Button();
			this.lblAssignedRoleIntro = new DevExpress.XtraEditors.LabelControl();
			this.lblAssignedRole = new DevExpress.XtraEditors.LabelControl();
			this.butUserRoleSetup = new System.Windows.Forms.Button();
			this.butShowRole = new System.Windows.Forms.Button();
			this.butShowUser = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.lstDefinedUsers)).BeginInit();
			this.SuspendLayout();
			// 
			// butOK
			// 
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butOK.Location = new System.Drawing.Point(234, 264);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 6;
			this.butOK.Text = "Close";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// lstDefinedUsers
			// 
			this.lstDefinedUsers.Location = new System.Drawing.Point(12, 32);
			this.lstDefinedUsers.Name = "lstDefinedUsers";
			this.lstDefinedUsers.Size = new System.Drawing.Size(216, 166);
			this.lstDefinedUsers.TabIndex = 7;
			this.lstDefinedUsers.SelectedIndexChanged += new System.EventHandler(this.lstDefinedUsers_SelectedIndexChanged);
			// 
			// lblDefinedUsers
			// 
			this.lblDefinedUsers.Location = new System.Drawing.Point(13, 13);
			this.lblDefinedUsers.Name = "lblDefinedUsers";
			this.lblDefinedUsers.Size = new System.Drawing.Size(70, 13);
			this.lblDefinedUsers.TabIndex = 8;
			this.lblDefinedUsers.Text = "Defined users:";
			// 
			// butAddUser
			// 
			this.butAddUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butAddUser.Location = new System.Drawing.Point(234, 73);
			this.butAddUser.Name = "butAddUser";
			this.butAddUser.Size = new System.Drawing.Size(75, 23);
			this.butAddUser.TabIndex = 9;
			this.butAddUser.Text = "Add...";
			this.butAddUser.UseVisualStyleBackColor = true;
			this.butAddUser.Click += new System.EventHandler(this.butAddUser_Click);
			// 
			// butEditUser
			// 
			this.butEditUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butEditUser.Location = new System.Drawing.Point(234, 102);
			this.butEditUser.Name = "butEditUser";
			this.butEditUser.Size = new System.Drawing.Size(75, 23);
			this.butEditUser.TabIndex = 10;
			this.butEditUser.Text = "Edit...";
			this.butEditUser.UseVisualStyleBackColor = true;
			this.butEditUser.Click += new System.EventHandler(this.butEditUser_Click);
			// 
			// butRemove
			// 
			this.butRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butRemove.Location = new System.Drawing.Point(234, 131);
			this.butRemove.Name = "butRemove";
			this.butRemove.Size = new System.Drawing.Size(75, 23);
			this.butRemove.TabIndex = 11;
			this.butRemove.Text = "Remove...";
			this.butRemove.UseVisualStyleBackColor = true;
			this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
			// 
			// lblAssignedRoleIntro
			// 
			this.lblAssignedRoleIntro.Location = new System.Drawing.Point(13, 212);
			this.lblAssignedRoleIntro.Name = "lblAssignedRoleIntro";
			this.lblAssignedRoleIntro.Size = new System.Drawing.Size(175, 13);
			this.lblAssignedRoleIntro.TabIndex = 13;
			this.lblAssignedRoleIntro.Text = "User Role assigned to selected user:";
			// 
			// lblAssignedRole
			// 
			this.lblAssignedRole.Appearance.BackColor = System.Drawing.SystemColors.Window;
			this.lblAssignedRole.Appearance.Options.UseBackColor = true;
			this.lblAssignedRole.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblAssignedRole.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.lblAssignedRole.Location = new System.Drawing.Point(12, 232);
			this.lblAssignedRole.Name = "lblAssignedRole";
			this.lblAssignedRole.Size = new System.Drawing.Size(216, 19);
			this.lblAssignedRole.TabIndex = 16;
			// 
			// butUserRoleSetup
			// 
			this.butUserRoleSetup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butUserRoleSetup.Location = new System.Drawing.Point(13, 264);
			this.butUserRoleSetup.Name = "butUserRoleSetup";
			this.butUserRoleSetup.Size = new System.Drawing.Size(109, 23);
			this.butUserRoleSetup.TabIndex = 17;
			this.butUserRoleSetup.Text = "User Role setup...";
			this.butUserRoleSetup.UseVisualStyleBackColor = true;
			this.butUserRoleSetup.Click += new System.EventHandler(this.butUserRoleSetup_Click);
			// 
			// butShowRole
			// 
			this.butShowRole.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butShowRole.Location = new System.Drawing.Point(234, 230);
			this.butShowRole.Name = "butShowRole";
			this.butShowRole.Size = new System.Drawing.Size(75, 23);
			this.butShowRole.TabIndex = 18;
			this.butShowRole.Text = "Show role...";
			this.butShowRole.UseVisualStyleBackColor = true;
			this.butShowRole.Click += new System.EventHandler(this.butShowRole_Click);
			// 
			// butShowUser
			// 
			this.butShowUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butShowUser.Location = new System.Drawing.Point(234, 32);
			this.butShowUser.Name = "butShowUser";
			this.butShowUser.Size = new System.Drawing.Size(75, 23);
			this.butShowUser.TabIndex = 19;
			this.butShowUser.Text = "Show user...";
			this.butShowUser.UseVisualStyleBackColor = true;
			this.butShowUser.Click += new System.EventHandler(this.butShowUser_Click);
			// 
			// UserAdministrator
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butOK;
			this.ClientSize = new System.Drawing.Size(321, 299);
			this.Controls.Add(this.butShowUser);
			this.Controls.Add(this.butShowRole);
			this.Controls.Add(this.butUserRoleSetup);
			this.Controls.Add(this.lblAssignedRole);
			this.Controls.Add(this.lblAssignedRoleIntro);
			this.Controls.Add(this.butRemove);
			this.Controls.Add(this.butEditUser);
			this.Controls.Add(this.butAddUser);
			this.Controls.Add(this.lblDefinedUsers);
			this.Controls.Add(this.lstDefinedUsers);
			this.Controls.Add(this.butOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UserAdministrator";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "User Administrator";
			this.Load += new System.EventHandler(this.UserAdministrator_Load);
			((System.ComponentModel.ISupportInitialize)(this.lstDefinedUsers)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
