/*
 * Reports the status of a sequence on a container, encoded as 15 bytes: the type code, 11 ID
 * characters, a sequence byte and a status byte. Unlike most of these orders, its fields have
 * public setters, so a decoded telegram can be edited and then encoded again with Bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_SequenceResult : ValrerenOrderTelegram
    {
        private String m_ContID;
        private SequenceType m_Sequence;
        private SequenceStatus m_Status;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.SequenceResult; }
        }

        public String ContainerID
        {
          get { return m_ContID; }
          set { m_ContID = value; }
        }

        public SequenceType Sequence
        {
          get { return m_Sequence; }
          set { m_Sequence = value; }

        }

        public SequenceStatus Status
        {
          get { return m_Status; }
          set { m_Status = value; }

        }

        public ValrerenOrderTelegram_SequenceResult(String containerID, SequenceType sequence, SequenceStatus status)
        {
          m_ContID = containerID;
          m_Sequence = sequence;
          m_Status = status;
        }

        public ValrerenOrderTelegram_SequenceResult(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_ContID = "";
            // Reads the ID from bytes 2 to 12, the sequence from byte 13 and the status from byte
            // 14. An array shorter than 15 bytes throws on indexing. The enum casts accept any
            // byte value, including values with no named member.
            for (int i = 0; i < 11; i++)
                m_ContID += (Char)bytes[i + 2];
            m_Sequence = (SequenceType)bytes[13];
            m_Status = (SequenceStatus)bytes[14];
        }

        public override byte[] Bytes()
        {
            List<byte> ret = new List<byte>();
            ret.AddRange(this.TypeAsBytes);
            // Requires ContainerID to have at least 11 characters, or indexing throws, because
            // neither the constructor nor the setter checks the length. Only the first 11
            // characters are written, each cast to one byte.
            for (int i = 0; i < 11; i++)
                ret.Add((byte)m_ContID[i]);
            ret.Add((byte)m_Sequence);
            ret.Add((byte)m_Status);
            return ret.ToArray();
        }

        public override string ToString()
        {
            return (TelegramType + " ContID: " + m_ContID+", Sequence: "+m_Sequence+", Status: "+m_Status);
            
        }
    }
}
