namespace Valreren.Business.Broker
{
  using Valreren.Business.Alarms;
  using System;

  /// <summary>
  /// Event for Event Log when a new alarm has occurred
  /// </summary>
  public class NewAlarmEventArgs : EventArgs
  {
    /// <summary>
    /// The alarm is set once at construction and exposed read-only, so handlers all see the same
    /// instance.
    /// </summary>
    private Alarm     m_NewAlarm;

    /// <summary>
    /// Constructor
    /// </summary>
    public NewAlarmEventArgs(Alarm newAlarm)
    {
      m_NewAlarm    = newAlarm;
    }

    /// <summary>
    /// Get the new alarm
    /// </summary>
    public Alarm NewAlarm { get { return m_NewAlarm; } }
  }
}
