// Stand-in for the DevExpress WinForms charts (DevExpress.XtraCharts): only the members the client's trend
// view calls. The chart is drawn by the Windows Forms DataVisualization Chart it derives from: each
// Series becomes a line series of that chart before painting. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dv = System.Windows.Forms.DataVisualization.Charting;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Line }
    public enum ScaleType { Numerical, DateTime }
    public enum DateTimeFormat { General, Custom }
    public enum DateTimeMeasurementUnit { Minute }
    public enum PointView { ArgumentAndValues }
    public enum MarkerKind { Circle }
    public enum FillMode { Solid }
    public enum DashStyle { Solid }

    public class DateTimeOptions
    {
        public DateTimeFormat Format { get; set; } = DateTimeFormat.General;
        public string FormatString { get; set; } = "";
        internal string Pattern => Format == DateTimeFormat.Custom ? FormatString : "g";
    }

    public class PointOptions
    {
        public PointView PointView { get; set; }
        public DateTimeOptions ArgumentDateTimeOptions { get; } = new DateTimeOptions();
    }

    public class SeriesLabelBase : ISupportInitialize
    {
        public bool Visible { get; set; } = true;
        public bool Antialiasing { get; set; }
        public bool LineVisible { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public class PointSeriesLabel : SeriesLabelBase { }

    public class FillStyle { public FillMode FillMode { get; set; } }

    public class Marker
    {
        public Color BorderColor { get; set; }
        public bool BorderVisible { get; set; }
        public Color Color { get; set; }
        public FillStyle FillStyle { get; } = new FillStyle();
        public MarkerKind Kind { get; set; }
        public int Size { get; set; } = 6;
        public int StarPointCount { get; set; } = 5;
        public bool Visible { get; set; } = true;
    }

    public class LineStyle
    {
        public int Thickness { get; set; } = 1;
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
    }

    public class Shadow
    {
        public bool Visible { get; set; }
        public int Size { get; set; }
        public Color Color { get; set; }
    }

    public class AxisRange
    {
        public bool Auto { get; set; } = true;
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public bool SideMarginsEnabled { get; set; }
        public ScrollingRange ScrollingRange { get; } = new ScrollingRange();
    }
    public class ScrollingRange { public bool SideMarginsEnabled { get; set; } }
    public class AxisLabel { public int Angle { get; set; } public bool Antialiasing { get; set; } }
    public class AxisTitle { public string Text { get; set; } = ""; }

    public abstract class AxisBase
    {
        public AxisRange Range { get; } = new AxisRange();
        public AxisLabel Label { get; } = new AxisLabel();
        public AxisTitle Title { get; } = new AxisTitle();
        public DateTimeOptions DateTimeOptions { get; } = new DateTimeOptions();
        public DateTimeMeasurementUnit DateTimeMeasureUnit { get; set; }
        public bool Interlaced { get; set; }
        public string VisibleInPanesSerializable { get; set; }

        internal void ApplyTo(Dv.Axis a)
        {
            a.Title = Title.Text ?? "";
            a.IsInterlaced = Interlaced;
            a.LabelStyle.Angle = Label.Angle;
            a.LabelStyle.Format = DateTimeOptions.Pattern;
            a.Minimum = !Range.Auto && Range.MinValue != null ? ToDouble(Range.MinValue) : double.NaN;
            a.Maximum = !Range.Auto && Range.MaxValue != null ? ToDouble(Range.MaxValue) : double.NaN;
        }
        static double ToDouble(object v) => v is DateTime d ? d.ToOADate() : Convert.ToDouble(v);
    }
    public class AxisXBase : AxisBase { }
    public class AxisYBase : AxisBase { }
    public class AxisX : AxisXBase { }
    public class AxisY : AxisYBase { }

    public class XYDiagram
    {
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public AxisX AxisX { get; } = new AxisX();
        public AxisY AxisY { get; } = new AxisY();
    }

    public abstract class SeriesViewBase : ISupportInitialize
    {
        public Color Color { get; set; }
        public bool ColorEach { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LineSeriesView : SeriesViewBase
    {
        public Marker LineMarkerOptions { get; } = new Marker();
        public LineStyle LineStyle { get; } = new LineStyle();
        public Shadow Shadow { get; } = new Shadow();
        public AxisXBase AxisX { get; } = new AxisX();
        public AxisYBase AxisY { get; } = new AxisY();
    }

    public class SeriesPoint
    {
        public SeriesPoint(DateTime argument, double[] values) { DateTimeArgument = argument; Values = values; }
        public DateTime DateTimeArgument { get; }
        public double[] Values { get; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint> { }

    public class Series : ICloneable
    {
        public Series() { }
        public Series(string name, ViewType viewType) { Name = name; }
        public string Name { get; set; } = "";
        public string LegendText { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public bool Visible { get; set; } = true;
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        public SeriesLabelBase Label { get; set; } = new PointSeriesLabel();
        public PointOptions PointOptions { get; set; } = new PointOptions();
        public SeriesViewBase View { get; set; } = new LineSeriesView();
        public SeriesPointCollection Points { get; private set; } = new SeriesPointCollection();

        /// <summary>A series with the same settings and a copy of the points.</summary>
        public object Clone()
        {
            var s = (Series)MemberwiseClone();
            s.Points = new SeriesPointCollection();
            foreach (var p in Points) s.Points.Add(p);
            return s;
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public void AddRange(Series[] series) { foreach (var s in series) Add(s); }
    }

    public class ChartTitle
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
    }

    public class ChartLegend
    {
        public bool Antialiasing { get; set; }
        public double MaxHorizontalPercentage { get; set; } = 100;
    }

    public class ChartHitInfo
    {
        internal ChartHitInfo(Series series, SeriesPoint point) { SeriesPoint = point; HitObjects = series == null ? new object[0] : new object[] { series }; }
        public bool InSeries => HitObjects.Length > 0;
        public object[] HitObjects { get; }
        public SeriesPoint SeriesPoint { get; }
    }

    /// <summary>A line chart: before each paint its series, axes and titles are handed to the DataVisualization chart.</summary>
    public class ChartControl : Dv.Chart, ISupportInitialize
    {
        readonly Dictionary<Dv.Series, Series> shown = new Dictionary<Dv.Series, Series>();
        string shownSignature;

        public ChartControl()
        {
            ChartAreas.Add(new Dv.ChartArea("Default"));
            base.Legends.Add(new Dv.Legend("Default"));
        }
        public new SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); Series.AddRange(value); } }
        public Series SeriesTemplate { get; } = new Series();
        public XYDiagram Diagram { get; set; } = new XYDiagram();
        public ChartLegend Legend { get; } = new ChartLegend();
        public new Collection<ChartTitle> Titles { get; } = new Collection<ChartTitle>();
        public bool AutoLayoutSettingsEnabled { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            string signature = Signature();
            if (signature != shownSignature) { Rebuild(); shownSignature = signature; }
            base.OnPaint(e);
        }

        string Signature() => string.Join("|", Series.Select(s => s.Name + s.Visible + s.Points.Count + s.Label.Visible + ((s.View as LineSeriesView)?.LineMarkerOptions.Visible) + ((s.View as LineSeriesView)?.Color)))
            + Titles.Count + Diagram.AxisX.Range.MinValue + Diagram.AxisX.Range.MaxValue + Diagram.AxisX.Range.Auto;

        void Rebuild()
        {
            base.Series.Clear(); shown.Clear(); base.Titles.Clear();
            foreach (var t in Titles) base.Titles.Add(new Dv.Title(t.Text) { Font = t.Font ?? Font });
            var area = ChartAreas[0];
            Diagram.AxisX.ApplyTo(area.AxisX);
            Diagram.AxisY.ApplyTo(area.AxisY);
            area.CursorX.IsUserSelectionEnabled = area.AxisX.ScaleView.Zoomable = Diagram.EnableAxisXZooming;
            area.CursorY.IsUserSelectionEnabled = area.AxisY.ScaleView.Zoomable = Diagram.EnableAxisYZooming;
            area.AxisX.ScrollBar.Enabled = Diagram.EnableAxisXScrolling;
            area.AxisY.ScrollBar.Enabled = Diagram.EnableAxisYScrolling;
            foreach (var s in Series.Where(s => s.Visible))
            {
                var view = s.View as LineSeriesView;
                var d = new Dv.Series(Guid.NewGuid().ToString()) { ChartType = Dv.SeriesChartType.Line, ChartArea = "Default", Legend = "Default" };
                d.LegendText = s.LegendText ?? s.Name;
                d.IsVisibleInLegend = s.ShowInLegend;
                d.XValueType = s.ArgumentScaleType == ScaleType.DateTime ? Dv.ChartValueType.DateTime : Dv.ChartValueType.Auto;
                d.IsValueShownAsLabel = s.Label.Visible;
                if (view != null)
                {
                    if (!view.Color.IsEmpty) d.Color = view.Color;
                    d.BorderWidth = view.LineStyle.Thickness;
                    d.MarkerStyle = view.LineMarkerOptions.Visible ? Dv.MarkerStyle.Circle : Dv.MarkerStyle.None;
                    d.MarkerSize = view.LineMarkerOptions.Size;
                }
                foreach (var p in s.Points) d.Points.AddXY(p.DateTimeArgument, p.Values.Length > 0 ? p.Values[0] : double.NaN);
                base.Series.Add(d);
                shown[d] = s;
            }
        }

        /// <summary>Finds the series and point under a point of the control.</summary>
        public ChartHitInfo CalcHitInfo(Point p)
        {
            var hit = HitTest(p.X, p.Y);
            if (hit.Series == null || !shown.TryGetValue(hit.Series, out var series)) return new ChartHitInfo(null, null);
            var point = hit.ChartElementType == Dv.ChartElementType.DataPoint && hit.PointIndex >= 0 && hit.PointIndex < series.Points.Count ? series.Points[hit.PointIndex] : null;
            return new ChartHitInfo(series, point);
        }
    }
}
