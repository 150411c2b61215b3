/*
 * Carries a user's ID, password, special flag and the flat list of action IDs the user may
 * perform, and answers permission checks by membership in that list. Unlike UserAccount, the
 * password is kept exactly as given.
 */
using System;
using System.Collections.Generic;
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable]
    public class UserAccountExtract
    {
        #region Members
        readonly string m_UserID;
        string m_Password;
        List<RcUserActionIDs> m_AttachedActionIDs;
        private bool m_Special = default(bool);
        #endregion

        #region Properties
        public string UserID { get { return m_UserID; } }
        public string Password { get { return m_Password; } }
        public List<RcUserActionIDs> AttachedActionIDs { get { return m_AttachedActionIDs; } }
        public bool Special { get { return m_Special; } }
        #endregion

        #region Constructor
        private UserAccountExtract() { }
        public UserAccountExtract(string userID, string password, List<RcUserActionIDs> actionIDs, bool special)
        {
            m_UserID = userID;
            m_Password = password;
            m_AttachedActionIDs = actionIDs;
            m_Special = special;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// SuperUser overrides this to allow everything; the base version needs a non-null action
        /// list and tests it with Contains.
        /// </summary>
        public virtual bool IsUserPermitted(RcUserActionIDs actionID)
        {
            return m_AttachedActionIDs.Contains(actionID);
        }
        #endregion
    }
}
