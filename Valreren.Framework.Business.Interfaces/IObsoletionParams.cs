using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters for when containers go obsolete
	/// </summary>
	public interface IObsoletionParams
	{
		/// <summary>
		/// True if containers should go obsolete
		/// </summary>
		bool ObsoletionEnabled { get; }

		/// <summary>
		/// The time until a powerline container is considered obsolete (no data)
		/// </summary>
		TimeSpan ObsoletionTime_PWR { get; }

		/// <summary>
		/// The time until an RDCi connected containr is considered obsolete (no data)
		/// </summary>
		int ObsoletionTime_RDCi { get; }

		/// <summary>
		/// The time until an External connected containr is considered obsolete (no data)
		/// </summary>
		TimeSpan ObsoletionTime_EXT { get; }

		/// <summary>
		/// The time until an LGPRS containr is considered obsolete (no data)
		/// </summary>
		TimeSpan ObsoletionTime_LGPRS { get; }
	}
}
