/*
 * Shows the state of the most recent planning data import and mirrors the import options that job
 * used. Initialize must run once after construction: it fetches the shared statistics and settings
 * objects and the brokers, then starts a timer that calls BuildStatus every 100 ms. BuildStatus is
 * the only path from a LoadDataStatus to the screen, and UpdateStatus and the timer tick both feed
 * it the live status. The option groups are made read-only, so they only display values. The log
 * button picks one reader's result from the same status and opens it in a modal viewer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using ALVITIA.Valreren6.Business;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Foundation.TimeHandling;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.ModelViewController;
using Valreren.Translation;
using BelnoRen.Properties;

namespace BelnoRen.Views.PlanningDataView
{
	/// <summary>
	/// Because IDisposable is listed again here, a call made through the IDisposable interface maps
	/// to the public parameterless Dispose below rather than to the one inherited from Component.
	/// </summary>
	public class ImportContainersControl : UserControl, IDisposable
	{
		private IMVCController controller_;
		/// <summary>
		/// Stays null until Initialize runs, so the public Dispose() can only be called after
		/// Initialize.
		/// </summary>
		private Timer _updateStatus = null;

		public IReeferContainerBroker m_containerBroker;
		IStatisticsBroker _statBroker;
		/// <summary>
		/// Read again on every tick and on every log-button click, so the screen follows whatever
		/// the shared status object currently holds.
		/// </summary>
		IStatistics _statistics;
		/// <summary>
		/// Only its LoadDataParams.Active flag is read here, on every BuildStatus call.
		/// </summary>
		ISystemSettings _settings;
		ISystemSettingsBroker _setBroker;
		IRcEventLogBroker _RcEventlogBroker;

		private GroupBox grpStatus;
		private Label label4;
		private TextBox _dryReefersTBox;
		private TextBox _notImportedTBox;
		private TextBox _timeTBox;
		private Label label2;
		private TextBox _removedTBox;
		private TextBox _updatedTBox;
		private TextBox _importedTBox;
		private Label _NotImported;
		private Label _removed;
		private Label _dryReefers;
		private Label _updated;
		private Label _importedLabel;
		private OpenFileDialog openFileDialog1;
		private TextBox _rejectedTBox;
		private Label _rejected;
		private GroupBox grpLocationStrictness;
		private DevExpress.XtraEditors.CheckEdit optLocationAny;
		private DevExpress.XtraEditors.CheckEdit optLocationNotEmpty;
		private DevExpress.XtraEditors.CheckEdit optLocationInContainerPlan;
		private GroupBox grpStrictness;
		private DevExpress.XtraEditors.CheckEdit optRejectUnreadableRecords;
		private DevExpress.XtraEditors.CheckEdit optRejectRecordsWithAnyError;
		private DevExpress.XtraEditors.CheckEdit optRequireErrorFreeImportFile;
		private GroupBox grpExpectedSetpointRequirements;
		private DevExpress.XtraEditors.CheckEdit optBadExpSPisUnknownSP;
		private DevExpress.XtraEditors.CheckEdit optBadExpSPisRecordToIgnore;
		private DevExpress.XtraEditors.CheckEdit optBadExpSPisBadRecord;
		private DevExpress.XtraEditors.CheckEdit optBadExpSPisDryReefer;
		private GroupBox grpPlanningDataImportAlarming;
		private DevExpress.XtraEditors.CheckEdit optNoAlarmOnImport;
		private DevExpress.XtraEditors.CheckEdit optAlarmOnRecordReject;
		private DevExpress.XtraEditors.CheckEdit optAlarmOnFileReject;
		private Button butShowLog;
		private DevExpress.XtraEditors.LabelControl lblFileRejectedWarning;
		private TextBox _lastFileTBox;
		private Label label1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only builds the controls. No data is shown and no timer runs until Initialize is called.
		/// </summary>
		public ImportContainersControl()
		{
			InitializeComponent();
		}

		public void Initialize( IMVCController controller )
		{
			controller_ = controller;
			// Indexing [0] requires the controller to return at least one statistics object and
			// one settings object. Otherwise this throws before the timer is created.
			_statistics = (IStatistics)controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>()[0];
			_settings = (ISystemSettings)controller_.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>()[0];
			m_containerBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
			_statBroker = controller_.GetBroker<IStatisticsBroker, IStatistics>();
			_setBroker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();
			_RcEventlogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();

			// Setup timer for regular status updating
			_updateStatus = new Timer();
			// The status is polled every 100 ms. BuildStatus sets the same interval on every path,
			// so the rate never changes.
			_updateStatus.Interval = 100;
			// Enabling the timer before attaching Tick is harmless: a Windows Forms timer ticks
			// through the message loop, so no tick can fire while this method is still running.
			_updateStatus.Enabled = true;
			_updateStatus.Tick += new EventHandler(_updateSattus_Tick);

			// Show the location requirements controls in the newer way (pattern as the
			// other two groups on the screen)
			optLocationAny.Top = optLocationNotEmpty.Top;
			// This order matters: optLocationAny takes optLocationNotEmpty's old position before
			// that one moves up into the hidden option's slot. Swapping the two lines would put
			// both visible options at the same position.
			optLocationNotEmpty.Top = optLocationInContainerPlan.Top;
			// The hidden option stays in grpLocationStrictness, so MakeReadOnly still reaches it.
			optLocationInContainerPlan.Visible = false;

            // The options only mirror the settings used by the last import, so the user cannot
            // change them here.
            MakeReadOnly( true );
			// Fills the screen at once instead of leaving it blank until the first tick.
			UpdateStatus();
		}

		/// <summary>
		/// Sets ReadOnly on every CheckEdit in the four option groups. The shown code only calls it
		/// with true.
		/// </summary>
		private void MakeReadOnly( bool readOnly )
		{
			// Only CheckEdit children are affected. Any other control in the group is skipped.
			foreach( Control obj in grpStrictness.Controls )
			{
				DevExpress.XtraEditors.CheckEdit edit = obj as DevExpress.XtraEditors.CheckEdit;
				if( edit == null ) continue;
				edit.Properties.ReadOnly = readOnly;
			}

			foreach( Control obj in grpLocationStrictness.Controls )
			{
				DevExpress.XtraEditors.CheckEdit edit = obj as DevExpress.XtraEditors.CheckEdit;
				if( edit == null ) continue;
				edit.Properties.ReadOnly = readOnly;
			}

			foreach( Control obj in grpExpectedSetpointRequirements.Controls )
			{
				DevExpress.XtraEditors.CheckEdit edit = obj as DevExpress.XtraEditors.CheckEdit;
				if( edit == null ) continue;
				edit.Properties.ReadOnly  = readOnly;
			}

			foreach( Control obj in grpPlanningDataImportAlarming.Controls )
			{
				DevExpress.XtraEditors.CheckEdit edit = obj as DevExpress.XtraEditors.CheckEdit;
				if( edit == null ) continue;
				edit.Properties.ReadOnly = readOnly;
			}
		}
      
		private void UpdateStatus()
		{
			BuildStatus( _statistics.LoadDataStatus );
		}

		/// <summary>
		/// Runs on the UI thread, which lets BuildStatus set control properties directly.
		/// </summary>
		private void _updateSattus_Tick( object sender, EventArgs e )
		{
			BuildStatus( _statistics.LoadDataStatus );
		}

		/// <summary>
		/// Has three branches: IsDone, InProgress, and every other job status. For example, IsDone
		/// with Failure None and Rejected 3 shows the time, the counts and the log button, and
		/// hides the warning. IsDone with NoFileFound shows "No file found" and hides both the
		/// warning and the button. Any other failure shows "Last file rejected" together with the
		/// warning and the button.
		/// </summary>
		private void BuildStatus( LoadDataStatus lDs )
		{
			label4.Visible = _settings.LoadDataParams.Active;

			// The warning is reset on every call, so it disappears as soon as a new job starts or
			// the status leaves IsDone.
			lblFileRejectedWarning.Visible = false;
			// This flag alone decides whether butShowLog is visible after all branches have run.
			bool loooksLikeAFreshlyRejectedFile = false;

			if( lDs.JobStatus == LoadDataJobStatusEnum.IsDone || lDs.JobStatus == LoadDataJobStatusEnum.InProgress )
			{
				// The file name and the imported, updated and rejected counts are shown for both
				// done and in-progress jobs.
				_lastFileTBox.Text = lDs.FileName;
				// A LightCyan background marks a file name that the current user cannot access.
				if( PlanningDataLocalFileImportHandler.IsThisFileAccessibleToUser( lDs.FileName ) )
					_lastFileTBox.BackColor = _timeTBox.BackColor;
				else
					_lastFileTBox.BackColor = Color.LightCyan;

				_importedTBox.Text = lDs.Imported.ToString();
				_updatedTBox.Text = lDs.Updated.ToString();
                _rejectedTBox.Text = lDs.Rejected.ToString();
                
				// The option groups are only refreshed once a job is done. While a job is in
				// progress they keep showing the options of the previous job.
				if( lDs.JobStatus == LoadDataJobStatusEnum.IsDone )
				{
					_updateStatus.Interval = 100;
					if (lDs.Failure == LoadDataJobFailure.None)
					{
						// The time is formatted by ToStandardDateAndShortTime, and a translated
						// "UTC" is appended after a space.
						_timeTBox.Text = lDs.Time.ToStandardDateAndShortTime() + " " + Translator.Translate( "UTC" );
						_removedTBox.Text = lDs.Removed.ToString();
						_notImportedTBox.Text = lDs.NotImported.ToString();

                        // Rejected records on an otherwise successful import bring up the log
                        // button but not the red warning. The warning is only for a rejected file.
                        if( lDs.Rejected > 0)
                            loooksLikeAFreshlyRejectedFile = true; 
					}
                    else if( lDs.Failure == LoadDataJobFailure.NoFileFound )
                    {
                        _timeTBox.Text = Translator.Translate("No file found");
                        lblFileRejectedWarning.Visible = false;
                        loooksLikeAFreshlyRejectedFile = false;
                    }
					else
					{
                        _timeTBox.Text = Translator.Translate("Last file rejected");
                        lblFileRejectedWarning.Visible = true;
                        loooksLikeAFreshlyRejectedFile = true;
					}
					// Each switch checks exactly one radio edit for its enum value. Because the
					// edits are radio-style, the summary on SetupRadioEdit has checking one edit
					// clear the others in the same group box.
					switch( lDs.Strictness )
					{
						case LoadDataImportStrictnesses.IsErrorFreeFile :
							optRequireErrorFreeImportFile.Checked = true;
							break;
						case LoadDataImportStrictnesses.ErrorFreeRecords :
							optRejectRecordsWithAnyError.Checked = true;
							break;
						case LoadDataImportStrictnesses.UnreadableRecords:
							optRejectUnreadableRecords.Checked = true;
							break;
						default :
							// An unexpected strictness value throws from inside the timer tick, so
							// it surfaces on every poll until the status changes.
							throw new ArgumentOutOfRangeException();
					}

					switch( lDs.LocationRequirement )
					{
						// InContainerPlan has no visible option of its own, because it is hidden
						// in Initialize, so it is shown as "Accept if not empty".
						case LoadDataImportLocationRequirements.InContainerPlan:
						case LoadDataImportLocationRequirements.NotEmpty:
							optLocationNotEmpty.Checked = true;
							break;
						case LoadDataImportLocationRequirements.Any:
							optLocationAny.Checked = true;
							break;
						default :
							throw new ArgumentOutOfRangeException();
					}

					// The four bad-setpoint results map one to one onto the four edits in
					// grpExpectedSetpointRequirements.
					switch( lDs.BadSetpointResult ) 
					{
						case LoadDataImportBadSetpointResults.IsDryReefer:
							optBadExpSPisDryReefer.Checked = true;
							break;
						case LoadDataImportBadSetpointResults.IsBadRecord:
							optBadExpSPisBadRecord.Checked = true;
							break;
						case LoadDataImportBadSetpointResults.IsRecordToIgnore:
							optBadExpSPisRecordToIgnore.Checked = true;
							break;
						case LoadDataImportBadSetpointResults.IsUnknownSetpoint:
							optBadExpSPisUnknownSP.Checked = true;
							break;
						default :
							throw new ArgumentOutOfRangeException();
					}

					// An unexpected value throws in the same way as the strictness switch does.
					switch( lDs.ImportErrorAlarmSetting )
					{
						case LoadDataImportErrorAlarmSettings.AlarmOnFileRejected:
							optAlarmOnFileReject.Checked = true;
							break;
						case LoadDataImportErrorAlarmSettings.AlarmOnRecordRejected:
							optAlarmOnRecordReject.Checked = true;
							break;
						case LoadDataImportErrorAlarmSettings.NoErrorAlarms:
							optNoAlarmOnImport.Checked = true;
							break;
						default :
							throw new ArgumentOutOfRangeException();
					}
				}
				else
				{
					_updateStatus.Interval = 100;
					_timeTBox.Text = Translator.Translate( "In progress" );
					// Removed and not-imported counts only appear once a job has finished without
					// failure.
					_removedTBox.Text = "-";
					_notImportedTBox.Text = "-";
				}
			}
			else
			{
				_updateStatus.Interval = 100;
				// This branch does not touch _rejectedTBox or _lastFileTBox, so they keep the
				// values from the last done or in-progress status.
				_importedTBox.Text = "-";
				_updatedTBox.Text = "-";
				_dryReefersTBox.Text = "-";
				_timeTBox.Text = "-";
				_removedTBox.Text = "-";
				_notImportedTBox.Text = "-";
			}

			// The log button shows after a completed job that rejected records, or that failed for
			// any reason other than NoFileFound.
			butShowLog.Visible = loooksLikeAFreshlyRejectedFile;
		}

		/// <summary>
		/// This stops and unhooks the polling timer. It does not dispose the timer, the components
		/// or the base control.
		/// </summary>
		public void Dispose()
		{
		    // The timer is stopped first, so no tick runs while the handler is being detached.
		    _updateStatus.Enabled = false;
			_updateStatus.Tick -= _updateSattus_Tick;
		}

		/// <summary>
		/// Example: with readers A (not fully completed, 5 good records) and B (FullyCompleted), B
		/// is shown. If only A existed, the first pass would find nothing, and the second pass
		/// would pick A because it has good records.
		/// </summary>
		private void butShowLog_Click( object sender, EventArgs e ) 
		{
			// The placeholder is kept only when neither pass finds a reader. Otherwise it is
			// replaced by the chosen reader's data.
			ReaderStatusData lastInterestingOne = new ReaderStatusData( "No suitable reader found" );
			bool foundIt = false;
			// The first reader that fully completed wins. If none did, the first reader that
			// produced any good or bad-but-useful records is used instead.
			foreach( ReaderStatusData data in _statistics.LoadDataStatus.ReaderData )
			{
				if( data.Rating == ReaderRatings.FullyCompleted )
				{
					foundIt = true;
					lastInterestingOne = data;
					break;
				}
			}
			if( !foundIt )
			{
				// This pass runs only when no reader reached FullyCompleted. It takes the first
				// reader with at least one good or bad-but-useful record.
				foreach( ReaderStatusData data in _statistics.LoadDataStatus.ReaderData )
				{
					if( data.NoOfGoodRecords > 0 || data.NoOfBadButUsefulRecords > 0 )
					{
						foundIt = true;
						lastInterestingOne = data;
						break;
					}
				}
			}
			// If no reader qualifies, the viewer still opens with a placeholder that names why no
			// log is available.
			if( !foundIt )
				lastInterestingOne.TopOfErrorLog = "VALREREN has no reader matching the selected import file";

			// The file name is read from the live status at click time, together with the chosen
			// reader data. ShowDialog(this) blocks until the viewer closes.
			PlanningDataFileImportLogViewer f = new PlanningDataFileImportLogViewer( lastInterestingOne, _statistics.LoadDataStatus.FileName );
			f.ShowDialog( this );
		}

		/// <summary>
		/// This is the Component disposal path. It releases the designer components container and
		/// then the base control, but it does not touch the polling timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each option group holds its own set of radio-style edits, and every edit is given
		/// RadioGroupIndex 0.
		/// </summary>
		private void SetupRadioEdit( DevExpress.XtraEditors.CheckEdit edit, string name, string caption, Point location, Size size, int tabIndex )
		{
			edit.Location = location;
			edit.Name = name;
			edit.Properties.AutoWidth = true;
			edit.Properties.Caption = caption;
			// Radio check style together with a shared RadioGroupIndex makes the edits in one
			// group box exclusive.
			edit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			edit.Properties.RadioGroupIndex = 0;
			edit.Size = size;
			edit.TabIndex = tabIndex;
			// Each edit is left out of tab navigation, which suits options that only display
			// values.
			edit.TabStop = false;
		}

		private void SetupStatusLabel( Label label, string name, string text, AnchorStyles anchor, Point location, Size size, int tabIndex )
		{
			label.Anchor = anchor;
			label.AutoSize = true;
			label.ImeMode = ImeMode.NoControl;
			label.Location = location;
			label.Name = name;
			label.Size = size;
			label.TabIndex = tabIndex;
			label.Text = text;
		}

		/// <summary>
		/// A box that is passed readOnly false stays editable. The borderless look and the Control
		/// background only make it appear read-only.
		/// </summary>
		private void SetupStatusTextBox( TextBox box, string name, AnchorStyles anchor, Point location, Size size, int tabIndex, bool readOnly, bool alignRight )
		{
			box.Anchor = anchor;
			box.BackColor = SystemColors.Control;
			box.BorderStyle = BorderStyle.None;
			box.Location = location;
			box.Name = name;
			// ReadOnly is only ever set to true here. With readOnly false the box keeps its
			// default ReadOnly of false.
			if( readOnly )
				box.ReadOnly = true;
			box.Size = size;
			box.TabIndex = tabIndex;
			// Right alignment is used for the numeric count boxes and for the time box.
			if( alignRight )
				box.TextAlign = HorizontalAlignment.Right;
		}

		/// <summary>
		/// Creates every control first. It then suspends layout on the control and its group boxes
		/// and calls BeginInit on each CheckEdit's Properties. Next it sets positions, captions and
		/// tab order through the Setup helpers, and finally ends the inits and resumes layout in
		/// the reverse pattern.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpStatus = new GroupBox();
			this._lastFileTBox = new TextBox();
			this.label1 = new Label();
			this.lblFileRejectedWarning = new DevExpress.XtraEditors.LabelControl();
			this.butShowLog = new Button();
			this._rejectedTBox = new TextBox();
			this._rejected = new Label();
			this.label4 = new Label();
			this._dryReefersTBox = new TextBox();
			this._notImportedTBox = new TextBox();
			this._timeTBox = new TextBox();
			this.label2 = new Label();
			this._removedTBox = new TextBox();
			this._updatedTBox = new TextBox();
			this._importedTBox = new TextBox();
			this._NotImported = new Label();
			this._removed = new Label();
			this._dryReefers = new Label();
			this._updated = new Label();
			this._importedLabel = new Label();
			this.openFileDialog1 = new OpenFileDialog();
			this.grpLocationStrictness = new GroupBox();
			this.optLocationAny = new DevExpress.XtraEditors.CheckEdit();
			this.optLocationNotEmpty = new DevExpress.XtraEditors.CheckEdit();
			this.optLocationInContainerPlan = new DevExpress.XtraEditors.CheckEdit();
			this.grpStrictness = new GroupBox();
			this.optRejectUnreadableRecords = new DevExpress.XtraEditors.CheckEdit();
			this.optRejectRecordsWithAnyError = new DevExpress.XtraEditors.CheckEdit();
			this.optRequireErrorFreeImportFile = new DevExpress.XtraEditors.CheckEdit();
			this.grpExpectedSetpointRequirements = new GroupBox();
			this.optBadExpSPisUnknownSP = new DevExpress.XtraEditors.CheckEdit();
			this.optBadExpSPisRecordToIgnore = new DevExpress.XtraEditors.CheckEdit();
			this.optBadExpSPisBadRecord = new DevExpress.XtraEditors.CheckEdit();
			this.optBadExpSPisDryReefer = new DevExpress.XtraEditors.CheckEdit();
			this.grpPlanningDataImportAlarming = new GroupBox();
			this.optNoAlarmOnImport = new DevExpress.XtraEditors.CheckEdit();
			this.optAlarmOnRecordReject = new DevExpress.XtraEditors.CheckEdit();
			this.optAlarmOnFileReject = new DevExpress.XtraEditors.CheckEdit();
			this.grpStatus.SuspendLayout();
			this.grpLocationStrictness.SuspendLayout();
			((ISupportInitialize)this.optLocationAny.Properties).BeginInit();
			((ISupportInitialize)this.optLocationNotEmpty.Properties).BeginInit();
			((ISupportInitialize)this.optLocationInContainerPlan.Properties).BeginInit();
			this.grpStrictness.SuspendLayout();
			((ISupportInitialize)this.optRejectUnreadableRecords.Properties).BeginInit();
			((ISupportInitialize)this.optRejectRecordsWithAnyError.Properties).BeginInit();
			((ISupportInitialize)this.optRequireErrorFreeImportFile.Properties).BeginInit();
			this.grpExpectedSetpointRequirements.SuspendLayout();
			((ISupportInitialize)this.optBadExpSPisUnknownSP.Properties).BeginInit();
			((ISupportInitialize)this.optBadExpSPisRecordToIgnore.Properties).BeginInit();
			((ISupportInitialize)this.optBadExpSPisBadRecord.Properties).BeginInit();
			((ISupportInitialize)this.optBadExpSPisDryReefer.Properties).BeginInit();
			this.grpPlanningDataImportAlarming.SuspendLayout();
			((ISupportInitialize)this.optNoAlarmOnImport.Properties).BeginInit();
			((ISupportInitialize)this.optAlarmOnRecordReject.Properties).BeginInit();
			((ISupportInitialize)this.optAlarmOnFileReject.Properties).BeginInit();
			this.SuspendLayout();
			// 
			// grpStatus
			// 
			this.grpStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpStatus.Controls.Add( this._lastFileTBox );
			this.grpStatus.Controls.Add( this.label1 );
			this.grpStatus.Controls.Add( this.lblFileRejectedWarning );
			this.grpStatus.Controls.Add( this.butShowLog );
			this.grpStatus.Controls.Add( this._rejectedTBox );
			this.grpStatus.Controls.Add( this._rejected );
			this.grpStatus.Controls.Add( this.label4 );
			this.grpStatus.Controls.Add( this._dryReefersTBox );
			this.grpStatus.Controls.Add( this._notImportedTBox );
			this.grpStatus.Controls.Add( this._timeTBox );
			this.grpStatus.Controls.Add( this.label2 );
			this.grpStatus.Controls.Add( this._removedTBox );
			this.grpStatus.Controls.Add( this._updatedTBox );
			this.grpStatus.Controls.Add( this._importedTBox );
			this.grpStatus.Controls.Add( this._NotImported );
			this.grpStatus.Controls.Add( this._removed );
			this.grpStatus.Controls.Add( this._dryReefers );
			this.grpStatus.Controls.Add( this._updated );
			this.grpStatus.Controls.Add( this._importedLabel );
			this.grpStatus.Location = new Point( 15, 10 );
			this.grpStatus.Name = "grpStatus";
			this.grpStatus.Size = new Size( 594, 139 );
			this.grpStatus.TabIndex = 15;
			this.grpStatus.TabStop = false;
			this.grpStatus.Text = "Status";
			// 
			// _lastFileTBox
			// 
			SetupStatusTextBox( this._lastFileTBox, "_lastFileTBox", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 136, 41 ), new Size( 339, 13 ), 46, true, false );
			// 
			// label1
			// 
			SetupStatusLabel( this.label1, "label1", "Last imported file............", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 17, 41 ), new Size( 122, 13 ), 45 );
			// 
			// lblFileRejectedWarning
			// 
			this.lblFileRejectedWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lblFileRejectedWarning.Appearance.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblFileRejectedWarning.Appearance.ForeColor = Color.Red;
			this.lblFileRejectedWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblFileRejectedWarning.Location = new Point( 492, 59 );
			this.lblFileRejectedWarning.Name = "lblFileRejectedWarning";
			this.lblFileRejectedWarning.Size = new Size( 83, 39 );
			this.lblFileRejectedWarning.TabIndex = 44;
			this.lblFileRejectedWarning.Text = "Last file rejected due to errors";
			this.lblFileRejectedWarning.Visible = false;
			// 
			// butShowLog
			// 
			this.butShowLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butShowLog.ImeMode = ImeMode.NoControl;
			this.butShowLog.Location = new Point( 492, 108 );
			this.butShowLog.Name = "butShowLog";
			this.butShowLog.Size = new Size( 83, 23 );
			this.butShowLog.TabIndex = 43;
			this.butShowLog.Text = "Show log...";
			this.butShowLog.UseVisualStyleBackColor = true;
			this.butShowLog.Visible = false;
			this.butShowLog.Click += new EventHandler( this.butShowLog_Click );
			// 
			// _rejectedTBox
			// 
			SetupStatusTextBox( this._rejectedTBox, "_rejectedTBox", AnchorStyles.Bottom | AnchorStyles.Right, new Point( 421, 95 ), new Size( 41, 13 ), 38, false, true );
			// 
			// _rejected
			// 
			SetupStatusLabel( this._rejected, "_rejected", "Rejected due to error.....", AnchorStyles.Bottom | AnchorStyles.Right, new Point( 278, 95 ), new Size( 122, 13 ), 37 );
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold );
			this.label4.ForeColor = Color.FromArgb( 0, 192, 0 );
			this.label4.ImeMode = ImeMode.NoControl;
			this.label4.Location = new Point( 17, 20 );
			this.label4.Name = "label4";
			this.label4.Size = new Size( 154, 13 );
			this.label4.TabIndex = 37;
			this.label4.Text = "Automatic import enabled!";
			// 
			// _dryReefersTBox
			// 
			SetupStatusTextBox( this._dryReefersTBox, "_dryReefersTBox", AnchorStyles.Bottom | AnchorStyles.Right, new Point( 421, 113 ), new Size( 41, 13 ), 35, true, true );
			// 
			// _notImportedTBox
			// 
			SetupStatusTextBox( this._notImportedTBox, "_notImportedTBox", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 215, 113 ), new Size( 40, 13 ), 34, true, true );
			// 
			// _timeTBox
			// 
			SetupStatusTextBox( this._timeTBox, "_timeTBox", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 136, 59 ), new Size( 120, 13 ), 33, true, true );
			// 
			// label2
			// 
			SetupStatusLabel( this.label2, "label2", "Last import at.................", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 17, 59 ), new Size( 121, 13 ), 32 );
			// 
			// _removedTBox
			// 
			SetupStatusTextBox( this._removedTBox, "_removedTBox", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 215, 95 ), new Size( 41, 13 ), 31, false, true );
			// 
			// _updatedTBox
			// 
			SetupStatusTextBox( this._updatedTBox, "_updatedTBox", AnchorStyles.Bottom | AnchorStyles.Right, new Point( 421, 77 ), new Size( 41, 13 ), 30, false, true );
			// 
			// _importedTBox
			// 
			SetupStatusTextBox( this._importedTBox, "_importedTBox", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 215, 77 ), new Size( 41, 13 ), 29, true, true );
			// 
			// _NotImported
			// 
			SetupStatusLabel( this._NotImported, "_NotImported", "Not imported.................", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 17, 113 ), new Size( 118, 13 ), 27 );
			// 
			// _removed
			// 
			SetupStatusLabel( this._removed, "_removed", "Delete-candidates.........", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 17, 95 ), new Size( 120, 13 ), 26 );
			// 
			// _dryReefers
			// 
			SetupStatusLabel( this._dryReefers, "_dryReefers", "Dry reefers included......", AnchorStyles.Bottom | AnchorStyles.Right, new Point( 278, 113 ), new Size( 119, 13 ), 25 );
			// 
			// _updated
			// 
			SetupStatusLabel( this._updated, "_updated", "Updated........................", AnchorStyles.Bottom | AnchorStyles.Right, new Point( 278, 77 ), new Size( 120, 13 ), 24 );
			// 
			// _importedLabel
			// 
			SetupStatusLabel( this._importedLabel, "_importedLabel", "Imported........................", AnchorStyles.Bottom | AnchorStyles.Left, new Point( 17, 77 ), new Size( 120, 13 ), 23 );
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "*.bap; *.edi";
			this.openFileDialog1.Filter = "Baplie files (*.edi;*.bap)|*.edi;*.bap|Text files (*.txt)|*.txt";
			this.openFileDialog1.Title = "Select file to import";
			// 
			// grpLocationStrictness
			// 
			this.grpLocationStrictness.Controls.Add( this.optLocationAny );
			this.grpLocationStrictness.Controls.Add( this.optLocationNotEmpty );
			this.grpLocationStrictness.Controls.Add( this.optLocationInContainerPlan );
			this.grpLocationStrictness.Location = new Point( 196, 157 );
			this.grpLocationStrictness.Name = "grpLocationStrictness";
			this.grpLocationStrictness.Size = new Size( 163, 106 );
			this.grpLocationStrictness.TabIndex = 40;
			this.grpLocationStrictness.TabStop = false;
			this.grpLocationStrictness.Text = "Location requirements";
			// 
			// optLocationAny, optLocationNotEmpty, optLocationInContainerPlan
			// 
			SetupRadioEdit( this.optLocationAny, "optLocationAny", "Accept any location", new Point( 6, 60 ), new Size( 117, 19 ), 36 );
			SetupRadioEdit( this.optLocationNotEmpty, "optLocationNotEmpty", "Accept if not empty", new Point( 6, 38 ), new Size( 117, 19 ), 35 );
			SetupRadioEdit( this.optLocationInContainerPlan, "optLocationInContainerPlan", "Must be in Container Plan", new Point( 6, 16 ), new Size( 145, 19 ), 34 );
			// 
			// grpStrictness
			// 
			this.grpStrictness.Controls.Add( this.optRejectUnreadableRecords );
			this.grpStrictness.Controls.Add( this.optRejectRecordsWithAnyError );
			this.grpStrictness.Controls.Add( this.optRequireErrorFreeImportFile );
			this.grpStrictness.Location = new Point( 15, 157 );
			this.grpStrictness.Name = "grpStrictness";
			this.grpStrictness.Size = new Size( 175, 106 );
			this.grpStrictness.TabIndex = 39;
			this.grpStrictness.TabStop = false;
			this.grpStrictness.Text = "Strictness";
			// 
			// optRejectUnreadableRecords, optRejectRecordsWithAnyError, optRequireErrorFreeImportFile
			// 
			SetupRadioEdit( this.optRejectUnreadableRecords, "optRejectUnreadableRecords", "Read all meaningful", new Point( 6, 60 ), new Size( 116, 19 ), 36 );
			SetupRadioEdit( this.optRejectRecordsWithAnyError, "optRejectRecordsWithAnyError", "Reject any record with error", new Point( 6, 38 ), new Size( 159, 19 ), 35 );
			SetupRadioEdit( this.optRequireErrorFreeImportFile, "optRequireErrorFreeImportFile", "Reject file if any error", new Point( 6, 16 ), new Size( 128, 19 ), 34 );
			// 
			// grpExpectedSetpointRequirements
			// 
			this.grpExpectedSetpointRequirements.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpExpectedSetpointRequirements.Controls.Add( this.optBadExpSPisUnknownSP );
			this.grpExpectedSetpointRequirements.Controls.Add( this.optBadExpSPisRecordToIgnore );
			this.grpExpectedSetpointRequirements.Controls.Add( this.optBadExpSPisBadRecord );
			this.grpExpectedSetpointRequirements.Controls.Add( this.optBadExpSPisDryReefer );
			this.grpExpectedSetpointRequirements.Location = new Point( 365, 157 );
			this.grpExpectedSetpointRequirements.Name = "grpExpectedSetpointRequirements";
			this.grpExpectedSetpointRequirements.Size = new Size( 244, 106 );
			this.grpExpectedSetpointRequirements.TabIndex = 41;
			this.grpExpectedSetpointRequirements.TabStop = false;
			this.grpExpectedSetpointRequirements.Text = "Consider a not-readable temperature setpoint a";
			// 
			// optBadExpSPisUnknownSP, optBadExpSPisRecordToIgnore, optBadExpSPisBadRecord, optBadExpSPisDryReefer
			// 
			SetupRadioEdit( this.optBadExpSPisUnknownSP, "optBadExpSPisUnknownSP", "Container with unknown expected setpoint", new Point( 6, 82 ), new Size( 229, 19 ), 37 );
			SetupRadioEdit( this.optBadExpSPisRecordToIgnore, "optBadExpSPisRecordToIgnore", "Record to ignore", new Point( 6, 60 ), new Size( 103, 19 ), 36 );
			SetupRadioEdit( this.optBadExpSPisBadRecord, "optBadExpSPisBadRecord", "Bad record", new Point( 6, 38 ), new Size( 75, 19 ), 35 );
			SetupRadioEdit( this.optBadExpSPisDryReefer, "optBadExpSPisDryReefer", "Dry reefer", new Point( 6, 16 ), new Size( 73, 19 ), 34 );
			// 
			// grpPlanningDataImportAlarming
			// 
			this.grpPlanningDataImportAlarming.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpPlanningDataImportAlarming.Controls.Add( this.optNoAlarmOnImport );
			this.grpPlanningDataImportAlarming.Controls.Add( this.optAlarmOnRecordReject );
			this.grpPlanningDataImportAlarming.Controls.Add( this.optAlarmOnFileReject );
			this.grpPlanningDataImportAlarming.Location = new Point( 15, 269 );
			this.grpPlanningDataImportAlarming.Name = "grpPlanningDataImportAlarming";
			this.grpPlanningDataImportAlarming.Size = new Size( 594, 43 );
			this.grpPlanningDataImportAlarming.TabIndex = 42;
			this.grpPlanningDataImportAlarming.TabStop = false;
			this.grpPlanningDataImportAlarming.Text = "Manual import alarm settings";
			// 
			// optNoAlarmOnImport, optAlarmOnRecordReject, optAlarmOnFileReject
			// 
			SetupRadioEdit( this.optNoAlarmOnImport, "optNoAlarmOnImport", "Do not give alarm", new Point( 458, 19 ), new Size( 107, 19 ), 35 );
			SetupRadioEdit( this.optAlarmOnRecordReject, "optAlarmOnRecordReject", "Give alarm if any container record is rejected", new Point( 187, 19 ), new Size( 238, 19 ), 34 );
			SetupRadioEdit( this.optAlarmOnFileReject, "optAlarmOnFileReject", "Give alarm if file is rejected", new Point( 6, 19 ), new Size( 152, 19 ), 33 );
			// 
			// ImportContainersControl
			// 
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this.grpPlanningDataImportAlarming );
			this.Controls.Add( this.grpExpectedSetpointRequirements );
			this.Controls.Add( this.grpLocationStrictness );
			this.Controls.Add( this.grpStrictness );
			this.Controls.Add( this.grpStatus );
			this.Name = "ImportContainersControl";
			this.Size = new Size( 626, 382 );
			this.grpStatus.ResumeLayout( false );
			this.grpStatus.PerformLayout();
			this.grpLocationStrictness.ResumeLayout( false );
			((ISupportInitialize)this.optLocationAny.Properties).EndInit();
			((ISupportInitialize)this.optLocationNotEmpty.Properties).EndInit();
			((ISupportInitialize)this.optLocationInContainerPlan.Properties).EndInit();
			this.grpStrictness.ResumeLayout( false );
			this.grpStrictness.PerformLayout();
			((ISupportInitialize)this.optRejectUnreadableRecords.Properties).EndInit();
			((ISupportInitialize)this.optRejectRecordsWithAnyError.Properties).EndInit();
			((ISupportInitialize)this.optRequireErrorFreeImportFile.Properties).EndInit();
			this.grpExpectedSetpointRequirements.ResumeLayout( false );
			((ISupportInitialize)this.optBadExpSPisUnknownSP.Properties).EndInit();
			((ISupportInitialize)this.optBadExpSPisRecordToIgnore.Properties).EndInit();
			((ISupportInitialize)this.optBadExpSPisBadRecord.Properties).EndInit();
			((ISupportInitialize)this.optBadExpSPisDryReefer.Properties).EndInit();
			this.grpPlanningDataImportAlarming.ResumeLayout( false );
			((ISupportInitialize)this.optNoAlarmOnImport.Properties).EndInit();
			((ISupportInitialize)this.optAlarmOnRecordReject.Properties).EndInit();
			((ISupportInitialize)this.optAlarmOnFileReject.Properties).EndInit();
			this.ResumeLayout( false );
		}
	}
}
