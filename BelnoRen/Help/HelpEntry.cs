namespace BelnoRen.Help
{
    /// <summary>
    /// A topic's map id in the help file; the ids are given as numbers in app.config.
    /// </summary>
    public enum HelpEntry
    {
        None = 0
    }
}
