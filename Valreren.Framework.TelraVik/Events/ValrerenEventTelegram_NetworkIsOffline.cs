/*
 * Reports that a network went offline as three bytes: the two-byte type code followed by the
 * network number, which both constructors and Bytes() build or read.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_NetworkIsOffline : ValrerenEventTelegram
	{
		#region Constructors
		public ValrerenEventTelegram_NetworkIsOffline(byte network)
		{
			this.network = network;
		}

		public ValrerenEventTelegram_NetworkIsOffline(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}

			// Only byte 2 is read after the header check; any further bytes in the array are
			// ignored.
			network = bytes[2];
		}
		#endregion

		#region Methods
		public override byte[] Bytes()
		{
			var bytes = new byte[3];
			TypeAsBytes.CopyTo(bytes, 0);

			bytes[2] = network;

			return bytes;
		}

		#endregion

		#region Properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.NetworkIsOffline; }
		}

		public byte Network
		{
			get { return network; }
		}

		public override string ToString()
		{
			return TelegramType + ": Network: " + network;
		}

		#endregion

		#region Fields
		private byte network;
		#endregion
	}
}
