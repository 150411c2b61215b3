/*
 * Converts a RefConfig XML file into a container plan and, once the user confirms, stores that
 * plan through brokers from RemotingConfigBase and restarts the application. Whenever the path
 * changes, whether typed or picked in the file dialog, valuesChanged converts the whole file,
 * writes its status to the result label, and keeps the plan in cp. The save handler then reads cp,
 * includesRDC and the label text to store the plan, build a default walk route from it, log an
 * event and restart.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;

using Valreren.Framework.Business.Interfaces;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.LogHandling.SimpleLogger;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Utilities;
using Valreren.Remoting.Configuration;
using Valreren.Translation;
using Valreren.Utilities;
using Valreren.Domain.DataInterChange.RDCcommon;
using DevExpress.XtraEditors;
using ContainerPlanModel;

namespace BelnoRen.Views.Settings.Controls
{
	public class StackPlanGeneratorForm : ValrerenForm
	{
		private IList<ContainerPlanModel.Generator.PositionAndSize> m_AllPositions = null;
		/// <summary>
		/// Holds the plan from the most recent successful conversion. If a later conversion throws,
		/// the earlier plan stays here, but the save button stays disabled.
		/// </summary>
		ContainerPlanModel.ContainerPlan cp = null;
		private SimpleButton saveAndRestartButton;
		private SimpleButton selectFileButton;
		private TextEdit fileTextEdit;
		private LabelControl lblIntro1;
		private LabelControl labelResultingGridControl;
		private SimpleButton cancelButton;
		private OpenFileDialog fileOpenFileDialog;
		private LabelControl lblIntro2;
		private LabelControl lblFirstStep;
		private GroupControl grpFileSelect;
		private GroupControl groupControl1;
		/// <summary>
		/// Only ever set to true in this form, so once set it stays set for the form's lifetime.
		/// </summary>
		private bool includesRDC = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public StackPlanGeneratorForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Saving stays off until a selected file has converted successfully.
			this.saveAndRestartButton.Enabled = false;
		}

		private void selectFileButton_Click(object sender, EventArgs e) {
			// The dialog's result is not checked. On Cancel, FileOk does not fire, so the path and
			// the save button keep their current state.
			this.fileOpenFileDialog.ShowDialog();
			// FileOk sets the text, which runs valuesChanged before ShowDialog returns, so Enabled
			// already reflects the newly chosen file here.
			if (saveAndRestartButton.Enabled) {
				saveAndRestartButton.Select();
			}
		}


		/// <summary>
		/// Setting the text raises EditValueChanged, which the designer wires to valuesChanged, so
		/// choosing a file starts a conversion at once.
		/// </summary>
		private void fileOpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			this.fileTextEdit.Text = fileOpenFileDialog.FileName;
		}

		private void cancelButton_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Runs on every edit of the path, including each keystroke, and re-converts the whole file
		/// each time. Save stays disabled unless this conversion succeeds.
		/// </summary>
		private void valuesChanged(object sender, EventArgs e) {
			this.saveAndRestartButton.Enabled = false;
			this.labelResultingGridControl.Text = "Checking for changes.";
			// Clearing the box lands here and leaves the save button off.
			if (String.IsNullOrEmpty(this.fileTextEdit.Text)) {
				this.labelResultingGridControl.Text = "No file entered";
				return;
			}
			if (!File.Exists(this.fileTextEdit.Text)) {
				this.labelResultingGridControl.Text = "File does not exist";
				return;
			}
			try {

				this.labelResultingGridControl.Text = "Generating ..... ";
				// Blocks edits that would re-enter this handler mid-conversion. The finally block
				// re-enables the form on both success and failure.
				this.Enabled = false; // disables editing while importing

				// Any exception from reading or parsing the file is caught below, and its message
				// is shown in the status label.
				var persistor = new ContainerPlanModel.Persistence.ImportRefConfigXml();
				cp = persistor.Convert(fileTextEdit.Text);

				this.labelResultingGridControl.Text = "Success. Overview|StackCount: ";
				// Appends one " name:count" pair per overview, for example two overviews give
				// "Success. Overview|StackCount:  A:12 B:3".
				foreach (ContainerPlanModel.Overview o in cp.Overviews) {
					this.labelResultingGridControl.Text = labelResultingGridControl.Text + " " + o.Name + ":" + o.OverviewItems.Count;
				}
				// These lookups run only after a successful conversion. If they throw, the catch
				// block also leaves saving disabled.
				var ssbroker = (ISystemSettingsBroker)RemotingConfigBase.Instance.GetBroker("SystemSettingsBroker");
				var statsBroker = (IStatisticsBroker)RemotingConfigBase.Instance.GetBroker("StatisticsBroker");
				// Only controls the extra line in the confirmation text. If either broker is null,
				// the flag keeps its previous value.
				if (ssbroker != null && statsBroker != null && (statsBroker.DemoMode || ssbroker.OptionEnabled(ConfigOptions.RDC))) {
					includesRDC = true;
				}
				this.saveAndRestartButton.Enabled = true;
			} catch (Exception ex) {
				// The return still runs the finally block, so the form is re-enabled after an
				// error too.
				this.labelResultingGridControl.Text = "Error! Reason: " + ex.Message;
				return;
			} finally {
				this.Enabled = true; // enable editing again
			}
		}

		private void saveAndRestartButton_Click(object sender, EventArgs e) {
			// Does nothing until at least one conversion has produced a plan.
			if (null == cp) return;
			// The prompt is built from separately translated pieces. For example, with includesRDC
			// false it reads "save", then "the generated Container Plan?", then the restart note.
			string strAskConfirmation = Translator.Translate("Are you sure you want to save\n");
			if (includesRDC) strAskConfirmation += Translator.Translate("the generated Default RDC Walk Route and\n");
			strAskConfirmation += Translator.Translate("the generated Container Plan?\n\n")
					+ Translator.Translate("Note that the BelnoRen will restart.");
			// Only Yes continues, because the YesNo box can return only Yes or No.
			if (MessageBox.Show(strAskConfirmation,
								Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
				== DialogResult.No) {
				return;
			}
			var scpb = (IContainerPlanBroker)RemotingConfigBase.Instance.GetBroker("ContainerPlanBroker");
			// The plan is stored before the walk route, which is built from the same plan object.
			scpb.StoreContainerPlan(cp);
			var b = (IRDCServer)RemotingConfigBase.Instance.GetBroker("ReeferContainerBroker");
			// The default walk route, ordered by row in stack and saved under the default file
			// name, is created whether or not includesRDC is set. That flag only changes the
			// prompt text.
			b.CreateAndStoreWalkRoute(cp, RDCwalkRoute.DefaultWalkRouteTypes.ByRowInStack, null, Valreren.Domain.DataInterChange.RDCcommon.RDCwalkRoute.DefaultWalkRouteFileName, true);
			// Logging is best effort. Any failure is swallowed so the restart below still happens.
			try {
				var rcEventLogBroker = RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>();
				// The status label is logged as-is, so it carries the per-overview counts.
				String message = "StackPlan re-generated and saved. RefConfig-import-result: " + labelResultingGridControl.Text;
				// Records the chosen file path, the restart note and the current user's name under
				// the ExitBelnoRen action ID.
				rcEventLogBroker.RcSubmitEvent(new RcGeneralEvent(
						RcUserActionIDs.ExitBelnoRen,
						this.fileTextEdit.Text,
						"", "", Guid.Empty,
						message, "Restarting this Monitor", ValrerenForm.CurrentUser.Name));
			} catch (Exception ex) {
				ex.ToString();
			}
			// Lets the form close during the restart.
			AllowClose = true;
			// Runs even when logging failed, because the logging block's catch lets control reach
			// this line.
			ApplicationControl.ApplicationRestart();
			return;
		}

		/// <summary>
		/// The container is disposed only on an explicit dispose, while base.Dispose runs in both
		/// cases.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StackPlanGeneratorForm));
			this.saveAndRestartButton = new DevExpress.XtraEditors.SimpleButton();
			this.selectFileButton = new DevExpress.XtraEditors.SimpleButton();
			this.fileTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.lblIntro1 = new DevExpress.XtraEditors.LabelControl();
			this.labelResultingGridControl = new DevExpress.XtraEditors.LabelControl();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.fileOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.lblIntro2 = new DevExpress.XtraEditors.LabelControl();
			this.lblFirstStep = new DevExpress.XtraEditors.LabelControl();
			this.grpFileSelect = new DevExpress.XtraEditors.GroupControl();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.fileTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpFileSelect)).BeginInit();
			this.grpFileSelect.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// saveAndRestartButton
			// 
			this.saveAndRestartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.saveAndRestartButton.Location = new System.Drawing.Point(450, 202);
			this.saveAndRestartButton.Name = "saveAndRestartButton";
			this.saveAndRestartButton.Size = new System.Drawing.Size(112, 21);
			this.saveAndRestartButton.TabIndex = 9;
			this.saveAndRestartButton.Text = "Save and Restart";
			this.saveAndRestartButton.Click += new System.EventHandler(this.saveAndRestartButton_Click);
			// 
			// selectFileButton
			// 
			this.selectFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectFileButton.Location = new System.Drawing.Point(552, 43);
			this.selectFileButton.Name = "selectFileButton";
			this.selectFileButton.Size = new System.Drawing.Size(69, 21);
			this.selectFileButton.TabIndex = 11;
			this.selectFileButton.Text = "Browse...";
			this.selectFileButton.Click += new System.EventHandler(this.selectFileButton_Click);
			// 
			// fileTextEdit
			// 
			this.fileTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fileTextEdit.Location = new System.Drawing.Point(9, 44);
			this.fileTextEdit.Name = "fileTextEdit";
			this.fileTextEdit.Size = new System.Drawing.Size(537, 20);
			this.fileTextEdit.TabIndex = 10;
			this.fileTextEdit.EditValueChanged += new System.EventHandler(this.valuesChanged);
			// 
			// lblIntro1
			// 
			this.lblIntro1.Appearance.Options.UseTextOptions = true;
			this.lblIntro1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblIntro1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblIntro1.Location = new System.Drawing.Point(12, 12);
			this.lblIntro1.Name = "lblIntro1";
			this.lblIntro1.Size = new System.Drawing.Size(195, 26);
			this.lblIntro1.TabIndex = 7;
			this.lblIntro1.Text = "This generator can produce a new Container Plan from a RefConfig file.";
			// 
			// labelResultingGridControl
			// 
			this.labelResultingGridControl.Location = new System.Drawing.Point(9, 25);
			this.labelResultingGridControl.Name = "labelResultingGridControl";
			this.labelResultingGridControl.Size = new System.Drawing.Size(63, 13);
			this.labelResultingGridControl.TabIndex = 7;
			this.labelResultingGridControl.Text = "no action yet";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(574, 202);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(69, 21);
			this.cancelButton.TabIndex = 15;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// fileOpenFileDialog
			// 
			this.fileOpenFileDialog.DereferenceLinks = false;
			this.fileOpenFileDialog.Filter = "XML files|*.xml|All files|*.*";
			this.fileOpenFileDialog.RestoreDirectory = true;
			this.fileOpenFileDialog.Title = "Open a RefConfig file";
			this.fileOpenFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.fileOpenFileDialog_FileOk);
			// 
			// lblIntro2
			// 
			this.lblIntro2.Appearance.Options.UseTextOptions = true;
			this.lblIntro2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblIntro2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblIntro2.Location = new System.Drawing.Point(230, 12);
			this.lblIntro2.Name = "lblIntro2";
			this.lblIntro2.Size = new System.Drawing.Size(413, 26);
			this.lblIntro2.TabIndex = 17;
			this.lblIntro2.Text = "The generator is designed for terminals where the container plan is maintained us" +
				"ing the RefConfig tool.";
			// 
			// lblFirstStep
			// 
			this.lblFirstStep.Location = new System.Drawing.Point(9, 24);
			this.lblFirstStep.Name = "lblFirstStep";
			this.lblFirstStep.Size = new System.Drawing.Size(158, 13);
			this.lblFirstStep.TabIndex = 18;
			this.lblFirstStep.Text = "Select the desired RefConfig file:";
			// 
			// grpFileSelect
			// 
			this.grpFileSelect.Controls.Add(this.lblFirstStep);
			this.grpFileSelect.Controls.Add(this.fileTextEdit);
			this.grpFileSelect.Controls.Add(this.selectFileButton);
			this.grpFileSelect.Location = new System.Drawing.Point(12, 49);
			this.grpFileSelect.Name = "grpFileSelect";
			this.grpFileSelect.Size = new System.Drawing.Size(631, 79);
			this.grpFileSelect.TabIndex = 21;
			this.grpFileSelect.Text = "File selection";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.labelResultingGridControl);
			this.groupControl1.Location = new System.Drawing.Point(12, 139);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(631, 50);
			this.groupControl1.TabIndex = 23;
			this.groupControl1.Text = "Result / Status";
			// 
			// StackPlanGeneratorForm
			// 
			this.AcceptButton = this.saveAndRestartButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(655, 235);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.grpFileSelect);
			this.Controls.Add(this.lblIntro2);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.saveAndRestartButton);
			this.Controls.Add(this.lblIntro1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "StackPlanGeneratorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Container Plan Generator";
			((System.ComponentModel.ISupportInitialize)(this.fileTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpFileSelect)).EndInit();
			this.grpFileSelect.ResumeLayout(false);
			this.grpFileSelect.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
