using System;
using System.Collections.Generic;
using System.Threading;

using Valreren.Utilities;

namespace Valreren.Utilities
{
    /// <summary>
    /// base class for valreren brokered commands. This base class implements no-op methods so it is
    /// a no-op command
    /// </summary>
    public abstract class Command
    {

        private static Dictionary<Guid, Command> m_ActiveCommands  // commands currently being executed
            = new Dictionary<Guid,Command>();  // initialized in the static constructor

        //--------------------------------------------------
        // kick off guid cleanup thread in the static constructor
        //--------------------------------------------------
        static Command()
        {
            Thread guidCleanupThread = new Thread(CleanupFinishedCommands);
            guidCleanupThread.Name = "CommandCleanUpThread";
            guidCleanupThread.IsBackground = true;
            guidCleanupThread.Start();
        }


        //----------------------
        // static command management methods
        //----------------------
        /// <summary>
        /// get command object, given a command id
        /// </summary>
        public static Command GetCommand(Guid whichCommand)
        {
            Command theCommand = null;
            lock(m_ActiveCommands)
            {
                if(m_ActiveCommands.ContainsKey(whichCommand))
                    theCommand = m_ActiveCommands[whichCommand] ;
            }
            return theCommand;
        }

        // add a command object to the active command list
        private static void AddActiveCommand(Command whichCommand)
        {
            lock(m_ActiveCommands)
            {
                if(m_ActiveCommands.ContainsKey(whichCommand.m_CommandID) == false)
                    m_ActiveCommands[whichCommand.m_CommandID] = whichCommand;
            }
        }

        /// <summary>
        /// get a command of active command id's
        /// </summary>
        public static List<Guid> GetActiveCommandKeys()
        {
            List<Guid> fooKeys = null;
            lock(m_ActiveCommands)
            {
                fooKeys = new List<Guid>(m_ActiveCommands.Keys);
            }
            return fooKeys;
        }

        // remove a command object from the active command list
        private static void RemoveActiveCommand(Guid whcihCommand)
        {
            lock(m_ActiveCommands)
            {
                if(m_ActiveCommands.ContainsKey(whcihCommand) == true)
                    m_ActiveCommands.Remove(whcihCommand);
            }
        }

        /// <summary>
        /// background comamnd cleanup thread delegate
        /// </summary>
        private static void CleanupFinishedCommands()
        {
            List<Guid> killThese = new List<Guid>();
            while(true)
            {
                Thread.Sleep(10000);
                DateTime now = ValrerenTimeHandling.ValrerenTime.UtcNow;

                lock(m_ActiveCommands)
                {
                    // create a list of finished command and comamnds finished more than 5 mins ago, plus commands
                    // started more than 10 mins ago
                    foreach(Command cmd in m_ActiveCommands.Values)
                    {
                        if(cmd.m_FinishTimeUTC != DateTime.MinValue) // it's finished, kill it
                        {
                            if( (now - cmd.m_FinishTimeUTC).TotalMinutes > 5f )
                                killThese.Add(cmd.m_CommandID);
                        }
                        else if(cmd.m_StartedTimeUTC != DateTime.MinValue)
                        {
                            if( (now - cmd.m_StartedTimeUTC).TotalMinutes > 10f)
                            {
                                killThese.Add(cmd.m_CommandID);
                            }
                        }
                    }

                    // now remove them from the list
                    foreach(Guid g in killThese)
                        m_ActiveCommands.Remove(g);
                    killThese.Clear();
                }
            }
        }

        //-----------------
        // info
        protected Guid m_CommandID;  // unique id of command object
        protected string m_Description;    // description of the command 
        protected string m_Requester;  // NT id of user requesting this action
        protected bool m_Synchronous;  // complete this comand synchonously or asynchonously
        CommandStatus m_Status; // state of the command
        protected string m_FailureReason; // what went wrong, if anything
        protected string m_Message;  // verbose, human-readable non-error description of the command's status, for example 'Pruning orders'.
        protected int m_PercentCompleted;  // percent of the command this command has completed

