/*
 * Pairs a free-text description with a node given by network and node number. On the wire it is
 * the type bytes, network, node, then the text as one byte per character closed by a zero byte.
 * The byte constructor reads the text back up to that zero, so a value round-trips as long as each
 * character fits in a byte.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_DanbussNodeText : ValrerenEventTelegram
    {
        byte m_network, m_idOnNetwork;
        string m_description;

        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.DanbussNodeText; }
        }

        public ValrerenEventTelegram_DanbussNodeText(byte network, byte idOnNetwork, string description)
        {
            m_network = network;
            m_idOnNetwork = idOnNetwork;
            m_description = description;
        }

        public ValrerenEventTelegram_DanbussNodeText(byte[] bytes)
        {
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_network = bytes[2];
            m_idOnNetwork = bytes[3];

            // read description
            int pos = 4;
            m_description = "";
            // Reading stops at the first 0x00 or at the end of the array, so text without a
            // terminator is still taken to the end. Each byte maps to the char with that code.
            while (pos < bytes.Length && bytes[pos] != 0x00)
            {
                m_description += (char)bytes[pos];
                pos++;
            }
        }

        public override byte[] Bytes()
        {
            // The size is 4 header bytes, plus one per character, plus the terminator, so "Pump"
            // gives 9 bytes. The (byte) cast keeps only the low 8 bits of each char.
            byte[] bytes = new byte[4 + m_description.Length + 1];
            TypeAsBytes.CopyTo(bytes, 0);
            bytes[2] = m_network;
            bytes[3] = m_idOnNetwork;
            for (int i = 0; i < m_description.Length; i++)
                bytes[i + 4] = (byte)m_description[i];
            // This zero is the terminator the byte constructor stops on, so a zero char inside the
            // text would end it early when read back.
            bytes[bytes.Length - 1] = 0x00;
            return bytes;
        }

        public byte Network { get { return m_network; } }
        public byte IDOnNetwork { get { return m_idOnNetwork; } }
        public string Description { get { return m_description; } }

        public override string ToString()
        {
            return TelegramType + ": Network " + m_network + ", ID on network " + m_idOnNetwork + ", desc '" + m_description + "'";
        }
    }
}
