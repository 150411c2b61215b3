/*
 * Builds and holds the user roles and user accounts that decide which privileged actions each
 * login may perform, loading custom ones from "UserRoles.xml" and "UserAccounts.xml" through the
 * file server broker. The constructor sets up everything in a fixed order: the template permission
 * tree, then custom roles (loaded, checked against the template, or built as defaults), then
 * custom accounts (pruned of dangling role references, or seeded with demo accounts), then hidden
 * roles and special administrator accounts that exist only in memory. Public methods then edit,
 * delete or export these lists. Each successful change rewrites the whole affected file and
 * submits an administration event to the event log broker.
 */
using System;
using System.Collections.Generic;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Framework.Business.IBroker;
using Valreren.Domain.TechnicalServices.RcEventLog;
using System.IO;

namespace Valreren.Foundation.UserAuthenticationServer
{
    public class UserAuthenticationServer
    {
        #region Constructor and related methods
        /// <summary>
        /// The persistence file names are shared by the constructor and by every edit or delete
        /// method, which always rewrites the whole file.
        /// </summary>
        private const string c_PersistFileNameUsers = "UserAccounts.xml";
        private const string c_PersistFileNameRoles = "UserRoles.xml";
        private const string c_SecurityAdministratorRole = "SecurityAdministratorRole";
        private const string c_UserAdministratorRole = "UserAdministratorRole";

        /// <summary>
        /// Names of the two built-in accounts added by BuiltSpecialUsers; they live only in
        /// m_SpecialUsers and are never written to a file.
        /// </summary>
        private const string c_SecurityAdministratorUser = "SecurityAdm";
        private const string c_UserAdministratorUser = "UserAdm";
        /// <summary>
        /// Both special accounts are created with this same password.
        /// </summary>
        private const string c_SemiSecretAdmPassword = "ADMIN_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Role names are looked up by BuiltCustomDemoUsers to find the role IDs that the demo
        /// accounts attach to.
        /// </summary>
        private const string c_ReeferTechnicianDaily = "ReeferTechnicianDaily";
        private const string c_AllRightsRole = "AllRightsRole";

        /// <summary>
        /// Static, so it is shared by all instances: after one constructor finishes, any later
        /// construction throws. If a constructor throws before its last line, the flag stays false
        /// and another attempt is allowed.
        /// </summary>
        private static bool m_BeenInited = false;

        /// <summary>
        /// Special users and hidden roles are rebuilt in code on every start and are not returned
        /// by GetUserAccountList or GetUserRoleList; only GetUserAccountExtracts exposes the
        /// special users.
        /// </summary>
        private UserAccountList m_SpecialUsers;
        /// <summary>
        /// Custom users and roles are the editable, persisted lists. m_CustomUsers is never null
        /// after construction, though it may be empty.
        /// </summary>
        private UserAccountList m_CustomUsers;
        private UserRoleList m_HiddenRoles;
        private UserRoleList m_CustomRoles;
        /// <summary>
        /// Template tree of every privileged, in-use action except security and user setup. Custom
        /// roles are built from it and checked against it.
        /// </summary>
        private readonly PermissionNode m_OriginalPermissionNode;

