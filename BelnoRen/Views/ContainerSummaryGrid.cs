/*
 * Shows reefer containers as rows of a banded DevExpress grid. Each ContainerDataPoint gets its
 * own column, grouped into named bands, and computed columns add alarm, communication and historic
 * modem figures. InitContainerSummaryGrid sets the grid options and selection handlers.
 * Initialized then binds the broker's container and alarm lists, builds the bands and columns, and
 * demands that every datapoint has a column or is listed as left out. After that it applies
 * BuildDefaultColumnStyles for the current layout name, loads the saved layout and starts a
 * refresh timer. The alarm list is regrouped by owner into m_alarmsForOwner, which row styling and
 * the alarm columns read, while selections are shared with other views through BaseMonitor, and
 * Close detaches the handlers again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using WpfContainerPlan;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using Valreren.Graphics;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Foundation.TimeHandling;
using Valreren.Translation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Filtering;
using BelnoRen.Settings;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using ColumnSetupInfoBanded = BelnoRen.Views.StandardListGrid.ColumnSetupInfoBanded;

namespace BelnoRen.Views
{
    /// <summary>
    /// Summary description for ContainerSummaryGrid.
    /// </summary>
    public class ContainerSummaryGrid : StandardListGrid.FlashingGridBanded
    {
        #region private static data and constants
        /// <summary>
        /// Layout names for the prepared lists. BuildDefaultColumnStyles and GetContextMenuMenu
        /// compare CurrentLayout.Name with these exact strings, so changing a value changes which
        /// stored layout gets the bands, columns and filter chosen for it here.
        /// </summary>
        private const string c_SetpointsDifferList = "___Setpoints_differ_list";
        private const string c_ContainersInAlarmList = "___Containers_in_alarm_list";
        /// <summary>
        /// Internal, like the CMN and four-pole names, and left out of PrepreparedLayoutNames, so
        /// PrepreparedLayoutFilters has no entry for it. BuildDefaultColumnStyles still recognises
        /// the name and puts c_RDCcontainersFilter on the view.
        /// </summary>
        internal const string c_RDCcontainersList = "___RDC_Containers_list";
        private const string c_ControllerSoftwareList = "___Controller_software_list";
        private const string c_ModemRemedyList = "___Modem_remedy_list";
        internal const string c_CMNlist = "___CMN_extended_list";
        internal const string c_FourpoleList = "___Four_pole_list";

        /// <summary>
        /// The names of the prepared lists. Each one has its filter expression in
        /// PrepreparedLayoutFilters under the same key.
        /// </summary>
        public static List<string> PrepreparedLayoutNames = new List<string>(new string[]
            {c_SetpointsDifferList, c_ContainersInAlarmList, c_ControllerSoftwareList, c_ModemRemedyList});

        /// <summary>
        /// Built from const strings declared further down. Const values are fixed at compile time,
        /// so this initializer sees the full filter text even though the constants come later in
        /// the class. A static readonly field would instead still be null here, because static
        /// fields are set in textual order.
        /// </summary>
        public static Dictionary<string, string> PrepreparedLayoutFilters = new Dictionary<string, string>()
        {
            { c_SetpointsDifferList, c_SetpointsDifferFilter },
            { c_ContainersInAlarmList, c_ContainersInAlarmFilter },
            { c_ControllerSoftwareList,  c_ControllerSoftwareFilter},
            { c_ModemRemedyList,  c_ModemRemedyFilter}
        };

        /// <summary>
        /// Filter texts use the DevExpress criteria syntax. Every field they mention must be a
        /// column field name: a ContainerDataPoint enum name given to AddDatapointColumn in
        /// Initialized, a bound property such as ContainerID, or an unbound field such as Alarms.
        /// This one keeps rows whose setpoint check is false.
        /// </summary>
        private const string c_SetpointsDifferFilter = "Generic_Internal_TemperatureSetpointIsOK = false";
        /// <summary>
        /// Alarms is the unbound count of every alarm grouped under the container ID in
        /// m_alarmsForOwner, acknowledged or not, so a container with a single acknowledged alarm
        /// still passes this filter.
        /// </summary>
        private const string c_ContainersInAlarmFilter = "[Alarms] > '0'";
        /// <summary>
        /// Null and false are both tested, so a container with no value at all for the online-data
        /// datapoint is listed the same way as one that reported false.
        /// </summary>
        internal const string c_RDCcontainersFilter = "[Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False";
        /// <summary>
        /// Keeps any container that has reported a controller software version, whatever that
        /// version is.
        /// </summary>
        private const string c_ControllerSoftwareFilter = "[Generic_General_ControllerSoftwareVersion] Is Not Null";
        /// <summary>
        /// Three alternatives joined by Or. First: location and temperature set, online data
        /// missing or false, not marked obsolete (or never answered a poll), and a modem expected.
        /// Second: no location and a container ID starting with one of five listed prefixes. Third:
        /// no location and no temperature, an ID with none of those prefixes, and a recorded first
        /// login. A row matching any branch is listed.
        /// </summary>
        private const string c_ModemRemedyFilter = "(([Generic_LoadData_Location] Is Not Null And [Generic_LoadData_Temperature] Is Not Null And ([Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False) And ([Generic_Internal_ContainerIsObsolete] Is Null Or [Generic_Internal_ContainerIsObsolete] = False Or [Generic_Diagnostic_LastPollAnswerUTC] Is Null) And [Generic_Internal_ModemExpected] = True) Or ([Generic_LoadData_Location] Is Null And ([ContainerID] Like 'LANG%' Or [ContainerID] Like 'LOSU%' Or [ContainerID] Like 'RAND%' Or [ContainerID] Like 'RMMU%' Or [ContainerID] Like 'MCID%') ) Or ([Generic_LoadData_Location] Is Null And [Generic_LoadData_Temperature] Is Null And [ContainerID] Not Like 'LANG%' And [ContainerID] Not Like 'LOSU%' And [ContainerID] Not Like 'RAND%' And [ContainerID] Not Like 'RMMU%' And [ContainerID] Not Like 'MCID%' And [Generic_Diagnostic_FirstLoginUTC] Is Not Null ))";

        /// <summary>
        /// Keeps containers with a last-updated time for the LGPRS datapoint. That column is
        /// created in Initialized only when the CMN option is on.
        /// </summary>
        internal const string c_CMNlistFilter = "[Generic_Diagnostic_LastUpdated_LGPRS] Is Not Null";
        /// <summary>
        /// Keeps containers that have a four-pole station ID, whatever their other values.
        /// </summary>
        internal const string c_FourpoleListFilter = "[Fourpole_General_StationID] Is Not Null";
        /// <summary>
        /// Unlike the prepared names, these plain texts are the layout names users see.
        /// BuildDefaultColumnStyles matches them with string.Equals, which is exact and
        /// case-sensitive.
        /// </summary>
        private const string c_ModemMissingList = "Modem missing list";
        private const string c_ModemAvailableList = "Modem available list";
        private const string c_ObsoleteList = "Obsolete list";
        /// <summary>
        /// Public so code outside the class can name the list. GetContextMenuMenu also checks this
        /// name and the extended one before showing the reset-counters item.
        /// </summary>
        public const string c_CommunicStatisticsList = "PCT communication statistics";
        public const string c_GreenList = "Monitored and OK list";
        public const string c_CommunicStatisticsExtendedList = "PCT and CMN communication statistics";

        /// <summary>
        /// The extra lists. Each one has its filter in ExtraLayoutFilters. BuildDefaultColumnStyles
        /// locks most of them against filter editing.
        /// </summary>
        public static List<string> ExtraLayoutNames = new List<string>(new string[]
            {c_ModemMissingList, c_ModemAvailableList, c_ObsoleteList, c_CommunicStatisticsList, c_GreenList, c_CommunicStatisticsExtendedList});

        /// <summary>
        /// Pairs each extra list name with its filter. BuildDefaultColumnStyles reads the same
        /// constants directly rather than this dictionary, so a changed filter constant reaches
        /// both places.
        /// </summary>
        public static Dictionary<string, string> ExtraLayoutFilters = new Dictionary<string, string>()
        {
            { c_ModemMissingList, c_ModemMissingFilter },
            { c_ModemAvailableList, c_ModemAvailableFilter },
            { c_ObsoleteList, c_ObsoleteFilter },
            { c_CommunicStatisticsList, c_CommunicStatisticsFilter },
            { c_GreenList, c_GreenListFilter },
            { c_CommunicStatisticsExtendedList, c_CommunicStatisticsExtendedFilter },
        };

        /// <summary>
        /// Modem missing: no alarms, a location and a load temperature, neither online nor RDC data
        /// OK, not obsolete, no modem expected, and either no four-pole station or not monitored.
        /// It differs from c_ModemAvailableFilter's first branch mainly in the ModemExpected test,
        /// false or null here and true there.
        /// </summary>
        private const string c_ModemMissingFilter = "[Alarms] = '0' And [Generic_LoadData_Location] Is Not Null And ([Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False) And ([Generic_Internal_RDCdataOK] Is Null Or [Generic_Internal_RDCdataOK] = False) And ([Generic_Internal_ContainerIsObsolete] Is Null Or [Generic_Internal_ContainerIsObsolete] = False) And [Generic_LoadData_Temperature] Is Not Null And ([Generic_Internal_ModemExpected] Is Null Or [Generic_Internal_ModemExpected] = False) And ([Fourpole_General_StationID] Is Null Or [Generic_Internal_Monitored] Is Null Or [Generic_Internal_Monitored] = False)";
        /// <summary>
        /// Modem available: no alarms and either the missing-list conditions with ModemExpected
        /// true, or no location, one of the five ID prefixes and no OK online data. A container can
        /// therefore appear in this list without any planning location.
        /// </summary>
        private const string c_ModemAvailableFilter = "[Alarms] = '0' And (([Generic_LoadData_Location] Is Not Null And ([Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False) And ([Generic_Internal_RDCdataOK] Is Null Or [Generic_Internal_RDCdataOK] = False) And ([Generic_Internal_ContainerIsObsolete] Is Null Or [Generic_Internal_ContainerIsObsolete] = False) And [Generic_LoadData_Temperature] Is Not Null And [Generic_Internal_ModemExpected] = True And ([Fourpole_General_StationID] Is Null Or [Generic_Internal_Monitored] Is Null Or [Generic_Internal_Monitored] = False)) Or ([Generic_LoadData_Location] Is Null And ([ContainerID] Like 'LANG%' Or [ContainerID] Like 'LOSU%' Or [ContainerID] Like 'RAND%' Or [ContainerID] Like 'RMMU%' Or [ContainerID] Like 'MCID%') And ([Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False)))";
        /// <summary>
        /// Obsolete: no alarms, a location, neither online nor RDC data OK, and ContainerIsObsolete
        /// true. Unlike the two modem filters it puts no condition on temperature or ModemExpected.
        /// </summary>
        private const string c_ObsoleteFilter = "[Alarms] = '0' And [Generic_LoadData_Location] Is Not Null And ([Generic_Internal_OnlineDataOK] Is Null Or [Generic_Internal_OnlineDataOK] = False) And ([Generic_Internal_RDCdataOK] Is Null Or [Generic_Internal_RDCdataOK] = False) And [Generic_Internal_ContainerIsObsolete] = True";
        /// <summary>
        /// Keeps every container that has logged in at least once, as shown by a first-login time.
        /// </summary>
        private const string c_CommunicStatisticsFilter = "[Generic_Diagnostic_FirstLoginUTC] Is Not Null";
        /// <summary>
        /// Green: no alarms and at least one sign of healthy monitoring, meaning OK online data, OK
        /// RDC data, or monitored with a four-pole station ID.
        /// </summary>
        private const string c_GreenListFilter = "[Alarms] = '0' And ([Generic_Internal_OnlineDataOK] = True Or [Generic_Internal_RDCdataOK] = True Or ([Generic_Internal_Monitored] = True And [Fourpole_General_StationID] Is Not Null))";
        /// <summary>
        /// Widens c_CommunicStatisticsFilter with containers that have only an LGPRS update time,
        /// so a container that has never logged in but was updated that way is listed too.
        /// </summary>
        private const string c_CommunicStatisticsExtendedFilter = "[Generic_Diagnostic_FirstLoginUTC] Is Not Null Or [Generic_Diagnostic_LastUpdated_LGPRS] Is Not Null";
        #endregion

        #region private and protected data members
        /// <summary>
        /// The grid's row source. Sorting and filtering reorder the view, so the handlers turn a
        /// view row handle into a source index with GetDataSourceRowIndex before indexing this
        /// binding source. Indexing it with the raw handle would pick a different container once
        /// the view is sorted.
        /// </summary>
        private BindingSource m_containerBindingSource;
        /// <summary>
        /// Not bound to the grid. Its job is to raise ListChanged when the broker's alarm list
        /// changes, which makes AlarmBindingSource_ListChanged regroup the alarms into
        /// m_alarmsForOwner.
        /// </summary>
        private BindingSource m_alarmBindingSource;
        private IAlarmBroker m_alarmBroker = null;
        private ISystemSettingsBroker m_settingsBroker = null;
        /// <summary>
        /// Serves the historic equipment lookup behind three computed columns and the reset of
        /// communication statistics. It is fetched in Initialized and cleared in Close.
        /// </summary>
        private IReeferContainerBroker m_containerBroker = null;
        /// <summary>
        /// Fetched at the end of Initialized and used to log a counter reset, and then only after
        /// the broker reports success.
        /// </summary>
        private IRcEventLogBroker m_RcEvLogBroker = null;

        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread and can touch the grid directly
        /// without marshalling.
        /// </summary>
        private Timer m_RefreshTimer;

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        /// <summary>
        /// These five items make up ContextMenu. GetContextMenuMenu merges it with the base menu
        /// whenever a menu is requested and then adjusts their visibility and enabled state.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem but_AddRemoveColumns;
        private DevExpress.XtraBars.BarButtonItem but_SaveLayout;
        private DevExpress.XtraBars.BarButtonItem but_SaveLayoutAs;
        private DevExpress.XtraBars.BarButtonItem but_DeleteThisLayout;
        private DevExpress.XtraBars.PopupMenu ContextMenu;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Initialized picks icons from this list by position: 1 and 2 for the two states of most
        /// yes/no columns, 0 for special reefers, and 4, 5, 6 and 8 for other markers. The key
        /// order set in InitializeComponent has to stay as it is for those positions to match.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        private DevExpress.XtraBars.BarButtonItem but_ResetCounters;
        private System.Windows.Forms.ImageList imageList3;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Alarms grouped by their OwnerName, which readers match against ContainerID.
        /// AlarmBindingSource_ListChanged builds a new dictionary and replaces the reference
        /// instead of editing this one. GetRowDisplayStyle, GetNewestAlarm and the Alarms column
        /// read it.
        /// </summary>
        protected Dictionary<string, List<IAlarm>> m_alarmsForOwner = new Dictionary<string, List<IAlarm>>();

        /// <summary>
        /// Gates ActiveGridView_SelectionChanged. It is true while the grid may report its own
        /// focus changes to BaseMonitor. It is false while the grid moves its focus on another
        /// view's behalf and after AboutToClose.
        /// </summary>
        private bool m_ReactOnFocusChange = false;
        /// <summary>
        /// Passed to ContainerDataPointConverter when datapoint captions and tooltips are built in
        /// CompleteDatapointColumn. InitContainerSummaryGrid must set it before
        /// BuildDefaultColumnStyles runs for those texts to follow it.
        /// </summary>
        private bool IsTerminal = false;
        /// <summary>
        /// Set by BuildDefaultColumnStyles on the locked lists. Close uses it to know that the
        /// filter-panel draw handler was attached and has to be removed.
        /// </summary>
        private bool m_IsLockedList = false;
        /// <summary>
        /// Read by both Initialized and BuildDefaultColumnStyles to decide whether the option
        /// columns exist. The two must agree: a column created but not set up, or set up but never
        /// created, makes the setup checks throw.
        /// </summary>
        private bool m_IncludeCMNdatapoints = false;
        private bool m_IncludeT17datapoints = false;
        /// <summary>
        /// Holds the open filter editor from FilterEditorCreated until that control is disposed.
        /// The column dialog uses it as its owner, and FilterControl_Disposed uses it to remove the
        /// handlers again.
        /// </summary>
        private FilterControl m_FilterControl = null;
        /// <summary>
        /// Single-entry cache of the broker's equipment data, keyed by container ID and shared by
        /// the ModemExpSerial, ExpControllerType and HistoricModemInfoDate columns.
        /// </summary>
        private SelectedEquipmentData m_LastRetrievedEquipmentData = null;
        /// <summary>
        /// Together with m_LastestCont, holds the newest alarm found by the last GetNewestAlarm
        /// scan until a second call for the same container takes it.
        /// </summary>
        private IAlarm m_LastestFetched = null;
        private IReeferContainer m_LastestCont = null;
        #endregion

        #region public methods and properties
        /// <summary>
        /// Only builds the menu, bar and image components. Data binding, bands and columns are set
        /// up later in the Initialized override.
        /// </summary>
        public ContainerSummaryGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reports a single selected container to BaseMonitor with this grid as the source, which
        /// lets BaseMonitor_ContainerSelectedEvent ignore the grid's own announcement. With no rows
        /// selected at all, the focused row is still reported if it is a container.
        /// </summary>
        void ActiveGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // With several rows selected, the selection is not passed on to the other views.
            int [] selectedRowHandles = ActiveGridView.GetSelectedRows();
            if (selectedRowHandles.Length > 1)
            {
                return;
            }
            // GetFocusedRow returns the row's object. Anything that is not an IReeferContainer, or
            // no focused row at all, gives null, and nothing is reported.
            IReeferContainer dev = ActiveGridView.GetFocusedRow() as IReeferContainer;
            // m_ReactOnFocusChange stops focus changes that this grid makes itself, when following
            // another view, from being broadcast back.
            if (dev != null && m_ReactOnFocusChange == true)
            {
                BaseMonitor.Instance.NoteContainerSelected(dev, this);
            }
        }

        /// <summary>
        /// Called by the owning view with its mode flags. For a hidden grid, m_ReactOnFocusChange
        /// stays false here and is first switched on by LastActivityOnLoad.
        /// </summary>
        public void InitContainerSummaryGrid(bool isTerminal, bool isHidden)
        {
            IsTerminal = isTerminal;
            if (!isHidden)
            {
                // BaseMonitor.Instance is used through its IContainerActionHandler interface here,
                // in LastActivityOnLoad and in Close.
                IContainerActionHandler th = BaseMonitor.Instance;
                if (th != null)
                {
                    IReeferContainer cont = th.WhichContainerIsSelected();
                    // When another view already has a container selected, reacting waits until
                    // LastActivityOnLoad has moved the focus to that container.
                    if (cont == null)
                        m_ReactOnFocusChange = true;
                }
            }

            // Rows are read-only. Several rows can be selected at once, so the context menu and
            // the counter reset can act on a group of containers.
            Editable = false;
            MultipleSelection = true;

            // With this off, the focused cell is drawn like the rest of its row and is not
            // highlighted on its own.
            ActiveGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            // Both this subscription and the SelectionChanged one below are undone in Close.
            GridDoubleClicked += new EventHandler<GridDoubleClickedEventArgs>(OnDoubleClick);
            ActiveGridView.SelectionChanged += ActiveGridView_SelectionChanged;

            ListColor = Color.FromArgb(0x79, 0xae, 0x78); // Monitor Color Guide
            ActiveGridView.FilterEditorCreated += ActiveGridView_FilterEditorCreated;
        }

        /// <summary>
        /// Runs each time the filter editor is opened. The new control is stored and both handlers
        /// are attached, to be removed again in FilterControl_Disposed.
        /// </summary>
        private void ActiveGridView_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            m_FilterControl = e.FilterControl;
            e.FilterControl.PopupMenuShowing += FilterControl_PopupMenuShowing;
            e.FilterControl.Disposed += FilterControl_Disposed;
        }

        /// <summary>
        /// Detaches from the filter control when the editor closes, so the disposed control is not
        /// kept.
        /// </summary>
        void FilterControl_Disposed(object sender, EventArgs e)
        {
            m_FilterControl.PopupMenuShowing -= FilterControl_PopupMenuShowing;
            m_FilterControl.Disposed -= FilterControl_Disposed;
            m_FilterControl = null;
        }

        private void FilterControl_PopupMenuShowing(object sender, DevExpress.XtraEditors.Filtering.PopupMenuShowingEventArgs e)
        {
            // Picking a column in the filter editor opens FilterColumnSelect instead of the
            // standard list. The brackets of the current property are stripped so the dialog can
            // preselect it.
            if (e.FocusedElementType == ElementType.Property)
            {
                // Stays empty when the node has no property element, so the dialog then opens with
                // no column preselected.
                string startColumnName = string.Empty;
                // If a node holds several property elements, the last one wins.
                foreach (NodeEditableElement ncd in e.CurrentNode.Elements)
                {
                    if (ncd.ElementType == ElementType.Property)
                        startColumnName = ncd.Text.Replace("[", "").Replace("]", "");
                }
                FilterColumnSelect dialog = new FilterColumnSelect(ActiveGridView as BandedGridView, startColumnName);
                // Modal over the filter control, so the node is changed only after the user has
                // closed the dialog. SelectedColumn is read afterwards, whichever way the dialog
                // was closed.
                dialog.ShowDialog(m_FilterControl);
                // An empty or whitespace-only result leaves the node as it was.
                if (!string.IsNullOrWhiteSpace(dialog.SelectedColumn))
                {
                    e.CurrentNode.ChangeElement(ElementType.Property, (object)dialog.SelectedColumn);
                }
                // The standard menu is always cancelled, even when the dialog returns no column.
                // In that case the node is left unchanged.
                e.Cancel = true;
            }
        }

        #region InitializeComponent

        /// <summary>
        /// Creates the bar manager, the five context-menu items with their click handlers, the
        /// popup menu and three icon lists, and binds the bar manager to this control. Captions,
        /// dock layout and images are read from the class's resources through the resource manager.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerSummaryGrid));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.but_AddRemoveColumns = new DevExpress.XtraBars.BarButtonItem();
            this.but_SaveLayout = new DevExpress.XtraBars.BarButtonItem();
            this.but_DeleteThisLayout = new DevExpress.XtraBars.BarButtonItem();
            this.but_ResetCounters = new DevExpress.XtraBars.BarButtonItem();
            this.but_SaveLayoutAs = new DevExpress.XtraBars.BarButtonItem();
            this.ContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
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
            this.barManager1.Images = this.imageList1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.but_AddRemoveColumns,
            this.but_SaveLayout,
            this.but_DeleteThisLayout,
            this.but_ResetCounters,
            this.but_SaveLayoutAs});
            this.barManager1.MaxItemId = 11;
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
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ClearGrouping.bmp");
            this.imageList1.Images.SetKeyName(1, "ClearFilter.bmp");
            this.imageList1.Images.SetKeyName(2, "BestFit.bmp");
            this.imageList1.Images.SetKeyName(3, "RuntimeColumnCustomization.bmp");
            // 
            // but_AddRemoveColumns
            // 
            resources.ApplyResources(this.but_AddRemoveColumns, "but_AddRemoveColumns");
            this.but_AddRemoveColumns.Id = 0;
            this.but_AddRemoveColumns.Name = "but_AddRemoveColumns";
            this.but_AddRemoveColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_AddRemoveColumns_ItemClick);
            // 
            // but_SaveLayout
            // 
            resources.ApplyResources(this.but_SaveLayout, "but_SaveLayout");
            this.but_SaveLayout.Id = 4;
            this.but_SaveLayout.Name = "but_SaveLayout";
            this.but_SaveLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_SaveLayout_ItemClick);
            // 
            // but_DeleteThisLayout
            // 
            resources.ApplyResources(this.but_DeleteThisLayout, "but_DeleteThisLayout");
            this.but_DeleteThisLayout.Id = 5;
            this.but_DeleteThisLayout.Name = "but_DeleteThisLayout";
            this.but_DeleteThisLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_DeleteThisLayout_ItemClick);
            // 
            // but_ResetCounters
            // 
            resources.ApplyResources(this.but_ResetCounters, "but_ResetCounters");
            this.but_ResetCounters.Id = 9;
            this.but_ResetCounters.Name = "but_ResetCounters";
            this.but_ResetCounters.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.but_ResetCounters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_ResetCounters_ItemClick);
            // 
            // but_SaveLayoutAs
            // 
            resources.ApplyResources(this.but_SaveLayoutAs, "but_SaveLayoutAs");
            this.but_SaveLayoutAs.Id = 10;
            this.but_SaveLayoutAs.Name = "but_SaveLayoutAs";
            this.but_SaveLayoutAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.but_SaveLayoutAs_ItemClick);
            // 
            // ContextMenu
            // 
            this.ContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.but_AddRemoveColumns, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_SaveLayout),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_SaveLayoutAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_DeleteThisLayout),
            new DevExpress.XtraBars.LinkPersistInfo(this.but_ResetCounters)});
            this.ContextMenu.Manager = this.barManager1;
            this.ContextMenu.Name = "ContextMenu";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList2.Images.SetKeyName(0, "Special16.bmp");
            this.imageList2.Images.SetKeyName(1, "Online16.bmp");
            this.imageList2.Images.SetKeyName(2, "Offline16.bmp");
            this.imageList2.Images.SetKeyName(3, "Online16_2.bmp");
            this.imageList2.Images.SetKeyName(4, "Offline16_2.bmp");
            this.imageList2.Images.SetKeyName(5, "D16.bmp");
            this.imageList2.Images.SetKeyName(6, "Obsolete16.bmp");
            this.imageList2.Images.SetKeyName(7, "InAlarmstate16.bmp");
            this.imageList2.Images.SetKeyName(8, "Running16.bmp");
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "SquareRedSpecial_16.bmp");
            this.imageList3.Images.SetKeyName(1, "SquareRed_16.bmp");
            this.imageList3.Images.SetKeyName(2, "SquareRedCmd_16.bmp");
            this.imageList3.Images.SetKeyName(3, "SquareWhiteSpecial_16.bmp");
            this.imageList3.Images.SetKeyName(4, "SquareWhite_16.bmp");
            this.imageList3.Images.SetKeyName(5, "SquareLightBlueSpecial_16.bmp");
            this.imageList3.Images.SetKeyName(6, "SquareLightBlue_16.bmp");
            this.imageList3.Images.SetKeyName(7, "SquareLightBlueCmd_16.bmp");
            this.imageList3.Images.SetKeyName(8, "SquareOrangeSpecial_16.bmp");
            this.imageList3.Images.SetKeyName(9, "SquareOrange_16.bmp");
            this.imageList3.Images.SetKeyName(10, "SquareOrangeCmd_16.bmp");
            this.imageList3.Images.SetKeyName(11, "SquareLightGreenSpecial_16.bmp");
            this.imageList3.Images.SetKeyName(12, "SquareLightGreen_16.bmp");
            this.imageList3.Images.SetKeyName(13, "SquareGreenSpecial_16.bmp");
            this.imageList3.Images.SetKeyName(14, "SquareGreen_16.bmp");
            this.imageList3.Images.SetKeyName(15, "SquareGreenCmd_16.bmp");
            this.imageList3.Images.SetKeyName(16, "SquareGrey_16.bmp");
            this.imageList3.Images.SetKeyName(17, "SquareBlack_16.bmp");
            // 
            // ContainerSummaryGrid
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "ContainerSummaryGrid";
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs once the base grid is ready, with controller_ supplying the broker lists and
        /// brokers. If the datapoint coverage check or BuildDefaultColumnStyles throws, the view
        /// handlers, the saved layout and the refresh timer are never set up. A new datapoint or
        /// column therefore needs an entry in both places before this method can finish.
        /// </summary>
        public override void Initialized(object sender, EventArgs e)
        {
            // A new component container owns the two binding sources, so Dispose releases them.
            this.components = new System.ComponentModel.Container();
            m_containerBindingSource = new BindingSource(this.components);
            // Both binding sources first get the item type and are then replaced by the live
            // broker lists below.
            m_containerBindingSource.DataSource = typeof(IReeferContainer);
            m_alarmBindingSource = new BindingSource(this.components);
            m_alarmBindingSource.DataSource = typeof(IAlarm);
            // The handler is attached before the real alarm list is assigned, so the first
            // assignment already builds the alarm map.
            m_alarmBindingSource.ListChanged += new ListChangedEventHandler(AlarmBindingSource_ListChanged);
            m_containerBindingSource.DataSource = controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>();
            // The grid is bound before the alarm list is set, so the columns created from
            // IReeferContainer's properties exist for the removals that follow.
            DataSource = m_containerBindingSource;
            m_alarmBindingSource.DataSource = controller_.GetBrokerObjects<IAlarmBroker, IAlarm>();
            // The alarm broker is kept as a field. The container broker serves the equipment
            // lookups and the counter reset. The settings broker is read just below.
            m_alarmBroker = controller_.GetBroker<IAlarmBroker, IAlarm>();
            m_containerBroker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            m_settingsBroker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            // Read once, so switching the option on or off affects this grid only the next time
            // Initialized runs.
            m_IncludeCMNdatapoints = m_settingsBroker.OptionEnabled(ConfigOptions.CMN);
            // The T17 datapoints follow the same system option as the CMN datapoints.
            m_IncludeT17datapoints = m_IncludeCMNdatapoints;

            // These property columns are generated automatically from the bound type. They are
            // removed so that they neither show up nor trip the column-setup checks.
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["IsOnExtraPlug"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Is4poleMonitored"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Is4poleMonitoredOnly"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Is4poleDummy"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["UserAlarm"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["RDCalarmText"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["ControllerGroup"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["RDCalarms"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["CurrentCommandString"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Bogus"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Id"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Description"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Name"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["IsDirty"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["PrimaryInterfaceType"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["TransactionNo"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["IndexInList"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["HasBindings"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["InterceptionIsSuspended"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Name"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["Id"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["AckedAlarms"]);
            ActiveGridView.Columns.Remove(ActiveGridView.Columns["UnackedAlarms"]);
            // The generated IsSpecialReefer column gets an icon editor with only a checked
            // picture, index 0. The null check skips the assignment if the column is not present.
            BandedGridColumn specialColumn = ActiveGridView.Columns["IsSpecialReefer"] as BandedGridColumn;
            RepositoryItemCheckEdit specialCheck = new RepositoryItemCheckEdit();
            specialCheck.CheckStyle = CheckStyles.UserDefined;
            specialCheck.PictureChecked = imageList2.Images[0];
            // Each icon editor is added to the grid control's RepositoryItems before a column uses
            // it as ColumnEdit. The same steps repeat for every icon editor below.
            m_gridControl.RepositoryItems.Add(specialCheck);
            if (specialColumn != null)
                specialColumn.ColumnEdit = specialCheck;

            // Collects the datapoints deliberately given no column. The option-dependent ones are
            // added here when their option is off, so the completeness check below accepts them.
            var notFoundDps = new List<ContainerDataPoint>();
            // Band lookups below go through this banded view by the untranslated band names.
            BandedGridView view = ActiveGridView as BandedGridView;

            // The band order here is the default left-to-right order. The RMMplus band is appended
            // only when the T17 option is on.
            string[] bandNames = new string[] { "Standard Info", "Manifest", "Communication Info", "Temperature", "Cargo Probes", "Humidity", "Ventilation", "CA", "Controller", "Defrost", "Pre Trip Inspection", "Machinery", "Miscellaneous", "Configuration", "Diagnostics" };
            if (m_IncludeT17datapoints)
            {
                // Grows the array by one and puts RMMplus last: 15 names become 16, with RMMplus
                // at index 15, so it is the rightmost band.
                Array.Resize(ref bandNames, bandNames.Length + 1);
                bandNames[bandNames.Length - 1] = "RMMplus";
            }

            foreach (string bn in bandNames)
            {
                // The first argument is the name used in every later view.Bands[...] lookup. The
                // translated text is what the user sees as the caption.
                AddBand(bn, Translator.Translate(bn), Color.Green);
            }
            // band is reused for each section below. Every AddDatapointColumn call and every
            // unbound column takes whichever band it points to at that moment.
            GridBand band = view.Bands["Standard Info"];

            // Alarms is an unbound integer column filled in MainView_CustomUnboundColumnData from
            // the alarm map.
            BandedGridColumn colAlarms = ActiveGridView.Columns.AddField("Alarms") as BandedGridColumn;
            colAlarms.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            colAlarms.OptionsColumn.AllowEdit = false;
            // Because its owner band is Standard Info, the Alarms column must also appear in that
            // band's setup list in BuildDefaultColumnStyles, or CheckColumnsSetup throws.
            colAlarms.OwnerBand = band;

            // ContainerID and IsSpecialReefer are bound property columns. They are only given an
            // owner band here.
            band.Columns.Add(ActiveGridView.Columns["ContainerID"] as BandedGridColumn);
            band.Columns.Add(ActiveGridView.Columns["IsSpecialReefer"] as BandedGridColumn);

            // AddDatapointColumn names the column so that later lookups by the enum's ToString()
            // and by CompleteDatapointColumn find it. Its cells are filled by
            // CustomUnboundColumnData_HandleDatapoints. The unbound type fixes how values are
            // compared in sorting and filtering.
            AddDatapointColumn(ContainerDataPoint.Generic_General_RunningState, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_Location, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_RunningMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_InRange, DevExpress.Data.UnboundColumnType.Boolean, band);

            // Both newest-alarm columns are string typed. NewestAlarmUTC holds text produced by
            // ToStandardDateAndTime, not a DateTime value.
            BandedGridColumn newestAlarmColumn = ActiveGridView.Columns.AddField("NewestAlarmText") as BandedGridColumn;
            newestAlarmColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            newestAlarmColumn.OptionsColumn.AllowEdit = false;
            newestAlarmColumn.OwnerBand = band;
            BandedGridColumn newestAlarmUTCcolumn = ActiveGridView.Columns.AddField("NewestAlarmUTC") as BandedGridColumn;
            newestAlarmUTCcolumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            newestAlarmUTCcolumn.OptionsColumn.AllowEdit = false;
            newestAlarmUTCcolumn.OwnerBand = band;
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_RunningSubMode, DevExpress.Data.UnboundColumnType.String, band);

            AddDatapointColumn(ContainerDataPoint.Generic_General_EfficiencyMode, DevExpress.Data.UnboundColumnType.String, band);

            // Yes/no icon editor showing index 1 when checked and 2 when not. Most boolean columns
            // below get their own editor with the same two pictures.
            RepositoryItemCheckEdit onlineIcon = new RepositoryItemCheckEdit();
            onlineIcon.CheckStyle = CheckStyles.UserDefined;
            onlineIcon.PictureChecked = imageList2.Images[1];
            onlineIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(onlineIcon);
            // The column is looked up by the enum name, so a column whose datapoint was not added
            // is skipped silently.
            BandedGridColumn onlineIconColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_General_InRange.ToString()] as BandedGridColumn;
            if (onlineIconColumn != null)
                onlineIconColumn.ColumnEdit = onlineIcon;

            /* Manifest */
            band = view.Bands["Manifest"];
            // Manifest columns are mostly strings. DefrostTemperature is the only decimal.
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_LoadPort, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_DischargePort, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_FreeText, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_NatureOfCargo, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_Size, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_ClientCode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_FanSetting, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_Drain, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_BulpMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_DefrostTemperature, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_DefrostInterval, DevExpress.Data.UnboundColumnType.String, band);

            /* Communication Info */
            band = view.Bands["Communication Info"];
            // Communication Info collects online state, the modem and monitoring flags, and the
            // historic modem columns.
            AddDatapointColumn(ContainerDataPoint.Generic_General_Online, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Modem_SlaveModem, DevExpress.Data.UnboundColumnType.String, band);
            // Each option-dependent datapoint either gets a column or goes into notFoundDps. Doing
            // neither makes the coverage check at the end throw.
            if (m_IncludeT17datapoints)
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_BluetoothAddress, DevExpress.Data.UnboundColumnType.String, band);
            else
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_BluetoothAddress);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_OnlineDataOK, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_Monitored, DevExpress.Data.UnboundColumnType.Boolean, band);
            if (m_IncludeCMNdatapoints)
                AddDatapointColumn(ContainerDataPoint.Generic_Internal_LGPRSmonitored, DevExpress.Data.UnboundColumnType.Boolean, band);
            else
                notFoundDps.Add(ContainerDataPoint.Generic_Internal_LGPRSmonitored);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_ContainerIsObsolete, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_Source, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_ModemExpected, DevExpress.Data.UnboundColumnType.Boolean, band);
            // The three historic columns are string typed and filled from the container broker's
            // equipment data in MainView_CustomUnboundColumnData.
            BandedGridColumn expModem = ActiveGridView.Columns.AddField("ModemExpSerial") as BandedGridColumn;
            expModem.UnboundType = DevExpress.Data.UnboundColumnType.String;
            expModem.OptionsColumn.AllowEdit = false;
            expModem.OwnerBand = band;
            BandedGridColumn expCtrl = ActiveGridView.Columns.AddField("ExpControllerType") as BandedGridColumn;
            expCtrl.UnboundType = DevExpress.Data.UnboundColumnType.String;
            expCtrl.OptionsColumn.AllowEdit = false;
            expCtrl.OwnerBand = band;
            BandedGridColumn histInfo = ActiveGridView.Columns.AddField("HistoricModemInfoDate") as BandedGridColumn;
            histInfo.UnboundType = DevExpress.Data.UnboundColumnType.String;
            histInfo.OptionsColumn.AllowEdit = false;
            histInfo.OwnerBand = band;

            RepositoryItemCheckEdit onlineDataOKIcon = new RepositoryItemCheckEdit();
            onlineDataOKIcon.CheckStyle = CheckStyles.UserDefined;
            onlineDataOKIcon.PictureChecked = imageList2.Images[1];
            onlineDataOKIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(onlineDataOKIcon);
            BandedGridColumn onlineDataOKColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_OnlineDataOK.ToString()] as BandedGridColumn;
            if (onlineDataOKColumn != null)
                onlineDataOKColumn.ColumnEdit = onlineDataOKIcon;

            // The obsolete column shows index 6 when true and, when false, the same picture as the
            // other columns' false state.
            RepositoryItemCheckEdit obsoleteIcon = new RepositoryItemCheckEdit();
            obsoleteIcon.CheckStyle = CheckStyles.UserDefined;
            obsoleteIcon.PictureChecked = imageList2.Images[6];
            obsoleteIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(obsoleteIcon);
            BandedGridColumn obsoleteColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_ContainerIsObsolete.ToString()] as BandedGridColumn;
            if (obsoleteColumn != null)
                obsoleteColumn.ColumnEdit = obsoleteIcon;
 
            RepositoryItemCheckEdit modemExpectedIcon = new RepositoryItemCheckEdit();
            modemExpectedIcon.CheckStyle = CheckStyles.UserDefined;
            modemExpectedIcon.PictureChecked = imageList2.Images[1];
            modemExpectedIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(modemExpectedIcon);
            BandedGridColumn modemExpectedColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_ModemExpected.ToString()] as BandedGridColumn;
            if (modemExpectedColumn != null)
                modemExpectedColumn.ColumnEdit = modemExpectedIcon;

            RepositoryItemCheckEdit monitoredIcon = new RepositoryItemCheckEdit();
            monitoredIcon.CheckStyle = CheckStyles.UserDefined;
            monitoredIcon.PictureChecked = imageList2.Images[1];
            monitoredIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(monitoredIcon);
            BandedGridColumn monitoredColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_Monitored.ToString()] as BandedGridColumn;
            if (monitoredColumn != null)
                monitoredColumn.ColumnEdit = monitoredIcon;

            // The LGPRS editor is built only when its column was created above. Without the option
            // there is no column to attach it to.
            if (m_IncludeCMNdatapoints)
            {
                RepositoryItemCheckEdit LGPRSmonitoringIcon = new RepositoryItemCheckEdit();
                LGPRSmonitoringIcon.CheckStyle = CheckStyles.UserDefined;
                LGPRSmonitoringIcon.PictureChecked = imageList2.Images[1];
                LGPRSmonitoringIcon.PictureUnchecked = imageList2.Images[2];
                m_gridControl.RepositoryItems.Add(LGPRSmonitoringIcon);
                BandedGridColumn LGPRSmonitoringColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_LGPRSmonitored.ToString()] as BandedGridColumn;
                if (LGPRSmonitoringColumn != null)
                    LGPRSmonitoringColumn.ColumnEdit = LGPRSmonitoringIcon;
            }

            // HasData goes into Communication Info, since band still points there. Its value
            // depends on the state of the supply temperature datapoint.
            var hasDataCol = ActiveGridView.Columns.AddField("HasData") as BandedGridColumn;
            hasDataCol.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            hasDataCol.OptionsColumn.AllowEdit = false;
            hasDataCol.OwnerBand = band;
            RepositoryItemCheckEdit HasDataIcon = new RepositoryItemCheckEdit();
            HasDataIcon.CheckStyle = CheckStyles.UserDefined;
            HasDataIcon.PictureChecked = imageList2.Images[1];
            HasDataIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(HasDataIcon);
            BandedGridColumn HasDataIconColumn = ActiveGridView.Columns["HasData"] as BandedGridColumn;
            if (HasDataIconColumn != null)
                HasDataIconColumn.ColumnEdit = HasDataIcon;

            // IMEI also lands in Communication Info, because band has not yet moved on to
            // Diagnostics.
            if (m_IncludeT17datapoints)
                AddDatapointColumn(ContainerDataPoint.Generic_General_IMEI, DevExpress.Data.UnboundColumnType.String, band);
            else
                notFoundDps.Add(ContainerDataPoint.Generic_General_IMEI);

            /* Diagnostics */
            band = view.Bands["Diagnostics"];
            // Diagnostics holds the counters, the login and poll times, and four computed columns:
            // OnlineRatio%, MessageErrors, PlanningDataAge and NoCommTime.
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo, DevExpress.Data.UnboundColumnType.Integer, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo, DevExpress.Data.UnboundColumnType.Integer, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LoginCount, DevExpress.Data.UnboundColumnType.Integer, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_MessageCount, DevExpress.Data.UnboundColumnType.Integer, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_InvalidCount, DevExpress.Data.UnboundColumnType.Integer, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_NoResponseCount, DevExpress.Data.UnboundColumnType.Integer, band);
            // The percent sign is part of the field name. The same exact string is used in
            // BuildDefaultColumnStyles and in MainView_CustomUnboundColumnData.
            BandedGridColumn onlineRatio = ActiveGridView.Columns.AddField("OnlineRatio%") as BandedGridColumn;
            onlineRatio.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            onlineRatio.OptionsColumn.AllowEdit = false;
            onlineRatio.OwnerBand = band;
            BandedGridColumn messageErrors = ActiveGridView.Columns.AddField("MessageErrors") as BandedGridColumn;
            messageErrors.UnboundType = DevExpress.Data.UnboundColumnType.String;
            messageErrors.OptionsColumn.AllowEdit = false;
            messageErrors.OwnerBand = band;
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LoadData_CouldNotBeDeleted, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC, DevExpress.Data.UnboundColumnType.DateTime, band);
            // Whole hours since the first planning-data update, computed for each row when the
            // cell is asked for.
            BandedGridColumn planningData = ActiveGridView.Columns.AddField("PlanningDataAge") as BandedGridColumn;
            planningData.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            planningData.OptionsColumn.AllowEdit = false;
            planningData.OwnerBand = band;
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_FirstLoginUTC, DevExpress.Data.UnboundColumnType.DateTime, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LastLoginUTC, DevExpress.Data.UnboundColumnType.DateTime, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LastPollTryUTC, DevExpress.Data.UnboundColumnType.DateTime, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC, DevExpress.Data.UnboundColumnType.DateTime, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LastUpdated_Externally, DevExpress.Data.UnboundColumnType.DateTime, band);
            if (m_IncludeCMNdatapoints)
                AddDatapointColumn(ContainerDataPoint.Generic_Diagnostic_LastUpdated_LGPRS, DevExpress.Data.UnboundColumnType.DateTime, band);
            else
                notFoundDps.Add(ContainerDataPoint.Generic_Diagnostic_LastUpdated_LGPRS);

            // The could-not-be-deleted flag shows index 4 when true, a picture different from the
            // usual online icon.
            RepositoryItemCheckEdit otherCommErrorIcon = new RepositoryItemCheckEdit();
            otherCommErrorIcon.CheckStyle = CheckStyles.UserDefined;
            otherCommErrorIcon.PictureChecked = imageList2.Images[4];
            otherCommErrorIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(otherCommErrorIcon);
            BandedGridColumn otherCommErrorIconColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Diagnostic_LoadData_CouldNotBeDeleted.ToString()] as BandedGridColumn;
            if (otherCommErrorIconColumn != null)
                otherCommErrorIconColumn.ColumnEdit = otherCommErrorIcon;

            // Integer minutes since the last poll answer, or 999999 when there is none.
            BandedGridColumn noCommTime = ActiveGridView.Columns.AddField("NoCommTime") as BandedGridColumn;
            noCommTime.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            noCommTime.OptionsColumn.AllowEdit = false;
            noCommTime.OwnerBand = band;

            RepositoryItemCheckEdit onlineStatusIcon = new RepositoryItemCheckEdit();
            onlineStatusIcon.CheckStyle = CheckStyles.UserDefined;
            onlineStatusIcon.PictureChecked = imageList2.Images[1];
            onlineStatusIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(onlineStatusIcon);
            BandedGridColumn onlineStatusColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_General_Online.ToString()] as BandedGridColumn;
            if (onlineStatusColumn != null)
                onlineStatusColumn.ColumnEdit = onlineStatusIcon;

            AddDatapointColumn(ContainerDataPoint.Generic_General_ControllerConnected, DevExpress.Data.UnboundColumnType.Boolean, band);
            // rissd is reused, but each assignment creates a new editor, so ControllerConnected
            // and OnPCT each get their own instance.
            RepositoryItemCheckEdit rissd = new RepositoryItemCheckEdit();
            rissd.CheckStyle = CheckStyles.UserDefined;
            rissd.PictureChecked = imageList2.Images[1];
            rissd.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(rissd);
            BandedGridColumn rm = ActiveGridView.Columns[ContainerDataPoint.Generic_General_ControllerConnected.ToString()] as BandedGridColumn;
            if (rm != null)
                rm.ColumnEdit = rissd;

            AddDatapointColumn(ContainerDataPoint.Generic_General_OnPCT, DevExpress.Data.UnboundColumnType.Boolean, band);
            rissd = new RepositoryItemCheckEdit();
            rissd.CheckStyle = CheckStyles.UserDefined;
            rissd.PictureChecked = imageList2.Images[1];
            rissd.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(rissd);
            BandedGridColumn sm = ActiveGridView.Columns[ContainerDataPoint.Generic_General_OnPCT.ToString()] as BandedGridColumn;
            if (sm != null)
                sm.ColumnEdit = rissd;
             
            /* Temperature */
            band = view.Bands["Temperature"];
            // Temperature, cargo probe, humidity, ventilation and CA values are decimals. The
            // fresh-air delay further down is the one string among them.
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_SupplyTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_ReturnTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_AmbientTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Supply1Sensor, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_Temperature, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Supply2Sensor, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Return1Sensor, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_Temperature, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Return2Sensor, DevExpress.Data.UnboundColumnType.Decimal, band);

            /* Cargo Probes */
            band = view.Bands["Cargo Probes"];
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_USDA1Temp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_USDA2Temp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_USDA3Temp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_USDA4Temp, DevExpress.Data.UnboundColumnType.Decimal, band);

            /* Humidity */
            band = view.Bands["Humidity"];
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_Humidity, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Humidity, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_Humidity, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_HumidityControlMode, DevExpress.Data.UnboundColumnType.String, band);

            /* Ventilation */
            band = view.Bands["Ventilation"];
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_FreshAirExchangeAbsolute, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_FreshAirExchangeRelative, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_FreshAirExchangeAbsolute, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_FreshAirExchangeRelative, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_FreshAirExchangeAbsolute, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_FreshAirExchangeRelative, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_FreshAirExchangeDelay, DevExpress.Data.UnboundColumnType.String, band);

            /* CA */
            band = view.Bands["CA"];
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_O2, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_LoadData_CO2, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_O2, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CO2, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_O2, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_CO2, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_N2, DevExpress.Data.UnboundColumnType.Decimal, band);

            /* Defrost */
            band = view.Bands["Defrost"];
            // The defrost icon has only a checked picture, index 5.
            AddDatapointColumn(ContainerDataPoint.Generic_General_Defrosting, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Setpoint_DefrostTermination, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_DefrostInterval, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_TimeForNextDefrost, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_TimeForLastDefrost, DevExpress.Data.UnboundColumnType.String, band);
            RepositoryItemCheckEdit defrostIcon = new RepositoryItemCheckEdit();
            defrostIcon.CheckStyle = CheckStyles.UserDefined;
            defrostIcon.PictureChecked = imageList2.Images[5];
            m_gridControl.RepositoryItems.Add(defrostIcon);
            BandedGridColumn defrostIconColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_General_Defrosting.ToString()] as BandedGridColumn;
            if (defrostIconColumn != null)
                defrostIconColumn.ColumnEdit = defrostIcon;

            /* Pre Trip Inspection */
            band = view.Bands["Pre Trip Inspection"];
            AddDatapointColumn(ContainerDataPoint.Generic_General_TimeForLastPassedPTI, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_SmartPTIenabled, DevExpress.Data.UnboundColumnType.Boolean, band);
            // This editor is attached to the SmartPTIenabled column, showing index 1 when true and
            // 2 when false.
            RepositoryItemCheckEdit notCapableOfSmartPTI = new RepositoryItemCheckEdit();
            notCapableOfSmartPTI.CheckStyle = CheckStyles.UserDefined;
            notCapableOfSmartPTI.PictureChecked = imageList2.Images[1];
            notCapableOfSmartPTI.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(notCapableOfSmartPTI);
            BandedGridColumn notCapableOfSmartPTIColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_General_SmartPTIenabled.ToString()] as BandedGridColumn;
            if (notCapableOfSmartPTIColumn != null)
                notCapableOfSmartPTIColumn.ColumnEdit = notCapableOfSmartPTI;

            AddDatapointColumn(ContainerDataPoint.Generic_General_DaysSmartPTIvalid, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_PTIstatus, DevExpress.Data.UnboundColumnType.String, band);

            /* Controller */
            band = view.Bands["Controller"];
            // Controller identity columns. The external-datacorder flag gets its icon editor after
            // the list.
            AddDatapointColumn(ContainerDataPoint.Generic_General_ControllerType, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_ControllerHardwareVersion, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Carrier_General_HasExternalDatacorder, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_ControllerSerial, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_ControllerId, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_Unit_Id, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_ControllerCaptionText, DevExpress.Data.UnboundColumnType.String, band);
            BandedGridColumn col = ActiveGridView.Columns[ContainerDataPoint.Carrier_General_HasExternalDatacorder.ToString()] as BandedGridColumn;
            // The external-datacorder flag reuses the online/offline icon editor of the Online
            // column.
            if (col != null)
                col.ColumnEdit = onlineStatusIcon;

            /* Machinery */
            band = view.Bands["Machinery"];
            // Machinery also holds the four-pole compressor state, whose icon shows index 8 when
            // running.
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_SuctionPressure, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_DischargePressure, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CurrentDraw, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_BatteryTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_BatteryVoltage, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_EvaporatorTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CondenserTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CompressorTemp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Compressor2Temp, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_LimitedCapacity, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_CondenserMotorStatus, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_EvaporatorMotorStatus, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CurrentPhaseA, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CurrentPhaseB, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_CurrentPhaseC, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_SuctionTemperature, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_DischargeTemperature, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Voltage, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Measurement_Frequency, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Fourpole_General_CompressorRunning, DevExpress.Data.UnboundColumnType.Boolean, band);
            RepositoryItemCheckEdit checkIcon = new RepositoryItemCheckEdit();
            checkIcon.CheckStyle = CheckStyles.UserDefined;
            checkIcon.PictureChecked = imageList2.Images[1];
            checkIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(checkIcon);
            BandedGridColumn checkIconColumn = ActiveGridView.Columns[ContainerDataPoint.ThermoKing_General_LimitedCapacity.ToString()] as BandedGridColumn;
            if (checkIconColumn != null)
                checkIconColumn.ColumnEdit = checkIcon;
            RepositoryItemCheckEdit runningIcon = new RepositoryItemCheckEdit();
            runningIcon.CheckStyle = CheckStyles.UserDefined;
            runningIcon.PictureChecked = imageList2.Images[8];
            runningIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(runningIcon);
            BandedGridColumn runningIconColumn = ActiveGridView.Columns[ContainerDataPoint.Fourpole_General_CompressorRunning.ToString()] as BandedGridColumn;
            if (runningIconColumn != null)
                runningIconColumn.ColumnEdit = runningIcon;
            /* Miscellaneous */
            band = view.Bands["Miscellaneous"];
            // Miscellaneous mixes controller clock, GPS, RDC, four-pole plug data and the internal
            // setpoint checks.
            AddDatapointColumn(ContainerDataPoint.Generic_General_ControllerTime, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_LogInterval, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_TripStart, DevExpress.Data.UnboundColumnType.String, band);
            // Longitude and latitude are shown with 6 decimals.
            AddDatapointColumn(ContainerDataPoint.Generic_General_GPS_Longitude, DevExpress.Data.UnboundColumnType.Decimal, band, 6);
            AddDatapointColumn(ContainerDataPoint.Generic_General_GPS_Latitude, DevExpress.Data.UnboundColumnType.Decimal, band, 6);
            AddDatapointColumn(ContainerDataPoint.Generic_General_GPS_Location, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.RDC_General_NoteText, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.RDC_General_LastUpdated, DevExpress.Data.UnboundColumnType.DateTime, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_RDCdataOK, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_UnitReengageTime, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_Power_On, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_General_Last_Power_Off, DevExpress.Data.UnboundColumnType.Integer, band);
            AddDatapointColumn(ContainerDataPoint.Fourpole_General_StationID, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Fourpole_General_PlugNo, DevExpress.Data.UnboundColumnType.Integer, band);
            RepositoryItemCheckEdit RDCIcon = new RepositoryItemCheckEdit();
            RDCIcon.CheckStyle = CheckStyles.UserDefined;
            RDCIcon.PictureChecked = imageList2.Images[1];
            RDCIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(RDCIcon);
            BandedGridColumn RDCIconColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_RDCdataOK.ToString()] as BandedGridColumn;
            if (RDCIconColumn != null)
                RDCIconColumn.ColumnEdit = RDCIcon;
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_TemperatureSetpointIsOK, DevExpress.Data.UnboundColumnType.Boolean, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_SupplyDiffSP, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.Generic_Internal_ReturnDiffSP, DevExpress.Data.UnboundColumnType.Decimal, band);
            RepositoryItemCheckEdit setpointOKIcon = new RepositoryItemCheckEdit();
            setpointOKIcon.CheckStyle = CheckStyles.UserDefined;
            setpointOKIcon.PictureChecked = imageList2.Images[1];
            setpointOKIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(setpointOKIcon);
            BandedGridColumn setpointOKColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_Internal_TemperatureSetpointIsOK.ToString()] as BandedGridColumn;
            if (setpointOKColumn != null)
                setpointOKColumn.ColumnEdit = setpointOKIcon;
            AddDatapointColumn(ContainerDataPoint.Generic_General_PowerStatus, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.Generic_General_ASCmode, DevExpress.Data.UnboundColumnType.Boolean, band);
            RepositoryItemCheckEdit ascIcon = new RepositoryItemCheckEdit();
            ascIcon.CheckStyle = CheckStyles.UserDefined;
            ascIcon.PictureChecked = imageList2.Images[1];
            ascIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(ascIcon);
            BandedGridColumn ascColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_General_ASCmode.ToString()] as BandedGridColumn;
            if (ascColumn != null)
                ascColumn.ColumnEdit = ascIcon;
            AddDatapointColumn(ContainerDataPoint.Generic_General_ACTmode, DevExpress.Data.UnboundColumnType.Boolean, band);
            RepositoryItemCheckEdit actIcon = new RepositoryItemCheckEdit();
            actIcon.CheckStyle = CheckStyles.UserDefined;
            actIcon.PictureChecked = imageList2.Images[1];
            actIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(actIcon);
            BandedGridColumn actColumn = ActiveGridView.Columns[ContainerDataPoint.Generic_General_ACTmode.ToString()] as BandedGridColumn;
            if (actColumn != null)
                actColumn.ColumnEdit = actIcon;

            /* Configuration */
            band = view.Bands["Configuration"];
            // Configuration values are mostly strings, with decimals for the economy limits, the
            // probe corrections and the in-range limit.
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_Size, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_EvaporatorFanType, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_CondenserFanType, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_AfamMotorType, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_CaMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_EconomyMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_BulbMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_HumidityMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_EconomyMin, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_EconomyMax, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_InRangeTempLimit, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_FreshAirExchangeMode, DevExpress.Data.UnboundColumnType.String, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_USDA1Correction, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_USDA2Correction, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_USDA3Correction, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_USDA4Correction, DevExpress.Data.UnboundColumnType.Decimal, band);
            AddDatapointColumn(ContainerDataPoint.ThermoKing_Config_WaterCooledOperation, DevExpress.Data.UnboundColumnType.Boolean, band);
            RepositoryItemCheckEdit waterCooledIcon = new RepositoryItemCheckEdit();
            waterCooledIcon.CheckStyle = CheckStyles.UserDefined;
            waterCooledIcon.PictureChecked = imageList2.Images[1];
            waterCooledIcon.PictureUnchecked = imageList2.Images[2];
            m_gridControl.RepositoryItems.Add(waterCooledIcon);
            BandedGridColumn waterCooledColumn = ActiveGridView.Columns[ContainerDataPoint.ThermoKing_Config_WaterCooledOperation.ToString()] as BandedGridColumn;
            if (waterCooledColumn != null)
                waterCooledColumn.ColumnEdit = waterCooledIcon;

            if (m_IncludeT17datapoints)
            {
                /* RMMplus */
                band = view.Bands["RMMplus"];
                // The RMMplus band exists only with the option on, so its lookup and its columns
                // sit inside the same test as its creation.
                AddDatapointColumn(ContainerDataPoint.Generic_General_ExpectedWakeupPeriod, DevExpress.Data.UnboundColumnType.Decimal, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_FirmwareVersion, DevExpress.Data.UnboundColumnType.String, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_SoftwareVersion, DevExpress.Data.UnboundColumnType.String, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_PowerlineCPU_HWversion, DevExpress.Data.UnboundColumnType.String, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_PowerlineCPU_SWversion, DevExpress.Data.UnboundColumnType.String, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_DIDAinfo, DevExpress.Data.UnboundColumnType.String, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Modem_DefaultPowerlineID, DevExpress.Data.UnboundColumnType.String, band);
                AddDatapointColumn(ContainerDataPoint.Generic_Internal_LGPRSmisc, DevExpress.Data.UnboundColumnType.String, band);
            }
            else
            {
                // Without the option, the same eight datapoints are declared as left out, one for
                // one with the columns above.
                notFoundDps.Add(ContainerDataPoint.Generic_General_ExpectedWakeupPeriod);
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_FirmwareVersion);
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_SoftwareVersion);
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_PowerlineCPU_HWversion);
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_PowerlineCPU_SWversion);
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_DIDAinfo);
                notFoundDps.Add(ContainerDataPoint.Generic_Modem_DefaultPowerlineID);
                notFoundDps.Add(ContainerDataPoint.Generic_Internal_LGPRSmisc);
            }
            // Not used:
            notFoundDps.Add(ContainerDataPoint.Generic_Diagnostic_CurrentSlaveNetNo);
            notFoundDps.Add(ContainerDataPoint.ThermoKing_General_ControllerModel);
            notFoundDps.Add(ContainerDataPoint.Generic_General_ControllerGroup);
            notFoundDps.Add(ContainerDataPoint.Generic_Modem_LGPRSavailable);
            notFoundDps.Add(ContainerDataPoint.Generic_Diagnostic_CurrentSlaveNodeNo);
            notFoundDps.Add(ContainerDataPoint.Fourpole_General_PlugStatus);
            notFoundDps.Add(ContainerDataPoint.Fourpole_General_LastUpdated);
            notFoundDps.Add(ContainerDataPoint.Generic_General_ControllerManufacturer);
            notFoundDps.Add(ContainerDataPoint.Generic_Diagnostic_CurrentMaster);
            notFoundDps.Add(ContainerDataPoint.Generic_Diagnostic_TotalTimeOnline);
            notFoundDps.Add(ContainerDataPoint.Generic_Modem_Routing);
            notFoundDps.Add(ContainerDataPoint.ThermoKing_General_EvaporatorSpeed);
            notFoundDps.Add(ContainerDataPoint.Fourpole_General_Defrosting);
            notFoundDps.Add(ContainerDataPoint.Fourpole_General_InRange);
            notFoundDps.Add(ContainerDataPoint.CDA_GeoHasBeenAtSea);
            notFoundDps.Add(ContainerDataPoint.CM_ControllerMessage);
            notFoundDps.Add(ContainerDataPoint.COND_TrackingDevice);
            notFoundDps.Add(ContainerDataPoint.DeepFrozenTemp);
            notFoundDps.Add(ContainerDataPoint.ROTempSP);
            notFoundDps.Add(ContainerDataPoint.CDA_ModemAvailable);
            notFoundDps.Add(ContainerDataPoint.Ctrl00CommballOk);
            // Nor the business layer's own datapoints (AlarmDateTime on) and the end marker.
            foreach (ContainerDataPoint dp in System.Enum.GetValues(typeof(ContainerDataPoint)))
                if (dp >= ContainerDataPoint.AlarmDateTime && dp <= ContainerDataPoint.NUM_CONTAINER_DATA_POINTS)
                    notFoundDps.Add(dp);

            // Every ContainerDataPoint value must either have a column or be listed in
            // notFoundDps. A new enum value without one of these stops initialisation with an
            // exception.
            foreach (ContainerDataPoint dp in System.Enum.GetValues(typeof(ContainerDataPoint)))
            {
                // The lookup is by name, so a datapoint column must keep its enum name as its
                // column name to count as present.
                if (ActiveGridView.Columns[dp.ToString()] == null && !notFoundDps.Contains(dp))
                    throw new System.InvalidOperationException("Datapoint " + dp.ToString() + " has no column in the containersummary");
            }

            // Fills unbound cells on demand. It runs for each row and column the grid needs, so
            // anything done inside it is done per cell.
            ActiveGridView.CustomUnboundColumnData += new CustomColumnDataEventHandler(MainView_CustomUnboundColumnData);
            // Cell styling and custom sorting are handed to the base class's datapoint handlers.
            ActiveGridView.RowCellStyle += new RowCellStyleEventHandler(MainView_RowCellStyle);
            ActiveGridView.CustomColumnSort += new CustomColumnSortEventHandler(ActiveGridView_CustomColumnSort);
            ActiveGridView.Click += new EventHandler(ActiveGridView_Click);
            // Column styles and the filters of the prepared lists are applied before the saved
            // layout is loaded.
            BuildDefaultColumnStyles();

            // Loads the stored settings of the current layout into the view after the defaults
            // above are in place.
            LoadLayoutSettings(ActiveGridView);

            // Runs after the layout has loaded, so the value filter mode is set on every column,
            // whatever was loaded.
            foreach (BandedGridColumn gc in ActiveGridView.Columns)
            {
                // Filtering compares cell values rather than display text, so formatted numbers
                // and dates filter on their real values.
                gc.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.Value;
            }

            // Fetched here rather than with the other brokers. Only the counter reset uses it.
            m_RcEvLogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();
            m_RefreshTimer = new Timer();
            // Every 15 s, rows are re-evaluated against an active filter. See RefreshTimer_Tick.
            m_RefreshTimer.Interval = 15000;
            m_RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
            // The timer keeps running until Close disables it and removes the handler.
            m_RefreshTimer.Enabled = true;
         }

        void ActiveGridView_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Collects the containers for row handles 0 to RowCount-1 in handle order, skipping any
        /// handle that GetIReeferContainer turns into null. The result holds container objects, not
        /// IDs.
        /// </summary>
        public List<IReeferContainer> GetIDsOfAllContainersInList()
        {
            List<IReeferContainer> rows = new List<IReeferContainer>();
            // Locks the same object as SetSelectedContainer, so these two row walks cannot run at
            // the same time on different threads.
            lock (ActiveGridView)
            {
                for (int row = 0; row < ActiveGridView.RowCount; row++)
                {
                    IReeferContainer rc = GetIReeferContainer(row);
                    if (rc != null)
                        rows.Add(rc);
                }
            }
            return rows;
        }

        /// <summary>
        /// The grid follows the current selection first, then subscribes to later changes. Reacting
        /// to focus is switched on only at the end.
        /// </summary>
        public void LastActivityOnLoad()
        {
                IContainerActionHandler th = BaseMonitor.Instance;
                if (th != null)
                {
                    IReeferContainer cont = th.WhichContainerIsSelected();
                    if (cont != null)
                    {
                        // SetSelectedContainer itself sets m_ReactOnFocusChange to true once it
                        // has moved the focus.
                        SetSelectedContainer(cont);
                    }
                    // This handler is removed again in Close.
                    th.ContainerSelectedEvent += new EventHandler<ContainerSelectedEventArgs>(BaseMonitor_ContainerSelectedEvent);
                }
                // Also set when BaseMonitor has no instance, so the grid reports its own
                // selections in that case too.
                m_ReactOnFocusChange = true;
        }

        private void BaseMonitor_ContainerSelectedEvent(object sender, ContainerSelectedEventArgs e)
        {
            // Events raised by this grid are ignored. Reacting is switched off before the focus
            // moves, so SelectionChanged does not report the move back.
            if (e.WhereSelected != this)
            {
                m_ReactOnFocusChange = false;
                // e.Container is matched by Id. If it is not in this list, the first row gets the
                // focus.
                SetSelectedContainer(e.Container);
            }
        }

        /// <summary>
        /// Walks every row handle, so the cost grows with the list. Example: if the container sits
        /// at handle 7, the selection is cleared, handle 7 is selected and focused, and the method
        /// returns. irc must not be null, because its Id is read for each row.
        /// </summary>
        private void SetSelectedContainer(IReeferContainer irc)
        {
            lock (ActiveGridView)
            {
                for (int row = 0; row < ActiveGridView.RowCount; row++)
                {
                    IReeferContainer cont = GetIReeferContainer(row);
                    // Containers are matched by Id, not by row position.
                    if (cont != null && cont.Id.Equals(irc.Id))
                    {
                        // Clearing first leaves only the matched row selected, since multiple
                        // selection is on.
                        ActiveGridView.ClearSelection();
                        ActiveGridView.SelectRow(row);
                        // Selecting and focusing can raise SelectionChanged. When called from
                        // BaseMonitor_ContainerSelectedEvent, reacting is off at this point, so
                        // nothing is reported back.
                        ActiveGridView.FocusedRowHandle = row;
                        m_ReactOnFocusChange = true;
                        return;
                    }
                }
            }
            // When the container is not in this list, the selection is cleared and the first row
            // is focused.
            ActiveGridView.ClearSelection();
            // Handle 0 is focused even when the list is empty.
            ActiveGridView.FocusedRowHandle = 0;
            m_ReactOnFocusChange = true;
        }

        /// <summary>
        /// ShowContainerAlarms Event - signals that alarms for selected container should be brought to front and be selected
        /// </summary>
        public event EventHandler<ShowContainerAlarmsEventArgs> ShowContainerAlarms;

        /// <summary>
        /// Clean Up any Resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposing releases the component container, which owns the binding sources created
            // in Initialized.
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
        /// Stops selections from being broadcast while the view is closing.
        /// </summary>
        public void AboutToClose()
        {
            // Only the reporting of selections is stopped here. Close does the rest of the
            // cleanup.
            m_ReactOnFocusChange = false;
        }

        /// <summary>
        /// Close this view
        /// </summary>
        public override void Close()
        {
            // The timer is stopped first, so no RefreshData runs while handlers and references are
            // being released.
            m_RefreshTimer.Enabled = false;
            // Removing with a new delegate works because delegates compare equal when they point
            // to the same method on the same object.
            m_RefreshTimer.Tick -= new EventHandler(RefreshTimer_Tick);

            GridDoubleClicked -= new EventHandler<GridDoubleClickedEventArgs>(OnDoubleClick);
            ActiveGridView.SelectionChanged -= ActiveGridView_SelectionChanged;
            // The filter-panel handler was only attached for locked lists.
            if (m_IsLockedList)
                ActiveGridView.CustomDrawFilterPanel -= new CustomDrawObjectEventHandler(ActiveGridView_CustomDrawFilterPanel);
            // With the binding source cleared, MainView_CustomUnboundColumnData skips its work and
            // GetIReeferContainerBySourceHandle returns null if the grid asks for values later.
            m_containerBindingSource = null;
            m_alarmBindingSource = null;
            m_alarmBroker = null;
            m_containerBroker = null;
            m_RcEvLogBroker = null;
            m_alarmsForOwner = null;
            IContainerActionHandler th = BaseMonitor.Instance;
            // Unsubscribes the handler added in LastActivityOnLoad. base.Close runs last, after
            // this grid's own cleanup.
            th.ContainerSelectedEvent -= new EventHandler<ContainerSelectedEventArgs>(BaseMonitor_ContainerSelectedEvent);
            base.Close();
        }

        #endregion

        /// <summary>
        /// Forwards the old name and the new layout to BaseMonitor.
        /// </summary>
        public override void NewLayoutCreated(string oldName, LayoutSetting layoutSetting)
        {
            BaseMonitor.Instance.NewContainerSummaryCreated(oldName, layoutSetting);
        }

        /// <summary>
        /// Forwards the name of the deleted layout to BaseMonitor.
        /// </summary>
        public override void LayoutDeleted(string oldName)
        {
            BaseMonitor.Instance.ContainerSummaryDeleted(oldName);
        }


        protected override string Description
        {
            get
            {
                return "Container Summary";
            }
        }


        /// <summary>
        /// Short and long descriptions both return the translated field name, so the two read the
        /// same.
        /// </summary>
        protected override string ShortDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }

        protected override string LongDescription(string fieldName)
        {
            return Translator.Translate(fieldName);
        }

        /// <summary>
        /// Example for the four-pole list: fourpole is true and defaultBands stays true, so
        /// Standard Info, Manifest, Communication Info, Defrost, Machinery and Miscellaneous are
        /// shown. Diagnostics, Temperature, Cargo Probes and the others are hidden, and
        /// c_FourpoleListFilter is set. A user layout whose name matches no constant gets the
        /// default bands and no prepared filter.
        /// </summary>
        protected override void BuildDefaultColumnStyles()
        {
            // The special behaviour is chosen by comparing the current layout name with the
            // list-name constants. A renamed copy of a prepared list gets the default treatment.
            bool allContainers = CurrentLayout.Name.Equals(c_AllContainersListName);
            bool modemMissing = CurrentLayout.Name.Equals(c_ModemMissingList);
            bool modemAvailable = CurrentLayout.Name.Equals(c_ModemAvailableList);
            bool modemRemedy = CurrentLayout.Name.Equals(c_ModemRemedyList);
            // modemLists joins the available and remedy lists. The missing list is tested
            // separately in most conditions below.
            bool modemLists = modemAvailable || modemRemedy;
            bool obsolete = CurrentLayout.Name.Equals(c_ObsoleteList);
            bool communicStatistics = CurrentLayout.Name.Equals(c_CommunicStatisticsList);
            bool communicStatisticsExt = CurrentLayout.Name.Equals(c_CommunicStatisticsExtendedList);
            bool setPointsDiffer = CurrentLayout.Name.Equals(c_SetpointsDifferList);
            bool containersInAlarm = CurrentLayout.Name.Equals(c_ContainersInAlarmList);
            bool rdc = CurrentLayout.Name.Equals(c_RDCcontainersList);
            bool cmn = CurrentLayout.Name.Equals(c_CMNlist);
            bool fourpole = CurrentLayout.Name.Equals(c_FourpoleList);
            bool controllerSoftware = CurrentLayout.Name.Equals(c_ControllerSoftwareList);
            bool green = CurrentLayout.Name.Equals(c_GreenList);
            // The communication-statistics, modem and obsolete lists use their own band selection.
            // Every other layout, including user layouts, shows the default bands.
            bool defaultBands = !communicStatistics && !modemLists && !modemMissing && !obsolete && !communicStatisticsExt;

            BandedGridView bandView = ActiveGridView as BandedGridView;

            GridBand band;
            // Each MoveTo(1) puts the band right after Standard Info and pushes the earlier ones
            // to the right. The final order is the reverse of the calls. For the remedy list,
            // Temperature ends up before Communication Info.
            if (modemLists)
            {
                band = bandView.Bands["Communication Info"];
                // Example: starting from Standard Info, Manifest, Communication Info, Temperature,
                // this gives Standard Info, Communication Info, Manifest, Temperature. The remedy
                // list then moves Temperature to position 1 as well.
                bandView.Bands.MoveTo(1, band);
                if (modemRemedy)
                {
                    band = bandView.Bands["Temperature"];
                    bandView.Bands.MoveTo(1, band);
                }
            }
            else if (fourpole)
            {
                // For the four-pole list the order after Standard Info becomes Machinery, Defrost,
                // Communication Info, Miscellaneous.
                band = bandView.Bands["Miscellaneous"];
                bandView.Bands.MoveTo(1, band);
                band = bandView.Bands["Communication Info"];
                bandView.Bands.MoveTo(1, band);
                band = bandView.Bands["Defrost"];
                bandView.Bands.MoveTo(1, band);
                band = bandView.Bands["Machinery"];
                bandView.Bands.MoveTo(1, band);
            }

            // Holds every column name once. Each band's CheckColumnsSetup removes the columns it
            // sets up. A name set up twice throws there, and a name left over throws at the end of
            // this method.
            var colsToSetup = new List<string>();
            // Names are taken from every column in the view, bound and unbound alike.
            foreach (BandedGridColumn gc in ActiveGridView.Columns)
                colsToSetup.Add(gc.Name);

            #region Standard Info
            band = bandView.Bands["Standard Info"];
            // Each entry gives the column, its width, its caption and its default visibility.
            // Location and ContainerID are visible in every layout. Alarms shows only where the
            // default bands are used, and the newest-alarm columns only on the alarm and RDC
            // lists.
            var cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] {CompleteDatapointColumn("Generic_LoadData_Location", 80, true)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["ContainerID"], 100, "ContainerID", true)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["Alarms"], 50, "Alms", defaultBands)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["IsSpecialReefer"], 50, "Special", false)
                , CompleteDatapointColumn("Generic_General_RunningMode", 100, false)
                , CompleteDatapointColumn("Generic_General_RunningState", 100, false)
                , CompleteDatapointColumn("Generic_General_InRange", 50, fourpole)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["NewestAlarmText"], 250, "Newest alarm if any", containersInAlarm || rdc)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["NewestAlarmUTC"], 106, "Newest alarm UTC", containersInAlarm || rdc)
                , CompleteDatapointColumn("Generic_General_EfficiencyMode", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_RunningSubMode",100,false)
            });
            ActiveGridView.Columns["ContainerID"].ToolTip = Translator.Translate("Container ID");
            ActiveGridView.Columns["Alarms"].ToolTip = Translator.Translate("Number of alarms");
            ActiveGridView.Columns["IsSpecialReefer"].ToolTip = Translator.Translate("Marked as Special Reefer");
            ActiveGridView.Columns["NewestAlarmText"].ToolTip = Translator.Translate("Newest alarm on this container, if any");
            ActiveGridView.Columns["NewestAlarmUTC"].ToolTip = Translator.Translate("Time (UTC) of newest alarm on this container, if any");
            // The third argument controls whether the band itself is visible. The per-column flags
            // only matter inside a visible band.
            SetupColumnsBanded(band, cols, true);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Manifest
            band = bandView.Bands["Manifest"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_LoadData_LoadPort", 100, defaultBands && !containersInAlarm && !setPointsDiffer && !controllerSoftware && !cmn && !fourpole)
                , CompleteDatapointColumn("Generic_LoadData_DischargePort", 100, (defaultBands && !controllerSoftware) || modemLists)
                , CompleteDatapointColumn("Generic_LoadData_FreeText", 100, modemLists || modemMissing || obsolete || controllerSoftware || fourpole)
                , CompleteDatapointColumn("Generic_LoadData_NatureOfCargo", 100, modemLists)
                , CompleteDatapointColumn("Generic_LoadData_Size", 100, false)
                , CompleteDatapointColumn("Generic_LoadData_ClientCode", 100, containersInAlarm || controllerSoftware || rdc || modemLists)
                , CompleteDatapointColumn("Generic_LoadData_FanSetting", 100, false)
                , CompleteDatapointColumn("Generic_LoadData_Drain", 100, false)
                , CompleteDatapointColumn("Generic_LoadData_BulpMode", 100, false)
                , CompleteDatapointColumn("Generic_LoadData_DefrostTemperature", 100, false)
                , CompleteDatapointColumn("Generic_LoadData_DefrostInterval", 100, false)
            });
            // Manifest shows on default layouts and on the modem and obsolete lists. The two
            // statistics lists hide it.
            SetupColumnsBanded(band, cols, defaultBands || modemLists || modemMissing || obsolete);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Communication Info
            band = bandView.Bands["Communication Info"];
            // For an ordinary user layout only Monitored starts visible in this band. The modem
            // lists show the expected-modem columns instead, and the statistics lists show Online
            // and SlaveModem.
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_General_Online", 60, communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Internal_OnlineDataOK", 60, obsolete || modemRemedy || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Internal_Monitored", 60, !modemLists && !modemMissing)
                , CompleteDatapointColumn("Generic_Internal_ContainerIsObsolete", 50, obsolete)
                , CompleteDatapointColumn("Generic_Internal_Source", 80, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Internal_ModemExpected", 50, modemLists || modemMissing || obsolete)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["ModemExpSerial"], 70, "ModemExpSerial", modemLists)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["ExpControllerType"], 140, "ExpControllerType", modemLists)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["HistoricModemInfoDate"], 70, "HistoricModemInfoDate", modemLists)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["HasData"], 60, "HasData", communicStatistics)
                , CompleteDatapointColumn("Generic_Modem_SlaveModem", 200, communicStatistics || communicStatisticsExt)
            });
            // The columns that depend on an option are added to the setup only when they were
            // created, matching the creation code in Initialized.
            if (m_IncludeT17datapoints)
            {
                // BluetoothAddress is set up but hidden in every layout. IMEI shows only on the
                // extended statistics list.
                cols.Add(CompleteDatapointColumn("Generic_Modem_BluetoothAddress", 120, false));
                cols.Add(CompleteDatapointColumn("Generic_General_IMEI", 110, communicStatisticsExt));
            }
            if (m_IncludeCMNdatapoints)
                cols.Add(CompleteDatapointColumn("Generic_Internal_LGPRSmonitored", 60, communicStatisticsExt));
            ActiveGridView.Columns["ModemExpSerial"].ToolTip = Translator.Translate("Historically last reported serial number of modem on this container, if any");
            ActiveGridView.Columns["ExpControllerType"].ToolTip = Translator.Translate("Historically last reported controller type on this container, if any");
            ActiveGridView.Columns["HistoricModemInfoDate"].ToolTip = Translator.Translate("Date when exp. modem and controller data was recorded in global monitoring server file, if any");
            ActiveGridView.Columns["HasData"].ToolTip = Translator.Translate("Data received from controller and not obsolete");
            SetupColumnsBanded(band, cols, true);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Diagnostics
            band = bandView.Bands["Diagnostics"];
            // Most counters show on the two statistics lists. NoCommTime, the delete flag, the
            // first-update time and the external update time start hidden in every layout.
            cols = new List<ColumnSetupInfoBanded>(
                new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_Diagnostic_CurrentMasterNetNo", 60, obsolete || communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_CurrentMasterNodeNo", 68, obsolete || communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_MessageCount", 69, obsolete || communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_InvalidCount", 60, communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_NoResponseCount", 60, communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_LoginCount", 56, communicStatistics || communicStatisticsExt)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["OnlineRatio%"], 64, "%Online", obsolete || communicStatistics || communicStatisticsExt)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["MessageErrors"], 69, "MsgErrors", communicStatistics || communicStatisticsExt)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["NoCommTime"], 70, "NoCommTime", false)
                , CompleteDatapointColumn("Generic_Diagnostic_LoadData_CouldNotBeDeleted", 50, false)
                , CompleteDatapointColumn("Generic_Diagnostic_LoadData_FirstUpdateUTC", 100, false)
                , new ColumnSetupInfoBanded(ActiveGridView.Columns["PlanningDataAge"], 64, "PDage", modemLists || modemMissing || obsolete)
                , CompleteDatapointColumn("Generic_Diagnostic_FirstLoginUTC", 100, communicStatistics || controllerSoftware || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_LastLoginUTC", 100, communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_LastPollTryUTC", 100, communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_LastPollAnswerUTC", 100, communicStatistics || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Diagnostic_LastUpdated_Externally", 110, false)
                , CompleteDatapointColumn("Generic_General_ControllerConnected", 50, false)
                , CompleteDatapointColumn("Generic_General_OnPCT", 50, communicStatisticsExt)
                });
            if (m_IncludeCMNdatapoints)
                cols.Add(CompleteDatapointColumn("Generic_Diagnostic_LastUpdated_LGPRS", 110, communicStatisticsExt));
            ActiveGridView.Columns["OnlineRatio%"].ToolTip = Translator.Translate("Percentage of total time container has been online");
            ActiveGridView.Columns["PlanningDataAge"].ToolTip = Translator.Translate("Hours since Planning Data was first imported for this container");
            ActiveGridView.Columns["MessageErrors"].ToolTip = Translator.Translate("Message errors. In parantheses: Percentage of total message count");
            ActiveGridView.Columns["NoCommTime"].ToolTip = Translator.Translate("Number of minutes passed since last succesful communication");
            // The band is shown for the modem, obsolete, statistics and controller-software lists.
            SetupColumnsBanded(band, cols, modemLists || modemMissing || obsolete || communicStatistics || controllerSoftware || communicStatisticsExt);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Temperature
            band = bandView.Bands["Temperature"];
            // Load temperature shows on the setpoint and modem lists. Setpoint, supply and return
            // show on default layouts, and the extra sensors start hidden.
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_LoadData_Temperature", 100, setPointsDiffer || modemLists)
                , CompleteDatapointColumn("Generic_Setpoint_Temperature", 100, defaultBands || obsolete || modemRemedy)
                , CompleteDatapointColumn("Generic_Measurement_SupplyTemp", 100, defaultBands)
                , CompleteDatapointColumn("Generic_Measurement_ReturnTemp", 100, defaultBands)
                , CompleteDatapointColumn("Generic_Measurement_AmbientTemp", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_Supply1Sensor", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_Supply2Sensor", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_Return1Sensor", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_Return2Sensor", 100, false)
            });
            // The && !fourpole hides Temperature for the four-pole list even though defaultBands
            // is true there.
            SetupColumnsBanded(band, cols, (modemLists || defaultBands || obsolete) && !fourpole);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Cargo Probes
            band = bandView.Bands["Cargo Probes"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_Measurement_USDA1Temp", 100, true)
                , CompleteDatapointColumn("Generic_Measurement_USDA2Temp", 100, true)
                , CompleteDatapointColumn("Generic_Measurement_USDA3Temp", 100, true)
                , CompleteDatapointColumn("Generic_Measurement_USDA4Temp", 100, false)
            });
            // Cargo Probes is shown only for the RDC list, with the first three probes visible.
            SetupColumnsBanded(band, cols, rdc);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Humidity
            band = bandView.Bands["Humidity"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_LoadData_Humidity", 100, true)
                , CompleteDatapointColumn("Generic_Setpoint_Humidity", 100, true)
                , CompleteDatapointColumn("Generic_Measurement_Humidity", 100, true)
                , CompleteDatapointColumn("Generic_General_HumidityControlMode", 60, true)
            });
            // Humidity, Ventilation, CA, Pre Trip Inspection and Configuration are passed false
            // for every layout name, so they start hidden whatever list is open.
            SetupColumnsBanded(band, cols, false);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Ventilation
            band = bandView.Bands["Ventilation"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_LoadData_FreshAirExchangeAbsolute", 100, true)
                , CompleteDatapointColumn("Generic_LoadData_FreshAirExchangeRelative", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_FreshAirExchangeAbsolute", 100, true)
                , CompleteDatapointColumn("Generic_Measurement_FreshAirExchangeRelative", 100, false)
                , CompleteDatapointColumn("Generic_Setpoint_FreshAirExchangeAbsolute", 100, true)
                , CompleteDatapointColumn("Generic_Setpoint_FreshAirExchangeRelative", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_FreshAirExchangeDelay", 100, false)
            });
            SetupColumnsBanded(band, cols, false);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region CA
            band = bandView.Bands["CA"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_LoadData_O2", 60, true)
                , CompleteDatapointColumn("Generic_Setpoint_O2", 60, true)
                , CompleteDatapointColumn("Generic_Measurement_O2", 60, true)
                , CompleteDatapointColumn("Generic_LoadData_CO2", 60, true)
                , CompleteDatapointColumn("Generic_Setpoint_CO2", 60, true)
                , CompleteDatapointColumn("Generic_Measurement_CO2", 60, true)
                , CompleteDatapointColumn("Generic_Measurement_N2", 60, true)
            });
            SetupColumnsBanded(band, cols, false);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Defrost
            band = bandView.Bands["Defrost"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_General_Defrosting", 50, true)
                , CompleteDatapointColumn("Generic_Setpoint_DefrostTermination", 50, !fourpole)
                , CompleteDatapointColumn("Generic_General_DefrostInterval", 100, !fourpole)
                , CompleteDatapointColumn("Generic_General_TimeForNextDefrost", 100, !fourpole)
                , CompleteDatapointColumn("Generic_General_TimeForLastDefrost", 100, !fourpole)
            });
            // Defrost is shown only for the four-pole list, where just the Defrosting column is
            // visible.
            SetupColumnsBanded(band, cols, fourpole);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Pre Trip Inspection
            band = bandView.Bands["Pre Trip Inspection"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_General_TimeForLastPassedPTI", 100, true)
                , CompleteDatapointColumn("Generic_General_TimeForLastPassedBriefPTI", 100, true)
                , CompleteDatapointColumn("Generic_General_SmartPTIenabled", 50, false)
                , CompleteDatapointColumn("Generic_General_DaysSmartPTIvalid", 80, false)
                , CompleteDatapointColumn("Generic_General_PTIstatus", 80, false)
            });
            SetupColumnsBanded(band, cols, false);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Controller
            band = bandView.Bands["Controller"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_General_ControllerType", 200, obsolete || communicStatistics || controllerSoftware || communicStatisticsExt)
                , CompleteDatapointColumn("Generic_General_ControllerSoftwareVersion", 100, controllerSoftware)
                , CompleteDatapointColumn("Generic_General_ControllerHardwareVersion", 100, controllerSoftware)
                , CompleteDatapointColumn("Carrier_General_HasExternalDatacorder", 50, false)
                , CompleteDatapointColumn("Generic_General_ControllerSerial", 100, controllerSoftware)
                , CompleteDatapointColumn("ThermoKing_General_ControllerId", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_Unit_Id", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_ControllerCaptionText", 100, false)
            });
            // Controller shows for the obsolete, statistics and controller-software lists. Only
            // the controller-software list adds the software, hardware and serial columns.
            SetupColumnsBanded(band, cols, obsolete || communicStatistics || controllerSoftware || communicStatisticsExt);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Machinery
            band = bandView.Bands["Machinery"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_Measurement_SuctionPressure", 100, !fourpole)
                , CompleteDatapointColumn("Generic_Measurement_DischargePressure", 100, !fourpole)
                , CompleteDatapointColumn("Generic_Measurement_CurrentDraw", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_BatteryTemp", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_BatteryVoltage", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_EvaporatorTemp", 100, !fourpole)
                , CompleteDatapointColumn("Generic_Measurement_CondenserTemp", 100, !fourpole)
                , CompleteDatapointColumn("Generic_Measurement_CompressorTemp", 100, !fourpole)
                , CompleteDatapointColumn("Generic_Measurement_Compressor2Temp", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_LimitedCapacity", 50, false)
                , CompleteDatapointColumn("Generic_General_CondenserMotorStatus", 80, cmn)
                , CompleteDatapointColumn("Generic_General_EvaporatorMotorStatus", 80, cmn)
                , CompleteDatapointColumn("Generic_Measurement_CurrentPhaseA", 100, cmn)
                , CompleteDatapointColumn("Generic_Measurement_CurrentPhaseB", 100, cmn)
                , CompleteDatapointColumn("Generic_Measurement_CurrentPhaseC", 100, cmn)
                , CompleteDatapointColumn("Generic_Measurement_SuctionTemperature", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_DischargeTemperature", 100, false)
                , CompleteDatapointColumn("Generic_Measurement_Voltage", 100, cmn)
                , CompleteDatapointColumn("Generic_Measurement_Frequency", 100, cmn)
                , CompleteDatapointColumn("Fourpole_General_CompressorRunning", 60, fourpole)
            });
            // For the CMN list, the pressures and temperatures show along with motor status, phase
            // currents, voltage and frequency. For the four-pole list only the compressor-running
            // column shows.
            SetupColumnsBanded(band, cols, (cmn || fourpole));
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Miscellaneous
            band = bandView.Bands["Miscellaneous"];
            cols = new List<ColumnSetupInfoBanded>(
            new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_General_ControllerTime", 100, false)
                , CompleteDatapointColumn("Generic_General_LogInterval", 100, false)
                , CompleteDatapointColumn("Generic_General_TripStart", 100, false)
                , CompleteDatapointColumn("Generic_General_GPS_Longitude", 100, cmn)
                , CompleteDatapointColumn("Generic_General_GPS_Latitude", 100, cmn)
                , CompleteDatapointColumn("Generic_General_GPS_Location", 160, false)
                , CompleteDatapointColumn("RDC_General_NoteText",100,rdc)
                , CompleteDatapointColumn("RDC_General_LastUpdated",120,rdc)
                , CompleteDatapointColumn("Generic_Internal_RDCdataOK",50,rdc)
                , CompleteDatapointColumn("Generic_Internal_TemperatureSetpointIsOK", 80, false)
                , CompleteDatapointColumn("Generic_Internal_SupplyDiffSP", 100, false)
                , CompleteDatapointColumn("Generic_Internal_ReturnDiffSP", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_Power_On", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_Last_Power_Off", 100, false)
                , CompleteDatapointColumn("ThermoKing_General_UnitReengageTime", 100, false)
                , CompleteDatapointColumn("Generic_General_PowerStatus", 80, cmn)
                , CompleteDatapointColumn("Generic_General_ASCmode", 50, false)
                , CompleteDatapointColumn("Generic_General_ACTmode", 50, false)
                , CompleteDatapointColumn("Fourpole_General_StationID", 80, fourpole)
                , CompleteDatapointColumn("Fourpole_General_PlugNo", 50, fourpole)
            });
            // Miscellaneous shows for the RDC, CMN and four-pole lists, each with its own columns:
            // the RDC note data, GPS and power status, or station and plug.
            SetupColumnsBanded(band, cols, (rdc || cmn || fourpole));
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            #region Configuration
            band = bandView.Bands["Configuration"];
            cols = new List<ColumnSetupInfoBanded>(
                new ColumnSetupInfoBanded[] { CompleteDatapointColumn("ThermoKing_Config_Size", 50, true)
                , CompleteDatapointColumn("ThermoKing_Config_EvaporatorFanType", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_CondenserFanType", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_AfamMotorType", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_CaMode", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_EconomyMode", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_BulbMode", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_HumidityMode", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_FreshAirExchangeMode", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_WaterCooledOperation", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_EconomyMin", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_EconomyMax", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_USDA1Correction", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_USDA2Correction", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_USDA3Correction", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_USDA4Correction", 100, true)
                , CompleteDatapointColumn("ThermoKing_Config_InRangeTempLimit", 100, true)
            });
            SetupColumnsBanded(band, cols, false);
            CheckColumnsSetup(band, cols, colsToSetup);
            #endregion
            if (m_IncludeT17datapoints)
            {
                #region RMMplus
                band = bandView.Bands["RMMplus"];
                cols = new List<ColumnSetupInfoBanded>(
                new ColumnSetupInfoBanded[] { CompleteDatapointColumn("Generic_Modem_SoftwareVersion", 160, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Modem_FirmwareVersion",160,communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Modem_PowerlineCPU_HWversion", 160, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Modem_PowerlineCPU_SWversion", 160, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Modem_DIDAinfo", 160, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Modem_DefaultPowerlineID", 160, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_Internal_LGPRSmisc", 160, communicStatisticsExt)
                , CompleteDatapointColumn("Generic_General_ExpectedWakeupPeriod", 80, communicStatisticsExt)
                });
                // RMMplus is visible only on the extended statistics list, where all its columns
                // show.
                SetupColumnsBanded(band, cols, communicStatisticsExt);
                CheckColumnsSetup(band, cols, colsToSetup);
                #endregion
            }

            // The prepared lists put their full filter expression on the Location column. The
            // expression refers to other columns too, so it acts as a filter on the whole view.
            if (modemMissing)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_ModemMissingFilter);

            // The name constants all differ, so at most one of these filters is set. A layout
            // whose name matches none of them gets no filter here.
            if (modemAvailable)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_ModemAvailableFilter);

            if (obsolete)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_ObsoleteFilter);

            if (communicStatistics)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_CommunicStatisticsFilter);

            if (communicStatisticsExt)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_CommunicStatisticsExtendedFilter);

            if (setPointsDiffer)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_SetpointsDifferFilter);

            if (containersInAlarm)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_ContainersInAlarmFilter);

            if (rdc)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_RDCcontainersFilter);

            if (controllerSoftware)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_ControllerSoftwareFilter);

            if (modemRemedy)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_ModemRemedyFilter);

            if (green)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_GreenListFilter);

            if (cmn)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_CMNlistFilter);

            if (fourpole)
                ActiveGridView.Columns[ContainerDataPoint.Generic_LoadData_Location.ToString()].FilterInfo = new ColumnFilterInfo(c_FourpoleListFilter);

            // The all-containers list and these extra lists keep their filter fixed. Filter
            // editing is switched off and the filter panel loses its close and enable buttons.
            if (allContainers || modemMissing || modemAvailable || obsolete || communicStatistics || green || communicStatisticsExt)
            {
                // The prepared lists, including remedy, RDC, CMN and four-pole, are not in this
                // set and keep filter editing.
                m_IsLockedList = true;
                ActiveGridView.OptionsCustomization.AllowFilter = false;
                // Close removes this handler only when m_IsLockedList is set, which matches this
                // attach.
                ActiveGridView.CustomDrawFilterPanel += new CustomDrawObjectEventHandler(ActiveGridView_CustomDrawFilterPanel);
            }
            // Any column that no band set up aborts the setup. A column added to the grid
            // therefore has to be listed in some band's setup.
            if (colsToSetup.Count > 0)
                throw new System.InvalidOperationException("Column " + colsToSetup[0] + " not set up");
        }

        void ActiveGridView_CustomDrawFilterPanel(object sender, CustomDrawObjectEventArgs e)
        {
            GridFilterPanelInfoArgs info = e.Info as GridFilterPanelInfoArgs;
            // Argument types other than the filter panel's are left untouched.
            if (info == null) return;
            // Empty bounds hide the close and activate buttons of the filter panel, so a locked
            // list's filter cannot be removed or switched off.
            info.CloseButtonInfo.Bounds = Rectangle.Empty;
            info.ActiveButtonInfo.Bounds = Rectangle.Empty;
        }

        /// <summary>
        /// Any failure here, whether an unknown enum name or a missing column, is reported as an
        /// ArgumentException with the datapoint name.
        /// </summary>
        private ColumnSetupInfoBanded CompleteDatapointColumn(string datapointName, int colWidth, bool isVisible)
        {
            try
            {
                ContainerDataPoint dp = (ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint), datapointName);
                // Caption and tooltip come from the short and the full datapoint names for the
                // current IsTerminal mode, and both are translated.
                var caption = Translator.Translate(ContainerDataPointConverter.ShortContainerDataPointName(dp, IsTerminal));
                ActiveGridView.Columns[datapointName].ToolTip = Translator.Translate(ContainerDataPointConverter.FullContainerDataPointName(dp, IsTerminal));
                // Example: CompleteDatapointColumn("Generic_LoadData_Location", 80, true) parses
                // the enum, sets the column's tooltip and returns the setup for an 80-wide column
                // that starts visible.
                return new ColumnSetupInfoBanded(ActiveGridView.Columns[datapointName], colWidth, caption, isVisible);
            }
            catch
            {
                throw new ArgumentException("Datapoint name " + datapointName + " not recognized");
            }
        }

        #region FlashingGrid abstract and public methods
        /// <summary>
        /// Example: alarms [active acknowledged, active unacknowledged] give Steady on the first
        /// and then return Flash on the second. [inactive, active acknowledged] gives Steady. A
        /// container with no entry in the map gives None.
        /// </summary>
        protected override FlashStyle GetRowDisplayStyle(ColumnView gridView, int rowHandle)
        {
            object containerID = null;
            try
            {
                // A row handle that is not valid yet throws here. The row then simply gets no
                // style.
                containerID = ActiveGridView.GetRowCellValue(rowHandle, "ContainerID");
            }
            catch (InvalidOperationException)
            {
                // Wrong Rowhandle. Can happen on first containers added.
            }
            FlashStyle flashStyle = FlashStyle.None;
            // Flash wins over Steady. One active, unacknowledged alarm returns Flash at once.
            // Active but acknowledged alarms give Steady. Alarms that are no longer active leave
            // the row unstyled.
            if (containerID != null && m_alarmsForOwner.ContainsKey((string)containerID))
                foreach (IAlarm a in m_alarmsForOwner[(string)containerID])
                {
                    if (a.InAlarm == true && a.IsAcked == false)
                        return FlashStyle.Flash;
                    else if (a.InAlarm == true)
                        flashStyle = FlashStyle.Steady;
                }
            return flashStyle;
        }
        protected override IReeferContainer GetIReeferContainer(int rowhandle)
        {
            // Negative handles do not map to a data row, so null is returned.
            if (rowhandle < 0) return null;
            // Maps the view handle to the binding-source index, so sorted and filtered views still
            // return the right container.
            int sourceRowIndex = ActiveGridView.GetDataSourceRowIndex(rowhandle);
            return m_containerBindingSource[sourceRowIndex] as IReeferContainer;
        }
        protected override IReeferContainer GetIReeferContainerBySourceHandle(int sourceHandle)
        {
            // Takes a source index directly, with no view mapping, and returns null once Close has
            // cleared the binding source.
            if (sourceHandle < 0 || m_containerBindingSource == null) return null;
            return m_containerBindingSource[sourceHandle] as IReeferContainer;
        }
        /// <summary>
        /// Called with a changed business object. Anything that is not a container is ignored.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
            IReeferContainer iReeferContainer = e.Object as IReeferContainer;
            if (null == iReeferContainer) return;
            if (ActiveGridView != null)
            {
                // The container's position in the source list is turned into the view's row
                // handle, so only that row is redrawn.
                int viewHandle = ActiveGridView.GetRowHandle(iReeferContainer.IndexInList);
                ActiveGridView.RefreshRow(viewHandle);
            }
        }
        #endregion

        protected override LayoutOwnerDetails LayoutData
        {
            get
            {
                // Layout settings for this grid are stored under the Containers owner.
                return LayoutOwners[LayoutOwner.Containers];
            }
        }

        protected override bool FixedColumnWidthInPrint(GridColumn gc)
        {
            // The ContainerID column keeps its width when printing.
            return gc.Name.ToLower().Equals("colcontainerid");
        }

        /// <summary>
        /// Two rules are checked here. Every grid column owned by the band must appear in the
        /// band's setup list, and every setup entry must still be pending in columnsToSetup. Each
        /// entry is then removed, so a second setup of the same column throws.
        /// </summary>
        private void CheckColumnsSetup(GridBand band, List<ColumnSetupInfoBanded> bandSetup, List<string> columnsToSetup)
        {
            bool found;
            // Example: a column given Humidity as owner band in Initialized but left out of the
            // Humidity list makes this loop throw when the Humidity section runs.
            foreach (BandedGridColumn c in ActiveGridView.Columns)
            {
                if (c.OwnerBand == band)
                {
                    found = false;
                    foreach (ColumnSetupInfoBanded csi in bandSetup)
                        if (csi.Column == c)
                        {
                            found = true;
                            break;
                        }
                    if (!found)
                        throw new ArgumentException("Column " + c.Name + " not setup in band " + band.Name);
                }
            }
            foreach (ColumnSetupInfoBanded csi in bandSetup)
            {
                // A second setup of a column throws InvalidOperationException, while a band column
                // missing from its list throws ArgumentException above.
                if (!columnsToSetup.Contains(csi.Column.Name))
                    throw new InvalidOperationException("Column " + csi.Column.Name + " allready set up");
                columnsToSetup.Remove(csi.Column.Name);
            }
        }

        protected override DevExpress.XtraBars.PopupMenu GetContextMenuMenu()
        {
            // The base menu and this class's ContextMenu are merged on every call, so the item
            // states below are set again each time a menu is requested.
            DevExpress.XtraBars.PopupMenu ret = PopupMenuHelper.MergeMenus(base.GetContextMenuMenu(), ContextMenu);
            // The reset-counters item is made visible only on the two communication-statistics
            // lists.
            if (CurrentLayout.Name.Equals(c_CommunicStatisticsList) || CurrentLayout.Name.Equals(c_CommunicStatisticsExtendedList))
            {
                but_ResetCounters.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            // On locked layouts, saving and deleting are disabled. Otherwise saving is enabled
            // only after a layout change.
            if (CurrentLayout.Locked)
            {
                // Save As is left enabled here, so a locked layout can still be copied under a new
                // name.
                but_SaveLayout.Enabled = false;
                but_DeleteThisLayout.Enabled = false;
            }
            else
                but_SaveLayout.Enabled = LayoutChanged;
            return ret;
        }

        protected override void OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Records where the right-click landed before the menu is built.
            CurrentHitInfo = ActiveGridView.CalcHitInfo(e.Point);
            // Clearing e.Menu suppresses the grid's own menu. The selected containers and this
            // view's menu go to BaseMonitor instead.
            e.Menu = null;

            // The user has right-clicked, bring up menu to handle container actions
            int[] selectedRowHandles = ActiveGridView.GetSelectedRows(); // Returns array of grid controller handles :-(
            List<IReeferContainer> containers = new List<IReeferContainer>();

            // Each selected handle becomes one list entry, in the order GetSelectedRows returns
            // them. An entry is null if its row does not hold a container.
            foreach (int selectedRowHandle in selectedRowHandles)
            {
                // Find right grid controller handle. We all hate messages saying: "Two onwers claim ....." :-(
                int sourceRowIndex = ActiveGridView.GetDataSourceRowIndex(selectedRowHandle);
                // The selected view handles are turned into data source indexes before the binding
                // source is read.
                IReeferContainer iReeferContainer = m_containerBindingSource[sourceRowIndex] as IReeferContainer;
                containers.Add(iReeferContainer);
            }
            // The list is empty when no rows are selected. BaseMonitor receives it together with
            // the merged menu.
            BaseMonitor.Instance.HandleContainerAction(containers, GetContextMenuMenu());
        }

        public void ShowListsPopupMenu()
        {
            // Shows the merged menu at the mouse position without passing any containers.
            GetContextMenuMenu().ShowPopup(Control.MousePosition);
        }

        private void OnDoubleClick(object sender, GridDoubleClickedEventArgs e)
        {
            if (e.HitInfo.HitTest == GridHitTest.RowCell)
            {
                // Double-clicking a cell asks listeners to show that container's alarms. Clicks on
                // headers or group rows do nothing.
                int sourceRowIndex = ActiveGridView.GetDataSourceRowIndex(e.HitInfo.RowHandle);
                IReeferContainer iReeferContainer = m_containerBindingSource[sourceRowIndex] as IReeferContainer;
                // With no subscriber, a double-click does nothing further.
                if (ShowContainerAlarms != null)
                    ShowContainerAlarms.Invoke(this, new ShowContainerAlarmsEventArgs(iReeferContainer));
            }
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // Filtered rows are refreshed only when a filter is active, so containers whose data
            // changed move into or out of the filtered list. Unfiltered views skip the refresh.
            if (ActiveGridView.ActiveFilterEnabled)
            {
                ActiveGridView.RefreshData();
            }
        }

        protected void MainView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Cell styling comes entirely from the base class's datapoint handler.
            RowCellStyle_HandleDatapoints(e);
        }

        private void MainView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Negative list indexes are skipped because they do not point into the binding source.
            // The shared datapoint handler runs first and claims every datapoint column; only the
            // computed columns below fall through.
            if (e.ListSourceRowIndex >= 0 && m_containerBindingSource != null)
            {
                // The base handler gets the first try and returns true once it has filled the
                // cell. A computed field name must therefore not match a datapoint enum name, or
                // the base handler would take the cell first.
                bool alreadyHandled = CustomUnboundColumnData_HandleDatapoints(e);
                if (alreadyHandled) return;

                // The computed columns are matched by FieldName, which must equal the names given
                // to AddField in Initialized.
                if (e.Column.FieldName == "Alarms")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    // Alarms counts every alarm grouped under the container ID, acknowledged or
                    // not. Containers without an entry show 0.
                    if (m_alarmsForOwner.ContainsKey(reeferContainer.ContainerID))
                        e.Value = m_alarmsForOwner[reeferContainer.ContainerID].Count;
                    else
                        e.Value = 0;
                }
                else if (e.Column.FieldName == "OnlineRatio%")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    // The ratio comes from the container itself.
                    e.Value = reeferContainer.GetOnlineRatio();
                }
                else if (e.Column.FieldName == "PlanningDataAge")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    var dt = reeferContainer.GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC);
                    if (dt != null)
                    {
                        // The datapoint value is cast to DateTime, and the age is measured against
                        // ValrerenTime's current UTC time.
                        var start = (DateTime)dt;
                        var period = ValrerenTimeHandling.ValrerenTime.UtcNow.Subtract(start);
                        // Whole hours since the first planning-data import, truncated. Example:
                        // 26.9 h shows 26. A missing datapoint leaves the cell without a value.
                        e.Value = (int)period.TotalHours;
                    }
                }
                else if (e.Column.FieldName == "NewestAlarmUTC")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    IAlarm alarm = GetNewestAlarm(reeferContainer);
                    // An alarm without a time yields an empty cell instead of throwing on .UTC.
                    if (alarm == null || alarm.AlarmTime == null)
                        e.Value = null;
                    else
                        e.Value = alarm.AlarmTime.UTC.ToStandardDateAndTime();
                }
                else if (e.Column.FieldName == "NewestAlarmText")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    IAlarm alarm = GetNewestAlarm(reeferContainer);
                    // The text comes straight from the newest alarm, or null when the container
                    // has no alarms.
                    if (alarm == null)
                        e.Value = null;
                    else
                        e.Value = alarm.AlarmText;
                }
                else if(e.Column.FieldName=="HasData")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    IDataPoint dp=reeferContainer.GetDataPoint(ContainerDataPoint.Generic_Measurement_SupplyTemp);
                    bool hasData=false;
                    // HasData is true only when the supply temperature datapoint exists and is in
                    // the OK state. A datapoint in any error state counts as no data.
                    if(dp!=null&&dp.State==ErrorState.OK)
                        hasData=true;
                    e.Value=hasData;
                }
                else if (e.Column.FieldName == "ModemExpSerial")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    // ModemExpSerial, ExpControllerType and HistoricModemInfoDate share one broker
                    // lookup per container. The lookup is repeated only when the container ID
                    // changes, so the three columns of one row cost a single GetEquipmentData
                    // call.
                    if (m_LastRetrievedEquipmentData == null || !m_LastRetrievedEquipmentData.ContainerID.Equals(reeferContainer.ContainerID))
                        m_LastRetrievedEquipmentData = m_containerBroker.GetEquipmentData(reeferContainer.ContainerID);
                    // All three columns read the same cached object, so moving to a different
                    // container between columns starts a fresh lookup.
                    e.Value = m_LastRetrievedEquipmentData.ModemSerial;
                }
                else if (e.Column.FieldName == "ExpControllerType")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    if (m_LastRetrievedEquipmentData == null || !m_LastRetrievedEquipmentData.ContainerID.Equals(reeferContainer.ContainerID))
                        m_LastRetrievedEquipmentData = m_containerBroker.GetEquipmentData(reeferContainer.ContainerID);
                    e.Value = m_LastRetrievedEquipmentData.ControllerType;
                }
                else if (e.Column.FieldName == "HistoricModemInfoDate")
                {
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    if (m_LastRetrievedEquipmentData == null || !m_LastRetrievedEquipmentData.ContainerID.Equals(reeferContainer.ContainerID))
                        m_LastRetrievedEquipmentData = m_containerBroker.GetEquipmentData(reeferContainer.ContainerID);
                    e.Value = m_LastRetrievedEquipmentData.LastKnownComm;
                }
                else if (e.Column.FieldName == "NoCommTime")
                {
                    // 999999 minutes is the value for "never answered". It also caps very old
                    // contacts, so rows without contact sort after every real value.
                    e.Value = 999999; // Default is maximum
                    // The cap is set first, so every path below that does not compute minutes
                    // leaves 999999 in the cell.
                    IReeferContainer cont = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    DateTime utcNow = ValrerenTimeHandling.ValrerenTime.UtcNow;
                    DateTime latestContact = DateTime.MinValue;
                    IDataPoint logTime = cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC);
                    if (logTime != null)
                    {
                        latestContact = (DateTime)logTime.ObjectValue;
                    }
                    // DateTime.MinValue means no last-poll-answer datapoint was present.
                    if (latestContact > DateTime.MinValue)
                    {
                        // Example: an answer 800 days ago is 1,152,000 minutes, over the cap, so
                        // the cell keeps 999999.
                        TimeSpan timepassed = utcNow - latestContact;
                        // Example: a last answer 90.7 minutes ago shows 90. The cast truncates.
                        if (timepassed.TotalMinutes < 999999)
                            e.Value = (int)timepassed.TotalMinutes;
                    }
                }
                else if (e.Column.FieldName == "MessageErrors")
                {
                    // A null container gives an empty string instead of an exception.
                    IReeferContainer reeferContainer = m_containerBindingSource[e.ListSourceRowIndex] as IReeferContainer;
                    if (reeferContainer == null)
                        e.Value = string.Empty;
                    else
                    {
                        IDataPoint dp = reeferContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoginCount);
                        // The login count defaults to 0 rather than -1, so a missing login count
                        // still lets the total show, just without the percentage.
                        int loginCount = 0;
                        if (dp != null && dp.State == ErrorState.OK)
                            loginCount = (int)dp.ObjectValue;
                        dp = reeferContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_MessageCount);
                        int messagesCount = -1;
                        if (dp != null && dp.State == ErrorState.OK)
                            messagesCount = (int)dp.ObjectValue;
                        dp = reeferContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_InvalidCount);
                        int invalidCount = -1;
                        if (dp != null && dp.State == ErrorState.OK)
                            invalidCount = (int)dp.ObjectValue;
                        // A missing or non-OK message or invalid count leaves the cell empty
                        // rather than showing a partial figure.
                        if (messagesCount < 0 || invalidCount < 0)
                            e.Value = string.Empty;
                        else
                        {
                            // Invalid messages are added to the message count. The percentage is
                            // taken against the login count with integer division. Example: 40
                            // messages + 10 invalid = 50; with 200 logins, 50*100/200 = 25, giving
                            // "50 (25%)".
                            messagesCount += invalidCount;
                            string detail = messagesCount.ToString();
                            // With no logins (0) no percentage is shown, which also avoids
                            // dividing by zero.
                            if (loginCount > 0)
                                detail += " (" + (messagesCount * 100 / loginCount).ToString() + "%)";
                            e.Value = detail;
                        }
                    }
                }
            }
        }

        private IAlarm GetNewestAlarm(IReeferContainer cont)
        {
            if (cont == null)
                return null;
            // This is a one-shot cache. NewestAlarmUTC and NewestAlarmText both call this method
            // for the same row. The first call scans the alarms and stores the result. The second
            // call for the same container takes the stored result and clears it, so each row scans
            // its alarms only once. If the two columns stop being asked in pairs, the stored alarm
            // is reused only when the next call is for the same container ID.
            if (m_LastestFetched != null && m_LastestCont != null && m_LastestCont.ContainerID.Equals(cont.ContainerID))
            {
                var ret = m_LastestFetched;
                m_LastestFetched = null;
                m_LastestCont = null;
                return ret;
            }
            if (!m_alarmsForOwner.ContainsKey(cont.ContainerID) ||
                m_alarmsForOwner[cont.ContainerID].Count == 0)
                return null;
            IAlarm ia = null;
            // Example: alarms at 10:00, 12:00 and 11:00 UTC give the 12:00 alarm, which is then
            // stored for the companion column.
            foreach (IAlarm a in m_alarmsForOwner[cont.ContainerID])
            {
                if (ia == null)
                {
                    ia = a;
                    continue;
                }
                // Only a strictly later UTC time replaces the current pick. When two alarms share
                // a time, the first one in the list wins.
                if (a.AlarmTime.UTC.CompareTo(ia.AlarmTime.UTC) > 0)
                    ia = a;
            }
            // Remember the result for the companion column's call on the same row.
            m_LastestFetched = ia;
            m_LastestCont = cont;
            return ia;
        }

        /// <summary>
        /// Sorting of datapoint columns is handed to the base class's handler.
        /// </summary>
        private void ActiveGridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            CustomColumnSort_HandleDatapoints(e);
        }

        private void AlarmBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // A fresh map is built and swapped in at the end, so readers of m_alarmsForOwner never
            // see a half-filled dictionary. Alarms without an owner name are left out.
            Dictionary<string, List<IAlarm>> alarms = new Dictionary<string, List<IAlarm>>();
            // The whole alarm binding source is read on every change, whatever kind of change
            // ListChanged reported.
            int count = m_alarmBindingSource.Count;
            // When the alarm list is empty, the map is replaced by an empty one.
            if (count == 0) { m_alarmsForOwner = alarms; return; }
            for (int i = 0; i < count; i++)
            {
                IAlarm o = m_alarmBindingSource[i] as IAlarm;
                string key = o.OwnerName;
                if (key != null)
                {
                    // Example: alarms owned by A, B and A group into A with two alarms and B with
                    // one. Keys use the dictionary's default case-sensitive string comparison, so
                    // an owner name must match the container ID exactly to be found.
                    if (!alarms.ContainsKey(key)) alarms.Add(key, new List<IAlarm>());
                    alarms[key].Add(o);
                }
            }
            m_alarmsForOwner = alarms;
        }

        #region barbuttons
        /// <summary>
        /// The add-remove, save and delete items forward to the base class's handlers. Save As goes
        /// to BaseMonitor instead.
        /// </summary>
        void but_AddRemoveColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AddRemoveColumns_Click(sender, e);
        }

        void but_SaveLayout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveLayout_Click(sender, e);
        }

        void but_SaveLayoutAs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Save As is handed to BaseMonitor with the current layout name, not to the base
            // class.
            BaseMonitor.Instance.DoCreateNewContainerList(CurrentLayout.Name);
        }

        void but_DeleteThisLayout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteLayout_Click(sender, e);
        }

        void but_ResetCounters_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The permission check comes before the dialog. A user without the right sees no
            // dialog and nothing is reset.
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ResetCommStatistics2, this))
                return;
            // The dialog is shown modally with BaseMonitor as owner, and its ResetCountersDecision
            // is read after it closes.
            ResetCounters resetCountersDialog = new ResetCounters();
            resetCountersDialog.ShowDialog(BaseMonitor.Instance);
            // DoNothing ends the handler here with no reset and no message.
            if (resetCountersDialog.ResetCountersDecision == ResetCountersDecisions.DoNothing)
                return;

            bool success = false;
            // The scope text starts as all containers and is replaced only on the
            // selected-containers path.
            string successText = Translator.Translate("for all containers");
            if (resetCountersDialog.ResetCountersDecision == ResetCountersDecisions.AllForAll)
                success = m_containerBroker.ResetCommunicationStatistics(null);
            else
            {
                successText = Translator.Translate("for selected container(s)");
                // Selected view handles are mapped to source indexes, and only the container IDs
                // are sent to the broker.
                int[] selectedRowHandles = ActiveGridView.GetSelectedRows(); // Array of the grid controller handles :-(

                List<string> containerIDs = new List<string>();
                foreach (int selectedRowHandle in selectedRowHandles)
                {
                    // Find right grid controller handle. We hate messages saying: "Two onwers claim ....." :-(
                    int sourceRowIndex = ActiveGridView.GetDataSourceRowIndex(selectedRowHandle);
                    IReeferContainer iReeferContainer = m_containerBindingSource[sourceRowIndex] as IReeferContainer;
                    // Rows that do not hold a container are skipped, so only real IDs reach the
                    // broker.
                    if (iReeferContainer != null)
                        containerIDs.Add(iReeferContainer.ContainerID);
                }
                // Without a selection, a warning is shown, nothing is reset, and no event is
                // logged.
                if (containerIDs.Count > 0)
                    success = m_containerBroker.ResetCommunicationStatistics(containerIDs);
                else
                    MessageBox.Show(Translator.Translate("You must select one or more containers first"),
                       Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // The event log entry and the message are written only when the broker reports
            // success.
            if (success)
            {
                // The event carries the action ID, the translated text with its scope and the
                // current user's ID. The other text fields are empty and the Guid is Guid.Empty.
                m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ResetCommStatistics2, "","","",
                    Guid.Empty, Translator.Translate("PCT communication statistics were reset") + " " + successText, "",
                    UserAuthenticationMonitor.CurrentUser.UserID));
                // The user is shown the same translated text that was logged.
                MessageBox.Show(Translator.Translate("PCT communication statistics were reset") + " " + successText,
                    Translator.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
    }
}
