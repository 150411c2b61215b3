/*
 * Creates, updates and removes Windows network shares through WMI, and grants one user or group
 * full control both in the folder's NTFS ACL and in the share's own DACL. ConfigureShare is the
 * entry point: it checks for a share-name clash, reads the folder's current share name and trustee
 * through GetShareInfoForFolder, and rebuilds the share only when one of them differs. The trustee
 * check compares against a list of local account names cached in two static fields by
 * CheckMainPcWindowsUsers. That method must run first; otherwise a shared folder is reported as
 * unreadable and ConfigureShare returns true without changing anything.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Management;
using System.Security.Principal;
using Microsoft.Win32;
using System.DirectoryServices.AccountManagement;
using System.Security.AccessControl;

namespace Valreren.Business.Broker
{
    public static class ShareHelper
    {
        /// <summary>
        /// Null both before CheckMainPcWindowsUsers has run and after it fails;
        /// GetShareInfoForFolder treats null as failure.
        /// </summary>
        private static List<string> MainPcWindowsUsers = null;
        /// <summary>
        /// Holds the message from the last failed load; reset to empty on success, so it is empty
        /// both before any load and after a good one.
        /// </summary>
        private static string MainPcWindowsUsersErrorText = string.Empty;

        /// <summary>
        /// Will configure sharing on the specified folder
        /// </summary>
        /// <param name="folderToShare"></param>
        /// <param name="EnableSharing">Whether foldes should be shared or removed from sharing</param>
        /// <param name="shareName">Need a name for the network share</param>
        /// <param name="comment">Text shown in the share</param>
        /// <param name="allowedUser">Use "Everyone" to allow everyone access to the folder</param>
        public static bool ConfigureShare(string folderToShare, bool EnableSharing, string shareName, string comment, string allowedUser, out string errorText)
        {
            errorText = "";
            // Only the enabling branch sets this to true; the disabling branch returns directly.
            bool NoError = false;
            try
            {
                if (EnableSharing)
                {
                    // Gives the path of the share already using this name, or an empty string when
                    // the name is free.
                    string existingShareName = GetShareInfoForShareName(shareName);
                    if (!string.IsNullOrEmpty(existingShareName))
                    {
                        // Paths are compared case-insensitively but without normalisation, so
                        // "C:\Data\" and "C:\Data" count as different folders and produce the
                        // in-use error.
                        string lowerFolderToShare = folderToShare.ToLower();
                        string lowerExistingShareName = existingShareName.ToLower();
                        if (!lowerFolderToShare.Equals(lowerExistingShareName))
                        {
                            errorText = "Share name \"" + shareName + "\" is in use by folder \"" + existingShareName + "\"";
                            return false;
                        }
                    }
                    bool isShared = false;
                    string actualShareName = string.Empty;
                    string windowsUser = string.Empty;
                    // Returns false when the folder does not exist, is not on a fixed drive, or
                    // the user list is not loaded; the block is then skipped and the call still
                    // reports success.
                    if (GetShareInfoForFolder(folderToShare, ref isShared, ref actualShareName, ref windowsUser))
                    {
                        // The share name is compared case-sensitively here, unlike the clash check
                        // above. windowsUser is empty when no trustee in the share's DACL matched
                        // the cached list, so any non-empty allowedUser then forces a rebuild.
                        if ((!isShared) || (actualShareName != shareName) || (windowsUser != allowedUser))
                        {
                            // Need to update network share
                            int retVal = -1;
                            // The old share is removed under its actual name before the new one is
                            // made; its return code is kept but not checked.
                            if (isShared)
                                retVal = DeleteShare(actualShareName);

                            // Writing under HKEY_LOCAL_MACHINE needs administrator rights; a
                            // failure throws and ends up in errorText below.
                            EnableSharingInWindows();

                            if (!Directory.Exists(folderToShare))
                                Directory.CreateDirectory(folderToShare);
                            DirectoryInfo dInfo = new DirectoryInfo(folderToShare);
                            DirectorySecurity dSecurity = dInfo.GetAccessControl();
                            // AddAccessRule merges into the folder's existing rules rather than
                            // replacing them. The grant is inherited by all child files and
                            // folders at every level.
                            dSecurity.AddAccessRule(new FileSystemAccessRule(allowedUser,
                                                                             FileSystemRights.FullControl,
                                                                             InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                                                                             PropagationFlags.None,
                                                                             AccessControlType.Allow));
                            // The NTFS grant is written before the share exists, so the folder
                            // keeps it even if creating the share then throws.
                            dInfo.SetAccessControl(dSecurity);

                            if (dInfo != null)
                                QshareFolder(folderToShare, shareName, comment, allowedUser);
                        }
                    }
                    NoError = true;
                }
                else
                {
                    bool isShared = false;
                    string actualShareName = string.Empty;
                    string windowsUser = string.Empty;
                    if (GetShareInfoForFolder(folderToShare, ref isShared, ref actualShareName, ref windowsUser))
                    {
                        // The folder is currently shared, and must be unshared
                        if (isShared)
                        {
                            // errorText carries the WMI return code as text, for example "0" when
                            // the delete succeeded; the method returns true whatever the code.
                            int retVal = DeleteShare(actualShareName);
                            errorText = retVal.ToString();
                        }

                        return true;
                    }
                    return true;
                }
            }
            catch (Exception X)
            {
                NoError = false;
                // Covers everything in the enabling branch, including the exception QshareFolder
                // throws on a non-zero Create result.
                errorText = X.Message;
            }

            return NoError;
        }

        /// <summary>
        /// Sets forceguest to 0 in the registry to allow sharing to work
        /// </summary>
        private static void EnableSharingInWindows()
        {
            // CreateSubKey opens the key or creates it if absent, and the value is written as a
            // DWORD.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Control\\Lsa"))
            {
                key.SetValue("forceguest", 0, RegistryValueKind.DWord);
            }
        }

        #region "System management classes"

        private static int DeleteShare(string shareName)
        {
            // Binds to the Win32_Share instance by its key Name; if no share has that name, the
            // method call throws and the exception reaches ConfigureShare.
            using (ManagementObject RemoveShare = new ManagementObject("root\\cimv2", String.Format("Win32_Share.Name='{0}'", shareName), null))
            {
                ManagementBaseObject outParams = RemoveShare.InvokeMethod("delete", null, null);
                // WMI returns ReturnValue as an unsigned integer, so it is unboxed as uint before
                // the int cast; 0 means success.
                return (int)(uint)outParams.Properties["ReturnValue"].Value;
            }
        }

        private static string GetShareInfoForShareName(string name)
        {
            // Matches share names case-insensitively and returns the Path of the first match, or
            // an empty string when none matches.
            string lowerName = name.ToLower(); // Get share names
            IList<Win32Share> existingSharesList = Win32Share.GetAllShares();
            foreach (Win32Share Existing in existingSharesList)
            {
                string ExistingShareName = Existing.Name.ToLower();
                if (lowerName.Equals(ExistingShareName))
                    return Existing.Path;
            }
            return string.Empty;
        }

        /// <summary>
        /// Will retrieve share names for the specified folder, if any. It will be the first share that will be retrieved, so if more shares are present for the same folder this will be the first. This is possible but improbable.
        /// </summary>
        private static bool GetShareInfoForFolder(string folderPath, ref bool isShared, ref string shareName, ref string windowsUser)
        {
            // Callers read false as "nothing can be done for this folder", not as "not shared".
            if (!Directory.Exists(folderPath))
                return false;

            // GetFullPath resolves a relative path first, so the root is always a drive root such
            // as "C:\" for DriveInfo.
            string pathRoot = Path.GetPathRoot(Path.GetFullPath(folderPath));
            DriveInfo dInfo = new DriveInfo(pathRoot);
            // Network, removable and other non-fixed drives are rejected.
            if (dInfo.DriveType != DriveType.Fixed)
                return false;

            IList<Win32Share> shareList = Win32Share.GetAllShares();
            // The raw folderPath is compared, not the full path, so a relative path never matches
            // a share's absolute Path and is reported as not shared.
            string lowerFolderPath = folderPath.ToLower();
            foreach (Win32Share s in shareList)
            {
                if (s.Path.ToLower() == lowerFolderPath)
                {
                    // These ref values are set before the user-list check, so they are already
                    // changed even when that check makes the method return false.
                    isShared = true;
                    shareName = s.Name;
                    string errorText = string.Empty;
                    List<string> winUsers = GetMainPcWindowsUsers(ref errorText);
                    if (winUsers == null)
                        return false;

                    string server = System.Environment.MachineName;
                    ConnectionOptions co = new ConnectionOptions();
                    co.Impersonation = ImpersonationLevel.Impersonate;
                    co.EnablePrivileges = true;
                    // Connects to the local machine's cimv2 namespace with impersonation and
                    // privileges enabled, which reading share security descriptors needs.
                    ManagementScope ms = new ManagementScope(String.Format("\\\\{0}\\root\\cimv2", server), co);
                    ms.Connect();
                    // Reads every share's security setting and filters by name in the loop below,
                    // not in the query.
                    ObjectQuery oq = new ObjectQuery("SELECT * FROM Win32_LogicalShareSecuritySetting");
                    ManagementObjectSearcher ms2 = new ManagementObjectSearcher(ms, oq);
                    ManagementObjectCollection moc = ms2.Get();
                    foreach (ManagementObject mo in moc)
                    {
                        // Exact, case-sensitive match against the share found above.
                        if (mo["Name"].Equals(s.Name))
                        {
                            InvokeMethodOptions imo = new InvokeMethodOptions();
                            ManagementBaseObject outParams = mo.InvokeMethod("GetSecurityDescriptor", null, imo);
                            ManagementBaseObject sd = outParams["Descriptor"] as ManagementBaseObject;
                            ManagementBaseObject[] dcals = sd["DACL"] as ManagementBaseObject[];
                            // ACEs are walked in order; the first trustee whose name exactly
                            // equals a cached account name is returned, even if other ACEs follow.
                            foreach (ManagementBaseObject dacl in dcals)
                            {
                                ManagementBaseObject trustee = dacl["Trustee"] as ManagementBaseObject;
                                string name = (string)trustee["Name"];
                                // If the name is not empty, check if it is one of the known Windows users or groups
                                if (!string.IsNullOrEmpty(name))
                                {
                                    foreach (string n in winUsers)
                                    {
                                        if (name.Equals(n))
                                        {
                                            windowsUser = name;
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Shared but no recognised trustee: the empty name makes ConfigureShare
                    // rebuild the share for any non-empty allowedUser.
                    windowsUser = "";
                    return true;
                }
            }

            // shareName and windowsUser keep whatever the caller passed in.
            isShared = false;
            return true;
        }

        /// <summary>
        /// Creates the share with WMI defaults first, then replaces its permissions with a DACL
        /// holding a single ACE for AllowedUser.
        /// </summary>
        private static void QshareFolder(string FolderPath, string ShareName, string Description, string AllowedUser = "Everyone")
        {
            using (var newShare = new ManagementClass("Win32_Share"))
            {
                ManagementBaseObject folderACE = newShare.GetMethodParameters("Create");
                folderACE["Description"] = Description;
                folderACE["Name"] = ShareName;
                folderACE["Path"] = FolderPath;
                folderACE["Type"] = 0x00; //Disk Drive
                //Need to be null or "DefaultValue"
                folderACE["MaximumAllowed"] = null;
                folderACE["Password"] = null;
                folderACE["Access"] = null;

                // A non-zero ReturnValue means the share was not created; the thrown message
                // carries the raw code.
                var result = (newShare.InvokeMethod("Create", folderACE, null));
                if ((uint)(result.Properties["ReturnValue"].Value) != 0)
                {
                    throw new Exception("Unable to share the folder. Error Code: " + result.Properties["ReturnValue"].Value);
                }

                // Grant the allowed user access to the share
                var NTaccount = new NTAccount(AllowedUser);
                // Translate throws if the name cannot be resolved to an account; the share then
                // already exists with the permissions Create gave it.
                var sid = (SecurityIdentifier)(NTaccount.Translate(typeof(SecurityIdentifier)));
                var sidArray = new byte[sid.BinaryLength];
                sid.GetBinaryForm(sidArray, 0);
                var trustee = new ManagementClass(new ManagementPath("Win32_Trustee"));
                trustee["Name"] = AllowedUser;
                trustee["SID"] = sidArray;

                ManagementClass userACE = new ManagementClass(new ManagementPath("Win32_Ace"));
                userACE["AccessMask"] = 2032127;
                userACE["AceFlags"] = AceFlags.ObjectInherit | AceFlags.ContainerInherit;
                userACE["AceType"] = AceType.AccessAllowed;
                userACE["Trustee"] = trustee;

                // Now create a  security descriptor and assign the ACE permissions to it
                ManagementClass security = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"));
                security["ControlFlags"] = 4; // SE_DACL_PRESENT 
                // The DACL holds only this one ACE, so after SetShareInfo only AllowedUser has
                // access at share level.
                security["DACL"] = new object[] { userACE };

                // Apply the security descriptor to the share
                ManagementObject share = new ManagementObject(newShare.Path + ".Name='" + ShareName + "'");
                // Arguments follow SetShareInfo's order: MaximumAllowed, Description, Access;
                // Int32.MaxValue is passed as the connection limit.
                share.InvokeMethod("SetShareInfo", new Object[] { Int32.MaxValue, Description, security });
            }
        }

        /// <summary>
        /// Will collect the Windows users. Stores the error message if unexpected error occurs
        /// </summary>
        public static bool CheckMainPcWindowsUsers()
        {
            // Built in a local list so the static cache is replaced only once every step has
            // succeeded.
            List<string> winUsers = new List<string>();
            string errorText = string.Empty;
            try
            {
                // The everyone group is a default windows feature, I think
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Translating the well-known SID gives the account name the local Windows uses for
                // it, whatever its display language.
                NTAccount everyoneAccount = (NTAccount)everyone.Translate(typeof(NTAccount));
                winUsers.Add(everyoneAccount.ToString());

                PrincipalContext context;
                GroupPrincipal group;
                // The Users group is required: if it cannot be found the cache is cleared, the
                // error is kept and the method stops.
                if (GetContextAndGroupPrincipal(false, false, out context, out group, ref errorText))
                {
                    PrincipalCollection members = group.Members;
                    foreach (var member in members)
                    {
                        Principal principal = member;
                        UserPrincipal user = principal as UserPrincipal;
                        if (user != null)
                            winUsers.Add(principal.Name);
                    }
                }
                else
                {
                    MainPcWindowsUsers = null;
                    MainPcWindowsUsersErrorText = errorText;
                    return false;
                }

                // The admin group is a default windows feature - it will always work, I think							
                if (GetContextAndGroupPrincipal(true, false, out context, out group, ref errorText))
                {
                    PrincipalCollection members2 = group.Members;
                    foreach (var member in members2)
                    {
                        Principal principal = member;
                        UserPrincipal user = principal as UserPrincipal;
                        if (user != null)
                            winUsers.Add(principal.Name);
                    }
                }

                // The special group is also optional; its absence leaves the list as it is.
                if (GetContextAndGroupPrincipal(false, true, out context, out group, ref errorText))
                {
                    foreach (var member in group.Members)
                    {
                        Principal principal = member;
                        UserPrincipal user = principal as UserPrincipal;
                        if (user != null)
                            winUsers.Add(principal.Name);
                    }
                }

            }
            catch (Exception X)
            {
                MainPcWindowsUsers = null;
                MainPcWindowsUsersErrorText = X.Message;
                return false;
            }

            // Both fields are set together so GetMainPcWindowsUsers always returns a matching list
            // and error pair.
            MainPcWindowsUsers = winUsers;
            MainPcWindowsUsersErrorText = string.Empty;
            return true;
        }

        /// <summary>
        /// Will return a list of Windows users. Call CheckMainPcWindowsUsers first! Returns error text if the list if not valid.
        /// </summary>
        public static List<string> GetMainPcWindowsUsers(ref string errorText)
        {
            // The cached list itself is returned, not a copy, so a caller that changes it changes
            // the cache; before any load the result is null with empty error text.
            errorText = MainPcWindowsUsersErrorText;
            return MainPcWindowsUsers;
        }

        /// <summary>
        /// Will get the correct user group to in a windows machine. Have to take into account the different Windows languages to get the right name.
        /// </summary>
        public static bool GetContextAndGroupPrincipal(bool getAdmins, bool getSpecial, out PrincipalContext context, out GroupPrincipal group, ref string errorText)
        {
            try
            {
                // A machine context reads the local account database, so only local groups are
                // searched.
                context = new PrincipalContext(ContextType.Machine);
            }
            catch (Exception X)
            {
                errorText = X.Message;
                context = null;
                group = null;
                return false;
            }

            try
            {
                // Non-special lookups try the English group name first, then the Danish one; the
                // special group has no fallback name.
                string samRoot = "Users";
                string danishSamRoot = "Brugere";
                string samSpecial = "HelpLibraryUpdaters";
                if (getAdmins)
                {
                    samRoot = "Administrators";
                    danishSamRoot = "Administratorer";
                }

                if (getSpecial)
                    group = GroupPrincipal.FindByIdentity(context, samSpecial);
                else
                    group = GroupPrincipal.FindByIdentity(context, samRoot);
                // FindByIdentity returns null when nothing matches, which is what triggers the
                // fallback here.
                if (group == null)
                {
                    if (!getSpecial)
                        group = GroupPrincipal.FindByIdentity(context, danishSamRoot);
                    if (group == null)
                    {
                        // The error names the group first tried: with getAdmins true and neither
                        // name found it reads: Group "Administrators" was not found. On this path
                        // context stays set.
                        if (getSpecial)
                            samRoot = samSpecial;
                        errorText = "Group \"" + samRoot + "\" was not found";
                        return false;
                    }
                }
            }
            catch (Exception X)
            {
                errorText = X.Message;
                context = null;
                group = null;
                return false;
            }

            // On success the caller gets the open context and the group found in it.
            return true;
        }

        #endregion
    }
}
