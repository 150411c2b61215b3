/*
 * Reports that a network came online, together with a software version string. The layout is the
 * two-byte type code, the network byte, and then the version's UTF-8 bytes filling the rest of the
 * array with no length field.
 */
using System;
using System.Text;

namespace Valreren.Framework.TelraVik.Events
{
	[Serializable]
	public class ValrerenEventTelegram_NetworkIsOnline : ValrerenEventTelegram
	{
		#region Constructors
		public ValrerenEventTelegram_NetworkIsOnline(byte network, string swVersion)
		{
			this.network = network;
			// A null version is stored as empty so that Bytes() can always encode it.
			if (swVersion == null)
				swVersion = "";
			softwareversion = swVersion;
		}

		public ValrerenEventTelegram_NetworkIsOnline(byte[] bytes)
		{
			if ((short) (bytes[0]*256 + bytes[1]) != (short) TelegramType)
			{
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " +
									bytes[0] + " " + bytes[1]);
			}

			network = bytes[2];
			// Everything after the two type bytes and the network byte is version text; for a
			// three-byte array the length is 0 and the version becomes empty.
			int length = bytes.Length - 2 - 1;

			if (length > 0)
			{
				var t_temp = new byte[length];
				Array.Copy(bytes, 3, t_temp, 0, length);
				softwareversion = Encoding.UTF8.GetString(t_temp);
			}
			else
			{
				softwareversion = "";
			}
		}
		#endregion

		#region Methods
		public override byte[] Bytes()
		{
			byte[] versionBytes = Encoding.UTF8.GetBytes(softwareversion);
			var bytes = new byte[3 + versionBytes.Length];
			TypeAsBytes.CopyTo(bytes, 0);
			bytes[2] = network;
			versionBytes.CopyTo(bytes, 3);

			return bytes;
		}
		#endregion

		#region Properties
		public override ValrerenEventTelegramType TelegramType
		{
			get { return ValrerenEventTelegramType.NetworkIsOnline; }
		}

		public byte Network
		{
			get { return network; }
		}

		public string SoftwareVersion
		{
			get { return softwareversion; }
		}

		public override string ToString()
		{
			// Only the type and network appear in the text; the version is not included.
			return TelegramType + ": Network: " + network;
		}
		#endregion

		#region Fields
		private byte network;
		private String softwareversion;
		#endregion
	}
}
