using System;
using System.ComponentModel;
using System.Windows.Forms;

using GALDALOR.Interface.Valreren.Client.Application.Service;
using SELTEVIA.UtilUI.Logging;
using SELTEVIA.UtilUI.Message;
using SELTEVIA.UtilUI.Resources;

namespace GALDALOR.Interface.Valreren.Client.Application.UI
{
	/// <summary>
	/// Implements the main form for the application.
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// Constructs an instance of MainForm.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Event handler for the Load event of the MainForm form.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void MainForm_Load(object sender, EventArgs e)
		{
			// This overrides the designer title. The message box caption and log view title below
			// are taken from it, so it is assigned first.
			Text = "VALREREN GALDALOR Plugin";

			MsgBox.DefaultCaption = Text;
			MsgBox.DetailsToolTipEnabled = true;

			btnLog.Image = IconsAndImages.LogViewFormIcon.ToBitmap();

			// With the title above, this gives "VALREREN GALDALOR Plugin Log".
			LogView.Text = string.Format("{0} Log", Text);
			
			// Sets the initial button states. After this, only StateChanged events from either
			// component update them.
			UpdateUI();
		}

		/// <summary>
		/// Event handler for the FormClosing event of the MainForm form.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While the application runs in-process, closing is cancelled and a stop is started
			// instead. The non-null user state makes applicationController_StopCompleted call
			// Close again. By then the state is Stopped, so CanStop is false and the close goes
			// through. If the stop fails, the form stays open.
			if (applicationController.CanStop == true)
			{
				applicationController.StopAsync("terminate");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Event handler for the Click event of the btnStartService ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnStartService_Click(object sender, EventArgs e)
		{
			serviceManager.StartAsync(null);
		}

		/// <summary>
		/// Event handler for the Click event of the btnStopService ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnStopService_Click(object sender, EventArgs e)
		{
			serviceManager.StopAsync(null);
		}

		/// <summary>
		/// Event handler for the Click event of the btnInstallService ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnInstallService_Click(object sender, EventArgs e)
		{
			serviceManager.InstallAsync(null);
		}

		/// <summary>
		/// Event handler for the Click event of the btnUninstallService ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnUninstallService_Click(object sender, EventArgs e)
		{
			serviceManager.UninstallAsync(null);
		}

		/// <summary>
		/// Event handler for the Click event of the btnAbout ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnAbout_Click(object sender, EventArgs e)
		{
			var form = new AboutBoxForm();
			form.ShowDialog(this);
		}

		/// <summary>
		/// Event handler for the StartCompleted event of the serviceManager ServiceManager.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void serviceManager_StartCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				// Only failures are reported here. Success shows up through StateChanged and
				// UpdateUI.
				MsgBox.Error(this, "An error occurred starting the Windows service.", e.Error);
			}
		}

		/// <summary>
		/// Event handler for the StopCompleted event of the serviceManager ServiceManager.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void serviceManager_StopCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MsgBox.Error(this, "An error occurred stopping the Windows service.", e.Error);
			}
		}

		/// <summary>
		/// Event handler for the InstallCompleted event of the serviceManager ServiceManager.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void serviceManager_InstallCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MsgBox.Error(this, "An error occurred installing the Windows service.", e.Error);
			}
		}

		/// <summary>
		/// Event handler for the UninstallCompleted event of the serviceManager ServiceManager.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void serviceManager_UninstallCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MsgBox.Error(this, "An error occurred uninstalling the Windows service.", e.Error);
			}
		}

		/// <summary>
		/// Event handler for the Click event of the btnLog ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnLog_Click(object sender, EventArgs e)
		{
			LogView.Show();
		}

		/// <summary>
		/// Event handler for the Click event of the btnStart ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnStart_Click(object sender, EventArgs e)
		{
			applicationController.StartAsync(null);
		}

		/// <summary>
		/// Event handler for the Click event of the btnStop ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnStop_Click(object sender, EventArgs e)
		{
			// A null user state keeps the form open after the stop. Only the closing path passes a
			// value.
			applicationController.StopAsync(null);
		}

		/// <summary>
		/// Event handler for the StartCompleted event of the applicationController ApplicationController.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void applicationController_StartCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MsgBox.Error(this, "An error occurred starting the application.", e.Error);
			}
		}

		/// <summary>
		/// Event handler for the StopCompleted event of the applicationController ApplicationController.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void applicationController_StopCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MsgBox.Error(this, "An error occurred stopping the application.", e.Error);
			}
			else
			{
				// Only a stop requested from MainForm_FormClosing carries a user state, so this
				// completes that deferred close.
				if (e.UserState != null)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// Event handler for the StateChanged event of the serviceManager ServiceManager.
		/// </summary>
		/// <param name="state">New service state.</param>
		private void serviceManager_StateChanged(ServiceManager.States state)
		{
			// Every button depends on both states, so a change from either component re-evaluates
			// all of them.
			UpdateUI();
		}

		/// <summary>
		/// Event handler for the StateChanged event of the applicationController ApplicationController.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void applicationController_StateChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

		/// <summary>
		/// Enables and disables the tool strip buttons according to the current states.
		/// </summary>
		private void UpdateUI()
		{
			// NotInstalled counts as stopped, so the in-process run is available without an
			// installed service.
			bool serviceStopped = (serviceManager.State == ServiceManager.States.Stopped || serviceManager.State == ServiceManager.States.NotInstalled);
			bool applicationStopped = (applicationController.State == ApplicationState.Stopped);

			// The in-process run and the Windows service are mutually exclusive. Each start/stop
			// pair is enabled only while the other side is stopped. While Starting or Stopping,
			// neither CanStart nor CanStop is true, so both buttons of that side are disabled.
			btnStart.Enabled = (applicationController.CanStart == true) && (serviceStopped == true);
			btnStop.Enabled = (applicationController.CanStop == true) && (serviceStopped == true);

			btnStartService.Enabled = (serviceManager.CanStart == true) && (applicationStopped == true);
			btnStopService.Enabled = (serviceManager.CanStop == true) && (applicationStopped == true);
			btnInstallService.Enabled = serviceManager.CanInstall;
			btnUninstallService.Enabled = (serviceManager.CanUninstall == true);

			// Settings can be changed only while nothing is running.
			btnSettings.Enabled = (applicationStopped == true) && (serviceStopped == true);

			// Once the service reports Started, an open log view is closed and the Log button
			// disabled.
			if (serviceManager.State == ServiceManager.States.Started && LogView.Visible == true)
			{
				LogView.Close();
				btnLog.Enabled = false;
			}
			else
			{
				btnLog.Enabled = true;
			}
		}

		/// <summary>
		/// Event handler for the Click event of the btnSettings ToolStripButton tool strip button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnSettings_Click(object sender, EventArgs e)
		{
			var form = new SettingsForm();
			form.ShowDialog(this);
		}

		private void btnLogNow_Click(object sender, EventArgs e)
		{
			// This is a relative path, so the file goes to the process current directory, which
			// ApplicationController.Start sets to the assembly folder. An existing file is
			// overwritten.
			System.IO.File.WriteAllText("LogNow.txt", "Log now");
		}
	}
}
