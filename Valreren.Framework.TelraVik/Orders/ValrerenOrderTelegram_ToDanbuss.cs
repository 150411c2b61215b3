/*
 * Wraps a payload addressed to a network and node number. It serializes as the two-byte type code,
 * the network, the node, a one-byte payload length and then the payload. The byte constructor
 * reverses this, reading the length from byte 4 rather than from the array length. Example:
 * network 1, node 7 and payload AA BB give the type bytes followed by 01 07 02 AA BB, seven bytes
 * in all.
 */
using System;
using System.Text;
using System.Xml.Serialization;

using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.Orders
{
    /// <summary>
    /// This telegram contains a DanbussTelegram, and is used for communicating with
    /// the SCADA application
    /// </summary>
    public class ValrerenOrderTelegram_ToDanbuss : ValrerenOrderTelegram
    {
        /// <summary>
        /// Three bytes follow the type: network at 2, node at 3 and payload length at 4, so the
        /// payload starts at 5.
        /// </summary>
        private const int FixedPartSize = 2+3;       //2 for type, 3 for network & nodeNo + Payloadsize

        private byte m_NetworkNo;
        private byte m_NodeNo;
        private byte[] m_Payload;

        private int PayloadSize;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.ToDanbuss; }
        }

        public ValrerenOrderTelegram_ToDanbuss(byte network, byte node, byte[] message)
        {
            m_NetworkNo = network;
            m_NodeNo = node;
            m_Payload = message;
            // The length is read straight from message, so the message must not be null.
            PayloadSize = m_Payload.Length;
        }

        public ValrerenOrderTelegram_ToDanbuss(byte[] bytes)
        {
            if (TelegramType != (ValrerenOrderTelegramType) (bytes[0] * 256 + bytes[1]))
                throw new Exception(
                    $"Attempted to construct {TelegramType} OrderType from bytearray beginning with : {bytes[0]} {bytes[1]}");

            m_NetworkNo = bytes[2];
            m_NodeNo = bytes[3];
            // The length comes from the explicit length byte, so trailing bytes beyond it are
            // ignored, and the array must hold at least 5 + that many bytes.
            PayloadSize = bytes[4]; 
            m_Payload = new byte[PayloadSize];
            Array.Copy(bytes, 5, m_Payload, 0, PayloadSize);
            }

        public override byte[] Bytes()
        {
            byte[] message = new byte[FixedPartSize + PayloadSize];
 
            TypeAsBytes.CopyTo(message, 0);

            message[2] = m_NetworkNo;
            message[3] = m_NodeNo;
            // Written as a single byte so the parser can read it back from offset 4.
            message[4] = (byte)PayloadSize;
            Array.Copy(m_Payload, 0, message, 5, PayloadSize);

            return message;
        }

        public override string ToString()
        {
            StringBuilder output = new StringBuilder();   
            output.Append(TelegramType + $": Network: {m_NetworkNo}, Node: {m_NodeNo}, Data: {PayloadSize} bytes: ");
            foreach( byte b in m_Payload)
                output.Append(b.ToString("X2")+" ");
            

            return output.ToString();
        }

        public byte[] Payload
        {
            get { return m_Payload; }
        }

        public byte NetworkNo
        {
            get { return m_NetworkNo; }
        }

        public byte NodeNo
        {
            get { return m_NodeNo; }
        }
    }
}
