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
        NoResponse = 42
    }
}
