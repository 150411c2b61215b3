using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.IMessages
{
    public interface IReeferChangeKeyMessage : IReeferMessage
    {
        IIdent NewIdent { get; }
    }
}
