/*
 * Builds one chart curve out of one or more DevExpress line series, starting a new series after
 * each invalid point so that gaps show as breaks between separate lines. AddNextPoint clones a
 * template series into a fresh segment on the first valid point after a break, styles it through
 * the Customize helpers, and appends points to it. The colour, visibility, label and marker
 * setters push their value to every segment made so far. Only the first segment shows in the
 * legend. AddToDiagram adds the segments that exist when it is called, so segments created later
 * are not added by it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraCharts;

namespace BelnoRen.Views.Trend
{
    class Curve
    {
        private Color m_Color;
        /// <summary>
        /// Segments in creation order; AddNextPoint appends one each time a valid point follows a
        /// break or starts the curve.
        /// </summary>
        private List<Series> m_Segments;
        /// <summary>
        /// Template cloned for every new segment.
        /// </summary>
        private Series m_SeriesToClone;
        private String m_DisplayName;
        private String m_XmlName;
        private Boolean m_Visible;
        /// <summary>
        /// Segment that receives points; null means the next valid point opens a new segment.
        /// </summary>
        private Series m_CurSegment;
        /// <summary>
        /// Time of the last accepted point, starting at the default DateTime; a valid point with
        /// the same time is dropped.
        /// </summary>
        private DateTime m_TimeLastValidPoint;

        public Curve( Series toClone, Color color, String displayName, String xmlName )
        {
            m_SeriesToClone = toClone;
            m_Color = color;
            m_Segments = new List<Series>();
            m_DisplayName = displayName;
            m_XmlName = xmlName;
            m_CurSegment = null;
            // New segments copy this flag, so a curve stays hidden until Visible is set.
            m_Visible = false;
        }

        public Curve( Color color, String displayName, String xmlName )
        {
            // Without a caller-supplied template, a plain line series named "Original" is cloned
            // instead.
            m_SeriesToClone = new Series( "Original", ViewType.Line );
            m_Color = color;
            m_Segments = new List<Series>();
            m_DisplayName = displayName;
            m_XmlName = xmlName;
            m_CurSegment = null;
            m_Visible = false;
        }

        public Color CurveColor
        {
            get
            {
                return m_Color;
            }
            set
            {
                // The field must be set before the loop because CustomizeLineMarkerOptions reads
                // m_Color; segments created later take the colour in CustimizeView.
                m_Color = value;
                foreach ( Series s in m_Segments )
                {
                    DevExpress.XtraCharts.LineSeriesView lsv = s.View as DevExpress.XtraCharts.LineSeriesView;
                    if ( lsv != null )
                    {
                        lsv.Color = value;
                        CustomizeLineMarkerOptions( lsv.LineMarkerOptions );
                    }
                }
            }
        }

        public String DisplayName
        {
            get
            {
                return m_DisplayName;
            }
        }

        public String XmlName
        {
            get
            {
                return m_XmlName;
            }
        }

        /// <summary>
        /// Example: valid at t1, invalid at t2, valid at t3 and t4 gives two segments, the first
        /// holding t1 and the second t3 and t4, with only the first listed in the legend.
        /// </summary>
        public void AddNextPoint( DateTime when, Double value, Boolean valid )
        {
            if ( valid )
            {
                // The comparison uses the last accepted time even across a break, so a point
                // repeating that time is skipped.
                if ( m_TimeLastValidPoint != when )
                {
                    if ( m_CurSegment == null )
                    {
                        m_CurSegment = (Series)m_SeriesToClone.Clone();
                        m_CurSegment.Name = m_DisplayName;
                        m_CurSegment.ArgumentScaleType = ScaleType.DateTime;
                        CustomizeLabels( m_CurSegment.Label );
                        m_CurSegment.LegendText = m_DisplayName;
                        m_CurSegment.PointOptions.ArgumentDateTimeOptions.Format = DateTimeFormat.General;
                        m_CurSegment.Points.Clear();
                        // Only the first segment gets a legend entry, so the curve is listed once
                        // however many breaks it has.
                        m_CurSegment.ShowInLegend = ( m_Segments.Count == 0 );
                        m_CurSegment.ValueScaleType = ScaleType.Numerical;
                        // A new view replaces whatever view the clone carried, so template view
                        // settings are not kept.
                        LineSeriesView lsv = new LineSeriesView();
                        m_CurSegment.View = lsv;
                        CustimizeView( lsv );
                        m_CurSegment.Visible = m_Visible;
                        m_Segments.Add( m_CurSegment );
                    }
                    m_CurSegment.Points.Add( new SeriesPoint( when, new double[] { value } ) );

                    m_TimeLastValidPoint = when;
                }
            }
            else
                m_CurSegment = null;
        }

        private void CustomizeLabels( SeriesLabelBase label )
        {
            label.Visible = false;
        }

        private void CustimizeView( LineSeriesView v )
        {
            v.Color = m_Color;
            v.ColorEach = false;
            CustomizeLineMarkerOptions( v.LineMarkerOptions );
            CustomizeLineStyle( v.LineStyle );
            CustomizeShadow( v.Shadow );
            CustomizeXAxis( v.AxisX );
            CustomizeYAxis( v.AxisY );
        }

        private void CustomizeShadow( Shadow shadow )
        {
            shadow.Visible = false;
            shadow.Size = 10;
            shadow.Color = Color.Silver;
        }

        private void CustomizeLineStyle( LineStyle lineStyle )
        {
            lineStyle.Thickness = 2;
            lineStyle.DashStyle = DashStyle.Solid;
        }

        /// <summary>
        /// Border and fill both use m_Color, drawn as solid circles of size 6.
        /// </summary>
        private void CustomizeLineMarkerOptions( Marker marker )
        {
            marker.BorderColor = m_Color;
            marker.BorderVisible = true;
            marker.Color = m_Color;
            marker.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            marker.Kind = MarkerKind.Circle;
            marker.Size = 6;
            marker.StarPointCount = 3;
            marker.Visible = true;
        }

        private void CustomizeYAxis( AxisYBase axisYBase )
        {
        }

        private void CustomizeXAxis( AxisXBase axisXBase )
        {
        }

        public Boolean Visible
        {
            get
            {
                return m_Visible;
            }
            // Also applied to every existing segment; new segments read m_Visible when created.
            set
            {
                m_Visible = value;
                foreach ( Series s in m_Segments )
                {
                    s.Visible = m_Visible;
                }
            }
        }

        /// <summary>
        /// Adds the segments that exist now, so it should run after the points have been added.
        /// </summary>
        public void AddToDiagram( DevExpress.XtraCharts.ChartControl chart )
        {
            foreach ( Series s in m_Segments )
                chart.Series.Add( s );
        }

        public void ToggleVisibe()
        {
            Visible = !Visible;
        }

        public Boolean LabelsVisible
        {
            set
            {
                foreach ( Series s in m_Segments )
                    s.Label.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides the circle markers on every segment.
        /// </summary>
        public Boolean PointsVisible
        {
            set
            {
                foreach ( Series s in m_Segments )
                    ( s.View as DevExpress.XtraCharts.LineSeriesView ).LineMarkerOptions.Visible = value;
            }
        }
    }
}
