/*
 * Requests a stored slave telegram for a container by sequence type and poll index. It is 16
 * bytes: the type code, 11 ID characters, the sequence byte and a two-byte poll index. Unlike the
 * type code, the poll index is stored low byte first, and both the constructor and Bytes() use
 * that order.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_QuerySlaveTelegram : ValrerenEventTelegram
	{
		public enum NewTaskJobType : byte
		{
			DataPolling,
			LogRetrieval
		}

		public enum NewTaskPriority : byte
		{
			High,
			Low
		}

		#region Constructors
		public ValrerenEventTelegram_QuerySlaveTelegram(string contID, SequenceType sequenceType, int pollIndex)
		{
			m_contID = contID;
			m_sequenceType = sequenceType;
			m_pollIndex = pollIndex;
		}

		public ValrerenEventTelegram_QuerySlaveTelegram(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			// m_contID starts out null, and string concatenation treats null as empty, so the loop
			// still builds an 11-character ID.
			for (int i = 0; i < 11; i++)
				m_contID += (char) bytes[i + 2];

			m_sequenceType = (SequenceType) bytes[13];
			// Low byte first: bytes 44 and 1 give 44 + 256*1 = 300.
			m_pollIndex = bytes[14] + 256*bytes[15];
		}

		#endregion

		#region methods
		public override byte[] Bytes()
		{
			var bytes = new byte[16];
			TypeAsBytes.CopyTo(bytes, 0);

			for (int i = 0; i < 11; i++)
				bytes[i + 2] = (byte) m_contID[i];

			bytes[13] = (byte) m_sequenceType;
			// Remainder then quotient write the index low byte first, so 300 becomes 44 then 1;
			// only values from 0 to 65535 survive the round trip.
			bytes[14] = (byte) (m_pollIndex%256);
			bytes[15] = (byte) (m_pollIndex/256);
			return bytes;
		}
		#endregion

		#region properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.QuerySlaveTelegram; }
		}

		public string ContainerID
		{
			get { return m_contID; }
		}

		public SequenceType SequenceType
		{
			get { return m_sequenceType; }
		}

		public int PollIndex
		{
			get { return m_pollIndex; }
		}

		public override string ToString()
		{
			return TelegramType + ": ContID " + m_contID + ", SequenceType " + m_sequenceType + ", PollIndex " + m_pollIndex;
		}
		#endregion

		#region fields
		private string m_contID;
		private SequenceType m_sequenceType;
		private int m_pollIndex;
		#endregion
	}
}
