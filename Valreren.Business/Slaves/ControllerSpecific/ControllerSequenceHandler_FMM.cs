using System;
using System.Collections.Generic;
using System.Linq;

using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;
using Valreren.Business.Broker;
using Valreren.Framework.Utilities;

namespace Valreren.Business.Slaves.ControllerSpecific
{
	/// <summary>
	/// Specialized Sequence handler that handles the polling for Flamenbeck FMM-320 controllers
	/// </summary>
	public class ControllerSequenceHandler_FMM : ControllerSequenceHandlerBase
	{

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="owner">
		/// Interface to the object that that owns this sequencehandler
		/// </param>
		/// <param name="cc">
		/// Container command that is used to create this handler
		/// </param>
		public ControllerSequenceHandler_FMM(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
			: base(owner, cc)
		{

		}

		/// <summary>
		/// Prepares the Standard and Acknowledget sequence Lists with the HDR telegrams needed to poll an FMM
		/// </summary>
		/// <returns>
		/// The number of items in the new sequence
		/// </returns>
		protected override int PrepareSequenceHDR()
		{
			// Check if we need to get modem info
			GetModemInfoIfNecessary();

			// Add Data requests that are needed (no duplicates)
			SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_ModuleListRead);
			// Both reads are added only when absent, so the count returned below may include
			// telegrams queued by an earlier preparation.
			SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_IOsignalsRead);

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
			// Only HDR polling is usable, because requesting an LDR sequence always throws.
			throw new NotImplementedException("LDR not supported yet");
		}

		/// <summary>
		/// Generates an "Module List Read" telegram request
		/// </summary>
		/// <param name="sendTelegram">
		/// Out value, always true
		/// </param>
		/// <param name="replyhandler">
		/// Out value, always "HandleTel_ModuleListRead"
		/// </param>
		/// <returns>
		/// Request to send to container
		/// </returns>
		protected virtual ContainerTelegramRequest GenerateTel_ModuleListRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;
			// Replies go to HandleTel_ModuleListRead, which calls Retransmit whenever a monitored
			// byte range has changed.
			replyhandler = HandleTel_ModuleListRead;

			return new ContainerTelegramRequest(TelegramCommandType.SendData,
												timeout: new TimeSpan(0, 0, 2),
												container: 2,
												slaveData: new byte[] { 0x6E, 0x09 });
		}

		/// <summary>
		/// Handles the result of a "ModuleListRead" telegram send to an FMM controller
		/// </summary>
		/// <param name="reply">
		/// Received bytes from the FMM
		/// </param>
		/// <returns>
		/// Current status of this sequence
		/// </returns>
		protected virtual SequenceStatus HandleTel_ModuleListRead(ContainerTelegramReply reply)
		{
			// This buffer is always 64 bytes, and which part of the reply fills it depends on the
			// modem path chosen below.
			byte[] ModuleList = new byte[64];

			// Check if we're connected to a GMaS modem server
			ISlaveModem slaveModem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

			int startPosition;

			// With an RTE modem the reply has one extra leading byte, so it needs 65 bytes and the
			// list starts at index 1; a direct reply needs 64 bytes and starts at 0.
			if (slaveModem != null && slaveModem.IsRTEModem)
			{
				// Received bytes from an FMM via a GMaS modem layout is different (leading zero)
				startPosition = 1;

				// Check if we have enough bytes
				if (reply.SlaveData.Length < 65)
					return SequenceStatus.SequenceInProgress;
			}
			else
			{
				startPosition = 0;

				// Check if we have enough bytes
				if (reply.SlaveData.Length < 64)
					return SequenceStatus.SequenceInProgress;
			}

			// Copy the bytes
			Array.Copy(sourceArray: reply.SlaveData,
					sourceIndex: startPosition,
					destinationArray: ModuleList,
					destinationIndex: 0,
					length: 64);

			// Check if this was a GMaS echo
			if (reply.ReplyType != ReplyType.EchoData
				|| ModuleList.Length < 64)
				return SequenceStatus.SequenceInProgress;

			// Check if 16-bits snapshot data has changed
			bool alarmtatusChanged = CheckMonitoredBytesChanged(ModuleList, 2, 2);
			// Both checks run before the test, so each one sees every reply even when the other
			// already reports a change.
			bool pemStatusChanged = CheckMonitoredBytesChanged(ModuleList, 26, 16);

			if (alarmtatusChanged || pemStatusChanged)
			{
				// Start new ModuleList request sequence
				Retransmit();
				return SequenceStatus.SequenceInProgress;
			}

			return SequenceStatus.SequenceInProgress;
		}

		/// <summary>
		/// Generates a "IO signals read" telegram request
		/// </summary>
		/// <param name="sendTelegram">
		/// Out value, always true
		/// </param>
		/// <param name="replyhandler">
		/// Out value, always "HandleTel_IOsignalsRead"
		/// </param>
		/// <returns>
		/// Request to send to container
		/// </returns>
		protected virtual ContainerTelegramRequest GenerateTel_IOsignalsRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;
			// Replies go to HandleTel_IOsignalsRead, which needs at least 7 reply bytes before it
			// forwards anything.
			replyhandler = HandleTel_IOsignalsRead;

			return new ContainerTelegramRequest(TelegramCommandType.SendData,
												timeout: new TimeSpan(0, 0, 2),
												container: 8,
												slaveData: new byte[] { 0x6E, 0x03, 0x01, 0x08 });
		}

		/// <summary>
		/// Handles the result of a "IOsignalsRead" telegram send to an FMM controller
		/// </summary>
		/// <param name="reply">
		/// Received bytes from the FMM
		/// </param>
		/// <returns>
		/// Current status of this sequence
		/// </returns>
		protected virtual SequenceStatus HandleTel_IOsignalsRead(ContainerTelegramReply reply)
		{
			// Check if we have enough bytes
			if (reply.SlaveData.Length < 7)
				return SequenceStatus.SequenceInProgress;

			// The four signal bytes are read from index 3, so the reply must hold at least 3 + 4 =
			// 7 bytes, as checked above.
			byte[] ioSignalData = new byte[4];

			// Copy the bytes
			Array.Copy(reply.SlaveData, 3, ioSignalData, 0, 4);

			// Check if this was a GMaS echo
			if (reply.ReplyType != ReplyType.EchoData
				|| ioSignalData.Length < 4)
				return SequenceStatus.SequenceInProgress;

			IFourpoleBrokerBusiness brokerBus = FourpoleBroker.BusinessInstance;

			// The broker receives the four raw IO bytes together with the FMM unit type and this
			// container's ID.
			brokerBus.HandleFourpoleSignalData(FourpoleUnitTypes.FMM, Owner.ContainerID, ioSignalData);

			return SequenceStatus.SequenceInProgress;
		}
	}
}
