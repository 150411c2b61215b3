namespace Valreren.Domain.Protocol.IMessages
{
    /// <summary>
    /// Asks the planning system for all its reefer data; names no container.
    /// </summary>
    public interface IReloadAllReeferDataMessage : IPlanningInterfaceMessage
    {
    }
}
