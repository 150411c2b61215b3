/*
 * The form reads a Baplie file chosen by the user and turns its containers into positions sized 20
 * or 40 feet. It generates a container plan from those positions. On confirmation it stores the
 * plan, merges the positions into OpenLocations.txt on the file server, creates a default walk
 * route, logs the event and restarts the application. valuesChanged runs on every edit of the file
 * path and every toggle of the dry-reefer checkbox. It is the only code that fills cp and
 * m_AllPositions and enables the save button, so saving depends on that check having succeeded
 * first.
 */
using System;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraEditors;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Translation;
using Valreren.Utilities;
using System.Collections.Generic;
using Valreren.Domain.LoadData.BaplieReader;
using ContainerPlanModel.Generator;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using System.Linq;
using Valreren.Domain.DataInterChange.RDCcommon;
using System.Windows.Forms;
using Valreren.Framework.Utilities;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.Interfaces;


namespace BelnoRen.Views.Settings.Controls
{
    /// <summary>
    /// Generates a new Container Plan from a Baplie file and stores it, then restarts the monitor
    /// </summary>
    public class BayPlanGeneratorForm : ValrerenForm
    {
        private SimpleButton saveAndRestartButton;
        private SimpleButton selectFileButton;
        private TextEdit fileTextEdit;
        private LabelControl lblIntro1;
        private DevExpress.XtraEditors.LabelControl labelResultingGridControl;
        private SimpleButton cancelButton;
        private System.Windows.Forms.OpenFileDialog fileOpenFileDialog;
        private CheckEdit includeDryReefersCheckbox;
        private LabelControl lblIntro2;
        private LabelControl lblFirstStep;
        private DevExpress.XtraEditors.GroupControl grpFileSelect;
        private DevExpress.XtraEditors.GroupControl groupControl1;

        /// <summary>
        /// The positions handed to the generator, kept so that saving can add them to the open
        /// locations; assigned only after generation and the broker lookups succeed.
        /// </summary>
        private IList<PositionAndSize> m_AllPositions = null; //calculated result, to be saved if user wants

        private ContainerPlanModel.ContainerPlan cp = null; //calculated result, to be saved if user wants
        private RDCwalkRoute rwr = null;
        /// <summary>
        /// Becomes true when the statistics broker reports demo mode or the RDC option is enabled;
        /// it only changes the wording of the confirmation message.
        /// </summary>
        private bool includesRDC = false; //calculated result: is the RDC walk route included ?
        private System.ComponentModel.IContainer components = null;


        public BayPlanGeneratorForm()
        {
            InitializeComponent();
            // The save button starts disabled, and only a successful run of valuesChanged enables
            // it.
            saveAndRestartButton.Enabled = false;
        }

        private void selectFileButton_Click(object sender, EventArgs e)
        {
            fileOpenFileDialog.ShowDialog();
            // The dialog is modal and FileOk sets the path text, which starts valuesChanged, so
            // the button may already be enabled by the time ShowDialog returns.
            if (saveAndRestartButton.Enabled) saveAndRestartButton.Select();
        }

