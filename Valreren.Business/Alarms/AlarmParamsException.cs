/*
 * Exception that carries the key and text of the alarm whose parameters caused the error, so
 * handlers can report its group and number.
 */
using System;

using Valreren.Framework.Business.Interfaces;


namespace Valreren.Business.Alarms
{
	/// <summary>
	/// Summary description for AlarmParamsException.
	/// </summary>
	public class AlarmParamsException : Exception
	{
		private AlarmKey m_Alarm;
		private string m_AlarmText;

		public AlarmParamsException(string message, AlarmKey alarmType, string alarmText) : base (message)
		{
			m_Alarm =  alarmType;
			m_AlarmText = alarmText;
		}

		public int AlarmGroup
		{
			// Group value and string are read from the stored key's Group on each call.
			get { return m_Alarm.Group.Value; }
		}

		public string AlarmGroupString
		{
			get { return m_Alarm.Group.StringValue; }
		}

		public int AlarmNo
		{
			get { return m_Alarm.AlarmNo;}
		}

		public string AlarmText
		{
			get {return m_AlarmText;}
		}

	}
}
