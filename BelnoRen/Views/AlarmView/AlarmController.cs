using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.ModelViewController;

namespace BelnoRen.Views.AlarmView
{
    /// <summary>
    /// This is the controller of the alarm grid.
    /// </summary>    
    public class AlarmController : MVCMultiBrokerControllerBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmController" /> class.
        /// </summary>
        public AlarmController()
            : this(new NullObjectSynchronizer())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmController" /> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public AlarmController(IMVCView view)
            : base(view)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the controller's broker.
        /// </summary>
        public IAlarmBroker Broker
        {
            // A broker is fetched on every read rather than cached, unlike the one-owner
            // controller.
            get { return GetBroker<IAlarmBroker, IAlarm>(); }
        }
        #endregion
    }
}