        private UserAuthenticationServer()
        {
        }
        public UserAuthenticationServer(IFileServerBroker fsb, IRcEventLogBroker rcEventLogBroker, bool createDemoUser)
        {
            bool anyChange;
            // A roles or accounts file that exists but cannot be read is not stored over at start.
            bool fileUnreadable = false;

            // The guard runs before any field is set, so a rejected second construction touches no
            // file.
            if (m_BeenInited)
            {
                throw new NotImplementedException("Do not new the UserAuthenticationServer more than once");
            }

            m_FileServerBroker = fsb;
            m_RcEventLogBroker = rcEventLogBroker;

            // Must come before the roles section, because BuiltCustomRoles and VerifyCustomRoles
            // both read this tree.
            m_OriginalPermissionNode = BuiltOriginalTree(OriginalTreeType.PublicParts);

            #region User roles
            if (fsb.FileExists(c_PersistFileNameRoles))
            {
                byte[] rolesBytes = fsb.ReadFile(c_PersistFileNameRoles);

                // An empty or missing byte array counts as no roles at all; fileUnreadable stays
                // false, so the built default roles are stored over it.
                if (rolesBytes == null || rolesBytes.Length < 1)
                    m_CustomRoles = null;
                else
                {
                    try
                    {
                        m_CustomRoles = UserRoleList.Load(rolesBytes);
                    }
                    catch (Exception e)
                    {
                        // Only a load failure whose message starts "Invalid enum value" gets a
                        // second try. Any other exception marks the file unreadable.
                        if (e.Message.StartsWith("Invalid enum value"))
                        {
                            // The bytes go through a temporary file so they can be handled as
                            // text. Each listed action name is replaced with the name the load can
                            // accept, for example "EditLoadData" becomes "EditPlanningData", and
                            // then the load is tried once more.
                            string xx = Path.GetTempFileName();
                            File.WriteAllBytes(xx, rolesBytes);
                            string info = File.ReadAllText(xx);
                            info = info.Replace("ContainerSummerySetup", "ContainerListSetup");
                            info = info.Replace("ContainerSummarySetup", "ContainerListSetup");
                            info = info.Replace("InitiateAlarmOnContainer", "InitiateAlarmForContainer");
                            info = info.Replace("EditLoadData", "EditPlanningData");
                            info = info.Replace("SelectLoaddataFileName", "SelectPlanningDataFileName");
                            info = info.Replace("FetchLoaddataFileNow", "FetchPlanningDataFileNow");
                            info = info.Replace("ToggleAutoLoaddataFetch", "ToggleAutoPlanningDataFetch");
                            info = info.Replace("LoadDataSetup", "PlanningDataSetup");
                            info = info.Replace("ToggleLDfileTransfStopAlarmEnable", "TogglePDfileTransfStopAlarmEnable");
                            info = info.Replace("ChangeLDfileTransfStopAlarmDelay", "ChangePDfileTransfStopAlarmDelay");
                            File.WriteAllText(xx, info);
                            rolesBytes = File.ReadAllBytes(xx);
                            try
                            {
                                m_CustomRoles = UserRoleList.Load(rolesBytes);
                            }
                            catch (Exception)
                            {
                                // If the rewritten text still fails to load, the roles fall back
                                // to the defaults below and the file is left as it was.
                                m_CustomRoles = null;
                                fileUnreadable = true;
                            }
                        }
                        else
                        {
                            m_CustomRoles = null;
                            fileUnreadable = true;
                        }
                    }
                }
            }

            // A roles file that loaded is stored back only when VerifyCustomRoles changed
            // something.
            if (m_CustomRoles != null)
            {
                VerifyCustomRoles(out anyChange);
                if (anyChange)
                    fsb.StoreFile(c_PersistFileNameRoles, m_CustomRoles.Save());
            }
            else
            {
                // Defaults are built whenever no roles were loaded. They are stored only if the
                // file was absent or empty, so an existing but unreadable file is kept on disk.
                BuiltCustomRoles();
                if (!fileUnreadable)
                    fsb.StoreFile(c_PersistFileNameRoles, m_CustomRoles.Save());
            }
            #endregion
            #region User accounts
            // Accounts are loaded after roles because VerifyCustomUsers and BuiltCustomDemoUsers
            // look up roles in m_CustomRoles.
            if (fsb.FileExists(c_PersistFileNameUsers))
            {
                try
                {
                    m_CustomUsers = UserAccountList.Load(fsb.ReadFile(c_PersistFileNameUsers));
                }
                catch
                {
                    m_CustomUsers = null;
                    // This is the same flag the roles section set. An unreadable roles file
                    // therefore also stops any accounts from being stored during this start.
                    fileUnreadable = true;
                }
            }

            if (m_CustomUsers != null)
            {
                VerifyCustomUsers(out anyChange);
                // Accounts whose roles are missing are removed in memory even when the file is not
                // stored. This can happen if the roles were replaced by defaults after an
                // unreadable roles file.
                if (anyChange && !fileUnreadable)
                    fsb.StoreFile(c_PersistFileNameUsers, m_CustomUsers.Save());
            }
            else
            {
                // Without demo users, an empty list is used and nothing is written, so
                // "UserAccounts.xml" is not created.
                if (createDemoUser)
                {
                    BuiltCustomDemoUsers();
                    if (!fileUnreadable)
                        fsb.StoreFile(c_PersistFileNameUsers, m_CustomUsers.Save());
                }
                else
                    m_CustomUsers = new UserAccountList();
            }
            #endregion

            // Hidden roles must be built before special users, because BuiltSpecialUsers reads the
            // role IDs from m_HiddenRoles.
            BuiltHiddenRoles();
            BuiltSpecialUsers();

            // Set last, so the single-instance guard only applies once construction has fully
            // succeeded.
            m_BeenInited = true;
        }

