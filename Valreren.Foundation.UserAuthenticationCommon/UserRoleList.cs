/*
 * Keeps the user roles with their permission trees, hands out role IDs from a counter, and rejects
 * roles whose name is taken or whose tree has nothing checked. GetRolesActions flattens a role's
 * tree into the action IDs it grants. Save and Load store the list as DataContract XML; the ID
 * counter is not stored, so Load rebuilds it from the highest loaded ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Valreren.Domain.TechnicalServices.RcEventLog;
using System.Runtime.Serialization;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable, DataContract]
    public class UserRoleList
    {
        #region Members
        //list is necessary for serialization
        [DataMember]
        private List<UserRole> m_UserRoles = new List<UserRole>();
        /// <summary>
        /// Next ID for AddRole; not a data member, so Load rebuilds it.
        /// </summary>
        [NonSerialized]
        internal int m_NextVacantID = 1;
        #endregion

        #region Properties
        /// <summary>
        /// The list is new but the roles are shared, as in UserAccountList.UserAccounts.
        /// </summary>
        public List<UserRole> UserRoles
        {
            get
            {
                List<UserRole> newList = new List<UserRole>();
                foreach (UserRole userRole in m_UserRoles)
                    newList.Add(userRole);
                return newList;
            }
        }
        #endregion

        #region Public Methods
        public bool AddRole(string name, string description, PermissionNode permissions, bool editable)
        {
            return AddRole(name, description, permissions, editable, false);
        }

        /// <summary>
        /// Uniqueness is exact and case-sensitive and the name is not trimmed here; IDs are taken
        /// by post-increment, so a fresh list gives 1, then 2.
        /// </summary>
        public bool AddRole(string name, string description, PermissionNode permissions, bool editable, bool hidden)
        {
            if (!IsRoleNameUnique(name))
                return false;
            if (!permissions.IsAnyActionChecked())
                return false;
            UserRole newRole = new UserRole(m_NextVacantID++, name);
            newRole.Description = description;
            newRole.Permissions = permissions;
            newRole.Editable = editable;
            newRole.Hidden = hidden;
            m_UserRoles.Add(newRole);
            return true;
        }

        /// <summary>
        /// Checks the tree before the name and trims the name; only a trimmed name that differs
        /// from the current one must be non-empty and unused. Any failure returns false with the
        /// role unchanged.
        /// </summary>
        public bool UpdateRole(int roleID, string name, string description, PermissionNode permissions)
        {
            UserRole role = GetRole(roleID);
            if (role == null)
                return false;
            if (!permissions.IsAnyActionChecked())
                return false;
            name = name.Trim();
            if (!role.Name.Equals(name))
                if (name.Equals(string.Empty) || !IsRoleNameUnique(name))
                    return false;
            role.Name = name;
            role.Description = description;
            role.Permissions = permissions;
            return true;
        }

        /// <summary>
        /// oldName is set only when the role exists; removal does not look at users attached to the
        /// role.
        /// </summary>
        public bool DeleteRole(int roleID, out bool notFound, ref string oldName)
        {
            UserRole role = GetRole(roleID);
            if (role == null)
            {
                notFound = true;
                return false;
            }
            notFound = false;
            oldName = role.Name;
            return m_UserRoles.Remove(role);
        }



        public UserRole GetRole(int roleID)
        {
            return m_UserRoles.Find(delegate(UserRole role) { return role.UniqueID == roleID; });
        }

        /// <summary>
        /// Returns -1 for an unknown name, which IsRoleNameUnique relies on.
        /// </summary>
        public int GetRoleId(string roleName)
        {
            UserRole role = m_UserRoles.Find(delegate(UserRole rl) { return rl.Name == roleName; });
            if (role == null)
                return -1;
            return role.UniqueID;
        }

        /// <summary>
        /// Null for an unknown role ID, otherwise a list without duplicates.
        /// </summary>
        public List<RcUserActionIDs> GetRolesActions(int roleID)
        {
            UserRole role = GetRole(roleID);
            if (role == null)
                return null;
            List<RcUserActionIDs> uaIDs = new List<RcUserActionIDs>();
            GetNodesRolesActions(role.Permissions, uaIDs);
            return uaIDs;
        }


        /// <summary>
        /// A checked action node adds its ID and stops descent; any other node, including a checked
        /// group, is only descended into, so a group's own Checked flag never grants actions.
        /// </summary>
        private void GetNodesRolesActions(PermissionNode pn, List<RcUserActionIDs> uaIDs)
        {
            if (pn.IsActionNode && pn.Checked)
            {
                if (!uaIDs.Exists(delegate(RcUserActionIDs id) { return id == pn.ActionID; }))
                    uaIDs.Add(pn.ActionID);
            }
            else if (pn.SubNodes != null)
            {
                foreach (PermissionNode subNode in pn.SubNodes)
                    GetNodesRolesActions(subNode, uaIDs);
            }
        }

        private bool IsRoleNameUnique(string name)
        {
            return (GetRoleId(name) < 0);
        }
        #endregion

        #region serialization
        private static readonly DataContractSerializer dcSerializer = new DataContractSerializer(typeof(UserRoleList));
        /// <summary>
        /// exports the list for saving it to file via serialization
        /// </summary>        
        public byte[] Save()
        {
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
        public static UserRoleList Load(byte[] bytes)
        {
            // After reading, m_NextVacantID is raised to one past the highest loaded ID, e.g.
            // roles 1, 4 and 2 give 5, so new roles do not reuse a loaded ID.
            UserRoleList urlist = null;
            using (MemoryStream stream = new MemoryStream(bytes)) {
                urlist = dcSerializer.ReadObject(stream) as UserRoleList;
            }
            if (urlist != null && urlist.UserRoles != null && urlist.UserRoles.Count > 0)
            {
                foreach (UserRole role in urlist.UserRoles) {
                    if (role.UniqueID >= urlist.m_NextVacantID)
                        urlist.m_NextVacantID = role.UniqueID + 1;
                }
            }
            return urlist;
        }
        #endregion
    }
}
