/*
 * Holds one slice of an area: its identifier, its extents and its set of locations, with a lookup
 * of a location by row and tier name.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ContainerPlanModel
{
    [Serializable]
    public class Slice
    {
        #region members
        /// <summary>
        /// Prefix
        /// </summary>
        [XmlAttribute]
        public String SlicePrefix = String.Empty;
        [XmlAttribute]
        public String SliceId = String.Empty;
        public Extents Extents = new Extents();
        public readonly HashSet<Location> Locations = new HashSet<Location>();
        #endregion members

        /// <summary>
        /// Linear scan using ordinal string equality; it returns null when nothing matches, which
        /// the importer uses to avoid adding a location twice.
        /// </summary>
        public Location GetLocation(String row, String tier)
        {
            foreach (Location l in Locations)
            {
                if (row.Equals(l.Row) && tier.Equals(l.Tier))
                    return l;
            }
            return null;
        }
    }
}
