using System;
using System.Linq;

using Valreren.Business.Telegrams;
using Valreren.Framework.TelraVik;


namespace Valreren.Business.Slaves.ControllerSpecific
{
	/// <summary>
	/// Specialized Sequence handler that handles a Start Defrost request for Denso Controllers
	/// </summary>
	public class ControllerSequenceHandler_Denso_StartDefrost : ControllerCommandSequenceHandler
	{
		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="owner">
		/// Interface to the object that owns this sequencehandler
		/// </param>
		/// <param name="cc">
		/// Container command that is used to create this handler
		/// </param>
	    public ControllerSequenceHandler_Denso_StartDefrost(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
	        : base(owner, cc)
	    {
	    }

		/// <summary>
		/// Prepares the Standard and Acknowledged Sequence Lists with the HDR telegrams needed for the Start Defrost procedure
		/// </summary>
		/// <returns>
		/// The number of items in the sequence 
		/// </returns>
	    protected override int PrepareSequenceHDR()
	    {
	        // This is the only telegram this handler queues, and its reply handler goes straight
	        // to the end-of-sequence check.
	        SequenceData.AddStandardTelegram(GenerateTel_StartDefrost);

	        return SequenceData.StandardTelegramsCount;
	    }

		/// <summary>
		/// Not yet implemented
		/// </summary>
		/// <returns>
		/// Not returns: throws "not supported" exception
		/// </returns>
		protected override int PrepareSequenceLDR()
		{
			// Only the HDR path is usable, because asking this handler for an LDR sequence always
			// throws.
			throw new NotImplementedException("LDR not supported yet");
		}

		/// <summary>
		/// Generates a "Start Defrost" telegram
		/// </summary>
		/// <param name="sendTelegram">
		/// Out value, always set to true
		/// </param>
		/// <param name="replyhandler">
		/// Out value, always set to HandleTel_StartDefrost
		/// </param>
		/// <returns>
		/// Fully formed request to send to the container
		/// </returns>
		protected virtual ContainerTelegramRequest GenerateTel_StartDefrost(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;
			// HandleTel_StartDefrost does not look at the reply contents, so any reply is taken as
			// the end of this step.
			replyhandler = HandleTel_StartDefrost;

			// Tell the world about our upcoming transmission
			ReportProgress("Transmitting \"Start Defrost\" message");

            // Create data fields for message
            var telegramData = new byte[30];
            // A new byte array starts zero-filled, so only the positions set below hold non-zero
            // values and the rest of the 30 bytes stay zero.
            telegramData[0] = 0x00;
            telegramData[1] = 0x00;
            telegramData[2] = 0x00;
            telegramData[3] = 0x20;
            telegramData[20] = 0x01;
            
			// The request carries the bytes returned by the shared Denso packer, not telegramData
			// itself.
			byte[] slaveData = ControllerSequenceHandler_Denso.PackDensoTelegram(telegramData, 0x9A, 0);

			// Generate Request
			ContainerTelegramRequest ctr = new ContainerTelegramRequest(TelegramCommandType.SendData,
                                                                        timeout: new TimeSpan(0, 0, 2),
                                                                        container: 22,
                                                                        command: RCDCommand.CI_SpecificObjIn,
                                                                        slaveData: slaveData);

			return ctr;
		}

		/// <summary>
		/// Handles the reply to the "Start Defrost" telegram
		/// </summary>
		/// <param name="reply">
		/// Raw reply bytes from the container
		/// </param>
		/// <returns>
		/// Status of the handling of this sequence: In Progress, Completed or Failed
		/// </returns>
		protected virtual SequenceStatus HandleTel_StartDefrost(ContainerTelegramReply reply)
		{
			// No checking of the reply is performed
			return CheckEndOfSequence();
		}
	}
}
