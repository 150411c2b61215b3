/*
 * Requests a poll of one container for a given sequence, encoded as 14 bytes: the type code, an
 * 11-character container ID at offsets 2 to 12, and the sequence as one byte at offset 13. Both
 * the decoding constructor and Bytes use these offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_PollRequest : ValrerenOrderTelegram
    {
        private String m_ContID;
        private SequenceType m_Sequence;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.PollRequest; }
        }


        public ValrerenOrderTelegram_PollRequest(String contID, SequenceType theSequence)
        {
            // Only this constructor enforces the 11-character length. The byte-array constructor
            // takes any 11 bytes as they are.
            if (contID.Length != 11)
                throw new ArgumentException("ContainerID must be 11 characters! Received containerID = " + contID + " ");
            m_ContID = contID;
            m_Sequence = theSequence;
        }

        public ValrerenOrderTelegram_PollRequest(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);
            


            m_ContID = "";
            // Each byte maps directly to one char. An array shorter than 14 bytes throws on
            // indexing.
            for (int i = 0; i < 11; i++)
                m_ContID += (Char)bytes[i + 2];
            m_Sequence = (SequenceType)bytes[13];
            
        }

        public override byte[] Bytes()
        {
            byte[] ret = new byte[14];
            this.TypeAsBytes.CopyTo(ret, 0);
            // ASCII encoding turns any non-ASCII char into '?', so such an ID does not come back
            // unchanged after decoding.
            System.Text.Encoding.ASCII.GetBytes(m_ContID).CopyTo(ret, 2);
            ret[13] = (byte)m_Sequence;
            return ret;
        }

        public override string ToString()
        {
            return TelegramType + ": contID " + m_ContID+", Sequence: "+m_Sequence;
        }

        public String ContainerID
        {
            get{return m_ContID;}
        }

        public SequenceType Sequence
        {
            get { return m_Sequence; }
        }
    }
}
