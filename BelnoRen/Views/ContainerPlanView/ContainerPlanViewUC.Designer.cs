namespace BelnoRen.Views.ContainerPlanView
{
    partial class ContainerPlanViewUC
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
            this.components = new System.ComponentModel.Container();
            this.elementHostPrintButton = new System.Windows.Forms.Integration.ElementHost();
            this.butPrint = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostHelpButton = new System.Windows.Forms.Integration.ElementHost();
            this.butHelp = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostCloseButton = new System.Windows.Forms.Integration.ElementHost();
            this.butClose = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.lblViewCaption = new DevExpress.XtraEditors.LabelControl();
            this.TestTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // elementHostPrintButton
            // 
            this.elementHostPrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostPrintButton.BackColor = System.Drawing.Color.FromArgb(5, 34, 92);
            this.elementHostPrintButton.Location = new System.Drawing.Point(483, 1);
            this.elementHostPrintButton.Name = "elementHostPrintButton";
            this.elementHostPrintButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostPrintButton.TabIndex = 26;
            this.elementHostPrintButton.Text = "elementHost1";
            this.elementHostPrintButton.Visible = false;
            this.elementHostPrintButton.Child = this.butPrint;
            // 
            // elementHostHelpButton
            // 
            this.elementHostHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostHelpButton.BackColor = System.Drawing.Color.FromArgb(5, 34, 92);
            this.elementHostHelpButton.Location = new System.Drawing.Point(502, 1);
            this.elementHostHelpButton.Name = "elementHostHelpButton";
            this.elementHostHelpButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostHelpButton.TabIndex = 25;
            this.elementHostHelpButton.Text = "elementHost1";
            this.elementHostHelpButton.Child = this.butHelp;
            // 
            // elementHostCloseButton
            // 
            this.elementHostCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostCloseButton.BackColor = System.Drawing.Color.FromArgb(5, 34, 92);
            this.elementHostCloseButton.Location = new System.Drawing.Point(521, 1);
            this.elementHostCloseButton.Name = "elementHostCloseButton";
            this.elementHostCloseButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostCloseButton.TabIndex = 24;
            this.elementHostCloseButton.Text = "elementHost1";
            this.elementHostCloseButton.Child = this.butClose;
            // 
            // lblViewCaption
            // 
            this.lblViewCaption.Appearance.BackColor = System.Drawing.Color.FromArgb(5, 34, 92);
            this.lblViewCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblViewCaption.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblViewCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblViewCaption.Location = new System.Drawing.Point(6, 1);
            this.lblViewCaption.Name = "lblViewCaption";
            this.lblViewCaption.Padding = new System.Windows.Forms.Padding(2, 2, 2, 3);
            this.lblViewCaption.Size = new System.Drawing.Size(86, 18);
            this.lblViewCaption.TabIndex = 27;
            this.lblViewCaption.Text = "Container Plan";
            this.lblViewCaption.Visible = false;
            // 
            // TestTimer
            // 
            this.TestTimer.Interval = 30000;
            this.TestTimer.Tick += new System.EventHandler(this.TestTimer_Tick);
            // 
            // ContainerPlanViewUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblViewCaption);
            this.Controls.Add(this.elementHostPrintButton);
            this.Controls.Add(this.elementHostHelpButton);
            this.Controls.Add(this.elementHostCloseButton);
            this.Name = "ContainerPlanViewUC";
            this.Size = new System.Drawing.Size(541, 385);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Integration.ElementHost elementHostPrintButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butPrint;
        private System.Windows.Forms.Integration.ElementHost elementHostHelpButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butHelp;
        private System.Windows.Forms.Integration.ElementHost elementHostCloseButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butClose;
        private DevExpress.XtraEditors.LabelControl lblViewCaption;
        private System.Windows.Forms.Timer TestTimer;
    }
}
