/*
 * Reports whether a poll request for a container finished successfully, as 14 bytes: the type
 * code, 11 ID characters, then a success flag.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_PollRequestCompleted : ValrerenEventTelegram
	{
		#region Constructors
		public ValrerenEventTelegram_PollRequestCompleted(string contID, bool success)
		{
			m_ContID = contID;
			m_Success = success;
		}

		public ValrerenEventTelegram_PollRequestCompleted(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			m_ContID = "";
			for (int i = 0; i < 11; i++)
				m_ContID += (char) bytes[2 + i];

			// Any non-zero flag byte counts as success, while Bytes() writes only 1 or 0.
			m_Success = bytes[13] != 0;
		}
		#endregion

		#region Methods
		public override byte[] Bytes()
		{
			var bytes = new byte[14];
			TypeAsBytes.CopyTo(bytes, 0);

			// IDs shorter than 11 characters are padded with spaces and longer ones are cut,
			// keeping the fixed 14-byte size; "AB" is written as A, B and nine spaces, and is read
			// back with those spaces.
			for (int i = 0; i < 11; i++)
				if (i < m_ContID.Length)
					bytes[2 + i] = (byte) m_ContID[i];
				else
					bytes[2 + i] = (byte)' ';

			if (m_Success)
				bytes[13] = (byte) 1;
			else
				bytes[13] = (byte) 0;


			return bytes;
		}

		#endregion

		#region Properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.PollRequestCompleted; }
		}

		public bool Success
		{
			get { return m_Success; }
		}

		public string ContID
		{
			get { return m_ContID; }
		}

		public override string ToString()
		{
			return TelegramType + "Success: " + m_Success;
		}
		#endregion

		#region Fields
		private string m_ContID;
		private bool m_Success;
		#endregion
	}
}
