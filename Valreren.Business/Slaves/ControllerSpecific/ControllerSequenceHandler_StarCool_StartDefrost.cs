/*
 * Sends one start-defrost command over HDR and reports progress while it is transmitted. The
 * single queued telegram goes to slave address 0x14 with a fixed 22-byte payload. Its reply
 * handler does not read the reply and leaves the end of the sequence to CheckEndOfSequence.
 */
using System;

using Valreren.Business.Telegrams;
using Valreren.Utilities;
using Valreren.Framework;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    public class ControllerSequenceHandler_StarCool_StartDefrost : ControllerCommandSequenceHandler
    {
        public ControllerSequenceHandler_StarCool_StartDefrost(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc)
        { }


        protected override int PrepareSequenceHDR()
        {
            this.SequenceData.AddStandardTelegram(this.GenerateTel_StartDefrost, QueuePlacement.DontCare);
            return this.SequenceData.StandardTelegramsCount;
        }


        /// <summary>
        /// LDR is not supported here, and any call throws.
        /// </summary>
        protected override int PrepareSequenceLDR()
        {
            throw new NotImplementedException("LDR not supported yet");
        }


        /// <summary>
        /// Generate tel_DefrostStart
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_StartDefrost(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            // Progress is reported when the request is built, not when the reply arrives.
            sendTelegram = true;
            replyhandler = this.HandleTel_StartDefrost;

            base.ReportProgress("Transmitting \"Start Defrost\" message");

            // The fixed layout is 0x05 first, 20 zero bytes, then 0x04 last. There is no modem
            // variant and no master command.
            byte[] bytes = new byte[22];
            bytes[0] = 0x05;

            for (int i = 1; i <= 20; i++)
                bytes[i] = 0x00;

            bytes[21] = 0x04;

            return new ContainerTelegramRequest(commandType: TelegramCommandType.Query,
                                                maxDuration: TimeSpan.FromSeconds(2),
                                                slaveTargetAddress: 0x14,
                                                slaveData: bytes);
        }


        /// <summary>
        /// The reply's content is not examined, and CheckEndOfSequence from the base class returns
        /// the status.
        /// </summary>
        protected virtual SequenceStatus HandleTel_StartDefrost(ContainerTelegramReply reply)
        {
            return CheckEndOfSequence();
        }
    }
}
