/*
 * Asks for the number of entries in a sequence for a container, as 14 bytes: the two-byte type
 * code, 11 ID characters and the sequence type byte.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_QuerySequenceCount : ValrerenEventTelegram
	{
		#region constructor
		public ValrerenEventTelegram_QuerySequenceCount(string contID, SequenceType sequenceType)
		{
			m_contID = contID;
			m_sequenceType = sequenceType;
		}

		public ValrerenEventTelegram_QuerySequenceCount(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			m_contID = "";

			// Reads positions 2 to 12, so the parsed ID always has 11 characters, including any
			// trailing padding.
			for (int i = 0; i < 11; i++)
				m_contID += (char) bytes[i + 2];

			m_sequenceType = (SequenceType) bytes[13];
		}
		#endregion

		#region methods
		public override byte[] Bytes()
		{
			var bytes = new byte[14];
			TypeAsBytes.CopyTo(bytes, 0);

			// Only the first 11 ID characters are written, so an ID passed to the first
			// constructor must have at least 11.
			for (int i = 0; i < 11; i++)
				bytes[i + 2] = (byte) m_contID[i];

			bytes[13] = (byte) m_sequenceType;

			return bytes;
		}
		#endregion

		#region properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.QuerySequenceCount; }
		}

		public string ContainerID
		{
			get { return m_contID; }
		}

		public SequenceType SequenceType
		{
			get { return m_sequenceType; }
		}

		public override string ToString()
		{
			return TelegramType + ": ContID " + m_contID + ", SequenceType " + m_sequenceType;
		}
		#endregion

		#region fields
		private string m_contID;
		private SequenceType m_sequenceType;
		#endregion
	}
}
