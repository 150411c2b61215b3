using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// The server-side face of the statistics broker: the PLS interface, the load data handler and
  /// running commands report into the statistics through it.
  /// </summary>
  public interface IStatisticsBrokerBusiness : IStatisticsBroker
  {
    Valreren.Business.Stats.Statistics GetStatistics();
    void SetLastSlave(string containerID);
    void SetLoadDataStatus(LoadDataStatus status);
    void SetPLSConnectionStatus(bool connected);
    void RegisterCommunicationStatistics(float commQuality, float commQuantity);
    void RegisterPollRoundCompleted(byte masterGroup);
    void SetCurrentCommand(string command);
    void SetCurrentCommandStep(string step);
    void SetCurrentCommandStatus(string status);
    void SetCurrentCommandFailureReason(string reason);
    void SetCurrentCommandRouting(string routing);
  }
}
