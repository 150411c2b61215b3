/*
 * Lists the two reasons for cancelling: user action or a timeout.
 */
namespace Valreren.Framework.TelraVik
{
    public enum CancelReason
    {
        CancelledByUser,
        Timeout
    }
}
