using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Business.Alarms;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// The server-side face of the alarm broker: the business objects raise, update and clear
    /// their own alarms through it.
    /// </summary>
    public interface IAlarmBrokerBusiness : IAlarmBroker
    {
        event EventHandler<NewAlarmEventArgs> NewAlarm;

        IAlarmBusiness CreateAlarm(AlarmParams alarmParams, IAlarmable owner, bool ownerUnique, bool autoDelete, bool InAlarm, AlarmCreator creator, string generatedBy);
        int DeleteAllAlarmsForOwner(IAlarmable owner);
        void ForceAcknowledgeUserAlarm(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner);
        List<IAlarmBusiness> GetAllAlarmsForOwner(IAlarmable owner);
        IAlarmBusiness GetSpecificAlarmForOwner(AlarmKey id, IAlarmable owner);
        bool OwnerHasUnackedAlarms(IAlarmable owner);
        void RecalcAlarmCategories();
        void UpdateAlarm(AlarmKey key, IAlarmable owner, bool inAlarm, AlarmCreator creator, string generatedBy = "");
        void UpdateAlarm(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm, AlarmCreator creator, string generatedBy);
        void UpdateAlarmDynamic(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm, AlarmCreator creator, AlarmPriorityEnum controllerPriority, string generatedBy = "");
        void UpdateDelayedAlarm(AlarmKey key, IAlarmable owner, int delayAppear, int delayDisappear, bool inAlarm, AlarmCreator creator, string generatedBy);
        void UpdateUserAlarm(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm, string alarmText, AlarmCreator creator, string generatedBy);
        void ClearAlarmCondition(AlarmKey key, IAlarmable owner);
        void UpdateAlarm(AlarmKey key, IAlarmable owner, bool inAlarm, string definition);
        void UpdateAlarmDynamic(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm, string definition, AlarmPriorityEnum overridePriority);
    }
}
