/*
 * Describes a set of areas and the words used to name them, marked both [Serializable] and as a
 * data contract for DataContractSerializer. The default constructor fills in bay and row/tier
 * wording and an empty list. The copy constructor builds its own list from a new
 * RdcPlusValrerenXmlFileAreaData per source area.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    [System.Serializable]
    [DataContract]
    public class RdcPlusValrerenXmlFileAreasData
    {
        // Local fields
        string _AreaIsCalledSingular;
        string _AreaIsCalledPlural;
        string _SubAreaIsCalledShort;
        string _SubAreaIsCalledLong;
        MyAreaList _Areas;
        // Local properties
        [DataMember]
        public string AreaIsCalledSingular
        {
            get { return _AreaIsCalledSingular; }
            set { _AreaIsCalledSingular = value; }
        }
        [DataMember]
        public string AreaIsCalledPlural
        {
            get { return _AreaIsCalledPlural; }
            set { _AreaIsCalledPlural = value; }
        }
        [DataMember]
        public string SubAreaIsCalledShort
        {
            get { return _SubAreaIsCalledShort; }
            set { _SubAreaIsCalledShort = value; }
        }
        [DataMember]
        public string SubAreaIsCalledLong
        {
            get { return _SubAreaIsCalledLong; }
            set { _SubAreaIsCalledLong = value; }
        }
        [DataMember]
        public MyAreaList Areas
        {
            get { return _Areas; }
            set { _Areas = value; }
        }
        // Constructors
        public RdcPlusValrerenXmlFileAreasData()
        {
            // Default wording: an area is a bay, a sub-area a row/tier; Areas starts empty, not
            // null.
            AreaIsCalledSingular = "Bay";
            AreaIsCalledPlural = "Bays";
            SubAreaIsCalledShort = "R/T";
            SubAreaIsCalledLong = "Row/Tier";
            Areas = new MyAreaList();
        }
        public RdcPlusValrerenXmlFileAreasData(RdcPlusValrerenXmlFileAreasData source)
        {
            AreaIsCalledSingular = source.AreaIsCalledSingular;
            AreaIsCalledPlural = source.AreaIsCalledPlural;
            SubAreaIsCalledShort = source.SubAreaIsCalledShort;
            SubAreaIsCalledLong = source.SubAreaIsCalledLong;
            // A new list is built, so adding or removing areas in the copy leaves the source list
            // untouched; source.Areas must not be null or the loop throws.
            Areas = new MyAreaList();
            foreach (RdcPlusValrerenXmlFileAreaData m in source.Areas)
                Areas.Add(new RdcPlusValrerenXmlFileAreaData(m));
        }
    }
    /// <summary>
    /// DataContractSerializer writes each list element as an Area element.
    /// </summary>
    [Serializable]
    [CollectionDataContract(ItemName = "Area")]
    public class MyAreaList : List<RdcPlusValrerenXmlFileAreaData> { }
}
