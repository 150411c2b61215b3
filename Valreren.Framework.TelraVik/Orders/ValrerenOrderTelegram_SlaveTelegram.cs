/*
 * Represents a slave telegram order as a fixed 19-byte header followed by a variable-length
 * payload, and converts it to and from that byte layout. One constructor validates and stores
 * typed values. The other parses a received array, checking the two-byte type code first. Bytes()
 * writes the same layout back: the type at 0–1, the 11-character container ID at 2–12, the send
 * flag at 13, the sequence and command types at 14 and 15, the interaction delay at 16, the
 * big-endian reply length at 17–18, and then the payload. PayloadSize is fixed at construction and
 * sizes the serialized array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.Orders
{
    /// <summary>
    /// 
    /// This class basically mimics a TelegramQueueElement, however rather than
    /// sending the SlaveTelegram directly to DBN-/DBL_DRIVER we'll sent it to VALREREN_DEVICECOMM
    /// - which will bundle up the information derived from the processor in the block, and sent
    /// it out on a network.
    /// 
    /// </summary>
    public class ValrerenOrderTelegram_SlaveTelegram : ValrerenOrderTelegram
    {
        /// <summary>
        /// Offset where the payload begins, and so the shortest array the byte constructor can
        /// parse; anything shorter would give a negative payload size.
        /// </summary>
        private const int FixedPartSize = 2+11+6;                //2 for type, 11 for container ID, 6 for payload related info

        private String m_ContID;
        private bool m_sendTelegram;
        private SequenceType m_SequenceType;
        private TelegramCommandType m_XmitType;

        private byte m_InteractDelay;
        private int m_ReplyLength;
        private byte[] m_Payload;

        /// <summary>
        /// Payload length cached at construction: the message length, or 0 when the message is
        /// null, so Bytes() can size its array without a null check.
        /// </summary>
        private int PayloadSize;


        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.SlaveTelegram; }
        }

        public ValrerenOrderTelegram_SlaveTelegram(
            String contID,
            bool sendTelegram,
            SequenceType sequenceType,
            TelegramCommandType xmitType,
            TimeSpan interactDelay,
            int replyLength,
            byte[] message)
        {
            if (contID == null)
                throw new ArgumentException("contID should not be null");

            // Exactly 11 characters are required because Bytes() writes the ID into the fixed
            // slots 2–12; a longer ID would overwrite the flag and type bytes that follow.
            if (contID.Length != 11)
                throw new ArgumentException("ContainerID must be 11 characters! Received containerID = " + contID + " ");

            m_ContID = contID;
            m_sendTelegram = sendTelegram;
            m_SequenceType = sequenceType;
            m_XmitType = xmitType;
            // Stored in tenths of a second in a single byte, e.g. a delay of 2.5 s becomes 25.
            m_InteractDelay = (byte)(interactDelay.TotalSeconds * 10);
            m_Payload = message;
            m_ReplyLength = replyLength;

            if (message != null)
                PayloadSize = m_Payload.Length;
            else
                PayloadSize = 0;
            }

        public ValrerenOrderTelegram_SlaveTelegram(byte[] bytes)
        {
            // The type code is read big-endian from the first two bytes, e.g. bytes 0 and 5 give
            // code 5; a mismatch rejects arrays that belong to another order type.
            if (TelegramType != (ValrerenOrderTelegramType) (bytes[0] * 256 + bytes[1]))
                throw new Exception(
                    $"Attempted to construct {TelegramType} OrderType from bytearray beginning with : {bytes[0]} {bytes[1]}");

            // Each of bytes 2–12 becomes one character, mirroring the ASCII encoding used in
            // Bytes().
            m_ContID = "";
            for (int i = 0; i < 11; i++)
                m_ContID += (char) bytes[i + 2];

            m_sendTelegram = bytes[13] > 0;

            // Unknown sequence values are logged and replaced by Standard, so one bad byte does
            // not fail the whole parse.
            if (Enum.IsDefined(typeof(SequenceType), bytes[14]))
                m_SequenceType = (SequenceType)bytes[14];
            else
            {
                TextLog.WriteErrorLog("ValrerenOrderTelegram_SlaveTelegram: got unknown sequencetype " + bytes[14]);
                m_SequenceType = SequenceType.Standard;
            }

            // Unknown command values are handled the same way, falling back to Device_Interactive1
            // after logging.
            if (Enum.IsDefined(typeof(TelegramCommandType), bytes[15]))
                m_XmitType = (TelegramCommandType)bytes[15];
            else
            {
                TextLog.WriteErrorLog("ValrerenOrderTelegram_SlaveTelegram: got unknown Command type " + bytes[15]);
                m_XmitType = TelegramCommandType.Device_Interactive1;
            }


            m_InteractDelay = bytes[16];
            // Big-endian reply length, e.g. bytes 1 and 44 give 1 * 256 + 44 = 300.
            m_ReplyLength = bytes[17] * 256 + bytes[18];
            // Every byte after the fixed header is payload, so the payload length comes from the
            // array length rather than from a stored field.
            PayloadSize = bytes.Length - FixedPartSize;
            m_Payload = new byte[PayloadSize];
            Array.Copy(bytes, FixedPartSize, m_Payload, 0, PayloadSize);
        }

        public override byte[] Bytes()
        {
            byte[] order = new byte[FixedPartSize + PayloadSize];
 
            TypeAsBytes.CopyTo(order, 0);

            ASCIIEncoding.ASCII.GetBytes(m_ContID).CopyTo(order, 2);

            order[13] = (byte)(m_sendTelegram ? 1 : 0);
            order[14] = (byte)m_SequenceType;
            order[15] = (byte)m_XmitType;
            order[16] = m_InteractDelay;
            // High byte first, matching the parser: 300 is written as 1 then 44.
            order[17] = (byte)(m_ReplyLength / 256);
            order[18] = (byte)(m_ReplyLength % 256);

            // With a null payload PayloadSize is 0, so the result is just the 19-byte header.
            if (m_Payload != null)
                Array.Copy(m_Payload, 0, order, FixedPartSize, PayloadSize);

            return order;
        }

        public override string ToString()
        {
            StringBuilder output = new StringBuilder();
            output.Append(
                $"{TelegramType}: ContID {m_ContID}, SeqType {m_SequenceType}, XmitType {m_XmitType}, IntActDelay {m_InteractDelay}, ReplyLength {m_ReplyLength}, Payload:");
            byte[] p = Payload();
            // Null only when the typed constructor received a null message; parsed telegrams
            // always have an array, though it may be empty.
            if (p == null)
                output.Append("null");
            else
                foreach (byte b in p)
                    output.Append(b.ToString("X2") + " ");

            return output.ToString();
        }

        public string ContID
        {
            get { return m_ContID; }
        }

        public bool SendTelegram
        {
            get { return m_sendTelegram; }
        }

        public byte[] Payload()
        {
            return m_Payload;
        }

        public SequenceType SequenceType
        {
            get { return m_SequenceType; }
        }

        public TelegramCommandType XmitType
        {
            get { return m_XmitType; }
        }

        public int ReplyLength
        {
            get { return m_ReplyLength; }
        }

        public byte InteractiveDelay
        {
            get { return m_InteractDelay; }
        }
    }
}
