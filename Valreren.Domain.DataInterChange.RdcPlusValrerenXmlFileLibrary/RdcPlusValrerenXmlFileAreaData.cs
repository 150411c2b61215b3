/*
 * Holds one area record with a numeric ID, a short name and a long name, marked for both binary
 * and data-contract serialization. New instances take their ID from a static counter that all
 * instances share, while the copy constructor reuses the source's ID.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    using System;

    using System.Xml.Serialization;
    using Microsoft.Win32;
    using Serialization = System.Runtime.Serialization;

    using Valreren.Domain.TechnicalServices.UserTasksCommon;

    [Serializable]
    [Serialization.DataContract]
    public class RdcPlusValrerenXmlFileAreaData
    {
        [Serialization.DataMember]
        public int ID { get; set; }

        [Serialization.DataMember]
        public string ShortName { get; set; }

        [Serialization.DataMember]
        public string LongName { get; set; }

        /// <summary>
        /// Starts at 0 in each process, so the first two instances built get IDs 0 and 1.
        /// </summary>
        static private int m_NextID = 0;

        public RdcPlusValrerenXmlFileAreaData()
        {
            ID = m_NextID++;
            ShortName = string.Empty;
            LongName = string.Empty;
        }

        public RdcPlusValrerenXmlFileAreaData(string shortName, string longName)
        {
            ID = m_NextID++;
            ShortName = shortName;
            LongName = longName;
        }

        public RdcPlusValrerenXmlFileAreaData(RdcPlusValrerenXmlFileAreaData source)
        {
            // The copy gets the source's ID and does not advance the counter, so the copy and its
            // source share an ID.
            ID = source.ID;
            ShortName = source.ShortName;
            LongName = source.LongName;
        }
    }
}
