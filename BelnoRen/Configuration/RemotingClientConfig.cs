using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using Valreren.ModelViewController;
using Valreren.Remoting.Configuration;

namespace BelnoRen.Configuration
{
    /// <summary>
    /// The monitor's remoting configuration, named by the RemotingConfigurator setting. The brokers
    /// are the well-known client entries of the remoting section in app.config
    /// (tcp://HOST:dddd/XBroker.rem), keyed by their name without ".rem". A view gets the
    /// controller named for its type below, any other view the plain multi-broker controller.
    /// </summary>
    public class RemotingClientConfig : RemotingConfigBase, IRemotingClientConfig
    {
        private static readonly Dictionary<string, string> s_ControllerOfView = new Dictionary<string, string>
        {
            { "BelnoRen.MainForm", "BelnoRen.MainFormController" },
            { "BelnoRen.Views.AlarmSummaryGrid", "BelnoRen.Views.AlarmSummaryController" },
            { "BelnoRen.Views.AlarmSummaryGridOneOwner", "BelnoRen.Views.AlarmSummaryOneOwnerController" },
            { "BelnoRen.Views.ContainerSummaryGrid", "BelnoRen.Views.ContainerSummaryController" },
            { "BelnoRen.Views.SystemItemsGrid", "BelnoRen.SystemItemsController" },
            { "BelnoRen.Views.RcEventLogGrid", "BelnoRen.Controllers.DetailControllers.RcEventLogController" },
            { "BelnoRen.Views.AlarmView.AlarmListUserControl", "BelnoRen.Views.AlarmView.AlarmController" },
        };

        public override string Type
        {
            get { return GetType().ToString(); }
        }

        protected override void InternalConfigure()
        {
            foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
                remotableObjects_[GetRemotingName(entry)] = entry;
            Uri first = null;
            foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
                first = first ?? new Uri(entry.ObjectUrl);
            if (first != null)
                serverName_ = first.Host;
        }

        /// <summary>
        /// A broker is reachable once the server's change notifications reach the monitor: the
        /// first call connects the event manager, which retries every second after a failure.
        /// </summary>
        protected override bool InternalConnect()
        {
            return EventManager.Instance.Connect();
        }

        protected override string GetBrokerUrl(TypeEntry entry)
        {
            return ((WellKnownClientTypeEntry)entry).ObjectUrl;
        }

        /// <summary>
        /// The broker's interface (IXBroker of XBroker): the monitor reaches the server's broker
        /// through it, so none of the server's broker classes is initialised in the monitor.
        /// </summary>
        protected override Type GetBrokerType(TypeEntry entry)
        {
            Type brokerClass = ((WellKnownClientTypeEntry)entry).ObjectType;
            return brokerClass.GetInterface("I" + brokerClass.Name);
        }

        public IMVCController CreateController(IMVCView view)
        {
            string controllerName;
            Type controllerType = null;
            if (view != null && s_ControllerOfView.TryGetValue(view.GetType().FullName, out controllerName))
                controllerType = GetType().Assembly.GetType(controllerName);
            if (controllerType == null)
                return new MVCMultiBrokerControllerBase(view);
            return (IMVCController)Activator.CreateInstance(controllerType, view);
        }
    }
}
