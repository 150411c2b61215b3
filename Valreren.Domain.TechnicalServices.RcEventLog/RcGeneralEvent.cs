using System;
using System.Xml.XPath;
using ValrerenTimeHandling;

namespace Valreren.Domain.TechnicalServices.RcEventLog
{
    /// <summary>
    /// One log entry. Built from the user-action catalogue, from explicit details given by another
    /// module, or read back from an XML EventRecord element. EventID starts as Int32.MinValue until
    /// the log assigns it.
    /// </summary>
    [Serializable]
    public class RcGeneralEvent
    {
        #region constructor(s)

        /// <summary>
        /// Default constructor is left INTERNAL to prevent direct instantiation, for use = class serialization alone.
        /// </summary>
        internal RcGeneralEvent()
        {

        }

        /// <summary>
        /// Constructor version #1 accepts mostly pre-defined RcEventLog entries.
        /// Exception: EventID is generated upon insertion into the Log.
        /// </summary>
        /// <param name="ActionID">RcUserActionIDs: predefined actios, see doc/list(s)</param>
        /// <param name="NewVal">optional additional information</param>
        /// <param name="OldVal">optional additional information</param>
        /// <param name="ValUnit">optional additional information</param>
        /// <param name="ItemGuid">Guid of an item, e.g. container, if applicable , then this is filled (no need for string representations...) </param>
        /// <param name="ItemDesc">description of an item, e.g. serial number of controller</param>
        /// <param name="UserID">user ID as obtained from sssion management / NT Login ID</param>
        public RcGeneralEvent(RcUserActionIDs ActionID, string NewVal, string OldVal, string ValUnit,
                                 Guid ItemGuid, string ItemDesc, string AddItemDesc, string UserID)
        {
            //-------------------------------------------------------------

            // mandatory checks:

            RcUserAction TheUserAction = RcUserActions.TheInstance.GetUserActionByID(ActionID);
            // Type, title and scope come from the catalogue entry, so an ID without an entry
            // cannot be logged through this constructor.
            if (TheUserAction == null)
                throw new ArgumentException("Action ID " + ActionID.ToString() + " is not in use");
        
            //-------------------------------------------------------------

            // can now fill up the properties:

            m_EventID = Int32.MinValue;

            m_RcEventType = TheUserAction.EventType;
						// Kept so the catalogue entry can be found again; it is written as the Id
						// attribute of EventDesc.
						m_RcUserActionID = ActionID;
            m_RcEventDescription = TheUserAction.ActionTitle;
            m_NewValue = NewVal;
            m_OldValue = OldVal;
            m_ValueUnit = ValUnit;
            m_RcEventScope = TheUserAction.EventScope;

            m_RcItemGuid = ItemGuid;
            m_RcItemDescription = ItemDesc;
            m_RcAdditionalItemDescription = AddItemDesc;

            // This constructor always marks the trigger as User, with the user ID as trigger ID.
            m_RcEventTrigger = RcEventTriggers.User;
            m_TriggerID = UserID;
        }


        /// <summary>
        /// Constructor version #2 used by parts of Valreren, which define the details of a log entry by themselves.
        /// Exception: EventID is generated upon insertion into the Log.
        /// </summary>
        public RcGeneralEvent(RcEventTypes RcEType, string EvDesc, string NewVal, string OldVal, string ValUnit,
                                  RcEventScopes RcEScope, Guid ItemGuid, string ItemDesc, string AddItemDesc,
                                      RcEventTriggers RcETrigger, string TriggerID)
        {
            // here, the ActionID is not generally known, since this type of entry can also be created
            // in other parts of Valreren; such parts might either have a closed list of event types already, 
            // or new event types are added as required.

            // thereby, an event like "Input change" (on a device input) might belong to the "Monitor setup" or "Operation" type, depending on 
            // what the input signal serves for. 

            m_EventID = Int32.MinValue;

            m_RcEventType = RcEType;
						// No catalogue entry stands behind these events, so the action ID is
						// Undefined and the caller supplies type, description and scope.
						m_RcUserActionID = RcUserActionIDs.Undefined;
            m_RcEventDescription = EvDesc;
            m_NewValue = NewVal;
            m_OldValue = OldVal;
            m_ValueUnit = ValUnit;
            m_RcEventScope = RcEScope;

            m_RcItemGuid = ItemGuid;
            m_RcItemDescription = ItemDesc;
            m_RcAdditionalItemDescription = AddItemDesc;
            
            m_RcEventTrigger = RcETrigger;
            m_TriggerID = TriggerID;
        }

