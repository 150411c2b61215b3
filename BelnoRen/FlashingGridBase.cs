/*
 * A grid user control wraps a DevExpress GridControl holding a banded and a plain view. Inheritors
 * pick the main view in SetMainView, and every member that goes through ActiveGridView works on
 * that view. A changed flag is set by Layout handlers, which StartChangeLayout and EndChangeLayout
 * detach and reattach. The grid layout is kept as XML bytes in the current LayoutSetting, moved to
 * and from the grid through temporary files, and layout creation, saving and deletion are logged
 * through SubmitRcEvent. Row indicators show alarm diodes chosen by GetRowDisplayStyle and are
 * repainted on each BaseMonitor.AlarmFlashEvent, while datapoint columns are unbound and get their
 * values, sort order and cell styles from containers returned by overridable lookups.
 */
using System;
using System.Globalization;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using System.Collections.Generic;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using Valreren.Graphics;

using BelnoRen.Settings;
using BelnoRen.Printing;
using Valreren.Translation;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Remoting.Configuration;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;

namespace BelnoRen
{
	/// <summary>
	/// Base class for all grids
	/// </summary>
	public partial class FlashingGridBase : Valreren.ModelViewController.UserControlBase, ISearchable, IExportable
	{
		// Custom events
		public event EventHandler LayoutChangedEvent;
		/// <summary>
		/// LayoutDetailsEvent is raised by CreateNewLayout so a handler can name the copy and
		/// accept it through Result. SaveLayoutEvent is raised by SaveLayout to ask whether to
		/// save, and its Result decides.
		/// </summary>
		public event EventHandler<LayoutSettingsEventArgs> LayoutDetailsEvent;
		public event EventHandler<LayoutSettingsEventArgs> SaveLayoutEvent;
		/// <summary>
		/// The event args carry hit info computed from the mouse position at the moment of the
		/// double click.
		/// </summary>
		public event EventHandler<GridDoubleClickedEventArgs> GridDoubleClicked;
		/// <summary>
		/// Raised with the DiskLayout button type: true after a save or on Close, false when
		/// OnAnyLayoutChange reports an unsaved change.
		/// </summary>
		public event EventHandler<VariousPictureButtonChange> ChangeVariousPictureButtonEvent;

		// Private member data
		private bool m_ColumnsAdjusted = false;
		/// <summary>
		/// Returned by ListColor only while night colors are off; at night the getter returns black
		/// instead.
		/// </summary>
		private Color m_ListColor = Color.White;
		/// <summary>
		/// Colour put back on the caption label when SetChangedIndication clears the changed state
		/// and when ListColor is set.
		/// </summary>
		private Color m_CaptionColour = Color.White;
		/// <summary>
		/// Backing field of CurrentLayout; most layout methods read CurrentLayout without a null
		/// check, so a layout must be assigned before they run.
		/// </summary>
		private LayoutSetting m_LayoutSetting = null;
		/// <summary>
		/// Passed to LayoutFileChanged when the XML is saved and to SomeElementClicked when the
		/// caption panel is clicked.
		/// </summary>
		private string m_TableName = "";
		/// <summary>
		/// Last colour received from AlarmFlashEvent; flashing rows get the red diode only while
		/// this equals Color.Red, otherwise the yellow one.
		/// </summary>
		private Color m_AlarmForeColor;
		private bool m_NightColorActive;
		// Should the LoadLayoutSettings method use RowPattern if available
		private bool m_UseRowPattern = true;
		/// <summary>
		/// Set by OnLayout and cleared after loading, saving, the first best fit and system colour
		/// changes; SaveLayout does nothing while it is false.
		/// </summary>
		private bool m_LayoutChanged = false;
		private DevExpress.XtraBars.BarManager m_BarManager = null;
		/// <summary>
		/// Stored by OnShowGridMenu; the column menu handlers read its Column, so they need a menu
		/// to have been shown first.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo m_CurrentHitInfo;
		/// <summary>
		/// Nesting depth of StartChangeLayout calls; the Layout handlers stay detached while it is
		/// above zero.
		/// </summary>
		private int m_ThreadsUpdating;

		/// <summary>
		/// Maps a column name to the datapoint key it shows; only columns registered here are
		/// served by the HandleDatapoints methods.
		/// </summary>
		private Dictionary<string, Valreren.Framework.Business.Interfaces.ContainerDataPoint> m_datapointColumns = new Dictionary<string, ContainerDataPoint>();
		const int MaxGrouplevels = 1;

		/// <summary>
		/// -1 means the NewlyUpdatedTimeout setting has not been read yet;
		/// RowCellStyle_HandleDatapoints reads it once and keeps it.
		/// </summary>
		private int milliseconds = -1;
		/// <summary>
		/// Both fonts are taken from the first cell styled by RowCellStyle_HandleDatapoints and
		/// reused for all later cells.
		/// </summary>
		private Font m_normalFont = null;
		private Font m_boldFont = null;
		protected bool m_NewList = false; // if list is new saving it will not show prompt
		/// <summary>
		/// Checked by OnAnyLayoutChange; the print methods set it while they change colours and
		/// widths so those changes raise no indication.
		/// </summary>
		protected bool m_IgnoreEvents = false; // use this to ignore all layout changed events

		// Designer controls
		private System.ComponentModel.IContainer components;
		private DevExpress.Utils.ToolTipController toolTipController1;
		/// <summary>
		/// Hosts both views; its MainView decides which one ActiveGridView returns.
		/// </summary>
		protected DevExpress.XtraGrid.GridControl m_gridControl;
		protected DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
		protected DevExpress.XtraGrid.Views.BandedGrid.BandedGridView m_bandedGridView;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.Bar bar2;
		private DevExpress.XtraBars.Bar bar3;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem MenuBut_ClearGrouping;
		private DevExpress.XtraBars.BarButtonItem MenuBut_ClearFilter_All;
		private DevExpress.XtraBars.BarButtonItem MenuBut_BestFit_All;
		private DevExpress.XtraBars.BarButtonItem MenuBut_AddRemoveColumns;
		private DevExpress.XtraBars.BarButtonItem MenuBut_CreateNewLayout;
		private DevExpress.XtraBars.BarSubItem MenuSubMenu_LoadLayout;
		private DevExpress.XtraBars.PopupMenu ContextMenu;
		private DevExpress.XtraBars.BarButtonItem MenuBut_DeleteLayout;
		private DevExpress.XtraBars.BarButtonItem MenuBut_GroupBy;
		private DevExpress.XtraBars.BarButtonItem MenuBut_BestFit_Column;
		private DevExpress.XtraBars.BarButtonItem MenuBut_ClearFilter_Column;
		private DevExpress.XtraEditors.LabelControl lblViewChanged;
		private DevExpress.XtraEditors.LabelControl lblViewCaption;

		/// <summary>
		/// Layoutowners
		/// </summary>
		public static Dictionary<LayoutOwner, LayoutOwnerDetails> LayoutOwners
			= new Dictionary<LayoutOwner, LayoutOwnerDetails>();
		/// <summary>
		/// The paired colours fill datapoint cells as a vertical gradient: the alpha 50 variant is
		/// BackColor and the stronger one BackColor2, green for OK and orange for obsolete values.
		/// </summary>
		public static Color cellColor_valueOK1 = Color.FromArgb(50, 0, 255, 0);
		public static Color cellColor_valueOK = Color.FromArgb(75, 0, 255, 0);
		public static Color cellColor_valueUnknown = Color.FromArgb(75, 255, 255, 0);
		public static Color cellColor_valueObsolete1 = Color.FromArgb(50, Color.Orange.R, Color.Orange.G, Color.Orange.B);
		public static Color cellColor_valueObsolete = Color.FromArgb(125, Color.Orange.R, Color.Orange.G, Color.Orange.B);
		/// <summary>
		/// Used for background and text alike, so a cell on an extra plug shows as solid black.
		/// </summary>
		public static Color cellColor_valueLicenseLimited = Color.Black;
		/// <summary>
		/// Built from the milliseconds setting on first use; cells updated more recently than this
		/// are drawn bold.
		/// </summary>
		private TimeSpan NewlyUpdatedTimeout;

		/// <summary>
		/// Set by the static constructor and used as the default layout name registered for
		/// LayoutOwner.ContainerSummary in LayoutOwners.
		/// </summary>
		public static string c_AllContainersListName;


		/// <summary>
		/// Static constructor, adds default layout
		/// </summary>
		static FlashingGridBase()
		{
			// Add one standard layout
			c_AllContainersListName = "All Containers";

			// Add the default layoutnames
			LayoutOwners.Add(LayoutOwner.ContainerSummary,
                new LayoutOwnerDetails("Container Summary", c_AllContainersListName));
		}

		/// <summary>
		/// InitializeComponent must run before SetMainView, since the views an override would
		/// select are created there.
		/// </summary>
		public FlashingGridBase()
		{
            InitializeComponent();
			SetMainView();
		    m_AlarmForeColor = Color.Red;
			// Only the flag is set here; ApplyNightColorView is not called, so the designer
			// appearance stays until NightColorScheme runs.
			NightColorActive = false;
		}

        #region Event Handling

		/// <summary>
		/// Positions the grid and hooks up the grid events when loaded
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			// Starts load with no pending layout change.
			m_LayoutChanged = false;

			// Leaves the top 18 pixels of the client area free above the grid and gives the grid
			// the rest of the height.
			this.ActiveGridControl.Location = new Point(0, 18);
			this.ActiveGridControl.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - 18);


			// gridview events
			ActiveGridView.DoubleClick += new EventHandler(gridView1_DoubleClick);
			// Close detaches these three handlers again with matching delegates.
			ActiveGridView.ActiveFilter.Changed += new EventHandler(ActiveFilter_Changed);

