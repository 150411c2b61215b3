using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// CommResultEnum type declaration
	/// </summary>
	[Serializable]
	public enum CommResultEnum
	{
		/// <summary>
		/// Numbers are explicit, so existing codes must stay the same.
		/// </summary>
		GenValid = 0,
		GenInvalid = 1,
		GenNoResponse = 2,
		MasterOffline = 3,
		Undefined = 4,
		// Named so by the business layer (Valreren.Business).
		Busy = 5,
		GeneralError = GenInvalid,
		NotInUse = MasterOffline,
		Offline = GenNoResponse,
		Online = GenValid,
		Successful = GenValid,
	}
}
