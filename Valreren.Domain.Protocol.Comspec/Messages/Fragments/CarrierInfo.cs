using System;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Diagnostics.Contracts;
using System.Text;
using System.Linq;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    /// <summary>
    /// The layout is inbound (12 bytes) and outbound (12 bytes), then contents (35 bytes) from
    /// version V1_5 on. The getters trim padding.
    /// </summary>
    public class CarrierInfo : AbstractData, ICarrierInfo
    {
        static ASCIIEncoding enc = new ASCIIEncoding();


        public CarrierInfo(byte[] ra)
        {
            this.RawData = ra;
        }

        public string Inbound
        {
            get
            {
                return enc.GetString(RawData.Take(12).ToArray()).Trim();
            }
            set
            {
                // The encoded string must be at least 12 bytes long, because BlockCopy copies
                // exactly 12 and throws on a shorter source.
                var data = enc.GetBytes(value);
                Buffer.BlockCopy(data, 0, RawData, 0, 12);
            }
        }

        public string Outbound
        {
            get
            {
                return enc.GetString(RawData.Skip(12).Take(12).ToArray()).Trim();
            }
            set
            {
                // The same rule applies here: the value must encode to at least 12 bytes.
                var data = enc.GetBytes(value);
                Buffer.BlockCopy(data, 0, RawData, 12, 12);
            }
        }

        public string Contents
        {
            get
            {
                return enc.GetString(RawData.Skip(24).Take(35).ToArray()).Trim();
            }
            set
            {
                // Needs at least 35 bytes of input and a buffer of 59 bytes. On versions below V1_5
                // the buffer is only 24 bytes, so this throws.
                var data = enc.GetBytes(value);
                Buffer.BlockCopy(data, 0, RawData, 24, 35);
            }
        }

        /// <summary>
        /// Gives 24 bytes before V1_5 and 59 bytes from V1_5 on.
        /// </summary>
        public static int GetArrayLength(ProtocolVersion protocolVersion)
        {
            var total = 0;
            // inbound 12 bytes
            total += 12;
            // outbound 12 bytes
            total += 12;
            if (protocolVersion >= ProtocolVersion.V1_5)
                // content 35 bytes
                total += 35;
            return total;
        }
    }
}