        private enum OriginalTreeType { PublicParts, SecurityParts, UserAdminParts }

        /// <summary>
        /// Builds a tree with root "All", one child per event type, an optional child per
        /// permission group, and one leaf per action ID. For example, an action with event type
        /// Operation and an empty group becomes All/Operation/&lt;ActionID&gt;; with group "G" it
        /// becomes All/Operation/G/&lt;ActionID&gt;. The typ argument picks which event types are
        /// kept.
        /// </summary>
        private PermissionNode BuiltOriginalTree(OriginalTreeType typ)
        {
            PermissionNode root = new PermissionNode("All");
            PermissionNode eventGrp;
            PermissionNode eventNdn;

            // Every value of the enum is visited. A value with no registered action, or one that
            // is not privileged or not in use, is skipped.
            foreach (RcUserActionIDs actId in Enum.GetValues(typeof(RcUserActionIDs)))
            {
                RcUserAction ua = RcUserActions.TheInstance.GetUserActionByID(actId);

                // Exclude not in use, not privilliged, and strange event types (for the current roles)
                if (ua != null && ua.Privilliged && ua.InUse)
                {
                    // PublicParts leaves out security and user setup, while SecurityParts and
                    // UserAdminParts keep only that one event type. The three trees therefore do
                    // not overlap.
                    if (typ == OriginalTreeType.PublicParts)
                        if (ua.EventType == RcGeneralEvent.RcEventTypes.Security_Setup ||
                            ua.EventType == RcGeneralEvent.RcEventTypes.User_Setup)
                            continue;

                    if (typ == OriginalTreeType.SecurityParts)
                        if (ua.EventType != RcGeneralEvent.RcEventTypes.Security_Setup)
                            continue;

                    if (typ == OriginalTreeType.UserAdminParts)
                        if (ua.EventType != RcGeneralEvent.RcEventTypes.User_Setup)
                            continue;

                    PermissionNode eventNode = null;
                    // Event nodes are found by a linear search on their unique names, so all
                    // actions of one event type share a single node.
                    if (root.SubNodes != null)
                        foreach (PermissionNode pn in root.SubNodes)
                            if (pn.UniqueName.Equals(ua.EventType.ToString()))
                            {
                                eventNode = pn;
                                break;
                            }

                    if (eventNode == null)
                    {
                        eventNode = new PermissionNode(ua.EventType.ToString());
                        root.AddSubnode(eventNode);
                    }

                    // A group that is blank or only whitespace puts the action leaf directly under
                    // its event node.
                    if (ua.PermissionGroup.Trim().Equals(string.Empty))
                    {
                        eventNdn = new PermissionNode(ua.ActionID.ToString(), ua.ActionID);
                        eventNode.AddSubnode(eventNdn);
                    }
                    else
                    {
                        eventGrp = null;
                        // Group nodes are reused the same way as event nodes, so actions with the
                        // same group name under one event type end up side by side.
                        if (eventNode.SubNodes != null)
                            foreach (PermissionNode pn in eventNode.SubNodes)
                                if (pn.UniqueName.Equals(ua.PermissionGroup))
                                {
                                    eventGrp = pn;
                                    break;
                                }

                        if (eventGrp == null)
                        {
                            eventGrp = new PermissionNode(ua.PermissionGroup);
                            eventNode.AddSubnode(eventGrp);
                        }

                        eventNdn = new PermissionNode(ua.ActionID.ToString(), ua.ActionID);
                        eventGrp.AddSubnode(eventNdn);
                    }
                }
            }

            return root;
        }

