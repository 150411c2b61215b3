namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    public interface ISizeType
    {
        string Length { get; }

        string Height { get; }

        string ContainerType { get; }
    }
}
