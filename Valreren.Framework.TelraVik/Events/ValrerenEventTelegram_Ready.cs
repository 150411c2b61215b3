/*
 * Signals readiness and whether configuration is still needed, as three bytes: the two-byte type
 * code and a flag byte.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_Ready : ValrerenEventTelegram
	{
		#region Constructors
		public ValrerenEventTelegram_Ready(bool configRequired)
		{
			this.configRequired = configRequired;
		}

		public ValrerenEventTelegram_Ready(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			// Any non-zero flag byte means configuration is required; Bytes() writes only 1 or 0.
			configRequired = bytes[2] != 0;
		}
		#endregion

		#region Methods
		public override byte[] Bytes()
		{
			var bytes = new byte[3];
			TypeAsBytes.CopyTo(bytes, 0);
			if (configRequired)
				bytes[2] = (byte) 1;
			else
				bytes[2] = (byte) 0;

			return bytes;
		}

		#endregion

		#region Properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.Ready; }
		}

		public override string ToString()
		{
			return TelegramType + ": configRequired " + configRequired;
		}

		#endregion

		#region Fields
		private bool configRequired;
		#endregion
	}
}
