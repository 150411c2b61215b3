/*
 * Stores a user's RDC container selection settings and walk route choice, and turns them into XML
 * bytes and back with a DataContractSerializer. Setting LastSelectedWalkRoute or
 * DefaultWalkRouteLastRetrieved reruns the walk route check. That check compares the two routes'
 * location keys, refills the record's invalid and not-found lists and sets
 * LastSelectedWalkRouteIsValid. ValidateCustomWalkroute only reads back the result of the last
 * check. The copy constructor puts IDs and walk routes into new objects, and RDCcontainerSelection
 * reads the selection fields to filter containers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Valreren.Domain.DataInterChange.RDCcommon;
using System.Xml;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    [DataContract]
    public class RDCselectorRecord
    {
        /// <summary>
        /// A single static serializer serves Save and Load for every instance.
        /// </summary>
        private static readonly DataContractSerializer dcSerializer = new DataContractSerializer(typeof(RDCselectorRecord));

        /// <summary>
        /// Cleared and refilled in place by each walk route check, and handed out by
        /// ValidateCustomWalkroute. A caller holding these lists therefore sees them change when a
        /// route is set later.
        /// </summary>
        private List<string> m_invalidLocations =
            new List<string>();
        private List<string> m_notFoundLocations =
            new List<string>();
        /// <summary>
        /// Not a data member, so Save leaves it out and Load gives it back as null.
        /// </summary>
        private RDCwalkRoute m_DefaultWalkRouteLastRetrieved = null;
        /// <summary>
        /// Starts as its own empty list object, which the copy constructor fills instead of sharing
        /// the source's list.
        /// </summary>
        private RDClistOfIDs m_ListOfIDs = new RDClistOfIDs();
        private RDCwalkRoute m_LastSelectedWalkRoute = null;
        private RDCenums.RDCcontainerSelectionTypes m_SelectionType;
        private bool m_ExcludeIfNoLocationInLoadData;
        private bool m_ExcludeIfGhost;
        private RDCenums.RDCcontainerSelectionFilters m_SelectedFilter;
        private string m_SelectedContSumm;
        private RDCenums.RDCwalkRouteTypes m_WalkRouteType;
        private string m_WalkRouteFilePath;

        /// <summary>
        /// Not a data member, so Save leaves it out; a loaded record has it false, while the copy
        /// constructor carries it over.
        /// </summary>
        public bool SaveAsQuick;

        [DataMember]
		public RDCenums.RDCcontainerSelectionTypes SelectionType
		{
			get { return m_SelectionType; }
			set { m_SelectionType = value; }
        }

        [DataMember]
		public bool ExcludeIfNoLocationInLoadData
		{
			get { return m_ExcludeIfNoLocationInLoadData; }
			set { m_ExcludeIfNoLocationInLoadData = value; }
        }

        [DataMember]
		public bool ExcludeIfGhost
		{
			get { return m_ExcludeIfGhost; }
			set { m_ExcludeIfGhost = value; }
        }

        [DataMember]
		public RDCenums.RDCcontainerSelectionFilters SelectionFilter
		{
			get { return m_SelectedFilter; }
			set { m_SelectedFilter = value; }
        }

        [DataMember]
		public RDClistOfIDs ListOfIDs
		{
			get { return m_ListOfIDs; }
			set { m_ListOfIDs = value; }
        }

        [DataMember]
		public string SelectedContSumm
		{
			get { return m_SelectedContSumm; }
			set { m_SelectedContSumm = value; }
        }

        [DataMember]
		public RDCenums.RDCwalkRouteTypes WalkRouteType
		{
			get { return m_WalkRouteType; }
			set { m_WalkRouteType = value; }
        }

        [DataMember]
		public string WalkRouteFilePath
		{
			get { return m_WalkRouteFilePath; }
			set { m_WalkRouteFilePath = value; }
        }
        /// <summary>
        /// Setting it, even to null, reruns the check against LastSelectedWalkRoute; with either
        /// route null the flag becomes false and both location lists end up empty.
        /// </summary>
        public RDCwalkRoute DefaultWalkRouteLastRetrieved
        {
            get { return m_DefaultWalkRouteLastRetrieved; }
            set
            {
                m_DefaultWalkRouteLastRetrieved = value;
                LastSelectedWalkRouteIsValid = ValidateLastSelectedWalkroute(
                        ref m_invalidLocations, ref m_notFoundLocations);
            }
        }

        [DataMember]
        public RDCwalkRoute LastSelectedWalkRoute
        {
            get { return m_LastSelectedWalkRoute; }
            set
            {
                m_LastSelectedWalkRoute = value;

                // Because both route setters run the check, the flag reflects the pair as it stood
                // after the latest assignment.
                LastSelectedWalkRouteIsValid = ValidateLastSelectedWalkroute(
                        ref m_invalidLocations, ref m_notFoundLocations);
            }
        }

        private bool m_LastSelectedWalkRouteIsValid;
        /// <summary>
        /// Only the route setters change it in code, but as a data member Save writes it and Load
        /// restores the saved value.
        /// </summary>
        [DataMember]
        public bool LastSelectedWalkRouteIsValid
        {
            get { return m_LastSelectedWalkRouteIsValid; }
            private set { m_LastSelectedWalkRouteIsValid = value; }
        }

        /// <summary>
        /// The ID list stays empty and both routes stay null, so LastSelectedWalkRouteIsValid
        /// starts false until both routes are set.
        /// </summary>
        public RDCselectorRecord(RDCenums.RDCcontainerSelectionTypes selectionType,
                    bool excludeIfNoLocationInLoadData, bool excludeIfGhost,
                    RDCenums.RDCcontainerSelectionFilters selectionFilter, string selectedContSumm,
                    RDCenums.RDCwalkRouteTypes walkRouteType, string walkRouteFilePath)
        {
            SaveAsQuick = false;
			SelectionType = selectionType;
			ExcludeIfNoLocationInLoadData = excludeIfNoLocationInLoadData;
			ExcludeIfGhost = excludeIfGhost;
            SelectionFilter = selectionFilter;
            SelectedContSumm = selectedContSumm;
            WalkRouteType = walkRouteType;
			WalkRouteFilePath = walkRouteFilePath;
        }

        //copy constructor
        public RDCselectorRecord(RDCselectorRecord source)
        {
            SaveAsQuick = source.SaveAsQuick;
            SelectionType = source.SelectionType;
            ExcludeIfNoLocationInLoadData = source.ExcludeIfNoLocationInLoadData;
            ExcludeIfGhost = source.ExcludeIfGhost;
            SelectionFilter = source.SelectionFilter;

            // IDs are added one by one into this record's own list, so the two records' ID lists
            // stay independent. A null source list leaves this record with an empty list, not
            // null.
            if (source.ListOfIDs != null)
            {
                if (source.ListOfIDs.ListOfIDs.Count > 0)
                {
                    foreach (string id in source.ListOfIDs.ListOfIDs)
                        ListOfIDs.ListOfIDs.Add(id);
                }
                ListOfIDs.IsNew = source.ListOfIDs.IsNew;
                ListOfIDs.LastUpdateTime = source.ListOfIDs.LastUpdateTime;
            }
            SelectedContSumm = source.SelectedContSumm;
            WalkRouteType = source.WalkRouteType;
            WalkRouteFilePath = source.WalkRouteFilePath;
            // Each route is cloned through RDCwalkRoute's copy constructor, and each assignment
            // reruns the check. The first assignment finds the default route still null and sets
            // false, so only the second assignment yields the real result; if the source lacks
            // either route, the flag stays false.
            if(source.LastSelectedWalkRoute !=null)
                LastSelectedWalkRoute = new RDCwalkRoute(source.LastSelectedWalkRoute);
            if(source.DefaultWalkRouteLastRetrieved != null)
                DefaultWalkRouteLastRetrieved = 
                    new RDCwalkRoute(source.DefaultWalkRouteLastRetrieved);
        }

        /// <summary>
        /// Serializes this record as indented XML into memory. The writer is flushed before ToArray
        /// so that all buffered output is in the returned bytes.
        /// </summary>
        public byte[] Save()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.CloseOutput = true;
                xmlSettings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(stream, xmlSettings))
                {
                    dcSerializer.WriteObject(writer, this);

                    writer.Flush();
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Expects bytes written by Save. DataContractSerializer runs no constructors, so
        /// SaveAsQuick and DefaultWalkRouteLastRetrieved, which are not data members, come back as
        /// false and null.
        /// </summary>
        public static RDCselectorRecord Load(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return dcSerializer.ReadObject(stream) as RDCselectorRecord;
            }
        }
        /// <summary>
        /// Runs no check of its own. It hands back the flag and location lists from the last route
        /// assignment, replacing the caller's list references with the record's own lists.
        /// </summary>
        public bool ValidateCustomWalkroute(
                    ref List<string> invalidLocations, ref List<string> notFoundLocations)
        {
            invalidLocations = m_invalidLocations;
            notFoundLocations = m_notFoundLocations;
            return this.LastSelectedWalkRouteIsValid;
        }

        /// <summary>
        /// Clears and refills the given lists, creating them when null, so the callers pass the
        /// record's own fields by ref. A location of the selected route missing from the default
        /// route goes to invalidLocations and makes the result false. A default location missing
        /// from the selected route only goes to notFoundLocations. Example: selected A, B, X
        /// against default A, B, C gives false, with X invalid and C not found.
        /// </summary>
        private bool ValidateLastSelectedWalkroute(
                    ref List<string> invalidLocations, ref List<string> notFoundLocations)
        {
            bool lastSelectedWalkrouteIsValid = true;
            if (invalidLocations == null)
                invalidLocations = new List<string>();
            else
                invalidLocations.Clear();

            if (notFoundLocations == null)
                notFoundLocations = new List<string>();
            else
                notFoundLocations.Clear();

            //retrievals may not have been done yet
            if (DefaultWalkRouteLastRetrieved == null || m_LastSelectedWalkRoute == null)
                return false;

            foreach (KeyValuePair<string, LocationData> entryFrom_m_LSWR
                                    in m_LastSelectedWalkRoute.SortedLocations)
            {
                if (DefaultWalkRouteLastRetrieved.SortedLocations.IndexOfKey(
                                        entryFrom_m_LSWR.Key) < 0)
                {
                    lastSelectedWalkrouteIsValid = false;
                    invalidLocations.Add(entryFrom_m_LSWR.Key);
                }
            }

            foreach (KeyValuePair<string, LocationData> entryFrom_DWR_ST
                                    in DefaultWalkRouteLastRetrieved.SortedLocations)
            {
                if (m_LastSelectedWalkRoute.SortedLocations.IndexOfKey(
                                        entryFrom_DWR_ST.Key) < 0)
                    notFoundLocations.Add(entryFrom_DWR_ST.Key);
			}


		    return lastSelectedWalkrouteIsValid;
		}
	}

}
