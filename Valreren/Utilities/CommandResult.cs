using System;

namespace Valreren.Utilities
{
  /// <summary>
  /// Marshalls the result of a request to execute a command.
  /// </summary>
  [Serializable]
  public class CommandResult
  {
    private Guid m_CommandID;
    private CommandStatus m_Status;
    private string m_FailureReason;
    private int m_PercentCompleted;
    private string m_Message;

    /// <summary>
    /// Construct a command result
    /// </summary>
    /// <param name="commandID">The command ID (which will be specified in a CommandRequest</param>
    /// <param name="status">The status of the command</param>
    /// <param name="failureReason">Any failure reason, in case of failure</param>    
    public CommandResult(Guid commandID, CommandStatus status, string failureReason)
    {
      // This overload gives a message of "" rather than null and a percent of 0.
      m_CommandID = commandID;
      m_Status = status;
      m_FailureReason = failureReason;
      m_PercentCompleted = 0;
      m_Message = "";
    }

    /// <summary>
    /// Construct a command result
    /// </summary>
    /// <param name="commandID">The command ID (which will be specified in a CommandRequest</param>
    /// <param name="status">The status of the command</param>
    /// <param name="failureReason">Any failure reason, in case of failure</param>    
    /// <param name="percentCompleted">The percent of the command completed (valid only for commands in progress)</param>    
    /// <param name="message">A free-form message</param>
    public CommandResult(Guid commandID, CommandStatus status, string failureReason, int percentCompleted, string message)
    {
      // The percent is not range-checked, so values outside 0 to 100 are kept as given.
      m_CommandID = commandID;
      m_Status = status;
      m_FailureReason = failureReason;
      m_PercentCompleted = percentCompleted;
      m_Message = message;
    }

    /// <summary>
    /// The command ID
    /// </summary>
    public Guid CommandID
    {
      get { return m_CommandID; }
    }

    /// <summary>
    /// The command Status
    /// </summary>
    public CommandStatus Status
    {
      get { return m_Status; }
    }

    /// <summary>
    /// The failure reason (only for failed commands, empty or null otherwise).
    /// </summary>
    public string FailureReason
    {
      get { return m_FailureReason; }
    }

    /// <summary>
    /// The percent completed for commands in progress (for commands that are not in progress, this is 
    /// undefined until completed).
    /// </summary>
    public int PercentCompleted
    {
      get { return m_PercentCompleted; }
    }

    /// <summary>
    /// The message (free form/auxiliary)
    /// </summary>
    public string Message
    {
      get { return m_Message; }
    }
  }
}
