/*
 * A dialog for editing the Windows user kept in system settings. Load fills the name box and puts
 * placeholders in the two password boxes. The TextChanged, Enter and Leave handlers keep four
 * flags up to date, and DecideOKenabled reads them to enable OK. On OK, the name and the chosen
 * password go to the settings broker, and each result leads to an event-log entry, a message box,
 * or both. Every handler reads and writes the same flags, and m_BeingInited must be false before
 * any text change counts as an edit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Valreren.Translation;

using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.IBroker;

using Valreren.Domain.TechnicalServices.RcEventLog;



namespace BelnoRen.Views
{
    /// <summary>
    /// Edits the Windows user held in system settings. Changes are applied only if the name was
    /// edited, or both password boxes were edited and match.
    /// </summary>
    public class CreateWindowsUserForm : ValrerenForm
    {
        #region Fields
        /// <summary>
        /// Called only from OK, where SetValrerenDefinedUser gets the name and password and fills
        /// an error message by ref.
        /// </summary>
        private readonly ISystemSettingsBroker m_SettBroker;
        /// <summary>
        /// Supplies the current name at Load, and at OK both the old name and the stored decrypted
        /// password.
        /// </summary>
        private readonly ISystemSettings m_SystemSettings;

        /// <summary>
        /// Receives one event for each of the four success results, and none for ErrorFromScript or
        /// DoNothingBecauseUserAlreadyExists.
        /// </summary>
        private readonly IRcEventLogBroker m_RcEvLogBroker;
        /// <summary>
        /// Starts true so the text set in Load does not count as an edit. It is also raised around
        /// every placeholder swap, which keeps the TextChanged handlers from marking those as
        /// edits.
        /// </summary>
        private bool m_BeingInited = true;
        /// <summary>
        /// Set by the first real edit of the name box and never cleared.
        /// </summary>
        private bool m_UserNameChanged = false;
        /// <summary>
        /// Set by any real edit of either password box; once set, Enter and Leave stop swapping the
        /// placeholder.
        /// </summary>
        private bool m_PasswordChanged = false;
        /// <summary>
        /// Only meaningful once m_PasswordChanged is set; true lets a name-only change through.
        /// </summary>
        private bool m_PasswordMatch = true; 

        private DevExpress.XtraEditors.SimpleButton but_OK;
        private DevExpress.XtraEditors.SimpleButton but_Cancel;
        private DevExpress.XtraEditors.LabelControl lbl_Password;
        private System.Windows.Forms.TextBox tb_Password;
        private DevExpress.XtraEditors.LabelControl lbl_UserName;
        private System.Windows.Forms.TextBox tb_UserName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.TextBox tb_PasswordRepeated;
        private DevExpress.XtraEditors.LabelControl lbl_Intro;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructors
        /// <summary>
        /// Stores the three dependencies with no null checks, then builds the controls; Load reads
        /// m_SystemSettings later.
        /// </summary>
        public CreateWindowsUserForm(ISystemSettingsBroker settBroker,
            ISystemSettings systemSettings, IRcEventLogBroker rcEvLogBroker)
        {
            m_SettBroker = settBroker;
            m_SystemSettings = systemSettings;
            m_RcEvLogBroker = rcEvLogBroker;

            InitializeComponent();
        } 
        #endregion

        #region event handlers
        /// <summary>
        /// Load runs while m_BeingInited is still true, so these assignments do not raise the
        /// change flags.
        /// </summary>
        private void CreateWindowsUserForm_Load(object sender, EventArgs e)
        {
            tb_UserName.Text = m_SystemSettings.ValrerenDefinedUser.ValrerenDefinedUserName;
            // The placeholder stands for the stored password. It is never sent, because typed
            // password text is only used after m_PasswordChanged is set.
            tb_Password.Text = "***";
            tb_PasswordRepeated.Text = "***";
            m_BeingInited = false;
        }

        /// <summary>
        /// The gate repeats DecideOKenabled's condition. Example: a new name with mismatched
        /// passwords gives m_UserNameChanged true and m_PasswordMatch false, so the block runs but
        /// the stored password is sent. With nothing qualifying, the form just closes.
        /// </summary>
        private void but_OK_Click(object sender, EventArgs e)
        {
             // Apply changes
            if (m_UserNameChanged || (m_PasswordChanged && m_PasswordMatch))
            {
                try
                {
                    WaitForm.Show(Translator.Translate("Applying changes"), true);
                    string oldName = m_SystemSettings.ValrerenDefinedUser.ValrerenDefinedUserName;
                    // On a name-only change, the stored password is reused for the new name.
                    string userPassword = m_SystemSettings.ValrerenDefinedUser.ValrerenDefinedUserPasswordDecrypted;
                    if (m_PasswordChanged && m_PasswordMatch)
                        userPassword = tb_Password.Text.Trim();
                    string errMsg = string.Empty;
                    // The name is passed untrimmed; errMsg is only shown for ErrorFromScript.
                    SetValrerenDefinedUserResults res = m_SettBroker.SetValrerenDefinedUser(tb_UserName.Text, userPassword, ref errMsg);
                    // Closed before any message box so it does not sit over it. The finally block
                    // closes it again if the broker throws.
                    WaitForm.Close();
                    switch (res)
                    {
                        // Logs the new name with an empty old-name field.
                        case SetValrerenDefinedUserResults.UserCreated:
                            m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.SelectValrerenDefinedWindowsUser,
                                    tb_UserName.Text, "", "", Guid.Empty, "Windows user created", "",
                                    ValrerenForm.CurrentUser.Name));
                            MessageBox.Show(Translator.Translate("User ") + tb_UserName.Text +
                                "\n" + Translator.Translate("was succesfully created as limited user on main PC"),
                                Translator.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        // Both the event and the message use the name read before the call, not
                        // the box text.
                        case SetValrerenDefinedUserResults.UserDeleted:
                            m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.SelectValrerenDefinedWindowsUser,
                                    "", oldName, "", Guid.Empty, "Windows user deleted", "",
                                    ValrerenForm.CurrentUser.Name));
                            MessageBox.Show(Translator.Translate("User ") + oldName + 
                                "\n" + Translator.Translate("was succesfully deleted from main PC"),
                                Translator.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        // Logs both names: the new one from the box and the old one from settings.
                        case SetValrerenDefinedUserResults.UserChanged:
                            m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.SelectValrerenDefinedWindowsUser,
                                    tb_UserName.Text, oldName, "", Guid.Empty, "Windows user changed", "",
                                    ValrerenForm.CurrentUser.Name));
                            MessageBox.Show(Translator.Translate("User ") + oldName +
                                "\n" + Translator.Translate("was succesfully deleted, and") +
                                "\n" + Translator.Translate("User ") + tb_UserName.Text +
                                "\n" + Translator.Translate("was succesfully created as administrator on main PC"),
                                Translator.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        case SetValrerenDefinedUserResults.UserPasswordChanged:
                            // The first field holds a mask rather than the password, so the
                            // password does not reach the event log.
                            m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.SelectValrerenDefinedWindowsUser,
                            "********", "", "", Guid.Empty, "Windows user " + tb_UserName.Text + "'s password changed",
                            "", ValrerenForm.CurrentUser.Name));
                            MessageBox.Show(Translator.Translate("Password for user ") + tb_UserName.Text +
                                "\n" + Translator.Translate("was succesfully created/changed on main PC"),
                                Translator.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        // The return skips Close, so the user can correct the input. The finally
                        // block still closes the wait form.
                        case SetValrerenDefinedUserResults.ErrorFromScript:
                            MessageBox.Show(Translator.Translate("The following error occured when") +
                                "\n" + Translator.Translate("attempting to change the Windows user:") + "\n\n" +
                                errMsg, Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Do not close form, because of the error
                            return;
                        // No event is logged here, but the form still closes.
                        case SetValrerenDefinedUserResults.DoNothingBecauseUserAlreadyExists:
                            MessageBox.Show(Translator.Translate("The selected user name ") +
                                tb_UserName.Text + "\n" + Translator.Translate("with the selected password") +
                                "\n" + Translator.Translate("already exists on main PC"),
                                Translator.Translate("No change"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        default:
                            // Any other result throws out of the handler, and the form stays open.
                            throw new ArgumentOutOfRangeException();
                    } 
                }
                finally
                {
                    // Runs on every path out of the try, including the return above and any
                    // exception from the broker or the default case.
                    WaitForm.Close();
                }
            }
            // Close the form
            Close();
        }
        /// <summary>
        /// Clears both boxes so a new password is typed from scratch. Once the password has been
        /// edited, focus changes leave the text alone.
        /// </summary>
        private void tb_Password_Enter(object sender, EventArgs e)
        {
            // Keeps typed text from being wiped when focus comes back to a box.
            if (m_PasswordChanged) return;
            // This handler is wired to the Enter event of both password boxes, but Leave is wired
            // only to tb_Password. Leaving the repeat box unedited therefore leaves both boxes
            // empty.
            m_BeingInited = true;
            tb_Password.Text = "";
            tb_PasswordRepeated.Text = "";
            m_BeingInited = false;
        }

        /// <summary>
        /// If nothing was typed, the placeholder comes back so the fields look unchanged.
        /// </summary>
        private void tb_Password_Leave(object sender, EventArgs e)
        {
            // After a real edit, leaving the box keeps what was typed.
            if (m_PasswordChanged) return;
            m_BeingInited = true;
            tb_Password.Text = "***";
            tb_PasswordRepeated.Text = "***";
            m_BeingInited = false;
        }

        /// <summary>
        /// Marks the name as edited, then re-evaluates OK.
        /// </summary>
        private void tb_UserName_TextChanged(object sender, EventArgs e)
        {
            // Skips changes made by Load and by the placeholder swaps.
            if (m_BeingInited) return;
            // Never reset, even if the name is typed back to its original value.
            m_UserNameChanged = true;
            DecideOKenabled();
        }
        /// <summary>
        /// Example: name untouched and passwords "a" and "ab" give false, so OK is disabled. Typing
        /// "b" into the first box makes them match and enables it.
        /// </summary>
        private void DecideOKenabled()
        {
            // but_OK starts disabled, so only a real edit can enable it.
            but_OK.Enabled = m_UserNameChanged || (m_PasswordChanged && m_PasswordMatch);
        }
        /// <summary>
        /// Example: typing "x" here while the repeat box is empty sets the match to false, so OK
        /// stays disabled until the two boxes are equal.
        /// </summary>
        private void tb_Password_TextChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;
            // Any edit counts, even one that leaves the box empty. Two empty matching boxes would
            // then send an empty password.
            m_PasswordChanged = true;
            // Both password handlers recompute the match, so editing either box updates it.
            m_PasswordMatch = tb_Password.Text.Equals(tb_PasswordRepeated.Text);
            DecideOKenabled();
        }

        /// <summary>
        /// Does the same as tb_Password_TextChanged, so the order in which the boxes are filled
        /// does not matter.
        /// </summary>
        private void tb_PasswordRepeated_TextChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;
            m_PasswordChanged = true;
            m_PasswordMatch = tb_Password.Text.Equals(tb_PasswordRepeated.Text);
            DecideOKenabled();
        } 
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateWindowsUserForm));
            this.but_OK = new DevExpress.XtraEditors.SimpleButton();
            this.but_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Password = new DevExpress.XtraEditors.LabelControl();
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.lbl_UserName = new DevExpress.XtraEditors.LabelControl();
            this.tb_UserName = new System.Windows.Forms.TextBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tb_PasswordRepeated = new System.Windows.Forms.TextBox();
            this.lbl_Intro = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // but_OK
            // 
            this.but_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_OK.Enabled = false;
            this.but_OK.Location = new System.Drawing.Point(75, 160);
            this.but_OK.Name = "but_OK";
            this.but_OK.Size = new System.Drawing.Size(75, 23);
            this.but_OK.TabIndex = 5;
            this.but_OK.Text = "OK";
            this.but_OK.Click += new System.EventHandler(this.but_OK_Click);
            // 
            // but_Cancel
            // 
            this.but_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.but_Cancel.Location = new System.Drawing.Point(162, 160);
            this.but_Cancel.Name = "but_Cancel";
            this.but_Cancel.Size = new System.Drawing.Size(75, 23);
            this.but_Cancel.TabIndex = 4;
            this.but_Cancel.Text = "Cancel";
            // 
            // lbl_Password
            // 
            this.lbl_Password.Location = new System.Drawing.Point(12, 105);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(50, 13);
            this.lbl_Password.TabIndex = 15;
            this.lbl_Password.Text = "Password:";
            // 
            // tb_Password
            // 
            this.tb_Password.BackColor = System.Drawing.Color.LightCyan;
            this.tb_Password.Location = new System.Drawing.Point(109, 102);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(128, 20);
            this.tb_Password.TabIndex = 14;
            this.tb_Password.TextChanged += new System.EventHandler(this.tb_Password_TextChanged);
            this.tb_Password.Leave += new System.EventHandler(this.tb_Password_Leave);
            this.tb_Password.Enter += new System.EventHandler(this.tb_Password_Enter);
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Location = new System.Drawing.Point(12, 79);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(55, 13);
            this.lbl_UserName.TabIndex = 13;
            this.lbl_UserName.Text = "User name:";
            // 
            // tb_UserName
            // 
            this.tb_UserName.BackColor = System.Drawing.Color.LightCyan;
            this.tb_UserName.Location = new System.Drawing.Point(109, 76);
            this.tb_UserName.Name = "tb_UserName";
            this.tb_UserName.Size = new System.Drawing.Size(128, 20);
            this.tb_UserName.TabIndex = 12;
            this.tb_UserName.TextChanged += new System.EventHandler(this.tb_UserName_TextChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 131);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(88, 13);
            this.labelControl1.TabIndex = 17;
            this.labelControl1.Text = "Repeat password:";
            // 
            // tb_PasswordRepeated
            // 
            this.tb_PasswordRepeated.BackColor = System.Drawing.Color.LightCyan;
            this.tb_PasswordRepeated.Location = new System.Drawing.Point(109, 128);
            this.tb_PasswordRepeated.Name = "tb_PasswordRepeated";
            this.tb_PasswordRepeated.PasswordChar = '*';
            this.tb_PasswordRepeated.Size = new System.Drawing.Size(128, 20);
            this.tb_PasswordRepeated.TabIndex = 16;
            this.tb_PasswordRepeated.TextChanged += new System.EventHandler(this.tb_PasswordRepeated_TextChanged);
            this.tb_PasswordRepeated.Enter += new System.EventHandler(this.tb_Password_Enter);
            // 
            // lbl_Intro
            // 
            this.lbl_Intro.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.lbl_Intro.Appearance.Options.UseFont = true;
            this.lbl_Intro.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_Intro.Location = new System.Drawing.Point(12, 12);
            this.lbl_Intro.Name = "lbl_Intro";
            this.lbl_Intro.Size = new System.Drawing.Size(225, 52);
            this.lbl_Intro.TabIndex = 18;
            this.lbl_Intro.Text = "The possible user defined below is created by VALREREN on the main PC. The purpose is to give the Planning System and/or the mail system secure access to import/export files.";
            // 
            // CreateWindowsUserForm
            // 
            this.AcceptButton = this.but_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.but_Cancel;
            this.ClientSize = new System.Drawing.Size(249, 195);
            this.Controls.Add(this.lbl_Intro);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.tb_PasswordRepeated);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.tb_Password);
            this.Controls.Add(this.lbl_UserName);
            this.Controls.Add(this.tb_UserName);
            this.Controls.Add(this.but_OK);
            this.Controls.Add(this.but_Cancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateWindowsUserForm";
            this.Text = "Create Windows user";
            this.Load += new System.EventHandler(this.CreateWindowsUserForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
