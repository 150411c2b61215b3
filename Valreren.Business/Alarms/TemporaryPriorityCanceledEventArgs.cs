/*
 * Event data naming the alarm, by its key, whose temporary priority was canceled, and the owner
 * behind it.
 */
using System;

using Valreren.Business.Alarms;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
	/// <summary>
	/// Summary description for TemporaryPriorityCanceledEventArgs.
	/// </summary>
	public class TemporaryPriorityCanceledEventArgs : EventArgs
	{
		/// <summary>
		/// The owner is given only as a Guid here.
		/// </summary>
		private Guid m_Owner;
		private AlarmKey m_ID;
		public TemporaryPriorityCanceledEventArgs(Guid owner, AlarmKey whichAlarm) 
		{ 
			m_Owner = owner;
			m_ID = whichAlarm;
		}

		public Guid Owner
		{
			get {return m_Owner;}
		}

		public AlarmKey ID
		{
			get { return m_ID;}
		}
	}
}
