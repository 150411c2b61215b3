using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.DebugEvents
{

	/// <summary>
	/// Base class for all events that get logged in the Mastercontroller
	/// </summary>
    public abstract class SchedulerEvent : System.IComparable
    {

        #region Static Variables ********************************************

        /// <summary>
        /// Gets a hashtable with PropertyInfo objects for a specific Type
        /// </summary>
        private static Hashtable m_PropertyInfoHolder = new Hashtable();

        #endregion  ***** Static Variables *****************************************


        #region Member Variables ******************************************

        /// <summary>
        /// The ticks when the event occurred
        /// </summary>
        private long m_Ticks;

        /// <summary>
        /// The UTC date when the event occurred
        /// </summary>
        private DateTime m_UTC;

        /// <summary>
        /// The LMT date when the event occurred
        /// </summary>
        private DateTime m_LMT;

        /// <summary>
        /// Flag that tells whether the event has child SchedulerEvent objects
        /// </summary>
        private bool m_HasChildren;

        /// <summary>
        /// A numeric key that is used by the mastercontroller when sending events to a ValrerenDataCollector
        /// </summary>
        private int m_PubID;

        /// <summary>
        /// A numeric key that is used by the mastercontroller when sending events to a ValrerenDataCollector
        /// </summary>
        private int m_TreeID;

        /// <summary>
        /// ChildCount is used by the MC to tell the ValrerenDataCollector how many child SchedulerEvents that 
        /// will follow the current SchedulerEvent object
        /// </summary>
        private int m_ChildCount;

        #endregion  ***** Member Variables *****************************************


        #region Abstract Properties ******************************************

        /// <summary>
        /// An integer indicating the indent level used when creating a treelist in the ValrerenDataCollector
        /// </summary>
        public abstract int IndentLevel { get; }

        #endregion  ***** Abstract Properties *****************************************


        #region Static Properties ******************************************

        /// <summary>
        /// Gets the PropertyInfo[] with only the public properties for a Type
        /// Results are saved in a Hashtable, looked up by the type name of the type that
        /// should be inspected for properties
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static PropertyInfo[] Properties(System.Type type)
        {
            // The cache is keyed by the short type name, so two types with the same Name in
            // different namespaces share one entry and the second gets the first type's
            // properties.
            if (!m_PropertyInfoHolder.ContainsKey(type.Name))
            {
                // Only public instance properties are cached, so private ones such as
                // PollRoundType in MasterChange never take part in serialization.
                m_PropertyInfoHolder.Add(type.Name, type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
            }

            // The Hashtable holds PropertyInfo arrays only, so the cast always succeeds for a key
            // added above.
            return (m_PropertyInfoHolder[type.Name]) as PropertyInfo[];
        }

        /// <summary>
        /// Returns the first occurance of the SchedulerEvent attribute in an array of Attribute objects from a
        /// PropertyInfo object
        /// </summary>
        /// <param name="propertyInfo">The PropertyInfo object that holds the attribute array</param>
        /// <returns></returns>
        public static SchedulerEventAttribute GetSchedulerEventAttribute(MemberInfo propertyInfo)
        {
            // The foreach casts every custom attribute to SchedulerEventAttribute, so a member
            // carrying any other attribute first makes the loop throw InvalidCastException rather
            // than skip it.
            foreach (SchedulerEventAttribute att in propertyInfo.GetCustomAttributes(false))
            {
                // Only the first attribute is looked at; later SchedulerEventAttribute instances
                // on the same member are ignored.
                return att;	// Return the very first Attribute			
            }

            // Reached when the member has no custom attributes at all.
            return null;
        }


        /// <summary>
        /// Returns an array with all types in the assembly that derives from SchedulerEvent
        /// </summary>
        /// <returns></returns>
        public static System.Type[] SchedulerEventTypes
        {
            get
            {
                // The list is rebuilt on every get, so callers each receive a fresh array they may
                // change.
                ArrayList types = new ArrayList();
                types.Add(typeof(SchedulerEvent));
                types.Add(typeof(NewPollRound));
                types.Add(typeof(MasterChange));
                types.Add(typeof(QuickPollRoundStarting));

                // Added for the poll round statistics - 25/2-03
                types.Add(typeof(Valreren.Framework.TelraVik.DebugEvents.Statistics.PollRoundStatistics));
                types.Add(typeof(Valreren.Framework.TelraVik.DebugEvents.Statistics.SlaveStatistic));
                types.Add(typeof(Valreren.Framework.TelraVik.DebugEvents.Statistics.PollRoundTelegramStatistics));
                types.Add(typeof(Valreren.Framework.TelraVik.DebugEvents.Statistics.GeneralStatistics));
                types.Add(typeof(Valreren.Framework.TelraVik.DebugEvents.Statistics.GeneralPollRoundStatistic));
                // Added for the general statistics - 11/11/04
                types.Add(typeof(Valreren.Framework.TelraVik.DebugEvents.Statistics.GeneralSessionStatistics));

                types.Add(typeof(CommandCanceled));
                types.Add(typeof(CommandCompleted));
                types.Add(typeof(CommandRegistered));
                types.Add(typeof(CommandStarted));
                types.Add(typeof(NextSlaveToPoll));
                types.Add(typeof(LostAni));
                types.Add(typeof(SlaveAdded));
                types.Add(typeof(SlaveDeleted));
                types.Add(typeof(SlaveGivenUp));
                types.Add(typeof(SlaveInRecover));
                types.Add(typeof(SlaveNotRenewed));
                types.Add(typeof(SlaveRenewed));
                types.Add(typeof(SlaveSequenceCompleted));
                types.Add(typeof(SlaveSequenceMoreWork));
                types.Add(typeof(SlaveSuspended));
                types.Add(typeof(SlaveTuning));

                // ArrayList.ToArray with an element type returns a Type[], so the "as" cast never
                // yields null here.
                return types.ToArray(typeof(System.Type)) as System.Type[];
            }
        }
        #endregion  ***** Static Properties *****************************************

        #region Constructors ******************************************

        /// <summary>
        /// Initializes a new instance of the SchedulerEvent class
        /// </summary>
        protected SchedulerEvent()
        {
            // The three time fields come from one TimeStamp read so UTC, LMT and Ticks describe
            // the same instant.
            TimeStamp ts = TimeStamp.Now;
            m_UTC = ts.UTC;
            m_LMT = ts.LMT;
            m_Ticks = ts.Ticks;

            // Parameterless construction means no children; the overload below overrides this
            // after chaining here.
            m_HasChildren = false;
        }

        /// <summary>
        /// Initializes a new instance of the SchedulerEvent class, specifying if the object has child SchedulerEvent objects
        /// </summary>
        /// <param name="hasChildren">true if the object has child SchedulerEvent objects</param>
        protected SchedulerEvent(bool hasChildren) : this()
        {
            m_HasChildren = hasChildren;
        }

        #endregion  ***** Constructors *****************************************

        #region Public Methods ******************************************

        /// <summary>
        /// Initializes the SchedulerEvent with the properties from an XML node
        /// </summary>
        /// <param name="xmlNode">The XML node that describes a SchedulerEvent, based on the serialization methods on this class</param>
        public void Deserialize( IXPathNavigable xmlNode )
        {
            // Each public instance property is matched by name to an XML attribute with no
            // namespace; absent or empty attributes leave the property at its current value.
            XPathNavigator navigator = xmlNode.CreateNavigator();

            foreach ( PropertyInfo property in Properties( GetType() ) )
            {
                // GetAttribute returns an empty string, not null, when the attribute is missing,
                // so the Length test below is enough.
                string strValue = navigator.GetAttribute( property.Name, "" );

                if ( strValue.Length > 0 )
                {
                    object propertyValue = null;

                    // TimeSpan and DateTime are read as raw tick counts, mirroring Serialize; for
                    // example "600000000" becomes a TimeSpan of 60 seconds.
                    if ( property.PropertyType == typeof( string ) ) propertyValue = strValue;
                    else if ( property.PropertyType == typeof( int ) ) propertyValue = int.Parse( strValue );
                    else if ( property.PropertyType == typeof( long ) ) propertyValue = long.Parse( strValue );
                    else if ( property.PropertyType.IsSubclassOf( typeof( Enum ) ) ) propertyValue = Enum.Parse( property.PropertyType, strValue, false );
                    else if ( property.PropertyType == typeof( System.TimeSpan ) ) propertyValue = new TimeSpan( long.Parse( strValue ) );
                    else if ( property.PropertyType == typeof( System.DateTime ) ) propertyValue = new DateTime( long.Parse( strValue ) );
                    else if ( property.PropertyType == typeof( bool ) ) propertyValue = bool.Parse( strValue );
                    else throw new NotSupportedException( string.Format( "Unexpected property type={0}, value={1}", property.PropertyType, strValue ) );

                    // A read-only property with a matching attribute makes SetValue throw, so the
                    // attribute set must stay within writable properties.
                    property.SetValue( this, propertyValue, null );
                }
            }
        }

        /// <summary>
        /// Serializes the SchedulerEvent properties into an XML element
        /// </summary>
        /// <param name="xmlWriter">The XMLWriter object used to write the XML</param>
        public void Serialize( XmlWriter xmlWriter )
        {
            // Every event type is written under the same element name; the type is told apart by
            // the Name attribute.
            xmlWriter.WriteStartElement( "SchedulerEvent" );

            foreach ( PropertyInfo property in Properties( GetType() ) )
            {
                // Only read-write properties are written, so computed read-only ones such as
                // Routing and TimeSinceReboot never reach the XML.
                if ( ( property.CanRead ) && ( property.CanWrite ) )
                {
                    string strPropValue = null;

                    // TimeSpan and DateTime go out as tick counts so Deserialize can rebuild them
                    // exactly, with no culture-dependent date text.
                    if ( property.PropertyType == typeof( System.TimeSpan ) ) strPropValue = ( ( TimeSpan )property.GetValue( this, null ) ).Ticks.ToString();
                    else if ( property.PropertyType == typeof( System.DateTime ) ) strPropValue = ( ( DateTime )property.GetValue( this, null ) ).Ticks.ToString();
                    else strPropValue = Convert.ToString( property.GetValue( this, null ) );

                    // The attribute name equals the property name, which is how Deserialize finds
                    // it again.
                    xmlWriter.WriteAttributeString( property.Name, strPropValue );
                }
            }

            // An event with children leaves its element open so the caller can write the child
            // events inside it and close it afterwards.
            if ( !HasChildren ) xmlWriter.WriteEndElement();
        }

        #endregion  ***** Public Methods *****************************************

        #region Property Properties ******************************************

        /// <summary>
        /// (Used only in XML related calls) Gets the type of the scheduler event that is based on SchedulerEvent
        /// </summary>
        [SchedulerEvent( true, -1 )]
        public System.Type SchedulerType
        {
            // Read-only, so it is never written by Serialize.
            get { return GetType(); }
        }

        /// <summary>
        /// A numeric key used when sending events to a ValrerenDataCollector.
        /// Has to be public because of the ValrerenTelegram marshalling process
        /// </summary>
        [SchedulerEvent( true, -1 )]
        public int PubID
        {
            get { return m_PubID; }
            set { m_PubID = value; }
        }

        /// <summary>
        /// A numeric key used when sending events to a ValrerenDataCollector
        /// Has to be public because of the ValrerenTelegram marshalling process
        /// </summary>
        [SchedulerEvent( true, -1 )]
        public int TreeID
        {
            get { return m_TreeID; }
            set { m_TreeID = value; }
        }

        /// <summary>
        /// Used when sending events to a ValrerenDataCollector to pass along the number of 
        /// descendants the SchedulerEvent has
        /// Has to be public because of the ValrerenTelegram marshalling process
        /// </summary>
        [SchedulerEvent( true, -1 )]
        public int ChildCount
        {
            get { return m_ChildCount; }
            set { m_ChildCount = value; }
        }

        /// <summary>
        /// Flag that indicates whether the scheduler event has child SchedulerEvent objects
        /// Has to be public because of the ValrerenTelegram marshalling process
        /// </summary>
        [SchedulerEvent( true, -1 )]
        public bool HasChildren
        {
            get { return m_HasChildren; }
            set { m_HasChildren = value; }
        }

        /// <summary>
        /// The name of the type (Read only)
        /// </summary>
        [SchedulerEvent( true, 0 )]
        public string Name
        {
            get
            {
                // Name ignores writes so Deserialize can set it from XML without error while the
                // value always reflects the real type.
                return GetType().Name;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the UTC date of the event
        /// </summary>
        [SchedulerEvent( true, 1 )]
        public DateTime UTC
        {
            get { return m_UTC; }
            set { m_UTC = value; }
        }

        /// <summary>
        /// Gets or sets the LMT date of the event
        /// </summary>
        public DateTime LMT
        {
            get { return m_LMT; }
            set { m_LMT = value; }
        }

        /// <summary>
        /// Gets or sets the ticks of the event
        /// </summary>
        public long Ticks
        {
            get { return m_Ticks; }
            set { m_Ticks = value; }
        }

        /// <summary>
        /// Gets the time that has passed since the MC was booted
        /// </summary>
        public TimeSpan TimeSinceReboot
        {
            get
            {
                // Ticks is taken as elapsed time, so 36000000000 ticks shows as one hour.
                return new TimeSpan( m_Ticks );
            }
        }

        /// <summary>
        /// Has the value true if an unexpected event has occurred.
        /// So far all SchedulerSlaveEvents will write their associated 
        /// events to the ErrorLog when WriteToErrorLog is true
        /// </summary>
        public virtual bool WriteToErrorLog
        {
            // Subclasses override this to route their event to the error log.
            get { return false; }
        }

        #endregion  ***** Property Properties *****************************************

        #region Virtual Methods ******************************************

        public override string ToString()
        {
            return GetType().Name;
        }

        #endregion  ***** Virtual Methods *****************************************

        #region IComparable methods ******************************************

        /// <summary>
        /// Order is PubID, then Ticks, then LMT, then UTC; subclasses add their own fields only
        /// when all these are equal.
        /// </summary>
        public virtual int CompareTo( object obj )
        {
            SchedulerEvent otherEvent = obj as SchedulerEvent;
            if ( otherEvent != null )
            {
                int ret = PubID.CompareTo( otherEvent.PubID );
                if ( ret == 0 )
                {
                    ret = Ticks.CompareTo( otherEvent.Ticks );
                    if ( ret == 0 )
                    {
                        ret = LMT.CompareTo( otherEvent.LMT );
                        if ( ret == 0 )
                            ret = UTC.CompareTo( otherEvent.UTC );
                    }
                }
                return ret;
            }
            else
                throw new System.ArgumentException( "object is not a SchedulerEvent" );
        }

        /// <summary>
        /// Equality rests on CompareTo, so a subclass whose CompareTo throws for a different type
        /// makes Equals throw too.
        /// </summary>
        public override bool Equals( object obj )
        {
            if ( !( obj is SchedulerEvent ) ) return false;
            return CompareTo( obj ) == 0;
        }

        public override int GetHashCode()
        {
            // Truncating the 64-bit ticks keeps hash codes equal for events equal in Ticks, which
            // CompareTo requires for equality.
            return ( int )Ticks;
        }

        /// <summary>
        /// Implements the == operator
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator ==( SchedulerEvent v1, SchedulerEvent v2 )
        {
            // The casts to Object avoid calling this operator recursively; two nulls are equal,
            // one null is not.
            if ( ( ( ( Object )v1 ) == null ) || ( ( ( Object )v2 ) == null ) )
                return ( ( ( Object )v1 ) == ( ( Object )v2 ) );
            else
                return v1.CompareTo( v2 ) == 0;
        }

        /// <summary>
        /// Implements the operator !=
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator !=( SchedulerEvent v1, SchedulerEvent v2 )
        {
            // Mirrors operator == so != is always its exact negation.
            if ( ( ( ( Object )v1 ) == null ) || ( ( ( Object )v2 ) == null ) )
                return !( ( ( Object )v1 ) == ( ( Object )v2 ) );
            else
                return !( v1.CompareTo( v2 ) == 0 );
        }

        /// <summary>
        /// Implements the operator &lt;
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator <( SchedulerEvent v1, SchedulerEvent v2 )
        {
            // These null checks call the overloaded == above, which handles null through the
            // Object casts.
            if ( v1 == null )
                throw new ArgumentNullException( "v1" );

            if ( v2 == null )
                throw new ArgumentNullException( "v2" );

            return v1.CompareTo( v2 ) < 0;
        }

        /// <summary>
        /// Implements the operator &lt;=
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator <=( SchedulerEvent v1, SchedulerEvent v2 )
        {
            // Combines < with == so a null argument throws from < before == is reached.
            return ( ( v1 < v2 ) || ( v1 == v2 ) );
        }

        /// <summary>
        /// Implements the operator >
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator >( SchedulerEvent v1, SchedulerEvent v2 )
        {
            if ( v1 == null )
                throw new ArgumentNullException( "v1" );

            if ( v2 == null )
                throw new ArgumentNullException( "v2" );

            return v1.CompareTo( v2 ) > 0;
        }

        /// <summary>
        /// Implements the operator >=
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator >=( SchedulerEvent v1, SchedulerEvent v2 )
        {
            // A null argument throws from > before == is reached.
            return ( ( v1 > v2 ) || ( v1 == v2 ) );
        }
        #endregion  ***** IComparable methods *****************************************
    }
}
