/*
 * A serializable role record with an ID fixed at construction, a name, a description, a permission
 * tree and editable and hidden flags. Only code in the same assembly can change most values, but
 * anyone can replace Permissions.
 */
namespace Valreren.Foundation.UserAuthenticationCommon
{
    using System;

    [Serializable]
    public class UserRole
    {
        /// <summary>
        /// Description starts empty rather than null.
        /// </summary>
        private string m_Description = string.Empty;
        private bool m_Hidden = false;
        private readonly int m_UniqueID;
        private string m_Name;
        private PermissionNode m_Permissions;
        private bool m_Editable;
        public int UniqueID { get { return m_UniqueID; } }
        public string Name { get { return m_Name; } internal set { m_Name = value; } }
        public string Description { get { return m_Description; } internal set { m_Description = value; } }
        public PermissionNode Permissions { get { return m_Permissions; } set { m_Permissions = value; } }
        public bool Editable { get { return m_Editable; } internal set { m_Editable = value; } }
        public bool Hidden { get { return m_Hidden; } internal set { m_Hidden = value; } }

        /// <summary>
        /// Leaves the readonly ID at zero, since nothing else can assign it.
        /// </summary>
        private UserRole() { }
        /// <summary>
        /// Permissions stays null until it is assigned.
        /// </summary>
        internal UserRole(int roleID, string name)
        {
            m_UniqueID = roleID;
            m_Name = name;
        }
    }
}
