/*
 * Shows the system's devices in a flashing grid bound to the controller's LogicalView table
 * "tbSystemItems". Initialized binds the data, and BuildDefaultColumnStyles then records the
 * column setups in m_colSetup, sets translated tooltips, applies the standard layout and
 * subscribes to the grid's change events. The ShowStandardColumns, ShowStatisticsColumns and
 * ShowAllColumns layouts depend on m_colSetup and store their mode so ResetSortingAndFiltering can
 * apply it again; while that reset runs, m_IgnoreEvents stops OnGridChange from flagging the grid.
 * A 15-second timer asks the controller to update counters. The right-click menu is trimmed to the
 * focused row's device type and opens editors for the description, web service properties or
 * fourpole configuration, and description edits are logged through the event log broker.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Valreren.Framework.Business;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;
using Valreren.Foundation.UserAuthenticationMonitor;

using BelnoRen.Views.StandardListGrid;
using BaseMonitorWpfLibrary;
using DevExpress.XtraBars;
using Valreren.Translation;
using Valreren.Remoting.Configuration;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Graphics;


namespace BelnoRen.Views
{
    /// <summary>
    /// GUI view class for showing information in a list view in form of a grid.
    /// </summary>
    public class SystemItemsGrid : BelnoRen.Views.StandardListGrid.FlashingGrid
    {
        /// <summary>
        /// Column layout modes; the chosen value is kept as a byte in m_ShowMode so
        /// ResetSortingAndFiltering can reapply the same layout.
        /// </summary>
        private enum TheState : byte
        {
            Standard = 0,
            Statistics = 1,
            All = 2
        }

        /// <summary>
        /// Identifiers compared against GridColumn.Name (not the bound field name) when a layout
        /// picks its columns; a recorded column whose Name matches none of the listed constants is
        /// hidden in the standard and statistics layouts.
        /// </summary>
        private const string COL_NAME = "colName";
        private const string COL_NETWORK_NO = "colNetworkNo";
        private const string COL_NODE_NO = "colNodeNo";
        private const string COL_NODE_DESCRIPTION = "colNodeDescription";
        private const string COL_ONLINE = "colOnline";
        private const string COL_SOFTWARE = "colSoftware";
        private const string COL_HARDWARE = "colHardware";
        private const string COL_ACTIVITY = "colActivity";
        private const string COL_GROUP = "colGroup";
        private const string COL_CONNECTED = "colConnected";
        private const string COL_TOTALTRANSMISSIONS = "colTotalTransmissions";
        private const string COL_TOTALRETRANS = "colTotalRetrans";
        private const string COL_NOOFREJECTS = "colNoOfRejects";
        private const string COL_NOOFDATAERRORS = "colNoOfDataErrors";
        private const string COL_NOOFDEADNODE = "colNoOfDeadNode";
        private const string COL_NOOFLATEANSWER = "colNoOfLateAnswer";
        private const string COL_NOOFNOANSWER = "colNoOfNoAnswer";

        /// <summary>
        /// Created enabled with a 15000 ms interval in InitializeComponent, so it starts ticking
        /// once the control is constructed and asks the controller for new counters every 15
        /// seconds.
        /// </summary>
        private System.Windows.Forms.Timer timerCounting;
        /// <summary>
        /// Holds this grid's three commands; GetContextMenuMenu merges it with the base menu and
        /// requires exactly three links.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu ContextMenu;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem cmdEditNodeDescription;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraBars.BarButtonItem cmdProperties;
        private DevExpress.XtraBars.BarButtonItem cmdConfiguration;

        /// <summary>
        /// Column setups recorded by BuildDefaultColumnStyles, in display order; null until then,
        /// so the layout methods must not run before it.
        /// </summary>
        private List<ColumnSetupInfo> m_colSetup = null;
        /// <summary>
        /// Caption that ResetSortingAndFiltering restores, and only when it is non-null.
        /// </summary>
        private string m_OriginalCaption = null;
        /// <summary>
        /// Current layout mode, written by each of the three layout methods.
        /// </summary>
        private byte m_ShowMode = (byte)TheState.Standard;

        public SystemItemsGrid()
            : base()
        {
            // Must run first, because it creates the timer, menus and image list that the rest of
            // the class reads.
            InitializeComponent();
            this.Editable = false;
            this.MultipleSelection = false;
            ListColor = Color.FromArgb(100, 160, 220);      // Light blue
        }

        /// <summary>
        /// Disposing the container also disposes the timer, context menu, bar manager and image
        /// list, which InitializeComponent created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemItemsGrid));
            this.timerCounting = new System.Windows.Forms.Timer(this.components);
            this.ContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.cmdEditNodeDescription = new DevExpress.XtraBars.BarButtonItem();
            this.cmdProperties = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmdConfiguration = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // timerCounting
            // 
            this.timerCounting.Enabled = true;
            this.timerCounting.Interval = 15000;
            this.timerCounting.Tick += new System.EventHandler(this.timerCounting_Tick);
            // 
            // ContextMenu
            // 
            this.ContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdEditNodeDescription),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdProperties),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdConfiguration)});
            this.ContextMenu.Manager = this.barManager1;
            this.ContextMenu.Name = "ContextMenu";
            // 
            // cmdEditNodeDescription
            // 
            resources.ApplyResources(this.cmdEditNodeDescription, "cmdEditNodeDescription");
            this.cmdEditNodeDescription.Id = 1;
            this.cmdEditNodeDescription.Name = "cmdEditNodeDescription";
            this.cmdEditNodeDescription.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdEditNodeDescription_ItemClick);
            // 
            // cmdProperties
            // 
            resources.ApplyResources(this.cmdProperties, "cmdProperties");
            this.cmdProperties.Id = 2;
            this.cmdProperties.Name = "cmdProperties";
            this.cmdProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdProperties_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.cmdEditNodeDescription,
            this.cmdProperties,
            this.cmdConfiguration});
            this.barManager1.MaxItemId = 4;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            resources.ApplyResources(this.barDockControl1, "barDockControl1");
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            resources.ApplyResources(this.barDockControl2, "barDockControl2");
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            resources.ApplyResources(this.barDockControl3, "barDockControl3");
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            resources.ApplyResources(this.barDockControl4, "barDockControl4");
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Online16.bmp");
            this.imageList1.Images.SetKeyName(1, "Offline16.bmp");
            // 
            // cmdConfiguration
            // 
            resources.ApplyResources(this.cmdConfiguration, "cmdConfiguration");
            this.cmdConfiguration.Id = 3;
            this.cmdConfiguration.Name = "cmdConfiguration";
            this.cmdConfiguration.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdConfiguration_ItemClick);
            // 
            // SystemItemsGrid
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "SystemItemsGrid";
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Implementation of abstract stuff from WpfBase
        /// <summary>
        /// Fixed name of this view, supplied to the base class.
        /// </summary>
        protected override string Description
        {
            get
            {
                return "System Items";
            }
        }

        /// <summary>
        /// The short and long descriptions of a field are both its translated field name, so the
        /// two are identical.
        /// </summary>
        protected override string ShortDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }

        protected override string LongDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }
        #endregion

        #region Implementation of methods in WpfBase that override abstract methods in base
        protected override FlashStyle GetRowDisplayStyle(ColumnView gridView, int rowHandle)
        {
            // The AlarmStatus cell is unboxed straight to FlashStyle, so that column must
            // hold values of that enum type for every row the grid paints.
            object val = ActiveGridView.GetRowCellValue(rowHandle, "AlarmStatus");
            return (FlashStyle)val;
        }
        #endregion

        #region Implementation of methods that override virtual methods in WpfBase
        /// <summary>
        /// Attach business object and build column table
        /// </summary>
        public override void Initialized(object sender, System.EventArgs e)
        {
            // Binding comes before BuildDefaultColumnStyles because the column setups and tooltips
            // look up the view's columns by field name.
            m_gridControl.DataSource = ((SystemItemsController)controller_).LogicalView;
            m_gridControl.DataMember = "tbSystemItems";

            BuildDefaultColumnStyles();

            // Create check and uncheck pictures of the ball symbols
            RepositoryItemCheckEdit PictureCheckEdit = new RepositoryItemCheckEdit();
            // Style16 makes the check editor draw the two pictures below instead of a check box,
            // so a true Online value shows image 0 (Online16.bmp) and a false one shows image 1
            // (Offline16.bmp).
            PictureCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            PictureCheckEdit.PictureChecked = imageList1.Images[0];     // Green ball 
            PictureCheckEdit.PictureUnchecked = imageList1.Images[1];   // Magenta ball

            // The editor is registered with the grid control before it is assigned to a column.
            this.m_gridControl.RepositoryItems.Add(PictureCheckEdit);

            // If the view has no Online column, the lookup yields null and that column keeps its
            // default editor.
            Object tmp = ActiveGridView.Columns["Online"];
            GridColumn col = tmp as GridColumn;
            if (col != null)
            {
                col.ColumnEdit = PictureCheckEdit;
            }
        }


        protected override void BuildDefaultColumnStyles()
        {
            // Fifteen setups in display order: eight standard columns followed by seven statistics
            // counters. Each has a width and a translated caption, and the numeric columns are
            // aligned right (Far).
            List<ColumnSetupInfo> infoList = new List<ColumnSetupInfo>(new ColumnSetupInfo[] {
                // Standards
                new ColumnSetupInfo(ActiveGridView.Columns["Name"], 130, Translator.Translate("Device")),
                new ColumnSetupInfo(ActiveGridView.Columns["NodeDescription"], 150, Translator.Translate("User's description")),
                new ColumnSetupInfo(ActiveGridView.Columns["Online"], 54, Translator.Translate("Online")),
                new ColumnSetupInfo(ActiveGridView.Columns["Software"], 215, Translator.Translate("Software")),
                new ColumnSetupInfo(ActiveGridView.Columns["Hardware"], 150, Translator.Translate("Hardware")),
                new ColumnSetupInfo(ActiveGridView.Columns["Activity"], 70, Translator.Translate("Activity")),
                new ColumnSetupInfo(ActiveGridView.Columns["Group"], 54, Translator.Translate("Group"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["Connected"], 75, Translator.Translate("Connected")),
                // Statistics
                new ColumnSetupInfo(ActiveGridView.Columns["TotalTransmissions"], 50, Translator.Translate("Total"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["TotalRetrans"], 60, Translator.Translate("Retrans"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["NoOfRejects"], 60, Translator.Translate("Rejects"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["NoOfDataErrors"], 56, Translator.Translate("Errors"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["NoOfDeadNode"], 50, Translator.Translate("Deads"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["NoOfLateAnswer"], 50, Translator.Translate("Lates"), DevExpress.Utils.HorzAlignment.Far),
                new ColumnSetupInfo(ActiveGridView.Columns["NoOfNoAnswer"], 68, Translator.Translate("No answ"), DevExpress.Utils.HorzAlignment.Far),
            });
            // SetupColumns applies the list to the grid, and the same list is kept so the layout
            // methods can toggle these columns later.
            SetupColumns(infoList);
            m_colSetup = infoList;

            // Update tooltips with translation
            ActiveGridView.Columns["Name"].ToolTip = Translator.Translate("Short description of device. In parantheses: (Network, Node number).");
            ActiveGridView.Columns["NodeDescription"].ToolTip = Translator.Translate("Right-click device to enter or edit the text");
            ActiveGridView.Columns["Online"].ToolTip = Translator.Translate("Green if device is communicating OK.");
            ActiveGridView.Columns["Software"].ToolTip = Translator.Translate("Version of software in device.");
            ActiveGridView.Columns["Hardware"].ToolTip = Translator.Translate("Type of device hardware.");
            ActiveGridView.Columns["Activity"].ToolTip = Translator.Translate("\"Fish\" moving indicates communication activity. Expect inactivity for short periods.");
            ActiveGridView.Columns["Group"].ToolTip = Translator.Translate("Master group number, if defined.");
            ActiveGridView.Columns["Connected"].ToolTip = Translator.Translate("For RMM Masters: Number of containers communicating now. For others: Number of RMM Masters");
            ActiveGridView.Columns["TotalTransmissions"].ToolTip = Translator.Translate("Total number of messages to this device since reset.");
            ActiveGridView.Columns["TotalRetrans"].ToolTip = Translator.Translate("Total number of re-transmitted messages to this device since reset.");
            ActiveGridView.Columns["NoOfRejects"].ToolTip = Translator.Translate("Total number of messages rejected by this device since reset.");
            ActiveGridView.Columns["NoOfDataErrors"].ToolTip = Translator.Translate("Total number of answer messages with errors from this device since reset.");
            ActiveGridView.Columns["NoOfDeadNode"].ToolTip = Translator.Translate("Number of dead nodes");
            ActiveGridView.Columns["NoOfLateAnswer"].ToolTip = Translator.Translate("Total number of late answer messages from this device since reset.");
            ActiveGridView.Columns["NoOfNoAnswer"].ToolTip = Translator.Translate("Total number of messages that were never answered by this device since reset.");

            // The standard layout is applied before the change handlers are attached, so this
            // first layout does not mark the grid as changed. Each call of this method adds
            // another set of subscriptions.
            ShowStandardColumns();
            ((ColumnView)ActiveGridView).ColumnFilterChanged += new EventHandler(OnGridChange);
            ((ColumnView)ActiveGridView).EndSorting += new EventHandler(OnGridChange);
            ((ColumnView)ActiveGridView).ColumnPositionChanged += new EventHandler(OnGridChange);
        }


        /// <summary>
        /// Runs when the user filters, sorts or moves a column. It updates the grid-filter button
        /// (passing false) and shows an orange changed indication, unless ResetSortingAndFiltering
        /// is running.
        /// </summary>
        private void OnGridChange(object sender, EventArgs e)
        {
            if (m_IgnoreEvents)
                return;
            FireChangeVariousPictureButtonEvent(
                new VariousPictureButtonChange(VariousPictureButtonTypes.ButtonGridFilters, false));
            SetChangedIndication(true, Color.Orange, true);
        }

        /// <summary>
        /// Sets m_IgnoreEvents for the whole reset so that the sort, layout and filter changes made
        /// here do not reach OnGridChange and mark the grid as changed again. The flag is cleared
        /// only at the end.
        /// </summary>
        public override void ResetSortingAndFiltering()
        {
            m_IgnoreEvents = true;
            FireChangeVariousPictureButtonEvent(
                new VariousPictureButtonChange(VariousPictureButtonTypes.ButtonGridFilters, true));

            SetChangedIndication(false);
            // Reset Sorting.
            foreach (GridColumn column in ((ColumnView)ActiveGridView).Columns)
                column.SortOrder = ColumnSortOrder.None;

            // Reapplies the layout of the last chosen mode, which also restores any column order
            // and visibility the user changed; an unrecognised value falls back to the standard
            // layout.
            switch (m_ShowMode)
            {
                case (byte)TheState.Statistics:
                    ShowStatisticsColumns();
                    break;
                case (byte)TheState.All:
                    ShowAllColumns();
                    break;
                default:
                    ShowStandardColumns();
                    break;
            }
            // The filter-clearing handler is called directly, so it gets null and empty arguments
            // instead of a real sender.
            ClearFilter_Click(null, EventArgs.Empty);
            if (m_OriginalCaption != null)
                SetViewCaption(m_OriginalCaption);
            m_IgnoreEvents = false;
        }

        /// <summary>
        /// Works in two passes. The first shows the standard columns and hides every other recorded
        /// column; the second numbers the visible ones in m_colSetup order. With matching Names,
        /// Name gets 0, NodeDescription 1, Online 2, Software 3, Hardware 4, Activity 5, Group 6
        /// and Connected 7.
        /// </summary>
        public void ShowStandardColumns()
        {
            m_ShowMode = (byte)TheState.Standard;
            ColumnSetupInfo colInfo;
            foreach (ColumnSetupInfo setup in m_colSetup)
            {
                colInfo = setup;
                // A setup whose field was not found in the view holds a null column and is
                // skipped.
                if (colInfo.Column == null)
                    continue;
                if (colInfo.Column.Name == COL_NAME || colInfo.Column.Name == COL_NETWORK_NO
                    || colInfo.Column.Name == COL_NODE_NO || colInfo.Column.Name == COL_NODE_DESCRIPTION
                    || colInfo.Column.Name == COL_ONLINE || colInfo.Column.Name == COL_SOFTWARE
                    || colInfo.Column.Name == COL_HARDWARE || colInfo.Column.Name == COL_ACTIVITY
                    || colInfo.Column.Name == COL_GROUP || colInfo.Column.Name == COL_CONNECTED)
                    colInfo.Column.Visible = true;
                else
                    colInfo.Column.Visible = false;
            }
            // Indexes are assigned only after all visibility changes, so hidden columns leave no
            // gaps in the numbering.
            int visibleIndex = 0;
            foreach (ColumnSetupInfo setup in m_colSetup)
            {
                colInfo = setup;
                if (colInfo.Column == null || !(colInfo.Column.Visible))
                    continue;
                colInfo.Column.VisibleIndex = visibleIndex++;
            }
        }

        /// <summary>
        /// Keeps the identifying and status columns, drops Software, Hardware and Group, and adds
        /// the seven counters. Traced in m_colSetup order, that gives Name 0, NodeDescription 1,
        /// Online 2, Activity 3, Connected 4, then TotalTransmissions 5 through NoOfNoAnswer 11.
        /// </summary>
        public void ShowStatisticsColumns()
        {
            m_ShowMode = (byte)TheState.Statistics;
            ColumnSetupInfo colInfo;
            foreach (ColumnSetupInfo setup in m_colSetup)
            {
                colInfo = setup;
                if (colInfo.Column == null)
                    continue;
                if (colInfo.Column.Name == COL_NAME || colInfo.Column.Name == COL_NETWORK_NO
                    || colInfo.Column.Name == COL_NODE_NO || colInfo.Column.Name == COL_NODE_DESCRIPTION
                    || colInfo.Column.Name == COL_ONLINE || colInfo.Column.Name == COL_ACTIVITY
                    || colInfo.Column.Name == COL_CONNECTED
                    || colInfo.Column.Name == COL_TOTALTRANSMISSIONS || colInfo.Column.Name == COL_TOTALRETRANS
                    || colInfo.Column.Name == COL_NOOFREJECTS || colInfo.Column.Name == COL_NOOFDATAERRORS
                    || colInfo.Column.Name == COL_NOOFDEADNODE || colInfo.Column.Name == COL_NOOFLATEANSWER
                    || colInfo.Column.Name == COL_NOOFNOANSWER)
                    colInfo.Column.Visible = true;
                else
                    colInfo.Column.Visible = false;
            }
            int visibleIndex = 0;
            foreach (ColumnSetupInfo setup in m_colSetup)
            {
                colInfo = setup;
                if (colInfo.Column == null || !(colInfo.Column.Visible))
                    continue;
                colInfo.Column.VisibleIndex = visibleIndex++;
            }
        }

        /// <summary>
        /// Shows every recorded non-null column in one pass and numbers them in list order, so with
        /// all fifteen present they get indexes 0 to 14. No Name test is made here.
        /// </summary>
        public void ShowAllColumns()
        {
            m_ShowMode = (byte)TheState.All;
            int visibleIndex = 0;
            foreach (ColumnSetupInfo setup in m_colSetup)
            {
                if (setup.Column == null)
                    continue;
                setup.Column.Visible = true;
                setup.Column.VisibleIndex = visibleIndex++;
            }
        }

        #endregion

        #region Handlers for events from the Controller
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }
        #endregion

        #region Misc event handlers
        /// <summary>
        /// Runs on the UI thread on each timer tick; the counter update itself is done by the
        /// controller.
        /// </summary>
        private void timerCounting_Tick(object sender, EventArgs e)
        {
            ((SystemItemsController)controller_).UpdateCounters();
        }

        
        /// <summary>
        /// Builds the right-click menu for the focused row. It merges this grid's three commands
        /// into the base menu and then removes the ones that do not fit the row's device.
        /// </summary>
        protected override DevExpress.XtraBars.PopupMenu GetContextMenuMenu()     
        {
            PopupMenu theMenu = PopupMenuHelper.MergeMenus(ContextMenu, base.GetContextMenuMenu());

            // Remove items that does not apply to selected row of grid
            BarItemLink cmdEditNodeDescriptionContextMenuItem = null;
            BarItemLink cmdPropertiesContextMenuItem = null;
            BarItemLink cmdConfigurationContextMenuItem = null;
            // The caption search below expects exactly the three links set up in
            // InitializeComponent, and any other count throws.
            if (ContextMenu.ItemLinks.Count != 3)
                throw new NotImplementedException("Number of items in System Devices context menu has changed");

            // Links are found by caption: an exact "Properties" or "Configuration", or any caption
            // containing "description". A link whose caption does not match is never found, so it
            // is never removed.
            foreach (BarItemLink item in theMenu.ItemLinks)
            {
                if (item.Caption.Equals("Properties"))
                    cmdPropertiesContextMenuItem = item;
                else if (item.Caption.Contains("description"))
                    cmdEditNodeDescriptionContextMenuItem = item;
                else if (item.Caption.Equals("Configuration"))
                    cmdConfigurationContextMenuItem = item;
            }

            // Grid model
            int rowHandle = this.ActiveGridView.FocusedRowHandle;
            // The cell is tested before unboxing, so a null or non-Guid value counts as
            // Guid.Empty. With an empty Guid no link is cleared, and every link that was found is
            // removed.
            object guidValue = this.ActiveGridView.GetRowCellValue(rowHandle, "Guid");
            Guid guid = guidValue is Guid ? (Guid)guidValue : Guid.Empty;
            if (!(guid.Equals(Guid.Empty)))
            {
                // Brokers are tried in this order: Danbuss node, monitor node, web service client,
                // fourpole node. The first match clears the one link that applies to it, and a
                // cleared (null) link stays in the menu. So a Danbuss or monitor row keeps only
                // the description command, a web service client keeps only Properties, a fourpole
                // keeps only Configuration, and a row that matches none loses all three.
                IDanbussNode node = this.controller_.GetBrokerObjects<IDanbussNodeBroker, IDanbussNode>().Find(guid) as IDanbussNode;
                if (node != null)
                { // Only DB node has changeable description
                    cmdEditNodeDescriptionContextMenuItem = null;
                }
                else
                {
                    IMonitorNode monitorNode = this.controller_.GetBrokerObjects<IMonitorNodeBroker, IMonitorNode>().Find(guid) as IMonitorNode;
                    if (monitorNode != null)
                    { // Only Monitor node has changeable description
                        cmdEditNodeDescriptionContextMenuItem = null;
                    }
                    else
                    {
                        IWebServiceClient webService = this.controller_.GetBrokerObjects<IWebServiceClientBroker, IWebServiceClient>().Find(guid) as IWebServiceClient;
                        if (webService != null)
                        { // Properties menu item only for Web Service Client
                            cmdPropertiesContextMenuItem = null;
                        }
                        else
                        {
                            IFMM_RMLNode Four = this.controller_.GetBrokerObjects<IFourpoleBroker, IFMM_RMLNode>().Find(guid) as IFMM_RMLNode;
                            if (Four != null)
                            { // Configuration menu item only for Fourpole monitoring.
                                cmdConfigurationContextMenuItem = null;
                            }
                        }

                    }
                }
            }

            // Links still set at this point do not apply to the row and are removed from the
            // merged menu.
            if (cmdEditNodeDescriptionContextMenuItem != null)      // Not for Web Service Clients
                theMenu.ItemLinks.Remove(cmdEditNodeDescriptionContextMenuItem);
            if (cmdPropertiesContextMenuItem != null)
                theMenu.ItemLinks.Remove(cmdPropertiesContextMenuItem);
            if (cmdConfigurationContextMenuItem != null)
                theMenu.ItemLinks.Remove(cmdConfigurationContextMenuItem);

            return theMenu;
        }

        /// <summary>
        /// Edit user's description of this node
        /// </summary>
        private void cmdEditNodeDescription_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Permission for this action is checked first; if the user is refused, nothing else
            // happens.
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs.EditSysDeviceDescr, this))
                return;
            
            int rowHandle = this.ActiveGridView.FocusedRowHandle;
            // Unlike GetContextMenuMenu, the cell is cast directly, so a focused row whose Guid
            // cell is null or of another type throws here.
            Guid guid = (Guid)this.ActiveGridView.GetRowCellValue(rowHandle, "Guid");
            if (!(guid.Equals(Guid.Empty)))
            {
                IDanbussNode node = this.controller_.GetBrokerObjects<IDanbussNodeBroker, IDanbussNode>().Find(guid) as IDanbussNode;
                if (node != null)
                {
                    // The dialog opens with the current description, and only a changed text is
                    // saved. The dialog result is not checked, so closing with the same text does
                    // nothing.
                    EditNodeDescription d = new EditNodeDescription();
                    d.TheText = node.NodeDescription;
                    d.ShowDialog(BaseMonitor.Instance);
                    if (d.TheText != node.NodeDescription)
                    {
                        // The old text is read before the broker call, so the log records the
                        // description as it was, whatever that call does to node.
                        string fromText = node.NodeDescription;
                        IDanbussNodeBroker broker = controller_.GetBroker<IDanbussNodeBroker, IDanbussNode>();
                        // The description is written by network and node number, not by Guid.
                        broker.SetNodeDescription(node.Network, node.NodeNumber, d.TheText);
                        IRcEventLogBroker eventBroker = RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>();
                        // The event records the new text, the old text, the current user's ID and
                        // a translated location; for network 1, node 5 that location reads
                        // "Network 1, Node number 5".
                        RcGeneralEvent logEvent = new RcGeneralEvent(RcUserActionIDs.EditSysDeviceDescr,
                            d.TheText,
                            fromText,
                            String.Empty,
                            Guid.Empty,
                            Translator.Translate("Network") + " " + node.Network.ToString() + ", " + Translator.Translate("Node number") + " " + node.NodeNumber.ToString(), "",
                            UserAuthenticationMonitor.CurrentUser.UserID);
                        eventBroker.RcSubmitEvent(logEvent);
                    }
                }
                else
                {
                    // A row that is neither a Danbuss node nor a monitor node makes this command
                    // do nothing.
                    IMonitorNode monitorNode = this.controller_.GetBrokerObjects<IMonitorNodeBroker, IMonitorNode>().Find(guid) as IMonitorNode;
                    if (monitorNode != null)
                    {
                        // A monitor node's name can be changed only on the PC it describes; for
                        // any other PC the user is told to edit it there.
                        if (MonitorNodeHandler.IsLocalPC(monitorNode))
                        {
                            string fromName = monitorNode.UserDecidedNamePart;
                            String newName = String.Empty;
                            // newName starts empty and is filled by the call. The change is logged
                            // only when the call reports success, with the name part read
                            // beforehand as the old value.
                            if (MonitorNodeHandler.TryChangeUserDecidedName(ref newName))
                            {
                                IRcEventLogBroker eventBroker = RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>();
                                RcGeneralEvent logEvent = new RcGeneralEvent(RcUserActionIDs.EditSysDeviceDescr,
                                    newName,
                                    fromName,
                                    String.Empty,
                                    Guid.Empty,
                                    Translator.Translate("PC: ") + monitorNode.MonitorMachineName, "",
                                    UserAuthenticationMonitor.CurrentUser.UserID);
                                eventBroker.RcSubmitEvent(logEvent);
                            }
                            else
                                MessageBox.Show(Translator.Translate("PC name was not changed"));
                        }
                        else
                            MessageBox.Show(Translator.Translate("PC name needs to be edited on the local PC"), Translator.Translate("Information"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the properties form only for a web service client row, passing the client and its
        /// broker. Any other row, including one with an empty Guid, gets a message instead. As in
        /// the description handler, the Guid cell is cast directly.
        /// </summary>
        private void cmdProperties_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int rowHandle = this.ActiveGridView.FocusedRowHandle;
            Guid guid = (Guid)this.ActiveGridView.GetRowCellValue(rowHandle, "Guid");
            IWebServiceClient webServiceClient = null;
            if (!(guid.Equals(Guid.Empty)))
            {
                webServiceClient = this.controller_.GetBrokerObjects<IWebServiceClientBroker, IWebServiceClient>().Find(guid) as IWebServiceClient;
            }
            if (webServiceClient != null)
            {
                BelnoRen.Views.SystemItemsView.SystemItemPropertiesForm form = new BelnoRen.Views.SystemItemsView.SystemItemPropertiesForm(webServiceClient,
                    controller_.GetBroker<IWebServiceClientBroker, IWebServiceClient>());
                form.ShowDialog();
            }
            else
                MessageBox.Show("No information available.", "Properties",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Opens the fourpole configuration editor for a fourpole row and disposes it once it
        /// closes. Any other row, or one with an empty Guid, gets a message instead.
        /// </summary>
        private void cmdConfiguration_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int rowHandle = this.ActiveGridView.FocusedRowHandle;
            Guid guid = (Guid)this.ActiveGridView.GetRowCellValue(rowHandle, "Guid");
            IFMM_RMLNode fourpole = null;
            if (!(guid.Equals(Guid.Empty)))
            {
                fourpole = this.controller_.GetBrokerObjects<IFourpoleBroker, IFMM_RMLNode>().Find(guid) as IFMM_RMLNode;
            }
            if (fourpole != null)
            {
                using (Form_FourPoleConfigurationEditor form = new Form_FourPoleConfigurationEditor(fourpole))
                    form.ShowDialog();
            }
            else
                MessageBox.Show("No FMM node found", "Fourpole Configuration",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        #endregion
    }
}
