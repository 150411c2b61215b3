using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// A small attention mark that blinks: every change of Flip switches it between bright and dim.
    /// </summary>
    public class InfoAttention : UserControl
    {
        private bool m_Flip = false;
        private readonly TextBlock m_Mark;

        public InfoAttention()
        {
            m_Mark = new TextBlock()
            {
                Text = "!",
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(Colors.Orange),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            Content = m_Mark;
        }

        public bool Flip
        {
            get { return m_Flip; }
            set
            {
                m_Flip = value;
                m_Mark.Opacity = m_Flip ? 0.3 : 1.0;
            }
        }
    }
}
