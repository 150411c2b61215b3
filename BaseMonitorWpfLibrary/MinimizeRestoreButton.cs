using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// A small arrow button that minimizes or restores a panel. The arrow points after
    /// ActualPointingDirection; a click handler may set the direction in the event data, and the
    /// arrow then turns to it.
    /// </summary>
    public class MinimizeRestoreButton : UserControl
    {
        public event EventHandler<MinimizeRestoreButtonEventArgs> MinimizeRestoreButtonClicked;

        private PointingDirections m_ActualPointingDirection = PointingDirections.Up;
        private readonly Path m_Arrow;

        public MinimizeRestoreButton()
        {
            m_Arrow = new Path()
            {
                Data = Geometry.Parse("M 0,8 L 6,2 L 12,8"),
                Stroke = new SolidColorBrush(Colors.White),
                StrokeThickness = 2,
                Width = 12,
                Height = 10,
                RenderTransformOrigin = new Point(0.5, 0.5)
            };
            Button button = new Button() { Content = m_Arrow, Background = new SolidColorBrush(Color.FromRgb(0x05, 0x22, 0x5C)) };
            button.Click += new RoutedEventHandler(button_Click);
            Content = button;
            UpdateArrow();
        }

        public PointingDirections ActualPointingDirection
        {
            get { return m_ActualPointingDirection; }
            set
            {
                m_ActualPointingDirection = value;
                UpdateArrow();
            }
        }

        private void UpdateArrow()
        {
            double angle = 0;
            switch (m_ActualPointingDirection)
            {
                case PointingDirections.Down: angle = 180; break;
                case PointingDirections.Left: angle = -90; break;
                case PointingDirections.Right: angle = 90; break;
            }
            m_Arrow.RenderTransform = new RotateTransform(angle);
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            MinimizeRestoreButtonEventArgs args = new MinimizeRestoreButtonEventArgs(m_ActualPointingDirection);
            if (MinimizeRestoreButtonClicked != null)
                MinimizeRestoreButtonClicked(this, args);
            ActualPointingDirection = args.PointingDirection;
        }
    }
}
