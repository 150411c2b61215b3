/*
 * Polls an ISO container for status and turns each reply into temperature datapoints, alarms and a
 * controller message on the owner. The HDR path fetches modem info if needed and queues one
 * auto-status poll, whose reply goes to HandleDevicePoll. The LDR path queues a separate poll
 * whose reply goes to HandleDevicePollLDR. Both Prepare methods add their poll only if it is not
 * already present, so preparing again does not stack duplicate polls. Every handler path returns
 * Idle, so a poll reply queues no further telegrams, apart from the Retransmit call made when the
 * monitored alarm bytes change.
 */
using System;
using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves.ControllerSpecific
{
  /**************************************************************************//**
   * 
   * \brief     This class is used to implement container specific commands for ISO.
   * 
   *****************************************************************************/
  public class ControllerSequenceHandler_ISO : ControllerSequenceHandlerBase
  {		 
    /**************************************************************************//**
     * \brief   Constructor.
     ******************************************************************************/
    public ControllerSequenceHandler_ISO(IControllerSequenceHandlerOwner owner, ContainerCommand cc) : base(owner, cc)
    {
    }

    /**************************************************************************//**
     * \brief   Create the Gree ISO specific telegrams to log a container in 
     * 
     * \return  Number of telegrams
     * 
     ******************************************************************************/
    protected override int PrepareSequenceHDR()
    {
      GetModemInfoIfNecessary();

      SequenceData.AddStandardTelegramIfNotPresent(GenerateDevicePoll, QueuePlacement.DontCare);
      
      // The count covers every standard telegram in SequenceData, not just the poll added here.
      return SequenceData.StandardTelegramsCount;
    }

    /**************************************************************************//**
     * \brief   Create the LDR Device Poll
     * 
     ******************************************************************************/
    protected override int PrepareSequenceLDR()
    {
      SequenceData.AddStandardTelegramIfNotPresent(GenerateDevicePollLDR, QueuePlacement.DontCare);
      return this.SequenceData.StandardTelegramsCount;
    }


    /**************************************************************************//**
     * \brief   Create the Device Poll
     *  
     * 
     ******************************************************************************/
    internal ContainerTelegramRequest GenerateDevicePoll(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      sendTelegram = true;
      // Binding the handler here routes the reply to HandleDevicePoll, which holds all the
      // decoding for the HDR reply.
      replyhandler = new SlaveReplyHandler(HandleDevicePoll);
      return new ContainerTelegramRequest(TelegramCommandType.AutoStatus);
    }

    /**************************************************************************//**
     * \brief   Handle the answer from Device Poll
     *  
     * 
     ******************************************************************************/
    public SequenceStatus HandleDevicePoll(ContainerTelegramReply reply)
    {  
      //Don't do anything unless it is an auto reply
      if (reply.ReplyType != ReplyType.ReadBitStatus || reply.SlaveData.Length < 8)
        return SequenceStatus.Idle;

      //Check if the monitored alarm bits have changed status since the previous auto request
      //If so retransmit
      bool alarms1StatusChanged = CheckMonitoredBytesChanged(reply.SlaveData, 0, 2);
      // The two calls cover bytes 0-1 and bytes 5-7, which hold the supply-side readings and both
      // alarm bitfields decoded below.
      bool alarms3StatusChanged = CheckMonitoredBytesChanged(reply.SlaveData, 5, 3);

      if (alarms1StatusChanged || alarms3StatusChanged)
      {
        // The update stops here, so a reply with changed alarm bytes updates no datapoints or
        // alarms.
        Retransmit();  // The alarms changed - information not updated
        return SequenceStatus.Idle; 
      }


      // Process temperature data etc.
      int suppressFlowInt = reply.SlaveData[0] + ((reply.SlaveData[1] & 0x0F) << 8);
      // Fields are 12 bits packed across byte boundaries: suppress is byte 0 plus the low nibble
      // of byte 1, return is the high nibble of byte 1 plus byte 2 shifted by 4, and supply
      // follows the suppress layout in bytes 3-4. For example, bytes 0x B8 0x0B give suppress
      // 0xBB8 = 3000.
      int returnFlowInt = ((reply.SlaveData[1] & 0xF0) >> 4) + (reply.SlaveData[2] << 4);
      int supplyFlowInt = reply.SlaveData[3] + ((reply.SlaveData[4] & 0x0F) << 8);

      // The reply is dropped only when all three fields equal 2500; any other mix is processed.
      if (suppressFlowInt == 2500 && returnFlowInt == 2500 && supplyFlowInt == 2500) //sensor error on all sensors
        return SequenceStatus.Idle;

      // The top check already guarantees at least eight bytes, so this rejects only replies longer
      // than eight.
      if (reply.SlaveData.Length != 8)
        return SequenceStatus.Idle;


      //process data and update datapoints
      AlarmKey k;
      // 4095 is the all-ones 12-bit value. When suppress has it, sensor alarm 1 is raised and
      // nothing else in the reply is applied.
      if (suppressFlowInt == 4095)
      {
        k = new AlarmKey(AlarmGroupEnum.Sensor, 1); //sensor error alarm handling - sensor=suppress, supply, return
        AlarmBroker.UpdateAlarm(k, Owner, true, AlarmCreator.Slave, AlarmCreator.Slave.ToString());

        return SequenceStatus.Idle; //No Reading on Suppress, dont update anything
      }
      else
      {
        k = new AlarmKey(AlarmGroupEnum.Sensor, 1);
        // Any readable suppress value clears the same alarm key raised above.
        AlarmBroker.ClearAlarmCondition(k, Owner);
      }
      
      //0 is never sent from Gree to RM+

      if (suppressFlowInt != 0)
      {
        // Scaling trace: 3000 / 100 = 30, minus 25 gives 5, times 5 gives 25.0.
        Owner.UpdateDatapointValue(ContainerDataPoint.SuppressTemperature, (suppressFlowInt / 100.0 - 25.0) * 5.0, true, ErrorState.Valid);
      }

      // A zero field leaves that datapoint at its previous value.
      if (returnFlowInt != 0)
      {
        // Unlike suppress, a 4095 here writes 0 with ErrorState.None instead of raising an alarm.
        if (returnFlowInt == 4095)
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, (object)0, true, ErrorState.None);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, (returnFlowInt / 100.0 - 25.0) * 5.0, true, ErrorState.Valid);
      }

      if (supplyFlowInt != 0)
      {
        if (supplyFlowInt == 4095)
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, (object)0, true, ErrorState.None);
        else
          Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, (supplyFlowInt / 100.0 - 25.0) * 5.0, true, ErrorState.Valid);
      }

      //Combined bitfield
      byte alarms1 = (byte)(((reply.SlaveData[5] & 0xF0) >> 4) + ((reply.SlaveData[6] & 0x0F) << 4));
      // alarms1 takes the high nibble of byte 5 and the low nibble of byte 6, and alarms3 takes
      // the high nibble of byte 6 and the low nibble of byte 7, so each bitfield straddles two
      // bytes.
      byte alarms3 = (byte)(((reply.SlaveData[6] & 0xF0) >> 4) + ((reply.SlaveData[7] & 0x0F) << 4));
      AlarmBitHandler alarms = new AlarmBitHandler(0, 2, AlarmBitHandler.AlarmBitDistribution.LittleEndian, alarms3, alarms1);

      // Sixteen indices match the two bytes handed to AlarmBitHandler; each bit is written every
      // poll, so cleared bits reset their alarms.
      for (int i = 0; i <= 15; i++)
      {
        DoUpdateAlarm(AlarmGroupEnum.GreeCommonAlarm, i, alarms.IsAlarmSet(i) , AlarmPriorityEnum.HighAlarm);
      }

      // Update items retrieved from the ISO container, e.g. messages, defrost, control signals.
      string containerMessage = "";
      bool defrost;

      // Bit 0 of byte 5 takes priority; when it is set, the shutdown state in byte 4 is not read.
      if ((reply.SlaveData[5] & 0x01) > 0)
      {
        containerMessage = "Defrost";
        defrost = true;
      }
      else
      {
        defrost = false;
        // The high nibble of byte 4 sits just above the low nibble used by the supply field.
        int AlarmShutdownState = (reply.SlaveData[4] & 0xF0) >> 4;        
        
        // Values without a case leave the message empty.
        switch (AlarmShutdownState)
        {
          case 0:
            containerMessage = "Power off";
            break;

          case 8:
            containerMessage = "Alarm shutdown";
            break;

          case 10:
            containerMessage = "Heat max";
            break;

          case 11:
            containerMessage = "Heat reduced";
            break;

          case 12:
            containerMessage = "Fan reduced";
            break;

          case 13:
            containerMessage = "Modulation";
            break;

          case 14:
            containerMessage = "Cool reduced";
            break;

          case 15:
            containerMessage = "Cool max";
            break;
        }
      }

      // An empty message is still written, with ErrorState.None, so a stale message from an
      // earlier poll is replaced.
      if (containerMessage.Length > 0)        
        Owner.UpdateDatapointValue(ContainerDataPoint.CM_ControllerMessage, containerMessage, true, ErrorState.Valid);
      else        
        Owner.UpdateDatapointValue(ContainerDataPoint.CM_ControllerMessage, "", true, ErrorState.None);

      Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, (object)defrost, true, ErrorState.None);
      
      return SequenceStatus.Idle; // no telegrams on auto requests
    }


    /**************************************************************************//**
     * \brief   Create the Device Poll
     *  
     * 
     ******************************************************************************/
    private ContainerTelegramRequest GenerateDevicePollLDR(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      sendTelegram = true;
      // LDR replies go to their own handler, which uses a different byte layout.
      replyhandler = new SlaveReplyHandler(HandleDevicePollLDR);
      return new ContainerTelegramRequest(TelegramCommandType.AutoStatus);
    }

    /**************************************************************************//**
     * \brief   Handle the answer from Device Poll
     *  
     * 
     ******************************************************************************/
    private SequenceStatus HandleDevicePollLDR(ContainerTelegramReply reply)
    {
      //Convert temperature
      if (reply.SlaveData.Length == 6)
      {
        // The LDR layout has one byte per temperature, at indices 3 to 5, and only six-byte
        // replies are used.
        int supplyFlowInt = reply.SlaveData[4];
        int returnFlowInt = reply.SlaveData[3];
        int suppressFlowInt = reply.SlaveData[5];

        // Trace for a byte of 100: 100 / 2 = 50, minus 20 gives 30, times 100 gives 3000.
        double suppressFlowDouble = (100 * ((double)suppressFlowInt / 2 - 20));
        double returnFlowDouble = (100 * ((double)returnFlowInt / 2 - 20));
        double supplyFlowDouble = (100 * ((double)supplyFlowInt / 2 - 20));

        // Continuing the trace: (3000 - 3200) * 5 / 9 gives about -111.1, the value stored in the
        // datapoint.
        suppressFlowDouble = (suppressFlowDouble - 3200.0) * 5.0 / 9.0;
        returnFlowDouble = (returnFlowDouble - 3200.0) * 5.0 / 9.0;
        supplyFlowDouble = (supplyFlowDouble - 3200.0) * 5.0 / 9.0;
        Owner.UpdateDatapointValue(ContainerDataPoint.SuppressTemperature, suppressFlowDouble, true, ErrorState.Valid);
        Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, returnFlowDouble, true, ErrorState.Valid);
        Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, supplyFlowDouble, true, ErrorState.Valid);
      }
      // Replies of any other length update nothing and still return Idle.
      return SequenceStatus.Idle; // no telegrams on auto requests
    }
  }
}
