/*
 * Command that adds nothing to AbstractReeferCommand apart from an ArrayLength of 28.
 */
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Xml.Serialization;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    /// <summary>
    /// Makes XmlSerializer recognise AbstractReeferCommand when it handles this type.
    /// </summary>
    [XmlInclude(typeof(AbstractReeferCommand))]
    public class ReeferMonitorRequestCommand : AbstractReeferCommand, IReeferMonitorRequestMessage
    {
        public ReeferMonitorRequestCommand(byte[] message)
            : base(message)
        {
        }

        public const int ArrayLength = 28;
    }
}
