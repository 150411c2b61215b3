/*
 * Start order telegram with no fields of its own. It serializes to just its two-byte type code,
 * and its byte constructor only verifies that code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_Start : ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.Start; }
        }

        public ValrerenOrderTelegram_Start()
        {
            
        }


        public ValrerenOrderTelegram_Start(byte[] bytes)
        {
            // The type code is the only content, so any bytes after the first two are ignored.
            if (TelegramType != (ValrerenOrderTelegramType) (bytes[0] * 256 + bytes[1]))
                throw new Exception(
                    $"Attempted to construct {TelegramType} OrderType from bytearray beginning with : {bytes[0]} {bytes[1]}");
        }

        public override byte[] Bytes()
        {
            // Two bytes are enough because the telegram carries nothing beyond its type code.
            byte[] order = new byte[2];
 
            TypeAsBytes.CopyTo(order, 0);

            return order;
        }

        public override string ToString()
        {
            return TelegramType.ToString();
        }
    }
}
