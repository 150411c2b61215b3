/*
 * Event data naming the alarm, by its key, whose temporary priority changed, the IAlarmable owner
 * behind the change, and the new priority.
 */
using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
	/// <summary>
	/// Summary description for TemporaryPriorityChangedEventArgs.
	/// </summary>
	public class TemporaryPriorityChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Unlike the cancel event, which carries only a Guid, this holds the owner object itself.
		/// </summary>
		private IAlarmable m_Owner;
		private AlarmKey m_ID;
		private AlarmPriorityEnum m_NewTemporaryPriority;

		public TemporaryPriorityChangedEventArgs(IAlarmable owner, AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
		{
			m_Owner = owner;
			m_ID = whichAlarm;
			m_NewTemporaryPriority = newPriority;
		}

		public IAlarmable Owner
		{
			get {return m_Owner;}
		}

		public AlarmKey ID
		{
			get { return m_ID;}
		}

		public AlarmPriorityEnum NewTemporaryPriority
		{
			get { return m_NewTemporaryPriority;}
		}
	}
}
