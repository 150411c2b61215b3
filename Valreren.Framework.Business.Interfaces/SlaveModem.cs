/*
 * Describes a slave modem from two version bytes and a serial number, and derives a display type
 * string and an enhanced-download flag from them. The setters, SetSerial, the byte constructor and
 * ReadFrom all recompute both derived values through UpdateInfoFromRCDBytesAndSerial, because some
 * types depend on the serial. WriteTo and ReadFrom persist only the two bytes and the serial, in
 * that order. Instances sort by their ToString text.
 */
using System;
using System.IO;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for SlaveModem.
	/// </summary>
	[Serializable]
	public class SlaveModem : ISlaveModem, IComparable
	{
		/// <summary>
		/// These defaults are kept by the parameterless constructor, which also leaves m_typeString
		/// empty until a setter, SetSerial or ReadFrom runs.
		/// </summary>
		private byte m_RCDSoftwareVersion = 255;
		private byte m_RCDSoftwareSubVersion = 255;
		private long m_serial = -1;
		private bool m_EnhancedDownloadSupported = false;
		private string m_typeString = "";
		
		public SlaveModem()
		{
		}
		
		public SlaveModem(byte RCDSoftwareV, byte RCDSoftwareSubV) : this()
		{
			m_RCDSoftwareVersion = RCDSoftwareV;
			m_RCDSoftwareSubVersion = RCDSoftwareSubV;
			UpdateInfoFromRCDBytesAndSerial();
		}
		
		public byte RCDSoftwareVersion
		{
			get
			{
				return m_RCDSoftwareVersion;
			}
			set
			{
				m_RCDSoftwareVersion = value;
				UpdateInfoFromRCDBytesAndSerial();
			}
		}
		
		public byte RCDSoftwareSubVersion
		{
			get
			{
				return m_RCDSoftwareSubVersion;
			}
			set
			{
				m_RCDSoftwareSubVersion = value;
				UpdateInfoFromRCDBytesAndSerial();
			}
		}
		
		/// <summary>
		/// Example
		///	SetSerial(0x02,0x00,0x77,0x80) = 20007780
		///	SetSerial(0x03,0x92,0x13,0x67) = 39214367
		/// </summary>
		public void SetSerial(byte byte1, byte byte2, byte byte3, byte byte4)
		{
			m_serial = ((byte1 / 16) * 10000000) + ((byte1 % 16) * 1000000) + ((byte2 / 16) * 100000) + ((byte2 % 16) * 10000) + ((byte3 / 16) * 1000) + ((byte3 % 16) * 100) + ((byte4 / 16) * 10) + ((byte4 % 16));
			UpdateInfoFromRCDBytesAndSerial();
		}
		
		/// <summary>
		/// Writes the version byte, the subversion byte and the serial as an 8-byte integer, and
		/// ReadFrom reads them in the same order. The type string and the flag are not stored.
		/// </summary>
		public void WriteTo(BinaryWriter bw)
		{
			bw.Write(m_RCDSoftwareVersion);
			bw.Write(m_RCDSoftwareSubVersion);
			bw.Write(m_serial);
		}
		
		/// <summary>
		/// Assigns the fields directly, bypassing the setters, and then recomputes the derived
		/// values once.
		/// </summary>
		public static SlaveModem ReadFrom(BinaryReader br)
		{
			SlaveModem slaveModem = new SlaveModem();
			slaveModem.m_RCDSoftwareVersion = br.ReadByte();
			slaveModem.m_RCDSoftwareSubVersion = br.ReadByte();
			slaveModem.m_serial = br.ReadInt64();
			
			slaveModem.UpdateInfoFromRCDBytesAndSerial();
			return slaveModem;
		}
		
		public long SerialAsLong
		{
			get
			{
				return m_serial;
			}
		}
		
		/// <summary>
		/// Takes the digits above the millions, so 39214367 gives 39. Values above 50 get 1900
		/// added and the rest get 2000. The unset serial -1 divides to 0 and so takes the 2000
		/// offset.
		/// </summary>
		public int SerialYear
		{
			get
			{
				int year = (int)(m_serial / 1000000);
				if (year > 50)
					return 1900 + year;
				else
					return 2000 + year;
			}
		}
		
		/// <summary>
		/// Takes the two digits below the year: 39214367 / 10000 is 3921, and 3921 % 100 is 21.
		/// </summary>
		public int SerialWeek
		{
			get
			{
				int serial = (int)(m_serial / 10000);
				serial %= 100;
				return serial;
			}
		}
		
		public bool IsLSModem
		{
			get
			{
				return (RCDSoftwareVersion == 0x00);
			}
		}
		
		public bool IsRTEModem
		{
			get
			{
				return(RCDSoftwareVersion >= 0x80 && RCDSoftwareVersion <= 0x8F);
			}
		}
		
		/// <summary>
		/// Appends the serial only for version byte 0x00, for example "Mk.III, 3921-4367".
		/// </summary>
		public override String ToString()
		{
			
			if (IsLSModem)
				return m_typeString + ", " + SerialAsString;
			else
				return m_typeString;
		}
		
		public String TypeAsString
		{
			get
			{
				return m_typeString;
			}
		}
		
		/// <summary>
		/// Splits the serial into two four-digit groups, so 20007780 gives "2000-7780".
		/// </summary>
		public string SerialAsString
		{
			get
			{
				if (m_serial == -1)
					return "-";

				return (SerialAsLong / 10000).ToString("0000") + "-" + (SerialAsLong % 10000).ToString("0000");
			}
		}
		
		public bool SupportsCarrierEnhancedDownload
		{
			get
			{
				return m_EnhancedDownloadSupported;
			}
		}
		
		/// <summary>
		/// Clears the flag first, so only the branches that set it leave it true. Every branch
		/// reassigns the type string.
		/// </summary>
		private void UpdateInfoFromRCDBytesAndSerial()
		{
			m_EnhancedDownloadSupported = false;
			switch (m_RCDSoftwareVersion)
			{
				case 0x00:
					switch (m_RCDSoftwareSubVersion)
					{
						case 0x00:// MK1 A 2.01 (?)
						case 0x01:// MK1 A 2.01 (?)
						case 0x02:// MK1 A 2.01 or newer
						case 0x07:// MK1 A 2.01 (?)
						case 0x70:				                        
						case 0x71:// MK1 S prototypes
						case 0x81:
							m_typeString ="Mk.I";
							break;

						case 0x06: // RMC-2002
							m_typeString = "RMC";
							break;

						case 0x17: // MPC2000/MP3000
						case 0x18:// MPC2000/MP3000
							m_typeString = "MPC2000/MP3000";                 
							break;

						case 0x19: // MP4000
							m_typeString = "MP4000";
							break;

						case 0x91      :	//  Valreren Mk.III
						case 0x92      :	//  Valreren Mk.III
						case 0x93      :	//  Valreren Mk.III
 							// These values are sent from Mk.III slaves
							m_typeString = "Mk.III";
							break;

						case 0x94:	// Valreren Mk.III Sea
							m_typeString = "Mk.III/SEA";
							// Depends on the serial already being set. Before SetSerial or
							// ReadFrom the serial is -1, so the flag stays false.
							if ((m_serial >= 2265090 && m_serial <= 50000000))
								m_EnhancedDownloadSupported = true;
							break;

						case 0x95:
							m_typeString = "Mk.IVa";
							break;

						case 0x96:
							m_typeString = "Mk.IVb"; 
							// Either of two serial ranges enables the flag; outside both it stays
							// false.
							if ((m_serial >= 2087780 && m_serial <= 50000000) || (m_serial >= 1552930 && m_serial <= 1599999))
								m_EnhancedDownloadSupported = true;
							break;

						case 0x97:
							m_typeString = "Mk.IVb RoHS";
							m_EnhancedDownloadSupported = true;
							break;
						case 0x98:
							m_typeString = "Mk.IVb (r2)";
							m_EnhancedDownloadSupported = true;
							break;

						case 0x82:// RML
							m_typeString = "RML";
							break;

						case 0xB0:// ERM
							m_typeString = "RMM+ initial release #97H compatible";
							break;

						case 0xB1:// ERM
							m_typeString = "RMM+";
							break;

						// An unrecognised subversion under version 0x00 enables the flag, while
						// the outer default does not.
						default:
							m_typeString = "Unknown-" + m_RCDSoftwareSubVersion.ToString("X2");
							m_EnhancedDownloadSupported = true;
							break;
					}
					break;

				case 0x01:// UART WHA701030, VHA701031 slave modem
				case 0x80: //RTE-Modem Firmware V 1.20 and newer
				case 0x81:// RTE-Modem >= V3.14
				case 0x82:// RTE-Modem >= V3.14
				case 0x83:
				case 0x84: // RTE-Modem module
				case 0x85:
				case 0x86:
				case 0x87:// RTE-Modem module, including MKT
				case 0x8A:
				case 0x8B:
					// Both bytes are formatted as hex, so version 0x84 with subversion 0x05 gives
					// "RTE 84-05".
					m_typeString = "RTE " + m_RCDSoftwareVersion.ToString("X2") + "-" + m_RCDSoftwareSubVersion.ToString("X2");
					break;

				default:
					// Has no separator between the bytes, so version 0x20 with subversion 0x05
					// gives "Unknown-2005".
					m_typeString = "Unknown-" + m_RCDSoftwareVersion.ToString("X2") + m_RCDSoftwareSubVersion.ToString("X2");
					break;
			}
		}

        #region IComparable Members

        /// <summary>
        /// Orders by ToString text using culture-sensitive string comparison. Null or a
        /// non-SlaveModem returns 1, which sorts this modem after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null || !(obj is SlaveModem))
                return 1;

            return this.ToString().CompareTo((obj as SlaveModem).ToString());
        }

        #endregion
    }
}
