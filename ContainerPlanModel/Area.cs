using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ContainerPlanModel
{
    /// <summary>
    /// A named part of the plan holding slices; its PositionFormat names the sockets of every
    /// location built in it.
    /// </summary>
    [Serializable]
    public class Area
    {
        [XmlAttribute]
        public String AreaName = String.Empty;
        public PositionFormat PositionFormat;
        public List<Slice> Slices = new List<Slice>();

        /// <summary>
        /// Adds a location at row and tier to the slice, with a front, middle and after socket for
        /// each socket slice id its extents hold.
        /// </summary>
        public void AddConstructedLocationToSlice(Slice slice, String row, String tier)
        {
            Location location = new Location() { Row = row, Tier = tier };
            location.FrontSocket = ConstructSocket(slice.Extents.FrontSocketSliceId, row, tier);
            location.MiddelSocket = ConstructSocket(slice.Extents.MiddelSocketSliceId, row, tier);
            location.AfterSocket = ConstructSocket(slice.Extents.AfterSocketSliceId, row, tier);
            slice.Locations.Add(location);
        }

        /// <summary>
        /// The slice's name within the whole plan: area name, slice prefix and slice id, for
        /// example "A" and "12" give "A12".
        /// </summary>
        public String GetFullSliceName(Slice slice)
        {
            return AreaName + slice.SlicePrefix + slice.SliceId;
        }

        Socket ConstructSocket(String sliceId, String row, String tier)
        {
            if (String.IsNullOrEmpty(sliceId)) return null;
            return new Socket() { FullName = PositionFormat.GetFullName(AreaName, sliceId, row, tier) };
        }
    }
}
