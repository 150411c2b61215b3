/*
 * A debugging form that shows containers, nodes, settings and statistics from the controller's
 * brokers in five tabs, and lets the user set a node's master group and the data-obsoletion
 * values. Initialized must run before any grid or binding shows live data, since it swaps the
 * design-time types for broker lists and subscribes to internal sorting events. Sorting of the
 * container grid is shared between instances through the event manager: one instance raises its
 * sort order, and the others copy it column by column.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using Valreren.Remoting.Configuration;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Framework.Business;

namespace BelnoRen.Views
{
    /// <summary>
    /// View class.
    /// </summary>
    public partial class DataEngineDebugger : Valreren.ModelViewController.MVCViewBase
    {
        /// <summary>
        /// Static, so a single flag is shared by every instance; it stops a sort applied from an
        /// event from raising the event again.
        /// </summary>
        private static bool m_handlingSorting = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public DataEngineDebugger() 
            : base()
        {
            InitializeComponent();
        }

		#region MVC Members

        /// <summary>
        /// Only the node grid is refreshed; the other grids and labels rely on their binding
        /// sources.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
            iDanbussNodeGridControl.RefreshDataSource();
        }

        /// <summary>
        /// Mandatory method that is called after the View has been registered with a controller.
        /// </summary>
        public override void Initialized(object sender, EventArgs e)
        {
            // Each binding source had only a type at design time; here it gets the broker's object
            // list, which fills the grids and bound labels.
            iReeferContainerBindingSource.DataSource = controller_.GetBrokerObjects<IReeferContainerBroker, IReeferContainer>();
            iDanbussNodeBindingSource.DataSource = controller_.GetBrokerObjects<IDanbussNodeBroker, IDanbussNode>();
            iSystemSettingsBindingSource.DataSource = controller_.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>();
            iStatisticsBindingSource.DataSource = controller_.GetBrokerObjects<IStatisticsBroker, IStatistics>();

            // Both handlers are added on every call to Initialized, so a second call would
            // subscribe them twice.
            EventManager.Instance.AddInternalEventHandler<SortingChangedEventArgs>(OtherInstanceSortingChanged);
            EventManager.Instance.AddInternalEventHandler<SortingChangedEventArgs>(SecondOtherInstanceSortingChanged);

            // The menu item's click is wired here rather than in the designer setup.
            toolStripMenuItem1.Click += new EventHandler(toolStripMenuItem1_Click);
        }
		#endregion

        private void grid_EndSorting(object sender, EventArgs e)
        {
        }

        void SecondOtherInstanceSortingChanged(object sender, SortingChangedEventArgs e)
        {
            foreach (Object o in e.Sorting)
            {
                GridColumnSortInfo info = (GridColumnSortInfo)o;
            }
        }

        /// <summary>
        /// Rebuilds the container grid's sort from another instance's sort list. Columns are
        /// matched by field name, and names with no matching column are skipped. For example, a
        /// sort on Setpoint ascending and an unknown field descending leaves only the Setpoint
        /// sort.
        /// </summary>
        void OtherInstanceSortingChanged(object sender, SortingChangedEventArgs e)
        {
            // Dont handle internal sorting and own sorting events.
            if (sender == this || sender == this.controller_)
                return;

            (iReeferContainerGridControl.MainView as ColumnView).SortInfo.Clear();

            foreach (Object o in e.Sorting)
            {
                GridColumnSortInfo info = (GridColumnSortInfo)o;
                GridColumn column = (iReeferContainerGridControl.MainView as ColumnView).Columns.ColumnByFieldName(info.Column.FieldName);
                if (column != null)
                    (iReeferContainerGridControl.MainView as ColumnView).SortInfo.Add(new GridColumnSortInfo(column, info.SortOrder));
            }
        }

        /// <summary>
        /// Sends this grid's current sort order to the other instances, with the static flag set
        /// for the duration of the raise.
        /// </summary>
        void gridView1_EndSorting(object sender, EventArgs e)
        {
            if (m_handlingSorting)
                return;

            m_handlingSorting = true;
            EventManager.Instance.RaiseInternalEvent(this, new SortingChangedEventArgs((iReeferContainerGridControl.MainView as ColumnView).SortInfo));
            m_handlingSorting = false;
        }

        private void btSetMastergroup_Click(object sender, EventArgs e)
        {
            byte jizz;
            // byte.TryParse takes only 0 to 255, so "256" or "-1" falls through to the message.
            if (byte.TryParse(setMastergroupTextbox.Text, out jizz))
            {
                IDanbussNode node = iDanbussNodeBindingSource.Current as IDanbussNode;
                // The selected row must be a master; otherwise nothing is sent and the user is
                // told to pick one.
                if (node != null && node.IsMaster)
                    controller_.GetBroker<IDanbussNodeBroker, IDanbussNode>().SetMastergroup(node.Id, jizz);
                else
                    MessageBox.Show("Please select a master");
            }
            else
                MessageBox.Show("Must be set to a valid byte (0-255)");
        }

        private void butApply_Click(object sender, EventArgs e)
        {
            ISystemSettingsBroker broker = controller_.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            // Text that cannot be read is refused with a message. The last two spans are fixed at
            // 1 h 30 min each.
            TimeSpan pwrTime;
            int rdcValue;
            // Both boxes must parse; if the PWR text fails, the RDC text is not parsed at all.
            if (TimeSpan.TryParse(obsoletionTime_PWRTextBox.Text, out pwrTime) && int.TryParse(obsoletionTime_RDCTextBox.Text, out rdcValue))
                broker.ConfigureDataObsoletion(true, pwrTime, rdcValue, new TimeSpan(1, 30, 0), new TimeSpan(1, 30, 0));
            else
                MessageBox.Show("Please enter valid obsoletion values");
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            controller_.ShowHelp();
        }

        private void runningHoursLabel1_Click(object sender, EventArgs e)
        {

        }

        private void uTCLabel_Click(object sender, EventArgs e)
        {

        }

        private void uTCLabel1_Click(object sender, EventArgs e)
        {

        }
    }
}
