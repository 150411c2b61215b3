/*
 * Wraps the alarm and reefer container brokers for the alarm summary screen. It hands out one of
 * three cached AlarmSummaryLogicalView objects, chosen by two filter flags, and passes acknowledge
 * and de-acknowledge requests to the alarm broker. LogicalView and LogicalViewDataSet both call
 * InitLogicalView first, so each view is built on its first request and reused afterwards. All
 * three views share one comparer that orders alarms by UTC alarm time.
 */
using System;
using System.Collections.Generic;
using ALVITIA.VALREREN6.LogicalView.Alarm;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Framework.Business.IBroker;
using System.Data;
using Valreren.Utilities;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Controller for the alarm summary, working on the alarm and reefer container brokers.
    /// </summary>
    public class AlarmSummaryController : MVCMultiBrokerControllerBase
    {
        /// <summary>
        /// Orders alarms by AlarmTime.UTC, earliest first, and reports two alarms as equal when
        /// either alarm or its time is null; all three logical views share this one instance.
        /// </summary>
        private readonly IComparer<IAlarm>          m_Comparer;
        /// <summary>
        /// Fetched once in the constructor so the acknowledge methods need no broker lookup on each
        /// call.
        /// </summary>
        private Valreren.Framework.Business.IBroker.IAlarmBroker m_alarmBroker;
        /// <summary>
        /// The constructor where the View is passed in.
        /// </summary>
        /// <param name="view"></param>
        public AlarmSummaryController(IMVCView view)
            : base(view)
        {
            m_Comparer = new AlarmSummaryAlarmPrioritizer_MostRecent ();
            m_alarmBroker = this.GetBroker<IAlarmBroker, IAlarm>();
        }

        /// <summary>
        /// Returns the DataSet of the view chosen by the flags; when both flags are true,
        /// containerAlarmsOnly wins, just as in LogicalView.
        /// </summary>
        public DataSet LogicalViewDataSet(bool containerAlarmsOnly, bool systemAlarmsOnly)
        {
            InitLogicalView(containerAlarmsOnly, systemAlarmsOnly);
            if (containerAlarmsOnly) return m_logicalViewContainerAlarms.LogicalView; else
            if (systemAlarmsOnly) return m_logicalViewSystemAlarms.LogicalView; else
            return m_logicalViewAllAlarms.LogicalView;
        }
        /// <summary>
        /// Each of these fields stays null until the first request with its flag combination, then
        /// keeps that view for the life of the controller.
        /// </summary>
        private AlarmSummaryLogicalView m_logicalViewAllAlarms = null;
        private AlarmSummaryLogicalView m_logicalViewContainerAlarms = null;
        private AlarmSummaryLogicalView m_logicalViewSystemAlarms = null;
        public AlarmSummaryLogicalView LogicalView(bool containerAlarmsOnly, bool systemAlarmsOnly)
        {
            InitLogicalView(containerAlarmsOnly, systemAlarmsOnly);
            if (containerAlarmsOnly) return m_logicalViewContainerAlarms; else
            if (systemAlarmsOnly) return m_logicalViewSystemAlarms; else
                return m_logicalViewAllAlarms;
        }
        /// <summary>
        /// Tests the flags in the same order as both callers, so the view it creates is the one
        /// they return next.
        /// </summary>
        private void InitLogicalView(bool containerAlarmsOnly, bool systemAlarmsOnly)
        {
            if (containerAlarmsOnly)
            {
                // Built with the flag pair (true, false); the system view below uses (false, true)
                // and the all-alarms view uses (false, false).
                if (m_logicalViewContainerAlarms == null) m_logicalViewContainerAlarms = new AlarmSummaryLogicalView(GetBrokerObjectsTyped<IAlarmBroker, IAlarm>(), GetBrokerObjectsTyped<IReeferContainerBroker, IReeferContainer>(), m_Comparer, true, false);
            }
            else if (systemAlarmsOnly)
            {
                if (m_logicalViewSystemAlarms == null) m_logicalViewSystemAlarms = new AlarmSummaryLogicalView(GetBrokerObjectsTyped<IAlarmBroker, IAlarm>(), GetBrokerObjectsTyped<IReeferContainerBroker, IReeferContainer>(), m_Comparer, false, true);
            }
            else
            {
                if (m_logicalViewAllAlarms == null) m_logicalViewAllAlarms = new AlarmSummaryLogicalView(GetBrokerObjectsTyped<IAlarmBroker, IAlarm>(), GetBrokerObjectsTyped<IReeferContainerBroker, IReeferContainer>(), m_Comparer, false, false);
            }
        }
        /// <summary>
        /// The request goes straight to the alarm broker; nothing in this method touches the cached
        /// views.
        /// </summary>
        internal void AcknowledgeAlarm(Guid alarmID, Person userToAcknowledge)
        {
            m_alarmBroker.AcknowledgeAlarm(alarmID,userToAcknowledge);
        }
        internal void AcknowledgeAlarms(List<Guid> alarmIDs, Person userToAcknowledge)
        {
            m_alarmBroker.AcknowledgeAlarms(alarmIDs, userToAcknowledge);
        }

        internal void DeAcknowledgeAlarm(Guid alarmID, Person userToDeAcknowledge)
        {
            m_alarmBroker.DeacknowledgeAlarm(alarmID, userToDeAcknowledge);
        }

        /// <summary>
        /// True when the system runs in demo mode or the email notification option is enabled; both
        /// brokers are looked up again on every call.
        /// </summary>
        public bool DoShowActionCategoryCol()
        {
            ISystemSettingsBroker settingsBroker = this.GetBroker<ISystemSettingsBroker, ISystemSettings>();
            IStatisticsBroker m_StatisticsBroker = this.GetBroker<IStatisticsBroker, IStatistics>();

            return ((m_StatisticsBroker.DemoMode ||
                    settingsBroker.OptionEnabled(ConfigOptions.EmailNotification) ));
        }

    }
}
