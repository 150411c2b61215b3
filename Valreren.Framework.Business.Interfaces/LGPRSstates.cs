namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Current state of LGPRS node
	/// </summary>
	public enum LGPRSstates
	{
		/// <summary>
		/// NotEnabled is zero and therefore the default state of an unset value.
		/// </summary>
		NotEnabled = 0,
		Active = 1,
		Inactive = 2,
		CMNinError = 3,
		LGMSinError = 4,
		// Named so by the business layer (Valreren.Business).
		online = 5,
	}
}
