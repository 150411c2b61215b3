/*
 * Carries a master's network, its id on that network, its group and its number as a six-byte
 * telegram: two type bytes, then one byte per field in that order. It reports the AddMaster type
 * code. Bytes and the byte-array constructor use the same offsets, 2 to 5, so each reverses the
 * other. The four-argument constructor builds a telegram for sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_MasterUpdate : ValrerenOrderTelegram
    {
        byte network;
        byte idOnNetwork;
        byte masterGroup;
        byte masterNumber;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.AddMaster; }
        }

        public ValrerenOrderTelegram_MasterUpdate(byte network, byte idOnNetwork, byte masterGroup, byte masterNumber)
        {
            this.network = network;
            this.idOnNetwork = idOnNetwork;
            this.masterGroup = masterGroup;
            this.masterNumber = masterNumber;
        }

        public ValrerenOrderTelegram_MasterUpdate(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            // The type check runs before this length check. A correctly typed array of two to five
            // bytes therefore gets an ArgumentException rather than an index error.
            if (bytes.Length < 6)
                throw new ArgumentException("Error constructing AddMaster order telegram. Only got " + bytes.Length + " bytes, expected 6. This could indicate an older version of the server being used");


            network = bytes[2];
            idOnNetwork = bytes[3];
            masterGroup = bytes[4];
            masterNumber = bytes[5];
        }

        public override byte[] Bytes()
        {
            // The fixed size of 6 equals the minimum length the byte-array constructor accepts.
            byte[] ret = new byte[6];
            TypeAsBytes.CopyTo(ret, 0);
            ret[2] = network;
            ret[3] = idOnNetwork;
            ret[4] = masterGroup;
            ret[5] = masterNumber;
            return ret;
        }

        public override string ToString()
        {
            return TelegramType + ": Network " + network + ", idOnNetwork " + idOnNetwork + ", masterGroup " + masterGroup + ", Number " + masterNumber;
        }



        public Byte Network
        {
            get { return network; }
        }

        public Byte IDOnNetwork
        {
            get { return idOnNetwork; }
        }

        public Byte MasterGroup
        {
            get { return masterGroup; }
        }

        public Byte MasterNumber
        {
            get { return masterNumber; }
        }
    }
}
