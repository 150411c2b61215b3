/*
 * Sends a single "start defrost" telegram: PrepareSequenceHDR queues one generator that reports
 * progress and builds a special-device read of ASCII "@03" with an 8 s timeout, and the reply
 * handler simply defers to CheckEndOfSequence. LDR throws.
 */
#pragma warning disable 1591

using System;



using Valreren.Business.Telegrams;



using Valreren.Framework.Business.Interfaces;

using Valreren.Framework.TelraVik;



namespace Valreren.Business.Slaves.ControllerSpecific

{

	public class ControllerSequenceHandler_CarrierAndMP3000_StartDefrost : ControllerCommandSequenceHandler

	{

		public ControllerSequenceHandler_CarrierAndMP3000_StartDefrost(IControllerSequenceHandlerOwner owner, ContainerCommand cc) :

			base(owner, cc)

		{ }





		protected override int PrepareSequenceHDR()

		{

			SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateTel_StartDefrost), QueuePlacement.DontCare);



			return SequenceData.StandardTelegramsCount;

		}

		protected override int PrepareSequenceLDR()

		{

			throw new NotImplementedException("LDR not supported yet");

		}





		/// <summary>
		/// Virtual, as is the reply handler, so a derived handler can change the request or the
		/// reply check.
		/// </summary>
		protected virtual ContainerTelegramRequest GenerateTel_StartDefrost(out bool sendTelegram, out SlaveReplyHandler replyhandler)

		{

			sendTelegram = true;

			replyhandler = HandleTel_StartDefrost;

			ReportProgress("Transmitting \"Start Defrost\" message");



			return new ContainerTelegramRequest(TelegramCommandType.Read, new TimeSpan(0, 0, 8), System.UInt16.MaxValue, RCDCommand.RCD_SPECIAL_DEVICE, new[] { (byte)'@', (byte)'0', (byte)'3' });

		}





		protected virtual SequenceStatus HandleTel_StartDefrost(ContainerTelegramReply reply)

		{

			return CheckEndOfSequence();

		}



	}

}
