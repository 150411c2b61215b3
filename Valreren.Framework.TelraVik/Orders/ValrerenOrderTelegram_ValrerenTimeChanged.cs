/*
 * An order with no payload announcing a time change; its byte form is just the two-byte type
 * header, which the byte-array constructor checks.
 */
using System;

namespace Valreren.Framework.TelraVik.Orders
{
	public class ValrerenOrderTelegram_ValrerenTimeChanged : ValrerenOrderTelegram
	{
		#region Methods
		public override byte[] Bytes()
		{
			var bytes = new byte[2];
			TypeAsBytes.CopyTo(bytes, 0);

			return bytes;
		}
		#endregion

		#region Properties

		public override ValrerenOrderTelegramType TelegramType
		{
			get { return ValrerenOrderTelegramType.ValrerenTimeChanged; }
		}

		public override string ToString()
		{
			return TelegramType + ": ValrerenTimeChanged";
		}

		#endregion

		public ValrerenOrderTelegram_ValrerenTimeChanged()
		{
		}

		/// <summary>
		/// Extra bytes after the header are accepted and not read.
		/// </summary>
		public ValrerenOrderTelegram_ValrerenTimeChanged(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " OrderType from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
		}
	}
}
