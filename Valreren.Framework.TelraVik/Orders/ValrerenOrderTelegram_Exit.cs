/*
 * Represents the Exit order, which has no payload. Decoding only checks the two-byte type code,
 * and encoding writes just that code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_Exit : ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.Exit; }
        }

        public ValrerenOrderTelegram_Exit()
        {
        }

        public ValrerenOrderTelegram_Exit(byte[] bytes)
        {
            // The code is read high byte first. A mismatch throws, and an array shorter than two
            // bytes fails on indexing.
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);
        }

        public override byte[] Bytes()
        {
            // The array is sized for the type code alone, so TypeAsBytes must fit in two bytes or
            // CopyTo throws.
            byte[] ret = new byte[2];
            TypeAsBytes.CopyTo(ret, 0);
            return ret;
        }

        public override string ToString()
        {
            return "Exit";
        }
    }

}
