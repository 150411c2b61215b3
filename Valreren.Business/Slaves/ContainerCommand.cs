using System;
using System.Timers;

using Valreren.Utilities;
using Valreren.Framework.Business.IBroker;
using Timer = System.Timers.Timer;

namespace Valreren.Business.Slaves
{
	/// <summary>
	/// A container command will represent a single operation performed on a slave device (a reefer container in this case).  Each command is assigned a unique ID 
	/// and will issue status events to listeners as it progresses.  
	/// 
	/// Note that at present valreren does not have the capability to perform certain compound operations, such as stop cooling and continue staying alive.  This 
	/// would require 2 handshakes for each actual valreren command - which is not in compliance with spec.  Instead valreren only does simple compound operations
	/// where a single handshake performs a compound action, such as stop cool and then close the valve as in start defrost, or open the valve and turn off the
	/// fan as is necessary to take a second temperature reading.
	/// This also keeps redundat information - as far as valreren is concerned start defrost, second temp, and the overnight alarm are just commands, not related at all.
	/// </summary>
	public class ContainerCommand : Command
	{
		/// <summary>
		/// Fixed at construction, it selects the event-log action in GetUserAction and cannot
		/// change for the life of the command.
		/// </summary>
		private readonly ContainerAction m_CommandKey;
		private readonly CommandRouting m_CommandRouting;
		
		protected ReeferContainer m_Target = null;		
		
		
		/// <summary>
		/// One timer serves two roles: the execution time limit (CommandTimeOut) and, after
		/// completion, a one-shot 60 second watch (Finished_TimeOut).
		/// </summary>
		private Timer m_Timer = new Timer();

        private IStatisticsBrokerBusiness m_Stats = Valreren.Business.Broker.StatisticsBroker.BusinessInstance;

        private bool m_RepliedNack = false;

		/// <summary>
		/// Constructor for the command.
		/// </summary>
		/// <param name="targetReefer">The container which should execute the command.</param>
		/// <param name="commandKey">A user-understandable key for the command being issued.</param>
		/// <param name="description">A user-understandable description of the command being issued.</param>
		/// <param name="requester">The user/system that has requested the command.</param>
		/// <param name="doSynchronously">True if the command is to be performed without radio interference or other disruption.</param>
		public ContainerCommand(ReeferContainer targetReefer, ContainerAction commandKey, string description, string requester, bool doSynchronously, Guid idToUse, CommandRouting routing)
			: base(description, requester, doSynchronously, idToUse)
        {
			m_Target = targetReefer;
			m_CommandKey = commandKey;
			m_CommandRouting = routing;
        }

        /// <summary>
        /// Handlers are detached only while the timer is running; a stopped timer keeps whatever
        /// Elapsed handlers are still attached.
        /// </summary>
        public void CloseDown()
        {
            if (m_Timer.Enabled == true)
            {
                m_Timer.Stop();
                m_Timer.Elapsed -= Finished_TimeOut;
                m_Timer.Elapsed -= CommandTimeOut;
            }
        }

		/// <summary>
		/// Gets the command key which specifies the type of action being performed.
		/// </summary>
		public ContainerAction CommandKey
		{
			get { return m_CommandKey;}
		}

		/// <summary>Returns true if the command has already been nacked.  Protects against double nacking.</summary>
		public bool RepliedNack
		{
			get { return m_RepliedNack;}
		}

		/// <summary>
		/// Gets the container that is the target/victim of the command.
		/// </summary>
		public ReeferContainer TargetContainer
		{
			get { return m_Target;}
		}

		public CommandRouting Routing
		{
			get {return m_CommandRouting;}
		}

		/// <summary>
		/// Provides a verbose description of the command being performed, and the target.  Appropriate for general display of commands to users.
		/// </summary>
		public override string Description
		{
			// Throws if the command was built with a null target, since ContainerID is read on
			// every call.
			get { return m_Target.ContainerID + " - " + m_Description;}
		}

		/// <summary>
		/// Empty by default; subclasses supply old, new and unit values for the event log entries
		/// written at start and finish.
		/// </summary>
		public virtual string NewValue
		{
			get
			{
				return "";
			}
		}

