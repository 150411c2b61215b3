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
        private ToolTipControlInfo GetDataPointToolTip(object o, ContainerDataPoint dp)
        {
            IDataPoint idp = m_Container.GetDataPoint(dp);

            string extraText = "";

            // The local-time marker is added only when the statistics are not for a terminal.
            if (!m_Statistics.IsTerminal)
                extraText = " (" + Valreren.Translation.Translator.Translate("LMT") + ")";

            string dpValString = idp.ValueString;
            // On an extra plug the real value is replaced, but the update time and source are
            // still shown.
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
        private void alarmSummaryGridOneOwner1_UserRequired(object sender, RequiredUserEventArgs e)
        {
            e.CurrentUser = new Person(UserAuthenticationMonitor.CurrentUser.UserID);
        }

        /// <summary>
        /// Aligns the tabs so that they work with different resolutions
        /// </summary>
        private void OrganizeListsInTabs()
        {
            // Splits the tab width, less a 24 px margin, into three equal columns with 5 px gaps.
            // For example, a width of 924 gives columns of 300 px placed at Left, Left+305 and
            // Left+610.
            int w = this.xtraTabControl1.Width - 24;
            w /= 3;
            grpDataLoadData.Width = w;
            grpDataMeasured.Width = w;
            grpDataOther.Width = w;
            grpDataMeasured.Left = grpDataLoadData.Left + w + 5;
            grpDataOther.Left = grpDataMeasured.Left + w + 5;
            // Column widths are reapplied only when a container is loaded, because InitGrid uses
            // m_LogicalView's data sets.
            if (m_Container != null)
                InitDataTab(InitTypes.reInitSameCont);

            // The operation tab splits the space to the right of the setpoints group into two
            // columns, leaving an 18 px margin.
            w = this.xtraTabControl1.Width - this.grpOpSetpoints.Left - this.grpOpSetpoints.Width - 18;
            w /= 2;
            grpOpDefrost.Width = w;
            grpOpOther.Width = w;
            this.grpOpDefrost.Left = this.grpOpSetpoints.Left + this.grpOpSetpoints.Width + 5;
            this.grpOpOther.Left = this.grpOpDefrost.Left + this.grpOpDefrost.Width + 5;
        }

        #endregion






        private void InitDataTab(InitTypes initType)
        {
            this.InitGrid(this.gridControlDataLoadData, m_LogicalView.dsLoadData, initType == InitTypes.firstInit);
            this.InitGrid(this.gridControlDataMeasured, m_LogicalView.dsMeasuredData, initType == InitTypes.firstInit);
            this.InitGrid(this.gridControlDataOther, m_LogicalView.dsOtherData, initType == InitTypes.firstInit);
            this.InitGrid(this.gridControlCommunication, m_LogicalView.dsCommunicationData, initType == InitTypes.firstInit);
        }

        /// <summary>
        /// On the first call this binds to the first table, hides all columns, then shows DataPoint
        /// (sorted ascending) and Value with translated captions. Later calls only reset the
        /// widths, so user changes to sorting or visibility are kept.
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
            // The bound table must contain DataPoint and Value columns, otherwise gc1 is null.
            GridColumn gc1 = gv.Columns["DataPoint"];
            gc1.Width = 85;
            if (firstTime)
            {
                gc1.SortOrder = ColumnSortOrder.Ascending;
                gc1.VisibleIndex = 0;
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
                GridControl gridControl = e.SelectedControl as GridControl;
                if (!gridControl.Equals(gridControlDataLoadData) &&
                    !gridControl.Equals(gridControlDataMeasured) &&
                    !gridControl.Equals(gridControlDataOther) &&
                    !gridControl.Equals(gridControlCommunication))
                    return false;

                GridView gv = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
                if (gv == null) return false;

                GridHitInfo hit = gv.CalcHitInfo(e.ControlMousePosition); // handle Focused View.
                if (hit.HitTest == GridHitTest.RowCell)
                {
                    // The row must also carry a DataPointKey column; this handler and the
                    // cell-style handler read it.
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
                        // The tooltip key is built from the hit type and row handle, so moving
                        // within one row keeps the same tooltip object.
                        object o = hit.HitTest.ToString() + hit.RowHandle.ToString(); //new object
                        // The DataPoint column shows the row's full description. Other cells show
                        // the value, update time and source.
                        if (hit.Column.FieldName == "DataPoint")
                            e.Info = new ToolTipControlInfo(o, gv.GetDataRow(hit.RowHandle)["FullDescription"].ToString());
                        else
                            e.Info = GetDataPointToolTip(o, cdp);
                    }
                }
            }
            catch (NullReferenceException n)
            {
                // A NullReferenceException here is swallowed on purpose, per the existing note
                // about the delegate going away.
                n.ToString(); //sometimes we get the nullexception. No place to catch exception because if nullexception the delegate has been gone within a few loops.
            }

            return true;
        }




        /// <summary>
        /// Paints each cell in the four data grids. Only Value cells whose DataPointKey parses to a
        /// ContainerDataPoint get state colours and the bold-if-recent font; every other cell gets
        /// plain striped rows and the normal font.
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
                IDataPoint idp = m_Container.GetDataPoint(cdp);
                //Set row color
                if ((e.RowHandle % 2) == 0)
                    e.Appearance.BackColor = Color.FromArgb(247, 245, 241);
                else
                    e.Appearance.BackColor = Color.FromArgb(234, 232, 228);
                // Only obsoletable points get the state gradient. Other Value cells keep the plain
                // stripe colour.
                if (idp.Obsoletable)
                {
                    e.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    // License-limited containers get one flat colour whatever the state, matching
                    // the hidden value in the tooltip.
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
                            case ErrorState.Warning:
                                e.Appearance.BackColor = FlashingGridBase.cellColor_valueObsolete1;
                                e.Appearance.BackColor2 = FlashingGridBase.cellColor_valueObsolete;
                                break;
                            default:
                                // Unknown states change only the second gradient colour, so the
                                // top keeps the row stripe colour.
                                e.Appearance.BackColor2 = FlashingGridBase.cellColor_valueUnknown;
                                break;
                        }
                    }
                }
                //Time based cell font - recently updated values are shown in bold
                DataTabCellData dtd;
                dtd.g = gv;
                dtd.h = e.RowHandle;
                bool alreadyBold = false;
                // A cell counts as already tracked when the grid name and row handle match.
                // Without this check, every repaint of a recent value would add another entry to
                // the list.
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
                // Bold lasts while the time since the last UTC update is under
                // m_NewlyUpdatedTimeout. The cell is added to m_GridViewsToUnBold once, and
                // removed again once it has aged out.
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
                        // Remove matches on the struct's field values, so it finds the entry added
                        // for this grid and row handle.
                        m_GridViewsToUnBold.Remove(dtd);
                    }
                }
            }
            else
            {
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
        /// Puts the panel into its no-container state: shows a select prompt, disables the buttons,
        /// hides every data group and the event log, and closes any open trend form.
        /// </summary>
        private void NeutralizeForm()
        {

            //Reset groupstate
            this.grpIdentification.Text = Valreren.Translation.Translator.Translate("<Select container>");
            this.lblControllerType.Text = "";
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

        private void PrepareComplexControl(ComplexTextFieldCtrlBase c, ComplexTextFieldLogicalView v)
        {
            c.MyDataObject = v;
            // Registers the control in m_ListOfComplexControls after its data object is set.
            m_ListOfComplexControls.Add(c);
        }
    }
}
