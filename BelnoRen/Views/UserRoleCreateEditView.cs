/*
 * A dialog for creating a user role, editing an existing one, or showing it read-only, with the
 * role's permissions shown as a checkbox tree. On load it copies the PermissionNode tree into
 * tree-list nodes, records each one under its unique name in m_NodeConnections, works out the
 * parent check states from the leaves upward, and expands the tree. Checking a node pushes its
 * state down to every descendant, then recomputes each ancestor up to the root. On OK, if anything
 * changed after loading, the tree states are written back into the same PermissionNode objects
 * through the name map. That tree is then passed to the broker together with the name and
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;

namespace BelnoRen.Views
{
    public class UserRoleCreateEditView : MVCViewBase
    {
        /// <summary>
        /// Null means create mode; otherwise its fields fill the form and its Permissions tree
        /// becomes the working tree.
        /// </summary>
        private readonly UserRole m_UserRole;
        /// <summary>
        /// In read-only mode check changes are vetoed, OK is hidden and both text fields are
        /// disabled.
        /// </summary>
        private readonly bool m_ViewOnly;
        private readonly IUserAuthenticationMonitor m_SettingsBroker;
        /// <summary>
        /// Root of the permission tree on screen; for an existing role this is the role's own
        /// Permissions object, so UpdatePermissionNode writes into it directly.
        /// </summary>
        private PermissionNode m_WorkNode;
        private DevExpress.XtraTreeList.TreeList treePermissions;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.TextEdit txtRoleName;
        private DevExpress.XtraEditors.LabelControl lblRoleName;
        private Button butOK;
        private Button butCancel;
        private ImageList imageList1;
        private DevExpress.XtraEditors.LabelControl lblPermissions;
        /// <summary>
        /// Links each PermissionNode.UniqueName to its tree-list node; SortedList.Add throws
        /// ArgumentException on a repeated key, so unique names must not repeat anywhere in the
        /// tree.
        /// </summary>
        private SortedList<string, DevExpress.XtraTreeList.Nodes.TreeListNode> m_NodeConnections =
            new SortedList<string, DevExpress.XtraTreeList.Nodes.TreeListNode>();
        /// <summary>
        /// While false, OK closes without saving and Cancel closes without asking.
        /// </summary>
        private bool m_Changed = false;
        /// <summary>
        /// Stays true until the end of Load so that events raised while the form is filled do not
        /// count as user changes.
        /// </summary>
        private bool m_BeingInited = true;
        private System.ComponentModel.IContainer components = null;

        public UserRoleCreateEditView(UserRole userRole, bool viewOnly)
        {
            InitializeComponent();

            m_UserRole = userRole;
            m_ViewOnly = viewOnly;
            m_SettingsBroker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();
        }

        /// <summary>
        /// A null role in read-only mode returns at once, so the tree stays empty and none of the
        /// read-only setup below runs.
        /// </summary>
        private void UserRoleCreateEditView_Load(object sender, EventArgs e)
        {
            bool defaultValues = false;

            // use default values or current ones
            if (m_UserRole == null)
            {
                if (m_ViewOnly)
                    return;

                // A new role starts from the broker's original permission tree, and focus later
                // goes to the name box.
                m_WorkNode = m_SettingsBroker.GetOriginalPermissionNode();
                defaultValues = true;
            }
            else
            {
                m_WorkNode = m_UserRole.Permissions;

                txtRoleName.Text = m_UserRole.Name;
                txtDescription.Text = m_UserRole.Description;

                // change some labels
                lblRoleName.Text = Translator.Translate("Unique role name:");
                lblPermissions.Text = Translator.Translate("Role's permissions:");
            }

            // define a column
            DevExpress.XtraTreeList.Columns.TreeListColumn column = treePermissions.Columns.Add();
            // The unbound tree has no columns of its own; this single visible column shows the
            // display-name value passed to AppendNode.
            column.VisibleIndex = 0;

            // populate the tree
            treePermissions.BeginUnboundLoad();

            // append the permission nodes
            AppendPermissionNode(m_WorkNode, -1);

            // init all the tristate values correctly
            InitTristate(treePermissions.Nodes.FirstNode);

            // prexpand nodes, so have to have them all expanded
            bool checkChecked = (m_UserRole != null);
            // In edit or view mode, unchecked branches stay collapsed with their whole subtree; in
            // create mode every level that has grandchildren is expanded.
            PreExpandNode(treePermissions.Nodes.FirstNode, checkChecked);

            treePermissions.EndUnboundLoad();

            // init view only
            if (m_ViewOnly)
            {
                Text = Translator.Translate("Show User Role");
                butCancel.Text = Translator.Translate("Close");
                butOK.Visible = false;
                txtRoleName.Enabled = false;
                txtDescription.Enabled = false;
                treePermissions.Appearance.Row.ForeColor = System.Drawing.Color.Gray;
            }

            // set focus
            if (defaultValues)
                txtRoleName.Select();

            // From here on, text edits and check changes set m_Changed.
            m_BeingInited = false;
        }

        // append permission node
        private bool AppendPermissionNode(PermissionNode next, int rootId)
        {
            // A parent id of -1 makes a root node; the recursive calls pass node.Id so that
            // sub-permissions attach beneath it, depth-first in list order.
            DevExpress.XtraTreeList.Nodes.TreeListNode node = treePermissions.AppendNode(
                new object[] { next.DisplayName }, rootId);

            // image 0 for parent nodes, 1 for end nodes
            if (next.SubNodes == null)
                node.ImageIndex = 1;
            else
                node.ImageIndex = 0;

            // add link
            m_NodeConnections.Add(next.UniqueName, node);

            // set the new state
            node.Checked = next.Checked;

            // this is only valid for non ending nodes
            if (next.SubNodes != null)
            {
                // check all the new leaves
                foreach (var sub in next.SubNodes)
                    AppendPermissionNode(sub, node.Id);
            }

            // Always returns true, and the callers ignore the result.
            return true;
        }

        /// <summary>
        /// Walks the PermissionNode tree and copies each linked tree node's Checked value back; if
        /// a unique name has no tree node, it returns false and that node's subtree is skipped.
        /// </summary>
        private bool UpdatePermissionNode(PermissionNode next)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node;

            if (!m_NodeConnections.TryGetValue(next.UniqueName, out node))
                return false;

            // set the new state
            next.Checked = node.Checked;

            // this is only valid for non ending nodes
            if (next.SubNodes != null)
            {
                // check all the new leaves
                foreach (var sub in next.SubNodes)
                    UpdatePermissionNode(sub);
            }

            return true;
        }

        /// <summary>
        /// Post-order: children are settled first, so a parent's state is based on its children's
        /// final states. Leaves keep their loaded state. Example: children Checked and Unchecked
        /// give Indeterminate; two Checked children make the parent Checked even if it was loaded
        /// Unchecked.
        /// </summary>
        private void InitTristate(DevExpress.XtraTreeList.Nodes.TreeListNode tln)
        {
            // not interested in end nodes
            if (!tln.HasChildren)
                return;

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in tln.Nodes)
                InitTristate(item);

            bool first = true;
            CheckState lastState = CheckState.Unchecked;
            bool nextCheckNeeded = true;

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in tln.Nodes)
            {
                if (first)
                {
                    first = false;
                    lastState = item.CheckState;
                }
                else
                {
                    if (lastState != item.CheckState)
                    {
                        nextCheckNeeded = false;
                        break;
                    }
                }
            }

            // True means every child shares one CheckState, so the first child's state stands for
            // all of them.
            if (nextCheckNeeded)
                tln.CheckState = tln.FirstNode.CheckState;
            else
                tln.CheckState = CheckState.Indeterminate;
        }

        /// <summary>
        /// A node is expanded only if at least one of its children has children, so a node whose
        /// children are all leaves stays collapsed. Indeterminate nodes pass the checkChecked
        /// filter and are expanded.
        /// </summary>
        private void PreExpandNode(DevExpress.XtraTreeList.Nodes.TreeListNode node, bool checkChecked)
        {
            // no need to expand not checked nodes, may be disabled
            if (checkChecked && node.CheckState == CheckState.Unchecked)
                return;

            if (node.HasChildren)
            {
                bool expandNeeded = false;

                // check if we need to expand this level
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in node.Nodes)
                {
                    if (item.HasChildren)
                    {
                        expandNeeded = true;
                        break;
                    }
                }

                if (expandNeeded)
                    node.Expanded = true;

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in node.Nodes)
                    PreExpandNode(item, checkChecked);
            }
        }

        /// <summary>
        /// Empty override of the base view hook; this view does nothing on it.
        /// </summary>
        public override void Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty override: this view ignores dirty-data notifications.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        /// <summary>
        /// A blank or whitespace-only name, or a broker refusal, shows a warning and keeps the
        /// dialog open; only success or no changes reaches Close.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            if (m_Changed)
            {
                if (txtRoleName.Text.Trim().Equals(""))
                {
                    MessageBox.Show(Translator.Translate("You can not leave the User Role Name blank"),
                        Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Copies the current check states into m_WorkNode before it is sent, so the broker
                // receives what the user ticked.
                UpdatePermissionNode(m_WorkNode);

                // -1 asks the broker to create a role; an existing role passes its UniqueID so
                // that it is edited.
                int id = -1;

                if (m_UserRole != null)
                    id = m_UserRole.UniqueID;

                // validate changes and commit
                if (!m_SettingsBroker.CreateOrEditUserRole(id, txtRoleName.Text, txtDescription.Text, m_WorkNode))
                {
                    string explain = Translator.Translate("created");

                    // Picks the wording of the message: a valid id means an edit failed, otherwise
                    // a create failed.
                    if (id >= 0)
                        explain = Translator.Translate("edited");

                    MessageBox.Show(Translator.Translate(@"The User Role could not be ") + explain + "\n" +
                                                         Translator.Translate("Possible reasons:\n") +
                                                         Translator.Translate(" - the name is not unique\n") +
                                                         Translator.Translate(" - no permissions have been selected."),
                                Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when something changed; answering No keeps the dialog
            // open.
            if (m_Changed && MessageBox.Show("Are you sure?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;

		    Close();
        }

        /// <summary>
        /// In read-only mode every check change is vetoed, so the tree cannot be altered.
        /// </summary>
        private void treePermissions_BeforeCheckNode(object sender, DevExpress.XtraTreeList.CheckNodeEventArgs e)
        {
            if (m_ViewOnly)
            {
                e.CanCheck = false;
            }
        }

        /// <summary>
        /// Clicking an Indeterminate node turns it fully Checked, so the whole subtree below
        /// becomes checked as well. Children are set first, then the node's siblings decide the
        /// parent's state, up to the root.
        /// </summary>
        private void treePermissions_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (m_BeingInited == false)
                m_Changed = true;

            if (e.Node.CheckState == CheckState.Indeterminate)
                e.Node.CheckState = CheckState.Checked;
            CheckChildrenNodes(e.Node.Checked, e.Node);
            MaybeTristateParentNode(e.Node);
        }

        /// <summary>
        /// Sets every descendant to newState, depth-first, with no regard to its previous state.
        /// </summary>
        private void CheckChildrenNodes(bool newState, DevExpress.XtraTreeList.Nodes.TreeListNode parent)
        {
            if (parent.HasChildren)
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode next in parent.Nodes)
                {
                    next.Checked = newState;

                    CheckChildrenNodes(newState, next);
                }
            }
        }

        /// <summary>
        /// Compares tln with all its siblings, itself included, and sets the parent from the
        /// result. It then repeats one level up, stopping at a root node, which has no ParentNode.
        /// </summary>
        private void MaybeTristateParentNode(DevExpress.XtraTreeList.Nodes.TreeListNode tln)
        {
            if (tln.ParentNode == null)
                return;

            bool first = true;
            CheckState finalState = CheckState.Unchecked;
            bool nextCheckNeeded = true;

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in tln.ParentNode.Nodes)
            {
                if (first)
                {
                    first = false;
                    finalState = item.CheckState;
                }
                else
                {
                    if (finalState != item.CheckState)
                    {
                        nextCheckNeeded = false;
                        break;
                    }
                }
            }

            // Children compared by CheckState, so an Indeterminate sibling differs from checked or
            // unchecked ones; when they agree the parent copies this node's CheckState.
            if (nextCheckNeeded)
                tln.ParentNode.CheckState = tln.CheckState;
            else
                tln.ParentNode.CheckState = CheckState.Indeterminate;

            MaybeTristateParentNode(tln.ParentNode);
        }

        /// <summary>
        /// Any edit to the name after loading marks the form as changed.
        /// </summary>
        private void txtRoleName_EditValueChanged(object sender, EventArgs e)
        {
            if (m_BeingInited == false)
                m_Changed = true;
        }

        /// <summary>
        /// Same rule as the name field: edits after loading mark the form as changed.
        /// </summary>
        private void txtDescription_EditValueChanged(object sender, EventArgs e)
        {
            if (m_BeingInited == false)
                m_Changed = true;
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList1, before the base class disposes
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events. AllowIndeterminateCheckState enables the third
        /// check state used by the parent logic. Editable false leaves the checkboxes as the only
        /// thing the user can change in the tree. AcceptButton and CancelButton route Enter and
        /// Escape to the OK and Cancel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(UserRoleCreateEditView));
            treePermissions = new DevExpress.XtraTreeList.TreeList();
            imageList1 = new ImageList(components);
            txtDescription = new DevExpress.XtraEditors.MemoEdit();
            lblDescription = new DevExpress.XtraEditors.LabelControl();
            txtRoleName = new DevExpress.XtraEditors.TextEdit();
            lblRoleName = new DevExpress.XtraEditors.LabelControl();
            butOK = new Button();
            butCancel = new Button();
            lblPermissions = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(treePermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtRoleName.Properties)).BeginInit();
            SuspendLayout();

            // treePermissions
            treePermissions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treePermissions.Location = new System.Drawing.Point(12, 128);
            treePermissions.Name = "treePermissions";
            treePermissions.OptionsBehavior.AllowIndeterminateCheckState = true;
            treePermissions.OptionsBehavior.Editable = false;
            treePermissions.OptionsBehavior.KeepSelectedOnClick = false;
            treePermissions.OptionsSelection.MultiSelect = true;
            treePermissions.OptionsView.ShowCheckBoxes = true;
            treePermissions.OptionsView.ShowColumns = false;
            treePermissions.OptionsView.ShowFocusedFrame = false;
            treePermissions.OptionsView.ShowHorzLines = false;
            treePermissions.OptionsView.ShowIndicator = false;
            treePermissions.OptionsView.ShowVertLines = false;
            treePermissions.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.Default;
            treePermissions.Size = new System.Drawing.Size(357, 304);
            treePermissions.StateImageList = imageList1;
            treePermissions.TabIndex = 0;
            treePermissions.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(treePermissions_BeforeCheckNode);
            treePermissions.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(treePermissions_AfterCheckNode);

            // imageList1
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.FromArgb(192, 0, 192);
            imageList1.Images.SetKeyName(0, "Online16.bmp");
            imageList1.Images.SetKeyName(1, "Offline16.bmp");

            // txtDescription
            txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDescription.Location = new System.Drawing.Point(145, 41);
            txtDescription.Name = "txtDescription";
            txtDescription.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
            txtDescription.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            txtDescription.Properties.AppearanceDisabled.Options.UseBackColor = true;
            txtDescription.Properties.AppearanceDisabled.Options.UseForeColor = true;
            txtDescription.Properties.ScrollBars = ScrollBars.None;
            txtDescription.Size = new System.Drawing.Size(224, 59);
            txtDescription.TabIndex = 20;
            txtDescription.EditValueChanged += new EventHandler(txtDescription_EditValueChanged);

            // lblDescription
            lblDescription.Location = new System.Drawing.Point(12, 41);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new System.Drawing.Size(57, 13);
            lblDescription.TabIndex = 19;
            lblDescription.Text = "Description:";

            // txtRoleName
            txtRoleName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtRoleName.Location = new System.Drawing.Point(145, 12);
            txtRoleName.Name = "txtRoleName";
            txtRoleName.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
            txtRoleName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Gray;
            txtRoleName.Properties.AppearanceDisabled.Options.UseBackColor = true;
            txtRoleName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            txtRoleName.Size = new System.Drawing.Size(224, 20);
            txtRoleName.TabIndex = 18;
            txtRoleName.EditValueChanged += new EventHandler(txtRoleName_EditValueChanged);

            // lblRoleName
            lblRoleName.Location = new System.Drawing.Point(12, 15);
            lblRoleName.Name = "lblRoleName";
            lblRoleName.Size = new System.Drawing.Size(124, 13);
            lblRoleName.TabIndex = 17;
            lblRoleName.Text = "Enter a unique role name:";

            // butOK
            butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            butOK.ImeMode = ImeMode.NoControl;
            butOK.Location = new System.Drawing.Point(215, 444);
            butOK.Name = "butOK";
            butOK.Size = new System.Drawing.Size(75, 23);
            butOK.TabIndex = 22;
            butOK.Text = "OK";
            butOK.UseVisualStyleBackColor = true;
            butOK.Click += new EventHandler(butOK_Click);

            // butCancel
            butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            butCancel.DialogResult = DialogResult.Cancel;
            butCancel.ImeMode = ImeMode.NoControl;
            butCancel.Location = new System.Drawing.Point(296, 444);
            butCancel.Name = "butCancel";
            butCancel.Size = new System.Drawing.Size(75, 23);
            butCancel.TabIndex = 21;
            butCancel.Text = "&Cancel";
            butCancel.UseVisualStyleBackColor = true;
            butCancel.Click += new EventHandler(butCancel_Click);

            // lblPermissions
            lblPermissions.Location = new System.Drawing.Point(12, 109);
            lblPermissions.Name = "lblPermissions";
            lblPermissions.Size = new System.Drawing.Size(119, 13);
            lblPermissions.TabIndex = 23;
            lblPermissions.Text = "Select role's permissions:";

            // UserRoleCreateEditView
            AcceptButton = butOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = butCancel;
            ClientSize = new System.Drawing.Size(383, 479);
            Controls.Add(lblPermissions);
            Controls.Add(butOK);
            Controls.Add(butCancel);
            Controls.Add(txtDescription);
            Controls.Add(lblDescription);
            Controls.Add(txtRoleName);
            Controls.Add(lblRoleName);
            Controls.Add(treePermissions);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "UserRoleCreateEditView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "User Role editor";
            Load += new EventHandler(UserRoleCreateEditView_Load);
            ((System.ComponentModel.ISupportInitialize)(treePermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtRoleName.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
