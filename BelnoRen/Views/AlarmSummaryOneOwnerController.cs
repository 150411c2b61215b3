using System;
using System.Data;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using ALVITIA.VALREREN6.LogicalView.Alarm;

namespace BelnoRen.Views
{
    /// <summary>
    /// Controller for the AlarmSummaryOneOwner grids.
    /// </summary>
    public class AlarmSummaryOneOwnerController : MVCMultiBrokerControllerBase
    {
        private AlarmSummaryOneOwnerLogicalView m_logicalView = null;

        // Model

        private IAlarmBroker m_alarmBroker = null;

        /// <summary>
        /// Creates an instance of the AlarmSummaryOneOwnerController type
        /// </summary>
        /// <param name="view">The view this control is attached to</param>
        public AlarmSummaryOneOwnerController(IMVCView view) : base(view)
        {
        }

        #region setup etc
        /// <summary>
        /// Builds the logical view on the first call and only retargets it on later calls. A null
        /// owner is accepted only on the first call, where it maps to Guid.Empty; a later call
        /// reads alarmOwner.Id directly.
        /// </summary>
        public void Setup(IAlarmable alarmOwner)
        {
            Guid ownerID = Guid.Empty;
            if (alarmOwner != null)
                ownerID = alarmOwner.Id;

            if (m_logicalView == null)
                m_logicalView = new AlarmSummaryOneOwnerLogicalView(GetBrokerObjectsTyped<IAlarmBroker, IAlarm>(), GetBrokerObjectsTyped<IReeferContainerBroker, IReeferContainer>(), ownerID);
            else
                m_logicalView.ChangeOwner(alarmOwner.Id);

            // The broker is fetched once and reused, so calling Setup repeatedly keeps the same
            // instance.
            if (null == m_alarmBroker)
                m_alarmBroker = GetBroker<IAlarmBroker, IAlarm>();
        }

        /// <summary>
        /// Valid only after Setup has run; before that m_logicalView is null and the getter throws.
        /// </summary>
        public DataSet LogicalView
        {
            get { return m_logicalView.LogicalView; }
        }
        #endregion


        #region Ack Alarms
        /// <summary>
        /// Requires Setup to have run first, since m_alarmBroker is only assigned there.
        /// </summary>
        internal void AcknowledgeAlarm(Guid alarmID, Person userToAcknowledge)
        {
            m_alarmBroker.AcknowledgeAlarm(alarmID, userToAcknowledge);
        }
        #endregion


        #region Check stuff
        /// <summary>
        /// Check if this monitor should show the 'Action category' column in the alarm summary window
        /// </summary>
        /// <returns>true if this should be shown, else false</returns>
        public bool DoShowActionCategoryCol()
        {
            // Either demo mode or the classified-actions option is enough to show the column.
            Valreren.Framework.Business.IBroker.ISystemSettingsBroker ssBroker = GetBroker<Valreren.Framework.Business.IBroker.ISystemSettingsBroker, Valreren.Framework.Business.Interfaces.ISystemSettings>();
            Valreren.Framework.Business.IBroker.IStatisticsBroker sBroker = GetBroker<Valreren.Framework.Business.IBroker.IStatisticsBroker, Valreren.Framework.Business.Interfaces.IStatistics>();
            return sBroker.DemoMode || ssBroker.OptionEnabled(Valreren.Utilities.ConfigOptions.MakeAlarmActionsClassified);
        }
        #endregion
    }
}
