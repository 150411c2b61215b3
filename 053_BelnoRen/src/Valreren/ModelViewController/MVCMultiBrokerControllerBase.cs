using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Utilities.Collections;

namespace Valreren.ModelViewController
{
    /// <summary>
    /// Controller over any number of brokers. Brokers come from the remoting configuration; the
    /// business objects of each broker are kept in one client-side list per broker type, shared by
    /// all controllers and filled from the broker on first use. The view is told Initialized once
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
                form.Load += (s, e) => view_.Initialized(this, EventArgs.Empty);
            else if (view is Control control)
                control.HandleCreated += (s, e) => view_.Initialized(this, EventArgs.Empty);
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

        public IBusinessObjectList GetBrokerObjects<BrokerType, BusinessType>()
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
    }
}
