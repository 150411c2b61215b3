/*
 * Event telegram describing a bus node: network, node id, online flag, hardware type, master group
 * and a software description string. Bytes writes these after the two type bytes as one byte each,
 * followed by one byte per character of the description. The byte-array constructor reads them
 * back in the same order and takes all remaining bytes as the text.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events {
    [Serializable]
    public class ValrerenEventTelegram_DanbussNodeState : ValrerenEventTelegram {
        private byte m_network;
        private byte m_idOnNetwork;
        private bool m_online;
        private DanBussHardwareType m_hardwareType;
        private String m_softwareDescription;
        private byte m_masterGroup;

        public override ValrerenEventTelegramType TelegramType { get { return ValrerenEventTelegramType.DanbussNodeState; } }

        public ValrerenEventTelegram_DanbussNodeState(byte network, byte idOnNetwork, bool online, DanBussHardwareType type, byte masterGroup, string swDesc) {
            m_network = network;
            m_idOnNetwork = idOnNetwork;
            m_online = online;
            m_softwareDescription = swDesc;
            m_masterGroup = masterGroup;
            m_hardwareType = type;
        }

        public ValrerenEventTelegram_DanbussNodeState(byte[] bytes) {
            if ((bytes[0] * 256 + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);
            if (bytes.Length < 6)
                throw new ArgumentException("Got to few bytes to construct telegram: " + TelegramType + ", " + bytes.Length);
            // Offsets are 2 network, 3 id, 4 online (any nonzero byte is true), 5 hardware type, 6
            // master group, and 7 onward the description.
            int i = 2;
            m_network = bytes[i++];
            m_idOnNetwork = bytes[i++];
            m_online = (bytes[i++] > 0);
            // A hardware byte that matches no defined DanBussHardwareType value is rejected
            // instead of being cast.
            if(Enum.IsDefined(typeof(DanBussHardwareType),bytes[i]))
                m_hardwareType = (DanBussHardwareType)bytes[i++];
            else
                throw new ArgumentException("ValrerenEventTelegram_DanbussNodeState: got unknown hardwaretype " +bytes[i]);
            m_masterGroup = bytes[i++];
            // Each remaining byte becomes one char from 0 to 255, and an empty tail gives an empty
            // string. For example, bytes 65 and 66 give "AB".
            m_softwareDescription = "";
            while (i < bytes.Length)
                m_softwareDescription += ((char)bytes[i++]);
        }

        public override byte[] Bytes() {
            List<byte> result = new List<byte>();
            result.AddRange(TypeAsBytes);
            result.Add(m_network);
            result.Add(m_idOnNetwork);
            result.Add(m_online ? (byte)1 : (byte)0);
            result.Add((byte)m_hardwareType);
            result.Add(m_masterGroup);
            // Each char is cast to a single byte that keeps only its low eight bits, so characters
            // above 255 do not survive a round trip.
            foreach (char c in m_softwareDescription)
                result.Add((byte)c);
            return result.ToArray();
        }

        public byte Network { get { return m_network; } }

        public byte IDOnNetwork { get { return m_idOnNetwork; } }

        public bool Online { get { return m_online; } }

        public DanBussHardwareType HardwareType { get { return m_hardwareType; } set { m_hardwareType = value; } }

        public string SoftwareDescription { get { return m_softwareDescription; } set { m_softwareDescription = value; } }

        public byte MasterGroup { get { return m_masterGroup; } set { m_masterGroup = value; } }

        public override string ToString() {
            return TelegramType + ": Net " + m_network + ", Node " + m_idOnNetwork + ", hardware " + m_hardwareType + ", CodeString '" + m_softwareDescription + "', Group " + m_masterGroup;
        }
    }
}
