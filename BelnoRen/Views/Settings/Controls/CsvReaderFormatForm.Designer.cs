namespace BelnoRen.Views.Settings.Controls
{
	partial class CsvReaderFormatForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CsvReaderFormatForm));
			this.dataSourceGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.sourceGridControl = new DevExpress.XtraGrid.GridControl();
			this.mappingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.previewFileButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.src2destGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.src2dest_gridControl = new DevExpress.XtraGrid.GridControl();
			this.mappingDSBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.mappingDS = new MappingDS();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colSourcecolumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.colSearch = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colReplace = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDataPoint = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDataPointUnit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDataPointKind = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDataPointType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.previewGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.previewGridControl = new DevExpress.XtraGrid.GridControl();
			this.previewGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.previewFileButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.fileTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.formatBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl_Name = new DevExpress.XtraEditors.LabelControl();
			this.labelControl_File = new DevExpress.XtraEditors.LabelControl();
			this.nameDropDownButton = new DevExpress.XtraEditors.DropDownButton();
			this.namePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barButtonItem_Delete = new DevExpress.XtraBars.BarButtonItem();
			this.nameBarManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barButtonItem_Save = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem_SetAsDefault = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem_New = new DevExpress.XtraBars.BarButtonItem();
			this.fileOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.selectFileButton = new DevExpress.XtraEditors.SimpleButton();
			this.headerLines_spinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.delimiters_comboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.footerLines_spinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.encoding_comboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.guessButton = new DevExpress.XtraEditors.SimpleButton();
			this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.dataSourceGroupControl)).BeginInit();
			this.dataSourceGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sourceGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.src2destGroupControl)).BeginInit();
			this.src2destGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.src2dest_gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingDSBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingDS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.previewGroupControl)).BeginInit();
			this.previewGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.previewGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.previewGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formatBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.namePopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameBarManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLines_spinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.delimiters_comboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.footerLines_spinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.encoding_comboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// dataSourceGroupControl
			// 
			resources.ApplyResources(this.dataSourceGroupControl, "dataSourceGroupControl");
			this.dataSourceGroupControl.Controls.Add(this.sourceGridControl);
			this.dataSourceGroupControl.Controls.Add(this.previewFileButton1);
			this.dataSourceGroupControl.Name = "dataSourceGroupControl";
			// 
			// sourceGridControl
			// 
			resources.ApplyResources(this.sourceGridControl, "sourceGridControl");
			this.sourceGridControl.EmbeddedNavigator.Name = "";
			this.sourceGridControl.MainView = this.mappingGridView;
			this.sourceGridControl.Name = "sourceGridControl";
			this.sourceGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.mappingGridView});
			// 
			// mappingGridView
			// 
			this.mappingGridView.BestFitMaxRowCount = 10;
			this.mappingGridView.GridControl = this.sourceGridControl;
			this.mappingGridView.Name = "mappingGridView";
			this.mappingGridView.OptionsBehavior.Editable = false;
			this.mappingGridView.OptionsCustomization.AllowColumnMoving = false;
			this.mappingGridView.OptionsCustomization.AllowGroup = false;
			this.mappingGridView.OptionsCustomization.AllowSort = false;
			this.mappingGridView.OptionsMenu.EnableColumnMenu = false;
			this.mappingGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.mappingGridView.OptionsView.ColumnAutoWidth = false;
			this.mappingGridView.OptionsView.ShowGroupPanel = false;
			// 
			// previewFileButton1
			// 
			resources.ApplyResources(this.previewFileButton1, "previewFileButton1");
			this.previewFileButton1.Name = "previewFileButton1";
			this.previewFileButton1.Click += new System.EventHandler(this.previewFileButton_Click);
			// 
			// src2destGroupControl
			// 
			resources.ApplyResources(this.src2destGroupControl, "src2destGroupControl");
			this.src2destGroupControl.Controls.Add(this.src2dest_gridControl);
			this.src2destGroupControl.Name = "src2destGroupControl";
			// 
			// src2dest_gridControl
			// 
			resources.ApplyResources(this.src2dest_gridControl, "src2dest_gridControl");
			this.src2dest_gridControl.DataSource = this.mappingDSBindingSource;
			this.src2dest_gridControl.EmbeddedNavigator.Name = "";
			this.src2dest_gridControl.MainView = this.gridView1;
			this.src2dest_gridControl.Name = "src2dest_gridControl";
			this.src2dest_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemComboBox1});
			this.src2dest_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// mappingDSBindingSource
			// 
			this.mappingDSBindingSource.DataSource = this.mappingDS;
			this.mappingDSBindingSource.Position = 0;
			// 
			// mappingDS
			// 
			this.mappingDS.DataSetName = "MappingDS";
			this.mappingDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// gridView1
			// 
			this.gridView1.BestFitMaxRowCount = 10;
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colSourcecolumn,
			this.colSearch,
			this.colReplace,
			this.colDataPoint,
			this.colDataPointUnit,
			this.colDataPointKind,
			this.colDataPointType});
			this.gridView1.GridControl = this.src2dest_gridControl;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// colSourcecolumn
			// 
			resources.ApplyResources(this.colSourcecolumn, "colSourcecolumn");
			this.colSourcecolumn.ColumnEdit = this.repositoryItemComboBox1;
			this.colSourcecolumn.FieldName = "Source column";
			this.colSourcecolumn.Name = "colSourcecolumn";
			this.colSourcecolumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			// 
			// colSearch
			// 
			resources.ApplyResources(this.colSearch, "colSearch");
			this.colSearch.FieldName = "Search";
			this.colSearch.Name = "colSearch";
			// 
			// colReplace
			// 
			resources.ApplyResources(this.colReplace, "colReplace");
			this.colReplace.FieldName = "Replace";
			this.colReplace.Name = "colReplace";
			// 
			// colDataPoint
			// 
			resources.ApplyResources(this.colDataPoint, "colDataPoint");
			this.colDataPoint.FieldName = "DataPoint";
			this.colDataPoint.Name = "colDataPoint";
			this.colDataPoint.OptionsColumn.AllowEdit = false;
			this.colDataPoint.OptionsColumn.ReadOnly = true;
			// 
			// colDataPointUnit
			// 
			resources.ApplyResources(this.colDataPointUnit, "colDataPointUnit");
			this.colDataPointUnit.FieldName = "DataPoint Unit";
			this.colDataPointUnit.Name = "colDataPointUnit";
			this.colDataPointUnit.OptionsColumn.AllowEdit = false;
			this.colDataPointUnit.OptionsColumn.ReadOnly = true;
			// 
			// colDataPointKind
			// 
			resources.ApplyResources(this.colDataPointKind, "colDataPointKind");
			this.colDataPointKind.FieldName = "DataPoint Kind";
			this.colDataPointKind.Name = "colDataPointKind";
			this.colDataPointKind.OptionsColumn.AllowEdit = false;
			this.colDataPointKind.OptionsColumn.ReadOnly = true;
			// 
			// colDataPointType
			// 
			resources.ApplyResources(this.colDataPointType, "colDataPointType");
			this.colDataPointType.FieldName = "DataPoint Type";
			this.colDataPointType.Name = "colDataPointType";
			this.colDataPointType.OptionsColumn.AllowEdit = false;
			this.colDataPointType.OptionsColumn.ReadOnly = true;
			// 
			// previewGroupControl
			// 
			resources.ApplyResources(this.previewGroupControl, "previewGroupControl");
			this.previewGroupControl.Controls.Add(this.previewGridControl);
			this.previewGroupControl.Controls.Add(this.previewFileButton2);
			this.previewGroupControl.Name = "previewGroupControl";
			// 
			// previewGridControl
			// 
			resources.ApplyResources(this.previewGridControl, "previewGridControl");
			this.previewGridControl.EmbeddedNavigator.Name = "";
			this.previewGridControl.MainView = this.previewGridView;
			this.previewGridControl.Name = "previewGridControl";
			this.previewGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.previewGridView});
			// 
			// previewGridView
			// 
			this.previewGridView.BestFitMaxRowCount = 10;
			this.previewGridView.GridControl = this.previewGridControl;
			this.previewGridView.Name = "previewGridView";
			this.previewGridView.OptionsBehavior.Editable = false;
			this.previewGridView.OptionsCustomization.AllowColumnMoving = false;
			this.previewGridView.OptionsMenu.EnableColumnMenu = false;
			this.previewGridView.OptionsView.ColumnAutoWidth = false;
			this.previewGridView.OptionsView.ShowGroupPanel = false;
			// 
			// previewFileButton2
			// 
			resources.ApplyResources(this.previewFileButton2, "previewFileButton2");
			this.previewFileButton2.Name = "previewFileButton2";
			this.previewFileButton2.Click += new System.EventHandler(this.previewFileButton_Click);
			// 
			// fileTextEdit
			// 
			resources.ApplyResources(this.fileTextEdit, "fileTextEdit");
			this.fileTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.formatBindingSource, "TestFile", true));
			this.fileTextEdit.Name = "fileTextEdit";
			this.fileTextEdit.Properties.EditValueChanged += new System.EventHandler(this.fileTextEdit_Properties_EditValueChanged);
			// 
			// formatBindingSource
			// 
			this.formatBindingSource.DataMember = "Format";
			this.formatBindingSource.DataSource = this.mappingDS;
			// 
			// labelControl_Name
			// 
			resources.ApplyResources(this.labelControl_Name, "labelControl_Name");
			this.labelControl_Name.Name = "labelControl_Name";
			// 
			// labelControl_File
			// 
			resources.ApplyResources(this.labelControl_File, "labelControl_File");
			this.labelControl_File.Name = "labelControl_File";
			// 
			// nameDropDownButton
			// 
			resources.ApplyResources(this.nameDropDownButton, "nameDropDownButton");
			this.nameDropDownButton.DropDownControl = this.namePopupMenu;
			this.nameDropDownButton.Name = "nameDropDownButton";
			this.nameDropDownButton.Click += new System.EventHandler(this.nameDropDownButton_Click);
			// 
			// namePopupMenu
			// 
			this.namePopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonItem_Delete, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
			this.namePopupMenu.Manager = this.nameBarManager;
			this.namePopupMenu.Name = "namePopupMenu";
			// 
			// barButtonItem_Delete
			// 
			resources.ApplyResources(this.barButtonItem_Delete, "barButtonItem_Delete");
			this.barButtonItem_Delete.Id = 2;
			this.barButtonItem_Delete.Name = "barButtonItem_Delete";
			this.barButtonItem_Delete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Delete_ItemClick);
			// 
			// nameBarManager
			// 
			this.nameBarManager.DockControls.Add(this.barDockControlTop);
			this.nameBarManager.DockControls.Add(this.barDockControlBottom);
			this.nameBarManager.DockControls.Add(this.barDockControlLeft);
			this.nameBarManager.DockControls.Add(this.barDockControlRight);
			this.nameBarManager.Form = this;
			this.nameBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.barButtonItem_Save,
			this.barButtonItem_SetAsDefault,
			this.barButtonItem_Delete,
			this.barButtonItem_New});
			this.nameBarManager.MaxItemId = 4;
			// 
			// barButtonItem_Save
			// 
			resources.ApplyResources(this.barButtonItem_Save, "barButtonItem_Save");
			this.barButtonItem_Save.Id = 0;
			this.barButtonItem_Save.Name = "barButtonItem_Save";
			// 
			// barButtonItem_SetAsDefault
			// 
			resources.ApplyResources(this.barButtonItem_SetAsDefault, "barButtonItem_SetAsDefault");
			this.barButtonItem_SetAsDefault.Id = 1;
			this.barButtonItem_SetAsDefault.Name = "barButtonItem_SetAsDefault";
			// 
			// barButtonItem_New
			// 
			resources.ApplyResources(this.barButtonItem_New, "barButtonItem_New");
			this.barButtonItem_New.Id = 3;
			this.barButtonItem_New.Name = "barButtonItem_New";
			this.barButtonItem_New.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// fileOpenFileDialog
			// 
			resources.ApplyResources(this.fileOpenFileDialog, "fileOpenFileDialog");
			this.fileOpenFileDialog.RestoreDirectory = true;
			this.fileOpenFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.fileOpenFileDialog_FileOk);
			// 
			// selectFileButton
			// 
			resources.ApplyResources(this.selectFileButton, "selectFileButton");
			this.selectFileButton.Name = "selectFileButton";
			this.selectFileButton.Click += new System.EventHandler(this.selectFileButton_Click);
			// 
			// headerLines_spinEdit
			// 
			this.headerLines_spinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.formatBindingSource, "HeaderLines", true));
			resources.ApplyResources(this.headerLines_spinEdit, "headerLines_spinEdit");
			this.headerLines_spinEdit.Name = "headerLines_spinEdit";
			this.headerLines_spinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.headerLines_spinEdit.Properties.Mask.EditMask = resources.GetString("headerLines_spinEdit.Properties.Mask.EditMask");
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// delimiters_comboBoxEdit
			// 
			this.delimiters_comboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.formatBindingSource, "Delimiter", true));
			resources.ApplyResources(this.delimiters_comboBoxEdit, "delimiters_comboBoxEdit");
			this.delimiters_comboBoxEdit.Name = "delimiters_comboBoxEdit";
			this.delimiters_comboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.delimiters_comboBoxEdit.Properties.Items.AddRange(new object[] {
			resources.GetString("delimiters_comboBoxEdit.Properties.Items"),
			resources.GetString("delimiters_comboBoxEdit.Properties.Items1"),
			resources.GetString("delimiters_comboBoxEdit.Properties.Items2"),
			resources.GetString("delimiters_comboBoxEdit.Properties.Items3"),
			resources.GetString("delimiters_comboBoxEdit.Properties.Items4")});
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// footerLines_spinEdit
			// 
			this.footerLines_spinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.formatBindingSource, "FooterLines", true));
			resources.ApplyResources(this.footerLines_spinEdit, "footerLines_spinEdit");
			this.footerLines_spinEdit.Name = "footerLines_spinEdit";
			this.footerLines_spinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.footerLines_spinEdit.Properties.Mask.EditMask = resources.GetString("footerLines_spinEdit.Properties.Mask.EditMask");
			// 
			// encoding_comboBoxEdit
			// 
			resources.ApplyResources(this.encoding_comboBoxEdit, "encoding_comboBoxEdit");
			this.encoding_comboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.formatBindingSource, "Encoding", true));
			this.encoding_comboBoxEdit.Name = "encoding_comboBoxEdit";
			this.encoding_comboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			// 
			// labelControl5
			// 
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// guessButton
			// 
			resources.ApplyResources(this.guessButton, "guessButton");
			this.guessButton.Name = "guessButton";
			this.guessButton.Click += new System.EventHandler(this.guessButton_Click);
			// 
			// nameTextEdit
			// 
			resources.ApplyResources(this.nameTextEdit, "nameTextEdit");
			this.nameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.formatBindingSource, "Name", true));
			this.nameTextEdit.Name = "nameTextEdit";
			// 
			// CsvReaderFormatForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.encoding_comboBoxEdit);
			this.Controls.Add(this.footerLines_spinEdit);
			this.Controls.Add(this.selectFileButton);
			this.Controls.Add(this.guessButton);
			this.Controls.Add(this.headerLines_spinEdit);
			this.Controls.Add(this.labelControl5);
			this.Controls.Add(this.nameDropDownButton);
			this.Controls.Add(this.labelControl_File);
			this.Controls.Add(this.labelControl_Name);
			this.Controls.Add(this.nameTextEdit);
			this.Controls.Add(this.fileTextEdit);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.delimiters_comboBoxEdit);
			this.Controls.Add(this.previewGroupControl);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.src2destGroupControl);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.dataSourceGroupControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "CsvReaderFormatForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.CsvReaderFormatControl_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CsvReaderFormatForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dataSourceGroupControl)).EndInit();
			this.dataSourceGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sourceGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.src2destGroupControl)).EndInit();
			this.src2destGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.src2dest_gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingDSBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mappingDS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.previewGroupControl)).EndInit();
			this.previewGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.previewGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.previewGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formatBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.namePopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameBarManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLines_spinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.delimiters_comboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.footerLines_spinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.encoding_comboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraEditors.GroupControl dataSourceGroupControl;
		private DevExpress.XtraEditors.GroupControl src2destGroupControl;
		private DevExpress.XtraEditors.GroupControl previewGroupControl;
		private DevExpress.XtraGrid.GridControl sourceGridControl;
		private DevExpress.XtraGrid.GridControl previewGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView previewGridView;
		private DevExpress.XtraEditors.TextEdit fileTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl_Name;
		private DevExpress.XtraEditors.LabelControl labelControl_File;
		private DevExpress.XtraEditors.DropDownButton nameDropDownButton;
		private DevExpress.XtraEditors.SimpleButton previewFileButton1;
		private DevExpress.XtraBars.PopupMenu namePopupMenu;
		private DevExpress.XtraBars.BarManager nameBarManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem barButtonItem_Save;
		private DevExpress.XtraBars.BarButtonItem barButtonItem_SetAsDefault;
		private DevExpress.XtraBars.BarButtonItem barButtonItem_Delete;
		private System.Windows.Forms.OpenFileDialog fileOpenFileDialog;
		private DevExpress.XtraEditors.SimpleButton selectFileButton;
		private DevExpress.XtraGrid.Views.Grid.GridView mappingGridView;
		private DevExpress.XtraBars.BarButtonItem barButtonItem_New;
		private DevExpress.XtraEditors.SpinEdit headerLines_spinEdit;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.ComboBoxEdit delimiters_comboBoxEdit;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SpinEdit footerLines_spinEdit;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.ComboBoxEdit encoding_comboBoxEdit;
		private DevExpress.XtraGrid.GridControl src2dest_gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.BindingSource mappingDSBindingSource;
		private MappingDS mappingDS;
		private DevExpress.XtraGrid.Columns.GridColumn colSourcecolumn;
		private DevExpress.XtraGrid.Columns.GridColumn colDataPoint;
		private DevExpress.XtraGrid.Columns.GridColumn colDataPointUnit;
		private DevExpress.XtraGrid.Columns.GridColumn colDataPointKind;
		private DevExpress.XtraGrid.Columns.GridColumn colDataPointType;
		private DevExpress.XtraGrid.Columns.GridColumn colSearch;
		private DevExpress.XtraGrid.Columns.GridColumn colReplace;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
		private DevExpress.XtraEditors.SimpleButton guessButton;
		private System.Windows.Forms.BindingSource formatBindingSource;
		private DevExpress.XtraEditors.TextEdit nameTextEdit;
		private DevExpress.XtraEditors.SimpleButton previewFileButton2;
	}
}
