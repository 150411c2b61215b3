/*
 * Carries one flag telling a receiver whether to show its debug window. It is serialized as the
 * two-byte type code plus one byte set to 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_ToggleDebugWindow : ValrerenOrderTelegram
    {
        private bool m_showDebug;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.ToggleDebugWindow; }
        }

        public ValrerenOrderTelegram_ToggleDebugWindow(bool showDebug)
        {
            m_showDebug = showDebug;
        }

        public ValrerenOrderTelegram_ToggleDebugWindow(byte[] bytes)
        {
            if (TelegramType != (ValrerenOrderTelegramType)(bytes[0] * 256 + bytes[1]))
                throw new Exception("Attempted to construct " + TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            // Any nonzero byte counts as true, not only 1.
            m_showDebug = (bytes[2] > 0);
        }

        public override byte[] Bytes()
        {
            // Fixed three-byte layout: the type code at 0–1 and the flag at 2.
            byte[] order = new byte[3];
 
            TypeAsBytes.CopyTo(order, 0);

            order[2] = (byte)(m_showDebug ? 1 : 0);

            return order;
        }

        public bool ShowDebug
        {
            get { return m_showDebug; }
        }

        public override string ToString()
        {
            return "ToggleDebugWindow, shwo debug: " + m_showDebug;

        }
    }
}
