using System;
using System.Collections.Generic;

namespace Valreren.Business.IBroker
{
  /// <summary>
  /// File, share and drive operations carried out on the server. Most members report failure
  /// through a bool or enum result plus error text instead of throwing, so check the result before
  /// trusting the other outputs. Parameters passed by ref, such as errorText, shareName and
  /// isShared, must be initialised by the caller because C# requires it; out parameters need no
  /// initial value. Drive letters, share paths and folder paths are all plain strings, with no
  /// validation in this contract. An empty startFolder in BrowseFolder and an empty fileMask have
  /// special meanings described on that member, so do not pass empty strings as placeholders.
  /// </summary>
  public interface IBrowsable
  {
    #region BrowseFolder
    /// <summary>
    /// Returns a list of files and folders in a folder (used by
    /// FileBrowseDlg).
    /// </summary>
    /// <param name="startFolder">the folder to start in. Can be an empty string to get 
    /// initial list (then all network drives, and LoadData will be listed first, then _all_ 
    /// UNC-named server folders</param>
    /// <param name="fileMask">a filemask like *.trg, use "" to get no files at all</param>
    /// <returns>a list of folders and a list of files in the folder (the content of object)</returns>
    BrowseResult BrowseFolder(string startFolder, string fileMask);
    #endregion

    #region CreateServerFolder
    /// <summary>
    /// Creates a new folder on the server at the specified folder name
    /// if it doesn't already exist
    /// </summary>
    /// <param name="folderName">the folder name to create</param>
    /// <returns>false if failed, true if succeeded</returns>
    bool CreateServerFolder(string folderName);
    #endregion

    #region ConnectNetworkDrive
    /// <summary>
    /// Connects a network drive to a UNC-named share
    /// </summary>
    /// <param name="driveLetter">a single letter (if two chars passed, the last character will be discarded)</param>
    /// <param name="sharePath">the UNC named path to connect to, like \\IP\ShareName</param>
    /// <param name="username">username, may be empty of the share doesn't need it or is connectable by the logged-on user name</param>
    /// <param name="password">password. may be empty if the share doesn't need it or is connectable by the logged-in user</param>
    /// <param name="ErrorText">if return false: Text describing the the error that occurred</param>
    /// <returns>true If mounting succeeded, false if not</returns>
    bool ConnectNetworkDrive(string driveLetter,
                             string sharePath,
                             string username,
                             string password,
                                                out string ErrorText);
    #endregion

    #region DisconnectNetworkDrive
    /// <summary>
    /// call this to really remove the drive from list of drives, and will force Valreren to reconnect to the drive. It disables Reconnect at logon
    /// Will not disconnect if the disconnect goes towards a mainPcDriverlet
    /// Clients should use GetTotalDriveLetterList to determine which drives
    /// are main PC drives, and the handle that in the appropriate way.
    /// </summary>
    /// <param name="driveLetter">the driveletter, that must go back to the list of possible drive letters</param>
    /// <returns>false if failed, 
    /// true if suceeded</returns>
    bool DisconnectNetworkDrive(string driveLetter);
    #endregion

    #region GetTotalDriveLetterList
    /// <summary>
    /// call this to get the whole drive letter list from the possible drive letters, (i.e no reconnect at logon)
    /// </summary>
    /// <returns>array of drive letters, including the LoadData folder</returns>
    string[] GetTotalDriveLetterList();
    #endregion

    #region ReadyForUse
    /// <summary>
    /// Checks that the specified folder is accessable for the calling user,
    /// and also optionally that the calling user has read or write permissions.
    /// The method will attempt to retry for up to MaxTimeToWait,
    /// after that it will return (error or success) as quickly as possibly
    /// The folder must already exist
    /// </summary>
    /// <param name="folderPath">path to the folder to check (can be subfolder )</param>
    /// <param name="needReadPermission">If true, the user must have permission to read the folder</param>
    /// <param name="needWritePermission">If true, the user must have permission to write in the folder</param>
    /// <param name="ErrorText">returns a human readable error text if there was any error</param>
    /// <returns>true if ready for specified use, false otherwise</returns>
    bool ReadyForUse(string folderPath,
                     bool needReadPermission,
                     bool needWritePermission,
                                      TimeSpan MaxTimeToWait,
                                                out string ErrorText);
    #endregion

