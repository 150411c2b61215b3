/*
 * Collects container records in the order they are added and can hand them back sorted in place,
 * first by Index and then by ContID. A raw file can be given at construction, and
 * GetRawFileContent returns it unchanged. Each RDCcontRecord holds an index, a container ID, a
 * location and the container object.
 */
using System;
using System.Collections.Generic;
using Valreren.Domain.DataInterChange.RDCcommon;
using static Valreren.Domain.DataInterChange.RDCcommon.RDCenums;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;

namespace Valreren.Domain.DataInterChange.RDCserver
{
    /// <summary>
    /// This class provides the RDC data as-is, i.e. the org content order is kept and no advanced processing is done (like
    /// moving DUT measurements to the end of the records).
    /// </summary>
    public class RDCdataFileCommon
    {
        #region Decelarations
        /// <summary>
        /// Stays null when the parameterless constructor is used, and then GetRawFileContent
        /// returns null.
        /// </summary>
        RDCdataFileGeneric m_RawFile = null;
        List<RDCcontRecord> m_ContList = new List<RDCcontRecord>();
        #endregion Decelarations
        #region Constructors
        public RDCdataFileCommon()
        {
        }

        public RDCdataFileCommon(RDCdataFileGeneric rawFile)
        {
            m_RawFile = rawFile;
        }
        #endregion Constructors

        #region Methods

        public void Add(RDCcontRecord newCont)
        {
            m_ContList.Add(newCont);
        }

        /// <summary>
        /// Comparison for List.Sort: Index ascending, with equal indexes ordered by ContID; records
        /// (2,"B"), (1,"Z"), (2,"A") come out as (1,"Z"), (2,"A"), (2,"B").
        /// </summary>
        private int DecideOrder(RDCcontRecord o1, RDCcontRecord o2)
        {
            int ret = o1.Index.CompareTo(o2.Index);
            if (ret == 0) ret = o1.ContID.CompareTo(o2.ContID);
            return ret;
        }

        /// <summary>
        /// returns a sorted list
        /// </summary>
        /// <returns></returns>
        public List<RDCcontRecord> GetSortedPreparedList()
        {
            // Sorts the stored list itself and returns that same list, so changes the caller makes
            // to it show up in later calls and in Count.
            m_ContList.Sort(DecideOrder);
            return m_ContList;
        }

        public int Count()
        {
            return m_ContList.Count;
        }

        /// <summary>
        /// fileFormat is not read; any value gives back the same stored object.
        /// </summary>
        public RDCdataFileGeneric GetRawFileContent(RDCfileTypes fileFormat)
        {
            return m_RawFile;
        }
        #endregion 
    }

    public class RDCcontRecord
    {
        #region Declarations
        int m_index = -1;
        string m_contID = "";
        string m_location = "";
        IReeferContainer m_cont;
        #endregion Declarations

        #region Properties

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }


        public string ContID
        {
            get { return m_contID; }
            set { m_contID = value; }
        }


        public string Location
        {
            get { return m_location; }
            set { m_location = value; }
        }

        public IReeferContainer Cont
        {
            get { return m_cont; }
            set { m_cont = value; }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Stores the four values as given, with no check for null or duplicate IDs.
        /// </summary>
        public RDCcontRecord(int index, string contID, string location,IReeferContainer cont)
        {
            m_index = index;
            m_contID = contID;
            m_location = location;
            m_cont = cont;
        }
        #endregion Constructors
    }
}
