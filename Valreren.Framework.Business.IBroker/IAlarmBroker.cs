/*
 * Declares the alarm operations a broker offers beyond IBroker's reads: acknowledging and
 * de-acknowledging, editing alarm templates, default priorities and per-owner temporary
 * priorities, and creating, setting, clearing, deleting and persisting alarms.
 */
using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;


namespace Valreren.Framework.Business.IBroker
{
	/// <summary>
	/// Interface to a Broker for IAlarm
	/// </summary>
	public interface IAlarmBroker : Valreren.Framework.Business.IBroker.IBroker<Valreren.Framework.Business.Interfaces.IAlarm>, ICommandable
	{

    void AcknowledgeAlarm(Guid alarmId);
    /// <summary>
    /// The overload without a Person passes no user; AcknowledgeAlarms takes a list of ids with a
    /// single user for all of them.
    /// </summary>
    void AcknowledgeAlarm(Guid alarmId, Person user);
    void AcknowledgeAlarms(List<Guid> alarmIds, Person user);
    void DeacknowledgeAlarm(Guid alarmId, Person user);
    /// <summary>
    /// Returns a dictionary named as a copy; UpdateAllAlarmTemplates takes the edited dictionary
    /// back as a whole.
    /// </summary>
    Valreren.Framework.Business.Interfaces.AlarmTemplateDictionary GetCopyOfAllAlarmTemplates();
    void UpdateAllAlarmTemplates(Valreren.Framework.Business.Interfaces.AlarmTemplateDictionary editedTemplates);

    void ChangeDefaultPriority(Valreren.Framework.Business.Interfaces.AlarmKey whichAlarm, Valreren.Framework.Business.Interfaces.AlarmPriorityEnum newPriority);

    /// <summary>
    /// Temporary priorities are keyed by an owner Guid and an AlarmKey, and ClearTemporaryPriority
    /// takes the same pair; RevertToDefaultPriorities takes no key.
    /// </summary>
    void SetTemporaryPriority(Guid ownerGuid, Valreren.Framework.Business.Interfaces.AlarmKey whichAlarm, Valreren.Framework.Business.Interfaces.AlarmPriorityEnum newPriority);
    void ClearTemporaryPriority(Guid ownerGuid, Valreren.Framework.Business.Interfaces.AlarmKey whichAlarm);
    Valreren.Framework.Business.Interfaces.AlarmOwnerDictionary GetCopyOfAllTemporaryPriorities();
    void RevertToDefaultPriorities();

    void CreateNewAlarm();
    void SetAlarmCondition(Guid alarmId);
    void ClearAlarmCondition(Guid alarmId);
    void DeleteAlarm(Guid alarmId);
    void Persist();
  }

}
