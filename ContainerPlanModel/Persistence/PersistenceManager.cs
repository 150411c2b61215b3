/*
 * Loads and saves a ContainerPlan as XML. Overview items store their slice only as an area name
 * and slice id pair. Save writes that pair from each item's Slice object, and Load resolves it
 * back to the slice object held by the matching area. Both methods use one static serializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ContainerPlanModel.Persistence
{
    public class PersistenceManager
    {
        private PersistenceManager()
        {
        }

        /// <summary>
        /// Composite key of area name and slice id; equality is ordinal on both strings, and
        /// GetHashCode requires both to be non-null.
        /// </summary>
        private class AreaAndSliceId
        {
            internal String AreaName;
            internal String SliceId;
            public override bool Equals(object obj)
            {
                AreaAndSliceId other = obj as AreaAndSliceId;
                if (null == other) return false;
                if (String.Equals(AreaName, other.AreaName) && String.Equals(SliceId, other.SliceId))
                    return true;
                return false;
            }

            public override int GetHashCode()
            {
                return AreaName.GetHashCode() ^ SliceId.GetHashCode();
            }
        }

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ContainerPlan));

        public static ContainerPlan Load(String path)
        {
            ContainerPlan cp = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                cp = serializer.Deserialize(fs) as ContainerPlan;
            }

            Dictionary<AreaAndSliceId, Slice> areaandsliceidToSlice = new Dictionary<AreaAndSliceId, Slice>();

            foreach (Area area in cp.Areas)
            {
                foreach (Slice slice in area.Slices)
                {
                    // A repeated pair of area name and slice id throws ArgumentException.
                    areaandsliceidToSlice.Add(new AreaAndSliceId() { AreaName = area.AreaName, SliceId = slice.SliceId }, slice);
                }
            }

            foreach (Overview o in cp.Overviews)
            {
                foreach (OverviewItem oi in o.OverviewItems)
                {
                    // A pair with no matching slice throws KeyNotFoundException.
                    oi.Slice = areaandsliceidToSlice[new AreaAndSliceId() { AreaName = oi._AreaId, SliceId = oi._SliceId }];
                }
            }

            return cp;
        }

        public static void Save(ContainerPlan cp, String path)
        {
            Dictionary<Slice, String> slice2sliceid = new Dictionary<Slice, string>();
            Dictionary<Slice, String> slice2areaname = new Dictionary<Slice, string>();
            foreach (Area area in cp.Areas)
            {
                foreach (Slice slice in area.Slices)
                {
                    // Keys are Slice references, so a slice listed under two areas throws
                    // ArgumentException here.
                    slice2sliceid.Add(slice, slice.SliceId);
                    slice2areaname.Add(slice, area.AreaName);
                }
            }

            foreach (Overview o in cp.Overviews)
            {
                foreach (OverviewItem oi in o.OverviewItems)
                {
                    // An item whose Slice is not held by any area throws KeyNotFoundException.
                    oi._SliceId = slice2sliceid[oi.Slice];
                    oi._AreaId = slice2areaname[oi.Slice];
                }
            }

            // CreateNew throws IOException when the file already exists, so an existing file is
            // never overwritten.
            using (FileStream fs = new FileStream(path, FileMode.CreateNew))
            {
                serializer.Serialize(fs, cp);
            }
        }
    }
}
