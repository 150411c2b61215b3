namespace BelnoRen.Views
{
    partial class ConnectDriveForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectDriveForm));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cbb_DriveLetter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.te_SharePath = new DevExpress.XtraEditors.TextEdit();
            this.but_Connect = new DevExpress.XtraEditors.SimpleButton();
            this.but_Disconnect = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Status = new DevExpress.XtraEditors.LabelControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.cb_Domain = new System.Windows.Forms.ComboBox();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.te_Password = new DevExpress.XtraEditors.TextEdit();
            this.te_Username = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lab_DriveType = new DevExpress.XtraEditors.LabelControl();
            this.cb_UseCredentials = new DevExpress.XtraEditors.CheckEdit();
            this.but_Cancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbb_DriveLetter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_SharePath.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_Username.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_UseCredentials.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // cbb_DriveLetter
            // 
            resources.ApplyResources(this.cbb_DriveLetter, "cbb_DriveLetter");
            this.cbb_DriveLetter.Name = "cbb_DriveLetter";
            this.cbb_DriveLetter.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("cbb_DriveLetter.Properties.Appearance.BackColor")));
            this.cbb_DriveLetter.Properties.Appearance.Options.UseBackColor = true;
            this.cbb_DriveLetter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbb_DriveLetter.Properties.Buttons"))))});
            this.cbb_DriveLetter.SelectedIndexChanged += new System.EventHandler(this.cbb_DriveLetter_SelectedIndexChanged);
            // 
            // te_SharePath
            // 
            resources.ApplyResources(this.te_SharePath, "te_SharePath");
            this.te_SharePath.Name = "te_SharePath";
            this.te_SharePath.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("te_SharePath.Properties.Appearance.BackColor")));
            this.te_SharePath.Properties.Appearance.Options.UseBackColor = true;
            this.te_SharePath.EditValueChanged += new System.EventHandler(this.te_SharePath_EditValueChanged);
            this.te_SharePath.Leave += new System.EventHandler(this.te_SharePath_Leave);
            // 
            // but_Connect
            // 
            resources.ApplyResources(this.but_Connect, "but_Connect");
            this.but_Connect.Name = "but_Connect";
            this.but_Connect.Click += new System.EventHandler(this.but_Connect_Click);
            // 
            // but_Disconnect
            // 
            resources.ApplyResources(this.but_Disconnect, "but_Disconnect");
            this.but_Disconnect.Name = "but_Disconnect";
            this.but_Disconnect.Click += new System.EventHandler(this.but_Disconnect_Click);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Status.Appearance.Font")));
            this.lbl_Status.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lbl_Status.Appearance.ForeColor")));
            this.lbl_Status.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lbl_Status, "lbl_Status");
            this.lbl_Status.Name = "lbl_Status";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelControl7);
            this.groupBox1.Controls.Add(this.cb_Domain);
            this.groupBox1.Controls.Add(this.labelControl6);
            this.groupBox1.Controls.Add(this.te_Password);
            this.groupBox1.Controls.Add(this.te_Username);
            this.groupBox1.Controls.Add(this.labelControl5);
            this.groupBox1.Controls.Add(this.labelControl4);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // cb_Domain
            // 
            this.cb_Domain.FormattingEnabled = true;
            resources.ApplyResources(this.cb_Domain, "cb_Domain");
            this.cb_Domain.Name = "cb_Domain";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // te_Password
            // 
            resources.ApplyResources(this.te_Password, "te_Password");
            this.te_Password.Name = "te_Password";
            this.te_Password.Properties.PasswordChar = '*';
            // 
            // te_Username
            // 
            resources.ApplyResources(this.te_Username, "te_Username");
            this.te_Username.Name = "te_Username";
            this.te_Username.EditValueChanged += new System.EventHandler(this.te_Username_EditValueChanged);
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // lab_DriveType
            // 
            resources.ApplyResources(this.lab_DriveType, "lab_DriveType");
            this.lab_DriveType.Name = "lab_DriveType";
            // 
            // cb_UseCredentials
            // 
            resources.ApplyResources(this.cb_UseCredentials, "cb_UseCredentials");
            this.cb_UseCredentials.Name = "cb_UseCredentials";
            this.cb_UseCredentials.Properties.Caption = resources.GetString("cb_UseCredentials.Properties.Caption");
            this.cb_UseCredentials.CheckedChanged += new System.EventHandler(this.cb_UseCredentials_CheckedChanged);
            // 
            // but_Cancel
            // 
            this.but_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.but_Cancel, "but_Cancel");
            this.but_Cancel.Name = "but_Cancel";
            // 
            // ConnectDriveForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.but_Cancel;
            this.Controls.Add(this.but_Cancel);
            this.Controls.Add(this.cb_UseCredentials);
            this.Controls.Add(this.lab_DriveType);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.but_Disconnect);
            this.Controls.Add(this.but_Connect);
            this.Controls.Add(this.te_SharePath);
            this.Controls.Add(this.cbb_DriveLetter);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConnectDriveForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.ConnectDriveForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbb_DriveLetter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_SharePath.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_Username.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_UseCredentials.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit cbb_DriveLetter;
        private DevExpress.XtraEditors.TextEdit te_SharePath;
        private DevExpress.XtraEditors.SimpleButton but_Connect;
        private DevExpress.XtraEditors.SimpleButton but_Disconnect;
        private DevExpress.XtraEditors.LabelControl lbl_Status;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraEditors.TextEdit te_Password;
        private DevExpress.XtraEditors.TextEdit te_Username;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl lab_DriveType;
        private DevExpress.XtraEditors.CheckEdit cb_UseCredentials;
        private DevExpress.XtraEditors.SimpleButton but_Cancel;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private System.Windows.Forms.ComboBox cb_Domain;
        private DevExpress.XtraEditors.LabelControl labelControl6;
    }
}
