/*
 * Reads status from Daikin reefer controllers by queuing up to three query telegrams (software,
 * hardware and, for some controller types, humidity control) and decoding each reply into
 * container datapoints through Owner. Each GenerateTel_ method builds a request and returns,
 * through its out parameter, the handler for its reply. Every handler first allows for the extra
 * leading byte an RTE modem adds, then reads fixed byte positions. Datapoints written by one
 * handler feed others: the stored controller type chooses the humidity request and which fan byte
 * is read, and the stored fan status decides whether HighFrequency is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Valreren.Business.Telegrams;
using Valreren.Framework;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;
using Valreren.Business.Alarms;
using Valreren.Business.ControllerTypes;


namespace Valreren.Business.Slaves.ControllerSpecific
{
    /// <summary>
    /// Status reads for Daikin controllers run over HDR only, since PrepareSequenceLDR throws.
    /// </summary>
    public class ControllerSequenceHandler_Daikin : ControllerSequenceHandlerBase
    {
        public ControllerSequenceHandler_Daikin(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc)
		{ }


        /// <summary>
        /// Builds the HDR queue and returns the number of standard telegrams in it. Telegrams
        /// already present are not added again. The humidity read is added only when the stored
        /// controller type parses and is not DaikinB310, DaikinDA580 or DaikinDA580Horizon. If no
        /// type is stored or it fails to parse, the humidity read is left out.
        /// </summary>
        protected override int PrepareSequenceHDR()
		{
            // Re-request general, hardware, software, etc. if not done yet
            GetModemInfoIfNecessary(); // If not done yet

			//############## CHANGED FOR XML READ ########################
			IDataPoint dpCtrlType = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.ControllerTypeEnum);
			if (dpCtrlType != null)
			{
				ReeferControllerType ct;
				if (Enum.TryParse(dpCtrlType.ValueNoUnitString, out ct))
				{

					if (ct != ReeferControllerType.DaikinB310 &&
						ct != ReeferControllerType.DaikinDA580 &&
						ct != ReeferControllerType.DaikinDA580Horizon)
						this.SequenceData.AddStandardTelegramIfNotPresent(this.GenerateTel_HumidityControlRead,
							QueuePlacement.DontCare);
				}
			}



			this.SequenceData.AddStandardTelegramIfNotPresent(this.GenerateTel_SoftwareRead,
                                                              QueuePlacement.DontCare);

            this.SequenceData.AddStandardTelegramIfNotPresent(this.GenerateTel_HardwareRead,
                                                              QueuePlacement.DontCare);

			
            return this.SequenceData.StandardTelegramsCount;
		}


		/// <summary>
		/// LDR sequences are not available for this controller, so any call throws
		/// NotImplementedException.
		/// </summary>
		protected override int PrepareSequenceLDR()
		{
			throw new NotImplementedException("LDR not supported yet");
		}


        /// <summary>
		/// Generate tel_software read
		/// </summary>
		protected virtual ContainerTelegramRequest GenerateTel_SoftwareRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			// Always sent, and the reply goes to HandleTel_SoftwareRead.
			sendTelegram = true;
			replyhandler = this.HandleTel_SoftwareRead;

			ISlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

            // With no modem datapoint or an LS modem, the request carries no master command. Any
            // other modem gets RCDCommand.Call. Address and payload are the same in both branches.
            if (modem == null || modem.IsLSModem)
            {
                return new ContainerTelegramRequest(
                    commandType: TelegramCommandType.Query,
                    maxDuration: TimeSpan.FromSeconds(2),
                    slaveTargetAddress: 0x41,
                    slaveData: new byte[] { 0x11, 0x00, 0x00, 0x00, 0x00 });
            }
            else
            {
                return new ContainerTelegramRequest(
                    commandType: TelegramCommandType.Query,
                    maxDuration: TimeSpan.FromSeconds(2),
                    slaveTargetAddress: 0x41,
                    masterCommand: RCDCommand.Call,
                    slaveData: new byte[] { 0x11, 0x00, 0x00, 0x00, 0x00 });
            }
        }


		/// <summary>
		/// Decodes the software reply into return temperature, controller mode, sensor offsets,
		/// flow settings, high frequency, DTMS strategy, operational mode, two controller types,
		/// running hours, serial number and alarms. Replies that are too short or not of standard
		/// type end the step without writing anything.
		/// </summary>
		protected virtual SequenceStatus HandleTel_SoftwareRead(ContainerTelegramReply reply)
		{
            byte[] buffer = new byte[64];
            ISlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

            int offset = 0;
            // An RTE modem prepends one byte, so its reply must hold 65 bytes and copying starts
            // at index 1. Other modems, or no modem, need 64 bytes copied from index 0.
            if (modem != null && modem.IsRTEModem)
            {
                // bytes from rtemodem arrive offset with 0 on start!
                offset = 1;
                if (reply.SlaveData.Length < 65)
                    return SequenceStatus.EndProcessingFinished;
            }
            else
            {
                if (reply.SlaveData.Length < 64)
                    return SequenceStatus.EndProcessingFinished;
            }

            // Exactly 64 bytes are copied, so any extra reply bytes are ignored.
            Array.Copy(reply.SlaveData, offset, buffer, 0, 64);

            if (reply.ReplyType != ReplyType.Standard || buffer.Length < 64)
	            return SequenceStatus.EndProcessingFinished;

			// Check for fixed contents that have changed - if so, we might not be communicating with the correct reefer container!!
            if (this.CheckMonitoredBytesChanged(buffer, 0x02, 2) ||
                this.CheckMonitoredBytesChanged(buffer, 0x1A, 16))
            {
                // Asks for the telegram again and returns before any datapoint is written for this
                // reply. Bytes 0x02-0x03 are the ones converted into return temperature just
                // below, and bytes 0x1A-0x29 are the alarm bytes read at the end.
                this.Retransmit();
                return SequenceStatus.EndProcessingFinished;
            }

			// Return temperature comes from bytes 0x02-0x03, scaled by ConvertDaikin16BitSensor.
			Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp,
                                       ConvertDaikin16BitSensor(buffer[0x02], buffer[0x03]),
									   noError: true,
									   errorState: ErrorState.Initialized
									   );

			// This variable is reused as the text for DtmSwitch and ControllerOperationalMode
			// below. Each switch assigns it before its write.
			string controllerMode;
            // Only the low nibble of byte 42 selects the mode, e.g. 0x3D gives 0x0D, Modulation.
            // Nibbles 1 to 7 have no case and become text such as "Unknown mode: 3".
            switch (buffer[42] & 0x0F) // mask out the upper 4 bits
			{
                case 0x00: controllerMode = "Power Off"; break;  // start up screen(blinking) and cool test
				case 0x08: controllerMode = "Alarm shutdown" ; break;

                case 0x09: controllerMode = "Defrost"; break;  // on cool and start screen

                case 0x0A: controllerMode = "Heat max"; break;
                case 0x0B: controllerMode = "Heat reduced"; break;  // start screen and cool test

                case 0x0C: controllerMode = "Fan reduction"; break;
                case 0x0D: controllerMode = "Modulation"; break;  // start and cool                

                case 0x0E: controllerMode = "Cool reduced"; break;

                case 0x0F: controllerMode = "Cool max"; break;

                default:
                    controllerMode = "Unknown mode: " + (buffer[42] & 0x0F);
                    break;
            }
            Owner.UpdateDatapointValue(ContainerDataPoint.ControllerMode,
                                        controllerMode,
                                        noError: true,
                                        errorState: ErrorState.Initialized);

            // Assumption: If the controller deactivated the offsets, the are reported as 0xFF
			//Actually there seem to be default values of 5
			if (buffer[0x35] != 0xFF)
                Owner.UpdateDatapointValue(ContainerDataPoint.SupplySensorOffsetTemp,
                                            (buffer[0x35] - 50) / 10.0,
											noError: true,
											errorState: ErrorState.Initialized);
            else
            {
				// 0xFF marks the offset as unavailable. If the datapoint exists, it is set to 0
				// with noError false and ErrorState.NoError. If it does not exist, nothing is
				// written. Any other byte gives (byte - 50) / 10, e.g. 55 gives 0.5 and 50 gives
				// 0.
				IDataPoint supplyOffsetPoint = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.SupplySensorOffsetTemp);
				if (supplyOffsetPoint != null)
					Owner.UpdateDatapointValue(ContainerDataPoint.SupplySensorOffsetTemp,
												0,
												noError: false,
												errorState: ErrorState.NoError);
			}

            // Byte 0x36 uses the same scaling and 0xFF rule as the supply offset, e.g. 45 gives
            // -0.5.
            if (buffer[0x36] != 0xFF)
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnSensorOffsetTemp,
                                            (buffer[0x36] - 50) / 10.0,
                                            noError: true,
                                            errorState: ErrorState.Initialized);
			else
			{
				IDataPoint returnOffsetPoint = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.ReturnSensorOffsetTemp);
				if (returnOffsetPoint != null)
					Owner.UpdateDatapointValue(ContainerDataPoint.ReturnSensorOffsetTemp,
						0,
						noError: false,
						errorState: ErrorState.NoError);
			}

            // Byte 0x37 uses the same (byte - 50) / 10 rule, and 0xFF clears an existing
            // datapoint.
            if (buffer[0x37] != 0xFF)
                Owner.UpdateDatapointValue(ContainerDataPoint.PhOffsetTemp,
                                            (buffer[0x37] - 50) / 10.0,
											noError: true,
											errorState: ErrorState.Initialized);
			else
			{
				IDataPoint phOffsetPoint = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.PhOffsetTemp);
				if (phOffsetPoint != null)
					Owner.UpdateDatapointValue(ContainerDataPoint.PhOffsetTemp,
												0,
												noError: false,
												errorState: ErrorState.NoError);
			}

			// Flow air rate is byte * 10 / 100, e.g. 25 gives 2.5. A byte of 0xFF goes to the
			// clearing branch.
			if (buffer[0x38] != 0xFF)
				Owner.UpdateDatapointValue(ContainerDataPoint.FlowAirRateOption,
                                            buffer[0x38] * 10.0 / 100,
											noError: true,
											errorState: ErrorState.Initialized);
			else
			{
				IDataPoint flowAirRateOptionPoint = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.FlowAirRateOption);
				if (flowAirRateOptionPoint != null)
					Owner.UpdateDatapointValue(ContainerDataPoint.FlowAirRateOption,
												0,
												noError: false,
												errorState: ErrorState.NoError);
			}

			// The value is (byte * 10 - 70) / 100, e.g. 20 gives 1.3 and 7 gives 0.
			if (buffer[0x39] != 0xFF) // note if this value is not available we want to make sure it says not available somehow so that the adjusted CFR depending on this does as well
				Owner.UpdateDatapointValue(ContainerDataPoint.FlowElectricalLoadSelection,
                                            (buffer[0x39] * 10.0 - 70) / 100,
											noError: true,
											errorState: ErrorState.Initialized);
			else
			{
				IDataPoint flowWattagePoint = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.FlowElectricalLoadSelection);
				if (flowWattagePoint != null)
					Owner.UpdateDatapointValue(ContainerDataPoint.FlowElectricalLoadSelection,
												0,
												noError: false,
												errorState: ErrorState.NoError);
			}

			// High Frequency (given as a percent) - This also defined the Fluximiter value in the Bitstream
			bool dtmSensorHigh = true;
			// Reads the fan status already stored by HandleTel_HumidityControlRead. If that
			// datapoint is missing, dtmSensorHigh stays true and byte 0x3A is reported as is. Only
			// the text "on", in any letter case, counts as on.
			IDataPoint onOff = ((IReeferContainer)Owner).GetDataPoint(ContainerDataPoint.HumidityControlFanStatus);
			if (onOff != null)
				dtmSensorHigh = onOff.ValueNoUnitString.ToLower().Equals("on");
				

			// When the fan is off, 0 is written with ErrorState.NoError instead of the raw byte
			// 0x3A.
			if (dtmSensorHigh)
				Owner.UpdateDatapointValue(ContainerDataPoint.HighFrequency,
                                            (double)buffer[0x3A],
											noError: true,
											errorState: ErrorState.Initialized);
			else
				Owner.UpdateDatapointValue(ContainerDataPoint.HighFrequency,
											0, //we need something to kick the values out of the list if they have been there before
											noError: true,
											errorState: ErrorState.NoError);


            // The top two bits of byte 0x3B give the strategy, e.g. 0xC2 >> 6 = 3 gives "DTMS
            // II(G) ON". A value of 0 sets the text to empty.
            switch (buffer[0x3B] >> 6) // Strategy
            {
                case 0:
                    controllerMode = string.Empty;
                    break;
                case 1:
                    controllerMode = "DTMS II(G) permanent OFF";
                    break;
                case 2:
                    controllerMode = "DTMS II(G) selected = OFF";
                    break;
                case 3:
                    controllerMode = "DTMS II(G) ON";  // note - setting to DMS.. makes no sense, it keeps Thermostatic Ctrl as a separate choice
                    break;
                default:
                    controllerMode = "Unknown mode: " + (buffer[0x3B] & 0xC0);
                    break;
            }
            Owner.UpdateDatapointValue(ContainerDataPoint.DtmSwitch,
                                        controllerMode,
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			// Mode
			bool ucinfoDefrost = false;
			// The low nibble of the same byte 0x3B gives the mode, e.g. 0xC2 gives 2, Modulation.
			// Only nibble 0 sets ucinfoDefrost, which is written to Generic_General_Defrosting, so
			// every other mode reports not defrosting.
			switch (buffer[0x3B] & 0x0F)
			{
				case 0x00: controllerMode = "Defrost" ;ucinfoDefrost = true; break;
				case 0x01: controllerMode = "Full cool" ; break;
				case 0x02: controllerMode = "Modulation"; break;
				case 0x03: controllerMode = "Thermo off"; break;
				case 0x04: controllerMode = "Remote unit off"; break;
				case 0x05: controllerMode = "Unit off"; break;
				case 0x06: controllerMode = "Emgcy. stop"; break;
				case 0x07: controllerMode = "Emgcy. shut down"; break;
				case 0x08: controllerMode = "Manual check"; break;
				case 0x09: controllerMode = "Short PTI"; break;
				case 0x0A: controllerMode = "Full PTI"; break;
				case 0x0B: controllerMode = "Emgcy. stop in PTI"; break;
				case 0x0C: controllerMode = "Stop in PTI"; break;
				case 0x0D: controllerMode = "Heating"; break;
				case 0x0E: controllerMode = "Non control"; break;
				case 0x0F: controllerMode = "Elect. pwr. off"; break;
                default:
                    controllerMode = "Unknown mode: " + (buffer[0x3B] & 0x0F);
                    break;
            }
            Owner.UpdateDatapointValue(ContainerDataPoint.ControllerOperationalMode,
                                        controllerMode,
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting,
										ucinfoDefrost,
										noError: true,
										errorState: ErrorState.Initialized);

            // The upper nibble of byte 0x3C identifies the controller by hardware version, e.g.
            // 0x4B passes 4. The lower nibble gives running hours below as nibble * 3 + 3, e.g.
            // 0x4B gives 11 * 3 + 3 = 36 hours.
            ReeferControllerType type = DaikinControllerTypeGenerator.GetDaikinControllerType(
                                           DaikinVersionIndicators.HardwareVersion,
                                           (byte)(buffer[0x3C] >> 4));

            string notAvailableString;
            bool block;
            ReeferControllerType existingDatapointValue;
            // ControllerTypeEnum is written as the type's name. This happens only when no type is
            // stored, the stored one fails to parse, or it differs. None writes nothing.
            // PrepareSequenceHDR and the humidity methods parse this stored name.
            if (type != ReeferControllerType.None)
			{
				notAvailableString = type.ToString();
				block = true;

                object existingTypeObject = Owner.GetDataPointValue(ContainerDataPoint.ControllerTypeEnum);
                if (existingTypeObject != null)
                {
					if (Enum.TryParse(existingTypeObject.ToString(), out existingDatapointValue))
					{
						block = (existingDatapointValue != type);
					}
                }
                if (block)
					Owner.UpdateDatapointValue(ContainerDataPoint.ControllerTypeEnum,
												notAvailableString,
												noError: false,
												errorState: ErrorState.Initialized);
			}


			// hard clock - run hours
			Owner.UpdateDatapointValue(ContainerDataPoint.GeneralRunningHours,
                                        TimeSpan.FromHours(((buffer[0x3C] & 0x0F) * 3 + 3)),
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			//get serial number
            string sNo = buffer[0x01].ToString("X2") + buffer[0x3D].ToString("X2");
            // The serial is the hex of byte 0x01 followed by byte 0x3D, two digits each, e.g. 0x12
            // and 0xAB give "12AB".
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSerial, sNo,
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			// A second lookup uses byte 0x3F by RDC version. This type is stored in
			// GeneralControllerType as the enum value, not as text, and again only when it differs
			// from what is stored.
			type = DaikinControllerTypeGenerator.GetDaikinControllerType(DaikinVersionIndicators.VersionForRDC, 
                                                                         buffer[0x3F]);

			if (type != ReeferControllerType.None)
			{
				block = true;
				object existingTypeObject = Owner.GetDataPointValue(ContainerDataPoint.GeneralControllerType);
				if (existingTypeObject != null)
				{
					// The stored value is cast directly, so it must already hold a
					// ReeferControllerType, as the write below stores.
					existingDatapointValue = (ReeferControllerType)existingTypeObject;
					block = (existingDatapointValue != type);
				}
				if (block)
					Owner.UpdateDatapointValue(ContainerDataPoint.GeneralControllerType,
												type,
												noError: false,
												errorState: ErrorState.Initialized);
			}

			// pick off alarms
			// on or on / off used to trip  (on = there, on/off = not there)
			List<int> alertNumbers = new List<int>();
			// Collects every nonzero byte from 0x1A-0x29 (16 bytes) as an alarm code. Duplicates
			// are kept, but only membership is tested.
			for (int x = 0x1A; x < 0x2A; x++)
				if (buffer[x] > 0)
					alertNumbers.Add(buffer[x]);

			// Every one of the 112 alarm datapoints that has condition variants is updated on each
			// reply. An alarm no longer reported is passed as false. Alarm code 1 is ReeferAlarm1,
			// code 2 the next datapoint, and so on.
			for (int alarmNum = (int)ContainerDataPoint.ReeferAlarm1; alarmNum < (int)ContainerDataPoint.ReeferAlarm1 + 112; alarmNum++)
			{
				// GetConditionVariants receives the zero-based alarm index and 4. Datapoints with
				// no variants are skipped and not touched.
				Dictionary<string, int> conditions = AlarmParamsFactory.GetConditionVariants(alarmNum - (int)ContainerDataPoint.ReeferAlarm1, 4);

				if (conditions.Count == 0)
				{
					continue; // nothing defined on this datapoint number
				}

				// An alarm is active when its index + 1 was reported, e.g. a byte of 5 sets
				// ReeferAlarm1 + 4. Every alarm here is low priority in the DaikinIVAP group.
				DoUpdateAlarm(AlarmGroupEnum.DaikinIVAP, alarmNum, alertNumbers.Contains(alarmNum - (int)ContainerDataPoint.ReeferAlarm1 + 1), AlarmPriorityEnum.Low);

			}

			return SequenceStatus.EndProcessingFinished;
		}

        /// <summary>
        /// Bits 2-13 of MSByte:LSByte form a 12-bit two's-complement value in steps of 0.0625. For
        /// example, 0x01, 0x90 gives 0x0190 &amp; 0x3FFC = 400, and 400 &gt;&gt; 2 = 100, so the
        /// result is 6.25. For 0xFF, 0xFC the masked word is 0x3FFC, and &gt;&gt; 2 gives 0xFFF.
        /// Its sign bit is set, and ~(0xFFE) &amp; 0xFFF = 1, so the result is -0.0625.
        /// </summary>
        private static double ConvertDaikin16BitSensor(byte MSByte, byte LSByte)
        {
            int negative = 1;
            int value = (MSByte << 8) | LSByte;
            /* Clear upper 2 bits and lower 2 bits */
            value = (value & 0x3ffc) >> 2;

            // Bit 11 is the sign. The magnitude is recovered by undoing two's complement within 12
            // bits.
            if ((value & 0x800) == 0x800) 
            {
                negative = -1;
                value = ~(value - 1) & 0xfff;
            }

            return negative * (0.0625 * value);
        }
	

		/// <summary>
		/// The hardware read goes to slave address 0x23 and follows the same modem rule as the
		/// software read. No modem or an LS modem sends without a master command, and other modems
		/// use RCDCommand.Call.
		/// </summary>
		protected virtual ContainerTelegramRequest GenerateTel_HardwareRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;
			replyhandler = this.HandleTel_HardwareRead;

            ISlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

            byte[] requestBytes = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00 };

            if (modem == null || modem.IsLSModem)
            {
                return new ContainerTelegramRequest(
                commandType: TelegramCommandType.Query,
                maxDuration: TimeSpan.FromSeconds(2),
                slaveTargetAddress: 0x23,
                slaveData: requestBytes);
            }
            else
            {
                return new ContainerTelegramRequest(
                    commandType: TelegramCommandType.Query,
                    maxDuration: TimeSpan.FromSeconds(2),
                    slaveTargetAddress: 0x23,
                    masterCommand: RCDCommand.Call,
                    slaveData: requestBytes);
            }
        }


		/// <summary>
		/// Decodes the hardware reply into supply, return, evaporator and ambient temperatures
		/// (byte pairs 0x00-0x07), plus fresh-air flow and damper position. Short or non-standard
		/// replies write nothing. Unlike the software reply, no monitored bytes are checked here.
		/// </summary>
		protected virtual SequenceStatus HandleTel_HardwareRead(ContainerTelegramReply reply)
		{
			byte[] buffer = new byte[34];
            ISlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

            int offset = 0;
            // An RTE modem needs 35 bytes copied from index 1, and other modems need 34 from index
            // 0.
            if (modem != null && modem.IsRTEModem)
            {
                // bytes from rtemodem arrive offset with 0 on start!
                offset = 1;
                if (reply.SlaveData.Length < 35)
                    return SequenceStatus.EndProcessingFinished;
            }
            else
            {
                if (reply.SlaveData.Length < 34)
                    return SequenceStatus.EndProcessingFinished;
            }
            Array.Copy(reply.SlaveData, offset, buffer, 0, 34);

            if (reply.ReplyType != ReplyType.Standard || buffer.Length < 34)
	            return SequenceStatus.EndProcessingFinished;

			Owner.UpdateDatapointValue(ContainerDataPoint.SupplySensorPhysicalTemp,
                                        ConvertDaikin16BitSensor(buffer[0x00], buffer[0x01]),
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			Owner.UpdateDatapointValue(ContainerDataPoint.ReturnSensorPhysicalTemp,
                                        ConvertDaikin16BitSensor(buffer[0x02], buffer[0x03]),
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_EvaporatorTemp,
                                        ConvertDaikin16BitSensor(buffer[0x04], buffer[0x05]),
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			// Ambient temperature comes from 0x06-0x07. Below, byte 0x15 gives fresh-air flow as
			// floor(byte / 2.54), e.g. 100 gives 39.37, floored to 39. Byte 0x16 gives damper
			// position as byte * 0.25, e.g. 200 gives 50.
			Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp,
                                        ConvertDaikin16BitSensor(buffer[0x06], buffer[0x07]),
                                        noError: true,
                                        errorState: ErrorState.Initialized);

			//0x08 and 0x09 skipped as alway 0x00 0x00


			//we actually need to floor these to be semantically correct
			Owner.UpdateDatapointValue(ContainerDataPoint.FreshAir_VolumetricFlow,
                                        Math.Floor(buffer[0x15] / 2.54),
										noError: true,
										errorState: ErrorState.Initialized);

			// Damper progress
			Owner.UpdateDatapointValue(ContainerDataPoint.FreshAir_AM100Percent,
                                        buffer[0x16] * .25,
                                        noError: true,
                                        errorState: ErrorState.Initialized);

            return SequenceStatus.EndProcessingFinished;
        }

		/// <summary>
		/// Generate request for reading running status (on/off)
		/// </summary>
		protected virtual ContainerTelegramRequest GenerateTel_HumidityControlRead(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			// Always sent, and the reply goes to HandleTel_HumidityControlRead.
			sendTelegram = true;
			replyhandler = this.HandleTel_HumidityControlRead;

            ISlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

            // The payload depends on the stored controller type name. Byte 0 is always 0x07, and
            // bytes 1-4 are picked per controller family. Null is returned instead of a request if
            // no type is stored, it fails to parse, or it is not one of the listed Daikin types.
            object type = Owner.GetDataPointValue(ContainerDataPoint.ControllerTypeEnum);
            if (type != null)
            {
                ReeferControllerType controller;
                if (Enum.TryParse(type.ToString(), out controller))
                {
                    byte[] requestBytes = new byte[5];
                    requestBytes[0] = 0x07;
                    switch (controller)
                    {
                        case ReeferControllerType.DaikinKoolStar:
                            requestBytes[1] = 0xF0;
                            requestBytes[2] = 0xFF; ;
                            requestBytes[3] = 0xF2; // Humidity control Daik KS                    
                            requestBytes[4] = 0xF8;
                            break;

                        case ReeferControllerType.DaikinKoolstarHeat:
                        case ReeferControllerType.DaikinKoolstarHeatCI:
                            requestBytes[1] = 0xF0;
                            requestBytes[2] = 0xFF;
                            requestBytes[3] = 0xF3;
                            requestBytes[4] = 0x06;
                            break;

                        case ReeferControllerType.DaikinKoolstarMaxCI:
                        case ReeferControllerType.DaikinKoolstarLiteCI:
                        case ReeferControllerType.DaikinKoolstarMaxHE:
                            requestBytes[1] = 0x0D;
                            requestBytes[2] = 0xFF;
                            requestBytes[3] = 0xFF;
                            requestBytes[4] = 0xFF;
                            break;

                        case ReeferControllerType.DaikinKoolstarMaxHE_CA:
                            requestBytes[1] = 0x03;
                            requestBytes[2] = 0xFF;
                            requestBytes[3] = 0xFF;
                            requestBytes[4] = 0xFF;
                            break;

                        default:
                            return null;
                    }

                    // This read goes to address 0x81 and follows the same modem rule as the other
                    // reads.
                    if (modem == null || modem.IsLSModem)
                        return new ContainerTelegramRequest(commandType: TelegramCommandType.Query,
                                                            maxDuration: TimeSpan.FromSeconds(2),
                                                            slaveTargetAddress: 0x81,
                                                            slaveData: requestBytes);

                    return new ContainerTelegramRequest(commandType: TelegramCommandType.Query,
                                                        maxDuration: TimeSpan.FromSeconds(2),
                                                        slaveTargetAddress: 0x81,
                                                        masterCommand: RCDCommand.Call,
                                                        slaveData: requestBytes);
                }
            }

            return null;
		}


		/// <summary>
		/// Sets HumidityControlFanStatus to "On" or "Off" from one reply byte chosen by controller
		/// type, and any nonzero value counts as on. HandleTel_SoftwareRead reads this stored text
		/// to decide whether HighFrequency is reported.
		/// </summary>
		protected virtual SequenceStatus HandleTel_HumidityControlRead(ContainerTelegramReply reply)
		{
			byte[] buffer = new byte[128];
            ISlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as ISlaveModem;

            int offset = 0;
            // An RTE modem needs 129 bytes copied from index 1, and other modems need 128 from
            // index 0.
            if (modem != null && modem.IsRTEModem)
            {
                // bytes from rtemodem arrive offset with 0 on start!
                offset = 1;
                if (reply.SlaveData.Length < 129)
                    return SequenceStatus.EndProcessingFinished;
            }
            else
            {
                if (reply.SlaveData.Length < 128)
                    return SequenceStatus.EndProcessingFinished;
            }
			Array.Copy(reply.SlaveData, offset, buffer, 0, 128);

            if (reply.ReplyType != ReplyType.Standard || buffer.Length < 128)
	            return SequenceStatus.EndProcessingFinished;

            object type = Owner.GetDataPointValue(ContainerDataPoint.ControllerTypeEnum);
            if (type != null)
            {
                ReeferControllerType controller;
                if (Enum.TryParse(type.ToString(), out controller))
                {
					//controllers with left and right fans, we are only interested in left fan state
					string fanStatus = string.Empty;
                    // Byte 0x01 is used for the KoolStar and KoolstarHeat types, 0x0D for MaxCI,
                    // LiteCI and MaxHE, and 0x0B for MaxHE_CA. Other types return without writing.
                    switch (controller)
                    {
                        case ReeferControllerType.DaikinKoolStar:
                        case ReeferControllerType.DaikinKoolstarHeat:
                        case ReeferControllerType.DaikinKoolstarHeatCI:
                            if (buffer[0x01] > 0)
                                fanStatus = "On";
                            else
                                fanStatus = "Off";
                            break;

                        case ReeferControllerType.DaikinKoolstarMaxCI:
                        case ReeferControllerType.DaikinKoolstarLiteCI:
                        case ReeferControllerType.DaikinKoolstarMaxHE:
                            if ((buffer[0x0D] > 0))
                                fanStatus = "On";
                            else
                                fanStatus = "Off";
                            break;

                        case ReeferControllerType.DaikinKoolstarMaxHE_CA:
                            if ((buffer[0x0B] > 0))
                                fanStatus = "On";
                            else
                                fanStatus = "Off";
                            break;

                        default:
                            return SequenceStatus.EndProcessingFinished;
                    }

                    Owner.UpdateDatapointValue(ContainerDataPoint.HumidityControlFanStatus, // note, daikin appears to treat this datapoint as existing in some way or form, all fans are reported through this 
                                               fanStatus,
                                               noError: true,
                                               errorState: ErrorState.Initialized);
                }
            }

            return SequenceStatus.EndProcessingFinished;
		}

    }
}
