/*
 * Byte error codes carried in an LS header; the values are sparse, so a byte cast to this type may
 * match no name.
 */
namespace Valreren.Framework.TelraVik
{
    public enum LSHeaderErrorCode : byte
    {
        /// <summary>
        /// NULL is zero, which is the default that any unset field of this type holds.
        /// </summary>
        NULL = 0,
        OK_FM = 32,
        Reject_FM = 33,
        Mismatch_FM = 35,
        ResetOK_FM = 39,
        Failure_FM = 40,
        Failure_FM_MKII = 41,
        NoResponse_FM = 42,
        SlaveReject_FM = 43,
        Invalid_FM = 47,
        Busy_FM = 53,
        SlaveNoData_FM = 55,
        NoResponseNotGivenUp_FM = 56,
        OK_RM = 65,
        NoNode_RM = 66,
        NoResponseFromNode_RM = 97,
        SuccessfulMap_RM = 200,
        PerformQL_FM = 203
    }
}