        // the time of the first status update from the broker - everything after the time through the last update
        // is assumed to be command comleteion time
        private DateTime m_StartedTimeUTC;
        private DateTime m_FinishTimeUTC;


        /// <summary>
        /// abstract base classe
        /// </summary>
        /// <param name="description">describe the command</param>
        /// <param name="requester">who is requestiong the action</param>
        /// <param name="doSynchronously">if true the broker function will not return until all brokers complete the action, else it will return before
        /// the action completes.  In the latter case, a command id will be returned, which can be used to poll as to the status of the
        /// completion of the action.</param>
        public Command(string description, string requester, bool doSynchronously, Guid idToUse)
        {
            m_CommandID = idToUse;
            if(m_CommandID == System.Guid.Empty)
                m_CommandID = System.Guid.NewGuid();

            m_Requester = requester;
            m_Synchronous = doSynchronously;
            m_Status = CommandStatus.NotStarted;

            m_StartedTimeUTC = System.DateTime.MinValue;
            m_FinishTimeUTC = System.DateTime.MinValue;

            m_Description = description;
            m_FailureReason = "None";
            AddActiveCommand(this);

        }

        /// <summary>
        /// externally callbale method to determine when command is ready for execution.
        /// </summary>
        public virtual bool ReadyForExecution
        {
            get { return m_Description != null && m_Requester != null && m_Status == CommandStatus.NotStarted; }
        }


        /// <summary>
        /// pure virtual method to execute the command, in the case of this class, it is just a no-op alwasy reports success
        /// </summary>
        public virtual CommandResult Execute()
        {
            if(ReadyForExecution)
            {
                m_Status = CommandStatus.Succeeded;
                m_FailureReason = "";
                OnProgress();
                OnFinished();
            }
            return new CommandResult(m_CommandID, m_Status, m_FailureReason);
        }

        /// <summary>
        /// usefull for debugging and message display.
        /// </summary>
        public override string ToString()
        {
            string str = this.Description + " - " + StateString;
            if (this.State == CommandStatus.Failed || this.State == CommandStatus.PartlySucceeded)
                str += ": " + this.FailureReason;
            return str;
        }

        /// <summary>
        /// How a subclass aborts the Execute routine (or polling routine if the command is asynchronous)
        /// </summary>
        public virtual void Cancel(string reason)
        {
            // no-op
        }

        //-------------------------------------------
        /// <summary>
        /// command 'progress' - the command state has changed, so it should be reported back the controller
        /// </summary>
        public event EventHandler Progress;
        /// <summary>
        /// command 'finished' - the command has finished execution. after this event the commad will be deleted
        /// </summary>
        public event EventHandler Finished;


        // protected member accessors for base and sub classes
        /// <summary>
        /// command description as a string
        /// </summary>
        public virtual string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// brief human readable string contining the current state of the command
        /// </summary>
        public string StateString
        {
            get 
            {                string str = "Not defined";

                switch (m_Status)
                {
                    case CommandStatus.Aborted:
                        str = "Aborted";
                        break;
                    case CommandStatus.NotDefined:
                        str = "Not defined";
                        break;
                    case CommandStatus.Failed:
                        str = "Failed";
                        break;
                    case CommandStatus.InProgress:
                        str = "In progress";
                        break;
                    case CommandStatus.NotStarted:
                        str = "Not started";
                        break;
                    case CommandStatus.PartlySucceeded:
                        str = "Succeeded (partly)";
                        break;
                    case CommandStatus.Succeeded:
                        str = "Succeeded";
                        break;
                    case CommandStatus.TimedOut:
                        str = "Timed out";
                        break;
                }
                return str;
            }
        }

        /// <summary>
        /// command state (CommandStatus)
        /// </summary>
        public CommandStatus State
        {
            get{ return m_Status;}
        }

        /// <summary>
        /// why the command failed, if it did so
        /// </summary>
        public string FailureReason
        {
            get{ return m_FailureReason;}
        }

        /// <summary>
        /// command simplified id
        /// </summary>
        public Guid CommandID
        {
            get { return m_CommandID; }
        }

