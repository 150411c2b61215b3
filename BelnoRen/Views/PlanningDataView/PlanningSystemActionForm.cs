/*
 * Runs one of three planning-system actions from a dialog: reading a planning-data file, asking
 * the planning system to resend all its data, or sending all container data to it. The constructor
 * only stores the chosen option and a file path. Load then fetches the brokers and settings,
 * builds the import controller and lays out the form for that option. The OK click dispatches on
 * the same option, while Browse picks a new file, records it in PlanningDataLocalFileImportHandler
 * and reads it. Both file paths go through StartFileReading, which reads m_LastReadFile,
 * m_Settings and iPC, so Load must run before any click.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using DevExpress.XtraEditors;

using Valreren.Framework.Business.IBroker;
using Valreren.Domain.TechnicalServices.RcEventLog;

using BaseMonitorWpfLibrary;

using Valreren.Translation;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;

namespace BelnoRen.Views.PlanningDataView
{
    /// <summary>
    /// Dialog for one of three planning-system actions. The title, intro text, OK caption and
    /// visible controls depend on the option passed in.
    /// </summary>
    public class PlanningSystemActionForm : MVCViewBase
    {
        /// <summary>
        /// Fixed at construction. It picks both the layout built in Load and the action run by the
        /// OK click, so the two switches must stay in step.
        /// </summary>
        private readonly PlanningSysDropDownOptions m_SelectedOption;
        /// <summary>
        /// Null until Load runs. Both the OK click and iPC use it.
        /// </summary>
        private IReeferContainerBroker m_ContainerBroker;
        /// <summary>
        /// Null until Load runs. Every action logs through it, including file reads.
        /// </summary>
        private IRcEventLogBroker m_RcEventlogBroker;
        private ISystemSettings m_Settings;
        private SimpleButton simpleButton_Cancel;
        private SimpleButton simpleButton_OK;
        private SimpleButton butBrowse;
        private System.Windows.Forms.Label lblIntro;
        private System.Windows.Forms.Label lblLastReadFileIntro;
        private System.Windows.Forms.Label lblLastReadFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// The path that "Read now" reads. It starts as the constructor argument and is replaced by
        /// each file chosen through Browse, so a later read uses the new choice.
        /// </summary>
        private string m_LastReadFile = string.Empty;
        /// <summary>
        /// Created in Load around the same container broker. StartFileReading fails with a null
        /// reference if it runs before Load.
        /// </summary>
        private ImportContainerController iPC = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// No broker or controller access happens here. The settings and brokers are only filled in
        /// Load.
        /// </summary>
        public PlanningSystemActionForm(PlanningSysDropDownOptions selectedOption, string lastReadFile)
        {
            InitializeComponent();
            m_SelectedOption = selectedOption;
            m_LastReadFile = lastReadFile;
        }

        #region event handlers

        private void PlanningSystemActionForm_Load(object sender, EventArgs e)
        {
            // Brokers and settings are fetched on Load, and the click handlers rely on them having
            // been set here.
            m_ContainerBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            m_RcEventlogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();
            // Uses the first settings object and throws if the broker returns none.
            m_Settings = (ISystemSettings) ((IList) controller_.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>())[0];
            // The import controller gets the container broker. The other file-read inputs come
            // from m_Settings on each call.
            iPC = new ImportContainerController(m_ContainerBroker);
            // Clears the designer placeholder so nothing shows when there is no previous file.
            lblLastReadFile.Text = string.Empty;
            // Each branch sets the window title and the OK caption. The intro label text is always
            // replaced, but lblLastReadFile only gets text when a previous file exists.
            switch (m_SelectedOption)
            {
                case PlanningSysDropDownOptions.ReadFile:
                    Text = Translator.Translate("Read planning data file");
                    simpleButton_OK.Text = Translator.Translate("Read now");
                    // With no previous file, "Read now" has nothing to read, so only "Browse and
                    // Read" stays usable.
                    if (String.IsNullOrWhiteSpace(m_LastReadFile))
                    {
                        lblIntro.Text =
                            Translator.Translate(
                                                 "Select the \"Browse and Read\" button to choose and read a planning data file.");
                        simpleButton_OK.Enabled = false;
                    }
                    else
                    {
                        lblIntro.Text =
                            Translator.Translate(
                                                 "Select the \"Browse and Read\" button to choose and read a planning data file, or select \"Read now\" to read the shown planning data file.");
                        // Shows the full path in the bordered label, so the user sees which file
                        // "Read now" would read.
                        lblLastReadFile.Text = m_LastReadFile;
                    }
                    break;
                case PlanningSysDropDownOptions.ReadAllOnline:
                    Text = Translator.Translate("Read all planning data");
                    lblIntro.Text = Translator.Translate("The planning system will start resending data to VALREREN regarding all currently planned containers.\n" +
                                                         "The communication takes place in the background and may take a few minutes to complete.");
                    // The file row and the Browse button only apply to file reading, so they are
                    // hidden for both online actions.
                    lblLastReadFileIntro.Visible = false;
                    lblLastReadFile.Visible = false;
                    butBrowse.Visible = false;
                    simpleButton_OK.Text = Translator.Translate("Read now");
                    // Removes the space left by the hidden last-file row. This is done in both
                    // non-file cases.
                    Height -= 30;
                    break;
                case PlanningSysDropDownOptions.SendAllOnline:
                    Text = Translator.Translate("Send all container data");
                    lblIntro.Text = Translator.Translate("VALREREN will start sending data to the Planning System regarding all currently known containers.\n" +
                                                         "The communication takes place in the background and may take a few minutes to complete.");
                    lblLastReadFileIntro.Visible = false;
                    lblLastReadFile.Visible = false;
                    butBrowse.Visible = false;
                    simpleButton_OK.Text = Translator.Translate("Send now");
                    Height -= 30;
                    break;
            }
        }

        /// <summary>
        /// Empty override. These notifications change nothing in this dialog.
        /// </summary>
        public override void Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty override. Business-object changes do not update this dialog.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        /// <summary>
        /// Lets the user choose a file, then reads it at once. "Read now" is not needed after this.
        /// </summary>
        private void butBrowse_Click(object sender, EventArgs e)
        {
            // Pre-selects the filter index and file from the last successful choice.
            openFileDialog1.FilterIndex = PlanningDataLocalFileImportHandler.LastUsedIndex;
            // Replaces the designer's placeholder name. With no previous file the dialog opens
            // with an empty name box.
            openFileDialog1.FileName = m_LastReadFile;
            var result = openFileDialog1.ShowDialog(this);
            // On Cancel nothing is saved or read, and this form stays open.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Saved before reading, so the choice is remembered even if reading reports an
                // error.
                PlanningDataLocalFileImportHandler.SaveLastReadFile(openFileDialog1.FileName, openFileDialog1.FilterIndex);
                // Must be set before StartFileReading, which reads from this field rather than
                // from the dialog.
                m_LastReadFile = openFileDialog1.FileName;
                StartFileReading();
                // The dialog closes after a chosen file has been read, whether or not the read
                // succeeded.
                Close();
            }
        }

        /// <summary>
        /// Runs the action for m_SelectedOption. For ReadFile it reads the file currently held in
        /// m_LastReadFile.
        /// </summary>
        private void simpleButton_OK_Click(object sender, EventArgs e)
        {
            switch (m_SelectedOption)
            {
                case PlanningSysDropDownOptions.ReadFile:
                    StartFileReading();
                    break;
                case PlanningSysDropDownOptions.ReadAllOnline:
                    // Only the request is issued here. The intro text tells the user that the
                    // exchange runs in the background.
                    m_ContainerBroker.ReloadAllDataFromPlanningSystem();
                    // The event carries only the action ID, a fixed description and the current
                    // user's name. The other text fields are empty and the ID is Guid.Empty.
                    m_RcEventlogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ReadFromPlanningSystem, "", "", "", Guid.Empty,
                                                                        "Planning data import", "",
                                                                        ValrerenForm.CurrentUser.Name));
                    break;
                case PlanningSysDropDownOptions.SendAllOnline:
                    // As with the read request, only the request is issued here. Completion is not
                    // awaited.
                    m_ContainerBroker.SendAllDataToPlanningSystem();
                    m_RcEventlogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.SendToPlanningSystem, "", "", "", Guid.Empty,
                                                                        "Planning data export", "",
                                                                        ValrerenForm.CurrentUser.Name));
                    break;
            }
            // Closes for every option, including after a failed file read.
            Close();
        }

        /// <summary>
        /// Closes without running any action or saving anything.
        /// </summary>
        private void simpleButton_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs however the form closes, whether by OK, Browse, Cancel or the window's close box.
        /// </summary>
        private void PlanningSystemActionForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // openFileDialog1 is not added to components, so Dispose would not release it. It is
            // disposed here instead.
            openFileDialog1.Dispose();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Shared by "Read now" and "Browse and Read". Either way the file read is whatever
        /// m_LastReadFile holds at call time.
        /// </summary>
        private void StartFileReading()
        {
            // The attempt is logged before reading, so failed reads are logged too. Only the file
            // name goes into the log, not the full path.
            m_RcEventlogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.FetchPlanningDataFileNow, Path.GetFileName(m_LastReadFile),
                                                                "", "", Guid.Empty, "Planning data import", "",
                                                                ValrerenForm.CurrentUser.Name));
            // Filled by the handler through ref only when reading fails. It stays empty on
            // success.
            string errorMessage = string.Empty;
            // On failure the handler returns false and fills errorMessage, which is shown to the
            // user. The load-data settings are passed through unchanged.
            if (!iPC.ReadLoadDataHandler(m_LastReadFile, ref errorMessage, m_Settings.LoadDataParams.Strictness,
                                         m_Settings.LoadDataParams.LocationRequirement,
                                         m_Settings.LoadDataParams.BadSetpointResult,
                                         m_Settings.LoadDataParams.ImportErrorAlarmSetting))
                System.Windows.Forms.MessageBox.Show(
                                                     Translator.Translate(
                                                                          "Your \"Read now\" attempt resulted in following error:") +
                                                     "\n" + errorMessage, Translator.Translate("Error"),
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Hand);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // With disposing true, the designer components are released. With false, only the base
            // class runs.
            if (disposing)
            {
                if (components != null)
                {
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(PlanningSystemActionForm));
            this.simpleButton_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_OK = new DevExpress.XtraEditors.SimpleButton();
            this.butBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.lblIntro = new System.Windows.Forms.Label();
            this.lblLastReadFileIntro = new System.Windows.Forms.Label();
            this.lblLastReadFile = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // simpleButton_Cancel
            // 
            this.simpleButton_Cancel.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                 ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_Cancel.CausesValidation = false;
            this.simpleButton_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton_Cancel.Location = new System.Drawing.Point(472, 96);
            this.simpleButton_Cancel.Name = "simpleButton_Cancel";
            this.simpleButton_Cancel.Size = new System.Drawing.Size(62, 20);
            this.simpleButton_Cancel.TabIndex = 30;
            this.simpleButton_Cancel.Text = "Cancel";
            this.simpleButton_Cancel.Click += new System.EventHandler(this.simpleButton_Cancel_Click);
            // 
            // simpleButton_OK
            // 
            this.simpleButton_OK.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                 ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButton_OK.Location = new System.Drawing.Point(385, 96);
            this.simpleButton_OK.Name = "simpleButton_OK";
            this.simpleButton_OK.Size = new System.Drawing.Size(82, 20);
            this.simpleButton_OK.TabIndex = 29;
            this.simpleButton_OK.Text = "OK";
            this.simpleButton_OK.Click += new System.EventHandler(this.simpleButton_OK_Click);
            // 
            // butBrowse
            // 
            this.butBrowse.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butBrowse.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butBrowse.Location = new System.Drawing.Point(435, 63);
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Size = new System.Drawing.Size(99, 20);
            this.butBrowse.TabIndex = 31;
            this.butBrowse.Text = "Browse and Read";
            this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // lblIntro
            // 
            this.lblIntro.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIntro.Location = new System.Drawing.Point(12, 9);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(520, 39);
            this.lblIntro.TabIndex = 32;
            this.lblIntro.Text = "Enter new correct ID:";
            // 
            // lblLastReadFileIntro
            // 
            this.lblLastReadFileIntro.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLastReadFileIntro.Location = new System.Drawing.Point(12, 47);
            this.lblLastReadFileIntro.Name = "lblLastReadFileIntro";
            this.lblLastReadFileIntro.Size = new System.Drawing.Size(87, 19);
            this.lblLastReadFileIntro.TabIndex = 33;
            this.lblLastReadFileIntro.Text = "Last read file:";
            // 
            // lblLastReadFile
            // 
            this.lblLastReadFile.BackColor = System.Drawing.Color.White;
            this.lblLastReadFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLastReadFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLastReadFile.Location = new System.Drawing.Point(12, 64);
            this.lblLastReadFile.Name = "lblLastReadFile";
            this.lblLastReadFile.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblLastReadFile.Size = new System.Drawing.Size(413, 20);
            this.lblLastReadFile.TabIndex = 34;
            this.lblLastReadFile.Text = "Enter new correct ID:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // PlanningSystemActionForm
            // 
            this.AcceptButton = this.simpleButton_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButton_Cancel;
            this.ClientSize = new System.Drawing.Size(544, 128);
            this.Controls.Add(this.lblLastReadFile);
            this.Controls.Add(this.lblLastReadFileIntro);
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.butBrowse);
            this.Controls.Add(this.simpleButton_Cancel);
            this.Controls.Add(this.simpleButton_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PlanningSystemActionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PlanningSystemActionForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PlanningSystemActionForm_FormClosed);
            this.Load += new System.EventHandler(this.PlanningSystemActionForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
