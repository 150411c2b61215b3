using System;
using System.Collections.Generic;
using System.Reflection;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.ModelViewController;
using Valreren.Remoting.Configuration;
using Valreren.Utilities.Logging;

namespace Valreren.Framework.Business
{
    /// <summary>
    /// Base of the monitor's detail controllers (the event log). When its view is loaded the
    /// controller sets up its activity (InitializeControllerActivity), which ends by starting the
    /// controller's actions marked [AppAction(type, true)] with the activity's data; showing the
    /// browser list hands the view its now ready controller. The actions start only for an
    /// actor the user holds a privilege for (recorded unrestricted).
    /// </summary>
    public class IMonitorVariousControllerBase : MVCMultiBrokerControllerBase
    {
        public enum ActorIdentifier { EventLog }
        public enum RestrictionLevel { None }
        public enum Privilege { ViewDesigns }
        public enum RegisteringController { ByBaseMonitor }
        public enum ApplicationSelectionEnvironment { BelnoRen }
        public enum ApplicationActionType { ShowBrowserList }

        /// <summary>
        /// Marks a controller method (taking one object) as an application action; with
        /// runOnStart the action runs when the controller's activity is initiated.
        /// </summary>
        [AttributeUsage(AttributeTargets.Method)]
        protected class AppActionAttribute : Attribute
        {
            public AppActionAttribute(ApplicationActionType actionType, bool runOnStart)
            {
                ActionType = actionType;
                RunOnStart = runOnStart;
            }

            public ApplicationActionType ActionType { get; }
            public bool RunOnStart { get; }
        }

        protected static class CommonDefinitions
        {
            /// <summary>
            /// True while the server's domain answers this client.
            /// </summary>
            public static bool CheckDomainInstance()
            {
                return new MVCMultiBrokerControllerBase(null).IsConnected;
            }
        }

        protected object m_AppClient;
        protected ActorIdentifier m_Actor;
        protected RestrictionLevel RestrictTo;
        protected RegisteringController RegisterControllerType;
        protected ApplicationSelectionEnvironment AS_Environment;
        private readonly List<KeyValuePair<ActorIdentifier, Privilege>> m_UserActualPrivileges = new List<KeyValuePair<ActorIdentifier, Privilege>>();

        public IMonitorVariousControllerBase(IMVCView view)
            : base(view)
        {
        }

        /// <summary>
        /// The browser manager showing this controller's views.
        /// </summary>
        protected IMonitorVariousControllerBase m_BroMgr
        {
            get { return this; }
        }

        protected override void OnViewLoaded()
        {
            InitializeControllerActivity();
        }

        /// <summary>
        /// Registers the controller; inheritors set up their data after calling it.
        /// </summary>
        public virtual void InitializeControllerActivity()
        {
            Log.Information(GetType().Name + " registered " + RegisterControllerType + " in " + AS_Environment, "Controller", ValreRenCategory.Framework);
        }

        protected void AddUserActualPrivilege(ActorIdentifier actor, RestrictionLevel restriction, Privilege privilege)
        {
            if (restriction == RestrictionLevel.None)
                m_UserActualPrivileges.Add(new KeyValuePair<ActorIdentifier, Privilege>(actor, privilege));
        }

        protected BrokerType GetBroker<BrokerType>()
        {
            return (BrokerType)RemotingConfigBase.Instance.GetBroker(typeof(BrokerType), null);
        }

        /// <summary>
        /// Runs the actions marked to run on start with the activity's data, when the user holds a
        /// privilege for the controller's actor.
        /// </summary>
        protected void InitiateApplicationActionExecution(object[] args)
        {
            if (!m_UserActualPrivileges.Exists(privilege => privilege.Key == m_Actor))
                return;
            foreach (MethodInfo action in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                AppActionAttribute attribute = (AppActionAttribute)Attribute.GetCustomAttribute(action, typeof(AppActionAttribute));
                if (attribute != null && attribute.RunOnStart)
                    action.Invoke(this, args);
            }
        }

        /// <summary>
        /// Shows the list views of controllers of the given type: this controller's view is told
        /// it is initialized.
        /// </summary>
        public void ShowBrowserList(Type controllerType)
        {
            if (controllerType.IsInstanceOfType(this))
                base.OnViewLoaded();
        }
    }
}
