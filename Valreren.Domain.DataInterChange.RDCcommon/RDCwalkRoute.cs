/*
 * Builds and holds a walk route: a list of location (socket) names, each with a walk-route
 * position and an area ID, plus the area designations and the criteria that assign names to areas.
 * The constructors fill it in one of several ways: from a plain list, from predefined data checked
 * against a container plan, or by generating it from a plan. Generation either follows plan order
 * or, for ship plans, sorts sockets by bay with a custom comparer and groups bays into above- and
 * below-deck areas. Lookups return NotFoundIndex for unknown names, and GetWalkRouteForDisplay is
 * called repeatedly, carrying its position in ref arguments. Save and Load round-trip the object
 * through DataContract XML.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections;
using System.IO;
using System.Xml;
using ContainerPlanModel;

#endregion

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    /// <summary>
    /// Serialized through its DataMember properties, which wrap the private fields that the
    /// constructors and methods use directly; DataContract deserialization runs no constructor or
    /// field initializer, so a loaded object's state comes only from the XML.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RDCwalkRoute
    {
        #region Public Members

        /// <summary>
        /// Area designations and the Areas list, whose IDs are matched against LocationData.AreaId
        /// and walked in ascending ID order by GetWalkRouteForDisplay.
        /// </summary>
        [DataMember]
        public RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreasData AreasData
        {
            get { return m_AreasData; }
            set { m_AreasData = value; }
        }

        /// <summary>
        /// Criteria consulted in list order by DetermineAreaForLocation to give each location name
        /// an area ID.
        /// </summary>
        [DataMember]
        public MyAreaCriteriaList AreasCriteria
        {
            get { return m_AreasCriteria; }
            set { m_AreasCriteria = value; }
        }

        /// <summary>
        /// Maps each location name to its position and area; the list is kept in key order, not
        /// walk order, so code needing walk order searches by WalkRouteIndex.
        /// </summary>
        [DataMember]
        public MyLocationDataList SortedLocations
        {
            get { return m_SortedLocations; }
            set { m_SortedLocations = value; }
        }

        /// <summary>
        /// Position returned by GetWalkRouteIndex for names not in the route; the constructors set
        /// it above every position they assign or read, so unknown names come last. The setter
        /// changes it without touching the list.
        /// </summary>
        [DataMember]
        public int NotFoundIndex
        {
            get { return m_NotFoundIndex; }
            set { m_NotFoundIndex = value; }
        }

        /// <summary>
        /// New for every constructor except the copy constructor, which keeps the source's ID.
        /// </summary>
        [DataMember]
        public Guid UniqueID { get; private set; }

        /// <summary>
        /// Set true by the predefined-route constructor when asked and by a completed ship
        /// generation; plan-order generation sets it false.
        /// </summary>
        [DataMember]
        public bool IsShipVersion { get; private set; }

        #endregion

		#region	Private	Members

		/// <summary>
		/// The initializers give every constructor non-null containers; constructors that take
		/// caller objects assign them by reference, so those objects are shared with the caller,
		/// not copied.
		/// </summary>
		RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreasData m_AreasData = new RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreasData();
        MyAreaCriteriaList m_AreasCriteria = new MyAreaCriteriaList();
        MyLocationDataList m_SortedLocations = new MyLocationDataList();
        /// <summary>
        /// 1 is the position for an empty route, so the first location inserted gets 1.
        /// </summary>
        int m_NotFoundIndex = 1;

		#endregion

        #region Constructors

        /// <summary>
        /// Empty route with generic designations and one AreaCriteria built with -1; NotFoundIndex
        /// stays 1.
        /// </summary>
        public RDCwalkRoute()
        {
            m_SortedLocations.Clear();
            UniqueID = Guid.NewGuid();
            m_AreasData.AreaIsCalledPlural = "Areas";
            m_AreasData.AreaIsCalledSingular = "Area";
            m_AreasData.SubAreaIsCalledLong = "Area";
            m_AreasData.SubAreaIsCalledShort = "Area";
            m_AreasCriteria.Add(new AreaCriteria(-1));
        }

        /// <summary>
        /// Adopts the caller's list itself, so later changes through either reference are seen by
        /// both.
        /// </summary>
        public RDCwalkRoute(MyLocationDataList sortedLocations, bool isShip)
        {
            m_SortedLocations = sortedLocations;
            m_AreasData = new RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreasData();
            m_AreasCriteria.Clear();
            // NotFoundIndex starts at 1, is raised to the highest WalkRouteIndex, then
            // incremented: positions 1, 2, 3 give 4; an empty list gives 1; a list whose positions
            // are all 1 or less gives 2.
            if (m_SortedLocations.Count == 0)
                m_NotFoundIndex = 1;
            else
            {
                foreach (KeyValuePair<string, LocationData> kvp in m_SortedLocations)
                {
                    if (kvp.Value.WalkRouteIndex > m_NotFoundIndex)
                        m_NotFoundIndex = kvp.Value.WalkRouteIndex;
                }
                ++m_NotFoundIndex;
            }
            UniqueID = Guid.NewGuid();
            IsShipVersion = isShip;
        }

        /// <summary>
        /// On incomplete input, or a route naming a socket the plan lacks, success stays false and
        /// the object keeps its initial fields, with no UniqueID assigned.
        /// </summary>
        public RDCwalkRoute(ContainerPlan					contPlan,
                            RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreasData	predefDesignations,
                            SortedList<int, RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData>	predefAreas,
                            MyLocationDataList				predefWalkroute,
                            bool							isShip,
                            ref bool						success )
        {
			success = false;
			// At least one of designations and areas is required, and areas alone must be
			// non-empty; designations together with a null areas list pass.
			if ( null == predefDesignations  &&  null == predefAreas )
				return;
			if ( null == predefDesignations  &&  0 == predefAreas.Count )
				return;
			// The route itself must have at least one entry.
			if ( null == predefWalkroute || 0 == predefWalkroute.Count )
				return;

			IsShipVersion				= isShip;
			if ( null != contPlan )
			{
				// verify that the Walkroute will fit this very ContainerPlan ... if there are extra locations or such,
				// we just ignore this Walkroute
				List<string> listSockets = new List<string>();
				// Collects every non-empty socket name in the plan; a single route key outside
				// this set rejects the whole route. Contains is a linear search of the list.
				foreach ( Location l in contPlan.AllLocations )
					foreach ( Socket sock in l.GetAllSockets() ) 
						if ( false == string.IsNullOrEmpty( sock.FullName ) )	
							listSockets.Add( sock.FullName );
				foreach ( KeyValuePair<string, LocationData> kvp in predefWalkroute ) 
					if ( ! listSockets.Contains( kvp.Key ) )
						return;
			}


            // Without designations, defaults are used that call sub-areas Location. With
            // designations, the caller's object is adopted, so clearing Areas below also empties
            // the caller's list.
            if (null == predefDesignations)
            {
                m_AreasData.AreaIsCalledPlural = "Areas";
                m_AreasData.AreaIsCalledSingular = "Area";
                m_AreasData.SubAreaIsCalledLong = "Location";
                m_AreasData.SubAreaIsCalledShort = "Location";
				m_AreasCriteria.Clear();
            }
			else
				m_AreasData					= predefDesignations;

            // Areas are rebuilt from the sorted list with each key becoming the area's ID, so IDs
            // follow the caller's keys, not list position.
            if (null != predefAreas)
            {
                m_AreasData.Areas.Clear();
                foreach (KeyValuePair<int, RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData> kvp in predefAreas)
                {
                    RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData area = new RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData(kvp.Value.ShortName, kvp.Value.LongName);
                    area.ID = kvp.Key;
                    m_AreasData.Areas.Add(area);
                }
            }
            m_SortedLocations = predefWalkroute;
            // Same NotFoundIndex computation as the list constructor; the count cannot be zero
            // here because of the earlier check.
            if (m_SortedLocations.Count == 0)
                m_NotFoundIndex = 1;
            else
            {
                foreach (KeyValuePair<string, LocationData> kvp in m_SortedLocations)
                {
                    if (kvp.Value.WalkRouteIndex > m_NotFoundIndex)
                        m_NotFoundIndex = kvp.Value.WalkRouteIndex;
                }
                ++m_NotFoundIndex;
            }
            UniqueID = Guid.NewGuid();
            success = true;
        }

        /// <summary>
        /// The aliases share values with the two real kinds, so only Default, or an undefined cast
        /// value, fails the check in the generating constructor.
        /// </summary>
        public enum DefaultWalkRouteTypes {LikeValreren556, Simple, Default,
            // The monitor's names: the routes it builds with a ship's open locations are the ship's
            // bay walk, those of a terminal or a stack plan follow the plan's order.
            Absolute = LikeValreren556, HappyFlow = LikeValreren556, automationWalkroute = LikeValreren556,
            Relative = Simple, ByRowInStack = Simple};
        /// <summary>
        /// Generates a route from a container plan: Simple keeps plan order, LikeValreren556 works
        /// only on ship plans and sorts sockets by bay. When original supplies areas and criteria,
        /// those objects are shared with it and no areas are generated. success becomes true only
        /// at the end of a completed path.
        /// </summary>
        public RDCwalkRoute(ContainerPlan contPlan, Dictionary<string, string> openLocations, DefaultWalkRouteTypes walkRouteType, RDCwalkRoute original, ref bool success)
        {
            success = false;
			IsShipVersion	= false;
            if ((walkRouteType != DefaultWalkRouteTypes.LikeValreren556) &&
                (walkRouteType != DefaultWalkRouteTypes.Simple))
            {
                throw (new Exception("Currently only the DefaultWalkRouteTypes.LikeValreren556 and .Simple are supported."));
            }
            bool original_used = false;
			// original is used only when both its Areas and its criteria lists are non-empty.
			if ( null != original							&& 
				 null != original.m_AreasData				 && 
				 null != original.m_AreasData.Areas			  &&
				 0 < original.m_AreasData.Areas.Count	 &&
				 null != original.m_AreasCriteria			  &&
				 0 < original.m_AreasCriteria.Count )
			{
				m_AreasData				= original.m_AreasData;
				m_AreasCriteria			= original.m_AreasCriteria;
				original_used			= true;
			}
        	// Each location's front, middle and after sockets are appended in that order, and a
        	// name already present keeps its first position. Positions run upward from 1, and
        	// NotFoundIndex ends one past the last.
        	if (walkRouteType == DefaultWalkRouteTypes.Simple)
        	{
        		m_NotFoundIndex = 1;
				foreach (Location locL in contPlan.AllLocations)
				{
					Location loc = locL as Location;
					TryInsertLocation(loc.FrontSocket);
					TryInsertLocation(loc.MiddelSocket);
					TryInsertLocation(loc.AfterSocket);
				}
				UniqueID = Guid.NewGuid();
				IsShipVersion = false;
				// The generic designations and the single AreaCriteria built with 0 are set only
				// without original, and after the inserts, so the area IDs stored above come from
				// whatever criteria the list held during the inserts.
				if (!original_used)
				{
					m_AreasData.AreaIsCalledPlural = "Areas";
					m_AreasData.AreaIsCalledSingular = "Area";
					m_AreasData.SubAreaIsCalledLong = "Area";
					m_AreasData.SubAreaIsCalledShort = "Area";
					m_AreasCriteria.Add(new AreaCriteria(0));
				}
				success = true;
			}
			else
			{	// the below only WILL work with a Ship ContainerPlan, i.e. it MUST have its "PlanType = Ship"
				// A non-ship plan returns with success still false.
				if (!(contPlan.PlanType == ContainerPlanType.Ship))
					return;

            	// Sorted set of even slice numbers, seeded with 0 so that every real bay has a
            	// lower neighbour in the set.
            	SortedList<int,int>	bays = new SortedList<int, int>();
            	bays.Add(0, 0);
            	// A sample socket name from the plan's first location fixes the name layout for
            	// all sockets; the middle socket is preferred, then front, then after.
            	Location loc = contPlan.AllLocations[0] as Location;
            	/* THe below code finds a locationstring in the ContainerPlan file -> CellData!!! */
            	string loca = "";
            	if (loc != null)
            	{
            		if (loc.MiddelSocket != null && loc.MiddelSocket.FullName != null && !loc.MiddelSocket.FullName.Equals(string.Empty))
            			loca = loc.MiddelSocket.FullName;
            		else if (loc.FrontSocket != null && loc.FrontSocket.FullName != null && !loc.FrontSocket.FullName.Equals(string.Empty))
            			loca = loc.FrontSocket.FullName;
            		else if (loc.AfterSocket != null && loc.AfterSocket.FullName != null && !loc.AfterSocket.FullName.Equals(string.Empty))
            			loca = loc.AfterSocket.FullName;
            	}
				if ( loca.Equals( string.Empty ) )
					return;	// ERROR !!! -> There is no SHIP ContainerPlan data loaded??!!

				// Field widths come from the first area's position format and the sample name's
				// length. Example: a 9-character name with tier length 2, row length 2 and each
				// delimiter 1 long gives 7 without the tier, positionLength 4 and bayLength 2.
				// Every socket name later cut with Substring(0, bayLength) must be at least that
				// long.
				PositionFormat pf = contPlan.Areas[0].PositionFormat;
            	int delim2length = pf.Delimiter1.Length;
            	int tierlength = pf.FormatMaxTierLength;
            	int allLengthsWithoutBayOrSliceName = loca.Length - tierlength;
            	int rowlength = pf.FormatMaxRowLength;
            	int positionLength = allLengthsWithoutBayOrSliceName - pf.Delimiter3.Length - rowlength;
            	int bayLength = positionLength - pf.Delimiter2.Length - delim2length;

            	int biggestEven = 0;
            	// Positive even slice IDs become keys; SortedList.Add throws on a key already
            	// present, so each even slice ID must appear only once in the first overview.
            	foreach (OverviewItem item in contPlan.Overviews[0].OverviewItems)
            	{
            		if (int.TryParse(item.Slice.SliceId, out biggestEven))
            			if ((0 < biggestEven) && IsEven(biggestEven))		// ADDED  "0<" (04.09.2013)  ... because starting with '00' leads to an ERROR !!!
            				bays.Add(biggestEven, biggestEven);
            	}
			
            	// Keys are ShipLocation values ordered by LikeValreren556comparer, values are
            	// socket names; Add throws if the comparer reports two keys equal.
            	SortedList locs = new SortedList( new LikeValreren556comparer() );
            	// For each slice, the first location decides which socket kinds exist and which
            	// sorting bays they get; the same kinds are then read from every location of the
            	// slice.
            	foreach (OverviewItem item in contPlan.Overviews[0].OverviewItems)
            	{
            		loc = item.Slice.Locations.First() as Location;
            		bool checkLocsAfter = false;
            		bool checkLocsFront = false;
            		bool checkLocsMiddel = false;
            		int hadPortBayAndA = 0;
            		int hadPortBayAndB = 0;
            		string portAfterLoc = "";
            		string portFrontLoc = "";
            		string portMiddelLoc = "";
            		int valrerenPortBayAndStarboardBay = 0;
            		int portBayForValrerenSorting = 0;
            		if (loc != null)
            		{
            			// A socket kind counts only when the first bayLength characters of its
            			// name parse to a positive number.
            			if (loc.AfterSocket != null && loc.AfterSocket.FullName != null)
            			{
            				portAfterLoc = loc.AfterSocket.FullName.Substring(0, bayLength);
            				if (int.TryParse(portAfterLoc, out hadPortBayAndA))
            					if (0 < hadPortBayAndA)
            						checkLocsAfter = true;
            			}
            			if (loc.FrontSocket != null && loc.FrontSocket.FullName != null)
            			{
            				portFrontLoc = loc.FrontSocket.FullName.Substring(0, bayLength);
            				if (int.TryParse(portFrontLoc, out hadPortBayAndB))
            					if (0 < hadPortBayAndB)
            						checkLocsFront = true;
            			}
            			if (loc.MiddelSocket != null && loc.MiddelSocket.FullName != null)
            			{
            				portMiddelLoc = loc.MiddelSocket.FullName.Substring(0, bayLength);
            				if (int.TryParse(portMiddelLoc, out valrerenPortBayAndStarboardBay))
            					if (0 < valrerenPortBayAndStarboardBay)
            					{
            						checkLocsMiddel = true;
            						// A middle bay found in the even set gets the next lower even
            						// bay as the front-sorting bay, unless that is more than 4
            						// below, when the front bay minus 1 is used (or -1 if no front
            						// bay parsed). With even bays 0, 2, 6, middle bay 6 gives 2;
            						// with 0, 2, 10, middle bay 10 falls back.
            						int fndidx = bays.IndexOfKey(valrerenPortBayAndStarboardBay);
            						if (fndidx > 0)
            						{
            							portBayForValrerenSorting = bays.Keys[fndidx - 1];
            							if (portBayForValrerenSorting < valrerenPortBayAndStarboardBay - 4)
            								portBayForValrerenSorting = hadPortBayAndB - 1;
            						}
            					}
            			}
            		}
            		// Without a middle socket, the front bay sorts under the largest even bay
            		// below it (even bays 0, 2, 6, 10 and front bay 9 give 6). The after branch
            		// runs only when no front socket counted, and sorts the after bay under itself
            		// minus 1 (7 gives 6).
            		if ((checkLocsFront) && !(checkLocsMiddel))
            		{
            			foreach (KeyValuePair<int, int> kvp in bays)
            			{
            				if ((kvp.Key > portBayForValrerenSorting) && (kvp.Key < hadPortBayAndB))
            					portBayForValrerenSorting = kvp.Key;
            			}
            		}
            		else if ((checkLocsAfter) && !(checkLocsMiddel))
            			valrerenPortBayAndStarboardBay = hadPortBayAndA - 1;
            		// Front sockets are keyed with true and the front-sorting bay, middle and
            		// after sockets with false and the shared bay; every location in the slice is
            		// assumed to carry the socket kinds found on the first.
            		foreach (Location item2 in item.Slice.Locations)
            		{
            			loc = item2 as Location;
            			if (checkLocsMiddel)
            			{
            				ShipLocation locMiddel = new ShipLocation(portMiddelLoc, loc.Row, loc.Tier, false, valrerenPortBayAndStarboardBay);
            				locs.Add(locMiddel, loc.MiddelSocket.FullName);
            			}
            			if (checkLocsAfter)
            			{
            				ShipLocation locAfter = new ShipLocation(portAfterLoc, loc.Row, loc.Tier, false, valrerenPortBayAndStarboardBay);
            				locs.Add(locAfter, loc.AfterSocket.FullName);

            			}
            			if (checkLocsFront)
            			{
            				ShipLocation locFront = new ShipLocation(portFrontLoc, loc.Row, loc.Tier, true, portBayForValrerenSorting);
            				locs.Add(locFront, loc.FrontSocket.FullName);
            			}
            		}
            	}
            
            	// Positions restart at 1 and are handed out below in the comparer's order.
            	m_NotFoundIndex = 1;
            	// EXCLUDED if we have original data not null!!!
            	if (!original_used && locs.Count > 0)
				{
            		int currBay;
					// One entry for each distinct bay number and deck side, in the order the
					// sorted keys first show them.
					List<BayData>	bays2 = new List<BayData>();
					foreach (DictionaryEntry locSpec in locs)
					{
						ShipLocation locLoc = locSpec.Key as ShipLocation;
						BayData	ekwal = bays2.Find( bd => (bd.BayNo == locLoc.BayN) && (bd.OnDeck == locLoc.IsAboveDeck) );
						if ( null == ekwal )
							bays2.Add( new BayData( locLoc.Bay, locLoc.BayN, locLoc.IsAboveDeck ) );
					}
					// Each bay not yet merged into an earlier area starts a new area, and Used
					// marks merged bays so later passes skip them.
					for (int index = 0; index < bays2.Count; ++index)
					{
						if (!bays2[index].Used)
						{
							BayData bay_BayPlus6 = null, bay_BayPlus3 = null, bay_BayMinus6 = null, bay_BayMinus3 = null;
							currBay = bays2[index].BayNo;
							string rts = "B", rtl = "Below";
							if ( bays2[index].OnDeck )
							{
								rts = "A";
								rtl = "Above";
							}
							MyMatchList	mml = new MyMatchList();
							int ourAreaID = 0;
							RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData area;
							// An even bay absorbs the same-deck bays 3 and 1 above it if they are
							// still unused, but only the +3 bay changes the long name. With bay 2
							// on deck and bays 5 and 3 present, all three share one match list and
							// the long name shows 2 and 5.
							if ( IsEven( currBay ) )
							{
                                area = new RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData(bays2[index].Bay + rts, "B" + bays2[index].Bay + " " + rtl);
								mml.Add( bays2[index].Bay );
                                if ( null == bay_BayPlus6 && ( bay_BayPlus6 = bays2.Find( bd => (bd.BayNo == currBay + 3) && (bd.OnDeck == bays2[index].OnDeck) ) ) != null )
								{
                                    if (!bay_BayPlus6.Used)
                                    {
                                        area.LongName = "B" + bays2[index].Bay + "(/" + bay_BayPlus6.Bay + ") " + rtl;
                                        bay_BayPlus6.Used = true;
                                        mml.Add( bay_BayPlus6.Bay );
                                    }
								}
								if ( null == bay_BayPlus3 && ( bay_BayPlus3 = bays2.Find( bd => (bd.BayNo == currBay + 1) && (bd.OnDeck == bays2[index].OnDeck) ) ) != null )
								{
									if ( ! bay_BayPlus3.Used )
									{
										bay_BayPlus3.Used		= true;
										mml.Add( bay_BayPlus3.Bay );
									}
								}
								bays2[index].Used = true;
                                m_AreasData.Areas.Add(area);
                                // The ID is read after the area is added to Areas, and is the ID
                                // the new criterion carries.
                                ourAreaID = area.ID;
							}
							else
							{
                                // An odd bay is named by its two-digit number. If the same-deck
                                // bay 3 below is unused, the area takes that lower bay's name with
                                // both bays in the long name, and only then is bay 2 below
                                // absorbed too. Bay 5 with bays 2 and 3 present gives short name
                                // 02 plus A or B and long name B02(/05).
                                area = new RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData(currBay.ToString("00") + rts, "B" + currBay.ToString("00") + " " + rtl);
                                mml.Add(bays2[index].Bay);
                                if (null == bay_BayMinus6 && (bay_BayMinus6 = bays2.Find(bd => (bd.BayNo == currBay - 3) && (bd.OnDeck == bays2[index].OnDeck))) != null)
								{
                                    if (!bay_BayMinus6.Used)
                                    {
                                        area.ShortName = (currBay - 3).ToString("00") + rts;
                                        area.LongName = "B" + (currBay - 3).ToString("00") + "(/" + currBay.ToString("00") + ") " + rtl;
                                        bay_BayMinus6.Used = true;
                                        mml.Add(bay_BayMinus6.Bay);

                                        if (null == bay_BayMinus3 && (bay_BayMinus3 = bays2.Find(bd => (bd.BayNo == currBay - 2) && (bd.OnDeck == bays2[index].OnDeck))) != null)
                                        {
                                            if (!bay_BayMinus3.Used)
                                            {
                                                bay_BayMinus3.Used = true;
                                                mml.Add(bay_BayMinus3.Bay);
                                            }
                                        }
                                    }
								}
								bays2[index].Used = true;
                                m_AreasData.Areas.Add(area);
                                ourAreaID = area.ID;
							}

							// Above-deck areas cover tiers from TierAboveDeckLimit upward,
							// below-deck areas tiers up to one less, so each tier falls on exactly
							// one side.
							int sta = int.MinValue;
							int end = int.MaxValue;
							if (bays2[index].OnDeck)
								sta = ContainerPlanModel.Generator.Generator.TierAboveDeckLimit;
							else
								end = ContainerPlanModel.Generator.Generator.TierAboveDeckLimit - 1;
							// The criterion receives the name-layout lengths computed above, the
							// bays in mml and the tier range, for DetermineAreaForLocation to test
							// names against.
							m_AreasCriteria.Add(new AreaCriteria(ourAreaID, delim2length, positionLength, mml,
								allLengthsWithoutBayOrSliceName, tierlength, sta, end));
						}
					}
				}

				// Every sorted socket name gets the next position and its area in comparer order,
				// also when original's criteria were adopted; a name occurring twice makes Add
				// throw.
				for (int index = 0; index < locs.Count; ++index)
				{
					string loco = locs.GetByIndex(index).ToString();
					int area = DetermineAreaForLocation(loco);
					m_SortedLocations.Add(loco, new LocationData(m_NotFoundIndex++, area));
				}

				UniqueID = Guid.NewGuid();
				IsShipVersion = true;
				success = true;
			}
        }

        /// <summary>
        /// Strips the deleted marker only from the chosen end of the name and trims, then looks up
        /// the area; names not in the route give -1.
        /// </summary>
        public int GetAreaForLocation(string loc, string deletedIndicator, bool deletedIndicatorPrefixed)
        {
            if (deletedIndicatorPrefixed && loc.StartsWith(deletedIndicator))
                loc = loc.Substring(deletedIndicator.Length).Trim();
            else if (!deletedIndicatorPrefixed && loc.EndsWith(deletedIndicator))
                loc = loc.Substring(0, loc.Length - deletedIndicator.Length).Trim();
            if (m_SortedLocations.ContainsKey(loc))
                return m_SortedLocations[loc].AreaId;
            else
                return -1;
        }

		/// <summary>
		/// Checks every criterion, and the last non-fallback one that accepts the name wins.
		/// Criteria flagged ThisIfNoOther are never tested; the last of them is the fallback, which
		/// also replaces a negative match. With neither, the result is -1.
		/// </summary>
		private int DetermineAreaForLocation(string loc)
		{
			int matchIndex = -1;
			int thisIfNoOtherIndex = -1;
			foreach (AreaCriteria area in m_AreasCriteria)
			{
				if ( area.ThisIfNoOther )
					thisIfNoOtherIndex = area.AreaId;
				else
				{
					if ( area.IsLocationInThisArea( loc ) )
						matchIndex = area.AreaId;
				}
			}
			if ( matchIndex < 0 )
				matchIndex = thisIfNoOtherIndex;
			return matchIndex;
		}

		private static bool IsEven(int i)
		{
			// If 2 is a factor, the number is Even.
			return (i % 2 == 0);
		}

		/// <summary>
		/// Working record for grouping ship bays into areas; Used is its only mutable part and
		/// marks a bay already assigned to an area.
		/// </summary>
		private class BayData
		{
			public BayData(string bay, int bayNo, bool onDeck)
			{
				Bay		= bay;
				BayNo	= bayNo;
				OnDeck	= onDeck;
				Used	= false;
			}
			public string Bay { get; private set; }
			public int BayNo { get; private set; }
			public bool OnDeck { get; private set; }
			public bool Used { get; set; }
		}

		/// <summary>
		/// One serializer for the RDCwalkRoute type, shared by Save and Load.
		/// </summary>
		private static readonly DataContractSerializer dcSerializer = new DataContractSerializer( typeof( RDCwalkRoute ) );

        /// <summary>
        /// Skips unnamed sockets and names already in the route, so a shared name keeps its first
        /// position; each insert advances NotFoundIndex, keeping it one past the last position
        /// given out.
        /// </summary>
        private void TryInsertLocation(Socket soc)
        {
            if (soc == null || soc.FullName == null) return;
            if (!m_SortedLocations.ContainsKey(soc.FullName))
                m_SortedLocations.Add(soc.FullName, new LocationData(m_NotFoundIndex++, DetermineAreaForLocation(soc.FullName)));
        }

        /// <summary>
        /// Rebuilds designations and criteria through their copy constructors and renumbers
        /// positions without gaps; the UniqueID is kept, so both objects carry the same ID.
        /// </summary>
        public RDCwalkRoute(RDCwalkRoute source)
        {
			m_AreasData = new RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreasData( source.m_AreasData );
			foreach ( AreaCriteria ac in source.m_AreasCriteria )
				m_AreasCriteria.Add( new AreaCriteria( ac ) );
            if (source.m_SortedLocations.Count > 0)
            {
                int rearrangedIndex = 1;
                // Positions from 0 up to the source's NotFoundIndex minus 1 are looked up in turn,
                // and a missing one makes First throw and is skipped. Source positions 1, 3, 4
                // with NotFoundIndex 5 become 1, 2, 3 with NotFoundIndex 4. Where names share a
                // position, only the first in key order is copied; names outside the range are
                // dropped.
                for (int i = 0; i < source.m_NotFoundIndex; ++i)
                {
                    try
                    {
                        KeyValuePair<string, LocationData> kvp = source.m_SortedLocations.First(ld => ld.Value.WalkRouteIndex == i);
                        m_SortedLocations.Add(kvp.Key, new LocationData(rearrangedIndex++, kvp.Value.AreaId));
                    }
                    catch { }
                }
                m_NotFoundIndex = rearrangedIndex;
            }
            else
                m_NotFoundIndex = source.m_NotFoundIndex;
			UniqueID = source.UniqueID;
			IsShipVersion = source.IsShipVersion;
        }

        /// <summary>
        /// With an empty route every name gets 1; otherwise unknown names get NotFoundIndex, which
        /// sorts them after every listed name.
        /// </summary>
        public int GetWalkRouteIndex(string location)
        {
            if (m_SortedLocations.Count == 0)
                return 1;
            else
            {
                LocationData notFoundIndex;
                if (m_SortedLocations.TryGetValue(location, out notFoundIndex))
                    return notFoundIndex.WalkRouteIndex;
                else
                    return m_NotFoundIndex;
            }
        }

        /// <summary>
        /// Pages through the route across calls, with currentIndex and currentArea carrying the
        /// position and noOfLocations counting names emitted. A call with currentIndex 0 or less
        /// returns the next area's header; later calls return up to noPerLine tab-separated names.
        /// An empty string ends the listing.
        /// </summary>
        public string GetWalkRouteForDisplay(int noPerLine, ref int currentIndex, ref int currentArea, ref int noOfLocations)
        {
            if (m_SortedLocations.Count == 0)
                return string.Empty;
            else if (currentIndex <= 0)
            {
                // A negative area on a route without areas switches to a single All listing,
                // flagged by currentArea int.MaxValue, that lists by position from 1.
                if (currentArea < 0)
                {
                    if (AreasData.Areas.Count == 0)
                    {
                        currentArea = int.MaxValue;
                        string fromHere = "::Area \"All\" \"All locations\":";
                        currentIndex = 1;
                        return fromHere;
                    }
                }
                // Finds the area with the smallest ID above currentArea; none left means the
                // listing is finished.
                int lowestSoFar = int.MaxValue;
                RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData foundArea = null;
                foreach (RdcPlusValrerenXmlFileLibrary.RdcPlusValrerenXmlFileAreaData area in AreasData.Areas)
                {
                    if (area.ID < lowestSoFar)
                    {
                        if (area.ID > currentArea)
                        {
                            foundArea = area;
                            lowestSoFar = area.ID;
                        }
                    }
                }
                if (foundArea == null)
                    return string.Empty;
                else
                {
                    currentArea = lowestSoFar;
                    string fromHere = "::Area \"" + foundArea.ShortName + "\" \"" + foundArea.LongName + "\":";
                    currentIndex = 1;
                    return fromHere;
                }
            }
            else
            {
                string fromHere = string.Empty;
                for (int locCounter = 0; locCounter < noPerLine; ++locCounter)
                {
                    try
                    {
                        KeyValuePair<string, LocationData> kvp;
                        string name = string.Empty;
                        // All mode takes positions 1, 2, 3 in turn; the first missing one makes
                        // First throw and the catch returns what was collected, so the call after
                        // the last line returns empty.
                        if (currentArea == int.MaxValue)
                        {
                            int index = currentIndex;
                            kvp = m_SortedLocations.First(ld => ld.Value.WalkRouteIndex == index);
                            name = kvp.Key;
                        }
                        else
                        {
                            // At an area's start, a full scan finds that area's lowest position
                            // and listing continues from it; later names must follow at
                            // consecutive positions in the same area.
                            if (currentIndex == 1)
                            {
                                currentIndex = int.MaxValue;
                                foreach (KeyValuePair<string, LocationData> tmpKvp in m_SortedLocations)
                                {
                                    if (tmpKvp.Value.AreaId != currentArea)
                                        continue;
                                    else if (tmpKvp.Value.WalkRouteIndex < currentIndex)
                                    {
                                        currentIndex = tmpKvp.Value.WalkRouteIndex;
                                        kvp = tmpKvp;
                                        name = kvp.Key;
                                    }
                                }
                            }
                            else
                            {
                                int index = currentIndex, area = currentArea;
                                // The next position must belong to the same area, and the first
                                // gap throws and ends the area.
                                kvp = m_SortedLocations.First(ld => ld.Value.WalkRouteIndex == index && ld.Value.AreaId == area);
                                name = kvp.Key;
                            }
                        }
                        if (locCounter > 0)
                            fromHere += "\t";
                        fromHere += name;
                        ++currentIndex;
                        ++noOfLocations;
                    }
                    catch
                    {
                        // Ending an area sets currentIndex to -1 so the next call returns the next
                        // header, and returns a single space instead of an empty string so the
                        // caller can tell it from the end of the listing.
                        if (currentArea == int.MaxValue)
                            return fromHere;
                        currentIndex = -1;
                        if (string.IsNullOrEmpty(fromHere))
                            fromHere = " ";
                        return fromHere;
                    }
                }
                return fromHere;
            }
        }

        #endregion

        #region	Serialization & Load

        public static string DefaultWalkRouteFileName = "DefaultWalkRoute";

        /// <summary>
        /// Writes this object as indented DataContract XML and returns the bytes; the writer is
        /// flushed before ToArray so the bytes are complete, and CloseOutput makes disposing the
        /// writer close the stream too.
        /// </summary>
        public byte[] Save()
        {
            using (MemoryStream mstream = new MemoryStream())
            {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.CloseOutput = true;
                xmlSettings.Indent = true;

                using (XmlWriter writer = XmlWriter.Create(mstream, xmlSettings))
                {
                    dcSerializer.WriteObject(writer, this);
                    writer.Flush();
                    return mstream.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns null on any read failure or when the XML holds another type; a null array also
        /// gives null, because the MemoryStream constructor throws inside the try.
        /// </summary>
        public static RDCwalkRoute Load(byte[] bytes)
        {
            try
            {
                using (MemoryStream mstream = new MemoryStream(bytes))
                    return dcSerializer.ReadObject(mstream) as RDCwalkRoute;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Keeps entries in key order under the default string comparer; the attribute sets the XML
    /// element names used when the list is serialized.
    /// </summary>
    [Serializable]
    [CollectionDataContract(ItemName = "Location", KeyName = "LocationName", ValueName = "LocationInfo")]
    public class MyLocationDataList : SortedList<string, LocationData>
    {
        public MyLocationDataList()
            : base()
        {
        }
    }
}
