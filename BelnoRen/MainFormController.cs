using System.Collections;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;

namespace BelnoRen
{
    /// <summary>
    /// Controller of the tray form: the server's statistics object drives the tray icon and the
    /// alarm flashing.
    /// </summary>
    public class MainFormController : MVCMultiBrokerControllerBase
    {
        public MainFormController(IMVCView view) : base(view)
        {
        }

        /// <summary>
        /// The one statistics object of the server, or null while there is none.
        /// </summary>
        public IStatistics Statistics
        {
            get
            {
                IList list = GetBrokerObjects<IStatisticsBroker, IStatistics>();
                return list.Count > 0 ? (IStatistics)list[0] : null;
            }
        }
    }
}
