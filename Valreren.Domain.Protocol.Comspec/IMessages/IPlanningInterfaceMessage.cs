using System;

namespace Valreren.Domain.Protocol.IMessages
{
    /// <summary>
    /// A message exchanged with the planning system. ClientId names the connection it came from or
    /// goes to; Guid.Empty sends to every connection.
    /// </summary>
    public interface IPlanningInterfaceMessage
    {
        Guid ClientId { get; set; }

        DateTime TimeOfActivity { get; set; }
    }
}
