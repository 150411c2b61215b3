/*
 * Serializable record for one container: its ID, route positions, location, controller
 * identification, raw telegram 17 bytes, and lists of data points, user alarms, user notes and
 * tasks. The lists are public fields created at construction, while the scalar members are plain
 * properties over private fields. The constructor sets string and enum defaults and -1 route
 * indexes. Validate then checks the ID length and, for data going to the RDC, the route indexes.
 */
using System.Collections.Generic;

using Valreren.Domain.TechnicalServices.UserTasksCommon;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    [System.Serializable]
    public class RdcPlusValrerenXmlFileContainerData
    {
        // Fields
        private string _ContainerID;
        private string _RmmPlusBTmac;
        private ContainerFromRdcStates _ContainerFromRdcState;
        private RdcDataOrigins _RdcDataOrigin;
        private int _DefaultWalkRouteIndex;
        private int _CustomWalkRouteIndex;
        private bool _WalkRouteIndecesUsed;
        private string _Location;
        private int _AreaId;
        private string _SubLocation;
        private ReeferControllerTypeV1_0 _ControllerTypeV1_0;
        private ReeferControllerType _ControllerType;
        private ControllerGroupNames _ControllerGroupName;
        private bool _IsScroll;
        /// <summary>
        /// Both telegram 17 members stay null until assigned; the constructor also leaves
        /// SubLocation (null), AreaId (0) and IsScroll (false) at their type defaults.
        /// </summary>
        private byte[] _Telegram17_Actual_BinaryContent;
        private List<byte[]> _Telegram17_Historic_BinaryContent;

        // Properties
        public List<RdcPlusValrerenXmlFileDataPoint> DataPoints = new List<RdcPlusValrerenXmlFileDataPoint>();
        /// <summary>
        /// UserAlarms and UserNotes hold the same element type, so membership in one list or the
        /// other is the only thing here separating alarms from notes.
        /// </summary>
        public List<RdcPlusValrerenXmlFileUserAlarmOrNote> UserAlarms = new List<RdcPlusValrerenXmlFileUserAlarmOrNote>();
        public List<RdcPlusValrerenXmlFileUserAlarmOrNote> UserNotes = new List<RdcPlusValrerenXmlFileUserAlarmOrNote>();
        public List<ContainerTask> ContainerTasks = new List<ContainerTask>();
        public string ContainerID
        {
            get { return _ContainerID; }
            set { _ContainerID = value; }
        }
        public string RmmPlusBTmac
        {
            get { return _RmmPlusBTmac; }
            set { _RmmPlusBTmac = value; }
        }
        public ContainerFromRdcStates ContainerFromRdcState
        {
            get { return _ContainerFromRdcState; }
            set { _ContainerFromRdcState = value; }
        }
        public RdcDataOrigins RdcDataOrigin
        {
            get { return _RdcDataOrigin; }
            set { _RdcDataOrigin = value; }
        }
        public int DefaultWalkRouteIndex
        {
            get { return _DefaultWalkRouteIndex; }
            set { _DefaultWalkRouteIndex = value; }
        }
        public int CustomWalkRouteIndex
        {
            get { return _CustomWalkRouteIndex; }
            set { _CustomWalkRouteIndex = value; }
        }
        public bool WalkRouteIndecesUsed
        {
            get { return _WalkRouteIndecesUsed; }
            set { _WalkRouteIndecesUsed = value; }
        }
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        public int AreaId
        {
            get { return _AreaId; }
            set { _AreaId = value; }
        }
        public string SubLocation
        {
            get { return _SubLocation; }
            set { _SubLocation = value; }
        }
        public ReeferControllerTypeV1_0 ControllerTypeV1_0
        {
            get { return _ControllerTypeV1_0; }
            set { _ControllerTypeV1_0 = value; }
        }
        public ReeferControllerType ControllerType
        {
            get { return _ControllerType; }
            set { _ControllerType = value; }
        }
        public ControllerGroupNames ControllerGroupName
        {
            get { return _ControllerGroupName; }
            set { _ControllerGroupName = value; }
        }
        public bool IsScroll
        {
            get { return _IsScroll; }
            set { _IsScroll = value; }
        }
        public byte[] Telegram17_Actual_BinaryContent
        {
            get { return _Telegram17_Actual_BinaryContent; }
            set { _Telegram17_Actual_BinaryContent = value; }
        }
        public List<byte[]> Telegram17_Historic_BinaryContent
        {
            get { return _Telegram17_Historic_BinaryContent; }
            set { _Telegram17_Historic_BinaryContent = value; }
        }
        // CTOR
        public RdcPlusValrerenXmlFileContainerData()
        {
            ContainerID = string.Empty;
            RmmPlusBTmac = string.Empty;
            // New records start NotVisited and count as coming from Valreren.
            ContainerFromRdcState = ContainerFromRdcStates.NotVisited;
            RdcDataOrigin = RdcDataOrigins.Valreren;
            // -1 marks a route index as not set; Validate rejects it only when
            // WalkRouteIndecesUsed is true and the data goes to the RDC.
            DefaultWalkRouteIndex = -1;
            CustomWalkRouteIndex = -1;
            WalkRouteIndecesUsed = false;
            Location = string.Empty;
            // The controller type, its v1.0 form and the group name all start Unknown.
            ControllerTypeV1_0 = ReeferControllerTypeV1_0.Unknown;
            ControllerType = ReeferControllerType.Unknown;
            ControllerGroupName = ControllerGroupNames.Unknown;
        }
        public bool Validate(bool toRdc)
        {
            // The ID must be 10 or 11 characters after trimming: " ABCU1234567 " trims to 11 and
            // passes, while the constructor's empty ID fails. A null ContainerID throws here
            // because Trim is called on it.
            if (ContainerID.Trim().Length < 10
                || ContainerID.Trim().Length > 11)
                return false;
            // Route indexes are checked only for data going to the RDC and only when flagged as
            // used; with DefaultWalkRouteIndex 3 and CustomWalkRouteIndex -1, this returns false.
            if (toRdc
                && WalkRouteIndecesUsed
                && (DefaultWalkRouteIndex<0
                    || CustomWalkRouteIndex<0))
                return false;
            return true;
        }
    }
}
