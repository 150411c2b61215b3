using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// These values equal OK_FM (32), Failure_FM (40) and NoResponse_FM (42) in LSHeaderErrorCode.
    /// </summary>
    public enum ReplyType : byte
    {
        None = 0,
        Valid = 32,
        Invalid = 40,
        NoResponse = 42,
        /// <summary>
        /// The slave is not on its network (NoNode_RM).
        /// </summary>
        ContainerOffline = 66,

        // The names the controller handlers read the same replies under.
        Unknown = None,
        Container = Valid,
        Normal = Valid,
        Standard = Valid,
        CorrectTelegram = Valid,
        AcceptedAndProcessed = Valid,
        ReadSlaveData_Type = Valid,
        ReadBitStatus = Valid,
        EchoData = Valid,
        DevicePoll = Valid,
        ControlInformation = Valid,
        InvalidReply = Invalid,
        NoReply = NoResponse
    }
}
