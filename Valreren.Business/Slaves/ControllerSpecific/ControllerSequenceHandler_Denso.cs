/*
 * Polls a reefer controller over a framed serial protocol and publishes the decoded readings,
 * settings, software version and alarm bits to the owner's datapoints. Each poll cycle starts with
 * the read-dynamic-values telegram. Its reply carries two change counters, and when either differs
 * from the last one seen, the read-settings or equipment-info telegram is queued as well. The
 * m_AbortAfter field records which queued telegram's handler must report Success to end the cycle.
 * Outgoing frames are built by PackDensoTelegram, and replies are unwrapped by
 * GetUnstuffedAndCRCCheckedDataPart, which returns null on any framing, stuffing, CRC or command
 * mismatch.
 */
using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Valreren.Business.Slaves.ControllerSpecific
{
	/// <summary>
	/// This class handles communication with the reefer controller, by overriding all methods that generate or handle telegrams. 
	/// </summary>
	public class ControllerSequenceHandler_Denso : ControllerSequenceHandlerBase
	{
		/// <summary>
		/// Sentinel returned by every Format decoder when a value is out of range or cannot be
		/// read. No accepted value goes below -99.99, so a test such as temperature &lt; -999 picks
		/// out only this sentinel.
		/// </summary>
		private const double Illegal = -999.9;

		/// <summary>
		/// Last change counter seen in byte 1 of a dynamic-values reply. It starts at -1, which no
		/// byte can equal, so the first valid reply always queues ReadSettings.
		/// </summary>
		private int m_LastReadSettings_SerialNo = -1;
		/// <summary>
		/// Same as the field above, for byte 2 and EquipmentInfo.
		/// </summary>
		private int m_LastEquipmentInfo_SerialNo = -1;

		/// <summary>
		/// Names the reply handler that closes the current poll cycle by returning Success; every
		/// other handler returns Continuing.
		/// </summary>
		private enum AbortAfterEnum
		{
			ReadDynamicValues,
			ReadSettings,
			EquipmentInfo
		}

		/// <summary>
		/// Shared across the three reply handlers. It is reset on each dynamic-values reply, then
		/// overwritten by each follow-up telegram that gets queued.
		/// </summary>
		private AbortAfterEnum m_AbortAfter = AbortAfterEnum.ReadDynamicValues;

		public ControllerSequenceHandler_Denso(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
			: base(owner, cc)
		{
		}

		protected override int PrepareSequenceHDR()
		{
			// Queues the entry telegram of the cycle; any follow-up telegrams are added later from
			// its reply handler.
			GetModemInfoIfNecessary();

			SequenceData.AddStandardTelegramIfNotPresent(this.GenerateTel_ReadDynamicValues, QueuePlacement.DontCare);
			return 20;
		}

		protected override int PrepareSequenceLDR()
		{
			throw new NotImplementedException("LDR not supported yet");
		}

		/// <summary>
		/// Generates a telegram used to read dynamic values
		/// </summary>
		/// <param name="sendTelegram"></param>
		/// <param name="reply"></param>
		/// <returns></returns>
		protected virtual ContainerTelegramRequest GenerateTel_ReadDynamicValues(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;

			//Handle possible reply
			replyhandler = new SlaveReplyHandler(HandleTel_ReadDynamicValues);
			// Command 150 with sub-command 0 and no data. The matching handler passes 150 back as
			// the expected command number, so a reply to any other command decodes to null.
			byte[] densoTelegramDataPart = PackDensoTelegram(new byte[0], 150, 0);
			return new ContainerTelegramRequest(TelegramCommandType.UpperLayerIndependent, TimeSpan.FromSeconds(2), 255, RCDCommand.Unknown, densoTelegramDataPart);
		}

		#region Denso Commands
		/// <summary>
		/// Handles a reply from ReadDynamicValues
		/// </summary>
		/// <param name="reply"></param>
		/// <returns></returns>
		protected virtual SequenceStatus HandleTel_ReadDynamicValues(ContainerTelegramReply reply)
		{
			// The returned array starts after the command, sub-command and length bytes, so index
			// 0 is the first data byte and the two CRC bytes remain at the end.
			byte[] unstuffedBytes = GetUnstuffedAndCRCCheckedDataPart(reply.SlaveData, 150);

			// Reset first, so that a cycle in which neither counter changed ends right here with
			// Success.
			m_AbortAfter = AbortAfterEnum.ReadDynamicValues;

			// The alarm block spans data indices 40 to 53, so at least 54 bytes are needed before
			// any index below is read.
			if ((unstuffedBytes != null) && (unstuffedBytes.Length >= 54) && (unstuffedBytes[0] == 0))
			{
				if (m_LastReadSettings_SerialNo != (int)unstuffedBytes[1])
				{
					//Ask for ReadSettings:
					Debug.WriteLine("Ask for ReadSettings!");
					// If both counters changed, both telegrams are queued and m_AbortAfter ends as
					// EquipmentInfo, since that assignment runs last.
					SequenceData.AddStandardTelegramIfNotPresent(this.GenerateTel_ReadSettings, QueuePlacement.DontCare);
					m_AbortAfter = AbortAfterEnum.ReadSettings;
					m_LastReadSettings_SerialNo = (int)unstuffedBytes[1];
				}
				if (m_LastEquipmentInfo_SerialNo != (int)unstuffedBytes[2])
				{
					//Ask for EquipmentInfo:
					Debug.WriteLine("Ask for EquipmentInfo!");
					SequenceData.AddStandardTelegramIfNotPresent(this.GenerateTel_EquipmentInfo, QueuePlacement.DontCare);
					m_AbortAfter = AbortAfterEnum.EquipmentInfo;
					m_LastEquipmentInfo_SerialNo = (int)unstuffedBytes[2];
				}

				ErrorState errState = ErrorState.NoError; 
				// UpdateDouble overwrites errState on every call, so after this block it holds
				// only the outcome of the battery-voltage update.
				UpdateDouble(Owner, ContainerDataPoint.Generic_Setpoint_Temperature, GetFormat38Double(unstuffedBytes, 3/*set*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_SupplyTemp, GetFormat38Double(unstuffedBytes, 5/*sup*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_Return1Sensor, GetFormat38Double(unstuffedBytes, 7/*ret1*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_Return2Sensor, GetFormat38Double(unstuffedBytes, 9/*ret2*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_CompressorTemp, GetFormat38Double(unstuffedBytes, 11/*comp1*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_Compressor2Temp, GetFormat38Double(unstuffedBytes, 13/*comp2*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Load1, GetFormat38Double(unstuffedBytes, 15/*load1*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Coil, GetFormat38Double(unstuffedBytes, 17/*coil*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_AmbientTemp, GetFormat38Double(unstuffedBytes, 19/*amb*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_Humidity, GetFormat39Double(unstuffedBytes, 21/*hum*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_BatteryVoltage, GetFormat40Double(unstuffedBytes, 23/*batt*/), ref errState);

				string elcStatus = "Off";
				if (errState == ErrorState.Error)
					elcStatus = "On";
				Owner.UpdateDatapointValue(ContainerDataPoint.ElcState, elcStatus, true, errState);

				// Values from here on still go through UpdateDouble, but they are read after
				// ElcState has been published and do not affect it.
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_Voltage, GetFormat40Double(unstuffedBytes, 24/*acV*/), ref errState);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Measurement_CurrentDraw, GetFormat41Double(unstuffedBytes, 25/*acC*/), ref errState);
				string status = GetFormat43String(unstuffedBytes, 31);
				// True exactly when bit 2 of the status byte is set, because only that bit adds
				// "Defrost" to the string.
				bool isDefrost = status.ToUpper().Contains("DEFROST");
				Owner.UpdateDatapointValue(ContainerDataPoint.Status, status, true, ErrorState.Error);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, isDefrost, true, ErrorState.Error);

				TimeSpan defrostInterval = GetFormat45TimeSpan(unstuffedBytes, 33);
				// Codes outside 0 to 4 decode to TimeSpan.MinValue, and the interval is then left
				// unpublished.
				if (defrostInterval != TimeSpan.MinValue)
					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_DefrostInterval, defrostInterval, true, ErrorState.Error);

				DateTime timeOfDay = GetFormat13DateTime(unstuffedBytes, 35);
				// Unlike the defrost interval, an unreadable date is published as
				// DateTime.MinValue.
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime, timeOfDay, true, ErrorState.Error);

				UpdateAlarms(unstuffedBytes);
			}

			if (m_AbortAfter == AbortAfterEnum.ReadDynamicValues)
				return SequenceStatus.Success;
			return SequenceStatus.Continuing;
		}

		/// <summary>
		/// Publishes one decoded reading and copies the error state it used back through errState.
		/// The decision rests only on whether the value is the Illegal sentinel.
		/// </summary>
		private void UpdateDouble(IControllerSequenceHandlerOwner Owner, ContainerDataPoint containerDataPoint, double temperature, ref ErrorState errState)
		{
			if (temperature < -999)
			{
				Owner.UpdateDatapointValue(containerDataPoint, temperature, true, ErrorState.NoError);
				errState = ErrorState.NoError;
			}
			else
			{
				Owner.UpdateDatapointValue(containerDataPoint, temperature, true, ErrorState.Error);
				errState = ErrorState.Error;
			}
		}

		/// <summary>
		/// Publishes all 112 alarm bits on every call, active or not. Numbering runs from 111 at
		/// the most significant bit of byte 40 down to 0 at the least significant bit of byte 53.
		/// For example, bit 0 of byte 53 is alarm 0, and bit 7 of byte 52 is alarm 15.
		/// </summary>
		private void UpdateAlarms(byte[] bytes)
		{
			byte startIndex = 40;
			byte arrayLength = 14;
			////Alarm numbering: MSB of first byte, LSB of last byte
			int alarmNo = arrayLength * 8 - 1;
			for (int i = startIndex; i < startIndex + arrayLength; i++)
			{
				for (int j = 7; j >= 0; j--)
				{
					int value = bytes[i];
					int mask = 1 << j;
					bool active = ((value & mask) != 0);
					DoUpdateAlarm(AlarmGroupEnum.AnyAlarm, alarmNo, active, AlarmPriorityEnum.Normal);
					alarmNo = alarmNo - 1;
				}
			}
		}

		/// <summary>
		/// Generates a telegram used to read equipment info
		/// </summary>
		/// <param name="sendTelegram"></param>
		/// <param name="reply"></param>
		/// <returns></returns>
		protected virtual ContainerTelegramRequest GenerateTel_EquipmentInfo(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;

			//Handle possible reply
			replyhandler = new SlaveReplyHandler(HandleTel_EquipmentInfo);
			// Command 1 with no data, answered by HandleTel_EquipmentInfo.
			byte[] densoTelegramDataPart = PackDensoTelegram(new byte[0], 1, 0);
			return new ContainerTelegramRequest(TelegramCommandType.UpperLayerIndependent, TimeSpan.FromSeconds(2), 255, RCDCommand.Unknown, densoTelegramDataPart);
		}

		/// <summary>
		/// Handles a reply from EquipmentInfo
		/// </summary>
		/// <param name="reply"></param>
		/// <returns></returns>
		protected virtual SequenceStatus HandleTel_EquipmentInfo(ContainerTelegramReply reply)
		{
			byte[] unstuffedBytes = GetUnstuffedAndCRCCheckedDataPart(reply.SlaveData, 1);

			if ((unstuffedBytes != null) && (unstuffedBytes[0] == 0))
			{
				// Reads data bytes 3 to 6. There is no length check here, but a short array throws
				// inside the handler rather than returning null.
				string softwareVersion = GetFormat34String(unstuffedBytes, 3/*SoftwareVersion*/);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, softwareVersion, false, ErrorState.Error);
			}

			if (m_AbortAfter == AbortAfterEnum.EquipmentInfo)
				return SequenceStatus.Success;
			return SequenceStatus.Continuing;
		}

		/// <summary>
		/// Generates a telegram used to read settings
		/// </summary>
		/// <param name="sendTelegram"></param>
		/// <param name="reply"></param>
		/// <returns></returns>
		protected virtual ContainerTelegramRequest GenerateTel_ReadSettings(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;

			//Handle possible reply
			replyhandler = new SlaveReplyHandler(HandleTel_ReadSettings);
			// Command 151 with no data, answered by HandleTel_ReadSettings.
			byte[] densoTelegramDataPart = PackDensoTelegram(new byte[0], 151, 0);
			return new ContainerTelegramRequest(TelegramCommandType.UpperLayerIndependent, TimeSpan.FromSeconds(2), 255, RCDCommand.Unknown, densoTelegramDataPart);
		}

		/// <summary>
		/// Handles a reply from ReadSettings
		/// </summary>
		/// <param name="reply"></param>
		/// <returns></returns>
		protected virtual SequenceStatus HandleTel_ReadSettings(ContainerTelegramReply reply)
		{
			byte[] unstuffedBytes = GetUnstuffedAndCRCCheckedDataPart(reply.SlaveData, 151);

			if ((unstuffedBytes != null) && (unstuffedBytes[0] == 0))
			{
				ErrorState errState = ErrorState.NoError;
				double setpoint = GetFormat38Double(unstuffedBytes, 12/*Setpoint*/);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Setpoint_Temperature, setpoint, ref errState);

				double humSetpoint = GetFormat40Double(unstuffedBytes, 14);
				UpdateDouble(Owner, ContainerDataPoint.Generic_Setpoint_Humidity, humSetpoint, ref errState);

				string elcStatus = "Off";
				if (errState == ErrorState.Error)
					elcStatus = "On";
				Owner.UpdateDatapointValue(ContainerDataPoint.ElcState, elcStatus, true, errState);

				// Date-only field. An invalid date is reported as DateTime.MinValue and is not
				// published.
				DateTime onHireDate = GetFormat49DateTime(unstuffedBytes, 19/*OnHireDate*/);
				if (onHireDate != DateTime.MinValue)
					Owner.UpdateDatapointValue(ContainerDataPoint.OnHireDate, onHireDate, true, ErrorState.Error);
			}

			if (m_AbortAfter == AbortAfterEnum.ReadSettings)
				return SequenceStatus.Success;
			return SequenceStatus.Continuing;
		}

		#endregion

		#region Denso telegram handling

		/// <summary>
		/// Reads the byte at startIndex as the high byte. Swapping the bytes before BitConverter
		/// assumes a little-endian host; for example, 0xFF 0x38 gives -200.
		/// </summary>
		private short Get16BitBigEndian_Signed(byte[] bytes, int startIndex)
		{
			byte[] buf = new byte[2];
			buf[0] = bytes[startIndex + 1];
			buf[1] = bytes[startIndex];
			return BitConverter.ToInt16(buf, 0);
		}

		private ushort Get16BitBigEndian_Unsigned(byte[] bytes, int startIndex)
		{
			byte[] buf = new byte[2];
			buf[0] = bytes[startIndex + 1];
			buf[1] = bytes[startIndex];
			return BitConverter.ToUInt16(buf, 0);
		}

		#region Format decoders:

		private DateTime GetFormat13DateTime(byte[] bytes, int startIndex)
		{
			DateTime dt = DateTime.MinValue;

			try
			{
				// Two-digit year offset from 2000. Out-of-range parts make the DateTime
				// constructor throw, which yields DateTime.MinValue.
				int year = bytes[startIndex/*+0*/] + 2000;
				int month = bytes[startIndex + 1];
				int day = bytes[startIndex + 2];
				int hour = bytes[startIndex + 3];
				int min = bytes[startIndex + 4];
				dt = new DateTime(year, month, day, hour, min, 0);
			}
			catch (Exception)
			{
				dt = DateTime.MinValue;
			}

			return dt;
		}

		/// <summary>
		/// Pads the first three bytes to two digits and appends the fourth after a dash; for
		/// example, bytes 1, 2, 30, 4 give "010230-4". Values of 100 or more are not padded and
		/// give three digits.
		/// </summary>
		private string GetFormat34String(byte[] bytes, int index)
		{
			string beforeDot = bytes[index/*+0*/].ToString();
			if (beforeDot.Length == 1) beforeDot = "0" + beforeDot;
			string afterDot = bytes[index + 1].ToString();
			if (afterDot.Length == 1) afterDot = "0" + afterDot;
			string afterComma = bytes[index + 2].ToString();
			if (afterComma.Length == 1) afterComma = "0" + afterComma;
			string index1 = bytes[index + 3].ToString();
			return beforeDot + afterDot + afterComma + "-" + index1;
		}

		/// <summary>
		/// Hundredths of a degree, accepted from -99.99 to 140.00. For example, 0x09 0xC4 is 2500,
		/// which gives 25.00; raw values above 14000 or below -9999 are rejected before scaling.
		/// </summary>
		private double GetFormat38Double(byte[] bytes, int startIndex)
		{
			double temp = Illegal;

			try
			{
				short rawValue = Get16BitBigEndian_Signed(bytes, startIndex);
				if (rawValue > 14000)
					return Illegal;
				if (rawValue < -9999)
					return Illegal;
				temp = (double)rawValue / 100;
				if ((temp <= -100) || (temp > 140))
					temp = Illegal;
			}
			catch (Exception)
			{
				temp = Illegal;
			}

			return temp;
		}

		/// <summary>
		/// Hundredths as well, accepted only in the range above 0 up to 30.00; zero and negatives
		/// return Illegal.
		/// </summary>
		private double GetFormat39Double(byte[] bytes, int startIndex)
		{
			double value = Illegal;

			try
			{
				short rawValue = Get16BitBigEndian_Signed(bytes, startIndex);
				value = (double)rawValue / 100;
				if ((value <= 0) || (value > 30))
					value = Illegal;
			}
			catch (Exception)
			{
				value = Illegal;
			}

			return value;
		}

		/// <summary>
		/// A single signed byte with no scaling, accepted from -99 to 100; for example, 0xF6 gives
		/// -10.
		/// </summary>
		private double GetFormat40Double(byte[] bytes, int startIndex)
		{
			double value;

			try
			{
				value = (sbyte)bytes[startIndex];
				if ((value < -99) || (value > 100))
					value = Illegal;
			}
			catch (Exception)
			{
				value = Illegal;
			}

			return value;
		}

		/// <summary>
		/// Hundredths, accepted strictly between -100 and 100.
		/// </summary>
		private double GetFormat41Double(byte[] bytes, int startIndex)
		{
			double value = Illegal;

			try
			{
				short rawValue = Get16BitBigEndian_Signed(bytes, startIndex);
				value = (double)rawValue / 100;
				if ((value <= -100) || (value >= 100))
					value = Illegal;
			}
			catch (Exception)
			{
				value = Illegal;
			}

			return value;
		}

		/// <summary>
		/// Bits 3 to 0 give Cool, Heat, Defrost and InRange. Trim removes the trailing slash, so
		/// 0x0A gives "Cool/Defrost", and 0 gives an empty string.
		/// </summary>
		private string GetFormat43String(byte[] bytes, int startIndex)
		{
			string status = "";
			byte status2 = bytes[startIndex];
			if ((status2 & 8) != 0)
				status = status + "Cool" + "/";
			if ((status2 & 4) != 0)
				status = status + "Heat" + "/";
			if ((status2 & 2) != 0)
				status = status + "Defrost" + "/";
			if ((status2 & 1) != 0)
				status = status + "InRange";

			return status.Trim(new char[] { '/' });
		}

		private TimeSpan GetFormat45TimeSpan(byte[] bytes, int index)
		{
			TimeSpan interval = TimeSpan.MinValue;
			// Maps codes 0 to 4 to 3, 6, 9, 12 and 24 hours; any other code leaves
			// TimeSpan.MinValue as the "unknown" marker.
			switch (bytes[index])
			{
				case 0:
					interval = new TimeSpan(3, 0, 0);
					break;
				case 1:
					interval = new TimeSpan(6, 0, 0);
					break;
				case 2:
					interval = new TimeSpan(9, 0, 0);
					break;
				case 3:
					interval = new TimeSpan(12, 0, 0);
					break;
				case 4:
					interval = new TimeSpan(24, 0, 0);
					break;
			}

			return interval;
		}


		private DateTime GetFormat49DateTime(byte[] bytes, int index)
		{
			DateTime dt = DateTime.MinValue;
			try
			{
				dt = new DateTime(bytes[index] + 2000, bytes[index + 1], bytes[index + 2]);
			}
			catch (Exception)
			{
				dt = DateTime.MinValue;
			}
			return dt;
		}

		#endregion

		/// <summary>
		/// Produces the data part of the telegram, by removing initibal ESC(=0x1B) + 02(STX) characters, the length indicator and the command/response number and calculated the CRC
		/// </summary>
		/// <param name="replyBytes"></param>
		/// <param name="expectedCommandNo"></param>
		/// <returns></returns>
		public static byte[] GetUnstuffedAndCRCCheckedDataPart(byte[] replyBytes, byte expectedCommandNo)
		{
			byte[] dataPart = null;

			try
			{
				// FindEsc2 returns the index of the STX byte, not the ESC byte. For example, in 1B
				// 02 a b c 1B 04 it returns 1, FindEsc4 returns 5, and the copy below takes the 3
				// bytes a b c.
				int indexEsc2 = FindEsc2(replyBytes);

				// Search starts past the ESC-02 pair. FindEsc4 keeps the last ESC-04 it finds, so
				// trailing bytes after an earlier terminator are ignored.
				int indexEsc4 = FindEsc4(replyBytes, indexEsc2 + 2);

				////Not necessary to include STX and ETX:-)
				byte[] copyBytes = replyBytes.Skip(indexEsc2 + 1).Take(indexEsc4 - indexEsc2 - 1).ToArray();

				////Unstuff FB once
				byte[] unstuffedBytes = Unstuff_FB(copyBytes);

				////Unstuff ESC once
				byte[] unstuffedBytes2 = Unstuff_ESC(unstuffedBytes);

				// The CRC covers the command, sub-command, length and data bytes. Any exception in
				// locating, unstuffing or indexing ends in the catch below, so callers see only
				// null or a data array.
				if (VerifyCRC(unstuffedBytes2) && (unstuffedBytes2[0] == expectedCommandNo))
				{
					// Skips command, sub-command and length, and keeps everything after them,
					// including the two CRC bytes.
					dataPart = unstuffedBytes2.Skip(3).Take(unstuffedBytes2.Length - 3).ToArray();
				}
			}
			catch (Exception)
			{
				dataPart = null;
			}

			return dataPart;
		}

		/// <summary>
		/// Given a data part of a Denso command, this methods produces a stuffed telegram ready for sending
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static byte[] PackDensoTelegram(byte[] DensoTelegram_DataPart, byte DensoCommandNo, byte DensoSubCommand)
		{
			// Frame before stuffing: command, sub-command, data length, data, CRC high byte, CRC
			// low byte. An empty request therefore produces 5 bytes before stuffing and framing.
			byte[] packedBytes = null;

			//Build the 'copy bytes'
			byte[] stuffBytes = new byte[3 + DensoTelegram_DataPart.Length + 2];
			stuffBytes[0] = DensoCommandNo;
			stuffBytes[1] = DensoSubCommand;
			stuffBytes[2] = (byte)DensoTelegram_DataPart.Length;
			Array.Copy(DensoTelegram_DataPart, 0, stuffBytes, 3, DensoTelegram_DataPart.Length);

			//Calculate and out the CRC
			CalcAndSetCRC(stuffBytes);

			//Stuff FB once
			stuffBytes = Stuff_FB(stuffBytes);

			//Stuff ESC once
			stuffBytes = Stuff_ESC(stuffBytes);

			//Add Stx and Etx
			packedBytes = new byte[stuffBytes.Length + 4];
			// ESC-02 opens the frame and ESC-04 closes it. Because every ESC inside the payload
			// was doubled, a single ESC followed by 02 or 04 can only be a frame marker.
			packedBytes[0] = 0x1B;
			packedBytes[1] = 0x02;
			Array.Copy(stuffBytes, 0, packedBytes, 2, stuffBytes.Length);
			packedBytes[2 + stuffBytes.Length] = 0x1B;
			packedBytes[2 + stuffBytes.Length + 1] = 0x04;

			return packedBytes;
		}

		/// <summary>
		/// Doubles every 0xFB byte; for example, 10 FB 20 becomes 10 FB FB 20. Input with no 0xFB
		/// is returned as the same array.
		/// </summary>
		private static byte[] Stuff_FB(byte[] bytesToStuff)
		{
			byte[] stuffedBytes = bytesToStuff;

			//Count number of FB
			int stuffCount = 0;
			foreach (byte b in bytesToStuff)
				if (b == 251)
					stuffCount++;

			if (stuffCount > 0)
			{
				byte j = 0;
				stuffedBytes = new byte[bytesToStuff.Length + stuffCount];
				foreach (byte b in bytesToStuff)
				{
					stuffedBytes[j] = b;
					j++;

					//Special stuffing FB-FB
					if (b == 251)
					{
						stuffedBytes[j] = b;
						j++;
					}
				}
			}

			return stuffedBytes;
		}

		/// <summary>
		/// Doubles every ESC (0x1B) byte in the same way as Stuff_FB. Since the two stuffings act
		/// on different byte values, neither one creates bytes that the other would need to double.
		/// </summary>
		private static byte[] Stuff_ESC(byte[] bytesToStuff)
		{
			byte[] stuffedBytes = bytesToStuff;

			//Count number of ESC
			int stuffCount = 0;
			foreach (byte b in bytesToStuff)
				if (b == 27)
					stuffCount++;

			if (stuffCount > 0)
			{
				byte j = 0;
				stuffedBytes = new byte[bytesToStuff.Length + stuffCount];
				foreach (byte b in bytesToStuff)
				{
					stuffedBytes[j] = b;
					j++;

					//Special stuffing ESC-ESC
					if (b == 27)
					{
						stuffedBytes[j] = b;
						j++;
					}
				}
			}

			return stuffedBytes;
		}

		/// <summary>
		/// The last two bytes are placeholders; the CRC over all bytes before them is written
		/// there, high byte first.
		/// </summary>
		private static void CalcAndSetCRC(byte[] bytes)
		{
			ushort crc = 0;
			for (int i = 0; i < bytes.Length - 2; i++)
				crc = CRC16_Denso(crc, bytes[i]);
			bytes[bytes.Length - 2] = (byte)(crc >> 8);
			bytes[bytes.Length - 1] = (byte)(crc);
		}

		/// <summary>
		/// Feeds the stored CRC back in low byte first, which is the reverse of how it is stored.
		/// With this reflected CRC, a correct frame then leaves a remainder of exactly zero.
		/// </summary>
		private static bool VerifyCRC(byte[] UnstuffedBytes)
		{
			ushort crc = 0;
			for (int i = 0; i < UnstuffedBytes.Length - 2; i++)
				crc = CRC16_Denso(crc, UnstuffedBytes[i]);
			crc = CRC16_Denso(crc, UnstuffedBytes[UnstuffedBytes.Length - 1]);
			crc = CRC16_Denso(crc, UnstuffedBytes[UnstuffedBytes.Length - 2]);
			return (crc == 0);
		}

		/// <summary>
		/// CRC16 method used by Denso
		/// </summary>
		/// <param name="crc"></param>
		/// <param name="ucChar"></param>
		/// <returns></returns>
		private static ushort CRC16_Denso(ushort crc, byte ucChar)
		{
			// Bitwise reflected CRC-16: each data bit is processed least significant first, and
			// whenever it differs from the register's low bit, the shifted register is XORed with
			// 0xA001. The register starts at 0 in both callers.
			for (byte i = 0; i < 8; i++, ucChar >>= 1)
			{
				if (((crc & 0x0001) ^ (ucChar & 0x0001)) != 0)
					crc = (ushort)((crc >> 1) ^ 0xA001);
				else
					crc = (ushort)(crc >> 1);
			}
			return crc;
		}

		/// <summary>
		/// Unstuffs the FB as per Denso command set
		/// </summary>
		/// <param name="bytesToUnstuff"></param>
		/// <returns></returns>
		private static byte[] Unstuff_FB(byte[] bytesToUnstuff)
		{
			// Collapses each doubled 0xFB into a single byte. A 0xFB followed by any other byte
			// throws, while a lone 0xFB at the very end is kept without error.
			List<byte> unstuffedBytes = new List<byte>();
			bool skipNextByte = false;
			foreach (byte b in bytesToUnstuff)
			{
				if (skipNextByte)
				{
					if (b != 251)
						throw new Exception("Improperly stuffed data");

					skipNextByte = false;
				}
				else
				{
					if (b == 251)
						skipNextByte = true;

					unstuffedBytes.Add(b);
				}
			}

			return unstuffedBytes.ToArray();
		}

		/// <summary>
		/// Unstuffs the ESC as per Denso command set
		/// </summary>
		/// <param name="bytesToUnstuff"></param>
		/// <returns></returns>
		private static byte[] Unstuff_ESC(byte[] bytesToUnstuff)
		{
			// Same collapsing for doubled ESC bytes. Undoing FB before ESC gives the same result
			// as the reverse order, because the two stuffings never touch each other's bytes.
			List<byte> unstuffedBytes = new List<byte>();
			bool skipNextByte = false;
			foreach (byte b in bytesToUnstuff)
			{
				if (skipNextByte)
				{
					if (b != 27)
						throw new Exception("Improperly stuffed data");

					skipNextByte = false;
				}
				else
				{
					if (b == 27)
						skipNextByte = true;

					unstuffedBytes.Add(b);
				}
			}

			return unstuffedBytes.ToArray();
		}

		private static int FindEsc4(byte[] replyBytes, int startIndex)
		{
			int indexEsc4 = 0;
			bool esc4found = false;
			try
			{
				// Stops one byte short of the end so that i + 1 stays in range. Without a break,
				// the loop records the last ESC-04 pair in the span.
				for (int i = startIndex; i < replyBytes.Length - 1; i++)
				{
					if (replyBytes[i] == 27)
					{
						//Note that ESC-04 is stuffed
						if (replyBytes[i + 1] == 4)
						{
							esc4found = true;
							indexEsc4 = i;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			if (!esc4found)
				throw new Exception("Could not locate ESC-04 in Denso telegram");

			return indexEsc4;
		}

		private static int FindEsc2(byte[] replyBytes)
		{
			int indexEsc2 = 0;
			bool esc2found = false;
			try
			{
				// Only the first ESC-02 is kept. If an ESC is the final byte, reading i + 1
				// throws; the catch swallows that, so the method then reports the marker as not
				// found.
				for (int i = 0; i < replyBytes.Length; i++)
				{
					if (!esc2found)
					{
						if (replyBytes[i] == 27)
						{
							esc2found = (replyBytes[i + 1] == 2);
							if (esc2found)
								indexEsc2 = i + 1;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			if (!esc2found)
				throw new Exception("Could not locate ESC-02 in Denso telegram");

			return indexEsc2;
		}
		#endregion
	}
}
