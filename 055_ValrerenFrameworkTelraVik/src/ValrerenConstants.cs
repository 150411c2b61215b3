using System.Xml.Serialization;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// OK is 0, so a default-initialised status reads as OK.
    /// </summary>
    public enum SequenceStatus : byte
    {
        OK = 0,
        Abort = 1
    }

    public enum SequenceType : byte
    {
        Standard = 0,
        Login = 1,
        LogRetrieve = 2,
        Command = 3
    }
}
