/*
 * Gathers broker object collections for seven broker and entity pairs through the base class,
 * hands them to a typed logical view, and exposes that view's DataSet for display. Callers refresh
 * its connection counts on demand, and can reach the Danbuss node broker directly.
 */
using Valreren.Framework.Business;
using Valreren.ModelViewController;
using System.Data;
using BelnoRen.LogicalViews;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;

namespace BelnoRen
{
    public class SystemItemsController : MVCMultiBrokerControllerBase
    {
        private DataSet m_LogicalView;

        private SystemItemsLogicalView m_LogicalViewTyped;

        public DataSet LogicalView
        {
            get
            {
                return m_LogicalView;
            }
        }

        /// <summary>
        /// Chains to the view constructor with a NullObjectSynchronizer, so the controller can be
        /// built without a real view.
        /// </summary>
        public SystemItemsController() : this((IMVCView)new NullObjectSynchronizer()) { }

        public SystemItemsController(IMVCView view)
            : base(view)
        {
            // The seven collections are passed by position, so their order must match the logical
            // view's constructor parameters.
            m_LogicalViewTyped = new SystemItemsLogicalView(
                GetBrokerObjectsTyped<IAlarmBroker,IAlarm>(),
                GetBrokerObjectsTyped<IDanbussNodeBroker, IDanbussNode>(), 
                GetBrokerObjectsTyped<IReeferContainerBroker, IReeferContainer>(),
                GetBrokerObjectsTyped<IMonitorNodeBroker,IMonitorNode>(),
                GetBrokerObjectsTyped<IWebServiceClientBroker,IWebServiceClient>(),
                GetBrokerObjectsTyped<ILGPRSbroker,ILGPRSnode>(),
                GetBrokerObjectsTyped<IFourpoleBroker,IFMM_RMLNode>());
            
            // The DataSet is read once here; later reads of LogicalView return this stored
            // reference without calling back into the typed view.
            m_LogicalView = m_LogicalViewTyped.LogicalView;

        }

        public void UpdateCounters()
        {
            // Counts are only recomputed when a caller invokes this method; the controller never
            // triggers it itself.
            m_LogicalViewTyped.CountConnected();
        }

        public IDanbussNodeBroker DanbussNodeBroker
        {
            get
            {
                // Looked up through the base class on every read rather than cached.
                return GetBroker<IDanbussNodeBroker, IDanbussNode>();
            }
        }

    }
}
