/*
 * Unlike the other commands, derives from AbstractReeferMessage rather than AbstractReeferCommand
 * and declares an ArrayLength of 14.
 */
using System.Xml.Serialization;
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Domain.Protocol.IMessages;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    public class ReloadAllReeferDataCommand:AbstractReeferMessage ,IReloadAllReeferDataMessage
    {
        public ReloadAllReeferDataCommand(byte[] message)
            : base(message)
        {
        }

        public const int ArrayLength = 14;
    }
}
