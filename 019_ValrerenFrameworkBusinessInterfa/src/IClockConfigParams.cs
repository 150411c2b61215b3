namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// MainRule sets whether this clock follows the main PC clock or runs independently.
	/// </summary>
	public enum ClockConfigMainRule		{ EqualsMainPCclock, Independent }
	public enum ClockConfigControlOrigin	{ Externally, BothInternAndExtern }
	public enum ClockConfigLMTsetMethod	{ ByTimeZones, ByAdvanceRetard }

	public interface IClockConfigParams
	{
    ClockConfigMainRule      MainRule { get; } 
    ClockConfigControlOrigin WhereToSet { get; }
    /// <summary>
    /// LargeUTCchangeLimit gives the threshold for this warning.
    /// </summary>
    bool                     WarnIfLargeUTCchange { get; }
    bool                     AllowUTCSyncFromExternalSource { get; }
    bool                     AllowLMTSyncFromExternalSource { get; }
    int                      LargeUTCchangeLimit { get; }
    /// <summary>
    /// When set to ByAdvanceRetard, the local time is stepped by AdvanceRetardStepSize.
    /// </summary>
    ClockConfigLMTsetMethod  HowSetLMT { get; }
    int                      AdvanceRetardStepSize { get; }
	}
}
