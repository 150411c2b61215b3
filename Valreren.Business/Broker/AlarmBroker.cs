using System;
using System.Collections.Generic;

using System.Globalization;
using System.Threading;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Utilities;
using Valreren.Remoting.Configuration;
using Valreren.Business.Alarms;
using Valreren.Utilities.Collections;
using Valreren.Translation;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Utilities;
using Valreren.Domain.TechnicalServices.ActionsGeneral;

namespace Valreren.Business.Broker
{
	[Serializable]
	public class AlarmBroker : BrokerBase<IAlarm>, IAlarmBroker, IAlarmBrokerBusiness
	{
		#region AlarmStatistics_constants
		/// <summary>
		/// This is shared by all instances and supplies the numeric names of new alarms.
		/// </summary>
		static private int IDCount = 0;

		#endregion

		#region private_attributes

		static private AlarmBroker instance = null;

		private AlarmDirectory m_OwnerDir;

		private Alarm m_AlarmBeingActionExecuted;
		private 	ActionTags m_ActionBeingExecutedEventType;

		private bool m_AnyUnackedSystemAlarms;
		private bool m_AnyUnackedNormalReeferAlarms;
		private bool m_AnyUnackedSpecialReeferAlarms;
		
		#endregion

		#region constructor_and_instance_props

		public AlarmBroker()
		{
			m_OwnerDir = new AlarmDirectory();

			// Setting the static instance here makes the Instance getter return this object
			// instead of asking the remoting configuration.
			instance = this;

            AlarmParamsFactory.LoadFromDisk();

            AlarmParamsFactory.DefaultPriorityChanged += new EventHandler<DefaultPriorityChangedEventArgs>(AlarmParamsFactory_DefaultPriorityChanged);
            AlarmParamsFactory.TemporaryPriorityChanged += new EventHandler<TemporaryPriorityChangedEventArgs>(AlarmParamsFactory_TemporaryPriorityChanged);
		}

        /// <summary>
        /// Only the alarm matching both owner and key takes the new temporary priority. A new
        /// AlarmPriority is assigned only when the value actually differs.
        /// </summary>
        void AlarmParamsFactory_TemporaryPriorityChanged(object sender, TemporaryPriorityChangedEventArgs e)
        {
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                foreach (Alarm a in brokerObjects_)
                {
                    if (e.Owner == a.Owner)
                    {
                        if(a.Key.Equals(e.ID))
                        {
                            if (a.TempPriority == null || a.TempPriority.EnumValue != e.NewTemporaryPriority)
                            {
                                a.TempPriority = new AlarmPriority(e.NewTemporaryPriority);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A default priority change applies to alarms with this key across all owners.
        /// </summary>
        void AlarmParamsFactory_DefaultPriorityChanged(object sender, DefaultPriorityChangedEventArgs e)
        {
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                foreach (Alarm a in brokerObjects_)
                {
                    if (a.Key.Equals(e.ID))
                    {
                        if (a.OriginalPriority.EnumValue != e.NewDefaultPriority)
                        {
                            a.OriginalPriority = new AlarmPriority(e.NewDefaultPriority);
                        }
                    }
                }
            }
        }

		#region IBroker_implementation

		#region GetBrokerName_override



		protected override string GetBrokerName()
		{
			return "AlarmBroker";
		}

		#endregion

		#region Instance

		private static AlarmBroker Instance
		{
			get
			{
				// The instance is fetched lazily from the remoting configuration when no instance
				// has been constructed in this process.
				if ( instance == null )
				{
					instance = (AlarmBroker)RemotingConfigBase.Instance.GetBroker<IAlarmBroker,IAlarm>();
				}

				return instance;
			}
	
		}

		#endregion

		#region ClientInstance

		public static IAlarmBroker ClientInstance
		{
			get{ return Instance; }
		}

		#endregion

		#region BusinessInstance

		public static IAlarmBrokerBusiness BusinessInstance
		{
			get{ return Instance;}
		}

		#endregion

		#endregion // IBroker_implementation

		#region IAlarmBroker_implementation

		#region ClearAllAlarms

		public void ClearAllAlarms()
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				brokerObjects_.Clear();
				m_OwnerDir.Clear();
			}
		}

		#endregion

		#endregion // IAlarmBroker_implementation

		#region IBrokerBase_implementation

		#region InitializeLifetimeService

		/// <summary>
		/// Overrides LifeetimeService to stop the Singleton from getting removed
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService()
		{
			// A null lease means the remoting lifetime service never expires this object.
			return null;
		}

		#endregion


		#endregion // IBrokerBase_implementation

		#region RegisterAlarm

		private void RegisterAlarm( Alarm newAlarm)
		{
			brokerObjects_.AddNewlyCreatedObject(newAlarm);
			m_OwnerDir.AddAlarm(newAlarm);
		}

		#endregion

		#region UnregisterAlarm

		private void UnregisterAlarm( Alarm oldAlarm)
		{
			// The alarm is removed from the owner directory before it is shut down and removed
			// from the broker list; the directory looks it up by OwnerID.
			m_OwnerDir.RemoveAlarm( oldAlarm);

			oldAlarm.ShutDown();
			brokerObjects_.Remove(oldAlarm);
		}

		#endregion

		#region InternalInitialize

		protected override void InternalInitialize()
		{
			foreach(IAlarmable i in brokerObjects_)
				i.ClearAlarms();
		}
		#endregion
		
		#region RemoveFromList

		private void RemoveFromList( object sender, EventArgs e)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				UnregisterAlarm(sender as Alarm);
			}
		}

		#endregion

		#region FireActionNewAlarm

		private void FireActionNewAlarm( object sender, EventArgs e)
		{
			bool lockTaken = false;
			try
			{
				// All action handlers serialise on the shared ActionLock, because they write the
				// instance fields that OnActionOperandNeeded reads.
				Monitor.Enter(SystemSettingsBroker.BusinessInstance.ActionLock, ref lockTaken);
             
				Alarm a = sender as Alarm;
			  // Unsubscribing here makes the new-alarm action fire only once per alarm.
			  a.AlarmReleased -= new EventHandler(FireActionNewAlarm);
			  m_AlarmBeingActionExecuted = a;
			  m_ActionBeingExecutedEventType = ActionTags.Alarm;

			  FireAction();	
		  }
			finally
			{
				if (lockTaken)   Monitor.Exit(SystemSettingsBroker.BusinessInstance.ActionLock);
			}
		}

		#endregion

		#region FireActionAlarmAcked

		private void FireActionAlarmAcked( object sender, EventArgs e)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SystemSettingsBroker.BusinessInstance.ActionLock, ref lockTaken);
							
				Alarm a = sender as Alarm;
			  a.AlarmAcknowledged -= new EventHandler(FireActionAlarmAcked);
			  // After an acknowledgement, the code listens for de-acknowledgement and withdrawal
			  // instead. A de-acknowledgement subscribes FireActionAlarmAcked again, so a later
			  // re-acknowledgement fires the action again.
			  a.AlarmDeAcknowledged += new EventHandler(FireActionAlarmDeAcked);
			  a.AlarmWithdrawn += new EventHandler(FireActionAlarmWithdrawn);
	  		m_AlarmBeingActionExecuted = a;
 		  	m_ActionBeingExecutedEventType = ActionTags.AlarmAckd;

