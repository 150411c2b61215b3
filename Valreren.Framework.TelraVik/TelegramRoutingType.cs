namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// UnknownDataRate is 0, so default(TelegramRoutingType) is Unknown even though it is listed
    /// last.
    /// </summary>
    public enum TelegramRoutingType : byte
    {
        LowDataRate = 66,
        HighDataRate = 128,
        UnknownDataRate = 0,
        /// <summary>
        /// A container reached through a Danbuss network node rather than over the power line.
        /// </summary>
        DanbussNetwork = 1,
        ROUTING_HDR = HighDataRate,
        ROUTING_LDR = LowDataRate,
        T22 = LowDataRate,
        None = UnknownDataRate,
        Undefined = UnknownDataRate
    }
}