		public virtual string OldValue
		{
			get
			{
				return "";
			}
		}
		public virtual string ValueUnit
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// When false, no " (Started)" or result event is submitted to the RcEventLog; stats,
		/// alarms and timers still run.
		/// </summary>
		public virtual bool GenerateEvents
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// StartDefrost is logged as a Poll action; any action not listed maps to None.
		/// </summary>
		protected Domain.TechnicalServices.RcEventLog.RcUserActionIDs GetUserAction(ContainerAction ca)
		{
			switch(ca)
			{
				case ContainerAction.ChangeSetpoint:
					return Domain.TechnicalServices.RcEventLog.RcUserActionIDs.ChangeSetpoint;
				case ContainerAction.StartDefrost:
				case ContainerAction.QuickPoll:
					return Domain.TechnicalServices.RcEventLog.RcUserActionIDs.Poll;
				case ContainerAction.StartPTI:
					return Domain.TechnicalServices.RcEventLog.RcUserActionIDs.StartPTI;
				case ContainerAction.ChangeContainerID:
					return Domain.TechnicalServices.RcEventLog.RcUserActionIDs.ChangeId;
				default:
					return Domain.TechnicalServices.RcEventLog.RcUserActionIDs.None;
			}
		}

		/// <summary>
		/// This method executes the command.  Note that this command should ONLY do a limited set of things: 
		///		Pass down the call to the container/it's protocol
		///		Take care of debug logging and updating the GUI to show that a command is taking place.
		///		Nothing else!
		/// 
		/// All error handling, reminders, confirmation, persistent problem handling, etc. should be handled at a higher level.
		/// </summary>
		public override CommandResult Execute()
		{
			// Stats are set to Running before the readiness check, so a command that is not ready
			// briefly shows Running before being marked Failed.
			m_Stats.SetCurrentCommandRouting(Routing.ToString());
			m_Stats.SetCurrentCommand(Description);
			m_Stats.SetCurrentCommandFailureReason("");
			m_Stats.SetCurrentCommandStep("Initializing...");
			m_Stats.SetCurrentCommandStatus(CommandStatus.Running.ToString());

            Valreren.Framework.Utilities.TextLog.WriteToCustomLog("CommandSequenceLog", "ContainerCommands.Execute checks ReadyForExecution");

			if (ReadyForExecution)
			{
				SetStatus(CommandStatus.Running);
                m_FailureReason = "";

				// Log the start of the command in the RcEventLog.
				if(this.GenerateEvents)
				{
					Domain.TechnicalServices.RcEventLog.RcGeneralEvent ev = new Domain.TechnicalServices.RcEventLog.RcGeneralEvent(GetUserAction(m_CommandKey),
                        NewValue,
                        OldValue,
                        ValueUnit,
                        m_Target.Id,
                        TargetContainer.ContainerID,
                        Business.Broker.RcEventLogBroker.GetInstance().GetLocationForEvent(TargetContainer),
						m_Requester);
					ev.RcEventDescription += " (Started)";
					
					Business.Broker.RcEventLogBroker.GetInstance().RcSubmitEvent(ev);
				}

				// The timer starts only after ExecuteContainerCommand returns, so the time limit
				// counts from then, not from the start of Execute.
				m_Target.ExecuteContainerCommand(this);
				// AutoReset false makes this a single timeout; CommandTimeOut also detaches itself
				// before reporting.
				m_Timer.Elapsed += CommandTimeOut;
				m_Timer.AutoReset = false;
				// Interval comes from CommandDurationLimit in milliseconds; a zero or negative
				// value makes the Interval setter throw.
				m_Timer.Interval = Business.Broker.SystemSettingsBroker.BusinessInstance.Settings.AlarmOptions.CommandDurationLimit.TotalMilliseconds;
				m_Timer.Start();

				// State is returned as it stands now, normally Running; the final result arrives
				// later through ReportFinished.
				return new CommandResult(m_CommandID, State, m_FailureReason);
			}
			else
			{
				m_Stats.SetCurrentCommandStep("Failed");
				m_Stats.SetCurrentCommandFailureReason("Command not ready for execution");
				m_Stats.SetCurrentCommandStatus(CommandStatus.Failed.ToString());

				return new CommandResult(m_CommandID, CommandStatus.Failed, "Not ready for execution");
			}
		}

