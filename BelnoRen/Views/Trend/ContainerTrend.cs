/*
 * Builds a trend chart window from a container log passed in as XML, lets the user pick which
 * curves to show, and keeps that pick per user in a text file in the application data folder. The
 * constructor parses the log and loads the saved pick. The Load handler turns each log series into
 * a Curve, fills it from the snapshots, adds it to the chart and lists it in the checked list box,
 * then fixes the time axis to a one-day window. Ticking list items edits m_UsersCurveSelections.
 * On closing, that list is compared with the copy taken at load, and the user is offered a save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;
using ValrerenTimeHandling;
using System.Threading;
using System.Globalization;
using Valreren.Foundation.TimeHandling;
using BelnoRen.Printing;
using Valreren.Business;
using Series = DevExpress.XtraCharts.Series;
using System.IO;

namespace BelnoRen.Views.Trend
{
   /// <summary>
   /// Shows a chart with datapoints of a Valreren container
   /// </summary>
   public partial class ContainerTrend : ValrerenForm, IPrintable
   {
      private CheckBox cbLabels;
      private CheckBox cbShowPoints;
      private Label lblCursor;
      /// <summary>
      /// The constructor overwrites this value. It picks whether the time axis ends near the
      /// current time or near the latest point found in the log.
      /// </summary>
      private readonly bool m_ShowUntilNow = true;
      private ContainerLog m_CLog;
      private CheckedListBox checkedListBox1;
      /// <summary>
      /// Keyed by each curve's translated display name, which is also the text of the matching list
      /// box item, so ItemCheck finds curves by item text. Stays null until the Load handler runs.
      /// </summary>
      private Dictionary<string, Curve> AllCurves;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="xmlData">Data as XML from server</param>
      /// <param name="showUntilNow">Show data until today even if data was discontinued</param>
      public ContainerTrend(string xmlData, bool showUntilNow)
      {
         InitializeComponent();
         m_ShowUntilNow = showUntilNow;
         m_CLog = new ContainerLog(xmlData);
         // The path has to be set before ReadUsersCurveSelections runs, because that method reads
         // from it.
         m_UsersCurveSelectionsFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UsersTrendCurveSelections.txt");
         ReadUsersCurveSelections();
      }

      protected override WaitFormOptions ShowWaitWindow()
      {
         return WaitFormOptions.Always;
      }

      /// <summary>
      /// Shared by the Load handler and ItemCheck and never reset, so palette colors follow the
      /// order in which curves first need one. After 28 palette colors, every further curve gets
      /// DarkViolet.
      /// </summary>
      private int m_LastColorIndex = 0;
      /// <summary>
      /// The four default data points get fixed colors and leave the counter alone. Any other value
      /// takes the next palette entry; for example, the first two such curves get Brown, then
      /// GreenYellow.
      /// </summary>
      private Color GetColor(ContainerDataPoint dp)
      {
         switch (dp)
         {
            case ContainerDataPoint.Generic_Setpoint_Temperature:
               return Color.Orange;
            case ContainerDataPoint.Generic_Measurement_SupplyTemp:
               return Color.Blue;
            case ContainerDataPoint.Generic_Measurement_Humidity:
               return Color.Cyan;
            case ContainerDataPoint.Generic_Measurement_O2:
               return Color.Turquoise;
         }

         // The post-increment means the switch sees the old value: the first call matches case 0
         // and leaves the counter at 1.
         switch (m_LastColorIndex++)
         {
            case 0:
               return Color.Brown;
            case 1:
               return Color.GreenYellow;
            case 2:
               return Color.Thistle;
            case 3:
               return Color.MediumSeaGreen;
            case 4:
               return Color.BlueViolet;
            case 5:
               return Color.BurlyWood;
            case 6:
               return Color.Crimson;
            case 7:
               return Color.ForestGreen;
            case 8:
               return Color.Maroon;
            case 9:
               return Color.RoyalBlue;
            case 10:
               return Color.Olive;
            case 11:
               return Color.Peru;
            case 12:
               return Color.OrangeRed;
            case 13:
               return Color.DarkOrchid;
            case 14:
               return Color.DarkTurquoise;
            case 15:
               return Color.DarkSlateGray;
            case 16:
               return Color.Moccasin;
            case 17:
               return Color.Olive;
            case 18:
               return Color.GreenYellow;
            case 19:
               return Color.Honeydew;
            case 20:
               return Color.PaleGreen;
            case 21:
               return Color.IndianRed;
            case 22:
               return Color.SteelBlue;
            case 23:
               return Color.Black;
            case 24:
               return Color.HotPink;
            case 25:
               return Color.DodgerBlue;
            case 26:
               return Color.DimGray;
            case 27:
               return Color.Tomato;
            default:
               return Color.DarkViolet;
         }
      }

      private List<ContainerDataPoint> m_UsersCurveSelections = new List<ContainerDataPoint>();
      private List<ContainerDataPoint> m_OriginalCurveSelections = new List<ContainerDataPoint>();
      private readonly string m_UsersCurveSelectionsFilePath;
      /// <summary>
      /// With no file, the selection is the four default data points. Otherwise each line must be
      /// an exact enum name; lines that fail to parse, such as empty ones, are skipped, and
      /// duplicates are kept. The copy in m_OriginalCurveSelections is what FormClosing compares
      /// against.
      /// </summary>
      private void ReadUsersCurveSelections()
      {
         m_UsersCurveSelections.Clear();
         m_OriginalCurveSelections.Clear();
         if (!File.Exists(m_UsersCurveSelectionsFilePath))
         {
            m_UsersCurveSelections.Add(ContainerDataPoint.Generic_Setpoint_Temperature);
            m_UsersCurveSelections.Add(ContainerDataPoint.Generic_Measurement_SupplyTemp);
            m_UsersCurveSelections.Add(ContainerDataPoint.Generic_Measurement_Humidity);
            m_UsersCurveSelections.Add(ContainerDataPoint.Generic_Measurement_O2);
         }
         else
         {
            string[] lines = File.ReadAllLines(m_UsersCurveSelectionsFilePath);
            foreach (var line in lines)
            {
               // This starting value is never used: the parse either assigns key or the loop moves
               // on.
               var key = ContainerDataPoint.NUM_CONTAINER_DATA_POINTS;
               try
               {
                  key = (ContainerDataPoint) Enum.Parse(typeof (ContainerDataPoint), line);
               }
               catch 
               {
                  continue;  //should not happen
               }
               m_UsersCurveSelections.Add(key);
            }
         }
         foreach (ContainerDataPoint dp in m_UsersCurveSelections)
            m_OriginalCurveSelections.Add(dp);
      }
      /// <summary>
      /// Overwrites the file with one enum name per line, which is the format
      /// ReadUsersCurveSelections parses. It returns false, writing nothing, when the selection is
      /// empty or an exception is thrown, and FormClosing then keeps the form open.
      /// </summary>
      private bool SaveUsersCurveSelections()
      {
         try
         {
            // An empty file would read back as zero selections, so every curve would start hidden.
            // The empty case is therefore refused with a warning.
            if (m_UsersCurveSelections.Count == 0)
            {
               MessageBox.Show(Translator.Translate("You have selected no curves") + ".\n" + Translator.Translate("Nothing is saved."), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);   
               return false;
            }
            string userDataToWrite = string.Empty;
            foreach (ContainerDataPoint key in m_UsersCurveSelections)
               userDataToWrite += key + "\r\n";
            File.WriteAllText(m_UsersCurveSelectionsFilePath, userDataToWrite);
         }
         catch (Exception e)
         {
            MessageBox.Show(Translator.Translate("The following error occured while saving your settings:") + "\n\n" +
               e.Message, 
            Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }
         return true;
      }
      /// <summary>
      /// Scans every enum value and keeps the last match, so if two values share a log name the
      /// later one in enum order is returned. cdp is NUM_CONTAINER_DATA_POINTS (no data point) when nothing matches.
      /// </summary>
      private bool GetDataPointEnumFromName(string name, out ContainerDataPoint cdp)
      {
         bool foundIt = false;
         cdp = ContainerDataPoint.NUM_CONTAINER_DATA_POINTS;
         System.Array arr = System.Enum.GetValues(typeof(ContainerDataPoint));
         foreach (var value in arr)
         {
            if (ContainerDataPointConverter.KeyToLogName((ContainerDataPoint)value) == name)
            {
               foundIt = true;          
               cdp = (ContainerDataPoint)value;          
            }
         }
         return foundIt;
      }
      private void ContainerTrend_Load(object sender, EventArgs e)
      {
         BaseMonitor.CenterParentNonModal(this);
         Text = m_CLog.Name + "  " + Text;

         bool showPreviousCurve = false;
         chartControl1.Series.Clear();
         AllCurves = new Dictionary<string, Curve>();
         Dictionary<string, Curve> tempCurveList = new Dictionary<string, Curve>();
         foreach (Serie s in m_CLog.AllSeries.Values)
         {
            // Series whose Kind is "None" get no curve and no list entry.
            if (s.Kind.Equals("None"))
               continue;

            bool identificationOK = true;
            ContainerDataPoint CDPKey = ContainerDataPoint.NUM_CONTAINER_DATA_POINTS;
            try
            {
               CDPKey = (ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint), s.DataPoint);
            }
            catch
            {
               // Fallback when the series' DataPoint is not an enum name: match its log name
               // instead. If neither works the curve stays visible false and red, labelled with
               // the NUM_CONTAINER_DATA_POINTS name.
               identificationOK = GetDataPointEnumFromName(s.Name, out CDPKey);
            }

            // An unidentified curve is red and hidden. A curve identified and selected gets
            // GetColor's color. A curve identified but not selected is Silver, which ItemCheck
            // takes as the sign to give it a palette color the first time it is shown.
            Color col = Color.Red;
            bool visible = false;
            if (identificationOK)
            {
               visible = m_UsersCurveSelections.Contains(CDPKey);
               if (visible)
                  col = GetColor(CDPKey); //fixed color
               else
                  col = Color.Silver;
            }
            Curve curve = new Curve(col,Translator.Translate(ContainerDataPointConverter.ShortContainerDataPointName(CDPKey, null)), s.Name);
            curve.Visible = visible;
            // A later series with the same display name replaces the earlier one in the
            // dictionary.
            AllCurves[curve.DisplayName] = curve;
         }

         // The thread cultures are saved here and put back once the points are added, so the en-US
         // switch lasts only for the point loop.
         CultureInfo oldCultureUiBeforeChange = Thread.CurrentThread.CurrentUICulture;
         CultureInfo oldCultureBeforeChange = Thread.CurrentThread.CurrentCulture;

         //To let DevExpress generate English months in charts
         Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
         Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

         // Grows to the latest point time in the log. It is only used for the axis when
         // m_ShowUntilNow is false.
         DateTime maxTimeInLogTime = new DateTime(1980, 1, 1);
         foreach (Snapshot snap in m_CLog.AllSnapshots)
         {
            // Each snapshot rebuilds a lookup keyed by XmlName, so log points are matched to
            // curves by series name. Removing a name after its point is added means only the first
            // point with that name in a snapshot is taken.
            tempCurveList.Clear();
            foreach (KeyValuePair<string,Curve> pp in AllCurves)
               tempCurveList.Add(pp.Value.XmlName, pp.Value);
            foreach (LogPoint p in snap.AllLogPoints)
            {
               if (!tempCurveList.ContainsKey(p.Name))
                  continue;
               Curve curve = tempCurveList[p.Name];
               DateTime time;
               // With showPreviousCurve false as set above, each point is placed at its own
               // DataTime, not at the snapshot time.
               if (showPreviousCurve)
                  time = snap.TimeOfSnapshot;
               else
                  time = p.DataTime;
               curve.AddNextPoint(time, p.Value, true);
               if (time > maxTimeInLogTime)
                  maxTimeInLogTime = time;
               tempCurveList.Remove(p.Name);
            }
            // In this branch, curves that had no point in the snapshot get a zero point at the
            // snapshot time; the false third argument marks that point as different from real
            // ones.
            if (showPreviousCurve)
            {
               foreach (Curve curve1 in tempCurveList.Values)
                  curve1.AddNextPoint(snap.TimeOfSnapshot, 0, false);
            }
         }

         Thread.CurrentThread.CurrentCulture = oldCultureBeforeChange;
         Thread.CurrentThread.CurrentUICulture = oldCultureUiBeforeChange;


         // Curves are added to the chart only after all their points are collected.
         foreach (Curve c in AllCurves.Values)
            c.AddToDiagram(this.chartControl1);

         int j = 0;
         foreach (Curve c in AllCurves.Values)
         {
            // Items take the curve's current Visible state as their checked state. Adding items
            // this way does not raise ItemCheck.
            checkedListBox1.Items.Add(c.DisplayName, c.Visible);
            j++;
         }

         // Replaces the designer's automatic axis range and general date format with a fixed range
         // and the application's standard date-time format.
         XYDiagram xyDiagram = (XYDiagram)chartControl1.Diagram;
         xyDiagram.AxisX.Range.Auto = false;
         xyDiagram.AxisX.DateTimeOptions.Format = DateTimeFormat.Custom;
         xyDiagram.AxisX.DateTimeOptions.FormatString = DateTimeExtensions.GetStandardDateAndTimeFormatString();

         DateTime timeForChartAxis;
         if (m_ShowUntilNow)
         {
            timeForChartAxis = ValrerenTime.UtcNow;
            timeForChartAxis = timeForChartAxis + new TimeSpan(1, 0, 0);
         }
         else
         {
            timeForChartAxis = maxTimeInLogTime + new TimeSpan(1, 0, 0);
         }
         // The axis window is exactly one day ending at the start of the hour of timeForChartAxis;
         // e.g. 14:37 gives 14:00 yesterday to 14:00 today, so both branches add the hour first to
         // keep later points inside the right edge.
         DateTime maxTime = new DateTime(timeForChartAxis.Year, timeForChartAxis.Month, timeForChartAxis.Day, timeForChartAxis.Hour, 0, 0);
         DateTime minTime = new DateTime(timeForChartAxis.Year, timeForChartAxis.Month, timeForChartAxis.Day, timeForChartAxis.Hour, 0, 0);
         minTime = minTime - new TimeSpan(1, 0, 0, 0, 0);

         xyDiagram.AxisX.Range.MaxValue = maxTime;
         xyDiagram.AxisX.Range.MinValue = minTime;
         xyDiagram.AxisX.DateTimeMeasureUnit = DateTimeMeasurementUnit.Minute;

         // The log name is always the main title; the controller name is added as a smaller second
         // title only when it is not null.
         ChartTitle ct1 = new ChartTitle();
         ct1.Text = m_CLog.Name;
         chartControl1.Titles.Add(ct1);

         if (m_CLog.ControllerName != null)
         {
            ChartTitle ct2 = new ChartTitle();
            ct2.Text = m_CLog.ControllerName;
            ct2.Font = new Font("Arial", 8);
            chartControl1.Titles.Add(ct2);
         }
      }
      private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
      {
         // ItemCheck fires before the item's state changes, so the new state has to come from
         // e.NewValue, not from the list box.
         bool visible = (e.NewValue == CheckState.Checked);
         Curve curve = AllCurves[checkedListBox1.Items[e.Index].ToString()];
         // A curve first shown by the user gets the next color from the rotating palette;
         // NUM_CONTAINER_DATA_POINTS is not one of the four fixed keys, so GetColor falls through
         // to the palette.
         if (visible && curve.CurveColor == Color.Silver)   //make new color
            curve.CurveColor = GetColor(ContainerDataPoint.NUM_CONTAINER_DATA_POINTS);
         curve.Visible = visible;
         ContainerDataPoint cdp;
         // The lookup is by log name, so the curve's XmlName (the series log name) is used.
         if(GetDataPointEnumFromName(curve.XmlName, out cdp))
         {
            if(visible)
            { 
               if(!m_UsersCurveSelections.Contains(cdp))
                  m_UsersCurveSelections.Add(cdp);
            }
            else
            {
               if (m_UsersCurveSelections.Contains(cdp))
                  m_UsersCurveSelections.Remove(cdp);
            }
         }
      }

      private void cbShowPoints_CheckedChanged(object sender, EventArgs e)
      {
         CheckBox cb = (CheckBox) sender;
         // Applies to every curve, hidden ones included, so a curve shown later already matches
         // the checkbox.
         foreach (Curve c in AllCurves.Values)
            c.PointsVisible = cb.Checked;
      }

      private void cbLabels_CheckedChanged(object sender, EventArgs e)
      {
         CheckBox cb = (CheckBox)sender;
         foreach (Curve c in AllCurves.Values)
            c.LabelsVisible = cb.Checked;
      }

      private void chartControl1_MouseMove(object sender, MouseEventArgs e)
      {
         // The hit test uses chart-relative mouse coordinates. Names of the series under the
         // cursor are joined one per line; a name already found in the text is not added again.
         ChartHitInfo hi = chartControl1.CalcHitInfo(new Point(e.X,e.Y));
         string s = "";
         if(hi.InSeries)
         {
            foreach(object o in hi.HitObjects)
            {
               if(o is Series)
               {
                  Series series = o as Series;
                  if (!s.Contains(series.Name))
                  {
                     if (s != "")
                        s += "\n";
                     s += series.Name;
                  }
               }
            }
            if (hi.SeriesPoint != null)
            {
               string t = hi.SeriesPoint.DateTimeArgument.ToStandardDateAndTime();
               // The value defaults to general formatting; a double is reformatted with one
               // decimal, so 3.14159 shows as "3.1".
               string v = hi.SeriesPoint.Values[0].ToString("G");
               Type type = hi.SeriesPoint.Values[0].GetType();
               if (type == typeof (float) || type == typeof (double))
               {
                  double valueDoub = (double)hi.SeriesPoint.Values[0];
                  v = valueDoub.ToString("F01");
               }
               // The label reads as the series names, then ": value" on the last name's line, then
               // the time on a new line. With no point hit, it shows the names alone.
               s = s +  ": " + v +  "\n" + t;
            }
            ShowCursorText(s, e.X, e.Y, true) ;
         }
         else
         {
            ShowCursorText("", 0,0,false) ;
         }
      }
      /// <summary>
      /// The label is a child of the form, not the chart, so the chart's Left and Top are added to
      /// the mouse position. The extra 15 pixels keep the label off the cursor.
      /// </summary>
      private void ShowCursorText(string cursorText, int whereX, int whereY, bool visible)
      {
         if (visible)
         {
            lblCursor.Left = whereX + chartControl1.Left + 15;
            lblCursor.Top = whereY + chartControl1.Top + 15;
            lblCursor.Text = cursorText;
            lblCursor.Visible = true;
         }
         else
            lblCursor.Visible = false;
      }

      public override bool CanPrint()
      {
         return true;
      }

      public override void Print()
      {
         // The chart control is the printed component. The printer is disposed once the preview
         // call returns.
         DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink();
         link.Component = this.chartControl1;
         using (HeaderAndFooterPrinter printer = new HeaderAndFooterPrinter(link, this.Text, false, BaseMonitor.Instance.DateTimeNowAsStandardLong))
         {   
            printer.OpenPrintPreview(this);
         }
      }

      /// <summary>
      /// The two lists are compared as sets, in both directions, so order and duplicates do not
      /// count: an original {A, B} and a current {B, A} closes with no prompt. Cancel keeps the
      /// form open. Yes saves and keeps the form open if the save fails. No closes without saving.
      /// </summary>
      private void ContainerTrend_FormClosing(object sender, FormClosingEventArgs e)
      {
         bool changed =false;
         foreach(ContainerDataPoint cdp in m_OriginalCurveSelections)
         {
            ContainerDataPoint cdp1 = cdp;
            if (!m_UsersCurveSelections.Contains(cdp1))
            {
               changed = true;
               break;
            }
         }
         if (!changed)
         {
            foreach (ContainerDataPoint cdp in m_UsersCurveSelections)
            {
               ContainerDataPoint cdp1 = cdp;
               if (!m_OriginalCurveSelections.Contains(cdp1))
               {
                  changed = true;
                  break;
               }
            }
         }
         if (!changed)
            return;
         switch (MessageBox.Show(Translator.Translate("You have changed your curve selections") + ".\n" + Translator.Translate("Do you want to save (valid for this PC/user only)?"), Translator.Translate("Save selections?"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
         {
            case DialogResult.Cancel:
               e.Cancel = true;
               break;
            case DialogResult.Yes:
               if (!SaveUsersCurveSelections())
                  e.Cancel = true;
               break;
         }
      }
   }
}
