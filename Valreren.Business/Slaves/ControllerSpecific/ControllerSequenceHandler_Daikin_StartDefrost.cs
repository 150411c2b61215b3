/*
 * Sends one fixed 22-byte command telegram and ends the sequence once its reply arrives.
 * PrepareSequenceHDR queues a generator callback, which builds the payload, attaches the reply
 * handler and picks the request form by slave type. The LDR path throws instead of preparing
 * telegrams.
 */
using System;

using Valreren.Framework.TelraVik;

using Valreren.Business.Telegrams;


namespace Valreren.Business.Slaves.ControllerSpecific
{
    public class ControllerSequenceHandler_Daikin_StartDefrost : ControllerCommandSequenceHandler
    {

        public ControllerSequenceHandler_Daikin_StartDefrost( IControllerSequenceHandlerOwner owner , ContainerCommand cc ) : base( owner , cc )
        {
        }

        protected override int PrepareSequenceHDR()
        {
            
            // Only the delegate is queued here; the payload is built later, when the sequence
            // calls the generator.
            SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateTel_StartDefrost), QueuePlacement.DontCare); 
          
            
             // One telegram was queued, so this normally returns 1.
             return SequenceData.StandardTelegramsCount;

        }

        protected override int PrepareSequenceLDR()
        {
            throw new NotImplementedException("LDR not supported yet");
        }

        /// <summary>
        /// Generate message
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_StartDefrost(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {

            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_StartDefrost);

            ReportProgress("Transmitting \"Start Defrost\" message" );

            // The array length must match the 22 passed to both request constructors below.
            byte[] ba = new byte[22];
            ba[0] = 5;
            for (int c = 1; c <= 20; c++) ba[c] = 0x00;
            ba[21] = 4;

            // RTE slaves get the extra RCDCommand argument; both forms use a two-second timeout.
            if (Owner.IsRTESlave())
            { // RTE
                return new ContainerTelegramRequest(TelegramCommandType.KinesisContainerCmd, new System.TimeSpan(0, 0, 2), 22, RCDCommand.SystemSlaveCmd, ba );
            }
            else
            { // MTE
                return new ContainerTelegramRequest(TelegramCommandType.KinesisContainerCmd, new System.TimeSpan(0, 0, 2), 22, ba );
            }
        }
        
        /// <summary>
        /// Handle reply
        /// </summary>
        protected virtual SequenceStatus HandleTel_StartDefrost(ContainerTelegramReply reply)
        {
            // The reply content is not inspected before checking for the end of the sequence.
            return CheckEndOfSequence();
        }

    }
}