		/// <summary>
		/// Call this method to report that a command being executed has finished.  This method will do all of the logging and administrative tasks.  
		/// </summary>
		public void ReportFinished(CommandStatus result, string failureReason)
		{
			ReportFinished(result, failureReason, false);
		}
		/// <summary>
		/// alarmOnly stops after the alarm step: the CommandTimeOut handler stays attached, and no
		/// finish event, OnFinished or 60 second watch follows.
		/// </summary>
		public void ReportFinished(CommandStatus result, string failureReason, bool alarmOnly)
		{
			// Turn off our command timer to detect frozen commands
			if (m_Timer.Enabled) { m_Timer.Stop(); }

			// Drop out the CommandTimeOut event handler
			if (!alarmOnly) m_Timer.Elapsed -= CommandTimeOut;

			// Internally set the status to the desired value
			SetStatus(result);

			// Tell everybody the results
			m_FailureReason = failureReason;

			// The stats are always updated, even when alarms are disabled.
			m_Stats.SetCurrentCommandFailureReason(m_FailureReason);
			m_Stats.SetCurrentCommandStatus(State.ToString());

			if (Business.Broker.SystemSettingsBroker.BusinessInstance.Settings.AlarmOptions.CommandAlarmsEnabled)
			{
				if(State == CommandStatus.Failed || State == CommandStatus.TimedOut)
				{
					// The alarm is raised and then cleared straight away, with a 100 ms sleep
					// between, so the two updates carry different alarm values. This blocks the
					// calling thread, which may be the timer thread.
					Business.Broker.AlarmBroker.BusinessInstance.UpdateAlarm(Valreren.Framework.Business.Interfaces.AlarmGroupEnum.Valreren, 5, m_Target, true, Valreren.Framework.Business.Interfaces.AlarmCreator.System, "VALREREN");

					// Small Hack for Alarm issue in NewEDA realease.
					// Generate 2 distincts unequal AlarmValues for slave alarm and clear this alarm. Needed for Notification to detect different alarmValues 
					System.Threading.Thread.Sleep(100);
					Business.Broker.AlarmBroker.BusinessInstance.UpdateAlarm(Valreren.Framework.Business.Interfaces.AlarmGroupEnum.Valreren, 5, m_Target, false, Valreren.Framework.Business.Interfaces.AlarmCreator.System, "VALREREN");
				}
			}

			if(alarmOnly) return;

			// Internally generate events
			if(this.GenerateEvents)
			{
				Domain.TechnicalServices.RcEventLog.RcGeneralEvent ev = new Valreren.Domain.TechnicalServices.RcEventLog.RcGeneralEvent(GetUserAction(m_CommandKey),
                    NewValue,
                    OldValue,
                    ValueUnit,
                    m_Target.Id,
                    m_Target.ContainerID,
                    Business.Broker.RcEventLogBroker.GetInstance().GetLocationForEvent(m_Target),
					m_Requester);
				ev.RcEventDescription = ev.RcEventDescription + " (" + result.ToString() + ")";

				Valreren.Business.Broker.RcEventLogBroker.GetInstance().RcSubmitEvent(ev);
			}

            OnProgress();

                Valreren.Framework.Utilities.TextLog.WriteToCustomLog("CommandSequenceLog", "ContainerCommands.ReportFinished calling OnFinished");

                // Each non-alarmOnly call adds another Finished_TimeOut handler; a second call on
                // the same command would raise FinishedTimeOut twice.
                OnFinished();

                // Trigger a one shot 1 minute to check for command timeouts
                //
                m_Timer.Elapsed += Finished_TimeOut;
                // Reusing the timer with AutoReset already false gives a single shot 60 s after
                // finishing.
                m_Timer.Interval = 60000; // 60 seconds
                m_Timer.Start();
		}

		/// <summary>
		/// Return progress info about our command execution.
		/// </summary>
		/// <param name="progressMessage"></param>
		public virtual void ReportProgress(string progressMessage)
		{
			m_Stats.SetCurrentCommandStep(progressMessage);
			this.OnProgress();
		}

		public virtual void ReportNack()
		{
			// Only sets the flag; callers check RepliedNack so a command is nacked at most once.
			m_RepliedNack = true;
		}

		private void CommandTimeOut(object sender, ElapsedEventArgs e)
		{
			m_Timer.Elapsed -= CommandTimeOut;
			// Runs on a timer thread, so it can race with a normal ReportFinished from the
			// protocol side.
			ReportFinished(CommandStatus.TimedOut, "Operation did not complete within time limit");
		}

		/// <summary>This is a one shot timer to watch the command processor</summary>
		private void Finished_TimeOut(object sender, ElapsedEventArgs e)
		{
			// report events are fetched together with the Command.Finished.
			// the Finished event is already stopped
			if(FinishedTimeOut != null) FinishedTimeOut(this,new EventArgs());
		}
		/// <summary>
		/// Raised 60 s after ReportFinished; no other code path raises it.
		/// </summary>
		public event EventHandler FinishedTimeOut;
	}
}
