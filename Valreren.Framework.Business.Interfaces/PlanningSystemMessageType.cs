using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The types of messages exchanged with the planning system
	/// </summary>
	[Serializable]
	public enum PlanningSystemMessageType
	{
		/// <summary>
		/// The enum is serializable, so these numbers cross the wire; keep them fixed.
		/// </summary>
		ReeferData = 0,
		ReeferMonitor = 1,
		ReeferDelete = 2,
		ReeferMonitorRequest = 3,
		RecallAllReeferData = 4,
		ReeferKeyChange = 5,
		Alive = 6,
		Initialize = 7,
		/// <summary>
		/// Fallback for messages whose type cannot be matched.
		/// </summary>
		Unknown = 8
	}
}