        /// <summary>
        /// Creates four default roles, each starting from a node made from the template and then
        /// checked by node name. Checking an event-type name such as "Operation" checks every
        /// action beneath it, while an action name such as "AcknowledgeAlarm" checks only that
        /// leaf.
        /// </summary>
        private void BuiltCustomRoles()
        {
            m_CustomRoles = new UserRoleList();

            PermissionNode perms;

            perms = new PermissionNode(m_OriginalPermissionNode);
            perms.CheckNodeAndSubNodes("AcknowledgeAlarm");
            m_CustomRoles.AddRole("AlarmAcknowledge", "A user having this role can acknowledge alarms.", perms, false);

            perms = new PermissionNode(m_OriginalPermissionNode);
            perms.CheckNodeAndSubNodes("AcknowledgeAlarm");
            perms.CheckNodeAndSubNodes("ContainerCategorySelection");
            perms.CheckNodeAndSubNodes("ContainerRoutineWork");
            perms.CheckNodeAndSubNodes("ContainerCargoRoutineWork");
            perms.CheckNodeAndSubNodes("OffContainerWorkRoutine");
            perms.CheckNodeAndSubNodes("Work_action");
            perms.CheckNodeAndSubNodes("EditPlanningData");
            perms.CheckNodeAndSubNodes("ContainerListSetup");
            perms.CheckNodeAndSubNodes("RefreshContainerData");
            m_CustomRoles.AddRole(c_ReeferTechnicianDaily, "A user having this role can do the daily work of a reefer technician.", perms, false);

            perms = new PermissionNode(m_OriginalPermissionNode);
            perms.CheckNodeAndSubNodes("VALREREN_Setup");
            m_CustomRoles.AddRole("REFCONsetup", "A user having this role can make changes to VALREREN Setup.", perms, false);

            perms = new PermissionNode(m_OriginalPermissionNode);
            perms.CheckNodeAndSubNodes("Operation");
            perms.CheckNodeAndSubNodes("Monitor_Setup");
            perms.CheckNodeAndSubNodes("VALREREN_Setup");
            perms.CheckNodeAndSubNodes("Installation");
            perms.CheckNodeAndSubNodes("Export");
            perms.CheckNodeAndSubNodes("Import");
            perms.CheckNodeAndSubNodes("State_change");
            perms.CheckNodeAndSubNodes("Work_action");
            perms.CheckNodeAndSubNodes("Parameter_change");
            perms.CheckNodeAndSubNodes("Other");
            perms.CheckNodeAndSubNodes("Acknowledge");
            m_CustomRoles.AddRole(c_AllRightsRole, "A user having this role can do anything except Security and User administration.", perms, false);
        }
        /// <summary>
        /// Non-short-circuit `|` keeps comparing every role. If any role's permissions differ from
        /// the template per PermissionNode.Equals, every role is rebuilt: a new node is made from
        /// the template, the stored permissions are passed to VerifyPermissionNode, and the result
        /// replaces the role's permissions.
        /// </summary>
        private void VerifyCustomRoles(out bool anyChange)
        {
            anyChange = false;
            foreach (UserRole role in m_CustomRoles.UserRoles)
                anyChange = anyChange | !role.Permissions.Equals(m_OriginalPermissionNode);

            if (anyChange)
            {
                foreach (UserRole role in m_CustomRoles.UserRoles)
                {
                    PermissionNode pnew = new PermissionNode(m_OriginalPermissionNode);
                    pnew.VerifyPermissionNode(role.Permissions);
                    role.Permissions = pnew;
                }
            }
        }
        /// <summary>
        /// Accounts whose AttachedRoleId no longer matches a custom role are collected first and
        /// deleted in a second pass. That way the account collection is not changed while it is
        /// being enumerated.
        /// </summary>
        private void VerifyCustomUsers(out bool anyChange)
        {
            bool notFound, userInUse;

            List<UserAccount> accountsToBeDeleted = new List<UserAccount>();
            foreach (UserAccount account in m_CustomUsers.UserAccounts)
            {
                UserRole role = m_CustomRoles.GetRole(account.AttachedRoleId);
                if (role == null)
                    // User role is missing
                    accountsToBeDeleted.Add(account);
            }

            anyChange = accountsToBeDeleted.Count > 0;

            if (anyChange)
                foreach (UserAccount account in accountsToBeDeleted)
                    m_CustomUsers.DeleteUserAccount(account.UserID, out notFound, out userInUse);
        }
        /// <summary>
        /// A role ID of zero means the role was not found, so a role whose UniqueID is zero or
        /// below gets no demo account. Both demo accounts share the same password.
        /// </summary>
        private void BuiltCustomDemoUsers()
        {
            m_CustomUsers = new UserAccountList();

            int techUserRoleID = 0;
            int allUserRoleID = 0;

            foreach (UserRole role in m_CustomRoles.UserRoles)
                if (role.Name.Equals(c_ReeferTechnicianDaily))
                    techUserRoleID = role.UniqueID;
                else if (role.Name.Equals(c_AllRightsRole))
                    allUserRoleID = role.UniqueID;

            if (techUserRoleID > 0)
                m_CustomUsers.AddUserAccount("John", "999", "John Smith", "Reefer electrician", techUserRoleID, c_ReeferTechnicianDaily);

            if (allUserRoleID > 0)
                m_CustomUsers.AddUserAccount("xxx", "999", "User with all rights", "", allUserRoleID, c_AllRightsRole);
        }
        /// <summary>
        /// Each hidden role gets its own narrow tree, security setup only or user setup only.
        /// Checking "All" marks the root, so every action in that narrow tree is checked.
        /// </summary>
        private void BuiltHiddenRoles()
        {
            m_HiddenRoles = new UserRoleList();

            PermissionNode perms;

            perms = BuiltOriginalTree(OriginalTreeType.SecurityParts);
            perms.CheckNodeAndSubNodes("All"); // This role has all possible permissions

            // The trailing extra argument used here and in BuiltSpecialUsers is absent from the
            // custom role and account calls, which set their entries apart from the editable ones.
            m_HiddenRoles.AddRole(c_SecurityAdministratorRole,
                "A user having this role can configure User Authentication, if not decided by license file.",
                perms, false, true);


            perms = BuiltOriginalTree(OriginalTreeType.UserAdminParts);
            perms.CheckNodeAndSubNodes("All"); // This role has all possible permissions

            m_HiddenRoles.AddRole(c_UserAdministratorRole,
                "A user having this role can administer users.",
                perms, false, true);
        }
        private void BuiltSpecialUsers()
        {
            m_SpecialUsers = new UserAccountList();

            int secAdmUserRoleID = 0;
            int usrAdmUserRoleID = 0;

            foreach (UserRole role in m_HiddenRoles.UserRoles)
                if (role.Name.Equals(c_SecurityAdministratorRole))
                    secAdmUserRoleID = role.UniqueID;
                else if (role.Name.Equals(c_UserAdministratorRole))
                    usrAdmUserRoleID = role.UniqueID;

            if (secAdmUserRoleID > 0)
                m_SpecialUsers.AddUserAccount(c_SecurityAdministratorUser, c_SemiSecretAdmPassword,
                    "Security administrator", "", secAdmUserRoleID, c_SecurityAdministratorRole, true);

            if (usrAdmUserRoleID > 0)
                m_SpecialUsers.AddUserAccount(c_UserAdministratorUser, c_SemiSecretAdmPassword,
                    "User administrator", "", usrAdmUserRoleID, c_UserAdministratorRole, true);
        }
        #endregion

