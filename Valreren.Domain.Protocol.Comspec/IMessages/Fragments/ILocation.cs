namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    public interface ILocation
    {
        string Terminal { get; }

        string LocationType { get; }

        string YardLocation { get; }
    }
}
