/*
 * Command whose bytes past offset 28 hold a second identity, read into NewIdent; with a 42-byte
 * array, as ArrayLength declares, that is 14 bytes.
 */
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Linq;
using System.Xml.Serialization;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    public class ReeferKeyChangeCommand:AbstractReeferCommand, IReeferChangeKeyMessage
    {
        public ReeferKeyChangeCommand(byte[] message):base(message)
        {
            // RawData is set by the base constructor before this runs; on a shorter array Skip
            // yields an empty array instead of throwing.
            NewIdent = new Ident(RawData.Skip(28).ToArray());
        }

        public IIdent NewIdent{ get; set; }

        public const int ArrayLength = 42;
        
    }
}
