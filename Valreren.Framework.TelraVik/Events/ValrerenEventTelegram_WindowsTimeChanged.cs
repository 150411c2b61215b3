/*
 * A notice with no payload that the system time changed: only the two-byte type code is written
 * and checked.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	public class ValrerenEventTelegram_WindowsTimeChanged : ValrerenEventTelegram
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
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.WindowsTimeChanged; }
		}

		public override string ToString()
		{
			return TelegramType.ToString();
		}

		#endregion
    
		public ValrerenEventTelegram_WindowsTimeChanged()
		{
		}

		/// <summary>
		/// Only the header is validated; any extra bytes are ignored.
		/// </summary>
		public ValrerenEventTelegram_WindowsTimeChanged(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
		}
	}
}