        //--------------------------------------------------------------

        /// <summary>
        /// This constructor is used for (de-)serialization only, so it is left internal 
        /// </summary>
        /// <param name="RcXMLelement">XML element to be decomposed and used for creating an RcEvent object</param>
        internal RcGeneralEvent(XPathNavigator RcXMLelement)
        {
            //... if this fails, there is nothing to be done about it  
            if ( !RcDecomposeXMLEventElement(RcXMLelement) )
            { }
        }

        #endregion


        #region properties and private instance vars

        private int m_EventID;
        public int EventID
        {
            get { return m_EventID; }
            internal set { m_EventID = value; }
        }
        
        private RcEventTypes m_RcEventType;
        public RcEventTypes RcEventType
        {
            get { return m_RcEventType; }
            set { m_RcEventType = value; }
        }

				private RcUserActionIDs m_RcUserActionID;
				public RcUserActionIDs RcUserActionID
				{
					get { return m_RcUserActionID; }
					set	{ m_RcUserActionID = value; }
				}

				private string m_RcEventDescription;
        public string RcEventDescription
        {
            get { return m_RcEventDescription; }
            set { m_RcEventDescription = value; }
        }



		    private string m_NewValue;
        public string NewValue
        {
            get { return m_NewValue; }
            set { m_NewValue = value; }
        }

        private string m_OldValue;
        public string OldValue
        {
            get { return m_OldValue; }
            set { m_OldValue = value; }
        }

        private string m_ValueUnit;
        public string ValueUnit
        {
            get { return m_ValueUnit; }
            set { m_ValueUnit = value; }
        }


        private RcEventScopes m_RcEventScope;
        public RcEventScopes RcEventScope
        {
            get { return m_RcEventScope; }
            set { m_RcEventScope = value; }
        }



        private System.Guid m_RcItemGuid;
        public System.Guid RcItemGuid
        {
            get { return m_RcItemGuid; }
            set { m_RcItemGuid = value; }
        }


        private string m_RcItemDescription;
        public string RcItemDescription
        {
            get { return m_RcItemDescription; }
            set { m_RcItemDescription = value; }
        }



        private string m_RcAdditionalItemDescription;
        public string RcAdditionalItemDescription
        {
            get { return m_RcAdditionalItemDescription; }
            set { m_RcAdditionalItemDescription = value; }
        }



        private RcEventTriggers m_RcEventTrigger;
        public RcEventTriggers RcEventTrigger
        {
            get { return m_RcEventTrigger; }
            set { m_RcEventTrigger = value; }
        }
      

        private string m_TriggerID;
        public string TriggerID
        {
            get { return m_TriggerID; }
            set { m_TriggerID = value; }
        }


        private DateTime m_UTC; // UTC time, Date, and Day (Thu, Fri, Sat ...) of entry
        public DateTime UTC
        {
            get { return m_UTC; }
            set { m_UTC = value; }
        }

        private DateTime m_LMT; // LMT time, Date, and Day (Thu, Fri, Sat ...) of entry
        public DateTime LMT
        {
            get { return m_LMT; }
            set { m_LMT = value; }
        }

        #endregion

        #region XML element identifiers

        // the names of the XML elements containing the
        // single items

        // container element for serialization:
        internal const string X_EventRecord = "EventRecord";
        
