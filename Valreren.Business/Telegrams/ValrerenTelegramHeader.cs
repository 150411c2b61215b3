namespace Valreren.Business.Telegrams
{
    /// <summary>
    /// The header byte a telegram carries ahead of its RCD message type, naming where the RCD
    /// sends it on. It is taken after the last RCD message type (ANS_ERROR, 174), so that a
    /// telegram's first byte never reads as an RCD message type.
    /// </summary>
    public enum ValrerenTelegramHeader : byte
    {
        /// <summary>
        /// Passed on by the RCD to the reefer's controller, in the controller's own framing (the
        /// Gree telegrams).
        /// </summary>
        RCD_DST_OR = 175
    }
}
