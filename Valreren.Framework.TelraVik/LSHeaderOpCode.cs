/*
 * Byte opcodes for an LS header: none, to master, and from master.
 */
namespace Valreren.Framework.TelraVik
{
    public enum LSHeaderOpCode : byte
    {
        None = 0,
        ToMaster = 2,
        FromMaster = 3
    }
}
