/*
 * Code-behind for a WPF window about container monitoring statistics: it loads its XAML controls
 * when constructed, picks a denominator from the statistics in InitValues, inverts the Flip state
 * of its attention indicators on each OnceAsecond call, and closes when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BaseMonitorWpfLibrary
{
    public partial class PerformanceDetails : Window
    {
        public PerformanceDetails()
        {
            InitializeComponent();
        }

        public void InitValues(ContainerMonitoringStatistics data)
        {
            decimal denominator;//reminder to not to initialise decimals
            // A zero bar total ends the method before any denominator is chosen.
            if (data.TotalInBar == 0) return;
            denominator = ((decimal)data.TotalInBar);
            // TotalPlanned takes precedence when positive: with TotalInBar 40 and TotalPlanned 0
            // the denominator is 40, while TotalPlanned 50 makes it 50.
            if (data.TotalPlanned > 0) denominator = ((decimal)data.TotalPlanned);
        }

        public void OnceAsecond()
        {
            // Each call inverts all thirteen indicators together, so they alternate in step and
            // two calls restore the starting state.
            AlarmContainersInfoAttention.Flip = !AlarmContainersInfoAttention.Flip;
            OKContainersRDCmodemExpectedInfoAttention.Flip = !OKContainersRDCmodemExpectedInfoAttention.Flip;
            OKContainersRDCmodemUnknownInfoAttention.Flip = !OKContainersRDCmodemUnknownInfoAttention.Flip;
            PlannedContainersInAlarmInfoAttention.Flip = !PlannedContainersInAlarmInfoAttention.Flip;
            MainGroupBContainersInAlarmInfoAttention.Flip = !MainGroupBContainersInAlarmInfoAttention.Flip;
            NoCommContainersNoModemInfoInfoAttention.Flip = !NoCommContainersNoModemInfoInfoAttention.Flip;
            NoCommContainersModemExpectedInfoAttention.Flip = !NoCommContainersModemExpectedInfoAttention.Flip;
            ObsoleteContainersInfoAttention.Flip = !ObsoleteContainersInfoAttention.Flip;
            ObsoleteRDCContainersInfoAttention.Flip = !ObsoleteRDCContainersInfoAttention.Flip;
            NoDataContainersInfoAttention.Flip = !NoDataContainersInfoAttention.Flip;
            NoExpSPcontainersInfoAttention.Flip = !NoExpSPcontainersInfoAttention.Flip;
            GhostContainersInfoAttention.Flip = !GhostContainersInfoAttention.Flip;
            GhostContainersInAlarmInfoAttention.Flip = !GhostContainersInAlarmInfoAttention.Flip;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
