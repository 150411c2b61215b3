using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    /// <summary>
    /// Reset order; the third byte tells whether sequences are stopped by a total reset.
    /// </summary>
    public class ValrerenOrderTelegram_Reset : ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.Reset; }
        }

        /// <summary>
        /// The parameterless constructor therefore asks for a non-forced reset.
        /// </summary>
        private Boolean forceTotalReset=false;

        /// <summary>
        /// Reset order telegram. Will stop all sequences currently being executed either as a Force stop or allowing for the canceling sequence-state to be detected within the sequence.
        /// </summary>
        public ValrerenOrderTelegram_Reset()
        { }

        /// <param name="forceTotalReset">If true the sequences are stopped by a total reset</param>
        public ValrerenOrderTelegram_Reset(Boolean forceTotalReset)
        {
            this.ForceTotalReset = forceTotalReset;
        }


        public ValrerenOrderTelegram_Reset(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);
            // Needs at least three bytes; any nonzero value means a forced total reset.
            forceTotalReset = (bytes[2] == 0 ? false : true);
        }

        public Boolean ForceTotalReset
        {
            get { return forceTotalReset; }
            set { forceTotalReset = value; }
        }

        public override byte[] Bytes()
        {
            byte[] ret = new byte[3];
            TypeAsBytes.CopyTo(ret, 0);
            if (forceTotalReset)
                ret[2] = 0x1;
            else
                ret[2] = 0x0;
            return ret;
        }

        public override string ToString()
        {
            return (TelegramType + ": forceTotalReset " + forceTotalReset);
        }
    }
}
