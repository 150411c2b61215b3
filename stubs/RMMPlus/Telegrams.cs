// Stand-in for the RMMPlus telegram library (outside code no package registry serves): the
// quick status telegram (type 17) and the version telegram (type 33) that RMM+ modems send over
// GPRS or that RDC+ files carry. The layout decoded here is this stand-in's own, little-endian:
//   T17: byte 17, uint sequence number, long UTC ticks, 15 bytes IMEI, 11 bytes container ID,
//        4 bytes equipment ID, byte flags (bit 0 defrosting, 1 power, 2 controller connected,
//        3 on PCT, 4 ASC, 5 ACT, 6 smart PTI), byte smart PTI days, string PTI status, byte alarm
//        count and per alarm a ushort number and a priority byte, then records of (byte field, value) up to the end: a
//        field below 100 is a DynamicFields member, from 100 an AdditionalDynamicFields member.
//        Temperatures, pressures and set points are shorts in tenths, times are long UTC ticks,
//        the location two ints in millionths of a degree, currents three shorts in tenths.
//   T33: byte 33, 15 bytes IMEI, then seven strings (RMM+ SW, RMM+ FW, power-line HW and SW,
//        display info, default RMM uid, controller SW).
// Strings are a length byte and ASCII text. Only the members the server calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RMMPlus.Telegrams
{
    public enum EfficiencyModes
    {
        EffNone,
        EffEconomy,
        EffNormal,
        EffPower
    }

    public enum MotorStatus
    {
        Off,
        Low,
        High
    }

    public enum AlarmPriorityEnum
    {
        Warning,
        Notice,
        Critical
    }

    public class DynamicAlarmInfo
    {
        public int AlarmNumber { get; set; }
        public AlarmPriorityEnum DynamicPriority { get; set; }
    }

    public class PhaseCurrents
    {
        public double PhaseAvalue { get; set; }
        public double PhaseBvalue { get; set; }
        public double PhaseCvalue { get; set; }
    }

    internal static class TelegramReader
    {
        public static string ReadText(BinaryReader br, int length)
        {
            return Encoding.ASCII.GetString(br.ReadBytes(length)).TrimEnd('\0', ' ');
        }

        public static string ReadString(BinaryReader br)
        {
            return ReadText(br, br.ReadByte());
        }

        public static DateTime ReadTime(BinaryReader br)
        {
            long ticks = br.ReadInt64();
            return ticks == 0 ? DateTime.MinValue : new DateTime(ticks, DateTimeKind.Utc);
        }

        public static double ReadTenths(BinaryReader br)
        {
            return br.ReadInt16() / 10.0;
        }
    }

    public class Telegram_17
    {
        public enum DynamicFields
        {
            SetpointAndActual = 1, SupplyTem_Average, SupplyTemperatureProbe1, SupplyTemperatureProbe2,
            ReturnTemp_Filtered, ReturnTemp_Probe1, ReturnTemp_Probe2, Evaporator, AmbientTemp,
            USDAsensor1, USDAsensor2, USDAsensor3, USDAsensor4, CO2Setpoint, CO2_Actual, O2Setpoint, O2_Actual,
            HumiditySetpoint, Humidity_Actual, VentilationSetpoint, Ventilation_Actual, ExpectedWakeupPeriod,
            ControllerTime, TripStartTime, LastDefrostTime, LastOKBriefPrettripInspectionTime,
            LastOKFullPrettripInspectionTime, Location
        }

        public enum AdditionalDynamicFields
        {
            Current = 100, Voltage, Frequency, SuctionPres, SuctionTemp, DischargePres, DischargeTemp,
            CondenserTemp, CondenserMotorStatus, EvaporatorMotorStatus, EfficiencyMode, ControllerSWversion
        }

        private readonly Dictionary<int, object> m_Fields = new Dictionary<int, object>();

        public Telegram_17(byte[] telegram)
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(telegram)))
            {
                if (br.ReadByte() != 17)
                    throw new ArgumentException("Not a type 17 telegram");
                SequenceNumber = br.ReadUInt32();
                UTC_DateTime = TelegramReader.ReadTime(br);
                IMEINumber = TelegramReader.ReadText(br, 15);
                ContainerID = TelegramReader.ReadText(br, 11);
                EquipmentID = br.ReadBytes(4);
                byte flags = br.ReadByte();
                Defrosting = (flags & 0x01) != 0;
                PowerStatus = (flags & 0x02) != 0;
                ControllerConnected = (flags & 0x04) != 0;
                OnPCT = (flags & 0x08) != 0;
                ASCmode = (flags & 0x10) != 0;
                ACTmode = (flags & 0x20) != 0;
                SmartPTIenabled = (flags & 0x40) != 0;
                DaysSmartPTIvalid = br.ReadByte();
                PTIstatus = TelegramReader.ReadString(br);
                ActiveAlarmNumbers = new List<DynamicAlarmInfo>();
                for (int n = br.ReadByte(); n > 0; n--)
                    ActiveAlarmNumbers.Add(new DynamicAlarmInfo { AlarmNumber = br.ReadUInt16(), DynamicPriority = (AlarmPriorityEnum)br.ReadByte() });

                while (br.BaseStream.Position < br.BaseStream.Length)
                {
                    int field = br.ReadByte();
                    m_Fields[field] = ReadValue(br, field);
                }
            }
        }

        private static object ReadValue(BinaryReader br, int field)
        {
            switch (field)
            {
                case (int)DynamicFields.ControllerTime:
                case (int)DynamicFields.TripStartTime:
                case (int)DynamicFields.LastDefrostTime:
                case (int)DynamicFields.LastOKBriefPrettripInspectionTime:
                case (int)DynamicFields.LastOKFullPrettripInspectionTime:
                    return TelegramReader.ReadTime(br);
                case (int)DynamicFields.ExpectedWakeupPeriod:
                    return TimeSpan.FromMinutes(br.ReadUInt16());
                case (int)DynamicFields.Location:
                    return new double[] { br.ReadInt32() / 1000000.0, br.ReadInt32() / 1000000.0 };
                case (int)AdditionalDynamicFields.Current:
                    return new PhaseCurrents { PhaseAvalue = TelegramReader.ReadTenths(br), PhaseBvalue = TelegramReader.ReadTenths(br), PhaseCvalue = TelegramReader.ReadTenths(br) };
                case (int)AdditionalDynamicFields.CondenserMotorStatus:
                case (int)AdditionalDynamicFields.EvaporatorMotorStatus:
                    return (MotorStatus)br.ReadByte();
                case (int)AdditionalDynamicFields.EfficiencyMode:
                    return (EfficiencyModes)br.ReadByte();
                case (int)AdditionalDynamicFields.ControllerSWversion:
                    return TelegramReader.ReadString(br);
                default:
                    if (!Enum.IsDefined(typeof(DynamicFields), field) && !Enum.IsDefined(typeof(AdditionalDynamicFields), field))
                        throw new InvalidDataException("Unknown field " + field + " in type 17 telegram");
                    return TelegramReader.ReadTenths(br);
            }
        }

        public bool HasField(DynamicFields field) { return m_Fields.ContainsKey((int)field); }
        public bool HasField(AdditionalDynamicFields field) { return m_Fields.ContainsKey((int)field); }

        private T Get<T>(int field) { object v; return m_Fields.TryGetValue(field, out v) ? (T)v : default(T); }
        private double Value(DynamicFields field) { return Get<double>((int)field); }
        private double Value(AdditionalDynamicFields field) { return Get<double>((int)field); }
        private DateTime Time(DynamicFields field) { object v; return m_Fields.TryGetValue((int)field, out v) ? (DateTime)v : DateTime.MinValue; }

        public uint SequenceNumber { get; private set; }
        public DateTime UTC_DateTime { get; private set; }
        public string IMEINumber { get; private set; }
        public string ContainerID { get; private set; }
        public byte[] EquipmentID { get; private set; }
        public bool Defrosting { get; private set; }
        public bool PowerStatus { get; private set; }
        public bool ControllerConnected { get; private set; }
        public bool OnPCT { get; private set; }
        public bool ASCmode { get; private set; }
        public bool ACTmode { get; private set; }
        public bool SmartPTIenabled { get; private set; }
        public byte DaysSmartPTIvalid { get; private set; }
        public string PTIstatus { get; private set; }
        public List<DynamicAlarmInfo> ActiveAlarmNumbers { get; private set; }

        public double Temperature_Setpoint_Actual { get { return Value(DynamicFields.SetpointAndActual); } }
        public double SupplyTemp { get { return Value(DynamicFields.SupplyTem_Average); } }
        public double SupplyTempProbe1 { get { return Value(DynamicFields.SupplyTemperatureProbe1); } }
        public double SupplyTempProbe2 { get { return Value(DynamicFields.SupplyTemperatureProbe2); } }
        public double ReturnTemp { get { return Value(DynamicFields.ReturnTemp_Filtered); } }
        public double ReturnTempProbe1 { get { return Value(DynamicFields.ReturnTemp_Probe1); } }
        public double ReturnTempProbe2 { get { return Value(DynamicFields.ReturnTemp_Probe2); } }
        public double EvaporatorTemp { get { return Value(DynamicFields.Evaporator); } }
        public double AmbientTemp { get { return Value(DynamicFields.AmbientTemp); } }
        public double USDA1 { get { return Value(DynamicFields.USDAsensor1); } }
        public double USDA2 { get { return Value(DynamicFields.USDAsensor2); } }
        public double USDA3 { get { return Value(DynamicFields.USDAsensor3); } }
        public double USDA4 { get { return Value(DynamicFields.USDAsensor4); } }
        public double CO2_Setpoint_Actual { get { return Value(DynamicFields.CO2Setpoint); } }
        public double CO2 { get { return Value(DynamicFields.CO2_Actual); } }
        public double O2_Setpoint_Actual { get { return Value(DynamicFields.O2Setpoint); } }
        public double O2 { get { return Value(DynamicFields.O2_Actual); } }
        public double Humidity_Setpoint_Actual { get { return Value(DynamicFields.HumiditySetpoint); } }
        public double Humidity { get { return Value(DynamicFields.Humidity_Actual); } }
        public double Ventilation_Setpoint_Actual { get { return Value(DynamicFields.VentilationSetpoint); } }
        public double Ventilation { get { return Value(DynamicFields.Ventilation_Actual); } }
        public TimeSpan ExpectedWakeupPeriod { get { return Get<TimeSpan>((int)DynamicFields.ExpectedWakeupPeriod); } }
        public DateTime ControllerDateTime { get { return Time(DynamicFields.ControllerTime); } }
        public DateTime TripStartDateTime { get { return Time(DynamicFields.TripStartTime); } }
        public DateTime LastDefrostDateTime { get { return Time(DynamicFields.LastDefrostTime); } }
        public DateTime LastOKBriefPTIDateTime { get { return Time(DynamicFields.LastOKBriefPrettripInspectionTime); } }
        public DateTime LastOKFullPTIDateTime { get { return Time(DynamicFields.LastOKFullPrettripInspectionTime); } }
        public double GPSLocation_Lat { get { double[] l = Get<double[]>((int)DynamicFields.Location); return l == null ? 0 : l[0]; } }
        public double GPSLocation_Lon { get { double[] l = Get<double[]>((int)DynamicFields.Location); return l == null ? 0 : l[1]; } }

        public PhaseCurrents CurrentPhaseABC { get { return Get<PhaseCurrents>((int)AdditionalDynamicFields.Current) ?? new PhaseCurrents(); } }
        public double Voltage { get { return Value(AdditionalDynamicFields.Voltage); } }
        public double Frequency { get { return Value(AdditionalDynamicFields.Frequency); } }
        public double SuctionPres { get { return Value(AdditionalDynamicFields.SuctionPres); } }
        public double SuctionTemp { get { return Value(AdditionalDynamicFields.SuctionTemp); } }
        public double DischargePres { get { return Value(AdditionalDynamicFields.DischargePres); } }
        public double DischargeTemp { get { return Value(AdditionalDynamicFields.DischargeTemp); } }
        public double CondenserTemp { get { return Value(AdditionalDynamicFields.CondenserTemp); } }
        public MotorStatus CondenserMotorStatus { get { return Get<MotorStatus>((int)AdditionalDynamicFields.CondenserMotorStatus); } }
        public MotorStatus EvaporatorMotorStatus { get { return Get<MotorStatus>((int)AdditionalDynamicFields.EvaporatorMotorStatus); } }
        public EfficiencyModes EfficiencyMode { get { return Get<EfficiencyModes>((int)AdditionalDynamicFields.EfficiencyMode); } }
        public string ControllerSWversion { get { return Get<string>((int)AdditionalDynamicFields.ControllerSWversion) ?? string.Empty; } }
    }

    public class Telegram_33
    {
        public Telegram_33(byte[] telegram)
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(telegram)))
            {
                if (br.ReadByte() != 33)
                    throw new ArgumentException("Not a type 33 telegram");
                IMEINumber = TelegramReader.ReadText(br, 15);
                RMMplusSWversion = TelegramReader.ReadString(br);
                RMMplusFWversion = TelegramReader.ReadString(br);
                PowerlineProcHWversion = TelegramReader.ReadString(br);
                PowerlineProcSWversion = TelegramReader.ReadString(br);
                DIDAinfo = TelegramReader.ReadString(br);
                DefaultRMMUid = TelegramReader.ReadString(br);
                ControllerSWversion = TelegramReader.ReadString(br);
            }
        }

        public string IMEINumber { get; private set; }
        public string RMMplusSWversion { get; private set; }
        public string RMMplusFWversion { get; private set; }
        public string PowerlineProcHWversion { get; private set; }
        public string PowerlineProcSWversion { get; private set; }
        public string DIDAinfo { get; private set; }
        public string DefaultRMMUid { get; private set; }
        public string ControllerSWversion { get; private set; }
    }
}
