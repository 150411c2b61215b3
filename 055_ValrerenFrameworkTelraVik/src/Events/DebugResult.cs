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
        SlaveResult_Undefined
    }
}
