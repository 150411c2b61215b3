/*
 * Parses a reefer monitor message from the raw bytes kept by the base class. The constructor cuts
 * that data at fixed offsets into an attributes fragment, an optional extended-attributes fragment
 * and two communication timestamps, depending on the protocol version. GetArrayLength gives the
 * body size that matches those offsets for each version, so callers can size or check a message
 * before building one. Changing the layout in one place means changing it in the other.
 */
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    public class ReeferMonitorCommand : AbstractReeferCommand, IReeferMonitorMessage
    {
        /// <summary>
        /// Expected body size per version: 14 + 14 + 185 = 213 for V1_4, plus 27 = 240 for V1_5,
        /// plus 28 = 268 for V1_6 and later.
        /// </summary>
        public static int GetArrayLength(ProtocolVersion protocolVersion)
        {
            int result = 0;

            // The two 14-byte blocks ahead of the attributes are counted here but not parsed by
            // this class; the constructor skips past them with offset 28.
            result += 14;
            result += 14;
            result += 185;

            // Relies on ProtocolVersion ordering, so each later version also gets every earlier
            // addition.
            if(protocolVersion >= ProtocolVersion.V1_5)
            {
                result += 27;
            }

            if (protocolVersion >= ProtocolVersion.V1_6)
            {
                result += 14;
                result += 14;
            }

            return result;
        }

        public IAttributes Attributes{ get; set; }

        public IExtAttributes ExtAttributes{ get; set; }

        public System.DateTime FirstCommunication{ get; set; }

        public System.DateTime LastCommunication{ get; set; }

        /// <summary>
        /// Offsets must match GetArrayLength: attributes at 28, extended attributes at 213,
        /// timestamps at 240 and 254.
        /// </summary>
        public ReeferMonitorCommand(byte[] message, ProtocolVersion protocolVersion)
            : base(message)
        {
            // Skip and Take do not throw on a short array, so a truncated message gives the
            // fragment a shorter slice instead of failing here.
            Attributes = new Comspec.Messages.Fragments.Attributes(RawData.Skip(28).Take(185).ToArray());
            // Before V1_5 ExtAttributes stays null, and before V1_6 both communication times stay
            // DateTime's default.
            if (protocolVersion >= ProtocolVersion.V1_5)
            {
                ExtAttributes = new Comspec.Messages.Fragments.ExtAttributes(RawData.Skip(213).Take(27).ToArray());
            }

            if (protocolVersion >= ProtocolVersion.V1_6)
            {
                int start = 240;
                byte[] timebytes = RawData.Skip(start).Take(14).ToArray();
                FirstCommunication = Comspec.Messages.Fragments.TimeStamp.ToDateTime(timebytes);

                // Advancing by one timestamp width keeps the two reads next to each other.
                start += 14;
                timebytes = RawData.Skip(start).Take(14).ToArray();
                LastCommunication = Comspec.Messages.Fragments.TimeStamp.ToDateTime(timebytes);
            }
        }
    }
}
