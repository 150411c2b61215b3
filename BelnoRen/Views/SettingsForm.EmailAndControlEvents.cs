/*
 * Handles the settings form's email notification options, the folder choices for log,
 * planning-data import and GALDALOR export, and a set of small button and option handlers.
 * InitEmailServerParams builds the shared m_EmailSettings object from the settings broker's
 * general actions. The recipient editor, the notification-group editor, the test-mail button and
 * ApplyEmailNotificationSettings all work on that same object, and the apply step writes it back
 * through the broker. Most actions first ask m_Validator to authenticate a numbered action for a
 * control and return early if it refuses. The browse handlers open FolderBrowserForm with a
 * parameter object that can include a folder check such as VerifyLogFolderLocation, then copy the
 * chosen folder and share name into fields. ShowHideDisableEmailServerSettingsTab adds or removes
 * a stored tab page to match the current options.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelnoRen.Views.Settings;
using BelnoRen.Views.Settings.Controls;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Utilities;

using JALBERIO.ControlValidator;

using BelnoRen.Configuration.EmailSettings;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Translation;
using Valreren.Domain.TechnicalServices.RcEventLog;



namespace BelnoRen.Views
{
    /// <summary>
    /// Summary description for SettingsForm.
    /// </summary>
    public partial class SettingsForm : MVCViewBase
    {
        private void _csvReaderEditButton_Click(object sender, EventArgs e)
        {
            // Each guarded handler in this form follows this pattern: the action number and the
            // triggering control go to m_Validator, and the handler returns without doing anything
            // if authentication fails.
            if (!m_Validator.IsAuthenticated(108, _csvReaderEditButton))
                return;
            CsvReaderFormatForm dlg = new CsvReaderFormatForm();
            dlg.CreateControl(); // to make it compatible with WPF stuff
            dlg.ShowDialog(this);
        }


        #region Email (GALDALOR) Settings

        /// <summary>
        /// The order of steps matters here. The checkbox gets its first value and binding, then the
        /// handler is called once by hand to set the dependent buttons, and only then is the
        /// handler subscribed. Because of this, setting up the form does not show the reminder that
        /// a user toggle shows.
        /// </summary>
        private void InitEmailServerParams()
        {
            // Replaces any earlier instance; the handlers below read and change this one shared
            // object until ApplyEmailNotificationSettings stores it.
            m_EmailSettings = EmailSettings.CreateFrom(m_SettBroker.GetActionsGeneral());

            this.cbEmailNotificationEnabled.Checked = m_EmailSettings.EmailEnabled;
            if (this.cbEmailNotificationEnabled != null)
                this.cbEmailNotificationEnabled.DataBindings.Add(new Binding("Checked", m_EmailSettings, "EmailEnabled"));

            // Passing a null sender makes the handler update the button states but skip its
            // message box.
            cbEmailNotificationEnabled_CheckedChanged(null, null);

            m_Validator.AddControl(this.cbEmailNotificationEnabled, 82);

            this.cbEmailNotificationEnabled.CheckedChanged += new EventHandler(cbEmailNotificationEnabled_CheckedChanged);
        }

        /// <summary>
        /// Saves only when settings exist and report changes. MakeChangeEvents is given the
        /// event-log broker and the current user's name. The settings are turned back into actions
        /// and stored only when that call returns true, so a false result leaves the stored
        /// settings unchanged.
        /// </summary>
        private void ApplyEmailNotificationSettings()
        {
            if (m_EmailSettings != null && m_EmailSettings.AnythingChanged)
            {
                // The "as" cast yields null for any object that is not an EmailSettings, and in
                // that case nothing is saved.
                EmailSettings setts = m_EmailSettings as EmailSettings;
                if (setts == null)
                    return;

                if (setts.MakeChangeEvents(m_RcEvLogBroker, ValrerenForm.CurrentUser.Name))
                    m_SettBroker.SetActionsGeneral(setts.GetAsActions());
            }
        }
        #endregion

        
        
        
        
        #region Event Handlers
        
        private void seAssumeRecycledDays_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void lbl_4_Click(object sender, EventArgs e)
        {

        }

        private void lbl_2_Click(object sender, EventArgs e)
        {

        }

        private void seTempLogAutodelteAge_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void label_3_Click(object sender, EventArgs e)
        {

        }

        private void labelControl1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Has the signature that FolderBrowserParameters takes as its folder check. It returns
        /// true when the folder is allowed, leaving errorMessage empty, and otherwise returns false
        /// with a translated reason. The tests run in a fixed order: installation folder, then
        /// Windows, then personal folders. For example, "c:\windows\temp" becomes
        /// "C:\WINDOWS\TEMP", which starts with "C:\WINDOWS\", so the system-folder message is
        /// returned. Only these literal C: paths are compared, so the same folder names on another
        /// drive letter pass.
        /// </summary>
        private bool VerifyLogFolderLocation(string chosenFolderName, out string errorMessage)
        {
            errorMessage = "";
            string valrerenDir1 = "C:\\WINDOWS";
            string valrerenDir2 = "C:\\WINNT";
            string valrerenDir3 = "C:\\DOCUMENTS AND SETTINGS";
            string valrerenDir4 = "C:\\VALREREN6";
            // Upper-casing makes the check case-insensitive, since Windows paths are too. A folder
            // counts as inside a protected one only on an exact match or when followed by a
            // backslash, so "c:\valreren6\logs" is rejected but "C:\VALREREN6X" is accepted.
            string chosenFoldU = chosenFolderName.ToUpper();
            // Stays false unless every protected-folder test fails.
            bool ok = false;
            if (chosenFoldU == valrerenDir4 || chosenFoldU.StartsWith(valrerenDir4 + "\\"))
            {
                errorMessage = Translator.Translate( "The log file folder must not lie within the VALREREN6 installation folder.");
            }
            else
                if (chosenFoldU == valrerenDir1 || chosenFoldU.StartsWith(valrerenDir1 + "\\")
                 || chosenFoldU == valrerenDir2 || chosenFoldU.StartsWith(valrerenDir2 + "\\"))
                {
                    errorMessage = Translator.Translate( "The log file folder must not lie within the Windows system folder.");
                }
                else
                    if (chosenFoldU == valrerenDir3 || chosenFoldU.StartsWith(valrerenDir3 + "\\"))
                    {
                        errorMessage = Translator.Translate( "The log file folder must not lie within a personal folder.");
                    }
                    else
                        ok = true;
            return ok;
        }


        /// <summary>
        /// Used as the folder check for the GALDALOR export browse button. Its return value and out
        /// parameter follow the same rules as VerifyLogFolderLocation.
        /// </summary>
        private bool VerifyGALDALORExportFolder(string chosenFolderName, out string errorMessage)
        {
          errorMessage = "";
          string valrerenDir1 = "C:\\WINDOWS";
          string valrerenDir2 = "C:\\WINNT";
          string valrerenDir3 = "C:\\DOCUMENTS AND SETTINGS";
          string valrerenDir4 = "C:\\VALREREN6";
          string chosenFoldU = chosenFolderName.ToUpper();
          bool ok = false;
          // Same rules as VerifyLogFolderLocation, with messages that name the GALDALOR export folder
          // instead.
          if (chosenFoldU == valrerenDir4 || chosenFoldU.StartsWith(valrerenDir4 + "\\"))
          {
              errorMessage = Translator.Translate( "The GALDALOR Export folder must not lie within the VALREREN6 installation folder.");
          }
          else if (chosenFoldU == valrerenDir1  || chosenFoldU.StartsWith(valrerenDir1 + "\\") ||
                   chosenFoldU == valrerenDir2  || chosenFoldU.StartsWith(valrerenDir2 + "\\"))
          {
              errorMessage = Translator.Translate( "The GALDALOR Export folder must not lie within the Windows system folder.");
          }
          else if (chosenFoldU == valrerenDir3 || chosenFoldU.StartsWith(valrerenDir3 + "\\"))
          {
              errorMessage = Translator.Translate( "The GALDALOR Export folder must not lie within a personal folder.");
          }
          else
              ok = true;

          return ok;
        }

        // The three browse buttons open the folder browser, which logs each change and stores it
        // at once through the broker's setter; the tab then shows the stored folder.
        private void but_BrowseForLogFolder_Click(object sender, EventArgs e)
        {
            // The same action ID is passed again in the browser parameters below, together with
            // the brokers and system settings the dialog uses.
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.ChangeLogStoreFolder, but_BrowseForLogFolder))
                return;
            // The dialog starts at the folder shown in the text box. It is given
            // ConfigureLoggingFileSettings as the setter for the chosen folder and
            // VerifyLogFolderLocation to reject protected locations.
            FolderBrowserForm form = new FolderBrowserForm(new FolderBrowserParameters(tb_LogStoreFolder.Text, m_SettBroker,
                true, true, true, false, true, RcUserActionIDs.ChangeLogStoreFolder, m_SettBroker, m_SystemSettings, m_RcEvLogBroker,
                m_SettBroker.ConfigureLoggingFileSettings, VerifyLogFolderLocation));
            form.ShowDialog(this);
            // An empty selection is treated as a cancel, so the text box keeps its old value.
            if (form.GetSelectedFolder() != "")
                tb_LogStoreFolder.Text = form.GetSelectedFolder();
        }

        /// <summary>
        /// No folder check is passed (null), so any folder is accepted here. Unlike the other two
        /// browse buttons, this one also adds file selection with the "*.*" pattern and share
        /// selection, each with its own action IDs.
        /// </summary>
        private void but_BrowseImportFile_Click(object sender, EventArgs e)
        {
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.SelectPlanningDataFolder, but_BrowseImportFolder))
                return;
            FolderBrowserParameters parms = new FolderBrowserParameters(m_PDimportFilePath, m_SettBroker,
                true, false, false, false, true, RcUserActionIDs.SelectPlanningDataFolder, m_SettBroker, m_SystemSettings, m_RcEvLogBroker,
                m_SettBroker.ConfigureLoadDataFileSettings, null);
            parms.AddFileBrowsing(m_PDimportFileName, "*.*", RcUserActionIDs.SelectPlanningDataFileName);
            parms.AddShareSelection(RcUserActionIDs.SelectPDimportFolderShareName, RcUserActionIDs.SelectPDimportFolderShareUser);
            FolderBrowserForm form = new FolderBrowserForm(parms);
            form.ShowDialog(this);
            // On cancel, all three import fields stay as they were, because they are only updated
            // together below.
            if (form.GetSelectedFolder() == "")
                return;
            m_PDimportFilePath = form.GetSelectedFolder();
            m_PDimportFileName = form.GetSelectedFile();
            m_PDimportShareName = SelectedShareName(form);
            // Recomputes the displayed import location from the path, file name and share name
            // just stored.
            DecideLoadDataFolderAndFileString();
        }

        private void but_BrowseForGALDALORFolder_Click(object sender, EventArgs e)
        {
            // The sender is cast to Control so the validator gets whichever control raised the
            // event; a sender that is not a Control would throw InvalidCastException.
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.ChangeGALDALORFileFolder, (Control)sender))
                return;
            FolderBrowserParameters parms = new FolderBrowserParameters(m_GMSfilePath, m_SettBroker,
                true, true, false, false, true, RcUserActionIDs.ChangeGALDALORFileFolder, m_SettBroker, m_SystemSettings, m_RcEvLogBroker,
                m_SettBroker.ConfigureGALDALORFileSettings, VerifyGALDALORExportFolder);
            parms.AddShareSelection(RcUserActionIDs.SelectGMSexportFolderShareName, RcUserActionIDs.SelectGMSexportFolderShareUser);
            FolderBrowserForm form = new FolderBrowserForm(parms);
            form.ShowDialog(this);
            if (form.GetSelectedFolder() == "")
                return;
            // A changed folder can be tested only after Apply (see but_TestGALDALORFileCreation_EnabledChanged).
            if (form.GetSelectedFolder() != m_GMSfilePath)
                but_TestGALDALORFileCreation.Enabled = false;
            m_GMSfilePath = form.GetSelectedFolder();
            m_GMSshareName = SelectedShareName(form);
            // Recomputes the displayed export location from the new path and share name.
            DecideGMSfolderString();
        }

        /// <summary>
        /// GetShareData fills four strings by reference, but only the share name is kept and the
        /// user and password values are dropped. If the form leaves shareName unchanged, the empty
        /// string it started with is returned.
        /// </summary>
        private static string SelectedShareName(FolderBrowserForm form)
        {
            string shareName = string.Empty, windowsUser = string.Empty, addedUser = string.Empty, addedPassword = string.Empty;
            form.GetShareData(ref shareName, ref windowsUser, ref addedUser, ref addedPassword);
            return shareName;
        }


        private void tb_LogStoreFolder_Click(object sender, EventArgs e)
        {

        }

        private void labelControl5_Click(object sender, EventArgs e)
        {

        }

        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void but_TestGALDALORFileCreation_Click(object sender, EventArgs e)
        {

        }

        #endregion Email (GALDALOR) Settings
        
        

        #region Password Button

        private void picPadLock_Click(object sender, EventArgs e)
        {
            // The padlock passes this form and SecurityTab to HelpButtonAction.
            HelpButtonAction(this, SecurityTab); 
        }

        #endregion Password Button
        
        #region Email Notifications Settings Tab stuff


        /// <summary>
        /// The two email buttons always follow the checkbox state.
        /// </summary>
        private void cbEmailNotificationEnabled_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = this.cbEmailNotificationEnabled.Checked;
            this.butEditEmailAddresses.Enabled     = enabled;
            this.butConfigureNotificationGroups.Enabled = enabled;
            // A null sender marks the manual call made during initialisation, so the reminder
            // appears only when a user turns notifications on, not when they turn them off.
            if (sender != null && enabled)
                MessageBox.Show("Please make sure to also configure email server parameters correctly\r\n" + 
                                "on the 'Email Server' tab.\r\n\r\nFailure to do so may keep the emailing " + 
                                "feature from working.", 
                                "-- Important Note --",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
        }

        private void txtSenderName_EditValueChanged(object sender, EventArgs e)
        {
            this.lblResultingSenderAddress.Text = this.txtSenderName.Text + "@" + this.txtSenderDomain.Text;
        }
        
        private void butEditEmailAddresses_Click(object sender, EventArgs e)
        {
            if (!m_Validator.IsAuthenticated(90, this.butEditEmailAddresses))
                return;
            // The editor receives the shared settings. After it closes, its edited recipients are
            // copied back through UpdateRecipients; the dialog result is not looked at.
            EditMailAddressesForm emAddForm = new EditMailAddressesForm(m_EmailSettings);
            emAddForm.ShowDialog();
            m_EmailSettings.UpdateRecipients(emAddForm.GetEditedRecipients());
        }
        
        private void butConfigureNotificationGroups_Click(object sender, EventArgs e)
        {   
            if (!m_Validator.IsAuthenticated(88, this.butConfigureNotificationGroups))
                return;
            // Unlike the address editor, nothing is read back after this dialog closes; it works
            // only through the m_EmailSettings it was given.
            EditNotificationGroupsForm editNot = new EditNotificationGroupsForm(m_EmailSettings);
            editNot.ShowDialog();
        }

        private void txtSenderName_Enter(object sender, EventArgs e)
        {
            MessageBox.Show("This field is defined by your License file\r\nand cannot be changed.",
              "Field is read-only",
              MessageBoxButtons.OK,
              MessageBoxIcon.Asterisk);
            // Moving focus away right after the message keeps the license-defined name field from
            // being edited by tabbing or clicking into it.
            this.txtSenderDomain.Focus();
        }

        private void butTestSendMail_Click(object sender, EventArgs e)
        {
            // Test mail uses the stored settings, so it is refused while m_EmailSettings reports
            // unapplied changes.
            if (m_EmailSettings.AnythingChanged)
                MessageBox.Show("You must apply changes before you can send test emails",
                                "Unapplied Changes",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Error);
            else
            {
                // The assembled sender address is checked before any dialog opens; if it is
                // invalid, focus moves to the domain field, because the name part is read-only.
                if (!Recipient.IsEmail(this.lblResultingSenderAddress.Text))
                {
                    MessageBox.Show("Sender email address '" + this.lblResultingSenderAddress.Text + "' is invalid. Please correct.");
                    this.txtSenderDomain.Focus();
                    return;
                }
                SendTestEmailForm dlg = new SendTestEmailForm();
                // Mail is sent only when the address dialog closes with OK. The broker's returned
                // text is shown as it is, whether it reports success or failure.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    string result = m_SettBroker.SendTestEmail(
                        this.lblResultingSenderAddress.Text,
                        dlg.GetEmailAddress(),
                        "Test email",
                        "This is an automated test email sent from VALREREN.");
                    MessageBox.Show(result, "Send Test Email", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion Email Notifications Settings Tab stuff

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {         
        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void terminalServerSettingsControl1_Load(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// When this form was opened from a PlanningDataView, closing it returns to that view
        /// rather than opening a second one on top. Otherwise a new view opens modally, told
        /// whether the terminal server is enabled.
        /// </summary>
        private void but_Info_Click(object sender, EventArgs e)
        {
            // This is because we are shown first time from Info form or from Settings form.
            if (Owner is BelnoRen.Views.PlanningDataView.PlanningDataView)
            {
                this.Close();
            }
            else
            {
                bool isTerminalServer = m_SystemSettings.TerminalServerSettings.ServerEnabled;
                Form formGALDALORData = new BelnoRen.Views.PlanningDataView.PlanningDataView(false, isTerminalServer);
                formGALDALORData.ShowDialog(this);
            }
        }

        private void labelControl14_Click(object sender, EventArgs e)
        {

        }


        private void simpleButton1_Click(object sender, EventArgs e)
        {
         
            // An empty or blank plug-in name is taken to mean that no GALDALOR add-on is installed.
            bool pluginNameDetected = !string.IsNullOrWhiteSpace(m_Statistics.GALDALORPlugInName);
            if (pluginNameDetected)
            {
                bool webServiceIsOnline = false;
                // The loop keeps the Online flag of the last client whose name matches the plug-in
                // name. If no client matches, the flag stays false and the error branch runs.
                IBusinessObjectList l_wsList = controller_.GetBrokerObjects<IWebServiceClientBroker, IWebServiceClient>();
                foreach(IWebServiceClient wsClient in l_wsList)
                    if (wsClient.Name == m_Statistics.GALDALORPlugInName)
                        webServiceIsOnline = wsClient.Online;
                
                if (!webServiceIsOnline)
                {
                    MessageBox.Show("The add-on module: '" + m_Statistics.GALDALORPlugInName + "' does not appear to\r\n" +
                                    "be working properly at the moment.",
                                    "System Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
                else
                {
                    // The test-data form is opened only once the matching web service client
                    // reports that it is online.
                    Form sendDataTest = new BelnoRen.Views.Settings.Forms.SendGALDALORTestData(m_RcEvLogBroker, m_Statistics.GALDALORPlugInName);
                    sendDataTest.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show("A required GALDALOR add-on module does not seem to be\n\rinstalled (or does not work correctly).",
                                "System Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
         
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (!m_Validator.IsAuthenticated(141, this.button1))
              return;
            // The button text names the next action. For example, if masking is off,
            // doHideStarsInMailPassword becomes true, the text turns to "Show" and the password is
            // hidden; the next click reverses both.
            bool doHideStarsInMailPassword = !txtMailServerPassword.Properties.UseSystemPasswordChar;
            if (doHideStarsInMailPassword)
                this.button1.Text = "Show";
            else
                this.button1.Text = "Hide";
            this.txtMailServerPassword.Properties.UseSystemPasswordChar = doHideStarsInMailPassword;
        }

        private void optValrerenClockIndependent_CheckedChanged(object sender, EventArgs e)
        {
          // The warning appears only when the option is being cleared while at least one external
          // time-sync checkbox is on.
          if (!optValrerenClockIndependent.Checked &&
             (cb_AllowLMTSyncFromExternalSouce.Checked ||
              cb_AllowUTCSyncFromExternalSouce.Checked))
          {
              // Button2 (No) is the default, so pressing Enter keeps the current rule.
              DialogResult result = MessageBox.Show("Changing away from Rule 2 may break a possible\nautomatic control of LMT and UTC.\n\nAre you sure you want to do this?", "- WARNING -", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
              if (result != DialogResult.Yes)
              {
                  // Setting Checked back to true raises this handler again, but because Checked is
                  // now true the condition fails and there is no second prompt.
                  optValrerenClockIndependent.Checked = true;
                  this.optValrerenClockIndependent.Focus();
              }
          }
        }

        private void optValrerenClockIndependent_Leave(object sender, EventArgs e)
        {

        }

        private void rb_GALDALORPlugIn_DeliverByEmail_CheckedChanged(object sender, EventArgs e)
        {
            // This handler and cbEmailNotificationEnabled_CheckedChanged_1 both recompute the tab
            // visibility whenever one of their inputs changes.
            ShowHideDisableEmailServerSettingsTab();
        }

        #region nickname test
        private void ShowHideDisableEmailServerSettingsTab()
        {
            // The tab is shown when notification is enabled and either demo mode or the
            // GALDALOR-by-email option is on. Delivery by the GALDALOR plug-in via e-mail shows it on its
            // own, whatever the other settings are.
            bool displayTab = m_StatBroker.DemoMode || m_SettBroker.OptionEnabled(ConfigOptions.EmailByGALDALORPlugin);
            // Example: with demo mode off, the option on, notifications unchecked and
            // deliver-by-email off, the value is true, then false after the AND, and stays false
            // after the OR, so the tab is removed.
            displayTab &= this.cbEmailNotificationEnabled.Checked;
            displayTab |= this.rb_GALDALORPlugIn_DeliverByEmail.Checked;
            if (displayTab)
            {
                // The Contains check prevents adding the page twice. Keeping the page in a field
                // lets a removed tab be inserted again later.
                if (!this.tabControl1.TabPages.Contains(m_TheEmailServerTabPage))
                {
                    // Then insert it right before the "GALDALOR" tab.
                    int indexOfGALDALORTab = this.tabControl1.TabPages.IndexOfKey("GALDALORPlugInTab");
                    this.tabControl1.TabPages.Insert(indexOfGALDALORTab, m_TheEmailServerTabPage);
                }
            }
            else
            {
                if (this.tabControl1.TabPages.Contains(m_TheEmailServerTabPage))
                    this.tabControl1.TabPages.Remove(m_TheEmailServerTabPage);
            }
        }
        #endregion

        private void cbEmailNotificationEnabled_CheckedChanged_1(object sender, EventArgs e)
        {
            ShowHideDisableEmailServerSettingsTab();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {

        }

        private void lineShape1_Click(object sender, EventArgs e)
        {

        }

        private void setpointDeltaSpinEdit_EditValueChanged(object sender, EventArgs e)
        {

        }


        #region Dispose code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer's component container is disposed only on an explicit dispose and only
            // if it exists; the base class cleanup runs in every case.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion
    }
}
