// Stand-in for the DevExpress WinForms charts (DevExpress.XtraCharts): only the members the client's trend
// view calls. The chart is drawn by the ZedGraph control it derives from (the Windows Forms DataVisualization
// chart does not run under Mono): each Series becomes a ZedGraph curve before painting. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;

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

        internal void ApplyTo(Axis a, bool dates)
        {
            a.Title.Text = Title.Text ?? "";
            a.Title.IsVisible = !string.IsNullOrEmpty(Title.Text);
            a.MajorGrid.IsVisible = Interlaced;
            a.Scale.FontSpec.Angle = Label.Angle;
            if (dates) { a.Type = AxisType.Date; a.Scale.Format = DateTimeOptions.Pattern; }
            a.Scale.MinAuto = Range.Auto || Range.MinValue == null;
            a.Scale.MaxAuto = Range.Auto || Range.MaxValue == null;
            if (!a.Scale.MinAuto) a.Scale.Min = ToDouble(Range.MinValue);
            if (!a.Scale.MaxAuto) a.Scale.Max = ToDouble(Range.MaxValue);
        }
        static double ToDouble(object v) => v is DateTime d ? new XDate(d).XLDate : Convert.ToDouble(v);
    }
    public class AxisXBase : AxisBase { }
    public class AxisYBase : AxisBase { }
    public class AxisX : AxisXBase { }
    public class AxisY : AxisYBase { }

    public class XYDiagram : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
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

    public class Series : ICloneable, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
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

    /// <summary>A line chart: before each paint its series, axes and titles are handed to the ZedGraph pane.</summary>
    public class ChartControl : ZedGraphControl, ISupportInitialize
    {
        readonly Dictionary<CurveItem, Series> shown = new Dictionary<CurveItem, Series>();
        string shownSignature;

        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); Series.AddRange(value); } }
        public Series SeriesTemplate { get; } = new Series();
        public XYDiagram Diagram { get; set; } = new XYDiagram();
        public ChartLegend Legend { get; } = new ChartLegend();
        public Collection<ChartTitle> Titles { get; } = new Collection<ChartTitle>();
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
            + string.Join("|", Titles.Select(t => t.Text)) + Diagram.AxisX.Range.MinValue + Diagram.AxisX.Range.MaxValue + Diagram.AxisX.Range.Auto;

        void Rebuild()
        {
            var pane = GraphPane;
            pane.CurveList.Clear(); pane.GraphObjList.Clear(); shown.Clear();
            pane.Title.Text = string.Join(Environment.NewLine, Titles.Select(t => t.Text));
            pane.Title.IsVisible = Titles.Count > 0;
            bool dates = Series.Any(s => s.ArgumentScaleType == ScaleType.DateTime);
            Diagram.AxisX.ApplyTo(pane.XAxis, dates);
            Diagram.AxisY.ApplyTo(pane.YAxis, false);
            IsEnableHZoom = Diagram.EnableAxisXZooming; IsEnableVZoom = Diagram.EnableAxisYZooming;
            IsShowHScrollBar = Diagram.EnableAxisXScrolling; IsShowVScrollBar = Diagram.EnableAxisYScrolling;
            foreach (var s in Series.Where(s => s.Visible))
            {
                var view = s.View as LineSeriesView;
                var points = new PointPairList();
                foreach (var p in s.Points) points.Add(new XDate(p.DateTimeArgument).XLDate, p.Values.Length > 0 ? p.Values[0] : PointPair.Missing);
                var curve = pane.AddCurve(s.ShowInLegend ? s.LegendText ?? s.Name : "", points, view?.Color.IsEmpty == false ? view.Color : Color.Blue,
                    view != null && view.LineMarkerOptions.Visible ? SymbolType.Circle : SymbolType.None);
                curve.Label.IsVisible = s.ShowInLegend;
                if (view != null) { curve.Line.Width = view.LineStyle.Thickness; curve.Symbol.Size = view.LineMarkerOptions.Size; curve.Symbol.Fill = new Fill(curve.Color); }
                if (s.Label.Visible)
                    foreach (var p in points) pane.GraphObjList.Add(new TextObj(p.Y.ToString("G4"), p.X, p.Y) { Location = { AlignV = AlignV.Bottom }, FontSpec = { Border = { IsVisible = false }, Size = 8 } });
                shown[curve] = s;
            }
            AxisChange();
        }

        /// <summary>Finds the series and point nearest to a point of the control.</summary>
        public ChartHitInfo CalcHitInfo(Point p)
        {
            if (!GraphPane.FindNearestPoint(p, out var curve, out int index) || curve == null || !shown.TryGetValue(curve, out var series)) return new ChartHitInfo(null, null);
            return new ChartHitInfo(series, index >= 0 && index < series.Points.Count ? series.Points[index] : null);
        }
    }
}
