/*
 * Holds an active-master event made of a network number, a node id, a master group and a routing
 * mode, in a fixed six-byte telegram. The first constructor takes the values. The second parses a
 * byte array laid out as Bytes writes it. ToString renders the fields for display.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_ActiveMaster : ValrerenEventTelegram
    {
        byte m_Network, m_IdOnNetwork, m_MasterGroup;
        TelegramRoutingType m_Routing;

        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.ActiveMaster; }
        }

        public ValrerenEventTelegram_ActiveMaster(byte network, byte idOnNetwork, byte masterGroup, TelegramRoutingType routing)
        {
            m_Network = network;
            m_IdOnNetwork = idOnNetwork;
            m_MasterGroup = masterGroup;
            m_Routing = routing;
        }

        public ValrerenEventTelegram_ActiveMaster(byte[] bytes)
        {
            // Bytes 0 and 1 are read as a big-endian 16-bit type code, so 0x01 0x02 gives 258. A
            // mismatch throws. An array shorter than six bytes throws IndexOutOfRangeException on
            // the field reads.
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_Network = bytes[2];
            m_IdOnNetwork = bytes[3];
            m_MasterGroup = bytes[4];
            // The routing byte is cast as it stands, with no check that it names a member.
            m_Routing = (TelegramRoutingType)bytes[5];
        }

        public override byte[] Bytes()
        {
            byte[] bytes = new byte[6];
            // TypeAsBytes fills offsets 0 and 1. Network, node, group and routing follow at
            // offsets 2 to 5, the same order the byte constructor reads.
            TypeAsBytes.CopyTo(bytes, 0);
            bytes[2] = m_Network;
            bytes[3] = m_IdOnNetwork;
            bytes[4] = m_MasterGroup;
            bytes[5] = (byte)m_Routing;
            return bytes;
        }

        public override string ToString()
        {
            string routing;
            // Any routing value other than HighDataRate or LowDataRate, including an undefined
            // one, falls through to the last label.
            if (m_Routing == TelegramRoutingType.HighDataRate)
                routing = "HDR";
            else if (m_Routing == TelegramRoutingType.LowDataRate)
                routing = "LDR";
            else
                routing = "Shut up";

            return TelegramType + ": Net " + m_Network + ", Node " + m_IdOnNetwork + ", Group " + m_MasterGroup + ", Routing " + routing;
        }
    }
}
