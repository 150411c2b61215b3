using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.IMessages
{
    /// <summary>
    /// A planning system message about one container.
    /// </summary>
    public interface IReeferMessage : IPlanningInterfaceMessage
    {
        IIdent Ident { get; set; }
    }
}