        /// <summary>
        /// how far along in the execution of the command the broker is.  Most brokers can't implement this, so this field
        /// will usually default to 0 unless otherwise defined
        /// </summary>
        public int PercentCompleted
        {
            get { return m_PercentCompleted; }
        }

        /// <summary>
        /// verbose, human-readable non-error description of the command's status, for example 'Pruning orders'.
        /// </summary>
        public string Message
        {
            get{ return m_Message;}
        }

        //-----------------------
        // private helper methods
        //----------------------
        /// <summary>
        /// raise progess update
        /// </summary>
        protected void OnProgress()
        {
            if(Progress != null)
                Progress.Invoke(this,new EventArgs());
        }
        /// <summary>
        /// raise command completion
        /// </summary>
        protected void OnFinished()
        {
            if(Finished != null)
                Finished.Invoke(this,new EventArgs());
        }

        /// <summary>
        /// status setter method, sets statuses and message data members
        /// </summary>
        protected void SetStatus(CommandStatus newStatus)
        {
            m_Status = newStatus;
            switch (newStatus)
            {
                case CommandStatus.NotStarted:
                    m_StartedTimeUTC = System.DateTime.MinValue;
                    m_FinishTimeUTC = System.DateTime.MinValue;
                    break;
                default:
                    if (m_StartedTimeUTC == System.DateTime.MinValue)
                        m_StartedTimeUTC = ValrerenTimeHandling.ValrerenTime.UtcNow;
                    break;
            }
            switch (newStatus)
            {
                case CommandStatus.PartlySucceeded:
                case CommandStatus.Succeeded:
                case CommandStatus.Failed:
                case CommandStatus.TimedOut:
                case CommandStatus.Aborted:
                    if (m_FinishTimeUTC == System.DateTime.MinValue)
                        m_FinishTimeUTC = ValrerenTimeHandling.ValrerenTime.UtcNow;
                    break;
            }
        }
 
    }

    /// <summary>
    /// a command that does:
    /// 1) sych or asych accept commans to targetBroker with a new Guid remote id (or)
    /// 2) sync or asych poll commands to targetBroker via ComandResult id (or)
    /// 3) sync or asych cancel commands to targetBroker via ComandResult id
    /// while updating fields in the client results
    /// </summary>
    public abstract class BrokerCommand : Command
    {
        // send to these guys remotely
        protected ICommandable m_TargetBroker = null;

        // remote command id sent back from broker during middle phase of command
        protected Guid m_RemoteCommandID = Guid.Empty;

        // request to send to the above broker
        protected CommandRequest m_Request = null;

        // timer to get update-status of asynch commands
        protected System.Timers.Timer m_PollTimer = null;

        // confirm dialog
        protected IConfirmCommand m_ConfirmDialog = null;
        protected bool m_TriedConfirm = false;
        protected bool m_Confirmed = false;

        //--------------------------
        // constructors
        //--------------------------
        /// <summary>
        /// constructor creates a Command Request in the 'request' data members.
        /// </summary>
        /// <param name="targetBroker">broker to send commands to</param>
        /// <param name="command">integer command broker will recognize</param>
        /// <param name="description">description of the command</param>
        /// <param name="params">additional parameters for the command</param>
        /// <param name="requester">the application/user asking for this command to take place (username, for example)</param>
        /// <param name="doSynchronously">if true, function call does not return until the command completes</param>
        public BrokerCommand(ICommandable targetBroker, int command, string description, CommandParams @params, string requester, IConfirmCommand confirmDialog, bool doSynchronously) :
            base(description, requester, doSynchronously, System.Guid.NewGuid())
        {
            m_Request = new CommandRequest(command, description, @params, requester, doSynchronously);
            m_TargetBroker = targetBroker;
            m_ConfirmDialog = confirmDialog;
        }

        public BrokerCommand(ICommandable targetBroker, CommandRequest commandRequest) :
            base(commandRequest.Description, commandRequest.Requester, commandRequest.Synchronous, System.Guid.NewGuid())
        {
            m_Request = commandRequest;
            m_TargetBroker = targetBroker;
        }


