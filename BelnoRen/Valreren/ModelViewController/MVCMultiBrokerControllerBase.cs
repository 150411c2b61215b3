using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Utilities.Collections;
using Valreren.Utilities.EventsAndDelegates;

namespace Valreren.ModelViewController
{
    /// <summary>
    /// Controller over any number of brokers. Brokers come from the remoting configuration; the
    /// business objects of each broker are kept in one client-side list per broker type, shared by
    /// all controllers, filled from the broker on first use and kept up to date by the server's
    /// change notifications (EventManager). The view is told Initialized once
    /// its window is loaded (or at once when it has no window).
    /// </summary>
    public class MVCMultiBrokerControllerBase : IMVCController
    {
        private static readonly Dictionary<Type, IBusinessObjectList> s_Lists = new Dictionary<Type, IBusinessObjectList>();
        private static readonly Dictionary<Type, Action> s_Refreshers = new Dictionary<Type, Action>();

        protected readonly IMVCView view_;

        public MVCMultiBrokerControllerBase(IMVCView view)
        {
            view_ = view;
            if (view is Form form)
                form.Load += (s, e) => OnViewLoaded();
            else if (view is Control control)
                control.HandleCreated += (s, e) => OnViewLoaded();
        }

        /// <summary>
        /// Tells the view it is initialized; a controller that first sets up its own data for the
        /// view overrides this.
        /// </summary>
        protected virtual void OnViewLoaded()
        {
            view_.Initialized(this, EventArgs.Empty);
        }

        public IMVCView View { get { return view_; } }

        /// <summary>
        /// True while the server answers.
        /// </summary>
        public virtual bool IsConnected
        {
            get
            {
                try
                {
                    return GetBroker<IStatisticsBroker, IStatistics>().ReadyForClientConnect;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public BrokerType GetBroker<BrokerType, BusinessType>()
            where BrokerType : IBroker<BusinessType>
            where BusinessType : class, IBusinessObject
        {
            return RemotingConfigBase.Instance.GetBroker<BrokerType, BusinessType>();
        }

        public IBusinessObjectList<BusinessType> GetBrokerObjects<BrokerType, BusinessType>()
            where BrokerType : IBroker<BusinessType>
            where BusinessType : class, IBusinessObject
        {
            return GetBrokerObjectsTyped<BrokerType, BusinessType>();
        }

        public IBusinessObjectList<BusinessType> GetBrokerObjectsTyped<BrokerType, BusinessType>()
            where BrokerType : IBroker<BusinessType>
            where BusinessType : class, IBusinessObject
        {
            lock (s_Lists)
            {
                IBusinessObjectList list;
                if (!s_Lists.TryGetValue(typeof(BrokerType), out list))
                {
                    var typed = new BusinessObjectList<BusinessType>();
                    Action refresh = () => Refresh<BrokerType, BusinessType>(typed);
                    refresh();
                    EventManager.Instance.AddBrokerSink(new ListSink<BusinessType>(typed));
                    s_Lists[typeof(BrokerType)] = list = typed;
                    s_Refreshers[typeof(BrokerType)] = refresh;
                }
                return (IBusinessObjectList<BusinessType>)list;
            }
        }

        /// <summary>
        /// Brings the list in line with the broker: objects gone from the server leave it, the
        /// others are replaced by the server's copy, new ones are added.
        /// </summary>
        private void Refresh<BrokerType, BusinessType>(BusinessObjectList<BusinessType> list)
            where BrokerType : IBroker<BusinessType>
            where BusinessType : class, IBusinessObject
        {
            var fresh = new List<BusinessType>(GetBroker<BrokerType, BusinessType>().GetAll());
            var ids = new HashSet<Guid>();
            foreach (BusinessType item in fresh)
                ids.Add(item.Id);
            list.RemoveAll(item => !ids.Contains(item.Id));
            foreach (BusinessType item in fresh)
            {
                int index = list.IndexOf(list.FindT(item.Id));
                if (index >= 0)
                    list[index] = item;
                else
                    list.Add(item);
            }
        }

        /// <summary>
        /// Reads every list this client holds again from its broker.
        /// </summary>
        public void SyncWithServer()
        {
            List<Action> refreshers;
            lock (s_Lists)
                refreshers = new List<Action>(s_Refreshers.Values);
            foreach (Action refresh in refreshers)
                refresh();
        }

        public virtual void ShowHelp()
        {
            BelnoRen.Help.OnlineHelpInterface.ShowHelp(view_.GetType(), "");
        }

        /// <summary>
        /// Applies the server's changes to one client-side list: a property change is replayed on
        /// the local copy, added and removed objects join or leave the list. It runs on the UI
        /// thread of the first open window, where the grids bound to the list live.
        /// </summary>
        private class ListSink<T> : IBrokerEvents where T : class, IBusinessObject
        {
            private readonly BusinessObjectList<T> m_List;
            private readonly IList<PropagateChangesEventArgs> m_Cached = new List<PropagateChangesEventArgs>();

            public ListSink(BusinessObjectList<T> list)
            {
                m_List = list;
            }

            public void OnDataIsDirty(BusinessObjectEventArgs e)
            {
            }

            public void PropagateChangesHandler(object sender, PropagateChangesEventArgs e)
            {
                T item = m_List.FindT(e.Id);
                if (item == null)
                    return;
                e.Method.Invoke(item, e.Args);
                m_List.ResetItem(m_List.IndexOf(item));
            }

            public void PropagateCachedChangesHandler(object sender, PropagateCachedChangesEventArgs e)
            {
                foreach (PropagateChangesEventArgs change in e.EventArgs)
                    if (change.PrimaryClientInterfaceName != null && change.PrimaryClientInterfaceName.StartsWith(typeof(T).Name))
                        PropagateChangesHandler(sender, change);
            }

            public void BusinessObjectAddedHandler(object sender, ItemAddedEventArgs e)
            {
                T item = e.Object as T;
                if (item != null && !m_List.Contains(item.Id))
                    m_List.Add(item);
            }

            public void BusinessObjectRemovedHandler(object sender, ItemRemovedEventArgs e)
            {
                if (m_List.Contains(e.Id))
                    m_List.Remove(e.Id);
            }

            public ISynchronizeInvoke SynchronizeInvoke
            {
                get { return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null; }
            }

            public void InvokeSyncedDelegate(Delegate handler, params object[] args)
            {
                SynchronizeInvoke.Invoke(handler, args);
            }

            public IEnumerable<string> BusinessObjectTypes
            {
                get { return new[] { typeof(T).Name }; }
            }

            public bool IsInScope
            {
                get { return false; }
            }

            public IList<PropagateChangesEventArgs> CachedPropagateChangesEventArgs
            {
                get { return m_Cached; }
            }
        }
    }
}
