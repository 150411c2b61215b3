namespace BelnoRen.Configuration.EmailSettings
{
    partial class EditNotificationGroupsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditNotificationGroupsForm));
            this.lb_NotificationGroups = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_Details = new System.Windows.Forms.GroupBox();
            this.lblGroupIDvalue = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.but_AddRecipient = new System.Windows.Forms.Button();
            this.lb_EmailRecipients = new System.Windows.Forms.CheckedListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_GroupName = new System.Windows.Forms.TextBox();
            this.cb_EmailTemplate = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cb_Enabled = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.but_OK = new System.Windows.Forms.Button();
            this.gb_Details.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_NotificationGroups
            // 
            this.lb_NotificationGroups.FormattingEnabled = true;
            resources.ApplyResources(this.lb_NotificationGroups, "lb_NotificationGroups");
            this.lb_NotificationGroups.Name = "lb_NotificationGroups";
            this.lb_NotificationGroups.SelectedIndexChanged += new System.EventHandler(this.lb_NotificationGroups_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // gb_Details
            // 
            this.gb_Details.Controls.Add(this.lblGroupIDvalue);
            this.gb_Details.Controls.Add(this.label6);
            this.gb_Details.Controls.Add(this.label2);
            this.gb_Details.Controls.Add(this.but_AddRecipient);
            this.gb_Details.Controls.Add(this.lb_EmailRecipients);
            this.gb_Details.Controls.Add(this.label7);
            this.gb_Details.Controls.Add(this.txt_GroupName);
            this.gb_Details.Controls.Add(this.cb_EmailTemplate);
            this.gb_Details.Controls.Add(this.label5);
            this.gb_Details.Controls.Add(this.label4);
            this.gb_Details.Controls.Add(this.cb_Enabled);
            this.gb_Details.Controls.Add(this.label3);
            resources.ApplyResources(this.gb_Details, "gb_Details");
            this.gb_Details.Name = "gb_Details";
            this.gb_Details.TabStop = false;
            // 
            // lblGroupIDvalue
            // 
            resources.ApplyResources(this.lblGroupIDvalue, "lblGroupIDvalue");
            this.lblGroupIDvalue.Name = "lblGroupIDvalue";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // but_AddRecipient
            // 
            resources.ApplyResources(this.but_AddRecipient, "but_AddRecipient");
            this.but_AddRecipient.Name = "but_AddRecipient";
            this.but_AddRecipient.UseVisualStyleBackColor = true;
            this.but_AddRecipient.Click += new System.EventHandler(this.but_AddRecipient_Click);
            // 
            // lb_EmailRecipients
            // 
            this.lb_EmailRecipients.CheckOnClick = true;
            this.lb_EmailRecipients.FormattingEnabled = true;
            resources.ApplyResources(this.lb_EmailRecipients, "lb_EmailRecipients");
            this.lb_EmailRecipients.Name = "lb_EmailRecipients";
            this.lb_EmailRecipients.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lb_EmailRecipients_MouseUp);
            this.lb_EmailRecipients.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lb_EmailRecipients_MouseClick);
            this.lb_EmailRecipients.SelectedIndexChanged += new System.EventHandler(this.lb_EmailRecipients_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txt_GroupName
            // 
            resources.ApplyResources(this.txt_GroupName, "txt_GroupName");
            this.txt_GroupName.Name = "txt_GroupName";
            this.txt_GroupName.Leave += new System.EventHandler(this.txt_GroupName_Leave);
            this.txt_GroupName.Enter += new System.EventHandler(this.txt_GroupName_Enter);
            // 
            // cb_EmailTemplate
            // 
            this.cb_EmailTemplate.FormattingEnabled = true;
            resources.ApplyResources(this.cb_EmailTemplate, "cb_EmailTemplate");
            this.cb_EmailTemplate.Name = "cb_EmailTemplate";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cb_Enabled
            // 
            resources.ApplyResources(this.cb_Enabled, "cb_Enabled");
            this.cb_Enabled.Name = "cb_Enabled";
            this.cb_Enabled.UseVisualStyleBackColor = true;
            this.cb_Enabled.CheckedChanged += new System.EventHandler(this.cb_Enabled_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // but_OK
            // 
            this.but_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.but_OK, "but_OK");
            this.but_OK.Name = "but_OK";
            this.but_OK.UseVisualStyleBackColor = true;
            // 
            // EditNotificationGroupsForm
            // 
            this.AcceptButton = this.but_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.but_OK;
            this.Controls.Add(this.but_OK);
            this.Controls.Add(this.gb_Details);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lb_NotificationGroups);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "EditNotificationGroupsForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditNotificationGroupsForm_FormClosing);
            this.gb_Details.ResumeLayout(false);
            this.gb_Details.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lb_NotificationGroups;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_Details;
        private System.Windows.Forms.CheckBox cb_Enabled;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_GroupName;
        private System.Windows.Forms.ComboBox cb_EmailTemplate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button but_OK;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckedListBox lb_EmailRecipients;
        private System.Windows.Forms.Button but_AddRecipient;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblGroupIDvalue;
        private System.Windows.Forms.Label label6;
    }
}
