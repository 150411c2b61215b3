/*
 * Records the outcome of a data-file import in two forms. RDCimportResult is a mutable holder for
 * a status, per-category record counters and the list of ignored container records, which import
 * code fills in as it runs. RDClastImportStatus is a data-contract snapshot of the last import:
 * display status, time, user, a name-to-value statistics map and the problem records. Save turns a
 * snapshot into indented XML bytes and the static Load turns such bytes back into an instance.
 * Both use one shared serializer, so they stay in the same format.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    /// <summary>
    /// Plain get/set state only. Nothing here checks that the per-category counts are non-negative
    /// or add up to the total, so the code that fills them in must keep them consistent.
    /// </summary>
    [Serializable]
    public class RDCimportResult
    {
        /// <summary>
        /// Starts as Unknown and stays so until the importer sets a final status, so Unknown after
        /// an import means no status was recorded.
        /// </summary>
        private RDCenums.RDCdataFileImportStatus m_RDCdataFileLatestImport_Result;
        private int m_RDCdatafileLatestImport_TotalRecordCount;
        private int m_RDCdatafileLatestImport_ChangedRecordCount;
        private int m_RDCdatafileLatestImport_FullyUsedRecordCount;
        private int m_RDCdatafileLatestImport_PartlyUsedRecordCount;
        private int m_RDCdatafileLatestImport_PartlyNotUsedRecordCount;
        private int m_RDCdatafileLatestImport_WriteErrorRecordCount;
        private int m_RDCdatafileLatestImport_ChangesIgnoredRecordCount;
        private int m_RDCdatafileLatestImport_IllegalRecordsCount;
        private List<RDCignoredContainerRecord> m_RDCdatafileLatestImport_IgnoredRecords;

        public RDCimportResult()
        {
            m_RDCdataFileLatestImport_Result = RDCenums.RDCdataFileImportStatus.Unknown;
            m_RDCdatafileLatestImport_TotalRecordCount = 0;
            m_RDCdatafileLatestImport_ChangedRecordCount = 0;
            m_RDCdatafileLatestImport_FullyUsedRecordCount = 0;
            m_RDCdatafileLatestImport_PartlyUsedRecordCount = 0;
            m_RDCdatafileLatestImport_PartlyNotUsedRecordCount = 0;
            m_RDCdatafileLatestImport_ChangesIgnoredRecordCount = 0;
            m_RDCdatafileLatestImport_IllegalRecordsCount = 0;
            // Created here so callers can add ignored records at once without a null check; the
            // setter below can still replace it with another list or with null.
            m_RDCdatafileLatestImport_IgnoredRecords = new List<RDCignoredContainerRecord>();
        }

        public RDCenums.RDCdataFileImportStatus RDCdataFileLatestImport_Result
        {
            get { return m_RDCdataFileLatestImport_Result; }
            set { m_RDCdataFileLatestImport_Result = value; }
        }

        public int RDCdatafileLatestImport_TotalRecordCount
        {
            get { return m_RDCdatafileLatestImport_TotalRecordCount; }
            set { m_RDCdatafileLatestImport_TotalRecordCount = value; }
        }

        public int RDCdatafileLatestImport_ChangedRecordCount
        {
            get { return m_RDCdatafileLatestImport_ChangedRecordCount; }
            set { m_RDCdatafileLatestImport_ChangedRecordCount = value; }
        }

        public int RDCdatafileLatestImport_FullyUsedRecordCount
        {
            get { return m_RDCdatafileLatestImport_FullyUsedRecordCount; }
            set { m_RDCdatafileLatestImport_FullyUsedRecordCount = value; }
        }

        public int RDCdatafileLatestImport_PartlyUsedRecordCount
        {
            get { return m_RDCdatafileLatestImport_PartlyUsedRecordCount; }
            set { m_RDCdatafileLatestImport_PartlyUsedRecordCount = value; }
        }

        public int RDCdatafileLatestImport_PartlyNotUsedRecordCount
        {
            get { return m_RDCdatafileLatestImport_PartlyNotUsedRecordCount; }
            set { m_RDCdatafileLatestImport_PartlyNotUsedRecordCount = value; }
        }


        public int RDCdatafileLatestImport_WriteErrorRecordCount
        {
            get { return m_RDCdatafileLatestImport_WriteErrorRecordCount; }
            set { m_RDCdatafileLatestImport_WriteErrorRecordCount = value; }
        }

        public int RDCdatafileLatestImport_ChangesIgnoredRecordCount
        {
            get { return m_RDCdatafileLatestImport_ChangesIgnoredRecordCount; }
            set { m_RDCdatafileLatestImport_ChangesIgnoredRecordCount = value; }
        }

        public int RDCdatafileLatestImport_IllegalRecordsCount
        {
            get { return m_RDCdatafileLatestImport_IllegalRecordsCount; }
            set { m_RDCdatafileLatestImport_IllegalRecordsCount = value; }
        }

        public List<RDCignoredContainerRecord> RDCdatafileLatestImport_IgnoredRecords
        {
            // Returns the live list reference, so records added through this property change this
            // result object itself.
            get { return m_RDCdatafileLatestImport_IgnoredRecords; }
            set { m_RDCdatafileLatestImport_IgnoredRecords = value; }
        }
    }

    /// <summary>
    /// Only members marked DataMember go into the XML. The static serializer field is left out, and
    /// so is any new property without the attribute, which comes back as its default after Load.
    /// </summary>
    [Serializable()]
    [System.Runtime.Serialization.DataContract]
    public class RDClastImportStatus
    {
        [System.Runtime.Serialization.DataMember]
        public RDCenums.RdcInfoStates StatusBoxStatus { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string StatusLastImport { get; set; }
        [System.Runtime.Serialization.DataMember]
        public DateTime LastImportTime { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string LastImportUser { get; set; }
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.Dictionary<string, string> Statistics { get; set; }
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<RDCignoredContainerRecord> ProblemList { get; set; }

        /// <summary>
        /// Built once for the type and reused by Save and Load, so bytes written by Save are read
        /// back against the same contract.
        /// </summary>
        private static readonly System.Runtime.Serialization.DataContractSerializer dcSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(RDClastImportStatus));

        /// <summary>
        /// Stores the dictionary and list references as given, without copying them, so later
        /// changes by the caller show up here and in what Save writes. Null arguments are kept as
        /// null.
        /// </summary>
        public RDClastImportStatus(
            RDCenums.RdcInfoStates statusBoxStatus,
            string statusLastImport,
            DateTime lastImportTime,
            string lastImportUser,
            System.Collections.Generic.Dictionary<string, string> statistics,
            System.Collections.Generic.List<RDCignoredContainerRecord> problemList)
        {
            this.StatusBoxStatus = statusBoxStatus;

            this.StatusLastImport = statusLastImport;
            this.LastImportTime = lastImportTime;
            this.LastImportUser = lastImportUser;

            this.Statistics = statistics;
            this.ProblemList = problemList;
        }

        public byte[] Save()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                // Disposing the writer also closes the memory stream; the bytes are taken before
                // that happens.
                xmlWriterSettings.CloseOutput = true;
                xmlWriterSettings.Indent = true;

                using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, xmlWriterSettings))
                {
                    dcSerializer.WriteObject(xw, this);
                    // XmlWriter buffers its output; without this flush the array taken next could
                    // miss the end of the document.
                    xw.Flush();

                    return ms.ToArray();
                }
            }
        }
        /// <summary>
        /// Reads XML produced by Save. Malformed XML or a root element of another contract makes
        /// ReadObject throw, and a null array makes the MemoryStream constructor throw, so those
        /// cases end in an exception rather than a null result.
        /// </summary>
        public static RDClastImportStatus Load(byte[] bytes)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
            {
                return (dcSerializer.ReadObject(ms) as RDClastImportStatus);
            }
        }
    } // End class RDClastImportStatus
}
