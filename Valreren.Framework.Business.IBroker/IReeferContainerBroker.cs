/*
 * Defines the command kinds and results a reefer container broker works with. Each BrokerCommand
 * subclass hands its ContainerAction as an int, a display text and a params object to the
 * BrokerCommand base. The params object carries the target's Id and ContainerID, read at
 * construction time. ContainerDeleteResult gathers the outcome of a delete, one entry per
 * container. The params and result classes are Serializable, so they can be serialized with the
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  #region ContainerAction
  /// <summary>
  /// Each value is cast to int and passed to BrokerCommand as the command number, so changing a
  /// number changes the command that is sent.
  /// </summary>
  public enum ContainerAction
  {
    Delete                          = 0,
    MarkSpecial                     = 1,
    AckAlarms                       = 2,
    ChangeLocation                  = 3,
    StartDefrost                    = 4,
    ChangeSetpoint                  = 5,
    ChangeHumSetpoint               = 6,
    ChangeO2Setpoint                = 7,
    ChangeCO2Setpoint               = 8,
    ChangeVentAbsSetpoint           = 9,
    StartPTI                        = 10,
    QuickPoll                       = 11,
    ChangeContainerID               = 12,
    QuickLogin                      = 13,
    // Named so by the business layer (Valreren.Business).
    InitialiseController            = 14,
    QuickLogout                     = 15
  }
  #endregion

  /// <summary>
  /// targetReefer must not be null, because its Id and ContainerID are read in the base call.
  /// </summary>
  public class StartDefrostBrokerCommand : BrokerCommand
  {
    public StartDefrostBrokerCommand(ICommandable reeferBroker, IReeferContainer targetReefer, string requester, IConfirmCommand confirmDialog)
      : base(reeferBroker, (int)ContainerAction.StartDefrost, "Start Defrost", new StartDefrostParams(targetReefer.Id, targetReefer.ContainerID), requester, confirmDialog, false)
    { }
  }

  /// <summary>
  /// Adds the new setpoint to the container target held by ContainerCommandParams; the value is set
  /// once in the constructor and is read-only after that.
  /// </summary>
  [Serializable]
  public class ChangeSetpointParams : ContainerCommandParams
  {
    #region Private members

    double m_NewSetpoint;

    #endregion

    #region Constructor

    public ChangeSetpointParams(Guid targetContainer, string contID, double newSetpoint): 
      base(targetContainer, contID)
    {
      m_NewSetpoint = newSetpoint;
    }

    #endregion

    #region Properties

    public double NewSetpoint
    {
      get
      { 
        return m_NewSetpoint;
      } 
    }

    #endregion
  }


  public class ChangeSetpointBrokerCommand : BrokerCommand
  {
    /// <summary>
    /// The display text is built from Sign and F1 formatting: 5 gives Change setpoint to +5.0 and
    /// -18 gives Change setpoint to -18.0, each followed by the unit.
    /// </summary>
    public ChangeSetpointBrokerCommand(ICommandable reeferBroker, IReeferContainer targetReefer, double newSetpoint, string requester, IConfirmCommand confirmDialog)
      : base(reeferBroker, (int)ContainerAction.ChangeSetpoint, "Change setpoint to " + Sign(newSetpoint) + newSetpoint.ToString("F1") + " �C", new ChangeSetpointParams(targetReefer.Id, targetReefer.ContainerID, newSetpoint), requester, confirmDialog, false)
    { }

    /// <summary>
    /// Returns + for zero and positive values and an empty string for negatives, because ToString
    /// already writes the minus; 0 therefore shows as +0.0.
    /// </summary>
    static string Sign(double d)
    {
      if (d < 0) return "";
      else return "+";
    }
  }

  /// <summary>
  /// Carries the replacement ID alongside the current ContainerID that the base params hold.
  /// </summary>
  [Serializable]
  public class ChangeContainerIDParams : ContainerCommandParams
  {
    #region Private members

    string m_NewID;

    #endregion

    #region Constructor

    public ChangeContainerIDParams(Guid targetContainer, string contID, string newID)
      : base(targetContainer, contID)
    {
      m_NewID = newID;
    }

    #endregion

    #region Properties

    public string NewID
    {
      get
      {
        return m_NewID;
      }
    }

    #endregion
  }

  /// <summary>
  /// newID is appended as given, so a null or empty newID leaves the text ending after "to ".
  /// </summary>
  public class ChangeContainerIDBrokerCommand : BrokerCommand
  {
    public ChangeContainerIDBrokerCommand(ICommandable reeferBroker, IReeferContainer targetReefer, string newID, string requester, IConfirmCommand confirmDialog)
      : base(reeferBroker, (int)ContainerAction.ChangeContainerID, "Change Container ID to " + newID, new ChangeContainerIDParams(targetReefer.Id, targetReefer.ContainerID, newID), requester, confirmDialog, false)
    { }
  }

  /// <summary>
  /// Builds a QuickPoll command whose display text is Refresh.
  /// </summary>
  public class QuickPollBrokerCommand : BrokerCommand
  {
    public QuickPollBrokerCommand(ICommandable reeferBroker, IReeferContainer targetReefer, string requester, IConfirmCommand confirmDialog)
      : base(reeferBroker, (int)ContainerAction.QuickPoll, "Refresh", new QuickPollParams(targetReefer.Id, targetReefer.ContainerID), requester, confirmDialog, false)
    { }
  }

  /// <summary>
  /// Records the outcome of one delete request. Failures are stored per container ID, successes are
  /// appended to a list, and NoOfDeleted is worked out from the requested total minus the failures,
  /// not from that list.
  /// </summary>
  [Serializable]
  public class ContainerDeleteResult
  {
    /// <summary>
    /// Values 1, 2 and 4 are separate bits that can be combined for one container. Each later name
    /// is an alias for one of these bits, so PluggedIn equals StillCommunicating and NotFound
    /// equals DidNotExist, and ToString on a shared value may show any of its names.
    /// </summary>
    [Flags]
    public enum FailureReason
    {
      None                  = 0,
      StillCommunicating    = 1,
      HasUnackedAlarms      = 2,
      DidNotExist           = 4,
      // Named so by the business layer (Valreren.Business).
      ContainerIsCommunicating = StillCommunicating,
      PluggedIn             = StillCommunicating,
      UnackedAlarmsExists   = HasUnackedAlarms,
      AlarmActive           = HasUnackedAlarms,
      ContainerDoesNotExist = DidNotExist,
      DoesNotExist          = DidNotExist,
      NotFound              = DidNotExist
    }

    /// <summary>
    /// Set only in the constructor; NoOfDeleted relies on it instead of counting DeletedContainers.
    /// </summary>
    int                                 TotalToDelete_;
    /// <summary>
    /// Keyed by container ID, so each ID appears once, with all its reasons OR-ed together.
    /// </summary>
    Dictionary<string, FailureReason>   NotDeleted_;
    List<string>                        Deleted_;

    public ContainerDeleteResult(int totalToDelete)
    {
      TotalToDelete_ = totalToDelete;
      NotDeleted_    = new Dictionary<string, FailureReason>();
      Deleted_       = new List<string>();
    }

    /// <summary>
    /// Example: a total of 5 with two IDs in NotDeleted gives 3, whether or not AddDeleted was ever
    /// called.
    /// </summary>
    public int NoOfDeleted
    {
      get
      {
        return TotalToDelete_ - NotDeleted_.Count;
      }
    }

    public int NoOfNotDeleted
    {
      get
      {
        return NotDeleted_.Count;
      }
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so a caller that changes it also changes both
    /// counts.
    /// </summary>
    public Dictionary<string, FailureReason> NotDeletedContainers
    {
      get
      {
        return NotDeleted_;
      }
    }

    public List<string> DeletedContainers
    {
      get
      {
        return Deleted_;
      }
    }

    /// <summary>
    /// Example: adding HasUnackedAlarms to an ID that already holds StillCommunicating stores 3,
    /// with both bits set; repeating a reason leaves the value as it was. A null containerID throws
    /// from the dictionary lookup.
    /// </summary>
    public void AddNotDeleted(string containerID, FailureReason reason)
    {
      if (NotDeleted_.ContainsKey(containerID))
      {
        FailureReason fr = NotDeleted_[containerID];
        fr |= reason;
        NotDeleted_[containerID] = fr;
      }
      else
      {
        NotDeleted_[containerID] = reason;
      }
    }

    /// <summary>
    /// Appends without checking for duplicates or for NotDeleted entries, so
    /// DeletedContainers.Count can differ from NoOfDeleted.
    /// </summary>
    public void AddDeleted(string containerID)
    {
      Deleted_.Add(containerID);
    }
  }
}