        private readonly IFileServerBroker m_FileServerBroker;
        private readonly IRcEventLogBroker m_RcEventLogBroker;

        /// <summary>
        /// Combines both account lists into one flat extract. Custom accounts take their allowed
        /// actions from m_CustomRoles and special accounts from m_HiddenRoles, because each
        /// account's AttachedRoleId is only meaningful within its own list.
        /// </summary>
        public UserAccountExtractList GetUserAccountExtracts()
        {
            UserAccountExtractList result = new UserAccountExtractList();

            if (m_CustomUsers != null && m_CustomUsers.UserAccounts.Count > 0)
                foreach (UserAccount accounr in m_CustomUsers.UserAccounts)
                {
                    List<RcUserActionIDs> allowedActions = m_CustomRoles.GetRolesActions(accounr.AttachedRoleId);
                    UserAccountExtract uae = new UserAccountExtract(accounr.UserID, accounr.Password, allowedActions, accounr.Special);
                    result.AddUserAccountExtract(uae);
                }

            foreach (UserAccount accounr in m_SpecialUsers.UserAccounts)
            {
                List<RcUserActionIDs> allowedActions = m_HiddenRoles.GetRolesActions(accounr.AttachedRoleId);
                UserAccountExtract uae = new UserAccountExtract(accounr.UserID, accounr.Password, allowedActions, accounr.Special);
                result.AddUserAccountExtract(uae);
            }

            return result;
        }