    /// <summary>
    /// Gets the domains and ip/server names available for connecting to.
    /// Currently only supports returning domain names. 
    /// </summary>
    /// <param name="includeIPs">whether to also include IP addresses and their corresponding server names</param>
    /// <param name="examineExistingConnections">whether to also examine which resources are already connected (not just which are available)</param>
    /// <returns>the domains available</returns>
    string[] GetDomainList(bool includeIPs, bool examineExistingConnections);


    /// <summary>
    /// Sets or changes or deletes the ValrerenDefined user (a user used for file sharing).
    /// The user is defined in the Valreren.BusinessObjects.Constants dynamic resource
    /// by the string resources UserName and EncPassword (the latter contain the encrypted password)
    /// </summary>
    /// <param name="userName">the user to set on the main PC</param>
    /// <param name="password">the password for the user</param>
    /// <param name="errorText">a human readable explanation if something goes wrong</param>
    /// <returns>
    /// SetValrerenDefinedUserResults.Failed - if something went wrong
    /// SetValrerenDefinedUserResults.Created - if the user didn't exist before
    /// SetValrerenDefinedUserResults.Deleted - if the user was deleted
    /// SetValrerenDefinedUserResults.DeletedAndCreated - if the user was already defined, but not as the same as the new set
    /// SetValrerenDefinedUserResults.NoChange - for reasons of all identical
    /// </returns>
    SetValrerenDefinedUserResults SetValrerenDefinedUser(string userName, string password, ref string errorText);

    /// <summary>
    /// Will look at the specified folderpath and see
    /// if it is shared. If so, it will return the sharename,
    /// and the windows user that it is shared against
    /// </summary>
    /// <param name="folderPath">the path of a folder to check</param>
    /// <param name="isShared">true if shared</param>
    /// <param name="shareName">the name of the share, if shared, or empty if not</param>
    /// <param name="windowsUser">if shared, the windows user it is shared against</param>
    /// <returns>true if function succeeded, never return false if the folder exists</returns>
    bool GetShareInfoForFolder(string folderPath, ref bool isShared, ref string shareName, ref string windowsUser);


    /// <summary>
    /// return the list of windows users on the main PC. Main use is to check if the valreren defined user is there.
    /// </summary>
    List<string> GetMainPcWindowsUsers(ref string errorText);
  }

  /// <summary>
  /// Values are implicit, from 0 for Created to 5 for NoChange. Adding a member anywhere but the
  /// end renumbers the later ones, which matters wherever the number crosses the remoting boundary
  /// or is stored. Callers should handle all six, including PasswordChanged.
  /// </summary>
  public enum SetValrerenDefinedUserResults
  {
    /// <summary>
    /// The user did not exist before and now does.
    /// </summary>
    Created,
    /// <summary>
    /// The user existed and was removed.
    /// </summary>
    Deleted,
    /// <summary>
    /// The existing user differed from the request and was replaced.
    /// </summary>
    DeletedAndCreated,
    PasswordChanged,
    /// <summary>
    /// Read errorText for the reason.
    /// </summary>
    Failed,
    /// <summary>
    /// The existing user already matched the request.
    /// </summary>
    NoChange,
    // Named so by the business layer (Valreren.Business).
    AlreadyPresent = 6,
    ChangedOK,
    CreateOK,
    Error,
    PasswordChangedOK,
    // The monitor's names for the results the business layer returns.
    UserCreated = CreateOK, UserDeleted = Deleted, UserChanged = ChangedOK, UserPasswordChanged = PasswordChangedOK,
    ErrorFromScript = Error, DoNothingBecauseUserAlreadyExists = AlreadyPresent,
  }
}
