using System;
using System.Xml.XPath;

namespace Valreren.Domain.TechnicalServices.RcEventLog
{
	/// <summary>
	/// This class encapsulates auditing information about a certain action
	/// a pre-defined action that the user can take within a domain.
	/// This class makes the assumption that the information has been
	/// correctly stored in an XML file when constructing itself.
	/// </summary>
	public sealed class RcUserAction
	{
        /// <summary>
        /// Starts true and is cleared only by a name mismatch in the constructor; a readonly field
        /// may still be assigned there.
        /// </summary>
        private readonly bool m_ThisObjectIsValid = true;

		private RcUserActionIDs m_ActionID;
		private string m_ActionName;
		private string m_ActionTitle;
		private string m_ActionDescription;
		private bool m_InUse;
		private bool m_EventLogged;
		private bool m_Privilliged;
		private RcGeneralEvent.RcEventTypes m_EventType;
		private string m_PermissionGroup;
		private RcGeneralEvent.RcEventScopes m_EventScope;

		/// <summary>
		/// The identifier supplied by the calling code. Contrained by the number and
		/// ID of the defined actions.
		/// </summary>
		public RcUserActionIDs ActionID
		{
			get { return m_ActionID; }
		}
		/// <summary>
		/// The name of the enumeration value or the ID
		/// </summary>
		public string ActionName
		{
			get { return m_ActionName; }
		}
		/// <summary>
		/// A very short (<=256 bytes) description of the action
		/// </summary>
		public string ActionTitle
		{
			get { return m_ActionTitle; }
		}
		/// <summary>
		/// A longer description (directed towards the developer)
		/// of what this action means
		/// </summary>
		public string ActionDescription
		{
			get { return m_ActionDescription;}
		}
		/// <summary>
		/// At present time this action exists = TRUE or not = FALSE
		/// </summary>
		public bool InUse
		{
			get { return m_InUse; }
		}
		/// <summary>
		/// This action should be logged = TRUE or not = FALSE
		/// </summary>
		public bool EventLogged
		{
			get { return m_EventLogged; }
		}
        /// <summary>
        /// This action should be permission protected = TRUE or not = FALSE
        /// </summary>
        public bool Privilliged
        {
            get { return m_Privilliged; }
        }
		/// <summary>
		/// When logged what type of event does this action
		/// constitute. This should correspond to a value in
		/// the RcGeneralEvent.RcEventTypes enumeration
		/// </summary>
		public RcGeneralEvent.RcEventTypes EventType
		{
			get { return m_EventType; }
		}
		/// <summary>
		/// When the action is subject to permission check, this member will contain
		/// the Permission Group in which to lookup for the using user. If it's null/empty
		/// (not necessarily the same), the action is not permission protected
		/// </summary>
		public string PermissionGroup
		{
			get { return m_PermissionGroup; }
		}
		/// <summary>
		/// When logged what event scope does this action
		/// constitute. This should correspond to a value in
		/// the RcGeneralEvent.RcEventScopes enumeration
		/// </summary>
		public RcGeneralEvent.RcEventScopes EventScope
		{
			get { return m_EventScope; }
		}
		/// <summary>
		/// Determines whether or not this object has been properly constructed
		/// or not. For this class to expose the available actions a descent
		/// of this object must find and construct a correct version
		/// </summary>
		public bool ThisObjectIsValid
		{
			get { return m_ThisObjectIsValid; }
		}

