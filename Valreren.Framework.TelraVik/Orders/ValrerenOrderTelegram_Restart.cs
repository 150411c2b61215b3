/*
 * Represents the Restart order, which has no payload. The byte-array constructor only checks the
 * type code.
 */
using System;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_Restart : ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.Restart; }
        }

        public ValrerenOrderTelegram_Restart()
        {
        }

        public ValrerenOrderTelegram_Restart(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);
        }

        public override byte[] Bytes()
        {
            // Returns TypeAsBytes itself as the whole telegram, so the telegram's length is
            // whatever that property gives.
            return TypeAsBytes;
        }

        public override string ToString()
        {
            return TelegramType.ToString();
        }
    }

}
