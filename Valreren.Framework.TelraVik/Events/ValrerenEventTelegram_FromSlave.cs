/*
 * Carries a slave reply and converts it to and from a flat byte array: its container ID, reply and
 * sequence type, sequence index, the network and node used, five telegram counters and a data
 * payload. The byte-array constructor and Bytes() walk one shared layout in the same order. That
 * layout is a two-byte type code, 11 ID characters, reply type, sequence type, a two-byte index,
 * net, node, five two-byte counters, a one-byte data length, and then the data. Two-byte values
 * are stored high byte first, so a value of 300 becomes 1 then 44. The getters return the fields
 * unchanged, and Payload hands back the stored array itself.
 */
using System;
using System.Text;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_FromSlave : ValrerenEventTelegram
	{
		#region Constructors

		/// <summary>
		/// Stores every argument as given with no checks, so Bytes() later needs contID to hold at
		/// least 11 characters and someData to be non-null with no more than 255 bytes.
		/// </summary>
		public ValrerenEventTelegram_FromSlave(string contID, ReplyType replyType, SequenceType sequenceType,
												  short indexInSequence, byte netUsed, byte nodeUsed,
												  short telegramsTotal, short telegramsNoResponse, short telegramsInvalid,
												  short telegramsBusy, short telegramsOther, byte[] someData)
		{
			m_ContID = contID;
			m_ReplyType = replyType;
			m_sequenceType = sequenceType;
			m_indexInSequence = indexInSequence;
			m_SlaveData = someData;
			m_NetUsed = netUsed;
			m_NodeUsed = nodeUsed;

			m_TlgsTotal = telegramsTotal;
			m_TlgsNoResponse = telegramsNoResponse;
			m_TlgsInvalid = telegramsInvalid;
			m_TlgsBusy = telegramsBusy;
			m_TlgsOther = telegramsOther;
		}

		public ValrerenEventTelegram_FromSlave(byte[] bytes)
		{
			int i = 0;

			// The first two bytes, read high byte first, must equal this class's type code;
			// otherwise the array belongs to another telegram type.
			if ((short) (bytes[i]*256 + bytes[i + 1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[i] + " " + bytes[i + 1]);
			}
			i += 2;

			m_ContID = "";
			// Starting at index 2 and stopping before 13 reads exactly 11 bytes, each taken as one
			// character, and leaves i at 13 for the reply type.
			for (; i < 13; i++)
				m_ContID += (char) bytes[i];

			// Each enum byte is checked before the cast, so an unknown value raises
			// ArgumentException; the index advances only when the value is accepted.
			if (Enum.IsDefined(typeof (ReplyType), bytes[i]))
				m_ReplyType = (ReplyType) bytes[i++];
			else
				throw new ArgumentException("ValrerenEventTelegram_FromSlave: got unknown ReplyType " + bytes[i]);
			if (Enum.IsDefined(typeof (SequenceType), bytes[i]))
				m_sequenceType = (SequenceType) bytes[i++];
			else
				throw new ArgumentException("ValrerenEventTelegram_FromSlave: got unknown sequencetype " + bytes[i]);
			// The sequence index and each counter after it are rebuilt high byte first, e.g. bytes
			// 1 and 44 give 1*256 + 44 = 300.
			m_indexInSequence = (short) (bytes[i]*256 + bytes[i + 1]);
			i += 2;

			m_NetUsed = bytes[i++];
			m_NodeUsed = bytes[i++];

			m_TlgsTotal = (short) (bytes[i]*256 + bytes[i + 1]);
			i += 2;

			m_TlgsNoResponse = (short) (bytes[i]*256 + bytes[i + 1]);
			i += 2;

			m_TlgsInvalid = (short) (bytes[i]*256 + bytes[i + 1]);
			i += 2;

			m_TlgsBusy = (short) (bytes[i]*256 + bytes[i + 1]);
			i += 2;

			m_TlgsOther = (short) (bytes[i]*256 + bytes[i + 1]);
			i += 2;

			// The byte after the counters gives the payload size, and the copy then takes
			// everything left in the array after that byte.
			m_SlaveData = new byte[bytes[i++]];
			Array.Copy(bytes, i, m_SlaveData, 0, bytes.Length - i);
		}

		#endregion

		#region Methods

		public override byte[] Bytes()
		{
			var bytes = new System.Collections.Generic.List<byte>();
			bytes.AddRange(TypeAsBytes);

			// Exactly 11 characters are written, each narrowed to one byte, matching the 11 that
			// the byte-array constructor reads.
			for (int i = 0; i < 11; i++)
				bytes.Add((byte) m_ContID[i]);

			bytes.Add((byte) m_ReplyType);
			bytes.Add((byte) m_sequenceType);
			// Division and remainder by 256 split the value into high and low bytes, the same
			// order the parser recombines them in.
			bytes.Add((byte) (m_indexInSequence/256));
			bytes.Add((byte) (m_indexInSequence%256));

			bytes.Add(m_NetUsed);
			bytes.Add(m_NodeUsed);

			bytes.Add((byte) (m_TlgsTotal/256));
			bytes.Add((byte) (m_TlgsTotal%256));

			bytes.Add((byte) (m_TlgsNoResponse/256));
			bytes.Add((byte) (m_TlgsNoResponse%256));

			bytes.Add((byte) (m_TlgsInvalid/256));
			bytes.Add((byte) (m_TlgsInvalid%256));

			bytes.Add((byte) (m_TlgsBusy/256));
			bytes.Add((byte) (m_TlgsBusy%256));

			bytes.Add((byte) (m_TlgsOther/256));
			bytes.Add((byte) (m_TlgsOther%256));

			// The length is a single byte, so data longer than 255 bytes cannot be written.
			if (m_SlaveData.Length > 255)
				throw new InvalidOperationException("ValrerenEventTelegram_FromSlave: slave data longer than 255 bytes: " +
													m_SlaveData.Length);
			bytes.Add((byte) m_SlaveData.Length);
			bytes.AddRange(m_SlaveData);

			return bytes.ToArray();
		}

		public byte[] Payload()
		{
			return m_SlaveData;
		}

		#endregion

		#region Properties

		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.FromSlave; }
		}

		public string ContainerID
		{
			get { return m_ContID; }
		}

		public ReplyType ReplyType
		{
			get { return m_ReplyType; }
		}

		public SequenceType SequenceType
		{
			get { return m_sequenceType; }
		}

		public short IndexInSequence
		{
			get { return m_indexInSequence; }
		}

		public byte Network
		{
			get { return m_NetUsed; }
		}

		public byte Node
		{
			get { return m_NodeUsed; }
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append(TelegramType + ": ContID " + m_ContID + ", ReplyType: " + m_ReplyType + ", IndexSequence: " +
					  m_indexInSequence + ", NetUsed: " + m_NetUsed + ", NodeUsed: " + m_NodeUsed + ", DataLength: " +
					  m_SlaveData.Length + " bytes, Payload:");
			foreach (byte b in Payload())
			{
				sb.Append(b.ToString("X2") + " ");
			}
			return sb.ToString();
		}

		public short TelegramsTotal
		{
			get { return m_TlgsTotal; }
		}

		public short TelegramsNoResponse
		{
			get { return m_TlgsNoResponse; }
		}

		public short TelegramsInvalid
		{
			get { return m_TlgsInvalid; }
		}

		public short TelegramsBusy
		{
			get { return m_TlgsBusy; }
		}

		public short TelegramsOther
		{
			get { return m_TlgsOther; }
		}

		#endregion

		#region Fields

		private byte[] m_SlaveData;
		private string m_ContID;
		private ReplyType m_ReplyType;
		private byte m_NetUsed;
		private byte m_NodeUsed;
		private short m_indexInSequence;
		private SequenceType m_sequenceType;

		private short m_TlgsTotal;
		private short m_TlgsNoResponse;
		private short m_TlgsInvalid;
		private short m_TlgsBusy;
		private short m_TlgsOther;

		#endregion
	}
}