        // explicit record identification: only internal since EventID is generated at system level:
        internal const string X_EventID = "EventID"; 


        private const string X_EventType = "EventType";
        private const string X_Id = "Id";

        private const string X_EventDescription = "EventDesc";


      
        private const string X_NewValue = "NewValue";
        private const string X_OldValue = "OldValue";
        private const string X_ValueUnit = "ValueUnit";

        private const string X_EventScope = "EventScope";
        
        private const string X_ItemGuid = "ItemGuid";

        private const string X_ItemDescription = "ItemDesc";
        private const string X_AdditionalItemDescription = "AddItemDesc";

        private const string X_EventTrigger = "EventTrigger";
        private const string X_TriggerID = "TriggerID";

        private const string X_UTC = "UTCtime";
        private const string X_LMT = "LMTtime";


        #endregion

        #region public routines

        // Create a well formed XML element fragment containing the object properties:
        // the element must look like (in its literal representation:

        // <EventRecord> 
        //   <EventID> Decimal Int of the event in the list </EventID> <!-- MANDATORY -->
        //   <EventType Id="Enumeration type numeral"> literal representation of enumeration</EventType> <!-- MANDATORY -->
        //   <EventDesc> Event description literal text</EventDesc> <!-- MANDATORY -->
        //   
        //   <NewValue>decimal Int of new value, if feasible, otherwise empty</NewValue> <!-- OPTIONAL -->
        //   <OldValue>decimal Int of old value, if feasible, otherwise empty</OldValue> <!-- OPTIONAL -->
        //   <ValueUnit Id="Enumeration type numeral">Literal representation of enumeration</ValueUnit> <!-- OPTIONAL -->
        //   <EventScope Id="Enumeration type numeral">Literal representation of enumeration</EventScope> <!-- MANDATORY -->
        //   
        //   <ItemGuid> string representation of item's Guid, if applicable, otherwise empty</ItemGuid> <!-- OPTIONAL -->
        //   <ItemDesc> literal item description (e.g. container ID, device serial number)</ItemDesc> <!-- MANDATORY -->
        //   <AddItemDesc> additional item description (e.g. company name, container owner)</AddItemDesc> <!-- OPTIONAL -->
        //   
        //   <EventTrigger> literal representation of enumeration by module triggering the event </EventTrigger> <!-- MANDATORY -->
        //   <TriggerID> the "platform's" representation of the actual entity triggering the event </TriggerID> <!-- MANDATORY -->
      
        //   <UTCtime> string containing UTC coordinated time timestamp</UTCtime> <!-- MANDATORY -->
        //   <LMTtime> string containing LMT coordinated time timestamp </LMTtime> <!-- MANDATORY -->
        // </EventRecord>

