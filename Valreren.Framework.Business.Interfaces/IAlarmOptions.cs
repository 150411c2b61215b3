/*
 * Read-only settings for alarm surveillance, covering loss of power, setpoint deviation, command
 * duration, GMS sending stops and wrong ID. Most features pair an enabled flag with a delay, limit
 * or delta.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	public interface IAlarmOptions
	{
		TimeSpan LossOfPowerAlarmDelay { get; }
		bool LossOfPowerSurveillanceEnabled { get; }
		bool SetpointAlarmsEnabled {get; }
		double SetpointDelta {get; }
		bool CommandAlarmsEnabled {get; }
		TimeSpan CommandDurationLimit {get; }
		bool GMSsendingStopsAlarmEnabled { get; }
		int GMSsendingStopsAlarmDelay { get; }
		bool HarbourMode { get; }
    TimeSpan WrongIDalarmDelay { get; }
    bool WrongIDsurveillanceEnabled { get; }
	}
}
