/*
 * Collects user extracts and answers whether a user ID may perform an action by finding the
 * extract and delegating to its IsUserPermitted.
 */
using System;
using System.Collections.Generic;
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable]
    public class UserAccountExtractList
    {
        #region Members
        private List<UserAccountExtract> m_UserExtracts = new List<UserAccountExtract>();
        #endregion

        #region Properties
        public List<UserAccountExtract> UserExtracts { get { return m_UserExtracts; } }
        #endregion

        #region Constructors
        public UserAccountExtractList() { }
        #endregion

        #region Public Functions
        /// <summary>
        /// Duplicates are accepted; lookups then return the first extract with that ID.
        /// </summary>
        public bool AddUserAccountExtract(UserAccountExtract user)
        {
            m_UserExtracts.Add(user);
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match; null when none.
        /// </summary>
        public UserAccountExtract GetUserAccountExtract(string userID)
        {
            return m_UserExtracts.Find(delegate(UserAccountExtract user) { return user.UserID == userID; });
        }

        /// <summary>
        /// An unknown user ID is refused with false rather than an exception.
        /// </summary>
        public bool IsUserPermitted(string userID, RcUserActionIDs actionID)
        {

            UserAccountExtract ue = GetUserAccountExtract(userID);
            if (ue == null)
                return false;
            return ue.IsUserPermitted(actionID);
        }
        #endregion
    }
}
