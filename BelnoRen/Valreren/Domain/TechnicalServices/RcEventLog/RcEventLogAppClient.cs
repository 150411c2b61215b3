using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;

namespace Valreren.Domain.TechnicalServices.RcEventLog
{
    /// <summary>
    /// The event log's client in the monitor: a controller without a view over the event log
    /// broker. The manager in the application is the server's event log object as this client
    /// holds it, kept current by the server's change notifications.
    /// </summary>
    public class RcEventLogAppClient : MVCMultiBrokerControllerBase
    {
        public RcEventLogAppClient()
            : base(null)
        {
        }

        /// <summary>
        /// Null while the server holds no event log.
        /// </summary>
        public static IRcEventLog GetManagerInApp()
        {
            IBusinessObjectList<IRcEventLog> logs = new RcEventLogAppClient().GetBrokerObjectsTyped<IRcEventLogBroker, IRcEventLog>();
            return logs.Count > 0 ? (IRcEventLog)logs[0] : null;
        }
    }

    public static class RcEventLogReporting
    {
        /// <summary>
        /// Submits the event to the broker that keeps the event log.
        /// </summary>
        public static void ReportEvent(this IRcEventLog eventLog, RcGeneralEvent rcGeneralEvent)
        {
            new RcEventLogAppClient().GetBroker<IRcEventLogBroker, IRcEventLog>().RcSubmitEvent(rcGeneralEvent);
        }
    }
}
