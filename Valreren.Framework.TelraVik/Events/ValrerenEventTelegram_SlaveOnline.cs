/*
 * Reports that a slave came online with its network, its ID on that network, the routing type and
 * its container ID, as 16 bytes. The type code sits in bytes 0 and 1, then network, ID and routing
 * in bytes 2 to 4, and the 11 ID characters in bytes 5 to 15. The byte-array constructor and
 * Bytes() use the same offsets.
 */
using System;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_SlaveOnline : ValrerenEventTelegram
	{
		#region Constructors
		public ValrerenEventTelegram_SlaveOnline(byte network, byte idOnNetwork, TelegramRoutingType routing, string contID)
		{
			m_network = network;
			m_idOnNetwork = idOnNetwork;
			m_routing = routing;
			m_contID = contID;
		}

		public ValrerenEventTelegram_SlaveOnline(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			
			m_network = bytes[2];
			m_idOnNetwork = bytes[3];
			// Routing is a single byte, so it round-trips through the cast and the (byte)
			// conversion in Bytes().
			m_routing = (TelegramRoutingType) bytes[4];
			m_contID = "";
			for (int i = 0; i < 11; i++)
				m_contID += (char) bytes[i + 5];
		}
		#endregion

		#region Methods
		public override byte[] Bytes()
		{
			var bytes = new byte[16];
			TypeAsBytes.CopyTo(bytes, 0);

			bytes[2] = m_network;
			bytes[3] = m_idOnNetwork;
			bytes[4] = (byte) m_routing;

			// The ID must hold at least 11 characters; any beyond the 11th are not written.
			for (int i = 0; i < 11; i++)
				bytes[i + 5] = (byte) m_contID[i];

			return bytes;
		}

		#endregion

		#region Properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.SlaveOnline; }
		}

		public byte Network
		{
			get { return m_network; }
		}

		public byte IDOnNetwork
		{
			get { return m_idOnNetwork; }
		}

		public TelegramRoutingType Routing
		{
			get { return m_routing; }
		}

		public string ContainerID
		{
			get { return m_contID; }
		}

		public override string ToString()
		{
			return TelegramType + ": Network " + m_network + ", ID on network " + m_idOnNetwork + ", routing " + m_routing +
				   " ContID " + m_contID;
		}
		#endregion

		#region Fields
		private byte m_network;
		private byte m_idOnNetwork;
		private TelegramRoutingType m_routing;
		private string m_contID;
		#endregion
	}
}
