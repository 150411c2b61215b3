/*
 * Command that adds nothing to AbstractReeferCommand: the constructor passes the bytes on, and
 * ArrayLength declares 28.
 */
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;


namespace Valreren.Domain.Protocol.Comspec.Messages
{
    public class ReeferDeleteCommand:AbstractReeferCommand,IReeferDeleteMessage
    {
        public ReeferDeleteCommand(byte[] message):base(message)
        {
           
        }

        public const int ArrayLength = 28;
    }
}
