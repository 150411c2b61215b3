/*
 * Wraps a raw message received from a node: its network number, its node number and an opaque
 * payload. On the wire it is the two type bytes, network, node, a one-byte payload length, and
 * then the payload. Both constructors keep PayloadSize equal to the payload length, and Bytes and
 * ToString rely on it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_FromDanbuss : ValrerenEventTelegram
    {
        #region Constants

        /// <summary>
        /// 5 = 2 type bytes + network + node + the payload length byte. The payload starts at this
        /// offset.
        /// </summary>
        private const int FixedPartSize = 5;

        #endregion Constants

        #region Private vars

        byte m_NetworkNo;
        byte m_NodeNo;

        byte[] m_Payload;
        /// <summary>
        /// Always equals m_Payload.Length, since both constructors set it from the array they
        /// store.
        /// </summary>
        int PayloadSize;

        #endregion Private vars

        #region Properties

        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.FromDanbuss; }
        }

        #endregion Properties

        #region Constructors

        public ValrerenEventTelegram_FromDanbuss(byte networkNo, byte nodeNo, byte[] message)
        {
            m_NetworkNo = networkNo;
            m_NodeNo = nodeNo;
            // The caller's array is kept by reference and exposed again through Payload. Changes
            // made to it later show up in Bytes and ToString.
            m_Payload = message;
            // A null message throws NullReferenceException here.
            PayloadSize = m_Payload.Length;
        }

        public ValrerenEventTelegram_FromDanbuss(byte[] bytes)
        {
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " EventType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_NetworkNo = bytes[2];
            m_NodeNo = bytes[3];

            // The length comes from one byte, so it is 0 to 255. The array must hold at least 5 +
            // length bytes, or Array.Copy throws.
            PayloadSize = bytes[4];
            m_Payload = new byte[PayloadSize];

            Array.Copy(bytes, FixedPartSize, m_Payload, 0, PayloadSize);
        }

        #endregion Constructors

        #region Overrides

        public override byte[] Bytes()
        {
            byte[] result = new byte[FixedPartSize + PayloadSize];
            TypeAsBytes.CopyTo(result, 0);
            result[2] = m_NetworkNo;
            result[3] = m_NodeNo;
            // The cast keeps PayloadSize modulo 256, so the format only round-trips payloads up to
            // 255 bytes. A 300-byte payload would be written with length 44.
            result[4] = (byte)PayloadSize;
            Array.Copy(m_Payload, 0, result, FixedPartSize, PayloadSize);
            return result;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // The payload is listed as two-digit hex, each value followed by a space, so {0x0A,
            // 0xFF} appends "0A FF ".
            builder.Append(TelegramType + ": Network: " + m_NetworkNo + ", Node: " + m_NodeNo + ", Data: " + PayloadSize + " bytes: ");
            foreach (byte b in m_Payload)
                builder.Append(b.ToString("X2") + " ");
            return builder.ToString();
        }

        #endregion Overrides

        #region Properties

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

        #endregion Properties
    }
}
