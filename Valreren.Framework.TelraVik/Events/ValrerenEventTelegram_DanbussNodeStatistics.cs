/*
 * Holds transfer counters for one node: total transmissions, retransmissions, rejects, data
 * errors, dead-node, late-answer and no-answer counts. It also holds the node's network and node
 * number and two flags. The value constructor zeroes the counters, and SetValues or FillTestValues
 * then fill them. Bytes writes a fixed 34-byte telegram, which the byte constructor parses back
 * field for field.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Valreren.Framework.TelraVik.Events
{
    public class ValrerenEventTelegram_DanbussNodeStatistics : ValrerenEventTelegram
    {
        byte m_network, m_idOnNetwork;
        bool m_IsComPort;
        bool m_IsMaster;
        /// <summary>
        /// The seven counters are written in declaration order as 4-byte ints at offsets 6, 10, 14,
        /// 18, 22, 26 and 30.
        /// </summary>
        int m_TotalTransmissions;
        int m_TotalRetrans;
        int m_NoOfRejects;
        int m_NoOfDataErrors;
        int m_NoOfDeadNode;
        int m_NoOfLateAnswer;
        int m_NoOfNoAnswer;

        #region Properties

        public byte NetworkNo
        {
            get { return m_network; }
        }

        public byte NodeNo
        {
            get { return m_idOnNetwork; }
        }

        public bool IsComPort
        {
            get { return m_IsComPort; }
        }

        public bool IsMaster
        {
            get { return m_IsMaster; }
        }

        public int TotalTransmissions
        {
            get { return m_TotalTransmissions; }
        }

        public int TotalRetrans
        {
            get { return m_TotalRetrans; }
        }

        public int NoOfRejects
        {
            get { return m_NoOfRejects; }
        }

        public int NoOfDataErrors
        {
            get { return m_NoOfDataErrors; }
        }

        public int NoOfDeadNode
        {
            get { return m_NoOfDeadNode; }
        }

        public int NoOfLateAnswer
        {
            get { return m_NoOfLateAnswer; }
        }

        public int NoOfNoAnswer
        {
            get { return m_NoOfNoAnswer; }
        }

        #endregion Properties

        #region Overrides
        
        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.DanbussNodeStatistics; }
        }

        #endregion Overrides

        #region Constructors

        /// <summary>
        /// Only identity and flags come from the arguments. All counters start at zero until
        /// SetValues or FillTestValues sets them.
        /// </summary>
        public ValrerenEventTelegram_DanbussNodeStatistics(byte network, byte idOnNetwork, bool isComport, bool isMaster)
        {
            m_network = network;
            m_idOnNetwork = idOnNetwork;
            m_IsComPort = isComport;
            m_IsMaster = isMaster;
            m_TotalTransmissions = 0;
            m_TotalRetrans = 0;
            m_NoOfRejects = 0;
            m_NoOfDataErrors = 0;
            m_NoOfDeadNode = 0;
            m_NoOfLateAnswer = 0;
            m_NoOfNoAnswer = 0;
        }

        /// <summary>
        /// The array needs at least 34 bytes, or BitConverter throws on the last counter. The type
        /// header is big-endian, but BitConverter uses the machine's own byte order. Sender and
        /// receiver must therefore share that order for the counters to match.
        /// </summary>
        public ValrerenEventTelegram_DanbussNodeStatistics(byte[] bytes)
        {
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_network = bytes[2];
            m_idOnNetwork = bytes[3];
            // Any non-zero byte reads as true, while Bytes only ever writes 0x01 for true.
            m_IsComPort = bytes[4] != 0x00;
            m_IsMaster = bytes[5] != 0x00;
            m_TotalTransmissions = BitConverter.ToInt32(bytes, 6);
            m_TotalRetrans = BitConverter.ToInt32(bytes, 10);
            m_NoOfRejects = BitConverter.ToInt32(bytes, 14);
            m_NoOfDataErrors = BitConverter.ToInt32(bytes, 18);
            m_NoOfDeadNode = BitConverter.ToInt32(bytes, 22);
            m_NoOfLateAnswer = BitConverter.ToInt32(bytes, 26);
            m_NoOfNoAnswer = BitConverter.ToInt32(bytes, 30);
        }

        #endregion Constructors

        /// <summary>
        /// Sets fixed, distinct counter values (115, 15, 1, 2, 3, 4, 5), so each field can be told
        /// apart after a round trip. Network, node and flags are left unchanged.
        /// </summary>
        public void FillTestValues()
        {
            m_TotalTransmissions = 115;
            m_TotalRetrans = 15;
            m_NoOfRejects = 1;
            m_NoOfDataErrors = 2;
            m_NoOfDeadNode = 3;
            m_NoOfLateAnswer = 4;
            m_NoOfNoAnswer = 5;
        }

        /// <summary>
        /// Overwrites all seven counters at once with no range check. Negative values pass through
        /// and serialize as their two's-complement bytes.
        /// </summary>
        public void SetValues(int totalTransmissions, int totalRetrans, int noOfRejects, int noOfDataErrors, int noOfDeadNode, int noOfLateAnswer, int noOfNoAnswer)
        {
            m_TotalTransmissions = totalTransmissions;
            m_TotalRetrans = totalRetrans;
            m_NoOfRejects = noOfRejects;
            m_NoOfDataErrors = noOfDataErrors;
            m_NoOfDeadNode = noOfDeadNode;
            m_NoOfLateAnswer = noOfLateAnswer;
            m_NoOfNoAnswer = noOfNoAnswer;
        }

        public override byte[] Bytes()
        {
            // 34 bytes = 2 type + network + node + 2 flag bytes + 7 counters × 4 bytes (6 + 28).
            byte[] bytes = new byte[34];
            TypeAsBytes.CopyTo(bytes, 0);
            bytes[2] = m_network;
            bytes[3] = m_idOnNetwork;
            if (m_IsComPort)
                bytes[4] = 0x01;
            else
                bytes[4] = 0x00;
            if (m_IsMaster)
                bytes[5] = 0x01;
            else
                bytes[5] = 0x00;
            // Each GetBytes yields 4 bytes in machine order. The last counter, at offset 30, fills
            // bytes 30 to 33, which ends the array exactly.
            BitConverter.GetBytes(m_TotalTransmissions).CopyTo(bytes, 6);
            BitConverter.GetBytes(m_TotalRetrans).CopyTo(bytes, 10);
            BitConverter.GetBytes(m_NoOfRejects).CopyTo(bytes, 14);
            BitConverter.GetBytes(m_NoOfDataErrors).CopyTo(bytes, 18);
            BitConverter.GetBytes(m_NoOfDeadNode).CopyTo(bytes, 22);
            BitConverter.GetBytes(m_NoOfLateAnswer).CopyTo(bytes, 26);
            BitConverter.GetBytes(m_NoOfNoAnswer).CopyTo(bytes, 30);

            return bytes;
        }

        public override string ToString()
        {
            // Only network and node appear in the text. The flags and counters are left out.
            return TelegramType + ": Network " + m_network + ", ID on network " + m_idOnNetwork;
        }
    }
}
