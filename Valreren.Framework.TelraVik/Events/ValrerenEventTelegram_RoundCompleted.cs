/*
 * Reports that a polling round finished for one master group, as three bytes: the two-byte type
 * code followed by the group number.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_RoundCompleted : ValrerenEventTelegram
	{
		#region Constructors
		public ValrerenEventTelegram_RoundCompleted(byte masterGroup)
		{
			m_MasterGroup = masterGroup;
		}

		public ValrerenEventTelegram_RoundCompleted(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			// Only the third byte is read after the header check; any further bytes are ignored.
			m_MasterGroup = bytes[2];
		}
		#endregion

		#region Methods
		public override byte[] Bytes()
		{
			var bytes = new byte[3];
			TypeAsBytes.CopyTo(bytes, 0);
			bytes[2] = m_MasterGroup;

			return bytes;
		}
		#endregion

		#region Properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.RoundCompleted; }
		}

		public byte MasterGroup
		{
			get { return m_MasterGroup; }
		}

		public override string ToString()
		{
			return TelegramType + "MasterGroup: " + m_MasterGroup;
		}
		#endregion

		#region Fields
		private byte m_MasterGroup;
		#endregion
	}
}
