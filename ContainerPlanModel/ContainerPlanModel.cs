/*
 * Models a container plan as a tree of areas, slices, locations and sockets, plus overviews whose
 * items point at slices. HookContainers walks that tree to subscribe each location to its sockets'
 * events, builds a lookup from socket full name to socket, and then puts each container from the
 * supplied list into the socket named by its location data point. A Guid-keyed copy of the linked
 * containers lets removals and location changes undo an earlier placement. Locations relay socket
 * events with themselves as sender and report the reefers their sockets hold, while slice-to-area
 * and slice-to-overview-item maps are built lazily on first request.
 */
namespace ContainerPlanModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Valreren.Framework.Business.Interfaces;
    using Valreren.Utilities.Collections;
    using System.ComponentModel;

    [Serializable]
    public class ContainerPlan
    {
        /// <summary>
        /// When this is Terminal, SetOpenLocations shows every location and ignores its argument.
        /// </summary>
        public ContainerPlanType PlanType;
        public List <Area> Areas = new List <Area>();
        public List <Overview> Overviews = new List <Overview>();
        public string ProjectInfoName;
        public string ProjectInfoNumber;
        /// <summary>
        /// Set by HookContainers; it is also the lock object held while the list is enumerated and
        /// while newly added items are read.
        /// </summary>
        [NonSerialized]
        BusinessObjectList <IReeferContainer> _all_containers = null;
        /// <summary>
        /// Every container that ReLinkContainer has placed, keyed by Id; ItemRemoved carries only
        /// an id, so this is how the container is found again. ReLinkContainer uses Add, so an id
        /// must be removed before it is linked again.
        /// </summary>
        [NonSerialized]
        Dictionary <Guid, IReeferContainer> _all_containers_copy = new Dictionary <Guid, IReeferContainer> ();
        /// <summary>
        /// Flattened list of every location, built on the first AllLocations read and kept
        /// afterwards; later changes to Areas are not reflected.
        /// </summary>
        [NonSerialized]
        List <Location> _all_locations = null;
        /// <summary>
        /// Keyed by socket FullName; it stays null until HookContainers runs, so the validity
        /// checks need that call first.
        /// </summary>
        [NonSerialized]
        Dictionary <string, Socket> _all_sockets = null;
        [NonSerialized]
        Dictionary <Slice, OverviewItem []> _slice2overViewItems = null;
        readonly object _slice2overViewItems_lock_object = new object ();
        [NonSerialized]
        Dictionary <Slice, Area> _all_slices = null;
        readonly object _all_slices_lock_object = new object ();
        /// <summary>
        /// Each call adds the handlers again, so calling it twice makes each location raise its
        /// events twice.
        /// </summary>
        void LinkEvents ()
        {
            foreach (Area a in Areas)
            {
                foreach (Slice s in a.Slices)
                {
                    foreach (Location l in s.Locations)
                    { l.LinkEvents ();}
                }
            }
        }
        /// <summary>
        /// Rebuilt from scratch on every call; Add throws if two sockets anywhere in the plan share
        /// a FullName.
        /// </summary>
        void CreateAllSocketsCollection ()
        {
            _all_sockets = new Dictionary <string, Socket> ();
            List <Socket> sockets;
            foreach (Area a in Areas)
            {
                foreach (Slice s in a.Slices)
                {
                    foreach (Location l in s.Locations)
                    {
                        sockets = l.GetAllSockets ();
                        foreach (Socket k in sockets)
                        {
                            _all_sockets.Add (k.FullName, k);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the container's location data point and, when it names a known socket, places the
        /// container there; a null or unknown location still records and subscribes the container
        /// but leaves it in no socket. The cast throws if the data point holds a non-string.
        /// </summary>
        void ReLinkContainer (IReeferContainer cont, bool doDetachment)
        {
            // Detaching first clears the old socket, drops the Id from the copy and removes the
            // handler, so the Add and the subscription below do not duplicate.
            if (doDetachment)
                DetachContainer (cont);
            string spot = (string) cont.GetDataPointValue (ContainerDataPoint.Generic_LoadData_Location);
            if (spot != null && _all_sockets.ContainsKey (spot))
            {
                // Replaces whatever reefer this socket held before.
                _all_sockets [spot].Reefer = cont;
            }
            _all_containers_copy.Add (cont.Id, cont);
            cont.DataPointChanged += (cont_DataPointChanged);
        }
        /// <summary>
        /// Scans every socket and clears only the first one whose reefer has the same Id, then
        /// forgets the container and unsubscribes it.
        /// </summary>
        void DetachContainer (IReeferContainer cont)
        {
            IReeferContainer reefer;
            foreach (Socket s in _all_sockets.Values)
            {
                reefer = s.Reefer;
                if (reefer != null)
                    if (reefer.Id == cont.Id)
                    {
                        s.Reefer = null;
                        break;
                    }
            }
            _all_containers_copy.Remove (cont.Id);
            cont.DataPointChanged -= (cont_DataPointChanged);
        }
        /// <summary>
        /// A location stays visible only if one of its LocationIDs (the middle, front and after
        /// socket names) is in openLocations. Example: openLocations ["B7"] and a location whose
        /// front socket is "B7" gives Hidden false; a location with only OtherSockets is always
        /// hidden.
        /// </summary>
        public void SetOpenLocations (List <string> openLocations)
        {
            if (PlanType == ContainerPlanType.Terminal)
            {
                foreach (Location loc in AllLocations)
                {
                    loc.Hidden = false;
                }
                return;
            }
            
            // Used as a set; the indexer assignment lets openLocations hold duplicates.
            Dictionary <string, object> locDic = new Dictionary<string,object>();
            foreach (string loc in openLocations)
            {
                locDic[loc] = null;
            }
            
            foreach (Location loc in AllLocations)
            {
                bool hidden = true;
                foreach (string s in loc.LocationIDs)
                    if (s != null)
                        if (locDic.ContainsKey(s))
                            hidden = false;
                loc.Hidden = hidden;
            }
        }
        [XmlIgnore]
        public Dictionary <string, List <string>> AllLocations_40feet
        {
            get
            {
                Dictionary <string, List <string>> ret = new Dictionary <string, List<string>>();
                List <string> sockets; string key;
                foreach (Area a in Areas)
                {
                    foreach (Slice s in a.Slices)
                    {
                        foreach (Location l in s.Locations)
                            if (l.MiddelSocket != null)
                            {
                                sockets = null;
                                key = a.AreaName + s.SliceId + l.Row;
                                if (!ret.ContainsKey (key))
                                {
                                    sockets = new List <string> ();
                                    ret.Add (key, sockets);
                                }
                                else
                                    sockets = ret [key];
                                sockets.Add (l.MiddelSocket.FullName);
                            }
                    }
                }
                // Each group is sorted in place with the default string comparer before being
                // returned.
                foreach (List <string> sorted in ret.Values)
                {
                    sockets = sorted;
                    sockets.Sort ();
                }
                return ret;
            }
        }
        [XmlIgnore]
        public List <Location> AllLocations
        {
            get
            {
                if (_all_locations == null)
                {
                    List <Location> all = new List <Location> ();
                    foreach (Area a in Areas)
                    {
                        foreach (Slice s in a.Slices)
                            foreach (Location l in s.Locations)
                                all.Add (l);
                    }
                    _all_locations = all;
                }
                return _all_locations;
            }
        }
        /// <summary>
        /// Built once under a double-checked lock; Add throws if the same slice key appears twice
        /// across the areas.
        /// </summary>
        public Dictionary <Slice, Area> GetSlice2AreaMap ()
        {
            if (null == _all_slices)
            {
                lock (_all_slices_lock_object)
                {
                    if (null == _all_slices)
                    {
                        Dictionary <Slice, Area> map = new Dictionary <Slice, Area> ();
                        foreach (Area a in Areas)
                        {
                            foreach (Slice s in a.Slices)
                            {
                                map.Add (s, a);
                            }
                        }
                        _all_slices = map;
                    }
                }
            }
            return _all_slices;
        }
        /// <summary>
        /// On the first call it builds a map from slice to every overview item that refers to it,
        /// in Overviews order, under a double-checked lock. An item with a null Slice makes the
        /// build throw, and a slice used by no item makes the final lookup throw.
        /// </summary>
        public OverviewItem [] GetOverviewItems (Slice aSlice)
        {
            OverviewItem [] items;
            if (null == _slice2overViewItems)
            {
                lock (_slice2overViewItems_lock_object)
                {
                    if (null == _slice2overViewItems)
                    {
                        Dictionary <Slice, OverviewItem []> map = new Dictionary <Slice, OverviewItem []>();
                        foreach(Overview ov in Overviews)
                        {
                            foreach(OverviewItem i in ov.OverviewItems)
                            {
                                items = null;
                                if (map.ContainsKey (i.Slice))
                                {
                                    items = map [i.Slice];
                                    // Array.Resize allocates a new array, so the grown array has
                                    // to be stored back into the map.
                                    Array.Resize <OverviewItem> (ref items, items.Length + 1);
                                    items [items.Length - 1] = i;
                                    map [i.Slice] = items;
                                }
                                else
                                {
                                    items = new OverviewItem [] { i };
                                    map.Add (i.Slice, items);
                                }
                            }
                        }
                        _slice2overViewItems = map;
                    }
                }
            }
            return _slice2overViewItems [aSlice];
        }
        /// <summary>
        /// The order matters: socket events are linked and the socket lookup is built before any
        /// container is placed. The copy is replaced with a fresh dictionary, so existing
        /// containers are linked without detaching. Each call adds the list handlers again.
        /// </summary>
        public void HookContainers (BusinessObjectList <IReeferContainer> containerList)
        {
            LinkEvents ();
            CreateAllSocketsCollection ();
            _all_containers = containerList;
            _all_containers_copy = new Dictionary <System.Guid, IReeferContainer> ();
            // Locks the list so the event subscription and the first placement pass run together;
            // the ListChanged handler takes the same lock.
            lock (_all_containers)
            {
                _all_containers.ListChanged += (_all_containers_ListChanged);
                _all_containers.ItemRemoved += (_all_containers_ItemRemoved);
                foreach (IReeferContainer c in _all_containers)
                    ReLinkContainer (c, false);
            }
        }
        public bool IsLocationValid (string Location)
        {
            // Throws if called before HookContainers or with a null name.
            return _all_sockets.ContainsKey (Location);
        }
        public bool IsLocationValidAndVacant (string Location)
        {
            // True only for an existing socket that holds no reefer.
            if (_all_sockets.ContainsKey (Location))
                return (null == _all_sockets [Location].Reefer);
            return false;
        }
        void cont_DataPointChanged (object sender, DataPointChangedEventArgs e)
        {
            // Other data point changes are ignored; only a location change moves the container to
            // another socket.
            if (e.ChangedDataPoint == ContainerDataPoint.Generic_LoadData_Location)
            {
                ReLinkContainer (sender as IReeferContainer, true);
            }
        }
        void _all_containers_ItemRemoved (object sender, ItemRemovedEventArgs e)
        {
            // The indexer throws if this id was never linked. DetachContainer already removes the
            // id, so the Remove that follows finds nothing.
            IReeferContainer c = _all_containers_copy [e.Id];
            DetachContainer (c);
            _all_containers_copy.Remove (e.Id);
        }
        /// <summary>
        /// Handles only additions; removals arrive through ItemRemoved, and moves through each
        /// container's DataPointChanged.
        /// </summary>
        void _all_containers_ListChanged (object sender, ListChangedEventArgs e)
        {
            // if an item is added then hook on to the DataPointChanged event
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                lock (_all_containers)
                {
                    ReLinkContainer (_all_containers.GetItemAt (e.NewIndex), false);
                }
            }
        }
    }
    /// <summary>
    /// Row and tier names and counts for deck and hold, plus the slice ids used for front, middle
    /// and after sockets.
    /// </summary>
    [Serializable]
    public class Extents
    {
        public HashSet <string> RowNames = new HashSet <string> ();
        public HashSet <string> TierNames = new HashSet <string> ();
        [XmlAttribute]
        public int RowsOnDeck;
        [XmlAttribute]
        public int RowsInHold;
        [XmlAttribute]
        public int TiersOnDeck;
        [XmlAttribute]
        public int TiersInHold;
        [XmlAttribute]
        public string FrontSocketSliceId = null;
        [XmlAttribute]
        public string MiddelSocketSliceId = null;
        [XmlAttribute]
        public string AfterSocketSliceId = null;
        /// <summary>
        /// Width is the wider of hold and deck, and height stacks hold tiers on deck tiers.
        /// Example: RowsInHold 10, RowsOnDeck 12, TiersInHold 8, TiersOnDeck 5 gives X 12, Y 13.
        /// </summary>
        public XYSize GetMaxSize ()
        {
            return new XYSize () { X = Math.Max (RowsInHold, RowsOnDeck), Y = TiersInHold + TiersOnDeck };
        }
    }
    /// <summary>
    /// A row/tier position with up to three named sockets plus any others; it relays their events
    /// with itself as sender.
    /// </summary>
    [Serializable]
    public class Location
    {
        public string Row;
        public string Tier;
        public Socket FrontSocket;
        public Socket MiddelSocket;
        public Socket AfterSocket;
        public HashSet <Socket> OtherSockets = new HashSet <Socket> ();
        /// <summary>
        /// Starts true, so a location stays hidden until SetOpenLocations shows it.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        bool m_Hidden = true;
        /// <summary>
        /// FirstTwo and ReeferIndex are static scratch space shared by every Location; GetFirstTwo
        /// locks FirstTwo while it fills them and returns a clone.
        /// </summary>
        [XmlIgnore]
        static IReeferContainer [] FirstTwo = new IReeferContainer [2];
        static int ReeferIndex;
        [NonSerialized]
        EventHandler<PropertyChangedEventArgs> _propertyChanged;
        [NonSerialized]
        EventHandler<DataPointChangedEventArgs> _dataPointChanged;
        [NonSerialized]
        EventHandler _HideStatusChanged;
        [XmlIgnore]
        public bool Hidden
        {
            get { return m_Hidden;}
            set
            {
                if (m_Hidden != value)
                {
                    m_Hidden = value;
                    // Raised with a null sender, and only when the value actually changes.
                    if (_HideStatusChanged != null)
                        _HideStatusChanged (null, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Keeps only the first two reefers offered after a reset and ignores the rest.
        /// </summary>
        static void AddReefer (IReeferContainer reefer)
        {
            if (ReeferIndex < 2)
            {
                FirstTwo [ReeferIndex] = reefer;
                ReeferIndex++;
            }
        }
        /// <summary>
        /// Collects reefers in the order middle, front, after, then others, and keeps the first
        /// two. Example: empty middle, X in front, Y after gives [X, Y]; with one reefer the second
        /// slot is null.
        /// </summary>
        IReeferContainer [] GetFirstTwo ()
        {
            lock (FirstTwo)
            {
            ReeferIndex = 0;
            FirstTwo [0] = null;
            FirstTwo [1] = null;
            if (MiddelSocket != null && MiddelSocket.Reefer != null)
                AddReefer (MiddelSocket.Reefer);
            if (FrontSocket != null && FrontSocket.Reefer != null)
                AddReefer (FrontSocket.Reefer);
            if (AfterSocket != null && AfterSocket.Reefer != null)
                AddReefer (AfterSocket.Reefer);
            if (OtherSockets != null)
                foreach (Socket s in OtherSockets)
                    if (s.Reefer != null)
                        AddReefer (s.Reefer);
            // Returns a copy so a later call on any location cannot overwrite the caller's result.
            return (IReeferContainer []) FirstTwo.Clone ();
            }
 
        }
        [XmlIgnore]
        public List <IReeferContainer> Reefers
        {
            // Unlike GetFirstTwo, this returns the reefers of one tier of sockets only: middle if
            // occupied, else front, else after, else every occupied other socket. Example: X in
            // middle and Y in front gives [X].
            get
            {
                List<IReeferContainer> reeferList = new List<IReeferContainer>();

                if( MiddelSocket != null && MiddelSocket.Reefer != null )
                    reeferList.Add(MiddelSocket.Reefer);
                else
                    if( FrontSocket != null && FrontSocket.Reefer != null )
                        reeferList.Add(FrontSocket.Reefer);
                    else
                        if( AfterSocket != null && AfterSocket.Reefer != null )
                            reeferList.Add(AfterSocket.Reefer);
                        else
                            if( OtherSockets != null )
                                foreach(Socket s in OtherSockets)
                                    if(s.Reefer != null)
                                        reeferList.Add(s.Reefer);

                return reeferList;
            }
        }
        public IReeferContainer GetFirstReefer ()
        {
            // Null when no socket of this location holds a reefer.
            return GetFirstTwo () [0];
        }
        public IReeferContainer GetSecondReefer ()
        {
            // Null unless at least two reefer placements are found.
            return GetFirstTwo () [1];
        }
        /// <summary>
        /// Unlike the other members, this enumerates OtherSockets without a null check.
        /// </summary>
        public void LinkEvents ()
        {
            if (FrontSocket != null)
            {
                FrontSocket.DataPointChanged += (Socket_DataPointChanged);
                FrontSocket.PropertyChanged += (Socket_PropertyChanged);
            }
            if (MiddelSocket != null)
            {
                MiddelSocket.DataPointChanged += (Socket_DataPointChanged);
                MiddelSocket.PropertyChanged += (Socket_PropertyChanged);
            }
            if (AfterSocket != null)
            {
                AfterSocket.DataPointChanged += (Socket_DataPointChanged);
                AfterSocket.PropertyChanged += (Socket_PropertyChanged);
            }
            foreach(Socket s in OtherSockets)
            {
                s.DataPointChanged += (Socket_DataPointChanged);
                s.PropertyChanged += (Socket_PropertyChanged);
            }
        }
        /// <summary>
        /// Re-raises with this location as sender instead of the socket.
        /// </summary>
        void Socket_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            if (_propertyChanged != null)
                _propertyChanged (this, e);
        }
        void Socket_DataPointChanged (object sender, DataPointChangedEventArgs e)
        {
            if (_dataPointChanged != null)
                _dataPointChanged (this, e);
        }
        /// <summary>
        /// Explicit accessors keep the delegates in NonSerialized fields, so subscribers are not
        /// serialized with the location.
        /// </summary>
        public event EventHandler <PropertyChangedEventArgs> PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        public event EventHandler <DataPointChangedEventArgs> DataPointChanged
        {
            add
            {
                _dataPointChanged += value;
            }
            remove
            {
                _dataPointChanged -= value;
            }
        }
        public event EventHandler HideStatusChanged
        {
            add
            {
                _HideStatusChanged += value;
            }
            remove
            {
                _HideStatusChanged -= value;
            }
        }
        /// <summary>
        /// Returns sockets in the order front, middle, after, then others, which differs from the
        /// middle-first order used for reefers.
        /// </summary>
        public List <Socket> GetAllSockets ()
        {
            List <Socket> l = new List <Socket> ();
            if (FrontSocket != null)
                l.Add (FrontSocket);
            if (MiddelSocket != null)
                l.Add (MiddelSocket);
            if (AfterSocket != null)
                l.Add (AfterSocket);
            if (OtherSockets != null)
            {
                foreach (Socket s in OtherSockets)
                    l.Add (s);
            }
            return l;
        }
        public string [] LocationIDs
        {
            // Always three slots, in the order middle, front, after, with null for a missing
            // socket; OtherSockets are not included.
            get
            {
                string [] lIDs = new string [3];
                if (MiddelSocket != null)
                    lIDs [0] = MiddelSocket.FullName;
                if (FrontSocket != null)
                    lIDs [1] = FrontSocket.FullName;
                if (AfterSocket != null)
                    lIDs [2] = AfterSocket.FullName;
                return lIDs;
            }
        }
    }
    /// <summary>
    /// A named screen with a size and default item dimensions; each item places one slice.
    /// </summary>
    [Serializable]
    public class Overview
    {
        public string Name;
        public readonly List <OverviewItem> OverviewItems = new List <OverviewItem> ();
        public XYSize Size;
        public int DefaultItemWidth;
        public int DefaultItemHeight;
    }
    /// <summary>
    /// The area and slice ids are serialized under the AreaName and SliceId attributes. The Slice
    /// object itself is not serialized, and GetOverviewItems keys by it.
    /// </summary>
    [Serializable]
    public class OverviewItem
    {
        [XmlAttribute (AttributeName = "AreaName")]
        public string _AreaId;
        [XmlAttribute (AttributeName = "SliceId")]
        public string _SliceId;
        [XmlAttribute]
        public int Angle;
        [XmlAttribute]
        public int Scale;
        [XmlAttribute]
        public int TabOrder;
        [XmlAttribute]
        public string DisplayName;
        [XmlIgnore]
        public Slice Slice;
        /// <summary>
        /// Names of the rows and tiers of the slice that this item displays.
        /// </summary>
        public List <string> VisibleRowNames = new List <string> ();
        public List <string> VisibleTierNames = new List <string> ();
        public ScreenPosition Position = new ScreenPosition ();
    }
}