			  FireAction();	
		  }
			finally
			{			
        if (lockTaken)   Monitor.Exit(SystemSettingsBroker.BusinessInstance.ActionLock);
      }
        
		}

		#endregion

		#region FireActionAlarmDeAcked

		private void FireActionAlarmDeAcked(object sender, EventArgs e)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SystemSettingsBroker.BusinessInstance.ActionLock, ref lockTaken);
			  
			  Alarm a = sender as Alarm;

			  // This re-arms the acknowledge action and stops listening for de-acknowledgement,
			  // reversing the swap made in FireActionAlarmAcked. No action is fired here.
			  a.AlarmAcknowledged += new EventHandler(FireActionAlarmAcked);
			  a.AlarmDeAcknowledged -= new EventHandler(FireActionAlarmDeAcked);
      }
			finally
			{			
				if (lockTaken)   Monitor.Exit(SystemSettingsBroker.BusinessInstance.ActionLock);
			}
		}

		#endregion

		#region FireActionAlarmWithdrawn

		private void FireActionAlarmWithdrawn( object sender, EventArgs e)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SystemSettingsBroker.BusinessInstance.ActionLock, ref lockTaken);
							
				Alarm a = sender as Alarm;
			  // Withdrawal ends the acknowledge cycle: both follow-up handlers are dropped and no
			  // action is fired.
			  a.AlarmDeAcknowledged -= new EventHandler(FireActionAlarmDeAcked);
			  a.AlarmWithdrawn -= new EventHandler(FireActionAlarmWithdrawn);
		  }
			finally
			{			
				if (lockTaken)   Monitor.Exit(SystemSettingsBroker.BusinessInstance.ActionLock);
      }
        
		}

		#endregion

		#region FireActionAlarmCategoryChanged

		private void FireActionAlarmCategoryChanged( object sender, EventArgs e)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SystemSettingsBroker.BusinessInstance.ActionLock, ref lockTaken);
							
				Alarm a = sender as Alarm;
			  m_AlarmBeingActionExecuted = a;
			  m_ActionBeingExecutedEventType = ActionTags.AlarmCatChanged;

			  FireAction();	
			}
			finally
			{			
				if (lockTaken)   Monitor.Exit(SystemSettingsBroker.BusinessInstance.ActionLock);
			}
        
		}

		#endregion

		#region FireAction

		private void FireAction()
		{	
			string testMe = string.Empty;

			int NoOfAlarms, NoOfUnAcked, NoOfSystemAlarms, NoOfUnAckedSystem, NoOfStdReeferAlarms, NoOfUnAckedStdReefer, NoOfSpecialAlarms, NoOfUnAckedSpecial;

			// Fetch alarm statistics (and get all data so can determine any alarms on non-refr equip)
			m_OwnerDir.GetAlarmStatistics(out NoOfAlarms, out NoOfUnAcked, out NoOfSystemAlarms, out NoOfUnAckedSystem,
				out NoOfStdReeferAlarms, out NoOfUnAckedStdReefer,
				out NoOfSpecialAlarms, out NoOfUnAckedSpecial, false, ref testMe);

			// These flags are snapshotted before evaluation so that the Any* operands reflect the
			// state at the time of this action.
			m_AnyUnackedSystemAlarms = NoOfUnAckedSystem != 0;
			m_AnyUnackedNormalReeferAlarms = NoOfUnAckedStdReefer != 0;
			m_AnyUnackedSpecialReeferAlarms = NoOfUnAckedSpecial != 0;

			// The operand handler is attached only while the actions are evaluated, so operand
			// requests are answered only with the alarm and statistics set just before under
			// ActionLock.
			SystemSettingsBroker.BusinessInstance.ActionOperandNeeded+=new EventHandler<SetActionOperandEventArgs>(OnActionOperandNeeded);
			SystemSettingsBroker.BusinessInstance.EvaluateAndExecuteActions();
			SystemSettingsBroker.BusinessInstance.ActionOperandNeeded-=new EventHandler<SetActionOperandEventArgs>(OnActionOperandNeeded);

		}

		#endregion

		#region OnActionOperandNeeded

		/// <summary>
		/// Supplies operand values for action evaluation from the alarm currently being executed.
		/// For an unknown operand name, e.Value is left untouched.
		/// </summary>
		private void OnActionOperandNeeded( object sender, SetActionOperandEventArgs e)
		{
			if(e.m_OperandName.Equals(ActionTags.Alarm.ToString()))
				e.Value = m_ActionBeingExecutedEventType == ActionTags.Alarm;
			else if(e.m_OperandName.Equals(ActionTags.AlarmAckd.ToString()))
				e.Value = m_ActionBeingExecutedEventType == ActionTags.AlarmAckd;
			else if(e.m_OperandName.Equals(ActionTags.AlarmCatChanged.ToString()))
				e.Value = m_ActionBeingExecutedEventType == ActionTags.AlarmCatChanged;
			else if (e.m_OperandName.Equals(ActionTags.AlarmPriority.ToString()))
				e.Value = m_AlarmBeingActionExecuted.ActionCategory.Value;
			else if (e.m_OperandName.Equals(ActionTags.AlarmText.ToString()))
				e.Value = m_AlarmBeingActionExecuted.AlarmText;
			else if(e.m_OperandName.Equals(ActionTags.AlarmGroup.ToString()))
				e.Value = m_AlarmBeingActionExecuted.Key.Group.Value;
			else if(e.m_OperandName.Equals(ActionTags.AnySystemAlarms.ToString()))
				e.Value = m_AnyUnackedSystemAlarms;
			else if(e.m_OperandName.Equals(ActionTags.AnyNormalReeferAlarms.ToString()))
				e.Value = m_AnyUnackedNormalReeferAlarms;
			else if(e.m_OperandName.Equals(ActionTags.AnySpecialReeferAlarms.ToString()))
				e.Value = m_AnyUnackedSpecialReeferAlarms;
			else
			{
				// The container-only operands below are answered only when the owner is an
				// IReeferContainer; otherwise e.Value stays unset.
				IReeferContainer reefCont = m_AlarmBeingActionExecuted.Owner as IReeferContainer;

				// The owner name falls back in this order: container ID, Danbuss node name,
				// FMM_RML node name, then the generic owner name.
				if (e.m_OperandName.Equals(ActionTags.AlarmOwner.ToString()))
				{
					if (reefCont != null)
						e.Value = reefCont.ContainerID;
					else
					{
						IDanbussNode node = m_AlarmBeingActionExecuted.Owner as IDanbussNode;
						if (node != null)
							e.Value = node.Name;
						else
						{
							IFMM_RMLNode fmmrmlnode = m_AlarmBeingActionExecuted.Owner as IFMM_RMLNode;
							if (fmmrmlnode != null)
								e.Value = fmmrmlnode.Name;
							else
								e.Value = m_AlarmBeingActionExecuted.Owner.Name;
						}
					}
				}
				else if (e.m_OperandName.Equals(ActionTags.AlarmSource.ToString()))
					e.Value = m_AlarmBeingActionExecuted.GeneratedBy;
				else if (e.m_OperandName.Equals(ActionTags.EventType.ToString()))
					e.Value = "Alarm";
				else if (e.m_OperandName.Equals(ActionTags.ContainerId.ToString()) && reefCont != null)
					e.Value = reefCont.ContainerID;
				else if (e.m_OperandName.Equals(ActionTags.NoOfAlarms.ToString()) && reefCont != null)
					e.Value = ((IAlarmable)reefCont).Alarms.Count;
				else if (e.m_OperandName.Equals(ActionTags.IsSpecialReefer.ToString()) && reefCont != null)
					e.Value = reefCont.IsSpecialReefer;
				else
				{
					// The RcmData operand names use dots where the enum name has underscores. The
					// remainder after the prefix must be a ContainerDataPoint name.
					string rcmDataPrefix = ActionTags.RcmData.ToString().Replace('_','.');
					if (e.m_OperandName.StartsWith(rcmDataPrefix) && reefCont != null)
					{
						string cdpName = e.m_OperandName.Substring(rcmDataPrefix.Length);
						try
						{
							// If Enum.Parse throws on an unknown name, the catch below swallows it
							// and e.Value stays unset.
							ContainerDataPoint cdp = (ContainerDataPoint)Enum.Parse(typeof(ContainerDataPoint),cdpName);
							IDataPoint dp = reefCont.GetDataPoint(cdp);
							if (dp != null)
							{
								CultureInfo orig = Thread.CurrentThread.CurrentCulture;
								// The en-US culture gives the data point value a
								// culture-independent number format for the action.
								Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
								e.Value = dp.ValueString;
								Thread.CurrentThread.CurrentCulture = orig;
							}
							else
								e.Value = "--";
							return;
						}
						catch
						{
							//ignore
						}
					}
				}
			}
		}

		#endregion



		#region FireEcEvent

		#region FireEcEventNewAlarm

		private void FireEcEventNewAlarm( object sender, EventArgs e)
		{
			// NewAlarm is raised before the event is logged, and the handler unsubscribes so it
			// runs once per alarm.
			OnNewAlarm(sender as Alarm);
			Alarm a = sender as Alarm;
			a.AlarmReleased -= new EventHandler(FireEcEventNewAlarm);
			FireEcEvent(sender, RcGeneralEvent.RcEventTypes.Alarm, "");	
		}

		#endregion

		#region FireEcEventAlarmGoneNormal

		private void FireEcEventAlarmGoneNormal( object sender, EventArgs e)
		{
			Alarm a = sender as Alarm;
			a.AlarmGoneNormal -= new EventHandler(FireEcEventAlarmGoneNormal);
			FireEcEvent(sender, RcGeneralEvent.RcEventTypes.AlarmGone, "");	
		}

		#endregion

		#region FireEcEvent

		private void FireEcEvent(object sender , RcGeneralEvent.RcEventTypes Etype, string userName)
		{
			Alarm a = sender as Alarm ;

			// The UI culture is switched to en-US so the alarm text written to the event log is
			// the English text.
			CultureInfo origCulture = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

			string msg = a.AlarmText;

			Thread.CurrentThread.CurrentUICulture = origCulture;

			RcGeneralEvent.RcEventScopes Escope = RcGeneralEvent.RcEventScopes.System;
			String Ecntr = "";
			
			
			// Only container owners get Container scope and a location; every other owner is
			// logged with System scope.
			if(a.Owner is IReeferContainer)
		  {
				Escope = RcGeneralEvent.RcEventScopes.Container;
				Ecntr = RcEventLogBroker.GetInstance().GetLocationForEvent(a.Owner as IReeferContainer);

			}

			RcGeneralEvent.RcEventTriggers ETrigger = RcGeneralEvent.RcEventTriggers.NotSpecified;
			String userID = userName;

		  // An empty user name means the event is system-generated, so the trigger is derived from
		  // the alarm creator. Client leaves the trigger NotSpecified. When a user is named, the
		  // trigger is always Server.
		  if (userName == "")
			{
				userID = a.GeneratedBy;
				switch (a.AlarmCreator)
				{
					case AlarmCreator.Controller:
					case AlarmCreator.RMM:
						ETrigger = RcGeneralEvent.RcEventTriggers.Controller;
						break;
					case AlarmCreator.Client:
						break;
					case AlarmCreator.Server:
						ETrigger = RcGeneralEvent.RcEventTriggers.Server;
						break;
					case AlarmCreator.RdtDriver:
						ETrigger = RcGeneralEvent.RcEventTriggers.RdtDriver;
						break;
				}
			}
			else
				ETrigger = RcGeneralEvent.RcEventTriggers.Server;

			RcGeneralEvent ec = new RcGeneralEvent(Etype, msg, "" , "", "", Escope, a.Owner.Id, a.Owner.Name, Ecntr, ETrigger, userID);

			RcEventLogBroker.GetInstance().RcSubmitEvent(ec);
		}

		#endregion

		#endregion

		#endregion

		#region OnNewAlarm

		/// <summary>
		/// The NeWAlarm event is fired here
		/// </summary>
		/// <param name="newAlarm"></param>
		private void OnNewAlarm( Alarm newAlarm)
		{
			if (NewAlarm != null)
			{
				NewAlarm(this, new NewAlarmEventArgs(newAlarm));
			}
		}

		#endregion 
		
		#region IAlarmBroker_implementation

		#region AcknowledgeAlarm

		/// <summary>
		/// Handles the alarm acknowledgement. 
		/// </summary>
		/// <param name="id"></param>

		public void AcknowledgeAlarm(Guid id)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				// The acknowledgement is recorded with a fixed person name.
				AcknowledgeAlarm(id, new Person("XXX"));
			}
		}

		#endregion

		#region AcknowledgeAlarm

		/// <summary>
		/// Handles the alarm acknowledgement
		/// </summary>
		/// <param name="id"></param>
		/// <param name="user"></param>
		public void AcknowledgeAlarm(Guid id, Person user)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				Alarm alarm = brokerObjects_.GetExisting<Alarm>(id);

				// An unknown id throws. In AcknowledgeAlarms, alarms acknowledged before the
				// failing id stay acknowledged.
				if ( alarm == null ) throw new ArgumentException("Could not find alarm by Guid!");

				// An event is logged only when Acknowledge reports a change.
				if(alarm.Acknowledge(user))
					FireEcEvent(alarm, RcGeneralEvent.RcEventTypes.Acknowledge, user == null ? "" : user.Name);
			}
		}



		#endregion

		#region AcknowledgeAlarms

		/// <summary>
		/// Accepts a list of guids to alarms to be acknowledged and acknowledges those
		/// </summary>
		/// <param name="ids"></param>
		/// <param name="user"></param>
		public void AcknowledgeAlarms(List<Guid> ids, Person user)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				foreach ( Guid id in ids )
				{
					AcknowledgeAlarm(id, user);
				}
			}
		}
		#endregion

		#region DeacknowledgeAlarm

		/// <summary>
		/// Handles the alarm deacknowledgement
		/// </summary>
		/// <param name="alarmId"></param>
		/// <param name="user"></param>
		public void DeacknowledgeAlarm( Guid alarmId, Person user)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				Alarm alarm = brokerObjects_.GetExisting<Alarm>(alarmId);

				if ( alarm == null ) throw new ArgumentException("Could not find alarm by Guid!");

				if(alarm.DeAcknowledge())
					FireEcEvent(alarm, RcGeneralEvent.RcEventTypes.DeAcknowledge, user.Name);
			}
		}

		#endregion

		#region GetCopyOfAllAlarmTemplates

		/// <summary>
		/// Returns all the AlarmTemplates in a structure where the User can edit them
		/// from the client.
		/// </summary>
		/// <returns></returns>
		public AlarmTemplateDictionary GetCopyOfAllAlarmTemplates()
		{
      return AlarmParamsFactory.GetCopyOfAllAlarmTemplates();
		}

		#endregion

		#region UpdateAllAlarmTemplates

		/// <summary>
		/// Called when a User has edited the Alarms
		/// </summary>
		/// <param name="editedTemplates"></param>
		public void UpdateAllAlarmTemplates(AlarmTemplateDictionary editedTemplates)
		{
            AlarmParamsFactory.UpdateAllAlarmTemplates(editedTemplates);
		}

		#endregion

		#region ChangeDefaultPriority

		/// <summary>
		/// To change a Default Priority - the change is also updated in the AlarmTemplate repository
		/// </summary>
		/// <param name="whichAlarm"></param>
		/// <param name="newPriority"></param>
		public void ChangeDefaultPriority(AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
		{
            AlarmParamsFactory.ChangeDefaultPriority(whichAlarm, newPriority, true);
		}

		#endregion

		#region SetTemporaryPriority

		/// <summary>
		/// To set a temporary priority of an Alarm
		/// </summary>
		/// <param name="ownerGuid"></param>
		/// <param name="whichAlarm"></param>
		/// <param name="newPriority"></param>
		public void SetTemporaryPriority(Guid ownerGuid, AlarmKey whichAlarm, AlarmPriorityEnum newPriority)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				IAlarmable alarmOwner = null;
				foreach (Alarm alarm in brokerObjects_)
				{
					if( alarm.OwnerID == ownerGuid ) 
						if( alarm.Key.Equals( whichAlarm ) )
							alarmOwner = alarm.Owner;
				}
				// Nothing is changed or stored when no live alarm with this key exists for the
				// owner.
				if( alarmOwner != null )
				{
                    AlarmParamsFactory.SetTemporaryPriority(alarmOwner, whichAlarm, newPriority);
					// Persist the change to disk
					AlarmParamsFactory.StoreOnDisk();
				}
			}
		}

		#endregion

		/// <summary>
		/// To clear the temporary priority of an Alarm, reverting to default 
		/// </summary>
		/// <param name="ownerGuid"></param>
		/// <param name="whichAlarm"></param>
        public void ClearTemporaryPriority(Guid ownerGuid, AlarmKey whichAlarm)
        {
            AlarmParamsFactory.ClearTemporaryPriority(ownerGuid, whichAlarm);
        }

		#region GetCopyOfAllTemporaryPriorities

		/// <summary>
		/// To fetch the temporary priorities of all the Alarmable objects in the system (Containers etc.)
		/// </summary>
		/// <returns></returns>
		public AlarmOwnerDictionary GetCopyOfAllTemporaryPriorities()
		{
            return AlarmParamsFactory.GetCopyOfAllTemporaryPriorities();
		}

		#endregion

		#region RevertToDefaultPriorities

		/// <summary>
		/// To clear all temporary priorities, reverting the Alarmable objects to default priorities as specified in the Alarm templates
		/// </summary>
		public void RevertToDefaultPriorities()
		{
            AlarmParamsFactory.LoadDefaultsFromDisk();
		}

		#endregion

		#region SetAlarmCondition

		/// <summary>
		/// AlarmCondition is enterend - AcknowledgeAlarm can clear alarm condition
		/// </summary>
		/// <param name="id"> Guid for Alarm</param>
		public void SetAlarmCondition(Guid id)
		{
			Alarm alarm = brokerObjects_.GetExisting<Alarm>(id);
			alarm.SetAlarmCondition();
		}

		#endregion

		#region ClearAlarmCondition

		/// <summary>
		/// AlarmCondition disappears - will be withdrawn immediately if not configured with delay, otherwise a timer will start counting
		/// </summary>
		/// <param name="id"></param>
		public void ClearAlarmCondition(Guid id) 
		{
			Alarm alarm = brokerObjects_.GetExisting<Alarm>(id);
			alarm.ClearAlarmCondition();
		}

		#endregion

		#region DeleteAlarm

		/// <summary>
		/// Delete the Alarm from Alarm collection regardless of State
		/// </summary>
		/// <param name="id"></param>
		public void DeleteAlarm(Guid id)
		{
			using(SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				Alarm alarm = brokerObjects_.GetExisting<Alarm>(id);
				if (alarm != null)
					UnregisterAlarm(alarm);
				else
					brokerObjects_.Remove(id);
			}
		}

		#endregion

		#region CreateNewAlarm

		/// <summary>
		/// Create a new demo alarm according to the following parameters
		/// </summary>
		public void CreateNewAlarm()
		{
			AlarmKey Alarmkey = new AlarmKey(AlarmGroupEnum.Undefined, 1);
			AlarmParams testparms = new AlarmParams(Alarmkey, new AlarmPriority(AlarmPriorityEnum.StopPriority), null, "DISCONNECTED", new AlarmActionCategory(AlarmActionCategory.DefaultActionCategory), 0, "");

			CreateDelayedAlarm(testparms, new Interfaces.AlarmOwner("MCHU1111111"), 10, 1,
				false, true, true, AlarmCreator.Client, AlarmCreator.Client.ToString());
		}
		#endregion

		#region Persist

		public void Persist()
		{
			PersistToFile();
		}

		#endregion

		#region CreateAlarm

		/// <summary>
		/// Creates a new Alarm without Delaying and AlarmCondition
		/// It Configures the Alarm and the Highest Prioritised, AlarmActionCategory is Calculated
		/// </summary>
		/// <param name="alarmParams">alarmparameters to create the alarm on</param>
		/// <param name="owner">The owner of the alarm</param>
		/// <param name="ownerUnique">if true then the alarm will only be able to activate once</param>
		/// <param name="autoDelete"></param>
		/// <param name="InAlarm"></param>
		/// <param name="creator"></param>
		/// <param name="generatedBy"></param>
		/// <returns>the alarm object</returns>
		public IAlarmBusiness CreateAlarm( AlarmParams alarmParams, IAlarmable owner, bool ownerUnique,
			bool autoDelete, bool InAlarm, AlarmCreator creator, string generatedBy)
		{
			Alarm newAlarm = null;

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				bool isNewOverride = false;

				// With ownerUnique set, an existing alarm with the same key for this owner is
				// reused and refreshed instead of a second one being created.
				if (ownerUnique)
				{
					newAlarm = m_OwnerDir.GetSpecificAlarmForOwner(owner.Id, alarmParams.ID);
				}

				if (newAlarm == null)
				{
					// The alarm name comes from the incremented static counter, which AfterLoad
					// restores so that new names do not reuse loaded ones.
					newAlarm = brokerObjects_.GetNewOrExistingOutsideList<Alarm>(Guid.Empty, out isNewOverride, (++IDCount).ToString());

					newAlarm.Configure(alarmParams, owner, new TimeSpan(0), new TimeSpan(0),
						autoDelete, creator, generatedBy);

					if (isNewOverride)
					{
						RegisterAlarm(newAlarm);
					}
				}
				else
				{
					// On reuse, text, creator and priorities are overwritten from the new params.
					// A null temporary priority clears the existing one.
					newAlarm.AlarmText = alarmParams.AlarmText;
					newAlarm.AlarmCreator = creator;
					newAlarm.GeneratedBy = generatedBy;
					newAlarm.OriginalPriority = new AlarmPriority(alarmParams.OriginalPriority.EnumValue);
					if(alarmParams.TemporaryPriority != null)
						newAlarm.TempPriority = new AlarmPriority(alarmParams.TemporaryPriority.EnumValue);
					else
						newAlarm.TempPriority = null;
				}

				// Handlers are attached only to newly created alarms so that reuse does not
				// subscribe them twice.
				if (isNewOverride)
				{
					if (newAlarm.AutoDelete)
					{
						newAlarm.AlarmWithdrawn += new EventHandler(RemoveFromList);
						newAlarm.AlarmCanceled += new EventHandler(RemoveFromList);
					}

					newAlarm.AlarmReleased += new EventHandler(FireEcEventNewAlarm);
					newAlarm.AlarmGoneNormal += new EventHandler(FireEcEventAlarmGoneNormal);
					newAlarm.AlarmReleased += new EventHandler(FireActionNewAlarm);
					newAlarm.AlarmAcknowledged += new EventHandler(FireActionAlarmAcked);
					newAlarm.AlarmCategoryChanged+=new EventHandler(FireActionAlarmCategoryChanged);
				}
				else
				{
					// On reuse, the auto-delete subscriptions are switched to match the new
					// autoDelete argument, keeping AutoDelete and the handlers in step.
					if (autoDelete)
					{
						if (!newAlarm.AutoDelete)
						{
							newAlarm.AutoDelete = true;
							newAlarm.AlarmWithdrawn += new EventHandler(RemoveFromList);
							newAlarm.AlarmCanceled += new EventHandler(RemoveFromList);
						}
					}
					else
					{
						if (newAlarm.AutoDelete)
						{
							newAlarm.AlarmWithdrawn -= new EventHandler(RemoveFromList);
							newAlarm.AlarmCanceled -= new EventHandler(RemoveFromList);
							newAlarm.AutoDelete = false;
						}
					}
				}

				// The condition is set last, after handlers are attached, so release events from
				// it reach this broker.
				if (InAlarm) newAlarm.SetAlarmCondition();
			}

			return newAlarm;
		}

		#endregion

		#region CreateDelayedAlarm

		/// <summary>
		/// Creates a Delayed Alarm and checks if it has been delayed and had an AlarmCondition
		/// If so the Alarm is set to alarmcondition and the timer is fired.
		/// </summary>
		/// <param name="alarmParams"></param>
		/// <param name="owner"></param>
		/// <param name="delayAppear"></param>
		/// <param name="delayDisappear"></param>
		/// <param name="ownerUnique"></param>
		/// <param name="autoDelete"></param>
		/// <param name="InAlarm"></param>
		/// <param name="creator"></param>
		/// <param name="generatedBy"></param>
		public void CreateDelayedAlarm(AlarmParams alarmParams, IAlarmable owner, int delayAppear, int delayDisappear, bool ownerUnique,
			bool autoDelete, bool InAlarm,
			AlarmCreator creator, string generatedBy)
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				Alarm newAlarm = null;
				bool isNewOverride = false;

				if (ownerUnique)
				{
					newAlarm = m_OwnerDir.GetSpecificAlarmForOwner(owner.Id, alarmParams.ID);
				}

				if (newAlarm == null)
				{
					newAlarm = brokerObjects_.GetNewOrExistingOutsideList<Alarm>(Guid.Empty, out isNewOverride, (++IDCount).ToString());

					// A negative appear delay configures the alarm with AlarmData.NeverExpires as
					// its appear delay. Delays are given in seconds.
					if (delayAppear < 0)
						newAlarm.Configure(alarmParams, owner, AlarmData.NeverExpires, new TimeSpan(0, 0, delayDisappear),
							autoDelete, creator, generatedBy);
					else
						newAlarm.Configure(alarmParams, owner, new TimeSpan(0, 0, delayAppear), new TimeSpan(0, 0, delayDisappear),
							autoDelete, creator, generatedBy);

					if (isNewOverride) RegisterAlarm(newAlarm);
				}

				// When ownerUnique finds an existing alarm, it is not reconfigured and its
				// handlers are left as they were.
				if (isNewOverride)
				{
					if (autoDelete)
					{
						newAlarm.AlarmWithdrawn += new EventHandler(RemoveFromList);
						newAlarm.AlarmCanceled += new EventHandler(RemoveFromList);
					}

					newAlarm.AlarmReleased += new EventHandler(FireEcEventNewAlarm);
					newAlarm.AlarmGoneNormal += new EventHandler(FireEcEventAlarmGoneNormal);
					newAlarm.AlarmReleased += new EventHandler(FireActionNewAlarm);
					newAlarm.AlarmAcknowledged += new EventHandler(FireActionAlarmAcked);
					newAlarm.AlarmCategoryChanged += new EventHandler(FireActionAlarmCategoryChanged);
				}

				if (InAlarm) newAlarm.SetAlarmCondition();
			}
		}

		#endregion

		#region GetAllAlarmsForOwner

		/// <summary>
		/// Fetch all Alarms for a specific owner
		/// </summary>
		/// <param name="owner">IAlarmable object as owner to fetch the Alarms for</param>
		/// <returns></returns>
		public List<IAlarmBusiness> GetAllAlarmsForOwner(IAlarmable owner)
		{
			List<IAlarmBusiness> Result = new List<IAlarmBusiness>();

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				List<Alarm> alarmsForCurrentOwner = m_OwnerDir.GetAllAlarmsForOwner(owner.Id);

				foreach(Alarm a in alarmsForCurrentOwner) Result.Add(a);
			}

			return Result;
		}
		#endregion

		#region DeleteAllAlarmsForOwner

		/// <summary>
		/// Delete all alarms for a specific owner
		/// </summary>
		/// <param name="owner"></param>
		/// <returns>no of alarms deleted</returns>
		public int DeleteAllAlarmsForOwner(IAlarmable owner)
		{
			int Result;
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				List<Alarm> alarmsForCurrentOwner = m_OwnerDir.GetAllAlarmsForOwner(owner.Id);
				// The count is taken before clearing, so it is the number of alarms found, not a
				// confirmed number removed.
				Result =alarmsForCurrentOwner.Count;

				foreach(Alarm a in alarmsForCurrentOwner)
				{
					a.ClearAlarmUnconditionally();
				}
			}
			return Result;
		}

		#endregion

		#region DeleteSpecificAlarmForOwner

		/// <summary>
		/// Delete the alarm with a specific key for a specific owner
		/// </summary>
		/// <param name="key"></param>
		/// <param name="owner"></param>
		public void DeleteSpecificAlarmForOwner(AlarmKey key, IAlarmable owner)
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				List<Alarm> alarmsForCurrentOwner = m_OwnerDir.GetAllAlarmsForOwner(owner.Id);

				foreach(Alarm a in alarmsForCurrentOwner)
					if (a.Key.Equals(key))
					{
						a.ClearAlarmUnconditionally();
					}
			}
		}
		#endregion

		#region GetSpecificAlarmForOwner

		/// <summary>
		/// Fetch a specific alarm for a specific owner.
		/// returns null if the alarm does not exists
		/// </summary>
		/// <param name="id"></param>
		/// <param name="owner"></param>
		/// <returns></returns>
		public IAlarmBusiness GetSpecificAlarmForOwner(AlarmKey id, IAlarmable owner)
		{
			IAlarmBusiness Result = null;
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				Result = m_OwnerDir.GetSpecificAlarmForOwner(owner.Id, id);
			}
			return Result;
		}
		#endregion

		#region UpdateAlarm

		/// <summary>
		/// Activates alarms including Priority for owners identified by reefer container number.
		/// if no alarms are found, we create one of the proper type (specified by AlarmKey)
		/// and use that to activate and set priority.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="owner"></param>
		/// <param name="inAlarm"></param>
		/// <param name="creator"></param>
		/// <param name="generatedBy"></param>
		public void UpdateAlarm(AlarmKey key, IAlarmable owner, bool inAlarm,
			AlarmCreator creator, string generatedBy)
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				if (inAlarm)
				{
					AlarmParams alarmParams;
					
                    alarmParams = AlarmParamsFactory.CreateAlarmParams(owner, key);
					// The extra-plug text replacement applies only to controller-created alarms on
					// containers.
					if (creator == AlarmCreator.Controller)
					{
						// Is the container on an extraplug - then replace the
						// alarm text to inform about this
						IReeferContainer cont = owner as IReeferContainer;
						if (cont != null && cont.IsOnExtraPlug == true)
							alarmParams.AlarmText = Translator.Translate("There is some alarm on this container");
					}
					// These arguments mean: owner-unique, auto-delete, and set in alarm.
					CreateAlarm(alarmParams, owner, true, true, true, creator, generatedBy);
				}
				else
				{
					//no alarms found - so we'll no longer set the previous to false
					ClearAlarmCondition(key, owner);
				}
			}
		}

		#endregion

		#region UpdateAlarmDynamic

		/// <summary>
		/// Receives a new alarms indirectly through the Controller - alarms of this type
		/// have no precreated structure - in contrast to the AlarmsOnContainer for RDC
		/// 
		/// At reload of alarms from file, this method will be called once
		/// per alarm and it will then create the Alarm in the system.
		/// </summary>
		/// <param name="alarmGroup"></param>
		/// <param name="alarmNumber"></param>
		/// <param name="owner"></param>
		/// <param name="inAlarm"></param>
		/// <param name="creator"></param>
		/// <param name="controllerPriority"></param>
		/// <param name="generatedBy"></param>
		public void UpdateAlarmDynamic(
			AlarmGroupEnum alarmGroup,
			int alarmNumber,
			IAlarmable owner,
			bool inAlarm,
			AlarmCreator creator,
			AlarmPriorityEnum controllerPriority,
			string generatedBy)
		{
			AlarmKey key = new AlarmKey(alarmGroup, alarmNumber);

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				if (inAlarm)
				{
					AlarmParams alarmParams;
					
					alarmParams = AlarmParamsFactory.CreateAlarmParamsDynamic(owner, key, controllerPriority);
					if (creator == AlarmCreator.Controller)
					{
						// Is the container on an extraplug - then replace the
						// alarm text to inform about this
						IReeferContainer cont = owner as IReeferContainer;
						if (cont != null && cont.IsOnExtraPlug == true)
							alarmParams.AlarmText = Translator.Translate("There is some alarm on this container");
					}
          
					CreateAlarm(alarmParams, owner, true, true, true, creator, generatedBy);
				}
				else
				{
					//no alarms found - so we'll no longer set the previous to false
					ClearAlarmCondition(key, owner);
				}
			}
		}

		#endregion

		#region UpdateAlarm

		/// <summary>
		/// Alarms read from an RMM+ quick status telegram: definition names the controller family
		/// whose alarm table the number belongs to, and is kept as the alarm's origin.
		/// </summary>
		public void UpdateAlarm(AlarmKey key, IAlarmable owner, bool inAlarm, string definition)
		{
			UpdateAlarm(key, owner, inAlarm, AlarmCreator.RMM, definition);
		}

		public void UpdateAlarmDynamic(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm, string definition, AlarmPriorityEnum overridePriority)
		{
			UpdateAlarmDynamic(alarmGroup, alarmNumber, owner, inAlarm, AlarmCreator.RMM, overridePriority, definition);
		}

		/// <summary>
		/// Updates the alarm according to its alarmgroup and alarmNo
		/// </summary>
		/// <param name="alarmGroup"></param>
		/// <param name="alarmNumber"></param>
		/// <param name="owner"></param>
		/// <param name="inAlarm"></param>
		/// <param name="creator"></param>
		/// <param name="generatedBy"></param>
		public void UpdateAlarm(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm,
			AlarmCreator creator, string generatedBy)
		{
			AlarmKey key = new AlarmKey(alarmGroup, alarmNumber);
			UpdateAlarm(key, owner, inAlarm, creator, generatedBy);
		}

		#endregion

		#region UpdateUserAlarm

		/// <summary>
		/// Activates alarms including Priority for owners identified by reefer container number.
		/// if no alarms are found, we create one of the proper type (specified by AlarmKey)
		/// and use that to activate and set priority.
		/// Also modifies the alarm text from the default one.
		/// </summary>
		/// <param name="alarmGroup"></param>
		/// <param name="alarmNumber"></param>
		/// <param name="owner"></param>
		/// <param name="inAlarm"></param>
		/// <param name="alarmText"></param>
		/// <param name="creator"></param>
		/// <param name="generatedBy"></param>
		public void UpdateUserAlarm(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner, bool inAlarm,
			string alarmText, AlarmCreator creator, string generatedBy)
		{
			AlarmKey key = new AlarmKey(alarmGroup, alarmNumber);
            AlarmParams alarmParams;

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				if (inAlarm)
				{
                    alarmParams = AlarmParamsFactory.CreateAlarmParams(owner, key);
					// A blank or whitespace-only text keeps the template's default text; a null
					// text throws.
					if (alarmText.Trim() != "")
						alarmParams.AlarmText = alarmText;
                    
					CreateAlarm(alarmParams, owner, true, true, true, creator, generatedBy);
				}
				else
				{
					//no alarms found - so we'll no longer set the previous to false
					ClearAlarmCondition(key, owner);
				}
			}
		}

		#endregion

		#region ForceAcknowledgeUserAlarm

		/// <summary>
		/// Acknowledges the alarm of the given group and number for the owner, if it exists.
		/// </summary>
		/// <param name="alarmGroup"></param>
		/// <param name="alarmNumber"></param>
		/// <param name="owner"></param>
		public void ForceAcknowledgeUserAlarm(AlarmGroupEnum alarmGroup, int alarmNumber, IAlarmable owner)
		{
			AlarmKey key = new AlarmKey(alarmGroup, alarmNumber);
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				IAlarmBusiness alarm = GetSpecificAlarmForOwner(key, owner);
				if (alarm != null)
				{
					Alarm realAlarm = alarm as Alarm;
					// A null user makes the event log take its trigger and user from the alarm
					// creator.
					if (realAlarm != null)
						AcknowledgeAlarm(realAlarm.Id, null);
				}
			}
		}

		#endregion

		#region ClearAlarmCondition

		/// <summary>
		/// Clears AlarmCondition for the specific alarm - no errormessages/exceptions 
		/// are thrown if the alarm does not exist - no problem!
		/// </summary>
		/// <param name="key"></param>
		/// <param name="owner"></param>
		public void ClearAlarmCondition(AlarmKey key, IAlarmable owner)
		{
			IAlarmBusiness alarm = GetSpecificAlarmForOwner(key, owner);
			if (alarm != null) alarm.ClearAlarmCondition();
		}

		#endregion

		#region UpdateDelayedAlarm

		/// <summary>
		/// Activates alarms including Priority for owners identified by reefer container number.
		/// if no alarms are found, we create one of the proper type (specified by AlarmKey)
		/// and use that to activate and set priority.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="owner"></param>
		/// <param name="inAlarm"></param>
		/// <param name="creator"></param>
		/// <param name="generatedBy"></param>
		public void UpdateDelayedAlarm(AlarmKey key, IAlarmable owner, int delayAppear, int delayDisappear, bool inAlarm,
			AlarmCreator creator, string generatedBy)
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				if (inAlarm)
				{
					AlarmParams alarmParams = AlarmParamsFactory.CreateAlarmParams(owner, key);

					CreateDelayedAlarm(
						alarmParams, owner, delayAppear, delayDisappear,
						true, true, true,
						creator, generatedBy);
				}
				else
				{
					//no alarms found - so we'll no longer set the previous to false
					IAlarmBusiness alarm = GetSpecificAlarmForOwner(key, owner);

					if (alarm != null) alarm.ClearAlarmCondition();
				}
			}
		}

		#endregion

		#region GetAlarmStatistics_original

		/// <summary>
		/// To fetch the current Alarm status.
		/// </summary>
		/// <param name="NoOfAlarms"></param>
		/// <param name="NoOfUnackedAlarms"></param>
		/// <param name="NoOfSystemAlarms"></param>
		/// <param name="NoOfUnackedSystemAlarms"></param>
		/// <param name="NoOfSpecialReeferAlarms"></param>
		/// <param name="NoOfUnackedSpecialReeferAlarms"></param>
		public void GetAlarmStatistics(out int NoOfAlarms, out int NoOfUnackedAlarms, out int NoOfSystemAlarms, out int NoOfUnackedSystemAlarms, out int NoOfSpecialReeferAlarms, out int NoOfUnackedSpecialReeferAlarms)
		{

			//Temporary dummies
			int NoOfStdReeferAlarms, NoOfUnackedStdReeferAlarms;
			string dummy1 = "";

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				m_OwnerDir.GetAlarmStatistics(out NoOfAlarms, out NoOfUnackedAlarms,
					out NoOfSystemAlarms, out NoOfUnackedSystemAlarms,
					out NoOfStdReeferAlarms, out NoOfUnackedStdReeferAlarms, 
					out NoOfSpecialReeferAlarms, out NoOfUnackedSpecialReeferAlarms, 
					false, ref dummy1);
			}

		}

		#endregion

		#region GetAlarmStatistics_2.0

		public void GetAlarmStatistics(out int NoOfAlarms, out int NoOfUnackedAlarms,
			out int NoOfSystemAlarms, out int NoOfUnackedSystemAlarms,
			out int NoOfStdReeferAlarms, out int NoOfUnackedStdReeferAlarms, 
			out int NoOfSpecialReeferAlarms, out int NoOfUnackedSpecialReeferAlarms,
			bool doReturnTestString, ref string testString)
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				m_OwnerDir.GetAlarmStatistics(out NoOfAlarms, out NoOfUnackedAlarms,
					out NoOfSystemAlarms, out NoOfUnackedSystemAlarms,
					out NoOfStdReeferAlarms, out NoOfUnackedStdReeferAlarms, 
					out NoOfSpecialReeferAlarms, out NoOfUnackedSpecialReeferAlarms, 
					doReturnTestString, ref testString);
			}
		}

		#endregion

		#region RecalcAlarmCategories

		/// <summary>
		/// Loops all alarms and recalculates their action category.
		/// 
		/// called after changes of priorities etc.
		/// </summary>
		public void RecalcAlarmCategories()
		{
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				foreach (IAlarmBusiness alarm in brokerObjects_)
				{
					alarm.CalcCategory();
				}
			}
		}

		#endregion

		#region OwnerHasUnackedAlarms

		public bool OwnerHasUnackedAlarms(IAlarmable owner)
		{
			bool Result = false;

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				List<Alarm> alarmsForCurrentOwner = m_OwnerDir.GetAllAlarmsForOwner(owner.Id);

				foreach (Alarm a in alarmsForCurrentOwner)
				{
					if(!a.IsAcked)
					{
						Result = true;
						break;
					}
				}
			}

			return Result;
		}
		#endregion

		#endregion

		#region events

		#region NewAlarm_event

		/// <summary>
		/// Raised from OnNewAlarm when an alarm is released.
		/// </summary>
		public event EventHandler<NewAlarmEventArgs> NewAlarm;

		#endregion

		#endregion

		#region SpecialProps

		public string AlarmOwnerName { get { return "MCHU1111111"; } }

		#endregion

		#region AfterLoad

		protected override void AfterLoad()
		{
			base.AfterLoad();

			foreach (Alarm a in brokerObjects_)
			{
				// Auto-delete handlers are attached again for alarms loaded from file.
				if (a.AutoDelete) // Alarm removed from list upon Withdrawl or Canceled
				{
					a.AlarmWithdrawn += new EventHandler(RemoveFromList);
					a.AlarmCanceled += new EventHandler(RemoveFromList);
				}
			}

			// Restore the value of IDCount to one above the number of the last alarm that was loaded from file.
			int NewNamee = 0;
			foreach (Alarm a in brokerObjects_)
			{
				// Every loaded alarm name must parse as an integer, or Int32.Parse throws and
				// AfterLoad stops.
				int checkNewNamee = Int32.Parse(a.Name);
				if (checkNewNamee > NewNamee) NewNamee = checkNewNamee;
			}
			// New alarms continue numbering above the highest loaded name. Loaded names "4" and
			// "9" give IDCount 10; with no alarms loaded it becomes 1.
			IDCount = NewNamee + 1;
		}

		#endregion

		#region AllBrokersCreated

		public override void AllBrokersCreated()
		{
			AlarmParamsFactory.ResolveOwners(new OwnerResolver());
		}

		#endregion


		#region CanPersist

		/// <summary>
		/// Currently storage of Alarms is disabled
		/// </summary>
		/// <returns></returns>
		protected override bool CanPersist()
		{
			// Returning false turns storage of alarms off.
			return false;
		}

		#endregion

		#region AlarmDirectory

		/// <summary>
		/// Storage of alarms is optimized for getting all alarms for a given owner.
		/// 
		/// The class stores alarms by having an owner based dictionary that holds lists of alarms for all owners
		/// </summary>
		private class AlarmDirectory
		{
			/// <summary>
			/// This maps owner id to that owner's alarms.
			/// </summary>
			private Dictionary<Guid, List<Alarm>> m_AlarmsOnOwner;

			public AlarmDirectory()
			{
				m_AlarmsOnOwner = new Dictionary<Guid, List<Alarm>>();
			}

			public void AddAlarm(Alarm newAlarm)
			{
				using (SmartMonitor.Lock(this))
				{
					Guid owner = newAlarm.OwnerID;
					List<Alarm> myAlarms = null;

					if (m_AlarmsOnOwner.ContainsKey(owner)) 
						myAlarms = m_AlarmsOnOwner[owner];
					else
					{
						myAlarms = new List<Alarm>();
						m_AlarmsOnOwner[owner] = myAlarms;
					}

					// Adding the same alarm twice leaves a single entry.
					if (!myAlarms.Contains(newAlarm)) myAlarms.Add(newAlarm);
				}
			}

			public void RemoveAlarm(Alarm oldAlarm)
			{
				using (SmartMonitor.Lock(this))
				{
					Guid owner = oldAlarm.OwnerID;
					List<Alarm> myAlarms = null;

					if (m_AlarmsOnOwner.ContainsKey(owner)) myAlarms = m_AlarmsOnOwner[owner];

					if (myAlarms != null)
					{
						if (myAlarms.Contains(oldAlarm))
						{
							// Remove from the main list
							myAlarms.Remove(oldAlarm);
							// Empty owner lists are dropped so the dictionary holds only owners
							// with alarms.
							if (myAlarms.Count == 0) m_AlarmsOnOwner.Remove(owner);
						}
					}
				}
			}

			public Alarm GetSpecificAlarmForOwner(Guid theOwner, AlarmKey theKey)
			{
				return GetSpecificAlarmForOwner(theOwner, theKey.Group.Value, theKey.AlarmNo);
			}

			public Alarm GetSpecificAlarmForOwner(Guid theOwner, int theGroup, int theAlarmNumber)
			{
				Alarm Result = null;

				using (SmartMonitor.Lock(this))
				{
					List<Alarm> myAlarms = null;

					if (m_AlarmsOnOwner.ContainsKey(theOwner)) myAlarms = m_AlarmsOnOwner[theOwner];

					if (myAlarms != null)
					{
						foreach (Alarm a in myAlarms)
						{
							// There is no break, so with duplicate keys the last matching alarm is
							// returned.
							if (a.Key.Group.Value == theGroup && a.Key.AlarmNo == theAlarmNumber)
								Result = a;
						}
					}
				}

				return Result;
			}


			//this methods are helpers towards outside world
			internal void Clear()
			{
				using (SmartMonitor.Lock(this))
				{
					m_AlarmsOnOwner.Clear();
				}
			}

			internal List<Alarm> GetAllAlarmsForOwner(Guid ownerGuid)
			{
				List<Alarm> Result = new List<Alarm>();

				using (SmartMonitor.Lock(this))
				{
					List<Alarm> myAlarms = null;

					if (m_AlarmsOnOwner.ContainsKey(ownerGuid)) myAlarms = m_AlarmsOnOwner[ownerGuid];

					if (myAlarms != null)
					{
						foreach (Alarm a in myAlarms) Result.Add(a);
					}
				}

				return Result;
			}

			internal void GetAlarmStatistics(out int alarmsTotal, out int alarmsTotalUnacked,
				out int systemAlarms, out int systemAlarmsUnacked,
				out int normalReeferAlarms, out int normalReeferAlarmsUnakced,
				out int specialReeferAlarms, out int specialReeferAlarmsUnakced,
				bool doReturnTestString, ref string testString)
			{
				using (SmartMonitor.Lock(this))
				{
					alarmsTotal = 0;
					alarmsTotalUnacked = 0;
					systemAlarms = 0;
					systemAlarmsUnacked = 0;
					normalReeferAlarms = 0;
					normalReeferAlarmsUnakced = 0;
					specialReeferAlarms = 0;
					specialReeferAlarmsUnakced = 0;

					foreach (List<Alarm> currentAlarms in m_AlarmsOnOwner.Values)
					{
						int sysTotal = 0;
						int sysUnackd = 0;
						int norRefTotal = 0;
						int norRefUnackd = 0;
						int specRefTotal = 0;
						int specRefUnackd = 0;
						// This flag is false only when a test string is asked for. The first
						// reefer alarm of each owner then appends that owner's name and a newline
						// once, so each owner appears in the string at most one time.
						bool extraNewlineNeeded = !doReturnTestString; //Need extra \n, since at every valreren, we have a collection of alarms, so this is necessary only if we're going to write something

						foreach (Alarm a in currentAlarms)
						{
							switch (a.AlarmCategory)
							{
								case (int)AlarmGroupEnum.SystemAlarm:
									sysTotal++;
									if (!a.IsAcked) sysUnackd++;
									break;
								case (int)AlarmGroupEnum.DummyControllerAlarmGroupNormalReefer:
									// Normal and special reefer alarms count at most once per
									// owner, so those figures count owners with such an alarm
									// rather than alarms. For example, an owner with 3 normal
									// reefer alarms, 2 of them unacked, adds 1 to the total and 1
									// to the unacked count. System alarms are counted one by one.
									if (norRefTotal == 0) norRefTotal++;
									if (!a.IsAcked && norRefUnackd == 0) norRefUnackd++;
									if (!extraNewlineNeeded)
									{
										extraNewlineNeeded = true;
										testString += a.Owner.Name + "\n";
									}
									break;
								// Alarms of this category feed the special reefer counts, with the
								// same once-per-owner cap as the normal reefer branch. Any other
								// category is not counted anywhere.
								case 3:
									if (specRefTotal == 0) specRefTotal++;
									if (!a.IsAcked && specRefUnackd == 0) specRefUnackd++;
									if (!extraNewlineNeeded)
									{
										extraNewlineNeeded = true;
										testString += a.Owner.Name + "\n";
									}
									break;
							}
						}

						// The grand totals are the sum of the per-owner figures, so they carry the
						// same once-per-owner cap for reefer alarms. For example, 2 system alarms
						// plus 1 reefer owner gives 3.
						alarmsTotal += sysTotal + norRefTotal + specRefTotal;
						alarmsTotalUnacked += sysUnackd + norRefUnackd + specRefUnackd;
						systemAlarms += sysTotal;
						systemAlarmsUnacked += sysUnackd;
						normalReeferAlarms += norRefTotal;
						normalReeferAlarmsUnakced += norRefUnackd;
						specialReeferAlarms += specRefTotal;
						specialReeferAlarmsUnakced += specRefUnackd;
					}
				}
			}
		}

		#endregion

        public void ReloadPriorities()
        {
            AlarmParamsFactory.LoadFromDisk();
        }

	} // EO class
}
