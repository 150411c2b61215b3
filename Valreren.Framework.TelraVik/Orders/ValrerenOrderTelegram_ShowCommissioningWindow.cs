/*
 * Represents the order to show the commissioning window. It has no payload, so decoding only
 * checks the two-byte type code and encoding writes just that code into a two-byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_ShowCommissioningWindow:ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.ShowCommissioningWindow; }
        }

        public ValrerenOrderTelegram_ShowCommissioningWindow()
        {
        }

        public ValrerenOrderTelegram_ShowCommissioningWindow(byte[] bytes)
        {
            // The type code is read high byte first. A mismatch throws, and an array shorter than
            // two bytes fails on indexing.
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
            return "ShowCommissioningWindow";
        }
    }
}
