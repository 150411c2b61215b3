using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters for the fourpole
	/// </summary>
	public interface IFourPoleParams
	{
		/// <summary>
		/// True if the four pole "cut off below limit" alarm is enabled. If not, containers will not get the alarm.
		/// </summary>
		bool CutOffOutOfRangeAlarmWhileTimerIsRunningEnabled { get; }

		/// <summary>
		/// True if the four pole "defrosting too long" alarm is enabled. If not, containers will not get the alarm.
		/// </summary>
		bool DefrostingTooLongAlarmEnabled { get; }

		/// <summary>
		/// True if the four pole "FMM offline" alarm is enabled. If not, the FMM will not get the alarm.
		/// </summary>
		bool FMMOfflineAlarmEnabled { get; }

		/// <summary>
		/// The time from all signals off until the four pole is considered disconnected
		/// </summary>
		TimeSpan TimeFromAllSignalsOffToDisconnected { get; }

		/// <summary>
		/// The time to wait from the start of monitoring (container plugged in) before the four pole enables 
		/// the cut off below limit alarm
		/// </summary>
		TimeSpan CutOffTimeAfterPlugIn { get; }

		/// <summary>
		/// The time the four pole waits from the start of a defrost cycle before enabling the cut off below
		/// limit alarm
		/// </summary>
		TimeSpan CutOffTimeAfterDefrost { get; }

		/// <summary>
		/// The time from defrost start to the four pole giving the alarm that defrosting is taking longer
		/// than expected.
		/// </summary>
		TimeSpan DefrostingTooLongTimeLimit { get; }

		/// <summary>
		/// The time from an FMM goes offline until the FMM gives an "FMM offline" alarm.
		/// </summary>
		TimeSpan FMMOfflineAlarmDelay { get; }
	}
}
