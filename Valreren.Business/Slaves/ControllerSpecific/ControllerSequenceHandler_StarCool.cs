/*
 * Builds and decodes the read telegrams for one kind of container controller. When the HDR
 * sequence is prepared, a dynamic-values read is queued every time, while software and hardware
 * version reads are queued only when those datapoints are more than two days old. Each generated
 * request carries the reply handler that decodes it. The dynamic-values handler reads fixed
 * offsets of a reply of at least 97 bytes into Owner datapoints, then reconciles the reported
 * alarms with the alarms AlarmBroker already holds for Owner. Fields that cannot be decoded are
 * written as zero or empty with ErrorState.ValidFormatButFalseValue, so a bad field does not stop
 * the rest of the reply from being stored.
 */
using System;
using System.Collections.Generic;
using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework;
using Valreren.Framework.Utilities;
using Valreren.Framework.TelraVik;
using Valreren.Business.Slaves;
using Valreren.Business.Alarms;
using ValrerenTimeHandling;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    public class ControllerSequenceHandler_StarCool : ControllerSequenceHandlerBase
    {

        public ControllerSequenceHandler_StarCool(IControllerSequenceHandlerOwner owner, 
            ContainerCommand cc)
            : base(owner, cc)
        {
        }

        protected override int PrepareSequenceHDR()
        {
            GetModemInfoIfNecessary();

            // Version reads cost extra telegrams, so they are only queued once the stored value is
            // older than two days; the IfNotPresent call keeps a telegram that is already queued
            // from being added twice.
            if (Owner.GetDataPointAge(ContainerDataPoint.Generic_General_ControllerSoftwareVersion).TotalDays > 2)
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_SoftwareRead, QueuePlacement.DontCare);

            if (Owner.GetDataPointAge(ContainerDataPoint.Generic_General_ControllerHardwareVersion).TotalDays > 2)
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_HardwareRead, QueuePlacement.DontCare);

            // Queued unconditionally, so every HDR sequence refreshes the sensor, status and alarm
            // data.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_DynamicValues, QueuePlacement.DontCare);

            // The returned count covers every standard telegram now queued, including any that
            // were already present before this call.
            return SequenceData.StandardTelegramsCount;
        }

        protected override int PrepareSequenceLDR()
        {
            throw new NotImplementedException("LDR not supported yet");
        }

        #region DynamicSensorValues (reading and decoding)

        /// <summary>
        /// Sends a read request with a two-second TimeSpan and binds HandleTel_DynamicValues as the
        /// reply handler; the handler's length check expects the reply to hold at least 97 bytes.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_DynamicValues(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_DynamicValues);
            return new ContainerTelegramRequest(TelegramCommandType.Daemon_ReadRequest_Type, new TimeSpan(0, 0, 2),
                 97, new byte[] { 0x13, 00, 00, 00, 00});
        }

        protected virtual SequenceStatus HandleTel_DynamicValues(ContainerTelegramReply reply)
        {
            byte[] sensorbytes = reply.SlaveData;
            // A short or wrong-type reply is dropped without touching any datapoint, because every
            // offset decoded below up to byte 96 must exist.
            if (reply.ReplyType != ReplyType.ReadSlaveData_Type || sensorbytes == null || sensorbytes.Length < 97)
                return SequenceStatus.TranssmisionFailureOrReplyOk;

            // Bytes 0–1 and the alarm block 51–90 are passed to CheckMonitoredBytesChanged; if
            // either call reports true, the reply is retransmitted and nothing from this reply is
            // stored.
            bool minmaxChanged = CheckMonitoredBytesChanged(reply.SlaveData, 0, 2);
            bool measurevaluesChanged = CheckMonitoredBytesChanged(reply.SlaveData, 51, 40);
            if (measurevaluesChanged || minmaxChanged)
            {
                Retransmit();
                return SequenceStatus.TranssmisionFailureOrReplyOk;
            }
            // Ten consecutive 2-byte sensor fields at offsets 0 to 18.
            StarCool16BitSensor(sensorbytes, 0, ContainerDataPoint.TemperatureSensorMin);
            StarCool16BitSensor(sensorbytes, 2, ContainerDataPoint.TemperatureSensorMax);
            StarCool16BitSensor(sensorbytes, 4, ContainerDataPoint.Generic_Measurement_CondenserTemp);
            StarCool16BitSensor(sensorbytes, 6, ContainerDataPoint.Generic_Measurement_EvaporatorTemp);
            StarCool16BitSensor(sensorbytes, 8, ContainerDataPoint.Generic_Measurement_SupplyTemp);
            StarCool16BitSensor(sensorbytes, 10, ContainerDataPoint.Generic_Measurement_ReturnTemp);
            StarCool16BitSensor(sensorbytes, 12, ContainerDataPoint.TemperatureSensor1);
            StarCool16BitSensor(sensorbytes, 14, ContainerDataPoint.TemperatureSensor2);
            StarCool16BitSensor(sensorbytes, 16, ContainerDataPoint.TemperatureSensor3);
            StarCool16BitSensor(sensorbytes, 18, ContainerDataPoint.TemperatureSensor4);

            // Byte 20 scaled by 4.0; for example, a raw byte of 50 is stored as 200, and 0xFF
            // marks the value as unavailable.
            StarCool8BitSensor(sensorbytes, 20, ContainerDataPoint.TemperatureAir, 4.0);

            double humidity = sensorbytes[21];
            // Only readings from 30 to 95 are accepted, and humidification is reported as On
            // exactly when a reading in that range is present; any other byte stores 0 as a false
            // value and reports Off.
            if (humidity >= 30 && humidity <= 95)
            {
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Humidity, humidity, true, ErrorState.Normal);
                Owner.UpdateDatapointValue(ContainerDataPoint.HVB_Humidification, "On", true, ErrorState.Normal);
            }
            else
            {
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Humidity, 0, true, ErrorState.ValidFormatButFalseValue);
                Owner.UpdateDatapointValue(ContainerDataPoint.HVB_Humidification, "Off", true, ErrorState.Normal);
            }
            
            // For example, a raw byte of 127 on L2 gives 127 × 100/254 = 50.
            StarCool8BitSensor(sensorbytes, 22, ContainerDataPoint.VoltageL2, 100.0 / 254.0);
            StarCool8BitSensor(sensorbytes, 23, ContainerDataPoint.VoltageL3, 63.5 / 254.0);
            StarCool8BitSensor(sensorbytes, 24, ContainerDataPoint.TemperatureBMS, 0.1);


            string operatingState = "";
            bool defrostActive = false;
            // Codes not listed here (2 to 4 and anything above 0x0F) leave operatingState empty,
            // which stores an empty status flagged as a false value; only 0x09 sets defrosting.
            switch (sensorbytes[25])
            {
                case 0x00:
                    operatingState = "Power off"; break;
                case 0x01:
                    operatingState = "Startup"; break;
                case 0x05:
                    operatingState = "Manual"; break;
                case 0x06:
                    operatingState = "PTI"; break;
                case 0x07:
                    operatingState = "Function Test"; break;
                case 0x08:
                    operatingState = "Alarm shutdown"; break;
                case 0x09:
                    operatingState = "Defrost";
                    defrostActive = true;
                    break;
                case 0x0A:
                    operatingState = "Heat max."; break;
                case 0x0B:
                    operatingState = "Heat reduced"; break;
                case 0x0C:
                    operatingState = "Fan reduction"; break;
                case 0x0D:
                    operatingState = "Modulation"; break;
                case 0x0E:
                    operatingState = "Cool reduced"; break;
                case 0x0F:
                    operatingState = "Cool max."; break;
            }
            if (operatingState.Length > 0)
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_Status, operatingState, true, ErrorState.Normal);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_Status, "", true, ErrorState.ValidFormatButFalseValue);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, defrostActive, true, ErrorState.Normal);

            // Byte 26 counts ten-minute steps; for example, 18 gives 180 minutes from now, and the
            // largest byte, 255, gives 2550 minutes.
            int defrostMinutes = sensorbytes[26] * 10;
            DateTime nextDefrost = ValrerenTime.UtcNow.AddMinutes(defrostMinutes);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForNextDefrost, nextDefrost, true, ErrorState.Normal);

            try
            {
                // Bytes 27–31 are year offset from 2000, month, day, hour and minute; an
                // impossible combination such as month 0 makes the DateTime constructor throw, and
                // the catch stores DateTime(0) as a false value.
                DateTime returnreq = new DateTime(2000 + sensorbytes[27], sensorbytes[28], sensorbytes[29], sensorbytes[30], sensorbytes[31], 0);
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_RemoteSupervisionSystemReturnPeriod, returnreq, true, ErrorState.Normal);
            }
            catch
            {
                DateTime returnreq = new DateTime(0);
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_RemoteSupervisionSystemReturnPeriod, returnreq, true, ErrorState.ValidFormatButFalseValue);
            }


            TimeSpan tsro = new TimeSpan(sensorbytes[32], 0, 0);
            // Byte 32 is read as hours; 0 or anything above 48 is stored as TimeSpan.Zero with a
            // false-value state.
            if (tsro.TotalHours >= 1 && tsro.TotalHours <= 48)
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_RemoteSupervisionSystemPollCyclus, tsro, true, ErrorState.Normal);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_RemoteSupervisionSystemPollCyclus, TimeSpan.Zero, true, ErrorState.ValidFormatButFalseValue);

            if (sensorbytes[33] == 254)//Only write this when Digital_IO_Type == 254
            {
                // Each of bytes 34–37 uses 255 to mean "no reading", in which case that datapoint
                // is left unchanged rather than zeroed; otherwise the byte is scaled by 0.1.
                if (sensorbytes[34] != 255) //Suction temp
                    Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SuctionTemperature, 0.1 * sensorbytes[34], true, ErrorState.Normal);
                if (sensorbytes[35] != 255) //Outlet temp
                    Owner.UpdateDatapointValue(ContainerDataPoint.TEMP_Outlet, 0.1 * sensorbytes[35], true, ErrorState.Normal);
                if (sensorbytes[36] != 255) //SH current (SL?)
                    Owner.UpdateDatapointValue(ContainerDataPoint.SLT_Current, 0.1 * sensorbytes[36], true, ErrorState.Normal);
                if (sensorbytes[37] != 255) //Discharge temp
                    Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_DischargeTemperature, 0.1 * sensorbytes[37], true, ErrorState.Normal);
            }

            // Indexed by alarm number; StarCoolAlarm.AlarmActive only accepts numbers from 1 to
            // 999, so every active alarm fits in the 1000 slots.
            StarCoolAlarm[] alarms = new StarCoolAlarm[1000];
            // Twenty 2-byte alarm entries in bytes 51–90, the same block passed to
            // CheckMonitoredBytesChanged above.
            for (int i = 51; i < 91; i += 2) //Actual alarm-data
            {
                StarCoolAlarm a = new StarCoolAlarm(sensorbytes, i);
                if (a.AlarmActive)
                    alarms[a.AlarmIndex] = a;
            }

            // Marks every alarm number below 1000 that AlarmBroker already holds for Owner, so
            // that alarms no longer reported can be updated as inactive.
            bool[] CurrentAlarms = new bool[1000];
            List<IAlarmBusiness> abAlarms = AlarmBroker.GetAllAlarmsForOwner(Owner);
            foreach (IAlarmBusiness ia in abAlarms)
                if (ia.Key.AlarmNo < CurrentAlarms.Length)
                    CurrentAlarms[ia.Key.AlarmNo] = true;

            // DoUpdateAlarm runs for each number that is active now or was already known; a known
            // alarm missing from this reply is sent with active false and Warning priority.
            for (int i = 0; i < 1000; i++)
            {
                bool dbAlarm = ((alarms[i] != null) && alarms[i].AlarmActive);
                if (dbAlarm || CurrentAlarms[i])
                    DoUpdateAlarm(AlarmGroupEnum.SlaveController, i, dbAlarm,
                        (dbAlarm)
                        ? MapStarCoolPriority(alarms[i].Category)
                        : AlarmPriorityEnum.Warning);
            }

            TimeSpan powerOutageReturnTimeCalc = TimeSpan.Zero;
            // Only the single-bit codes 1, 2, 4, 8 and 16 map to a return time (15 minutes up to 4
            // hours); any other byte is stored as zero with a false-value state.
            switch (sensorbytes[91])
            {
                case 1: powerOutageReturnTimeCalc = new TimeSpan(0, 15, 0); break;
                case 2: powerOutageReturnTimeCalc = new TimeSpan(0, 30, 0); break;
                case 4: powerOutageReturnTimeCalc = new TimeSpan(1, 0, 0); break;
                case 8: powerOutageReturnTimeCalc = new TimeSpan(2, 0, 0); break;
                case 16: powerOutageReturnTimeCalc = new TimeSpan(4, 0, 0); break;
            }
            if (powerOutageReturnTimeCalc != TimeSpan.Zero)
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_PowerInterruptReturnTime, powerOutageReturnTimeCalc, true, ErrorState.Normal);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.DEF_PowerInterruptReturnTime, TimeSpan.Zero, true, ErrorState.ValidFormatButFalseValue);

            try
            {
                // Controller clock in bytes 92–96, in the same layout as the return-request date;
                // byte 96 is the last byte guaranteed by the length check.
                DateTime RealtimeClock = new DateTime(2000 + sensorbytes[92], sensorbytes[93], sensorbytes[94], sensorbytes[95], sensorbytes[96], 0);
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime, RealtimeClock, true, ErrorState.Normal);
            }
            catch
            {
                DateTime RealtimeClockDemo = new DateTime(0);
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime, RealtimeClockDemo, true, ErrorState.ValidFormatButFalseValue);
            }


            return SequenceStatus.TranssmisionFailureOrReplyOk;
        }

        #region Sensorvalue decoding

        /// <summary>
        /// Temperature translation formula for StarCool-reported messages into real values.
        /// This method must be able to detect wrong "malformed" data as a controller may send it! Do NOT add exceptions...
        /// </summary>
        /// <param name="bytes">Data chunked in len 2</param>
        /// <param name="index">Which len-2 set of bytes to translate</param>
        /// <param name="cdp">Corresponding datapoint</param>
        private void StarCool16BitSensor(byte[] bytes, int index, ContainerDataPoint cdp)
        {
            if (bytes.Length < index + 2)
                throw new ArgumentException("Supplied array to short: " + bytes.Length + " " + index);

            // These three byte pairs are treated as "no reading" and stored as 0 with a
            // false-value state, without decoding.
            if (!(bytes[index] == 0xE0 && bytes[index + 1] == 0x01) &&
                !(bytes[index] == 0xE0 && bytes[index + 1] == 0x03) &&
                !(bytes[index] == 0xDF && bytes[index + 1] == 0xFF))
            {
                // For example, bytes 0x01 0x90 give 256 + 144 = 400, shifted to 100, so 6.25;
                // bytes 0x3F 0xFC give 16380, shifted to 4095, and with bit 0x800 set this becomes
                // −1, so −0.0625.
                int t = ((bytes[index] & 0x3F) << 8) + bytes[index + 1];
                t = t >> 2;
                if ((t & 0x800) != 0)
                    t -= 0x1000;
                double value = t * 0.0625;

                // The 12-bit range spans −128 to about 127.94, so this only rejects results at the
                // outer edges; those are logged and stored as 0 flagged as a false value.
                if (value < -127 || value > 127) //We disregard very high and very low values.
                {
                    TextLog.WriteUnpleasantLog("Bad data received: Starcool sequence handler calculated " + value +
                                                " for datapoint " + cdp + " based on bytes " +
                                                bytes[index].ToString("X2") + " " + bytes[index + 1].ToString("X2"));
                    Owner.UpdateDatapointValue(cdp, 0, true, ErrorState.ValidFormatButFalseValue);
                }
                else
                    Owner.UpdateDatapointValue(cdp, value, true, ErrorState.Normal);

            }
            else
            {
                Owner.UpdateDatapointValue(cdp, 0, true, ErrorState.ValidFormatButFalseValue);
            }
        }

        /// <summary>
        /// Single-byte counterpart of the 16-bit decoder: 0xFF means "no reading", and any other
        /// byte is multiplied by factor.
        /// </summary>
        private void StarCool8BitSensor(byte[] bytes, int index, ContainerDataPoint cdp, double factor)
        {
            if (bytes.Length < index + 1)
                throw new ArgumentException("Supplied array to short: " + bytes.Length + " " + index);

            if (bytes[index] == 0xff)
            {
                Owner.UpdateDatapointValue(cdp, 0, true, ErrorState.ValidFormatButFalseValue);
            }
            else
                Owner.UpdateDatapointValue(cdp, bytes[index] * factor, true, ErrorState.Normal);
        }

        #endregion
        #endregion

        #region Telegram decoding Misc info (SoftwareVersion)
        /// <summary>
        /// Same request pattern as the dynamic read; the handler below expects at least 72 bytes.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_SoftwareRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_SoftwareRead);
            return new ContainerTelegramRequest(TelegramCommandType.Daemon_ReadRequest_Type, new TimeSpan(0, 0, 2),
                  72, new byte[] { 0x11, 00, 00, 00, 00});
        }

        protected virtual SequenceStatus HandleTel_SoftwareRead(ContainerTelegramReply reply)
        {
            byte[] infobytes = reply.SlaveData;
            if (reply.ReplyType != ReplyType.ReadSlaveData_Type || infobytes == null || infobytes.Length < 72)
                return SequenceStatus.TranssmisionFailureOrReplyOk;

            string ver = "";
            // Bytes 65–68 are taken as four characters of the version string.
            for (int i = 65; i < 69; i++)
                ver += (char)infobytes[i];

            string subver = "";
            byte r1 = infobytes[70];
            byte r2 = infobytes[71];
            // Sub-version characters 70 and 71 count only when they are not 0x00 or 0xFF, and 71
            // is only considered when 70 is present; for example, "1234" with 70 = 'A' and 71 =
            // 0xFF becomes "1234-A".
            if (r1 != 0xff && r1 != 00)
            {
                subver += (char)r1;
                if (r2 != 0xff && r2 != 00)
                    subver += (char)r2;
            }
            if (subver != "")
                ver = ver + "-" + subver;

            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, ver, false, ErrorState.Normal);

            return SequenceStatus.TranssmisionFailureOrReplyOk;
        }
        #endregion

        #region Telegram decoding Misc info (HardwareVersion)
        protected virtual ContainerTelegramRequest GenerateTel_HardwareRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_HardwareRead);
            return new ContainerTelegramRequest(TelegramCommandType.Daemon_ReadRequest_Type, new TimeSpan(0, 0, 2),
                  42, new byte[] { 0x01, 00, 00, 00, 00});
        }

        protected virtual SequenceStatus HandleTel_HardwareRead(ContainerTelegramReply reply)
        {
            byte[] infobytes = reply.SlaveData;
            // The reply must reach byte 40, although only bytes 24–39 are read below.
            if (reply.ReplyType != ReplyType.ReadSlaveData_Type || infobytes == null || infobytes.Length < 41)
                return SequenceStatus.TranssmisionFailureOrReplyOk;

            string info = "";
            // All 16 bytes must be letters or digits; the first byte that is neither aborts the
            // handler, and the stored hardware version is left unchanged.
            for (int i = 24; i < 40; i++)
            {
                if (char.IsLetterOrDigit((char)infobytes[i]))
                    info += (char)infobytes[i];
                else
                    return SequenceStatus.TranssmisionFailureOrReplyOk;
            }
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerHardwareVersion, info, false, ErrorState.Normal);

            return SequenceStatus.TranssmisionFailureOrReplyOk;
        }

        #endregion

        #region Alarms
        /// <summary>
        /// Severity ordering matters: AlarmActive compares with Info, so only Warning, Alarm and
        /// Fatal entries count as active.
        /// </summary>
        public enum StarCoolAlarmType
        {
            Unknown = 0,
            Log = 0x01,
            Event = 0x02,
            Info = 0x03,
            Warning = 0x04,
            Alarm = 0x05,
            Fatal = 0x06
        }

        /// <summary>
        /// Decodes one 2-byte alarm entry: bits 2–4 of the first byte carry the type, and its low
        /// two bits plus the second byte form the alarm number, from 0 to 1023.
        /// </summary>
        public class StarCoolAlarm
        {
            private readonly StarCoolAlarmType m_type;
            private readonly int m_index;

            public StarCoolAlarm(byte[] bytes, int index)
            {
                // When bit 0x40 is clear, raw types 2 and above are shifted up by one; for
                // example, 0x14 gives raw type 5, which becomes 6 (Fatal), and with 0x40 set it
                // would stay 5 (Alarm).
                bool fatalflag = ((bytes[index] & 0x40) == 0);

                int rawType = (bytes[index] & 0x1C) >> 2;
                if (rawType >= 2 && fatalflag)
                    rawType++;

                // Raw values that end up as 7 or 8 after the shift are not enum members and become
                // Unknown.
                if (Enum.IsDefined(typeof(StarCoolAlarmType), rawType))
                    m_type = (StarCoolAlarmType)rawType;
                else
                    m_type = StarCoolAlarmType.Unknown;

                // For example, bytes 0x14 0x2A give (0 << 8) + 42 = alarm number 42.
                m_index = ((bytes[index] & 0x03) << 8) + bytes[index + 1];
            }

            public string TypeString
            {
                get
                {
                    switch (m_type)
                    {
                        case StarCoolAlarmType.Log: return "(Log  )";
                        case StarCoolAlarmType.Event: return "(Event )";
                        case StarCoolAlarmType.Info: return "(Info )";
                        case StarCoolAlarmType.Warning: return "(Warn.)";
                        case StarCoolAlarmType.Alarm: return "(Alarm)";
                        case StarCoolAlarmType.Fatal: return "(Fatal)";
                        default: return "(unknown)";
                    }
                }
            }

            public StarCoolAlarmType Category
            {
                get { return m_type; }
            }

            public bool AlarmActive
            {
                // Number 0 and numbers above 999 never count as active, which keeps AlarmIndex
                // inside the 1000-slot arrays used by the handler.
                get { return (m_index > 0) && (m_index <= 999) && (m_type > StarCoolAlarmType.Info); }
            }

            public int AlarmIndex
            {
                get { return m_index; }
            }

        }

        /// <summary>
        /// Only Fatal is raised as Major; every other category, including Unknown, maps to Warning.
        /// </summary>
        private static AlarmPriorityEnum MapStarCoolPriority(StarCoolAlarmType priority)
        {
            return (priority == StarCoolAlarmType.Fatal) ? (AlarmPriorityEnum.Major) : (AlarmPriorityEnum.Warning);
        }
        #endregion

    }
}
