/*
 * Runs a backup or settings export for the user: they tick the items to include, pick a writable
 * folder, and the broker builds a backup on the server, which is then downloaded in fragments into
 * that folder. The Start click builds a list of chunk ids and runs a BackupCommand, and its
 * Progress events fill the bar up to about two thirds. On success its Finished event starts a
 * worker thread running TransferFile, which pulls 300000-byte fragments and reports through
 * DisplayMessage on the UI thread, filling the last third. While work is running the Start button
 * stays disabled, and OnClosing treats that as a veto on closing; m_BlockCloseOnce adds a one-time
 * veto after some failures.
 */
namespace BelnoRen.Views.BackupForm
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.IO;
    using System.Globalization;
    using System.Threading;

    using Valreren.Domain.TechnicalServices.BackupRestore;
    using Valreren.Framework.Business.IBroker;
    using Valreren.Utilities;

    /// <summary>
    /// In export mode only the export group of check boxes is usable; otherwise only the backup
    /// group is.
    /// </summary>
    public class BackupForm : ValrerenForm
    {
        private readonly ISystemSettingsBroker m_Broker;
        /// <summary>
        /// Set when Cancel is pressed during work, so that a failed command is reported as a
        /// cancellation rather than with the command's failure reason.
        /// </summary>
        private bool m_CanceledByUser = false;
        /// <summary>
        /// Vetoes exactly one close attempt. Both buttons carry a DialogResult, which in a modal
        /// dialog asks the form to close after their click. Paths that must keep the form open set
        /// this flag so the next OnClosing cancels.
        /// </summary>
        private bool m_BlockCloseOnce = false;

        /// <summary>
        /// Carries one status update from TransferFile to DisplayMessage: two texts, an error flag,
        /// and the fragment position used to place the progress bar.
        /// </summary>
        private class MessageEventArgs : EventArgs
        {
            string status;

            public string Status
            {
                get { return status; }
                set { status = value; }
            }

            string message;

            public string Message
            {
                get { return message; }
                set { message = value; }
            }

            bool isErr;

            public bool IsErr
            {
                get { return isErr; }
                set { isErr = value; }
            }

            int fragmentNo;

            public int FragmentNo
            {
                get { return fragmentNo; }
                set { fragmentNo = value; }
            }

            int fragmentsTotal;

            public int FragmentsTotal
            {
                get { return fragmentsTotal; }
                set { fragmentsTotal = value; }
            }
        }


        /// <summary>
        /// Broker command of the Backup type. It carries the selected chunk ids and is sent under
        /// the current user's name.
        /// </summary>
        private class BackupCommand : Valreren.Utilities.BrokerCommand
        {
            public BackupCommand(ICommandable broker, List<int> chunksToInclude)
                : base(broker, (int)Valreren.Framework.Business.IBroker.CommandType.Backup, "", new BackupCommandParams(chunksToInclude), ValrerenForm.CurrentUser.Name, null, false)
            { }

        }


        /// <summary>
        /// Holds the running command between the Start click and its Finished event, and Cancel
        /// uses it to abort the server side.
        /// </summary>
        private BackupCommand m_Command = null;

        public BackupForm(ISystemSettingsBroker theBroker, bool exportVersion)
        {
            m_ExportVersion = exportVersion;
            InitializeComponent();

            m_Broker = theBroker;
        }

        private readonly bool m_ExportVersion = false;
       
        /// <summary>
        /// Captures the UI thread's cultures so the worker thread can translate texts the same way.
        /// It then resets the display and pre-ticks the default item for the mode.
        /// </summary>
        private void BackupForm_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            m_MyCulture = Thread.CurrentThread.CurrentCulture;
            m_MyUICulture = Thread.CurrentThread.CurrentUICulture;

            ClearGui();

            if (m_ExportVersion)
            {
                check_ValrerenSettings.Checked = true;
                this.Text = Valreren.Translation.Translator.Translate("Configuration Data Export");
            }
            else
            {
                check_SystemData.Checked = true;
            }
        }

        /// <summary>
        /// Returns the name of the check box that Load pre-ticks for the current mode.
        /// </summary>
        protected override string GetF1control()
        {
            if (m_ExportVersion)
                return check_ValrerenSettings.Name;
            else
                return check_SystemData.Name;
        }



        /// <summary>
        /// Cancels the close while work runs (Start disabled) or once after the flag is set. The
        /// flag is cleared on every call, so a second attempt succeeds.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = !but_Start.Enabled || m_BlockCloseOnce;
            m_BlockCloseOnce = false; // one off only
        }

        /// <summary>
        /// Turns on at most one of the two include groups, and only when enable is true; the other
        /// mode's group is always off.
        /// </summary>
        private void DecideEnabled(bool enable)
        {
            if (m_ExportVersion)
            {
                lbl_BackupDescription.Enabled = false;
                lbl_ExportDescription.Enabled = enable;
                grpBackupIncludes.Enabled = false;
                grpExportIncludes.Enabled = enable;
            }
            else
            {
                lbl_BackupDescription.Enabled = enable;
                lbl_ExportDescription.Enabled = false;
                grpBackupIncludes.Enabled = enable;
                grpExportIncludes.Enabled = false;
            }
        }
        /// <summary>
        /// Restores the idle state: green bar at zero, Start enabled, and the status group greyed
        /// until the next run locks the GUI.
        /// </summary>
        private void ClearGui()
        {
            ShowMessage(Valreren.Translation.Translator.Translate("Idle..."), Valreren.Translation.Translator.Translate("Ready"));
            progressBarControl1.Position = 0;
            progressBarControl1.Properties.StartColor = Color.Green;
            progressBarControl1.Properties.EndColor = Color.Lime;
            LockGui(false);

            group_Status.Enabled = false;

            DecideEnabled(true);

        }

        public delegate void LockGUI(bool doLock);

        /// <summary>
        /// Can be called from the worker thread at the end of TransferFile. Invoke marshals the
        /// call to the UI thread and waits for it to finish.
        /// </summary>
        private void LockGui(bool doLock)
        {
            if (BusyIndicator.InvokeRequired)
            {
                object[] p = new object[] { doLock };
                Invoke(new LockGUI(LockGui), p);
            }
            else
            {
                BusyIndicator.Visible = doLock;
                // Start's Enabled state doubles as the "work in progress" marker read by OnClosing
                // and by the Cancel button.
                but_Start.Enabled = !doLock;
                DecideEnabled(!doLock);

                if (doLock)
                    group_Status.Enabled = true;

                // The same button closes the idle form or cancels running work, so its caption
                // follows the lock state.
                but_Cancel.Text = (doLock) ? Valreren.Translation.Translator.Translate("Cancel") : Valreren.Translation.Translator.Translate("Close");

            }
        }


        private void ShowMessage(string status, string message)
        {
            lbl_Status.Text = status;
            lbl_Message.Text = message;
        }

        /// <summary>
        /// The bar turns red here and stays red until ClearGui sets it back to green.
        /// </summary>
        private void ShowErrorMessage(string status, string ErrorMsg)
        {
            lbl_Status.Text = status;
            lbl_Message.Text = ErrorMsg;
            progressBarControl1.Properties.StartColor = Color.DarkRed;
            progressBarControl1.Properties.EndColor = Color.Red;
        }

        /// <summary>
        /// Returns an empty string when the dialog is dismissed or the folder is not writable.
        /// Writability is proven by writing and then deleting a probe file.
        /// </summary>
        private string SelectTargetFolder()
        {
            string folder = "";
            folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.Description = Valreren.Translation.Translator.Translate("Please select the folder where the backup file is to be placed.");
            DialogResult res = folderBrowserDialog1.ShowDialog();

            if (res == DialogResult.OK)
            {
                folder = folderBrowserDialog1.SelectedPath;

                string testPath = Path.Combine(folder, "TestFile.txt");

                try
                {
                    File.WriteAllText(testPath, "test");
                    File.Delete(testPath);
                }
                catch (Exception)
                {
                    MessageBox.Show(Valreren.Translation.Translator.Translate("Backup file cannot be created on target device"), Valreren.Translation.Translator.Translate("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    folder = "";
                }
            }

            return folder;
        }


        /// <summary>
        /// Start handler. It collects the ticked chunk ids, asks for a folder, and then starts the
        /// command. Any early exit sets m_BlockCloseOnce, so the DialogResult of Start does not
        /// close the dialog.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ClearGui();
            // Disabled at once so the form counts as busy. Every path that does not launch the
            // command re-enables it through LockGui(false) at the end.
            but_Start.Enabled = false;
            bool ok = true;

            List<int> chunksToInclude = new List<int>();
            if (check_SystemData.Checked) chunksToInclude.Add((int)AllDefinedChunks.SystemData);
            if (check_ContainerLogFiles.Checked) chunksToInclude.Add((int)AllDefinedChunks.ContainerLogFiles);
            if (checkEdit1.Checked) chunksToInclude.Add((int)AllDefinedChunks.DebugLogFiles);

            if (check_ValrerenSettings.Checked) chunksToInclude.Add((int)AllDefinedChunks.ValrerenSettings);
            if (checkAlarmSettings.Checked) chunksToInclude.Add((int)AllDefinedChunks.AlarmSettings);
            if (checkContainerPlan.Checked) chunksToInclude.Add((int)AllDefinedChunks.ContainerPlan);
            if (checkContainerLists.Checked) chunksToInclude.Add((int)AllDefinedChunks.ContainerLists);
            if (checkUserRoles.Checked) chunksToInclude.Add((int)AllDefinedChunks.UserRoles);
            if (checkUserAccounts.Checked) chunksToInclude.Add((int)AllDefinedChunks.UserAccounts);



            if (chunksToInclude.Count == 0)
            {
                MessageBox.Show(Valreren.Translation.Translator.Translate("You did not select any backup items to include."), Valreren.Translation.Translator.Translate("Nothing selected"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                ok = false;
                m_BlockCloseOnce = true; // once only
            }

            if (ok)
            {
                m_ZipTargetFolder = SelectTargetFolder();
                // An empty folder means the user cancelled or the probe write failed.
                ok = (m_ZipTargetFolder != "");
                if (!ok)
                    m_BlockCloseOnce = true; // once only
            }

            if (ok)
            {
                LockGui(true);
                m_Command = new BackupCommand(m_Broker, chunksToInclude);
                // Both handlers are removed again in m_Command_Finished, so a later run does not
                // stack subscriptions.
                m_Command.Progress += new EventHandler(m_Command_Progress);
                m_Command.Finished += new EventHandler(m_Command_Finished);
                if (m_Command != null)
                    m_Command.Execute();
            }

            if (!ok)
                LockGui(false);

        }

        /// <summary>
        /// Runs on the worker thread. It asks the broker for the latest backup's size and name,
        /// then writes each fragment in order into a file of that name in the chosen folder. It
        /// ends by clearing m_CopyThread and unlocking the GUI.
        /// </summary>
        private void TransferFile()
        {
            MessageEventArgs m = new MessageEventArgs();
            m.IsErr = false;
            m.Status = Valreren.Translation.Translator.Translate("Retrieving back up file from server");
            m.Message = "";
            m.FragmentNo = 0;
            DisplayMessage(null, m);

            string backupName;

            long chunkSize = 300000;// 300 KB 
            long size = m_Broker.GetSizeOfLatestBackup(out backupName);

            // A size of zero or less is reported as a failure to get the file from the server.
            if (size > 0)
            {
                //Calculate number of chunks
                long chunkCount = (size / chunkSize);

                // Rounds up so a partial tail gets its own fragment. For example, 650000 bytes
                // gives 2 whole chunks plus a remainder of 50000, so 3 fragments at offsets 0,
                // 300000 and 600000.
                if (size % chunkSize != 0)
                    chunkCount++;

                bool ok = true;
                string errorMsg = "";
                try
                {
                    string targetPath = Path.Combine(m_ZipTargetFolder, backupName);
                    // Create the destination file
                    using (FileStream stream = File.Create(targetPath))
                    {
                        for (long i = 0; i < chunkCount; i++)
                        {
                            MessageEventArgs me = new MessageEventArgs();
                            me.Status = Valreren.Translation.Translator.Translate("Writing to output media...");
                            me.Message = Valreren.Translation.Translator.Translate("Writing part") + " " + (i + 1) + " " + Valreren.Translation.Translator.Translate("of") + " " + chunkCount;
                            me.IsErr = false;
                            me.FragmentNo = (int)i + 1;
                            me.FragmentsTotal = (int)chunkCount;
                            DisplayMessage(null, me);

                            //Get data chunk
                            byte[] buffer = m_Broker.GetFragmentOfLatestBackup(i * chunkSize, chunkSize);

                            // Once a fragment comes back null, ok stays false. The loop still runs
                            // to the end, but nothing more is written, and the failure message
                            // then has an empty text.
                            ok = ok && (buffer != null);

                            if (ok)
                            {
                                //Write to file
                                stream.Write(buffer, 0, buffer.Length);
                            }
                        }
                        stream.Close();
                    }
                }
                catch (Exception ex)
                {
                    ok = false;
                    errorMsg = ex.Message;
                }

                if (ok)
                {
                    MessageEventArgs me = new MessageEventArgs();
                    me.Status = Valreren.Translation.Translator.Translate("Completed.");
                    me.Message = Valreren.Translation.Translator.Translate("Success");
                    me.IsErr = false;
                    // 100 of 100 drives DisplayMessage to the full 100 percent.
                    me.FragmentNo = 100;
                    me.FragmentsTotal = 100;
                    DisplayMessage(null, me);
                }
                else
                {
                    MessageEventArgs me = new MessageEventArgs();
                    me.Status = Valreren.Translation.Translator.Translate("Failed");
                    me.Message = errorMsg;
                    me.IsErr = true;
                    DisplayMessage(null, me);
                }
            }
            else
            {
                MessageEventArgs me = new MessageEventArgs();
                me.Status = Valreren.Translation.Translator.Translate("Failed");
                me.Message = Valreren.Translation.Translator.Translate("Could not get backup file from server");
                me.IsErr = true;
                DisplayMessage(null, me);
            }

            // Cleared before unlocking, so a Cancel click after this point closes the form instead
            // of aborting a finished thread.
            m_CopyThread = null;

            LockGui(false);
        }


        /// <summary>
        /// Marshals to the UI thread with BeginInvoke, then unsubscribes. A completed command hands
        /// off to the download thread, which keeps the GUI locked. Any other state unlocks the GUI
        /// and shows either the cancellation or the command's failure reason.
        /// </summary>
        private void m_Command_Finished(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                object[] p = new object[] { sender, e };
                BeginInvoke(new EventHandler(m_Command_Finished), p);
                return;
            }

            m_Command.Progress -= m_Command_Progress;
            m_Command.Finished -= m_Command_Finished;

            if (m_Command.State == CommandStatus.Completed)
            {
                //success
                m_CopyThread = new Thread(TransferFile);
                // The worker runs with the captured UI cultures so that Translate calls inside
                // TransferFile match the rest of the form.
                m_CopyThread.CurrentCulture = m_MyCulture;
                m_CopyThread.CurrentUICulture = m_MyUICulture;
                m_CopyThread.Start();
            }
            else
            {
                if (m_CanceledByUser)
                    ShowErrorMessage(Valreren.Translation.Translator.Translate("Failed"), Valreren.Translation.Translator.Translate("Canceled by user"));
                else
                {
                    ShowErrorMessage(Valreren.Translation.Translator.Translate("Failed"), m_Command.FailureReason);
                    // A failure this handler receives sets a one-time veto on the next close.
                    m_BlockCloseOnce = true; // once only
                }
                m_Command = null;

                LockGui(false);
            }
        }

        /// <summary>
        /// Uses BeginInvoke, so the worker thread queues the update and goes on downloading without
        /// waiting for the UI.
        /// </summary>
        private void DisplayMessage(object sender, MessageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                object[] p = new object[] { sender, e };
                BeginInvoke(new EventHandler<MessageEventArgs>(DisplayMessage), p);
                return;
            }

            if (!e.IsErr)
            {
                float val = (float)e.FragmentNo;
                float tot = (float)e.FragmentsTotal;
                float part = (val * 100) / tot;
                // Maps download progress onto the range from 67 to 100, above the command's share.
                // For fragment 2 of 4, part is 50, and 0.33 × 50 = 16.5 truncates to 16, so the
                // bar shows 83. For 4 of 4 it shows 67 + 33 = 100.
                int perc = 66 + 1 + (int)(0.33f * part);


                progressBarControl1.Position = perc;
            }
            if (e.IsErr)
                ShowErrorMessage(e.Status, e.Message);
            else
            {
                ShowMessage(e.Status, e.Message);
            }
        }

   

        /// <summary>
        /// Shows the command's progress, scaled by 0.66 so that 100 percent lands at 66, leaving
        /// the rest for the download phase.
        /// </summary>
        private void m_Command_Progress(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                object[] p = new object[] { sender, e };
                BeginInvoke(new EventHandler(m_Command_Progress), p);
                return;
            }

            BrokerCommand c = (BrokerCommand)sender;
            lbl_Message.Text = c.FailureReason;

            progressBarControl1.Position = (int)(c.PercentCompleted * 0.66f);
            lbl_Status.Text = Valreren.Translation.Translator.Translate(c.Message);
        }


        /// <summary>
        /// When idle it closes the form. During the download it aborts the worker thread and
        /// unlocks the GUI at once. During the server phase it only asks the command to cancel, and
        /// m_Command_Finished reports the result later.
        /// </summary>
        private void but_Cancel_Click(object sender, EventArgs e)
        {
            if (but_Start.Enabled)
            {
                Close();
            }
            else
            {
                m_CanceledByUser = true;
                if (m_CopyThread != null)
                {
                    m_CopyThread.Abort();
                    m_CopyThread = null;
                    ShowErrorMessage(Valreren.Translation.Translator.Translate("Failed"), Valreren.Translation.Translator.Translate("Canceled by user"));
                    LockGui(false);
                    // LockGui(false) has just re-enabled Start, so without this flag the button's
                    // DialogResult would close the form straight away.
                    m_BlockCloseOnce = true; // once only
                }
                else
                    m_Command.Cancel("");
            }
        }


        /// <summary>
        /// Folder chosen by SelectTargetFolder; TransferFile combines it with the server's backup
        /// file name.
        /// </summary>
        private string m_ZipTargetFolder = "";
        /// <summary>
        /// Non-null only while TransferFile is downloading; Cancel checks it to decide between
        /// aborting the download and cancelling the command.
        /// </summary>
        private Thread m_CopyThread = null;
        private CultureInfo m_MyCulture = null;
        private CultureInfo m_MyUICulture = null;

        /// <summary>
        /// Ticking the item opens a warning dialog, and the tick stays only if the answer is Yes.
        /// Unticking it again raises this event, but the Checked test skips the dialog.
        /// </summary>
        private void check_ContainerLogFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (check_ContainerLogFiles.Checked)
            {
                BackUpModule.WarningForm wf = new BackUpModule.WarningForm();
                check_ContainerLogFiles.Checked = (DialogResult.Yes == wf.ShowDialog());
            }
        }

        /// <summary>
        /// Both user check boxes share this handler. User accounts may only be ticked together with
        /// user roles, so unticking roles also unticks accounts, and ticking accounts alone is
        /// undone at once.
        /// </summary>
        private void checkUserNnn_CheckedChanged(object sender, EventArgs e)
        {
            if (checkUserAccounts.Checked && !checkUserRoles.Checked)
                checkUserAccounts.Checked = false;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Note that Start's DialogResult is Cancel and the Cancel button's is
        /// Retry, which is why OnClosing and m_BlockCloseOnce control whether a click closes the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupForm));
            this.but_Start = new System.Windows.Forms.Button();
            this.but_Cancel = new System.Windows.Forms.Button();
            this.lbl_BackupDescription = new System.Windows.Forms.Label();
            this.group_Status = new System.Windows.Forms.GroupBox();
            this.BusyIndicator = new System.Windows.Forms.PictureBox();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.lbl_Message = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.grpBackupIncludes = new System.Windows.Forms.GroupBox();
            this.checkUserAccounts = new DevExpress.XtraEditors.CheckEdit();
            this.checkUserRoles = new DevExpress.XtraEditors.CheckEdit();
            this.checkContainerLists = new DevExpress.XtraEditors.CheckEdit();
            this.checkContainerPlan = new DevExpress.XtraEditors.CheckEdit();
            this.checkAlarmSettings = new DevExpress.XtraEditors.CheckEdit();
            this.check_ValrerenSettings = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.check_ContainerLogFiles = new DevExpress.XtraEditors.CheckEdit();
            this.check_SystemData = new DevExpress.XtraEditors.CheckEdit();
            this.grpExportIncludes = new System.Windows.Forms.GroupBox();
            this.lbl_ExportDescription = new System.Windows.Forms.Label();
            this.group_Status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BusyIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.grpBackupIncludes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkUserAccounts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkUserRoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkContainerLists.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkContainerPlan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAlarmSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ValrerenSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ContainerLogFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_SystemData.Properties)).BeginInit();
            this.grpExportIncludes.SuspendLayout();
            this.SuspendLayout();
            // 
            // but_Start
            // 
            resources.ApplyResources(this.but_Start, "but_Start");
            this.but_Start.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.but_Start.Name = "but_Start";
            this.but_Start.UseVisualStyleBackColor = true;
            this.but_Start.Click += new System.EventHandler(this.button1_Click);
            // 
            // but_Cancel
            // 
            resources.ApplyResources(this.but_Cancel, "but_Cancel");
            this.but_Cancel.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.but_Cancel.Name = "but_Cancel";
            this.but_Cancel.UseVisualStyleBackColor = true;
            this.but_Cancel.Click += new System.EventHandler(this.but_Cancel_Click);
            // 
            // lbl_BackupDescription
            // 
            resources.ApplyResources(this.lbl_BackupDescription, "lbl_BackupDescription");
            this.lbl_BackupDescription.Name = "lbl_BackupDescription";
            // 
            // group_Status
            // 
            resources.ApplyResources(this.group_Status, "group_Status");
            this.group_Status.Controls.Add(this.BusyIndicator);
            this.group_Status.Controls.Add(this.progressBarControl1);
            this.group_Status.Controls.Add(this.lbl_Status);
            this.group_Status.Controls.Add(this.lbl_Message);
            this.group_Status.Name = "group_Status";
            this.group_Status.TabStop = false;
            // 
            // BusyIndicator
            // 
            resources.ApplyResources(this.BusyIndicator, "BusyIndicator");
            this.BusyIndicator.Name = "BusyIndicator";
            this.BusyIndicator.TabStop = false;
            // 
            // progressBarControl1
            // 
            resources.ApplyResources(this.progressBarControl1, "progressBarControl1");
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.EndColor = System.Drawing.Color.Lime;
            this.progressBarControl1.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.progressBarControl1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressBarControl1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.progressBarControl1.Properties.ShowTitle = true;
            this.progressBarControl1.Properties.StartColor = System.Drawing.Color.FromArgb(0, 192, 0);
            // 
            // lbl_Status
            // 
            resources.ApplyResources(this.lbl_Status, "lbl_Status");
            this.lbl_Status.Name = "lbl_Status";
            // 
            // lbl_Message
            // 
            resources.ApplyResources(this.lbl_Message, "lbl_Message");
            this.lbl_Message.Name = "lbl_Message";
            // 
            // grpBackupIncludes
            // 
            resources.ApplyResources(this.grpBackupIncludes, "grpBackupIncludes");
            this.grpBackupIncludes.Controls.Add(this.checkEdit1);
            this.grpBackupIncludes.Controls.Add(this.check_ContainerLogFiles);
            this.grpBackupIncludes.Controls.Add(this.check_SystemData);
            this.grpBackupIncludes.Name = "grpBackupIncludes";
            this.grpBackupIncludes.TabStop = false;
            // 
            // checkUserAccounts
            // 
            resources.ApplyResources(this.checkUserAccounts, "checkUserAccounts");
            this.checkUserAccounts.Name = "checkUserAccounts";
            this.checkUserAccounts.Properties.Caption = resources.GetString("checkUserAccounts.Properties.Caption");
            this.checkUserAccounts.CheckedChanged += new System.EventHandler(this.checkUserNnn_CheckedChanged);
            // 
            // checkUserRoles
            // 
            resources.ApplyResources(this.checkUserRoles, "checkUserRoles");
            this.checkUserRoles.Name = "checkUserRoles";
            this.checkUserRoles.Properties.Caption = resources.GetString("checkUserRoles.Properties.Caption");
            this.checkUserRoles.CheckedChanged += new System.EventHandler(this.checkUserNnn_CheckedChanged);
            // 
            // checkContainerLists
            // 
            resources.ApplyResources(this.checkContainerLists, "checkContainerLists");
            this.checkContainerLists.Name = "checkContainerLists";
            this.checkContainerLists.Properties.Caption = resources.GetString("checkContainerLists.Properties.Caption");
            // 
            // checkContainerPlan
            // 
            resources.ApplyResources(this.checkContainerPlan, "checkContainerPlan");
            this.checkContainerPlan.Name = "checkContainerPlan";
            this.checkContainerPlan.Properties.Caption = resources.GetString("checkContainerPlan.Properties.Caption");
            // 
            // checkAlarmSettings
            // 
            resources.ApplyResources(this.checkAlarmSettings, "checkAlarmSettings");
            this.checkAlarmSettings.Name = "checkAlarmSettings";
            this.checkAlarmSettings.Properties.Caption = resources.GetString("checkAlarmSettings.Properties.Caption");
            // 
            // check_ValrerenSettings
            // 
            resources.ApplyResources(this.check_ValrerenSettings, "check_ValrerenSettings");
            this.check_ValrerenSettings.Name = "check_ValrerenSettings";
            this.check_ValrerenSettings.Properties.Caption = resources.GetString("check_ValrerenSettings.Properties.Caption");
            // 
            // checkEdit1
            // 
            resources.ApplyResources(this.checkEdit1, "checkEdit1");
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // check_ContainerLogFiles
            // 
            resources.ApplyResources(this.check_ContainerLogFiles, "check_ContainerLogFiles");
            this.check_ContainerLogFiles.Name = "check_ContainerLogFiles";
            this.check_ContainerLogFiles.Properties.Caption = resources.GetString("check_ContainerLogFiles.Properties.Caption");
            this.check_ContainerLogFiles.CheckedChanged += new System.EventHandler(this.check_ContainerLogFiles_CheckedChanged);
            // 
            // check_SystemData
            // 
            resources.ApplyResources(this.check_SystemData, "check_SystemData");
            this.check_SystemData.Name = "check_SystemData";
            this.check_SystemData.Properties.Caption = resources.GetString("check_SystemData.Properties.Caption");
            // 
            // grpExportIncludes
            // 
            this.grpExportIncludes.Controls.Add(this.checkUserAccounts);
            this.grpExportIncludes.Controls.Add(this.check_ValrerenSettings);
            this.grpExportIncludes.Controls.Add(this.checkUserRoles);
            this.grpExportIncludes.Controls.Add(this.checkAlarmSettings);
            this.grpExportIncludes.Controls.Add(this.checkContainerLists);
            this.grpExportIncludes.Controls.Add(this.checkContainerPlan);
            resources.ApplyResources(this.grpExportIncludes, "grpExportIncludes");
            this.grpExportIncludes.Name = "grpExportIncludes";
            this.grpExportIncludes.TabStop = false;
            // 
            // lbl_ExportDescription
            // 
            resources.ApplyResources(this.lbl_ExportDescription, "lbl_ExportDescription");
            this.lbl_ExportDescription.Name = "lbl_ExportDescription";
            // 
            // BackupForm
            // 
            this.AcceptButton = this.but_Start;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.but_Cancel;
            this.Controls.Add(this.lbl_ExportDescription);
            this.Controls.Add(this.grpExportIncludes);
            this.Controls.Add(this.grpBackupIncludes);
            this.Controls.Add(this.group_Status);
            this.Controls.Add(this.lbl_BackupDescription);
            this.Controls.Add(this.but_Cancel);
            this.Controls.Add(this.but_Start);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BackupForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BackupForm_Load);
            this.group_Status.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BusyIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.grpBackupIncludes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkUserAccounts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkUserRoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkContainerLists.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkContainerPlan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAlarmSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ValrerenSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ContainerLogFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_SystemData.Properties)).EndInit();
            this.grpExportIncludes.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Controls created by InitializeComponent; their captions and layout come from the form's
        /// resources.
        /// </summary>
        private System.Windows.Forms.Button but_Start;
        private System.Windows.Forms.Button but_Cancel;
        private System.Windows.Forms.Label lbl_BackupDescription;
        private System.Windows.Forms.GroupBox group_Status;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.Label lbl_Message;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.GroupBox grpBackupIncludes;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.CheckEdit check_ContainerLogFiles;
        private DevExpress.XtraEditors.CheckEdit check_SystemData;
        private System.Windows.Forms.PictureBox BusyIndicator;
        private DevExpress.XtraEditors.CheckEdit checkUserAccounts;
        private DevExpress.XtraEditors.CheckEdit checkUserRoles;
        private DevExpress.XtraEditors.CheckEdit checkContainerLists;
        private DevExpress.XtraEditors.CheckEdit checkContainerPlan;
        private DevExpress.XtraEditors.CheckEdit checkAlarmSettings;
        private DevExpress.XtraEditors.CheckEdit check_ValrerenSettings;
        private System.Windows.Forms.GroupBox grpExportIncludes;
        private System.Windows.Forms.Label lbl_ExportDescription;

        #endregion
    }
}
