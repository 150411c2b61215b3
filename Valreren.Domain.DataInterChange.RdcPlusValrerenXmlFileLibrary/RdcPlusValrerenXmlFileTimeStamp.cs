/*
 * Pairs DateTimeLmt and DateTimeUtc with an IsUsed flag that stays false until SetAll accepts a
 * pair.
 */
using System;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
	[Serializable]
	public class RdcPlusValrerenXmlFileTimeStamp
	{
		public RdcPlusValrerenXmlFileTimeStamp()
		{
			IsUsed = false;
		}

		public DateTime DateTimeLmt { get; set; }
		public DateTime DateTimeUtc { get; set; }
		public bool IsUsed { get; set; }

		public bool SetAll(DateTime lmt, DateTime utc)
		{
			// Either bound value rejects the pair and leaves the object unchanged.
			if ((lmt.Equals(DateTime.MinValue))
				|| (lmt.Equals(DateTime.MaxValue))
				|| (utc.Equals(DateTime.MinValue))
				|| (utc.Equals(DateTime.MaxValue)))
				return false;

			DateTimeLmt = lmt;
			DateTimeUtc = utc;
			IsUsed = true;
			return true;
		}
	}
}
