/*
 * Byte traffic direction; In aliases FromNode, so both equal zero.
 */
namespace Valreren.Framework.TelraVik.Events
{
    public enum DanbussNodeTrafficDirection : byte
    {
        FromNode,
        ToNode,
        In = FromNode
    }
}
