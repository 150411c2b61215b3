/*
 * Reports that the slave with a given container ID went offline, as 13 bytes: the two-byte type
 * code and 11 ID characters.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_SlaveOffline : ValrerenEventTelegram
	{
		#region Constructors

		public ValrerenEventTelegram_SlaveOffline(string contID)
		{
			m_contID = contID;
		}

		public ValrerenEventTelegram_SlaveOffline(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}

			// The field starts null, and concatenating characters onto it still yields an
			// 11-character string.
			for (int i = 0; i < 11; i++)
				m_contID += (char) bytes[i + 2];
		}

		#endregion

		#region Methods

		public override byte[] Bytes()
		{
			var bytes = new byte[13];
			TypeAsBytes.CopyTo(bytes, 0);

			// Only the first 11 characters are written, so the ID must hold at least 11; any
			// beyond the 11th are dropped.
			for (int i = 0; i < 11; i++)
				bytes[i + 2] = (byte) m_contID[i];

			return bytes;
		}

		#endregion

		#region Properties

		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.SlaveOffline; }
		}

		public string ContainerID
		{
			get { return m_contID; }
		}

		public override string ToString()
		{
			return TelegramType + ": ContID " + m_contID;
		}

		#endregion

		#region Fields

		private string m_contID;

		#endregion
	}
}
