/*
 * Base for order telegrams: it turns a received byte array into the matching order subclass and
 * gives each subclass its two-byte type header. FromBytes reads the first two bytes as a type
 * code, high byte first. It then passes the whole array to that type's byte-array constructor,
 * which checks the same header again and parses the rest. TypeAsBytes derives the header from the
 * TelegramType each subclass overrides, and subclasses copy it into positions 0 and 1 in Bytes().
 */
using System;
using System.Text;

namespace Valreren.Framework.TelraVik.Orders
{
	public abstract class ValrerenOrderTelegram : ValrerenTelegram
	{
		#region Methods (statics)

		/// <summary>
		/// The array needs at least two bytes. A code with no case raises ArgumentException, whose
		/// message lists the two header bytes and then every byte of the array in hex.
		/// </summary>
		public static ValrerenOrderTelegram FromBytes(byte[] bytes)
		{
			switch ((ValrerenOrderTelegramType) ((short) (bytes[0]*256 + bytes[1])))
			{
				case ValrerenOrderTelegramType.AddMaster:
					return new ValrerenOrderTelegram_MasterUpdate(bytes);

				case ValrerenOrderTelegramType.AddNetwork:
					return new ValrerenOrderTelegram_AddNetwork(bytes);

				case ValrerenOrderTelegramType.PollRequest:
					return new ValrerenOrderTelegram_PollRequest(bytes);

				case ValrerenOrderTelegramType.Reset:
					return new ValrerenOrderTelegram_Reset(bytes);

				case ValrerenOrderTelegramType.Restart:
					return new ValrerenOrderTelegram_Restart(bytes);

				case ValrerenOrderTelegramType.Start:
					return new ValrerenOrderTelegram_Start(bytes);

				case ValrerenOrderTelegramType.SlaveTelegram:
					return new ValrerenOrderTelegram_SlaveTelegram(bytes);

				case ValrerenOrderTelegramType.SlaveUpdate:
					return new ValrerenOrderTelegram_SlaveUpdate(bytes);

				case ValrerenOrderTelegramType.SequenceCount:
					return new ValrerenOrderTelegram_SequenceCount(bytes);

				case ValrerenOrderTelegramType.SequenceResult:
					return new ValrerenOrderTelegram_SequenceResult(bytes);

				case ValrerenOrderTelegramType.SlaveDelete:
					return new ValrerenOrderTelegram_SlaveDelete(bytes);

				case ValrerenOrderTelegramType.ToDanbuss:
					return new ValrerenOrderTelegram_ToDanbuss(bytes);

				case ValrerenOrderTelegramType.ToggleDebugWindow:
					return new ValrerenOrderTelegram_ToggleDebugWindow(bytes);

				case ValrerenOrderTelegramType.Exit:
					return new ValrerenOrderTelegram_Exit(bytes);

				case ValrerenOrderTelegramType.Settings:
					return new ValrerenOrderTelegram_Settings(bytes);

				case ValrerenOrderTelegramType.ShowCommissioningWindow:
					return new ValrerenOrderTelegram_ShowCommissioningWindow(bytes);

				case ValrerenOrderTelegramType.AddFMU:
					return new ValrerenOrderTelegram_AddFMU(bytes);

				case ValrerenOrderTelegramType.ValrerenTimeChanged:
					return new ValrerenOrderTelegram_ValrerenTimeChanged(bytes);

				case ValrerenOrderTelegramType.ResetMessageCounters:
					return new ValrerenOrderTelegram_ResetMessageCounters(bytes);

				case ValrerenOrderTelegramType.DebugRequest:
					return new ValrerenOrderTelegram_DebugRequest(bytes);

				default:
				{
					var t_str = new StringBuilder();
					t_str.Append("ValrerenOrderTelegram::FromBytes Could not find a matching telegram type for bytes " + bytes[0] +
								 " " + bytes[1] + ". ");
					foreach (byte b in bytes)
					{
						t_str.Append(b.ToString("X2") + " ");
					}
					throw (new ArgumentException(t_str.ToString()));
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Each subclass returns its own fixed code, which both the header and the FromBytes
		/// dispatch rely on.
		/// </summary>
		public abstract ValrerenOrderTelegramType TelegramType { get; }

		public override byte[] TypeAsBytes
		{
			get
			{
				var bytes = new byte[2];
				// Division and remainder by 256 give the high and low byte, so a type value of 258
				// yields 1 and 2, which FromBytes reads back as 1*256 + 2.
				bytes[0] = (byte) ((short) TelegramType/256);
				bytes[1] = (byte) ((short) TelegramType%256);
				return bytes;
			}
		}

		#endregion
	}
}
