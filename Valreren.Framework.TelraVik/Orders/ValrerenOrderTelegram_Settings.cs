/*
 * Carries runtime settings as an 8-byte telegram: the type code, then one byte each for master
 * learning, the QL discovery mode, low data rate and non-ISO naming, then the master minimum
 * online time in whole seconds across bytes 6 and 7. The five-argument constructor builds a
 * telegram for Bytes to encode, and the byte-array constructor decodes the same layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    public class ValrerenOrderTelegram_Settings : ValrerenOrderTelegram
    {
        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.Settings; }
        }


        private Boolean m_allowLearningOfUseableMasters;
        private UseOfQLToDiscoverSlavesSettings m_useQLToDiscoverSlaves;
        private Boolean m_runLowDataRate;
        private Boolean m_useNonISONaming;
        private TimeSpan m_MasterMinOnlineTime;


        public ValrerenOrderTelegram_Settings(
            Boolean allowLearningOfUseableMasters,
            UseOfQLToDiscoverSlavesSettings useQLToDiscoverSlaves,
            Boolean runLowDataRate,
            Boolean useNonISONaming,
            TimeSpan masterMinOnlineTime)
        {
            m_allowLearningOfUseableMasters = allowLearningOfUseableMasters;
            m_useQLToDiscoverSlaves = useQLToDiscoverSlaves;
            m_runLowDataRate = runLowDataRate;
            m_useNonISONaming = useNonISONaming;
            m_MasterMinOnlineTime = masterMinOnlineTime;
        }

        public ValrerenOrderTelegram_Settings(byte[] bytes)
        {
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            // Any non-zero byte counts as true, while encoding writes exactly 1. Decoding followed
            // by encoding therefore turns every flag into 0 or 1.
            m_allowLearningOfUseableMasters = (bytes[2] == 0 ? false : true);
            // The enum byte is the only field that is validated. An undefined value throws
            // ArgumentException instead of producing an unnamed enum value.
            if (!Enum.IsDefined(typeof(UseOfQLToDiscoverSlavesSettings), (int)bytes[3]))
                throw new ArgumentException("got value " + bytes[3] + " for enum UseOfQLToDiscoverSlavesSettings, which is not a legal value");
            m_useQLToDiscoverSlaves = (UseOfQLToDiscoverSlavesSettings)bytes[3];
            m_runLowDataRate = (bytes[4] == 0 ? false : true);
            m_useNonISONaming = (bytes[5] == 0 ? false : true);
            // The seconds are stored high byte first, so bytes 0x01,0x2C decode to 256 + 44 = 300
            // seconds. The decodable range is 0 to 65535 seconds.
            m_MasterMinOnlineTime = new TimeSpan(0, 0, bytes[6] * 256 + bytes[7]);
        }

        public Boolean AllowLearningOfUseableMasters
        {
            get { return m_allowLearningOfUseableMasters; }
        }

        public UseOfQLToDiscoverSlavesSettings UseQLToDiscoverSlaves
        {
            get {return m_useQLToDiscoverSlaves;}
        }

        public Boolean RunLowDataRate
        {
            get {return m_runLowDataRate;}
        }

        public Boolean UseNonISONaming
        {
            get { return m_useNonISONaming; }
        }

        public TimeSpan MasterMinOnlineTime
        {
            get { return m_MasterMinOnlineTime; }
        }


        public override byte[] Bytes()
        {
            byte[] ret = new byte[8];
            TypeAsBytes.CopyTo(ret, 0);
            ret[2] = (byte)(m_allowLearningOfUseableMasters?1:0);
            ret[3] = (byte)m_useQLToDiscoverSlaves;
            ret[4] = (byte)(m_runLowDataRate?1:0);
            ret[5] = (byte)(m_useNonISONaming?1:0);
            // TotalSeconds is a double, so each cast truncates. For 300.7 seconds, 300.7 / 256 =
            // 1.17 becomes 1 and 300.7 % 256 = 44.7 becomes 44, which decodes back to 300.
            // Fractions of a second are lost.
            ret[6] = (byte)(m_MasterMinOnlineTime.TotalSeconds / 256);
            ret[7] = (byte)(m_MasterMinOnlineTime.TotalSeconds % 256);
            return ret;
        }

        public override string ToString()
        {
            string ret = TelegramType + ": allowlearning= " + m_allowLearningOfUseableMasters +
                         " useQL= " + m_useQLToDiscoverSlaves +
                         " RunLDR= " + m_runLowDataRate +
                         " NonISO= " + m_useNonISONaming +
                         " MinTime= " + m_MasterMinOnlineTime.TotalSeconds;
            return ret;
        }
    }
}
