/*
 * Decodes an AddFMU order from its wire bytes: a two-byte type code, then network and node
 * numbers, then a fixed 12-byte block exposed as ReadDigitalIOTelegram, then a name. The
 * byte-array constructor fills every field, and the getters only read those fields back.
 */
using System;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_AddFMU : ValrerenOrderTelegram
    {
        private byte m_NetworkNo;
        private byte m_NodeNo;
        private byte[] m_readDigitalIOTelegram;
        private String m_Name;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.AddFMU; }
        }


        public ValrerenOrderTelegram_AddFMU(byte[] bytes)
        {
            // The type code is read high byte first, so bytes 0x01,0x02 give 258. A mismatch with
            // this class's type aborts construction, and an array shorter than two bytes fails on
            // indexing.
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_NetworkNo = bytes[2];
            m_NodeNo = bytes[3];
            int currentByte = 4;
            // The block is always 12 bytes long. If the input ends before byte 16, the unread tail
            // stays zero.
            m_readDigitalIOTelegram = new byte[12];
            while (currentByte < 16 && currentByte < bytes.Length)
            {
                m_readDigitalIOTelegram[currentByte - 4] = bytes[currentByte];
                currentByte++;
            }
            m_Name = "";
            // The name starts right after the block and ends at the first zero byte or at the end
            // of the array. Each byte becomes one char, so input of 16 bytes or fewer gives an
            // empty name.
            while (currentByte < bytes.Length && bytes[currentByte] != 0)
            {
                m_Name += (Char)bytes[currentByte];
                currentByte++;
            }

        }

        public override byte[] Bytes()
        {
            throw new NotImplementedException("Extracting the bytes of an AddFMU telegram is not implemented yet");
        }

        public override string ToString()
        {
            return TelegramType + ": Network " + m_NetworkNo + ", Node " + m_NodeNo + ", Name: " + m_Name;
        }

        public byte NetworkNo
        {
            get { return m_NetworkNo; }
        }

        public byte NodeNo
        {
            get { return m_NodeNo; }
        }

        public string Name
        {
            get { return m_Name; }
        }


        public byte[] ReadDigitalIOTelegram
        {
            get { return m_readDigitalIOTelegram; }
        }
    }
}
