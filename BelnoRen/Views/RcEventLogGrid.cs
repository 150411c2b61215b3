/*
 * Shows the event-log DataSet in a read-only DevExpress grid and keeps its selection in step with
 * the container selection held by BaseMonitor. Initialized binds the grid to the controller's
 * tbRcEventLog table and builds the columns. LastActivityOnLoad then subscribes to
 * container-selection events and switches on reaction to selection changes, and DoCleanUp detaches
 * the handlers. RefreshMe reloads through the controller, and sort or filter changes flag the grid
 * unless m_IgnoreEvents is set. The freeze logic moves focus to the newest row unless the user
 * clicked within the last minute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Framework.Business.Interfaces;
using BelnoRen.Controllers.DetailControllers;
using BelnoRen.Views.StandardListGrid;
using Valreren.Translation;
using ValrerenTimeHandling;
using BaseMonitorWpfLibrary;
using WpfContainerPlan;
using Valreren.Framework.Business;
using Valreren.Framework.Business.IBroker;
using WpfGraphicsLibrary;

namespace BelnoRen.Views
{
    public class RcEventLogGrid : StandardListGrid.FlashingGrid
    {
        /// <summary>
        /// Visible row count as of the last RowCountChanged; 0 until the grid first raises that
        /// event.
        /// </summary>
        public int NoOfRows
        {
            get
            {
                return m_NoOfRows;
            }
        }

        int m_NoOfRows = 0;

        /// <summary>
        /// Raised after NoOfRows is updated; the accessors forward to a private delegate field.
        /// </summary>
        public event EventHandler<EventArgs> NoOfRowsChanged
        {
            add
            {
                m_NoOfRowsChanged += value;
            }
            remove
            {
                m_NoOfRowsChanged -= value;
            }
        }
        EventHandler<EventArgs> m_NoOfRowsChanged = null;

        /// <summary>
        /// False until LastActivityOnLoad runs, and while a container chosen elsewhere is being
        /// selected. This keeps the selection handler from sending that choice back to BaseMonitor.
        /// </summary>
        private bool m_ReactOnFocusChange = false;

        List<ColumnSetupInfo> m_ColSetup = null;

        string m_OriginalCaption = null;
        
        #region Constructors -----------------------------------------------------------------

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// 

        public RcEventLogGrid()
        {
            // Handlers hooked here are detached again in DoCleanUp.
            InitializeComponent();
            ActiveGridView.RowCountChanged += new EventHandler(RowCountChanged);
            ActiveGridView.MouseDown += new MouseEventHandler(ActiveGridView_MouseDown);
            Editable = false;
            MultipleSelection = true;
            // Read-only, multi-row selection with no highlighted cell, so a selection always marks
            // whole rows.
            ActiveGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            ListColor = Color.FromArgb(100, 210, 220);
        }

        internal void DoCleanUp()
        {
            // Removing with a new delegate works because delegates to the same method on the same
            // instance compare equal.
            ActiveGridView.RowCountChanged -= new EventHandler(RowCountChanged);
            ActiveGridView.MouseDown -= new MouseEventHandler(ActiveGridView_MouseDown);
            ActiveGridView.SelectionChanged -= new SelectionChangedEventHandler(ActiveGridView_SelectionChanged);
            (this.Parent.Parent.Parent as IContainerActionHandler).ContainerSelectedEvent -= new EventHandler<ContainerSelectedEventArgs>(BaseMonitor_ContainerSelectedEvent);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// 
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Inititial.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelnoRen.Views.RcEventLogGrid));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.ContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1});
            this.barManager1.MaxItemId = 1;
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowItem_Click);
            // 
            // ContextMenu
            // 
            this.ContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.ContextMenu.Manager = this.barManager1;
            this.ContextMenu.Name = "ContextMenu";
            // 
            // RcEventLogGrid
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "RcEventLogGrid";
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Component designer declarations ------------------------------

        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        /// <summary>
        /// Holds one item, barButtonItem1, whose click goes to ShowItem_Click; GetContextMenuMenu
        /// hands this menu to the base grid.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu ContextMenu;

        private DevExpress.XtraBars.BarButtonItem barButtonItem1;

        #endregion --------------------------------------------------------------

        #region MonitorBaseGrid content and-----------------------------------

        protected override string Description
        {
            get
            {
                return "Event Log";
            }
        }


        protected override string ShortDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }

        protected override string LongDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }

        #endregion

        protected override FlashStyle GetRowDisplayStyle(ColumnView gridView, int rowHandle)
        {
            // Rows never flash, whatever their content.
            return FlashStyle.None;
        }

        public override void Initialized(object sender, EventArgs e)
        {
            // Setup the variousview as DataSource for the main grid.
            m_gridControl.DataSource = ((RcEventLogController)controller_).LogicalView;
            // LogicalView reads the logical view built in the controller's
            // InitializeControllerActivity, so that call must have run before this.
            m_gridControl.DataMember = "tbRcEventLog";

            BuildDefaultColumnStyles();

            // Selection is cleared before SelectionChanged is hooked, so this initial clear does
            // not notify BaseMonitor.
            ActiveGridView.ClearSelection();
            ActiveGridView.SelectionChanged += new SelectionChangedEventHandler(ActiveGridView_SelectionChanged);
        }

        public void LastActivityOnLoad()
        {
            // A container already selected elsewhere gets its row selected now; later choices
            // arrive through ContainerSelectedEvent.
            IContainerActionHandler cah = BaseMonitor.Instance;
            if (cah != null)
            {
                IReeferContainer irc = cah.WhichContainerIsSelected();
                if (irc != null)
                {
                    SetSelectedContainer(irc);
                }
                cah.ContainerSelectedEvent += new EventHandler<ContainerSelectedEventArgs>(BaseMonitor_ContainerSelectedEvent);
            }

            m_ReactOnFocusChange = true;
        }



        void BaseMonitor_ContainerSelectedEvent(object sender, ContainerSelectedEventArgs e)
        {
            // Ignores events raised by this grid's own NoteContainerSelected call, so a selection
            // does not bounce back. The object casts force a reference comparison.
            if ((object)e.WhereSelected != (object)this)
            {
                m_ReactOnFocusChange = false;
                SetSelectedContainer(e.Container);
            }
        }

        /// <summary>
        /// Scans rows in display order and selects and focuses the first whose ItemID equals the
        /// container's Id. A match also counts as a user click, so ManipulateRowSelection leaves it
        /// in place for a minute. With no match, the selection is cleared and row 0 is focused;
        /// both paths end with reacting switched back on.
        /// </summary>
        private void SetSelectedContainer(IReeferContainer irc)
        {
            lock (ActiveGridView)
            {
                for (int rawHandle = 0; rawHandle < ActiveGridView.RowCount; ++rawHandle)
                {
                    Guid itemID = (Guid)ActiveGridView.GetRowCellValue(rawHandle, "ItemID");

                    if (itemID.Equals(irc.Id))
                    {
                        ActiveGridView.ClearSelection();
                        ActiveGridView.SelectRow(rawHandle);
                        ActiveGridView.FocusedRowHandle = rawHandle;
                        m_SuspendedDueToUserClick = true;
                        m_LastUserClick = ValrerenTime.Now;
                        m_ReactOnFocusChange = true;
                        return;
                    }
                }
            }

            ActiveGridView.ClearSelection();
            ActiveGridView.FocusedRowHandle = 0;
            m_ReactOnFocusChange = true;
        }

    
        void ActiveGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!m_ReactOnFocusChange) return;

            int rowIdx = ActiveGridView.FocusedRowHandle;
            Guid itemID = (Guid)ActiveGridView.GetRowCellValue(rowIdx, "ItemID");

            if (!itemID.Equals(Guid.Empty))
            {
                IReeferContainer irc = controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>().Find(itemID) as IReeferContainer;
                
                if(irc != null)
                    (BaseMonitor.Instance as IContainerActionHandler).NoteContainerSelected(irc, this);            
            }
        }

        /// <summary>
        /// Uses only the focused row, not every selected row. Its ItemID is looked up among the
        /// container broker objects and, if found, reported to BaseMonitor with this grid as the
        /// source. Rows with an empty Guid are skipped.
        /// </summary>
        void ActiveGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (!m_ReactOnFocusChange) return;

            int rawHandle = ActiveGridView.FocusedRowHandle;
            Guid itemID = (Guid)ActiveGridView.GetRowCellValue(rawHandle, "ItemID");

            if (!itemID.Equals(Guid.Empty))
            {
                IReeferContainer irc = controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>().Find(itemID) as IReeferContainer;

                if (irc != null)
                    (BaseMonitor.Instance as IContainerActionHandler).NoteContainerSelected(irc, this);
            }
        }

#region Grid appearance -------------------------------------------------------

        /// <summary>
        /// EventID and ItemID get width 1 and EventID sorts descending; captions are translated
        /// each time the columns are built.
        /// </summary>
        protected override void BuildDefaultColumnStyles()
        {
            m_ColSetup = new List<ColumnSetupInfo>(new ColumnSetupInfo[] { 
                    new ColumnSetupInfo(ActiveGridView.Columns["EventID"],                  1,	 Translator.Translate("Event ID"),                  ColumnSortOrder.Descending, true),
                    new ColumnSetupInfo(ActiveGridView.Columns["EventDescription"],         205, Translator.Translate("Event description")),
                    new ColumnSetupInfo(ActiveGridView.Columns["EventType"],				84,  Translator.Translate("Event type")),
                    new ColumnSetupInfo(ActiveGridView.Columns["NewValue"],	   			82,  Translator.Translate("New value")),
                    new ColumnSetupInfo(ActiveGridView.Columns["OldValue"],	   			82,  Translator.Translate("Old value")),
                    new ColumnSetupInfo(ActiveGridView.Columns["ValueUnit"],	   			55,  Translator.Translate("Unit")),
                    new ColumnSetupInfo(ActiveGridView.Columns["ItemDescription"],          220, Translator.Translate("Item description")),
                    new ColumnSetupInfo(ActiveGridView.Columns["EventScope"],	   			78,  Translator.Translate("Scope")), 
                    new ColumnSetupInfo(ActiveGridView.Columns["ItemID"],                   1,   Translator.Translate("Item ID"),                    ColumnSortOrder.None, true),
                    new ColumnSetupInfo(ActiveGridView.Columns["EventTrigger"],	   		    62,  Translator.Translate("Trigging")),
                    new ColumnSetupInfo(ActiveGridView.Columns["Trigger"],	   		        130, Translator.Translate("Trigger")),
                    new ColumnSetupInfo(ActiveGridView.Columns["UTCtime"],	   		        108, Translator.Translate("UTC time")),
                    new ColumnSetupInfo(ActiveGridView.Columns["LMTtime"],	   		        108, Translator.Translate("LMT time"))
            });


            SetupColumnStyles();

            // Change handlers are hooked after the styles are applied, so the default sorting set
            // just above does not mark the grid as changed.
            ActiveGridView.ColumnFilterChanged += new EventHandler(OnGridChange);
            ActiveGridView.EndSorting += new EventHandler(OnGridChange);
            ActiveGridView.ColumnPositionChanged += new EventHandler(OnGridChange);
        }

        private void SetupColumnStyles()
        {
            SetupColumns(m_ColSetup);
            // Both time columns are set to sort descending after the column setup, so the newest
            // rows appear first.
            ActiveGridView.Columns["UTCtime"].SortOrder = ColumnSortOrder.Descending;
            ActiveGridView.Columns["LMTtime"].SortOrder = ColumnSortOrder.Descending;
        }
        
        void OnGridChange(object sender, EventArgs e)
        {
            // Skipped while the grid changes itself in ResetSortingAndFiltering or RefreshMe.
            if (m_IgnoreEvents) return;

            // Signals the DATAGRIDRESET button with false and marks the grid changed in orange;
            // ResetSortingAndFiltering sends true and clears the mark.
            FireChangeVariousPictureButtonEvent(new VariousPictureButtonChange(VariousPictureButtonTypes.DATAGRIDRESET, false));
            SetChangedIndication(true, Color.Orange, true);
        }

#endregion

        public override void ResetSortingAndFiltering()
        {
            m_IgnoreEvents = true;

            FireChangeVariousPictureButtonEvent(new VariousPictureButtonChange(VariousPictureButtonTypes.DATAGRIDRESET, true));
            SetChangedIndication(false);       

            // Every sort is removed first, so only the defaults from SetupColumnStyles remain.
            foreach (GridColumn gc in ActiveGridView.Columns)
                gc.SortOrder = ColumnSortOrder.None;

            SetupColumnStyles();
            ClearFilter_Click(null, EventArgs.Empty);

            if(m_OriginalCaption != null)
                SetViewCaption(m_OriginalCaption);

            m_IgnoreEvents = false;
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }


        /// <summary>
        /// Wraps the controller refresh in BeginDataUpdate/EndDataUpdate, so the grid updates once
        /// after the DataSet changes. m_IgnoreEvents keeps sort changes from the reload from
        /// flagging the grid. Returns the controller's changed flag.
        /// </summary>
        public bool RefreshMe(string FetchOption)
        {
            m_IgnoreEvents = true;

            ActiveGridView.BeginDataUpdate();
            bool result;

            try
            {
                result = ((RcEventLogController)controller_).RefreshView(FetchOption);
            }
            finally
            {
                ActiveGridView.EndDataUpdate();
            }

            m_IgnoreEvents = false;
            return result;
        }

        public string[] GetFetchChoiceEnum()
        {
            return ((RcEventLogController)controller_).GetFetchChoiceEnum();
        }


        void RowCountChanged(object sender, EventArgs e)
        {
            // Stores the count before notifying subscribers, so handlers reading NoOfRows see the
            // new value.
            m_NoOfRows = ActiveGridView.RowCount;
            if(m_NoOfRowsChanged != null) m_NoOfRowsChanged.Invoke(this, new EventArgs());
        }

        #region ContextMenu ------------------------------------------------
        protected override PopupMenu GetContextMenuMenu()
        {
          return ContextMenu;
        }

        private void ShowItem_Click(object sender, ItemClickEventArgs e)
        {
        }

        #endregion
        #region Freeze logic ------------------------------------------------


        /// <summary>
        /// Set by a mouse click or by selecting a container's row. While set,
        /// ManipulateRowSelection leaves the focus alone until a minute after m_LastUserClick.
        /// </summary>
        private bool m_SuspendedDueToUserClick = false;
        private DateTime m_LastUserClick = ValrerenTime.Now;
        /// <summary>
        /// Remembers a frozen call, so the first unfrozen call afterwards clears any click
        /// suspension.
        /// </summary>
        private bool m_FrozenBefore = false;

        void ActiveGridView_MouseDown(object sender, MouseEventArgs e)
        {
            m_SuspendedDueToUserClick = true;
            m_LastUserClick = ValrerenTime.Now;            
        }

        /// <summary>
        /// Example: after a click at time t, a call at t+40s returns without moving. A call at
        /// t+65s clears the suspension, clears the selection and focuses visible row 0, the newest
        /// under the descending sort. While IsFrozen is true, nothing moves.
        /// </summary>
        public void ManipulateRowSelection(bool IsFrozen)
        {
            if (IsFrozen)
            {
                m_FrozenBefore = true;
                return;
            }

            if (m_FrozenBefore) { m_SuspendedDueToUserClick = false; m_FrozenBefore = false; }

            // check for 1 minute
            if (m_SuspendedDueToUserClick)
            {
                if (DateTime.Compare(ValrerenTime.Now, m_LastUserClick.AddMinutes(1)) > 0)
                    m_SuspendedDueToUserClick = false;
            }


            // Retrun if the user wants to see the choice made
            if (m_SuspendedDueToUserClick) return;

            // Clear any other highligts...
            ActiveGridView.ClearSelection();

            // Go to the newest item in the grid
            int row = ActiveGridView.GetRowHandle(0);
            // GetRowHandle turns visible index 0 into a row handle, which can differ from the
            // index when rows are grouped.
            ActiveGridView.FocusedRowHandle = row;     
        }
        #endregion
    }
}
