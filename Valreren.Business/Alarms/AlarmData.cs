/*
 * Holds the stored fields of one alarm as virtual properties: owner name and id, creator, key,
 * text, priorities, delays, timestamps and acknowledgement state. Alarm derives from this class
 * and overrides some of them. Priority is computed, with a non-null TempPriority taking precedence
 * over OriginalPriority. Setting either priority raises a change for "Priority" so bindings on the
 * computed value refresh. The flags and times here are only stored; Alarm's delay timer and
 * acknowledge methods decide when they change.
 */
namespace Valreren.Business.Alarms {
	using System;
	using Valreren.Framework.Business.Interfaces;

	/// <summary>
	/// The AlarmData holds the data of an alarm
	/// </summary>
	[Serializable]
	[PrimaryClientInterface( typeof( IAlarm ) )]
	public class AlarmData : BusinessObjectBase<AlarmData>, IAlarm {
		// member variables:
		private string m_OwnerName;
		private Guid m_ownerID;
		private AlarmCreator m_alarmCreator;
		private string m_GeneratedBy;
		private AlarmKey m_Key;
		private int m_GALDALORAlarmNo;
		private string m_MakersDisplayNo;
		private AlarmPriority m_OriginalPriority;
		private AlarmPriority m_TempPriority;
		private AlarmActionCategory m_ActionCategory;
		private string m_AlarmText;				// the text of the ararm defined by its type.
		private TimeSpan m_Delay_Appear;		// Time before being redered after appearance
		private TimeSpan m_Delay_Disappear;	// Time before rendering non-existance when disapperaring
		private DoubleTime m_AlarmTime;				// datetime when alarm happened
		private DoubleTime m_AckTime;					// datetime when alarm was acknowledged
		private DoubleTime m_NormalTime;				// datetime when alarm was cleared
		private String m_AckName;				// name of person who ack'ed alarm
		private Boolean m_IsAcked;				// has the alarm been acknowledged
		private Boolean m_InAlarm;				// is the alarm active
		private int m_AlarmCategory;
		/// <summary>
		/// The value of this Time span determines the lenght of time the alarm will never expire
		/// </summary>
		private static TimeSpan m_NeverExpires = new TimeSpan( 407, 22, 11, 31, 11 );
		/// <summary>
		/// Alarm.TimerStart compares a requested delay with this value, and on an exact match
		/// raises and acknowledges the alarm at once instead of starting the delay timer.
		/// </summary>
		public static TimeSpan NeverExpires { get { return m_NeverExpires; } }
		
		#region "Constructor:"
		/// <summary>
		/// Both constructors go through BusinessObjectBase(string), which throws unless the runtime
		/// type carries PrimaryClientInterfaceAttribute. The parameterless one gives an empty name.
		/// </summary>
		protected AlarmData()
			: base( "" ) {
		}
		protected AlarmData( string name )
			: base( name ) {
		}
		#endregion
		#region "Properties:"
		public virtual string OwnerName {
			get { return m_OwnerName; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_OwnerName = value; }
		}
		public virtual Guid OwnerID {
			get { return m_ownerID; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_ownerID = value; }
		}
		public virtual AlarmCreator AlarmCreator {
			get { return m_alarmCreator; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_alarmCreator = value; }
		}
		public virtual string GeneratedBy {
			get { return m_GeneratedBy; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_GeneratedBy = value; }
		}
		public virtual AlarmKey Key {
			get { return m_Key; }
			set { m_Key = value; }
		}
		/// <summary>
		/// Raises "Priority" rather than its own name because Priority is derived from this value.
		/// </summary>
		public virtual AlarmPriority OriginalPriority {
			get { return m_OriginalPriority; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set {
				m_OriginalPriority = value;
				OnPropertyChanged( "Priority" );
			}
		}
		/// <summary>
		/// Null means there is no override. Alarm.Configure stores a new AlarmPriority copied from
		/// a non-null argument, and null otherwise.
		/// </summary>
		public virtual AlarmPriority TempPriority {
			get { return m_TempPriority; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set {
				m_TempPriority = value;
				OnPropertyChanged( "Priority" );
			}
		}
		public virtual string AlarmText {
			get { return m_AlarmText; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_AlarmText = value; }
		}
		public virtual int GALDALORAlarmNo {
			get { return m_GALDALORAlarmNo; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_GALDALORAlarmNo = value; }
		}
		public virtual string MakersDisplayNo
		{
			get { return m_MakersDisplayNo; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_MakersDisplayNo = value; }
		}
		/// <summary>
		/// Alarm.Configure nulls this, AckTime and NormalTime. Each is later stamped with
		/// DoubleTime.Now on release, acknowledgement or return to normal.
		/// </summary>
		public virtual DoubleTime AlarmTime {
			get { return m_AlarmTime; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_AlarmTime = value; }
		}
		public virtual DoubleTime AckTime {
			get { return m_AckTime; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_AckTime = value; }
		}
		public virtual DoubleTime NormalTime {
			get { return m_NormalTime; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_NormalTime = value; }
		}
		public virtual String AckName {
			get { return m_AckName; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_AckName = value; }
		}
		public virtual Boolean IsAcked {
			get { return m_IsAcked; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_IsAcked = value; }
		}
		/// <summary>
		/// Alarm overrides this and IsAcked so that a real change also updates the owner's alarm
		/// counters; the base setter only stores the value.
		/// </summary>
		public virtual Boolean InAlarm {
			get { return m_InAlarm; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_InAlarm = value; }
		}
		/// <summary>
		/// Alarm.Configure stores one tick in place of a zero delay, for both this and
		/// DelayDisappear.
		/// </summary>
		public virtual TimeSpan DelayAppear {
			get { return m_Delay_Appear; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_Delay_Appear = value; }
		}
		public virtual TimeSpan DelayDisappear {
			get { return m_Delay_Disappear; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_Delay_Disappear = value; }
		}
		/// <summary>
		/// Alarm.CalcCategory stores 1 when the owner is not an IReeferContainer, 2 for an ordinary
		/// one and 3 for a special one. Alarm's Priority override returns TopPriority for 3.
		/// </summary>
		public virtual int AlarmCategory {
			get { return m_AlarmCategory; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_AlarmCategory = value; }
		}

		#endregion
		#region "Methods:"
		/// <summary>
		/// Example: with TempPriority null this returns OriginalPriority; once TempPriority is set,
		/// that value is returned until it is set back to null.
		/// </summary>
		public virtual AlarmPriority Priority {
			get {
				if ( TempPriority != null )
					return TempPriority;
				else
					return OriginalPriority;
			}
		}
		public virtual AlarmActionCategory ActionCategory {
			get { return m_ActionCategory; }
			[Propagate( InterfaceType = typeof( AlarmData ) )]
			set { m_ActionCategory = value; }
		}
		#endregion
	}
}