			// alarmflash event
			BelnoRen.Views.BaseMonitor.AlarmFlashEvent += new EventHandler<BelnoRen.Views.AlarmFlashEventArgs>(BaseMonitor_AlarmFlashEvent);
		}
		/// <summary>
		/// Relays any change of the active filter to FilterStringChanged subscribers with this
		/// control as sender.
		/// </summary>
		private void ActiveFilter_Changed(object sender, EventArgs e)
		{
			if (FilterStringChanged != null)
				FilterStringChanged(this, new EventArgs());
		}

		// every inheritor should override this
		protected virtual void SetMainView()
		{}

		/// <summary>
		/// The Event that is fired when the user Double Clicks
		/// </summary>
		private void gridView1_DoubleClick(object sender, EventArgs e)
		{
			// Hit info is only computed when someone listens.
			if (GridDoubleClicked != null)
			{
				// MousePosition is in screen coordinates; CalcHitInfo needs grid client
				// coordinates.
				Point mousePos = ActiveGridControl.PointToClient(System.Windows.Forms.Control.MousePosition);
				GridDoubleClicked(this, new GridDoubleClickedEventArgs(ActiveGridView.CalcHitInfo(mousePos)));
			}
		}

		/// <summary>
		/// Raised with a null sender, as in Close and SaveLayoutToXml.
		/// </summary>
		protected void FireChangeVariousPictureButtonEvent(VariousPictureButtonChange args)
		{
			if (ChangeVariousPictureButtonEvent != null)
				ChangeVariousPictureButtonEvent(null, args);
		}

        /// <summary>
        /// Designer setup: the banded view becomes MainView, both views share the indicator, menu
        /// and customization-form handlers, only the plain view gets LostFocus, and of the ten bar
        /// items only BestFit_All is wired and placed in ContextMenu.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlashingGridBase));
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblViewChanged = new DevExpress.XtraEditors.LabelControl();
            this.lblViewCaption = new DevExpress.XtraEditors.LabelControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_bandedGridView = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.MenuBut_ClearGrouping = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_ClearFilter_All = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_BestFit_All = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_AddRemoveColumns = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_CreateNewLayout = new DevExpress.XtraBars.BarButtonItem();
            this.MenuSubMenu_LoadLayout = new DevExpress.XtraBars.BarSubItem();
            this.MenuBut_DeleteLayout = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_GroupBy = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_BestFit_Column = new DevExpress.XtraBars.BarButtonItem();
            this.MenuBut_ClearFilter_Column = new DevExpress.XtraBars.BarButtonItem();
            this.ContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bandedGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OnGetActiveObjectInfo);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.panel2.Controls.Add(this.lblViewChanged);
            this.panel2.Controls.Add(this.lblViewCaption);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Click += new System.EventHandler(this.panel2_Click);
            // 
            // lblViewChanged
            // 
            this.lblViewChanged.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblViewChanged.Appearance.Font")));
            this.lblViewChanged.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblViewChanged.Appearance.ForeColor")));
            resources.ApplyResources(this.lblViewChanged, "lblViewChanged");
            this.lblViewChanged.Name = "lblViewChanged";
            // 
            // lblViewCaption
            // 
            this.lblViewCaption.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblViewCaption.Appearance.Font")));
            this.lblViewCaption.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblViewCaption.Appearance.ForeColor")));
            resources.ApplyResources(this.lblViewCaption, "lblViewCaption");
            this.lblViewCaption.Name = "lblViewCaption";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // m_gridControl
            // 
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            // 
            // 
            // 
            this.m_gridControl.EmbeddedNavigator.Buttons.Append.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.CancelEdit.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Edit.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.EndEdit.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Next.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.NextPage.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Prev.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.PrevPage.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Remove.Enabled = false;
            this.m_gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_gridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_gridControl.MainView = this.m_bandedGridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_bandedGridView,
            this.m_gridView});
            // 
            // m_bandedGridView
            // 
            this.m_bandedGridView.Appearance.ColumnFilterButtonActive.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.ColumnFilterButtonActive.ForeColor")));
            this.m_bandedGridView.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.m_bandedGridView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.Empty.BackColor")));
            this.m_bandedGridView.Appearance.Empty.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.Empty.ForeColor")));
            this.m_bandedGridView.Appearance.Empty.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("m_bandedGridView.Appearance.Empty.GradientMode")));
            this.m_bandedGridView.Appearance.Empty.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.Empty.Options.UseForeColor = true;
            this.m_bandedGridView.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.EvenRow.BackColor")));
            this.m_bandedGridView.Appearance.EvenRow.Font = ((System.Drawing.Font)(resources.GetObject("m_bandedGridView.Appearance.EvenRow.Font")));
            this.m_bandedGridView.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("m_bandedGridView.Appearance.EvenRow.GradientMode")));
            this.m_bandedGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.EvenRow.Options.UseFont = true;
            this.m_bandedGridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.FocusedRow.BackColor")));
            this.m_bandedGridView.Appearance.FocusedRow.Font = ((System.Drawing.Font)(resources.GetObject("m_bandedGridView.Appearance.FocusedRow.Font")));
            this.m_bandedGridView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.FocusedRow.ForeColor")));
            this.m_bandedGridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.FocusedRow.Options.UseFont = true;
            this.m_bandedGridView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_bandedGridView.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.HeaderPanel.BackColor")));
            this.m_bandedGridView.Appearance.HeaderPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.HeaderPanel.BorderColor")));
            this.m_bandedGridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.HeaderPanel.ForeColor")));
            this.m_bandedGridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.m_bandedGridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.m_bandedGridView.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.HorzLine.BackColor")));
            this.m_bandedGridView.Appearance.HorzLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.HorzLine.ForeColor")));
            this.m_bandedGridView.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.HorzLine.Options.UseForeColor = true;
            this.m_bandedGridView.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.OddRow.BackColor")));
            this.m_bandedGridView.Appearance.OddRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.OddRow.BackColor2")));
            this.m_bandedGridView.Appearance.OddRow.Font = ((System.Drawing.Font)(resources.GetObject("m_bandedGridView.Appearance.OddRow.Font")));
            this.m_bandedGridView.Appearance.OddRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("m_bandedGridView.Appearance.OddRow.GradientMode")));
            this.m_bandedGridView.Appearance.OddRow.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.OddRow.Options.UseFont = true;
            this.m_bandedGridView.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.VertLine.BackColor")));
            this.m_bandedGridView.Appearance.VertLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.Appearance.VertLine.ForeColor")));
            this.m_bandedGridView.Appearance.VertLine.Options.UseBackColor = true;
            this.m_bandedGridView.Appearance.VertLine.Options.UseForeColor = true;
            this.m_bandedGridView.AppearancePrint.BandPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.AppearancePrint.BandPanel.BackColor")));
            this.m_bandedGridView.AppearancePrint.BandPanel.Options.UseBackColor = true;
            this.m_bandedGridView.AppearancePrint.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.AppearancePrint.EvenRow.BackColor")));
            this.m_bandedGridView.AppearancePrint.EvenRow.Options.UseBackColor = true;
            this.m_bandedGridView.AppearancePrint.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.AppearancePrint.HeaderPanel.BackColor")));
            this.m_bandedGridView.AppearancePrint.HeaderPanel.Options.UseBackColor = true;
            this.m_bandedGridView.AppearancePrint.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_bandedGridView.AppearancePrint.OddRow.BackColor")));
            this.m_bandedGridView.AppearancePrint.OddRow.Options.UseBackColor = true;
            this.m_bandedGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_bandedGridView.GridControl = this.m_gridControl;
            this.m_bandedGridView.Name = "m_bandedGridView";
            this.m_bandedGridView.OptionsBehavior.Editable = false;
            this.m_bandedGridView.OptionsPrint.EnableAppearanceEvenRow = true;
            this.m_bandedGridView.OptionsPrint.EnableAppearanceOddRow = true;
            this.m_bandedGridView.OptionsPrint.ExpandAllGroups = false;
            this.m_bandedGridView.OptionsPrint.PrintFilterInfo = true;
            this.m_bandedGridView.OptionsPrint.UsePrintStyles = true;
            this.m_bandedGridView.OptionsView.ColumnAutoWidth = false;
            this.m_bandedGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.m_bandedGridView.OptionsView.EnableAppearanceOddRow = true;
            this.m_bandedGridView.OptionsView.ShowGroupPanel = false;
            this.m_bandedGridView.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.m_bandedGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.OnShowGridMenu);
            this.m_bandedGridView.ShowCustomizationForm += new System.EventHandler(this.OnShowCustomizationForm);
            // 
            // m_gridView
            // 
            this.m_gridView.Appearance.ColumnFilterButtonActive.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.ColumnFilterButtonActive.ForeColor")));
            this.m_gridView.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.m_gridView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.Empty.BackColor")));
            this.m_gridView.Appearance.Empty.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.Empty.ForeColor")));
            this.m_gridView.Appearance.Empty.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("m_gridView.Appearance.Empty.GradientMode")));
            this.m_gridView.Appearance.Empty.Options.UseBackColor = true;
            this.m_gridView.Appearance.Empty.Options.UseForeColor = true;
            this.m_gridView.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.EvenRow.BackColor")));
            this.m_gridView.Appearance.EvenRow.Font = ((System.Drawing.Font)(resources.GetObject("m_gridView.Appearance.EvenRow.Font")));
            this.m_gridView.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("m_gridView.Appearance.EvenRow.GradientMode")));
            this.m_gridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.m_gridView.Appearance.EvenRow.Options.UseFont = true;
            this.m_gridView.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.FocusedCell.BackColor")));
            this.m_gridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_gridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.FocusedRow.BackColor")));
            this.m_gridView.Appearance.FocusedRow.Font = ((System.Drawing.Font)(resources.GetObject("m_gridView.Appearance.FocusedRow.Font")));
            this.m_gridView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.FocusedRow.ForeColor")));
            this.m_gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_gridView.Appearance.FocusedRow.Options.UseFont = true;
            this.m_gridView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_gridView.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.HeaderPanel.BackColor")));
            this.m_gridView.Appearance.HeaderPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.HeaderPanel.BorderColor")));
            this.m_gridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.HeaderPanel.ForeColor")));
            this.m_gridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.m_gridView.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.m_gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.m_gridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.HideSelectionRow.BackColor")));
            this.m_gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_gridView.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.HorzLine.BackColor")));
            this.m_gridView.Appearance.HorzLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.HorzLine.ForeColor")));
            this.m_gridView.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_gridView.Appearance.HorzLine.Options.UseForeColor = true;
            this.m_gridView.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.OddRow.BackColor")));
            this.m_gridView.Appearance.OddRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.OddRow.BackColor2")));
            this.m_gridView.Appearance.OddRow.Font = ((System.Drawing.Font)(resources.GetObject("m_gridView.Appearance.OddRow.Font")));
            this.m_gridView.Appearance.OddRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("m_gridView.Appearance.OddRow.GradientMode")));
            this.m_gridView.Appearance.OddRow.Options.UseBackColor = true;
            this.m_gridView.Appearance.OddRow.Options.UseFont = true;
            this.m_gridView.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.SelectedRow.BackColor")));
            this.m_gridView.Appearance.SelectedRow.Font = ((System.Drawing.Font)(resources.GetObject("m_gridView.Appearance.SelectedRow.Font")));
            this.m_gridView.Appearance.SelectedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.SelectedRow.ForeColor")));
            this.m_gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_gridView.Appearance.SelectedRow.Options.UseFont = true;
            this.m_gridView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_gridView.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.VertLine.BackColor")));
            this.m_gridView.Appearance.VertLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.Appearance.VertLine.ForeColor")));
            this.m_gridView.Appearance.VertLine.Options.UseBackColor = true;
            this.m_gridView.Appearance.VertLine.Options.UseForeColor = true;
            this.m_gridView.AppearancePrint.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.AppearancePrint.EvenRow.BackColor")));
            this.m_gridView.AppearancePrint.EvenRow.Options.UseBackColor = true;
            this.m_gridView.AppearancePrint.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.AppearancePrint.HeaderPanel.BackColor")));
            this.m_gridView.AppearancePrint.HeaderPanel.Options.UseBackColor = true;
            this.m_gridView.AppearancePrint.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridView.AppearancePrint.OddRow.BackColor")));
            this.m_gridView.AppearancePrint.OddRow.Options.UseBackColor = true;
            this.m_gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsPrint.EnableAppearanceEvenRow = true;
            this.m_gridView.OptionsPrint.EnableAppearanceOddRow = true;
            this.m_gridView.OptionsPrint.ExpandAllGroups = false;
            this.m_gridView.OptionsPrint.PrintFilterInfo = true;
            this.m_gridView.OptionsPrint.UsePrintStyles = true;
            this.m_gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.m_gridView.OptionsView.ColumnAutoWidth = false;
            this.m_gridView.OptionsView.EnableAppearanceEvenRow = true;
            this.m_gridView.OptionsView.EnableAppearanceOddRow = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.m_gridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.OnShowGridMenu);
            this.m_gridView.ShowCustomizationForm += new System.EventHandler(this.OnShowCustomizationForm);
            this.m_gridView.LostFocus += new System.EventHandler(this.m_gridView_LostFocus);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.MenuBut_ClearGrouping,
            this.MenuBut_ClearFilter_All,
            this.MenuBut_BestFit_All,
            this.MenuBut_AddRemoveColumns,
            this.MenuBut_CreateNewLayout,
            this.MenuSubMenu_LoadLayout,
            this.MenuBut_DeleteLayout,
            this.MenuBut_GroupBy,
            this.MenuBut_BestFit_Column,
            this.MenuBut_ClearFilter_Column});
            this.barManager1.MaxItemId = 10;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.Visible = false;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.Visible = false;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            this.bar3.Visible = false;
            // 
            // MenuBut_ClearGrouping
            // 
            resources.ApplyResources(this.MenuBut_ClearGrouping, "MenuBut_ClearGrouping");
            this.MenuBut_ClearGrouping.Id = 0;
            this.MenuBut_ClearGrouping.Name = "MenuBut_ClearGrouping";
            // 
            // MenuBut_ClearFilter_All
            // 
            resources.ApplyResources(this.MenuBut_ClearFilter_All, "MenuBut_ClearFilter_All");
            this.MenuBut_ClearFilter_All.Id = 1;
            this.MenuBut_ClearFilter_All.Name = "MenuBut_ClearFilter_All";
            // 
            // MenuBut_BestFit_All
            // 
            resources.ApplyResources(this.MenuBut_BestFit_All, "MenuBut_BestFit_All");
            this.MenuBut_BestFit_All.Id = 2;
            this.MenuBut_BestFit_All.Name = "MenuBut_BestFit_All";
            this.MenuBut_BestFit_All.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BestFitAll_Click);
            // 
            // MenuBut_AddRemoveColumns
            // 
            resources.ApplyResources(this.MenuBut_AddRemoveColumns, "MenuBut_AddRemoveColumns");
            this.MenuBut_AddRemoveColumns.Id = 3;
            this.MenuBut_AddRemoveColumns.Name = "MenuBut_AddRemoveColumns";
            // 
            // MenuBut_CreateNewLayout
            // 
            resources.ApplyResources(this.MenuBut_CreateNewLayout, "MenuBut_CreateNewLayout");
            this.MenuBut_CreateNewLayout.Id = 4;
            this.MenuBut_CreateNewLayout.Name = "MenuBut_CreateNewLayout";
            // 
            // MenuSubMenu_LoadLayout
            // 
            resources.ApplyResources(this.MenuSubMenu_LoadLayout, "MenuSubMenu_LoadLayout");
            this.MenuSubMenu_LoadLayout.Id = 5;
            this.MenuSubMenu_LoadLayout.Name = "MenuSubMenu_LoadLayout";
            // 
            // MenuBut_DeleteLayout
            // 
            resources.ApplyResources(this.MenuBut_DeleteLayout, "MenuBut_DeleteLayout");
            this.MenuBut_DeleteLayout.Id = 6;
            this.MenuBut_DeleteLayout.Name = "MenuBut_DeleteLayout";
            // 
            // MenuBut_GroupBy
            // 
            resources.ApplyResources(this.MenuBut_GroupBy, "MenuBut_GroupBy");
            this.MenuBut_GroupBy.Id = 7;
            this.MenuBut_GroupBy.Name = "MenuBut_GroupBy";
            // 
            // MenuBut_BestFit_Column
            // 
            resources.ApplyResources(this.MenuBut_BestFit_Column, "MenuBut_BestFit_Column");
            this.MenuBut_BestFit_Column.Id = 8;
            this.MenuBut_BestFit_Column.Name = "MenuBut_BestFit_Column";
            // 
            // MenuBut_ClearFilter_Column
            // 
            resources.ApplyResources(this.MenuBut_ClearFilter_Column, "MenuBut_ClearFilter_Column");
            this.MenuBut_ClearFilter_Column.Id = 9;
            this.MenuBut_ClearFilter_Column.Name = "MenuBut_ClearFilter_Column";
            // 
            // ContextMenu
            // 
            this.ContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.MenuBut_BestFit_All, true)});
            this.ContextMenu.Manager = this.barManager1;
            this.ContextMenu.Name = "ContextMenu";
            // 
            // FlashingGridBase
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FlashingGridBase";
            this.Load += new System.EventHandler(this.OnLoad);
            this.SystemColorsChanged += new System.EventHandler(this.OnSystemColorsChanged);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bandedGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).EndInit();
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Close(saving layout)
		/// </summary>
		public virtual void Close()
		{
			// Signals the DiskLayout button as saved before unhooking and saving.
			if (ChangeVariousPictureButtonEvent != null)
				ChangeVariousPictureButtonEvent(null, new VariousPictureButtonChange(BaseMonitorWpfLibrary.VariousPictureButtonTypes.DiskLayout, true));

			this.ActiveGridView.DoubleClick -= new System.EventHandler(this.gridView1_DoubleClick);
			ActiveGridView.ActiveFilter.Changed -= new EventHandler(ActiveFilter_Changed);
			BelnoRen.Views.BaseMonitor.AlarmFlashEvent -= new EventHandler<BelnoRen.Views.AlarmFlashEventArgs>(BaseMonitor_AlarmFlashEvent);

			// SaveLayout(false) may ask the user through SaveLayoutEvent unless the list is new,
			// then the layout's notifications are unhooked.
			if (m_LayoutSetting != null)
			{
				SaveLayout(false);
				m_LayoutSetting.SettingChanged -= new EventHandler(Layout_SettingChanged);
				m_LayoutSetting.ListCustomized -= new EventHandler<ListCustomizedEventArgs>(ListCustomized);
			}
		}

		/// <summary>
		/// Disposing components also disposes the tooltip controller, bar manager and popup menu
		/// created with it.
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
		#endregion

        #region Layout

		// Virtual for inheritors
		/// <summary>
		/// The name associated with the views of the inheritor
		/// </summary>
		protected virtual string Description
		{
			// Used as the event text in SubmitRcEvent and as the caption of the export error box.
			get{return "VALREREN List";}
		}

		/// <summary>
		/// Gives column captions when LanguageChanged runs; the base returns the field name
		/// unchanged.
		/// </summary>
		protected virtual string ShortDescription(string fieldName)
		{
			return fieldName; 
		}

		/// <summary>
		/// Gives the tooltip text over a column header in OnGetActiveObjectInfo.
		/// </summary>
		protected virtual string LongDescription(string fieldName)
		{
			return fieldName;
		}

		/// <summary>
		/// Moves the SettingChanged and ListCustomized subscriptions from the old layout to the new
		/// one so only the current layout notifies this grid; assigning null only clears the field.
		/// </summary>
		public LayoutSetting CurrentLayout
		{
			get { return m_LayoutSetting; }
			set { if (value != null) 
				  {
					if (m_LayoutSetting != null)
					{
					  m_LayoutSetting.SettingChanged -= new EventHandler(Layout_SettingChanged);
					  m_LayoutSetting.ListCustomized -= new EventHandler<ListCustomizedEventArgs>(ListCustomized);
					}
					m_LayoutSetting = value;
					CurrentLayout.SettingChanged += new EventHandler(Layout_SettingChanged);
					CurrentLayout.ListCustomized += new EventHandler<ListCustomizedEventArgs>(ListCustomized);
				  } else m_LayoutSetting = null;
				}
		}

		/// <summary>
		/// Sets layout settings from the CurrentLayout-object
		/// </summary>
		protected void LoadLayoutSettings(GridView gridView)
		{
			// Layout objects are not available in the designer.
			if (this.DesignMode)
				return;

			// Load the layout
			this.Name = CurrentLayout.Name;
			this.lblViewCaption.Text = this.Name;
			// A layout restored from XML counts as already adjusted, so AdjustColumns will not
			// best-fit over the stored widths; otherwise the inheritor builds default columns.
			bool bRestored = CurrentLayout.RestoreLayoutFromXml;
			if (bRestored)
			{
				RestoreLayout(gridView);
				m_ColumnsAdjusted = true;
			}
			else
			{
				BuildDefaultColumnStyles();
			}

			// Raises LayoutChangedEvent and enables the navigator; the changes made while loading
			// are then not counted as user edits.
			SetLayoutSettings();

			m_LayoutChanged = false;
		}

		public void SetViewCaption(string cap)
		{
			lblViewCaption.Text = cap;
		}

		public string GetViewCaption()
		{
			return lblViewCaption.Text;
		}

		/// <summary>
		/// Places the changed marker 2 pixels right of the caption, e.g. caption at Left 4 with
		/// Width 120 puts the marker at 126; includeCaption also recolours the caption.
		/// </summary>
		protected void SetChangedIndication(bool changed, Color indicationColour, bool includeCaption)
		{
			if (changed)
			{
				lblViewChanged.Visible = true;
				lblViewChanged.Left = lblViewCaption.Left + lblViewCaption.Width + 2;
				lblViewChanged.ForeColor = indicationColour;

				if(includeCaption)
					lblViewCaption.ForeColor = indicationColour;
			}
			else
			{
				lblViewCaption.ForeColor = m_CaptionColour;
				lblViewChanged.Visible = false;
			}
		}

		/// <summary>
		/// Passes the caption's current colour, so the marker takes it and the caption is left as
		/// is.
		/// </summary>
		protected void SetChangedIndication(bool changed)
		{
			SetChangedIndication(changed, lblViewCaption.ForeColor, false);
		}

		/// <summary>
		/// Fix Column Widths
		/// </summary>
		/// <returns></returns>
		protected void AdjustColumns()
		{
			// Adjust columnsw idth
			if (m_ColumnsAdjusted == false)
			{
				// Best fit runs only once per grid; the widths it sets are not treated as a layout
				// change.
				ActiveGridView.BestFitColumns();
				m_LayoutChanged = false;
				m_ColumnsAdjusted = true;
			}
		}

		/// <summary>
		/// Restores layout of grid
		/// </summary>
		/// <remarks>
		/// If the layout file does not exist it will be created here
		/// </remarks>
		/// <param name="gridView"></param>
		void RestoreLayout(GridView gridView)
		{
			// RestoreLayout is also reached from ListCustomized when the list changed elsewhere.
			if (CurrentLayout.RestoreLayoutFromXml)
			{
				// Restore layout
				// if the layout doesn't exist Devexpress won't create it, 
				// so we must check for it separately
				if (CurrentLayout.LayoutFileExists())
				{
					// Get the xml from the database and restore it into a grid
					StartChangeLayout();
					// RestoreLayoutFromXml reads from a path, so the stored bytes go through a
					// temporary file. Start/EndChangeLayout keep the restore from marking the
					// layout changed; an exception from the restore skips the delete and
					// EndChangeLayout.
					string tempFile = Path.GetTempFileName();
					File.WriteAllBytes(tempFile, CurrentLayout.GetLayoutFileContents());
					gridView.RestoreLayoutFromXml(tempFile);
					File.Delete(tempFile);
					EndChangeLayout();
				}
				else
				{
					// With no stored file yet, the grid's current layout becomes the stored one.
					SaveLayoutToXml(CurrentLayout);
				}
			}
		}

		/// <summary>
		/// Builds Column Styles in the grid when a custom layout isn't applied
		/// </summary>
		protected virtual void BuildDefaultColumnStyles()
		{}

		/// <summary>
		/// Sets Grid Layout settings 
		/// </summary>
		protected void SetLayoutSettings()
		{
			// Fire the LayoutChangedEvent
			if (LayoutChangedEvent != null)
				LayoutChangedEvent(this, System.EventArgs.Empty);
			// Setting the navigator flag here goes through ActiveGridControl, so it applies
			// whichever view is main.
			UseEmbeddedNavigator = true;
			m_LayoutChanged = false;
		}

		/// <summary>
		/// Handlers are detached only on the outer call; removing a handler that is not attached
		/// has no effect.
		/// </summary>
		public void StartChangeLayout()
		{
			if (m_ThreadsUpdating == 0)
			{
				ActiveGridView.Layout -= new EventHandler(OnLayout);
				ActiveGridView.Layout -= new EventHandler(OnAnyLayoutChange);
			}
			System.Threading.Interlocked.Increment(ref m_ThreadsUpdating);
		}

		public void EndChangeLayout()
		{
			// Handlers come back only when the count returns to zero, e.g. two Start calls then
			// two End calls reattach once, on the second End. OnLayout is attached only once the
			// control's handle exists, OnAnyLayoutChange always; in this class these are the only
			// places that attach them.
			System.Threading.Interlocked.Decrement(ref m_ThreadsUpdating);
			if (m_ThreadsUpdating == 0)
			{
				if (Created)
					ActiveGridView.Layout += new EventHandler(OnLayout);
				ActiveGridView.Layout += new EventHandler(OnAnyLayoutChange);
			}
		}

		/// <summary>
		/// True while grid layout changes made since the last load or save are pending.
		/// </summary>
		public bool LayoutChanged
		{
			get { return m_LayoutChanged; }
		}

		// if this returns true, any changes are not saved
		// locked layouts are not deleteable and only the administrator
		// may rename the list
		bool LayoutLocked
		{
			// Throws if no layout is current.
			get
			{
				return CurrentLayout.Locked;
			}
		}

		/// <summary>
		/// Save the layout only if it differs from the previous layout
		/// </summary>
		/// <remarks>
		/// Always save if no prompt is specified
		/// </remarks>
		public void SaveLayout(bool force)
		{
			// A deleted layout is never saved. A new list or force saves without asking; otherwise
			// a SaveLayoutEvent handler decides through Result, and with no handler the layout is
			// saved.
			if (LayoutChanged && CurrentLayout.Deleted == false)
			{
				// This local shares the method's name and only holds the save decision.
				bool SaveLayout = true;
				if (m_NewList || force)
				{
					SaveLayout = true;
				}
				else
				{
					if (SaveLayoutEvent != null)
					{
						LayoutSettingsEventArgs e = new LayoutSettingsEventArgs(CurrentLayout);
						SaveLayoutEvent(this, e);
						SaveLayout = e.Result;
					}
				}
				if (SaveLayout)
				{
					SaveLayoutToXml(CurrentLayout);
					// Each actual save is logged with the layout name.
					SubmitRcEvent(RcUserActionIDs.SaveListLayout, CurrentLayout.Name);
				}
			}
		}


		/// <summary>
		/// Create a new layout
		///  - Save layout settings on current layout
		///  - Check for name
		///  - Create backup layout for fallback
		///  - Initialize xml layout
		///  - Set new layout
		///  - Restore and save layout settings on new layout
		/// </summary>
		public string CreateNewLayout()
		{
			// Returns the new layout's name, or an empty string when no LayoutDetailsEvent handler
			// exists or the copy is not accepted.
			string layoutName = "";
			if (LayoutDetailsEvent != null)
			{
				string oldLayoutName = CurrentLayout.Name;

				string newName = string.Empty;
				// Names beginning with three underscores get a readable name, e.g. "___My_List"
				// becomes "My_List" and then "My List"; other names leave newName empty.
				if (oldLayoutName.StartsWith("___"))
					newName = oldLayoutName.Replace("___", "").Replace("_", " ");

				// create the new layoutsetting for the new layout and transfer the settings to it
				LayoutSetting newLayout = new LayoutSetting(newName,
                    CurrentLayout.Owner);
				// The copy takes all settings of the current layout, is unlocked and restores from
				// XML, so the grid layout saved into it below is applied when it loads.
				CurrentLayout.CopyTo(newLayout);
				newLayout.Locked = false;
				newLayout.RestoreLayoutFromXml = true;

				// Create events args with CurrentLayout
				LayoutSettingsEventArgs e = new LayoutSettingsEventArgs(newLayout);

				// Underscored layouts get a unique name and are saved and accepted without asking
				// the user.
				if (oldLayoutName.StartsWith("___"))
				{
					// create a new layout with a new name
					e.LayoutSetting.SetUniqueName(newName);
					e.LayoutSetting.SaveAppSettings();
					e.Result = true; // lets the created layout save the current settings without asking
				}
				else
				{
					// The handler may change the name and sets Result to accept or cancel.
					e.ProposedName = Translator.Translate("Copy of ") + oldLayoutName; ;
					LayoutDetailsEvent(this, e);
				}

				// The order matters: switching CurrentLayout moves the subscriptions, the XML is
				// saved into the new layout, and LoadLayoutSettings then restores that same XML
				// into the grid.
				if (e.Result)
				{
					// Set the xml-layout
					CurrentLayout = e.LayoutSetting;
					// Save the xml-layout
					SaveLayoutToXml(e.LayoutSetting);

					SubmitRcEvent(RcUserActionIDs.CreateNewListLayout, e.LayoutSetting.Name);

					// Inform the world of the new kid
					BelnoRen.Settings.LayoutSetting.LayoutCreated(LayoutData, e.LayoutSetting);

					// Set layout settings of the grid
					LoadLayoutSettings(ActiveGridView);

					// Inheritor hook, called after the grid already shows the new layout.
					NewLayoutCreated(oldLayoutName, e.LayoutSetting);

					// The next SaveLayout on this list saves without a prompt.
					m_NewList = true;

					layoutName = e.LayoutSetting.Name;
				}
			}
			return layoutName;
		}

		// virtual for overrides
		public virtual void NewLayoutCreated(String oldName, LayoutSetting layoutSetting)
		{
		}

		/// <summary>
		/// Locked and already deleted lists are refused with a message; the current user is not
		/// checked here, only in DeleteLayout_Click.
		/// </summary>
		public void DeleteLayout()
		{
			if (LayoutLocked)
				MessageBox.Show(Translator.Translate("This is a locked list. A locked list cannot be deleted."),
					 Translator.Translate("Delete list"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
			{
				if (CurrentLayout.Deleted)
				{
					MessageBox.Show(Translator.Translate("This list has already been deleted."),
					   Translator.Translate("Delete list"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// The broker is fetched through the remoting configuration for each delete.
					IMonitorNodeBroker mnb = RemotingConfigBase.Instance.
						GetBroker<IMonitorNodeBroker, IMonitorNode>();
					// Print/export jobs that use this list have to be deleted first; if the user
					// declines or a deletion fails, the list is kept. A user who agreed to delete
					// the jobs and then the list is not asked again.
					List<string> jobs = mnb.GetPrintExportJobsUsingList(CurrentLayout.Name);
					// Each job name is put on its own indented line of the question.
					string strJobs;
					if (jobs.Count > 0)
					{
						strJobs = string.Empty;
						foreach (string s in jobs)
							strJobs += "\n   " + s;
						if (MessageBox.Show(Translator.Translate("This list is used by the following auto print/export jobs:") +
							strJobs + "\n\n" +
							Translator.Translate("Do you want to delete these print/export jobs") + "\n" +
							Translator.Translate("and then delete the list?"),
							Translator.Translate("Delete list"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
							DialogResult.No)
							return;
						// The list is deleted only after all its jobs are gone; a failure stops
						// the deletion.
						if (!mnb.DeletePrintExportJobsUsingList(CurrentLayout.Name))
						{
							MessageBox.Show(Translator.Translate("One or more print/export jobs could not be deleted."),
								Translator.Translate("Delete list failure"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					string meddelande = Translator.Translate("Are you sure you want to delete list ") +
						"\"{0}\"?";
					// A user who agreed to delete the jobs is not asked again; otherwise the
					// question defaults to No.
					DialogResult dialogRes = jobs.Count > 0 ? DialogResult.Yes : MessageBox.Show(
						string.Format(meddelande, CurrentLayout.Name),
						Translator.Translate("Delete list"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2);
					if (dialogRes == DialogResult.Yes)
					{
						// The name is kept for LayoutDeleted because the layout is gone
						// afterwards.
						string s = CurrentLayout.Name;
						SubmitRcEvent(RcUserActionIDs.DeleteListLayout, CurrentLayout.Name);
						LayoutSetting.DeleteLayout(CurrentLayout.Name, CurrentLayout.Owner);
						// Raises LayoutChangedEvent once more after the deletion.
						SetLayoutSettings();
						// A hosting form is closed; a grid placed in another container calls the
						// LayoutDeleted hook instead.
						Form parentForm = this.Parent as Form;
						if (parentForm != null)
							parentForm.Close();
						else
							LayoutDeleted(s);
					}
				}
			}
		}

		/// <summary>
		/// Inheritor hook that receives the name of the deleted layout.
		/// </summary>
		public virtual void LayoutDeleted(string oldName)
		{ }

		/// <summary>
		/// Save the current layout to an XML-string
		/// </summary>
		/// <param name="layoutSetting"></param>
		protected void SaveLayoutToXml(LayoutSetting layoutSetting)
		{
			// The exception message carries this control's ToString text.
			if (layoutSetting == null)
				throw new ArgumentNullException("layoutSetting", this.ToString());

			// Only XML-backed layouts get the grid bytes; ListCustomized is off while the bytes
			// are written and LayoutFileChanged is called, then reattached once.
			if (layoutSetting.RestoreLayoutFromXml)
			{
				// taken out of if-statement below because the event was fired when opened list, someone didn't want that
				layoutSetting.ListCustomized -= new EventHandler<
				ListCustomizedEventArgs>(ListCustomized);

				// Save the layout to temp-file
                string tempFile = Path.GetTempFileName();
                // The grid writes to a path only, so the bytes go through a temporary file that is
                // deleted after reading.
                ActiveGridView.SaveLayoutToXml(tempFile);

				// Read the file into a byte-array
				layoutSetting.PutLayoutFileContents(File.ReadAllBytes(tempFile));
				File.Delete(tempFile);

				// TableName is the argument given to LayoutFileChanged.
				layoutSetting.LayoutFileChanged(TableName);

				layoutSetting.ListCustomized += new EventHandler<
				ListCustomizedEventArgs>(ListCustomized);
			}

			// When saved, the layout has not changed, image
			if (m_LayoutChanged)
			{
				// The indication and the saved-state button are updated only if a change was
				// pending.
				SetChangedIndication(false);

				if (ChangeVariousPictureButtonEvent != null)
					ChangeVariousPictureButtonEvent(null, new VariousPictureButtonChange(BaseMonitorWpfLibrary.VariousPictureButtonTypes.DiskLayout,true));
			}

			// Cleared after every call, even when nothing was written.
			m_LayoutChanged = false;
		}

		/// <summary>
		/// Eventhandler -Layout changed
		/// </summary>
		void OnLayout(object sender, EventArgs e)
		{
			// Attached and detached only through EndChangeLayout and StartChangeLayout.
			m_LayoutChanged = true;
		}

		/// <summary>
		/// Eventhandler - Any or every layout change from devexpress
		/// </summary>
		void OnAnyLayoutChange(object sender, EventArgs e)
		{
			// Print methods set m_IgnoreEvents, so their appearance changes show no indication.
			if (m_IgnoreEvents)
				return;
			// Turns both caption and marker orange to show unsaved changes.
			SetChangedIndication(true, Color.Orange, true);

			if (ChangeVariousPictureButtonEvent != null)
			    ChangeVariousPictureButtonEvent(sender,
					new VariousPictureButtonChange(BaseMonitorWpfLibrary.VariousPictureButtonTypes.DiskLayout,false));
		}

		/// <summary>
		/// Throws unless overridden; CreateNewLayout and load_Click depend on it.
		/// </summary>
		protected virtual LayoutOwnerDetails LayoutData
		{
			get { throw new NotImplementedException("To use layouts, implement this"); }
		}

		/// <summary>
		/// Eventhandler - Layoutsetting changed
		/// </summary>
		private void Layout_SettingChanged(object sender, EventArgs e)
		{
			// Layout notifications may arrive on another thread; BeginInvoke runs the handler
			// again on the UI thread without waiting.
			if (InvokeRequired)
				BeginInvoke(new EventHandler(Layout_SettingChanged));
			else
				SetLayoutSettings();
		}

		/// <summary>
		/// Eventhandler - List has changed elsewhere
		/// </summary>
		private void ListCustomized(object sender, ListCustomizedEventArgs e)
		{
			// Marshalled to the UI thread with its original arguments, then reloads the stored XML
			// into the active view.
			if (InvokeRequired)
				BeginInvoke(new EventHandler<ListCustomizedEventArgs>(ListCustomized),
					sender, e);
			else
				RestoreLayout(ActiveGridView);
		}

		/// <summary>
		/// System colour changes are not counted as layout edits.
		/// </summary>
		private void OnSystemColorsChanged(object sender, EventArgs e)
		{
			m_LayoutChanged = false;
		}

		bool NightColorActive
		{
			get { return m_NightColorActive; }
			set { m_NightColorActive = value; }
		}

		/// <summary>
		/// Wrapping in Start/EndChangeLayout keeps the colour switch from marking the layout
		/// changed.
		/// </summary>
		public void NightColorScheme(bool active)
		{
			StartChangeLayout();
			NightColorActive = active;
			ApplyNightColorView();
			EndChangeLayout();
		}

		/// <summary>
		/// Reads all colours through the night-aware properties below and switches even and odd row
		/// striping off at night.
		/// </summary>
		private void ApplyNightColorView()
		{
			ActiveGridView.Appearance.Empty.BackColor = RowHeaderBackColor;
			ActiveGridView.Appearance.Empty.ForeColor = GridForeColor;

			ActiveGridView.Appearance.HorzLine.BackColor = LineBackColor;
			ActiveGridView.Appearance.HorzLine.ForeColor = LineForeColor;

			ActiveGridView.Appearance.VertLine.BackColor = LineBackColor;
			ActiveGridView.Appearance.VertLine.ForeColor = LineForeColor;

			ActiveGridView.Appearance.ColumnFilterButtonActive.BackColor = Button3DBackColor;
			ActiveGridView.Appearance.ColumnFilterButtonActive.ForeColor = Button3DForeColor;

			ActiveGridView.Appearance.FocusedRow.BackColor = FocusedRowBackColor;
			ActiveGridView.Appearance.FocusedRow.ForeColor = GridForeColor;

			if (NightColorActive)
			{
				ActiveGridView.OptionsView.EnableAppearanceEvenRow = false;
				ActiveGridView.OptionsView.EnableAppearanceOddRow = false;
			}
			else
			{
				ActiveGridView.OptionsView.EnableAppearanceEvenRow = true;
				ActiveGridView.OptionsView.EnableAppearanceOddRow = true;
			}
		}

		/// <summary>
		/// Each colour property returns a dark variant while night colors are active and the day
		/// colour otherwise.
		/// </summary>
		Color Button3DBackColor
		{
			get
			{
				if (NightColorActive)
					return Color.Black;
				else
					return SystemColors.Control;
			}
		}

		Color Button3DForeColor
		{
			get
			{
				if (NightColorActive)
					return Color.FromArgb(90, 0, 0);
				else
					return Color.Crimson;
			}
		}

		Color FocusedRowBackColor
		{
			get
			{
				if (NightColorActive)
					return Color.FromArgb(90, 0, 0);
				else
					return Color.FromArgb(131, 183, 205);
			}
		}

		Color RowHeaderBackColor
		{
			get
			{
				if (NightColorActive)
					return Color.Black;
				else
					return Color.FromArgb(205, 209, 176);
			}
		}

		/// <summary>
		/// The getter hides the stored colour at night.
		/// </summary>
		protected Color ListColor
		{
			get
			{
				if (NightColorActive)
					return Color.Black;
				else
					return m_ListColor;
			}
			set
			{
				m_ListColor = value;
				// For each Panel among the child controls, the caption colour is reset to
				// m_CaptionColour; the new list colour itself is only stored.
				foreach (System.Windows.Forms.Control CharacteristicsPanel in this.Controls)
				{
					if (CharacteristicsPanel is Panel)
					{
						lblViewCaption.ForeColor = m_CaptionColour;
					}
				}
			}
		}

		/// <summary>
		/// Gets the best contrast color (black or white) for the given color.
		/// </summary>
		/// <param name="oldColor">The old color.</param>
		/// <returns>The best contrast color (black or white).</returns>
		public static Color GetBestContrastBlackOrWhite(Color oldColor)
		{
			// Luminance is the sum of the highest and lowest channel divided by 510, e.g. (255,
			// 255, 0) gives 255 / 510 = 0.5 so white, and (200, 200, 200) gives 400 / 510, about
			// 0.78, so black.
			HLSRGB hlsColor = new HLSRGB(oldColor.R, oldColor.G, oldColor.B);

			if (hlsColor.Luminance <= 0.6)
				return Color.White;

			return Color.Black;
		}
		/// <summary>
		/// Gets the complementary color for the given color.
		/// </summary>
		/// <param name="oldColor">Original color.</param>
		/// <returns>Complementary color to the original.</returns>
		public static Color GetComplementaryColor(Color oldColor)
		{
			// Setting Hue recomputes the RGB part. Red (255, 0, 0) has hue 360, luminance 0.5 and
			// saturation 1; hue 540 gives channel hues 660, 540 and 420, wrapped to 300, 180 and
			// 60, yielding (0, 255, 255).
			HLSRGB hlsColor = new HLSRGB(oldColor.R, oldColor.G, oldColor.B);
			float hue = hlsColor.Hue;
			hlsColor.Hue = hue + 180;
			return Color.FromArgb(hlsColor.Red, hlsColor.Green, hlsColor.Blue);
		}

		/// <summary>
		/// A set of default list colors
		/// </summary>
		/// <returns>A color to use on the list</returns>
		protected static Color DefaultListColor(DataTable dataTable)
		{
			// The "ListColor" extended property is parsed as an invariant integer; a missing value
			// makes int.Parse throw.
			if (dataTable == null)
				throw new ArgumentNullException("dataTable", "DefaultListColor");

			int listColor = int.Parse(dataTable.ExtendedProperties["ListColor"] as string,
				System.Globalization.CultureInfo.InvariantCulture);
			// Only codes 14 to 16 pick a colour; every other code gives white.
			switch (listColor)
			{
				// A couple of light colored colours
				case 14:
					return Color.FromArgb(102, 166, 194); // Sky blue
				case 15:
					return Color.FromArgb(121, 174, 120); // Pastel green
				case 16:
					return Color.FromArgb(223, 194, 102); // Pastel orange

				default:
					return Color.White;
			}
		}

		/// <summary>
		/// The GridForeColour
		/// </summary>
		Color GridForeColor
		{
			get
			{
				if (NightColorActive)
					return Color.FromArgb(90, 0, 0);
				else
					return SystemColors.WindowText;
			}
		}

		/// <summary>
		/// The Grid Cell horizontal and vertical line foreground colour
		/// </summary>
		Color LineForeColor
		{
			get
			{
				if (NightColorActive)
					return Color.Black;
				else
					return SystemColors.ControlDark;
			}
		}

		/// <summary>
		/// The Grid Cell horizontal and vertical line background colour
		/// </summary>
		Color LineBackColor
		{
			get
			{
				if (NightColorActive)
					return Color.FromArgb(47, 0, 0);
				else
					return Color.White;
			}
		}

		/// <summary>
		/// Translates backgroundtexts to the selected language, but won't do any headers/command bars!
		/// </summary>
		public void LanguageChanged()
		{
			// Only background texts and column captions are translated; headers and command bars
			// are not.
			ResourceUtilities.ResourceChanged(this, null);

			foreach (GridColumn column in ActiveGridView.Columns)
			{
				column.Caption = ShortDescription(column.FieldName);
				// The display text keeps the filter after its first ']' under the new caption,
				// e.g. "[Temp] > 5" with caption "Temperatur" shows as "[Temperatur] > 5".
				string filterText = column.FilterInfo.FilterString;
				if (filterText.Length > 0)
				{
					string displayText = string.Format(CultureInfo.CurrentCulture, "[{0}]{1}",
						column.Caption, filterText.Substring(filterText.IndexOf(']') + 1));
					column.FilterInfo = new ColumnFilterInfo(filterText, displayText);
				}
			}
		}

		/// <summary>
		/// Access to CellEditing
		/// </summary>
		protected bool Editable
		{
			// These wrappers act on whichever view is main when they are used.
			get { return ActiveGridView.OptionsBehavior.Editable; }
			set { ActiveGridView.OptionsBehavior.Editable = value; }
		}

		/// <summary>
		/// Access to Navigator bar
		/// </summary>
		bool UseEmbeddedNavigator
		{
			get { return ActiveGridControl.UseEmbeddedNavigator; }
			set { ActiveGridControl.UseEmbeddedNavigator = value; }
		}

		/// <summary>
		///  Column width adjustment
		/// </summary>
		bool ColumnAutoWidth
		{
			get { return ActiveGridView.OptionsView.ColumnAutoWidth; }
			set { ActiveGridView.OptionsView.ColumnAutoWidth = value; }
		}

		/// <summary>
		/// Access to MultipleSelection
		/// </summary>
		protected bool MultipleSelection
		{
			get { return ActiveGridView.OptionsSelection.MultiSelect; }
			set { ActiveGridView.OptionsSelection.MultiSelect = value; }
		}

		/// <summary>
		/// Shows the first Row header column 
		/// </summary>
		protected bool ShowRowHeader
		{
			get { return ActiveGridView.OptionsView.ShowIndicator; }
			set { ActiveGridView.OptionsView.ShowIndicator = value; }
		}

		protected GridControl ActiveGridControl
		{
			get { return m_gridControl; }
		}
		protected GridView ActiveGridView
		{
			// Null when the main view is not a GridView; BandedGridView derives from GridView, so
			// both designer views qualify.
			get { return (ActiveGridControl == null) ? null : ActiveGridControl.MainView as GridView; }
		}

		// indicates that we should include
		// RowPattern if defined in layoutsetting
		protected bool UseRowPattern
		{
			// Stored only; LoadLayoutSettings here does not read it.
			get { return m_UseRowPattern; }
			set { m_UseRowPattern = value; }
		}

		protected string TableName
		{
			get { return m_TableName; }
			set { m_TableName = value; }
		}

		/// <summary>
		/// Access to DataSource
		/// </summary>
		public object DataSource
		{
			// Binds to the grid control, so both views share the same data.
			get { return ActiveGridControl.DataSource; }
			set { ActiveGridControl.DataSource = value; }
		}

		#endregion

		#region Searchable Members
		/// <summary>
		/// The search runs on the UI thread through a blocking Invoke; the text and result pass
		/// through fields.
		/// </summary>
		public bool FindNext(string text)
		{
			textToSearchFor = text;
			this.Invoke(new EventHandler(FindNextInternal));
			return this.searchResult;
		}

		public bool FindPrevious(string text)
		{
			// Backward search is not supported and reports no match.
			return false;
		}

		String textToSearchFor;
		bool searchResult;
		/// <summary>
		/// Search starts at the focused row (row 0 for handles below 1) and the column after the
		/// focused one, then wraps through all rows. E.g. with three rows and focus on row 1,
		/// column 2: row 1 from column 3, rows 2 and 0, then row 1 again from column 0.
		/// </summary>
		void FindNextInternal(object sender, EventArgs e)
		{
			searchResult = false;
			if (this.ActiveGridView.RowCount > 0)
			{
				int startRow = 0;
				if (this.ActiveGridView.FocusedRowHandle > 0) // Static
					startRow = this.ActiveGridView.FocusedRowHandle;
				int startIndex = startRow;
				int startCol = 0;  // No column, start from column 0
				if (this.ActiveGridView.FocusedColumn != null)
					startCol = this.ActiveGridView.FocusedColumn.AbsoluteIndex + 1; // Continue from last column

				GridColumn col;
				do
				{
					col = SearchColumns(startIndex, startCol, textToSearchFor);
					if (col != null)
					{
						this.ActiveGridView.FocusedRowHandle = startIndex;
						this.ActiveGridView.FocusedColumn = col;
						// Only a match found inside the loop selects its row.
						this.ActiveGridView.SelectRow(startIndex);
						searchResult = true;
						return;
					}
					else
					{
						startIndex++;
						if (startIndex >= this.ActiveGridView.RowCount)
							startIndex = 0;
					}
					// Every row after the first is searched from its first column.
					startCol = 0;
				}
				while (startIndex != startRow);

				// If not found, continue from beginning
				col = SearchColumns(startIndex, 0, textToSearchFor);
				if (col == null)
				{
					searchResult = false;
				}
				else
				{
					searchResult = true;
					this.ActiveGridView.FocusedRowHandle = startIndex;
					this.ActiveGridView.FocusedColumn = col;
				}
			}
		}

		/// <summary>
		/// Matching is case-insensitive through invariant upper case and returns the first column
		/// at or after startPos whose display text contains the text; empty text matches the first
		/// column searched.
		/// </summary>
		GridColumn SearchColumns(int rowIndex, int startPos, string text)
		{
			GridColumn result = null;
			for (int i = startPos; i < this.ActiveGridView.Columns.Count; i++)
			{
				string inerText = ActiveGridView.GetRowCellDisplayText(rowIndex, ActiveGridView.Columns[i]).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				if (inerText.IndexOf(text.ToUpper(System.Globalization.CultureInfo.InvariantCulture)) != -1)
				{
					result = ActiveGridView.Columns[i];
					break;
				}
			}

			return result;
		}
		#endregion

		#region CustomDrawIndicator
		/// <summary>
		/// Stores the flash colour and repaints the indicator of every visible row and of the rows
		/// of each row's first detail view, one level deep.
		/// </summary>
		private void BaseMonitor_AlarmFlashEvent(object sender, BelnoRen.Views.AlarmFlashEventArgs e)
		{
			if (ActiveGridView == null)
				return;

			m_AlarmForeColor = e.FlashColor;

			// Iterate through all grid rows and repaint (go recursivly through detailviews)
			int viewRowHandle = 0;
			int ind = ActiveGridView.GetVisibleRowHandle(viewRowHandle);
			while (ind != GridControl.InvalidRowHandle)
			{
				ActiveGridView.InvalidateRowIndicator(ind);
				// recursivly repaint details
				BaseView grid = ActiveGridView.GetDetailView(ind, 0);
				if (grid != null)
				{
					GridView gV = grid as GridView;
					int detailViewHandle = 0;
					int detailGridVies = gV.GetVisibleRowHandle(detailViewHandle);
					while (detailGridVies != GridControl.InvalidRowHandle)
					{
						gV.InvalidateRowIndicator(detailGridVies);
						detailViewHandle++;
						detailGridVies = gV.GetVisibleRowHandle(detailViewHandle);
					}
				}
				viewRowHandle++;
				ind = ActiveGridView.GetVisibleRowHandle(viewRowHandle);
			}

			// Inheritors get a hook on every flash tick.
			ExtraTimebasedAction();
		}

		protected virtual void ExtraTimebasedAction()
		{}

		public virtual void ResetSortingAndFiltering()
		{
		}

		/// <summary>
		/// Finds the correct picture to paint in the CustomDrawIndicator event handler.
		/// </summary>
		/// <param name="gridView">The grid (or detail) holding the rowhandle</param>
		/// <param name="rowHandle">The rowhandle</param>
		/// <returns>The ContainerProblemDisplayState</returns>
		/// <remarks>The method will go recursively through all the rows in a group row</remarks>
		FlashStyle GetDisplayStyle(GridView gridView, int rowHandle)
		{
			// A group row takes its worst child: Flash wins at once and ends the scan, Steady is
			// kept otherwise. E.g. children None, Steady, None give Steady; None, Steady, Flash
			// give Flash. Non-group rows with a negative handle stay None.
			FlashStyle displayStyle = FlashStyle.None;
			if (gridView.IsGroupRow(rowHandle))
			{
				// Act recursively if in a group row to see if any containers inside have a problem
				for (int index = 0; index < gridView.GetChildRowCount(rowHandle); ++index)
				{
					int row = gridView.GetChildRowHandle(rowHandle, index);
					switch (this.GetDisplayStyle(gridView, row))
					{
						case FlashStyle.None:
							// display none, DO NOT change displayState, continue investigating
							break;
						case FlashStyle.Steady:
							displayStyle = FlashStyle.Steady;
							break;
						case FlashStyle.Flash:
							displayStyle = FlashStyle.Flash;
							break;
					}
					if (displayStyle == FlashStyle.Flash)
					{
						// if found however, we don't have to investigate any further rows.
						break;
					}
				}
			}
			else
			{
				// not in group row, see if there is a diod to present
				if (rowHandle >= 0)
					displayStyle = this.GetRowDisplayStyle(gridView, rowHandle);
			}
			return displayStyle;
		}

		// inheritors should override this
		protected virtual FlashStyle GetRowDisplayStyle(DevExpress.XtraGrid.Views.Base.ColumnView gridView,
			int rowHandle)
		{
			// Inheritors decide the diode of each data row; the base throws.
			throw new NotImplementedException("You should override this");
		}

		/// <summary>
		/// Method for painting rowindicator with traffic light graphic
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
		{
			// The standard indicator is drawn first and the diode placed centred on it; e.g.
			// bounds 20x18 and a 12x12 image give offsets 4 and 3.
			if (this.DesignMode)
				return;

			try
			{
				#region try start
				GridView View = sender as GridView;

				e.Painter.DrawObject(e.Info);
				#region draw
				if (e.Info.IsRowIndicator == true)
				{
					System.Drawing.Bitmap i = null;

					switch (this.GetDisplayStyle(View, e.RowHandle))
					{
						case FlashStyle.Steady:
							i = GraphicResources.AlarmDiodeRed(this.NightColorActive);
							break;
						case FlashStyle.Flash:
							// Color equality also compares known-colour identity, so only the
							// Color.Red value itself selects the red diode here.
							if (m_AlarmForeColor == Color.Red)
								i = GraphicResources.AlarmDiodeRed(this.NightColorActive);
							else
								i = GraphicResources.AlarmDiodeYellow(this.NightColorActive);
							break;
						case FlashStyle.None:
							break;
					}

					if (i != null)
					{
						// Adjust startx and starty to center image
						int startX;
						if (e.Info.Bounds.Width > i.Size.Width)
							startX = (e.Info.Bounds.Width - i.Size.Width) / 2;
						else
							startX = 0;
						int startY;
						if (e.Info.Bounds.Height > i.Size.Height)
							startY = (e.Info.Bounds.Height - i.Size.Height) / 2;
						else
							startY = 0;
						Point location = new Point(e.Info.Bounds.Location.X + startX,
							e.Info.Bounds.Location.Y + startY);
						e.Info.Graphics.DrawImageUnscaled(i,
							new Rectangle(location, i.Size));
					}

					// Only row indicators are marked handled; other indicator parts keep default
					// drawing.
					e.Handled = true;
				}
				#endregion

				#endregion
			}

			catch (NullReferenceException)
			{
			}
		}
		#endregion

		#region Popup Menu

		/// <summary>
		/// Gets the context menu of the grid. Accessible so we can override 
		/// in all inherited gridclasses.
		/// </summary>
		/// <returns></returns>
		protected virtual PopupMenu GetContextMenuMenu()
		{
			// Inheritors can return their own menu; OnShowGridMenu shows whatever this returns.
			return ContextMenu;
		}

		/// <summary>
		/// Holds the grid's current HitInfo
		/// </summary>
		protected GridHitInfo CurrentHitInfo
		{
			get { return m_CurrentHitInfo; }
			set { m_CurrentHitInfo = value; }
		}

		/// <summary>
		/// Method for putting up own grid popup gridContextMenu
		/// </summary>
		/// <remarks>
		/// Display, enable or disable the menu and menuitems according to the needs</remarks>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnShowGridMenu(object sender, DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs e)
		{
			// Storing the hit info lets the menu handlers act on the clicked column; setting
			// e.Menu to null suppresses the built-in menu.
			CurrentHitInfo = ActiveGridView.CalcHitInfo(e.Point);
			e.Menu = null;

			GetContextMenuMenu().ShowPopup(Control.MousePosition);
		}

		/// <summary>
		/// The layout is looked up by the caption of the clicked menu item.
		/// </summary>
		protected void load_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// layoutsettings will throw exception if layout is not there
			CurrentLayout = LayoutSetting.GetLayout(e.Item.Caption, LayoutData);
			LoadLayoutSettings(ActiveGridView);
		}

		/// <summary>
		/// Grouping is cleared first so the clicked column is the only group, at level 0.
		/// </summary>
		private void GroupByColumn_Click(object sender, EventArgs e)
		{
			GridColumn column = CurrentHitInfo.Column;
			if (column != null)
			{
				ActiveGridView.ClearGrouping();
				column.GroupIndex = 0;
			}
		}

		protected void AddRemoveColumns_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ActiveGridView.ColumnsCustomization();
		}

		private void BestFitAll_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ActiveGridView.BestFitColumns();
		}

		/// <summary>
		/// All three column handlers read CurrentHitInfo, so they work only after the menu recorded
		/// a hit.
		/// </summary>
		protected void BestFitColumn_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GridColumn column = CurrentHitInfo.Column;
			if (column != null)
				column.BestFit();
		}

		private void ClearFilterColumn_Click(object sender, EventArgs e)
		{
			GridColumn column = CurrentHitInfo.Column;
			if (column != null)
				column.ClearFilter();
		}

		/// <summary>
		/// Clears the filter of every column in the active view.
		/// </summary>
		protected void ClearFilter_Click(object sender, EventArgs e)
		{
			foreach (GridColumn column in ActiveGridView.Columns)
				column.ClearFilter();
		}

		protected void CreateNewLayout_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Creation runs only if the current user may create list layouts.
			if (UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.CreateNewListLayout, this))
				CreateNewLayout();
		}

		private void ClearGrouping_Click(object sender, EventArgs e)
		{
			ActiveGridView.ClearGrouping();
		}

		protected void SaveLayout_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.SaveListLayout, this))
			{
				// Forced, so no save prompt appears.
				SaveLayout(true);
			}
		}

		protected void DeleteLayout_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.DeleteListLayout, this))
				DeleteLayout();
		}
		#endregion

		#region Various methods

		/// <summary>
		/// Logs a user action with the layout name, Description and current user name through the
		/// event log broker.
		/// </summary>
		private void SubmitRcEvent(RcUserActionIDs actID, string layoutName)
		{
			IRcEventLogBroker rcEventLogBroker =
				Valreren.Remoting.Configuration.RemotingConfigBase.
					Instance.GetBroker<IRcEventLogBroker, IRcEventLog>();
			Valreren.Domain.TechnicalServices.RcEventLog.RcGeneralEvent ev =
				new Valreren.Domain.TechnicalServices.RcEventLog.RcGeneralEvent(
				actID, layoutName, "", "", Guid.Empty, Description, "",
				ValrerenForm.CurrentUser.Name);
			rcEventLogBroker.RcSubmitEvent(ev);
		}

		/// <summary>
		/// The wait cursor is shown while exporting and the previous cursor restored afterwards.
		/// </summary>
		private void ExportTo(DevExpress.XtraExport.IExportProvider provider)
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// This is a simple way to use a Link, without intializing a PrintingSystem and adding the link to it
			// The link created will use a default constructed DevExpress.XtraPrinting.PrintingSystem instance
			DevExpress.XtraGrid.Export.BaseExportLink link = this.ActiveGridView.CreateExportLink(provider);
			(link as DevExpress.XtraGrid.Export.GridViewExportLink).ExpandAll = false;
			link.Progress += new DevExpress.XtraGrid.Export.ProgressEventHandler(
				Export_Progress);
			link.ExportTo(true);
			Cursor.Current = cursor;
		}

		/// <summary>
		/// Files go to the local user data path, named after the layout with brackets replaced,
		/// e.g. "Reefers (A)" becomes "Reefers _A_.htm".
		/// </summary>
		public void ExportData(string mailRecipient, FileExtension extension)
		{
			DevExpress.XtraExport.IExportProvider provider;
			string fileName;

			// Get layout and replace '(' and ')', since can cause filenames with spaces and mail to have problem
			string layout = CurrentLayout.Name.Replace('(', '_');
			layout = layout.Replace(')', '_');

			switch (extension)
			{
				case FileExtension.Html:
					fileName = Application.LocalUserAppDataPath + "\\" + layout + ".htm";
					provider = new DevExpress.XtraExport.ExportHtmlProvider(fileName);
					break;
				case FileExtension.Txt:
					fileName = Application.LocalUserAppDataPath + "\\" + layout + ".txt";
					provider = new DevExpress.XtraExport.ExportTxtProvider(fileName);
					break;
				case FileExtension.Xls:
					fileName = Application.LocalUserAppDataPath + "\\" + layout + ".xls";
					provider = new DevExpress.XtraExport.ExportXlsProvider(fileName);
					break;
				case FileExtension.Xml:
					fileName = Application.LocalUserAppDataPath + "\\" + layout + ".xml";
					provider = new DevExpress.XtraExport.ExportXmlProvider(fileName);
					break;
				default:
					// Right-to-left controls show the error box right aligned with RTL reading.
					MessageBoxOptions options = 0;
					if (RightToLeft == RightToLeft.Yes)
						options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;

					MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Unexpected extension!"), Description,
						MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, options);
					return;
			}
			ExportTo(provider);
			string[] attachments;
			string msg = "Exported data from VALREREN" + "\r\n";
			if (extension == FileExtension.Xml)
			{
				attachments = new string[2] { fileName, Application.LocalUserAppDataPath + "\\" + layout + ".xsl" };
				msg += "Save 'xml' and 'xsl' files in a local directory to view xml file with correct stylesheet" + "\r\n";
			}
			else
				attachments = new string[1] { fileName };
		}

		/// <summary>
		/// Progress handler for bigger exports
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Export_Progress(object sender, DevExpress.XtraGrid.Export.ProgressEventArgs e)
		{
			if (e.Phase == DevExpress.XtraGrid.Export.ExportPhase.Begin)
			{
			}
		}

		/// <summary>
		/// Method for putting up own columncustomization window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnShowCustomizationForm(object sender, EventArgs e)
		{
			// Only the title of the customization form is changed.
			ActiveGridView.CustomizationForm.Text = Translator.Translate("&Add Remove Columns");
		}

		/// <summary>
		/// Method for putting up own tooltips
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Tooltips are shown only over column headers; every other spot sets Info to null.
			if (e.SelectedControl != this.ActiveGridControl) return;

			ToolTipControlInfo info = null;

			GridView view = this.ActiveGridControl.GetViewAt(e.ControlMousePosition) as GridView;
			if (view == null) return;

			GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
			if (hitInfo.HitTest == GridHitTest.Column)
			{
				// The object combines hit test and column, so moving to another header shows a new
				// tooltip.
				object tooltipObject = hitInfo.HitTest.ToString() + hitInfo.Column.ToString();
				string tooltipText = LongDescription(hitInfo.Column.FieldName);

				info = new ToolTipControlInfo(tooltipObject, tooltipText);
			}

			e.Info = info;
		}

		/// <summary>
		/// Hide selection when lost focus, if control still focused.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void m_gridView_LostFocus(object sender, EventArgs e)
		{
			// Selection is cleared only while the grid control itself still reports focus.
			GridView view = sender as GridView;
			if (view != null && m_gridControl.Focused)
				view.ClearSelection();
		}

		/// <summary>
		/// Uses the datapoint's ToString as column name and defaults to one decimal.
		/// </summary>
		protected void AddDatapointColumn(ContainerDataPoint datapoint,
			DevExpress.Data.UnboundColumnType datapointType, 
			GridBand band,
			byte noOfDecimals = 1)
		{
			AddDatapointColumn(datapoint.ToString(), datapoint, datapointType,
				band, noOfDecimals);
		}

		protected void AddDatapointColumn(string columnName,
			ContainerDataPoint datapoint,
			DevExpress.Data.UnboundColumnType datapointType,
			GridBand band, byte noOfDecimals)
		{
			GridColumn gc = this.AddDatapointColumn(columnName,
				datapoint, datapointType, noOfDecimals);
			if (gc == null)
				return;
			// The column is cast to BandedGridColumn, so this overload needs the banded view to be
			// active; the header takes the band's colour.
			band.Columns.Add(gc as BandedGridColumn);
			gc.AppearanceHeader.BackColor = band.AppearanceHeader.BackColor;
		}

		protected GridColumn AddDatapointColumn(string columnName,
			ContainerDataPoint datapoint,
			DevExpress.Data.UnboundColumnType datapointType, byte noOfDecimals)
		{
			// An existing column with this name makes the method return null, and the banded
			// overload then adds nothing to the band.
			if (ActiveGridView.Columns[columnName] == null)
			{
				// Custom sort mode makes CustomColumnSort_HandleDatapoints decide row order.
				GridColumn gc = ActiveGridView.Columns.AddField(columnName);
				gc.UnboundType = datapointType;
				gc.OptionsColumn.AllowEdit = false;
				gc.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
				if (datapointType == DevExpress.Data.UnboundColumnType.Decimal)
				{
					gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					// Decimals pick the pattern, e.g. 2 gives "##0.00" so 3.14159 shows as 3.14;
					// six or more decimals all use six places.
					string theFormatStr = "##0";
					switch (noOfDecimals)
					{
						case 0:
							break;
						case 1:
							theFormatStr += ".0";
							break;
						case 2:
							theFormatStr += ".00";
							break;
						case 3:
							theFormatStr += ".000";
							break;
						case 4:
							theFormatStr += ".0000";
							break;
						case 5:
							theFormatStr += ".00000";
							break;
						default:
							theFormatStr += ".000000";
							break;
					}
					gc.DisplayFormat.FormatString = theFormatStr;
				}
				else if (datapointType == DevExpress.Data.UnboundColumnType.DateTime)
				{
					gc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
				}
				// Registering the column here is what makes the HandleDatapoints methods serve it.
				m_datapointColumns.Add(gc.Name, datapoint);
				gc.Visible = true;
				return gc;
			}
			else
				return null;
		}

		/// <summary>
		/// Generic value handler for CustomUnboundColumnData
		/// </summary>
		/// <param name="e"></param>
		/// <returns>True if handled</returns>
		protected bool CustomUnboundColumnData_HandleDatapoints(DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
		{
			// Is this an acess to a datapoint?
			if (!e.IsGetData || !m_datapointColumns.ContainsKey(e.Column.Name))
				return false;

			// Values are fetched by list source index, which is independent of sorting and
			// filtering.
			IReeferContainer c = GetIReeferContainerBySourceHandle(e.ListSourceRowIndex);
			if (c == null)
				return false;

			IDataPoint dp = c.GetDataPoint(m_datapointColumns[e.Column.Name]);

			if (dp == null)
				return false;

			// Ok and obsolete values are shown and Unknown returns false; any other state returns
			// true without setting a value.
			switch (dp.State)
			{
				case ErrorState.ValueObsolete:
				case ErrorState.Ok:
					// The controller type and DateTime values are shown as the datapoint's string
					// form; blank values return false.
					if (dp.Key == ContainerDataPoint.Generic_General_ControllerType)
						e.Value = dp.ValueString;
					else
					{
						object result = dp.ObjectValue;
						if (result == null || result.ToString().Trim().Equals(string.Empty))
							return false;
						if (result is DateTime)
							e.Value = dp.ValueString;
						else
							e.Value = result;
					}
					break;
				case ErrorState.Unknown:
					return false;
			}
			return true;
		}
		/// <summary>
		/// Generci Sort handler for CustomUnboundColumnData
		/// </summary>
		/// <param name="e"></param>
		/// <returns>True if handled</returns>
		protected bool CustomColumnSort_HandleDatapoints(DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
		{
			// Rows without a value (null or Unknown) sort before rows with one and are equal to
			// each other; e.g. a empty and b 5 gives -1. Values that are not IComparable are
			// logged and treated as equal.
			if (!m_datapointColumns.ContainsKey(e.Column.Name))
				return false;

			e.Handled = true;

			int c;
			object a = GetDatapointValue(e.ListSourceRowIndex1, m_datapointColumns[e.Column.Name]);
			object b = GetDatapointValue(e.ListSourceRowIndex2, m_datapointColumns[e.Column.Name]);

			ErrorState a_state = GetDatapointErrorState(e.ListSourceRowIndex1, m_datapointColumns[e.Column.Name]);
			ErrorState b_state = GetDatapointErrorState(e.ListSourceRowIndex2, m_datapointColumns[e.Column.Name]);
			
			string a_id = GetIReeferContainerBySourceHandle(e.ListSourceRowIndex1).ContainerID;
			string b_id = GetIReeferContainerBySourceHandle(e.ListSourceRowIndex2).ContainerID;

			bool a_hasValue = a != null && a_state != ErrorState.Unknown;
			bool b_hasValue = b != null && b_state != ErrorState.Unknown;

			if (!a_hasValue)
				c = b_hasValue ? -1 : 0;
			else if (!b_hasValue)
				c = a_hasValue ? 1 : 0;
			else
			{
				if (!(a is IComparable) || (b as IComparable) == null)
				{
					Valreren.Framework.Utilities.TextLog.WriteErrorLog("CustomColumnSort_HandleDatapoints: Trying to compare types " +
						a.GetType().Name + ", which does not support icomparable");
					c = 0;
				}
				else
					c = (a as IComparable).CompareTo(b);// If column isn't empty 
			}

			e.Result = c;
			return e.Handled;
		}

		/// <summary>
		/// The vertical gradient is set for every cell, even outside datapoint columns.
		/// </summary>
		protected virtual bool RowCellStyle_HandleDatapoints(DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			e.Appearance.GradientMode = LinearGradientMode.Vertical;

			if (!m_datapointColumns.ContainsKey(e.Column.Name))
				return false;

			IReeferContainer c = GetIReeferContainer(e.RowHandle);
			if (c == null)
				return false;

			IDataPoint dp = c.GetDataPoint(m_datapointColumns[e.Column.Name]);

			if (dp == null)
			{
				return false;
			}

			// paint cell
			if (dp.Obsoletable)
			{
				// Only obsoletable datapoints are coloured: extra plug containers turn black, OK
				// values green and obsolete values orange.
				if (c.IsOnExtraPlug)
				{
					e.Appearance.BackColor = cellColor_valueLicenseLimited;
					e.Appearance.BackColor2 = cellColor_valueLicenseLimited;
					e.Appearance.ForeColor = cellColor_valueLicenseLimited;
				}
				else
				{
					switch (dp.State)
					{
						case ErrorState.Ok:
							e.Appearance.BackColor = cellColor_valueOK1;
							e.Appearance.BackColor2 = cellColor_valueOK;
							break;
						case ErrorState.ValueObsolete:
							e.Appearance.BackColor = cellColor_valueObsolete1;
							e.Appearance.BackColor2 = cellColor_valueObsolete;
							break;
						case ErrorState.Unknown:
						default:
							break;
					}
				}
			}

			// paint font
			if (m_normalFont == null)
			{
				// Fonts are cached from the first cell and reused, so every cell shares these two
				// fonts.
				m_normalFont = e.Appearance.Font;
				m_boldFont = new Font(e.Appearance.Font, FontStyle.Bold);
			}

			if (milliseconds == -1)
			{
				// The setting is milliseconds; times 10,000 gives ticks of 100 ns, e.g. 5000
				// becomes 50,000,000 ticks, 5 seconds. A missing setting makes int.Parse throw.
				milliseconds = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["NewlyUpdatedTimeout"]);
				NewlyUpdatedTimeout = new TimeSpan(milliseconds * 1000 * 10);
			}

			// Values updated within the timeout are bold, older ones normal.
			if (ValrerenTimeHandling.ValrerenTime.UtcNow - dp.LastUpdate.UTC < NewlyUpdatedTimeout)
                e.Appearance.Font = m_boldFont;
			else
                e.Appearance.Font = m_normalFont;

			return true;
		}

		/// <summary>
		/// Mark the layout as new so that no prompt for saving appears if forced saving
		/// </summary>
		public void MarkAsNew()
		{
			// The next SaveLayout saves without a prompt.
			m_NewList = true;
		}
		#endregion

		/// <summary>
		/// Returns a corresponding IReeferContainer. MUST be overridden to use the 
		/// methods using the dictionary.
		/// </summary>
		/// <param name="rowhandle">The key in the referencing dictionary</param>
		/// <returns>A IReeferContainer</returns>
		protected virtual IReeferContainer GetIReeferContainer(int rowhandle)
		{
			// Takes a view row handle; used by cell styling.
			throw new NotImplementedException("Inheritors must override");
		}

		/// <summary>
		/// Returns a corresponding IReeferContainer. MUST be overridden to use the 
		/// methods using the dictionary.
		/// </summary>
		/// <param name="rowhandle">The key in the referencing dictionary</param>
		/// <returns>A IReeferContainer</returns>
		protected virtual IReeferContainer GetIReeferContainerBySourceHandle(int rowhandle)
		{
			// Takes a list source index; used by unbound data and sorting.
			throw new NotImplementedException("Inheritors must override");
		}

		/// <summary>
		/// Helper to find a value in an IReeferContainer, using its datapoint key.
		/// </summary>
		/// <param name="sourcehandle">The key in the referencing dictionary</param>
		/// <param name="dp">The datapoint key</param>
		/// <returns>The value</returns>
        private object GetDatapointValue(int sourcehandle, ContainerDataPoint dp)
		{
			// Missing container or datapoint gives null, which sorting treats as no value.
			IReeferContainer reefer = GetIReeferContainerBySourceHandle(sourcehandle);
			if (reefer == null)
				return null;

			IDataPoint d = reefer.GetDataPoint(dp);

			if (d == null)
				return null;
			else
				return d.ObjectValue;
		}

		/// <summary>
		/// Helper to find the last memorized ErrorState in an IReeferContainer, using its datapoint key.
		/// </summary>
		/// <param name="sourcehandle">The key in the referencing dictionary</param>
		/// <param name="dp">The datapoint key</param>
		/// <returns>The ErrorState</returns>
		private ErrorState GetDatapointErrorState(int sourcehandle, ContainerDataPoint dp)
		{
			// Missing container or datapoint counts as Unknown.
			IReeferContainer reefer = GetIReeferContainerBySourceHandle(sourcehandle);

			if (reefer == null)
				return ErrorState.Unknown;

			IDataPoint d = reefer.GetDataPoint(dp);

			if (d == null)
				return ErrorState.Unknown;
			else
				return d.State;
		}

		/// <summary>
		/// New setting for gridviewclasses
		/// </summary>
		/// <param name="theTitle"></param>
		public void PrintViaPreview(string theTitle, bool landscape)
		{
			// The changed flag is saved and events ignored so printing leaves the layout state as
			// it was.
			bool oldIndication = m_LayoutChanged;
            m_IgnoreEvents = true;
			WaitForm.Show(Translator.Translate("Preparing print preview..."), false);
			System.Threading.Thread.Sleep(500); // Wait so that the user can see the waitform

			// These print options are set on the plain view whichever view is active.
			m_gridView.OptionsPrint.PrintDetails = true;
			m_gridView.OptionsPrint.ExpandAllDetails = false;

			if(theTitle.Equals(string.Empty))
				theTitle = lblViewCaption.Text;

			// Set printing colors
			m_bandedGridView.AppearancePrint.BandPanel.BackColor = Color.FromArgb(111, 155, 247);
			m_bandedGridView.AppearancePrint.HeaderPanel.BackColor = m_bandedGridView.AppearancePrint.BandPanel.BackColor;

			m_gridView.AppearancePrint.HeaderPanel.BackColor = m_bandedGridView.AppearancePrint.BandPanel.BackColor;
			GridView nonPrintingView = null;
			Color tempBackColorViewHeader = Color.Black;
			Color tempBackColorEvenRow = Color.Black;
			Color tempBackColorOddRow = Color.Black;

			// Each other GridView is recoloured for printing; with the two designer views this is
			// the banded view, and its colours are restored afterwards.
			foreach (Object o in m_gridControl.ViewCollection)
			{
				if (o is GridView && !o.Equals(m_gridView))
				{
					GridView nonPrint = o as GridView;
					nonPrintingView = nonPrint;
					tempBackColorViewHeader = nonPrint.Appearance.HeaderPanel.BackColor;
					tempBackColorEvenRow = nonPrint.Appearance.EvenRow.BackColor;
					tempBackColorOddRow = nonPrint.Appearance.OddRow.BackColor;
					nonPrint.Appearance.HeaderPanel.BackColor = Color.FromArgb(172, 198, 251);
					nonPrint.Appearance.EvenRow.BackColor = Color.WhiteSmoke;
					nonPrint.Appearance.OddRow.BackColor = Color.White;
				}
			}

			bool? fixedColumnwidthValue = null;
			Dictionary<GridColumn, int> gcWidthStore = new Dictionary<GridColumn, int>();
			// Every column width is stored before best fit changes it.
			foreach (GridColumn gc in ActiveGridView.Columns)
			{
				gcWidthStore[gc] = gc.Width;
				if (FixedColumnWidthInPrint(gc))
				{
					fixedColumnwidthValue = gc.OptionsColumn.FixedWidth;
					gc.OptionsColumn.FixedWidth = true;
				}
			}

			// Best fit measures at most 30 rows.
			ActiveGridView.BestFitMaxRowCount = 30;
			ActiveGridView.BestFitColumns();

			// Create link
			DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink();
			link.Component = this.m_gridControl;
			link.CreateDocument(true);

			// Create a page maker (own class)
			HeaderAndFooterPrinter printer = new HeaderAndFooterPrinter(link, theTitle,
				landscape, BelnoRen.Views.BaseMonitor.Instance.DateTimeNowAsStandardLong);
			// Disposing the printer ends the preview call.
			using (printer)
			{
				// Show print preview
				printer.OpenPrintPreview(this.Parent, false);
			}
			// Restore printing colors
			if (nonPrintingView != null)
			{
				nonPrintingView.Appearance.HeaderPanel.BackColor = tempBackColorViewHeader;
				nonPrintingView.Appearance.EvenRow.BackColor = tempBackColorEvenRow;
				nonPrintingView.Appearance.OddRow.BackColor = tempBackColorOddRow;
			}

			// Back to working columns
			foreach (KeyValuePair<GridColumn, int> k in gcWidthStore)
			{
				// Only a column named colcontainerid, in any case, loses FixedWidth, when the last
				// flagged column had it off before.
				if (fixedColumnwidthValue != null && 
					!fixedColumnwidthValue.Value &&
					k.Key.Name.ToLower().Equals("colcontainerid"))
					k.Key.OptionsColumn.FixedWidth = false;
				k.Key.Width = k.Value;
			}

			// Printing changes are not counted as layout edits.
			m_LayoutChanged = oldIndication;
			m_IgnoreEvents = false;
		}

		/// <summary>
		/// Columns not to be automatically resized and to be limitted in print
		/// in PrintViaPreview
		/// </summary>
		/// <param name="gc"></param>
		/// <returns>If the column should NOT be resized in the print</returns>
		protected virtual bool FixedColumnWidthInPrint(GridColumn gc)
		{
			return false;
		}

        /// <summary>
        /// direct printing for Print/Export feature in Station Domain View.
        /// </summary>
        /// <param name="theTitle"></param>
        public HeaderAndFooterPrinter.PrintExportResult PrintExportDirect(PrintExportTargets printExportTarget,
			string destination, string theTitle, bool landscape, string theTime)
        {
			// Any failure returns OtherError, and finally always turns layout events back on.
			m_IgnoreEvents = true;
			try
			{
				if (theTitle.Equals(string.Empty))
					theTitle = lblViewCaption.Text;

				// Set printing colors
				m_bandedGridView.AppearancePrint.BandPanel.BackColor = Color.FromArgb(111, 155, 247);
				m_bandedGridView.AppearancePrint.HeaderPanel.BackColor = m_bandedGridView.AppearancePrint.BandPanel.BackColor;

				m_gridView.AppearancePrint.HeaderPanel.BackColor = m_bandedGridView.AppearancePrint.BandPanel.BackColor;

				ActiveGridView.BestFitMaxRowCount = 30;
				ActiveGridView.BestFitColumns();

				// Create link
				DevExpress.XtraPrinting.PrintingSystem ps = new DevExpress.XtraPrinting.PrintingSystem();
				DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink(ps);
				link.Component = this.m_gridControl;
				link.CreateDocument();

				// Create a page maker (own class)
				HeaderAndFooterPrinter printer = new HeaderAndFooterPrinter(link, theTitle,
					landscape, theTime, printExportTarget);
				// Returning inside using still disposes the printer.
				using (printer)
				{
					// call direct print method
					return printer.PrintExportDirect(destination);
				}
			}
			catch
			{
				return HeaderAndFooterPrinter.PrintExportResult.OtherError;
			}
			finally
			{
				m_IgnoreEvents = false;
			}
        }

		/// <summary>
		/// The filter string stays applied after counting; an empty string only disables the
		/// filter.
		/// </summary>
		public int GetFilteredRowCount(string filterString)
		{
			if (filterString != "")
			{
				ActiveGridView.ActiveFilterString = filterString;
				ActiveGridView.ActiveFilterEnabled = true;
			}
			else
				ActiveGridView.ActiveFilterEnabled = false;
			return ActiveGridView.RowCount;
		}

		/// <summary>
		/// Raised through ActiveFilter_Changed whenever the active filter changes.
		/// </summary>
		public event EventHandler FilterStringChanged;

		public string GetFilterString()
		{
			return this.ActiveGridView.ActiveFilterString;
		}

        /// <summary>
        /// A click on the caption panel reports the table name to the monitor instance.
        /// </summary>
        private void panel2_Click(object sender, EventArgs e)
        {
            BelnoRen.Views.BaseMonitor.Instance.SomeElementClicked(m_TableName);
        }
    }
}
