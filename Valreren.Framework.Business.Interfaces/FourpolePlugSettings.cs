/*
 * Holds a plug number and the bay, row and tier numbers of its position, and formats the position
 * as a location code. The parameterless constructor sets all four numbers to -1.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for FourpolePlugSettings.
	/// </summary>
	[Serializable]
	public class FourpolePlugSettings
	{
		private int m_PlugNo;
		private int m_BayNo;
		private int m_RowNo;
		private int m_TierNo;

		public int PlugNo { get => m_PlugNo; set => m_PlugNo = value; }

		public int BayNo { get => m_BayNo; set => m_BayNo = value; }

		public int RowNo { get => m_RowNo; set => m_RowNo = value; }

		public int TierNo { get => m_TierNo; set => m_TierNo = value; }

		/// <summary>
		/// Each part is zero-padded to at least two digits, so bay 5, row 0, tier 82 gives
		/// "050082". Row may be 0, but bay and tier must be positive; otherwise the result is
		/// empty, as it is for the -1 defaults.
		/// </summary>
		public string Location
		{
			get
			{
				if (BayNo > 0 && RowNo >= 0 && TierNo > 0)
					return BayNo.ToString("D2") + RowNo.ToString("D2") + TierNo.ToString("D2");
				else
					return string.Empty;
			}
		}

		public FourpolePlugSettings()
		{
			PlugNo = -1;
			BayNo = -1;
			RowNo = -1;
			TierNo = -1;
		}

		public FourpolePlugSettings(int plugNo, int bayNo, int rowNo, int tierNo)
		{
			PlugNo = plugNo;
			BayNo = bayNo;
			RowNo = rowNo;
			TierNo = tierNo;
		}
	}
}
