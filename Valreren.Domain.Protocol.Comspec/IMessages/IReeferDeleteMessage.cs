namespace Valreren.Domain.Protocol.IMessages
{
    public interface IReeferDeleteMessage : IReeferMessage
    {
    }
}
