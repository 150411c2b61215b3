/*
 * Loads the alarm list into the grid and tracks the server connection. Initialized replaces the
 * binding source's design-time type with the alarm objects the controller returns, then registers
 * connect and lost-connection handlers. Those two handlers add and remove the handlers for
 * property and sorting events from other instances, so those handlers are registered only while
 * connected. Current and Broker read from the binding source and the controller on every access.
 */
using System;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Foundation.UserAuthenticationCommon;
using DevExpress.XtraGrid.Columns;

namespace BelnoRen.Views.AlarmView
{
    public partial class AlarmListUserControl : Valreren.ModelViewController.UserControlBase
    {
        public AlarmListUserControl()
        {
            InitializeComponent();
        }

        public override void Initialized(object sender, EventArgs e)
        {
            // The designer set only the IAlarm type as DataSource so the columns could bind by
            // field name; this swaps in the live list, and the grid then shows real rows.
            iAlarmBaseBindingSource.DataSource =
               controller_.GetBrokerObjects<IAlarmBroker, IAlarm>();

            // skaber interne eventhandlers til at lytte efter om vi er tilsluttet til serveren
            EventManager.Instance.AddInternalEventHandler<ConnectedToServerEventArgs>(EventManager_ConnectedToServer);
            EventManager.Instance.AddInternalEventHandler<LostConnectionToServerEventArgs>(EventManager_LostConnectionToServer);
        }

        /// <summary>
        /// The two handlers added here are the same two that EventManager_LostConnectionToServer
        /// removes, so a change to one list must be made in both.
        /// </summary>
        protected void EventManager_ConnectedToServer(object sender, ConnectedToServerEventArgs e)
        {
            // skaber interne eventhandlers til at lytte efter events fra andre instancer
            EventManager.Instance.AddInternalEventHandler<PropertyChangedEventArgs>(PropertyChanged);
            EventManager.Instance.AddInternalEventHandler<SortingChangedEventArgs>(SortingChangedHandler);
        }

        protected void EventManager_LostConnectionToServer(object sender, LostConnectionToServerEventArgs e)
        {
            // Disable internal event handlers as we have lost connection to server
            EventManager.Instance.RemoveInternalEventHandler<PropertyChangedEventArgs>(PropertyChanged);
            EventManager.Instance.RemoveInternalEventHandler<SortingChangedEventArgs>(SortingChangedHandler);
        }

        public void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// This EventHandler is for events from other instances of this viewtype
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SortingChangedHandler(object sender, SortingChangedEventArgs e)
        {
            foreach (GridColumnSortInfo colSortInfo in e.Sorting)
            {
            }
        }

        public void OtherInstanceSortingChangedOwnType(object sender, SortingChangedEventArgs e)
        {
        }

        public override void DataIsDirty(object sender, Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e)
        {
        }

        public IAlarm Current
        {
            get
            {
                // The as cast gives null when nothing is current or the item is not an IAlarm, so
                // callers must check for null.
                return iAlarmBaseBindingSource.Current as IAlarm;
            }
        }

        public IAlarmBroker Broker
        {
            // The broker is requested from the controller on each read and is not cached in a
            // field.
            get { return controller_.GetBroker<IAlarmBroker, IAlarm>(); }
        }
    }
}
