/*
 * Shows one reefer container's details in a tabbed user control: summary fields, alarms,
 * operations, data grids, communication, events and an hourly historic log. The constructor wires
 * up the container's change events, the base monitor's container-selection event and the WPF print
 * and acknowledge buttons. Load then fetches brokers, starts a one-second refresh timer, and
 * either neutralizes the form or fills it for the current container. When the monitor selects
 * another container, the handlers move from the old object to the new one and the view is rebuilt,
 * while property, datapoint and logging events refresh only the affected parts. Command buttons
 * hand the current container to the base monitor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using BaseMonitorWpfLibrary;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Microsoft.VisualBasic.Devices;
using Valreren.Framework.Business.IBroker;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.TimeHandling;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.ModelViewController;
using Valreren.Translation;
using Valreren.Utilities;
using BelnoRen.Properties;
using BelnoRen.Views.Trend;
using WpfContainerPlan;
using WpfGraphicsLibrary;
using WpfGraphicsLibrary.ContainerGraphics;

namespace BelnoRen.Views.ContainerDetails2
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    internal partial class ContainerDetailsLargeUC : UserControl
    {

        /// <summary>
        /// Setting this property applies the state at once: it switches between the WinForms
        /// picture and the WPF host so that at most one of them is visible. In the WPF cases it
        /// also puts a fresh picture into the host. Assigning the same state again repeats all of
        /// this, which is how the news-flash tick restores the picture.
        /// </summary>
        private ControllerPicStates ControllerPicState
        {
            get { return m_ControllerPicState; }
            set
            {
                m_ControllerPicState = value;

                switch (m_ControllerPicState)
                {
                    // With no container, both pictures are hidden and nothing replaces them.
                    case ControllerPicStates.NoContainer:
                        picControllerType.Visible = false;
                        elementHostpictUnknownContainerType.Visible = false;
                        break;
                    case ControllerPicStates.ModemMissing:
                        picControllerType.Visible = false;
                        elementHostpictUnknownContainerType.Visible = true;
                        // A new WPF picture object is created on every assignment rather than
                        // reused, so the host always gets a freshly built child.
                        var pictUnknownContainerTypeModemMissing = new PictUnknownContainerTypeModemMissing();
                        elementHostpictUnknownContainerType.Child = pictUnknownContainerTypeModemMissing;
                        break;
                    case ControllerPicStates.ModemAvailable:
                        picControllerType.Visible = false;
                        elementHostpictUnknownContainerType.Visible = true;
                        var pictUnknownContainerTypeModemAvailable = new PictUnknownContainerTypeModemAvailable();
                        elementHostpictUnknownContainerType.Child = pictUnknownContainerTypeModemAvailable;
                        break;
                    // Only this state shows the WinForms controller picture; whatever image it
                    // holds is set outside this setter.
                    case ControllerPicStates.Known:
                        picControllerType.Visible = true;
                        elementHostpictUnknownContainerType.Visible = false;
                        break;
                    case ControllerPicStates.KnownButNoPict:
                        //CATC-260
                        //either Gen set missing, or should have known the type by now but was unable to
                        picControllerType.Visible = false;
                        elementHostpictUnknownContainerType.Visible = true;
                        // The picture choice depends on a live datapoint. Only a non-null point in
                        // the OK state whose value is true selects the no-picture image. A missing
                        // point, an error state or a false value falls back to the modem-available
                        // picture.
                        IDataPoint ctrl = m_Container.GetDataPoint(ContainerDataPoint.Ctrl00CommballOk);
                        // Short-circuit evaluation means the cast to bool runs only after the null
                        // and state checks pass, and it needs the boxed value to be a bool.
                        if (ctrl != null && ctrl.State == ErrorState.OK && (bool) ctrl.ObjectValue)
                            //Modem is OK but still no ID: Missing container
                            elementHostpictUnknownContainerType.Child = new PictContainerTypeNoPictAvailable();
                        else
                            elementHostpictUnknownContainerType.Child = new PictUnknownContainerTypeModemAvailable();
                        break;
                    case ControllerPicStates.Fourpole:
                        picControllerType.Visible = false;
                        elementHostpictUnknownContainerType.Visible = true;
                        elementHostpictUnknownContainerType.Child = new PictFourpoleContainer();
                        break;
                    default:
                        // Any enum value without its own case ends up here and throws, so a new
                        // state needs a case added above.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private const string m_sDateUTC = "DateUTC";
        private const string m_sTimeUTC = "TimeUTC";
        private const string m_sDateLMT = "DateLMT";
        private const string m_sTimeLMT = "TimeLMT";

        private const int m_IndexOfCurrentValuesRow = int.MaxValue;

        /// <summary>
        /// The count member of the datapoint enum is used as a marker meaning no specific
        /// datapoint. It is passed with the reInitSameCont calls, which reload the whole historic
        /// log instead of one point.
        /// </summary>
        private const ContainerDataPoint m_DPnotUsed = ContainerDataPoint.NUM_CONTAINER_DATA_POINTS;

        private WpfContainerPlan.ContainerSquare m_ColourIndicator = null;

        /// <summary>
        /// Starts true and is set to true again on every container selection. While it is true,
        /// chkbutSpecial_Click sends no marking command, so clicks during initialization are
        /// ignored.
        /// </summary>
        private bool m_BeingInited = true;

        private IContainerSupport m_ControllerSupport = null;
        private List<ComplexTextFieldCtrlBase> m_ListOfComplexControls = new List<ComplexTextFieldCtrlBase>();
        /// <summary>
        /// Passed back to UpdateColourIndicator on every property change, so the indicator is
        /// redrawn with the colour last used; it starts as red.
        /// </summary>
        private Color m_LastFlashColor = Color.Red;
        private readonly IMVCController m_Controller;
        private IReeferContainer m_Container;
        private ContainerTrend m_TrendForm = null;

        public bool KeepFormOpen = false;

        private IReeferContainerBroker m_ReeferContainerBroker = null;

        private bool m_ShowUTC = false;            // the LMT or UTC time option

        private readonly ContainerDetailsLogicalView m_LogicalView;
        private readonly BaseMonitor m_BaseMonitor;

        /// <summary>
        /// These lists and the dictionary hold the top grid cells that are shown bold, green or
        /// orange after recent updates. They are shared state for the highlighting code in the
        /// other parts of this class.
        /// </summary>
        private List<CellBoldInfo> m_NewlyUpdatedTopCells = new List<CellBoldInfo>();
        private List<GridColumn> m_TopCellsToBeGreen = new List<GridColumn>();
        private List<GridColumn> m_TopCellsToBeOrange = new List<GridColumn>();

        private IStatistics m_Statistics;

        private bool m_DelayedHistoricLogUpdate = false;


        private string m_ContainerXmlData;
        private string m_sDate;
        private string m_sTime;

        private DataTable dt_HistLog;

        private DateTime m_newestLogUTC;
        /// <summary>
        /// Filled in Load from the NewlyUpdatedTimeout app setting, read as seconds; for example, a
        /// setting of 30 gives a span of 30 seconds.
        /// </summary>
        private TimeSpan m_NewlyUpdatedTimeout;

        private Timer m_RefreshTimer;

        private Timer m_NewsFlashTimer;

        /// <summary>
        /// Consulted only when a selection arrives while no container is held. The first such
        /// selection gets a full first-time init, and later ones are treated as a new container.
        /// </summary>
        private bool m_VeryFirstTime = true;

        private Dictionary<GridColumn, ContainerDataPoint> m_TopCellsDatapoints = new Dictionary<GridColumn, ContainerDataPoint>();
        private Font m_normalFont = null;
        private Font m_boldFont = null;

        private int m_NoOfAlarms = 0;
        private int m_NoOfUnackedAlarms = 0;

        private List<DataTabCellData> m_GridViewsToUnBold = new List<DataTabCellData>();

        /// <summary>
        /// Starts as NoContainer, which matches the hidden pictures of a form that has no container
        /// yet.
        /// </summary>
        private ControllerPicStates m_ControllerPicState = ControllerPicStates.NoContainer;

        private Control m_DisabledControlWithTooltip = null;
        private string m_ChangeContIDdisabledTipText = string.Empty;
        private string m_DefrostCmdDisabledTipText = string.Empty;

        private System.ComponentModel.IContainer components = null;

        private DefaultToolTipController defaultToolTipController1;
        private SimpleButton butOpStartDefrost;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPageSummary;
        private Panel panel1;
        private GroupControl grpHourLog;
        private RadioButton optHourLogUTC;
        private RadioButton optHourLogLMT;
        private LabelControl lblTempUnit;
        private LabelControl lblTempUnitIntro;
        private GridControl gridControlHistoricLog;
        private GridView gridViewHistoricLog;
        private ToolTipController toolTipCtrlHistoricLog;
        private GroupControl grpSetpoints;
        private ComplexTextFieldCtrlBase ctfO2SP;
        private ComplexTextFieldCtrlBase ctfCO2SP;
        private ComplexTextFieldCtrlBase ctfVentilationSP;
        private ComplexTextFieldCtrlBase ctfHumiditySP;
        private ComplexTextFieldCtrlBase ctfTempSP;
        private GroupControl grpLoadData;
        private ComplexTextFieldCtrlBase ctfNote;
        private ComplexTextFieldCtrlBase ctfContents;
        private ComplexTextFieldCtrlBase ctfContainerDestination;
        private ComplexTextFieldCtrlBase ctfContainerOrigin;
        private PanelControl panelControl1;
        private XtraTabPage xtraTabPageAlarms;
        private GroupControl grpAlarms;
        private AlarmSummaryGridOneOwner AlarmsGridOneOwner;
        private SimpleButton simpleButton4;
        private SimpleButton simpleButton5;
        private XtraTabPage xtraTabPageOperations;
        private GroupControl grpOpSetpoints;
        private GroupControl grpOpOther;
        private SimpleButton butOpChangeContainerID;
        private SimpleButton butOpDelete;
        private GroupControl grpOpPti;
        private SimpleButton simpleButton14;
        private GroupControl grpOpDefrost;
        private XtraTabPage xtraTabPageData;
        private GroupControl grpDataOther;
        private GridControl gridControlDataOther;
        private GridView gridViewDataOther;
        private GroupControl grpDataMeasured;
        private GridControl gridControlDataMeasured;
        private GridView gridViewDataMeasured;
        private GroupControl grpDataLoadData;
        private GridControl gridControlDataLoadData;
        private GridView gridViewDataLoadData;
        private XtraTabPage xtraTabPageTrend;
        private XtraTabPage xtraTabPageEvents;
        private XtraTabPage xtraTabPageCommunication;
        private GroupControl grpCommunication;
        private GridControl gridControlCommunication;
        private GridView gridViewCommunication;
        private ComplexTextFieldCtrlBase ctfOperatingMode;
        private GroupControl grpIdentification;
        private PictureBox picContainerStatusIndicator;
        private ComplexTextFieldCtrlBase ctfLocation;
        private LabelControl lblControllerType;
        private PictureBox picControllerType;
        private ElementHost elementHostpictUnknownContainerType;
        private WpfGraphicsLibrary.PictContainerTypeNoPictAvailable PictContainerTypeNoPictAvailable1;
        private GroupControl grpCommands;
        private SimpleButton butShowTrend;
        private SimpleButton butFuture;
        private SimpleButton butDelete;
        private CheckButton chkbutSpecial;
        private SimpleButton butSetAlarm;
        private SimpleButton butDefrost;
        private SimpleButton butRefresh;
        private ElementHost elementHostPrintHistoricLogButton;
        private VariousPictureButton butHistoricLogPrint;
        private ElementHost elementHostPrintOtherDataButton;
        private VariousPictureButton butOtherDataPrint;
        private ElementHost elementHostPrintControllerButton;
        private VariousPictureButton butControllerDataPrint;
        private ElementHost elementHostPrintPlanningDataButton;
        private VariousPictureButton butPlanningDataPrint;
        private ElementHost elementHostPrintCommDataButton;
        private VariousPictureButton butCommDataPrint;
        private ComplexTextFieldCtrlBase ctfRdcNote;
        private ElementHost elementHostAckSomeButton;
        private VariousPictureButton butAckSomeForCont;
        private ElementHost elementHostAckAllButton;
        private VariousPictureButton butAckAllForCont;
        private ElementHost elementHostPrintButtonAlarms;
        private VariousPictureButton butPrintAlarms;
        private ContainerEventLogGrid containerEventLogGrid1;
        private ElementHost elementHostPrintEvents;
        private VariousPictureButton butEventLogPrint;
        private ComplexTextFieldCtrlBase ctfOpTempSP;
        private ComplexTextFieldCtrlBase ctfOpO2SP;
        private ComplexTextFieldCtrlBase ctfOpCO2SP;
        private ComplexTextFieldCtrlBase ctfOpVentilationSP;
        private ComplexTextFieldCtrlBase ctfOpHumiditySP;
        private SimpleButton butOpRefresh;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// This user control is collection of individually placed sub user controls
        /// The rest is shared between the user controls
        /// </summary>
        public ContainerDetailsLargeUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This user control is collection of pre-defined sub user controls
        /// </summary>
        /// <param name="container">Container business object to be used in the user control</param>
        /// <param name="baseMon">The Monitor main form</param>
        /// <param name="iMVCController">The parents controller</param>
        /// <param name="logicalView">Pointer to the logical view business controller for the UC</param>
        public ContainerDetailsLargeUC(IReeferContainer container, BaseMonitor baseMon, IMVCController iMVCController, ContainerDetailsLogicalView logicalView)
        {
            // This must run before anything else, because the designer-created controls used
            // below, such as AlarmsGridOneOwner and the WPF buttons, exist only after it.
            InitializeComponent();

            //MVC stuff
            m_Controller = iMVCController;

            // The 500 ms interval set here is replaced by 100 ms in TrigNewsFlash before the timer
            // is ever enabled; the timer stays disabled until then.
            m_NewsFlashTimer = new Timer();
            m_NewsFlashTimer.Interval = 500;
            m_NewsFlashTimer.Tick += m_NewsFlashTimer_Tick;

            // Subscribing here lets the monitor switch this control to another container after it
            // has been built, rather than only at construction time.
            baseMon.ContainerSelectedEvent += BaseMonitor_ContainerSelectedEvent;

            m_Container = container;
            // The container may be null. In that case no container handlers are attached, and Load
            // neutralizes the form.
            if (m_Container != null)
            {
                m_Container.ObjectRemoved += m_Container_ObjectRemoved;
                m_Container.PropertyChanged += m_Container_PropertyChanged;
                m_Container.DataPointChanged += m_Container_DataPointChanged;
            }

            m_BaseMonitor = baseMon;

            // The alarm grid gets the same container reference, even when it is null, so that grid
            // and details describe the same owner.
            AlarmsGridOneOwner.Controller<AlarmSummaryOneOwnerController>().Setup(m_Container);


            m_LogicalView = logicalView;

            //==============================
            // Connect to the WPF buttons ==
            //==============================
            butHistoricLogPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
            // Each print button is set to the Print look and given its own handler. The alarm-tab
            // print and both acknowledge buttons share AlarmsTabButtonClicked, which must tell
            // them apart by sender.
            butHistoricLogPrint.VariousPictureButtonClicked += HistoricLogButtonClicked;

            butCommDataPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
            butCommDataPrint.VariousPictureButtonClicked += CommDataButtonClicked;

            butControllerDataPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
            butControllerDataPrint.VariousPictureButtonClicked += ControllerDataButtonClicked;

            butPlanningDataPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
            butPlanningDataPrint.VariousPictureButtonClicked += PlanningDataButtonClicked;

            butOtherDataPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
            butOtherDataPrint.VariousPictureButtonClicked += OtherDataButtonClicked;

            butPrintAlarms.ThisButtonsType = VariousPictureButtonTypes.Print;
            butPrintAlarms.VariousPictureButtonClicked += AlarmsTabButtonClicked;

            butEventLogPrint.ThisButtonsType = VariousPictureButtonTypes.Print;
            butEventLogPrint.VariousPictureButtonClicked += EventButtonClicked;

            butAckSomeForCont.ThisButtonsType = VariousPictureButtonTypes.AckAlarm;
            butAckSomeForCont.ThisButtonsTooltip = Translator.Translate("Acknowledge selected alarm(s) (if any).");
            butAckSomeForCont.VariousPictureButtonClicked += AlarmsTabButtonClicked;

            butAckAllForCont.ThisButtonsType = VariousPictureButtonTypes.AckAllAlarms;
            butAckAllForCont.ThisButtonsTooltip = Translator.Translate("Acknowledge all alarm(s) (if any).");
            butAckAllForCont.VariousPictureButtonClicked += AlarmsTabButtonClicked;


            ((Control) butDefrost).Visible = logicalView.DemoMode || logicalView.RemoteOperationsEnabled;
            // Both the defrost button and the Operations tab are shown only in demo mode or when
            // remote operations are enabled; otherwise the operation commands cannot be reached
            // from this view.
            xtraTabPageOperations.PageVisible = logicalView.DemoMode || logicalView.RemoteOperationsEnabled;
        }

        private void ContainerDetailsLargeUC_Load(object sender, EventArgs e)
        {
            // Broker lookups are done in Load rather than in the constructor, using the MVC
            // controller stored there.
            m_ReeferContainerBroker = m_Controller.GetBroker<IReeferContainerBroker, IReeferContainer>();
            // Takes element zero of the statistics broker's objects, so that list must contain at
            // least one entry when the control loads.
            m_Statistics = (IStatistics)m_Controller.GetBrokerObjects<IStatisticsBroker, IStatistics>()[0];
            IReeferContainerBroker broker = m_Controller.GetBroker<IReeferContainerBroker, IReeferContainer>();
            m_ControllerSupport = broker.GetControllerSupportInfo();
            // Whenever statistics report containers as logged, the historic log is reloaded
            // through m_Container_ContainerLogged.
            m_Statistics.ContainersLogged += m_Container_ContainerLogged;

            int nAlarmTimeoutInSeconds = Int32.Parse(ConfigurationManager.AppSettings["NewlyUpdatedTimeout"]);
            // The setting is in seconds and is converted to a TimeSpan of that many seconds.
            // A missing or non-numeric setting makes Int32.Parse throw inside the Load handler.
            m_NewlyUpdatedTimeout = TimeSpan.FromSeconds(nAlarmTimeoutInSeconds);

            //start a timer to refresh relative time str
            m_RefreshTimer = new Timer();
            m_RefreshTimer.Interval = 1000;
            m_RefreshTimer.Tick += RefreshTimer_Tick;
            // Enabled right away and kept running even when no container is shown; each tick
            // refreshes the relative time text once per second.
            m_RefreshTimer.Enabled = true;

            // The order matters: details are built first, then the data tab, then the event grid
            // is bound to the logical view's event log dataset.
            if (m_Container == null)
                NeutralizeForm();
            else
            {
                UpdateTheContainerDetails(InitTypes.firstInit);
                InitDataTab(InitTypes.firstInit);
                containerEventLogGrid1.InitGrid(m_LogicalView.dsEventLog);
            }

            //complext text fields' connection to model property and NLS/resx keys
            this.PrepareComplexControl(this.ctfLocation, m_LogicalView.Location);
            this.PrepareComplexControl(this.ctfOperatingMode, m_LogicalView.OperatingMode);
            this.PrepareComplexControl(this.ctfContainerOrigin, m_LogicalView.ContainerOrigin);
            this.PrepareComplexControl(this.ctfContainerDestination, m_LogicalView.ContainerDestination);
            this.PrepareComplexControl(this.ctfContents, m_LogicalView.Contents);
            this.PrepareComplexControl(this.ctfNote, m_LogicalView.FreeText);
            this.PrepareComplexControl(this.ctfRdcNote, m_LogicalView.RdcNote);
            this.PrepareComplexControl(this.ctfTempSP, m_LogicalView.TempSP);
            this.PrepareComplexControl(this.ctfHumiditySP, m_LogicalView.HumiditySP);
            this.PrepareComplexControl(this.ctfVentilationSP, m_LogicalView.VentilationSP);
            this.PrepareComplexControl(this.ctfCO2SP, m_LogicalView.CO2SP);
            this.PrepareComplexControl(this.ctfO2SP, m_LogicalView.O2SP);
            this.PrepareComplexControl(this.ctfOpTempSP, m_LogicalView.TempSP);
            this.PrepareComplexControl(this.ctfOpHumiditySP, m_LogicalView.HumiditySP);
            this.PrepareComplexControl(this.ctfOpVentilationSP, m_LogicalView.VentilationSP);
            this.PrepareComplexControl(this.ctfOpCO2SP, m_LogicalView.CO2SP);
            this.PrepareComplexControl(this.ctfOpO2SP, m_LogicalView.O2SP);

            var systemSettings = m_Controller.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            // The RDC note is hidden only when a settings broker is returned and remote operations
            // are off. With no broker, the field stays visible.
            if (systemSettings != null && !systemSettings.OptionEnabled(ConfigOptions.RemoteOperations))
                ctfRdcNote.Visible = false;

            //color indicator
            ElementHost oWpfHost = new ElementHost();
            oWpfHost.Dock = DockStyle.Fill;
            m_ColourIndicator = new ContainerSquare(true); //assume on
            oWpfHost.Child = m_ColourIndicator;
            m_ColourIndicator.Height = picContainerStatusIndicator.Height;
            m_ColourIndicator.Width = picContainerStatusIndicator.Width;
            picContainerStatusIndicator.Controls.Add(oWpfHost);

            AlarmsGridOneOwner.SetViewCaption(Translator.Translate("Alarm Summary"));

            containerEventLogGrid1.SetViewCaption(Translator.Translate("Container Event Log"));

            // Runs last, after every field and grid above has been prepared.
            OrganizeListsInTabs();
        }

        /// <summary>
        /// Maps the selected tab to a help topic key by checking the tabs in turn. Any tab not
        /// listed, such as Summary or Trend, falls through to the general ContainerDetails topic.
        /// For example, with the Data tab selected the result is ContainerDetailsDataTab.
        /// </summary>
        public String DecideOnlineHelp()
        {
            if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPageAlarms))
                return "ContainerDetailsAlarmsTab";
            else 
                if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPageData))
                    return "ContainerDetailsDataTab";
                else 
                    if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPageCommunication))
                        return "ContainerDetailsCommTab";
                    else 
                        if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPageEvents))
                            return "ContainerDetailsEventsTab";
                        else 
                            if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPageOperations))
                                return "ContainerDetailsOperationsTab";
                            else
                                return "ContainerDetails";
        }


        #region NewsFlash
        /// <summary>
        /// Hides both controller pictures and starts the timer at 100 ms. When the tick re-applies
        /// the current state, the picture reappears, which gives a short blink.
        /// </summary>
        private void TrigNewsFlash()
        {
            picControllerType.Visible = false;
            elementHostpictUnknownContainerType.Visible = false;
            m_NewsFlashTimer.Interval = 100;
            m_NewsFlashTimer.Enabled = true;
        }

        private void m_NewsFlashTimer_Tick(object sender, EventArgs e)
        {
            // The timer is disabled before anything else, so each trigger gives exactly one tick.
            m_NewsFlashTimer.Enabled = false;
            ControllerPicState = m_ControllerPicState;
        }
        #endregion NewsFlash


        #region Events

        private void BaseMonitor_ContainerSelectedEvent(object sender, ContainerSelectedEventArgs e)
        {
            // Marks initialization so that the special button's click handler sends nothing while
            // the new container's values are loaded.
            m_BeingInited = true;
            InitTypes initType = InitTypes.reInitNewCont;
            // The old container's handlers are removed before switching, so events from the
            // previous container no longer update this view.
            if (m_Container != null)
            {
                m_Container.ObjectRemoved -= m_Container_ObjectRemoved;
                m_Container.PropertyChanged -= m_Container_PropertyChanged;
                m_Container.DataPointChanged -= m_Container_DataPointChanged;
            }
            else
            {
                // A first-time init is chosen only when no container was held and no selection has
                // happened before. Every other case rebuilds for a new container.
                if (m_VeryFirstTime)
                {
                    initType = InitTypes.firstInit;
                    m_VeryFirstTime = false;
                }
            }

            // Any open trend form belongs to the previous container and is closed before the
            // switch.
            if (m_TrendForm != null)
                m_TrendForm.Close();

            m_Container = e.Container;
            m_Container.ObjectRemoved += m_Container_ObjectRemoved;
            m_Container.PropertyChanged += m_Container_PropertyChanged;
            m_Container.DataPointChanged += m_Container_DataPointChanged;
            // The logical view must point at the same container, because the complex text fields
            // read their values through it.
            m_LogicalView.MyContainer = m_Container;

            AlarmsGridOneOwner.Controller<AlarmSummaryOneOwnerController>().Setup(m_Container);

            //reenable many, re-disable some
            grpHourLog.Visible = true;
            grpCommunication.Visible = true;
            grpDataLoadData.Visible = true;
            grpDataMeasured.Visible = true;
            grpDataOther.Visible = true;
            grpOpDefrost.Visible = true;
            grpOpOther.Visible = true;
            grpOpSetpoints.Visible = true;
            containerEventLogGrid1.Visible = true;
            EnableOrDisableButtons(true);

            if (m_Container == null)
                TextLog.WriteErrorLog("ContainerDetailsLargeUC.BaseMonitor_ContainerSelectedEvent: m_Container is null");
            UpdateTheContainerDetails(initType);

            // Only the first-time path builds the data tab and binds the event grid. Later
            // switches rely on UpdateTheContainerDetails with reInitNewCont.
            if (initType == InitTypes.firstInit)
            {
                InitDataTab(InitTypes.firstInit);

                containerEventLogGrid1.InitGrid(m_LogicalView.dsEventLog);
            }
        }

        private void m_Container_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_Container == null)
                TextLog.WriteErrorLog("ContainerDetailsLargeUC.m_Container_PropertyChanged: " +
                                      "m_Container is null, property " + e.PropertyName);

            // A controller type change can alter what the whole view shows, so it triggers a full
            // details update for the same container.
            if (e.PropertyName.Equals("ControllerType"))
                UpdateTheContainerDetails(InitTypes.reInitSameCont);
            else
            {
                // Obsoletion reloads the historic log and refreshes all four data grids so their
                // display follows the new state.
                if (e.PropertyName.Equals("Obsoletion"))
                {
                    InitHistoricLog(InitTypes.reInitSameCont, m_DPnotUsed);
                    gridViewDataLoadData.RefreshData();
                    gridViewDataMeasured.RefreshData();
                    gridViewDataOther.RefreshData();
                    gridViewCommunication.RefreshData();
                }

                // Every property other than ControllerType also updates the alarm counts and
                // redraws the colour indicator with the last colour used.
                UpdateAlarmCounts();
                UpdateColourIndicator(m_LastFlashColor);

                // The check button is synced with the container's flag.
                if (e.PropertyName.Equals("IsSpecialReefer"))
                    chkbutSpecial.Checked = m_Container.IsSpecialReefer;
            }
        }

        private void m_Container_ObjectRemoved(object sender, EventArgs e)
        {
            // Handlers are detached before the reference is cleared, so the removed object no
            // longer calls into this control, and the form is then neutralized.
            m_Container.ObjectRemoved -= m_Container_ObjectRemoved;
            m_Container.PropertyChanged -= m_Container_PropertyChanged;
            m_Container.DataPointChanged -= m_Container_DataPointChanged;
            m_Container = null;
            NeutralizeForm();
        }

        private void m_Container_DataPointChanged(object sender, DataPointChangedEventArgs e)
        {
            if (m_Container == null)
                TextLog.WriteErrorLog("ContainerDetailsLargeUC.m_Container_DataPointChanged: m_Container is null, datapoint " + e.ChangedDataPoint.ToString());
            // Only the changed datapoint is refreshed in the historic log, using the
            // reInitDatapointOnly path instead of a full reload.
            InitHistoricLog(InitTypes.reInitDatapointOnly, e.ChangedDataPoint);
        }

        private void m_Container_ContainerLogged(object sender, EventArgs e)
        {
            // Logging events are ignored while no container is shown; otherwise the whole historic
            // log is reloaded.
            if (m_Container != null)
            {
                InitHistoricLog(InitTypes.reInitSameCont, m_DPnotUsed);
            }
        }

        #endregion

        #region Commands

        private void butSetAlarm_Click(object sender, EventArgs e)
        {
            // The alarm dialog opens only if the current user is allowed to start an alarm for a
            // container; the button is passed along with the check.
            if (Valreren.Foundation.UserAuthenticationMonitor.UserAuthenticationMonitor.IsCurrentUserAllowed(
                RcUserActionIDs.InitiateAlarmForContainer, butSetAlarm))
            {
                UserAlarmForm newForm = new UserAlarmForm(m_Container);
                // The dialog is modal, so this handler returns only after it is closed.
                newForm.ShowDialog();
            }
        }

        private void butRefresh_Click(object sender, EventArgs e)
        {
            // The quick poll is delegated to the base monitor together with the button, which
            // works out the rest.
            m_BaseMonitor.MakeQuickPoll(m_Container, false, butRefresh);
        }

        private void butChangeID_Click(object sender, EventArgs e)
        {
            m_BaseMonitor.MakeContainerIDchange(m_Container, true);
        }

        private void butDefrost_Click(object sender, EventArgs e)
        {
            m_BaseMonitor.MakeStartDefrost(m_Container, true, butDefrost);
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            // DeleteContainers takes a list, so the single current container is wrapped in a
            // one-item list.
            List<IReeferContainer> list = new List<IReeferContainer>();
            list.Add(m_Container);
            m_BaseMonitor.DeleteContainers(list, false, butDelete);
        }

        private void chkbutSpecial_Click(object sender, EventArgs e)
        {
            // No command is sent during initialization, so loading the special flag cannot mark
            // the container again.
            if (!m_BeingInited)
            {
                List<IReeferContainer> list = new List<IReeferContainer>();
                list.Add(m_Container);
                // The value passed is the negation of Checked as read when the click fires. For
                // example, reading false sends true, which marks the container as special.
                m_BaseMonitor.MarkSpecialContainers(list, !chkbutSpecial.Checked, false, chkbutSpecial); //flipped - we are interested in the click not ov and ots 
            }
        }


        #endregion Commands
    }
}
