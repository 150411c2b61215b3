/*
 * An event that carries no data beyond its type code. Bytes emits just the two type bytes, and the
 * byte constructor only checks that they match this type.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_CommissionFormOpen : ValrerenEventTelegram
    {
        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.CommissionFormOpen; }
        }

        public ValrerenEventTelegram_CommissionFormOpen()
        {
        }

        public ValrerenEventTelegram_CommissionFormOpen(byte[] bytes)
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
            return TelegramType + ": CommissionFormOpen";
        }
    }
}
