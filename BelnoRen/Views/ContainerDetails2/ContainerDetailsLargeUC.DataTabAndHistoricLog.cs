/*
 * Drives the detail view's data tab and hour log for one container, its tooltips, and its print,
 * alarm and trend buttons. The four data-tab grids are bound to data sets of m_LogicalView, and
 * their Value cells are coloured and made bold from the container's data points. InitHistoricLog
 * reads the active XML log through m_ReeferContainerBroker into dt_HistLog, adds a current-values
 * row, and maps grid columns to data points in m_TopCellsDatapoints. The cell-style handlers paint
 * from the sets that these methods fill: m_TopCellsToBeGreen, m_TopCellsToBeOrange,
 * m_NewlyUpdatedTopCells and m_GridViewsToUnBold. RefreshTimer_Tick then ages the current values
 * and repaints the grids so that bold cells return to normal once their time is over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Valreren.Foundation.TimeHandling;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.UserAuthenticationMonitor;
using BelnoRen.Views;

namespace BelnoRen.Views.ContainerDetails2
{
	/// <summary>
	/// Summary description for ContainerDetails.
	/// </summary>
	internal partial class ContainerDetailsLargeUC : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Builds the tooltip for one data point: its value, the time and date of its last update,
        /// and its update source. The object o identifies the hovered item, so the tooltip
        /// controller can tell one hovered item from another.
        /// </summary>
        private ToolTipControlInfo GetDataPointToolTip(object o, ContainerDataPoint dp)
        {
            // Both tooltip handlers only call this for a key that parsed as a ContainerDataPoint.
            // The historic-log handler also checks that GetDataPoint did not return null, so idp
            // is expected to be set here.
            IDataPoint idp = m_Container.GetDataPoint(dp);

            string extraText = "";

            // The "(LMT)" label is appended to "Last updated" only when m_Statistics is not a
            // terminal. The time shown below is always the LMT value.
            if (!m_Statistics.IsTerminal)
                extraText = " (" + Valreren.Translation.Translator.Translate("LMT") + ")";

            string dpValString = idp.ValueString;
            // For a container on the extra plug the real value is replaced by a translated notice.
            // The update time and source are still shown.
            if (m_Container.IsOnExtraPlug)
                dpValString = Valreren.Translation.Translator.Translate("< Hidden due to license limitation >");


            string text = Valreren.Translation.Translator.Translate("Current value") + ":" +
                          "\n     " + dpValString +
                          "\n\n" +
                          Valreren.Translation.Translator.Translate("Last updated") + extraText + ":" +
                          "\n     " + idp.LastUpdate.LMT.ToStandardTime() +
                          "\n     " + idp.LastUpdate.LMT.ToStandardDate() +
                          "\n\n" + Valreren.Translation.Translator.Translate("Data source") + ":" +
                          "\n     " + idp.LastUpdateSource.ToString();

            return new ToolTipControlInfo(o, text, Valreren.Translation.Translator.Translate("Datapoint information"));
        }
        #region user required
        /// <summary>
        /// Fills in the user that the alarm grid asks for, built from the user ID of the currently
        /// authenticated user.
        /// </summary>
        private void alarmSummaryGridOneOwner1_UserRequired(object sender, RequiredUserEventArgs e)
        {
            e.CurrentUser = new Person(UserAuthenticationMonitor.CurrentUser.UserID);
        }

        /// <summary>
        /// Aligns the tabs so that they work with different resolutions
        /// </summary>
        private void OrganizeListsInTabs()
        {
            // The inner width, less 24 pixels of margins, is split evenly between the three data
            // groups, with 5-pixel gaps. Example: a tab width of 624 gives w = 600 / 3 = 200, so
            // Measured starts at LoadData.Left + 205 and Other starts at LoadData.Left + 410.
            int w = this.xtraTabControl1.Width - 24;
            w /= 3;
            grpDataLoadData.Width = w;
            grpDataMeasured.Width = w;
            grpDataOther.Width = w;
            grpDataMeasured.Left = grpDataLoadData.Left + w + 5;
            grpDataOther.Left = grpDataMeasured.Left + w + 5;
            // Widths of the data grids' columns are reset through InitDataTab once a container is
            // shown. Before that, m_LogicalView's data sets may not be ready.
            if (m_Container != null)
                InitDataTab(InitTypes.reInitSameCont);

            // The space right of grpOpSetpoints, less 18 pixels, is split between the defrost
            // group and the other group. Example: a tab width of 1000, with Setpoints at Left 10
            // and Width 300, gives (1000 − 10 − 300 − 18) / 2 = 336 each. Defrost then starts at
            // 315 and Other at 656.
            w = this.xtraTabControl1.Width - this.grpOpSetpoints.Left - this.grpOpSetpoints.Width - 18;
            w /= 2;
            grpOpDefrost.Width = w;
            grpOpOther.Width = w;
            this.grpOpDefrost.Left = this.grpOpSetpoints.Left + this.grpOpSetpoints.Width + 5;
            this.grpOpOther.Left = this.grpOpDefrost.Left + this.grpOpDefrost.Width + 5;
        }

        #endregion






        /// <summary>
        /// Every init type resets the column widths. Only InitTypes.firstInit binds the grids and
        /// sets column visibility, order and captions, so later calls keep whatever the user has
        /// changed.
        /// </summary>
        private void InitDataTab(InitTypes initType)
        {
            this.InitGrid(this.gridControlDataLoadData, m_LogicalView.dsLoadData, initType == InitTypes.firstInit);
            this.InitGrid(this.gridControlDataMeasured, m_LogicalView.dsMeasuredData, initType == InitTypes.firstInit);
            this.InitGrid(this.gridControlDataOther, m_LogicalView.dsOtherData, initType == InitTypes.firstInit);
            this.InitGrid(this.gridControlCommunication, m_LogicalView.dsCommunicationData, initType == InitTypes.firstInit);
        }

        /// <summary>
        /// On the first call this binds gc to the first table of d and hides every column except
        /// DataPoint and Value. DataPoint is sorted ascending and shown first. The table must hold
        /// columns named DataPoint and Value, because their lookups are dereferenced without a
        /// check.
        /// </summary>
        private void InitGrid(GridControl gc, DataSet d, bool firstTime)
        {
            if (firstTime)
            {
                gc.DataSource = d;
                gc.DataMember = d.Tables[0].TableName;
            }
            GridView gv = gc.MainView as GridView;
            if (firstTime)
            {
                foreach (GridColumn gc2 in gv.Columns)
                    gc2.Visible = false;
            }
            GridColumn gc1 = gv.Columns["DataPoint"];
            // Widths are applied on every call, not only the first, so a re-init puts the two
            // visible columns back to 85 and 120 pixels.
            gc1.Width = 85;
            if (firstTime)
            {
                gc1.SortOrder = ColumnSortOrder.Ascending;
                gc1.VisibleIndex = 0;
                // The caption is the translated field name, so the captions follow the current
                // translation.
                gc1.Caption = Valreren.Translation.Translator.Translate(gc1.FieldName);
            }
            gc1 = gv.Columns["Value"];
            gc1.Width = 120;
            if (firstTime)
            {
                gc1.VisibleIndex = 1;
                gc1.Caption = Valreren.Translation.Translator.Translate(gc1.FieldName);
            }
        }


        /// <summary>
        /// Handles tooltip requests in datapoint grids
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool HandleToolTipDatapointGrids(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                // Any grid other than the four data-tab grids returns false, which leaves the
                // event for other handling such as HandleToolTipHistoricLog.
                GridControl gridControl = e.SelectedControl as GridControl;
                if (!gridControl.Equals(gridControlDataLoadData) &&
                    !gridControl.Equals(gridControlDataMeasured) &&
                    !gridControl.Equals(gridControlDataOther) &&
                    !gridControl.Equals(gridControlCommunication))
                    return false;

                GridView gv = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
                if (gv == null) return false;

                // Only a hit on a data cell gets a tooltip. Headers, empty space and row
                // indicators leave e.Info unchanged while the method still returns true.
                GridHitInfo hit = gv.CalcHitInfo(e.ControlMousePosition); // handle Focused View.
                if (hit.HitTest == GridHitTest.RowCell)
                {
                    // DataPointKey, not the displayed DataPoint text, is what names the
                    // ContainerDataPoint enum member.
                    string datapoint = gv.GetDataRow(hit.RowHandle)["DataPointKey"].ToString();
                    bool ok = true;
                    ContainerDataPoint cdp = ContainerDataPoint.NUM_CONTAINER_DATA_POINTS;
                    try
                    {
                        // Rows whose key is not a ContainerDataPoint name get no tooltip instead
                        // of throwing. The NUM_CONTAINER_DATA_POINTS default is never used when the parse fails.
                        cdp = (ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint), datapoint);
                    }
                    catch
                    {
                        ok = false;
                    }
                    if (ok == true)
                    {
                        // The tooltip key is built from the hit type and the row handle, for
                        // example "RowCell3" for row handle 3.
                        object o = hit.HitTest.ToString() + hit.RowHandle.ToString(); //new object
                        // Over the DataPoint column the tooltip is the row's FullDescription. Over
                        // any other column it is the live data-point tooltip.
                        if (hit.Column.FieldName == "DataPoint")
                            e.Info = new ToolTipControlInfo(o, gv.GetDataRow(hit.RowHandle)["FullDescription"].ToString());
                        else
                            e.Info = GetDataPointToolTip(o, cdp);
                    }
                }
            }
            catch (NullReferenceException n)
            {
                n.ToString(); //sometimes we get the nullexception. No place to catch exception because if nullexception the delegate has been gone within a few loops.
            }

            // True is returned for any of the four grids, including when no tooltip was set or a
            // NullReferenceException was caught.
            return true;
        }




        /// <summary>
        /// Styles one cell of a data-tab grid. Only Value cells whose DataPointKey parses as a
        /// ContainerDataPoint get state colours and time-based bold; every other cell gets the
        /// plain alternating row colours and the normal font.
        /// </summary>
        private void gridViewDataTab_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView gv = sender as GridView;
            string datapoint = gv.GetDataRow(e.RowHandle)["DataPointKey"].ToString();
            bool ok = true;
            ContainerDataPoint cdp = ContainerDataPoint.NUM_CONTAINER_DATA_POINTS;
            try
            {
                cdp = (ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint), datapoint);
            }
            catch
            {
                ok = false;
            }

            if (ok == true && e.Column.FieldName.Equals("Value", StringComparison.OrdinalIgnoreCase))
            {
                // Alternating colours are set first, so a data point that is not Obsoletable keeps
                // the plain striped background and only its font changes below.
                IDataPoint idp = m_Container.GetDataPoint(cdp);
                //Set row color
                if ((e.RowHandle % 2) == 0)
                    e.Appearance.BackColor = Color.FromArgb(247, 245, 241);
                else
                    e.Appearance.BackColor = Color.FromArgb(234, 232, 228);
                // For Obsoletable points a vertical gradient from BackColor to BackColor2 shows
                // state: license-limited, normal, obsolete, or, for any other state, only an
                // unknown-colour second stop over the striped first colour.
                if (idp.Obsoletable)
                {
                    e.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    if (m_Container.IsOnExtraPlug)
                    {
                        e.Appearance.BackColor = FlashingGridBase.cellColor_valueLicenseLimited;
                        e.Appearance.BackColor2 = FlashingGridBase.cellColor_valueLicenseLimited;
                    }
                    else
                    {
                        switch (idp.State)
                        {
                            case ErrorState.Normal:
                                e.Appearance.BackColor = FlashingGridBase.cellColor_valueOK1;
                                e.Appearance.BackColor2 = FlashingGridBase.cellColor_valueOK;
                                break;
                            case ErrorState.ValueObsolete:
                                e.Appearance.BackColor = FlashingGridBase.cellColor_valueObsolete1;
                                e.Appearance.BackColor2 = FlashingGridBase.cellColor_valueObsolete;
                                break;
                            default:
                                e.Appearance.BackColor2 = FlashingGridBase.cellColor_valueUnknown;
                                break;
                        }
                    }
                }
                //Time based cell font - recently updated values are shown in bold
                DataTabCellData dtd;
                // The (grid view, row handle) pair is recorded so RefreshTimer_Tick keeps
                // repainting this view until the bold time of the cell is over.
                dtd.g = gv;
                dtd.h = e.RowHandle;
                bool alreadyBold = false;
                // Membership is tested by the grid view's Name together with the row handle. Add
                // and Remove below work on the struct itself, which compares its fields g and h.
                foreach (DataTabCellData d in m_GridViewsToUnBold)
                {
                    if (d.g.Name.Equals(gv.Name))
                    {
                        if (d.h == e.RowHandle)
                        {
                            alreadyBold = true;
                        }
                    }
                }
                // A value updated less than m_NewlyUpdatedTimeout ago is bold. Once this handler
                // sees it older, the entry is dropped, so the timer stops repainting that view for
                // this cell.
                if (ValrerenTimeHandling.ValrerenTime.UtcNow - idp.LastUpdate.UTC < m_NewlyUpdatedTimeout)
                {
                    e.Appearance.Font = m_boldFont;
                    if (!alreadyBold)
                    {
                        m_GridViewsToUnBold.Add(dtd);
                    }
                }
                else
                {
                    e.Appearance.Font = m_normalFont;
                    if (alreadyBold)
                    {
                        m_GridViewsToUnBold.Remove(dtd);
                    }
                }
            }
            else
            {
                // Cells that get no state colouring set both gradient colours to the same stripe,
                // so a gradient left from an earlier paint does not show.
                e.Appearance.Font = m_normalFont;
                if ((e.RowHandle % 2) == 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(247, 245, 241);
                    e.Appearance.BackColor2 = Color.FromArgb(247, 245, 241);
                }
                else
                {
                    e.Appearance.BackColor = Color.FromArgb(234, 232, 228);
                    e.Appearance.BackColor2 = Color.FromArgb(234, 232, 228);
                }
            }
        }
        /// <summary>
        /// Returns the control to its no-container state. It clears the identification texts,
        /// disables the action buttons, hides every data and operation group and the event log, and
        /// closes an open trend window.
        /// </summary>
        private void NeutralizeForm()
        {

            //Reset groupstate
            this.grpIdentification.Text = Valreren.Translation.Translator.Translate("<Select container>");
            this.lblControllerType.Text = "";
            // The controller picture shows the no-container state while nothing is selected.
            ControllerPicState = ControllerPicStates.NoContainer;

            //Disable groups
            EnableOrDisableButtons(false);

            //Hide data groups
            this.grpHourLog.Visible = false;
            this.grpCommunication.Visible = false;
            this.grpDataLoadData.Visible = false;
            this.grpDataMeasured.Visible = false;
            this.grpDataOther.Visible = false;
            this.grpOpDefrost.Visible = false;
            this.grpOpOther.Visible = false;
            this.grpOpPti.Visible = false;
            this.grpOpSetpoints.Visible = false;

            //Event log
            containerEventLogGrid1.Visible = false;

            //Trend
            if (m_TrendForm != null)
                m_TrendForm.Close();

        }

        /// <summary>
        /// The same enable flag goes to all seven container action buttons, so they are never
        /// partly enabled.
        /// </summary>
        private void EnableOrDisableButtons(bool enable)
        {
            this.butFuture.Enabled = enable;
            this.butDefrost.Enabled = enable;
            this.butDelete.Enabled = enable;
            this.butRefresh.Enabled = enable;
            this.butSetAlarm.Enabled = enable;
            this.chkbutSpecial.Enabled = enable;
            this.butShowTrend.Enabled = enable;
        }

        #region Historic log
        /// <summary>
        /// The hour log of the Summary tab: the container's active log, newest snapshot first,
        /// under a top row holding the current values of the logged data points. A changed data
        /// point only refreshes its cell in the top row; every other init reads the log again.
        /// </summary>
        private void InitHistoricLog(InitTypes initType, ContainerDataPoint changedDataPoint)
        {
            // The broker is fetched on Load; a selection before that is shown by Load itself.
            if (m_Container == null || m_ReeferContainerBroker == null)
                return;
            // A single changed data point only rewrites its cell in the current-values row. The
            // log itself is not read again, and nothing happens before dt_HistLog has been built
            // once.
            if (initType == InitTypes.reInitDatapointOnly)
            {
                if (dt_HistLog != null)
                    UpdateCurrentValuesRow(changedDataPoint);
                return;
            }

            // The log is fetched again on every full init, so a re-init of the same container also
            // picks up new log entries.
            m_ContainerXmlData = m_ReeferContainerBroker.GetActiveXMLLog(m_Container.ContainerID);
            Dictionary<string, ContainerDataPoint> seriesDataPoints = BuildHistoricLogTable();

            // Clearing the columns before binding lets the grid create them again from dt_HistLog.
            // The set of series, and so the columns, can differ between containers.
            gridViewHistoricLog.Columns.Clear();
            gridControlHistoricLog.DataSource = dt_HistLog;
            // Column-keyed sets are cleared here because the old GridColumn objects were just
            // removed. Entries that point to them would never match a cell again.
            m_TopCellsDatapoints.Clear();
            m_TopCellsToBeGreen.Clear();
            m_TopCellsToBeOrange.Clear();
            m_NewlyUpdatedTopCells.Clear();
            foreach (GridColumn gc in gridViewHistoricLog.Columns)
            {
                // Grid captions are copied from the DataTable, where the series name and unit, or
                // the translated date and time headings, were set.
                gc.Caption = dt_HistLog.Columns[gc.FieldName].Caption;
                ContainerDataPoint dp;
                if (seriesDataPoints.TryGetValue(gc.FieldName, out dp))
                    m_TopCellsDatapoints[gc] = dp;
            }
            // Index drives the row order and stays hidden. Snapshots are numbered from 0 in log
            // order, so the descending sort shows the newest snapshot first; the current-values
            // row sits wherever m_IndexOfCurrentValuesRow falls in that order.
            GridColumn gcIndex = gridViewHistoricLog.Columns["Index"];
            gcIndex.Visible = false;
            gcIndex.SortOrder = ColumnSortOrder.Descending;
            // m_DPnotUsed fills every mapped top cell at once and sets no bold marks, since a full
            // load is not a change.
            UpdateCurrentValuesRow(m_DPnotUsed);
            // This is called after binding so the date and time columns exist when their
            // visibility is set.
            UpdateHistoricLogTime();
        }

        /// <summary>
        /// Fills dt_HistLog from m_ContainerXmlData as the table view of the log does (a date only
        /// on the last row of each day), plus the current-values row, and returns the data point
        /// of each logged series by column name.
        /// </summary>
        private Dictionary<string, ContainerDataPoint> BuildHistoricLogTable()
        {
            // A series is only added to the map when its DataPoint text parses as a
            // ContainerDataPoint. Other series still get a column but no live value in the top
            // row.
            var seriesDataPoints = new Dictionary<string, ContainerDataPoint>();
            dt_HistLog = new DataTable("HistoricLog");
            dt_HistLog.Columns.Add("Index", typeof(int));
            dt_HistLog.Columns.Add(m_sDateUTC).Caption = Valreren.Translation.Translator.Translate("Date (UTC)");
            dt_HistLog.Columns.Add(m_sTimeUTC).Caption = Valreren.Translation.Translator.Translate("Time (UTC)");
            dt_HistLog.Columns.Add(m_sDateLMT).Caption = Valreren.Translation.Translator.Translate("Date (LMT)");
            dt_HistLog.Columns.Add(m_sTimeLMT).Caption = Valreren.Translation.Translator.Translate("Time (LMT)");
            // m_newestLogUTC starts at MinValue, so with an empty log every data point that has an
            // update counts as newer than the log and turns green.
            m_newestLogUTC = DateTime.MinValue;
            lblTempUnit.Text = "";
            // An empty or null log still yields the fixed date and time columns and the
            // current-values row. CurrentValuesRow therefore always finds a row after a build.
            if (String.IsNullOrEmpty(m_ContainerXmlData))
            {
                AddCurrentValuesRow();
                return seriesDataPoints;
            }

            Valreren.Business.ContainerLog cLog = new Valreren.Business.ContainerLog(m_ContainerXmlData);
            foreach (Valreren.Business.Serie serie in cLog.AllSeries.Values)
            {
                // The caption gets the unit in parentheses, for example "Supply (°C)", unless the
                // unit is empty.
                dt_HistLog.Columns.Add(serie.Name).Caption = serie.Unit == "" ? serie.Name : serie.Name + " (" + serie.Unit + ")";
                ContainerDataPoint dp;
                if (Enum.TryParse(serie.DataPoint, out dp))
                    seriesDataPoints[serie.Name] = dp;
                // The temperature label takes the unit of any series whose unit starts with a
                // degree sign. If several do, the last one read wins.
                if (serie.Unit.StartsWith("\u00B0"))
                    lblTempUnit.Text = serie.Unit;
            }

            int index = 0;
            DataRow prevRow = null;
            string prevDateUTC = "", prevDateLMT = "";
            foreach (Valreren.Business.Snapshot snap in cLog.AllSnapshots)
            {
                DataRow dr = dt_HistLog.NewRow();
                // index is incremented after use. On the last snapshot it equals the snapshot
                // count, which marks the last row in the test below.
                dr["Index"] = index++;
                DateTime lmt = ValrerenTimeHandling.ValrerenTime.CalculateLmt(snap.TimeOfSnapshot);
                string dateUTC = snap.TimeOfSnapshot.ToStandardDate();
                string dateLMT = lmt.ToStandardDate();
                // A date is written onto the previous row only when the date changes, so each
                // day's date sits on its last row. Example: snapshots on day 1, day 1 and day 2
                // put day 1 on the second row and, through the last-row rule, day 2 on the third
                // row.
                if (prevRow != null && dateUTC != prevDateUTC)
                    prevRow[m_sDateUTC] = prevDateUTC;
                // UTC and LMT dates are tracked apart, since a snapshot near midnight can change
                // day in one time base but not the other.
                if (prevRow != null && dateLMT != prevDateLMT)
                    prevRow[m_sDateLMT] = prevDateLMT;
                prevDateUTC = dateUTC;
                prevDateLMT = dateLMT;
                if (index == cLog.AllSnapshots.Count)
                {
                    dr[m_sDateUTC] = dateUTC;
                    dr[m_sDateLMT] = dateLMT;
                }
                dr[m_sTimeUTC] = snap.TimeOfSnapshot.ToStandardTime();
                dr[m_sTimeLMT] = lmt.ToStandardTime();
                foreach (Valreren.Business.LogPoint lp in snap.AllLogPoints)
                {
                    Valreren.Business.Serie serie;
                    // Log points whose name is not a known series are skipped, so every value
                    // written has a matching column.
                    if (cLog.AllSeries.TryGetValue(lp.Name, out serie))
                        dr[lp.Name] = FormatLogValue(serie, lp);
                }
                dt_HistLog.Rows.Add(dr);
                prevRow = dr;
                // The newest snapshot time is tracked independently of order.
                // UpdateCurrentValuesRow compares each data point's update against it.
                if (snap.TimeOfSnapshot > m_newestLogUTC)
                    m_newestLogUTC = snap.TimeOfSnapshot;
            }
            AddCurrentValuesRow();
            return seriesDataPoints;
        }

        /// <summary>
        /// "None" series keep the logged text and "Flag" series show a translated Yes for 1 and No
        /// for anything else. Every other kind is formatted with one decimal, for example 3.456
        /// becomes "3.5" in the current culture.
        /// </summary>
        private static string FormatLogValue(Valreren.Business.Serie serie, Valreren.Business.LogPoint lp)
        {
            if (serie.Kind == "None")
                return lp.ValueAsString;
            if (serie.Kind == "Flag")
                return Valreren.Translation.Translator.Translate(lp.Value == 1 ? "Yes" : "No");
            return lp.Value.ToString("F01");
        }

        private void AddCurrentValuesRow()
        {
            DataRow dr = dt_HistLog.NewRow();
            // The marker index is what CurrentValuesRow and the style and tooltip handlers use to
            // recognise this row.
            dr["Index"] = m_IndexOfCurrentValuesRow;
            dr[m_sDateUTC] = Valreren.Translation.Translator.Translate("Current");
            // Both date columns read "Current", so the row is labelled in either time base. Its
            // time cells are filled with the age of the values.
            dr[m_sDateLMT] = dr[m_sDateUTC];
            dt_HistLog.Rows.Add(dr);
        }

        private DataRow CurrentValuesRow
        {
            // Finds the row by its marker index through a DataTable filter expression and takes
            // the first match. This expects the row to exist, as BuildHistoricLogTable always adds
            // it.
            get { return dt_HistLog.Select("Index = " + m_IndexOfCurrentValuesRow)[0]; }
        }

        /// <summary>
        /// Writes the current value of the changed data point (all of them for m_DPnotUsed) into the
        /// top row. A cell turns orange while its value is obsolete and green while it is newer than
        /// the newest log entry; a value that changed (not a full refresh) shows bold for
        /// m_NewlyUpdatedTimeout.
        /// </summary>
        private void UpdateCurrentValuesRow(ContainerDataPoint changedDataPoint)
        {
            DataRow top = CurrentValuesRow;
            foreach (KeyValuePair<GridColumn, ContainerDataPoint> kvp in m_TopCellsDatapoints)
            {
                // For a single changed point, only its own columns are touched. For m_DPnotUsed,
                // every mapped column is refreshed.
                if (changedDataPoint != m_DPnotUsed && kvp.Value != changedDataPoint)
                    continue;
                IDataPoint idp = m_Container.GetDataPoint(kvp.Value);
                // The cell's previous colour is removed first, so a value that is no longer
                // obsolete or new loses its highlight.
                m_TopCellsToBeGreen.Remove(kvp.Key);
                m_TopCellsToBeOrange.Remove(kvp.Key);
                if (idp == null)
                {
                    top[kvp.Key.FieldName] = "";
                    continue;
                }
                // License-limited containers show an empty cell instead of the value, but the cell
                // is still coloured by state.
                top[kvp.Key.FieldName] = m_Container.IsOnExtraPlug ? "" : idp.ValueNoUnitString;
                // Obsolete wins over new: a value that is obsolete and also newer than the log
                // turns orange only.
                if (idp.State == ErrorState.ValueObsolete)
                    m_TopCellsToBeOrange.Add(kvp.Key);
                else if (idp.LastUpdate.UTC > m_newestLogUTC)
                    m_TopCellsToBeGreen.Add(kvp.Key);
                if (changedDataPoint != m_DPnotUsed)
                {
                    CellBoldInfo bold;
                    bold.colName = kvp.Key.FieldName;
                    bold.lastUpdated = idp.LastUpdate.UTC;
                    // Any older bold mark for the column is replaced, so the bold time restarts
                    // from this update.
                    m_NewlyUpdatedTopCells.RemoveAll(c => c.colName == bold.colName);
                    m_NewlyUpdatedTopCells.Add(bold);
                }
            }
            UpdateCurrentValuesAge();
        }

        /// <summary>
        /// The time cells of the top row tell how long ago its newest value was read.
        /// </summary>
        private void UpdateCurrentValuesAge()
        {
            // The age is that of the newest update among all mapped data points, not of the
            // changed one alone.
            DateTime newest = DateTime.MinValue;
            foreach (ContainerDataPoint dp in m_TopCellsDatapoints.Values)
            {
                IDataPoint idp = m_Container.GetDataPoint(dp);
                if (idp != null && idp.LastUpdate.UTC > newest)
                    newest = idp.LastUpdate.UTC;
            }
            string age = "";
            if (newest > DateTime.MinValue)
            {
                TimeSpan ago = ValrerenTimeHandling.ValrerenTime.UtcNow - newest;
                // Under a minute the age is shown in seconds, under an hour in whole minutes, and
                // otherwise in whole hours. Example: 30 s gives "30 s ago", 90 s gives "1 min
                // ago", and 2.5 h gives "2 h ago". Math.Max turns an update stamped ahead of the
                // clock into "0 s ago".
                if (ago.TotalMinutes < 1)
                    age = Valreren.Translation.Translator.Translate("{0} s ago", Math.Max(0, (int)ago.TotalSeconds));
                else if (ago.TotalHours < 1)
                    age = Valreren.Translation.Translator.Translate("{0} min ago", (int)ago.TotalMinutes);
                else
                    age = Valreren.Translation.Translator.Translate("{0} h ago", (int)ago.TotalHours);
            }
            DataRow top = CurrentValuesRow;
            // The row is written only when the text changes, so the once-a-second tick does not
            // rewrite an unchanged value.
            if (!age.Equals(top[m_sTimeUTC]))
            {
                top[m_sTimeUTC] = age;
                top[m_sTimeLMT] = age;
            }
        }

        /// <summary>
        /// Shows the UTC or the LMT date and time columns, after the option buttons.
        /// </summary>
        private void UpdateHistoricLogTime()
        {
            // The chosen time base is stored even before the grid has columns, so m_sDate and
            // m_sTime are valid for any later use.
            m_ShowUTC = optHourLogUTC.Checked;
            m_sDate = m_ShowUTC ? m_sDateUTC : m_sDateLMT;
            m_sTime = m_ShowUTC ? m_sTimeUTC : m_sTimeLMT;
            // The columns do not exist until InitHistoricLog has bound dt_HistLog, and this runs
            // from the option buttons too.
            if (gridViewHistoricLog.Columns[m_sDateUTC] == null)
                return;
            gridViewHistoricLog.Columns[m_sDateUTC].Visible = m_ShowUTC;
            gridViewHistoricLog.Columns[m_sTimeUTC].Visible = m_ShowUTC;
            gridViewHistoricLog.Columns[m_sDateLMT].Visible = !m_ShowUTC;
            gridViewHistoricLog.Columns[m_sTimeLMT].Visible = !m_ShowUTC;
            gridViewHistoricLog.Columns[m_sDate].VisibleIndex = 0;
            gridViewHistoricLog.Columns[m_sTime].VisibleIndex = 1;
        }

        private void optHourLog_CheckedChanged(object sender, EventArgs e)
        {
            UpdateHistoricLogTime();
        }

        private void gridViewHistoricLog_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            DataRow row = gridViewHistoricLog.GetDataRow(e.RowHandle);
            // The row can be null for handles without a data row, and such rows are styled as
            // ordinary rows.
            bool currentRow = row != null && (int)row["Index"] == m_IndexOfCurrentValuesRow;
            e.Appearance.Font = m_normalFont;
            // Every cell gets the normal font and a stripe first, so only the current-values row
            // can differ from the log rows.
            e.Appearance.BackColor = (e.RowHandle % 2) == 0 ? Color.FromArgb(247, 245, 241) : Color.FromArgb(234, 232, 228);
            if (!currentRow)
                return;
            // Only the background is set here, with no gradient, because the hour-log rows use a
            // single colour.
            if (m_TopCellsToBeOrange.Contains(e.Column))
                e.Appearance.BackColor = FlashingGridBase.cellColor_valueObsolete;
            else if (m_TopCellsToBeGreen.Contains(e.Column))
                e.Appearance.BackColor = FlashingGridBase.cellColor_valueOK;
            if (m_NewlyUpdatedTopCells.Exists(c => c.colName == e.Column.FieldName))
                e.Appearance.Font = m_boldFont;
        }

        /// <summary>
        /// The tool tip of a top-row cell tells about its data point; other cells of the hour log
        /// have none. Returns whether the mouse is over the hour log.
        /// </summary>
        private bool HandleToolTipHistoricLog(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Any other control returns false. Any point on the hour log returns true even when no
            // tooltip was set.
            if (e.SelectedControl != gridControlHistoricLog)
                return false;
            GridHitInfo hit = gridViewHistoricLog.CalcHitInfo(e.ControlMousePosition);
            ContainerDataPoint dp;
            // A tooltip appears only over a mapped column in the current-values row, and only
            // while the container still has that data point.
            if (hit.HitTest == GridHitTest.RowCell && hit.Column != null && m_TopCellsDatapoints.TryGetValue(hit.Column, out dp)
                && (int)gridViewHistoricLog.GetDataRow(hit.RowHandle)["Index"] == m_IndexOfCurrentValuesRow
                && m_Container.GetDataPoint(dp) != null)
                e.Info = GetDataPointToolTip(hit.Column.FieldName, dp);
            return true;
        }

        /// <summary>
        /// Once a second: the age of the current values, and the cells whose bold time is over are
        /// painted normal again.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (m_Container == null || dt_HistLog == null)
                return;
            UpdateCurrentValuesAge();
            DateTime now = ValrerenTimeHandling.ValrerenTime.UtcNow;
            // The hour log is repainted only when some bold mark has just expired, and its cells
            // then fall back to the normal font.
            if (m_NewlyUpdatedTopCells.RemoveAll(c => now - c.lastUpdated >= m_NewlyUpdatedTimeout) > 0)
                gridViewHistoricLog.RefreshData();
            // Each data-tab view that still has an entry in m_GridViewsToUnBold is repainted once
            // per tick. Its RowCellStyle handler then drops the entries whose time is over.
            List<GridView> toRepaint = new List<GridView>();
            foreach (DataTabCellData d in m_GridViewsToUnBold)
                if (!toRepaint.Contains(d.g))
                    toRepaint.Add(d.g);
            foreach (GridView gv in toRepaint)
                gv.RefreshData();
        }
        #endregion

        #region Print and alarm buttons
        private void PrintGrid(GridControl grid, string title, bool landscape)
        {
            // The grid is printed through a printable component link, with a header that holds the
            // translated title and the container ID.
            DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink();
            link.Component = grid;
            // The printer is disposed when the preview call returns.
            using (BelnoRen.Printing.HeaderAndFooterPrinter printer = new BelnoRen.Printing.HeaderAndFooterPrinter(link,
                       Valreren.Translation.Translator.Translate(title) + " " + m_Container.ContainerID, landscape, BaseMonitor.Instance.DateTimeNowAsStandardLong))
            {
                // The preview window is owned by this control.
                printer.OpenPrintPreview(this);
            }
        }

        private void HistoricLogButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            // The hour log is printed in landscape, while the data grids print in portrait.
            PrintGrid(gridControlHistoricLog, "Historic log for", true);
        }

        private void PlanningDataButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            PrintGrid(gridControlDataLoadData, "Planning data for", false);
        }

        private void ControllerDataButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            PrintGrid(gridControlDataMeasured, "Controller data for", false);
        }

        private void OtherDataButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            PrintGrid(gridControlDataOther, "Other data for", false);
        }

        private void CommDataButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            PrintGrid(gridControlCommunication, "Communication data for", false);
        }

        private void EventButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            containerEventLogGrid1.PrintViaPreview(Valreren.Translation.Translator.Translate("Container Event Log") + " " + m_Container.ContainerID, true);
        }

        /// <summary>
        /// The Alarms tab's three buttons: acknowledge the selected alarms, acknowledge all, print.
        /// </summary>
        private void AlarmsTabButtonClicked(object sender, BaseMonitorWpfLibrary.VariousPictureButtonEventArgs e)
        {
            // Any sender other than the two acknowledge buttons prints the alarm summary.
            if (sender == butAckSomeForCont)
                AlarmsGridOneOwner.AckSelectedAlarms();
            else if (sender == butAckAllForCont)
                AlarmsGridOneOwner.AckAllAlarms();
            else
                AlarmsGridOneOwner.PrintViaPreview(Valreren.Translation.Translator.Translate("Alarm Summary") + " " + m_Container.ContainerID, true);
        }

        private void butShowTrend_Click(object sender, EventArgs e)
        {
            string logResult = m_ReeferContainerBroker.GetActiveXMLLog(m_Container.ContainerID);
            // An empty log shows a message instead of opening a trend window.
            if (logResult.Length > 0)
            {
                m_TrendForm = new BelnoRen.Views.Trend.ContainerTrend(logResult, true);
                // The reference is cleared when the window closes, so NeutralizeForm only closes a
                // trend window that is still open.
                m_TrendForm.FormClosed += (s, a) => m_TrendForm = null;
                m_TrendForm.Show(this);
            }
            else
                MessageBox.Show(Valreren.Translation.Translator.Translate("No historic data available"),
                    Valreren.Translation.Translator.Translate("History for container ") + m_Container.ContainerID,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        /// <summary>
        /// Gives the control its logical view and keeps it in m_ListOfComplexControls.
        /// </summary>
        private void PrepareComplexControl(ComplexTextFieldCtrlBase c, ComplexTextFieldLogicalView v)
        {
            c.MyDataObject = v;
            m_ListOfComplexControls.Add(c);
        }
    }
}
