/*
 * Shows the local monitor node's auto print/export jobs in a details ListView, one row per job,
 * and lets the user show, add, edit or remove them. Load builds the columns, fills the rows
 * through UpdateJobList and then subscribes to the node's PropertyChanged, so any later change to
 * AutoPrintExportJobs rebuilds the whole list; OnFormClosed removes that subscription. Show, Add
 * and Edit open AutoPrintCreateEdit as a modal dialog, while Remove calls
 * MonitorNodeHandler.SetPrintExportJob itself and rebuilds at once. The job id travels in a hidden
 * last column, which the button handlers read back from the selected row. Add, Edit and Remove are
 * gated by UserAuthenticationMonitor permissions, and Show is not.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.TimeHandling;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.ModelViewController;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;
using System.IO;

namespace BelnoRen.Views
{
    /// <summary>
    /// A modal dialog over the local node's job collection; it holds no job data of its own beyond
    /// the rows it builds.
    /// </summary>
    public class AutoPrintAdministrator : MVCViewBase
    {
        /// <summary>
        /// Static initializers run in declaration order, so these two fields must stay above the
        /// quoted patterns built from them, and assigning them later does not change those
        /// patterns.
        /// </summary>
        public static string c_FileNameBasePattern = "yymmddN";
        public static string c_FileNameDelimiter = "-";
        /// <summary>
        /// Quoted so the pattern shows as a placeholder in the Destination column, not as a real
        /// file name.
        /// </summary>
        public static string c_FileNameAutoPattern = "'" + c_FileNameBasePattern + "'";
        public static string c_FileNameAdditionPattern = "'" + c_FileNameDelimiter + c_FileNameBasePattern + "'";

        /// <summary>
        /// Fetched once in the constructor; Load and OnFormClosed cast it to
        /// INotifyPropertyChanged, so the node must implement that interface.
        /// </summary>
        readonly IMonitorNode m_ThisNode;

        /// <summary>
        /// These indexes must match both the order of Columns.Add in Load and the order of
        /// SubItems.Add in UpdateJobList.
        /// </summary>
        const int c_ColNo_JobTitle = 0;
        const int c_ColNo_ContList = 1;
        const int c_ColNo_Target = 2;
        const int c_ColNo_Next = 3;
        const int c_ColNo_StartTime = 4;
        const int c_ColNo_EndTime = 5;
        const int c_ColNo_Interval = 6;
        const int c_ColNo_Time = 7;
        const int c_ColNo_Destination = 8;
        const int c_ColNo_Id = 9;

        public AutoPrintAdministrator()
        {
            InitializeComponent();
            // Only fetched here; subscribing waits until Load, after the columns exist.
            m_ThisNode = MonitorNodeHandler.GetLocalNode();
        }

        private void AutoPrintAdministrator_Load(object sender, EventArgs e)
        {
            // Columns and subitems are only visible in Details view.
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.GridLines = false;
            listView1.Sorting = SortOrder.None;
            listView1.MultiSelect = false;

            // A width of -1 asks the ListView to size the column to its content.
            listView1.Columns.Add(Translator.Translate("Job title"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Container List"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Target"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Next"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Start time"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("End time"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Interval"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Time"), -1, HorizontalAlignment.Left);
            listView1.Columns.Add(Translator.Translate("Destination"), -1, HorizontalAlignment.Left);
            // The Id column must stay last; the button handlers find the job id at SubItems.Count
            // - 1.
            listView1.Columns.Add("Id", 1, HorizontalAlignment.Left);

            // Rows are filled before the handler is attached, so the first node change after Load
            // is what triggers the next rebuild.
            UpdateJobList();
            ((INotifyPropertyChanged)m_ThisNode).PropertyChanged += m_ThisNode_PropertyChanged;
        }

        void m_ThisNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is taken from the expression so it stays in step with a rename of
            // AutoPrintExportJobs.
            string propName = MonitorNodeHandler.GetPropertyName(() => m_ThisNode.AutoPrintExportJobs);
            if (e.PropertyName.Equals(propName))
            {
                UpdateJobList();
            }
        }

        void UpdateJobList()
        {
            // A null job collection leaves the current rows and button states untouched instead of
            // clearing the list.
            if (m_ThisNode.AutoPrintExportJobs == null) 
                return;
            // Clearing the rows drops the selection, so the buttons that need a selected job are
            // disabled until one is picked again.
            listView1.Items.Clear();
            butEditJob.Enabled = false;
            butRemoveJob.Enabled = false;
            butShowJob.Enabled = false;
            // Each job becomes one row, and each branch below adds exactly one subitem so the Id
            // lands at index 9.
            foreach (var job in m_ThisNode.AutoPrintExportJobs)
            {
                // The item text fills column 0, and every SubItems.Add fills the next column in
                // turn.
                var item = new ListViewItem(job.JobTitle);
                item.SubItems.Add(job.ContainerListName);
                item.SubItems.Add(job.PrintExportTarget.ToString());
                item.SubItems.Add(job.TimeOfNext.ToStandardDateAndShortTime());
                item.SubItems.Add(job.TimeOfFirst.ToStandardDateAndShortTime());
                // End time shows "Once" for single runs, the last run time for limited jobs, and
                // "Unlimited" otherwise.
                if (job.IsOnlyOnce)
                    item.SubItems.Add(Translator.Translate("Once"));
                else if(job.IsLimited)
                    item.SubItems.Add(job.TimeOfLast.ToStandardDateAndShortTime());
                else
                    item.SubItems.Add(Translator.Translate("Unlimited"));
                // Single-run jobs have no interval to show.
                if (job.IsOnlyOnce)
                    item.SubItems.Add("-");
                else
                    item.SubItems.Add(job.IntervalAsString);
                // Each job shows whether its times are in local mean time or UTC.
                if (job.UseLmt)
                    item.SubItems.Add("LMT");
                else
                    item.SubItems.Add("UTC");
                // Printer jobs show the printer name; every other target is a file, shown as
                // folder plus a name pattern with the target name as extension.
                if (job.PrintExportTarget == PrintExportTargets.Printer)
                    item.SubItems.Add(job.PrinterName);
                else
                {
                    // Replaced by every branch that does not throw.
                    string fileNameFromSpec = string.Empty;
                    switch (job.FileNamingMethod)
                    {
                        case FileNamingMethods.FixedName:
                            {
                                // For example, folder "Out", FileName "Report" and target Pdf give
                                // Out\Report.Pdf.
                                fileNameFromSpec = Path.Combine(job.FolderPath, job.FileName + "." + job.PrintExportTarget.ToString());
                            }
                            break;
                        case FileNamingMethods.NameAddition:
                            {
                                // For example, FileName "Report" with target Pdf shows as
                                // Report'-yymmddN'.Pdf in the folder.
                                fileNameFromSpec = Path.Combine(job.FolderPath, job.FileName + c_FileNameAdditionPattern + "." + job.PrintExportTarget.ToString());
                            }
                            break;
                        case FileNamingMethods.AutoNumbering:
                            {
                                // FileName is not used here; the folder holds only the quoted
                                // pattern, for example 'yymmddN'.Pdf.
                                fileNameFromSpec = Path.Combine(job.FolderPath, c_FileNameAutoPattern + "." + job.PrintExportTarget.ToString());
                            }
                            break;
                        default:
                            {
                                // A naming method not handled here stops building the whole list.
                                throw new ArgumentOutOfRangeException();
                            }
                    }
                    item.SubItems.Add(fileNameFromSpec);
                }
                // Kept as text; the handlers pass this exact string back as the job id.
                item.SubItems.Add(job.Id.ToString());
                listView1.Items.Add(item);
            }
            // With no rows, sizing to content would collapse the columns, so the widths from Load
            // are kept.
            if (listView1.Items.Count > 0)
            {
                // Sizing to content can shrink a column below its header text, so the minimum
                // widths below restore readable headers.
                listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                // Minimums are in pixels; the Next, Start time and Destination columns keep their
                // content width.
                if (listView1.Columns[c_ColNo_JobTitle].Width < 65) listView1.Columns[c_ColNo_JobTitle].Width = 65;
                if (listView1.Columns[c_ColNo_ContList].Width < 90) listView1.Columns[c_ColNo_ContList].Width = 90;
                if (listView1.Columns[c_ColNo_Target].Width < 55) listView1.Columns[c_ColNo_Target].Width = 55;
                if (listView1.Columns[c_ColNo_EndTime].Width < 57) listView1.Columns[c_ColNo_EndTime].Width = 57;
                if (listView1.Columns[c_ColNo_Interval].Width < 57) listView1.Columns[c_ColNo_Interval].Width = 57;
                if (listView1.Columns[c_ColNo_Time].Width < 47) listView1.Columns[c_ColNo_Time].Width = 47;
                // Zero width hides the Id column while keeping its text available for Show, Edit
                // and Remove to look up the job.
                listView1.Columns[c_ColNo_Id].Width = 0;
            }
        }

        /// <summary>
        /// The list refreshes from node PropertyChanged events, not from these base-view
        /// notifications.
        /// </summary>
        public override void Initialized(object sender, EventArgs e)
        {
            // nothing
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
            // nothing
        }

        /// <summary>
        /// Answers WaitFormOptions.Always whenever the base view asks.
        /// </summary>
        protected override WaitFormOptions ShowWaitWindow()
        {
            return WaitFormOptions.Always;
        }

        /// <summary>
        /// butOK is also the AcceptButton and CancelButton with DialogResult Cancel, so Enter and
        /// Escape close the form as well.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butShowJob_Click(object sender, EventArgs e)
        {
            // Showing a job is read-only, so it needs no permission check.
            if (listView1.SelectedItems.Count == 0) return;
            // The job Id is always the last subitem, so it is read by position from the end rather
            // than by c_ColNo_Id.
            var view = new AutoPrintCreateEdit(editVersion: false, viewOnly: true, existingJobId: listView1.SelectedItems[0].SubItems[listView1.SelectedItems[0].SubItems.Count - 1].Text);
            // The list is not rebuilt when the dialog returns; any change reaches it through
            // PropertyChanged.
            view.ShowDialog(this);
        }

        private void butAddJob_Click(object sender, EventArgs e)
        {
            // Adding needs no selection, only the add permission.
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.CreateAutoPrintExportJob, butAddJob)) return;
            // An empty id with editVersion and viewOnly both false opens the dialog for a new job.
            var view = new AutoPrintCreateEdit(editVersion: false, viewOnly: false, existingJobId: string.Empty);
            view.ShowDialog(this);
        }

        private void butEditJob_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;
            // The selection is checked before the permission, so nothing is asked when no job is
            // selected.
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.EditAutoPrintExportJob, butEditJob)) return;
            // Same id lookup as Show, but editVersion true opens the job for changes.
            var view = new AutoPrintCreateEdit(editVersion: true, viewOnly: false, existingJobId: listView1.SelectedItems[0].SubItems[listView1.SelectedItems[0].SubItems.Count - 1].Text);
            view.ShowDialog(this);
        }

        private void butRemoveJob_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;
            // The title is read from column 0 of the same row, so id and title always belong to
            // one job.
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.DeleteAutoPrintExportJob, butRemoveJob)) return;
            // Remove only needs the id and title; the other arguments are placeholders to satisfy
            // the signature.
            MonitorNodeHandler.SetPrintExportJob(
                JobChangeType.Remove, 
                id: listView1.SelectedItems[0].SubItems[listView1.SelectedItems[0].SubItems.Count - 1].Text,
                jobTitle: listView1.SelectedItems[0].SubItems[c_ColNo_JobTitle].Text,
                printerName: string.Empty,
                printExportTarget: default(PrintExportTargets),
                folderPath: string.Empty,
                method: FileNamingMethods.FixedName,
                listName: string.Empty,
                fileName: string.Empty,
                landscape: false,
                timeOfFirst: DateTime.MinValue,
                timeOfLast: DateTime.MinValue,
                interval: TimeSpan.MinValue,
                useLmt: false);
            // The list is rebuilt here directly, and again if the node raises PropertyChanged for
            // AutoPrintExportJobs.
            UpdateJobList();
        }

        /// <summary>
        /// MultiSelect is false, so index 0 is the only possible selected row.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit, Remove and Show are enabled only while a row is selected.
            if (listView1.SelectedIndices.Count == 0 || listView1.SelectedIndices[0] < 0)
            {
                butEditJob.Enabled = false;
                butRemoveJob.Enabled = false;
                butShowJob.Enabled = false;
            }
            else
            {
                butEditJob.Enabled = true;
                butRemoveJob.Enabled = true;
                butShowJob.Enabled = true;
            }
        }

        private Button butOK;
        private LabelControl lblDefinedJobs;
        private Button butAddJob;
        private Button butEditJob;
        private Button butRemoveJob;
        private Button butShowJob;
        /// <summary>
        /// Rows are rebuilt wholesale by UpdateJobList and never patched one by one.
        /// </summary>
        private ListView listView1;
        /// <summary>
        /// Holds fixed text set in InitializeComponent and is never changed afterwards.
        /// </summary>
        private LabelControl lblWarning;
        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // ShowDialog does not dispose the form, so the handler is removed when it closes.
            if (m_ThisNode != null)
                ((INotifyPropertyChanged)m_ThisNode).PropertyChanged -= m_ThisNode_PropertyChanged;
            // The base call raises FormClosed after the node handler is gone.
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the Click, SelectedIndexChanged and Load
        /// handlers; Edit, Remove and Show start disabled because no row is selected yet.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoPrintAdministrator));
            this.butOK = new Button();
            this.lblDefinedJobs = new LabelControl();
            this.butAddJob = new Button();
            this.butEditJob = new Button();
            this.butRemoveJob = new Button();
            this.butShowJob = new Button();
            this.listView1 = new ListView();
            this.lblWarning = new LabelControl();
            this.SuspendLayout();
            // 
            // butOK
            // 
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.DialogResult = DialogResult.Cancel;
            this.butOK.ImeMode = ImeMode.NoControl;
            this.butOK.Location = new System.Drawing.Point(657, 166);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 6;
            this.butOK.Text = "Close";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new EventHandler(this.butOK_Click);
            // 
            // lblDefinedJobs
            // 
            this.lblDefinedJobs.Location = new System.Drawing.Point(13, 13);
            this.lblDefinedJobs.Name = "lblDefinedJobs";
            this.lblDefinedJobs.Size = new System.Drawing.Size(125, 13);
            this.lblDefinedJobs.TabIndex = 8;
            this.lblDefinedJobs.Text = "Defined print/export jobs:";
            // 
            // butAddJob
            // 
            this.butAddJob.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.butAddJob.ImeMode = ImeMode.NoControl;
            this.butAddJob.Location = new System.Drawing.Point(657, 73);
            this.butAddJob.Name = "butAddJob";
            this.butAddJob.Size = new System.Drawing.Size(75, 23);
            this.butAddJob.TabIndex = 9;
            this.butAddJob.Text = "Add...";
            this.butAddJob.UseVisualStyleBackColor = true;
            this.butAddJob.Click += new EventHandler(this.butAddJob_Click);
            // 
            // butEditJob
            // 
            this.butEditJob.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.butEditJob.Enabled = false;
            this.butEditJob.ImeMode = ImeMode.NoControl;
            this.butEditJob.Location = new System.Drawing.Point(657, 102);
            this.butEditJob.Name = "butEditJob";
            this.butEditJob.Size = new System.Drawing.Size(75, 23);
            this.butEditJob.TabIndex = 10;
            this.butEditJob.Text = "Edit...";
            this.butEditJob.UseVisualStyleBackColor = true;
            this.butEditJob.Click += new EventHandler(this.butEditJob_Click);
            // 
            // butRemoveJob
            // 
            this.butRemoveJob.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.butRemoveJob.Enabled = false;
            this.butRemoveJob.ImeMode = ImeMode.NoControl;
            this.butRemoveJob.Location = new System.Drawing.Point(657, 131);
            this.butRemoveJob.Name = "butRemoveJob";
            this.butRemoveJob.Size = new System.Drawing.Size(75, 23);
            this.butRemoveJob.TabIndex = 11;
            this.butRemoveJob.Text = "Remove...";
            this.butRemoveJob.UseVisualStyleBackColor = true;
            this.butRemoveJob.Click += new EventHandler(this.butRemoveJob_Click);
            // 
            // butShowJob
            // 
            this.butShowJob.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.butShowJob.Enabled = false;
            this.butShowJob.ImeMode = ImeMode.NoControl;
            this.butShowJob.Location = new System.Drawing.Point(657, 32);
            this.butShowJob.Name = "butShowJob";
            this.butShowJob.Size = new System.Drawing.Size(75, 23);
            this.butShowJob.TabIndex = 19;
            this.butShowJob.Text = "Show job...";
            this.butShowJob.UseVisualStyleBackColor = true;
            this.butShowJob.Click += new EventHandler(this.butShowJob_Click);
            // 
            // listView1
            // 
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.Location = new System.Drawing.Point(13, 32);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(629, 122);
            this.listView1.TabIndex = 20;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // lblWarning
            // 
            this.lblWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblWarning.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblWarning.Appearance.Options.UseFont = true;
            this.lblWarning.Appearance.Options.UseTextOptions = true;
            this.lblWarning.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWarning.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblWarning.Location = new System.Drawing.Point(13, 162);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(502, 26);
            this.lblWarning.TabIndex = 21;
            this.lblWarning.Text = "Note that the print/export jobs specified above will only work while the BelnoRen is up and running on THIS PC with the CURRENT Windows user logged on!";
            // 
            // AutoPrintAdministrator
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butOK;
            this.ClientSize = new System.Drawing.Size(744, 201);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.butShowJob);
            this.Controls.Add(this.butRemoveJob);
            this.Controls.Add(this.butEditJob);
            this.Controls.Add(this.butAddJob);
            this.Controls.Add(this.lblDefinedJobs);
            this.Controls.Add(this.butOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "AutoPrintAdministrator";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Print/Export Administration";
            this.Load += new EventHandler(this.AutoPrintAdministrator_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
