namespace GALDALOR.Interface.Valreren.Client.Application.UI
{
	partial class MainForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.btnStart = new System.Windows.Forms.ToolStripButton();
			this.btnStop = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnStartService = new System.Windows.Forms.ToolStripButton();
			this.btnStopService = new System.Windows.Forms.ToolStripButton();
			this.btnInstallService = new System.Windows.Forms.ToolStripButton();
			this.btnUninstallService = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.btnLog = new System.Windows.Forms.ToolStripButton();
			this.btnSettings = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAbout = new System.Windows.Forms.ToolStripButton();
			this.btnLogNow = new System.Windows.Forms.ToolStripButton();
			this.serviceManager = new GALDALOR.Interface.Valreren.Client.Application.Service.ServiceManager();
			this.applicationController = new ApplicationController();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStart,
            this.btnStop,
            this.toolStripSeparator2,
            this.btnStartService,
            this.btnStopService,
            this.btnInstallService,
            this.btnUninstallService,
            this.toolStripSeparator3,
            this.btnLog,
            this.btnSettings,
            this.toolStripSeparator1,
            this.btnAbout,
			this.btnLogNow});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(457, 52);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "toolStrip";
			// 
			// btnStart
			// 
			this.btnStart.Image = ((System.Drawing.Image)(resources.GetObject("btnStart.Image")));
			this.btnStart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnStart.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(36, 49);
			this.btnStart.Text = "Start";
			this.btnStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnStart.ToolTipText = "Start Application";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
			this.btnStop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(36, 49);
			this.btnStop.Text = "Stop";
			this.btnStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnStop.ToolTipText = "Stop Application";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 52);
			// 
			// btnStartService
			// 
			this.btnStartService.Image = ((System.Drawing.Image)(resources.GetObject("btnStartService.Image")));
			this.btnStartService.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnStartService.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStartService.Name = "btnStartService";
			this.btnStartService.Size = new System.Drawing.Size(36, 49);
			this.btnStartService.Text = "Start";
			this.btnStartService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnStartService.ToolTipText = "Start Windows Service";
			this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
			// 
			// btnStopService
			// 
			this.btnStopService.Image = ((System.Drawing.Image)(resources.GetObject("btnStopService.Image")));
			this.btnStopService.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnStopService.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStopService.Name = "btnStopService";
			this.btnStopService.Size = new System.Drawing.Size(36, 49);
			this.btnStopService.Text = "Stop";
			this.btnStopService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnStopService.ToolTipText = "Stop Windows Service";
			this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
			// 
			// btnInstallService
			// 
			this.btnInstallService.Image = ((System.Drawing.Image)(resources.GetObject("btnInstallService.Image")));
			this.btnInstallService.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnInstallService.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInstallService.Name = "btnInstallService";
			this.btnInstallService.Size = new System.Drawing.Size(40, 49);
			this.btnInstallService.Text = "Install";
			this.btnInstallService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnInstallService.ToolTipText = "Install Windows Service";
			this.btnInstallService.Click += new System.EventHandler(this.btnInstallService_Click);
			// 
			// btnUninstallService
			// 
			this.btnUninstallService.Image = ((System.Drawing.Image)(resources.GetObject("btnUninstallService.Image")));
			this.btnUninstallService.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnUninstallService.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnUninstallService.Name = "btnUninstallService";
			this.btnUninstallService.Size = new System.Drawing.Size(51, 49);
			this.btnUninstallService.Text = "Uninstall";
			this.btnUninstallService.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnUninstallService.ToolTipText = "Uninstall Windows Service";
			this.btnUninstallService.Click += new System.EventHandler(this.btnUninstallService_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 52);
			// 
			// btnLog
			// 
			this.btnLog.Image = ((System.Drawing.Image)(resources.GetObject("btnLog.Image")));
			this.btnLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnLog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLog.Name = "btnLog";
			this.btnLog.Size = new System.Drawing.Size(28, 49);
			this.btnLog.Text = "Log";
			this.btnLog.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnLog.ToolTipText = "Show Application Log";
			this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
			// 
			// btnSettings
			// 
			this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
			this.btnSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(50, 49);
			this.btnSettings.Text = "Settings";
			this.btnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 52);
			// 
			// btnAbout
			// 
			this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
			this.btnAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(40, 49);
			this.btnAbout.Text = "About";
			this.btnAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnAbout.ToolTipText = "About...";
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// btnLogNow
			// 
			this.btnLogNow.Image = ((System.Drawing.Image)(resources.GetObject("btnLogNow.Image")));
			this.btnLogNow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnLogNow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLogNow.Name = "btnLogNow";
			this.btnLogNow.Size = new System.Drawing.Size(56, 49);
			this.btnLogNow.Text = "Log Now!";
			this.btnLogNow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnLogNow.ToolTipText = "Log now";
			this.btnLogNow.Click += new System.EventHandler(this.btnLogNow_Click);
			// 
			// serviceManager
			// 
			this.serviceManager.StateChanged += new GALDALOR.Interface.Valreren.Client.Application.Service.ServiceManager.StateChangedEventHandler(this.serviceManager_StateChanged);
			this.serviceManager.StartCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.serviceManager_StartCompleted);
			this.serviceManager.StopCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.serviceManager_StopCompleted);
			this.serviceManager.InstallCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.serviceManager_InstallCompleted);
			this.serviceManager.UninstallCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.serviceManager_UninstallCompleted);
			// 
			// applicationController
			// 
			this.applicationController.StateChanged += new System.EventHandler(this.applicationController_StateChanged);
			this.applicationController.StartCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.applicationController_StartCompleted);
			this.applicationController.StopCompleted += new System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(this.applicationController_StopCompleted);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(457, 56);
			this.Controls.Add(this.toolStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.Text = "GALDALOR Interface VALREREN Client";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.ToolStrip toolStrip;
		private Service.ServiceManager serviceManager;
		private System.Windows.Forms.ToolStripButton btnStartService;
		private System.Windows.Forms.ToolStripButton btnStopService;
		private System.Windows.Forms.ToolStripButton btnInstallService;
		private System.Windows.Forms.ToolStripButton btnUninstallService;
		private System.Windows.Forms.ToolStripButton btnAbout;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnSettings;
		private System.Windows.Forms.ToolStripButton btnLog;
		private System.Windows.Forms.ToolStripButton btnStart;
		private System.Windows.Forms.ToolStripButton btnStop;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private ApplicationController applicationController;
		private System.Windows.Forms.ToolStripButton btnLogNow;
	}
}
