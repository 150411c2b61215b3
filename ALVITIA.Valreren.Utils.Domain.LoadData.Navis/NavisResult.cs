#region

using System;
using ValrerenTimeHandling;
using TimeKeeping = ValrerenTimeHandling.ValrerenTime;

#endregion

namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	/// <summary>
	/// Container class for a NAVIS result
	/// </summary>
	public class NavisResult
	{
		DateTime _created;
		NavisRecord[] _records;
		Rejected[] _rejected;

		/// <summary>
		/// Constructs a NAVIS result
		/// </summary>
		/// <param name="records">Accepted records (boxes)</param>
		/// <param name="rejected">Rejected lines = boxes</param>
		public NavisResult(NavisRecord[] records, Rejected[] rejected)
		{
			// Creation time is taken from the shared clock in UTC when the result is built, not
			// when the input was read.
			_created = TimeKeeping.UtcNow;
			_records = records;
			_rejected = rejected;
		}

		/// <summary>
		/// Both arrays are handed out as given, so callers share them with this result.
		/// </summary>
		public NavisRecord[] Records { get { return _records; } }
		public Rejected[] RejectedRecords { get { return _rejected; } }
	}
}
