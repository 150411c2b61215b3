namespace Valreren.Framework.Utilities
{
    /// <summary>
    /// Level of a TextLog entry. ProgramError and Unpleasant entries are also copied to the
    /// shared Errors and UnpleasantEvents logs.
    /// </summary>
    public enum LogLevel
    {
        Normal,
        Log,
        Debug,
        Error,
        Unpleasant,
        ProgramError
    }
}
