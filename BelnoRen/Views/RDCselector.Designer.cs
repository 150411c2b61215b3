namespace BelnoRen.Views
{
    partial class RDCselector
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RDCselector));
            this.butOK = new DevExpress.XtraEditors.SimpleButton();
            this.butCancel = new DevExpress.XtraEditors.SimpleButton();
            this.grpContainerSelection = new DevExpress.XtraEditors.GroupControl();
            this.optContSumm = new DevExpress.XtraEditors.CheckEdit();
            this.optListOnly = new DevExpress.XtraEditors.CheckEdit();
            this.optFilterAndList = new DevExpress.XtraEditors.CheckEdit();
            this.optFilterOnly = new DevExpress.XtraEditors.CheckEdit();
            this.grpContSummSelect = new DevExpress.XtraEditors.GroupControl();
            this.cmbSelectContSumm = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSelectContSummIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblIgnoreWarning = new DevExpress.XtraEditors.LabelControl();
            this.grpListSelect = new DevExpress.XtraEditors.GroupControl();
            this.butShowIDlist = new DevExpress.XtraEditors.SimpleButton();
            this.lblListStatus = new DevExpress.XtraEditors.LabelControl();
            this.grpFilterSelect = new DevExpress.XtraEditors.GroupControl();
            this.chkExclGhosts = new DevExpress.XtraEditors.CheckEdit();
            this.chkExclLocationUnknownInLoadData = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeMissingData = new DevExpress.XtraEditors.CheckEdit();
            this.optAllContainers = new DevExpress.XtraEditors.CheckEdit();
            this.optWithAlarms = new DevExpress.XtraEditors.CheckEdit();
            this.optSpecialReefers = new DevExpress.XtraEditors.CheckEdit();
            this.optNoModem = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblIncomplete = new DevExpress.XtraEditors.LabelControl();
            this.butSaveAsFile = new DevExpress.XtraEditors.SimpleButton();
            this.optDefaultWalkRoute = new DevExpress.XtraEditors.CheckEdit();
            this.optWalkrouteLoadedFromFile = new DevExpress.XtraEditors.CheckEdit();
            this.butBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.butShowWalkroute = new DevExpress.XtraEditors.SimpleButton();
            this.txtWalkRouteFilePath = new DevExpress.XtraEditors.TextEdit();
            this.optAlphabeticByID = new DevExpress.XtraEditors.CheckEdit();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.butPrepareAndSave = new DevExpress.XtraEditors.SimpleButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.grpContainerSelection)).BeginInit();
            this.grpContainerSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optContSumm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optListOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optFilterAndList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optFilterOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContSummSelect)).BeginInit();
            this.grpContSummSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSelectContSumm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpListSelect)).BeginInit();
            this.grpListSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFilterSelect)).BeginInit();
            this.grpFilterSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExclGhosts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExclLocationUnknownInLoadData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeMissingData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAllContainers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWithAlarms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSpecialReefers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optNoModem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optDefaultWalkRoute.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWalkrouteLoadedFromFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWalkRouteFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAlphabeticByID.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // butOK
            // 
            resources.ApplyResources(this.butOK, "butOK");
            this.butOK.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butOK.Appearance.Options.UseFont = true;
            this.butOK.Name = "butOK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCancel.Appearance.Options.UseFont = true;
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // grpContainerSelection
            // 
            this.grpContainerSelection.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpContainerSelection.Appearance.Options.UseFont = true;
            this.grpContainerSelection.Controls.Add(this.optContSumm);
            this.grpContainerSelection.Controls.Add(this.optListOnly);
            this.grpContainerSelection.Controls.Add(this.optFilterAndList);
            this.grpContainerSelection.Controls.Add(this.optFilterOnly);
            this.grpContainerSelection.Controls.Add(this.grpContSummSelect);
            this.grpContainerSelection.Controls.Add(this.lblIgnoreWarning);
            this.grpContainerSelection.Controls.Add(this.grpListSelect);
            this.grpContainerSelection.Controls.Add(this.grpFilterSelect);
            resources.ApplyResources(this.grpContainerSelection, "grpContainerSelection");
            this.grpContainerSelection.Name = "grpContainerSelection";
            // 
            // optContSumm
            // 
            resources.ApplyResources(this.optContSumm, "optContSumm");
            this.optContSumm.Name = "optContSumm";
            this.optContSumm.Properties.Appearance.Options.UseTextOptions = true;
            this.optContSumm.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.optContSumm.Properties.AutoHeight = ((bool)(resources.GetObject("optContSumm.Properties.AutoHeight")));
            this.optContSumm.Properties.Caption = resources.GetString("optContSumm.Properties.Caption");
            this.optContSumm.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optContSumm.Properties.RadioGroupIndex = 1;
            this.optContSumm.TabStop = false;
            this.optContSumm.CheckedChanged += new System.EventHandler(this.optContSumm_CheckedChanged);
            // 
            // optListOnly
            // 
            resources.ApplyResources(this.optListOnly, "optListOnly");
            this.optListOnly.Name = "optListOnly";
            this.optListOnly.Properties.Appearance.Options.UseTextOptions = true;
            this.optListOnly.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.optListOnly.Properties.AutoHeight = ((bool)(resources.GetObject("optListOnly.Properties.AutoHeight")));
            this.optListOnly.Properties.Caption = resources.GetString("optListOnly.Properties.Caption");
            this.optListOnly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optListOnly.Properties.RadioGroupIndex = 1;
            this.optListOnly.TabStop = false;
            this.optListOnly.CheckedChanged += new System.EventHandler(this.optListOnly_CheckedChanged);
            // 
            // optFilterAndList
            // 
            resources.ApplyResources(this.optFilterAndList, "optFilterAndList");
            this.optFilterAndList.Name = "optFilterAndList";
            this.optFilterAndList.Properties.Appearance.Options.UseTextOptions = true;
            this.optFilterAndList.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.optFilterAndList.Properties.AutoHeight = ((bool)(resources.GetObject("optFilterAndList.Properties.AutoHeight")));
            this.optFilterAndList.Properties.Caption = resources.GetString("optFilterAndList.Properties.Caption");
            this.optFilterAndList.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optFilterAndList.Properties.RadioGroupIndex = 1;
            this.optFilterAndList.TabStop = false;
            this.optFilterAndList.CheckedChanged += new System.EventHandler(this.optFilterAndList_CheckedChanged);
            // 
            // optFilterOnly
            // 
            resources.ApplyResources(this.optFilterOnly, "optFilterOnly");
            this.optFilterOnly.Name = "optFilterOnly";
            this.optFilterOnly.Properties.Appearance.Options.UseTextOptions = true;
            this.optFilterOnly.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.optFilterOnly.Properties.AutoHeight = ((bool)(resources.GetObject("optFilterOnly.Properties.AutoHeight")));
            this.optFilterOnly.Properties.Caption = resources.GetString("optFilterOnly.Properties.Caption");
            this.optFilterOnly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optFilterOnly.Properties.RadioGroupIndex = 1;
            this.optFilterOnly.TabStop = false;
            this.optFilterOnly.CheckedChanged += new System.EventHandler(this.optFilterOnly_CheckedChanged);
            // 
            // grpContSummSelect
            // 
            this.grpContSummSelect.Controls.Add(this.cmbSelectContSumm);
            this.grpContSummSelect.Controls.Add(this.lblSelectContSummIntro);
            resources.ApplyResources(this.grpContSummSelect, "grpContSummSelect");
            this.grpContSummSelect.Name = "grpContSummSelect";
            this.grpContSummSelect.ShowCaption = false;
            // 
            // cmbSelectContSumm
            // 
            resources.ApplyResources(this.cmbSelectContSumm, "cmbSelectContSumm");
            this.cmbSelectContSumm.Name = "cmbSelectContSumm";
            this.cmbSelectContSumm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbSelectContSumm.Properties.Buttons"))))});
            // 
            // lblSelectContSummIntro
            // 
            this.lblSelectContSummIntro.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectContSummIntro.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblSelectContSummIntro, "lblSelectContSummIntro");
            this.lblSelectContSummIntro.Name = "lblSelectContSummIntro";
            // 
            // lblIgnoreWarning
            // 
            this.lblIgnoreWarning.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIgnoreWarning.Appearance.Options.UseFont = true;
            this.lblIgnoreWarning.Appearance.Options.UseTextOptions = true;
            this.lblIgnoreWarning.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblIgnoreWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblIgnoreWarning, "lblIgnoreWarning");
            this.lblIgnoreWarning.Name = "lblIgnoreWarning";
            // 
            // grpListSelect
            // 
            this.grpListSelect.Controls.Add(this.butShowIDlist);
            this.grpListSelect.Controls.Add(this.lblListStatus);
            resources.ApplyResources(this.grpListSelect, "grpListSelect");
            this.grpListSelect.Name = "grpListSelect";
            this.grpListSelect.ShowCaption = false;
            // 
            // butShowIDlist
            // 
            this.butShowIDlist.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butShowIDlist.Appearance.Options.UseFont = true;
            this.butShowIDlist.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.butShowIDlist, "butShowIDlist");
            this.butShowIDlist.Name = "butShowIDlist";
            this.butShowIDlist.Click += new System.EventHandler(this.butShowIDlist_Click);
            // 
            // lblListStatus
            // 
            this.lblListStatus.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblListStatus.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblListStatus, "lblListStatus");
            this.lblListStatus.Name = "lblListStatus";
            // 
            // grpFilterSelect
            // 
            this.grpFilterSelect.Controls.Add(this.chkExclGhosts);
            this.grpFilterSelect.Controls.Add(this.chkExclLocationUnknownInLoadData);
            this.grpFilterSelect.Controls.Add(this.chkIncludeMissingData);
            this.grpFilterSelect.Controls.Add(this.optAllContainers);
            this.grpFilterSelect.Controls.Add(this.optWithAlarms);
            this.grpFilterSelect.Controls.Add(this.optSpecialReefers);
            this.grpFilterSelect.Controls.Add(this.optNoModem);
            resources.ApplyResources(this.grpFilterSelect, "grpFilterSelect");
            this.grpFilterSelect.Name = "grpFilterSelect";
            this.grpFilterSelect.ShowCaption = false;
            // 
            // chkExclGhosts
            // 
            resources.ApplyResources(this.chkExclGhosts, "chkExclGhosts");
            this.chkExclGhosts.Name = "chkExclGhosts";
            this.chkExclGhosts.Properties.Caption = resources.GetString("chkExclGhosts.Properties.Caption");
            // 
            // chkExclLocationUnknownInLoadData
            // 
            resources.ApplyResources(this.chkExclLocationUnknownInLoadData, "chkExclLocationUnknownInLoadData");
            this.chkExclLocationUnknownInLoadData.Name = "chkExclLocationUnknownInLoadData";
            this.chkExclLocationUnknownInLoadData.Properties.Caption = resources.GetString("chkExclLocationUnknownInLoadData.Properties.Caption");
            // 
            // chkIncludeMissingData
            // 
            resources.ApplyResources(this.chkIncludeMissingData, "chkIncludeMissingData");
            this.chkIncludeMissingData.Name = "chkIncludeMissingData";
            this.chkIncludeMissingData.Properties.Caption = resources.GetString("chkIncludeMissingData.Properties.Caption");
            // 
            // optAllContainers
            // 
            resources.ApplyResources(this.optAllContainers, "optAllContainers");
            this.optAllContainers.Name = "optAllContainers";
            this.optAllContainers.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optAllContainers.Properties.Appearance.Options.UseFont = true;
            this.optAllContainers.Properties.Caption = resources.GetString("optAllContainers.Properties.Caption");
            this.optAllContainers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optAllContainers.Properties.RadioGroupIndex = 1;
            this.optAllContainers.TabStop = false;
            this.optAllContainers.CheckedChanged += new System.EventHandler(this.optAllContainers_CheckedChanged);
            // 
            // optWithAlarms
            // 
            resources.ApplyResources(this.optWithAlarms, "optWithAlarms");
            this.optWithAlarms.Name = "optWithAlarms";
            this.optWithAlarms.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optWithAlarms.Properties.Appearance.Options.UseFont = true;
            this.optWithAlarms.Properties.Caption = resources.GetString("optWithAlarms.Properties.Caption");
            this.optWithAlarms.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optWithAlarms.Properties.RadioGroupIndex = 1;
            this.optWithAlarms.TabStop = false;
            this.optWithAlarms.CheckedChanged += new System.EventHandler(this.optWithAlarms_CheckedChanged);
            // 
            // optSpecialReefers
            // 
            resources.ApplyResources(this.optSpecialReefers, "optSpecialReefers");
            this.optSpecialReefers.Name = "optSpecialReefers";
            this.optSpecialReefers.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optSpecialReefers.Properties.Appearance.Options.UseFont = true;
            this.optSpecialReefers.Properties.Caption = resources.GetString("optSpecialReefers.Properties.Caption");
            this.optSpecialReefers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optSpecialReefers.Properties.RadioGroupIndex = 1;
            this.optSpecialReefers.TabStop = false;
            this.optSpecialReefers.CheckedChanged += new System.EventHandler(this.optSpecialReefers_CheckedChanged);
            // 
            // optNoModem
            // 
            resources.ApplyResources(this.optNoModem, "optNoModem");
            this.optNoModem.Name = "optNoModem";
            this.optNoModem.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optNoModem.Properties.Appearance.Options.UseFont = true;
            this.optNoModem.Properties.Caption = resources.GetString("optNoModem.Properties.Caption");
            this.optNoModem.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optNoModem.Properties.RadioGroupIndex = 1;
            this.optNoModem.TabStop = false;
            this.optNoModem.CheckedChanged += new System.EventHandler(this.optNoModem_CheckedChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.Appearance.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.lblIncomplete);
            this.groupControl1.Controls.Add(this.butSaveAsFile);
            this.groupControl1.Controls.Add(this.optDefaultWalkRoute);
            this.groupControl1.Controls.Add(this.optWalkrouteLoadedFromFile);
            this.groupControl1.Controls.Add(this.butBrowse);
            this.groupControl1.Controls.Add(this.butShowWalkroute);
            this.groupControl1.Controls.Add(this.txtWalkRouteFilePath);
            this.groupControl1.Controls.Add(this.optAlphabeticByID);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseMove);
            // 
            // lblIncomplete
            // 
            this.lblIncomplete.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIncomplete.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblIncomplete.Appearance.Options.UseFont = true;
            this.lblIncomplete.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblIncomplete, "lblIncomplete");
            this.lblIncomplete.Name = "lblIncomplete";
            this.toolTip1.SetToolTip(this.lblIncomplete, resources.GetString("lblIncomplete.ToolTip"));
            // 
            // butSaveAsFile
            // 
            resources.ApplyResources(this.butSaveAsFile, "butSaveAsFile");
            this.butSaveAsFile.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butSaveAsFile.Appearance.Options.UseFont = true;
            this.butSaveAsFile.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butSaveAsFile.Name = "butSaveAsFile";
            this.butSaveAsFile.Click += new System.EventHandler(this.butSaveAsFile_Click);
            // 
            // optDefaultWalkRoute
            // 
            resources.ApplyResources(this.optDefaultWalkRoute, "optDefaultWalkRoute");
            this.optDefaultWalkRoute.Name = "optDefaultWalkRoute";
            this.optDefaultWalkRoute.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optDefaultWalkRoute.Properties.Appearance.Options.UseFont = true;
            this.optDefaultWalkRoute.Properties.Caption = resources.GetString("optDefaultWalkRoute.Properties.Caption");
            this.optDefaultWalkRoute.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optDefaultWalkRoute.Properties.RadioGroupIndex = 1;
            this.optDefaultWalkRoute.TabStop = false;
            this.optDefaultWalkRoute.CheckedChanged += new System.EventHandler(this.optDefaultWalkRoute_CheckedChanged);
            // 
            // optWalkrouteLoadedFromFile
            // 
            resources.ApplyResources(this.optWalkrouteLoadedFromFile, "optWalkrouteLoadedFromFile");
            this.optWalkrouteLoadedFromFile.Name = "optWalkrouteLoadedFromFile";
            this.optWalkrouteLoadedFromFile.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optWalkrouteLoadedFromFile.Properties.Appearance.Options.UseFont = true;
            this.optWalkrouteLoadedFromFile.Properties.Caption = resources.GetString("optWalkrouteLoadedFromFile.Properties.Caption");
            this.optWalkrouteLoadedFromFile.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optWalkrouteLoadedFromFile.Properties.RadioGroupIndex = 1;
            this.optWalkrouteLoadedFromFile.TabStop = false;
            // 
            // butBrowse
            // 
            resources.ApplyResources(this.butBrowse, "butBrowse");
            this.butBrowse.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butBrowse.Appearance.Options.UseFont = true;
            this.butBrowse.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // butShowWalkroute
            // 
            resources.ApplyResources(this.butShowWalkroute, "butShowWalkroute");
            this.butShowWalkroute.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butShowWalkroute.Appearance.Options.UseFont = true;
            this.butShowWalkroute.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butShowWalkroute.Name = "butShowWalkroute";
            this.butShowWalkroute.Click += new System.EventHandler(this.butShowWalkroute_Click);
            // 
            // txtWalkRouteFilePath
            // 
            resources.ApplyResources(this.txtWalkRouteFilePath, "txtWalkRouteFilePath");
            this.txtWalkRouteFilePath.Name = "txtWalkRouteFilePath";
            this.txtWalkRouteFilePath.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtWalkRouteFilePath.Properties.AppearanceDisabled.Options.UseForeColor = true;
            // 
            // optAlphabeticByID
            // 
            resources.ApplyResources(this.optAlphabeticByID, "optAlphabeticByID");
            this.optAlphabeticByID.Name = "optAlphabeticByID";
            this.optAlphabeticByID.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optAlphabeticByID.Properties.Appearance.Options.UseFont = true;
            this.optAlphabeticByID.Properties.Caption = resources.GetString("optAlphabeticByID.Properties.Caption");
            this.optAlphabeticByID.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.optAlphabeticByID.Properties.RadioGroupIndex = 1;
            this.optAlphabeticByID.TabStop = false;
            this.optAlphabeticByID.CheckedChanged += new System.EventHandler(this.optAlphabeticByID_CheckedChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // butPrepareAndSave
            // 
            resources.ApplyResources(this.butPrepareAndSave, "butPrepareAndSave");
            this.butPrepareAndSave.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butPrepareAndSave.Appearance.Options.UseFont = true;
            this.butPrepareAndSave.Name = "butPrepareAndSave";
            this.butPrepareAndSave.Click += new System.EventHandler(this.butPrepareAndSave_Click);
            // 
            // RDCselector
            // 
            this.AcceptButton = this.butPrepareAndSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.Controls.Add(this.butPrepareAndSave);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.grpContainerSelection);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RDCselector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.RDCselector_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpContainerSelection)).EndInit();
            this.grpContainerSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optContSumm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optListOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optFilterAndList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optFilterOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContSummSelect)).EndInit();
            this.grpContSummSelect.ResumeLayout(false);
            this.grpContSummSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSelectContSumm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpListSelect)).EndInit();
            this.grpListSelect.ResumeLayout(false);
            this.grpListSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFilterSelect)).EndInit();
            this.grpFilterSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkExclGhosts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExclLocationUnknownInLoadData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeMissingData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAllContainers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWithAlarms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSpecialReefers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optNoModem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optDefaultWalkRoute.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWalkrouteLoadedFromFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWalkRouteFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optAlphabeticByID.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton butOK;
        private DevExpress.XtraEditors.SimpleButton butCancel;
        private DevExpress.XtraEditors.GroupControl grpContainerSelection;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit optNoModem;
        private DevExpress.XtraEditors.CheckEdit optSpecialReefers;
        private DevExpress.XtraEditors.CheckEdit optWithAlarms;
        private DevExpress.XtraEditors.CheckEdit optAllContainers;
        private DevExpress.XtraEditors.CheckEdit optAlphabeticByID;
        private DevExpress.XtraEditors.SimpleButton butBrowse;
        private DevExpress.XtraEditors.SimpleButton butShowWalkroute;
        private DevExpress.XtraEditors.TextEdit txtWalkRouteFilePath;
        private DevExpress.XtraEditors.CheckEdit optWalkrouteLoadedFromFile;
        private DevExpress.XtraEditors.LabelControl lblIgnoreWarning;
        private DevExpress.XtraEditors.GroupControl grpFilterSelect;
        private DevExpress.XtraEditors.GroupControl grpListSelect;
        private DevExpress.XtraEditors.SimpleButton butShowIDlist;
        private DevExpress.XtraEditors.LabelControl lblListStatus;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.SimpleButton butPrepareAndSave;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.XtraEditors.CheckEdit chkIncludeMissingData;
        private DevExpress.XtraEditors.CheckEdit chkExclLocationUnknownInLoadData;
        private DevExpress.XtraEditors.CheckEdit chkExclGhosts;
        private DevExpress.XtraEditors.GroupControl grpContSummSelect;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSelectContSumm;
        private DevExpress.XtraEditors.LabelControl lblSelectContSummIntro;
        private DevExpress.XtraEditors.CheckEdit optFilterOnly;
        private DevExpress.XtraEditors.CheckEdit optListOnly;
        private DevExpress.XtraEditors.CheckEdit optFilterAndList;
        private DevExpress.XtraEditors.CheckEdit optContSumm;
        private DevExpress.XtraEditors.CheckEdit optDefaultWalkRoute;
        private DevExpress.XtraEditors.SimpleButton butSaveAsFile;
        private DevExpress.XtraEditors.LabelControl lblIncomplete;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
