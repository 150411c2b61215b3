namespace Valreren.Business.Alarms {
	using System;
	using System.Timers;
	using JALBERIO.ValreRen.Options;

	using Valreren.Framework.Business.Interfaces;


	/// <summary>
	/// The Alarm finally is the Alarm
	/// </summary>
	[Serializable]
	[PrimaryClientInterface( typeof( IAlarm ) )]
	public class Alarm : AlarmData, IAlarmBusiness {

		// member variables:
		[NonSerialized]
		private Timer m_DelayTimer;				// used for delay on/off audio alarm.
		/// <summary>
		/// Raw state from SetAlarmCondition/ClearAlarmCondition; m_FilteredAlarmCondition follows
		/// it only after the matching delay.
		/// </summary>
		private bool m_AlarmCondition;			// true = alarm is set; false = clear...
		private bool m_FilteredAlarmCondition;	// true = alarm has appeared, false = alarm has disaproped but is waiting delay...
		private bool m_AutoDelete;

		/// <summary>
		/// this is the parent
		/// </summary>
		[NonSerialized]
		private IAlarmable m_Owner;		// references owner ...

		// Event declaration.
		[NonSerialized]
		private EventHandler AlarmConditionSetEvent;
		[NonSerialized]
		private EventHandler AlarmConditionClearedEvent;
		[NonSerialized]
		private EventHandler AlarmReleasedEvent;
		[NonSerialized]
		private EventHandler AlarmAcknowledgedEvent;
		[NonSerialized]
		private EventHandler AlarmDeAcknowledgedEvent;
		[NonSerialized]
		private EventHandler AlarmGoneNormalEvent;
		[NonSerialized]
		private EventHandler AlarmWithdrawnEvent;
		[NonSerialized]
		private EventHandler AlarmCanceledEvent;
		[NonSerialized]
		private EventHandler AlarmCategoryChangedEvent;

		#region "Constructors"

		public Alarm()
			: base() {
		}

		public Alarm( string name )
			: base( name ) {
			m_AutoDelete = false;
		}

		/// <summary>
		/// Order matters: m_Owner must be set before CalcCategory, which reads it. Priorities are
		/// copied into new AlarmPriority instances, so later changes to the caller's objects do not
		/// reach this alarm.
		/// </summary>
		private void Configure( AlarmKey id, IAlarmable owner, string alarmText, AlarmPriority origPrio, AlarmPriority tempPrio, TimeSpan delay_On, TimeSpan delay_Off, bool autoDelete, AlarmCreator creator, string generatedBy, AlarmActionCategory actionCat, int GALDALORAlarmNo, string makersDisplayNo ) {
			m_AutoDelete = autoDelete;

			Key = id;

			OwnerName = owner.Name;
			OwnerID = owner.Id;
			AlarmCreator = creator;
			GeneratedBy = generatedBy;
			m_Owner = owner;
			AlarmText = alarmText;
			OriginalPriority = new AlarmPriority( origPrio.EnumValue );
			if ( tempPrio != null )
				TempPriority = new AlarmPriority( tempPrio.EnumValue );
			else
				TempPriority = null;
			CalcCategory();
			ActionCategory = actionCat;
			this.GALDALORAlarmNo = GALDALORAlarmNo;
			this.MakersDisplayNo = makersDisplayNo;

			// A zero delay becomes one tick, so the timer path is still taken with an interval of
			// about 0 ms.
			if ( delay_On.TotalMilliseconds == 0 )
				DelayAppear = new TimeSpan( 1 );
			else
				DelayAppear = delay_On;
			if ( delay_Off.TotalMilliseconds == 0 )
				DelayDisappear = new TimeSpan( 1 );
			else
				DelayDisappear = delay_Off;

			AlarmTime = null;
			AckTime = null;
			NormalTime = null;
			AckName = "";
			InAlarm = false;
			IsAcked = false;
			m_AlarmCondition = false;
			m_FilteredAlarmCondition = false;

			// One-shot timer, started only by TimerStart.
			m_DelayTimer = new Timer();
			m_DelayTimer.Enabled = false;
			m_DelayTimer.AutoReset = false;
		}

		public void Configure( AlarmParams alarmParams, IAlarmable owner, TimeSpan delay_On, TimeSpan delay_Off, bool autoDelete, AlarmCreator creator, string generatedBy ) {
			Configure( 
				alarmParams.ID, 
				owner, 
				alarmParams.AlarmText, 
				alarmParams.OriginalPriority, 
				alarmParams.TemporaryPriority, 
				delay_On, 
				delay_Off, 
				autoDelete, 
				creator, 
				generatedBy, 
				alarmParams.ActionCategory,
				alarmParams.GALDALORAlarmNo,
				alarmParams.MakersDisplayNo );
		}

        /// <summary>
        /// normal constructor
        /// </summary>
        /// <param name="owner">The owner (ContainerObject) of this alarm</param>
        /// <param name="alarmText">Alarm Text</param>
        /// <param name="origPrio">Original Priority</param>
        /// <param name="tempPrio">Temporary Priority</param>
        /// <param name="delay_On">Time spen on </param>
        /// <param name="delay_Off">Time spent off</param>
        /// <param name="creator">Creator of this alarm</param>
        /// <param name="generatedBy">Who ordered it?</param>
		public Alarm( AlarmKey id, IAlarmable owner, string alarmText, AlarmPriority origPrio, AlarmPriority tempPrio, TimeSpan delay_On, TimeSpan delay_Off, AlarmCreator creator, string generatedBy, AlarmActionCategory actionCat, int galdalorAlarmNo, string makersDisplayNo )
            : this( alarmText ) {
			Configure( id, owner, alarmText, origPrio, tempPrio, delay_On, delay_Off, false, creator, generatedBy, actionCat, galdalorAlarmNo, makersDisplayNo );
		}

        /// <summary>
        /// Constructs an Alarm from an alarmparams object
        /// </summary>
        /// <param name="alarmParams">alarmparams object</param>
        /// <param name="owner">Owner of this alarm</param>
        /// <param name="delay_On">Time spent on </param>
        /// <param name="delay_Off">Time spent off</param>
        /// <param name="creator">Who Created me?</param>
        /// <param name="generatedBy">Who ordered me?</param>
		public Alarm( AlarmParams alarmParams, IAlarmable owner, TimeSpan delay_On, TimeSpan delay_Off, AlarmCreator creator, string generatedBy )
            : this( alarmParams.AlarmText ) {
			Configure( alarmParams, owner, delay_On, delay_Off, false, creator, generatedBy );
		}
		#endregion

		#region "Private Methods"
		/// <summary>
		/// Restarts any delay already running. Each start subscribes the Elapsed handler once, and
		/// Elapsed or TimerStop removes it again.
		/// </summary>
		private void TimerStart( TimeSpan delay ) {
			// Called when an alarm is responsible for the alarm state changing....
			if ( m_DelayTimer.Enabled ) // hmmm - if this is started while it's already running - stop it and start again...
				TimerStop();
			// wait the specified amout of time (or immeditately) for the delay to expire and trigger the alarm to on/off...
			if ( delay != NeverExpires ) {
				m_DelayTimer.Elapsed += new ElapsedEventHandler( m_DelayTimer_Elapsed );
				m_DelayTimer.Interval = delay.TotalMilliseconds;
				m_DelayTimer.Start();
			}
			else {
				// do the action NOW....
				InAlarm = true;
				m_FilteredAlarmCondition = true;
				AlarmTime = DoubleTime.Now;	// datetime when alarm happened
				IsAcked = true;				// has the alarm been acknowledged
				AckName = "System";			// name of person who ack'ed alarm
				AckTime = DoubleTime.Now;		// datetime when alarm was acknowledged
			}
		}

		private void TimerStop() {
			// Called when it's no longer relevant to wait for the timer - can happen when the alarm chages back while in the wait state.
			if ( m_DelayTimer.Enabled ) {
				m_DelayTimer.Stop();
				m_DelayTimer.Elapsed -= new ElapsedEventHandler( m_DelayTimer_Elapsed );
			}
		}
		#endregion

		#region "EventHandles"

		// This is run once the timer in the parent's delay for activation / deactivation is expired:
		void m_DelayTimer_Elapsed( object sender, System.Timers.ElapsedEventArgs e ) {
			// Unsubscribe first so the next TimerStart does not subscribe the handler twice.
			m_DelayTimer.Elapsed -= new ElapsedEventHandler( m_DelayTimer_Elapsed );
			if ( m_AlarmCondition ) {
				if ( !InAlarm ) {
					IsAcked = false;
					AckName = "";
					AckTime = null;
				}
				InAlarm = true;
				m_FilteredAlarmCondition = true;
				AlarmTime = DoubleTime.Now;	// datetime when alarm happened
				if ( AlarmReleasedEvent != null )
					AlarmReleasedEvent( this, new EventArgs() );
				// Under the SYSALIX option a released alarm is acknowledged straight away.
				if( OptionControl.IsSYSALIX )
					Acknowledge( new Person( "SYSALIX" ) );
			}
			else {
				m_FilteredAlarmCondition = false;
				NormalTime = DoubleTime.Now;				// datetime when alarm was cleared
				if ( AlarmGoneNormalEvent != null )
					AlarmGoneNormalEvent( this, new EventArgs() );
				// An alarm leaves the InAlarm state only once it is both cleared and acknowledged;
				// if it is still unacknowledged, Acknowledge withdraws it later.
				if ( this.InAlarm && this.IsAcked ) {
					InAlarm = false;
					if ( AlarmWithdrawnEvent != null )
						AlarmWithdrawnEvent( this, new EventArgs() );
				}
			}
		}
		#endregion

		#region "Properties"
		public bool AutoDelete {
			get { return m_AutoDelete; }
			set { m_AutoDelete = value; }
		}

		public IAlarmable Owner {
			get { return m_Owner; }
		}
		public override AlarmPriority Priority {
			get {
				// Category 3 (special reefer) always outranks the stored priorities.
				if ( AlarmCategory == 3 ) // special reefer -> TopPriority
					return AlarmPriority.TopPriority;
				else
					return base.Priority;
			}
		}
		public override Boolean InAlarm {
			get { return base.InAlarm; }
			set {
				// The owner is notified only on a real change. It receives the current acked
				// state, so IsAcked must not change between add and remove without the owner being
				// told.
				Boolean diff = !( value == base.InAlarm );
				base.InAlarm = value;
				if ( diff && m_Owner != null ) {
					if ( value ) {
						m_Owner.AlarmAdded( Id, base.IsAcked );
					}
					else {
						m_Owner.AlarmRemoved( Id, base.IsAcked );
					}
				}
			}
		}
		public override Boolean IsAcked {
			get { return base.IsAcked; }
			set {
				Boolean diff = !( value == base.IsAcked );
				base.IsAcked = value;
				// Only the false-to-true change is reported to the owner here; DeAcknowledge tells
				// the owner itself.
				if ( diff && value ) {
					if ( null != m_Owner ) {
						m_Owner.AlarmAcknowledged();
					}
				}
			}
		}
		#endregion

		#region "Methods"
		public void ShutDown() {
			m_DelayTimer.Stop();
		}

		/// <summary>
		/// Repeat calls are ignored. If the filtered state is still on, a pending disappear delay
		/// is cancelled.
		/// </summary>
		public void SetAlarmCondition() {
			if ( m_AlarmCondition == false ) {
				m_AlarmCondition = true;

				if ( m_FilteredAlarmCondition == false ) {
					TimerStart( DelayAppear );
				}
				else {
					TimerStop();
				}

				if ( AlarmConditionSetEvent != null )
					AlarmConditionSetEvent( this, new EventArgs() );
			}
		}

		/// <summary>
		/// If the alarm never appeared, the pending appear delay is cancelled and AlarmCanceled is
		/// raised.
		/// </summary>
		public void ClearAlarmCondition() {
			if ( m_AlarmCondition == true ) {
				m_AlarmCondition = false;

				if ( m_FilteredAlarmCondition ) {
					TimerStart( DelayDisappear );
				}
				else {
					TimerStop();	// stop delay pending 
					if ( AlarmCanceledEvent != null )
						AlarmCanceledEvent( this, new EventArgs() );
				}
				if ( AlarmConditionClearedEvent != null )
					AlarmConditionClearedEvent( this, new EventArgs() );
			}
		}

		public void ClearAlarmUnconditionally() {
			if ( AlarmWithdrawnEvent != null )
				AlarmWithdrawnEvent( this, new EventArgs() );
		}

		/// <summary>
		/// Reefer owners get category 2, or 3 when special; any other owner gets 1. Only the reefer
		/// branch notifies about a change.
		/// </summary>
		public void CalcCategory() {
			if ( m_Owner is IReeferContainer ) {
				int temp = AlarmCategory;
				if ( ( m_Owner as IReeferContainer ).IsSpecialReefer ) {
					AlarmCategory = 3;
				}
				else
					AlarmCategory = 2;

				if ( temp != AlarmCategory ) {
					OnPropertyChanged( "Priority" );
					if ( AlarmCategoryChangedEvent != null )
						AlarmCategoryChangedEvent( this, new EventArgs() );
				}
			} else
				AlarmCategory = 1;
		}

		/// <summary>
		/// IsAcked must be set while the alarm is still in alarm, so the owner's counters move
		/// correctly before InAlarm may drop. An already cleared alarm is withdrawn as soon as it
		/// is acknowledged.
		/// </summary>
		public bool Acknowledge( Person who ) {
			if ( InAlarm == true && IsAcked == false ) {
				IsAcked = true;		// has the alarm been acknowledged
				if ( who == null )
					AckName = "System";		// name of person who ack'ed alarm
				else
					AckName = who.Name;		// name of person who ack'ed alarm
				AckTime = DoubleTime.Now;		// datetime when alarm was acknowledged
				if ( AlarmAcknowledgedEvent != null )
					AlarmAcknowledgedEvent( this, new EventArgs() );
				if ( m_FilteredAlarmCondition == false ) {
					InAlarm = false;
					if ( AlarmWithdrawnEvent != null )
						AlarmWithdrawnEvent( this, new EventArgs() );
				}
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// The setter does not notify on true-to-false, so the owner is told explicitly here.
		/// </summary>
		public bool DeAcknowledge() {
			if ( InAlarm == true && IsAcked == true ) {
				IsAcked = false;                        // has the alarm been acknowledged
				if ( m_Owner != null )
					m_Owner.AlarmDeAcknowledged();
				AckName = string.Empty;						// name of person who ack'ed alarm
				AckTime = null;								// datetime when alarm was acknowledged
				if ( AlarmDeAcknowledgedEvent != null )
					AlarmDeAcknowledgedEvent( this, new EventArgs() );
				return true;
			}
			else
				return false;
		}

		public bool InAlarm_Filtered {
			get { return m_FilteredAlarmCondition; }
		}

		#endregion

		#region "Event Helpers handles:"
		public event EventHandler AlarmConditionSet {
			add { AlarmConditionSetEvent += value; }
			remove { AlarmConditionSetEvent -= value; }
		}
		public event EventHandler AlarmConditionCleared {
			add { AlarmConditionClearedEvent += value; }
			remove { AlarmConditionClearedEvent -= value; }
		}
		public event EventHandler AlarmReleased {
			add { AlarmReleasedEvent += value; }
			remove { AlarmReleasedEvent -= value; }
		}
		public event EventHandler AlarmAcknowledged {
			add { AlarmAcknowledgedEvent += value; }
			remove { AlarmAcknowledgedEvent -= value; }
		}
		public event EventHandler AlarmDeAcknowledged {
			add { AlarmDeAcknowledgedEvent += value; }
			remove { AlarmDeAcknowledgedEvent -= value; }
		}
		public event EventHandler AlarmGoneNormal {
			add { AlarmGoneNormalEvent += value; }
			remove { AlarmGoneNormalEvent -= value; }
		}
		public event EventHandler AlarmWithdrawn {
			add { AlarmWithdrawnEvent += value; }
			remove { AlarmWithdrawnEvent -= value; }
		}
		public event EventHandler AlarmCanceled {
			add { AlarmCanceledEvent += value; }
			remove { AlarmCanceledEvent -= value; }
		}
		public event EventHandler AlarmCategoryChanged {
			add { AlarmCategoryChangedEvent += value; }
			remove { AlarmCategoryChangedEvent -= value; }
		}
		#endregion

		#region "Overrides:"
		/// <summary>
		/// The timer is NonSerialized. After a load, a delay is restarted if the raw and filtered
		/// states disagree.
		/// </summary>
		public override void AfterLoad() {
			base.AfterLoad();
			if ( m_DelayTimer == null ) {
				m_DelayTimer = new Timer();
				m_DelayTimer.Enabled = false;
				m_DelayTimer.AutoReset = false;
				if ( m_AlarmCondition != m_FilteredAlarmCondition ) {
					if ( m_AlarmCondition )
						TimerStart( DelayAppear );
					else
						TimerStart( DelayDisappear );
				}
			}

		}
		#endregion
	}
}
