/*
 * Keeps the user accounts, enforces case-insensitive unique IDs when adding and editing, and saves
 * or loads the list as indented DataContract XML in a byte array. GetUserAccount and deletion
 * match IDs case-sensitively, so an ID that blocks an add may still not be found for delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable, DataContract]
    public class UserAccountList
    {
        [DataMember]
        private List<UserAccount> m_UserAccounts = new List<UserAccount>();

        #region Properties
        /// <summary>
        /// Returns a new list of the same account objects: adding or removing entries leaves the
        /// stored list unchanged, but the accounts are shared.
        /// </summary>
        public List<UserAccount> UserAccounts
        {
            get
            {
                List<UserAccount> newList = new List<UserAccount>();
                foreach (UserAccount userAccount in m_UserAccounts)
                    newList.Add(userAccount);
                return newList;
            }
        }
        #endregion

        #region Public Methods
        public UserAccount GetUserAccount(string userID)
        {
            return m_UserAccounts.Find(delegate(UserAccount user) { return user.UserID == userID; });
        }

        public bool AddUserAccount(string userID, string password, string userName, string description, int attachedRoleId, string attachedRoleName)
        {
            return AddUserAccount(userID, password, userName, description, attachedRoleId, attachedRoleName, false);
        }

        /// <summary>
        /// Rejects an ID equal to an existing one ignoring case, e.g. admin when Admin exists, and
        /// returns false without adding.
        /// </summary>
        public bool AddUserAccount(string userID, string password, string userName, string description, int attachedRoleId, string attachedRoleName, bool special)
        {
            foreach (UserAccount userAccount in m_UserAccounts)
                if (userAccount.UserID.ToUpper().Equals(userID.ToUpper()))
                    return false;
            UserAccount newUserAccount = new UserAccount(userID, password, userName, description, attachedRoleId, attachedRoleName);
            newUserAccount.Special = special;
            m_UserAccounts.Add(newUserAccount);
            return true;
        }

        /// <summary>
        /// Matches ignoring case, re-encrypts the password through the setter and replaces name,
        /// description and role; Special is left as is. Returns false when nothing matches.
        /// </summary>
        public bool EditUserAccount(string userID, string password, string userName, string description, int attachedRoleId, string attachedRoleName)
        {
            foreach (UserAccount userAccount in m_UserAccounts)
                if (userAccount.UserID.ToUpper().Equals(userID.ToUpper()))
                {
                    userAccount.Password = password;
                    userAccount.UserName = userName;
                    userAccount.Description = description;
                    userAccount.SetAttachedRole(attachedRoleId, attachedRoleName);
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Both flags start as not found; once the account is found, userInUse is set true before
        /// the check so that the early return reports it, then cleared before removal.
        /// </summary>
        public bool DeleteUserAccount(string userID, out bool notFound, out bool userInUse)
        {
            notFound = true;
            userInUse = false;
            UserAccount ua = GetUserAccount(userID);
            if (ua == null)
                return false;
            notFound = false;
            userInUse = true;
            if (IsUserInUse(userID))
                return false;
            userInUse = false;
            return m_UserAccounts.Remove(ua);
        }

        private bool IsUserInUse(string userID)
        {
            return false; //returns false, because users can be deleted all the time.
        }
        #endregion

        #region serialization
        private static readonly DataContractSerializer dcSerializer = new DataContractSerializer(typeof(UserAccountList));
        /// <summary>
        /// exports the list for saving it to file via serialization
        /// </summary>        
        public byte[] Save()
        {
            // Flush pushes buffered XML into the stream before ToArray copies it; passwords are
            // written in their stored encrypted form.
            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.CloseOutput = true;
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    dcSerializer.WriteObject(writer, this);
                    writer.Flush();
                    return stream.ToArray();
                }
            }
        }
        /// <summary>
        /// loads the list from a file via deserialization
        /// </summary>
        public static UserAccountList Load(byte[] bytes)
        {
            // Reads XML as written by Save; malformed data makes ReadObject throw.
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return dcSerializer.ReadObject(stream) as UserAccountList;
            }
        }
        #endregion
    }
}