        //-------------------
        public CommandRequest Request
        {
            get{ return m_Request;}
        }

        public override bool ReadyForExecution
        {
            get { return base.ReadyForExecution && (m_TargetBroker != null) && (m_Request != null); }
        }

        public virtual bool Confirm()
        {
            if (!m_TriedConfirm)
            {
                if (m_ConfirmDialog != null)
                    m_Confirmed = m_ConfirmDialog.ConfirmCommand(((ContainerCommandParams)m_Request.Params).TargetContainerID, m_Description);
                else
                    m_Confirmed = true;

                m_TriedConfirm = true;
            }

            return m_Confirmed;
        }

        /// <summary>
        /// command executes according to behavior indieicated in the construcoter
        /// </summary>
        public override CommandResult Execute()
        {
            if (!ReadyForExecution)
                return new CommandResult(m_CommandID, CommandStatus.Failed, "Command not ready for execution");

            if (!m_TriedConfirm)    
                Confirm();

            if (!m_Confirmed) // command aborted
                return new CommandResult(m_CommandID, CommandStatus.Aborted, "Command aborted");

            if (m_Synchronous)
            {
                try
                {
                    CommandResult r = m_TargetBroker.PerformCommand(m_Request);
                    m_RemoteCommandID = r.CommandID;
                    SetStatus(r.Status);
                    m_FailureReason = r.FailureReason;
                }
                catch (Exception e)
                {
                    SetStatus(CommandStatus.Failed);
                    m_FailureReason = e.Message;
                }
                OnProgress();
                OnFinished();
                return new CommandResult(m_CommandID, State, m_FailureReason);
            }
            else  // asynch command
            {
                try
                {
                    CommandResult r = m_TargetBroker.PerformCommand(m_Request);
                    m_RemoteCommandID = r.CommandID;
                    SetStatus(r.Status);
                    m_FailureReason = r.FailureReason;
                    m_PercentCompleted = r.PercentCompleted;
                    m_Message = r.Message;

                }
                catch (Exception e)
                {
                    SetStatus(CommandStatus.Failed);
                    m_FailureReason = e.Message;
                }
                OnProgress();

                // if we are still in progress, start polling
                if (State == CommandStatus.InProgress)
                {
                    m_PollTimer = new System.Timers.Timer();
                    m_PollTimer.Interval = 250;
                    m_PollTimer.AutoReset = false;
                    m_PollTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_PollTimer_Elapsed);
                    m_PollTimer.Start();
                }
                else
                {
                    OnFinished();
                }

                return new CommandResult(m_CommandID, State, m_FailureReason);
            }
        }


        /// <summary>
        /// ask remote broker to send a CommandCancelled event on the command (only applies to asynch commands)
        /// </summary>
        public override void Cancel(string reason)
        {
            if (!m_Synchronous)
            {
                m_TargetBroker.CancelCommand(m_RemoteCommandID);
            }
        }

        //------------------------
        // local methods
        //------------------------
        /// <summary>
        /// get update on status from broker, since this command is 'asynchronous'
        /// </summary>
        /// <exception cref="System.Net.WebException">can be thrown, requires special handling</exception>
        /// <exception cref="System.Net.ProtocolViolationException">can be thrown, requires special handling</exception>
        /// <exception cref="System.Net.Sockets.SocketException">can be thrown, requires special handling</exception>
        private void m_PollTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                CommandResult r = m_TargetBroker.PollActionState(m_RemoteCommandID);
                SetStatus(r.Status);
                m_FailureReason = r.FailureReason;
                m_PercentCompleted = r.PercentCompleted;
                m_Message = r.Message;
            }
            catch (Exception ex)
            {
                SetStatus(CommandStatus.Failed);
                m_FailureReason = ex.Message;
            }
            OnProgress();

            if (State == CommandStatus.InProgress)
            {
                m_PollTimer.Start();
            }
            else
            {
                m_PollTimer.Elapsed -= new System.Timers.ElapsedEventHandler(m_PollTimer_Elapsed);
                m_PollTimer = null;
                OnFinished();
            }
        }
    }
}
