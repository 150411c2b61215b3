/*
 * Orders a slave container to be deleted, and optionally removed from its master as well. The
 * telegram holds the type code, 11 ID characters at offsets 2 to 12 and a flag byte at offset 13.
 * Decoding accepts short input by padding the ID with '0' and treating a missing flag as false.
 * Encoding pads a short ID the same way, so Bytes always yields the type code plus 12 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_SlaveDelete : ValrerenOrderTelegram
    {
        private String m_ContID;
        bool m_DeleteFromMasterToo;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.SlaveDelete; }
        }


        public ValrerenOrderTelegram_SlaveDelete(String contID, bool deleteFromMasterToo)
        {
            m_ContID = contID;
            m_DeleteFromMasterToo = deleteFromMasterToo;
        }

        public ValrerenOrderTelegram_SlaveDelete(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_ContID = "";
            for (int i = 0; i < 11; i++)
            {
                // Each missing ID position is logged and filled with '0'. For example, a 9-byte
                // array gives seven real characters followed by four '0's.
                if (bytes.Length >= i + 2 + 1)
                    m_ContID += (Char)bytes[i + 2];
                else
                {
                    TextLog.WriteErrorLog("ValrerenOrderTelegram_SlaveDelete:bytes. Received to few bytes: " + bytes.Length);
                    m_ContID += '0';
                }
            }
            // An array of 13 bytes or fewer decodes with the flag set to false.
            if(bytes.Length>=14)//Will be empty if talking to an old version that doesn't support this
                m_DeleteFromMasterToo = bytes[13] == 0 ? false : true;
            else
                m_DeleteFromMasterToo = false;

        }


        public override byte[] Bytes()
        {
            List<byte> ret = new List<byte>();
            ret.AddRange(TypeAsBytes);
            // A short ID is padded with '0', so the flag byte always sits at offset 13.
            for (int i = 0; i < 11; i++)
                if (m_ContID.Length >= i + 1)
                    ret.Add((Byte)m_ContID[i]);
                else
                    ret.Add((Byte)'0');
            // A true flag is always written as exactly 1, which the non-zero test in decoding
            // reads back as true.
            if (m_DeleteFromMasterToo)
                ret.Add((Byte)1);
            else
                ret.Add((Byte)0);
            return ret.ToArray();
        }


        public override string ToString()
        {
            // The delete-from-master flag does not appear in this text.
            return TelegramType + ": ContID=" + m_ContID;
        }

        public String ContID
        {
            get { return m_ContID; }
        }

        public bool DeleteFromMasterToo
        {
            get { return m_DeleteFromMasterToo; }
        }
    }
}
