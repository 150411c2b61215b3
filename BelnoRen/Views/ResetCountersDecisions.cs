namespace BelnoRen.Views
{
    /// <summary>
    /// What should be reset?
    /// </summary>
    public enum ResetCountersDecisions
    {
        /// <summary>
        /// All counters for this node
        /// </summary>
        AllForAll,

        /// <summary>
        /// All counters for this node and these simulation qualifications
        /// </summary>
        AllForSelected,

        /// <summary>
        /// No counters
        /// </summary>
        DoNothing
    }
}
