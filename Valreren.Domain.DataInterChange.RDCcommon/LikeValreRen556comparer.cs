/*
 * Orders on-board container locations through the non-generic IComparer. Keys are checked in turn:
 * deck side, bay group, tier, backward flag, port or starboard side, row, then bay, and the
 * direction of several keys flips with the deck side or the backward flag. ShipLocation holds bay,
 * row and tier as strings and gives numeric forms that the comparer uses for ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    class LikeValreren556comparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            ShipLocation pos1 = x as ShipLocation;
            ShipLocation pos2 = y as ShipLocation;
            // Anything that is not a ShipLocation compares equal to everything.
            if (pos1 == null || pos2 == null) return 0;

            // returnVal marks full equality; abd true means pos1 sorts first, and each branch
            // below sets only abd.
            bool returnVal = false;
            bool abd = false;
            if (pos1.IsAboveDeck != pos2.IsAboveDeck) abd = pos1.IsAboveDeck;
            else if (pos1.BayGroup != pos2.BayGroup)
            {
                // Above deck, bay groups and tiers ascend; below deck both descend. Example: both
                // below deck, same bay group, tiers "04" and "02": 4 > 2, so "04" comes first.
                if (pos1.IsAboveDeck) abd = pos1.BayGroup < pos2.BayGroup;
                else abd = pos1.BayGroup > pos2.BayGroup;
            }
            else if (pos1.Tier != pos2.Tier)
            {
                if (pos1.IsAboveDeck) abd = pos1.TierN < pos2.TierN;
                else abd = pos1.TierN > pos2.TierN;
            }
            else if (pos1.IsBackward != pos2.IsBackward)
            {
                if (pos1.IsAboveDeck) abd = !pos1.IsBackward;
                else abd = pos1.IsBackward;
            }
            else if (pos1.IsPortSide != pos2.IsPortSide)
            {
                // Port side means an even row; when backward, odd rows come first, otherwise even
                // rows do.
                if (pos1.IsBackward) abd = !pos1.IsPortSide;
                else abd = pos1.IsPortSide;
            }
            else if (pos1.Row != pos2.Row)
            {
                if (pos1.IsBackward)
                {
                    if (pos1.IsPortSide) abd = pos1.RowN < pos2.RowN;
                    else abd = pos1.RowN > pos2.RowN;
                }
                else
                {
                    if (pos1.IsPortSide) abd = pos1.RowN > pos2.RowN;
                    else abd = pos1.RowN < pos2.RowN;
                }
            }
            else if (pos1.Bay != pos2.Bay) abd = pos1.BayN < pos2.BayN;
            else returnVal = true;

            if (returnVal) return 0;
            else if (abd) return -1;
            else return 1;
        }
    }

    /// <summary>
    /// Container location aboard
    /// </summary>
    class ShipLocation
    {

        #region private variables
        private string m_bay;
        private string m_row;
        private string m_tier;
        private bool m_isBackward;
        private int m_bayGroup;
        #endregion private variables

        #region constructors
        public ShipLocation(string bay, string row, string tier, bool isBackward, int bayGroup)
        {
            m_bay = bay;
            m_row = row;
            m_tier = tier;
            m_isBackward = isBackward;
            m_bayGroup = bayGroup;
        }
        #endregion constructors

        #region public properties
        public string Bay { get { return m_bay; } }
        public string Row { get { return m_row; } }
        public string Tier { get { return m_tier; } }
        public bool IsBackward { get { return m_isBackward; } }
        public int BayGroup { get { return m_bayGroup; } }
        /// <summary>
        /// Text that does not parse yields int.MinValue, so it sorts as the lowest number, and an
        /// unparsable row counts as port side because int.MinValue is even.
        /// </summary>
        public int BayN { get { int i = 0; if (int.TryParse(m_bay, out i)) return i; return int.MinValue; } }
        public int RowN { get { int i = 0; if (int.TryParse(m_row, out i)) return i; return int.MinValue; } }
        public int TierN { get { int i = 0; if (int.TryParse(m_tier, out i)) return i; return int.MinValue; } }
        public bool IsAboveDeck { get { return TierN >= ContainerPlanModel.Generator.Generator.TierAboveDeckLimit; } }
        public bool IsPortSide { get { return RowN % 2 == 0; } }
        #endregion public properties
    }
}
