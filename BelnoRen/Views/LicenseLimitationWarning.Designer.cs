namespace BelnoRen.Views
{
    partial class LicenseLimitationWarning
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseLimitationWarning));
            this.butOK = new System.Windows.Forms.Button();
            this.picWarningType = new System.Windows.Forms.PictureBox();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblImmediateRemidy = new DevExpress.XtraEditors.LabelControl();
            this.lblPurchaseDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblHelpLink = new DevExpress.XtraEditors.LabelControl();
            this.lblHelpLinkExtro = new DevExpress.XtraEditors.LabelControl();
            this.lblMyValrerenLinkExtro = new DevExpress.XtraEditors.LabelControl();
            this.lblMyValrerenLink = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.picWarningType)).BeginInit();
            this.SuspendLayout();
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butOK.Location = new System.Drawing.Point(216, 270);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 0;
            this.butOK.Text = "Close";
            this.butOK.UseVisualStyleBackColor = true;
            // 
            // picWarningType
            // 
            this.picWarningType.Location = new System.Drawing.Point(13, 13);
            this.picWarningType.Name = "picWarningType";
            this.picWarningType.Size = new System.Drawing.Size(40, 40);
            this.picWarningType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picWarningType.TabIndex = 1;
            this.picWarningType.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(73, 13);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(218, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "labelControl1";
            // 
            // lblImmediateRemidy
            // 
            this.lblImmediateRemidy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblImmediateRemidy.Location = new System.Drawing.Point(73, 32);
            this.lblImmediateRemidy.Name = "lblImmediateRemidy";
            this.lblImmediateRemidy.Size = new System.Drawing.Size(218, 13);
            this.lblImmediateRemidy.TabIndex = 3;
            this.lblImmediateRemidy.Text = "labelControl1";
            // 
            // lblPurchaseDescription
            // 
            this.lblPurchaseDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPurchaseDescription.Location = new System.Drawing.Point(73, 51);
            this.lblPurchaseDescription.Name = "lblPurchaseDescription";
            this.lblPurchaseDescription.Size = new System.Drawing.Size(218, 13);
            this.lblPurchaseDescription.TabIndex = 4;
            this.lblPurchaseDescription.Text = "labelControl1";
            // 
            // lblHelpLink
            // 
            this.lblHelpLink.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline);
            this.lblHelpLink.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.lblHelpLink.Appearance.Options.UseFont = true;
            this.lblHelpLink.Appearance.Options.UseForeColor = true;
            this.lblHelpLink.Location = new System.Drawing.Point(73, 70);
            this.lblHelpLink.Name = "lblHelpLink";
            this.lblHelpLink.Size = new System.Drawing.Size(97, 13);
            this.lblHelpLink.TabIndex = 5;
            this.lblHelpLink.Text = "Contact Information";
            this.lblHelpLink.Click += new System.EventHandler(this.lblHelpLink_Click);
            this.lblHelpLink.MouseEnter += new System.EventHandler(this.lblMyValrerenLink_MouseEnter);
            this.lblHelpLink.MouseLeave += new System.EventHandler(this.lblMyValrerenLink_MouseLeave);
            // 
            // lblHelpLinkExtro
            // 
            this.lblHelpLinkExtro.Location = new System.Drawing.Point(176, 70);
            this.lblHelpLinkExtro.Name = "lblHelpLinkExtro";
            this.lblHelpLinkExtro.Size = new System.Drawing.Size(84, 13);
            this.lblHelpLinkExtro.TabIndex = 6;
            this.lblHelpLinkExtro.Text = "in the Online Help";
            // 
            // lblMyValrerenLinkExtro
            // 
            this.lblMyValrerenLinkExtro.Location = new System.Drawing.Point(176, 89);
            this.lblMyValrerenLinkExtro.Name = "lblMyValrerenLinkExtro";
            this.lblMyValrerenLinkExtro.Size = new System.Drawing.Size(74, 13);
            this.lblMyValrerenLinkExtro.TabIndex = 8;
            this.lblMyValrerenLinkExtro.Text = "on the Internet";
            // 
            // lblMyValrerenLink
            // 
            this.lblMyValrerenLink.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline);
            this.lblMyValrerenLink.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.lblMyValrerenLink.Appearance.Options.UseFont = true;
            this.lblMyValrerenLink.Appearance.Options.UseForeColor = true;
            this.lblMyValrerenLink.Location = new System.Drawing.Point(73, 89);
            this.lblMyValrerenLink.Name = "lblMyValrerenLink";
            this.lblMyValrerenLink.Size = new System.Drawing.Size(97, 13);
            this.lblMyValrerenLink.TabIndex = 7;
            this.lblMyValrerenLink.Text = "Contact Information";
            this.lblMyValrerenLink.Click += new System.EventHandler(this.lblMyValrerenLink_Click);
            this.lblMyValrerenLink.MouseEnter += new System.EventHandler(this.lblMyValrerenLink_MouseEnter);
            this.lblMyValrerenLink.MouseLeave += new System.EventHandler(this.lblMyValrerenLink_MouseLeave);
            // 
            // LicenseLimitationWarning
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butOK;
            this.ClientSize = new System.Drawing.Size(303, 305);
            this.Controls.Add(this.lblMyValrerenLinkExtro);
            this.Controls.Add(this.lblMyValrerenLink);
            this.Controls.Add(this.lblHelpLinkExtro);
            this.Controls.Add(this.lblHelpLink);
            this.Controls.Add(this.lblPurchaseDescription);
            this.Controls.Add(this.lblImmediateRemidy);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.picWarningType);
            this.Controls.Add(this.butOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LicenseLimitationWarning";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License Limitation Warning";
            this.Load += new System.EventHandler(this.LicenseLimitationWarning_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picWarningType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.PictureBox picWarningType;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.LabelControl lblImmediateRemidy;
        private DevExpress.XtraEditors.LabelControl lblPurchaseDescription;
        private DevExpress.XtraEditors.LabelControl lblHelpLink;
        private DevExpress.XtraEditors.LabelControl lblHelpLinkExtro;
        private DevExpress.XtraEditors.LabelControl lblMyValrerenLinkExtro;
        private DevExpress.XtraEditors.LabelControl lblMyValrerenLink;
    }
}
