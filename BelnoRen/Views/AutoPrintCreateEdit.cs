/*
 * Provides a dialog for creating, editing or viewing one scheduled print or file export job. The
 * constructor fixes the mode and the job id. Load fills the combo boxes from the monitor, the
 * layout settings, the target enum and the installed printers, and for an existing job copies its
 * stored fields into the controls. Load runs with m_Initing true, so the change handlers ignore
 * these values; after that, user edits go through someControl_EditValueChanged, which sets
 * m_Changed and enables OK and Test. OK and Test both call DoApply, which validates the input,
 * checks the user's right, builds the job settings and passes them to
 * MonitorNodeHandler.SetPrintExportJob.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.TimeHandling;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.ModelViewController;
using Valreren.Translation;
using BelnoRen.Printing;
using BelnoRen.Settings;
using ValrerenTimeHandling;

namespace BelnoRen.Views
{
	/// <summary>
	/// View for creating new or editing existing print/export jobs.
	/// </summary>
	public class AutoPrintCreateEdit : MVCViewBase
	{
		/// <summary>
		/// Create or edit job
		/// </summary>
		private readonly bool m_EditVersion = false;

		/// <summary>
		/// No right to change anything
		/// </summary>
		private readonly bool m_ViewOnly = false;

		/// <summary>
		/// If specified uses this as job id. Else creates new job id.
		/// </summary>
		private readonly string m_ExistingJobId = string.Empty;

		/// <summary>
		/// Used by Load, BeforeCancel and Changed methods
		/// </summary>
		private bool m_Initing = true;

		/// <summary>
		/// Used by Load, BeforeCancel and Changed methods
		/// </summary>
		private bool m_Changed = false;

		/// <summary>
		/// Create/edit print/export job
		/// </summary>
		/// <param name="editVersion">Create or edit job with provided id</param>
		/// <param name="viewOnly">Right to nothing</param>
		/// <param name="existingJobId">If provided is used for creating new version of existing job with provided id </param>
		public AutoPrintCreateEdit(bool editVersion, bool viewOnly, string existingJobId)
		{
			// Controls are built in every mode. In design mode the constructor stops here, so the
			// mode fields keep their false and empty defaults.
			InitializeComponent();

			if (DesignMode)
				return;

			// Set data needed
			m_EditVersion = editVersion;
			m_ViewOnly = viewOnly;

			// An empty id is only accepted for a new job. Edit mode needs the id of the job to
			// load, so that combination throws. Create mode gets a fresh GUID string, which
			// DoApply later sends as the job id.
			if (string.IsNullOrEmpty(existingJobId))
			{
				if (editVersion)
					throw new ArgumentNullException("editVersion", "existingJobId null/empty while editVersion is true");
				m_ExistingJobId = Guid.NewGuid().ToString();
			}
			else
				m_ExistingJobId = existingJobId;
		}

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AutoPrintCreateEdit_Load(object sender, EventArgs e)
		{
			// Load also stops in design mode, so the designer never queries MonitorNodeHandler,
			// layout settings or installed printers.
			if (DesignMode)
				return;

			// The pattern is appended to the designer caption "Selected + ". If the resulting
			// caption holds a quoted part, DecideExtensionLabel later reads it back from this
			// text.
			optFileNameSelectedPlusAdd.Text += AutoPrintAdministrator.c_FileNameAdditionPattern;
			// The Automatic caption is replaced outright, not appended to.
			optFileNameAuto.Text = AutoPrintAdministrator.c_FileNameAutoPattern;

			// ----------------
			// Available data
			// ----------------

			// Container lists
			cmbContainerList.Properties.Items.Add(MonitorNodeHandler.ContainerAlarmSummaryDisplayName);
			cmbContainerList.Properties.Items.Add(MonitorNodeHandler.SystemAlarmSummaryDisplayName);

			// Layouts for the container summary page owner are fetched, or created if absent,
			// together with the extra layout names. Every layout except the one named
			// c_ContainerSummarydefault is listed after the two summary entries.
			var layoutSettings = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.ContainerSummaryPage], ContainerSummaryGrid.ExtraLayoutNames);

			foreach (var l in layoutSettings)
				if (!l.Name.Equals(BaseMonitor.c_ContainerSummarydefault))
					cmbContainerList.Properties.Items.Add(l.Name);

			// Print targets
			foreach (var t in Enum.GetNames(typeof(PrintExportTargets)))
				cmbTarget.Properties.Items.Add(t);

			// Printers
			foreach (string printer in PrinterSettings.InstalledPrinters)
				cmbPrinterSelect.Properties.Items.Add(printer);

			// ----------------
			// Formatting
			// ----------------
			dateEditStartTime.Properties.DisplayFormat.FormatType = FormatType.DateTime;
			// Display formats are set in every mode, so a view-only job still shows its dates and
			// times in the standard date and hours:minutes formats.
			dateEditStartTime.Properties.DisplayFormat.FormatString = DateTimeExtensions.GetStandardDateFormatString();
			timeEditStartTime.Properties.DisplayFormat.FormatType = FormatType.DateTime;
			timeEditStartTime.Properties.DisplayFormat.FormatString = DateTimeExtensions.GetStandardHoursMinutesFormatString();
			dateEditEndTime.Properties.DisplayFormat.FormatType = FormatType.DateTime;
			dateEditEndTime.Properties.DisplayFormat.FormatString = DateTimeExtensions.GetStandardDateFormatString();
			timeEditEndTime.Properties.DisplayFormat.FormatType = FormatType.DateTime;
			timeEditEndTime.Properties.DisplayFormat.FormatString = DateTimeExtensions.GetStandardHoursMinutesFormatString();

			// Masking
			if (!m_ViewOnly)
			{
				// Edit formats and masks are only set when input is allowed. In view-only mode the
				// same editors are disabled further down.
				dateEditStartTime.Properties.EditFormat.FormatType = FormatType.DateTime;
				dateEditStartTime.Properties.EditFormat.FormatString = DateTimeExtensions.GetStandardDateFormatString();
				dateEditStartTime.Properties.EditMask = DateTimeExtensions.GetStandardDateFormatString();
				timeEditStartTime.Properties.EditFormat.FormatType = FormatType.DateTime;
				timeEditStartTime.Properties.EditFormat.FormatString = DateTimeExtensions.GetStandardHoursMinutesFormatString();
				timeEditStartTime.Properties.EditMask = DateTimeExtensions.GetStandardHoursMinutesFormatString();

				dateEditEndTime.Properties.EditFormat.FormatType = FormatType.DateTime;
				dateEditEndTime.Properties.EditFormat.FormatString = DateTimeExtensions.GetStandardDateFormatString();
				dateEditEndTime.Properties.EditMask = DateTimeExtensions.GetStandardDateFormatString();
				timeEditEndTime.Properties.EditFormat.FormatType = FormatType.DateTime;
				timeEditEndTime.Properties.EditFormat.FormatString = DateTimeExtensions.GetStandardHoursMinutesFormatString();
				timeEditEndTime.Properties.EditMask = DateTimeExtensions.GetStandardHoursMinutesFormatString();
			}

			// Edit and view-only modes both read the stored job. Every control is set while
			// m_Initing is still true, so no change handler marks the form changed or writes its
			// defaults over these values.
			if (m_EditVersion || m_ViewOnly)
			{
				// Get job to edit/inspect
				var j = MonitorNodeHandler.GetPrintExportJob(m_ExistingJobId);

				txtJobTitle.Text = j.JobTitle;
				cmbContainerList.SelectedItem = j.ContainerListName;
				cmbTarget.SelectedItem = j.PrintExportTarget.ToString();
				// cmbTarget_EditValueChanged returns at once during init. The printer and file
				// panels and the paper group are therefore sorted out here, directly from the
				// loaded target.
				DecideDestinationPanelsVisibility();
				DecidePaperOrientationVisibility();
				// A stored naming method outside the three known values stops loading with
				// ArgumentOutOfRangeException.
				switch (j.FileNamingMethod)
				{
					case FileNamingMethods.SelectedFixedName:
						optFileNameFixed.Checked = true;
						break;

					case FileNamingMethods.SelectedPlusAdditions:
						optFileNameSelectedPlusAdd.Checked = true;
						break;

					case FileNamingMethods.Automatic:
						optFileNameAuto.Checked = true;
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
				cmbPrinterSelect.SelectedItem = j.PrinterName;
				txtDestinationFolder.Text = j.FolderPath;
				txtFileName.Text = j.FileName;
				if (j.Landscape)
					optLandscape.Checked = true;
				else
					optPortrait.Checked = true;
				// The date and time editors each receive the full TimeOfFirst. Later code takes
				// only the date from the first and only hours and minutes from the second.
				dateEditStartTime.DateTime = j.TimeOfFirst;
				timeEditStartTime.Time = j.TimeOfFirst;
				optLMT.Checked = j.UseLmt;
				optUTC.Checked = !j.UseLmt;
				// A once job leaves the end and interval editors as they were. The end time is
				// only filled for a recurring limited job.
				if (j.IsOnlyOnce)
					optOnce.Checked = true;
				else
				{
					if (j.IsLimited)
					{
						optRecurringLimited.Checked = true;
						dateEditEndTime.DateTime = j.TimeOfLast;
						timeEditEndTime.Time = j.TimeOfLast;
					}
					else
						optRecurringUnlimited.Checked = true;

					// The interval is split back into the two spin editors. For 26 hours 30
					// minutes, TotalHours is 26.5, which is cast to 26, and Minutes gives 30, so
					// whole days are carried as hours.
					spinEditIntervalHours.Value = (int) j.Interval.TotalHours;
					spinEditIntervalMinutes.Value = j.Interval.Minutes;
				}

				// View-only mode swaps the "Select..." prompts for plain captions, disables the
				// inputs and hides OK, Browse and Test, so only Close remains.
				if (m_ViewOnly)
				{
					// View version
					Text = Translator.Translate("Show print/export job");

					lblJobTitle.Text = Translator.Translate("Job title:");
					txtJobTitle.Enabled = false;

					lblContainerList.Text = Translator.Translate("Container List:");
					cmbContainerList.Enabled = false;

					lblTarget.Text = Translator.Translate("Job target type:");
					cmbTarget.Enabled = false;

					lblDestinationFolder.Text = Translator.Translate("File folder:");

					lblSelectPrinter.Text = Translator.Translate("Printer:");
					cmbPrinterSelect.Enabled = false;

					grpFileNaming.Text = Translator.Translate("File naming method");
					lblSelectFileName.Text = Translator.Translate("File name");
					txtFileName.Enabled = false;

					grpTimingType.Text = Translator.Translate("Selected timing type");
					optOnce.Enabled = false;
					optRecurringLimited.Enabled = false;
					optRecurringUnlimited.Enabled = false;

					lblStartTime.Text = Translator.Translate("Job start date:");
					dateEditStartTime.Enabled = false;
					timeEditStartTime.Enabled = false;

					lblEndTime.Text = Translator.Translate("Job end date:");
					dateEditEndTime.Enabled = false;
					timeEditEndTime.Enabled = false;

					lblTimeInterval.Text = Translator.Translate("Time interval");
					spinEditIntervalHours.Enabled = false;
					spinEditIntervalMinutes.Enabled = false;

					butCancel.Text = Translator.Translate("Close");
					butOK.Visible = false;
					butBrowse.Visible = false;
					butTest.Visible = false;
				}
				else
				{
					// Edit version
					Text = Translator.Translate("Edit print/export job");
					// Test and Browse start disabled in the designer. A stored job already has a
					// target, so both are enabled straight away.
					butTest.Enabled = true;
					butBrowse.Enabled = true;
				}
			}
			else
			{
				// New version
				optLMT.Checked = true;
				// A new job starts with LMT and landscape chosen but with no target and no timing
				// type, so ValidateUserInputs asks for both until the user picks them.
				optLandscape.Checked = true;
				txtJobTitle.Select();
			}

			// From here on the change handlers react. Anything set before this point counts as
			// unchanged.
			m_Initing = false;
		}

		/// <summary>
		/// Initialized
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Initialized(object sender, EventArgs e)
		{
			// This control doesn't react to created cache data changes
		}

		/// <summary>
		/// Data of interest changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
		{
			// Not needed for this view
		}

		/// <summary>
		/// Test now
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butTest_Click(object sender, EventArgs e)
		{
			// A successful test shows a confirmation but leaves m_Changed as it was, so closing
			// afterwards still asks about unsaved edits.
			if (DoApply(true))
				MessageBox.Show(Translator.Translate("Your print/export job test has completed OK"), Translator.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Clicking Ok/Apply button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butOK_Click(object sender, EventArgs e)
		{
			// The form closes only when the job was stored. DoApply clears m_Changed on that path,
			// so FormClosing does not ask for confirmation.
			if (DoApply(false))
				Close();
		}

		/// <summary>
		/// Normal apply or test print/export
		/// </summary>
		/// <param name="testNow"></param>
		/// <returns></returns>
		private bool DoApply(bool testNow)
		{
			// Validation runs before the permission check. Each failing check has already shown
			// its own message, so the caller just stops.
			if (!ValidateUserInputs())
				return false;

			// The current user must be allowed the RcUserActionIDs.UserActionSettingGridLayout
			// action. butOK is passed along with the query.
			if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.UserActionSettingGridLayout, butOK))
				return false;

			// Create job set-up data
			var jobChange = JobChangeType.Create;
			// A test is always sent as Create with the same job id, even in edit mode. Only a real
			// apply of an edited job is sent as Edit.
			if(m_EditVersion && !testNow)
				jobChange = JobChangeType.Edit;
			
			// cmbTarget holds the PrintExportTargets names added in Load, and validation has
			// confirmed a selection, so the edit text parses back to the enum.
			var printExportTarget = (PrintExportTargets)Enum.Parse(typeof(PrintExportTargets), cmbTarget.EditValue.ToString());

			// For a test the times stay at DateTime.MinValue and DateTime.MaxValue, and the
			// entered schedule is not used. Only a real apply builds the times.
			DateTime timeFirstToUse = DateTime.MinValue;
			DateTime timeLastToUse = DateTime.MaxValue;

			if (!testNow)
			{
				// The date comes from the date editor and the hour and minute from the time
				// editor, with seconds set to zero: a date D and a time of 14:35:50 give D at
				// 14:35:00. A once job ends at its start, and recurring unlimited keeps
				// DateTime.MaxValue as its end.
				timeFirstToUse = new DateTime(dateEditStartTime.DateTime.Year, dateEditStartTime.DateTime.Month, dateEditStartTime.DateTime.Day, timeEditStartTime.Time.Hour, timeEditStartTime.Time.Minute, 0);
				if (optOnce.Checked)
					timeLastToUse = timeFirstToUse;
				else if (optRecurringLimited.Checked)
					timeLastToUse = new DateTime(dateEditEndTime.DateTime.Year, dateEditEndTime.DateTime.Month, dateEditEndTime.DateTime.Day, timeEditEndTime.Time.Hour, timeEditEndTime.Time.Minute, 0);
			}

			// Fixed name is the fallback when neither other option is checked. For a file target
			// validation has already required a choice; for a printer target the value is simply
			// passed along.
			var fileNamingMethod = FileNamingMethods.SelectedFixedName;
			if (optFileNameSelectedPlusAdd.Checked)
				fileNamingMethod = FileNamingMethods.SelectedPlusAdditions;
			else if(optFileNameAuto.Checked)
				fileNamingMethod = FileNamingMethods.Automatic;

			// For a printer target validation has required a printer. For file targets the name
			// stays empty when none was picked.
			string printerName = string.Empty;
			if (cmbPrinterSelect.EditValue != null)
				printerName = cmbPrinterSelect.EditValue.ToString();

			// The interval is built from whole hours and minutes, so 2 and 15 give 2:15:00. It is
			// sent for every timing type, including once jobs, whose spin editors are disabled.
			TimeSpan timeInterval = new TimeSpan((int) spinEditIntervalHours.Value, (int) spinEditIntervalMinutes.Value, 0);

			HeaderAndFooterPrinter.PrintExportResult result =
				MonitorNodeHandler.SetPrintExportJob(jobChange, m_ExistingJobId, txtJobTitle.Text,
				                               cmbContainerList.EditValue.ToString(), printExportTarget,
				                               printerName,
			                                   fileNamingMethod, txtDestinationFolder.Text, txtFileName.Text, optLandscape.Checked,
				                               timeFirstToUse, timeLastToUse, timeInterval, optLMT.Checked);

			// Success clears m_Changed only for a real apply. Every other result, listed or not,
			// falls into one branch that returns false.
			switch (result)
			{
				case HeaderAndFooterPrinter.PrintExportResult.Success:
					if(!testNow)
						m_Changed = false;
					return true;

				case HeaderAndFooterPrinter.PrintExportResult.OtherError:
				case HeaderAndFooterPrinter.PrintExportResult.PrinterNotAvailable:
				case HeaderAndFooterPrinter.PrintExportResult.FileNotWriteable:
				case HeaderAndFooterPrinter.PrintExportResult.FolderNotFound:
				case HeaderAndFooterPrinter.PrintExportResult.FolderNotWriteable:
				case HeaderAndFooterPrinter.PrintExportResult.DriveNotFound:
				case HeaderAndFooterPrinter.PrintExportResult.ContainerListNotFound:
				default:
					// Only a test names the specific reason. A real apply shows one general error
					// message.
					if (testNow)
					{
						// Clarify to user
						string msg = string.Empty;

						switch (result)
						{
							case HeaderAndFooterPrinter.PrintExportResult.OtherError:
								msg = Translator.Translate("Print/export resulted in error");
								break;

							case HeaderAndFooterPrinter.PrintExportResult.PrinterNotAvailable:
								msg = Translator.Translate("The selected printer is not available");
								break;

							case HeaderAndFooterPrinter.PrintExportResult.FileNotWriteable:
								msg = Translator.Translate("The selected file is read-only or similar");
								break;

							case HeaderAndFooterPrinter.PrintExportResult.FolderNotFound:
								msg = Translator.Translate("The selected destination folder was not found");
								break;

							case HeaderAndFooterPrinter.PrintExportResult.FolderNotWriteable:
								msg = Translator.Translate("File could not be written to selected folder");
								break;

							case HeaderAndFooterPrinter.PrintExportResult.DriveNotFound:
								msg = Translator.Translate("The selected destination drive was not found");
								break;

							case HeaderAndFooterPrinter.PrintExportResult.ContainerListNotFound:
								msg = Translator.Translate("The selected container list version was not found");
								break;

							// A result not named in the cases above reaches this default and
							// throws ArgumentOutOfRangeException instead of showing a message.
							default:
								throw new ArgumentOutOfRangeException();
						}
						MessageBox.Show(msg, Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
						MessageBox.Show(Translator.Translate("Error when setting up print job"), Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
			}
		}

		/// <summary>
		/// Make sure user entered sensible values
		/// </summary>
		/// <returns></returns>
		private bool ValidateUserInputs()
		{
			// Job title
			if (txtJobTitle.Text.Trim().Length < 4)
			{
				// Checks run top to bottom and stop at the first failure, each showing one
				// warning. The title is trimmed before counting, so a title with three visible
				// characters and surrounding spaces fails.
				MessageBox.Show(Translator.Translate("Please select a significant job title, 4 characters minimum"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// The container list and the target each need a non-null edit value and a selected
			// item; an index of -1 fails.
			if (cmbContainerList.EditValue == null || cmbContainerList.SelectedIndex == -1)
			{
				MessageBox.Show(Translator.Translate("Please select a container list"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (cmbTarget.EditValue == null || cmbTarget.SelectedIndex == -1)
			{
				MessageBox.Show(Translator.Translate("Please select a job target type"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Destination settings
			if (cmbTarget.EditValue.ToString().Equals(PrintExportTargets.Printer.ToString()))
			{
				// Printer
				if (cmbPrinterSelect.EditValue == null || cmbPrinterSelect.SelectedIndex == -1)
				{
					// A printer target only needs a printer. Every other target needs a naming
					// method, a folder chosen with Browse, and a file name unless naming is
					// automatic.
					MessageBox.Show(Translator.Translate("Please select a printer"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else
			{
				// Filename
				if (!optFileNameFixed.Checked && !optFileNameSelectedPlusAdd.Checked && !optFileNameAuto.Checked)
				{
					MessageBox.Show(Translator.Translate("Please select a file naming method"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// Folder
				if (txtDestinationFolder.Text.Trim().Equals(string.Empty))
				{
					// The folder box is disabled for typing and is filled only by the Browse
					// dialog, so the message points the user there.
					MessageBox.Show(Translator.Translate("Please click Browse to select a file folder"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				if (!optFileNameAuto.Checked)
					if(txtFileName.Text.Trim().Equals(string.Empty))
					{
						MessageBox.Show(Translator.Translate("Please select a file name"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
			}
			
			// Timing ok?
			if(!optOnce.Checked && !optRecurringLimited.Checked&&!optRecurringUnlimited.Checked)
			{
				MessageBox.Show(Translator.Translate("Please select a timing type"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// The stored job is fetched on every validation, but its fields are read only in edit
			// mode. Each check below tests !m_EditVersion first, which short-circuits for a new
			// job.
			var job = MonitorNodeHandler.GetPrintExportJob(m_ExistingJobId);
			// New time okay?
			DateTime newStartTime = new DateTime(dateEditStartTime.DateTime.Year, dateEditStartTime.DateTime.Month,
			                                     dateEditStartTime.DateTime.Day,
			                                     timeEditStartTime.Time.Hour, timeEditStartTime.Time.Minute, 0);
			// An edited job may keep a start time that has already passed. A new job, or a changed
			// start, must lie after the current time in the clock chosen by LMT/UTC. With LMT and
			// a current time of 10:00:20, an entry of 10:00 fails and 10:01 passes.
			if (!m_EditVersion || newStartTime != job.TimeOfFirst)
			{
				bool timeIsOk;
				if (optLMT.Checked)
					timeIsOk = newStartTime > ValrerenTime.Now;
				else
					timeIsOk = newStartTime > ValrerenTime.UtcNow;

				if (!timeIsOk)
				{
					MessageBox.Show(Translator.Translate("Please select a start time in the future"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			if (optRecurringLimited.Checked)
			{
				var newEndTime = new DateTime(dateEditEndTime.DateTime.Year, dateEditEndTime.DateTime.Month, dateEditEndTime.DateTime.Day, timeEditEndTime.Time.Hour, timeEditEndTime.Time.Minute, 0);
				bool timeIsOk = newEndTime > newStartTime;
				// An unchanged end of an edited job is accepted if it is still after the start.
				// Otherwise the end must be after both the start and the current time. With a
				// start of 09:00 and an end of 08:00 the check fails even when the end is
				// unchanged, and an end in the past shows the same message.
				if (!m_EditVersion || newEndTime != job.TimeOfLast || !timeIsOk)
				{
					// Must be explicitly OK
					if (timeIsOk)
					{
						if (optLMT.Checked)
							timeIsOk = newEndTime > ValrerenTime.Now;
						else
							timeIsOk = newEndTime > ValrerenTime.UtcNow;
					}

					if (!timeIsOk)
					{
						MessageBox.Show(Translator.Translate("Please select an end time later than the start time"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Close
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butCancel_Click(object sender, EventArgs e)
		{
			// Close form
			Close();
		}

		/// <summary>
		/// Form closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AutoPrintCreateEdit_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Discard changes?
			if (m_Changed)
				if (MessageBox.Show(Translator.Translate("Are you sure you want to discard your changes?"), Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					e.Cancel = true;
		}

		/// <summary>
		/// Toggle visibility
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void optOnce_CheckedChanged(object sender, EventArgs e)
		{
			// Checking one timing option also raises the event on the option that loses its check,
			// so each handler acts only for the option now checked. During Load the handlers do
			// nothing, which keeps the loaded values.
			if (m_Initing)
				return;

			if (optOnce.Checked)
			{
				dateEditStartTime.Enabled = true;
				timeEditStartTime.Enabled = true;
				// The default start is one minute after the current time in the selected clock, so
				// it passes the future-start check if accepted within that minute. It is only
				// written into empty editors, so a value already entered is kept.
				DateTime now = ValrerenTime.UtcNow;
				if (optLMT.Checked)
					now = ValrerenTime.Now;
				now = now.AddMinutes(1);
				if (dateEditStartTime.EditValue == null)
					dateEditStartTime.DateTime = now;
				if (timeEditStartTime.EditValue == null)
					timeEditStartTime.Time = now;
				// A once job ends at its start and does not repeat, so the end and interval
				// editors are disabled.
				dateEditEndTime.Enabled = false;
				timeEditEndTime.Enabled = false;
				spinEditIntervalHours.Enabled = false;
				spinEditIntervalMinutes.Enabled = false;
				optLMT.Enabled = true;
				optUTC.Enabled = true;
			}
		}

		/// <summary>
		/// Toggle visibility
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void optRecurringLimited_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (optRecurringLimited.Checked)
			{
				// As for a once job, the start gets its one-minute default only where it is empty.
				dateEditStartTime.Enabled = true;
				timeEditStartTime.Enabled = true;
				DateTime now = ValrerenTime.UtcNow;
				if (optLMT.Checked)
					now = ValrerenTime.Now;
				now = now.AddMinutes(1);
				if (dateEditStartTime.EditValue == null)
					dateEditStartTime.DateTime = now;
				if (timeEditStartTime.EditValue == null)
					timeEditStartTime.Time = now;
				dateEditEndTime.Enabled = true;
				timeEditEndTime.Enabled = true;
				// The default end is fourteen days after the default start, so it lies fourteen
				// days and one minute after the current time.
				now = now.AddDays(14);
				if (dateEditEndTime.EditValue == null)
					dateEditEndTime.DateTime = now;
				if (timeEditEndTime.EditValue == null)
					timeEditEndTime.Time = now;
				spinEditIntervalHours.Enabled = true;
				spinEditIntervalMinutes.Enabled = true;
				// Only an interval of zero hours and zero minutes is replaced, with 24 hours. An
				// interval entered earlier survives a switch between timing types.
				if (spinEditIntervalHours.Value == 0 && spinEditIntervalMinutes.Value == 0)
					spinEditIntervalHours.Value = 24;
				optLMT.Enabled = true;
				optUTC.Enabled = true;
			}
		}

		/// <summary>
		/// Toggle visibility
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void optRecurringUnlimited_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (optRecurringUnlimited.Checked)
			{
				dateEditStartTime.Enabled = true;
				timeEditStartTime.Enabled = true;
				DateTime now = ValrerenTime.UtcNow;
				if (optLMT.Checked)
					now = ValrerenTime.Now;
				now = now.AddMinutes(1);
				if (dateEditStartTime.EditValue == null)
					dateEditStartTime.DateTime = now;
				if (timeEditStartTime.EditValue == null)
					timeEditStartTime.Time = now;
				// An unlimited job repeats without an end, so only the end editors are disabled
				// and the interval stays editable.
				dateEditEndTime.Enabled = false;
				timeEditEndTime.Enabled = false;
				spinEditIntervalHours.Enabled = true;
				spinEditIntervalMinutes.Enabled = true;
				if (spinEditIntervalHours.Value == 0 && spinEditIntervalMinutes.Value == 0)
					spinEditIntervalHours.Value = 24;
				optLMT.Enabled = true;
				optUTC.Enabled = true;
			}
		}

		/// <summary>
		/// Select destination folder/drive
		/// </summary>
		private void DoSelectDestination()
		{
			// Nothing happens without a target, or for the printer target, which has no folder.
			if (cmbTarget.EditValue == null)
				return;

			if (cmbTarget.EditValue.ToString().Equals(PrintExportTargets.Printer.ToString()))
			{
				// Printer
				return;
			}

			folderBrowserDialog1.Description = @"Beskrivelse";

			bool selected = false;

			// The dialog reopens until a non-blank folder is chosen. Cancel leaves the method
			// without changing the folder.
			do
			{
				if (folderBrowserDialog1.ShowDialog(this) != DialogResult.OK)
					return;
				if (!folderBrowserDialog1.SelectedPath.Trim().Equals(string.Empty))
				{
					// The folder box is disabled in the designer so it cannot be typed into. It is
					// enabled only for the assignment. The text change still raises
					// someControl_EditValueChanged, which marks the form changed.
					txtDestinationFolder.Enabled = true;
					txtDestinationFolder.Text = folderBrowserDialog1.SelectedPath;
					txtDestinationFolder.Enabled = false;
					selected = true;
				}
				else
					MessageBox.Show(Translator.Translate("Please select a folder path"), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} while (!selected);
		}

		/// <summary>
		/// Browse for destination
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butBrowse_Click(object sender, EventArgs e)
		{
			DoSelectDestination();
		}

		private void cmbTarget_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Avoid running with 0 in both
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void spinEditIntervalHours_EditValueChanged(object sender, EventArgs e)
		{
			// If hours are cleared while minutes are 0, minutes become 1, giving 0 h 1 min.
			// Setting the other spin editor fires that editor's handler, which marks the change
			// again but stops there because the values are no longer both zero.
			if (m_Initing)
				return;

			someControl_EditValueChanged(sender, e);

			if ((int)(decimal)spinEditIntervalMinutes.EditValue == 0 && (int)(decimal)spinEditIntervalHours.EditValue == 0)
				spinEditIntervalMinutes.EditValue = 1m;
		}

		/// <summary>
		/// Avoid running with 0 in both
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void spinEditIntervalMinutes_EditValueChanged(object sender, EventArgs e)
		{
			// Mirror of the hours handler. If minutes are cleared while hours are 0, hours become
			// 1, giving 1 h 0 min, so the field not being edited is the one adjusted.
			if (m_Initing)
				return;

			someControl_EditValueChanged(sender, e);

			if ((int)(decimal)spinEditIntervalMinutes.EditValue == 0 && (int)(decimal)spinEditIntervalHours.EditValue == 0)
				spinEditIntervalHours.EditValue = 1m;
		}

		/// <summary>
		/// Deactivate correct panels
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbTarget_EditValueChanged(object sender, EventArgs e)
		{
			// During Load the target is set by code, and Load sorts out the panels itself.
			if (m_Initing)
				return;

			if (cmbTarget.EditValue == null)
				return;

			someControl_EditValueChanged(sender, e);
			DecideDestinationPanelsVisibility();
			DecidePaperOrientationVisibility();

			// A switch to a file target checks fixed naming if no method is chosen yet. That check
			// fires optFileNameFixed_CheckedChanged, which shows the file name fields; the
			// extension label is then refreshed.
			if (!cmbTarget.EditValue.ToString().Equals(PrintExportTargets.Printer.ToString()))
			{
				if (!optFileNameFixed.Checked && !optFileNameSelectedPlusAdd.Checked && !optFileNameAuto.Checked)
					optFileNameFixed.Checked = true;
				DecideExtensionLabel();
			}
			
			// For a new job, Browse stays disabled until a target is first chosen.
			butBrowse.Enabled = true;
		}

		/// <summary>
		/// Just what it sounds
		/// </summary>
		private void DecideDestinationPanelsVisibility()
		{
			// Parses the current target text. Callers make sure cmbTarget has a value first,
			// because a null EditValue would throw here.
			var printExportTarget = (PrintExportTargets)Enum.Parse(typeof(PrintExportTargets), cmbTarget.EditValue.ToString());
			// The printer panel and the file panel sit at the same position on the form, and
			// exactly one of them is shown.
			pnlPrinter.Visible = printExportTarget == PrintExportTargets.Printer;
			pnlFile.Visible = printExportTarget != PrintExportTargets.Printer;
		}

		/// <summary>
		/// Just what it sounds
		/// </summary>
		private void DecidePaperOrientationVisibility()
		{
			var printExportTarget = (PrintExportTargets)Enum.Parse(typeof(PrintExportTargets), cmbTarget.EditValue.ToString());
			// Orientation is offered only for the printer and Pdf targets. Other targets hide the
			// group but keep the chosen option, which DoApply still sends.
			grpPaper.Visible = printExportTarget == PrintExportTargets.Printer || printExportTarget == PrintExportTargets.Pdf;
		}

		/// <summary>
		/// Show the file name extension
		/// </summary>
		private void DecideExtensionLabel()
		{
			if (cmbTarget.EditValue == null)
				return;

			// No label is shown until a naming method is chosen.
			if (!optFileNameFixed.Checked && !optFileNameSelectedPlusAdd.Checked && !optFileNameAuto.Checked)
				return;

			var printExportTarget = (PrintExportTargets)Enum.Parse(typeof(PrintExportTargets), cmbTarget.EditValue.ToString());

			var extension = string.Empty;
			if (optFileNameSelectedPlusAdd.Checked)
			{
				// Find extension in "(c) for 'X')
				int start = optFileNameSelectedPlusAdd.Text.IndexOf("'");
				int end = optFileNameSelectedPlusAdd.Text.IndexOf("'", start + 1);
				if(start>0 && end >0)
					extension = optFileNameSelectedPlusAdd.Text.Substring(start + 1, end - start - 1);
			}
			extension = extension + "." + printExportTarget.ToString();
			lblExtension.Text = extension;
		}

		/// <summary>
		/// Mark as changed and enable OK button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void someControl_EditValueChanged(object sender, EventArgs e)
		{
			// Most editors share this handler. Any user edit after Load renames Close to Cancel,
			// enables OK and Test, and sets m_Changed for FormClosing. Only a successful real
			// apply resets the flag.
			if (m_Initing)
				return;

			butCancel.Text = Translator.Translate("Cancel");
			butOK.Enabled = true;
			butTest.Enabled = true;
			m_Changed = true;
		}

		/// <summary>
		/// Convert entered times to LMT and enable OK button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void optLMT_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			// Switching clocks unchecks one option and checks the other. Acting only on the option
			// becoming checked makes the conversion run once.
			if(!optLMT.Checked)
				return;

			someControl_EditValueChanged(sender, e);
			
			DateTime newTime;
			
			// Both start editors must hold a value. The combined time, with seconds zeroed, goes
			// through ValrerenTime.CalculateLmt and is written back to both editors.
			if (dateEditStartTime.EditValue != null && timeEditStartTime.EditValue != null)
			{
				newTime = new DateTime(dateEditStartTime.DateTime.Year, dateEditStartTime.DateTime.Month,
				                       dateEditStartTime.DateTime.Day,
				                       timeEditStartTime.Time.Hour, timeEditStartTime.Time.Minute, 0);
				newTime = ValrerenTime.CalculateLmt(newTime);
				dateEditStartTime.DateTime = newTime;
				timeEditStartTime.Time = newTime;
			}

			// The end is converted only for recurring limited jobs, the one timing type whose end
			// editors are in use.
			if (optRecurringLimited.Checked)
			{
				if (dateEditEndTime.EditValue != null && timeEditEndTime.EditValue != null)
				{
					newTime = new DateTime(dateEditEndTime.DateTime.Year, dateEditEndTime.DateTime.Month,
										   dateEditEndTime.DateTime.Day,
										   timeEditEndTime.Time.Hour, timeEditEndTime.Time.Minute, 0);
					newTime = ValrerenTime.CalculateLmt(newTime);
					dateEditEndTime.DateTime = newTime;
					timeEditEndTime.Time = newTime;
				}
			}
		}

		/// <summary>
		/// Convert entered times to UTC and enable OK button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void optUTC_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if(!optUTC.Checked)
				return;

			// UTC counterpart of optLMT_CheckedChanged. The start and, for limited jobs, the end
			// go through ValrerenTime.CalculateUtc.
			someControl_EditValueChanged(sender, e);

			DateTime newTime;

			if (dateEditStartTime.EditValue != null && timeEditStartTime.EditValue != null)
			{
				newTime = new DateTime(dateEditStartTime.DateTime.Year, dateEditStartTime.DateTime.Month,
									   dateEditStartTime.DateTime.Day,
									   timeEditStartTime.Time.Hour, timeEditStartTime.Time.Minute, 0);
				newTime = ValrerenTime.CalculateUtc(newTime);
				dateEditStartTime.DateTime = newTime;
				timeEditStartTime.Time = newTime;
			}

			if (optRecurringLimited.Checked)
			{
				if (dateEditEndTime.EditValue != null && timeEditEndTime.EditValue != null)
				{
					newTime = new DateTime(dateEditEndTime.DateTime.Year, dateEditEndTime.DateTime.Month,
										   dateEditEndTime.DateTime.Day,
										   timeEditEndTime.Time.Hour, timeEditEndTime.Time.Minute, 0);
					newTime = ValrerenTime.CalculateUtc(newTime);
					dateEditEndTime.DateTime = newTime;
					timeEditEndTime.Time = newTime;
				}
			}
		}

		private void optFileNameFixed_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (!optFileNameFixed.Checked)
				return;

			someControl_EditValueChanged(sender, e);
			// Fixed and selected-plus naming both need a file name from the user, so the name
			// fields are shown and the extension label is refreshed.
			ToggleFileNamingVisibility(true);
			DecideExtensionLabel();
		}

		private void optFileNameSelectedPlusAdd_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (!optFileNameSelectedPlusAdd.Checked)
				return;

			someControl_EditValueChanged(sender, e);
			ToggleFileNamingVisibility(true);
			DecideExtensionLabel();
		}
		
		private void optFileNameAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (!optFileNameAuto.Checked)
				return;

			someControl_EditValueChanged(sender, e);
			// Automatic naming needs no file name, so the name box and extension label are hidden;
			// the label keeps its last text.
			ToggleFileNamingVisibility(false);
		}

		/// <summary>
		/// Show fileName and extension fields if true
		/// </summary>
		/// <param name="visible"></param>
		private void ToggleFileNamingVisibility(bool visible)
		{
			// Only the file name label, the box and the extension label are toggled. The folder
			// controls stay visible.
			lblSelectFileName.Visible = visible;
			txtFileName.Visible = visible;
			lblExtension.Visible = visible;
		}

		private void cmbPrinterSelect_EditValueChanged(object sender, EventArgs e)
		{
			// This handler has no m_Initing check of its own, but someControl_EditValueChanged has
			// one, so setting the printer in Load marks nothing.
			someControl_EditValueChanged(sender, e);
		}

		private void optPortrait_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (!optPortrait.Checked)
				return;

			// Only the option that becomes checked reports the change, so a switch between
			// Portrait and Landscape marks the form once.
			someControl_EditValueChanged(sender, e);
		}

		private void optLandscape_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initing)
				return;

			if (!optLandscape.Checked)
				return;

			someControl_EditValueChanged(sender, e);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Holds designer components and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;
		private DevExpress.XtraEditors.TextEdit txtJobTitle;
		private DevExpress.XtraEditors.LabelControl lblJobTitle;
		private DevExpress.XtraEditors.LabelControl lblContainerList;
		private DevExpress.XtraEditors.LabelControl lblTarget;
		private DevExpress.XtraEditors.LabelControl lblStartTime;
		private DevExpress.XtraEditors.LabelControl lblEndTime;
		private DevExpress.XtraEditors.LabelControl lblTimeInterval;
		private DevExpress.XtraEditors.LabelControl lblDestinationFolder;
		private DevExpress.XtraEditors.ComboBoxEdit cmbContainerList;
		private DevExpress.XtraEditors.ComboBoxEdit cmbTarget;
		private DevExpress.XtraEditors.TextEdit txtDestinationFolder;
		private System.Windows.Forms.Button butBrowse;
		private DevExpress.XtraEditors.LabelControl lblStartTime2;
		/// <summary>
		/// The time editor supplies only hours and minutes, and its date part is not used. The date
		/// editor beside it supplies year, month and day.
		/// </summary>
		private DevExpress.XtraEditors.TimeEdit timeEditStartTime;
		private DevExpress.XtraEditors.DateEdit dateEditStartTime;
		private DevExpress.XtraEditors.LabelControl lblEndTime2;
		private DevExpress.XtraEditors.TimeEdit timeEditEndTime;
		private DevExpress.XtraEditors.DateEdit dateEditEndTime;
		private DevExpress.XtraEditors.LabelControl lblIntervalUnit;
		private System.Windows.Forms.GroupBox grpTimingType;
		private DevExpress.XtraEditors.CheckEdit optRecurringLimited;
		private DevExpress.XtraEditors.CheckEdit optOnce;
		private DevExpress.XtraEditors.CheckEdit optRecurringUnlimited;
		private System.Windows.Forms.GroupBox groupBox1;
		private DevExpress.XtraEditors.CheckEdit optUTC;
		private DevExpress.XtraEditors.CheckEdit optLMT;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// The designer limits hours to 0–168 and minutes to 0–59, with minutes stepping by 5. Both
		/// start at zero until a recurring timing type sets 24 hours.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEditIntervalHours;
		private DevExpress.XtraEditors.SpinEdit spinEditIntervalMinutes;
		private DevExpress.XtraEditors.LabelControl lblIntervalUnit2;
		/// <summary>
		/// DoSelectDestination reopens this dialog until a non-blank folder is chosen or the dialog
		/// is cancelled.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private DevExpress.XtraEditors.ComboBoxEdit cmbPrinterSelect;
		private DevExpress.XtraEditors.LabelControl lblSelectPrinter;
		private System.Windows.Forms.GroupBox grpFileNaming;
		private DevExpress.XtraEditors.CheckEdit optFileNameAuto;
		private DevExpress.XtraEditors.CheckEdit optFileNameSelectedPlusAdd;
		private DevExpress.XtraEditors.CheckEdit optFileNameFixed;
		private DevExpress.XtraEditors.TextEdit txtFileName;
		private DevExpress.XtraEditors.LabelControl lblSelectFileName;
		private DevExpress.XtraEditors.LabelControl lblExtension;
		private System.Windows.Forms.Panel pnlPrinter;
		private System.Windows.Forms.Panel pnlFile;
		private System.Windows.Forms.GroupBox grpPaper;
		private DevExpress.XtraEditors.CheckEdit optLandscape;
		private DevExpress.XtraEditors.CheckEdit optPortrait;
		private System.Windows.Forms.Button butTest;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The components container exists only when the designer created one, so it is checked
			// before disposing.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires their events. OK, Browse and Test start
		/// disabled, and the printer panel, file panel and paper group start hidden until a target
		/// is chosen. Option buttons act as radio groups through RadioGroupIndex inside each group
		/// box. LMT starts checked, and the Cancel button is the form's CancelButton with
		/// DialogResult Cancel, so Escape goes through the same closing check.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoPrintCreateEdit));
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.txtJobTitle = new DevExpress.XtraEditors.TextEdit();
			this.lblJobTitle = new DevExpress.XtraEditors.LabelControl();
			this.lblContainerList = new DevExpress.XtraEditors.LabelControl();
			this.lblTarget = new DevExpress.XtraEditors.LabelControl();
			this.lblStartTime = new DevExpress.XtraEditors.LabelControl();
			this.lblEndTime = new DevExpress.XtraEditors.LabelControl();
			this.lblTimeInterval = new DevExpress.XtraEditors.LabelControl();
			this.lblDestinationFolder = new DevExpress.XtraEditors.LabelControl();
			this.cmbContainerList = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbTarget = new DevExpress.XtraEditors.ComboBoxEdit();
			this.txtDestinationFolder = new DevExpress.XtraEditors.TextEdit();
			this.butBrowse = new System.Windows.Forms.Button();
			this.lblStartTime2 = new DevExpress.XtraEditors.LabelControl();
			this.timeEditStartTime = new DevExpress.XtraEditors.TimeEdit();
			this.dateEditStartTime = new DevExpress.XtraEditors.DateEdit();
			this.lblEndTime2 = new DevExpress.XtraEditors.LabelControl();
			this.timeEditEndTime = new DevExpress.XtraEditors.TimeEdit();
			this.dateEditEndTime = new DevExpress.XtraEditors.DateEdit();
			this.lblIntervalUnit = new DevExpress.XtraEditors.LabelControl();
			this.grpTimingType = new System.Windows.Forms.GroupBox();
			this.optRecurringUnlimited = new DevExpress.XtraEditors.CheckEdit();
			this.optRecurringLimited = new DevExpress.XtraEditors.CheckEdit();
			this.optOnce = new DevExpress.XtraEditors.CheckEdit();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.optUTC = new DevExpress.XtraEditors.CheckEdit();
			this.optLMT = new DevExpress.XtraEditors.CheckEdit();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.spinEditIntervalHours = new DevExpress.XtraEditors.SpinEdit();
			this.spinEditIntervalMinutes = new DevExpress.XtraEditors.SpinEdit();
			this.lblIntervalUnit2 = new DevExpress.XtraEditors.LabelControl();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.cmbPrinterSelect = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblSelectPrinter = new DevExpress.XtraEditors.LabelControl();
			this.grpFileNaming = new System.Windows.Forms.GroupBox();
			this.optFileNameAuto = new DevExpress.XtraEditors.CheckEdit();
			this.optFileNameSelectedPlusAdd = new DevExpress.XtraEditors.CheckEdit();
			this.optFileNameFixed = new DevExpress.XtraEditors.CheckEdit();
			this.txtFileName = new DevExpress.XtraEditors.TextEdit();
			this.lblSelectFileName = new DevExpress.XtraEditors.LabelControl();
			this.lblExtension = new DevExpress.XtraEditors.LabelControl();
			this.pnlPrinter = new System.Windows.Forms.Panel();
			this.pnlFile = new System.Windows.Forms.Panel();
			this.grpPaper = new System.Windows.Forms.GroupBox();
			this.optLandscape = new DevExpress.XtraEditors.CheckEdit();
			this.optPortrait = new DevExpress.XtraEditors.CheckEdit();
			this.butTest = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.txtJobTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbContainerList.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTarget.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDestinationFolder.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditStartTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditStartTime.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditStartTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditEndTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEndTime.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEndTime.Properties)).BeginInit();
			this.grpTimingType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optRecurringUnlimited.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optRecurringLimited.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optOnce.Properties)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optUTC.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optLMT.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditIntervalHours.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditIntervalMinutes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbPrinterSelect.Properties)).BeginInit();
			this.grpFileNaming.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optFileNameAuto.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optFileNameSelectedPlusAdd.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optFileNameFixed.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
			this.pnlPrinter.SuspendLayout();
			this.pnlFile.SuspendLayout();
			this.grpPaper.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optLandscape.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optPortrait.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// butOK
			// 
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOK.Enabled = false;
			this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butOK.Location = new System.Drawing.Point(271, 359);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 23;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butCancel.Location = new System.Drawing.Point(352, 359);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 24;
			this.butCancel.Text = "Close";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// txtJobTitle
			// 
			this.txtJobTitle.Location = new System.Drawing.Point(156, 9);
			this.txtJobTitle.Name = "txtJobTitle";
			this.txtJobTitle.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.txtJobTitle.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.txtJobTitle.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.txtJobTitle.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.txtJobTitle.Properties.Mask.EditMask = "[0-9a-zA-Z]+";
			this.txtJobTitle.Size = new System.Drawing.Size(193, 20);
			this.txtJobTitle.TabIndex = 1;
			this.txtJobTitle.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// lblJobTitle
			// 
			this.lblJobTitle.Location = new System.Drawing.Point(12, 12);
			this.lblJobTitle.Name = "lblJobTitle";
			this.lblJobTitle.Size = new System.Drawing.Size(113, 13);
			this.lblJobTitle.TabIndex = 0;
			this.lblJobTitle.Text = "Enter a unique job title:";
			// 
			// lblContainerList
			// 
			this.lblContainerList.Location = new System.Drawing.Point(12, 38);
			this.lblContainerList.Name = "lblContainerList";
			this.lblContainerList.Size = new System.Drawing.Size(121, 13);
			this.lblContainerList.TabIndex = 2;
			this.lblContainerList.Text = "Select the Container List:";
			// 
			// lblTarget
			// 
			this.lblTarget.Location = new System.Drawing.Point(12, 64);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(128, 13);
			this.lblTarget.TabIndex = 4;
			this.lblTarget.Text = "Select the job target type:";
			// 
			// lblStartTime
			// 
			this.lblStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblStartTime.Location = new System.Drawing.Point(12, 279);
			this.lblStartTime.Name = "lblStartTime";
			this.lblStartTime.Size = new System.Drawing.Size(102, 13);
			this.lblStartTime.TabIndex = 9;
			this.lblStartTime.Text = "Select job start date:";
			// 
			// lblEndTime
			// 
			this.lblEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblEndTime.Location = new System.Drawing.Point(12, 305);
			this.lblEndTime.Name = "lblEndTime";
			this.lblEndTime.Size = new System.Drawing.Size(97, 13);
			this.lblEndTime.TabIndex = 12;
			this.lblEndTime.Text = "Select job end date:";
			// 
			// lblTimeInterval
			// 
			this.lblTimeInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblTimeInterval.Location = new System.Drawing.Point(12, 331);
			this.lblTimeInterval.Name = "lblTimeInterval";
			this.lblTimeInterval.Size = new System.Drawing.Size(95, 13);
			this.lblTimeInterval.TabIndex = 15;
			this.lblTimeInterval.Text = "Select time interval:";
			// 
			// lblDestinationFolder
			// 
			this.lblDestinationFolder.Location = new System.Drawing.Point(5, 53);
			this.lblDestinationFolder.Name = "lblDestinationFolder";
			this.lblDestinationFolder.Size = new System.Drawing.Size(81, 13);
			this.lblDestinationFolder.TabIndex = 0;
			this.lblDestinationFolder.Text = "Select file folder:";
			// 
			// cmbContainerList
			// 
			this.cmbContainerList.Location = new System.Drawing.Point(156, 35);
			this.cmbContainerList.Name = "cmbContainerList";
			this.cmbContainerList.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.cmbContainerList.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.cmbContainerList.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.cmbContainerList.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.cmbContainerList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbContainerList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbContainerList.Size = new System.Drawing.Size(193, 20);
			this.cmbContainerList.TabIndex = 3;
			this.cmbContainerList.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// cmbTarget
			// 
			this.cmbTarget.Location = new System.Drawing.Point(156, 61);
			this.cmbTarget.Name = "cmbTarget";
			this.cmbTarget.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.cmbTarget.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.cmbTarget.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.cmbTarget.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.cmbTarget.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbTarget.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbTarget.Size = new System.Drawing.Size(193, 20);
			this.cmbTarget.TabIndex = 5;
			this.cmbTarget.EditValueChanged += new System.EventHandler(this.cmbTarget_EditValueChanged);
			this.cmbTarget.Leave += new System.EventHandler(this.cmbTarget_Leave);
			// 
			// txtDestinationFolder
			// 
			this.txtDestinationFolder.Enabled = false;
			this.txtDestinationFolder.Location = new System.Drawing.Point(149, 50);
			this.txtDestinationFolder.Name = "txtDestinationFolder";
			this.txtDestinationFolder.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.txtDestinationFolder.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.txtDestinationFolder.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.txtDestinationFolder.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.txtDestinationFolder.Properties.Mask.EditMask = "[0-9a-zA-Z]+";
			this.txtDestinationFolder.Size = new System.Drawing.Size(193, 20);
			this.txtDestinationFolder.TabIndex = 1;
			this.txtDestinationFolder.TabStop = false;
			this.txtDestinationFolder.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// butBrowse
			// 
			this.butBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butBrowse.Enabled = false;
			this.butBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butBrowse.Location = new System.Drawing.Point(345, 48);
			this.butBrowse.Name = "butBrowse";
			this.butBrowse.Size = new System.Drawing.Size(75, 23);
			this.butBrowse.TabIndex = 2;
			this.butBrowse.Text = "Browse...";
			this.butBrowse.UseVisualStyleBackColor = true;
			this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
			// 
			// lblStartTime2
			// 
			this.lblStartTime2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblStartTime2.Location = new System.Drawing.Point(249, 279);
			this.lblStartTime2.Name = "lblStartTime2";
			this.lblStartTime2.Size = new System.Drawing.Size(45, 13);
			this.lblStartTime2.TabIndex = 19;
			this.lblStartTime2.Text = "and time:";
			// 
			// timeEditStartTime
			// 
			this.timeEditStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.timeEditStartTime.EditValue = null;
			this.timeEditStartTime.Location = new System.Drawing.Point(297, 276);
			this.timeEditStartTime.Name = "timeEditStartTime";
			this.timeEditStartTime.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.timeEditStartTime.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.timeEditStartTime.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.timeEditStartTime.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.timeEditStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeEditStartTime.Properties.Mask.EditMask = "t";
			this.timeEditStartTime.Size = new System.Drawing.Size(52, 20);
			this.timeEditStartTime.TabIndex = 11;
			this.timeEditStartTime.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// dateEditStartTime
			// 
			this.dateEditStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dateEditStartTime.EditValue = null;
			this.dateEditStartTime.Location = new System.Drawing.Point(156, 276);
			this.dateEditStartTime.Name = "dateEditStartTime";
			this.dateEditStartTime.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dateEditStartTime.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.dateEditStartTime.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.dateEditStartTime.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.dateEditStartTime.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.dateEditStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditStartTime.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEditStartTime.Size = new System.Drawing.Size(87, 20);
			this.dateEditStartTime.TabIndex = 10;
			this.dateEditStartTime.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// lblEndTime2
			// 
			this.lblEndTime2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblEndTime2.Location = new System.Drawing.Point(249, 305);
			this.lblEndTime2.Name = "lblEndTime2";
			this.lblEndTime2.Size = new System.Drawing.Size(45, 13);
			this.lblEndTime2.TabIndex = 20;
			this.lblEndTime2.Text = "and time:";
			// 
			// timeEditEndTime
			// 
			this.timeEditEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.timeEditEndTime.EditValue = null;
			this.timeEditEndTime.Location = new System.Drawing.Point(297, 302);
			this.timeEditEndTime.Name = "timeEditEndTime";
			this.timeEditEndTime.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.timeEditEndTime.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.timeEditEndTime.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.timeEditEndTime.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.timeEditEndTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeEditEndTime.Properties.Mask.EditMask = "t";
			this.timeEditEndTime.Size = new System.Drawing.Size(52, 20);
			this.timeEditEndTime.TabIndex = 14;
			this.timeEditEndTime.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// dateEditEndTime
			// 
			this.dateEditEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dateEditEndTime.EditValue = null;
			this.dateEditEndTime.Location = new System.Drawing.Point(156, 302);
			this.dateEditEndTime.Name = "dateEditEndTime";
			this.dateEditEndTime.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dateEditEndTime.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.dateEditEndTime.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.dateEditEndTime.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.dateEditEndTime.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.dateEditEndTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditEndTime.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEditEndTime.Size = new System.Drawing.Size(87, 20);
			this.dateEditEndTime.TabIndex = 13;
			this.dateEditEndTime.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// lblIntervalUnit
			// 
			this.lblIntervalUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblIntervalUnit.Location = new System.Drawing.Point(214, 331);
			this.lblIntervalUnit.Name = "lblIntervalUnit";
			this.lblIntervalUnit.Size = new System.Drawing.Size(27, 13);
			this.lblIntervalUnit.TabIndex = 21;
			this.lblIntervalUnit.Text = "hours";
			// 
			// grpTimingType
			// 
			this.grpTimingType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.grpTimingType.Controls.Add(this.optRecurringUnlimited);
			this.grpTimingType.Controls.Add(this.optRecurringLimited);
			this.grpTimingType.Controls.Add(this.optOnce);
			this.grpTimingType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpTimingType.Location = new System.Drawing.Point(7, 228);
			this.grpTimingType.Name = "grpTimingType";
			this.grpTimingType.Size = new System.Drawing.Size(420, 39);
			this.grpTimingType.TabIndex = 8;
			this.grpTimingType.TabStop = false;
			this.grpTimingType.Text = "Select timing type";
			// 
			// optRecurringUnlimited
			// 
			this.optRecurringUnlimited.Location = new System.Drawing.Point(212, 16);
			this.optRecurringUnlimited.Name = "optRecurringUnlimited";
			this.optRecurringUnlimited.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optRecurringUnlimited.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optRecurringUnlimited.Properties.Caption = "Recurring unlimited";
			this.optRecurringUnlimited.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optRecurringUnlimited.Properties.RadioGroupIndex = 0;
			this.optRecurringUnlimited.Size = new System.Drawing.Size(114, 19);
			this.optRecurringUnlimited.TabIndex = 3;
			this.optRecurringUnlimited.TabStop = false;
			this.optRecurringUnlimited.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			this.optRecurringUnlimited.CheckedChanged += new System.EventHandler(this.optRecurringUnlimited_CheckedChanged);
			// 
			// optRecurringLimited
			// 
			this.optRecurringLimited.Location = new System.Drawing.Point(83, 16);
			this.optRecurringLimited.Name = "optRecurringLimited";
			this.optRecurringLimited.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optRecurringLimited.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optRecurringLimited.Properties.Caption = "Recurring limited";
			this.optRecurringLimited.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optRecurringLimited.Properties.RadioGroupIndex = 0;
			this.optRecurringLimited.Size = new System.Drawing.Size(107, 19);
			this.optRecurringLimited.TabIndex = 2;
			this.optRecurringLimited.TabStop = false;
			this.optRecurringLimited.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			this.optRecurringLimited.CheckedChanged += new System.EventHandler(this.optRecurringLimited_CheckedChanged);
			// 
			// optOnce
			// 
			this.optOnce.Location = new System.Drawing.Point(6, 16);
			this.optOnce.Name = "optOnce";
			this.optOnce.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optOnce.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optOnce.Properties.Caption = "Once";
			this.optOnce.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optOnce.Properties.RadioGroupIndex = 0;
			this.optOnce.Size = new System.Drawing.Size(75, 19);
			this.optOnce.TabIndex = 1;
			this.optOnce.TabStop = false;
			this.optOnce.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			this.optOnce.CheckedChanged += new System.EventHandler(this.optOnce_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.optUTC);
			this.groupBox1.Controls.Add(this.optLMT);
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(366, 267);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(61, 56);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			// 
			// optUTC
			// 
			this.optUTC.Location = new System.Drawing.Point(6, 31);
			this.optUTC.Name = "optUTC";
			this.optUTC.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optUTC.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optUTC.Properties.Caption = "UTC";
			this.optUTC.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optUTC.Properties.RadioGroupIndex = 1;
			this.optUTC.Size = new System.Drawing.Size(52, 19);
			this.optUTC.TabIndex = 1;
			this.optUTC.TabStop = false;
			this.optUTC.CheckedChanged += new System.EventHandler(this.optUTC_CheckedChanged);
			// 
			// optLMT
			// 
			this.optLMT.EditValue = true;
			this.optLMT.Location = new System.Drawing.Point(6, 12);
			this.optLMT.Name = "optLMT";
			this.optLMT.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optLMT.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optLMT.Properties.Caption = "LMT";
			this.optLMT.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optLMT.Properties.RadioGroupIndex = 1;
			this.optLMT.Size = new System.Drawing.Size(52, 19);
			this.optLMT.TabIndex = 0;
			this.optLMT.CheckedChanged += new System.EventHandler(this.optLMT_CheckedChanged);
			// 
			// printDialog1
			// 
			this.printDialog1.AllowPrintToFile = false;
			this.printDialog1.UseEXDialog = true;
			// 
			// spinEditIntervalHours
			// 
			this.spinEditIntervalHours.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.spinEditIntervalHours.EditValue = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.spinEditIntervalHours.Location = new System.Drawing.Point(156, 328);
			this.spinEditIntervalHours.Name = "spinEditIntervalHours";
			this.spinEditIntervalHours.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.spinEditIntervalHours.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.spinEditIntervalHours.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.spinEditIntervalHours.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.spinEditIntervalHours.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditIntervalHours.Properties.IsFloatValue = false;
			this.spinEditIntervalHours.Properties.Mask.EditMask = "N00";
			this.spinEditIntervalHours.Properties.MaxValue = new decimal(new int[] {
			168,
			0,
			0,
			0});
			this.spinEditIntervalHours.Size = new System.Drawing.Size(51, 20);
			this.spinEditIntervalHours.TabIndex = 16;
			this.spinEditIntervalHours.EditValueChanged += new System.EventHandler(this.spinEditIntervalHours_EditValueChanged);
			// 
			// spinEditIntervalMinutes
			// 
			this.spinEditIntervalMinutes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.spinEditIntervalMinutes.EditValue = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.spinEditIntervalMinutes.Location = new System.Drawing.Point(249, 328);
			this.spinEditIntervalMinutes.Name = "spinEditIntervalMinutes";
			this.spinEditIntervalMinutes.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.spinEditIntervalMinutes.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.spinEditIntervalMinutes.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.spinEditIntervalMinutes.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.spinEditIntervalMinutes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditIntervalMinutes.Properties.Increment = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.spinEditIntervalMinutes.Properties.IsFloatValue = false;
			this.spinEditIntervalMinutes.Properties.Mask.EditMask = "N00";
			this.spinEditIntervalMinutes.Properties.MaxValue = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.spinEditIntervalMinutes.Size = new System.Drawing.Size(45, 20);
			this.spinEditIntervalMinutes.TabIndex = 17;
			this.spinEditIntervalMinutes.EditValueChanged += new System.EventHandler(this.spinEditIntervalMinutes_EditValueChanged);
			// 
			// lblIntervalUnit2
			// 
			this.lblIntervalUnit2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblIntervalUnit2.Location = new System.Drawing.Point(301, 331);
			this.lblIntervalUnit2.Name = "lblIntervalUnit2";
			this.lblIntervalUnit2.Size = new System.Drawing.Size(37, 13);
			this.lblIntervalUnit2.TabIndex = 18;
			this.lblIntervalUnit2.Text = "minutes";
			// 
			// cmbPrinterSelect
			// 
			this.cmbPrinterSelect.Location = new System.Drawing.Point(149, 3);
			this.cmbPrinterSelect.Name = "cmbPrinterSelect";
			this.cmbPrinterSelect.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.cmbPrinterSelect.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.cmbPrinterSelect.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.cmbPrinterSelect.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.cmbPrinterSelect.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbPrinterSelect.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbPrinterSelect.Size = new System.Drawing.Size(193, 20);
			this.cmbPrinterSelect.TabIndex = 1;
			this.cmbPrinterSelect.EditValueChanged += new System.EventHandler(this.cmbPrinterSelect_EditValueChanged);
			// 
			// lblSelectPrinter
			// 
			this.lblSelectPrinter.Location = new System.Drawing.Point(5, 6);
			this.lblSelectPrinter.Name = "lblSelectPrinter";
			this.lblSelectPrinter.Size = new System.Drawing.Size(68, 13);
			this.lblSelectPrinter.TabIndex = 0;
			this.lblSelectPrinter.Text = "Select printer:";
			// 
			// grpFileNaming
			// 
			this.grpFileNaming.Controls.Add(this.optFileNameAuto);
			this.grpFileNaming.Controls.Add(this.optFileNameSelectedPlusAdd);
			this.grpFileNaming.Controls.Add(this.optFileNameFixed);
			this.grpFileNaming.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpFileNaming.Location = new System.Drawing.Point(0, 5);
			this.grpFileNaming.Name = "grpFileNaming";
			this.grpFileNaming.Size = new System.Drawing.Size(420, 39);
			this.grpFileNaming.TabIndex = 34;
			this.grpFileNaming.TabStop = false;
			this.grpFileNaming.Text = "Select file naming method";
			// 
			// optFileNameAuto
			// 
			this.optFileNameAuto.Location = new System.Drawing.Point(286, 16);
			this.optFileNameAuto.Name = "optFileNameAuto";
			this.optFileNameAuto.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optFileNameAuto.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optFileNameAuto.Properties.Caption = "'yymmddN'";
			this.optFileNameAuto.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optFileNameAuto.Properties.RadioGroupIndex = 0;
			this.optFileNameAuto.Size = new System.Drawing.Size(107, 19);
			this.optFileNameAuto.TabIndex = 2;
			this.optFileNameAuto.TabStop = false;
			this.optFileNameAuto.CheckedChanged += new System.EventHandler(this.optFileNameAuto_CheckedChanged);
			// 
			// optFileNameSelectedPlusAdd
			// 
			this.optFileNameSelectedPlusAdd.Location = new System.Drawing.Point(131, 16);
			this.optFileNameSelectedPlusAdd.Name = "optFileNameSelectedPlusAdd";
			this.optFileNameSelectedPlusAdd.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optFileNameSelectedPlusAdd.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optFileNameSelectedPlusAdd.Properties.Caption = "Selected + ";
			this.optFileNameSelectedPlusAdd.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optFileNameSelectedPlusAdd.Properties.RadioGroupIndex = 0;
			this.optFileNameSelectedPlusAdd.Size = new System.Drawing.Size(134, 19);
			this.optFileNameSelectedPlusAdd.TabIndex = 1;
			this.optFileNameSelectedPlusAdd.TabStop = false;
			this.optFileNameSelectedPlusAdd.CheckedChanged += new System.EventHandler(this.optFileNameSelectedPlusAdd_CheckedChanged);
			// 
			// optFileNameFixed
			// 
			this.optFileNameFixed.Location = new System.Drawing.Point(6, 16);
			this.optFileNameFixed.Name = "optFileNameFixed";
			this.optFileNameFixed.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optFileNameFixed.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optFileNameFixed.Properties.Caption = "Selected fixed";
			this.optFileNameFixed.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optFileNameFixed.Properties.RadioGroupIndex = 0;
			this.optFileNameFixed.Size = new System.Drawing.Size(101, 19);
			this.optFileNameFixed.TabIndex = 0;
			this.optFileNameFixed.TabStop = false;
			this.optFileNameFixed.CheckedChanged += new System.EventHandler(this.optFileNameFixed_CheckedChanged);
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(149, 76);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
			this.txtFileName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.txtFileName.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.txtFileName.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.txtFileName.Properties.Mask.EditMask = "[0-9a-zA-Z]+";
			this.txtFileName.Size = new System.Drawing.Size(193, 20);
			this.txtFileName.TabIndex = 4;
			this.txtFileName.EditValueChanged += new System.EventHandler(this.someControl_EditValueChanged);
			// 
			// lblSelectFileName
			// 
			this.lblSelectFileName.Location = new System.Drawing.Point(5, 79);
			this.lblSelectFileName.Name = "lblSelectFileName";
			this.lblSelectFileName.Size = new System.Drawing.Size(79, 13);
			this.lblSelectFileName.TabIndex = 3;
			this.lblSelectFileName.Text = "Select file name:";
			// 
			// lblExtension
			// 
			this.lblExtension.Location = new System.Drawing.Point(346, 79);
			this.lblExtension.Name = "lblExtension";
			this.lblExtension.Size = new System.Drawing.Size(74, 13);
			this.lblExtension.TabIndex = 5;
			this.lblExtension.Text = "-yymmddN.xlsx";
			// 
			// pnlPrinter
			// 
			this.pnlPrinter.Controls.Add(this.cmbPrinterSelect);
			this.pnlPrinter.Controls.Add(this.lblSelectPrinter);
			this.pnlPrinter.Location = new System.Drawing.Point(7, 84);
			this.pnlPrinter.Name = "pnlPrinter";
			this.pnlPrinter.Size = new System.Drawing.Size(430, 28);
			this.pnlPrinter.TabIndex = 6;
			this.pnlPrinter.Visible = false;
			// 
			// pnlFile
			// 
			this.pnlFile.Controls.Add(this.txtDestinationFolder);
			this.pnlFile.Controls.Add(this.lblDestinationFolder);
			this.pnlFile.Controls.Add(this.lblExtension);
			this.pnlFile.Controls.Add(this.butBrowse);
			this.pnlFile.Controls.Add(this.txtFileName);
			this.pnlFile.Controls.Add(this.grpFileNaming);
			this.pnlFile.Controls.Add(this.lblSelectFileName);
			this.pnlFile.Location = new System.Drawing.Point(7, 84);
			this.pnlFile.Name = "pnlFile";
			this.pnlFile.Size = new System.Drawing.Size(430, 101);
			this.pnlFile.TabIndex = 7;
			this.pnlFile.Visible = false;
			// 
			// grpPaper
			// 
			this.grpPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.grpPaper.Controls.Add(this.optLandscape);
			this.grpPaper.Controls.Add(this.optPortrait);
			this.grpPaper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpPaper.Location = new System.Drawing.Point(7, 186);
			this.grpPaper.Name = "grpPaper";
			this.grpPaper.Size = new System.Drawing.Size(420, 39);
			this.grpPaper.TabIndex = 25;
			this.grpPaper.TabStop = false;
			this.grpPaper.Text = "Select paper orientation";
			this.grpPaper.Visible = false;
			// 
			// optLandscape
			// 
			this.optLandscape.Location = new System.Drawing.Point(80, 16);
			this.optLandscape.Name = "optLandscape";
			this.optLandscape.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optLandscape.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optLandscape.Properties.Caption = "Landscape";
			this.optLandscape.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optLandscape.Properties.RadioGroupIndex = 0;
			this.optLandscape.Size = new System.Drawing.Size(75, 19);
			this.optLandscape.TabIndex = 1;
			this.optLandscape.TabStop = false;
			this.optLandscape.CheckedChanged += new System.EventHandler(this.optLandscape_CheckedChanged);
			// 
			// optPortrait
			// 
			this.optPortrait.Location = new System.Drawing.Point(6, 16);
			this.optPortrait.Name = "optPortrait";
			this.optPortrait.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.optPortrait.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.optPortrait.Properties.Caption = "Portrait";
			this.optPortrait.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.optPortrait.Properties.RadioGroupIndex = 0;
			this.optPortrait.Size = new System.Drawing.Size(68, 19);
			this.optPortrait.TabIndex = 0;
			this.optPortrait.TabStop = false;
			this.optPortrait.CheckedChanged += new System.EventHandler(this.optPortrait_CheckedChanged);
			// 
			// butTest
			// 
			this.butTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butTest.Enabled = false;
			this.butTest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butTest.Location = new System.Drawing.Point(12, 359);
			this.butTest.Name = "butTest";
			this.butTest.Size = new System.Drawing.Size(75, 23);
			this.butTest.TabIndex = 26;
			this.butTest.Text = "Test now";
			this.butTest.UseVisualStyleBackColor = true;
			this.butTest.Click += new System.EventHandler(this.butTest_Click);
			// 
			// AutoPrintCreateEdit
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(439, 394);
			this.Controls.Add(this.butTest);
			this.Controls.Add(this.grpPaper);
			this.Controls.Add(this.pnlPrinter);
			this.Controls.Add(this.pnlFile);
			this.Controls.Add(this.spinEditIntervalMinutes);
			this.Controls.Add(this.lblIntervalUnit2);
			this.Controls.Add(this.spinEditIntervalHours);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.grpTimingType);
			this.Controls.Add(this.lblIntervalUnit);
			this.Controls.Add(this.lblEndTime2);
			this.Controls.Add(this.timeEditEndTime);
			this.Controls.Add(this.dateEditEndTime);
			this.Controls.Add(this.lblStartTime2);
			this.Controls.Add(this.timeEditStartTime);
			this.Controls.Add(this.dateEditStartTime);
			this.Controls.Add(this.cmbTarget);
			this.Controls.Add(this.cmbContainerList);
			this.Controls.Add(this.lblTimeInterval);
			this.Controls.Add(this.lblEndTime);
			this.Controls.Add(this.lblStartTime);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.lblContainerList);
			this.Controls.Add(this.txtJobTitle);
			this.Controls.Add(this.lblJobTitle);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AutoPrintCreateEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create new print/export job";
			this.Load += new System.EventHandler(this.AutoPrintCreateEdit_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoPrintCreateEdit_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.txtJobTitle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbContainerList.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTarget.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDestinationFolder.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditStartTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditStartTime.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditStartTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditEndTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEndTime.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEndTime.Properties)).EndInit();
			this.grpTimingType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optRecurringUnlimited.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optRecurringLimited.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optOnce.Properties)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optUTC.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optLMT.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditIntervalHours.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditIntervalMinutes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbPrinterSelect.Properties)).EndInit();
			this.grpFileNaming.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optFileNameAuto.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optFileNameSelectedPlusAdd.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optFileNameFixed.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
			this.pnlPrinter.ResumeLayout(false);
			this.pnlPrinter.PerformLayout();
			this.pnlFile.ResumeLayout(false);
			this.pnlFile.PerformLayout();
			this.grpPaper.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optLandscape.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optPortrait.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
