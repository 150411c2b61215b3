using System;
using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves.ControllerSpecific
{
  /**************************************************************************//**
   * 
   * \brief     This class is used to implement container specific commands for Gree
   *            containers.
   * 
   *****************************************************************************/
  public class ControllerSequenceHandler_Gree_StartDefrost : ControllerCommandSequenceHandler
  {		 
    /**************************************************************************//**
     * \brief   Constructor.
     ******************************************************************************/
    public ControllerSequenceHandler_Gree_StartDefrost(IControllerSequenceHandlerOwner owner, ContainerCommand cc) : base(owner, cc)
    {
    }

    /**************************************************************************//**
     * \brief   Create the Defrost telegram
     * 
     * \return  Number of telegrams
     * 
     ******************************************************************************/
    protected override int PrepareSequenceHDR()
    {
      // Only the one defrost telegram is queued here. The count returned is whatever SequenceData
      // holds afterwards.
      SequenceData.AddStandardTelegram(GenerateTel_StartDefrost, QueuePlacement.DontCare);
      return this.SequenceData.StandardTelegramsCount;
    }

    /**************************************************************************//**
     * \brief   LDR is not supported for this command
     * 
     ******************************************************************************/
    protected override int PrepareSequenceLDR()
    {
      // Running this command on the LDR path always throws, so callers must not take it.
      throw new System.NotImplementedException("LDR not supported yet");
    }

    /**************************************************************************//**
    * 
    * \brief   Overrideable function to create the StartDefrost telegram
    * 
    * \param   sendTelegram    Set to true if the request shall be sent
    * \param   replyhandler    Handler for a possible reply
    * 
    * \return  The telegram request to send
    *
    *****************************************************************************/
    protected virtual ContainerTelegramRequest GenerateTel_StartDefrost(out bool sendTelegram, out SlaveReplyHandler replyhandler)
    {
      sendTelegram = true;
      replyhandler = new SlaveReplyHandler(HandleTel_StartDefrost);


      ReportProgress("Transmitting \"Start Defrost\" message");

      // C# zero-fills new arrays, so every index not assigned below is sent as 0x00.
      byte[] telData = new byte[40];

      telData[0] = 0x00;
      telData[1] = 0x00;
      telData[2] = 2;
      telData[3] = 0x00;
      telData[35] = 2;
      telData[36] = 0x00;

      // The request type passed in is StartDefrost; the packed bytes become the payload of the
      // request below.
      byte[] packedData = ControllerSequenceHandler_Gree.PackGreeTelegram(telData, (byte)ControllerRequestType.StartDefrost, 0);
      // The reply is awaited for 2 seconds (TimeSpan 0 h, 0 min, 2 s) and the request is sent as a
      // ModbusOverTCP command.
      return new ContainerTelegramRequest(TelegramCommandType.Command, new TimeSpan(0, 0, 2), ValrerenTelegramHeader.RCD_DST_OR, RCDCommand.ModbusOverTCP, 22, packedData);
    }

    /**************************************************************************//**
     * 
     * \brief   Overrideable function to handle the reply
     * 
     * \param   reply Telegram reply.
     * 
     * \return  Status.
     *
     *****************************************************************************/
    protected virtual SequenceStatus HandleTel_StartDefrost(ContainerTelegramReply reply)
    {
      // The reply content is never inspected. Any reply just moves the sequence on through
      // CheckEndOfSequence.
      return CheckEndOfSequence();
    }
  }
}
