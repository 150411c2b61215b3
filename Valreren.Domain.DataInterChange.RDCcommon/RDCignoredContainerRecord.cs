using System;
using System.Runtime.Serialization;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    /// <summary>
    /// One record of an RDC data file that the import left out, and why.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RDCignoredContainerRecord
    {
        public RDCignoredContainerRecord(string containerID, RDCenums.RDCdataFileRecordIgnoreReason ignoreReason, string record, string remark)
        {
            ContainerID = containerID;
            IgnoreReason = ignoreReason;
            Record = record;
            Remark = remark;
        }

        [DataMember]
        public string ContainerID { get; set; }
        [DataMember]
        public RDCenums.RDCdataFileRecordIgnoreReason IgnoreReason { get; set; }
        /// <summary>
        /// The file line, or the file name when the whole file was left out.
        /// </summary>
        [DataMember]
        public string Record { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
