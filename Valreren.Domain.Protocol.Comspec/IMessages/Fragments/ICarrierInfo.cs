namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    public interface ICarrierInfo
    {
        string Inbound { get; }

        string Outbound { get; }

        string Contents { get; }
    }
}