        /// <summary>
        /// Returns the live list itself. Changes made through it are neither stored nor logged
        /// until a method here next saves the file.
        /// </summary>
        public UserAccountList GetUserAccountList()
        {
            return m_CustomUsers;
        }
        public UserRoleList GetUserRoleList()
        {
            return m_CustomRoles;
        }
        /// <summary>
        /// A role ID below zero means the role name was not found; the method then returns false
        /// without touching accounts. An existing userID is edited and a new one is added, and the
        /// event ID records which of the two happened.
        /// </summary>
        public bool CreateOrEditUser(string userID, string password, string userRoleName, string userName, string userDescription)
        {
            int roleID = m_CustomRoles.GetRoleId(userRoleName);
            if (roleID < 0)
                return false;

            UserAccount acc = m_CustomUsers.GetUserAccount(userID);
            RcUserActionIDs uaid = RcUserActionIDs.CreateNewUser;
            bool result;
            if (acc == null)
                result = m_CustomUsers.AddUserAccount(userID, password, userName, userDescription, roleID, userRoleName);
            else
            {
                result = m_CustomUsers.EditUserAccount(userID, password, userName, userDescription, roleID, userRoleName);
                uaid = RcUserActionIDs.EditUser;
            }
            if (result)
            {
                // The whole list is rewritten, and the event is logged only after a successful add
                // or edit.
                m_FileServerBroker.StoreFile(c_PersistFileNameUsers, m_CustomUsers.Save());

                RcGeneralEvent evt = new RcGeneralEvent(uaid, userID, string.Empty, string.Empty, Guid.Empty, "User administration", string.Empty, "Administrator");
                m_RcEventLogBroker.RcSubmitEvent(evt);
            }

            return result;
        }
        /// <summary>
        /// A negative roleID asks for a new role; any other value updates that role. On success the
        /// whole roles file is rewritten and the matching create or edit event is logged.
        /// </summary>
        public bool CreateOrEditUserRole(int roleID, string roleName, string roleDescription, PermissionNode permissions)
        {
            bool result;
            RcUserActionIDs uaid = RcUserActionIDs.CreateNewUserRole;
            if (roleID < 0)
                result = m_CustomRoles.AddRole(roleName, roleDescription, permissions, true);
            else
            {
                result = m_CustomRoles.UpdateRole(roleID, roleName, roleDescription, permissions);
                uaid = RcUserActionIDs.EditUserRole;
            }

            if (result)
            {
                m_FileServerBroker.StoreFile(c_PersistFileNameRoles, m_CustomRoles.Save());

                RcGeneralEvent evt = new RcGeneralEvent(uaid, roleName, string.Empty, string.Empty, Guid.Empty, "User role administration", string.Empty, "Administrator");
                m_RcEventLogBroker.RcSubmitEvent(evt);
            }
            return result;
        }
        /// <summary>
        /// Returns the shared template instance itself, not a new node.
        /// </summary>
        public PermissionNode GetOriginalPermissionNode()
        {
            return m_OriginalPermissionNode;
        }
        /// <summary>
        /// The notFound and userInUse flags come straight from UserAccountList.DeleteUserAccount.
        /// The file is saved and the event logged only when the delete succeeded.
        /// </summary>
        public bool DeleteUser(string userID, out bool notFound, out bool userInUse)
        {
            bool result = m_CustomUsers.DeleteUserAccount(userID, out notFound, out userInUse);

            if (result)
            {
                m_FileServerBroker.StoreFile(c_PersistFileNameUsers, m_CustomUsers.Save());

                RcGeneralEvent evt = new RcGeneralEvent(RcUserActionIDs.DeleteUser, string.Empty, userID, string.Empty, Guid.Empty, "User administration", string.Empty, "Administrator");
                m_RcEventLogBroker.RcSubmitEvent(evt);
            }

            return result;
        }
        /// <summary>
        /// A role still attached to any custom account is refused before deletion is attempted. In
        /// that case notFound is set to false here, and the role list and file are left untouched.
        /// Special accounts are not checked, because they use hidden roles.
        /// </summary>
        public bool DeleteRole(int roleID, out bool notFound, out bool roleInUse)
        {
            roleInUse = false;
            string roleName = string.Empty;

            if (m_CustomUsers.UserAccounts != null)
            {
                foreach (UserAccount account in m_CustomUsers.UserAccounts)
                    if (account.AttachedRoleId == roleID)
                    {
                        roleInUse = true;
                        notFound = false;
                        return false;
                    }
            }

            // DeleteRole fills roleName through ref, so the logged event can name the role that
            // was removed.
            bool result = m_CustomRoles.DeleteRole(roleID, out notFound, ref roleName);
            if (result)
            {
                m_FileServerBroker.StoreFile(c_PersistFileNameRoles, m_CustomRoles.Save());

                RcGeneralEvent evt = new RcGeneralEvent(RcUserActionIDs.DeleteUserRole, string.Empty, roleName, string.Empty, Guid.Empty, "User role administration", string.Empty, "Administrator");
                m_RcEventLogBroker.RcSubmitEvent(evt);
            }

            return result;
        }
    }
}
