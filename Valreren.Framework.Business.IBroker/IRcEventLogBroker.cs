/*
 * Declares how RcGeneralEvent entries are submitted and read for IRcEventLog: the whole log or one
 * container's log, current or archived by file name, plus the latest event and a location text for
 * a container.
 */
using System.Collections.Generic;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  #region IRcEventLogBroker

  /// <summary>
  /// Interface to a Broker for IRcEventLog
  /// </summary>
  public interface IRcEventLogBroker : IBroker<IRcEventLog>, ICommandable
  {
    #region Methods

    void RcSubmitEvent(RcGeneralEvent oEvent);

    RcGeneralEvent GetLatestEvent();

    List<RcGeneralEvent> GetFullRcEventLog(bool NewestNNOnly, int NoOfLogsToFetch, int BackTo_ID);

    List<RcGeneralEvent> GetContainerEventLog(string contID, bool currentLog, string historicLogName, int backTo_ID);

    List<string> GetArchivedEventFileNames(string contID);

    string GetLocationForEvent(IReeferContainer cont);

    #endregion
  }

  #endregion
}
