namespace GALDALOR.Interface.Valreren.Client
{
    /// <summary>
    /// Types of data sent in the out queue
    /// </summary>
    public enum QueueDataType
    {
        /// <summary>
        /// Log data
        /// </summary>
        LogData = 0,

        /// <summary>
        /// Event data
        /// </summary>
        EventData = 1,

        /// <summary>
        /// Valreren log file in the old format
        /// </summary>
        OldFormatValrerenLogFile = 2,
    }
}
