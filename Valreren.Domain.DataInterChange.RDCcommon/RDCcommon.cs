/*
 * Stores the outcome of the last container prepare run as indented data-contract XML bytes and
 * reads it back. It also upgrades selector records kept in the older 600 layout to the current
 * RDCselectorRecord. The upgrade runs in two stages. First a hand-written, forward-only XmlReader
 * parser fills a private mirror of the old structure, which has its own enums and nested holders
 * for the ID list and the walk route. Then the converter maps those values by name onto the
 * current enums and types, builds the new record and serializes it through the record's own Save.
 * Both stages turn every failure into a false return instead of letting exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;

using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    /// <summary>
    /// Snapshot of the settings and result of the last prepare run, round-tripped as XML bytes by
    /// Save and Load. Only the properties marked DataMember are serialized, so element names in the
    /// XML follow the property names, not the private fields. There is no parameterless
    /// constructor. DataContractSerializer does not run constructors when reading, so an object
    /// from Load carries only the values found in the XML.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RDClastPrepareStatus
    {
        #region data members
        private RDCenums.RdcInfoStates m_statusBoxStatus;
        private string m_statusLastPrepare;
        /// <summary>
        /// Kept separately from ListOfContainers; nothing in this class keeps the count and the
        /// list in step.
        /// </summary>
        private int m_noOfContainers;
        private DateTime m_lastPrepareTime;
        private string m_lastPrepareUser;
        private RDCenums.RDCcontainerSelectionTypes m_selectionType;
        private bool m_excludeIfNoLocationInLoadData;
        private bool m_excludeIfGhost;
        private RDCenums.RDCcontainerSelectionFilters m_selectionFilter;
        private string m_selectedContSumm;
        private RDCenums.RDCwalkRouteTypes m_walkRouteType;
        private RDClistOfIDs m_ListOfContainers;
        #endregion

        #region properties
        [DataMember]
        public RDCenums.RdcInfoStates StatusBoxStatus
        {
            get { return m_statusBoxStatus; }
            set { m_statusBoxStatus = value; }
        }

        [DataMember]
        public string StatusLastPrepare
        {
            get { return m_statusLastPrepare; }
            set { m_statusLastPrepare = value; }
        }

        [DataMember]
        public int NoOfContainers
        {
            get { return m_noOfContainers; }
            set { m_noOfContainers = value; }
        }

        [DataMember]
        public DateTime LastPrepareTime
        {
            get { return m_lastPrepareTime; }
            set { m_lastPrepareTime = value; }
        }

        [DataMember]
        public string LastPrepareUser
        {
            get { return m_lastPrepareUser; }
            set { m_lastPrepareUser = value; }
        }

        [DataMember]
        public RDCenums.RDCcontainerSelectionTypes SelectionType
        {
            get { return m_selectionType; }
            set { m_selectionType = value; }
        }

        [DataMember]
        public bool ExcludeIfNoLocationInLoadData
        {
            get { return m_excludeIfNoLocationInLoadData; }
            set { m_excludeIfNoLocationInLoadData = value; }
        }

        [DataMember]
        public bool ExcludeIfGhost
        {
            get { return m_excludeIfGhost; }
            set { m_excludeIfGhost = value; }
        }

        [DataMember]
        public RDCenums.RDCcontainerSelectionFilters SelectionFilter
        {
            get { return m_selectionFilter; }
            set { m_selectionFilter = value; }
        }

        [DataMember]
        public string SelectedContSumm
        {
            get { return m_selectedContSumm; }
            set { m_selectedContSumm = value; }
        }

        [DataMember]
        public RDCenums.RDCwalkRouteTypes WalkRouteType
        {
            get { return m_walkRouteType; }
            set { m_walkRouteType = value; }
        }

        [DataMember]
        public RDClistOfIDs ListOfContainers
        {
            get { return m_ListOfContainers; }
            set { m_ListOfContainers = value; }
        }
        #endregion

        /// <summary>
        /// Assigns each argument through its property setter, which stores it unchanged. Nothing is
        /// validated, so null strings or a null list are accepted and later written out as nil
        /// elements.
        /// </summary>
        public RDClastPrepareStatus(RDCenums.RdcInfoStates statusBoxStatus,
                                    string statusLastPrepare,
                                    int noOfContainers,
                                    DateTime lastPrepareTime,
                                    string lastPrepareUser,
                                    RDCenums.RDCcontainerSelectionTypes selectionType,
                                    bool excludeIfNoLocationInLoadData,
                                    bool excludeIfGhost,
                                    RDCenums.RDCcontainerSelectionFilters selectionFilter,
                                    string selectedContSumm,
                                    RDCenums.RDCwalkRouteTypes walkRouteType,
                                    RDClistOfIDs listOfContainers)
        {
            StatusBoxStatus = statusBoxStatus;
            StatusLastPrepare = statusLastPrepare;
            NoOfContainers = noOfContainers;
            LastPrepareTime = lastPrepareTime;
            LastPrepareUser = lastPrepareUser;

            SelectionType = selectionType;
            ExcludeIfNoLocationInLoadData = excludeIfNoLocationInLoadData;
            ExcludeIfGhost = excludeIfGhost;
            SelectionFilter = selectionFilter;
            SelectedContSumm = selectedContSumm;
            WalkRouteType = walkRouteType;
            ListOfContainers = listOfContainers;
        }

        public byte[] Save()
        {
            // The array is taken from the stream inside both using blocks, before either dispose
            // runs.
            using (var mem = new MemoryStream())
            {
                // CloseOutput makes disposing the writer also close the memory stream; the result
                // is already copied out by then. Indent puts whitespace between elements, so the
                // bytes are larger than compact XML but equivalent as data.
                var settings = new XmlWriterSettings { CloseOutput = true, Indent = true };
                using (XmlWriter writer = XmlWriter.Create(mem, settings))
                {
                    // Uses the one static serializer built for this type, so the root element and
                    // namespace follow the RDClastPrepareStatus data contract.
                    dcSerializer.WriteObject(writer, this);
                    // Without this flush the writer may still hold buffered output, and ToArray
                    // could return truncated or empty XML.
                    writer.Flush();
                    return mem.ToArray();
                }
            }
        }

        public static RDClastPrepareStatus Load(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                // ReadObject throws on malformed XML or a root that does not match the contract,
                // and those exceptions reach the caller. The as cast returns null instead of
                // throwing if the object read is of another type.
                return dcSerializer.ReadObject(stream) as RDClastPrepareStatus;
            }
        }

        // A data contract serializer for serializing and deserializing
        // items of this class
        private static readonly DataContractSerializer dcSerializer =
                         new DataContractSerializer(typeof(RDClastPrepareStatus));
    }


    /// <summary>
    /// class for summarizing methods to convert files of one version to another
    /// </summary>
    public class RDCversionConversionCommon
    {
        #region public static methods
        /// <summary>
        /// Turns a selector record stored in the 600 layout into the bytes of a current
        /// RDCselectorRecord. It returns true and sets bytesNew only when parsing, mapping and
        /// saving all succeed. On any failure it returns false, and bytesNew keeps whatever the
        /// caller passed in, because assigning it is the last step before returning true.
        /// </summary>
        public static bool ConvertRDCselectorRecordFrom600to620(byte[] bytesOld, ref byte[] bytesNew)
        {
            RDCselectorRecordVersion600 old = new RDCselectorRecordVersion600();

            // A parse failure ends here with false, so the mapping below always works on a fully
            // parsed record whose ID list and walk route are both set.
            if (old.ParseRDCselectorRecordVersion600(bytesOld))
            {
                // Exceptions from the mapping, from the new types' constructors or from Save are
                // all swallowed and reported as false.
                try
                {
                    #region convert old to new
                    // Values are mapped by enum member name, not by casting the number, so the
                    // result does not depend on the numeric order of either enum. The starting
                    // value is the fallback: old FilterDefinition has no case of its own and keeps
                    // this value.
                    RDCenums.RDCcontainerSelectionTypes tmpSelType = RDCenums.RDCcontainerSelectionTypes.FilterDefinition;
                    switch (old.SelectionType)
                    {
                        case RDCselectorRecordVersion600.RDCcontainerSelectionTypesVersion600.ListOfIDs:
                            tmpSelType = RDCenums.RDCcontainerSelectionTypes.ListOfIDs;
                            break;
                        case RDCselectorRecordVersion600.RDCcontainerSelectionTypesVersion600.BothListAndFilter:
                            tmpSelType = RDCenums.RDCcontainerSelectionTypes.BothListAndFilter;
                            break;
                        case RDCselectorRecordVersion600.RDCcontainerSelectionTypesVersion600.ContSummDecides:
                            tmpSelType = RDCenums.RDCcontainerSelectionTypes.ContSummDecides;
                            break;
                    }

                    // Old NoModemContainersOnly has no case and reaches the new enum through this
                    // starting value; every other old filter has a matching case.
                    RDCenums.RDCcontainerSelectionFilters tmpSelFilter = RDCenums.RDCcontainerSelectionFilters.NoModemContainersOnly;
                    switch (old.SelectionFilter)
                    {
                        case RDCselectorRecordVersion600.RDCcontainerSelectionFiltersVersion600.AllContainers:
                            tmpSelFilter = RDCenums.RDCcontainerSelectionFilters.AllContainers;
                            break;
                        case RDCselectorRecordVersion600.RDCcontainerSelectionFiltersVersion600.NoFreshDataContainersOnly:
                            tmpSelFilter = RDCenums.RDCcontainerSelectionFilters.NoFreshDataContainersOnly;
                            break;
                        case RDCselectorRecordVersion600.RDCcontainerSelectionFiltersVersion600.ContainersWithAlarmsOnly:
                            tmpSelFilter = RDCenums.RDCcontainerSelectionFilters.ContainersWithAlarmsOnly;
                            break;
                        case RDCselectorRecordVersion600.RDCcontainerSelectionFiltersVersion600.SpecialReefersOnly:
                            tmpSelFilter = RDCenums.RDCcontainerSelectionFilters.SpecialReefersOnly;
                            break;
                    }

                    // Old AlphabeticalByID likewise falls through to this starting value.
                    RDCenums.RDCwalkRouteTypes tmpWalkRouteType = RDCenums.RDCwalkRouteTypes.AlphabeticalByID;
                    switch (old.WalkRouteType)
                    {
                        case RDCselectorRecordVersion600.RDCwalkRouteTypesVersion600.DefinedByFile:
                            tmpWalkRouteType = RDCenums.RDCwalkRouteTypes.DefinedByFile;
                            break;
                        case RDCselectorRecordVersion600.RDCwalkRouteTypesVersion600.DefaultWalkRoute:
                            tmpWalkRouteType = RDCenums.RDCwalkRouteTypes.DefaultWalkRoute;
                            break;
                    }

                    // The scalar settings and the walk route file path pass over unchanged. The ID
                    // list and the walk route are attached afterwards through properties.
                    RDCselectorRecord newSelectorRecord = new RDCselectorRecord(tmpSelType,
                                                                                old.ExcludeIfNoLocationInLoadData,
                                                                                old.ExcludeIfGhost,
                                                                                tmpSelFilter,
                                                                                old.SelectedContSumm,
                                                                                tmpWalkRouteType,
                                                                                old.WalkRouteFilePath);

                    // Each old ID is added to the new list in the order the parser read it.
                    MyIDList newListOfIDs = new MyIDList();
                    foreach (string tmp in old.ListOfIDs.ListOfIDs)
                        newListOfIDs.Add(tmp);

                    RDClistOfIDs newListOfIDsObj = new RDClistOfIDs(newListOfIDs);
                    // These come from the parsed holder. If the old record had no ListOfIDs
                    // element, they hold the parser's defaults: IsNew true and the UTC time of
                    // parsing.
                    newListOfIDsObj.LastUpdateTime = old.ListOfIDs.LastUpdateTime;
                    newListOfIDsObj.IsNew = old.ListOfIDs.IsNew;
                    newSelectorRecord.ListOfIDs = newListOfIDsObj;

                    MyLocationDataList newLocationList = new MyLocationDataList();
                    LocationData newLocData;
                    // Each old entry maps a location key to an int and becomes a LocationData
                    // built from that int and -1, under the same key. For example, an old entry
                    // A12 with value 3 becomes key A12 with LocationData(3, -1). SortedLocations
                    // is a SortedList, so entries are added in key order.
                    foreach (KeyValuePair<string, int> tmp in old.LastSelectedWalkRoute.SortedLocations)
                    {
                        newLocData = new LocationData(tmp.Value, -1);
                        newLocationList.Add(tmp.Key, newLocData);
                    }

                    RDCwalkRoute newWayRoute = new RDCwalkRoute(newLocationList, old.LastSelectedWalkRoute.IsShipVersion);
                    // The new route receives one area criterion, constructed with -1, on top of
                    // the converted locations and the old ship flag.
                    newWayRoute.AreasCriteria.Add(new AreaCriteria(-1));

                    newSelectorRecord.LastSelectedWalkRoute = newWayRoute;

                    // The new record serializes itself. A throw inside Save jumps to the catch
                    // before bytesNew is assigned.
                    bytesNew = newSelectorRecord.Save();
                    return true;
                    #endregion
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
        }
        #endregion

        /// <summary>
        /// helper class for old RDC selector record structure
        /// </summary>
        private class RDCselectorRecordVersion600
        {
            #region enums
            /// <summary>
            /// Mirrors of the selection enums as the 600 layout stored them. The parser reads
            /// member names from element text with Enum.Parse, so the names must match the stored
            /// text exactly, including case. Their numeric values play no part in parsing or
            /// conversion.
            /// </summary>
            public enum RDCcontainerSelectionTypesVersion600
            {
                ListOfIDs,
                FilterDefinition,
                BothListAndFilter,
                ContSummDecides
            }

            public enum RDCcontainerSelectionFiltersVersion600
            {
                AllContainers,
                NoModemContainersOnly,
                NoFreshDataContainersOnly,
                ContainersWithAlarmsOnly,
                SpecialReefersOnly
            }

            public enum RDCwalkRouteTypesVersion600
            {
                AlphabeticalByID,
                DefinedByFile,
                DefaultWalkRoute
            }
            #endregion

            #region data members
            private RDCcontainerSelectionTypesVersion600 m_selectionType;
            private bool m_excludeIfNoLocationInLoadData;
            private bool m_excludeIfGhost;
            private RDCcontainerSelectionFiltersVersion600 m_selectionFilter;
            /// <summary>
            /// Starts as an empty holder so ListOfIDs is never null before parsing; a successful
            /// parse replaces it with a new instance.
            /// </summary>
            private RDCselectorRecordVersion600.RDClistOfIDsVersion600 m_ListOfIDs = new RDClistOfIDsVersion600();
            private string m_selectedContSumm;
            private RDCwalkRouteTypesVersion600 m_walkRouteType;
            private string m_walkRouteFilePath;
            /// <summary>
            /// Stays null until ParseRDCselectorRecordVersion600 succeeds; the converter reads it
            /// only after that.
            /// </summary>
            private RDCselectorRecordVersion600.RDCwalkRouteVersion600 m_LastSelectedWalkRoute = null;
            private bool m_LastSelectedWalkRouteIsValid;
            #endregion

            #region properties
            public RDCcontainerSelectionTypesVersion600 SelectionType
            {
                get { return m_selectionType; }
                set { m_selectionType = value; }
            }

            public bool ExcludeIfNoLocationInLoadData
            {
                get { return m_excludeIfNoLocationInLoadData; }
                set { m_excludeIfNoLocationInLoadData = value; }
            }

            public bool ExcludeIfGhost
            {
                get { return m_excludeIfGhost; }
                set { m_excludeIfGhost = value; }
            }

            public RDCcontainerSelectionFiltersVersion600 SelectionFilter
            {
                get { return m_selectionFilter; }
                set { m_selectionFilter = value; }
            }

            public RDClistOfIDsVersion600 ListOfIDs
            {
                get { return m_ListOfIDs; }
                set { m_ListOfIDs = value; }
            }

            public string SelectedContSumm
            {
                get { return m_selectedContSumm; }
                set { m_selectedContSumm = value; }
            }

            public RDCwalkRouteTypesVersion600 WalkRouteType
            {
                get { return m_walkRouteType; }
                set { m_walkRouteType = value; }
            }

            public string WalkRouteFilePath
            {
                get { return m_walkRouteFilePath; }
                set { m_walkRouteFilePath = value; }
            }

            public RDCselectorRecordVersion600.RDCwalkRouteVersion600 LastSelectedWalkRoute
            {
                get { return m_LastSelectedWalkRoute; }
                set { m_LastSelectedWalkRoute = value; }
            }

            public bool LastSelectedWalkRouteIsValid
            {
                get { return m_LastSelectedWalkRouteIsValid; }
                set { m_LastSelectedWalkRouteIsValid = value; }
            }
            #endregion

            #region helper functions
            private List<string> m_invalidLocations = new List<string>();
            private List<string> m_notFoundLocations = new List<string>();


            /// <summary>
            /// helper method to parse the selector record
            /// </summary>
            /// <param name="bytes"></param>
            /// <returns></returns>
            public bool ParseRDCselectorRecordVersion600(byte[] bytes)
            {
                // Parses the old XML by hand with a forward-only XmlReader, matching elements by
                // their qualified Name. Prefixes such as d3p1 must therefore appear exactly as
                // written here. Scalar properties are set on this instance as soon as they are
                // read. The ID list and walk route are built in temporaries and assigned only at
                // the end, so a false return can leave scalars changed while ListOfIDs and
                // LastSelectedWalkRoute keep their earlier values. Any exception, including bad
                // boolean, number, GUID or enum text, yields false.
                bool foundRecordRoot = false;

                #region temp vars for nodes
                // Filled by the LastSelectedWalkRoute branch. If that element is missing or empty,
                // it keeps its defaults and is still assigned at the end.
                RDCselectorRecordVersion600.RDCwalkRouteVersion600 newWalkRoute = new RDCwalkRouteVersion600();
                List<string> newListOfIDs = new List<string>();
                // Defaults used when the record has no ListOfIDs element: the list counts as new,
                // and its update time is the moment of parsing.
                bool newListOfIsNew = true;
                DateTime newListOfLastUpdated = DateTime.UtcNow;
                #endregion

                try
                {
                    // The reader uses default settings, so whitespace nodes are reported. Each
                    // ReadElementContentAs call leaves the reader on the node after the element's
                    // end tag, and the loop then calls Read once more. With indented input that
                    // node is whitespace, so no sibling element is passed over. The dispatch
                    // relies on whitespace between sibling elements, as indented output provides.
                    using (XmlReader reader = XmlReader.Create(new MemoryStream(bytes)))
                    {
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // The root element must be the first element read; any other
                                // element before it makes the parse return false immediately.
                                if (reader.Name == "RDCselectorRecord")
                                {
                                    foundRecordRoot = true;
                                }
                                else
                                {
                                    if (!foundRecordRoot)
                                        return false;
                                    #region data
                                    if (reader.Name == "ExcludeIfGhost")
                                        this.ExcludeIfGhost = reader.ReadElementContentAsBoolean();

                                    #region ExcludeIfNoLocationInLoadData
                                    else if (reader.Name == "ExcludeIfNoLocationInLoadData")
                                        ExcludeIfNoLocationInLoadData = reader.ReadElementContentAsBoolean();
                                    #endregion

                                    #region LastSelectedWalkRoute
                                    else if (reader.Name == "LastSelectedWalkRoute")
                                    {
                                        // A nested loop reads the walk route and counts the known
                                        // children it meets: IsShipVersion, NotFoundIndex,
                                        // SortedLocations and UniqueID. After the fourth it
                                        // leaves, so the remaining record elements are dispatched
                                        // by the outer loop again.
                                        int intCounter = 0;
                                        string curNode = string.Empty;
                                        // An empty LastSelectedWalkRoute element has no children
                                        // and no end tag, so the nested loop is skipped. The route
                                        // then keeps its defaults: no locations, NotFoundIndex 1
                                        // and an empty GUID.
                                        bool isEmptyRoute = reader.IsEmptyElement;
                                        while (!isEmptyRoute && reader.Read())
                                        {
                                            if (reader.NodeType == XmlNodeType.Element)
                                            {
                                                #region IsShipVersion
                                                if (reader.Name == "IsShipVersion")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    newWalkRoute.IsShipVersion = reader.ReadElementContentAsBoolean();
                                                }
                                                #endregion

                                                #region NotFoundIndex
                                                else if (reader.Name == "NotFoundIndex")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    newWalkRoute.NotFoundIndex = reader.ReadElementContentAsInt();
                                                }
                                                #endregion

                                                #region SortedLocations
                                                else if (reader.Name == "SortedLocations")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    // Pairs are found by the qualified names
                                                    // d3p1:KeyValueOfstringint, d3p1:Key and d3p1:Value.
                                                    // An empty SortedLocations element has no such
                                                    // descendant, and the location list stays empty.
                                                    if (reader.ReadToDescendant("d3p1:KeyValueOfstringint"))
                                                    {
                                                        do
                                                        {
                                                            string strKey = string.Empty;
                                                            // int.MinValue marks a missing value, so a stored
                                                            // value of exactly int.MinValue is also treated as
                                                            // missing.
                                                            int intValue = int.MinValue;

                                                            if (reader.ReadToFollowing("d3p1:Key"))
                                                                strKey = reader.ReadElementContentAsString();
                                                            if (reader.ReadToFollowing("d3p1:Value"))
                                                                intValue = reader.ReadElementContentAsInt();

                                                            // A pair with no key, an empty key or no value
                                                            // aborts the whole parse with false, not just this
                                                            // pair.
                                                            if (strKey == string.Empty || intValue == int.MinValue)
                                                                return false;

                                                            // SortedList.Add throws on a duplicate key. The
                                                            // exception reaches the outer catch, so a repeated
                                                            // location key makes the parse return false.
                                                            newWalkRoute.SortedLocations.Add(strKey, intValue);

                                                            // After the Value has been read there is no further
                                                            // Value sibling inside the pair, so this call moves
                                                            // the reader to the end of the pair. The loop
                                                            // condition can then step to the next pair sibling.
                                                            // For two pairs (A,1) and (B,2), the body runs twice
                                                            // and the loop ends when no third pair is found.
                                                            reader.ReadToNextSibling("d3p1:Value");
                                                        }
                                                        while (reader.ReadToNextSibling("d3p1:KeyValueOfstringint"));

                                                    }
                                                }
                                                #endregion

                                                #region UniqueID
                                                else if (reader.Name == "UniqueID")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    string val = reader.ReadElementContentAsString();
                                                    // new Guid throws FormatException on text that is
                                                    // not a GUID, which ends the parse with false.
                                                    newWalkRoute.UniqueID = new Guid(val);
                                                }
                                                #endregion
                                                // The counter counts element occurrences, not
                                                // distinct names. Two IsShipVersion elements would
                                                // count as two and could end the loop before
                                                // UniqueID has been read.
                                                if (intCounter >= 4)
                                                {
                                                    reader.ReadToNextSibling(curNode);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    #endregion

                                    #region LastSelectedWalkRouteIsValid
                                    else if (reader.Name == "LastSelectedWalkRouteIsValid")
                                        LastSelectedWalkRouteIsValid = reader.ReadElementContentAsBoolean();
                                    #endregion

                                    #region ListOfIDs
                                    else if (reader.Name == "ListOfIDs")
                                    {
                                        // Uses the same counting scheme as the walk route, with
                                        // three expected children: IsNew, LastUpdateTime and an
                                        // inner element also named ListOfIDs that holds the IDs.
                                        // The inner name is told apart only because this nested
                                        // loop, not the outer one, sees it. There is no
                                        // empty-element check here, so the loop relies on all
                                        // three children being present before it gives control
                                        // back.
                                        int intCounter = 0;
                                        string curNode = string.Empty;
                                        while (reader.Read())
                                        {
                                            if (reader.NodeType == XmlNodeType.Element)
                                            {
                                                #region IsNew
                                                if (reader.Name == "IsNew")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    newListOfIsNew = reader.ReadElementContentAsBoolean();
                                                }
                                                #endregion

                                                #region LastUpdateTime
                                                else if (reader.Name == "LastUpdateTime")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    newListOfLastUpdated = reader.ReadElementContentAsDateTime();
                                                }
                                                #endregion

                                                #region ListOfIDs
                                                else if (reader.Name == "ListOfIDs")
                                                {
                                                    intCounter++;
                                                    curNode = reader.Name;

                                                    // IDs are the d3p1:string children in document
                                                    // order. Empty strings are accepted here, unlike
                                                    // empty location keys.
                                                    if (reader.ReadToDescendant("d3p1:string"))
                                                    {
                                                        do
                                                        {
                                                            string strVal = reader.ReadElementContentAsString();
                                                            newListOfIDs.Add(strVal);
                                                        }
                                                        while (reader.ReadToNextSibling("d3p1:string"));
                                                    }
                                                }
                                                #endregion

                                                if (intCounter >= 3)
                                                {
                                                    // Moves past the last counted child to the end of
                                                    // the wrapper, so the outer loop continues with the
                                                    // wrapper's following siblings.
                                                    reader.ReadToNextSibling(curNode);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    #endregion

                                    #region SelectedContSumm
                                    else if (reader.Name == "SelectedContSumm")
                                        SelectedContSumm = reader.ReadElementContentAsString();
                                    #endregion

                                    #region SelectionFilter
                                    else if (reader.Name == "SelectionFilter")
                                        this.SelectionFilter = (RDCselectorRecordVersion600.RDCcontainerSelectionFiltersVersion600)Enum.Parse(typeof(RDCselectorRecordVersion600.RDCcontainerSelectionFiltersVersion600), reader.ReadElementContentAsString());
                                    #endregion

                                    #region SelectionType
                                    else if (reader.Name == "SelectionType")
                                        this.SelectionType = (RDCselectorRecordVersion600.RDCcontainerSelectionTypesVersion600)Enum.Parse(typeof(RDCselectorRecordVersion600.RDCcontainerSelectionTypesVersion600), reader.ReadElementContentAsString());
                                    #endregion

                                    #region WalkRouteFilePath
                                    else if (reader.Name == "WalkRouteFilePath")
                                        WalkRouteFilePath = reader.ReadElementContentAsString();
                                    #endregion

                                    #region WalkRouteType
                                    else if (reader.Name == "WalkRouteType")
                                        this.WalkRouteType = (RDCselectorRecordVersion600.RDCwalkRouteTypesVersion600)Enum.Parse(typeof(RDCselectorRecordVersion600.RDCwalkRouteTypesVersion600), reader.ReadElementContentAsString());
                                    #endregion

                                    #endregion
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Every exception raised while reading ends here, so callers of the parser
                    // only ever see true or false.
                    return false;
                }

                // Reached only after the whole document was read without error. Without a
                // ListOfIDs element, this holds an empty list with the defaults set above.
                ListOfIDs = new RDClistOfIDsVersion600(newListOfIDs, newListOfIsNew, newListOfLastUpdated);
                // Assigned even when the record had no LastSelectedWalkRoute element, so after a
                // successful parse this property is never null.
                LastSelectedWalkRoute = newWalkRoute;

                // A document holding only the root element also returns true, with the ID list and
                // walk route at their defaults.
                return true;
            }
            #endregion


            #region helper classes
            /// <summary>
            /// helper class to save the walk route of the last prepare
            /// </summary>
            public class RDCwalkRouteVersion600
            {
                /// <summary>
                /// Walk route as the 600 layout stored it: location keys mapped to an int and kept
                /// sorted by key through SortedList, plus a GUID and a ship flag. NotFoundIndex
                /// starts at 1 and UniqueID at Guid.Empty until the parser sets them.
                /// </summary>
                private SortedList<string, int> m_SortedLocations = new SortedList<string, int>();
                private int m_NotFoundIndex = 1;
                private Guid m_UniqueID;
                private bool m_isShipVersion;

                public SortedList<string, int> SortedLocations
                {
                    get { return m_SortedLocations; }
                    set { m_SortedLocations = value; }
                }

                public int NotFoundIndex
                {
                    get { return m_NotFoundIndex; }
                    set { m_NotFoundIndex = value; }
                }

                public Guid UniqueID
                {
                    get { return m_UniqueID; }
                    set { m_UniqueID = value; }
                }

                public bool IsShipVersion
                {
                    get { return m_isShipVersion; }
                    set { m_isShipVersion = value; }
                }
            }

            /// <summary>
            /// helper class for saving the selection ids
            /// </summary>
            public class RDClistOfIDsVersion600
            {
                /// <summary>
                /// The IDs keep the order in which they were added; unlike the walk route's
                /// locations, they are not sorted.
                /// </summary>
                private List<string> m_ListOfIDs = new List<string>();
                private bool m_isNew;
                private DateTime m_lastUpdated;

                public List<string> ListOfIDs
                {
                    get { return m_ListOfIDs; }
                    set { m_ListOfIDs = value; }
                }

                public bool IsNew
                {
                    get { return m_isNew; }
                    set { m_isNew = value; }
                }

                public DateTime LastUpdateTime
                {
                    get { return m_lastUpdated; }
                    set { m_lastUpdated = value; }
                }

                /// <summary>
                /// Default state is not new and never updated, which is DateTime.MinValue. This
                /// differs from the defaults the parser uses when the ListOfIDs element is missing.
                /// </summary>
                public RDClistOfIDsVersion600()
                {
                    IsNew = false;
                    LastUpdateTime = DateTime.MinValue;
                }

                public RDClistOfIDsVersion600(List<string> listOfIDs,
                                              bool isNew,
                                              DateTime updateTime)
                {
                    // Stores the caller's list reference itself, so later changes made through the
                    // caller's list show up here.
                    ListOfIDs = listOfIDs;
                    IsNew = isNew;
                    LastUpdateTime = updateTime;
                }

                /// <summary>
                /// helper method, collects the ids in the list to a string for display (4 ids each row)
                /// </summary>
                /// <returns></returns>
                public string GetListForDisplay()
                {
                    // Joins the IDs into rows of four, with a tab after each of the first three in
                    // a row and a newline after the fourth. For A, B, C, D, E the result is A tab
                    // B tab C tab D newline E. A row that ends on a fourth ID keeps its trailing
                    // newline, and a shorter last row ends with a tab, so E, F as a last row gives
                    // E tab F tab. An empty list returns an empty string.
                    if (ListOfIDs.Count == 0)
                        return string.Empty;
                    else
                    {
                        string tmp = string.Empty;
                        int j = 0;
                        foreach (string str in ListOfIDs)
                        {
                            tmp += str;
                            j++;
                            if (j < 4)
                                tmp += "\t";
                            else
                            {
                                tmp += "\n";
                                j = 0;
                            }
                        }
                        return tmp;
                    }
                }
            }
            #endregion
        }
    }
}
