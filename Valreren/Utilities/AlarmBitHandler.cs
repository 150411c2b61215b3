/*
 * Answers whether a numbered alarm bit is set in a byte buffer where the alarms fill m_alarmBytes
 * bytes starting at m_firstAlarmByte. Alarm n lives in alarm byte n/8, at bit n%8 counted from the
 * least significant bit. The distribution decides whether alarm byte 0 is the first or the last
 * byte of that region.
 */
using System;

namespace Valreren.Utilities {
    public class AlarmBitHandler { public const int BitsInReesLogic = 8;

        public enum AlarmBitDistribution {
            LsbMsbLeftRight,
            LsbMsbRightLeft,
            MsbLsbLeftRight,
            MsbLsbRightLeft,
            // Named so by the business layer (Valreren.Business).
            FourBytesPerAlarm = 4,
            /// <summary>
            /// These aliases share LsbMsbRightLeft's value, so they select the same case below.
            /// </summary>
            LSB_First = LsbMsbRightLeft,
            LittleEndian = LsbMsbRightLeft,
            NotOverlapping = 5,
        }

        byte[] m_bytes;
        int m_firstAlarmByte;
        int m_alarmBytes;
        AlarmBitDistribution m_dist;

        public AlarmBitHandler(int firstAlarmByte, int alarmBytes, AlarmBitDistribution dist, params byte[] bytes) { 
            this.m_bytes = bytes;
            this.m_firstAlarmByte = firstAlarmByte;
            this.m_alarmBytes = alarmBytes;
            this.m_dist = dist;
        }

        public bool IsAlarmSet(int alarmIndex) {
            // align alarms with byte boundaries - 8 alarm bits per byte
            int byteIndex = alarmIndex/8;
            int alarmPosition = alarmIndex%8;
            // Only the two RightLeft layouts are handled and the rest throw. E.g. with 2 alarm
            // bytes from index 10, alarm 9 is alarm byte 1, bit 1: MsbLsbRightLeft reads
            // bytes[10+2-1-1], which is bytes[10], and LsbMsbRightLeft reads bytes[11].
            switch (m_dist) {
                case AlarmBitDistribution.MsbLsbRightLeft:
                    return ((this.m_bytes[m_firstAlarmByte + m_alarmBytes - byteIndex - 1] &
                             (1 << alarmPosition)) > 0);
                case AlarmBitDistribution.LsbMsbRightLeft:
                    return ((this.m_bytes[m_firstAlarmByte + byteIndex] &
                             (1 << alarmPosition)) > 0);
                default:
                    throw new NotImplementedException("Not implemented");
            }
        }
    }
}
