/*
 * Five int-backed poll states, numbered 0 through 4 in declaration order.
 */
namespace Valreren.Framework.TelraVik.DebugEvents
{
    public enum SlavePollState : int
    {
        OK,
        MaybeOK,
        Recovering,
        Out,
        Suspended
    }
}