        private void fileOpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Setting the text raises EditValueChanged, which InitializeComponent wires to
            // valuesChanged.
            fileTextEdit.Text = fileOpenFileDialog.FileName;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void valuesChanged(object sender, EventArgs e)
        {
            //this is an event-handler for various statuses: the file-name changed, or a different button
            //was pressed (this button needs to do some checks and actions and is then re-enabled !)
            saveAndRestartButton.Enabled = false;
            // Saving is disabled before any check, so a failed or incomplete check never leaves an
            // earlier result saveable.
            labelResultingGridControl.Text = "Checking for changes.";

            if (string.IsNullOrEmpty(fileTextEdit.Text))
            {
                labelResultingGridControl.Text = "No file entered";
            }
            else if (!File.Exists(fileTextEdit.Text))
            {
                labelResultingGridControl.Text = "File does not exist";
            }
            else
            {
                //generating the bayplan can take several seconds, so the whole form is disabled meanwhile
                try
                {
                    LoadDataStatus loadDataStatus = new LoadDataStatus(LoadDataImportStrictnesses.OnErrorStopImport, LoadDataImportLocationRequirements.LocationFormat_BBBRRTT,
                        LoadDataImportBadSetpointResults.ChangeToDefaultSetpoint, LoadDataImportErrorAlarmSettings.OnError, fileTextEdit.Text);
                    // The reader status is added to the load status before the message is read, so
                    // the reader reports into that shared status.
                    var rsd = new ReaderStatusData("BaplieReader");
                    loadDataStatus.ReaderData.Add(rsd);
                    var bm = new BaplieMessage(File.ReadAllBytes(fileTextEdit.Text), loadDataStatus, rsd);
                    IList<PositionAndSize> allPositions = new List<PositionAndSize>();
                    foreach (var bmc in bm.Containers)
                    {
                        // Containers without useful data are skipped entirely.
                        if (bmc.MetaData_HasUsefulData)
                        {
                            PositionAndSize pas = new PositionAndSize();
                            pas.Position = bmc.Position;
                            pas.Size = SizeInFeet.Feet20;
                            // A size code starting with "4" gives 40 feet and anything else 20
                            // feet, so "45G1" becomes Feet40 and "22G1" stays Feet20.
                            if (bmc.Size_InFeetAndContainerTypeAndKgm.StartsWith("4"))
                            {
                                pas.Size = SizeInFeet.Feet40;
                            }
                            // When the checkbox is cleared, dry reefers are dropped after their
                            // size is worked out; toggling the box runs this whole check again.
                            if (!includeDryReefersCheckbox.Checked && bmc.IsDryReefer) continue;
                            allPositions.Add(pas);
                        }
                    }

                    labelResultingGridControl.Text = "Generating ..... ";
                    // The form is disabled during generation, and the finally block enables it
                    // again after success, an exception or the return in the catch.
                    this.Enabled = false; //can really take a long time, especially on slow PCs

                    cp = Generator.GenerateContainerPlan(allPositions, ContainerPlanModel.PositionFormat.BBBRRTT, true);
                    // The item count of the first overview is what the status label reports as
                    // total bays.
                    int s = cp.Overviews[0].OverviewItems.Count;

                    labelResultingGridControl.Text = "Success. Total bays:" + s;

                    ISystemSettingsBroker settingsBroker = (ISystemSettingsBroker)RemotingConfigBase.Instance.GetBroker("SystemSettingsBroker");
                    IStatisticsBroker statsBroker = (IStatisticsBroker)RemotingConfigBase.Instance.GetBroker("StatisticsBroker");
                    // If either broker is unavailable, includesRDC keeps its earlier value.
                    if (settingsBroker != null && statsBroker != null)
                        if (statsBroker.DemoMode || settingsBroker.OptionEnabled(ConfigOptions.RDC)) includesRDC = true;

                    m_AllPositions = allPositions;
                    saveAndRestartButton.Enabled = true;
                }
                catch (Exception ex) //not specific enough, but hey
                {
                    // On any exception the save button stays disabled from the start of this
                    // method.
                    labelResultingGridControl.Text = "Error! Reason: " + ex.Message;
                    return;
                }
                finally
                {
                    this.Enabled = true;
                }
            }
        }

