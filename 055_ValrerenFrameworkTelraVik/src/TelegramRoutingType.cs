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
        UnknownDataRate = 0
    }
}
