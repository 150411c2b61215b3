/*
 * Decides whether a container ID takes part in an RDC selection and, if it does, which filter and
 * exclusion flags apply to it. A selection is built from an ID list, from a filter with two flags,
 * from both, or from a stored RDCselectorRecord. GetSelectionResult then checks the ID against the
 * list when the selection type uses one, and writes the settings that apply into its ref
 * arguments.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
	[Serializable]
	public class RDCcontainerSelection
	{
		/// <summary>
		/// Stays null when built from a filter alone; GetSelectionResult reads it only for
		/// ListOfIDs and BothListAndFilter.
		/// </summary>
		List<string> m_IncludedContIDs = null;
		RDCenums.RDCcontainerSelectionTypes m_SelectionType;
		bool m_ExcludeIfNoLocationInLoadData = false;
		bool m_ExcludeIfGhost = true;
		RDCenums.RDCcontainerSelectionFilters m_SelectedFilter;

		public RDCcontainerSelection(List<string> contIDsToInclude)
		{
			m_SelectionType = RDCenums.RDCcontainerSelectionTypes.ListOfIDs;
			m_IncludedContIDs = contIDsToInclude;
		}
		public RDCcontainerSelection(RDCenums.RDCcontainerSelectionFilters selectedFilter,
					bool excludeIfNoLocationInLoadData, bool excludeIfGhost)
		{
			m_SelectionType = RDCenums.RDCcontainerSelectionTypes.FilterDefinition;
			m_SelectedFilter = selectedFilter;
			m_ExcludeIfNoLocationInLoadData = excludeIfNoLocationInLoadData;
			m_ExcludeIfGhost = excludeIfGhost;
		}
		public RDCcontainerSelection(RDCenums.RDCcontainerSelectionFilters selectedFilter,
					bool excludeIfNoLocationInLoadData, bool excludeIfGhost,
					List<string> contIDsToInclude)
		{
			m_SelectionType = RDCenums.RDCcontainerSelectionTypes.BothListAndFilter;
			m_SelectedFilter = selectedFilter;
			m_ExcludeIfNoLocationInLoadData = excludeIfNoLocationInLoadData;
			m_ExcludeIfGhost = excludeIfGhost;
			m_IncludedContIDs = contIDsToInclude;
		}
		/// <summary>
		/// Takes the type, filter and flags from the record as they are, whatever the type. A
		/// non-empty ID list is shared with the record, not copied, so later changes to the
		/// record's IDs also change this selection.
		/// </summary>
		public RDCcontainerSelection(RDCselectorRecord selections)
		{
			m_SelectionType = selections.SelectionType;
			m_SelectedFilter = selections.SelectionFilter;
			m_ExcludeIfNoLocationInLoadData = selections.ExcludeIfNoLocationInLoadData;
			m_ExcludeIfGhost = selections.ExcludeIfGhost;
			// An empty ID list gives an empty m_IncludedContIDs, so a record of type ListOfIDs or
			// BothListAndFilter with no IDs makes GetSelectionResult return false.
			if (selections.ListOfIDs.ListOfIDs.Count > 0)
				m_IncludedContIDs = selections.ListOfIDs.ListOfIDs;
			else
				m_IncludedContIDs = new List<string>();
		}
		private RDCcontainerSelection()
		{ }
		/// <summary>
		/// When the type uses a list and contID is not in it, returns false and leaves the ref
		/// arguments untouched. Otherwise returns true. A pure ID list sets AllContainers with both
		/// exclusions off, and every other type, ContSummDecides included, passes on the stored
		/// filter and flags. Example: type ListOfIDs holding A and B gives false for C, and gives
		/// true with AllContainers for A.
		/// </summary>
		public bool GetSelectionResult(string contID, 
					ref RDCenums.RDCcontainerSelectionFilters selectedFilter,
					ref bool excludeIfNoLocationInLoadData, ref bool excludeIfGhost)
		{
			if (m_SelectionType == RDCenums.RDCcontainerSelectionTypes.BothListAndFilter
				|| m_SelectionType == RDCenums.RDCcontainerSelectionTypes.ListOfIDs)
			{
				// List<string>.Contains compares with default string equality, so the match is
				// exact and case-sensitive.
				bool isIncluded = m_IncludedContIDs.Contains(contID);
                if (!isIncluded) return false;
			}
			if (m_SelectionType == RDCenums.RDCcontainerSelectionTypes.ListOfIDs)
			{
				selectedFilter = RDCenums.RDCcontainerSelectionFilters.AllContainers;
				excludeIfNoLocationInLoadData = false;
				excludeIfGhost = false;
			}
			else
			{
				selectedFilter = m_SelectedFilter;
				excludeIfNoLocationInLoadData = m_ExcludeIfNoLocationInLoadData;
				excludeIfGhost = m_ExcludeIfGhost;
			}
			return true;
		}
	}
}
