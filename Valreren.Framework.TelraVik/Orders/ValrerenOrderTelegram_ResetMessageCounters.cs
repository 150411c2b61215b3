/*
 * Orders message counters to be reset, either for one container or, when the ID is eleven
 * asterisks, for all containers. The parameterless constructor selects all containers, the string
 * constructor takes a given ID, and the byte-array constructor reads the ID from offsets 2 to 12.
 * Bytes writes the type code followed by the ID characters.
 */
using Valreren.Framework.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_ResetMessageCounters : ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.ResetMessageCounters; }
        }

        private string m_ContID;
        public string ContID
        {
            get { return m_ContID; }
        }

        public bool ResetAllContainers
        {
            // Only the exact 11-asterisk wildcard matches. A shorter run of asterisks is treated
            // as an ordinary container ID.
            get { return m_ContID=="***********"; }
        }

        /// <summary>
        /// Reset container message counters telegram.
        /// This telegram is special since it can be used to either reset all containers with ContID="***********" or one particular container
        /// </summary>
        /// <param name="contID">ContainerID which should have its counters reset. Set to "***********" for all containers</param>
        public ValrerenOrderTelegram_ResetMessageCounters(string contID)
        {
            m_ContID = contID;
        }

        public ValrerenOrderTelegram_ResetMessageCounters()
        {
            m_ContID = "***********";
        }

        public ValrerenOrderTelegram_ResetMessageCounters(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_ContID = "";
            // A missing byte is replaced by '0', so the decoded ID is always 11 characters, and
            // each missing position logs its own error. For example, a 10-byte array gives eight
            // real characters followed by three logged '0's.
            for (int i = 0; i < 11; i++)
            {
                if (bytes.Length >= i + 2 + 1)
                    m_ContID += (Char)bytes[i + 2];
                else
                {
                    TextLog.WriteErrorLog("ValrerenOrderTelegram_ResetMessageCounters: Received to few bytes: " + bytes.Length);
                    m_ContID += '0';
                }
            }
        }


        public override byte[] Bytes()
        {
            List<byte> ret = new List<byte>();
            ret.AddRange(TypeAsBytes);
            // Unlike decoding, this adds no padding. Positions past the end of the ID are skipped
            // and characters beyond the eleventh are dropped, so a 5-character ID gives the type
            // code plus 5 bytes.
            for (int i = 0; i < 11; i++)
                if (m_ContID.Length >= i + 1)
                    ret.Add((Byte)m_ContID[i]);
            return ret.ToArray();
        }


        public override string ToString()
        {
            return TelegramType + ": ContID=" + m_ContID;
        }
    }
}
