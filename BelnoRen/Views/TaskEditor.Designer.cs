namespace BelnoRen.Views
{
    partial class TaskEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskEditor));
            this.cmbTaskType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTaskTypeIntro = new DevExpress.XtraEditors.LabelControl();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.lblTaskIdIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblTaskID = new DevExpress.XtraEditors.LabelControl();
            this.lblTaskParameterIntro = new DevExpress.XtraEditors.LabelControl();
            this.txtTaskParameter = new DevExpress.XtraEditors.TextEdit();
            this.lblTaskParameterUnit = new DevExpress.XtraEditors.LabelControl();
            this.cmbTaskTiming = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTaskTimingIntro = new DevExpress.XtraEditors.LabelControl();
            this.cmbTaskPriority = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTaskPriorityIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblTaskStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblTaskStatusIntro = new DevExpress.XtraEditors.LabelControl();
            this.grpAuto = new DevExpress.XtraEditors.GroupControl();
            this.timeAutoEnd = new DevExpress.XtraEditors.TimeEdit();
            this.dateAutoEnd = new DevExpress.XtraEditors.DateEdit();
            this.timeAutoStart = new DevExpress.XtraEditors.TimeEdit();
            this.dateAutoStart = new DevExpress.XtraEditors.DateEdit();
            this.chkGiveAlarmAutoLate = new DevExpress.XtraEditors.CheckEdit();
            this.lblAutoEndTimeIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblAutoStartTimeIntro = new DevExpress.XtraEditors.LabelControl();
            this.lstAuto = new DevExpress.XtraEditors.ListBoxControl();
            this.grpRDC = new DevExpress.XtraEditors.GroupControl();
            this.timeRdcEnd = new DevExpress.XtraEditors.TimeEdit();
            this.dateRdcEnd = new DevExpress.XtraEditors.DateEdit();
            this.timeRdcStart = new DevExpress.XtraEditors.TimeEdit();
            this.dateRdcStart = new DevExpress.XtraEditors.DateEdit();
            this.chkGiveAlarmRdcLate = new DevExpress.XtraEditors.CheckEdit();
            this.lblRdcEndTimeIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblRdcStartTimeIntro = new DevExpress.XtraEditors.LabelControl();
            this.lstRDC = new DevExpress.XtraEditors.ListBoxControl();
            this.grpManual = new DevExpress.XtraEditors.GroupControl();
            this.timeManualEnd = new DevExpress.XtraEditors.TimeEdit();
            this.dateManualEnd = new DevExpress.XtraEditors.DateEdit();
            this.timeManualStart = new DevExpress.XtraEditors.TimeEdit();
            this.dateManualStart = new DevExpress.XtraEditors.DateEdit();
            this.chkGiveAlarmManualLate = new DevExpress.XtraEditors.CheckEdit();
            this.lblManualEndTimeIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblManualStartTimeIntro = new DevExpress.XtraEditors.LabelControl();
            this.lstManual = new DevExpress.XtraEditors.ListBoxControl();
            this.butAutoToRDC = new System.Windows.Forms.Button();
            this.butRDCtoAuto = new System.Windows.Forms.Button();
            this.butManualToRDC = new System.Windows.Forms.Button();
            this.butRDCtoManual = new System.Windows.Forms.Button();
            this.lblRecurrenceIntervalUnit = new DevExpress.XtraEditors.LabelControl();
            this.txtRecurrenceInterval = new DevExpress.XtraEditors.TextEdit();
            this.lblRecurrenceIntervalIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblTaskDescriptionIntro = new DevExpress.XtraEditors.LabelControl();
            this.memTaskDescription = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaskParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskTiming.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAuto)).BeginInit();
            this.grpAuto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeAutoEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeAutoStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGiveAlarmAutoLate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRDC)).BeginInit();
            this.grpRDC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeRdcEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeRdcStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGiveAlarmRdcLate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstRDC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpManual)).BeginInit();
            this.grpManual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeManualEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeManualStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGiveAlarmManualLate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRecurrenceInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memTaskDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbTaskType
            // 
            this.cmbTaskType.Location = new System.Drawing.Point(120, 31);
            this.cmbTaskType.Name = "cmbTaskType";
            this.cmbTaskType.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbTaskType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTaskType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTaskType.Size = new System.Drawing.Size(219, 20);
            this.cmbTaskType.TabIndex = 12;
            this.cmbTaskType.SelectedIndexChanged += new System.EventHandler(this.cmbTaskType_SelectedIndexChanged);
            this.cmbTaskType.Leave += new System.EventHandler(this.cmbTaskType_Leave);
            // 
            // lblTaskTypeIntro
            // 
            this.lblTaskTypeIntro.Location = new System.Drawing.Point(12, 34);
            this.lblTaskTypeIntro.Name = "lblTaskTypeIntro";
            this.lblTaskTypeIntro.Size = new System.Drawing.Size(81, 13);
            this.lblTaskTypeIntro.TabIndex = 11;
            this.lblTaskTypeIntro.Text = "Select task type:";
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butOK.Location = new System.Drawing.Point(514, 500);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 10;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butCancel.Location = new System.Drawing.Point(596, 500);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 9;
            this.butCancel.Text = "&Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // lblTaskIdIntro
            // 
            this.lblTaskIdIntro.Location = new System.Drawing.Point(12, 12);
            this.lblTaskIdIntro.Name = "lblTaskIdIntro";
            this.lblTaskIdIntro.Size = new System.Drawing.Size(40, 13);
            this.lblTaskIdIntro.TabIndex = 13;
            this.lblTaskIdIntro.Text = "Task ID:";
            // 
            // lblTaskID
            // 
            this.lblTaskID.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTaskID.Appearance.Options.UseFont = true;
            this.lblTaskID.Location = new System.Drawing.Point(120, 12);
            this.lblTaskID.Name = "lblTaskID";
            this.lblTaskID.Size = new System.Drawing.Size(43, 13);
            this.lblTaskID.TabIndex = 14;
            this.lblTaskID.Text = "Task ID";
            // 
            // lblTaskParameterIntro
            // 
            this.lblTaskParameterIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskParameterIntro.Location = new System.Drawing.Point(363, 34);
            this.lblTaskParameterIntro.Name = "lblTaskParameterIntro";
            this.lblTaskParameterIntro.Size = new System.Drawing.Size(79, 13);
            this.lblTaskParameterIntro.TabIndex = 15;
            this.lblTaskParameterIntro.Text = "Task parameter:";
            // 
            // txtTaskParameter
            // 
            this.txtTaskParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTaskParameter.Location = new System.Drawing.Point(452, 31);
            this.txtTaskParameter.Name = "txtTaskParameter";
            this.txtTaskParameter.Size = new System.Drawing.Size(136, 20);
            this.txtTaskParameter.TabIndex = 16;
            this.txtTaskParameter.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // lblTaskParameterUnit
            // 
            this.lblTaskParameterUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskParameterUnit.Location = new System.Drawing.Point(595, 34);
            this.lblTaskParameterUnit.Name = "lblTaskParameterUnit";
            this.lblTaskParameterUnit.Size = new System.Drawing.Size(19, 13);
            this.lblTaskParameterUnit.TabIndex = 17;
            this.lblTaskParameterUnit.Text = "Unit";
            // 
            // cmbTaskTiming
            // 
            this.cmbTaskTiming.Location = new System.Drawing.Point(120, 60);
            this.cmbTaskTiming.Name = "cmbTaskTiming";
            this.cmbTaskTiming.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbTaskTiming.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTaskTiming.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTaskTiming.Size = new System.Drawing.Size(219, 20);
            this.cmbTaskTiming.TabIndex = 19;
            this.cmbTaskTiming.SelectedIndexChanged += new System.EventHandler(this.cmbTaskTiming_SelectedIndexChanged);
            // 
            // lblTaskTimingIntro
            // 
            this.lblTaskTimingIntro.Location = new System.Drawing.Point(12, 63);
            this.lblTaskTimingIntro.Name = "lblTaskTimingIntro";
            this.lblTaskTimingIntro.Size = new System.Drawing.Size(57, 13);
            this.lblTaskTimingIntro.TabIndex = 18;
            this.lblTaskTimingIntro.Text = "Task timing:";
            // 
            // cmbTaskPriority
            // 
            this.cmbTaskPriority.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTaskPriority.Location = new System.Drawing.Point(452, 60);
            this.cmbTaskPriority.Name = "cmbTaskPriority";
            this.cmbTaskPriority.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbTaskPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTaskPriority.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTaskPriority.Size = new System.Drawing.Size(219, 20);
            this.cmbTaskPriority.TabIndex = 21;
            this.cmbTaskPriority.SelectedIndexChanged += new System.EventHandler(this.cmbTaskPriority_SelectedIndexChanged);
            // 
            // lblTaskPriorityIntro
            // 
            this.lblTaskPriorityIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskPriorityIntro.Location = new System.Drawing.Point(363, 63);
            this.lblTaskPriorityIntro.Name = "lblTaskPriorityIntro";
            this.lblTaskPriorityIntro.Size = new System.Drawing.Size(63, 13);
            this.lblTaskPriorityIntro.TabIndex = 20;
            this.lblTaskPriorityIntro.Text = "Task priority:";
            // 
            // lblTaskStatus
            // 
            this.lblTaskStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTaskStatus.Appearance.Options.UseFont = true;
            this.lblTaskStatus.Location = new System.Drawing.Point(452, 12);
            this.lblTaskStatus.Name = "lblTaskStatus";
            this.lblTaskStatus.Size = new System.Drawing.Size(67, 13);
            this.lblTaskStatus.TabIndex = 23;
            this.lblTaskStatus.Text = "Task Status";
            // 
            // lblTaskStatusIntro
            // 
            this.lblTaskStatusIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskStatusIntro.Location = new System.Drawing.Point(363, 12);
            this.lblTaskStatusIntro.Name = "lblTaskStatusIntro";
            this.lblTaskStatusIntro.Size = new System.Drawing.Size(59, 13);
            this.lblTaskStatusIntro.TabIndex = 22;
            this.lblTaskStatusIntro.Text = "Task status:";
            // 
            // grpAuto
            // 
            this.grpAuto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpAuto.Controls.Add(this.timeAutoEnd);
            this.grpAuto.Controls.Add(this.dateAutoEnd);
            this.grpAuto.Controls.Add(this.timeAutoStart);
            this.grpAuto.Controls.Add(this.dateAutoStart);
            this.grpAuto.Controls.Add(this.chkGiveAlarmAutoLate);
            this.grpAuto.Controls.Add(this.lblAutoEndTimeIntro);
            this.grpAuto.Controls.Add(this.lblAutoStartTimeIntro);
            this.grpAuto.Controls.Add(this.lstAuto);
            this.grpAuto.Location = new System.Drawing.Point(13, 120);
            this.grpAuto.Name = "grpAuto";
            this.grpAuto.Size = new System.Drawing.Size(176, 316);
            this.grpAuto.TabIndex = 24;
            this.grpAuto.Text = "Containers for auto task action";
            // 
            // timeAutoEnd
            // 
            this.timeAutoEnd.EditValue = new System.DateTime(2010, 2, 15, 0, 0, 0, 0);
            this.timeAutoEnd.Location = new System.Drawing.Point(107, 264);
            this.timeAutoEnd.Name = "timeAutoEnd";
            this.timeAutoEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeAutoEnd.Size = new System.Drawing.Size(64, 20);
            this.timeAutoEnd.TabIndex = 41;
            this.timeAutoEnd.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // dateAutoEnd
            // 
            this.dateAutoEnd.EditValue = null;
            this.dateAutoEnd.Location = new System.Drawing.Point(15, 264);
            this.dateAutoEnd.Name = "dateAutoEnd";
            this.dateAutoEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateAutoEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateAutoEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateAutoEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateAutoEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateAutoEnd.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateAutoEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateAutoEnd.Size = new System.Drawing.Size(82, 20);
            this.dateAutoEnd.TabIndex = 40;
            this.dateAutoEnd.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // timeAutoStart
            // 
            this.timeAutoStart.EditValue = new System.DateTime(2010, 2, 15, 0, 0, 0, 0);
            this.timeAutoStart.Location = new System.Drawing.Point(107, 222);
            this.timeAutoStart.Name = "timeAutoStart";
            this.timeAutoStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeAutoStart.Size = new System.Drawing.Size(64, 20);
            this.timeAutoStart.TabIndex = 39;
            this.timeAutoStart.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // dateAutoStart
            // 
            this.dateAutoStart.EditValue = null;
            this.dateAutoStart.Location = new System.Drawing.Point(15, 222);
            this.dateAutoStart.Name = "dateAutoStart";
            this.dateAutoStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateAutoStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateAutoStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateAutoStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateAutoStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateAutoStart.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateAutoStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateAutoStart.Size = new System.Drawing.Size(82, 20);
            this.dateAutoStart.TabIndex = 38;
            this.dateAutoStart.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // chkGiveAlarmAutoLate
            // 
            this.chkGiveAlarmAutoLate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkGiveAlarmAutoLate.Location = new System.Drawing.Point(6, 291);
            this.chkGiveAlarmAutoLate.Name = "chkGiveAlarmAutoLate";
            this.chkGiveAlarmAutoLate.Properties.Caption = "Give alarm if late";
            this.chkGiveAlarmAutoLate.Size = new System.Drawing.Size(165, 18);
            this.chkGiveAlarmAutoLate.TabIndex = 37;
            this.chkGiveAlarmAutoLate.CheckedChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // lblAutoEndTimeIntro
            // 
            this.lblAutoEndTimeIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAutoEndTimeIntro.Location = new System.Drawing.Point(6, 247);
            this.lblAutoEndTimeIntro.Name = "lblAutoEndTimeIntro";
            this.lblAutoEndTimeIntro.Size = new System.Drawing.Size(85, 13);
            this.lblAutoEndTimeIntro.TabIndex = 35;
            this.lblAutoEndTimeIntro.Text = "Latest finish time:";
            // 
            // lblAutoStartTimeIntro
            // 
            this.lblAutoStartTimeIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAutoStartTimeIntro.Location = new System.Drawing.Point(6, 202);
            this.lblAutoStartTimeIntro.Name = "lblAutoStartTimeIntro";
            this.lblAutoStartTimeIntro.Size = new System.Drawing.Size(88, 13);
            this.lblAutoStartTimeIntro.TabIndex = 33;
            this.lblAutoStartTimeIntro.Text = "Earliest start time:";
            // 
            // lstAuto
            // 
            this.lstAuto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstAuto.Location = new System.Drawing.Point(6, 26);
            this.lstAuto.Name = "lstAuto";
            this.lstAuto.Size = new System.Drawing.Size(165, 170);
            this.lstAuto.TabIndex = 0;
            // 
            // grpRDC
            // 
            this.grpRDC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpRDC.Controls.Add(this.timeRdcEnd);
            this.grpRDC.Controls.Add(this.dateRdcEnd);
            this.grpRDC.Controls.Add(this.timeRdcStart);
            this.grpRDC.Controls.Add(this.dateRdcStart);
            this.grpRDC.Controls.Add(this.chkGiveAlarmRdcLate);
            this.grpRDC.Controls.Add(this.lblRdcEndTimeIntro);
            this.grpRDC.Controls.Add(this.lblRdcStartTimeIntro);
            this.grpRDC.Controls.Add(this.lstRDC);
            this.grpRDC.Location = new System.Drawing.Point(255, 120);
            this.grpRDC.Name = "grpRDC";
            this.grpRDC.Size = new System.Drawing.Size(176, 316);
            this.grpRDC.TabIndex = 25;
            this.grpRDC.Text = "Containers for action via RDC";
            // 
            // timeRdcEnd
            // 
            this.timeRdcEnd.EditValue = new System.DateTime(2010, 2, 15, 0, 0, 0, 0);
            this.timeRdcEnd.Location = new System.Drawing.Point(107, 264);
            this.timeRdcEnd.Name = "timeRdcEnd";
            this.timeRdcEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeRdcEnd.Size = new System.Drawing.Size(64, 20);
            this.timeRdcEnd.TabIndex = 46;
            this.timeRdcEnd.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // dateRdcEnd
            // 
            this.dateRdcEnd.EditValue = null;
            this.dateRdcEnd.Location = new System.Drawing.Point(15, 264);
            this.dateRdcEnd.Name = "dateRdcEnd";
            this.dateRdcEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateRdcEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateRdcEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateRdcEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateRdcEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateRdcEnd.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateRdcEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRdcEnd.Size = new System.Drawing.Size(82, 20);
            this.dateRdcEnd.TabIndex = 45;
            this.dateRdcEnd.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // timeRdcStart
            // 
            this.timeRdcStart.EditValue = new System.DateTime(2010, 2, 15, 0, 0, 0, 0);
            this.timeRdcStart.Location = new System.Drawing.Point(107, 222);
            this.timeRdcStart.Name = "timeRdcStart";
            this.timeRdcStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeRdcStart.Size = new System.Drawing.Size(64, 20);
            this.timeRdcStart.TabIndex = 44;
            this.timeRdcStart.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // dateRdcStart
            // 
            this.dateRdcStart.EditValue = null;
            this.dateRdcStart.Location = new System.Drawing.Point(15, 222);
            this.dateRdcStart.Name = "dateRdcStart";
            this.dateRdcStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateRdcStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateRdcStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateRdcStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateRdcStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateRdcStart.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateRdcStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRdcStart.Size = new System.Drawing.Size(82, 20);
            this.dateRdcStart.TabIndex = 43;
            this.dateRdcStart.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // chkGiveAlarmRdcLate
            // 
            this.chkGiveAlarmRdcLate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkGiveAlarmRdcLate.Location = new System.Drawing.Point(6, 291);
            this.chkGiveAlarmRdcLate.Name = "chkGiveAlarmRdcLate";
            this.chkGiveAlarmRdcLate.Properties.Caption = "Give alarm if late";
            this.chkGiveAlarmRdcLate.Size = new System.Drawing.Size(165, 18);
            this.chkGiveAlarmRdcLate.TabIndex = 42;
            this.chkGiveAlarmRdcLate.CheckedChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // lblRdcEndTimeIntro
            // 
            this.lblRdcEndTimeIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRdcEndTimeIntro.Location = new System.Drawing.Point(6, 247);
            this.lblRdcEndTimeIntro.Name = "lblRdcEndTimeIntro";
            this.lblRdcEndTimeIntro.Size = new System.Drawing.Size(85, 13);
            this.lblRdcEndTimeIntro.TabIndex = 40;
            this.lblRdcEndTimeIntro.Text = "Latest finish time:";
            // 
            // lblRdcStartTimeIntro
            // 
            this.lblRdcStartTimeIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRdcStartTimeIntro.Location = new System.Drawing.Point(6, 202);
            this.lblRdcStartTimeIntro.Name = "lblRdcStartTimeIntro";
            this.lblRdcStartTimeIntro.Size = new System.Drawing.Size(88, 13);
            this.lblRdcStartTimeIntro.TabIndex = 38;
            this.lblRdcStartTimeIntro.Text = "Earliest start time:";
            // 
            // lstRDC
            // 
            this.lstRDC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstRDC.Location = new System.Drawing.Point(6, 26);
            this.lstRDC.Name = "lstRDC";
            this.lstRDC.Size = new System.Drawing.Size(165, 170);
            this.lstRDC.TabIndex = 1;
            // 
            // grpManual
            // 
            this.grpManual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpManual.Controls.Add(this.timeManualEnd);
            this.grpManual.Controls.Add(this.dateManualEnd);
            this.grpManual.Controls.Add(this.timeManualStart);
            this.grpManual.Controls.Add(this.dateManualStart);
            this.grpManual.Controls.Add(this.chkGiveAlarmManualLate);
            this.grpManual.Controls.Add(this.lblManualEndTimeIntro);
            this.grpManual.Controls.Add(this.lblManualStartTimeIntro);
            this.grpManual.Controls.Add(this.lstManual);
            this.grpManual.Location = new System.Drawing.Point(495, 120);
            this.grpManual.Name = "grpManual";
            this.grpManual.Size = new System.Drawing.Size(176, 316);
            this.grpManual.TabIndex = 26;
            this.grpManual.Text = "Containers for manual action";
            // 
            // timeManualEnd
            // 
            this.timeManualEnd.EditValue = new System.DateTime(2010, 2, 15, 0, 0, 0, 0);
            this.timeManualEnd.Location = new System.Drawing.Point(107, 264);
            this.timeManualEnd.Name = "timeManualEnd";
            this.timeManualEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeManualEnd.Size = new System.Drawing.Size(64, 20);
            this.timeManualEnd.TabIndex = 46;
            this.timeManualEnd.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // dateManualEnd
            // 
            this.dateManualEnd.EditValue = null;
            this.dateManualEnd.Location = new System.Drawing.Point(15, 264);
            this.dateManualEnd.Name = "dateManualEnd";
            this.dateManualEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateManualEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateManualEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateManualEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateManualEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateManualEnd.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateManualEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateManualEnd.Size = new System.Drawing.Size(82, 20);
            this.dateManualEnd.TabIndex = 45;
            this.dateManualEnd.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // timeManualStart
            // 
            this.timeManualStart.EditValue = new System.DateTime(2010, 2, 15, 0, 0, 0, 0);
            this.timeManualStart.Location = new System.Drawing.Point(107, 222);
            this.timeManualStart.Name = "timeManualStart";
            this.timeManualStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeManualStart.Size = new System.Drawing.Size(64, 20);
            this.timeManualStart.TabIndex = 44;
            this.timeManualStart.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // dateManualStart
            // 
            this.dateManualStart.EditValue = null;
            this.dateManualStart.Location = new System.Drawing.Point(15, 222);
            this.dateManualStart.Name = "dateManualStart";
            this.dateManualStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateManualStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dateManualStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateManualStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateManualStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateManualStart.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateManualStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateManualStart.Size = new System.Drawing.Size(82, 20);
            this.dateManualStart.TabIndex = 43;
            this.dateManualStart.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // chkGiveAlarmManualLate
            // 
            this.chkGiveAlarmManualLate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkGiveAlarmManualLate.Location = new System.Drawing.Point(6, 291);
            this.chkGiveAlarmManualLate.Name = "chkGiveAlarmManualLate";
            this.chkGiveAlarmManualLate.Properties.Caption = "Give alarm if late";
            this.chkGiveAlarmManualLate.Size = new System.Drawing.Size(165, 18);
            this.chkGiveAlarmManualLate.TabIndex = 42;
            this.chkGiveAlarmManualLate.CheckedChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // lblManualEndTimeIntro
            // 
            this.lblManualEndTimeIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblManualEndTimeIntro.Location = new System.Drawing.Point(6, 247);
            this.lblManualEndTimeIntro.Name = "lblManualEndTimeIntro";
            this.lblManualEndTimeIntro.Size = new System.Drawing.Size(85, 13);
            this.lblManualEndTimeIntro.TabIndex = 40;
            this.lblManualEndTimeIntro.Text = "Latest finish time:";
            // 
            // lblManualStartTimeIntro
            // 
            this.lblManualStartTimeIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblManualStartTimeIntro.Location = new System.Drawing.Point(6, 202);
            this.lblManualStartTimeIntro.Name = "lblManualStartTimeIntro";
            this.lblManualStartTimeIntro.Size = new System.Drawing.Size(88, 13);
            this.lblManualStartTimeIntro.TabIndex = 38;
            this.lblManualStartTimeIntro.Text = "Earliest start time:";
            // 
            // lstManual
            // 
            this.lstManual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstManual.Location = new System.Drawing.Point(6, 26);
            this.lstManual.Name = "lstManual";
            this.lstManual.Size = new System.Drawing.Size(165, 170);
            this.lstManual.TabIndex = 1;
            // 
            // butAutoToRDC
            // 
            this.butAutoToRDC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butAutoToRDC.Location = new System.Drawing.Point(198, 209);
            this.butAutoToRDC.Name = "butAutoToRDC";
            this.butAutoToRDC.Size = new System.Drawing.Size(49, 23);
            this.butAutoToRDC.TabIndex = 27;
            this.butAutoToRDC.Text = "RDC >";
            this.butAutoToRDC.UseVisualStyleBackColor = true;
            this.butAutoToRDC.Click += new System.EventHandler(this.butAutoToRDC_Click);
            // 
            // butRDCtoAuto
            // 
            this.butRDCtoAuto.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butRDCtoAuto.Location = new System.Drawing.Point(198, 238);
            this.butRDCtoAuto.Name = "butRDCtoAuto";
            this.butRDCtoAuto.Size = new System.Drawing.Size(49, 23);
            this.butRDCtoAuto.TabIndex = 28;
            this.butRDCtoAuto.Text = "< Auto";
            this.butRDCtoAuto.UseVisualStyleBackColor = true;
            this.butRDCtoAuto.Click += new System.EventHandler(this.butRDCtoAuto_Click);
            // 
            // butManualToRDC
            // 
            this.butManualToRDC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butManualToRDC.Location = new System.Drawing.Point(438, 238);
            this.butManualToRDC.Name = "butManualToRDC";
            this.butManualToRDC.Size = new System.Drawing.Size(49, 23);
            this.butManualToRDC.TabIndex = 29;
            this.butManualToRDC.Text = "< RDC";
            this.butManualToRDC.UseVisualStyleBackColor = true;
            this.butManualToRDC.Click += new System.EventHandler(this.butManualToRDC_Click);
            // 
            // butRDCtoManual
            // 
            this.butRDCtoManual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butRDCtoManual.Location = new System.Drawing.Point(438, 209);
            this.butRDCtoManual.Name = "butRDCtoManual";
            this.butRDCtoManual.Size = new System.Drawing.Size(49, 23);
            this.butRDCtoManual.TabIndex = 30;
            this.butRDCtoManual.Text = "Man. >";
            this.butRDCtoManual.UseVisualStyleBackColor = true;
            this.butRDCtoManual.Click += new System.EventHandler(this.butRDCtoManual_Click);
            // 
            // lblRecurrenceIntervalUnit
            // 
            this.lblRecurrenceIntervalUnit.Location = new System.Drawing.Point(198, 92);
            this.lblRecurrenceIntervalUnit.Name = "lblRecurrenceIntervalUnit";
            this.lblRecurrenceIntervalUnit.Size = new System.Drawing.Size(27, 13);
            this.lblRecurrenceIntervalUnit.TabIndex = 33;
            this.lblRecurrenceIntervalUnit.Text = "hours";
            // 
            // txtRecurrenceInterval
            // 
            this.txtRecurrenceInterval.Location = new System.Drawing.Point(120, 89);
            this.txtRecurrenceInterval.Name = "txtRecurrenceInterval";
            this.txtRecurrenceInterval.Properties.Mask.EditMask = "n0";
            this.txtRecurrenceInterval.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtRecurrenceInterval.Size = new System.Drawing.Size(69, 20);
            this.txtRecurrenceInterval.TabIndex = 32;
            this.txtRecurrenceInterval.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // lblRecurrenceIntervalIntro
            // 
            this.lblRecurrenceIntervalIntro.Location = new System.Drawing.Point(12, 92);
            this.lblRecurrenceIntervalIntro.Name = "lblRecurrenceIntervalIntro";
            this.lblRecurrenceIntervalIntro.Size = new System.Drawing.Size(98, 13);
            this.lblRecurrenceIntervalIntro.TabIndex = 31;
            this.lblRecurrenceIntervalIntro.Text = "Recurrence interval:";
            // 
            // lblTaskDescriptionIntro
            // 
            this.lblTaskDescriptionIntro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTaskDescriptionIntro.Appearance.Options.UseTextOptions = true;
            this.lblTaskDescriptionIntro.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTaskDescriptionIntro.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTaskDescriptionIntro.Location = new System.Drawing.Point(12, 450);
            this.lblTaskDescriptionIntro.Name = "lblTaskDescriptionIntro";
            this.lblTaskDescriptionIntro.Size = new System.Drawing.Size(102, 26);
            this.lblTaskDescriptionIntro.TabIndex = 34;
            this.lblTaskDescriptionIntro.Text = "Task description (optional):";
            // 
            // memTaskDescription
            // 
            this.memTaskDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memTaskDescription.Location = new System.Drawing.Point(120, 450);
            this.memTaskDescription.Name = "memTaskDescription";
            this.memTaskDescription.Size = new System.Drawing.Size(550, 37);
            this.memTaskDescription.TabIndex = 35;
            this.memTaskDescription.EditValueChanged += new System.EventHandler(this.dateTime_EditValueChanged);
            // 
            // TaskEditor
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(682, 535);
            this.Controls.Add(this.memTaskDescription);
            this.Controls.Add(this.lblTaskDescriptionIntro);
            this.Controls.Add(this.lblRecurrenceIntervalUnit);
            this.Controls.Add(this.txtRecurrenceInterval);
            this.Controls.Add(this.lblRecurrenceIntervalIntro);
            this.Controls.Add(this.butRDCtoManual);
            this.Controls.Add(this.butManualToRDC);
            this.Controls.Add(this.butRDCtoAuto);
            this.Controls.Add(this.butAutoToRDC);
            this.Controls.Add(this.grpManual);
            this.Controls.Add(this.grpRDC);
            this.Controls.Add(this.grpAuto);
            this.Controls.Add(this.lblTaskStatus);
            this.Controls.Add(this.lblTaskStatusIntro);
            this.Controls.Add(this.cmbTaskPriority);
            this.Controls.Add(this.lblTaskPriorityIntro);
            this.Controls.Add(this.cmbTaskTiming);
            this.Controls.Add(this.lblTaskTimingIntro);
            this.Controls.Add(this.lblTaskParameterUnit);
            this.Controls.Add(this.txtTaskParameter);
            this.Controls.Add(this.lblTaskParameterIntro);
            this.Controls.Add(this.lblTaskID);
            this.Controls.Add(this.lblTaskIdIntro);
            this.Controls.Add(this.cmbTaskType);
            this.Controls.Add(this.lblTaskTypeIntro);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TaskEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Task Create and Edit";
            this.Load += new System.EventHandler(this.TaskEditor_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskEditor_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaskParameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskTiming.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskPriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAuto)).EndInit();
            this.grpAuto.ResumeLayout(false);
            this.grpAuto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeAutoEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeAutoStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAutoStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGiveAlarmAutoLate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRDC)).EndInit();
            this.grpRDC.ResumeLayout(false);
            this.grpRDC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeRdcEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeRdcStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRdcStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGiveAlarmRdcLate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstRDC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpManual)).EndInit();
            this.grpManual.ResumeLayout(false);
            this.grpManual.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeManualEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeManualStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateManualStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGiveAlarmManualLate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRecurrenceInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memTaskDescription.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cmbTaskType;
        private DevExpress.XtraEditors.LabelControl lblTaskTypeIntro;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private DevExpress.XtraEditors.LabelControl lblTaskIdIntro;
        private DevExpress.XtraEditors.LabelControl lblTaskID;
        private DevExpress.XtraEditors.LabelControl lblTaskParameterIntro;
        private DevExpress.XtraEditors.TextEdit txtTaskParameter;
        private DevExpress.XtraEditors.LabelControl lblTaskParameterUnit;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTaskTiming;
        private DevExpress.XtraEditors.LabelControl lblTaskTimingIntro;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTaskPriority;
        private DevExpress.XtraEditors.LabelControl lblTaskPriorityIntro;
        private DevExpress.XtraEditors.LabelControl lblTaskStatus;
        private DevExpress.XtraEditors.LabelControl lblTaskStatusIntro;
        private DevExpress.XtraEditors.GroupControl grpAuto;
        private DevExpress.XtraEditors.GroupControl grpRDC;
        private DevExpress.XtraEditors.GroupControl grpManual;
        private System.Windows.Forms.Button butAutoToRDC;
        private System.Windows.Forms.Button butRDCtoAuto;
        private System.Windows.Forms.Button butManualToRDC;
        private System.Windows.Forms.Button butRDCtoManual;
        private DevExpress.XtraEditors.LabelControl lblRecurrenceIntervalUnit;
        private DevExpress.XtraEditors.TextEdit txtRecurrenceInterval;
        private DevExpress.XtraEditors.LabelControl lblRecurrenceIntervalIntro;
        private DevExpress.XtraEditors.ListBoxControl lstAuto;
        private DevExpress.XtraEditors.ListBoxControl lstRDC;
        private DevExpress.XtraEditors.ListBoxControl lstManual;
        private DevExpress.XtraEditors.CheckEdit chkGiveAlarmAutoLate;
        private DevExpress.XtraEditors.LabelControl lblAutoEndTimeIntro;
        private DevExpress.XtraEditors.LabelControl lblAutoStartTimeIntro;
        private DevExpress.XtraEditors.CheckEdit chkGiveAlarmRdcLate;
        private DevExpress.XtraEditors.LabelControl lblRdcEndTimeIntro;
        private DevExpress.XtraEditors.LabelControl lblRdcStartTimeIntro;
        private DevExpress.XtraEditors.CheckEdit chkGiveAlarmManualLate;
        private DevExpress.XtraEditors.LabelControl lblManualEndTimeIntro;
        private DevExpress.XtraEditors.LabelControl lblManualStartTimeIntro;
        private DevExpress.XtraEditors.LabelControl lblTaskDescriptionIntro;
        private DevExpress.XtraEditors.MemoEdit memTaskDescription;
        private DevExpress.XtraEditors.TimeEdit timeAutoStart;
        private DevExpress.XtraEditors.DateEdit dateAutoStart;
        private DevExpress.XtraEditors.TimeEdit timeAutoEnd;
        private DevExpress.XtraEditors.DateEdit dateAutoEnd;
        private DevExpress.XtraEditors.TimeEdit timeRdcEnd;
        private DevExpress.XtraEditors.DateEdit dateRdcEnd;
        private DevExpress.XtraEditors.TimeEdit timeRdcStart;
        private DevExpress.XtraEditors.DateEdit dateRdcStart;
        private DevExpress.XtraEditors.TimeEdit timeManualEnd;
        private DevExpress.XtraEditors.DateEdit dateManualEnd;
        private DevExpress.XtraEditors.TimeEdit timeManualStart;
        private DevExpress.XtraEditors.DateEdit dateManualStart;
    }
}
