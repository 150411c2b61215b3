using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The DebugEventEnum type declaration.
	/// </summary>
	[Serializable]
	public enum DebugEventEnum
	{
		/// <summary>
		/// Numbers are explicit, so they must stay stable if stored or sent.
		/// </summary>
		EnteredDebugMode=0, ExitedDebugMode=1, PollResult=2, DeletedSlaveFromMaster=3, NoChange=4,
		// Named so by the business layer (Valreren.Business).
		EnteringManuel = EnteredDebugMode,
		Ready = ExitedDebugMode,
	}
}