        private void saveAndRestartButton_Click(object sender, EventArgs e)
        {
            //by here, all calcs should be done and presented to user --> user wants to save it all
            if (!(null == cp))
            {
                string s = Translator.Translate("Are you sure you want to save\n");
                if (includesRDC) s += Translator.Translate("the generated Default RDC Walk Route and\n");
                s = s + Translator.Translate("the generated Container Plan?\n\n") + Translator.Translate("Note that the BelnoRen will restart.");
                var result = MessageBox.Show(s, Translator.Translate("Warning"),
                                             MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
                // A YesNo box returns only Yes or No, so any answer other than No goes on to save.
                if (result == DialogResult.No) return;


                IContainerPlanBroker containerPlanBroker = (IContainerPlanBroker)RemotingConfigBase.Instance.GetBroker("ContainerPlanBroker");
                // The plan is stored before the open locations and the walk route that depend on
                // it.
                containerPlanBroker.StoreContainerPlan(cp);

                IFileServerBroker iFileServer = (IFileServerBroker)RemotingConfigBase.Instance.GetBroker("FileServerBroker");
                var newParkedPositions = new Dictionary<string, string>();
                // GetTempFileName creates an empty temporary file, used once to read the server
                // copy and once to write the merged copy.
                var temp = Path.GetTempFileName();
                var data = iFileServer.ReadFile("OpenLocations.txt");
                if (data != null)
                {
                    File.WriteAllBytes(temp, data);
                    var lines = File.ReadAllLines(temp);
                    File.Delete(temp);
                    // Keying by the line text removes duplicates, so a position such as "0010282"
                    // found both in the file and among the new positions is written only once.
                    foreach (var line in lines) newParkedPositions[line] = line;
                }
                foreach (var paS in m_AllPositions) newParkedPositions[paS.Position] = paS.Position;
                // The temporary file was deleted after reading, and WriteAllLines creates it
                // again.
                File.WriteAllLines(temp, newParkedPositions.Values.ToArray());
                data = File.ReadAllBytes(temp);
                File.Delete(temp);
                iFileServer.StoreFile("OpenLocations.txt", data);


                IRDCServer rdcServer = (IRDCServer)RemotingConfigBase.Instance.GetBroker("ReeferContainerBroker");
                // The walk route is built from the stored plan and the merged open locations
                // whether or not includesRDC is set.
                rdcServer.CreateAndStoreWalkRoute(cp, RDCwalkRoute.DefaultWalkRouteTypes.HappyFlow,newParkedPositions, RDCwalkRoute.DefaultWalkRouteFileName, true);

                IRcEventLogBroker eventLogger;
                try
                {
                    eventLogger = RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>();
                    eventLogger.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.GenerateContainerPlan, fileTextEdit.Text, "", "", Guid.Empty,
                           "Walkroute and BayPlan re-generated: InclDryReefers=" + includeDryReefersCheckbox.Checked, "Restarting this Monitor", ValrerenForm.CurrentUser.Name));
                }
                catch (Exception ex)
                {
                    // Logging failures are swallowed so that the restart below still happens.
                    ex.ToString(); //cannot have exceptions trickle up
                    //continue anyway
                }

                // AllowClose is set just before the restart is requested.
                ValrerenForm.AllowClose = true;
                Valreren.Framework.Utilities.ApplicationControl.ApplicationRestart();

            }
        }

