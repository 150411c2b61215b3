/*
 * Byte codes for telegram commands; the RCD and Device groups run 48 to 54 and 64 to 70 in the
 * same order, and the aliases follow them.
 */
namespace Valreren.Framework.TelraVik
{
    public enum TelegramCommandType : byte
    {
        None = 0,
        GetEquipmentID = 3,
        Reset = 32,
        /// <summary>
        /// Each Device member sits exactly 16 above its RCD counterpart; for example,
        /// RCD_Interactive1 at 51 plus 16 gives Device_Interactive1 at 67.
        /// </summary>
        RCD_Poll = 48,
        RCD_Xmit1 = 49,
        RCD_Xmit2 = 50,
        RCD_Interactive1 = 51,
        RCD_Interactive2 = 52,
        RCD_Map = 53,
        RCD_InteractivePoll = 54,
        Device_Poll = 64,
        Device_Xmit1 = 65,
        Device_Xmit2 = 66,
        Device_Interactive1 = 67,
        Device_Interactive2 = 68,
        Device_Map = 69,
        Device_InteractivePoll = 70,
        DeleteContainer = 80,
        DownloadStart = 161,
        DownloadCode = 162,
        DownloadSwitch = 163,
        DownloadSeq = 164,
        GetSWVersion = 210,
        SendNet = 224,
        ReceiveNet = 225,

        // The names the controller handlers use: no telegram, the modem and device polls, and an
        // interactive transmit that waits InteractDelay for a reply of up to ReplyLength bytes.
        Dummy = None,
        Poll = RCD_Poll,
        DevicePoll = Device_Poll,
        /// <summary>
        /// AutoStatus and DevicePoll are both 64, so a value read back cannot show which name was
        /// meant.
        /// </summary>
        AutoStatus = Device_Poll,
        /// <summary>
        /// All twelve names from here down equal RCD_Interactive1, which is 51, so a switch may
        /// list only one of them as a case.
        /// </summary>
        Get_Data = RCD_Interactive1,
        Read = RCD_Interactive1,
        Query = RCD_Interactive1,
        Master = RCD_Interactive1,
        Command = RCD_Interactive1,
        StandardCommand = RCD_Interactive1,
        ContainerCommand = RCD_Interactive1,
        ControllerSpecific = RCD_Interactive1,
        KinesisContainerCmd = RCD_Interactive1,
        SendData = RCD_Interactive1,
        Daemon_ReadRequest_Type = RCD_Interactive1,
        UpperLayerIndependent = RCD_Interactive1
    }
}
