/*
 * Wires the event-log screen to its data. The constructor gets the in-application event log
 * manager when a domain instance is present and grants view rights. InitializeControllerActivity
 * then fetches the broker, builds an RcEventLogLogicalView from the broker and the manager, and
 * starts the application action with that view. LogicalView, GetFetchChoiceEnum and RefreshView
 * all delegate to the view, so InitializeControllerActivity must run before any of them.
 * ReportRcEvent records an event without needing a controller instance.
 */
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.Interfaces;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Translation;
using BelnoRen.LogicalViews;
using Valreren.ModelViewController;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Domain = Valreren.Domain;
using Framework = Valreren.Framework;


namespace BelnoRen.Controllers.DetailControllers
{
    internal class RcEventLogController : Valreren.Framework.Business.IMonitorVariousControllerBase
    {
        #region Private data

        /// <summary>
        /// Stays null when CheckDomainInstance returns false; it is handed to the logical view as
        /// its event log source.
        /// </summary>
        IRcEventLog m_ManagerInApp = null;
        Framework.Business.IBroker.IRcEventLogBroker m_RcEventLogBroker = null;
        RcEventLogLogicalView m_LogicalView;

        #endregion

        #region Constructors

        public RcEventLogController(IMVCView view) : base(view)
        {
            m_AppClient = new Domain.TechnicalServices.RcEventLog.RcEventLogAppClient();
            
            if (CommonDefinitions.CheckDomainInstance())
            {
                m_ManagerInApp = Domain.TechnicalServices.RcEventLog.RcEventLogAppClient.GetManagerInApp();
            }            
            m_Actor = ActorIdentifier.EventLog;
            RestrictTo = RestrictionLevel.None;

            // Grants ViewDesigns for the EventLog actor at restriction level None, the level just
            // assigned to RestrictTo.
            AddUserActualPrivilege(m_Actor, RestrictTo, Privilege.ViewDesigns);
        }

        #endregion

        #region imlementation of Valreren.Framework.Business.IMonitorVariousControllerBase -----------------------------------------------------------

        public override void InitializeControllerActivity()
        {
            // Registration type and environment are assigned before
            // base.InitializeControllerActivity runs; the broker is fetched only after it.
            RegisterControllerType = RegisteringController.ByBaseMonitor;
            AS_Environment = ApplicationSelectionEnvironment.BelnoRen;
            base.InitializeControllerActivity();

            m_RcEventLogBroker = this.GetBroker<Framework.Business.IBroker.IRcEventLogBroker>();
            // The logical view loads its first batch of events inside its constructor, so the
            // broker and manager must both be in place at this point.
            m_LogicalView = new RcEventLogLogicalView(m_RcEventLogBroker,
                                                          (Framework.Business.Interfaces.IRcEventLog)m_ManagerInApp);
            
            // Initialize/Activate the appliction action            
            this.InitiateApplicationActionExecution(new object[] { m_LogicalView });
        }

        #endregion


        #region Actions -------------------------------------------------------------------------

        [AppAction(ApplicationActionType.ShowBrowserList, true)]
        private void ShowBrowserList(object obj)
        {
            m_BroMgr.ShowBrowserList(typeof(RcEventLogController));
        }
        #endregion

        #region Properties ----------------------------------------------------------------------

        // Use this to remove untranslated strings and prepare for translation of controller descriptions.
        public static string GetControllerDescr()
        {
            return Translator.Translate("Event Log");
        }

        /// <summary>    
        /// Controller description (used in database) 
        /// </summary>
        static public string ControllerDescr
        {
            get { return Translator.Translate("Event Log"); }
        }

        public System.Data.DataSet LogicalView
        {
            get
            {
                return m_LogicalView.LogicalView;
            }
        }

        /// <summary>
        /// Returns the fetch sizes without their internal prefix, such as "1000" or "All";
        /// RefreshView accepts these same strings back.
        /// </summary>
        public string[] GetFetchChoiceEnum()
        {
            return m_LogicalView.GetFetchChoiceEnum();
        }

        #endregion

        #region public Methods --------------------------------------------

         /// <summary>
         /// Returns true when the logical view removed expired rows or reloaded events.
         /// </summary>
         public bool RefreshView(string FetchChoice)
         {
             return m_LogicalView.RefreshMe(FetchChoice);
         }

        #endregion

        /// <summary>
        /// When CheckDomainInstance is false, the event is not reported and no error is raised.
        /// Otherwise it goes straight to the in-application manager's ReportEvent.
        /// </summary>
        public static void ReportRcEvent(Domain.TechnicalServices.RcEventLog.RcGeneralEvent rcGeneralEvent)
        {
            if (CommonDefinitions.CheckDomainInstance())
            {
                Domain.TechnicalServices.RcEventLog.RcEventLogAppClient RcEventLogger = new Domain.TechnicalServices.RcEventLog.RcEventLogAppClient();
                IRcEventLog rcEventLog = Domain.TechnicalServices.RcEventLog.RcEventLogAppClient.GetManagerInApp();
                rcEventLog.ReportEvent(rcGeneralEvent);
            }
        }
    }    
}
