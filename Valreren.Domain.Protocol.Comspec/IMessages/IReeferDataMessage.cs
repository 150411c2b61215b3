using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.IMessages
{
    public interface IReeferDataMessage : IReeferMessage
    {
        ILocation Location { get; }

        IAttributes Attributes { get; }

        ICarrierInfo CarrierInfo { get; }
    }
}
