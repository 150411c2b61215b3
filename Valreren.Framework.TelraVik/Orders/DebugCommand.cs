/*
 * Debug command bytes 0 to 4, each also reachable under a shorter alias.
 */
namespace Valreren.Framework.TelraVik.Orders
{
    public enum DebugCommand : byte
    {
        EnterDebugMode,
        ExitDebugMode,
        PollSlave,
        DeleteSlaveFromMaster,
        KillAndRestartPLS,
        /// <summary>
        /// The aliases reuse values 0 to 4, so ToString may return either name for a value.
        /// </summary>
        EnterDebug = EnterDebugMode,
        ExitDebug = ExitDebugMode,
        PollSlaveNode = PollSlave,
        DeleteSlaveNodeFromMaster = DeleteSlaveFromMaster,
        KillAndRestart = KillAndRestartPLS
    }
}
