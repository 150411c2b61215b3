/*
 * Shows a container log, parsed from an XML string, as a read-only grid with one row per snapshot
 * and one column per series, and lets the user switch between UTC and LMT time columns and print
 * the grid. The constructor stores the XML and the translated time captions, and the Load handler
 * builds the DataTable through CreateDataTable, binds it, orders it by a hidden Index column and
 * then calls UpdateTime. The translated captions are used as column names in both the table and
 * the grid, so CreateDataTable, UpdateTime and the Load handler all look columns up by the same
 * strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Translation;
using BelnoRen.Printing;
using ValrerenTimeHandling;
using Valreren.Foundation.TimeHandling;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using System.Globalization;
using System.Threading;
using Valreren.Business;

namespace BelnoRen.Views.TempLog
{
	public class TempLogView : ValrerenForm
	{
		private string m_Xml;
		/// <summary>
		/// Starts false, so the LMT columns are visible first; the switch button flips it.
		/// </summary>
		private bool m_ShowUTC;
		private string m_ContName;
		private string m_sDateUTC;
		private string m_sTimeUTC;
		private string m_sDateLMT;
		private string m_sTimeLMT;

		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.LabelControl lab_ContName;
		private DevExpress.XtraEditors.SimpleButton but_SwitchTime;
		private DevExpress.XtraEditors.SimpleButton butPrint;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="TempLogView"/> class.
		/// </summary>
		/// <param name="xmlData">The XML data.</param>
		public TempLogView(string xmlData)
		{
			m_Xml = xmlData;
			// Translated once here, before any table or grid column exists, because these strings
			// become the DataColumn names that later lookups depend on.
			m_sDateUTC = Translator.Translate("Date (UTC)");
			m_sTimeUTC = Translator.Translate("Time (UTC)");
			m_sDateLMT = Translator.Translate("Date (LMT)");
			m_sTimeLMT = Translator.Translate("Time (LMT)");
			InitializeComponent();
		}

		/// <summary>
		/// Moves the matching column from the list into the table so that known series come before
		/// all others. With no break in the loop, the last match wins: if "Supply A" and "Supply B"
		/// both match, only "Supply B" moves and "Supply A" is added later with the remaining
		/// columns. If nothing matches, neither collection changes.
		/// </summary>
		private void AddColumnStartingWith(DataTable dt, List<DataColumn> columns, string startString)
		{
			DataColumn dcFound = null;
			string str = Translator.Translate(startString);
			foreach (DataColumn dc in columns)
			{
				if (dc.ColumnName.StartsWith(str))
				{
					dcFound = dc;
				}
			}
			if (dcFound != null)
			{
				columns.Remove(dcFound);
				dt.Columns.Add(dcFound);
			}
		}

		/// <summary>
		/// Creates the data table.
		/// </summary>
		/// <param name="xmlData">The XML data.</param>
		/// <returns></returns>
		private DataTable CreateDataTable(string xmlData)
		{
			// Also sets m_ContName as a side effect; the Load handler and Print read it
			// afterwards.
			ContainerLog cLog = new ContainerLog(xmlData);
			m_ContName = cLog.Name;
			DataTable dt = new DataTable();
			DataColumn dc = new DataColumn("Index", typeof(int));
			dt.Columns.Add(dc);
			dc = new DataColumn(m_sDateUTC, typeof(string));
			dt.Columns.Add(dc);
			dc = new DataColumn(m_sTimeUTC, typeof(string));
			dt.Columns.Add(dc);
			dc = new DataColumn(m_sDateLMT, typeof(string));
			dt.Columns.Add(dc);
			dc = new DataColumn(m_sTimeLMT, typeof(string));
			dt.Columns.Add(dc);
			List<DataColumn> columns = new List<DataColumn>();
			foreach (Serie s in cLog.AllSeries.Values)
			{
				// The column name must equal the LogPoint name written at the end of the snapshot
				// loop. The unit shows only in the caption, e.g. name "Supply" with unit "C" gives
				// the caption "Supply (C)".
				dc = new DataColumn(s.Name);
				if (s.Unit != "")
				{
					dc.Caption = s.Name + " (" + s.Unit + ")";
				}
				columns.Add(dc);
			}

			// The order of these calls fixes the column order after the five leading columns.
			AddColumnStartingWith(dt, columns, "SP Exp.");
			AddColumnStartingWith(dt, columns, "Setpoint");
			AddColumnStartingWith(dt, columns, "Supply");
			AddColumnStartingWith(dt, columns, "Return");
			AddColumnStartingWith(dt, columns, "USDA1");
			AddColumnStartingWith(dt, columns, "USDA2");
			AddColumnStartingWith(dt, columns, "USDA3");
			AddColumnStartingWith(dt, columns, "CO2");
			AddColumnStartingWith(dt, columns, "O2");
			AddColumnStartingWith(dt, columns, "Defrosting");

			foreach (DataColumn dcTmp in columns)
			{
				dt.Columns.Add(dcTmp);
			}
			// The date cells are filled only on the last row of each date. When the date changes,
			// the previous row receives the previous date. For example, rows at 10:00 and 11:00 on
			// day A followed by 00:00 on day B leave only the 11:00 row with date A.
			int iIndex = 0;
			string prevDateUTC = "";
			string prevDateLMT = "";
			DataRow prevRow = null;
			foreach (Snapshot snap in cLog.AllSnapshots)
			{
				DataRow dr = dt.NewRow();
				dr["Index"] = iIndex++;
				
				string currDateUTC = snap.TimeOfSnapshot.ToStandardDate();
				string currDateLMT = ValrerenTime.CalculateLmt(snap.TimeOfSnapshot).ToStandardDate();
				// On the first snapshot the empty previous date always differs, but prevRow is
				// null, so nothing is written.
				if (currDateUTC != prevDateUTC)
				{
					if (prevRow != null)
					{
						prevRow[m_sDateUTC] = prevDateUTC;
					}
				}
				prevDateUTC = currDateUTC;

				if (currDateLMT != prevDateLMT)
				{
					if (prevRow != null)
					{
						prevRow[m_sDateLMT] = prevDateLMT;
					}
				}
				prevDateLMT = currDateLMT;
				// iIndex has already been incremented, so it equals Count only for the last
				// snapshot, which has no later row to set its dates.
				if (iIndex == (cLog.AllSnapshots.Count))
				{
					dr[m_sDateUTC] = currDateUTC;
					dr[m_sDateLMT] = currDateLMT;
				}
				dr[m_sTimeUTC] = snap.TimeOfSnapshot.ToStandardTime();
				dr[m_sTimeLMT] = ValrerenTime.CalculateLmt(snap.TimeOfSnapshot).ToStandardTime();
				foreach (LogPoint lp in snap.AllLogPoints)
				{
					Serie s = cLog.AllSeries[lp.Name];
					string str = "";

					// "None" keeps the raw string, and "Flag" shows Yes only for exactly 1. Other
					// kinds get one decimal and a trailing space.
					if (s.Kind == "None")
					{
						str = lp.ValueAsString;
					}
					else if (s.Kind == "Flag")
					{
						if (lp.Value == 1)
							str = Translator.Translate("Yes");
						else
							str = Translator.Translate("No");
					}
					else
					{
						// The culture is switched only while reading lp.Value. ToString runs after
						// it is restored, so the decimal separator follows the user's culture:
						// 4.26 becomes "4.3 " or "4,3 ".
						CultureInfo curCui = Thread.CurrentThread.CurrentCulture;
						Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
						var dTmp = lp.Value;
						Thread.CurrentThread.CurrentCulture = curCui;
						str = dTmp.ToString("F01") + " ";
					}
					dr[lp.Name] = str;
				}
				dt.Rows.Add(dr);
				prevRow = dr;
			}
			return dt;
		}

		/// <summary>
		/// Updates the time.
		/// </summary>
		private void UpdateTime()
		{
			// Shows exactly one date/time pair and sets the button text to name the other mode. It
			// depends on the Load handler having bound the table, so that the caption-named
			// columns exist.
			DevExpress.XtraGrid.Views.Grid.GridView gv = gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
			DevExpress.XtraGrid.Columns.GridColumn gcDateUTC = gv.Columns[m_sDateUTC];
			DevExpress.XtraGrid.Columns.GridColumn gcTimeUTC = gv.Columns[m_sTimeUTC];
			DevExpress.XtraGrid.Columns.GridColumn gcDateLMT = gv.Columns[m_sDateLMT];
			DevExpress.XtraGrid.Columns.GridColumn gcTimeLMT = gv.Columns[m_sTimeLMT];
			gcDateUTC.Visible = m_ShowUTC;
			gcTimeUTC.Visible = m_ShowUTC;
			gcDateLMT.Visible = !m_ShowUTC;
			gcTimeLMT.Visible = !m_ShowUTC;
			if (m_ShowUTC)
				but_SwitchTime.Text = Translator.Translate("Switch to LMT");
			else
				but_SwitchTime.Text = Translator.Translate("Switch to UTC");
			
		}


		private void TempLogView_Load(object sender, EventArgs e)
		{
			BaseMonitor.CenterParentNonModal(this);
			DataTable dt = CreateDataTable(m_Xml);
			gridControl1.DataSource = dt;
			DevExpress.XtraGrid.Views.Grid.GridView gv = gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

			DevExpress.XtraGrid.Columns.GridColumn gc = gv.Columns["Index"];
			
			// Sorting by Index in descending order puts the last snapshot at the top. User sorting
			// is disabled in the designer, but this sort set from code still applies.
			gc.SortIndex = 0;
			gc.SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
			gc.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
			gc.Visible = false;
			DevExpress.XtraGrid.Columns.GridColumn gcDateUTC = gv.Columns[m_sDateUTC];
			gcDateUTC.Fixed = FixedStyle.Left;

			DevExpress.XtraGrid.Columns.GridColumn gcTimeUTC = gv.Columns[m_sTimeUTC];
			gcTimeUTC.Fixed = FixedStyle.Left;
			gcTimeUTC.BestFit();
			DevExpress.XtraGrid.Columns.GridColumn gcDateLMT = gv.Columns[m_sDateLMT];
			gcDateLMT.Fixed = FixedStyle.Left;
			DevExpress.XtraGrid.Columns.GridColumn gcTimeLMT = gv.Columns[m_sTimeLMT];
			gcTimeLMT.Fixed = FixedStyle.Left;
			gcTimeLMT.BestFit();
			gv.FocusedRowHandle = 0;
			this.Text = Translator.Translate("Hourly Container Data");
			// Starting at 5 skips Index and the four time columns, which are sized above or not at
			// all.
			for (int i = 5; i < gv.Columns.Count; i++)
			{
				gv.Columns[i].BestFit();
			}
			UpdateTime();
			lab_ContName.Text = m_ContName;
		}

		private void but_SwitchTime_Click(object sender, EventArgs e)
		{
			m_ShowUTC = !m_ShowUTC;
			UpdateTime();
		}

		private void butPrint_Click(object sender, EventArgs e)
		{
			Print();
		}

		public override bool CanPrint()
		{
			return true;
		}

		public override void Print()
		{
			DevExpress.XtraGrid.Views.Grid.GridView gv = gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

			gv.AppearancePrint.HeaderPanel.BackColor = Color.FromArgb(111, 155, 247);
			// BestFitColumns changes the on-screen widths, so they are saved here and restored
			// after OpenPrintPreview returns.
			Dictionary<DevExpress.XtraGrid.Columns.GridColumn, int> widths = new Dictionary<DevExpress.XtraGrid.Columns.GridColumn, int>();
			foreach (DevExpress.XtraGrid.Columns.GridColumn gc in gv.Columns)
			{
				widths[gc] = gc.Width;
			}
			gv.BestFitColumns();
			PrintableComponentLink link = new PrintableComponentLink();
			link.Component = gridControl1;
			using (HeaderAndFooterPrinter printer = new HeaderAndFooterPrinter(link, Translator.Translate("Historic log for ") + m_ContName, false, BaseMonitor.Instance.DateTimeNowAsStandardLong))
			{
				printer.OpenPrintPreview((IWin32Window)Parent);
			}
			foreach (KeyValuePair<DevExpress.XtraGrid.Columns.GridColumn, int> kvp in widths)
			{
				kvp.Key.Width = kvp.Value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempLogView));
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.lab_ContName = new DevExpress.XtraEditors.LabelControl();
			this.but_SwitchTime = new DevExpress.XtraEditors.SimpleButton();
			this.butPrint = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl1.Location = new System.Drawing.Point(12, 61);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(544, 390);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.ActiveFilterEnabled = false;
			this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowRowSizing = true;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowDetailButtons = false;
			this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowHorzLines = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.OptionsView.ShowVertLines = false;
			// 
			// lab_ContName
			// 
			this.lab_ContName.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lab_ContName.Appearance.Options.UseFont = true;
			this.lab_ContName.Appearance.Options.UseTextOptions = true;
			this.lab_ContName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lab_ContName.Location = new System.Drawing.Point(12, 21);
			this.lab_ContName.Name = "lab_ContName";
			this.lab_ContName.Size = new System.Drawing.Size(162, 25);
			this.lab_ContName.TabIndex = 1;
			this.lab_ContName.Text = "ABCU1234565";
			// 
			// but_SwitchTime
			// 
			this.but_SwitchTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.but_SwitchTime.Location = new System.Drawing.Point(337, 20);
			this.but_SwitchTime.Name = "but_SwitchTime";
			this.but_SwitchTime.Size = new System.Drawing.Size(102, 26);
			this.but_SwitchTime.TabIndex = 2;
			this.but_SwitchTime.Text = "simpleButton1";
			this.but_SwitchTime.Click += new System.EventHandler(this.but_SwitchTime_Click);
			// 
			// butPrint
			// 
			this.butPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butPrint.Location = new System.Drawing.Point(454, 20);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size(102, 26);
			this.butPrint.TabIndex = 3;
			this.butPrint.Text = "Print/Export";
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// TempLogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(568, 463);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.but_SwitchTime);
			this.Controls.Add(this.lab_ContName);
			this.Controls.Add(this.gridControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TempLogView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TempLogView";
			this.Load += new System.EventHandler(this.TempLogView_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
