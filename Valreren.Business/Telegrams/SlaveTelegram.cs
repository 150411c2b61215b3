namespace Valreren.Business.Telegrams
{
    /// <summary>
    /// Values common to the telegrams of the slaves (containers).
    /// </summary>
    public static class SlaveTelegram
    {
        /// <summary>
        /// The text a value has when the slave could not supply it.
        /// </summary>
        public const string NotAvailableString = "N/A";
    }
}
