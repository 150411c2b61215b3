using System;
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  #region MonitorNamingResult

  /// <summary>
  /// Result of TrySetMonitorUniqueName. Its newUniqueName is an out parameter, so it is assigned
  /// whatever the result, but is meaningful only with Ok.
  /// </summary>
  public enum MonitorNamingResult
  {
    Ok,
    HasDuplicate,
    InternalError,
    HasNoBuildingOrSite,
    // Named so by the business layer (Valreren.Business).
    Error = 4,
    NameCollision,
    NameWasOK,
    // Named so by the monitor.
    FailNoConnection,
    OkFirstToGiveName,
    OkAfterInstanceWentAway,
    FailNobodyKnows = Error,
  };

  #endregion

  #region
  /// <summary>
  /// Tells SetPrintExportJob whether the job with the given id is updated or deleted.
  /// </summary>
  public enum JobChangeType
  {
    Update,
    Delete,
    // A new job is the third change. The business layer (Valreren.Business) and the client name the changes
    // so; a new job sent without a time window is printed or exported at once (MonitorNodeHandler).
    New,
    Modified = Update, Edit = Update, UpdatePrintExportJob = Update,
    Remove = Delete,
    Create = New, NewPrintExportJob = New, PrintExportNow = New,
  }
  #endregion

  /// <summary>
  /// Interface to a Broker for IMonitorNode
  /// </summary>
  public interface IMonitorNodeBroker : IBroker<IMonitorNode>, ICommandable
  {
    // unique name operations
    MonitorNamingResult TrySetMonitorUniqueName(out string newUniqueName, string userDecidedNamePart,
                                                     string monitorPCmachinename, string usersWindowsLoginName,
                                                     List<string> ipAddresses,
                                                     bool hasRDCnow);
    /// <summary>
    /// Monitors are identified by their unique name string in all of these calls.
    /// </summary>
    bool IsMonitorAllowedToStart(string uniqueName);
    void SetRDCstatus(string uniqueName, bool onlineNow);
    void ImAlive(string uniqueName);
    void ImClosing(string uniqueName);
    bool RemoveMonitorNode(string uniqueName);
    string GetDefaultPCname(string machineName);

    // job operations
    bool SetPrintExportJob(string uniqueName, JobChangeType jobChangeType, string id, string jobTitle,
                                        string containerListName,
                                        PrintExportTargets printExportTarget, string printerName,
                                        FileNamingMethods method, string folderPath, string fileName,
                                        bool landscape, DateTime timeOfFirst, DateTime timeOfLast, TimeSpan interval,
                                        bool useLmt);
    void CalcNextPrintExportTime(string uniqueName, string id);
    List<string> GetPrintExportJobsUsingList(string whichList);
    bool DeletePrintExportJobsUsingList(string whichList);


    void UpdateSystemAlarm(bool inAlarm, string desc, int autoDisappearDelay, bool autoAck, bool autoDisappAtAck, string user, bool makeDisappear);

    /// <summary>
    /// Unlike IDanbussNodeBroker, this version has no list of offline items that were not removed.
    /// </summary>
    int RemoveOfflineDevices(out List<string> itemsThatWereRemoved);
  }
}
