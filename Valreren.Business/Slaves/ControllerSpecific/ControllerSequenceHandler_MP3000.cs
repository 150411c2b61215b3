using System;
using System.Globalization;
using Valreren.Business.Interfaces;
using Valreren.Business.Telegrams;
using Valreren.Framework.TelraVik;
using ValrerenTimeHandling;
using Valreren.Utilities;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Slaves.ControllerSpecific
{
  public class ControllerSequenceHandler_MP3000 : ControllerSequenceHandlerBase
  {
    private const string Supports_D5 = "Supports_D5";
    private const string Response_C0 = "Response_C0";
    private const string Supports_96_97_98 = "Supports_96_97_98";
    private const string Data_Tel97UpdateIndex = "Data_Tel97UpdateIndex";
    private const string Data_Tel98UpdateIndex = "Data_Tel98UpdateIndex";
    private const string Data_MaxAlarms = "Data_MaxAlarms";

    private const double ShortMaxValue = 32751;
    private const double ByteMaxValue = 254;

    #region Debugging Variables
    private bool DebugEnabled = false;
    private bool DebugLogToScreen = true;
    private bool DebugLogToFile = true;
    private static string m_path = "c:\\temp\\";
    #endregion

    #region Constructors & H_Messages
    public ControllerSequenceHandler_MP3000(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
      : base(owner, cc)
    {
#if DEBUG
      DebugEnabled = false;
#endif
    }
    #endregion

    #region Basic Sequence Information Methods

    protected override int PrepareSequenceHDR()
    {
      GetModemInfoIfNecessary();

      if (Owner.GetDataPointAge(ContainerDataPoint.Generic_General_ControllerSoftwareVersion).TotalHours > 6)
      {
        SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_EquipmentID, QueuePlacement.DontCare);
      }

      if (Owner.PersistentSequenceData.ContainsKey(Supports_96_97_98))
      {
        SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_96, QueuePlacement.DontCare);

        if (Owner.GetDataPointAge(ContainerDataPoint.CDP_L_SignalSetTemp).TotalHours > 6)
        {
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_97, QueuePlacement.DontCare);
        }

        if (Owner.GetDataPointAge(ContainerDataPoint.Generic_General_ControllerSoftwareVersion).TotalHours > 12 ||
            Owner.GetDataPointAge(ContainerDataPoint.ThermoKing_General_Unit_Id).TotalHours > 12)
        {
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_98, QueuePlacement.DontCare);
        }

        if (Owner.GetDataPointAge(ContainerDataPoint.CDP_PowerOffTime).TotalDays > 12)
        {
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_99, QueuePlacement.DontCare);
        }
      }
      else // No Support for 96/97/98
      {
        SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_C0, QueuePlacement.DontCare);
        if (Owner.PersistentSequenceData.ContainsKey(Response_C0))
        {
          if (Owner.PersistentSequenceData.ContainsKey(Supports_D5))
          {
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_D5, QueuePlacement.DontCare);
          }
          else
          {
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_D4, QueuePlacement.DontCare);
          }
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_83, QueuePlacement.DontCare);
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_92, QueuePlacement.DontCare);
        }
      }
      return SequenceData.StandardTelegramsCount;
    }

    protected override int PrepareSequenceLDR()
    {
      throw new NotImplementedException("LDR not supported yet");
    }
    #endregion

    protected virtual ContainerTelegramRequest GenerateTel_SetSetting(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_9A");
      sendTelegram = true;
      replyhandler = HandleTel_SetSetting;
      ReportProgress("Transmitting \"Set Setting\" message");
      string UnitNumber = Owner.ContainerID.Substring(0, 10) + "0000FFFFFF9C";

      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 8), 65535, RCDCommand.HTTPSetReefer, "@9A" + UnitNumber);
    }
    protected virtual SequenceStatus HandleTel_SetSetting(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_9A");
      return SequenceStatus.Busy;
    }

    protected override SequenceStatus HandleTel_C0(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_C0");
      base.HandleTel_C0(reply);
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?C0");

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 59)
        return SequenceStatus.Busy;

      int reportedVersion = (data[49] & 0x7C) >> 2;
      if (reportedVersion >= 3)
        Owner.PersistentSequenceData[Supports_D5] = true;
      if (reportedVersion >= 5)
        Owner.PersistentSequenceData[Supports_96_97_98] = true;

      if (Owner.PersistentSequenceData.ContainsKey(Supports_96_97_98))
        return SequenceStatus.Busy;

      // Check monitored bytes
      bool MonitoredBytesChanged_V = CheckMonitoredBytesChanged(reply.SlaveData, 25, 2);
      bool MonitoredBytesChanged_R = CheckMonitoredBytesChanged(reply.SlaveData, 34, 4);

      // POST: Monitored bytes have been checked and compared to stored bytes

      if (MonitoredBytesChanged_V || MonitoredBytesChanged_R)
      {
        Retransmit();
        return SequenceStatus.Busy;
      }

      if ((data[33] & 0x07) == 0x07)
        return SequenceStatus.Busy;

      Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SupplyReferenceTemperature, HexUtils.GetShortFrom2Bytes(data, 25) / 10.0, true, ErrorState.ValidChanged);
      if ((data[33] & 0x01) > 0) // Supply set
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SupplySetTemperature, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SupplySetTemperature, HexUtils.GetShortFrom2Bytes(data, 27) / 10.0, true, ErrorState.ValidChanged);
      if ((data[33] & 0x02) >> 1 > 0)// Return set
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReturnSetTemperature, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReturnSetTemperature, HexUtils.GetShortFrom2Bytes(data, 29) / 10.0, true, ErrorState.ValidChanged);
      if ((data[33] & 0x04) >> 2 > 0)// Ambient set
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_AmbientSetTemperature, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_AmbientSetTemperature, HexUtils.GetShortFrom2Bytes(data, 31) / 10.0, true, ErrorState.ValidChanged);

      Owner.UpdateDatapointValue(ContainerDataPoint.CDP_TemperatureParameter, HexUtils.GetShortFrom2Bytes(data, 55) / 10.0, true, ErrorState.ValidChanged);

      double val = HexUtils.GetShortFrom2Bytes(data, 57) / 10.0;
      if (val < -80 || val > 60)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_DefrostSetTemperature, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_DefrostSetTemperature, val, true, ErrorState.ValidChanged);

      bool NoLastTime = true;
      try
      {
        if (data[50] != 0xff)
        {
          // For now, 80 will be the break point for the big 19-20 switchover - 3/22/05
          int year = (data[50] > 80) ? (data[50] + 1900) : (data[50] + 2000); // Big fat assumption... Best not be using this software in 2080.
          DateTime time = new DateTime(year, data[51], data[52], data[53], data[54], 0);
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_LastAccessDateTime, time, true, ErrorState.ValidChanged);
          NoLastTime = false;
        }
      }
      catch { }

      if (NoLastTime) 
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_LastAccessDateTime, new DateTime(), true, ErrorState.Invalid);

      AlarmBitHandler abh;
      if (!Owner.PersistentSequenceData.ContainsKey(Supports_96_97_98) && !Owner.PersistentSequenceData.ContainsKey(Supports_D5))
      {
        abh = new AlarmBitHandler(34, 4, AlarmBitHandler.AlarmBitDistribution.FourBytesPerAlarm, data);
        for (int i = 6; i <= 31; i++)
          DoUpdateAlarm(AlarmGroupEnum.Slave, i, abh.IsAlarmSet(i), AlarmPriorityEnum.MediumPriority);
      }

      val = HexUtils.GetShortFrom2Bytes(data, 42) / 10.0;
      if ((data[48] & 0x01) > 0 || val < -80 || val > 60)// Supply null
      {
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SupplyPTItemp, 0, true, ErrorState.Invalid);
      }
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SupplyPTItemp, val, true, ErrorState.ValidChanged);

      val = HexUtils.GetShortFrom2Bytes(data, 44) / 10.0;
      if ((data[48] & 0x02) > 0 || val < -80 || val > 60)// Return null
      {
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReturnPTItemp, 0, true, ErrorState.Invalid);
      }
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReturnPTItemp, val, true, ErrorState.ValidChanged);

      val = HexUtils.GetShortFrom2Bytes(data, 46) / 10.0;
      if ((data[48] & 0x04) > 0 || val < -80 || val > 60)// Ambient null
      {
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_AmbientPTItemp, 0, true, ErrorState.Invalid);
      }
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_AmbientPTItemp, val, true, ErrorState.ValidChanged);	
     
      return SequenceStatus.Busy;

    }

    protected virtual ContainerTelegramRequest GenerateTel_D4(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_D4");
      sendTelegram = true;
      replyhandler = HandleTel_D4;

      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2),
        59, RCDCommand.HeaterOn, "?D4");
    }

    protected virtual SequenceStatus HandleTel_D4(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_D4");
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?D4");

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 3)
        return SequenceStatus.Busy;

      int startPos = 3;
      int bytes = (data.Length - 3) / 2;

      bool MonitoredBytesChanged = CheckMonitoredBytesChanged(reply.SlaveData, startPos, bytes);

      if (MonitoredBytesChanged)
      {
        Retransmit();
        return SequenceStatus.Busy;
      }

      AlarmBitHandler abh = new AlarmBitHandler(startPos, bytes, AlarmBitHandler.AlarmBitDistribution.FourBytesPerAlarm, data);

      for (int i = 32; i <= 121; i++)
      {
        if ((bytes >= 5 && i >= 32 && i <= 39) ||
            (bytes >= 6 && i >= 40 && i <= 47) ||
            (bytes >= 7 && i >= 48 && i <= 55) ||
            (bytes >= 8 && i >= 56 && i <= 63) ||
            (bytes >= 9 && i >= 64 && i <= 71) ||
            (bytes >= 10 && i >= 72 && i <= 79) ||
            (bytes >= 11 && i >= 80 && i <= 87) ||
            (bytes >= 12 && i >= 88 && i <= 95) ||
            (bytes >= 13 && i >= 96 && i <= 103) ||
            (bytes >= 14 && i >= 104 && i <= 111) ||
            (bytes >= 15 && i >= 112 && i <= 119) ||
            (bytes >= 16 && i >= 120 && i <= 121))
        {
          DoUpdateAlarm(AlarmGroupEnum.Slave, i, abh.IsAlarmSet(i), AlarmPriorityEnum.MediumPriority);
        }
      }

      return SequenceStatus.Busy;
    }

    protected virtual ContainerTelegramRequest GenerateTel_D5(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_D5");
      sendTelegram = true;
      replyhandler = HandleTel_D5;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2),
        59, RCDCommand.HeaterOn, "?D5");
    }
    protected virtual SequenceStatus HandleTel_D5(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_D5");
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?D5");

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length != 67)
      {
        return SequenceStatus.Busy;
      }

      int startPos = 3;
      int bytes = (2 * 16);

      bool MonitoredBytesChanged = CheckMonitoredBytesChanged(reply.SlaveData, startPos, bytes);

      if (MonitoredBytesChanged)
      {
        Retransmit();
        return SequenceStatus.Busy;
      }

      byte[] AlarmFlagsASCII = new Byte[32];
      Array.Copy(data, 3, AlarmFlagsASCII, 0, 32);
      bool[] AlarmFlags = ConvertToFlags(AlarmFlagsASCII);

      if (AlarmFlags != null)
      {
        for (int i = 0; i < AlarmFlags.Length; ++i)
        {
          DoUpdateAlarm(AlarmGroupEnum.Slave, i, AlarmFlags[i], AlarmPriorityEnum.MediumPriority);
        }
      }

      return SequenceStatus.Busy;
    }


    private bool[] ConvertToFlags(Byte[] AlarmFlagsASCII)
    {    
        Boolean[] AlarmFlags = new Boolean[AlarmFlagsASCII.Length * 4 ];                                 
        Boolean error = (AlarmFlagsASCII.Length % 4 != 0);

        if (!error)
        {                       
            for (int alarmByteIndex = 0; alarmByteIndex < AlarmFlagsASCII.Length / 4; ++alarmByteIndex)
            {
                if (!error)
                {
                    Byte[] hexString = new Byte[4];

                    // Get a group of 4 Byte objects.
                    for (int index = 0; index < 4; ++index)
                        hexString[index] = AlarmFlagsASCII[alarmByteIndex * 4 + index];

                    try
                    {                
                        // Convert ASCII flags into int and check every bit of the int for the alarm flag.
                        int intFlags = GroupToInt(hexString);
                        for (int bitIndex = 0; bitIndex < 16; ++bitIndex)
                            AlarmFlags[alarmByteIndex * 16 + bitIndex] = TestBit(intFlags, bitIndex);                        
                    }
                    catch (Exception) { error = true; }
                }
            } // loop through a block of bytes
        } // if conversion not error

        if (!error)
        {
            return AlarmFlags;
        }

        return null;
    }


    #region Helper Functions For ConvertToFlags
    private int GroupToInt(byte[] b)
    {
      string hexValues = "";

      for (int i = 0; i < 4; ++i)
      {
        hexValues += (char)b[i];
      }

      return int.Parse(hexValues, NumberStyles.HexNumber);
    }

    // true -> value > 0
    // false -> value <= 0
    private bool TestBit(int intFlags, int BitNo)
    {
      int bitmask = 1 << BitNo;
      return ((intFlags & bitmask) > 0);
    }
    #endregion

    #region Tel_83: Get Return Air Temperature (as PTITemp)

    protected virtual ContainerTelegramRequest GenerateTel_83(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_83");
      sendTelegram = true;
      replyhandler = HandleTel_83;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2),
        ReeferContainer.jbus_Seven_Bytes, RCDCommand.HeaterOn, "?83");
    }
    protected virtual SequenceStatus HandleTel_83(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_83");
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?83");
      double val = 0;

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 7)
        return SequenceStatus.Busy;

      bool conversionWorked = HexUtils.TryGetShortFromAsciiHex(data, 3, out val, 0.1);

      if (val <= -100 || val >= 100 || !conversionWorked)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReturnAirTemperature, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReturnAirTemperature, val, true, ErrorState.ValidChanged);
 
      return SequenceStatus.Busy;

    }
    #endregion

    #region Tel_EquipmentID: Get the equipment ID

    protected virtual ContainerTelegramRequest GenerateTel_EquipmentID(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_EquipmentID");
      sendTelegram = true;
      replyhandler = HandleTel_EquipmentID;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2), 32767, RCDCommand.JBusRead, new byte[] { 0x08, 0x00, 0x03 });
    }

    protected virtual SequenceStatus HandleTel_EquipmentID(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_EquipmentID");
      // 08 04 70 0C 6C 50 34 38 00 00 48 4F 01 01 63 11 02 38
      // Address - Command - Amount - StartingByte - - - - MPUIdent(4 Chars) - - RMUIdent(4 Chars) - SWversion(hex)

      byte[] data = reply.GetSlaveDataStartingFrom(3, new byte[] { 0x08 });

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length <= 12)
        return SequenceStatus.Busy;

      string MPUIdent = "";
      if (data.Length > 16)
      {
        MPUIdent += HexUtils.GetHexStringFromBytes(data,13,4);
      }
      else
        MPUIdent += "-";
       
      
      UpdateSoftwareVersion(MPUIdent);  // The software version is in the ProToolBox version so we update it from the MPU firmware version 4-digit id string.

      return SequenceStatus.Busy;

    }
    #endregion

    #region Tel_92, Second Return Air Temperature Sensor, Suction Temperature Sensor & Compressed Air Pressure

    protected virtual ContainerTelegramRequest GenerateTel_92(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_92");
      sendTelegram = true;
      replyhandler = HandleTel_92;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2), 27, RCDCommand.HeaterOn, "?92");
    }
    protected virtual SequenceStatus HandleTel_92(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_92");
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?92");

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 27)
        return SequenceStatus.Busy;

      double valTemp = HexUtils.GetShortFrom2Bytes(data, 13) / 10.0;

      if ((data[3] & 0x10) == 0 || valTemp < -80 || valTemp > 60)
        Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Return2Sensor, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Return2Sensor, valTemp, true, ErrorState.ValidChanged);

      // Compressed Air Pressure
      if ((data[3] & 0x04) > 0)
      {
        double valPressure = HexUtils.GetShortFrom2Bytes(data, 19) / 10.0;
        if (valPressure < 0 || valPressure > 100)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CompressedAirPressure, 0, true, ErrorState.Invalid);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CompressedAirPressure, valPressure, true, ErrorState.ValidChanged);

        double valVoltage = HexUtils.GetShortFrom2Bytes(data, 21) / 10.0;
        if (valVoltage < 0 || valVoltage > 25)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CAPressureVoltage, 0, true, ErrorState.Invalid);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CAPressureVoltage, valVoltage, true, ErrorState.ValidChanged);

        double valAmperage = data[5];
        if (valAmperage < 0 || valAmperage > 100)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CAPressureAmperage, 0, true, ErrorState.Invalid);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CAPressureAmperage, valAmperage, true, ErrorState.ValidChanged);
      }

      // Suction Temperature Sensor
      if ((data[3] & 0x08) > 0)
      {       
        double valVal = data[6];
        if (valVal < 0 || valVal > 100)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SuctionTemperature, 0, true, ErrorState.Invalid);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SuctionTemperature, valVal, true, ErrorState.ValidChanged);
      }

      // Set Point most limited
      double spml = data[4];
      if (spml < 5 || spml > 100)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SetPointMostLimited, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SetPointMostLimited, spml, true, ErrorState.ValidChanged);

      double valL_AmbientTemp = HexUtils.GetShortFrom2Bytes(data, 15) / 10.0;
      if (valL_AmbientTemp < -80 || valL_AmbientTemp > 60)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_L_AmbientSensor, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_L_AmbientSensor, valL_AmbientTemp, true, ErrorState.ValidChanged);

      double valR_AmbientTemp = HexUtils.GetShortFrom2Bytes(data, 17) / 10.0;
      if (valR_AmbientTemp < -80 || valR_AmbientTemp > 60)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_R_AmbientSensor, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_R_AmbientSensor, valR_AmbientTemp, true, ErrorState.ValidChanged);

      double valL_AmbientRH = HexUtils.GetShortFrom2Bytes(data, 23) / 10.0;
      if (valL_AmbientRH < -1 || valL_AmbientRH > 100)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_L_AmbientRelativeHumidity, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_L_AmbientRelativeHumidity, valL_AmbientRH, true, ErrorState.ValidChanged);

      double valR_AmbientRH = HexUtils.GetShortFrom2Bytes(data, 25) / 10.0;
      if (valR_AmbientRH < -1 || valR_AmbientRH > 100)
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_R_AmbientRelativeHumidity, 0, true, ErrorState.Invalid);
      else
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_R_AmbientRelativeHumidity, valR_AmbientRH, true, ErrorState.ValidChanged);
      
      return SequenceStatus.Busy;

    }
    #endregion

    #region Tel_96, Status of the Reefer

    protected virtual ContainerTelegramRequest GenerateTel_96(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_96");
      sendTelegram = true;
      replyhandler = HandleTel_96;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2), ReeferContainer.jbus_Seven_Bytes, RCDCommand.HeaterOn, "?96");
    }
    protected virtual SequenceStatus HandleTel_96(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_96");
      double val;
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?96");          

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 27)
        return SequenceStatus.Busy;

      // Process 254's
      byte[] data254 = new Byte[data.Length];
      int position254 = 0;

      for (int i = 0; i < data.Length; i++)
      {
        if (data[i] == 251)   // fake-out for 254 recognition during messaging - ignore next character
          i++;

        data254[position254++] = data[i];
      }

      if (reply.ReplyType != ReplyType.Valid || data254 == null || data254.Length < 27)
        return SequenceStatus.Busy;

      try
      {
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 3);
        UpdateValue(ContainerDataPoint.CDP_SupplySetTemperature, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 5);
        UpdateValue(ContainerDataPoint.CDP_ReturnSetTemperature, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 7);
        UpdateValue(ContainerDataPoint.CDP_AmbientSetTemperature, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 9);          
        UpdateValue(ContainerDataPoint.CDP_SupplyPTItemp, val / 10, (val < ShortMaxValue));     
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 11);
        UpdateValue(ContainerDataPoint.CDP_ReturnPTItemp, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 13);
        UpdateValue(ContainerDataPoint.CDP_AmbientPTItemp, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 15);
        UpdateValue(ContainerDataPoint.Generic_Measurement_Return2Sensor, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 17);
        UpdateValue(ContainerDataPoint.CDP_L_AmbientRelativeHumidity, val / 10, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 19);
        UpdateValue(ContainerDataPoint.CDP_R_AmbientRelativeHumidity, val / 10, (val < ShortMaxValue));

        val = data254[21];
        UpdateValue(ContainerDataPoint.CDP_SupplyTemperature, val - 100, (val < ByteMaxValue));
        val = data254[22];
        UpdateValue(ContainerDataPoint.CDP_FanCurrent, val - 100, (val < ByteMaxValue));
        val = data254[23];
        UpdateValue(ContainerDataPoint.CDP_PowerConsumption, val - 100, (val < ByteMaxValue));
        val = data254[24];
        UpdateValue(ContainerDataPoint.CDP_ReturnAirTemperature, val - 100, (val < ByteMaxValue));
        val = data254[25];
        UpdateValue(ContainerDataPoint.CDP_CA_FlowSupply, val * 5, (val < ByteMaxValue));
        TimeSpan ts = new TimeSpan(data254[26], 0, 0);
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_Start_Stop_DelayTime, ts, false, (data254[26] < ByteMaxValue) ? ErrorState.ValidChanged : ErrorState.Invalid);
        val = data254[27];
        UpdateValue(ContainerDataPoint.CDP_SetPointMostLimited, val, (val < 100));
        val = data254[28];
        UpdateValue(ContainerDataPoint.CDP_CAPressureVoltage, val / 10, (val < 250));
        val = data254[29];
        UpdateValue(ContainerDataPoint.CDP_CompressedAirPressure, val / 10, (val < 250));
        val = data254[30];
        UpdateValue(ContainerDataPoint.CDP_SuctionTemperature, val, (val < 100));
        val = data254[31];
        UpdateValue(ContainerDataPoint.CDP_TemperatureParameter, val / 10, (val < 250));
        val = data254[32];
        UpdateValue(ContainerDataPoint.CDP_TemperatureFluctuation, val / 10, (val < 250));
        ts = new TimeSpan((int)data254[33] / 60, (int)data254[33] % 60, 0);
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_No_Run_Time, ts, false, (data254[33] < ByteMaxValue) ? ErrorState.ValidChanged : ErrorState.Invalid);

        bool isDefrost = false;
        string mode = string.Empty;
        switch (data254[34])
        {
          case 0: mode = "Chilled"; break;
          case 1: mode = "Frozen"; break;
          case 2: mode = "Stopped"; break;
          case 3: case 4: case 5: mode = "Defrosting"; isDefrost = true; break;
          case 7:
            case 6: mode = "Function test"; break;
          case 8: case 9: case 10: case 11: case 12: case 13: mode = "PTI"; break;
          case 15:
            case 14: mode = "Manual function test"; break;
          case 16: mode = "Runtime probe test"; break;
          default: mode = "Stopped"; break;
        }
        if (mode.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_RunningMode, mode, true, ErrorState.ValidChanged);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_RunningMode, string.Empty, false, ErrorState.Invalid);
        
        Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, isDefrost, true, ErrorState.ValidChanged);

        string desc = string.Empty;
        string debugString = string.Empty;
        uint byte35, byte36;

        // Should only see the uint cast succeed since the above if statements should make sure the ulong to uint conversion will succeed.
        if (Owner.PersistentSequenceData.ContainsKey(Data_Tel97UpdateIndex))
        {
          byte35 = Convert.ToUInt32(Owner.PersistentSequenceData[Data_Tel97UpdateIndex]);
          debugString += "Tel97idx " + byte35.ToString() + " " + data254[35].ToString() + " Type: " + Owner.PersistentSequenceData[Data_Tel97UpdateIndex].GetType();
        }
        else
          byte35 = Convert.ToUInt32(data254[35]) + 1;
        
        if (Owner.PersistentSequenceData.ContainsKey(Data_Tel98UpdateIndex))
        {
          byte36 = Convert.ToUInt32(Owner.PersistentSequenceData[Data_Tel98UpdateIndex]);
          debugString += " Tel98idx " + byte36.ToString() + " " + data254[36].ToString() + " Type: " + Owner.PersistentSequenceData[Data_Tel98UpdateIndex].GetType();
        }
        else
          byte36 = Convert.ToUInt32(data254[36]) + 1;

        DebugWriteLine(debugString);

        //Renew datapoints if refreshed
        if (byte35 != data254[35])
        {
          DebugWriteLine("Telegram 97 update index changed");
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_97, QueuePlacement.DontCare);
        }
        else
        {
          Renew_Tel97Datapoints();
        }

        //Renew datapoints if refreshed
        if (byte36 != data254[36])
        {
          DebugWriteLine("Telegram 98 update index changed");
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_98, QueuePlacement.DontCare);
          SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_99, QueuePlacement.DontCare);
        }
        else
        {	
          Renew_Tel98Datapoints();
          Renew_Tel99Datapoints();
        }
        desc = string.Empty;
        switch (data254[37])
        {
          case 1: desc = "Pulling down"; break;
          case 2: desc = "Pulling down – sub cooling"; break;
          case 3: desc = "Maintaining"; break;
          case 4: desc = "Maintaining – sub cooling"; break;
          case 5: desc = "Awaiting - high speed fan"; break;
          case 6: desc = "Awaiting - low speed fan"; break;
          case 7: desc = "Awaiting - sleeping"; break;
          case 8: desc = "Heating"; break;
          case 100: desc = "Quest cooling"; break;
          case 101: desc = "Quest awaiting"; break;
          case 102: desc = "Quest heating"; break;
        }
        if (!string.IsNullOrEmpty(desc))
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ControllerMode, desc, true, ErrorState.ValidChanged);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ControllerMode, string.Empty, false, ErrorState.Invalid);

        desc = string.Empty;
        bool boolVal = ((data254[38] & 0x01) == 1);

        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CondenserFanCommand_HighSpeed, boolVal, true, ErrorState.ValidChanged);
        if ((data254[38] & 0x01) != 0)
          desc += "Temperature is in range / ";
        if ((data254[38] & 0x02) != 0)
          desc += "Water Cooled Operation / ";

        boolVal = ((data254[39] & 0x01) == 1);
        Owner.UpdateDatapointValue(ContainerDataPoint.ThermoKing_General_LimitedCapacity, boolVal, true, ErrorState.ValidChanged);
        
        if ((data254[39] & 0x01) != 0)
          desc += "Running with limited capacity / ";
        if ((data254[39] & 0x02) != 0)
          desc += "Limited on condenser cooling / ";
        if ((data254[39] & 0x04) != 0)
          desc += "Limited on water cooling / ";
        if ((data254[39] & 0x08) != 0)
          desc += "Limited on self protection / ";
        if ((data254[39] & 0x10) != 0)
          desc += "Limited on power limit / ";
        if ((data254[40] & 0x01) != 0)
          desc += "Cold Treatment Active / ";
        if ((data254[40] & 0x02) != 0)
          desc += "Cold Treatment Passed / ";
        if ((data254[40] & 0x04) != 0)
          desc += "MTS Active / ";
        if ((data254[40] & 0x08) != 0)
          desc += "MTS Passed / ";
        if ((data254[40] & 0x10) != 0)
          desc += "Quest selected / ";
        if ((data254[40] & 0x20) != 0)
          desc += "Quest Active / ";
        if ((data254[40] & 0x40) != 0)
          desc += "Optimized run active / ";

        if (!string.IsNullOrEmpty(desc))
        {
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ControllerFeedback, desc, true, ErrorState.ValidChanged);
        }
        else
        {
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ControllerFeedback, string.Empty, false, ErrorState.Invalid);
        }

        int maxAlarms = 0x80;

        if (Owner.PersistentSequenceData.ContainsKey(Data_MaxAlarms))
        {
          maxAlarms = Convert.ToUInt16(Owner.PersistentSequenceData[Data_MaxAlarms]);
        }

        for (int alarmIndex = 0; alarmIndex < maxAlarms; ++alarmIndex)
        {
          bool IsSet = false;
          bool Alarmed = false;
          for (int i = 42; i <= 50; i += 2)
          {
            ushort t = HexUtils.GetUShortFrom2BytesLsbMsb(data254, i);
            if (t == 0xFFFF)
              continue;

            if (alarmIndex == (UInt32)(t & 0x07ff))
            {
              IsSet = true;
              if ((UInt32)0x8000 == (UInt32)(t & 0x8000))
                Alarmed = true;
              else
                Alarmed = false;
            }
          }
          DoUpdateAlarm(AlarmGroupEnum.Slave, alarmIndex, IsSet, AlarmPriorityEnum.MediumPriority);
        }

        DebugWriteLine("HandleTel_96 End");
      }
      catch (Exception e) { DebugWriteLine("HendleTel_96 exception: " + e.ToString()); }
      return SequenceStatus.Busy;
    }
    #endregion

    #region Tel_97, More Status of the Reefer

    protected virtual ContainerTelegramRequest GenerateTel_97(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_97");
      sendTelegram = true;
      replyhandler = HandleTel_97;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2), ReeferContainer.jbus_Seven_Bytes, RCDCommand.HeaterOn, "?97");
    }
    protected virtual SequenceStatus HandleTel_97(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_97");
      double val;
      string valTxt = string.Empty;

      byte[] data = reply.GetSlaveDataStartingFrom(3, "?97");
      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 27)
        return SequenceStatus.Busy;

      // Process 254's
      byte[] data254 = new Byte[data.Length];
      int position254 = 0;

      for (int i = 0; i < data.Length; i++)
      {
        if (data[i] == 251)   // fake-out for 254 recognition during messaging - ignore next character
          i++;

        data254[position254++] = data[i];
      }

      if (reply.ReplyType != ReplyType.Valid || data254 == null || data254.Length < 27)
        return SequenceStatus.Busy;

      try
      {
        Owner.PersistentSequenceData[Data_Tel97UpdateIndex] = Convert.ToUInt32(data254[3]);

        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 4);
        UpdateValue(ContainerDataPoint.CDP_SupplyReferenceTemperature, val / 10, true, (val < ShortMaxValue));
        val = HexUtils.GetShortFrom2BytesLsbMsb(data254, 6);
        UpdateValue(ContainerDataPoint.CDP_TemperatureFluctuation_97, val / 10, true, (val < ShortMaxValue));
        val = Convert.ToDouble(data254[8]);
        UpdateValue(ContainerDataPoint.CDP_SupplyEvapTemp1, val / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[9]);
        UpdateValue(ContainerDataPoint.CDP_L_SignalSetTemp, val / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[10]);
        UpdateValue(ContainerDataPoint.CDP_OutputControlActive, val, true, (val < ByteMaxValue));
        valTxt = "Off";
        if(val < ByteMaxValue)
          valTxt = "On";
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_PowerCurrent, valTxt, true, ErrorState.ValidChanged);
        val = Convert.ToDouble(data254[11]);
        UpdateValue(ContainerDataPoint.CDP_R_SignalSetTemp, val * 5, true, (val < ByteMaxValue));
        TimeSpan ts = new TimeSpan((int)data254[12], 0, 0);
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_EconomyModeRemain, ts, true, ErrorState.ValidChanged);


        valTxt = string.Empty;
        switch (data254[13])
        {
          case 0: valTxt = "Off"; break;
          case 1: valTxt = "High"; break;
          case 2: valTxt = "Low"; break;
          case 3: valTxt = "Cyclic"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_VentSpeed, valTxt, true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[14])
        {
          case 0: valTxt = "Off"; break;
          case 1: valTxt = "Dehum"; break;
          case 2: valTxt = "Addhum"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_HumContDeviceDisplay, valTxt, true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[15])
        {
          case 0: valTxt = "Off"; break;
          case 1: valTxt = "Units"; break;
          case 2: valTxt = "Demand"; break;
          case 3: valTxt = "Manual"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_HumidityControlMode, valTxt, true, ErrorState.ValidChanged);

        try
        {
          if (data254[16] != 0 && data254[17] != 0 && data254[18] != 0)
          {
            // For now, 80 will be the break point for the big 19-20 switchover - 3/22/05
            int year = (data254[16] > 80) ? (data254[16] + 1900) : (data254[16] + 2000);
            DateTime time = new DateTime(year, data254[17], data254[18], data254[19], data254[20], 0);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastDefrost, time, false, ErrorState.ValidChanged);
          }
        }
        catch (Exception e)
        {      
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastDefrost, new DateTime(2000, 1, 1), true, ErrorState.Invalid);
          valTxt = "Error: last defrost time -> ";
          for (int byteIndex = 3; byteIndex < 8; ++byteIndex)
            valTxt += data254[byteIndex].ToString("X2") + " ";
          DebugWriteLine(valTxt + e.ToString());
        }
        
        try
        {
          if (data254[21] != 0 && data254[22] != 0 && data254[23] != 0)
          {
            int year = (data254[21] > 80) ? (data254[21] + 1900) : (data254[21] + 2000);
            DateTime time = new DateTime(year, data254[22], data254[23], data254[24], data254[25], 0);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TripStart, time, true, ErrorState.ValidChanged);
          }
        }
        catch (Exception e)
        {
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TripStart, new DateTime(2000, 1, 1), true, ErrorState.Invalid);
          valTxt = "Error: trip start time -> ";
          for (int byteIndex = 3; byteIndex < 8; ++byteIndex)
            valTxt += data254[byteIndex].ToString("X2") + " ";
          DebugWriteLine(valTxt + e.ToString());
        }

        try
        {
          if (data254[26] != 0 && data254[27] != 0 && data254[28] != 0)
          {
            int year = (data254[26] > 80) ? (data254[26] + 1900) : (data254[26] + 2000);
            DateTime time = new DateTime(year, data254[27], data254[28], data254[29], data254[30], 0);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastPassedPTI, time, true, ErrorState.ValidChanged);
          }
        }
        catch (Exception e)
        {
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastPassedPTI, new DateTime(2000, 1, 1), true, ErrorState.Invalid);
          valTxt = "Error: last OK PTI time -> ";
          for (int byteIndex = 3; byteIndex < 8; ++byteIndex)
            valTxt += data254[byteIndex].ToString("X2") + " ";
          DebugWriteLine(valTxt + e.ToString());
        }

        try
        {
          if (data254[31] != 0 && data254[32] != 0 && data254[33] != 0)
          {
            int year = (data254[31] > 80) ? (data254[31] + 1900) : (data254[31] + 2000);
            DateTime time = new DateTime(year, data254[32], data254[33], data254[34], data254[35], 0);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI, time, true, ErrorState.ValidChanged);
          }
        }
        catch (Exception e)
        {
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI, new DateTime(2000, 1, 1), true, ErrorState.Invalid);
          valTxt = "Error: last OK Brief PTI time -> ";
          for (int byteIndex = 3; byteIndex < 8; ++byteIndex)
            valTxt += data254[byteIndex].ToString("X2") + " ";
          DebugWriteLine(valTxt + e.ToString());
        }

        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_HasCompletedI_CheckAlarmConfig,
          (data254[36] == 0x01 ? true : false), true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[37])
        {
          case 0: valTxt = "STD"; break;
          case 1: valTxt = "ECONOMY"; break;
          case 2: valTxt = "ECONOMY X"; break;
          case 0x40: valTxt = "OPTIMIZE"; break;
          case 0x80: valTxt = "QUEST"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ProgramRunning, valTxt, true, ErrorState.ValidChanged);

        val = Convert.ToDouble(data254[38]);
        UpdateValue(ContainerDataPoint.CDP_L_SupplyTemperatureSpan, (val - 5) / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[39]);
        UpdateValue(ContainerDataPoint.CDP_R_SupplyTemperatureSpan, (val - 5) / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[40]);
        UpdateValue(ContainerDataPoint.CDP_L_ReturnTemperatureSpan, (val - 5) / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[41]);
        UpdateValue(ContainerDataPoint.CDP_R_ReturnTemperatureSpan, (val - 5) / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[42]);
        UpdateValue(ContainerDataPoint.CDP_ReturnTemperatureFluctuations, val / 10, true, (val < ByteMaxValue));
        valTxt = string.Empty;
        switch (data254[43])
        {
          case 0: valTxt = "None"; break;
          case 1: valTxt = "Timing"; break;
          case 2: valTxt = "Feedback"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CondenserFanControlSystem1, valTxt, true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[44])
        {
          case 0: valTxt = "None"; break;
          case 1: valTxt = "FAE"; break;
          case 2: valTxt = "CA PWM"; break;
          case 3: valTxt = "CA VAR"; break;
          case 4: valTxt = "Manual FAE"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CondenserFanControlSystem2, valTxt, true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[45])
        {
          case 0: valTxt = "40'"; break;
          case 1: valTxt = "20'"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.ThermoKing_Config_Size, valTxt, true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[46])
        {
          case 0: valTxt = "2 FAN"; break;
          case 1: valTxt = "3 FAN"; break;
          case 2: valTxt = "2 FAN VFD"; break;
          case 3: valTxt = "3 FAN VFD"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_ReeferType, valTxt, true, ErrorState.ValidChanged);

        valTxt = string.Empty;
        switch (data254[47])
        {
          case 0: valTxt = "1/2HP"; break;
          case 1: valTxt = "3/4HP"; break;
          case 2: valTxt = "2HP"; break;
        }
        if (valTxt.Length > 0)
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_CompressorType, valTxt, true, ErrorState.ValidChanged);

        val = Convert.ToDouble(data254[48]);
        UpdateValue(ContainerDataPoint.CDP_EvapAirTempDiff, val / 10, true, (val < ByteMaxValue));
        val = Convert.ToDouble(data254[49]);
        UpdateValue(ContainerDataPoint.CDP_EvapExpValve, val / 10, true, (val < ByteMaxValue));

        try
        {
          if (data254[50] != 0 && data254[51] != 0 && data254[52] != 0)
          {
            // For now, 80 will be the break point for the big 19-20 switchover - 3/22/05
            int year = (data254[50] > 80) ? (data254[50] + 1900) : (data254[50] + 2000);
            DateTime time = new DateTime(year, data254[51], data254[52], data254[53], data254[54], 0);
            Owner.UpdateDatapointValue(ContainerDataPoint.CDP_LastAccessDateTime, time, true, ErrorState.ValidChanged);
          }
        }
        catch(Exception e)
        {
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_LastAccessDateTime, new DateTime(2000, 1, 1), true, ErrorState.Invalid);
          valTxt = "Error: datalogger/controller time -> ";
          for (int byteIndex = 3; byteIndex < 8; ++byteIndex)
            valTxt += data254[byteIndex].ToString("X2") + " ";
          DebugWriteLine(valTxt + e.ToString());
        }

        DebugWriteLine("HandleTel_97 End");
      }
      catch (Exception e) { DebugWriteLine("HendleTel_97 exception: " + e.ToString()); }
      return SequenceStatus.Busy;
    }


    protected virtual void Renew_Tel97Datapoints()
    {
      DebugWriteLine("Renew_Tel_97");
      try
      {
        RenewDataPointIfExists(ContainerDataPoint.CDP_SupplyReferenceTemperature);
        RenewDataPointIfExists(ContainerDataPoint.CDP_TemperatureFluctuation_97);
        RenewDataPointIfExists(ContainerDataPoint.CDP_SupplyEvapTemp1);
        RenewDataPointIfExists(ContainerDataPoint.CDP_L_SignalSetTemp);
        RenewDataPointIfExists(ContainerDataPoint.CDP_OutputControlActive);
        RenewDataPointIfExists(ContainerDataPoint.CDP_R_SignalSetTemp);
        RenewDataPointIfExists(ContainerDataPoint.CDP_EconomyModeRemain);
        RenewDataPointIfExists(ContainerDataPoint.CDP_VentSpeed);
        RenewDataPointIfExists(ContainerDataPoint.CDP_HumContDeviceDisplay);
        RenewDataPointIfExists(ContainerDataPoint.Generic_General_HumidityControlMode);
        RenewDataPointIfExists(ContainerDataPoint.Generic_General_TimeForLastDefrost);
        RenewDataPointIfExists(ContainerDataPoint.Generic_General_TripStart);
        RenewDataPointIfExists(ContainerDataPoint.Generic_General_TimeForLastPassedPTI);
        RenewDataPointIfExists(ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI);
        RenewDataPointIfExists(ContainerDataPoint.CDP_HasCompletedI_CheckAlarmConfig);
        RenewDataPointIfExists(ContainerDataPoint.CDP_ProgramRunning);
        RenewDataPointIfExists(ContainerDataPoint.CDP_L_SupplyTemperatureSpan);
        RenewDataPointIfExists(ContainerDataPoint.CDP_R_SupplyTemperatureSpan);
        RenewDataPointIfExists(ContainerDataPoint.CDP_L_ReturnTemperatureSpan);
        RenewDataPointIfExists(ContainerDataPoint.CDP_R_ReturnTemperatureSpan);
        RenewDataPointIfExists(ContainerDataPoint.CDP_ReturnTemperatureFluctuations);
        RenewDataPointIfExists(ContainerDataPoint.CDP_CondenserFanControlSystem1);
        RenewDataPointIfExists(ContainerDataPoint.CDP_CondenserFanControlSystem2);
        RenewDataPointIfExists(ContainerDataPoint.ThermoKing_Config_Size);
        RenewDataPointIfExists(ContainerDataPoint.CDP_ReeferType);
        RenewDataPointIfExists(ContainerDataPoint.CDP_CompressorType);
        RenewDataPointIfExists(ContainerDataPoint.CDP_EvapAirTempDiff);
        RenewDataPointIfExists(ContainerDataPoint.CDP_EvapExpValve);
        RenewDataPointIfExists(ContainerDataPoint.CDP_LastAccessDateTime);
        DebugWriteLine("Renew_Tel_97 End");
      }
      catch (Exception e)
      {
        DebugWriteLine("Renew_Tel_97 exception: " + e.ToString());
      }
    }
    #endregion

    #region Tel_98, ProToolBoxVersion and unit identification

    protected virtual ContainerTelegramRequest GenerateTel_98(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_98");
      sendTelegram = true;
      replyhandler = HandleTel_98;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2), ReeferContainer.jbus_Seven_Bytes, RCDCommand.HeaterOn, "?98");
    }
    protected virtual SequenceStatus HandleTel_98(ContainerTelegramReply reply)
    {
      DebugWriteLine("HandleTel_98");
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?98");

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 27)
        return SequenceStatus.Busy;

      // Process 254's
      byte[] data254 = new Byte[data.Length];
      int position254 = 0;

      for(int i = 0; i < data.Length; i ++)
      {
        if(data[i] == 251)   // fake-out for 254 recognition during messaging - ignore next character
          i ++;

        data254[position254 ++] = data[i];  
      }

      if (reply.ReplyType != ReplyType.Valid || data254 == null || data254.Length < 27)
        return SequenceStatus.Busy;

      Owner.PersistentSequenceData[Data_Tel98UpdateIndex] = Convert.ToUInt32(data254[3]); // For setting the update indexes so you know if a  new one has arrived

      try
      {
        string v = HexUtils.GetHexStringFromBytes(data254, 4, 4);
        if (!string.IsNullOrEmpty(v))
          UpdateSoftwareVersion(v);
        else
          UpdateSoftwareVersion(string.Empty);

        string pID = HexUtils.GetHexStringFromBytes(data254, 12, 4);
        if (!string.IsNullOrEmpty(pID))
        {
          pID = pID.Insert(4, "-");
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_PartID, pID, false, ErrorState.ValidChanged);
        }
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_PartID, string.Empty, false, ErrorState.Invalid);

        string unitNumber = HexUtils.GetStringFromBytes(data254, 16, 10);
        if (!string.IsNullOrEmpty(unitNumber))
          Owner.UpdateDatapointValue(ContainerDataPoint.ThermoKing_General_Unit_Id, unitNumber, false, ErrorState.ValidChanged);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.ThermoKing_General_Unit_Id, string.Empty, false, ErrorState.Invalid);

        string seqNum = HexUtils.GetStringFromBytes(data254, 26, 12);
        if (!string.IsNullOrEmpty(seqNum))
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SequenceNumber, seqNum, false, ErrorState.ValidChanged);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_SequenceNumber, string.Empty, false, ErrorState.Invalid);

        string misc = HexUtils.GetStringFromBytes(data254, 38, 40);
        if (!string.IsNullOrEmpty(misc))
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_MISCInformation, misc, false, ErrorState.ValidChanged);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_MISCInformation, string.Empty, false, ErrorState.Invalid);
        DebugWriteLine("HandleTel_98 End");
      }
      catch (Exception e) { DebugWriteLine("HendleTel_98 exception: " + e.ToString()); }
      return SequenceStatus.Busy;
    }

    protected virtual void Renew_Tel98Datapoints()
    {
      DebugWriteLine("Renew_Tel_98");
      try
      {
        RenewDataPointIfExists(ContainerDataPoint.Generic_General_ControllerSoftwareVersion);
        RenewDataPointIfExists(ContainerDataPoint.CDP_PartID);
        RenewDataPointIfExists(ContainerDataPoint.ThermoKing_General_Unit_Id);
        RenewDataPointIfExists(ContainerDataPoint.CDP_SequenceNumber);
        RenewDataPointIfExists(ContainerDataPoint.CDP_MISCInformation);

        DebugWriteLine("Renew_Tel_98 End");
      }
      catch (Exception e) { DebugWriteLine("Renew_Tel_98 exception: " + e.ToString()); }
    }
    #endregion

    #region Tel_99, Power On/Off Time & Max Alarms & Software version letter + Protocol version number

    protected virtual ContainerTelegramRequest GenerateTel_99(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      DebugWriteLine("GenerateTel_99");
      sendTelegram = true;
      replyhandler = HandleTel_99;
      return new ContainerTelegramRequest(TelegramCommandType.Master, new TimeSpan(0, 0, 2), ReeferContainer.jbus_Seven_Bytes, RCDCommand.HeaterOn, "?99");
    }
    protected virtual SequenceStatus HandleTel_99(ContainerTelegramReply reply)
    {

      DebugWriteLine("HandleTel_99");
      byte[] data = reply.GetSlaveDataStartingFrom(3, "?99");

      if (reply.ReplyType != ReplyType.Valid || data == null || data.Length < 10)
        return SequenceStatus.Busy;

      // Process 254's
      byte[] data254 = new Byte[data.Length];
      int position254 = 0;

      for (int i = 0; i < data.Length; i++) {
        if(data[i] == 251)   // fake-out for 254 recognition during messaging - ignore next character
          i ++;

        data254[position254++] = data[i];
      }

      if (reply.ReplyType != ReplyType.Valid || data254 == null || data254.Length < 10)
        return SequenceStatus.Busy;

      int year;
      DateTime time;
      string valTxt;

      try
      {
        year = (data254[3] > 80) ? (data254[3] + 1900) : (data254[3] + 2000);
        if (year > 2000 && data254[3] != 0 && data254[4] != 0 && data254[4] != 0)
        {
          time = new DateTime(year, data254[4], data254[5], data254[6], data254[7], 0);
          Owner.UpdateDatapointValue(ContainerDataPoint.CDP_PowerOffTime, time, false, ErrorState.ValidChanged);
        }
      }
      catch (Exception )
      { 
        Owner.UpdateDatapointValue(ContainerDataPoint.CDP_PowerOffTime, new DateTime(2000, 1, 1), false, ErrorState.Invalid);
        valTxt = "Error: Power off time -> ";
        for (int byteIndex = 3; byteIndex < 8; ++byteIndex)
          valTxt += data254[byteIndex].ToString("X2") + " ";
        DebugWriteLine(valTxt);
      }

      try
      {
        year = (data254[8] > 80) ? (data254[8] + 1900) : (data254[8] + 2000);
        if (year > 2000 && data254[8] != 0 && data254[9] != 0 && data254[10] != 0)
        {
          time = new DateTime(year, data254[9], data254[10], data254[11], data254[12], 0);
          Owner.UpdateDatapointValue(ContainerDataPoint.ThermoKing_General_Power_On, time, false, ErrorState.ValidChanged);
        }
      }
      catch (Exception )
      {
        Owner.UpdateDatapointValue(ContainerDataPoint.ThermoKing_General_Power_On, new DateTime(2000, 1, 1), false, ErrorState.Invalid);
        valTxt = "Error: Power on time -> ";
        for (int byteIndex = 8; byteIndex < 13; ++byteIndex)
          valTxt += data254[byteIndex].ToString("X2") + " ";
        DebugWriteLine(valTxt);
      }

      try
      {
        Owner.PersistentSequenceData[Data_MaxAlarms] = HexUtils.GetUShortFrom2BytesLsbMsb(data254, 13);
        DebugWriteLine("Number of possible alarms: " + Convert.ToUInt16(Owner.PersistentSequenceData[Data_MaxAlarms]).ToString());
                
      }
      catch (Exception e) { DebugWriteLine("HendleTel_99 exception: " + e.ToString()); }

      string val;
      try
      {
        if (data254.Length >= 23)
        {
          val = 
            (data254[15] + 256 * data254[16]).ToString() + "." +
            (data254[17] + 256 * data254[18]).ToString() + "." +
            (data254[19] + 256 * data254[20]).ToString() + "." +
            (data254[21] + 256 * data254[22]).ToString();

          DebugWriteLine("Software version: " + val);
          UpdateSoftwareVersion(val);
        }

        DebugWriteLine("HandleTel_99 End");
      }
      catch (Exception e) { DebugWriteLine("HendleTel_99 exception: " + e.ToString()); }

      return SequenceStatus.Busy;
    }
    protected virtual void Renew_Tel99Datapoints()
    {
      DebugWriteLine("Renew_Tel_99");
      try
      {
        RenewDataPointIfExists(ContainerDataPoint.CDP_PowerOffTime);
        RenewDataPointIfExists(ContainerDataPoint.ThermoKing_General_Power_On);
      }
      catch (Exception e) { DebugWriteLine("Renew_Tel_99 exception: " + e.ToString()); }
    }

    #endregion

    #region Update Methods

    private void UpdateValue(ContainerDataPoint cdp, double value, bool valueValid)
    {
      ErrorState state = valueValid ? ErrorState.ValidChanged : ErrorState.Invalid;
      Owner.UpdateDatapointValue(cdp, value, true, state);
    }

    private void UpdateValue(ContainerDataPoint cdp, double value, bool obsoletable, bool valueValid)
    {
      ErrorState state = valueValid ? ErrorState.ValidChanged : ErrorState.Invalid;
      Owner.UpdateDatapointValue(cdp, value, obsoletable, state);
    }

    // Defined since controller datapoints are always valid even if null with some old firmware versions.
    private void RenewDataPointIfExists(ContainerDataPoint cdp)
    {
      ReeferContainer reefer = Owner as ReeferContainer;

      if (reefer != null)
        reefer.RenewDataPointIfExists(cdp, UpdateSource.Master);
    }

    private void UpdateSoftwareVersion(string swVersion)
    {
      ReeferContainer container = Owner as ReeferContainer;
      if (container != null)
      {
        string oldVersion = container.GetDataPointValueString(ContainerDataPoint.Generic_General_ControllerSoftwareVersion);
        bool oldVersionStandard = oldVersion.Contains(".");
        bool newVersionStandard = swVersion.Contains(".");
        bool doNotUpdate = oldVersionStandard && !newVersionStandard; // don't want to wipe out a good sw version obtained from another message with a bad one.
        if (!doNotUpdate)
          container.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, swVersion,
            UpdateSource.Master, false, ErrorState.ValidChanged, DoubleTime.Now);
      }
    }
    #endregion

    #region Debug/Logging Methods

    private void DebugWriteLine(string line)
    {
      if (!DebugEnabled || line.Length == 0) return;
      string fileName = m_path + Owner.ContainerID + "_debug.txt";
      string debugFileName = m_path + "debug.txt";
      string toLog = ValrerenTime.Now.ToString() + " " + Owner.ContainerID + ": " + line;


      System.IO.StreamWriter sw;


      if (DebugLogToFile)
      {
        sw = System.IO.StreamWriter.Null;

        if (!System.IO.File.Exists(fileName))
          sw = System.IO.File.CreateText(fileName);
        else
          sw = System.IO.File.AppendText(fileName);

        sw.WriteLine(toLog);
        sw.Close();

        if (!System.IO.File.Exists(debugFileName))
          sw = System.IO.File.CreateText(debugFileName);
        else
          sw = System.IO.File.AppendText(debugFileName);

        sw.WriteLine(toLog);
        sw.Close();

      }
      if (DebugLogToScreen)
        Console.WriteLine(toLog);
    }
    #endregion

  }
}
