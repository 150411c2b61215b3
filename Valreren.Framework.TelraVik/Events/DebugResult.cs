/*
 * Names integer result codes 0 to 7 and gives some of them a second name as aliases.
 */
namespace Valreren.Framework.TelraVik.Events
{
    /// <summary>
    /// Values follow declaration order from 0; insert new results only at the end.
    /// </summary>
    public enum DebugResult
    {
        EnteredDebugMode,
        ExitedDebugMode,
        DeletedSlaveFromMaster,
        SlaveResult_GenValid,
        SlaveResult_GenInvalid,
        SlaveResult_NoResponse,
        SlaveResult_MasterOffline,
        SlaveResult_Undefined,
        /// <summary>
        /// Aliases add no values: DebugModeStatus is 0, so a switch cannot have cases for both it
        /// and EnteredDebugMode.
        /// </summary>
        DebugModeStatus = EnteredDebugMode,
        DebugModeChanged = ExitedDebugMode,
        /// <summary>
        /// Poll responses reuse codes 3 to 7; for example, PollResponse_Offline and
        /// SlaveResult_NoResponse are both 5.
        /// </summary>
        PollResponse_Online = SlaveResult_GenValid,
        PollResponse_GeneralError = SlaveResult_GenInvalid,
        PollResponse_Offline = SlaveResult_NoResponse,
        PollResponse_NotInUse = SlaveResult_MasterOffline,
        PollResponse_Retrying = SlaveResult_Undefined
    }
}
