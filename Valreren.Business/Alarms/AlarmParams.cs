/*
 * Holds the parameters of one alarm: its key, text, action category, numbers and two priorities,
 * an original one and an optional temporary one. Callers read the effective value through
 * Priority, which prefers the temporary priority whenever one is set.
 */
using System;

using Valreren.Business.Alarms;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
	/// <summary>
	/// Summary description for AlarmParams.
	/// </summary>
	[Serializable]
	public class AlarmParams
	{
		#region Original Fields

		private AlarmKey m_ID;
		private AlarmPriority m_OriginalPriority;
		/// <summary>
		/// Null means no temporary priority is in effect, and Priority then falls back to
		/// m_OriginalPriority.
		/// </summary>
		private AlarmPriority m_TempPriority;
		private string m_AlarmText;
		private AlarmActionCategory m_ActionCategory;
		private int m_GALDALORAlarmNo;
		private string m_MakersDisplayNo;
	
		#endregion

		#region Constructor
		public AlarmParams(AlarmKey id, AlarmPriority normalPriority, AlarmPriority tempPriority, string alarmText, AlarmActionCategory actionCat, int GALDALORAlarmNo, string makersDisplayNo)
		{
			m_ID = id;
			m_OriginalPriority = normalPriority;
			m_TempPriority = tempPriority;
			m_AlarmText = alarmText;
			m_ActionCategory = actionCat;
			m_GALDALORAlarmNo = GALDALORAlarmNo;
			m_MakersDisplayNo = makersDisplayNo;
		}
		#endregion

		public AlarmKey ID
		{
			get { return m_ID; }
		}

		public AlarmPriority Priority
		{
			get 
			{ 
				// Example: with an original priority and a temporary one both set, the temporary
				// one is returned; once TemporaryPriority is set back to null, the original is
				// returned again.
				if (m_TempPriority != null)
					return m_TempPriority;
				return m_OriginalPriority;
			}
		}

		public AlarmActionCategory ActionCategory
		{
			get { return m_ActionCategory; }
			set { m_ActionCategory = value; }
		}

		public string AlarmText 
		{
			get { return m_AlarmText; }
			set { m_AlarmText = value; }
		}

		public int GALDALORAlarmNo 
		{
			get { return m_GALDALORAlarmNo; }
			set { m_GALDALORAlarmNo = value; }
		}

		public string MakersDisplayNo 
		{
			get { return m_MakersDisplayNo; }
			set { m_MakersDisplayNo = value; }
		}

		public AlarmPriority TemporaryPriority 
		{
			get {return m_TempPriority;}
			set 
            {
                // Read through Priority, so this is the effective priority before the assignment:
                // the temporary one if set, otherwise the original.
                int oldPriority = Priority.Value;
                m_TempPriority=value;
                if (oldPriority != Priority.Value)
                {
                }
            }
		}

		public AlarmPriority OriginalPriority 
		{
			get {return m_OriginalPriority;}
			set 
            {
                // Because Priority prefers a set temporary priority, changing the original while a
                // temporary one is set leaves the effective value unchanged.
                int oldPriority = Priority.Value;
                m_OriginalPriority=value;
                                
                if (oldPriority != Priority.Value)
                {
                }
            }
		}

	}
}
