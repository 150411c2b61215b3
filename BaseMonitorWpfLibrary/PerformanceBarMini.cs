using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Bar of the monitored containers: one coloured part per category, each as wide as its share
    /// of the bar's total (of the planned containers when there are any). The alarm part blinks
    /// while a container alarm is unacknowledged. Given an owner window, a click opens the
    /// performance details over it.
    /// </summary>
    public class PerformanceBarMini : UserControl
    {
        public event EventHandler PerformanceBarMini_MouseDown;

        private readonly Grid m_Bar = new Grid();
        private ContainerMonitoringStatistics m_Data = new ContainerMonitoringStatistics();
        private System.Windows.Forms.IWin32Window m_Owner = null;
        private PerformanceDetails m_Details = null;
        private Rectangle m_AlarmPart = null;
        private bool m_NowRed = false;

        public PerformanceBarMini()
        {
            MinHeight = 8;
            Content = m_Bar;
            MouseDown += new MouseButtonEventHandler(PerformanceBarMini_MouseDownHandler);
        }

        public ContainerMonitoringStatistics Data
        {
            get { return m_Data; }
        }

        public void Update(ContainerMonitoringStatistics data)
        {
            m_Data = data.Copy();
            m_Bar.Children.Clear();
            m_Bar.ColumnDefinitions.Clear();
            m_AlarmPart = null;
            int total = Math.Max(data.TotalInBar, data.TotalPlanned);
            if (total == 0) return;

            m_AlarmPart = AddPart(data.NoOfContainersWithAlarm, Colors.Red);
            AddPart(data.NoOfPCTmonitoredContainers + data.NoOfForpoleMonitoredContainers, Color.FromRgb(0x79, 0xae, 0x78));
            AddPart(data.NoOfRDCmonitoredContainers, Color.FromRgb(0xb4, 0xe6, 0xb3));
            AddPart(data.NoOfObsoleteContainers, Color.FromRgb(223, 194, 102));
            AddPart(data.NoOfContainersShouldHaveModem + data.NoOfContainersNoController, Color.FromRgb(102, 166, 194));
            AddPart(data.NoOfContainersMissingModem, Colors.White);
            // The planned containers not in any category fill the rest of the bar.
            AddPart(total - data.TotalInBar, Colors.Gray);
            if (m_Details != null)
                m_Details.InitValues(m_Data);
        }

        /// <summary>
        /// As Update(data), remembering the window the details open over.
        /// </summary>
        public void Update(ContainerMonitoringStatistics data, System.Windows.Forms.IWin32Window owner)
        {
            m_Owner = owner;
            Update(data);
        }

        private Rectangle AddPart(int count, Color color)
        {
            if (count <= 0) return null;
            m_Bar.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(count, GridUnitType.Star) });
            Rectangle part = new Rectangle() { Fill = new SolidColorBrush(color) };
            Grid.SetColumn(part, m_Bar.ColumnDefinitions.Count - 1);
            m_Bar.Children.Add(part);
            return part;
        }

        public void OnceAsecond(bool nowRed)
        {
            m_NowRed = nowRed;
            if (m_AlarmPart != null)
                m_AlarmPart.Opacity = (m_Data.AnyUnackedContainerAlarm && !m_NowRed) ? 0.4 : 1.0;
            if (m_Details != null)
                m_Details.OnceAsecond();
        }

        /// <summary>
        /// Called often by the host's timer; the bar changes only on Update and OnceAsecond.
        /// </summary>
        public void VeryOften()
        {
        }

        private void PerformanceBarMini_MouseDownHandler(object sender, MouseButtonEventArgs e)
        {
            if (PerformanceBarMini_MouseDown != null)
                PerformanceBarMini_MouseDown(this, EventArgs.Empty);
            if (m_Owner == null) return;
            if (m_Details == null)
            {
                m_Details = new PerformanceDetails();
                new WindowInteropHelper(m_Details).Owner = m_Owner.Handle;
                m_Details.Closed += (s, a) => m_Details = null;
            }
            m_Details.InitValues(m_Data);
            m_Details.Show();
        }
    }
}
