/*
 * Pairs a container ID string with a node given by network and node number. On the wire it is the
 * type bytes, the network byte, the node byte, then the ID as one byte per character closed by a
 * zero byte. The byte constructor reads the ID back up to that zero, so a value round-trips as
 * long as each character fits in a byte.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_DanbussNodeContID : ValrerenEventTelegram
    {
        byte m_network, m_idOnNetwork;
        string m_contID;

        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.DanbussNodeContID; }
        }

        public ValrerenEventTelegram_DanbussNodeContID(byte network, byte idOnNetwork, string contID)
        {
            m_network = network;
            m_idOnNetwork = idOnNetwork;
            m_contID = contID;
        }

        public ValrerenEventTelegram_DanbussNodeContID(byte[] bytes)
        {
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_network = bytes[2];
            m_idOnNetwork = bytes[3];

            // read container ID
            int pos = 4;
            m_contID = "";
            // Reading stops at the first 0x00 or at the end of the array, so a missing terminator
            // still yields the remaining bytes. Each byte becomes the char with the same code, 0
            // to 255.
            while (pos < bytes.Length && bytes[pos] != 0x00)
            {
                m_contID += (char)bytes[pos];
                pos++;
            }
        }

        public override byte[] Bytes()
        {
            // The size is 4 header bytes, plus one per character, plus the terminator, so "AB12"
            // gives 9 bytes. The (byte) cast below keeps only the low 8 bits of each char.
            byte[] bytes = new byte[4 + m_contID.Length + 1];
            TypeAsBytes.CopyTo(bytes, 0);
            bytes[2] = m_network;
            bytes[3] = m_idOnNetwork;
            for (int i = 0; i < m_contID.Length; i++)
                bytes[i + 4] = (byte)m_contID[i];
            // This zero is the terminator the byte constructor stops on. A zero char inside the ID
            // would also cut it short when read back.
            bytes[bytes.Length - 1] = 0x00;
            return bytes;
        }

        public byte Network { get { return m_network; } }
        public byte IDOnNetwork { get { return m_idOnNetwork; } }
        public string ContainerID { get { return m_contID; } }

        public override string ToString()
        {
            return TelegramType + ": Network " + m_network + ", ID on network ContID=" + m_contID;
        }
    }
}
