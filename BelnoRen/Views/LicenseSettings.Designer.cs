namespace BelnoRen.Views
{
    partial class LicenseSettings
    {
        private DevExpress.XtraEditors.SimpleButton butCancel;
        private System.Windows.Forms.ListView lstOptions;
        private DevExpress.XtraEditors.LabelControl lblDemoText;
        private System.Windows.Forms.ListView lstStrings;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton butContactInfoInHelp;
        private DevExpress.XtraEditors.SimpleButton butContactInfoOnWeb;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseSettings));
            this.butCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lstOptions = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblDemoText = new DevExpress.XtraEditors.LabelControl();
            this.lstStrings = new System.Windows.Forms.ListView();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.butContactInfoInHelp = new DevExpress.XtraEditors.SimpleButton();
            this.butContactInfoOnWeb = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCancel.Appearance.Options.UseFont = true;
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(392, 385);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(95, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Close";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // lstOptions
            // 
            this.lstOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstOptions.CheckBoxes = true;
            this.lstOptions.FullRowSelect = true;
            this.lstOptions.GridLines = true;
            this.lstOptions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstOptions.Location = new System.Drawing.Point(13, 12);
            this.lstOptions.MultiSelect = false;
            this.lstOptions.Name = "lstOptions";
            this.lstOptions.ShowGroups = false;
            this.lstOptions.Size = new System.Drawing.Size(474, 208);
            this.lstOptions.StateImageList = this.imageList1;
            this.lstOptions.TabIndex = 17;
            this.lstOptions.UseCompatibleStateImageBehavior = false;
            this.lstOptions.View = System.Windows.Forms.View.Details;
            this.lstOptions.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstOptions_ItemChecked);
            this.lstOptions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstOptions_ItemCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "NotIncluded16.bmp");
            this.imageList1.Images.SetKeyName(1, "Included16.bmp");
            // 
            // lblDemoText
            // 
            this.lblDemoText.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDemoText.Appearance.Options.UseFont = true;
            this.lblDemoText.Location = new System.Drawing.Point(114, 38);
            this.lblDemoText.Name = "lblDemoText";
            this.lblDemoText.Size = new System.Drawing.Size(254, 16);
            this.lblDemoText.TabIndex = 18;
            this.lblDemoText.Text = "This VALREREN system runs in DEMO mode";
            // 
            // lstStrings
            // 
            this.lstStrings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstStrings.FullRowSelect = true;
            this.lstStrings.GridLines = true;
            this.lstStrings.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstStrings.Location = new System.Drawing.Point(12, 231);
            this.lstStrings.MultiSelect = false;
            this.lstStrings.Name = "lstStrings";
            this.lstStrings.ShowGroups = false;
            this.lstStrings.Size = new System.Drawing.Size(474, 109);
            this.lstStrings.TabIndex = 19;
            this.lstStrings.UseCompatibleStateImageBehavior = false;
            this.lstStrings.View = System.Windows.Forms.View.Details;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(13, 348);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(453, 26);
            this.labelControl1.TabIndex = 20;
            this.labelControl1.Text = "Note: Any kind of change to the above settings requires that you obtain a new license file. Please use the buttons below for contact information.";
            // 
            // butContactInfoInHelp
            // 
            this.butContactInfoInHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butContactInfoInHelp.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butContactInfoInHelp.Appearance.Options.UseFont = true;
            this.butContactInfoInHelp.Location = new System.Drawing.Point(13, 385);
            this.butContactInfoInHelp.Name = "butContactInfoInHelp";
            this.butContactInfoInHelp.Size = new System.Drawing.Size(112, 23);
            this.butContactInfoInHelp.TabIndex = 21;
            this.butContactInfoInHelp.Text = "Contact Info in Help";
            this.butContactInfoInHelp.Click += new System.EventHandler(this.butContactInfoInHelp_Click);
            // 
            // butContactInfoOnWeb
            // 
            this.butContactInfoOnWeb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butContactInfoOnWeb.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butContactInfoOnWeb.Appearance.Options.UseFont = true;
            this.butContactInfoOnWeb.Location = new System.Drawing.Point(138, 385);
            this.butContactInfoOnWeb.Name = "butContactInfoOnWeb";
            this.butContactInfoOnWeb.Size = new System.Drawing.Size(112, 23);
            this.butContactInfoOnWeb.TabIndex = 22;
            this.butContactInfoOnWeb.Text = "Contact Info on Web";
            this.butContactInfoOnWeb.Click += new System.EventHandler(this.butContactInfoOnWeb_Click);
            // 
            // LicenseSettings
            // 
            this.AcceptButton = this.butCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(499, 420);
            this.Controls.Add(this.butContactInfoOnWeb);
            this.Controls.Add(this.butContactInfoInHelp);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lstStrings);
            this.Controls.Add(this.lstOptions);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.lblDemoText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LicenseSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License settings";
            this.Load += new System.EventHandler(this.LicenseSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
