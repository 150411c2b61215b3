/*
 * Carries a debug command aimed at a network, node and container, as 16 bytes: the type code, the
 * command byte, network, node and 11 ID characters.
 */
using System;

namespace Valreren.Framework.TelraVik.Orders
{
	public class ValrerenOrderTelegram_DebugRequest : ValrerenOrderTelegram
	{
		private DebugCommand m_Command;

		public DebugCommand Command
		{
			get { return m_Command; }
		}

		/// <summary>
		/// Network and node default to 255 and the container ID to 11 spaces when the command
		/// constructor is used without calling the setters.
		/// </summary>
		private byte m_NetworkNo = 255;
		private byte m_NodeNo = 255;
		private String m_ContainerID = "           ";

		public override ValrerenOrderTelegramType TelegramType
		{
			get { return ValrerenOrderTelegramType.DebugRequest; }
		}


		public ValrerenOrderTelegram_DebugRequest(DebugCommand command)
		{
			m_Command = command;
		}


		public String ContainerID
		{
			get { return m_ContainerID; }
			set { m_ContainerID = value; }
		}

		public byte NetworkNo
		{
			get { return m_NetworkNo; }
			set { m_NetworkNo = value; }
		}

		public byte NodeNo
		{
			get { return m_NodeNo; }
			set { m_NodeNo = value; }
		}

		public ValrerenOrderTelegram_DebugRequest(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " OrderType from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}
			// At least 16 bytes are needed because the ID occupies positions 5 to 15.
			if (bytes.Length < 16)
				throw new Exception("ValrerenOrderTelegram_DebugRequest: Received to few bytes");

			m_Command = (DebugCommand) bytes[2];
			m_NetworkNo = bytes[3];
			m_NodeNo = bytes[4];

			// Containerid - remaining bytes
			m_ContainerID = "";
			for (int i = 5; i < 16; i++)
			{
				m_ContainerID += Convert.ToChar(bytes[i]);
			}
		}

		public override byte[] Bytes()
		{
			var bytes = new byte[16];
			TypeAsBytes.CopyTo(bytes, 0);

			bytes[2] = (byte) m_Command;

			bytes[3] = m_NetworkNo;
			bytes[4] = m_NodeNo;

			// The ID is ASCII-encoded from position 5 onward; it must have at most 11 characters
			// to fit, and shorter IDs leave the remaining bytes as zero.
			byte[] contIDBytes = System.Text.Encoding.ASCII.GetBytes(m_ContainerID);
			contIDBytes.CopyTo(bytes, 5);
			
			
			return bytes;
		}

		public override string ToString()
		{
			return TelegramType + ": Command: " + Command.ToString() + ", Network " + m_NetworkNo + ", Node " + m_NodeNo +
				   ", ContID " + m_ContainerID;
		}
	}
}
