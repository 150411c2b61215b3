using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Valreren.Domain.TechnicalServices.RcEventLog
{
	/// <summary>
    /// This class encapsulates the list of all available actions throughout
    /// a domain and provides access to this list. This class is
    /// therefore able to determine whether or not the supplied action ID is
    /// correct although strictly maintained by a file that could
    /// in theory be edited by the user.
	/// </summary>
	public sealed class RcUserActions
	{
		#region XML element constants & file name constant
        internal const string X_Dataroot = "dataroot";
		internal const string X_Action = "Action";
		internal const string X_ActionID= "ActionID";
		internal const string X_ActionName = "ActionName";
		internal const string X_ActionTitle = "ActionTitle";
		internal const string X_ActionDescription = "ActionDescription";
		internal const string X_InUse = "InUse";
		internal const string X_Eventlogged= "Eventlogged";
        internal const string X_Privilliged = "Privilliged";
		internal const string X_EventTypeText = "EventTypeText";
		internal const string X_PermissionGroupText = "PermissionGroupText";
		internal const string X_ScopeTypeText = "ScopeTypeText";
        private const string XMLfileName = "Valreren.Domain.TechnicalServices.RcEventLog.UserAction.xml";
		#endregion // XML element constants

        private List<RcUserAction> m_ActionList = new List<RcUserAction>();

        #region Constructor which is 'secretly' converted into a singleton
        /// <summary>
        /// Constructor assigned as private to prevent instantiation
        /// </summary>
		private RcUserActions()
		{
            // Just in case the CWD is the one where the users logs!
            string XMLFilePath = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory is used instead of the current directory, so the file is always looked
            // for next to the application. The separator is appended only when absent, so the path
            // never gets a doubled backslash.
            if (!XMLFilePath.EndsWith("\\"))
                XMLFilePath = XMLFilePath + "\\";
            XMLFilePath = XMLFilePath + XMLfileName;
            if (!File.Exists(XMLFilePath))
            {
                // Throwing here means TheInstance fails on every access until the file appears,
                // since the field stays null.
                throw new FileNotFoundException("The Action XML file was not found: " + XMLFilePath);
            }

            XmlDocument theXmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            theXmlDocument.XmlResolver = null;
            theXmlDocument.Load(XMLFilePath);
            XPathNavigator theNavigator = theXmlDocument.CreateNavigator();
            if (theNavigator.MoveToChild(X_Dataroot,""))
            {
                if (theNavigator.MoveToChild(X_Action,""))
                {
                    do
                    {
                        // Each RcUserAction leaves the navigator back on its Action element, which
                        // MoveToNext needs to reach the next sibling.
                        m_ActionList.Add(new RcUserAction(theNavigator));
                    } while (theNavigator.MoveToNext(X_Action,""));
                }
            }
		}
		#endregion

		#region Singleton handling
		private static RcUserActions m_TheInstance = null;

        /// <summary>
        /// Read-only property exposing the only instance of
        /// this class that the TS allows
        /// </summary>
        /// <value>A valid instance of this class</value>
		public static RcUserActions TheInstance
		{
			get
			{
                // The check and assignment are not locked, so two threads arriving first may each
                // build an instance and read the file twice.
                if (m_TheInstance == null)
                    m_TheInstance = new RcUserActions();
				return m_TheInstance;
			}
		}
		#endregion
                
        /// <summary>
        /// Determines whether or not the supplied identifier for a user
        /// action is valid or not
        /// </summary>
        /// <param name="ActionID">The identifier supplied by the calling code</param>
        /// <returns>Returns a nullable <code>RcUserAction</code> which will be null
        /// if the supplied action ID did not exsit</returns>
        public RcUserAction GetUserActionByID(RcUserActionIDs ActionID)
        {
            return GetUserActionByID(ActionID, false);
        }

        /// <summary>
        /// Determines whether or not the supplied identifier for a user
        /// action is valid or not
        /// </summary>
        /// <param name="ActionID">The identifier supplied by the calling code</param>
        /// <param name="ignoreNotInUse">Instruct whether a null value should be returned if the
        /// supplied action ID exists but is not marked as "in use"</param>
        /// <returns>Returns a nullable <code>RcUserAction</code> which will be null
        /// if the supplied action ID did not exsit</returns>
        public RcUserAction GetUserActionByID(RcUserActionIDs ActionID, bool ignoreNotInUse)
        {
            // A linear scan that returns the first match, so with a duplicated ActionID in the
            // file the later entries are never seen.
            foreach (RcUserAction ua in m_ActionList)
            {
                if (ua.ActionID == ActionID)
                {
                    // An existing but unused action yields null, the same as an unknown one,
                    // unless ignoreNotInUse is true.
                    if (ua.InUse || ignoreNotInUse)
                        return ua;
                    else
                        return null;
                }
            }
            return null;
        }
    }
}
