/*
 * Defines a byte network transport kind and short order telegram codes from 0 to 19.
 */
namespace Valreren.Framework.TelraVik.Orders
{
    public enum NetworkTransmissionType : byte
    {
        RS2Lan = 0,
        WDM_Danbuss = 1,
        /// <summary>
        /// TCP_IP and DANBUSS alias 0 and 1, so they compare equal to RS2Lan and WDM_Danbuss.
        /// </summary>
        TCP_IP = RS2Lan,
        DANBUSS = WDM_Danbuss
    }

    public enum ValrerenOrderTelegramType : short
    {
        Reset = 0,
        Restart = 1,
        AddNetwork = 2,
        AddMaster = 3,
        SlaveUpdate = 4,
        Start = 5,
        SequenceCount = 6,
        SlaveTelegram = 7,
        SequenceResult = 8,
        SlaveDelete = 9,     // 0x09
        /// <summary>
        /// The codes run without gaps from 0 to 19.
        /// </summary>
        PollRequest = 10, // 0x0A
        ToDanbuss = 11,
        ToggleDebugWindow = 12,
        Exit = 13, 
        Settings = 14, 
        ShowCommissioningWindow = 15, 
        AddFMU = 16, 
        ValrerenTimeChanged = 17,
        ResetMessageCounters = 18, 
        DebugRequest= 19
    }
}
