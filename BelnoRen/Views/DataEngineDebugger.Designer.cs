namespace BelnoRen.Views
{
    partial class DataEngineDebugger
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
            System.Windows.Forms.Label obsoletionTime_PWRLabel;
            System.Windows.Forms.Label obsoletionTime_RDCLabel;
            System.Windows.Forms.Label hoursAtSeaLabel;
            System.Windows.Forms.Label noOfAlarmsLabel;
            System.Windows.Forms.Label noOfCommunicatingContaineersLabel;
            System.Windows.Forms.Label noOfCommunicatingContainersWithDataLabel;
            System.Windows.Forms.Label noOfContainersLabel;
            System.Windows.Forms.Label noOfContainersInLastImportLabel;
            System.Windows.Forms.Label noOfContainersWithDataLabel;
            System.Windows.Forms.Label noOfPCTContainersLabel;
            System.Windows.Forms.Label noOfUnackedAlarmsLabel;
            System.Windows.Forms.Label runningHoursLabel;
            System.Windows.Forms.Label lMTLabel;
            System.Windows.Forms.Label uTCLabel;
            System.Windows.Forms.Label lastSlaveLabel;
            System.Windows.Forms.Label noOfSystemAlarmsLabel;
            System.Windows.Forms.Label noOfUnackedSystemAlarmsLabel;
            System.Windows.Forms.Label noOfSpecialReeferAlarmsLabel;
            System.Windows.Forms.Label noOfUnackedSpecialReeferAlarmsLabel;
            System.Windows.Forms.Label pollRoundsCompletedLabel;
            System.Windows.Forms.Label timeLastPollRoundCompletedLabel;
            System.Windows.Forms.Label durationOfLastPollRoundLabel;
            System.Windows.Forms.Label isTerminalLabel;
            System.Windows.Forms.Label commQualityLabel;
            System.Windows.Forms.Label commQuantityLabel;
            System.Windows.Forms.Label pLSConnectedLabel;
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition3 = new DevExpress.XtraGrid.StyleFormatCondition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataEngineDebugger));
            this.iReeferContainerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.iReeferContainerBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.iReeferContainerGridControl = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colSetpoint = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLocation = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colControllerType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colRouting = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnline = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colContainerID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colModem = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colReturnTemp = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumnSupplyTempLastUpdate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnSupplyTempState = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumnSupplyTempValue = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSupplyTemp = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.alarmListUserControl1 = new BelnoRen.Views.AlarmView.AlarmListUserControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.iDanbussNodeGridControl = new DevExpress.XtraGrid.GridControl();
            this.iDanbussNodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colHardwareType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActivity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMasterGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSoftwareVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNodeNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsMaster = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNetwork = new DevExpress.XtraGrid.Columns.GridColumn();
            this.setMasterGroupButton = new System.Windows.Forms.Button();
            this.setMastergroupTextbox = new System.Windows.Forms.TextBox();
            this.helpContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            obsoletionTime_PWRLabel = new System.Windows.Forms.Label();
            this.obsoletionTime_PWRTextBox = new System.Windows.Forms.TextBox();
            this.iSystemSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            obsoletionTime_RDCLabel = new System.Windows.Forms.Label();
            this.obsoletionTime_RDCTextBox = new System.Windows.Forms.TextBox();
            this.butChangeRDCTime = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.commQuantityLabel1 = new System.Windows.Forms.Label();
            this.iStatisticsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.commQualityLabel1 = new System.Windows.Forms.Label();
            this.uTCLabel1 = new System.Windows.Forms.Label();
            this.noOfPCTContainersLabel1 = new System.Windows.Forms.Label();
            this.noOfContainersWithDataLabel1 = new System.Windows.Forms.Label();
            this.noOfContainersInLastImportLabel1 = new System.Windows.Forms.Label();
            this.noOfContainersLabel1 = new System.Windows.Forms.Label();
            this.noOfCommunicatingContainersWithDataLabel1 = new System.Windows.Forms.Label();
            this.isTerminalLabel1 = new System.Windows.Forms.Label();
            this.durationOfLastPollRoundLabel1 = new System.Windows.Forms.Label();
            this.timeLastPollRoundCompletedLabel1 = new System.Windows.Forms.Label();
            this.pollRoundsCompletedLabel1 = new System.Windows.Forms.Label();
            this.noOfUnackedSpecialReeferAlarmsLabel1 = new System.Windows.Forms.Label();
            this.noOfSpecialReeferAlarmsLabel1 = new System.Windows.Forms.Label();
            this.noOfUnackedSystemAlarmsLabel1 = new System.Windows.Forms.Label();
            this.noOfSystemAlarmsLabel1 = new System.Windows.Forms.Label();
            this.versionLabel1 = new System.Windows.Forms.Label();
            this.systemNameLabel1 = new System.Windows.Forms.Label();
            this.lastSlaveLabel1 = new System.Windows.Forms.Label();
            lastSlaveLabel = new System.Windows.Forms.Label();
            this.lMTLabel1 = new System.Windows.Forms.Label();
            lMTLabel = new System.Windows.Forms.Label();
            uTCLabel = new System.Windows.Forms.Label();
            this.hoursAtSeaLabel1 = new System.Windows.Forms.Label();
            hoursAtSeaLabel = new System.Windows.Forms.Label();
            this.noOfCommunicatingContaineersLabel1 = new System.Windows.Forms.Label();
            noOfCommunicatingContaineersLabel = new System.Windows.Forms.Label();
            noOfCommunicatingContainersWithDataLabel = new System.Windows.Forms.Label();
            noOfContainersLabel = new System.Windows.Forms.Label();
            noOfContainersInLastImportLabel = new System.Windows.Forms.Label();
            noOfContainersWithDataLabel = new System.Windows.Forms.Label();
            noOfPCTContainersLabel = new System.Windows.Forms.Label();
            this.noOfUnackedAlarmsLabel1 = new System.Windows.Forms.Label();
            noOfUnackedAlarmsLabel = new System.Windows.Forms.Label();
            this.runningHoursLabel1 = new System.Windows.Forms.Label();
            runningHoursLabel = new System.Windows.Forms.Label();
            this.noOfAlarmsLabel1 = new System.Windows.Forms.Label();
            noOfAlarmsLabel = new System.Windows.Forms.Label();
            noOfSystemAlarmsLabel = new System.Windows.Forms.Label();
            noOfUnackedSystemAlarmsLabel = new System.Windows.Forms.Label();
            noOfSpecialReeferAlarmsLabel = new System.Windows.Forms.Label();
            noOfUnackedSpecialReeferAlarmsLabel = new System.Windows.Forms.Label();
            pollRoundsCompletedLabel = new System.Windows.Forms.Label();
            timeLastPollRoundCompletedLabel = new System.Windows.Forms.Label();
            durationOfLastPollRoundLabel = new System.Windows.Forms.Label();
            isTerminalLabel = new System.Windows.Forms.Label();
            commQualityLabel = new System.Windows.Forms.Label();
            commQuantityLabel = new System.Windows.Forms.Label();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            pLSConnectedLabel = new System.Windows.Forms.Label();
            this.pLSConnectedLabel1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.iReeferContainerGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iReeferContainerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iReeferContainerBindingNavigator)).BeginInit();
            this.iReeferContainerBindingNavigator.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iDanbussNodeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iDanbussNodeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iSystemSettingsBindingSource)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iStatisticsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // bandedGridColumnSupplyTempValue
            // 
            this.bandedGridColumnSupplyTempValue.Caption = "Value";
            this.bandedGridColumnSupplyTempValue.DisplayFormat.FormatString = "{0} °C";
            this.bandedGridColumnSupplyTempValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.bandedGridColumnSupplyTempValue.FieldName = "SupplyTempDP.ObjectValue";
            this.bandedGridColumnSupplyTempValue.Name = "bandedGridColumnSupplyTempValue";
            this.bandedGridColumnSupplyTempValue.OptionsColumn.AllowEdit = false;
            this.bandedGridColumnSupplyTempValue.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.bandedGridColumnSupplyTempValue.Visible = true;
            // 
            // iReeferContainerGridControl
            // 
            this.iReeferContainerGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iReeferContainerGridControl.DataSource = this.iReeferContainerBindingSource;
            this.iReeferContainerGridControl.EmbeddedNavigator.Name = "";
            gridLevelNode1.RelationName = "Level1";
            this.iReeferContainerGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.iReeferContainerGridControl.Location = new System.Drawing.Point(3, 31);
            this.iReeferContainerGridControl.MainView = this.bandedGridView1;
            this.iReeferContainerGridControl.Name = "iReeferContainerGridControl";
            this.iReeferContainerGridControl.Size = new System.Drawing.Size(1054, 415);
            this.iReeferContainerGridControl.TabIndex = 5;
            this.iReeferContainerGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView1});
            // 
            // iReeferContainerBindingSource
            // 
            this.iReeferContainerBindingSource.DataSource = typeof(Valreren.Framework.Business.Interfaces.IReeferContainer);
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1,
            this.gridBand2});
            this.bandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colSupplyTemp,
            this.colSetpoint,
            this.colLocation,
            this.colControllerType,
            this.colRouting,
            this.colOnline,
            this.colContainerID,
            this.colModem,
            this.colReturnTemp,
            this.bandedGridColumnSupplyTempLastUpdate,
            this.bandedGridColumnSupplyTempState,
            this.bandedGridColumnSupplyTempValue});
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.Green;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Column = this.bandedGridColumnSupplyTempValue;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.GreaterOrEqual;
            styleFormatCondition1.Value1 = "-124,25";
            styleFormatCondition2.Appearance.BackColor = System.Drawing.Color.Yellow;
            styleFormatCondition2.Appearance.Options.UseBackColor = true;
            styleFormatCondition2.Column = this.bandedGridColumnSupplyTempValue;
            styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Less;
            styleFormatCondition2.Value1 = "-124,25";
            styleFormatCondition3.Appearance.BackColor = System.Drawing.Color.Red;
            styleFormatCondition3.Appearance.Options.UseBackColor = true;
            styleFormatCondition3.Column = this.bandedGridColumnSupplyTempValue;
            styleFormatCondition3.Condition = DevExpress.XtraGrid.FormatConditionEnum.Less;
            styleFormatCondition3.Value1 = "-124,5";
            this.bandedGridView1.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2,
            styleFormatCondition3});
            this.bandedGridView1.GridControl = this.iReeferContainerGridControl;
            this.bandedGridView1.Name = "bandedGridView1";
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Container Data";
            this.gridBand1.Columns.Add(this.colSetpoint);
            this.gridBand1.Columns.Add(this.colLocation);
            this.gridBand1.Columns.Add(this.colControllerType);
            this.gridBand1.Columns.Add(this.colRouting);
            this.gridBand1.Columns.Add(this.colOnline);
            this.gridBand1.Columns.Add(this.colContainerID);
            this.gridBand1.Columns.Add(this.colModem);
            this.gridBand1.Columns.Add(this.colReturnTemp);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.Width = 600;
            // 
            // colSetpoint
            // 
            this.colSetpoint.Caption = "Setpoint";
            this.colSetpoint.FieldName = "Setpoint";
            this.colSetpoint.Name = "colSetpoint";
            this.colSetpoint.OptionsColumn.ReadOnly = true;
            this.colSetpoint.Visible = true;
            // 
            // colLocation
            // 
            this.colLocation.Caption = "Location";
            this.colLocation.FieldName = "Location";
            this.colLocation.Name = "colLocation";
            this.colLocation.OptionsColumn.ReadOnly = true;
            this.colLocation.Visible = true;
            // 
            // colControllerType
            // 
            this.colControllerType.Caption = "ControllerType";
            this.colControllerType.FieldName = "ControllerType";
            this.colControllerType.Name = "colControllerType";
            this.colControllerType.OptionsColumn.ReadOnly = true;
            this.colControllerType.Visible = true;
            // 
            // colRouting
            // 
            this.colRouting.Caption = "Routing";
            this.colRouting.FieldName = "Routing";
            this.colRouting.Name = "colRouting";
            this.colRouting.OptionsColumn.ReadOnly = true;
            this.colRouting.Visible = true;
            // 
            // colOnline
            // 
            this.colOnline.Caption = "Online";
            this.colOnline.FieldName = "Online";
            this.colOnline.Name = "colOnline";
            this.colOnline.OptionsColumn.ReadOnly = true;
            this.colOnline.Visible = true;
            // 
            // colContainerID
            // 
            this.colContainerID.Caption = "ContainerID";
            this.colContainerID.FieldName = "ContainerID";
            this.colContainerID.Name = "colContainerID";
            this.colContainerID.OptionsColumn.ReadOnly = true;
            this.colContainerID.Visible = true;
            // 
            // colModem
            // 
            this.colModem.Caption = "Modem";
            this.colModem.FieldName = "Modem";
            this.colModem.Name = "colModem";
            this.colModem.OptionsColumn.ReadOnly = true;
            this.colModem.Visible = true;
            // 
            // colReturnTemp
            // 
            this.colReturnTemp.Caption = "ReturnTemp";
            this.colReturnTemp.FieldName = "ReturnTemp";
            this.colReturnTemp.Name = "colReturnTemp";
            this.colReturnTemp.OptionsColumn.ReadOnly = true;
            this.colReturnTemp.Visible = true;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "Supply Temp Data";
            this.gridBand2.Columns.Add(this.bandedGridColumnSupplyTempLastUpdate);
            this.gridBand2.Columns.Add(this.bandedGridColumnSupplyTempState);
            this.gridBand2.Columns.Add(this.bandedGridColumnSupplyTempValue);
            this.gridBand2.Columns.Add(this.colSupplyTemp);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.Width = 300;
            // 
            // bandedGridColumnSupplyTempLastUpdate
            // 
            this.bandedGridColumnSupplyTempLastUpdate.Caption = "Last Update";
            this.bandedGridColumnSupplyTempLastUpdate.DisplayFormat.FormatString = "d";
            this.bandedGridColumnSupplyTempLastUpdate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.bandedGridColumnSupplyTempLastUpdate.FieldName = "SupplyTempDP.LastUpdate.UTC";
            this.bandedGridColumnSupplyTempLastUpdate.Name = "bandedGridColumnSupplyTempLastUpdate";
            this.bandedGridColumnSupplyTempLastUpdate.OptionsColumn.AllowEdit = false;
            this.bandedGridColumnSupplyTempLastUpdate.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
            this.bandedGridColumnSupplyTempLastUpdate.Visible = true;
            // 
            // bandedGridColumnSupplyTempState
            // 
            this.bandedGridColumnSupplyTempState.Caption = "State";
            this.bandedGridColumnSupplyTempState.FieldName = "SupplyTempDP.State";
            this.bandedGridColumnSupplyTempState.Name = "bandedGridColumnSupplyTempState";
            this.bandedGridColumnSupplyTempState.OptionsColumn.AllowEdit = false;
            this.bandedGridColumnSupplyTempState.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.bandedGridColumnSupplyTempState.Visible = true;
            // 
            // colSupplyTemp
            // 
            this.colSupplyTemp.Caption = "SupplyTemp";
            this.colSupplyTemp.FieldName = "SupplyTemp";
            this.colSupplyTemp.Name = "colSupplyTemp";
            this.colSupplyTemp.OptionsColumn.ReadOnly = true;
            this.colSupplyTemp.Visible = true;
            // 
            // iReeferContainerBindingNavigator
            // 
            this.iReeferContainerBindingNavigator.AddNewItem = null;
            this.iReeferContainerBindingNavigator.BindingSource = this.iReeferContainerBindingSource;
            this.iReeferContainerBindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.iReeferContainerBindingNavigator.DeleteItem = null;
            this.iReeferContainerBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2});
            this.iReeferContainerBindingNavigator.Location = new System.Drawing.Point(3, 3);
            this.iReeferContainerBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.iReeferContainerBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.iReeferContainerBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.iReeferContainerBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.iReeferContainerBindingNavigator.Name = "iReeferContainerBindingNavigator";
            this.iReeferContainerBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.iReeferContainerBindingNavigator.Size = new System.Drawing.Size(1054, 25);
            this.iReeferContainerBindingNavigator.TabIndex = 4;
            this.iReeferContainerBindingNavigator.Text = "bindingNavigator1";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(36, 22);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 21);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1068, 475);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.iReeferContainerBindingNavigator);
            this.tabPage1.Controls.Add(this.iReeferContainerGridControl);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1060, 449);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Containers";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.alarmListUserControl1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1060, 449);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Alarms";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // alarmListUserControl1
            // 
            this.alarmListUserControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alarmListUserControl1.Location = new System.Drawing.Point(3, 3);
            this.alarmListUserControl1.Name = "alarmListUserControl1";
            this.alarmListUserControl1.Size = new System.Drawing.Size(1054, 443);
            this.alarmListUserControl1.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.AutoScroll = true;
            this.tabPage3.Controls.Add(this.iDanbussNodeGridControl);
            this.tabPage3.Controls.Add(this.setMasterGroupButton);
            this.tabPage3.Controls.Add(this.setMastergroupTextbox);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1060, 449);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "System Items";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // iDanbussNodeGridControl
            // 
            this.iDanbussNodeGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iDanbussNodeGridControl.DataSource = this.iDanbussNodeBindingSource;
            this.iDanbussNodeGridControl.EmbeddedNavigator.Name = "";
            this.iDanbussNodeGridControl.Location = new System.Drawing.Point(-4, 0);
            this.iDanbussNodeGridControl.MainView = this.gridView3;
            this.iDanbussNodeGridControl.Name = "iDanbussNodeGridControl";
            this.iDanbussNodeGridControl.Size = new System.Drawing.Size(1064, 419);
            this.iDanbussNodeGridControl.TabIndex = 3;
            this.iDanbussNodeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // iDanbussNodeBindingSource
            // 
            this.iDanbussNodeBindingSource.DataSource = typeof(Valreren.Framework.Business.Interfaces.IDanbussNode);
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colHardwareType,
            this.colActivity,
            this.colMasterGroup,
            this.colSoftwareVersion,
            this.colNodeNumber,
            this.colIsMaster,
            this.colNetwork});
            this.gridView3.GridControl = this.iDanbussNodeGridControl;
            this.gridView3.Name = "gridView3";
            // 
            // colHardwareType
            // 
            this.colHardwareType.Caption = "HardwareType";
            this.colHardwareType.FieldName = "HardwareType";
            this.colHardwareType.Name = "colHardwareType";
            this.colHardwareType.OptionsColumn.ReadOnly = true;
            this.colHardwareType.Visible = true;
            this.colHardwareType.VisibleIndex = 0;
            this.colHardwareType.Width = 168;
            // 
            // colActivity
            // 
            this.colActivity.Caption = "Activity";
            this.colActivity.FieldName = "Activity";
            this.colActivity.Name = "colActivity";
            this.colActivity.OptionsColumn.ReadOnly = true;
            this.colActivity.Visible = true;
            this.colActivity.VisibleIndex = 1;
            this.colActivity.Width = 97;
            // 
            // colMasterGroup
            // 
            this.colMasterGroup.Caption = "MasterGroup";
            this.colMasterGroup.FieldName = "MasterGroup";
            this.colMasterGroup.Name = "colMasterGroup";
            this.colMasterGroup.OptionsColumn.ReadOnly = true;
            this.colMasterGroup.Visible = true;
            this.colMasterGroup.VisibleIndex = 2;
            this.colMasterGroup.Width = 79;
            // 
            // colSoftwareVersion
            // 
            this.colSoftwareVersion.Caption = "SoftwareVersion";
            this.colSoftwareVersion.FieldName = "SoftwareVersion";
            this.colSoftwareVersion.Name = "colSoftwareVersion";
            this.colSoftwareVersion.OptionsColumn.ReadOnly = true;
            this.colSoftwareVersion.Visible = true;
            this.colSoftwareVersion.VisibleIndex = 3;
            this.colSoftwareVersion.Width = 172;
            // 
            // colNodeNumber
            // 
            this.colNodeNumber.Caption = "NodeNumber";
            this.colNodeNumber.FieldName = "NodeNumber";
            this.colNodeNumber.Name = "colNodeNumber";
            this.colNodeNumber.OptionsColumn.ReadOnly = true;
            this.colNodeNumber.Visible = true;
            this.colNodeNumber.VisibleIndex = 5;
            this.colNodeNumber.Width = 86;
            // 
            // colIsMaster
            // 
            this.colIsMaster.Caption = "IsMaster";
            this.colIsMaster.FieldName = "IsMaster";
            this.colIsMaster.Name = "colIsMaster";
            this.colIsMaster.OptionsColumn.ReadOnly = true;
            this.colIsMaster.Visible = true;
            this.colIsMaster.VisibleIndex = 6;
            this.colIsMaster.Width = 360;
            // 
            // colNetwork
            // 
            this.colNetwork.Caption = "Network";
            this.colNetwork.FieldName = "Network";
            this.colNetwork.Name = "colNetwork";
            this.colNetwork.OptionsColumn.ReadOnly = true;
            this.colNetwork.Visible = true;
            this.colNetwork.VisibleIndex = 4;
            this.colNetwork.Width = 81;
            // 
            // setMasterGroupButton
            // 
            this.setMasterGroupButton.Location = new System.Drawing.Point(223, 425);
            this.setMasterGroupButton.Name = "setMasterGroupButton";
            this.setMasterGroupButton.Size = new System.Drawing.Size(75, 23);
            this.setMasterGroupButton.TabIndex = 2;
            this.setMasterGroupButton.Text = "Set";
            this.setMasterGroupButton.Click += new System.EventHandler(this.btSetMastergroup_Click);
            // 
            // setMastergroupTextbox
            // 
            this.setMastergroupTextbox.ContextMenuStrip = this.helpContextMenuStrip;
            this.setMastergroupTextbox.Location = new System.Drawing.Point(99, 428);
            this.setMastergroupTextbox.Name = "setMastergroupTextbox";
            this.setMastergroupTextbox.Size = new System.Drawing.Size(100, 20);
            this.setMastergroupTextbox.TabIndex = 1;
            // 
            // helpContextMenuStrip
            // 
            this.helpContextMenuStrip.Name = "helpContextMenuStrip";
            this.helpContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 431);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Set mastergroup:";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(obsoletionTime_PWRLabel);
            this.tabPage4.Controls.Add(this.obsoletionTime_PWRTextBox);
            this.tabPage4.Controls.Add(obsoletionTime_RDCLabel);
            this.tabPage4.Controls.Add(this.obsoletionTime_RDCTextBox);
            this.tabPage4.Controls.Add(this.butChangeRDCTime);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(1060, 449);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Settings";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // obsoletionTime_PWRLabel
            // 
            obsoletionTime_PWRLabel.AutoSize = true;
            obsoletionTime_PWRLabel.Location = new System.Drawing.Point(52, 53);
            obsoletionTime_PWRLabel.Name = "obsoletionTime_PWRLabel";
            obsoletionTime_PWRLabel.Size = new System.Drawing.Size(115, 13);
            obsoletionTime_PWRLabel.TabIndex = 4;
            obsoletionTime_PWRLabel.Text = "Obsoletion Time PWR:";
            // 
            // obsoletionTime_PWRTextBox
            // 
            this.obsoletionTime_PWRTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iSystemSettingsBindingSource, "ObsoletionTime_PWR", true));
            this.obsoletionTime_PWRTextBox.Location = new System.Drawing.Point(173, 50);
            this.obsoletionTime_PWRTextBox.Name = "obsoletionTime_PWRTextBox";
            this.obsoletionTime_PWRTextBox.Size = new System.Drawing.Size(100, 20);
            this.obsoletionTime_PWRTextBox.TabIndex = 5;
            // 
            // iSystemSettingsBindingSource
            // 
            this.iSystemSettingsBindingSource.DataSource = typeof(Valreren.Framework.Business.Interfaces.ISystemSettings);
            // 
            // obsoletionTime_RDCLabel
            // 
            obsoletionTime_RDCLabel.AutoSize = true;
            obsoletionTime_RDCLabel.Location = new System.Drawing.Point(52, 79);
            obsoletionTime_RDCLabel.Name = "obsoletionTime_RDCLabel";
            obsoletionTime_RDCLabel.Size = new System.Drawing.Size(112, 13);
            obsoletionTime_RDCLabel.TabIndex = 6;
            obsoletionTime_RDCLabel.Text = "Obsoletion Time RDC:";
            // 
            // obsoletionTime_RDCTextBox
            // 
            this.obsoletionTime_RDCTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iSystemSettingsBindingSource, "ObsoletionTime_RDC", true));
            this.obsoletionTime_RDCTextBox.Location = new System.Drawing.Point(173, 76);
            this.obsoletionTime_RDCTextBox.Name = "obsoletionTime_RDCTextBox";
            this.obsoletionTime_RDCTextBox.Size = new System.Drawing.Size(100, 20);
            this.obsoletionTime_RDCTextBox.TabIndex = 7;
            // 
            // butChangeRDCTime
            // 
            this.butChangeRDCTime.Location = new System.Drawing.Point(55, 112);
            this.butChangeRDCTime.Name = "butChangeRDCTime";
            this.butChangeRDCTime.Size = new System.Drawing.Size(146, 23);
            this.butChangeRDCTime.TabIndex = 4;
            this.butChangeRDCTime.Text = "Apply ";
            this.butChangeRDCTime.UseVisualStyleBackColor = true;
            this.butChangeRDCTime.Click += new System.EventHandler(this.butApply_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(pLSConnectedLabel);
            this.tabPage5.Controls.Add(this.pLSConnectedLabel1);
            this.tabPage5.Controls.Add(commQuantityLabel);
            this.tabPage5.Controls.Add(this.commQuantityLabel1);
            this.tabPage5.Controls.Add(commQualityLabel);
            this.tabPage5.Controls.Add(this.commQualityLabel1);
            this.tabPage5.Controls.Add(this.uTCLabel1);
            this.tabPage5.Controls.Add(this.noOfPCTContainersLabel1);
            this.tabPage5.Controls.Add(this.noOfContainersWithDataLabel1);
            this.tabPage5.Controls.Add(this.noOfContainersInLastImportLabel1);
            this.tabPage5.Controls.Add(this.noOfContainersLabel1);
            this.tabPage5.Controls.Add(this.noOfCommunicatingContainersWithDataLabel1);
            this.tabPage5.Controls.Add(isTerminalLabel);
            this.tabPage5.Controls.Add(this.isTerminalLabel1);
            this.tabPage5.Controls.Add(durationOfLastPollRoundLabel);
            this.tabPage5.Controls.Add(this.durationOfLastPollRoundLabel1);
            this.tabPage5.Controls.Add(timeLastPollRoundCompletedLabel);
            this.tabPage5.Controls.Add(this.timeLastPollRoundCompletedLabel1);
            this.tabPage5.Controls.Add(pollRoundsCompletedLabel);
            this.tabPage5.Controls.Add(this.pollRoundsCompletedLabel1);
            this.tabPage5.Controls.Add(noOfUnackedSpecialReeferAlarmsLabel);
            this.tabPage5.Controls.Add(this.noOfUnackedSpecialReeferAlarmsLabel1);
            this.tabPage5.Controls.Add(noOfSpecialReeferAlarmsLabel);
            this.tabPage5.Controls.Add(this.noOfSpecialReeferAlarmsLabel1);
            this.tabPage5.Controls.Add(noOfUnackedSystemAlarmsLabel);
            this.tabPage5.Controls.Add(this.noOfUnackedSystemAlarmsLabel1);
            this.tabPage5.Controls.Add(noOfSystemAlarmsLabel);
            this.tabPage5.Controls.Add(this.noOfSystemAlarmsLabel1);
            this.tabPage5.Controls.Add(this.versionLabel1);
            this.tabPage5.Controls.Add(this.systemNameLabel1);
            this.tabPage5.Controls.Add(lastSlaveLabel);
            this.tabPage5.Controls.Add(this.lastSlaveLabel1);
            this.tabPage5.Controls.Add(lMTLabel);
            this.tabPage5.Controls.Add(this.lMTLabel1);
            this.tabPage5.Controls.Add(uTCLabel);
            this.tabPage5.Controls.Add(hoursAtSeaLabel);
            this.tabPage5.Controls.Add(this.hoursAtSeaLabel1);
            this.tabPage5.Controls.Add(noOfAlarmsLabel);
            this.tabPage5.Controls.Add(noOfCommunicatingContaineersLabel);
            this.tabPage5.Controls.Add(this.noOfCommunicatingContaineersLabel1);
            this.tabPage5.Controls.Add(noOfCommunicatingContainersWithDataLabel);
            this.tabPage5.Controls.Add(noOfContainersLabel);
            this.tabPage5.Controls.Add(noOfContainersInLastImportLabel);
            this.tabPage5.Controls.Add(noOfContainersWithDataLabel);
            this.tabPage5.Controls.Add(noOfPCTContainersLabel);
            this.tabPage5.Controls.Add(noOfUnackedAlarmsLabel);
            this.tabPage5.Controls.Add(this.noOfUnackedAlarmsLabel1);
            this.tabPage5.Controls.Add(runningHoursLabel);
            this.tabPage5.Controls.Add(this.runningHoursLabel1);
            this.tabPage5.Controls.Add(this.noOfAlarmsLabel1);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(1060, 449);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Statistics";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // commQuantityLabel1
            // 
            this.commQuantityLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "CommQuantity", true));
            this.commQuantityLabel1.Location = new System.Drawing.Point(243, 327);
            this.commQuantityLabel1.Name = "commQuantityLabel1";
            this.commQuantityLabel1.Size = new System.Drawing.Size(100, 23);
            this.commQuantityLabel1.TabIndex = 47;
            this.commQuantityLabel1.Text = "0";
            // 
            // iStatisticsBindingSource
            // 
            this.iStatisticsBindingSource.DataSource = typeof(Valreren.Framework.Business.Interfaces.IStatistics);
            // 
            // commQualityLabel1
            // 
            this.commQualityLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "CommQuality", true));
            this.commQualityLabel1.Location = new System.Drawing.Point(243, 310);
            this.commQualityLabel1.Name = "commQualityLabel1";
            this.commQualityLabel1.Size = new System.Drawing.Size(100, 23);
            this.commQualityLabel1.TabIndex = 45;
            this.commQualityLabel1.Text = "0";
            // 
            // uTCLabel1
            // 
            this.uTCLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "TimeOfLastImport.UTC", true));
            this.uTCLabel1.Location = new System.Drawing.Point(615, 313);
            this.uTCLabel1.Name = "uTCLabel1";
            this.uTCLabel1.Size = new System.Drawing.Size(100, 23);
            this.uTCLabel1.TabIndex = 23;
            this.uTCLabel1.Text = "---No Text---";
            this.uTCLabel1.Click += new System.EventHandler(this.uTCLabel1_Click);
            // 
            // noOfPCTContainersLabel1
            // 
            this.noOfPCTContainersLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfPCTContainers", true));
            this.noOfPCTContainersLabel1.Location = new System.Drawing.Point(615, 256);
            this.noOfPCTContainersLabel1.Name = "noOfPCTContainersLabel1";
            this.noOfPCTContainersLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfPCTContainersLabel1.TabIndex = 15;
            this.noOfPCTContainersLabel1.Text = "7";
            // 
            // noOfContainersWithDataLabel1
            // 
            this.noOfContainersWithDataLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfContainersWithData", true));
            this.noOfContainersWithDataLabel1.Location = new System.Drawing.Point(615, 238);
            this.noOfContainersWithDataLabel1.Name = "noOfContainersWithDataLabel1";
            this.noOfContainersWithDataLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfContainersWithDataLabel1.TabIndex = 13;
            this.noOfContainersWithDataLabel1.Text = "0";
            // 
            // noOfContainersInLastImportLabel1
            // 
            this.noOfContainersInLastImportLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfContainersInLastImport", true));
            this.noOfContainersInLastImportLabel1.Location = new System.Drawing.Point(615, 220);
            this.noOfContainersInLastImportLabel1.Name = "noOfContainersInLastImportLabel1";
            this.noOfContainersInLastImportLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfContainersInLastImportLabel1.TabIndex = 11;
            this.noOfContainersInLastImportLabel1.Text = "0";
            // 
            // noOfContainersLabel1
            // 
            this.noOfContainersLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfContainers", true));
            this.noOfContainersLabel1.Location = new System.Drawing.Point(615, 202);
            this.noOfContainersLabel1.Name = "noOfContainersLabel1";
            this.noOfContainersLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfContainersLabel1.TabIndex = 9;
            this.noOfContainersLabel1.Text = "0";
            // 
            // noOfCommunicatingContainersWithDataLabel1
            // 
            this.noOfCommunicatingContainersWithDataLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfCommunicatingContainersWithData", true));
            this.noOfCommunicatingContainersWithDataLabel1.Location = new System.Drawing.Point(615, 184);
            this.noOfCommunicatingContainersWithDataLabel1.Name = "noOfCommunicatingContainersWithDataLabel1";
            this.noOfCommunicatingContainersWithDataLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfCommunicatingContainersWithDataLabel1.TabIndex = 7;
            this.noOfCommunicatingContainersWithDataLabel1.Text = "0";
            // 
            // isTerminalLabel1
            // 
            this.isTerminalLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "IsTerminal", true));
            this.isTerminalLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.isTerminalLabel1.Location = new System.Drawing.Point(76, 58);
            this.isTerminalLabel1.Name = "isTerminalLabel1";
            this.isTerminalLabel1.Size = new System.Drawing.Size(100, 23);
            this.isTerminalLabel1.TabIndex = 43;
            this.isTerminalLabel1.Text = "true";
            // 
            // durationOfLastPollRoundLabel1
            // 
            this.durationOfLastPollRoundLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "DurationOfLastPollRound", true));
            this.durationOfLastPollRoundLabel1.Location = new System.Drawing.Point(243, 276);
            this.durationOfLastPollRoundLabel1.Name = "durationOfLastPollRoundLabel1";
            this.durationOfLastPollRoundLabel1.Size = new System.Drawing.Size(100, 23);
            this.durationOfLastPollRoundLabel1.TabIndex = 41;
            this.durationOfLastPollRoundLabel1.Text = "0";
            // 
            // timeLastPollRoundCompletedLabel1
            // 
            this.timeLastPollRoundCompletedLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "TimeLastPollRoundCompleted", true));
            this.timeLastPollRoundCompletedLabel1.Location = new System.Drawing.Point(243, 258);
            this.timeLastPollRoundCompletedLabel1.Name = "timeLastPollRoundCompletedLabel1";
            this.timeLastPollRoundCompletedLabel1.Size = new System.Drawing.Size(100, 23);
            this.timeLastPollRoundCompletedLabel1.TabIndex = 39;
            this.timeLastPollRoundCompletedLabel1.Text = "0";
            // 
            // pollRoundsCompletedLabel1
            // 
            this.pollRoundsCompletedLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "PollRoundsCompleted", true));
            this.pollRoundsCompletedLabel1.Location = new System.Drawing.Point(243, 241);
            this.pollRoundsCompletedLabel1.Name = "pollRoundsCompletedLabel1";
            this.pollRoundsCompletedLabel1.Size = new System.Drawing.Size(100, 23);
            this.pollRoundsCompletedLabel1.TabIndex = 37;
            this.pollRoundsCompletedLabel1.Text = "0";
            // 
            // noOfUnackedSpecialReeferAlarmsLabel1
            // 
            this.noOfUnackedSpecialReeferAlarmsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfUnackedSpecialReeferAlarms", true));
            this.noOfUnackedSpecialReeferAlarmsLabel1.Location = new System.Drawing.Point(243, 207);
            this.noOfUnackedSpecialReeferAlarmsLabel1.Name = "noOfUnackedSpecialReeferAlarmsLabel1";
            this.noOfUnackedSpecialReeferAlarmsLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfUnackedSpecialReeferAlarmsLabel1.TabIndex = 35;
            this.noOfUnackedSpecialReeferAlarmsLabel1.Text = "0";
            // 
            // noOfSpecialReeferAlarmsLabel1
            // 
            this.noOfSpecialReeferAlarmsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfSpecialReeferAlarms", true));
            this.noOfSpecialReeferAlarmsLabel1.Location = new System.Drawing.Point(243, 192);
            this.noOfSpecialReeferAlarmsLabel1.Name = "noOfSpecialReeferAlarmsLabel1";
            this.noOfSpecialReeferAlarmsLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfSpecialReeferAlarmsLabel1.TabIndex = 33;
            this.noOfSpecialReeferAlarmsLabel1.Text = "0";
            // 
            // noOfUnackedSystemAlarmsLabel1
            // 
            this.noOfUnackedSystemAlarmsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfUnackedSystemAlarms", true));
            this.noOfUnackedSystemAlarmsLabel1.Location = new System.Drawing.Point(243, 171);
            this.noOfUnackedSystemAlarmsLabel1.Name = "noOfUnackedSystemAlarmsLabel1";
            this.noOfUnackedSystemAlarmsLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfUnackedSystemAlarmsLabel1.TabIndex = 31;
            this.noOfUnackedSystemAlarmsLabel1.Text = "0";
            // 
            // noOfSystemAlarmsLabel1
            // 
            this.noOfSystemAlarmsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfSystemAlarms", true));
            this.noOfSystemAlarmsLabel1.Location = new System.Drawing.Point(243, 156);
            this.noOfSystemAlarmsLabel1.Name = "noOfSystemAlarmsLabel1";
            this.noOfSystemAlarmsLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfSystemAlarmsLabel1.TabIndex = 29;
            this.noOfSystemAlarmsLabel1.Text = "0";
            // 
            // versionLabel1
            // 
            this.versionLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "Version", true));
            this.versionLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.versionLabel1.Location = new System.Drawing.Point(20, 41);
            this.versionLabel1.Name = "versionLabel1";
            this.versionLabel1.Size = new System.Drawing.Size(100, 23);
            this.versionLabel1.TabIndex = 28;
            this.versionLabel1.Text = "Valreren[6]:1150";
            // 
            // systemNameLabel1
            // 
            this.systemNameLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "SystemName", true));
            this.systemNameLabel1.Font = new System.Drawing.Font("Arial Black", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.systemNameLabel1.Location = new System.Drawing.Point(18, 13);
            this.systemNameLabel1.Name = "systemNameLabel1";
            this.systemNameLabel1.Size = new System.Drawing.Size(373, 26);
            this.systemNameLabel1.TabIndex = 27;
            this.systemNameLabel1.Text = "Example Terminal";
            // 
            // lastSlaveLabel1
            // 
            this.lastSlaveLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "LastSlave", true));
            this.lastSlaveLabel1.Location = new System.Drawing.Point(615, 369);
            this.lastSlaveLabel1.Name = "lastSlaveLabel1";
            this.lastSlaveLabel1.Size = new System.Drawing.Size(100, 23);
            this.lastSlaveLabel1.TabIndex = 25;
            this.lastSlaveLabel1.Text = "-- No container --";
            // 
            // lastSlaveLabel
            // 
            lastSlaveLabel.AutoSize = true;
            lastSlaveLabel.Location = new System.Drawing.Point(392, 369);
            lastSlaveLabel.Name = "lastSlaveLabel";
            lastSlaveLabel.Size = new System.Drawing.Size(60, 13);
            lastSlaveLabel.TabIndex = 24;
            lastSlaveLabel.Text = "Last Slave:";
            // 
            // lMTLabel1
            // 
            this.lMTLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "TimeOfLastImport.LMT", true));
            this.lMTLabel1.Location = new System.Drawing.Point(615, 296);
            this.lMTLabel1.Name = "lMTLabel1";
            this.lMTLabel1.Size = new System.Drawing.Size(100, 23);
            this.lMTLabel1.TabIndex = 21;
            this.lMTLabel1.Text = "---No text---";
            // 
            // lMTLabel
            // 
            lMTLabel.AutoSize = true;
            lMTLabel.Location = new System.Drawing.Point(392, 296);
            lMTLabel.Name = "lMTLabel";
            lMTLabel.Size = new System.Drawing.Size(126, 13);
            lMTLabel.TabIndex = 20;
            lMTLabel.Text = "Time of last import (LMT):";
            // 
            // uTCLabel
            // 
            uTCLabel.AutoSize = true;
            uTCLabel.Location = new System.Drawing.Point(392, 313);
            uTCLabel.Name = "uTCLabel";
            uTCLabel.Size = new System.Drawing.Size(126, 13);
            uTCLabel.TabIndex = 22;
            uTCLabel.Text = "Time of last import (UTC):";
            uTCLabel.Click += new System.EventHandler(this.uTCLabel_Click);
            // 
            // hoursAtSeaLabel1
            // 
            this.hoursAtSeaLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "HoursAtSea", true));
            this.hoursAtSeaLabel1.Location = new System.Drawing.Point(615, 120);
            this.hoursAtSeaLabel1.Name = "hoursAtSeaLabel1";
            this.hoursAtSeaLabel1.Size = new System.Drawing.Size(100, 23);
            this.hoursAtSeaLabel1.TabIndex = 1;
            this.hoursAtSeaLabel1.Text = "0";
            // 
            // hoursAtSeaLabel
            // 
            hoursAtSeaLabel.AutoSize = true;
            hoursAtSeaLabel.Location = new System.Drawing.Point(392, 120);
            hoursAtSeaLabel.Name = "hoursAtSeaLabel";
            hoursAtSeaLabel.Size = new System.Drawing.Size(73, 13);
            hoursAtSeaLabel.TabIndex = 0;
            hoursAtSeaLabel.Text = "Hours At Sea:";
            // 
            // noOfCommunicatingContaineersLabel1
            // 
            this.noOfCommunicatingContaineersLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfCommunicatingContaineers", true));
            this.noOfCommunicatingContaineersLabel1.Location = new System.Drawing.Point(615, 166);
            this.noOfCommunicatingContaineersLabel1.Name = "noOfCommunicatingContaineersLabel1";
            this.noOfCommunicatingContaineersLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfCommunicatingContaineersLabel1.TabIndex = 5;
            this.noOfCommunicatingContaineersLabel1.Text = "0";
            // 
            // noOfCommunicatingContaineersLabel
            // 
            noOfCommunicatingContaineersLabel.AutoSize = true;
            noOfCommunicatingContaineersLabel.Location = new System.Drawing.Point(392, 166);
            noOfCommunicatingContaineersLabel.Name = "noOfCommunicatingContaineersLabel";
            noOfCommunicatingContaineersLabel.Size = new System.Drawing.Size(172, 13);
            noOfCommunicatingContaineersLabel.TabIndex = 4;
            noOfCommunicatingContaineersLabel.Text = "No Of Communicating Containeers:";
            // 
            // noOfCommunicatingContainersWithDataLabel
            // 
            noOfCommunicatingContainersWithDataLabel.AutoSize = true;
            noOfCommunicatingContainersWithDataLabel.Location = new System.Drawing.Point(392, 184);
            noOfCommunicatingContainersWithDataLabel.Name = "noOfCommunicatingContainersWithDataLabel";
            noOfCommunicatingContainersWithDataLabel.Size = new System.Drawing.Size(217, 13);
            noOfCommunicatingContainersWithDataLabel.TabIndex = 6;
            noOfCommunicatingContainersWithDataLabel.Text = "No Of Communicating Containers With Data:";
            // 
            // noOfContainersLabel
            // 
            noOfContainersLabel.AutoSize = true;
            noOfContainersLabel.Location = new System.Drawing.Point(392, 202);
            noOfContainersLabel.Name = "noOfContainersLabel";
            noOfContainersLabel.Size = new System.Drawing.Size(91, 13);
            noOfContainersLabel.TabIndex = 8;
            noOfContainersLabel.Text = "No Of Containers:";
            // 
            // noOfContainersInLastImportLabel
            // 
            noOfContainersInLastImportLabel.AutoSize = true;
            noOfContainersInLastImportLabel.Location = new System.Drawing.Point(392, 220);
            noOfContainersInLastImportLabel.Name = "noOfContainersInLastImportLabel";
            noOfContainersInLastImportLabel.Size = new System.Drawing.Size(158, 13);
            noOfContainersInLastImportLabel.TabIndex = 10;
            noOfContainersInLastImportLabel.Text = "No Of Containers In Last Import:";
            // 
            // noOfContainersWithDataLabel
            // 
            noOfContainersWithDataLabel.AutoSize = true;
            noOfContainersWithDataLabel.Location = new System.Drawing.Point(392, 238);
            noOfContainersWithDataLabel.Name = "noOfContainersWithDataLabel";
            noOfContainersWithDataLabel.Size = new System.Drawing.Size(142, 13);
            noOfContainersWithDataLabel.TabIndex = 12;
            noOfContainersWithDataLabel.Text = "No Of Containers With Data:";
            // 
            // noOfPCTContainersLabel
            // 
            noOfPCTContainersLabel.AutoSize = true;
            noOfPCTContainersLabel.Location = new System.Drawing.Point(392, 256);
            noOfPCTContainersLabel.Name = "noOfPCTContainersLabel";
            noOfPCTContainersLabel.Size = new System.Drawing.Size(112, 13);
            noOfPCTContainersLabel.TabIndex = 14;
            noOfPCTContainersLabel.Text = "No Of PCTContainers:";
            // 
            // noOfUnackedAlarmsLabel1
            // 
            this.noOfUnackedAlarmsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfUnackedAlarms", true));
            this.noOfUnackedAlarmsLabel1.Location = new System.Drawing.Point(243, 135);
            this.noOfUnackedAlarmsLabel1.Name = "noOfUnackedAlarmsLabel1";
            this.noOfUnackedAlarmsLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfUnackedAlarmsLabel1.TabIndex = 17;
            this.noOfUnackedAlarmsLabel1.Text = "0";
            // 
            // noOfUnackedAlarmsLabel
            // 
            noOfUnackedAlarmsLabel.AutoSize = true;
            noOfUnackedAlarmsLabel.Location = new System.Drawing.Point(20, 135);
            noOfUnackedAlarmsLabel.Name = "noOfUnackedAlarmsLabel";
            noOfUnackedAlarmsLabel.Size = new System.Drawing.Size(119, 13);
            noOfUnackedAlarmsLabel.TabIndex = 16;
            noOfUnackedAlarmsLabel.Text = "No Of Unacked Alarms:";
            // 
            // runningHoursLabel1
            // 
            this.runningHoursLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "RunningHours", true));
            this.runningHoursLabel1.Location = new System.Drawing.Point(243, 369);
            this.runningHoursLabel1.Name = "runningHoursLabel1";
            this.runningHoursLabel1.Size = new System.Drawing.Size(133, 23);
            this.runningHoursLabel1.TabIndex = 19;
            this.runningHoursLabel1.Text = "0";
            this.runningHoursLabel1.Click += new System.EventHandler(this.runningHoursLabel1_Click);
            // 
            // runningHoursLabel
            // 
            runningHoursLabel.AutoSize = true;
            runningHoursLabel.Location = new System.Drawing.Point(20, 369);
            runningHoursLabel.Name = "runningHoursLabel";
            runningHoursLabel.Size = new System.Drawing.Size(81, 13);
            runningHoursLabel.TabIndex = 18;
            runningHoursLabel.Text = "Running Hours:";
            // 
            // noOfAlarmsLabel1
            // 
            this.noOfAlarmsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "NoOfAlarms", true));
            this.noOfAlarmsLabel1.Location = new System.Drawing.Point(243, 120);
            this.noOfAlarmsLabel1.Name = "noOfAlarmsLabel1";
            this.noOfAlarmsLabel1.Size = new System.Drawing.Size(100, 23);
            this.noOfAlarmsLabel1.TabIndex = 3;
            this.noOfAlarmsLabel1.Text = "0";
            // 
            // noOfAlarmsLabel
            // 
            noOfAlarmsLabel.AutoSize = true;
            noOfAlarmsLabel.Location = new System.Drawing.Point(20, 120);
            noOfAlarmsLabel.Name = "noOfAlarmsLabel";
            noOfAlarmsLabel.Size = new System.Drawing.Size(72, 13);
            noOfAlarmsLabel.TabIndex = 2;
            noOfAlarmsLabel.Text = "No Of Alarms:";
            // 
            // noOfSystemAlarmsLabel
            // 
            noOfSystemAlarmsLabel.AutoSize = true;
            noOfSystemAlarmsLabel.Location = new System.Drawing.Point(20, 156);
            noOfSystemAlarmsLabel.Name = "noOfSystemAlarmsLabel";
            noOfSystemAlarmsLabel.Size = new System.Drawing.Size(109, 13);
            noOfSystemAlarmsLabel.TabIndex = 28;
            noOfSystemAlarmsLabel.Text = "No Of System Alarms:";
            // 
            // noOfUnackedSystemAlarmsLabel
            // 
            noOfUnackedSystemAlarmsLabel.AutoSize = true;
            noOfUnackedSystemAlarmsLabel.Location = new System.Drawing.Point(20, 171);
            noOfUnackedSystemAlarmsLabel.Name = "noOfUnackedSystemAlarmsLabel";
            noOfUnackedSystemAlarmsLabel.Size = new System.Drawing.Size(156, 13);
            noOfUnackedSystemAlarmsLabel.TabIndex = 30;
            noOfUnackedSystemAlarmsLabel.Text = "No Of Unacked System Alarms:";
            // 
            // noOfSpecialReeferAlarmsLabel
            // 
            noOfSpecialReeferAlarmsLabel.AutoSize = true;
            noOfSpecialReeferAlarmsLabel.Location = new System.Drawing.Point(20, 192);
            noOfSpecialReeferAlarmsLabel.Name = "noOfSpecialReeferAlarmsLabel";
            noOfSpecialReeferAlarmsLabel.Size = new System.Drawing.Size(145, 13);
            noOfSpecialReeferAlarmsLabel.TabIndex = 32;
            noOfSpecialReeferAlarmsLabel.Text = "No Of Special Reefer Alarms:";
            // 
            // noOfUnackedSpecialReeferAlarmsLabel
            // 
            noOfUnackedSpecialReeferAlarmsLabel.AutoSize = true;
            noOfUnackedSpecialReeferAlarmsLabel.Location = new System.Drawing.Point(20, 207);
            noOfUnackedSpecialReeferAlarmsLabel.Name = "noOfUnackedSpecialReeferAlarmsLabel";
            noOfUnackedSpecialReeferAlarmsLabel.Size = new System.Drawing.Size(192, 13);
            noOfUnackedSpecialReeferAlarmsLabel.TabIndex = 34;
            noOfUnackedSpecialReeferAlarmsLabel.Text = "No Of Unacked Special Reefer Alarms:";
            // 
            // pollRoundsCompletedLabel
            // 
            pollRoundsCompletedLabel.AutoSize = true;
            pollRoundsCompletedLabel.Location = new System.Drawing.Point(20, 241);
            pollRoundsCompletedLabel.Name = "pollRoundsCompletedLabel";
            pollRoundsCompletedLabel.Size = new System.Drawing.Size(120, 13);
            pollRoundsCompletedLabel.TabIndex = 36;
            pollRoundsCompletedLabel.Text = "Poll Rounds Completed:";
            // 
            // timeLastPollRoundCompletedLabel
            // 
            timeLastPollRoundCompletedLabel.AutoSize = true;
            timeLastPollRoundCompletedLabel.Location = new System.Drawing.Point(20, 258);
            timeLastPollRoundCompletedLabel.Name = "timeLastPollRoundCompletedLabel";
            timeLastPollRoundCompletedLabel.Size = new System.Drawing.Size(164, 13);
            timeLastPollRoundCompletedLabel.TabIndex = 38;
            timeLastPollRoundCompletedLabel.Text = "Time Last Poll Round Completed:";
            // 
            // durationOfLastPollRoundLabel
            // 
            durationOfLastPollRoundLabel.AutoSize = true;
            durationOfLastPollRoundLabel.Location = new System.Drawing.Point(20, 276);
            durationOfLastPollRoundLabel.Name = "durationOfLastPollRoundLabel";
            durationOfLastPollRoundLabel.Size = new System.Drawing.Size(142, 13);
            durationOfLastPollRoundLabel.TabIndex = 40;
            durationOfLastPollRoundLabel.Text = "Duration Of Last Poll Round:";
            // 
            // isTerminalLabel
            // 
            isTerminalLabel.AutoSize = true;
            isTerminalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            isTerminalLabel.Location = new System.Drawing.Point(20, 58);
            isTerminalLabel.Name = "isTerminalLabel";
            isTerminalLabel.Size = new System.Drawing.Size(59, 13);
            isTerminalLabel.TabIndex = 42;
            isTerminalLabel.Text = "Terminal:";
            // 
            // commQualityLabel
            // 
            commQualityLabel.AutoSize = true;
            commQualityLabel.Location = new System.Drawing.Point(20, 310);
            commQualityLabel.Name = "commQualityLabel";
            commQualityLabel.Size = new System.Drawing.Size(74, 13);
            commQualityLabel.TabIndex = 44;
            commQualityLabel.Text = "Comm Quality:";
            // 
            // commQuantityLabel
            // 
            commQuantityLabel.AutoSize = true;
            commQuantityLabel.Location = new System.Drawing.Point(20, 327);
            commQuantityLabel.Name = "commQuantityLabel";
            commQuantityLabel.Size = new System.Drawing.Size(81, 13);
            commQuantityLabel.TabIndex = 46;
            commQuantityLabel.Text = "Comm Quantity:";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(106, 22);
            this.toolStripMenuItem1.Text = "Help";
            // 
            // pLSConnectedLabel
            // 
            pLSConnectedLabel.AutoSize = true;
            pLSConnectedLabel.Location = new System.Drawing.Point(392, 61);
            pLSConnectedLabel.Name = "pLSConnectedLabel";
            pLSConnectedLabel.Size = new System.Drawing.Size(82, 13);
            pLSConnectedLabel.TabIndex = 48;
            pLSConnectedLabel.Text = "PLSConnected:";
            // 
            // pLSConnectedLabel1
            // 
            this.pLSConnectedLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iStatisticsBindingSource, "PLSConnected", true));
            this.pLSConnectedLabel1.Location = new System.Drawing.Point(615, 61);
            this.pLSConnectedLabel1.Name = "pLSConnectedLabel1";
            this.pLSConnectedLabel1.Size = new System.Drawing.Size(100, 23);
            this.pLSConnectedLabel1.TabIndex = 49;
            this.pLSConnectedLabel1.Text = "false";
            // 
            // DataEngineDebugger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1068, 475);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DataEngineDebugger";
            this.Text = "DataEngineDebugger";
            ((System.ComponentModel.ISupportInitialize)(this.iReeferContainerGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iReeferContainerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iReeferContainerBindingNavigator)).EndInit();
            this.iReeferContainerBindingNavigator.ResumeLayout(false);
            this.iReeferContainerBindingNavigator.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iDanbussNodeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iDanbussNodeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iSystemSettingsBindingSource)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iStatisticsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource iReeferContainerBindingSource;
        private System.Windows.Forms.BindingNavigator iReeferContainerBindingNavigator;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private DevExpress.XtraGrid.GridControl iReeferContainerGridControl;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private BelnoRen.Views.AlarmView.AlarmListUserControl alarmListUserControl1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.BindingSource iDanbussNodeBindingSource;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.BindingSource iSystemSettingsBindingSource;
        private System.Windows.Forms.Button setMasterGroupButton;
        private System.Windows.Forms.TextBox setMastergroupTextbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butChangeRDCTime;
        private System.Windows.Forms.TextBox obsoletionTime_PWRTextBox;
        private System.Windows.Forms.TextBox obsoletionTime_RDCTextBox;
        private DevExpress.XtraGrid.GridControl iDanbussNodeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn colHardwareType;
        private DevExpress.XtraGrid.Columns.GridColumn colActivity;
        private DevExpress.XtraGrid.Columns.GridColumn colMasterGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colSoftwareVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colNodeNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colIsMaster;
        private DevExpress.XtraGrid.Columns.GridColumn colNetwork;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSupplyTemp;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSetpoint;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLocation;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colControllerType;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colRouting;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnline;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colContainerID;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colModem;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colReturnTemp;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnSupplyTempLastUpdate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnSupplyTempState;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnSupplyTempValue;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ContextMenuStrip helpContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Label lastSlaveLabel1;
        private System.Windows.Forms.Label lMTLabel1;
        private System.Windows.Forms.Label uTCLabel1;
        private System.Windows.Forms.Label hoursAtSeaLabel1;
        private System.Windows.Forms.Label noOfCommunicatingContaineersLabel1;
        private System.Windows.Forms.Label noOfCommunicatingContainersWithDataLabel1;
        private System.Windows.Forms.Label noOfContainersLabel1;
        private System.Windows.Forms.Label noOfContainersInLastImportLabel1;
        private System.Windows.Forms.Label noOfContainersWithDataLabel1;
        private System.Windows.Forms.Label noOfPCTContainersLabel1;
        private System.Windows.Forms.Label noOfUnackedAlarmsLabel1;
        private System.Windows.Forms.Label runningHoursLabel1;
        private System.Windows.Forms.Label noOfAlarmsLabel1;
        private System.Windows.Forms.BindingSource iStatisticsBindingSource;
        private System.Windows.Forms.Label systemNameLabel1;
        private System.Windows.Forms.Label versionLabel1;
        private System.Windows.Forms.Label noOfUnackedSystemAlarmsLabel1;
        private System.Windows.Forms.Label noOfSystemAlarmsLabel1;
        private System.Windows.Forms.Label noOfUnackedSpecialReeferAlarmsLabel1;
        private System.Windows.Forms.Label noOfSpecialReeferAlarmsLabel1;
        private System.Windows.Forms.Label pollRoundsCompletedLabel1;
        private System.Windows.Forms.Label timeLastPollRoundCompletedLabel1;
        private System.Windows.Forms.Label durationOfLastPollRoundLabel1;
        private System.Windows.Forms.Label isTerminalLabel1;
        private System.Windows.Forms.Label commQualityLabel1;
        private System.Windows.Forms.Label commQuantityLabel1;
        private System.Windows.Forms.Label pLSConnectedLabel1;



    }
}