        /// <summary>
        /// Disposes the designer-created components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout: EditValueChanged on the path and CheckedChanged on the checkbox both go
        /// to valuesChanged, and Enter acts on the save button as the AcceptButton while it is
        /// enabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BayPlanGeneratorForm));
            this.saveAndRestartButton = new DevExpress.XtraEditors.SimpleButton();
            this.selectFileButton = new DevExpress.XtraEditors.SimpleButton();
            this.fileTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.lblIntro1 = new DevExpress.XtraEditors.LabelControl();
            this.labelResultingGridControl = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.fileOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.includeDryReefersCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.lblIntro2 = new DevExpress.XtraEditors.LabelControl();
            this.lblFirstStep = new DevExpress.XtraEditors.LabelControl();
            this.grpFileSelect = new DevExpress.XtraEditors.GroupControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.fileTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeDryReefersCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileSelect)).BeginInit();
            this.grpFileSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveAndRestartButton
            // 
            this.saveAndRestartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAndRestartButton.Location = new System.Drawing.Point(450, 227);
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
            this.fileTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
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
            this.lblIntro1.Text = "This generator can produce a new Container Plan from a Baplie file.";
            // 
            // labelResultingGridControl
            // 
            this.labelResultingGridControl.Location = new System.Drawing.Point(9, 24);
            this.labelResultingGridControl.Name = "labelResultingGridControl";
            this.labelResultingGridControl.Size = new System.Drawing.Size(63, 13);
            this.labelResultingGridControl.TabIndex = 7;
            this.labelResultingGridControl.Text = "no action yet";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(574, 227);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(69, 21);
            this.cancelButton.TabIndex = 15;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fileOpenFileDialog
            // 
            this.fileOpenFileDialog.Filter = "All files|*.*";
            this.fileOpenFileDialog.RestoreDirectory = true;
            this.fileOpenFileDialog.Title = "Open an BAPLIE file";
            this.fileOpenFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.fileOpenFileDialog_FileOk);
            // 
            // includeDryReefersCheckbox
            // 
            this.includeDryReefersCheckbox.EditValue = true;
            this.includeDryReefersCheckbox.Location = new System.Drawing.Point(7, 70);
            this.includeDryReefersCheckbox.Name = "includeDryReefersCheckbox";
            this.includeDryReefersCheckbox.Properties.Caption = "Include positions for dry reefers";
            this.includeDryReefersCheckbox.Size = new System.Drawing.Size(197, 19);
            this.includeDryReefersCheckbox.TabIndex = 16;
            this.includeDryReefersCheckbox.CheckedChanged += new System.EventHandler(this.valuesChanged);
            // 
            // lblIntro2
            // 
            this.lblIntro2.Appearance.Options.UseTextOptions = true;
            this.lblIntro2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblIntro2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblIntro2.Location = new System.Drawing.Point(230, 12);
            this.lblIntro2.Name = "lblIntro2";
            this.lblIntro2.Size = new System.Drawing.Size(413, 39);
            this.lblIntro2.TabIndex = 17;
            this.lblIntro2.Text = resources.GetString("lblIntro2.Text");
            // 
            // lblFirstStep
            // 
            this.lblFirstStep.Location = new System.Drawing.Point(9, 24);
            this.lblFirstStep.Name = "lblFirstStep";
            this.lblFirstStep.Size = new System.Drawing.Size(138, 13);
            this.lblFirstStep.TabIndex = 18;
            this.lblFirstStep.Text = "Select the desired Baplie file:";
            // 
            // grpFileSelect
            // 
            this.grpFileSelect.Controls.Add(this.lblFirstStep);
            this.grpFileSelect.Controls.Add(this.fileTextEdit);
            this.grpFileSelect.Controls.Add(this.includeDryReefersCheckbox);
            this.grpFileSelect.Controls.Add(this.selectFileButton);
            this.grpFileSelect.Location = new System.Drawing.Point(12, 59);
            this.grpFileSelect.Name = "grpFileSelect";
            this.grpFileSelect.Size = new System.Drawing.Size(631, 93);
            this.grpFileSelect.TabIndex = 21;
            this.grpFileSelect.Text = "File selection";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelResultingGridControl);
            this.groupControl1.Location = new System.Drawing.Point(12, 164);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(631, 50);
            this.groupControl1.TabIndex = 23;
            this.groupControl1.Text = "Result / Status";
            // 
            // BayPlanGeneratorForm
            // 
            this.AcceptButton = this.saveAndRestartButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(655, 260);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.grpFileSelect);
            this.Controls.Add(this.lblIntro2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveAndRestartButton);
            this.Controls.Add(this.lblIntro1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BayPlanGeneratorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Container Plan Generator";
            ((System.ComponentModel.ISupportInitialize)(this.fileTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeDryReefersCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileSelect)).EndInit();
            this.grpFileSelect.ResumeLayout(false);
            this.grpFileSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
