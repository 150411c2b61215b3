namespace Valreren.Utilities
{
    /// <summary>
    /// Provides the methods to pre-confirm a series of container commands
    /// </summary>
    /// <remarks>
    /// Specifically used for Suitcase/Access cable scenarios to set time in PIC or logData.
    /// </remarks>
    public interface IConfirmCommand
    {
        /// <summary>
        /// Returns whether the named command may go ahead on the described target.
        /// </summary>
        bool ConfirmCommand(string targetDescription, string commandDescription);
    }
}