        // On access failure, a BOOL FALSE is returned, a valid event is assessed by a BOOL TRUE.
        internal bool RcComposeXMLEventElement(XPathNavigator navi)
        {
            // extreme protection handler: if this stuff fails, there is nothing to do about it...
            
            try
            {
                // The record is prepended, so the newest entry comes first under the log element;
                // the navigator then moves into it and all children are added in the order the
                // reader expects.
                navi.PrependChildElement("", X_EventRecord, "", "");
                navi.MoveToChild(X_EventRecord, "");
                navi.PrependChildElement("", X_EventID,  "", m_EventID.ToString());

                navi.AppendChildElement("", X_EventType,  "", m_RcEventType.ToString());
                navi.MoveToChild(X_EventType, "");
                navi.CreateAttribute("", X_Id,  "", ((int)m_RcEventType).ToString());
                navi.MoveToParent();
                navi.AppendChildElement("", X_EventDescription,  "", m_RcEventDescription);
                navi.MoveToChild(X_EventDescription, "");
                // The action ID travels as an attribute of EventDesc and not as an element of its
                // own, so records without it still keep the sequence of mandatory elements.
                navi.CreateAttribute("", X_Id, "", ((int)m_RcUserActionID).ToString());
                navi.MoveToParent();

                // Blank or whitespace-only optional values are left out completely; the reader
                // then leaves the field null.
                if ( (m_NewValue != null) && (m_NewValue.Trim() != "") )
                     navi.AppendChildElement("", X_NewValue,  "", m_NewValue);

                if ( (m_OldValue != null) && (m_OldValue.Trim() != "") )
                    navi.AppendChildElement("", X_OldValue,  "", m_OldValue);

                if ( (m_ValueUnit != null) && (m_ValueUnit.Trim() != "") )
                    navi.AppendChildElement("", X_ValueUnit,  "", m_ValueUnit);

                navi.AppendChildElement("", X_EventScope,  "", m_RcEventScope.ToString());
                navi.MoveToChild(X_EventScope, "");
                navi.CreateAttribute("", X_Id,  "", ((int)m_RcEventScope).ToString());
                navi.MoveToParent();

                // The Guid is always written, even Guid.Empty, because the reader parses ItemGuid
                // unconditionally.
                navi.AppendChildElement("", X_ItemGuid,  "", m_RcItemGuid.ToString());
                navi.AppendChildElement("", X_ItemDescription,  "", m_RcItemDescription);

                if ( (m_RcAdditionalItemDescription != null) && (m_RcAdditionalItemDescription.Trim() != "") )
                    navi.AppendChildElement("", X_AdditionalItemDescription,  "", m_RcAdditionalItemDescription);

                navi.AppendChildElement("", X_EventTrigger,  "", m_RcEventTrigger.ToString());
                navi.MoveToChild(X_EventTrigger, "");
                navi.CreateAttribute("", X_Id,  "", ((int)m_RcEventTrigger).ToString());
                navi.MoveToParent();
                
                navi.AppendChildElement("", X_TriggerID,  "", m_TriggerID);

                // DateTime.ToString uses the current culture, and the reader parses with
                // DateTime.Parse, so write and read should run under the same culture settings.
                navi.AppendChildElement("", X_UTC,  "", m_UTC.ToString());
                navi.AppendChildElement("", X_LMT,  "", m_LMT.ToString());
                

                // Returns the navigator to the element it was given, so the next record can be
                // prepended at the same level.
                navi.MoveToParent();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets both times from the same source, local time first; the log gets no times unless
        /// this is called.
        /// </summary>
        public void TimestampIt()
        {
            m_LMT = ValrerenTime.Now;
            m_UTC = ValrerenTime.UtcNow;
        }
        
        #endregion
        
        #region support routines

        /// <summary>
        /// Walks the siblings in the order written above. Mandatory elements are not checked for
        /// presence; a missing one leaves the navigator on the previous element, so a parse then
        /// reads the wrong value or throws. Exceptions reach the caller of the XML constructor.
        /// </summary>
        private bool RcDecomposeXMLEventElement(XPathNavigator navi)
        // navigate XML-encoded log entry as produced by above routine, including the
        // optional entries
        {
            navi.MoveToChild(X_EventID, "");
            m_EventID = Int32.Parse(navi.Value);

            // Enum values are read from the Id attribute, not from the element text, so renaming
            // an enum member does not break stored records, but renumbering does.
            navi.MoveToNext(X_EventType, "");
            m_RcEventType = (RcEventTypes)Int32.Parse(navi.GetAttribute(X_Id, ""));

            navi.MoveToNext(X_EventDescription, "");
            m_RcEventDescription = navi.Value;

            // optional parameters:
            
						//... first the optional action ID:
						string ActionIDstrVal = navi.GetAttribute(X_Id, "");
						RcUserActionIDs ActionIDval = RcUserActionIDs.Undefined;
						// Records without the attribute read back as Undefined; GetAttribute
						// returns an empty string when the attribute is absent.
						if (ActionIDstrVal != null && ActionIDstrVal.Trim() != string.Empty)
							ActionIDval = (RcUserActionIDs) Int32.Parse(ActionIDstrVal);
						m_RcUserActionID = ActionIDval;

            // Each optional element is looked for only after the one before it. If it is missing,
            // MoveToNext returns false and the navigator stays where it is.
            if ( navi.MoveToNext(X_NewValue, "") )
                m_NewValue = navi.Value;
            
            if ( navi.MoveToNext(X_OldValue, "") )
                m_OldValue = navi.Value;
            
            if ( navi.MoveToNext(X_ValueUnit, "") )
                m_ValueUnit = navi.Value;


            navi.MoveToNext(X_EventScope, "");
            m_RcEventScope= (RcEventScopes)Int32.Parse(navi.GetAttribute(X_Id, ""));

            navi.MoveToNext(X_ItemGuid, "");
            m_RcItemGuid = new Guid(navi.Value);
            navi.MoveToNext(X_ItemDescription, "");
            m_RcItemDescription = navi.Value;
            
            if ( navi.MoveToNext(X_AdditionalItemDescription, "") )
                m_RcAdditionalItemDescription = navi.Value;


            navi.MoveToNext(X_EventTrigger, "");
            m_RcEventTrigger= (RcEventTriggers)Int32.Parse(navi.GetAttribute(X_Id, ""));

            navi.MoveToNext(X_TriggerID, "");
            m_TriggerID = navi.Value;

            navi.MoveToNext(X_UTC, "");
            m_UTC = DateTime.Parse(navi.Value);
            navi.MoveToNext(X_LMT, "");
            m_LMT = DateTime.Parse(navi.Value);

            // one level up...
            navi.MoveToParent();

            return true;
        }
        
        #endregion
        
        
        #region Enumerations

        /// <summary>
        /// Numbers are stored in the XML, so existing values must not change. Value 18 was added
        /// after 17 but is listed next to Acknowledge.
        /// </summary>
        public enum RcEventTypes // main categories, top-level to be able to structure the DB entries
        {
 Information=900, Alarm, AlarmGone, UnitCreation, VoyageUpdated, NotAssigned, ContainerDataDeletion, SystemEvent,
            Operation = 1,
            Monitor_Setup = 2,
            VALREREN_Setup = 3,
            Installation = 4,
            Export = 5,
            Import =  6,


            State_change = 7, // state change of FMMs, Controllers, "State" item not openend, new container...?
            Parameter_change = 8, // controller SP change (e.g. RCchangeableTemperature...)
            Work_action = 9, // controller actions: (fa. "Work") defrost, settings

            Creation = 10, // monitor device, container entries...
            Deletion = 11,

            New_alarm = 12,
            Alarm_to_Normal = 13,
            Acknowledge = 14,
					DeAcknowledge = 18,
            Other = 15, // (resetting counters...etc), ...

            User_Setup = 16,
            Security_Setup = 17,
					
        }

        /// <summary>
        /// Stored as numbers in the Id attribute, so existing values must keep their numbers.
        /// </summary>
        public enum RcEventScopes
        {
            Container = 1,
            System = 2,
            Monitor = 3,
            RDC = 4,
            Planning_system = 5,
            Other = 6,
            Undetermined = 7,
            // Named so by the business layer (Valreren.Business).
            FromServer = 8,
            NetworkUnit,
            Reefer,
            Site,
            Slave,
            Unit,
        }

        /// <summary>
        /// Stored as numbers like the scopes. User is set by the catalogue constructor.
        /// </summary>
        public enum RcEventTriggers
        {
            User = 1,
            Container = 2,
            Planning_system = 3,
            External = 4,
            System = 5,
            RDC = 6,
            // Named so by the business layer (Valreren.Business).
            Application = 7,
            Controller,
            DataProcessing,
            ExternalEvent,
            LoadData,
            Manual,
            NotSpecified,
            RdtDriver,
            Server,
            SystemDerived,
        }

		#endregion



    }
}
