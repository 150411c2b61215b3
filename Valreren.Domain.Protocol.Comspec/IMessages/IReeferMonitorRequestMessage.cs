namespace Valreren.Domain.Protocol.IMessages
{
    public interface IReeferMonitorRequestMessage : IReeferMessage
    {
    }
}
