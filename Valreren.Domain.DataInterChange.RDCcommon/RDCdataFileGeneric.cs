/*
 * Carries one RDC data file as its raw text with its file name and, optionally, a record count,
 * all fixed at construction. The attached ID list can be replaced at any time.
 */
using System;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
	public class RDCdataFileGeneric
	{
        private RDClistOfIDs m_ListOfIDs;
        private readonly string m_RawFileContent = string.Empty;
		private readonly string m_FileName = string.Empty;
        /// <summary>
        /// -1 means no record count was given, which is what the two-argument constructor leaves.
        /// </summary>
        private readonly int m_NoOfRecords = -1;

        public RDClistOfIDs ListOfIDs
        {
            get { return m_ListOfIDs; }
            set { m_ListOfIDs = value; }
        }

		private RDCdataFileGeneric()
        { }

        public RDCdataFileGeneric(string RDCfileContent, string fileName)
        {
            m_RawFileContent = RDCfileContent;
            m_FileName = fileName;
        }

        public RDCdataFileGeneric(string RDCfileContent, string fileName, int noOfRecords)
        {
            m_RawFileContent = RDCfileContent;
            m_FileName = fileName;
            m_NoOfRecords = noOfRecords;
        }

        /// <summary>
        /// Returns the stored text reference unchanged; nothing here parses or checks it.
        /// </summary>
        public string GetRawFileContent()
		{
            return m_RawFileContent;
		}

		public string FileName
		{
            get { return m_FileName; }
		}
		
		public int NoOfRecords
        {
            get { return m_NoOfRecords; }
        }
	}
}
