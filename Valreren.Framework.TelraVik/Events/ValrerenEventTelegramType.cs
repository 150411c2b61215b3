/*
 * Short codes for event telegram types, numbered upward from 0x64, plus alias names that reuse
 * those codes.
 */
namespace Valreren.Framework.TelraVik.Events
{
    public enum ValrerenEventTelegramType : short
    {
        None = 0x00,
        /// <summary>
        /// Ready is 0x64, or decimal 100, and each following code adds one up to 0x79, which is why
        /// the trailing decimal comments run from 107 to 121.
        /// </summary>
        Ready = 0x0064, 
        NetworkIsOnline = 0x0065,
        NetworkIsOffline = 0x0066,
        SlaveOnline = 0x0067,
        SlaveOffline = 0x0068,
        QuerySequenceCount = 0x0069,
        QuerySlaveTelegram = 0x006A,
        FromSlave = 0x006B,         // 107
        FromDanbuss = 0x006C,       // 108
        DanbussNodeTraffic = 0x006D, // 109
        DanbussNodeText = 0x006e,   // 110
        DanbussNodeContID = 0x006f, // 111
        ActiveMaster = 0x0070,      // 112
        RoundCompleted = 0x0071,    // 113
        CommissionFormOpen = 0x0072,    // 114
        CommissionFormClosed = 0x0073,      // 115
        DanbussNodeState = 0x0074,      // 116
        DanbussNodeStatistics = 0x0075, // 117
        CommunicationQuality = 0x0076,  // 118
        PollRequestCompleted = 0x0077,   // 119
        WindowsTimeChanged = 0x0078,      // 120
        DebugResponse = 0x0079, // 121

        // The names the business layer reads the same codes under.
        IncomingMessageFromPLS = Ready,
        /// <summary>
        /// Each alias equals its target, so comparing or parsing either name gives the same value,
        /// and a switch cannot list both as separate cases.
        /// </summary>
        TelegramFromSlave = FromSlave,
        Trafic = DanbussNodeTraffic,
        EnteredNodeText = DanbussNodeText,
        EnteredNodeContID = DanbussNodeContID,
        MasterUpdated = ActiveMaster,
        MasterRoundCompleted = RoundCompleted,
        EnteredNodeType = DanbussNodeState,
        TimeChanged = WindowsTimeChanged
    }
}
