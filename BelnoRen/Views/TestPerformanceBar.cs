using System.Windows.Forms;
using BaseMonitorWpfLibrary;

namespace BelnoRen.Views
{
    /// <summary>
    /// Debug dialog: the tester sets the performance bar's counts by hand and shows them in the
    /// monitor's side panel.
    /// </summary>
    public class TestPerformanceBar : Form
    {
        private readonly ContainerMonitoringStatistics m_Data = new ContainerMonitoringStatistics();

        public TestPerformanceBar()
        {
            Text = "Performance bar test";
            ClientSize = new System.Drawing.Size(360, 480);
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = m_Data };
            var update = new Button { Text = "Update", Dock = DockStyle.Bottom };
            update.Click += (s, e) => BaseMonitor.Instance.TestUpdatePerformanceBar(m_Data);
            Controls.Add(grid);
            Controls.Add(update);
        }
    }
}