        /// <summary>
        /// Constructor for this class, made Friendly. The XPathNavigator
        /// instance passed in must already be located at x_Action
        /// where as defined above
        /// </summary>
        /// <param name="navi">An XPathNavigor that is located at x_Action</param>
        internal RcUserAction(XPathNavigator navi)
		{
            // Reading relies on the file's child order: each MoveToNext only moves forward among
            // siblings. When an element is missing, the navigator stays put and the next field
            // reads the previous element's value.
            navi.MoveToChild(RcUserActions.X_ActionID, "");
            // Enum.Parse accepts either a member name or a number and throws if the text matches
            // neither.
            m_ActionID = (RcUserActionIDs)Enum.Parse(typeof(RcUserActionIDs), navi.Value);
            navi.MoveToNext(RcUserActions.X_ActionName, "");
            m_ActionName = navi.Value;
            // Flags entries whose ActionName differs from the enum member the ID resolved to, e.g.
            // ID "3" resolving to a member not named by ActionName. A mismatch marks the object
            // invalid without throwing.
            if (m_ActionID.ToString() != m_ActionName)
                m_ThisObjectIsValid = false;

            navi.MoveToNext(RcUserActions.X_ActionTitle, "");
            m_ActionTitle = navi.Value;
            navi.MoveToNext(RcUserActions.X_ActionDescription, "");
            m_ActionDescription = navi.Value;
            // A missing InUse element counts as not in use; only the exact text "1" means true, so
            // "true" or " 1" is false.
            bool flag = navi.MoveToNext(RcUserActions.X_InUse, "");
            if (!flag)
                m_InUse = false;
            else
                m_InUse = navi.Value == "1";
            // Unlike InUse, a missing element here does not default: the value read is whatever
            // element the navigator was left on.
            navi.MoveToNext(RcUserActions.X_Eventlogged, "");
            m_EventLogged = navi.Value == "1";
            navi.MoveToNext(RcUserActions.X_Privilliged, "");
            m_Privilliged = navi.Value == "1";
            navi.MoveToNext(RcUserActions.X_EventTypeText, "");
            m_EventType = DetermineEventType(navi.Value);            
            // A missing PermissionGroupText gives an empty string, never null, so the action
            // counts as not permission protected.
            flag = navi.MoveToNext(RcUserActions.X_PermissionGroupText, "");
            if (!flag)
                m_PermissionGroup = string.Empty;
            else
                m_PermissionGroup = navi.Value;
            navi.MoveToNext(RcUserActions.X_ScopeTypeText, "");
            m_EventScope = DetermineScopeType(navi.Value);
            // Returns the navigator to the Action element so the caller's MoveToNext continues
            // from there.
            navi.MoveToParent();
		}

		#region Help methods
        /// <summary>
        /// Converts the supplied event type in string form to
        /// a member of the correct enumeration
        /// </summary>
        /// <param name="FromXML">The string form of an event type, supplied from the XML file</param>
        /// <returns>A member of the enumeration RcGeneralEvent.RcEventTypes</returns>
		private RcGeneralEvent.RcEventTypes DetermineEventType(string FromXML)
		{
			// Parsing ignores case, so "error" and "Error" match the same member; a numeric string
			// is also accepted.
			try
			{
				return (RcGeneralEvent.RcEventTypes)Enum.Parse(typeof(RcGeneralEvent.RcEventTypes),FromXML,true);
			}
			catch
			{
				// Any parse failure, including null input, is reported as
				// ArgumentOutOfRangeException and aborts loading of the whole catalogue.
				throw new ArgumentOutOfRangeException("Event type " + FromXML + " was not found in RcGeneralEvent.RcEventTypes");
			}
		}
        /// <summary>
        /// Converts the supplied scope type in string form to
        /// a member of the correct enumeration
        /// </summary>
        /// <param name="FromXML">The string form of an scope type, supplied from the XML file</param>
        /// <returns>A member of the enumeration RcGeneralEvent.RcEventScopes</returns>
		private RcGeneralEvent.RcEventScopes DetermineScopeType(string FromXML)
		{
			try
			{
				return (RcGeneralEvent.RcEventScopes)Enum.Parse(typeof(RcGeneralEvent.RcEventScopes),FromXML,true);
			}
			catch
			{
				// As with the event type, a bad scope aborts construction of the whole catalogue
				// rather than skipping the entry.
				throw new ArgumentOutOfRangeException("Scope type " + FromXML + " was not found in RcGeneralEvent.RcEventScopes");
			}
		}
		#endregion
	}
}
