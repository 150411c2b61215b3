/*
 * Holds the presentation state for one reefer container's detail screen: a set of field view
 * objects, four keyed data tables of the container's data points, and an event-log table. The
 * constructor wires every field view to this instance and builds the empty tables. Only then does
 * it assign the container, whose setter fills the views and tables and subscribes to the
 * container's events. After that, each data-point change event refreshes every field view and then
 * adds, updates or prunes rows in the data tables. The event log is reloaded in full whenever the
 * container is rebuilt, and RefreshMe tops it up with newer events without clearing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.TimeHandling;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;

namespace BelnoRen.Views.ContainerDetails2
{
    /// <summary>
    /// Its public getters expose the constructor's collaborators and flags read-only, and each
    /// field view is handed this instance during setup in the constructor.
    /// </summary>
    public class ContainerDetailsLogicalView
    {
        private IStatistics m_Statistics;
        private ISystemSettings m_Settings;
        private IRcEventLogBroker m_RcEvLogBroker;
        private IReeferContainerBroker m_ReeferContainerBroker;
        /// <summary>
        /// Filled once by the constructor from the reefer container broker; it is not fetched again
        /// when a different container is assigned.
        /// </summary>
        private IContainerSupport m_ControllerSupport = null;
        private BaseMonitor m_BaseMonitor;
        private Boolean m_DemoMode;
        private Boolean m_RemoteOperationsEnabled;

        public IStatistics StatisticsObj
        {
            get
            {
                return m_Statistics;
            }
        }

        public ISystemSettings SettingsObj
        {
            get
            {
                return m_Settings;
            }
        }

        public IRcEventLogBroker RcEvLogBroker
        {
            get
            {
                return m_RcEvLogBroker;
            }
        }

        public IReeferContainerBroker ReeferBroker
        {
            get
            {
                return m_ReeferContainerBroker;
            }
        }

        public BaseMonitor BaseMonitorForm
        {
            get
            {
                return m_BaseMonitor;
            }
        }

        public Boolean DemoMode
        {
            get
            {
                return m_DemoMode;
            }
        }

        public Boolean RemoteOperationsEnabled
        {
            get
            {
                return m_RemoteOperationsEnabled;
            }
        }

        public IContainerSupport ControllerSupport
        {
            get
            {
                return m_ControllerSupport;
            }
        }

        /// <summary>
        /// The container currently shown; null until the constructor assigns it, and null again
        /// whenever a caller sets null.
        /// </summary>
        private IReeferContainer m_MyContainer = null;

        public IReeferContainer MyContainer
        {
            get
            {
                return m_MyContainer;
            }

            set
            {
                // Reassigning the same container, as judged by Equals, does nothing, so handlers
                // are never attached twice to one container; any other value, including null,
                // first detaches the three handlers from the old container.
                if (( m_MyContainer == null) || !( m_MyContainer.Equals(value)))
                {
                    // Unregister old container for updates
                    if (m_MyContainer != null)
                    {
                        // Removing a freshly built delegate works because delegate equality
                        // compares target and method, so it matches the instance that was added
                        // earlier.
                        m_MyContainer.DataPointChanged -= new EventHandler<DataPointChangedEventArgs>(SomeDataPointChanged);
                        m_MyContainer.PropertyChanged -= new PropertyChangedEventHandler(SomePropertyChanged);
                        m_MyContainer.ObjectRemoved -= m_MyContainer_ContainerBeingRemoved;
                    }

                    m_MyContainer = value;

                    // When null is assigned the setter stops here with no handlers attached, and
                    // the views and tables keep whatever they showed before.
                    if (m_MyContainer == null)
                    {
                        // Nothing to do here
                        return;
                    }

                    // Views and tables are rebuilt before subscribing, so the change handlers only
                    // ever run against tables already loaded for this container.
                    UpdateChangedContainer();

                    // Register to container events
                    m_MyContainer.DataPointChanged += new EventHandler<DataPointChangedEventArgs>(SomeDataPointChanged);
                    m_MyContainer.PropertyChanged += new PropertyChangedEventHandler(SomePropertyChanged);
                    m_MyContainer.ObjectRemoved += m_MyContainer_ContainerBeingRemoved;
                }
            }
        }

        /// <summary>
        /// Runs when the shown container raises ObjectRemoved: it detaches the same three handlers
        /// and neutralizes every field view. m_MyContainer keeps its reference, and the data and
        /// event tables are not cleared here.
        /// </summary>
        private void m_MyContainer_ContainerBeingRemoved(Object sender, EventArgs e)
        {
            // Unregister old container for updates
            m_MyContainer.DataPointChanged -= new EventHandler<DataPointChangedEventArgs>(SomeDataPointChanged);
            m_MyContainer.PropertyChanged -= new PropertyChangedEventHandler(SomePropertyChanged);
            m_MyContainer.ObjectRemoved -= m_MyContainer_ContainerBeingRemoved;

            foreach (ComplexTextFieldLogicalView oneField in m_AllComplexViews)
            {
                oneField.NeutralizeField();
            }
        }

        /// <summary>
        /// Every field view registered through CompleteComplexViewInit, in constructor order; the
        /// foreach loops cast each item to ComplexTextFieldLogicalView, which holds because that
        /// method only accepts that type.
        /// </summary>
        private ArrayList m_AllComplexViews = new ArrayList();

        /// <summary>
        /// Each field view below is created with its field, set up once in the constructor, and
        /// bound to data points of the current container in UpdateChangedContainer.
        /// </summary>
        private ComplexLocationLogicalView m_Location = new ComplexLocationLogicalView();
        public ComplexLocationLogicalView Location
        {
            get
            {
                return m_Location;
            }
        }

        private ComplexLoaddataDatapointLogicalView m_ContainerOrigin = new ComplexLoaddataDatapointLogicalView();
        public ComplexLoaddataDatapointLogicalView ContainerOrigin
        {
            get
            {
                return m_ContainerOrigin;
            }
        }

        private ComplexLoaddataDatapointLogicalView m_ContainerDestination = new ComplexLoaddataDatapointLogicalView();
        public ComplexLoaddataDatapointLogicalView ContainerDestination
        {
            get
            {
                return m_ContainerDestination;
            }
        }

        private ComplexLoaddataDatapointLogicalView m_Contents = new ComplexLoaddataDatapointLogicalView();
        public ComplexLoaddataDatapointLogicalView Contents
        {
            get
            {
                return m_Contents;
            }
        }

        private ComplexLoaddataDatapointLogicalView m_FreeText = new ComplexLoaddataDatapointLogicalView();
        public ComplexLoaddataDatapointLogicalView FreeText
        {
            get
            {
                return m_FreeText;
            }
        }
        
        /// <summary>
        /// The operation views from here to O2SP are each bound to two data points, a setpoint and
        /// its matching load-data value.
        /// </summary>
        private ComplexOperationTempSPLogicalView m_TempSP = new ComplexOperationTempSPLogicalView();
        public ComplexOperationTempSPLogicalView TempSP
        {
            get
            {
                return m_TempSP;
            }
        }
        
        private ComplexOperationDualDPLogicalView m_HumiditySP = new ComplexOperationDualDPLogicalView();
        public ComplexOperationDualDPLogicalView HumiditySP
        {
            get
            {
                return m_HumiditySP;
            }
        }

		private ComplexOperationDualDPLogicalView m_VentilationSP = new ComplexOperationDualDPLogicalView();
        public ComplexOperationDualDPLogicalView VentilationSP
        {
            get
            {
                return m_VentilationSP;
            }
        }

        private ComplexOperationDualDPLogicalView m_CO2SP = new ComplexOperationDualDPLogicalView();
        public ComplexOperationDualDPLogicalView CO2SP
        {
            get
            {
                return m_CO2SP;
            }
        }

        private ComplexOperationDualDPLogicalView m_O2SP = new ComplexOperationDualDPLogicalView();
        public ComplexOperationDualDPLogicalView O2SP
        {
            get
            {
                return m_O2SP;
            }
        }

        /// <summary>
        /// The read-only views from here on are each bound to a single data point of the current
        /// container.
        /// </summary>
        private ComplexReadonlyDatapointLogicalView m_OperatingMode = new ComplexReadonlyDatapointLogicalView();
        public ComplexReadonlyDatapointLogicalView OperatingMode
        {
            get
            {
                return m_OperatingMode;
            }
        }

        private ComplexReadonlyDatapointLogicalView m_SupplyTemp = new ComplexReadonlyDatapointLogicalView();
        public ComplexReadonlyDatapointLogicalView SupplyTemp
        {
            get
            {
                return m_SupplyTemp;
            }
        }

        private ComplexReadonlyDatapointLogicalView m_ReturnTemp = new ComplexReadonlyDatapointLogicalView();
        public ComplexReadonlyDatapointLogicalView ReturnTemp
        {
            get
            {
                return m_ReturnTemp;
            }
        }
        
        private ComplexReadonlyDatapointLogicalView m_RdcNote = new ComplexReadonlyDatapointLogicalView();
        public ComplexReadonlyDatapointLogicalView RdcNote
        {
            get
            {
                return m_RdcNote;
            }
        }

        /// <summary>
        /// rcb must be non-null, since the controller support info is fetched from it right away.
        /// Passing a null cont is allowed and leaves the views set up but unbound and all tables
        /// empty.
        /// </summary>
        public ContainerDetailsLogicalView(IReeferContainer cont, 
                                           IStatistics stat, 
                                           ISystemSettings syss, 
                                           IRcEventLogBroker rcELB, 
                                           IReeferContainerBroker rcb, 
                                           BaseMonitor baseMon, 
                                           Boolean demoMode, 
                                           Boolean remoteOperationsEnabled,
                                           IRcEventLog iEventLog)
        {
            m_Statistics = stat;
            m_Settings = syss;
            m_RcEvLogBroker = rcELB;
            m_ReeferContainerBroker = rcb;
            m_BaseMonitor = baseMon;
            m_DemoMode = demoMode;
            m_RemoteOperationsEnabled = remoteOperationsEnabled;
            m_RcEventLog = iEventLog;

            m_ControllerSupport = m_ReeferContainerBroker.GetControllerSupportInfo();

            // Each view gets its action ID together with this instance and the demo flag; the four
            // read-only views all share action ID 1.
            CompleteComplexViewInit(m_Location, 36, this, demoMode);
            CompleteComplexViewInit(m_ContainerOrigin, 70, this, demoMode);
            CompleteComplexViewInit(m_ContainerDestination, 71, this, demoMode);
            CompleteComplexViewInit(m_Contents, 72, this, demoMode);
            CompleteComplexViewInit(m_FreeText, 73, this, demoMode);

            CompleteComplexViewInit(m_TempSP, 9, this, demoMode);
            CompleteComplexViewInit(m_HumiditySP, 74, this, demoMode);
			CompleteComplexViewInit(m_VentilationSP, 75, this, demoMode);
            CompleteComplexViewInit(m_CO2SP, 76, this, demoMode);
            CompleteComplexViewInit(m_O2SP, 77, this, demoMode);
            CompleteComplexViewInit(m_OperatingMode, 1, this, demoMode);
            CompleteComplexViewInit(m_SupplyTemp, 1, this, demoMode);
            CompleteComplexViewInit(m_ReturnTemp, 1, this, demoMode);
            CompleteComplexViewInit(m_RdcNote, 1, this, demoMode);

            // Both table setups must run before the container is assigned: the setter calls
            // UpdateChangedContainer, which looks the tables up by name, and a name lookup for a
            // table that does not exist yet returns null, so the Clear calls would throw.
            SetupDataTabDataSets();
            SetupEventTabDataSet();
            // Assigning through the property rather than the field triggers the first full load of
            // views, data tables and event log, and the event subscription.
            MyContainer = cont;
        }

        /// <summary>
        /// Besides setting up the view, adding it to m_AllComplexViews is what makes it receive
        /// data-point updates and neutralization later.
        /// </summary>
        private void CompleteComplexViewInit(ComplexTextFieldLogicalView cField, int actionID, ContainerDetailsLogicalView cdlv, Boolean demoMode)
        {
            cField.SetupTextFieldLogicalView(actionID, cdlv, demoMode);
            m_AllComplexViews.Add(cField);
        }

        /// <summary>
        /// Runs for every data-point change of the shown container: each field view is handed the
        /// changed key, and then the data tables are brought in line with the container.
        /// </summary>
        private void SomeDataPointChanged(Object sender, DataPointChangedEventArgs e)
        {
            // Update all complex views
            foreach (ComplexTextFieldLogicalView oneField in m_AllComplexViews)
            {
                oneField.UpdateMyValue(e.ChangedDataPoint);
            }

            // Update the datatab tables
            UpdateDataTabDataSets(e.ChangedDataPoint);
        }

        private void SomePropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Rebinds every view to the current container's data points, chooses the origin and
        /// destination labels, then refills all data tables and reloads the event log from scratch.
        /// m_MyContainer must be non-null here, which the setter ensures.
        /// </summary>
        private void UpdateChangedContainer()
        {
            m_Location.SetupViewObject(ContainerDataPoint.Generic_LoadData_Location, m_MyContainer);

            m_ContainerOrigin.SetupViewObject(ContainerDataPoint.Generic_LoadData_LoadPort, m_MyContainer);
            m_ContainerDestination.SetupViewObject(ContainerDataPoint.Generic_LoadData_DischargePort, m_MyContainer);
            // On a terminal the origin and destination views are labelled Inbound and Outbound
            // with MaxNoOfChar 0; elsewhere they are labelled Load Port and Disch.Port with
            // MaxNoOfChar 3. The labels pass through Translator.
            if (m_Statistics.IsTerminal)
            {
                m_ContainerOrigin.Description = Translator.Translate("Inbound");
                m_ContainerOrigin.MaxNoOfChar = 0;
                m_ContainerDestination.Description = Translator.Translate("Outbound");
                m_ContainerDestination.MaxNoOfChar = 0;
            }
            else
            {
                m_ContainerOrigin.Description = Translator.Translate("Load Port");
                m_ContainerOrigin.MaxNoOfChar = 3;
                m_ContainerDestination.Description = Translator.Translate("Disch.Port");
                m_ContainerDestination.MaxNoOfChar = 3;

            }
            m_Contents.SetupViewObject(ContainerDataPoint.Generic_LoadData_NatureOfCargo, m_MyContainer);
            m_FreeText.SetupViewObject(ContainerDataPoint.Generic_LoadData_FreeText, m_MyContainer);

            // Each operation view gets the setpoint key first and the load-data key second.
            m_TempSP.SetupViewObject(ContainerDataPoint.Generic_Setpoint_Temperature, ContainerDataPoint.Generic_LoadData_Temperature, m_MyContainer);
            m_HumiditySP.SetupViewObject(ContainerDataPoint.Generic_Setpoint_Humidity, ContainerDataPoint.Generic_LoadData_Humidity, m_MyContainer);
            m_VentilationSP.SetupViewObject(ContainerDataPoint.Generic_Setpoint_FreshAirExchangeAbsolute, ContainerDataPoint.Generic_LoadData_FreshAirExchangeAbsolute, m_MyContainer);
            m_CO2SP.SetupViewObject(ContainerDataPoint.Generic_Setpoint_CO2, ContainerDataPoint.Generic_LoadData_CO2, m_MyContainer);
            m_O2SP.SetupViewObject(ContainerDataPoint.Generic_Setpoint_O2, ContainerDataPoint.Generic_LoadData_O2, m_MyContainer);

            m_OperatingMode.SetupViewObject(ContainerDataPoint.Generic_General_RunningMode, m_MyContainer);
            m_SupplyTemp.SetupViewObject(ContainerDataPoint.Generic_Measurement_SupplyTemp, m_MyContainer);
            m_ReturnTemp.SetupViewObject(ContainerDataPoint.Generic_Measurement_ReturnTemp, m_MyContainer);
            m_RdcNote.SetupViewObject(ContainerDataPoint.RDC_General_NoteText, m_MyContainer);

            // The full event-log reload also resets the newest-event marker, so no events of a
            // previously shown container remain.
            InitDataTabDataSets();
            InitEventTabDataSet();
        }

        /// <summary>
        /// Each of the four data sets holds exactly one table, built in SetupDataTabDataSets; that
        /// is why GetAllRows and DeleteRow can address it as Tables[0].
        /// </summary>
        private DataSet m_dsLoadData = new DataSet("LoadDataForContainer");
        public DataSet dsLoadData
        {
            get { return m_dsLoadData; }
        }

        private DataSet m_dsMeasuredData = new DataSet("MeasuredDataForContainer");
        public DataSet dsMeasuredData
        {
            get { return m_dsMeasuredData; }
        }

        private DataSet m_dsOtherData = new DataSet("OtherDataForContainer");
        public DataSet dsOtherData
        {
            get { return m_dsOtherData; }
        }

        private DataSet m_dsCommunicationData = new DataSet("CommunicationDataForContainer");
        public DataSet dsCommunicationData
        {
            get { return m_dsCommunicationData; }
        }

        /// <summary>
        /// Builds four tables with the same five columns, named tbDataTab0 to tbDataTab3. The digit
        /// in each name equals the number DecideTable returns for the points the table holds, and
        /// GetOrCreateDataRow relies on that match.
        /// </summary>
        private void SetupDataTabDataSets()
        {
            for (int i = 0; i < 4; i++)
            {
                DataTable dtDataTab = new DataTable("tbDataTab" + i.ToString());
                dtDataTab.Columns.AddRange(new DataColumn[]  
            {  
                new DataColumn("OwnerID", typeof(System.Guid)),
                new DataColumn("DataPointKey", typeof(ContainerDataPoint)),
                new DataColumn("FullDescription", typeof(System.String)),
                new DataColumn("DataPoint", typeof(System.String)),
                new DataColumn("Value", typeof(System.String))
            });

                // Keying on DataPointKey makes Rows.Find possible, allows at most one row per data
                // point in a table, and forbids null in that column.
                dtDataTab.PrimaryKey = new DataColumn[] { dtDataTab.Columns["DataPointKey"] };

                // i = 0 -> LoadData
                // i = 1 -> Measured Data
                // i = 2 -> Other Values
                // i = 3 -> Communication Data
                switch (i)
                {
                    case 0:
                        m_dsLoadData.Tables.Add(dtDataTab);
                        break;
                    case 1:
                        m_dsMeasuredData.Tables.Add(dtDataTab);
                        break;
                    case 2:
                        m_dsOtherData.Tables.Add(dtDataTab);
                        break;
                    case 3:
                    // With i limited to 0 through 3, the default branch is never reached.
                    default:
                        m_dsCommunicationData.Tables.Add(dtDataTab);
                        break;
                }
            }
        }

        /// <summary>
        /// Empties all four tables and refills them with one row per data point the container
        /// reports, each placed by DecideTable.
        /// </summary>
        private void InitDataTabDataSets()
        {
            m_dsLoadData.Tables["tbDataTab0"].Clear();
            m_dsMeasuredData.Tables["tbDataTab1"].Clear();
            m_dsOtherData.Tables["tbDataTab2"].Clear();
            m_dsCommunicationData.Tables["tbDataTab3"].Clear();

            // With an empty data-point list all four tables simply stay empty.
            IEnumerable<IDataPoint> idpCont = m_MyContainer.GetAllDataPoints();
            foreach (IDataPoint idp in idpCont)
            {
                UpdateDataRow(idp);
            }
        }

        /// <summary>
        /// Writes the changed point's row, then removes any row whose data point the container no
        /// longer reports. Example: if key K fired a change but GetDataPoint(K) returns null and K
        /// is absent from GetAllDataPoints, no row is written and K's old row, if any, is deleted
        /// by the pruning step.
        /// </summary>
        private void UpdateDataTabDataSets(ContainerDataPoint cdp)
        {
            // Add or update the changed data point
            IDataPoint idp = m_MyContainer.GetDataPoint(cdp);
            if (idp != null)
            {
                UpdateDataRow(idp);
            }

            // Remove not existing data from tables
            List<DataRow> lDTcopy = GetAllRows();

            DataRow dr;
            IEnumerable<IDataPoint> idpCont = m_MyContainer.GetAllDataPoints();
            foreach (IDataPoint idp2 in idpCont)
            {
                // create is false, so this only finds existing rows and never adds a row during
                // pruning; every row found is taken off the removal list.
                dr = GetOrCreateDataRow(idp2, false);
                if (dr != null && lDTcopy.Contains(dr))
                    lDTcopy.Remove(dr);
            }
            // Whatever is still in the list belongs to no current data point and is deleted from
            // its table.
            foreach (DataRow rowToRemove in lDTcopy)
            {
                dr = rowToRemove;
                DeleteRow(dr);
            }
        }

        /// <summary>
        /// Finds or adds the point's row, then overwrites all five columns. The long and short
        /// names are translated from the converter's output, which receives the terminal flag.
        /// </summary>
        private void UpdateDataRow(IDataPoint idp)
        {
            DataRow drDataPoint = GetOrCreateDataRow(idp, true);
            drDataPoint["OwnerID"] = m_MyContainer.Id;
            drDataPoint["DataPointKey"] = idp.Key;
            drDataPoint["FullDescription"] = Translator.Translate(ContainerDataPointConverter.FullContainerDataPointName(idp.Key, m_Statistics.IsTerminal));
            drDataPoint["DataPoint"] = Translator.Translate(ContainerDataPointConverter.ShortContainerDataPointName(idp.Key, m_Statistics.IsTerminal));
            // ValueString is stored exactly as the data point supplies it; no formatting is
            // applied here.
            drDataPoint["Value"] = idp.ValueString;
        }

        /// <summary>
        /// Looks the point up by key in the table chosen by DecideTable; with create true a missing
        /// row is added, with create false a missing row yields null. Example: a
        /// Generic_Measurement_SupplyTemp point maps to 1, so it is searched in tbDataTab1 of
        /// m_dsMeasuredData.
        /// </summary>
        private DataRow GetOrCreateDataRow(IDataPoint idp, Boolean create)
        {
            DataRow dr;
            Int32 decidedTable = DecideTable(idp);

            // Look after the dataPoint to see if already there
            switch (decidedTable)
            {
                case 0:
                    // LoadData
                    dr = m_dsLoadData.Tables["tbDataTab0"].Rows.Find(idp.Key);
                    break;
                case 1:
                    // Measured Data
                    dr = m_dsMeasuredData.Tables["tbDataTab1"].Rows.Find(idp.Key);
                    break;
                case 2:
                    // Other Values
                    dr = m_dsOtherData.Tables["tbDataTab2"].Rows.Find(idp.Key);
                    break;
                case 3:
                default:
                    // Communication Data
                    dr = m_dsCommunicationData.Tables["tbDataTab3"].Rows.Find(idp.Key);
                    break;
            }

            if ((dr == null) && create)
            {
                // It was not in table so add new line
                switch (decidedTable)
                {
                    case 0:
                        // LoadData
                        dr = m_dsLoadData.Tables["tbDataTab0"].NewRow();
                        break;
                    case 1:
                        // Measured Data
                        dr = m_dsMeasuredData.Tables["tbDataTab1"].NewRow();
                        break;
                    case 2:
                        // Other Values
                        dr = m_dsOtherData.Tables["tbDataTab2"].NewRow();
                        break;
                    case 3:
                    default:
                        // Communication Data
                        dr = m_dsCommunicationData.Tables["tbDataTab3"].NewRow();
                        break;
                }
                // The key must be set before Rows.Add because the primary-key column rejects null
                // and duplicate values.
                dr["DataPointKey"] = idp.Key;

                switch (decidedTable)
                {
                    case 0:
                        // LoadData
                        m_dsLoadData.Tables["tbDataTab0"].Rows.Add(dr);
                        break;
                    case 1:
                        // Measured Data
                        m_dsMeasuredData.Tables["tbDataTab1"].Rows.Add(dr);
                        break;
                    case 2:
                        // Other Values
                        m_dsOtherData.Tables["tbDataTab2"].Rows.Add(dr);
                        break;
                    case 3:
                    default:
                        // Communication Data
                        m_dsCommunicationData.Tables["tbDataTab3"].Rows.Add(dr);
                        break;
                }
            }

            // A row returned after Rows.Add is already attached, so the column writes in
            // UpdateDataRow land in the table directly.
            return dr;
        }

        /// <summary>
        /// Collects the rows of all four tables into one list, in the order load, measured, other,
        /// communication. Removing rows from a table later does not change this list.
        /// </summary>
        private List<DataRow> GetAllRows()
        {
            List<DataRow> lDT = new List<DataRow>();
            DataRow dr;

            foreach (DataRow item in m_dsLoadData.Tables[0].Rows)
            {
                dr = item;
                lDT.Add(dr);
            }
            foreach (DataRow item in m_dsMeasuredData.Tables[0].Rows)
            {
                dr = item;
                lDT.Add(dr);
            }
            foreach (DataRow item in m_dsOtherData.Tables[0].Rows)
            {
                dr = item;
                lDT.Add(dr);
            }
            foreach (DataRow item in m_dsCommunicationData.Tables[0].Rows)
            {
                dr = item;
                lDT.Add(dr);
            }

            return lDT;
        }

        /// <summary>
        /// Only the table that owns the row matches row.Table, so at most one Remove runs per call;
        /// a null row is ignored.
        /// </summary>
        private void DeleteRow(DataRow row)
        {
            // Remove the row from the wrong tables
            if (row != null)
            {
                // LoadData
                if (row.Table == m_dsLoadData.Tables[0])
                    m_dsLoadData.Tables[0].Rows.Remove(row);

                // Measured Data
                if (row.Table == m_dsMeasuredData.Tables[0])
                    m_dsMeasuredData.Tables[0].Rows.Remove(row);

                // Other Data
                if (row.Table == m_dsOtherData.Tables[0])
                    m_dsOtherData.Tables[0].Rows.Remove(row);

                // Communication Data
                if (row.Table == m_dsCommunicationData.Tables[0])
                    m_dsCommunicationData.Tables[0].Rows.Remove(row);
            }
        }

        // Decides which data tab table shows the data point
        private Int32 DecideTable(IDataPoint idp)
        {
            // Starts at 2, and the default branch also returns 2, so any key not listed below
            // lands in the other-values table.
            Int32 decidedTable = 2;

            // The results are 0 for load data, 1 for measured data, 2 for other values and 3 for
            // communication data; setpoints are placed with measured data, while their load-data
            // counterparts go to table 0.
            switch (idp.Key)
            {
                // Other Values
                case ContainerDataPoint.Generic_General_ControllerType:
                case ContainerDataPoint.Generic_General_ControllerManufacturer:
                case ContainerDataPoint.Generic_General_ControllerSoftwareVersion:
                case ContainerDataPoint.Generic_General_ControllerTime:
                case ContainerDataPoint.Generic_General_ControllerSerial:
                case ContainerDataPoint.Generic_General_ControllerHardwareVersion:
                case ContainerDataPoint.ThermoKing_General_Last_Power_Off:
                case ContainerDataPoint.ThermoKing_General_Power_On:
                case ContainerDataPoint.ThermoKing_General_Unit_Id:
                case ContainerDataPoint.ThermoKing_General_ControllerId:
                case ContainerDataPoint.ThermoKing_General_UnitReengageTime:
                case ContainerDataPoint.Carrier_General_HasExternalDatacorder:
                case ContainerDataPoint.RDC_General_NoteText:
                case ContainerDataPoint.RDC_General_LastUpdated:
                    decidedTable = 2;
                    break;
                // LoadData
                case ContainerDataPoint.Generic_LoadData_Temperature:
                case ContainerDataPoint.Generic_LoadData_Location:
                case ContainerDataPoint.Generic_LoadData_LoadPort:
                case ContainerDataPoint.Generic_LoadData_DischargePort:
                case ContainerDataPoint.Generic_LoadData_FreeText:
                case ContainerDataPoint.Generic_LoadData_NatureOfCargo:
                case ContainerDataPoint.Generic_LoadData_Size:
                case ContainerDataPoint.Generic_LoadData_Humidity:
                case ContainerDataPoint.Generic_LoadData_CO2:
                case ContainerDataPoint.Generic_LoadData_O2:
                case ContainerDataPoint.Generic_LoadData_FreshAirExchangeRelative:
                case ContainerDataPoint.Generic_LoadData_FreshAirExchangeAbsolute:
                case ContainerDataPoint.Generic_LoadData_ClientCode:
                case ContainerDataPoint.Generic_LoadData_FanSetting:
                case ContainerDataPoint.Generic_LoadData_Drain:
                case ContainerDataPoint.Generic_LoadData_BulpMode:
                case ContainerDataPoint.Generic_LoadData_DefrostTemperature:
                case ContainerDataPoint.Generic_LoadData_DefrostInterval:
                    decidedTable = 0;
                    break;
                // Communication Data
                case ContainerDataPoint.Generic_General_Online:
                case ContainerDataPoint.Generic_General_IMEI:
                case ContainerDataPoint.Generic_General_ControllerConnected:
                case ContainerDataPoint.Generic_General_OnPCT:
                case ContainerDataPoint.Generic_Diagnostic_MessageCount:
                case ContainerDataPoint.Generic_Diagnostic_InvalidCount:
                case ContainerDataPoint.Generic_Diagnostic_NoResponseCount:
                case ContainerDataPoint.Generic_Diagnostic_LoginCount:
                case ContainerDataPoint.Generic_Diagnostic_FirstLoginUTC:
                case ContainerDataPoint.Generic_Diagnostic_LastLoginUTC:
                case ContainerDataPoint.Generic_Diagnostic_LastPollTryUTC:
                case ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC:
                case ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo:
                case ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo:
                case ContainerDataPoint.Generic_Modem_SlaveModem:
                case ContainerDataPoint.Generic_Modem_Routing:
                case ContainerDataPoint.Generic_Modem_BluetoothAddress:
                    decidedTable = 3;
                    break;
                // Measured Data
                case ContainerDataPoint.Generic_General_RunningMode:
                case ContainerDataPoint.Generic_General_TimeForNextDefrost:
                case ContainerDataPoint.Generic_General_DefrostInterval:
                case ContainerDataPoint.Generic_General_LogInterval:
                case ContainerDataPoint.Generic_General_TripStart:
                case ContainerDataPoint.Generic_General_Defrosting:
                case ContainerDataPoint.Generic_General_TimeForLastDefrost:
                case ContainerDataPoint.Generic_General_TimeForLastPassedPTI:
                case ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI:
                case ContainerDataPoint.Generic_General_RunningState:
                case ContainerDataPoint.Generic_General_EfficiencyMode:
                case ContainerDataPoint.Generic_General_HumidityControlMode:
                case ContainerDataPoint.Generic_Measurement_SupplyTemp:
                case ContainerDataPoint.Generic_Measurement_ReturnTemp:
                case ContainerDataPoint.Generic_Measurement_EvaporatorTemp:
                case ContainerDataPoint.Generic_Measurement_BatteryTemp:
                case ContainerDataPoint.Generic_Measurement_BatteryVoltage:
                case ContainerDataPoint.Generic_Measurement_USDA1Temp:
                case ContainerDataPoint.Generic_Measurement_USDA2Temp:
                case ContainerDataPoint.Generic_Measurement_USDA3Temp:
                case ContainerDataPoint.Generic_Measurement_USDA4Temp:
                case ContainerDataPoint.Generic_Measurement_AmbientTemp:
                case ContainerDataPoint.Generic_Measurement_CO2:
                case ContainerDataPoint.Generic_Measurement_O2:
                case ContainerDataPoint.Generic_Measurement_Humidity:
                case ContainerDataPoint.Generic_Measurement_SuctionPressure:
                case ContainerDataPoint.Generic_Measurement_DischargePressure:
                case ContainerDataPoint.Generic_Measurement_N2:
                case ContainerDataPoint.Generic_Measurement_Supply1Sensor:
                case ContainerDataPoint.Generic_Measurement_Supply2Sensor:
                case ContainerDataPoint.Generic_Measurement_FreshAirExchangeRelative:
                case ContainerDataPoint.Generic_Measurement_FreshAirExchangeAbsolute:
                case ContainerDataPoint.Generic_Measurement_CurrentDraw:
                case ContainerDataPoint.Generic_Measurement_Return2Sensor:
                case ContainerDataPoint.Generic_Measurement_CondenserTemp:
                case ContainerDataPoint.Generic_Measurement_CompressorTemp:
                case ContainerDataPoint.Generic_Measurement_Compressor2Temp:
                case ContainerDataPoint.Generic_Measurement_FreshAirExchangeDelay:
                case ContainerDataPoint.Generic_Measurement_Return1Sensor:
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseA:
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseB:
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseC:
                case ContainerDataPoint.Generic_Measurement_SuctionTemperature:
                case ContainerDataPoint.Generic_Measurement_DischargeTemperature:
                case ContainerDataPoint.Generic_Measurement_Voltage:
                case ContainerDataPoint.Generic_Measurement_Frequency:
                case ContainerDataPoint.Generic_Setpoint_Temperature:
                case ContainerDataPoint.Generic_Setpoint_Humidity:
                case ContainerDataPoint.Generic_Setpoint_CO2:
                case ContainerDataPoint.Generic_Setpoint_O2:
                case ContainerDataPoint.Generic_Setpoint_FreshAirExchangeRelative:
                case ContainerDataPoint.Generic_Setpoint_FreshAirExchangeAbsolute:
                case ContainerDataPoint.Generic_Setpoint_DefrostTermination:
                case ContainerDataPoint.ThermoKing_General_EvaporatorSpeed:
                    decidedTable = 1;
                    break;
                default:
                    return 2;
            }
            return decidedTable;
        }

        //**************************  EventLog  *********************************
        private DataSet m_dsEventLog = new DataSet("EventLogForContainer");
        /// <summary>
        /// Holds the single table tbContEventLog built by SetupEventTabDataSet, with the newest
        /// loaded event in the first row.
        /// </summary>
        public DataSet dsEventLog
        {
            get { return m_dsEventLog; }
        }

        private int m_LastUpdateCounter = -1;

        private int m_LastOldestEventID = Int32.MinValue;
        /// <summary>
        /// Highest EventID loaded so far, passed to the broker on every load; Int32.MinValue means
        /// nothing has been loaded yet.
        /// </summary>
        private int m_LastNewestEventID = Int32.MinValue;

        IRcEventLog m_RcEventLog = null;

        /// <summary>
        /// Creates the event table keyed by EventID, so each event can appear in it at most once;
        /// both times are stored as preformatted strings.
        /// </summary>
        private void SetupEventTabDataSet()
        {
            DataTable dt = new DataTable("tbContEventLog");
            dt.Columns.AddRange(new DataColumn[]   
            {    
                new DataColumn("EventID", typeof(System.Int32)),
                new DataColumn("EventType", typeof(System.String)),
                new DataColumn("EventDescription", typeof(System.String)),
                new DataColumn("NewValue", typeof(System.String)),
                new DataColumn("OldValue", typeof(System.String)),
                new DataColumn("ValueUnit", typeof(System.String)),
                new DataColumn("EventScope", typeof(System.String)),
                new DataColumn("ItemID", typeof(System.Guid)),
                new DataColumn("ItemDescription", typeof(System.String)),
                new DataColumn("EventTrigger", typeof(System.String)),
                new DataColumn("Trigger", typeof(System.String)),
                new DataColumn("UTCtime", typeof(System.String)),
                new DataColumn("LMTtime", typeof(System.String))
            });

            dt.PrimaryKey = new DataColumn[] { dt.Columns["EventID"] };
            m_dsEventLog.Tables.Add(dt);
        }

        /// <summary>
        /// Adds events on top of the table using the current newest-event marker, without clearing
        /// existing rows; does nothing while no container is set.
        /// </summary>
        public void RefreshMe()
        {
            if (m_MyContainer != null)
                InitEventTabDataSet(false);
        }

        /// <summary>
        /// Full reload used when the container changes: clears the table and resets the marker
        /// before fetching.
        /// </summary>
        private void InitEventTabDataSet()
        {
            InitEventTabDataSet(true);
        }

        private void InitEventTabDataSet(bool reInit)
        {
            // Without this reset the marker from the previous load would carry over and be passed
            // to the broker.
            if (reInit)
            {
                m_dsEventLog.Tables["tbContEventLog"].Clear();
                m_LastNewestEventID = Int32.MinValue;
            }

            // The broker is called with the container ID and the current marker; the true and
            // empty-string arguments are passed as they stand.
            List<RcGeneralEvent> lRcGE = m_RcEvLogBroker.GetContainerEventLog(m_MyContainer.ContainerID, true, "", m_LastNewestEventID);
            // latest coming first in list
            for (int i = lRcGE.Count - 1; i >= 0; i--)
            {
                // The list is walked from its end, oldest first, and each row is inserted at index
                // 0, so the newest ends up on top. Example: a list of IDs 12, 11, 10 is handled as
                // 10, 11, 12, leaving rows 12, 11, 10 and the marker at 12.
                if (lRcGE[i].EventID > m_LastNewestEventID)
                    m_LastNewestEventID = lRcGE[i].EventID;
                BuildRcEventLogRow(lRcGE[i]);
            }
        }

        /// <summary>
        /// Inserts the event's row first, then fills its remaining columns; because the row is
        /// already in the table, these writes show up there directly.
        /// </summary>
        private void BuildRcEventLogRow(RcGeneralEvent RcGE)
        {
            DataRow drEventLog = CreateRcEventLogRow(RcGE); 
            
            // Enum names are shown with underscores turned into spaces, so a value named Alarm_On
            // would read Alarm On; the same applies to scope and trigger.
            drEventLog["EventType"] = RcGE.RcEventType.ToString().Replace("_", " ");
            drEventLog["EventDescription"] = RcGE.RcEventDescription;
            drEventLog["NewValue"] = RcGE.NewValue;
            drEventLog["OldValue"] = RcGE.OldValue;
            drEventLog["ValueUnit"] = RcGE.ValueUnit;
            drEventLog["EventScope"] = RcGE.RcEventScope.ToString().Replace("_", " ");
            drEventLog["ItemID"] = RcGE.RcItemGuid;
            String itemDesc = RcGE.RcItemDescription;
            String itemAdd = RcGE.RcAdditionalItemDescription;
            // The additional description is trimmed and appended after a space unless it is empty
            // or exactly E0; for example, Sensor with an addition of 2 surrounded by spaces
            // becomes Sensor 2. A null addition leaves the item description unchanged.
            if (itemAdd != null)
            {
                itemAdd = itemAdd.Trim();
                if (!(itemAdd.Equals(String.Empty) || itemAdd.Equals("E0")))
                    itemDesc += " " + itemAdd;
            }
            drEventLog["ItemDescription"] = itemDesc;
            drEventLog["EventTrigger"] = RcGE.RcEventTrigger.ToString().Replace("_", " ");
            drEventLog["Trigger"] = RcGE.TriggerID;
            // Both timestamps are stored as text produced by ToStandardDateAndTime, so these
            // columns hold strings rather than date values.
            drEventLog["UTCtime"] = RcGE.UTC.ToStandardDateAndTime();
            drEventLog["LMTtime"] = RcGE.LMT.ToStandardDateAndTime();
        }

        /// <summary>
        /// EventID is set before InsertAt because the key column rejects null; inserting at index 0
        /// places the new row first. An EventID already in the table would violate the key, so each
        /// event can be inserted only once per load.
        /// </summary>
        private DataRow CreateRcEventLogRow(RcGeneralEvent RcGE)
        {
            DataRow drEventLog = m_dsEventLog.Tables["tbContEventLog"].NewRow();

            drEventLog["EventID"] = RcGE.EventID;

            m_dsEventLog.Tables["tbContEventLog"].Rows.InsertAt(drEventLog, 0);
            return drEventLog;
        }
    }
}
