/*
 * An EventQueue typed to IReeferMessage, adding no members.
 */
using Valreren.Domain.Protocol.IMessages;

namespace Valreren.Domain.Protocol.Comspec.Queues
{
    public class IncomingQueue : EventQueue<IReeferMessage>
    {
   
    }
}
