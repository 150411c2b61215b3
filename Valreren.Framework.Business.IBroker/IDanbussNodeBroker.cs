using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// Interface to a Broker for IDanbusNode
  /// </summary>
  public interface IDanbussNodeBroker : IBroker<Valreren.Framework.Business.Interfaces.IDanbussNode>, ICommandable
  {
    bool AnyGroupWithNoOnlineMaster { get; }
    /// <summary>
    /// The master is identified by Guid. The group number is a byte, 0 to 255.
    /// </summary>
    void SetMastergroup(Guid master, byte masterGroup);

    /// <summary>
    /// returns a list of devices that are offline
    /// </summary>
    /// <returns>list of id's for offline modules</returns>
    List<string> GetOfflineDevices();

    /// <summary>
    /// Removes the devices that are currently offline
    /// </summary>
    /// <param name="itemsThatWereRemoved">the ones removed</param>
    /// <param name="offlineItemsThatWereNotRemoved">the ones not removed</param>
    /// <returns>number of offline devices removed</returns>
    int RemoveOfflineDevices(out List<string> itemsThatWereRemoved, out List<string> offlineItemsThatWereNotRemoved);

    bool ResetAllStatisticsDeltas();

    /// <summary>
    /// Here nodes are addressed by a net byte and a node byte, not by Guid as in SetMastergroup.
    /// </summary>
    bool SetNodeDescription(byte net, byte node, string newText);
  }
}
