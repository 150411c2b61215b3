/*
 * Event data naming the alarm, by its key, whose default priority changed, and the new default
 * priority value.
 */
using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
	/// <summary>
	/// Summary description for DefaultPriorityChangedEventArgs.
	/// </summary>
	public class DefaultPriorityChangedEventArgs : EventArgs
	{
		private AlarmKey m_ID;
		/// <summary>
		/// This holds the enum value, not an AlarmPriority object.
		/// </summary>
		private AlarmPriorityEnum m_NewDefaultPriority;

		public DefaultPriorityChangedEventArgs(AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
		{
			m_ID = whichAlarm;
			m_NewDefaultPriority = newPriority;
		}

		public AlarmKey ID
		{
			get { return m_ID;}
		}

		public AlarmPriorityEnum NewDefaultPriority
		{
			get { return m_NewDefaultPriority;}
		}
	}
}
