/*
 * Carries a count for one container and sequence type as 16 bytes: the type code, an 11-character
 * container ID at offsets 2 to 12, the sequence type at offset 13, and the count in two bytes at
 * offsets 14 and 15. The byte-array constructor and Bytes use the same layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_SequenceCount : ValrerenOrderTelegram
    {
        private String m_ContID;
        private SequenceType m_SequenceType;
        private Int32 m_Count;

        public override ValrerenOrderTelegramType TelegramType
        {
          get { return ValrerenOrderTelegramType.SequenceCount; }
        }


        public ValrerenOrderTelegram_SequenceCount(String contID, SequenceType sequenceType, Int32 count)
        {
          // The length is checked only here. Decoding always reads exactly 11 bytes and needs at
          // least 16 bytes in total.
          if (contID.Length != 11)
            throw new ArgumentException("ContainerID must be 11 characters! Received containerID = " + contID + " ");
          m_ContID = contID;
          m_SequenceType = sequenceType;
          m_Count = count;
        }

        public ValrerenOrderTelegram_SequenceCount(byte[] bytes)
        {
          if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
            throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

          m_ContID = "";
          for (int i = 0; i < 11; i++)
            m_ContID += (Char)bytes[i + 2];
          m_SequenceType = (SequenceType)bytes[13];
          // The count is read low byte first, unlike the type code. For example, bytes 0x2C,0x01
          // give 44 + 256 = 300, and the largest value this can decode is 65535.
          m_Count = bytes[14] + 256 * bytes[15];
        }


        public override byte[] Bytes()
        {
          byte[] ret = new byte[16];
          this.TypeAsBytes.CopyTo(ret, 0);
          System.Text.Encoding.ASCII.GetBytes(m_ContID).CopyTo(ret, 2);
          ret[13] = (byte)m_SequenceType;
          // Splits the count low byte first to match decoding, so 300 is written as 44 then 1. For
          // counts above 65535 the second cast keeps only 8 bits: 70000 / 256 = 273 is written as
          // 17.
          ret[14] = (byte)(m_Count % 256);
          ret[15] = (byte)(m_Count / 256);
          return ret;
        }

        public String ContID
        {
          get { return m_ContID; }
        }

        public SequenceType SequenceType
        {
          get { return m_SequenceType; }
        }

        public Int32 Count
        {
          get { return m_Count; }
        }

        public override string ToString()
        {
          return TelegramType + ": contID " + m_ContID + ", SequenceType " + m_SequenceType + ", Count " + m_Count.ToString();
        }
    }
}
