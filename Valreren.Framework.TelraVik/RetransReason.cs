/*
 * Retransmission reasons; Timeout, with value zero, is the only one.
 */
namespace Valreren.Framework.TelraVik
{
    public enum RetransReason
    {
        Timeout
    }
}
