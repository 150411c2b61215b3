namespace BelnoRen.Views
{
    /// <summary>
    /// What settings to use when configuring file logging.
    /// </summary>
    /// <param name="filePath">Full path to the folder where the log should be kept.</param>
    /// <param name="fileName">The name to give the files.</param>
    /// <param name="moveOldFiles">Whether to move existing files (other.log) or resume logging without moving (other_2.log)</param>
    /// <param name="isShared">Whether the folder should be shared on the network or not.</param>
    /// <param name="shareName">The name of the share.</param>
    /// <param name="permittedWindowsUser">The name of the user to assign full privileges to the log.</param>
    /// <param name="errorText">Message to show if the configuration was not successful.</param>
    public delegate bool ConfigureFileSettings(
        string filePath, 
        string fileName, 
        bool moveOldFiles, 
        bool isShared, 
        string shareName, 
        string permittedWindowsUser,
        ref string errorText);
}
