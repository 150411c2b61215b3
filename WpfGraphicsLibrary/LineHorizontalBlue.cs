using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WpfGraphicsLibrary
{
    /// <summary>
    /// A thin blue horizontal line across the full width, used as a separator under the monitor's
    /// panels.
    /// </summary>
    public class LineHorizontalBlue : UserControl
    {
        public LineHorizontalBlue()
        {
            Content = new Rectangle() { Height = 2, Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205)) };
        }
    }
}
