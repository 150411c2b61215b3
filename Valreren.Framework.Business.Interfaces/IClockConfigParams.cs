namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// MainRule sets whether this clock follows the main PC clock or runs independently.
	/// </summary>
	public enum ClockConfigMainRule		{ EqualsMainPCclock, Independent,
		// The same two rules as the business layer's defaults (017: a terminal follows the main
		// PC, a ship keeps its own time) and the client's views name them.
		ExternalSyncSource = EqualsMainPCclock, AllClocksOnMainPC = EqualsMainPCclock, Main = EqualsMainPCclock, WindowsDateGovernsZone = EqualsMainPCclock,
		ValrerenSystemTime = Independent, RespectValrerenClock = Independent, ValrerenGovernsZone = Independent,
	}
	public enum ClockConfigControlOrigin	{ Externally, BothInternAndExtern,
		// The same two origins as the business layer (017: set by hand in VALREREN too) and the
		// client's views name them.
		SetOnMainPCOnly = Externally, ExternalChangingOnly = Externally,
		Manual = BothInternAndExtern, SetOnMainPC = BothInternAndExtern, BothExternalAndInternalChanging = BothInternAndExtern,
	}
	public enum ClockConfigLMTsetMethod	{ ByTimeZones, ByAdvanceRetard,
		// The same two methods as the business layer (017: a terminal's LMT follows its time
		// zone, a ship's is stepped by hand) and the client's views name them.
		Internal = ByTimeZones, NoLMTsetMethod = ByTimeZones, AccordingToExternalTimeZone = ByTimeZones,
		Manual = ByAdvanceRetard, AdvanceRetardOnly = ByAdvanceRetard, AccordingToDeviation = ByAdvanceRetard,
	}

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
