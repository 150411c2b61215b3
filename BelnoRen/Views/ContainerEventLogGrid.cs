/*
 * Shows a container event log as a read-only, multi-select DevExpress grid bound to the first
 * table of a DataSet. The constructor hooks row-count and mouse-down handlers, InitGrid binds the
 * data, builds the columns and hooks selection changes, and DoCleanUp detaches all three handlers.
 * Each row-count change is cached and raised through NoOfRowsChanged. A mouse press on the grid
 * pauses the automatic top-row selection that ManipulateRowSelection performs on unfrozen calls,
 * until a minute has passed or a frozen call intervenes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.Data;
using System.Data;

using ValrerenTimeHandling;

namespace BelnoRen.Views
{
    /// <summary>
    /// Derives from the flashing list grid, but GetRowDisplayStyle returns FlashStyle.None for
    /// every row, so no row flashes.
    /// </summary>
    public class ContainerEventLogGrid : StandardListGrid.FlashingGrid
    {
        #region Private consts, data members, properties and ctors

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;

        /// <summary>
        /// Cached copy of the view's row count; it is zero until RowCountChanged first runs, and
        /// nothing else updates it.
        /// </summary>
        private int m_NoOfRows = 0;

        private EventHandler<EventArgs> m_NoOfRowsChanged;
        public int NoOfRows
        {
            get
            {
                return m_NoOfRows;
            }
        }
        /// <summary>
        /// Declared with new, so it hides a base member of the same name: code holding a base-class
        /// reference subscribes to that member instead. Only RowCountChanged raises this event.
        /// </summary>
        public new event EventHandler<EventArgs> NoOfRowsChanged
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

        private bool m_ReactOnFocusChange = false;

        /// <summary>
        /// While true, ManipulateRowSelection leaves the user's selection alone instead of jumping
        /// to the top row.
        /// </summary>
        private bool m_SuspendedDueToUserClick = false;

        /// <summary>
        /// Starts at construction time so the one-minute comparison always has a value, though it
        /// only matters once a click has set the suspension flag.
        /// </summary>
        private DateTime m_LastUserClick = ValrerenTime.Now;

        /// <summary>
        /// Remembers that a frozen call came since the last unfrozen one, so the next unfrozen call
        /// can drop any click suspension.
        /// </summary>
        private bool m_FrozenBefore = false;

        #endregion Private consts, data members, properties and ctors

        public ContainerEventLogGrid()
        {
            InitializeComponent();

            // Both handlers are removed again in DoCleanUp.
            ActiveGridView.RowCountChanged += new EventHandler(RowCountChanged);

            ActiveGridView.MouseDown += new MouseEventHandler(ActiveGridView_MouseDown);
            Editable = false;
            MultipleSelection = true;
            this.ActiveGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            ListColor = Color.FromArgb(100, 210, 220);
        }

        internal void DoCleanUp()
        {
            // Removing a freshly created delegate works because delegates compare equal when
            // target and method match.
            ActiveGridView.RowCountChanged -= new EventHandler(RowCountChanged);

            ActiveGridView.MouseDown -= new MouseEventHandler(ActiveGridView_MouseDown);

            // This handler is attached in InitGrid, not in the constructor.
            ActiveGridView.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(ActiveGridView_SelectionChanged);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // barManager1 was created inside this container, so disposing the container releases
            // it too.
            if (disposing) { if (components != null) { components.Dispose(); } }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        #region ValrerenDesignerComponent_Code

        /// <summary>
        /// Required method for Designer support - 
        /// do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerEventLogGrid));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new BarItem[] {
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
            // ContainerEventLogGrid
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "ContainerEventLogGrid";
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion ValrerenDesignerComponent_Code

        protected override string Description
        {
            get
            {
                return "Container Event Log";
            }
        }

        protected override string ShortDescription(string fieldName)
        {
            // Short and long descriptions are identical: the field name run through the
            // translator.
            return Translator.Translate(fieldName);
        }

        protected override string LongDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }

        /// <summary>
        /// No row ever gets a flash style, whatever its data.
        /// </summary>
        protected override FlashStyle GetRowDisplayStyle(ColumnView gridView, int rowHandle)
        {
            return FlashStyle.None;
        }
        

        #endregion Component Designer generated code

        public override void Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// d must hold at least one table; only Tables[0] is shown, and a DataSet with no tables
        /// fails on the index.
        /// </summary>
        public void InitGrid(DataSet d)
        {
            //Set up the data for the grid
            this.m_gridControl.DataSource = d;
            // Makes the grid show that one table rather than the whole DataSet.
            this.m_gridControl.DataMember = d.Tables[0].TableName;

            // Columns are looked up by field name while building styles, so the data source must
            // be set first.
            BuildDefaultColumnStyles();

            // Starts with no rows selected, whatever the view selected while binding.
            ActiveGridView.ClearSelection();

            this.ActiveGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(ActiveGridView_SelectionChanged);
        }

        private void ActiveGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            //Always allow the end user to change the focus 
            if (!m_ReactOnFocusChange)
            {
            }
        }

        protected override void BuildDefaultColumnStyles()
        {
            // EventID and ItemID get width 1 and a trailing true argument. EventID also gets a
            // descending sort, so the highest EventID sits in the top row, which
            // ManipulateRowSelection focuses.
            List<StandardListGrid.ColumnSetupInfo> columns = new List<StandardListGrid.ColumnSetupInfo>( new StandardListGrid.ColumnSetupInfo[]
            { //                                      GridColumn          MaxWidth   Header text
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["EventID"],               1,  Translator.Translate("Event ID") ,ColumnSortOrder.Descending,true ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["EventDescription"],      205,Translator.Translate("Event description") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["EventType"],             84, Translator.Translate("Event type") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["NewValue"],              82, Translator.Translate("New value") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["OldValue"],              82, Translator.Translate("Old value") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["ValueUnit"],             55, Translator.Translate("Unit") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["ItemDescription"],       220, Translator.Translate("Item description") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["EventScope"],            78, Translator.Translate("Scope") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["ItemID"],                1,  Translator.Translate("Item ID") ,ColumnSortOrder.None,true ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["EventTrigger"],          62, Translator.Translate("Trigging") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["Trigger"],              130,Translator.Translate("Trigger") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["UTCtime"],               108, Translator.Translate("UTC time") ),
                                new StandardListGrid.ColumnSetupInfo( ActiveGridView.Columns["LMTtime"],               108, Translator.Translate("LMT time") ),
                                                          }
                                                );
            //Setup the column options
            this.SetupColumns(columns);

        }

        #region IValrerenBusinessObserver Members
        /// <summary>
        /// Left empty: business-object change notices cause no refresh here.
        /// </summary>
        public override void DataIsDirty(System.Object sender, BusinessObjectEventArgs e)
        {

        }

        #region Event Callbacks

        /// <summary>
        /// Reads the view's RowCount each time, so NoOfRows always matches the last change the view
        /// reported.
        /// </summary>
        private void RowCountChanged(object sender, EventArgs e)
        {
            // Do stuf regarding the number of rows
            m_NoOfRows = this.ActiveGridView.RowCount;

            // Skipped when nobody has subscribed, since invoking a null delegate would throw.
            if (this.m_NoOfRowsChanged != null)
            {
                this.m_NoOfRowsChanged(this, new EventArgs());
            }
        }

        //Happens when then show item menu item is clicked
        private void ShowItem_Click(object sender, ItemClickEventArgs e)
        {
        }



        //Fired when the mouse is clicked on one of the rows in the grid
        private void ActiveGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse press on the view sets the suspension and restarts the one-minute window.
            m_SuspendedDueToUserClick = true;
            m_LastUserClick = ValrerenTime.Now;
        }

        /// <summary>
        /// The caller passes the frozen state. Frozen calls only record that state and never touch
        /// the selection. Unfrozen calls clear the selection and focus the top row, unless a recent
        /// click suspends that.
        /// </summary>
        public void ManipulateRowSelection(bool IsFrozen)
        {
            if (IsFrozen)
            {
                // Only the flag is set, so the selection stays put while frozen.
                m_FrozenBefore = true;
            }
            else
            {
                // The first unfrozen call after any frozen call drops a pending click suspension,
                // even one under a minute old, so the newest entry is selected again.
                // m_FrozenBefore is reset here, so later unfrozen calls honour clicks again.
                if (m_FrozenBefore) { m_SuspendedDueToUserClick = false; m_FrozenBefore = false; }

                if (m_SuspendedDueToUserClick)
                {
                    // Example: a click at 10:00:00 and an unfrozen call at 10:00:59 keep the
                    // suspension. A call at exactly 10:01:00 compares equal and still keeps it. A
                    // call at 10:01:01 compares greater, so the flag clears and the top row is
                    // selected.
                    if (DateTime.Compare(ValrerenTime.Now, m_LastUserClick.AddMinutes(1)) > 0) m_SuspendedDueToUserClick = false;
                }

                if (!m_SuspendedDueToUserClick)
                {
                    // Clears the selection first so that, with multiple selection on, only the top
                    // row ends up focused.
                    ActiveGridView.ClearSelection();          // deselect all

                    // Index 0 is the first row in the current sort order, the highest EventID
                    // under the default descending sort, and the view maps it to its row handle.
                    int iRWnum = ActiveGridView.GetRowHandle(0);    // select the top row
                    ActiveGridView.FocusedRowHandle = iRWnum;
                }
            }
        }

        #endregion Event Callbacks


        #endregion IValrerenBusinessObserver Members
    }
}
