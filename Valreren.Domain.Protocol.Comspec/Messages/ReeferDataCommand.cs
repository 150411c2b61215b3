/*
 * Splits a reefer data message into location, attributes and carrier info fragments by cutting
 * fixed byte ranges out of the raw data, with the carrier info size set by the protocol version.
 */
using System.Linq;
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    public class ReeferDataCommand : AbstractReeferCommand, IReeferDataMessage
    {
        /// <summary>
        /// Totals 240 fixed bytes plus the carrier info length; the constructor's offsets follow
        /// this same layout.
        /// </summary>
        public new static int GetArrayLength(ProtocolVersion protocolVersion)
        {
            var length = 0;
            // Two 14-byte blocks come before the location, so it starts at offset 28.
            length += 14;
            length += 14;
            length += 27; // location
            length += 185; // attributes
            length += Fragments.CarrierInfo.GetArrayLength(protocolVersion);
            return length;
        }

        public ReeferDataCommand(byte[] message, ProtocolVersion protocolVersion) : base(message)
        {
            Location = new Location(RawData.Skip(28).Take(27).ToArray());
            Attributes = new Attributes(RawData.Skip(55).Take(185).ToArray());
            // Carrier info starts at 240 (28 + 27 + 185); Skip and Take yield fewer bytes instead
            // of failing if the array is short.
            CarrierInfo = new CarrierInfo(RawData.Skip(240).Take(Fragments.CarrierInfo.GetArrayLength(protocolVersion)).ToArray());
        }

        public ILocation Location { get; set;  }
        public IAttributes Attributes { get; set; }
        public ICarrierInfo CarrierInfo { get; set; } 
    }
}
