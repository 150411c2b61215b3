using System;
using System.Collections.Generic;

namespace Valreren.Business.Interfaces
{
	/// <summary>
	/// A simple Alarm Owner - simply keeps track of its alarms
	/// </summary>
	[Serializable]
	public class AlarmOwner : Valreren.Framework.Business.Interfaces.IAlarmable
	{
		#region Variables
		/// <summary>
		/// The unique identifier for this Alarm Owner
		/// </summary>
		protected Guid m_id;
		/// <summary>
		/// A user friendly name - for the humans
		/// </summary>
		protected String m_name;
		/// <summary>
		/// A list of of all the alarms currently owned by the alarm Owner
		/// </summary>
		List<Guid> m_AlarmList = new List<Guid>();
		/// <summary>
		/// Contextual data - how many alarms are in the acknowledged state?
		/// </summary>
		int m_AckedAlarms = 0;
		/// <summary>
		/// Contextual data - how many alarms are in the un-acknowledged state?
		/// </summary>
		int m_UnackedAlarms = 0;
		#endregion

		/// <summary>
		/// Every owner gets a fresh Guid; the Id setter can replace it afterwards.
		/// </summary>
		public AlarmOwner(String name)
		{
			m_name = name;
			m_id = Guid.NewGuid();
		}
        /// <summary>
        /// Should never be used, but required for some binary weirdness
        /// </summary>
		public AlarmOwner()
		{
			// Parameterless form, used in the same way as the named constructor with an empty
			// name.
			m_name = "";
			m_id = Guid.NewGuid();
		}

		#region IAlarmable Members

		public string Name
		{
			get { return m_name; }
		}

        public Guid Id
        {
            get	{ return m_id;  }
            set { m_id = value; }
        }

		public int AckedAlarms
		{
			get { return m_AckedAlarms; }
		}

		public int UnackedAlarms
		{
			get { return m_UnackedAlarms; }
		}

		public List<Guid> Alarms
		{
			// Returns the live list, so callers' changes affect the owner directly.
			get { return m_AlarmList; }
		}

		public virtual void AlarmAdded(Guid whichAlarm, bool Acknowledged)
		{
			// Duplicates are allowed; Remove takes out only the first match.
			m_AlarmList.Add(whichAlarm);
			if (Acknowledged) m_AckedAlarms++; else m_UnackedAlarms++;
		}

		public virtual void AlarmRemoved(Guid whichAlarm, bool Acknowledged)
		{
			m_AlarmList.Remove(whichAlarm);
			// The counts change whether or not the Guid was actually in the list.
			if (Acknowledged) m_AckedAlarms--; else m_UnackedAlarms--;
		}

		public virtual void AlarmAcknowledged()
		{
			// No bounds check, so unmatched calls can push the counts negative.
			m_UnackedAlarms--;
			m_AckedAlarms++;
		}

		public virtual void AlarmDeAcknowledged()
		{
			m_UnackedAlarms++;
			m_AckedAlarms--;
		}
		public virtual void ClearAlarms()
		{
			// A new list is made; references handed out earlier by Alarms keep the old contents.
			m_AlarmList = new List<Guid>();
			m_AckedAlarms = 0;
			m_UnackedAlarms = 0;

		}
		#endregion
	}
}
