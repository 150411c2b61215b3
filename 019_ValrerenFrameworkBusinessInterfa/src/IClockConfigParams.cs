namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// MainRule sets whether this clock follows the main PC clock or runs independently.
	/// </summary>
	public enum ClockConfigMainRule		{ EqualsMainPCclock, Independent,
		// Named so by the business layer (017).
		ExternalSyncSource = 2,
		ValrerenSystemTime,
	}
	public enum ClockConfigControlOrigin	{ Externally, BothInternAndExtern,
		// Named so by the business layer (017).
		Manual = 2,
	}
	public enum ClockConfigLMTsetMethod	{ ByTimeZones, ByAdvanceRetard,
		// Named so by the business layer (017).
		Internal = 2,
		Manual,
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
