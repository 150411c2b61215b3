/*
 * Records traffic for one node: its network number, its node number and a traffic direction. It
 * serializes to five bytes: the two type bytes, network, node and direction. The byte constructor
 * accepts only a direction byte that matches a defined member.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_DanbussNodeTraffic : ValrerenEventTelegram
    {
        byte m_network, m_idOnNetwork;

        DanbussNodeTrafficDirection m_dir;

        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.DanbussNodeTraffic; }
        }

        public ValrerenEventTelegram_DanbussNodeTraffic(byte network, byte idOnNetwork, DanbussNodeTrafficDirection dir)
        {
            m_network = network;
            m_idOnNetwork = idOnNetwork;
            m_dir = dir;
        }

        public ValrerenEventTelegram_DanbussNodeTraffic(byte[] bytes)
        {
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_network = bytes[2];
            m_idOnNetwork = bytes[3];

            // The raw byte is checked against the defined members before the cast. An unknown
            // direction therefore throws ArgumentException instead of producing an undefined
            // value.
            if (Enum.IsDefined(typeof(DanbussNodeTrafficDirection), bytes[4]))
                m_dir = (DanbussNodeTrafficDirection)bytes[4];
            else
                throw new ArgumentException("ValrerenEventTelegram_DanbussNodeTraffic: got unknown direction " + bytes[4]);
        }

        public override byte[] Bytes()
        {
            // A list builds the same five-byte layout the byte constructor reads: type at 0 and 1,
            // network at 2, node at 3, direction at 4.
            List<byte> list = new List<byte>();
            list.AddRange(TypeAsBytes);
            list.Add(m_network);
            list.Add(m_idOnNetwork);
            list.Add((byte)m_dir);
            return list.ToArray();
        }

        public byte Network { get { return m_network; } }
        public byte IDOnNetwork { get { return m_idOnNetwork; } }
        public DanbussNodeTrafficDirection Direction { get { return m_dir; } }

        public override string ToString()
        {
            // The direction is not part of the text, only network and node.
            return TelegramType + ": Network " + m_network + ", ID on network " + m_idOnNetwork;
        }
    }
}
