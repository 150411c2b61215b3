/*
 * Describes one area as a rule over a location string and tests locations against it. A location
 * belongs to the area when a fixed substring equals one of a list of strings and a second
 * substring parses to an integer within an inclusive range. Either test is skipped when its start
 * index is negative or its length is not positive, and the first test is also skipped when its
 * list is null or empty. An area built with only an id accepts every location. The copy
 * constructor builds a separate match list, so adding to one copy's list leaves the other
 * unchanged.
 */
using System;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class AreaCriteria
    {
        #region private variables
        private int _areaId;
        private bool _thisIfNoOther;
        /// <summary>
        /// Zero-based start of the substring compared against Criterion1Matches; a negative value
        /// turns the list test off.
        /// </summary>
        private int _criterion1StartIndex;
        private int _criterion1Length;
        private MyMatchList _criterion1Matches;
        private int _criterion2StartIndex;
        private int _criterion2Length;
        /// <summary>
        /// Criterion2MinValue and Criterion2MaxValue bound the parsed second substring inclusively,
        /// and nothing checks that the minimum is below the maximum.
        /// </summary>
        private int _criterion2MinValue;
        private int _criterion2MaxValue;
        #endregion private variables

        #region public Properties
        [System.Runtime.Serialization.DataMember]
        public int AreaId { get { return _areaId; } set { _areaId = value; } }
        [System.Runtime.Serialization.DataMember]
        public bool ThisIfNoOther { get { return _thisIfNoOther; } set { _thisIfNoOther = value; } }
        [System.Runtime.Serialization.DataMember]
        public int Criterion1StartIndex { get { return _criterion1StartIndex; } set { _criterion1StartIndex = value; } }
        [System.Runtime.Serialization.DataMember]
        public int Criterion1Length { get { return _criterion1Length; } set { _criterion1Length = value; } }
        [System.Runtime.Serialization.DataMember]
        public MyMatchList Criterion1Matches { get { return _criterion1Matches; } set { _criterion1Matches = value; } }
        [System.Runtime.Serialization.DataMember]
        public int Criterion2StartIndex { get { return _criterion2StartIndex; } set { _criterion2StartIndex = value; } }
        [System.Runtime.Serialization.DataMember]
        public int Criterion2Length { get { return _criterion2Length; } set { _criterion2Length = value; } }
        [System.Runtime.Serialization.DataMember]
        public int Criterion2MinValue { get { return _criterion2MinValue; } set { _criterion2MinValue = value; } }
        [System.Runtime.Serialization.DataMember]
        public int Criterion2MaxValue { get { return _criterion2MaxValue; } set { _criterion2MaxValue = value; } }
        #endregion public Properties

        #region public Constructors
        /// <summary>
        /// Constructor for an area that accepts any location
        /// </summary>
        /// <param name="areaId">Area id</param>
        public AreaCriteria(int areaId)
        {
            AreaId = areaId;
            // With this set, IsLocationInThisArea returns true before reading any criterion, so
            // the criterion fields left at zero or null are never used.
            ThisIfNoOther = true;
        }

        /// <summary>
        /// AreaCriteria constructor
        /// </summary>
        /// <param name="criterion1StartIndex">index of beginning of substring</param>
        /// <param name="criterion1Length">number of characters in substring to extract</param>
        /// <param name="criterion1Matches">list of values to match substring against</param>
        public AreaCriteria(int areaId, int criterion1StartIndex, int criterion1Length, MyMatchList criterion1Matches,
            int criterion2StartIndex, int criterion2Length, int criterion2MinValue, int criterion2MaxValue)
        {
            AreaId = areaId;
            ThisIfNoOther = false;
            Criterion1StartIndex = criterion1StartIndex;
            Criterion1Length = criterion1Length;
            Criterion1Matches = criterion1Matches;
            Criterion2StartIndex = criterion2StartIndex;
            Criterion2Length = criterion2Length;
            Criterion2MinValue = criterion2MinValue;
            Criterion2MaxValue = criterion2MaxValue;
        }

        public AreaCriteria(AreaCriteria source)
        {
            AreaId = source.AreaId;
            ThisIfNoOther = source.ThisIfNoOther;
            Criterion1StartIndex = source.Criterion1StartIndex;
            Criterion1Length = source.Criterion1Length;
            // A null source list stays null in the copy, which keeps the first test off there just
            // as in the source.
            if (source.Criterion1Matches != null)
            {
                Criterion1Matches = new MyMatchList();
                foreach (string match in source.Criterion1Matches) Criterion1Matches.Add(match);
            }
            Criterion2StartIndex = source.Criterion2StartIndex;
            Criterion2Length = source.Criterion2Length;
            Criterion2MinValue = source.Criterion2MinValue;
            Criterion2MaxValue = source.Criterion2MaxValue;
        }
        #endregion public Constructors

        #region public methods
        /// <summary>
        /// Determines whether a given location is in this area
        /// </summary>
        /// <param name="loc">Location specifier</param>
        /// <returns>Is it in this area</returns>
        public bool IsLocationInThisArea(string loc)
        {
            if (ThisIfNoOther) return true;
            // Only reached for areas with criteria, so a null or empty location is outside every
            // such area even when both tests are off.
            if (string.IsNullOrEmpty(loc)) return false;
            if ((Criterion1StartIndex >= 0) && (Criterion1Length > 0) && (Criterion1Matches != null) && (Criterion1Matches.Count > 0))
            {
                // Substring throws when loc is shorter than start plus length, so the criteria
                // must fit every location they are applied to; the match is ordinal and
                // case-sensitive.
                string selection = loc.Substring(Criterion1StartIndex, Criterion1Length);
                bool matchFound = false;
                foreach (string match in Criterion1Matches) { if (match.Equals(selection)) { matchFound = true; break; } }
                if (!matchFound) return false;
            }
            if ((Criterion2StartIndex >= 0) && (Criterion2Length > 0))
            {
                string selection = loc.Substring(Criterion2StartIndex, Criterion2Length);
                int val;
                // Example: loc "A12", first test at 0 length 1 matching "A", second test at 1
                // length 2 with range 10 to 20: "A" matches and "12" parses to 12, so true; "A25"
                // gives false.
                if (int.TryParse(selection, out val) && (val >= Criterion2MinValue) && (val <= Criterion2MaxValue))
                { return true; } else { return false; }
            }
            // Reached when the second test is off, so passing the first test alone, or having both
            // tests off, puts the location in the area.
            return true;
        }
        #endregion public methods
    }
}
