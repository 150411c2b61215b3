/*
 * Keeps the latest absolute traffic counters reported for one node and hands out differences
 * against two separate baselines. Update overwrites the totals and marks them valid. A drop in the
 * transmission count first clears the totals and both baselines. The GUI baseline moves only when
 * ResetGUIdeltas is called, so repeated GetGUIdeltas calls keep returning growing values. The
 * GALDALOR baseline moves on every successful GetDeltaValuesGALDALOR call. Update and
 * ResetGUIdeltas both raise GUIstatDeltasUpdated so listeners can re-read the GUI deltas.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for DanbussNodeStatistics.
	/// </summary>
	[Serializable]
	public class DanbussNodeStatistics
	{
		/// <summary>
		/// Raised with null event args after each Update and each ResetGUIdeltas, and handlers run
		/// on the caller's thread before that method returns.
		/// </summary>
		public event EventHandler GUIstatDeltasUpdated;
		
		/// <summary>
		/// Value type: the copy returned by GetTotals is independent, while Reset and Preset called
		/// on the struct fields below change those fields in place. The delta getters treat a
		/// counter of -1 as having no value.
		/// </summary>
		[Serializable]
		public struct Stats
		{
			public bool IsMaster;
			public bool IsComPort;
			public int TotalTransmissions;
			public int TotalRetrans;
			public int NoOfRejects;
			public int NoOfDataErrors;
			public int NoOfDeadNode;
			public int NoOfLateAnswer;
			public int NoOfNoAnswer;
			
			public void Reset()
			{
				IsMaster = false;
				IsComPort = false;
				TotalTransmissions = 0;
				TotalRetrans = 0;
				NoOfRejects = 0;
				NoOfDataErrors = 0;
				NoOfDeadNode = 0;
				NoOfLateAnswer = 0;
				NoOfNoAnswer = 0;
			}
			
			/// <summary>
			/// Copies every field, flags included; used to move a baseline up to the current
			/// totals.
			/// </summary>
			public void Preset(Stats stats)
			{
				IsMaster = stats.IsMaster;
				IsComPort = stats.IsComPort;
				TotalTransmissions = stats.TotalTransmissions;
				TotalRetrans = stats.TotalRetrans;
				NoOfRejects = stats.NoOfRejects;
				NoOfDataErrors = stats.NoOfDataErrors;
				NoOfDeadNode = stats.NoOfDeadNode;
				NoOfLateAnswer = stats.NoOfLateAnswer;
				NoOfNoAnswer = stats.NoOfNoAnswer;
			}
			
			/// <summary>
			/// Sets each counter to -1 but leaves IsMaster and IsComPort unchanged. The delta
			/// getters call this first, so a counter whose total is -1 comes back as -1 rather than
			/// as a difference.
			/// </summary>
			public void PresetToUndefined()
			{
				TotalTransmissions = -1;
				TotalRetrans = -1;
				NoOfRejects = -1;
				NoOfDataErrors = -1;
				NoOfDeadNode = -1;
				NoOfLateAnswer = -1;
				NoOfNoAnswer = -1;
			}
			
			/// <summary>
			/// Compares all nine fields. It is an overload taking Stats, so object.Equals and
			/// GetHashCode keep their default behaviour.
			/// </summary>
			public bool Equals(Stats other)
			{
				return (IsMaster == other.IsMaster &&
				        IsComPort == other.IsComPort &&
				        TotalTransmissions == other.TotalTransmissions &&
						TotalRetrans == other.TotalRetrans &&
						NoOfRejects == other.NoOfRejects &&
						NoOfDataErrors == other.NoOfDataErrors &&
						NoOfDeadNode == other.NoOfDeadNode &&
						NoOfLateAnswer == other.NoOfLateAnswer &&
						NoOfNoAnswer == other.NoOfNoAnswer);
			}
		}
		
		/// <summary>
		/// Latest absolute values from Update; zeroed by Reset.
		/// </summary>
		private Stats m_Totals = new Stats();
		/// <summary>
		/// Baseline for GetDeltaValuesGALDALOR, advanced to m_Totals on each successful call.
		/// </summary>
		private Stats m_LastDeltaTotalsGALDALOR = new Stats();
		/// <summary>
		/// Baseline for GetGUIdeltas, advanced only by ResetGUIdeltas.
		/// </summary>
		private Stats m_LastDeltaTotalsGUI = new Stats();
		/// <summary>
		/// False until the first Update after construction or Reset. While it is false, both delta
		/// getters return false and leave the caller's struct untouched.
		/// </summary>
		private bool m_Valid = false;
		
		public DanbussNodeStatistics()
		{
			Reset();
		}
		
		/// <summary>
		/// Zeroes the totals and both baselines, so deltas read after the next Update equal that
		/// update's totals.
		/// </summary>
		public void Reset()
		{
			m_Totals.Reset();
			m_LastDeltaTotalsGALDALOR.Reset();
			m_LastDeltaTotalsGUI.Reset();
			
			m_Valid = false;
		}
		
		public void ResetGUIdeltas()
		{
			// Sets the GUI baseline to the current totals, so the next GUI deltas start from zero.
			// The GALDALOR baseline is not touched.
			m_LastDeltaTotalsGUI.Preset(m_Totals);
			
			if (GUIstatDeltasUpdated != null)
				GUIstatDeltasUpdated(this, null);
		}
		
		/// <summary>
		/// Subtracts the GUI baseline from m_Totals without moving the baseline, so two calls in a
		/// row give the same result. Example: total transmissions 500 against a baseline of 400
		/// gives 100.
		/// </summary>
		public bool GetGUIdeltas(ref Stats delta)
		{
			if (m_Valid)
			{
				delta.PresetToUndefined();
				
				delta.IsMaster = m_Totals.IsMaster;
				delta.IsComPort = m_Totals.IsComPort;
				
				if (m_Totals.TotalTransmissions != -1)
					delta.TotalTransmissions = m_Totals.TotalTransmissions - m_LastDeltaTotalsGUI.TotalTransmissions;
				if (m_Totals.TotalRetrans != -1)
					delta.TotalRetrans = m_Totals.TotalRetrans - m_LastDeltaTotalsGUI.TotalRetrans;
				if (m_Totals.NoOfRejects != -1)
					delta.NoOfRejects = m_Totals.NoOfRejects - m_LastDeltaTotalsGUI.NoOfRejects;
				if (m_Totals.NoOfDataErrors != -1)
					delta.NoOfDataErrors = m_Totals.NoOfDataErrors - m_LastDeltaTotalsGUI.NoOfDataErrors;
				if (m_Totals.NoOfDeadNode != -1)
					delta.NoOfDeadNode = m_Totals.NoOfDeadNode - m_LastDeltaTotalsGUI.NoOfDeadNode;
				if (m_Totals.NoOfLateAnswer != -1)
					delta.NoOfLateAnswer = m_Totals.NoOfLateAnswer - m_LastDeltaTotalsGUI.NoOfLateAnswer;
				if (m_Totals.NoOfNoAnswer != -1)
					delta.NoOfNoAnswer = m_Totals.NoOfNoAnswer - m_LastDeltaTotalsGUI.NoOfNoAnswer;
				
				return true;
			}
			
			return false;
		}
		public void Update(bool isMaster, bool isComPort, int totalTransmissions, int totalRetrans, int noOfRejects, int noOfDataErrors, int noOfDeadNode, int noOfLateAnswer, int noOfNoAnswer)
		{
			// Only TotalTransmissions is checked for a drop. Example: stored 500 and reported 30
			// triggers Reset, both baselines become 0, the totals become 30, and the next deltas
			// are 30 instead of -470.
			if (totalTransmissions < m_Totals.TotalTransmissions)
			{
				// PLS went offline at some time => its statistics will have been reset => we reset our own statistics too
				System.Diagnostics.Debug.WriteLine("PLS was offline - statistics reset");
				Reset();
			}
			
			m_Totals.IsMaster = isMaster;
			m_Totals.IsComPort = isComPort;
			m_Totals.TotalTransmissions = totalTransmissions;
			m_Totals.TotalRetrans = totalRetrans;
			m_Totals.NoOfRejects = noOfRejects;
			m_Totals.NoOfDataErrors = noOfDataErrors;
			m_Totals.NoOfDeadNode = noOfDeadNode;
			m_Totals.NoOfLateAnswer = noOfLateAnswer;
			m_Totals.NoOfNoAnswer = noOfNoAnswer;
			
			m_Valid = true;
			
			if (GUIstatDeltasUpdated != null)
				GUIstatDeltasUpdated(this, null);
		}

        /// <summary>
        /// Performs the same subtraction as GetGUIdeltas against its own baseline and then advances
        /// that baseline. A counter that rose by 100 therefore reads 100 on the first call and 0 on
        /// the next.
        /// </summary>
        public bool GetDeltaValuesGALDALOR(ref Stats delta)
		{
			bool ok = false;
			
			if (m_Valid)
			{
				System.Diagnostics.Debug.WriteLine("GetDeltaValues called");
				
				delta.PresetToUndefined();
				
				delta.IsMaster = m_Totals.IsMaster;
				delta.IsComPort = m_Totals.IsComPort;
				
				if (m_Totals.TotalTransmissions != -1)
					delta.TotalTransmissions = m_Totals.TotalTransmissions - m_LastDeltaTotalsGALDALOR.TotalTransmissions;
				if (m_Totals.TotalRetrans != -1)
					delta.TotalRetrans = m_Totals.TotalRetrans - m_LastDeltaTotalsGALDALOR.TotalRetrans;
				if (m_Totals.NoOfRejects != -1)
					delta.NoOfRejects = m_Totals.NoOfRejects - m_LastDeltaTotalsGALDALOR.NoOfRejects;
				if (m_Totals.NoOfDataErrors != -1)
					delta.NoOfDataErrors = m_Totals.NoOfDataErrors - m_LastDeltaTotalsGALDALOR.NoOfDataErrors;
				if (m_Totals.NoOfDeadNode != -1)
					delta.NoOfDeadNode = m_Totals.NoOfDeadNode - m_LastDeltaTotalsGALDALOR.NoOfDeadNode;
				if (m_Totals.NoOfLateAnswer != -1)
					delta.NoOfLateAnswer = m_Totals.NoOfLateAnswer - m_LastDeltaTotalsGALDALOR.NoOfLateAnswer;
				if (m_Totals.NoOfNoAnswer != -1)
					delta.NoOfNoAnswer = m_Totals.NoOfNoAnswer - m_LastDeltaTotalsGALDALOR.NoOfNoAnswer;
				
				// Reading GALDALOR deltas consumes them: the baseline moves up to the totals, so the
				// next call returns only new traffic.
				m_LastDeltaTotalsGALDALOR.Preset(m_Totals);
				
				ok = true;
			}
			
			return ok;
		}
		
		/// <summary>
		/// Returns a copy, so changing it does not affect the stored totals.
		/// </summary>
		public Stats GetTotals()
		{
			return m_Totals;
		}
	}
}
