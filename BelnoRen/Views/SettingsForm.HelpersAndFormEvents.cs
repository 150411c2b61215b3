/*
 * Part of the settings dialog: it keeps folder, share and padlock displays in step with the
 * current settings, clamps some spin editors, and handles loading, applying and closing.
 * butOK_Click and butApply_Click both go through Apply, which must pass m_Validator before
 * ApplyValues runs. On closing, unsaved changes seen by m_Validator, m_EmailSettings or
 * terminalServerSettingsControl1 prompt the user. A close that is not cancelled restores the
 * thread culture saved in m_OldCulture and m_OldUICulture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using Valreren.Translation;
using DevExpress.XtraGrid;
using Valreren.ModelViewController;
using BelnoRen.Configuration;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using System.Security.Principal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BelnoRen.Views.Settings.Controls;
using JALBERIO.ControlValidator;
using DevExpress.Utils;

namespace BelnoRen.Views
{
    /// <summary>
    /// Summary description for SettingsForm.
    /// </summary>
    public partial class SettingsForm : MVCViewBase
    {
        #region Helpers

        /// <summary>
        /// Builds a name from free text by trimming, lower-casing, turning spaces into dots and
        /// dropping characters IsLegalChar rejects. For example, "  John Smith! " becomes
        /// "john.smith". Dots are trimmed before illegal characters are removed, so "a !" gives
        /// "a.".
        /// </summary>
        private string ConvertToSenderAddress(string s)
        {
            string sender = "";
            string str = s.Trim().ToLower().Replace(' ', '.').Trim('.');
            foreach (char c in str)
            {
                if (IsLegalChar(c))
                    sender = sender + c;
            }
            return sender;
        }

        private bool IsLegalChar(char c)
        {
            // char.IsLetterOrDigit also accepts non-ASCII Unicode letters, so "é" is kept.
            if (char.IsLetterOrDigit(c) || c == '.' || c == '_')
                return true;
            return false;
        }

        public void SelectStartTab(bool planningDataFileTab, bool planningDataOnlineTab)
        {
            // If both flags are true the online tab wins. If neither is true the selected tab is
            // left as it is.
            if (planningDataOnlineTab)
                tabControl1.SelectTab("terminalServerTab");
            else if (planningDataFileTab)
                tabControl1.SelectTab("LoadDataImportTab");
        }
        #endregion

        #region Misc controls
        //-----------------------------------------------------------------------------------------------
        private void DecideLoadDataFolderAndFileString()
        {
            // A blank or whitespace-only import path clears the display and hides the share
            // controls. The share name is not trimmed, so a whitespace-only share still shows.
            if (!m_PDimportFilePath.Trim().Equals(string.Empty))
            {
                bool doShare = !m_PDimportShareName.Equals(string.Empty);
                _loadDataShareLabel.Visible = doShare;
                _loadDataSharePath.Visible = doShare;
                // Shows the full file path, for example folder "data" and name "plan.txt" give
                // "data\plan.txt". The tooltip repeats it so a long path can be read whole.
                _loadDataFolderName.Text = System.IO.Path.Combine(m_PDimportFilePath, m_PDimportFileName);
                toolTip1.SetToolTip(_loadDataFolderName, _loadDataFolderName.Text);
                if (doShare)
                {
                    _loadDataSharePath.Text = m_PDimportShareName;
                    toolTip1.SetToolTip(_loadDataSharePath, m_PDimportShareName);
                }
            }
            else
            {
                _loadDataShareLabel.Visible = false;
                _loadDataSharePath.Visible = false;
                _loadDataFolderName.Text = string.Empty;
            }
        }

        private void DecideGMSfolderString()
        {
            // Mirrors DecideLoadDataFolderAndFileString, but writes the same folder and share
            // values into both the main controls and the _PlugIn copies.
            if (!m_GMSfilePath.Trim().Equals(string.Empty))
            {
                bool doShare = !m_GMSshareName.Equals(string.Empty);
                te_GALDALORFolderShareLabel.Visible = doShare;
                te_GALDALORFolderShareLabel_PlugIn.Visible = doShare;
                te_GALDALORFolderSharePath.Visible = doShare;
                te_GALDALORFolderSharePath_PlugIn.Visible = doShare;
                te_GALDALORFolder.Text = m_GMSfilePath;
                te_GALDALORFolder_PlugIn.Text = m_GMSfilePath;
                toolTip1.SetToolTip(te_GALDALORFolder, te_GALDALORFolder.Text);
                if (doShare)
                {
                    te_GALDALORFolderSharePath.Text = m_GMSshareName;
                    te_GALDALORFolderSharePath_PlugIn.Text = m_GMSshareName;
                    toolTip1.SetToolTip(te_GALDALORFolderSharePath, m_GMSshareName);
                    toolTip1.SetToolTip(te_GALDALORFolderSharePath_PlugIn, m_GMSshareName);
                }
            }
            else
            {
                te_GALDALORFolderShareLabel.Visible = false;
                te_GALDALORFolderShareLabel_PlugIn.Visible = false;
                te_GALDALORFolderSharePath.Visible = false;
                te_GALDALORFolderSharePath_PlugIn.Visible = false;
                te_GALDALORFolder.Text = string.Empty;
                te_GALDALORFolder_PlugIn.Text = string.Empty;
            }
        }


        #endregion Misc controls

        #region GALDALOR controls

        /// <summary>
        /// On change in state of test button, change state of test label.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void but_TestGALDALORFileCreation_EnabledChanged(object sender, EventArgs e)
        {
            // The label text is passed through Translator, so it follows the current UI language.
            if (but_TestGALDALORFileCreation.Enabled)
                labelControl6.Text = Translator.Translate("Click test button to create a GALDALOR export file now.");
            else
            {
                labelControl6.Text = Translator.Translate("The folder has been changed. Click Apply before test button can be used.");
            }
        }

        #endregion


        #region User authentication


        private void ArrangeSecurityLevelIndicators()
        {
            // Creates the open padlock only when it does not exist yet, so the positioning below
            // always has a control to measure against.
            if (picPadLockOpen == null)
            {
                picPadLockOpen = new PictureEdit();
                picPadLockOpen.Image = Properties.Resources.Padlock_Unlocked;
            }

            picPadLockLocked4.Visible = false;       // I doubt anyone would use this option, so we should always hide it
            if (!cbUserAuthenticationEnabled.Checked)
            {
                picPadLockOpen.Visible = true;
                picPadLockLocked1.Visible = false;
                picPadLockLocked2.Visible = false;
                picPadLockLocked3.Visible = false;
            }
            else
            {
                // Locks are laid out from right to left. Locked1's right edge lines up with the
                // open padlock's right edge, then each further lock sits directly left of the
                // previous one. With the open padlock at Left 100 and Width 24, and each lock 16
                // wide, the Lefts are 108, 92 and 76.
                picPadLockLocked1.Visible = true;
                picPadLockLocked1.Left = picPadLockOpen.Left + picPadLockOpen.Width - picPadLockLocked1.Width;
                picPadLockOpen.Visible = false;
                if (!chkUsePasswords.Checked)
                {
                    picPadLockLocked2.Visible = false;
                    picPadLockLocked3.Visible = false;
                }
                else
                {
                    picPadLockLocked2.Visible = true;
                    picPadLockLocked2.Left = picPadLockLocked1.Left - picPadLockLocked2.Width;
                    picPadLockLocked3.Visible = true;
                    picPadLockLocked3.Left = picPadLockLocked2.Left - picPadLockLocked3.Width;
                }
            }
        }

        #endregion

        #region Misc helpers

        /// <summary>
        /// Only the title is translated here; s is shown as given, so callers must pass text that
        /// is already translated.
        /// </summary>
        private SuperToolTip GenerateGuidelineTip(string s)
        {
            SuperToolTip stt = new SuperToolTip();
            SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
            args.Title.Text = Translator.Translate("Guidelines:");
            args.Contents.Text = s;
            stt.Setup(args);
            return stt;
        }


        #endregion

        #region Validate and close

        /// <summary>
        /// Does nothing here. Unsaved changes are found when closing, through m_Validator and the
        /// other settings objects.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }
        #endregion

        #region Show wait window
        /// <summary>
        /// For custom loading
        /// </summary>
        /// <returns></returns>
        protected override WaitFormOptions ShowWaitWindow()
        {
            return WaitFormOptions.Always;
        }
        #endregion

        #region Events
 
        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // m_EmailSettings is null-checked before use, while the other two sources are read
            // directly.
            if (m_Validator.AnyControlChanged() || (m_EmailSettings != null && m_EmailSettings.AnythingChanged) || terminalServerSettingsControl1.HasChanged)
            {
                DialogResult result = MessageBox.Show(this, Translator.Translate("You have made changes that will be lost.") +
                                        "\r\n\r\n" + Translator.Translate("Proceed anyway?"), Translator.Translate("Setup"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result == System.Windows.Forms.DialogResult.No)
                    e.Cancel = true;
            }

            if (!e.Cancel)
            {
                int tmp1;
                System.IComparable tmp2;
                // Changing any of the four authentication options clears the current user. The out
                // values are only needed to call IsControlChanged and are not used.
                if (m_Validator.IsControlChanged(cbUserAuthenticationEnabled, out tmp1, out tmp2)
                    || m_Validator.IsControlChanged(chkUsePasswords, out tmp1, out tmp2)
                    || m_Validator.IsControlChanged(chkBindToWindowsUser, out tmp1, out tmp2)
                    || m_Validator.IsControlChanged(chkLogOffByTimer, out tmp1, out tmp2))
                       Valreren.Foundation.UserAuthenticationMonitor.UserAuthenticationMonitor.ClearCurrentUser();

                // Restore old culture
                System.Threading.Thread.CurrentThread.CurrentCulture = m_OldCulture;
                // This runs only when the close goes ahead, so a cancelled close keeps the culture
                // the dialog is using.
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_OldUICulture;
            }
        }

        private void butApply_Click(object sender, EventArgs e)
        {
            // The result is ignored, because Apply has already shown any message and the form
            // stays open in every case.
            Apply();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            if (Apply())
            {
                // _interceptClose is a one-shot flag. When set, one successful OK applies the
                // values but keeps the form open and clears the flag, so the next OK closes.
                if (_interceptClose)
                {
                    _interceptClose = false;
                    return;
                }
                Close();
            }
        }

        private void SettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the same handler method, so the button no longer refers to the closed form.
            but_TestGALDALORFileCreation.EnabledChanged -= new EventHandler(but_TestGALDALORFileCreation_EnabledChanged);
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Enter triggers OK and Escape triggers Cancel.
            this.AcceptButton = butOK;
            this.CancelButton = butCancel;

            // optLocationNotEmpty.Top must be read before it is overwritten, so the two visible
            // options move up into the slots of the next option and the hidden one leaves no gap.
            optLocationAny.Top = optLocationNotEmpty.Top;
            optLocationNotEmpty.Top = optLocationInContainerPlan.Top;
            optLocationInContainerPlan.Visible = false;
        }

        private void _loadDataCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group box also disables every control inside it.
            groupBox1.Enabled = _loadDataCheckBox.Checked;
        }

        private void setpointDeltaSpinEdit_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            // Marking the event handled stops the editor's own increment, so each click changes
            // the value by exactly 0.1, then m_Validator.ShapeValue is applied to the result.
            e.Handled = true;
            double currentValue = (double)setpointDeltaSpinEdit.Value;
            if (e.IsSpinUp)
                setpointDeltaSpinEdit.Value += new decimal(1, 0, 0, false, 1);
            else if (!e.IsSpinUp)
                setpointDeltaSpinEdit.Value -= new decimal(1, 0, 0, false, 1);
            m_Validator.ShapeValue(setpointDeltaSpinEdit);
        }

        private void seTempLogAutodelteAge_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            int currentValue = (int)seTempLogAutodelteAge.Value;
            // Stops spinning below zero; spinning up has no limit here. From 1, a click down gives
            // 0, and a further click down leaves it at 0.
            if (!e.IsSpinUp && currentValue <= 0)
            {
                e.Handled = true;
            }
        }

        private void seAssumeRecycledDays_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            int currentValue = (int)seAssumeRecycledDays.Value;
            // Keeps spinning within 1 to 14 days: up is blocked at 14 or more, down at 1 or less.
            // Only spin clicks are limited here, not typed values.
            if (e.IsSpinUp && currentValue >= 14)
            {
                e.Handled = true;
            }
            else if (!e.IsSpinUp && currentValue <= 1)
            {
                e.Handled = true;
            }

        }

        private bool verifyLoadDataFileName()
        {
            bool valid = false;
            // An empty or whitespace-only name is invalid. Otherwise the untrimmed name is
            // checked, so leading spaces pass but any character from Path.GetInvalidFileNameChars
            // fails it.
            if (m_PDimportFileName.Trim() != "")
            {
                valid = (m_PDimportFileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0);
            }
            return valid;
        }

        #endregion

        #region Apply

        private bool Apply()
        {
            // we don't know if we have any changes here so we always must return false and stay in the form.
            if (!m_Validator.CanApply(this))
                return false;

            // Focus is set again after the message box closes, because the box takes focus while
            // it is open, so the user lands on the bad value.
            if (!m_Validator.AllControlsValid())
            {
                m_Validator.GetFirstInvalidControl().Focus();
                MessageBox.Show(Translator.Translate("One or more values are invalid. Please correct."),
                                Translator.Translate("Invalid value"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_Validator.GetFirstInvalidControl().Focus();
                return false;
            }

            // Values are only written after all controls are valid, so a failed check leaves the
            // stored settings unchanged.
            ApplyValues();

            return true;
        }
        #endregion
    }
}
