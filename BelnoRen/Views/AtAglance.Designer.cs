namespace BelnoRen.Views
{
    using System.Windows;

    partial class AtAglance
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AtAglance));
            this.lblInspectedID = new System.Windows.Forms.Label();
            this.lblAlarmCount = new DevExpress.XtraEditors.LabelControl();
            this.panelBackground = new DevExpress.XtraEditors.PanelControl();
            this.picSmiley = new System.Windows.Forms.PictureBox();
            this.picFrame = new System.Windows.Forms.PictureBox();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.hostPbar = new System.Windows.Forms.Integration.ElementHost();
            this.performanceBarMini = new BaseMonitorWpfLibrary.PerformanceBarMini();
            this.timerVeryOften = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelBackground)).BeginInit();
            this.panelBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSmiley)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInspectedID
            // 
            this.lblInspectedID.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lblInspectedID, "lblInspectedID");
            this.lblInspectedID.Name = "lblInspectedID";
            this.lblInspectedID.Click += cmdClose_Click;
            // 
            // lblAlarmCount
            // 
            this.lblAlarmCount.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("lblAlarmCount.Appearance.BackColor")));
            this.lblAlarmCount.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("lblAlarmCount.Appearance.BackColor2")));
            this.lblAlarmCount.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblAlarmCount.Appearance.Font")));
            this.lblAlarmCount.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblAlarmCount.Appearance.ForeColor")));
            this.lblAlarmCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblAlarmCount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAlarmCount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblAlarmCount, "lblAlarmCount");
            this.lblAlarmCount.Name = "lblAlarmCount";
            this.lblAlarmCount.Click += cmdClose_Click;
            this.lblAlarmCount.Paint += lblAlarmCount_Paint;
            this.lblAlarmCount.KeyDown += cmdClose_KeyDown;
            // 
            // panelBackground
            // 
            this.panelBackground.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelBackground.Appearance.BackColor")));
            this.panelBackground.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("panelBackground.Appearance.BackColor2")));
            this.panelBackground.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("panelBackground.Appearance.GradientMode")));
            this.panelBackground.Appearance.Options.UseBackColor = true;
            this.panelBackground.Controls.Add(this.picSmiley);
            this.panelBackground.Controls.Add(this.lblAlarmCount);
            this.panelBackground.Controls.Add(this.lblInspectedID);
            this.panelBackground.Controls.Add(this.picFrame);
            resources.ApplyResources(this.panelBackground, "panelBackground");
            this.panelBackground.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelBackground.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelBackground.Name = "panelBackground";
            // 
            // picSmiley
            // 
            this.picSmiley.Image = global::BelnoRen.Properties.Resources.GreenSmiley1;
            resources.ApplyResources(this.picSmiley, "picSmiley");
            this.picSmiley.Name = "picSmiley";
            this.picSmiley.TabStop = false;
            this.picSmiley.Click += cmdClose_Click;
            // 
            // picFrame
            // 
            resources.ApplyResources(this.picFrame, "picFrame");
            this.picFrame.Image = BelnoRen.Properties.Resources.Frame;
            this.picFrame.Name = "picFrame";
            this.picFrame.TabStop = false;
            this.picFrame.Click += cmdClose_Click;
            // 
            // picHeader
            // 
            this.picHeader.Image = BelnoRen.Properties.Resources.Header;
            resources.ApplyResources(this.picHeader, "picHeader");
            this.picHeader.Name = "picHeader";
            this.picHeader.TabStop = false;
            this.picHeader.MouseDown += picHeader_MouseDown;
            // 
            // hostPbar
            // 
            this.hostPbar.BackColorTransparent = true;
            resources.ApplyResources(this.hostPbar, "hostPbar");
            this.hostPbar.Name = "hostPbar";
            this.hostPbar.Child = this.performanceBarMini;
            // 
            // timerVeryOften
            // 
            this.timerVeryOften.Tick += timerVeryOften_Tick;
            // 
            // AtAglance
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.ControlBox = false;            
            this.Controls.Add(this.hostPbar);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.panelBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AtAglance";
            this.ShowIcon = false;
            this.FormClosing += AtAglance_FormClosing;
            this.Click += cmdClose_Click;
            this.KeyDown += cmdClose_KeyDown;
            ((System.ComponentModel.ISupportInitialize)(this.panelBackground)).EndInit();
            this.panelBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSmiley)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblInspectedID;
        private System.Windows.Forms.PictureBox picFrame;
        private System.Windows.Forms.PictureBox picHeader;
        private DevExpress.XtraEditors.LabelControl lblAlarmCount;
        private DevExpress.XtraEditors.PanelControl panelBackground;
        private System.Windows.Forms.PictureBox picSmiley;
        private System.Windows.Forms.Integration.ElementHost hostPbar;
        private BaseMonitorWpfLibrary.PerformanceBarMini performanceBarMini;
        private System.Windows.Forms.Timer timerVeryOften;
    }
}
