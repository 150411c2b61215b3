/*
 * Defines the kinds of planning-interface messages the protocol distinguishes.
 */
namespace Valreren.Domain.Protocol.Comspec.Messages
{
  public enum MessageType
  {
    Initialize,
    ReeferData,
    ReeferDelete,
    ReeferKeyChange,
    ReeferMonitor,
    ReloadAllReeferData,
    ReeferMonitorRequest,
    ImAlive
  }
}
