/*
 * Declares the operations through which callers read user extracts for permission checks, list
 * users and roles, create, edit and delete them, and get the permission tree; each changing call
 * reports success as a bool.
 */
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    /// <summary>
    /// The interface is used by the business layer (entities, operations) to interact with the ViewUserManager.
    /// The interface ensures the encapsulation of the business layer from the (WPF related) rest of the UserAuthenticationMonitor module dlls. 
    /// </summary>
    public interface IUserAuthenticationMonitor
    {
        /// <summary>
        /// The returned list answers per-user permission queries through its IsUserPermitted.
        /// </summary>
        UserAccountExtractList GetUserAccountExtracts();

        /// <summary>
        /// Should be used for managing users and roles only.
        /// </summary>
        void GetUserAccountsAndRoles(out UserAccountList userAccountList, out UserRoleList userRoleList);

        /// <summary>
        /// Creates new user or modifies existing.
        /// </summary>
        bool CreateOrEditUser(string userID, string password, string userRoleName, string userName, string userDescription);

        bool CreateOrEditUserRole(int roleID, string roleName, string roleDescription, PermissionNode permissions);

        PermissionNode GetOriginalPermissionNode();

        /// <summary>
        /// On false, the out flags tell why, in the same way UserAccountList.DeleteUserAccount sets
        /// notFound and userInUse.
        /// </summary>
        bool DeleteUser(string userID, out bool notFound, out bool userInUse);
        bool DeleteRole(int roleID, out bool notFound, out bool roleInUse);
    }
}
