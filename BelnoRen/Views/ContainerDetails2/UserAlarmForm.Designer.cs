namespace BelnoRen.Views.ContainerDetails2 {
    partial class UserAlarmForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAlarmForm));
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.lblAlarmText = new DevExpress.XtraEditors.LabelControl();
            this.txtAlarmText = new DevExpress.XtraEditors.TextEdit();
            this.chkAutoAck = new DevExpress.XtraEditors.CheckEdit();
            this.lblDelayIntro = new DevExpress.XtraEditors.LabelControl();
            this.txtDelay = new DevExpress.XtraEditors.TextEdit();
            this.lblDelayExtro = new DevExpress.XtraEditors.LabelControl();
            this.optGroupRemoval = new DevExpress.XtraEditors.RadioGroup();
            this.grpRDCalarm = new System.Windows.Forms.GroupBox();
            this.butRDClistAlarmRemove = new System.Windows.Forms.Button();
            this.listRDCalarms = new DevExpress.XtraEditors.ListBoxControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.lblRDCAlarmList = new DevExpress.XtraEditors.LabelControl();
            this.butRDCalarmRemove = new System.Windows.Forms.Button();
            this.txtRDCAlarmText = new DevExpress.XtraEditors.TextEdit();
            this.lblRDCAlarmText = new DevExpress.XtraEditors.LabelControl();
            this.grpUserAlarm = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlarmText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoAck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optGroupRemoval.Properties)).BeginInit();
            this.grpRDCalarm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listRDCalarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRDCAlarmText.Properties)).BeginInit();
            this.grpUserAlarm.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butOK.Location = new System.Drawing.Point(270, 170);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(97, 23);
            this.butOK.TabIndex = 6;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butCancel.Location = new System.Drawing.Point(305, 362);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "&Close";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // lblAlarmText
            // 
            this.lblAlarmText.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAlarmText.Location = new System.Drawing.Point(9, 19);
            this.lblAlarmText.Name = "lblAlarmText";
            this.lblAlarmText.Size = new System.Drawing.Size(49, 13);
            this.lblAlarmText.TabIndex = 7;
            this.lblAlarmText.Text = "Alarm text:";
            // 
            // txtAlarmText
            // 
            this.txtAlarmText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAlarmText.Location = new System.Drawing.Point(9, 39);
            this.txtAlarmText.Name = "txtAlarmText";
            this.txtAlarmText.Properties.MaxLength = 60;
            this.txtAlarmText.Size = new System.Drawing.Size(356, 20);
            this.txtAlarmText.TabIndex = 8;
            this.txtAlarmText.EditValueChanged += new System.EventHandler(this.txtAlarmText_EditValueChanged);
            // 
            // chkAutoAck
            // 
            this.chkAutoAck.Location = new System.Drawing.Point(9, 66);
            this.chkAutoAck.Name = "chkAutoAck";
            this.chkAutoAck.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoAck.Properties.Appearance.Options.UseFont = true;
            this.chkAutoAck.Properties.AutoWidth = true;
            this.chkAutoAck.Properties.Caption = "Auto-acknowledge immediately";
            this.chkAutoAck.Size = new System.Drawing.Size(169, 19);
            this.chkAutoAck.TabIndex = 10;
            this.chkAutoAck.CheckedChanged += new System.EventHandler(this.chkAutoAck_CheckedChanged);
            // 
            // lblDelayIntro
            // 
            this.lblDelayIntro.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDelayIntro.Location = new System.Drawing.Point(219, 120);
            this.lblDelayIntro.Name = "lblDelayIntro";
            this.lblDelayIntro.Size = new System.Drawing.Size(91, 13);
            this.lblDelayIntro.TabIndex = 12;
            this.lblDelayIntro.Text = "Auto-remove delay:";
            // 
            // txtDelay
            // 
            this.txtDelay.Location = new System.Drawing.Point(217, 138);
            this.txtDelay.Name = "txtDelay";
            this.txtDelay.Properties.Mask.EditMask = "hh:mm:ss";
            this.txtDelay.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.txtDelay.Size = new System.Drawing.Size(67, 20);
            this.txtDelay.TabIndex = 13;
            this.txtDelay.EditValueChanged += new System.EventHandler(this.txtDelay_EditValueChanged);
            // 
            // lblDelayExtro
            // 
            this.lblDelayExtro.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDelayExtro.Location = new System.Drawing.Point(290, 141);
            this.lblDelayExtro.Name = "lblDelayExtro";
            this.lblDelayExtro.Size = new System.Drawing.Size(65, 13);
            this.lblDelayExtro.TabIndex = 14;
            this.lblDelayExtro.Text = "hours:min:sec";
            // 
            // optGroupRemoval
            // 
            this.optGroupRemoval.Location = new System.Drawing.Point(7, 91);
            this.optGroupRemoval.Name = "optGroupRemoval";
            this.optGroupRemoval.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.optGroupRemoval.Properties.Appearance.Options.UseBackColor = true;
            this.optGroupRemoval.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.optGroupRemoval.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Auto-remove when acknowledged"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Auto-remove after delay"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Remove manually")});
            this.optGroupRemoval.Size = new System.Drawing.Size(197, 70);
            this.optGroupRemoval.TabIndex = 15;
            this.optGroupRemoval.SelectedIndexChanged += new System.EventHandler(this.optGroupRemoval_SelectedIndexChanged);
            // 
            // grpRDCalarm
            // 
            this.grpRDCalarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRDCalarm.Controls.Add(this.butRDClistAlarmRemove);
            this.grpRDCalarm.Controls.Add(this.listRDCalarms);
            this.grpRDCalarm.Controls.Add(this.lblRDCAlarmList);
            this.grpRDCalarm.Controls.Add(this.butRDCalarmRemove);
            this.grpRDCalarm.Controls.Add(this.txtRDCAlarmText);
            this.grpRDCalarm.Controls.Add(this.lblRDCAlarmText);
            this.grpRDCalarm.Location = new System.Drawing.Point(10, 217);
            this.grpRDCalarm.Name = "grpRDCalarm";
            this.grpRDCalarm.Size = new System.Drawing.Size(373, 137);
            this.grpRDCalarm.TabIndex = 16;
            this.grpRDCalarm.TabStop = false;
            this.grpRDCalarm.Text = "Alarm created from RDC";
            // 
            // butRDClistAlarmRemove
            // 
            this.butRDClistAlarmRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butRDClistAlarmRemove.Enabled = false;
            this.butRDClistAlarmRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butRDClistAlarmRemove.Location = new System.Drawing.Point(292, 39);
            this.butRDClistAlarmRemove.Name = "butRDClistAlarmRemove";
            this.butRDClistAlarmRemove.Size = new System.Drawing.Size(75, 23);
            this.butRDClistAlarmRemove.TabIndex = 14;
            this.butRDClistAlarmRemove.Text = "Remove";
            this.butRDClistAlarmRemove.UseVisualStyleBackColor = true;
            this.butRDClistAlarmRemove.Click += new System.EventHandler(this.butRDClistAlarmRemove_Click);
            // 
            // listRDCalarms
            // 
            this.listRDCalarms.Location = new System.Drawing.Point(9, 39);
            this.listRDCalarms.Name = "listRDCalarms";
            this.listRDCalarms.Size = new System.Drawing.Size(275, 42);
            this.listRDCalarms.TabIndex = 13;
            this.listRDCalarms.ToolTipController = this.toolTipController1;
            this.listRDCalarms.SelectedIndexChanged += new System.EventHandler(this.listRDCalarms_SelectedIndexChanged);
            this.listRDCalarms.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.listRDCalarms_DrawItem);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // lblRDCAlarmList
            // 
            this.lblRDCAlarmList.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRDCAlarmList.Location = new System.Drawing.Point(11, 20);
            this.lblRDCAlarmList.Name = "lblRDCAlarmList";
            this.lblRDCAlarmList.Size = new System.Drawing.Size(121, 13);
            this.lblRDCAlarmList.TabIndex = 12;
            this.lblRDCAlarmList.Text = "Alarm(s) selected from list:";
            // 
            // butRDCalarmRemove
            // 
            this.butRDCalarmRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butRDCalarmRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butRDCalarmRemove.Location = new System.Drawing.Point(292, 109);
            this.butRDCalarmRemove.Name = "butRDCalarmRemove";
            this.butRDCalarmRemove.Size = new System.Drawing.Size(75, 23);
            this.butRDCalarmRemove.TabIndex = 11;
            this.butRDCalarmRemove.Text = "Remove";
            this.butRDCalarmRemove.UseVisualStyleBackColor = true;
            this.butRDCalarmRemove.Click += new System.EventHandler(this.butRDCalarmRemove_Click);
            // 
            // txtRDCAlarmText
            // 
            this.txtRDCAlarmText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtRDCAlarmText.Location = new System.Drawing.Point(9, 111);
            this.txtRDCAlarmText.Name = "txtRDCAlarmText";
            this.txtRDCAlarmText.Properties.MaxLength = 60;
            this.txtRDCAlarmText.Properties.ReadOnly = true;
            this.txtRDCAlarmText.Size = new System.Drawing.Size(275, 20);
            this.txtRDCAlarmText.TabIndex = 10;
            // 
            // lblRDCAlarmText
            // 
            this.lblRDCAlarmText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRDCAlarmText.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRDCAlarmText.Location = new System.Drawing.Point(9, 91);
            this.lblRDCAlarmText.Name = "lblRDCAlarmText";
            this.lblRDCAlarmText.Size = new System.Drawing.Size(81, 13);
            this.lblRDCAlarmText.TabIndex = 9;
            this.lblRDCAlarmText.Text = "Typed alarm text:";
            // 
            // grpUserAlarm
            // 
            this.grpUserAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUserAlarm.Controls.Add(this.lblAlarmText);
            this.grpUserAlarm.Controls.Add(this.butOK);
            this.grpUserAlarm.Controls.Add(this.optGroupRemoval);
            this.grpUserAlarm.Controls.Add(this.txtAlarmText);
            this.grpUserAlarm.Controls.Add(this.lblDelayExtro);
            this.grpUserAlarm.Controls.Add(this.chkAutoAck);
            this.grpUserAlarm.Controls.Add(this.txtDelay);
            this.grpUserAlarm.Controls.Add(this.lblDelayIntro);
            this.grpUserAlarm.Location = new System.Drawing.Point(10, 12);
            this.grpUserAlarm.Name = "grpUserAlarm";
            this.grpUserAlarm.Size = new System.Drawing.Size(373, 199);
            this.grpUserAlarm.TabIndex = 17;
            this.grpUserAlarm.TabStop = false;
            this.grpUserAlarm.Text = "User alarm created from VALREREN";
            // 
            // UserAlarmForm
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(392, 394);
            this.Controls.Add(this.grpUserAlarm);
            this.Controls.Add(this.grpRDCalarm);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UserAlarmForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User generated alarm(s)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserAlarmForm_FormClosing);
            this.Load += new System.EventHandler(this.UserAlarmForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtAlarmText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoAck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optGroupRemoval.Properties)).EndInit();
            this.grpRDCalarm.ResumeLayout(false);
            this.grpRDCalarm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listRDCalarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRDCAlarmText.Properties)).EndInit();
            this.grpUserAlarm.ResumeLayout(false);
            this.grpUserAlarm.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private DevExpress.XtraEditors.LabelControl lblAlarmText;
        private DevExpress.XtraEditors.TextEdit txtAlarmText;
        private DevExpress.XtraEditors.CheckEdit chkAutoAck;
        private DevExpress.XtraEditors.LabelControl lblDelayIntro;
        private DevExpress.XtraEditors.TextEdit txtDelay;
        private DevExpress.XtraEditors.LabelControl lblDelayExtro;
        private DevExpress.XtraEditors.RadioGroup optGroupRemoval;
        private System.Windows.Forms.GroupBox grpRDCalarm;
        private System.Windows.Forms.Button butRDCalarmRemove;
        private DevExpress.XtraEditors.TextEdit txtRDCAlarmText;
        private DevExpress.XtraEditors.LabelControl lblRDCAlarmText;
        private System.Windows.Forms.GroupBox grpUserAlarm;
        private System.Windows.Forms.Button butRDClistAlarmRemove;
        private DevExpress.XtraEditors.ListBoxControl listRDCalarms;
        private DevExpress.XtraEditors.LabelControl lblRDCAlarmList;
        private DevExpress.Utils.ToolTipController toolTipController1;
    }
}
