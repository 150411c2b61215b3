/*
 * Enumerates recovery causes as ints 0, 1 and 2, in declaration order.
 */
namespace Valreren.Framework.TelraVik.DebugEvents
{
    public enum CauseOfRecovery : int
    {
        BornOld,
        TimedOut,
        NoAnswerFromSlave
    }
}
