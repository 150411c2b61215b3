using System;
using System.Windows;
using System.Windows.Media;

namespace WpfContainerPlan
{
    /// <summary>
    /// The drawn square of one location: the upper part holds the first container's colour, the
    /// lower part the second one's when there is a second. One square of the whole plan is
    /// selected at a time; selecting another clears it.
    /// </summary>
    public class ContainerSquare : FrameworkElement, IDisposable
    {
        /// <summary>
        /// Height, in the square's own units, that divides the first container (above) from the
        /// second (below); half the plan's 13-unit cell.
        /// </summary>
        public const double SPLIT_Y = 6.5;

        /// <summary>
        /// While set, hidden locations are drawn dimmed and clicks toggle them instead of
        /// selecting containers; shared by all plans.
        /// </summary>
        public static bool EditMode
        {
            get { return s_EditMode; }
            set
            {
                bool finished = s_EditMode && !value;
                s_EditMode = value;
                if (finished && FinishedWithEditMode != null)
                    FinishedWithEditMode(null, EventArgs.Empty);
            }
        }
        static bool s_EditMode = false;

        /// <summary>Raised when edit mode is switched off, for any plan.</summary>
        public static event EventHandler FinishedWithEditMode;

        static ContainerSquare s_SelectedSquare = null;

        Brush m_Fill, m_Fill2;
        bool m_Selected, m_Selected2, m_Special, m_CommandActive, m_Hidden;

        public ContainerSquare(bool visible)
        {
            m_Hidden = !visible;
            Radius = 1;
        }

        public double Radius { get; set; }

        public Brush Fill { get { return m_Fill; } set { m_Fill = value; InvalidateVisual(); } }
        public Brush Fill2 { get { return m_Fill2; } set { m_Fill2 = value; InvalidateVisual(); } }
        public bool Special { get { return m_Special; } set { m_Special = value; InvalidateVisual(); } }
        public bool CommandActive { get { return m_CommandActive; } set { m_CommandActive = value; InvalidateVisual(); } }
        public bool Hidden { get { return m_Hidden; } set { m_Hidden = value; InvalidateVisual(); } }

        public bool Selected
        {
            get { return m_Selected; }
            set { Select(value, false); }
        }

        public bool Selected2
        {
            get { return m_Selected2; }
            set { Select(value, true); }
        }

        void Select(bool value, bool second)
        {
            if (value && s_SelectedSquare != null && s_SelectedSquare != this)
                s_SelectedSquare.ClearSelection();
            if (second) { m_Selected2 = value; if (value) m_Selected = false; }
            else { m_Selected = value; if (value) m_Selected2 = false; }
            if (value) s_SelectedSquare = this;
            else if (!m_Selected && !m_Selected2 && s_SelectedSquare == this) s_SelectedSquare = null;
            InvalidateVisual();
        }

        void ClearSelection()
        {
            m_Selected = m_Selected2 = false;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            Rect all = new Rect(0, 0, ActualWidth > 0 ? ActualWidth : Width, ActualHeight > 0 ? ActualHeight : Height);
            if (all.Width <= 0 || all.Height <= 0 || double.IsNaN(all.Width) || double.IsNaN(all.Height))
                return;
            // A transparent background keeps the whole square hit-testable for clicks and tool tips.
            dc.DrawRectangle(Brushes.Transparent, null, all);
            if (m_Hidden && !EditMode)
                return;

            Rect inner = new Rect(all.X + 0.5, all.Y + 0.5, Math.Max(0, all.Width - 1), Math.Max(0, all.Height - 1));
            double opacity = m_Hidden ? 0.3 : 1.0;
            dc.PushOpacity(opacity);
            if (m_Fill2 == null)
                dc.DrawRoundedRectangle(m_Fill, null, inner, Radius, Radius);
            else
            {
                double split = inner.Height / 2;
                dc.DrawRoundedRectangle(m_Fill, null, new Rect(inner.X, inner.Y, inner.Width, split), Radius, Radius);
                dc.DrawRoundedRectangle(m_Fill2, null, new Rect(inner.X, inner.Y + split, inner.Width, inner.Height - split), Radius, Radius);
            }
            if (m_Special)
                dc.DrawRoundedRectangle(null, new Pen(GraphicalSettings.SpecialBrush, 1), inner, Radius, Radius);
            if (m_CommandActive)
                dc.DrawEllipse(GraphicalSettings.CommandActiveBrush, null, new Point(inner.Right - 2, inner.Top + 2), 1.2, 1.2);
            if (m_Selected || m_Selected2)
            {
                Rect half = inner;
                if (m_Fill2 != null)
                    half = m_Selected ? new Rect(inner.X, inner.Y, inner.Width, inner.Height / 2)
                                      : new Rect(inner.X, inner.Y + inner.Height / 2, inner.Width, inner.Height / 2);
                dc.DrawRoundedRectangle(null, new Pen(GraphicalSettings.LocationSelectionBrush, 1.5), half, Radius, Radius);
            }
            dc.Pop();
        }

        public void Dispose()
        {
            if (s_SelectedSquare == this)
                s_SelectedSquare = null;
            m_Fill = m_Fill2 = null;
        }
    }
}
