using System;

namespace Valreren.Utilities
{
  /// <summary>
  /// Marshalls a request to execute a command. The general idea here is to provide a common interface
  /// for requesting commands across remoting boundaries without having to go through Managed Extensions.
  /// This allow us to execute commands across languages supporting managed code (C#, C++/CLI), which we could
  /// not do if we passed them directly.
  /// </summary>
  [Serializable]
  public class CommandRequest
  {
    /// <summary>
    /// An int is used rather than a typed enum so the request can cross remoting between C# and
    /// C++/CLI.
    /// </summary>
    private int m_Command;
    private string m_Description;
    private CommandParams m_Params;
    private string m_Requester;
    private bool m_Syncrhonous;
    /// <summary>
    /// Requests built without an id keep Guid.Empty, which does not tell them apart from one
    /// another.
    /// </summary>
    private Guid m_ID = Guid.Empty;

    /// <summary>
    /// Construct a command request
    /// </summary>
    /// <param name="command">The command, mapping to a key defined in an enum in Utilities.h</param>
    /// <param name="description">A short description of the command (no required format)</param>
    /// <param name="params">The command parameters</param>
    /// <param name="requester">The name of the requesting user</param>
    public CommandRequest(int command, string description, CommandParams @params, string requester, bool doSyncrhonously)
    {
      m_Command = command;
      m_Description = description;
      m_Params = @params;
      m_Requester = requester;
      m_Syncrhonous = doSyncrhonously;
    }

    /// <summary>
    /// Construct a command request
    /// </summary>
    /// <param name="command">The command, mapping to a key defined in an enum in Utilities.h</param>
    /// <param name="description">A short description of the command (no required format)</param>
    /// <param name="params">The command parameters</param>
    /// <param name="requester">The name of the requesting user</param>
    /// <param name="idToUse">The command ID to use</param>
    public CommandRequest(int command, string description, CommandParams @params, string requester, bool doSyncrhonously, Guid idToUse)
      : this(command, description, @params, requester, doSyncrhonously)
    {
      // The shorter constructor runs first, so only the id differs between the two overloads.
      m_ID = idToUse;
    }

    /// <summary>
    /// The command key
    /// </summary>
    public int CommandKey
    {
      get { return m_Command; }
    }

    /// <summary>
    /// The command description (free form)
    /// </summary>
    public string Description
    {
      get { return m_Description; }
    }

    /// <summary>
    /// The command Parameters
    /// </summary>
    public CommandParams Params
    {
      get { return m_Params; }
    }

    /// <summary>
    /// The command requester
    /// </summary>
    public string Requester
    {
      get { return m_Requester; }
    }

    /// <summary>
    /// Whether or not to execute the command synchronously (blocking) as opposed to executing it asynchronously (nonblocking).
    /// </summary>
    public bool Synchronous
    {
      get { return m_Syncrhonous; }
    }

    /// <summary>
    /// The command ID
    /// </summary>
    public Guid ID
    {
      get { return m_ID; }
    }
  }
}
