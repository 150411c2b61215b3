/*
 * Serializable pair that ties a location to its position in a walk route and to the id of the area
 * it falls in; both values are plain settable integers, set by the constructor without any checks
 * on their range.
 */
using System;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class LocationData
    {
        #region private variables
        private int _walkRouteIndex;
        private int _areaId;
        #endregion private variables

        #region public Properties
        [System.Runtime.Serialization.DataMember]
        public int WalkRouteIndex { get { return _walkRouteIndex; } set { _walkRouteIndex = value; } }
        [System.Runtime.Serialization.DataMember]
        public int AreaId { get { return _areaId; } set { _areaId = value; } }
        #endregion public Properties

        #region public Constructors
        public LocationData(int walkRouteIndex, int areaId)
        {
            WalkRouteIndex = walkRouteIndex;
            AreaId = areaId;
        }
        #endregion public Constructors
    }
}
