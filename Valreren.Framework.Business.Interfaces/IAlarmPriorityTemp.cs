/*
 * Read-only view of a temporary priority for one alarm, identified by owner name, group and alarm
 * number.
 */
namespace Valreren.Framework.Business.Interfaces
{
  public interface IAlarmPriorityTemp 
  {
    string OwnerName { get; }
    int    Group { get; }
    int    AlarmNo { get; }
    string AlarmText { get; } // no set in the interface
    int    TemporaryPriority { get; }
  }
}
