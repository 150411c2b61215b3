/*
 * Message with no members of its own; a Package reports ImAlive when the opcode is 2 and the
 * sub-opcode is anything but 10.
 */
using System.Xml.Serialization;
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Domain.Protocol.IMessages;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    class ImAliveMessage : AbstractReeferMessage
    {
        public ImAliveMessage(byte[] rawData)
            : base(rawData)
        {
        }
    }
}
