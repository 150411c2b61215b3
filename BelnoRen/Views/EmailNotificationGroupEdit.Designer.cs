using System.Windows.Forms;
using DevExpress.XtraEditors;
using Valreren.Translation;

namespace BelnoRen.Views
{
    partial class EmailNotificationGroupEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailNotificationGroupEdit));
            lblLanguage = new DevExpress.XtraEditors.LabelControl();
            lblTemplateName = new DevExpress.XtraEditors.LabelControl();
            lblGroup = new DevExpress.XtraEditors.LabelControl();
            lblGroupLabel = new DevExpress.XtraEditors.LabelControl();
            lblRecipients = new DevExpress.XtraEditors.LabelControl();
            txtGroupName = new DevExpress.XtraEditors.TextEdit();
            lblGroupName = new DevExpress.XtraEditors.LabelControl();
            cmbTemplateName = new DevExpress.XtraEditors.ComboBoxEdit();
            lstRecipients = new DevExpress.XtraEditors.ListBoxControl();
            butAdd = new DevExpress.XtraEditors.SimpleButton();
            butEdit = new DevExpress.XtraEditors.SimpleButton();
            butRemove = new DevExpress.XtraEditors.SimpleButton();
            cmbLanguage = new DevExpress.XtraEditors.ComboBoxEdit();
            butOK = new DevExpress.XtraEditors.SimpleButton();
            butCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(txtGroupName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbTemplateName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lstRecipients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbLanguage.Properties)).BeginInit();
            SuspendLayout();
            // 
            // lblLanguage
            // 
            lblLanguage.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblLanguage.Appearance.Options.UseFont = true;
            resources.ApplyResources(lblLanguage, "lblLanguage");
            lblLanguage.Name = "lblLanguage";
            // 
            // lblTemplateName
            // 
            lblTemplateName.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTemplateName.Appearance.Options.UseFont = true;
            resources.ApplyResources(lblTemplateName, "lblTemplateName");
            lblTemplateName.Name = "lblTemplateName";
            // 
            // lblGroup
            // 
            lblGroup.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblGroup.Appearance.Options.UseFont = true;
            resources.ApplyResources(lblGroup, "lblGroup");
            lblGroup.Name = "lblGroup";
            // 
            // lblGroupLabel
            // 
            lblGroupLabel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblGroupLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(lblGroupLabel, "lblGroupLabel");
            lblGroupLabel.Name = "lblGroupLabel";
            // 
            // lblRecipients
            // 
            lblRecipients.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblRecipients.Appearance.Options.UseFont = true;
            resources.ApplyResources(lblRecipients, "lblRecipients");
            lblRecipients.Name = "lblRecipients";
            // 
            // txtGroupName
            // 
            resources.ApplyResources(txtGroupName, "txtGroupName");
            txtGroupName.Name = "txtGroupName";
            txtGroupName.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtGroupName.Properties.Appearance.Options.UseFont = true;
            txtGroupName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtGroupName.Properties.Mask.BeepOnError")));
            txtGroupName.Properties.Mask.EditMask = null;
            txtGroupName.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtGroupName.Properties.Mask.IgnoreMaskBlank")));
            txtGroupName.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtGroupName.Properties.Mask.SaveLiteral")));
            txtGroupName.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtGroupName.Properties.Mask.ShowPlaceHolders")));
            txtGroupName.EditValueChanged += new System.EventHandler(this.txtGroupName_EditValueChanged);
            // 
            // lblGroupName
            // 
            lblGroupName.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblGroupName.Appearance.Options.UseFont = true;
            resources.ApplyResources(lblGroupName, "lblGroupName");
            lblGroupName.Name = "lblGroupName";
            // 
            // cmbTemplateName
            // 
            resources.ApplyResources(cmbTemplateName, "cmbTemplateName");
            cmbTemplateName.Name = "cmbTemplateName";
            cmbTemplateName.Properties.AutoHeight = ((bool)(resources.GetObject("cmbTemplateName.Properties.AutoHeight")));
            cmbTemplateName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cmbTemplateName.Properties.Buttons")) });
            cmbTemplateName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbTemplateName.SelectedIndexChanged += new System.EventHandler(this.cmbTemplateName_SelectedIndexChanged);
            // 
            // lstRecipients
            // 
            resources.ApplyResources(lstRecipients, "lstRecipients");
            lstRecipients.Name = "lstRecipients";
            // 
            // butAdd
            // 
            resources.ApplyResources(butAdd, "butAdd");
            butAdd.Name = "butAdd";
            butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butEdit
            // 
            resources.ApplyResources(butEdit, "butEdit");
            butEdit.Name = "butEdit";
            butEdit.Click += new System.EventHandler(this.butEdit_Click);
            // 
            // butRemove
            // 
            resources.ApplyResources(butRemove, "butRemove");
            butRemove.Name = "butRemove";
            butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // cmbLanguage
            // 
            resources.ApplyResources(cmbLanguage, "cmbLanguage");
            cmbLanguage.Name = "cmbLanguage";
            cmbLanguage.Properties.AutoHeight = ((bool)(resources.GetObject("cmbLanguage.Properties.AutoHeight")));
            cmbLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cmbLanguage.Properties.Buttons")) });
            cmbLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // butOK
            // 
            resources.ApplyResources(butOK, "butOK");
            butOK.Name = "butOK";
            butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(butCancel, "butCancel");
            butCancel.Name = "butCancel";
            butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // EmailNotificationGroupEdit
            // 
            resources.ApplyResources(this, "$this");
            AcceptButton = butOK;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = butCancel;
            Controls.Add(butCancel);
            Controls.Add(butOK);
            Controls.Add(cmbLanguage);
            Controls.Add(butRemove);
            Controls.Add(butEdit);
            Controls.Add(butAdd);
            Controls.Add(lstRecipients);
            Controls.Add(cmbTemplateName);
            Controls.Add(lblGroupName);
            Controls.Add(lblLanguage);
            Controls.Add(lblTemplateName);
            Controls.Add(lblGroup);
            Controls.Add(lblGroupLabel);
            Controls.Add(lblRecipients);
            Controls.Add(txtGroupName);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "EmailNotificationGroupEdit";
            ShowInTaskbar = false;
            Load += new System.EventHandler(this.EmailNotificationGroupEdit_Load);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmailNotificationGroupEdit_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(txtGroupName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbTemplateName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lstRecipients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbLanguage.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
