/*
 * An event that carries no data beyond its type code. Its wire form is only the two type bytes,
 * and the byte constructor does nothing but check them.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_CommissionFormClosed : ValrerenEventTelegram
    {
        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.CommissionFormClosed; }
        }

        public ValrerenEventTelegram_CommissionFormClosed()
        {
        }

        public ValrerenEventTelegram_CommissionFormClosed(byte[] bytes)
        {
            // Only bytes 0 and 1 are read, so any bytes after them are ignored.
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);
        }

        public override byte[] Bytes()
        {
            // The array is sized for the two type bytes alone, which TypeAsBytes fills from offset
            // 0.
            byte[] bytes = new byte[2];
            TypeAsBytes.CopyTo(bytes, 0);
            return bytes;
        }

        public override string ToString()
        {
            return TelegramType + ": CommissionFormClosed";
        }
    }
}
