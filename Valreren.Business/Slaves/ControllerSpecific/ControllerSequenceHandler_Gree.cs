/*
 * Polls a controller over a framed serial protocol. Each HDR sequence queues a dynamic-values
 * request (command 150), and its reply handler queues the settings (151) and equipment-info (1)
 * requests only when bytes 1 and 2 of the reply differ from the values last seen. Replies are
 * unwrapped by GetUnstuffedAndCRCCheckedDataPart and decoded by the Format helpers into datapoint
 * updates on the owner. m_AbortAfter records which request was queued last, so only that request's
 * handler reports Completed. Outgoing requests are built by PackGreeTelegram.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Valreren.Framework.TelraVik;
using Valreren.Framework.Utilities;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Telegrams;

namespace Valreren.Business.Slaves.ControllerSpecific
{
	public class ControllerSequenceHandler_Gree : ControllerSequenceHandlerBase
	{
		public ControllerSequenceHandler_Gree(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
			: base(owner, cc)
		{
		}

		/// <summary>
		/// Sentinel returned by the Format decoders when a value is out of range or cannot be read.
		/// </summary>
		const double Illegal = -999.9;

		#region -- ControllerSequenceHandlerBase -------------------------------


		/// <summary>
		/// Queues the dynamic-values request unless it is already queued, after
		/// GetModemInfoIfNecessary has had its turn.
		/// </summary>
		protected override int PrepareSequenceHDR()
		{
			GetModemInfoIfNecessary();
			SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_ReadDynamicValues, QueuePlacement.DontCare);
			return 20;
		}

		protected override int PrepareSequenceLDR()
		{
			throw new NotImplementedException("LDR not supported yet");
		}

		#endregion
		#region -- Reading dynamic values ---------------------------------------

		/// <summary>
		/// Starts at -1, which a byte (0..255) can never equal, so the first successful
		/// dynamic-values reply always queues both follow-up reads.
		/// </summary>
		int m_LastReadSettings_SerialNo = -1;
		int m_LastEquipmentInfo_SerialNo = -1;

		/// <summary>
		/// Names the request whose handler ends the sequence.
		/// </summary>
		enum AbortAfterEnum { ReadDynamicValues, ReadSettings, EquipmentInfo };
		AbortAfterEnum m_AbortAfter = AbortAfterEnum.ReadDynamicValues;

		protected virtual ContainerTelegramRequest GenerateTel_ReadDynamicValues(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;

			replyhandler = HandleTel_ReadDynamicValues;

			// An empty data part gives the five raw bytes 150, 0, 0, CRC low, CRC high before
			// stuffing and framing.
			var data = PackGreeTelegram(new byte[] { }, 150, 0);
			return new ContainerTelegramRequest(TelegramCommandType.ContainerCommand, new TimeSpan(0, 0, 2), 0xFF, RCDCommand.MockCommand, data);
		}

		protected virtual SequenceStatus HandleTel_ReadDynamicValues(ContainerTelegramReply reply)
		{
			// Payload after the three-byte preface, or null if framing, stuffing, CRC or command
			// number fails.
			var bytes = GetUnstuffedAndCRCCheckedDataPart(reply.SlaveData, 150);
			// Reset on every reply so a stale value from an earlier cycle cannot decide
			// completion.
			m_AbortAfter = AbortAfterEnum.ReadDynamicValues;
			// 81 bytes cover the highest index read, 80, the last alarm byte. If this check fails,
			// m_AbortAfter stays ReadDynamicValues and the sequence completes without follow-up
			// reads.
			if (bytes != null && bytes.Length >= 81 && bytes[0] == 0x00)
			{
				if (m_LastReadSettings_SerialNo != bytes[1])
				{
					SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_ReadSettings, QueuePlacement.DontCare);
					m_AbortAfter = AbortAfterEnum.ReadSettings;
					m_LastReadSettings_SerialNo = bytes[1];
				}

				// Checked after the settings serial, so when both change EquipmentInfo wins and
				// the settings handler returns NotCompleted.
				if (m_LastEquipmentInfo_SerialNo != bytes[2])
				{
					SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_EquipmentInfo, QueuePlacement.DontCare);
					m_AbortAfter = AbortAfterEnum.EquipmentInfo;
					m_LastEquipmentInfo_SerialNo = bytes[2];
				}

				// Each value is a big-endian 16-bit pair at the given offset. Format38 is signed
				// tenths, so bytes 0x00,0xFA give 250, which becomes 25.0.
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, GetFormat38Double(bytes, 4), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, GetFormat38Double(bytes, 6), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.TemperatureSupplyAir2, GetFormat38Double(bytes, 8), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.TemperatureSupplyAir3, GetFormat38Double(bytes, 10), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_USDA1Temp, GetFormat38Double(bytes, 12), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_USDA2Temp, GetFormat38Double(bytes, 14), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.TemperatureAmbientWet, GetFormat38Double(bytes, 20), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, GetFormat38Double(bytes, 22), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.HumidityCargoSpace, GetFormat38Double(bytes, 24), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.HumidityReturnAir, GetFormat38Double(bytes, 26), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CO2, GetFormat39Double(bytes, 28), true);
				// Both pressures use Format40, which rejects only values above 450, so negative
				// readings pass through.
				Owner.UpdateDatapointValue(ContainerDataPoint.SuctionPressurePercent, GetFormat40Double(bytes, 30), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SuctionPressure, GetFormat40Double(bytes, 32), true);
				Owner.UpdateDatapointValue(ContainerDataPoint.LoadVoltage, GetFormat41Double(bytes, 46), true);

				// Five bytes at 70..74 lead straight into the alarm bytes starting at 75.
				var timeStamp = GetFormat13DateTime(bytes, 70);
				Owner.UpdateDatapointValue(ContainerDataPoint.LoggerTimestamp, timeStamp, true);

				UpdateAlarms(bytes);
			}

			if (m_AbortAfter == AbortAfterEnum.ReadDynamicValues)
				return SequenceStatus.Completed;

			return SequenceStatus.NotCompleted;
		}

		/// <summary>
		/// Turns bytes 75..80 into 48 general alarms numbered 0..47, most significant bit first.
		/// Bit 7 of byte 75 is alarm 0 and bit 0 of byte 80 is alarm 47. Every alarm is reported on
		/// each call, whether its bit is set or clear.
		/// </summary>
		private void UpdateAlarms(byte[] bytes)
		{
			const int startIndexInBytes = 75;
			const int alarmBytesCount = 6;

			int alarmNo = 0;

			for (int alarmByteNo = startIndexInBytes; alarmByteNo < startIndexInBytes + alarmBytesCount; alarmByteNo++)
				for (int bitNo = 7; bitNo >= 0; bitNo--)
				{
					int alarmByte = (int)bytes[alarmByteNo];
					int checkBit = 1 << bitNo;
					bool bitIsSet = ((alarmByte & checkBit) != 0);

					DoUpdateAlarm(Framework.Business.Interfaces.AlarmGroupEnum.GeneralAlarms, alarmNo, bitIsSet, Framework.Business.Interfaces.AlarmPriorityEnum.Normal);
					alarmNo++;
				}
		}
		#endregion
		#region -- Read Equipment Info ------------------------------------------

		/// <summary>
		/// Same request shape as the dynamic-values request, but with command number 1.
		/// </summary>
		protected virtual ContainerTelegramRequest GenerateTel_EquipmentInfo(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;

			replyhandler = HandleTel_EquipmentInfo;

			var data = PackGreeTelegram(new byte[] { }, 1, 0);
			return new ContainerTelegramRequest(TelegramCommandType.ContainerCommand, new TimeSpan(0, 0, 2), 0xFF, RCDCommand.MockCommand, data);
		}

		protected virtual SequenceStatus HandleTel_EquipmentInfo(ContainerTelegramReply reply)
		{
			var bytes = GetUnstuffedAndCRCCheckedDataPart(reply.SlaveData, 1);
			// The item code comes from payload bytes 3..6.
			if (bytes != null && bytes[0] == 0x00)
			{
				var itemCode = GetFormat34String(bytes, 3);
				Owner.UpdateDatapointValue(ContainerDataPoint.ItemCode, itemCode, false);
			}

			// Completes only when this was the last request queued by HandleTel_ReadDynamicValues.
			if (m_AbortAfter == AbortAfterEnum.EquipmentInfo)
				return SequenceStatus.Completed;

			return SequenceStatus.NotCompleted;
		}
		#endregion
		#region -- Read Settings  -----------------------------------------------

		protected virtual ContainerTelegramRequest GenerateTel_ReadSettings(out bool sendTelegram, out SlaveReplyHandler replyhandler)
		{
			sendTelegram = true;

			replyhandler = HandleTel_ReadSettings;

			var data = PackGreeTelegram(new byte[] { }, 151, 0);
			return new ContainerTelegramRequest(TelegramCommandType.ContainerCommand, new TimeSpan(0, 0, 2), 0xFF, RCDCommand.MockCommand, data);
		}

		protected virtual SequenceStatus HandleTel_ReadSettings(ContainerTelegramReply reply)
		{
			var bytes = GetUnstuffedAndCRCCheckedDataPart(reply.SlaveData, 151);
			if (bytes != null && bytes[0] == 0x00)
			{
				// The setpoint uses the -40..80 tenths format and the next value the 0..100
				// whole-number format. The clock comes from bytes 22..26.
				var idleDegrees = GetFormat38Double(bytes, 12);
				Owner.UpdateDatapointValue(ContainerDataPoint.CargoProbe1SetpointIdle, idleDegrees, true);

				var anotherSetting = GetFormat39Double(bytes, 14);
				Owner.UpdateDatapointValue(ContainerDataPoint.AnotherSetting, anotherSetting, true);

				var timestamp = GetFormat13DateTime(bytes, 22);
				Owner.UpdateDatapointValue(ContainerDataPoint.ClockForSetpoints, timestamp, true);
			}

			if (m_AbortAfter == AbortAfterEnum.ReadSettings)
				return SequenceStatus.Completed;

			return SequenceStatus.NotCompleted;
		}

		#endregion
		#region -- Telegram Unpacking -------------------------------------------

		/// <summary>
		/// Reverses the two bytes before BitConverter. On a little-endian host this reads them as
		/// big-endian, so 0x01,0x2C gives 300 and 0xFF,0x38 gives -200.
		/// </summary>
		private short Get16BitBigEndian_Signed(byte[] bytes, int startIndex)
		{
			byte[] subset = new byte[] { bytes[startIndex + 1], bytes[startIndex] };

			return BitConverter.ToInt16(subset, 0);
		}

		private ushort Get16BitBigEndian_Unsigned(byte[] bytes, int startIndex)
		{
			byte[] subset = new byte[] { bytes[startIndex + 1], bytes[startIndex] };

			return BitConverter.ToUInt16(subset, 0);
		}

		/// <summary>
		/// The first byte counts years from 2000, followed by month, day, hour and minute, with
		/// seconds fixed at zero. An impossible field such as month 0 or 13 makes the DateTime
		/// constructor throw, which yields DateTime.MinValue.
		/// </summary>
		private DateTime GetFormat13DateTime(byte[] bytes, int startIndex)
		{
			DateTime dt = DateTime.MinValue;
			try
			{
				int year = 2000 + bytes[startIndex + 0];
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
		/// Writes the first three bytes in decimal, padded to at least two digits, and the fourth
		/// unpadded after a dash. For example, 1, 23, 5, 7 gives "012305-7". A byte of 100 or more
		/// adds a third digit.
		/// </summary>
		private string GetFormat34String(byte[] bytes, int index)
		{
			string part1 = bytes[index + 0].ToString();
			if (part1.Length == 1) part1 = "0" + part1;

			string part2 = bytes[index + 1].ToString();
			if (part2.Length == 1) part2 = "0" + part2;

			string part3 = bytes[index + 2].ToString();
			if (part3.Length == 1) part3 = "0" + part3;

			string part4 = bytes[index + 3].ToString();

			return part1 + part2 + part3 + "-" + part4;
		}

		/// <summary>
		/// Signed tenths accepted from -40.0 to 80.0 inclusive. A reading too short for two bytes
		/// throws inside the try and also gives Illegal.
		/// </summary>
		private double GetFormat38Double(byte[] bytes, int startIndex)
		{
			double val = Illegal;
			try
			{
				var signedInt = Get16BitBigEndian_Signed(bytes, startIndex);
				val = ((double)signedInt) / 10.0;

				if (val < -40.0 || val > 80.0)
					val = Illegal;                    // bad measurement
			}
			catch (Exception)
			{
				val = Illegal;
			}

			return val;
		}

		/// <summary>
		/// Unsigned whole number accepted from 0 to 100.
		/// </summary>
		private double GetFormat39Double(byte[] bytes, int startIndex)
		{
			double val;
			try
			{
				var unsignedInt = Get16BitBigEndian_Unsigned(bytes, startIndex);
				val = (double)(unsignedInt);
				if (val > 100.0)                            // bad measurement
					val = Illegal;
			}
			catch (Exception)
			{
				val = Illegal;
			}
			return val;
		}

		/// <summary>
		/// Signed tenths with only an upper limit of 450.0.
		/// </summary>
		private double GetFormat40Double(byte[] bytes, int startIndex)
		{
			double val;
			try
			{
				var signedInt = Get16BitBigEndian_Signed(bytes, startIndex);
				val = ((double)signedInt) / 10.0;

				if (val > 450.0)                            // bad measurement
					val = Illegal;
			}
			catch (Exception)
			{
				val = Illegal;
			}
			return val;
		}

		/// <summary>
		/// Unsigned whole number accepted up to 600.
		/// </summary>
		private double GetFormat41Double(byte[] bytes, int startIndex)
		{
			double val;
			try
			{
				var unsignedInt = Get16BitBigEndian_Unsigned(bytes, startIndex);
				val = (double)(unsignedInt);

				if (val > 600.0)                            // bad measurement
					val = Illegal;
			}
			catch (Exception)
			{
				val = Illegal;
			}
			return val;
		}

		/// <summary>
		/// Steps: find the frame start, find the end, strip the frame bytes, undo both stuffings,
		/// check the CRC and command number, then drop the preface. Any exception on the way,
		/// including a missing frame code or bad stuffing, gives null. The returned array still
		/// ends with the two CRC bytes.
		/// </summary>
		public static byte[] GetUnstuffedAndCRCCheckedDataPart(byte[] replyBytes, byte expectedCommandNo)
		{
			byte[] bytes = null;
			try
			{
				// Index of the byte 2 in the first ESC,2 pair.
				int esc2Pos = FindEsc2(replyBytes);
				// Searching starts past the start code, so the end code cannot overlap it.
				int esc4Pos = FindEsc4(replyBytes, esc2Pos + 2);

				// Takes every byte between the start code and the end code, wherever the frame
				// starts. For example, with the frame at index 0 and the ESC of the end code at 10,
				// this takes bytes 2..9.
				var stuffedBytes = replyBytes.Skip(esc2Pos + 1).Take(esc4Pos - esc2Pos - 1).ToArray();
				// The two unstuffings act on different byte values, 251 and 27, so they give the
				// same result in either order.
				var fbFilteredBytes = Unstuff_FB(stuffedBytes);                 // Apply FB filter to byte array
				var escFilteredBytes = Unstuff_ESC(fbFilteredBytes);            // Apply ESC filter to byte array

				// The CRC runs over the preface, data and the appended CRC bytes together.
				if (VerifyCRC(escFilteredBytes))                                // Check CRC
				{
					// Checked after the CRC, so a reply to a different command is rejected even
					// when its CRC is intact.
					if (escFilteredBytes[0] == expectedCommandNo)               // Verify Gree command no
					{
						bytes = escFilteredBytes.Skip(3).Take(escFilteredBytes.Length - 3).ToArray();
					}
				}
			}
			catch (Exception)
			{
				bytes = null;
			}

			return bytes;
		}
		#endregion

		#region -- Gree telegram handling ---------------------------------------

		/// <summary>
		/// Builds the raw block of command, subcommand, data length, data and CRC (low byte, then
		/// high byte). It then doubles each 251 and each 27, and wraps the result in 27,2 … 27,4.
		/// The frame codes are added after stuffing, so they are the only single 27s in the
		/// package.
		/// </summary>
		public static byte[] PackGreeTelegram(byte[] GreeTelegram_DataPart, byte greeCommandNo, byte greeSubCommand)
		{
			byte[] package = null;

			// Three preface bytes plus the data plus two CRC bytes.
			byte[] data = new byte[3 + GreeTelegram_DataPart.Length + 2];

			// Gree Common Telegram Preface
			data[0] = greeCommandNo;
			data[1] = greeSubCommand;
			// The length is stored in one byte.
			data[2] = (byte)GreeTelegram_DataPart.Length;

			// Gree Common message Block
			Array.Copy(GreeTelegram_DataPart, 0, data, 3, GreeTelegram_DataPart.Length);

			// Computed over the unstuffed bytes, which is what the receiver checks after
			// unstuffing.
			CalcAndSetCRC(data);

			data = Stuff_FB(data);
			data = Stuff_ESC(data);

			package = new byte[data.Length + 4];
			package[0] = 27;
			package[1] = 2;
			Array.Copy(data, 0, package, 2, data.Length);
			package[2 + data.Length] = 27;
			package[2 + data.Length + 1] = 4;

			return package;
		}

		/// <summary>
		/// Wherever there is a byte with the value 251 in the data, another 251-byte is added after it.
		/// </summary>
		private static byte[] Stuff_FB(byte[] bytesToStuff)
		{
			// When no 251 is present the input array itself is returned, which is why callers use
			// the return value.
			byte[] stuffed = bytesToStuff;

			int count = 0;
			foreach (byte b in bytesToStuff)
			{
				if (b == (byte)251)
					count++;
			}

			if (count > 0)
			{
				int pos = 0;

				stuffed = new byte[bytesToStuff.Length + count];
				foreach (byte val in bytesToStuff)
				{

					stuffed[pos++] = val;

					if (val == (byte)251)
						stuffed[pos++] = val;
				}
			}

			return stuffed;
		}

		/// <summary>
		/// SerialBytes are stuffed because they contain the "announce" code (ESC), which is 27 in decimal
		/// This means, that whereever there is a byte with the value 27, we add another 27-byte after it.
		/// </summary>
		private static byte[] Stuff_ESC(byte[] bytesToStuff)
		{
			// Same scheme as Stuff_FB, applied to 27, with the same reuse of the input array when
			// nothing is doubled.
			byte[] stuffed = bytesToStuff;

			int count = 0;
			foreach (byte b in bytesToStuff)
			{
				if (b == (byte)27)
					count++;
			}

			if (count > 0)
			{
				int pos = 0;

				stuffed = new byte[bytesToStuff.Length + count];
				foreach (byte val in bytesToStuff)
				{

					stuffed[pos++] = val;

					if (val == (byte)27)
						stuffed[pos++] = val;
				}
			}

			return stuffed;
		}

		/// <summary>
		/// Undo the stuffing mechanism used in Gree telegrams: if the byte value 251 is found in data,
		/// a second 251-byte follows immediately after it.
		/// </summary>
		private static byte[] Unstuff_FB(byte[] bytesToUnstuff)
		{
			// Keeps the first of each 251 pair and requires the second one; any other byte after a
			// 251 throws. A lone 251 as the very last byte is kept without error.
			List<byte> unstuffedBytes = new List<byte>();

			bool skipNextByte = false;
			foreach (byte b in bytesToUnstuff)
			{
				if (skipNextByte)
				{
					if (b != (byte)251)
						throw new Exception("Improperly stuffed data");

					skipNextByte = false;
				}
				else
				{
					if (b == (byte)251)
						skipNextByte = true;

					unstuffedBytes.Add(b);
				}
			}

			return unstuffedBytes.ToArray();
		}

		/// <summary>
		/// Undo the stuffing mechanism used in Gree telegrams to escape escapes: if the byte value 27 is found in data,
		/// a second 27-byte follows immediately after it.
		/// </summary>
		private static byte[] Unstuff_ESC(byte[] bytesToUnstuff)
		{
			// Same as Unstuff_FB, applied to 27, including keeping a lone trailing 27.
			List<byte> unstuffedBytes = new List<byte>();

			bool skipNextByte = false;
			foreach (byte b in bytesToUnstuff)
			{
				if (skipNextByte)
				{
					if (b != (byte)27)
						throw new Exception("Improperly stuffed data");

					skipNextByte = false;
				}
				else
				{
					if (b == (byte)27)
						skipNextByte = true;

					unstuffedBytes.Add(b);
				}
			}

			return unstuffedBytes.ToArray();
		}

		/// <summary>
		/// Locate the end code <esc>,<4> in the Gree telegram
		/// </summary>
		private static int FindEsc4(byte[] replyBytes, int startIndex)
		{
			// The loop keeps overwriting its result, so it returns the index of the ESC in the
			// last ESC,4 pair. Data bytes such as 27,27,4 therefore cannot end the frame early.
			// The loop stops one byte before the end, so pos + 1 stays in range.
			int esc2Pos = 0;
			bool esc2Found = false;

			try
			{
				for (int pos = startIndex; pos < replyBytes.Length - 1; pos++)
				{
					if (replyBytes[pos] == 27)          // ESC
					{
						if (replyBytes[pos + 1] == 4)   // 04
						{
							esc2Found = true;
							esc2Pos = pos;
						}
					}
				}
			}
			catch (Exception) { }

			if (!esc2Found)
				throw new Exception("Could not locate ESC-04 in Gree telegram");

			return esc2Pos;
		}

		/// <summary>
		/// Locate the start code <esc>,<2> in the Gree telegram
		/// </summary>
		private static int FindEsc2(byte[] replyBytes)
		{
			// Returns the index of the byte 2, not of the ESC. Only the first match counts. A 27
			// in the last position before any match reads past the end, and that exception ends
			// the search as not found.
			int esc2Pos = 0;
			bool esc2Found = false;

			try
			{
				for (int pos = 0; pos < replyBytes.Length; pos++)
				{
					if (!esc2Found)
						if (replyBytes[pos] == 27)          // ESC
						{
							esc2Found = (replyBytes[pos + 1] == 2);   // 02

							if (esc2Found)
								esc2Pos = pos + 1;
						}
				}
			}
			catch (Exception) { }

			if (!esc2Found)
				throw new Exception("Could not locate ESC-02 in Gree telegram");

			return esc2Pos;
		}

		/// <summary>
		/// The CRC covers all but the last two bytes, which receive it low byte first.
		/// </summary>
		private static void CalcAndSetCRC(byte[] bytes)
		{
			ushort crc = 0;
			for (int i = 0; i < bytes.Length - 2; i++)
			{
				byte next = bytes[i];
				crc = CRC16_Gree(crc, next);
			}

			bytes[bytes.Length - 1] = (byte)(crc >> 8);
			bytes[bytes.Length - 2] = (byte)crc;
		}

		/// <summary>
		/// Running the same CRC over the data plus its appended low-then-high CRC gives zero when
		/// they match, so no separate comparison is needed.
		/// </summary>
		private static bool VerifyCRC(byte[] UnstuffedBytes)
		{
			ushort crc = 0;
			foreach (byte next in UnstuffedBytes)
			{
				crc = CRC16_Gree(crc, next);
			}

			return (crc == 0);
		}

		/// <summary>
		/// A bitwise reflected CRC-16 with polynomial 0xA001, taking each byte least significant
		/// bit first. Callers start from a CRC of 0.
		/// </summary>
		private static ushort CRC16_Gree(ushort crc, byte ucChar)
		{
			for (byte bit = 0; bit < 8; bit++, ucChar >>= 1)
			{
				if (((crc & 0x0001) ^ (ucChar & 0x0001)) != 0)
					crc = Convert.ToUInt16((crc >> 1) ^ 0xA001);
				else
					crc >>= 1;
			}

			return crc;
		}

		#endregion
	}
}
