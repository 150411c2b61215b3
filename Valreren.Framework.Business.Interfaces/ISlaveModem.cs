using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Encapsulates properties of slave modems, with a date and an associated version number.
	/// </summary>
	public interface ISlaveModem : IComparable
	{
		/// <summary>
		/// Get or set the software version number of this modem
		/// </summary>
		byte RCDSoftwareVersion
		{ get; set; }

		/// <summary>
		/// Get or set the RCDSoftwareSubversion code
		/// </summary>
		byte RCDSoftwareSubVersion
		{	get;	set;	}

		/// <summary>
		/// Store the serial number, low to high order
		/// </summary>
		/// <param name="byte1">
		/// The first byte, Year-min4000
		/// </param>
		/// <param name="byte2">
		/// Year-1990
		/// </param>
		/// <param name="byte3">
		/// Week
		/// </param>
		/// <param name="byte4">
		/// Series product type
		/// </param>
		void SetSerial(byte byte1, byte byte2, byte byte3, byte byte4);

		/// <summary>
		/// Returns the serial in the form of a 32 bit long value
		/// </summary>
		long SerialAsLong
		{ get; }
		
		/// <summary>
		/// Returns the serial of modem as a hex-valued string
		/// </summary>
		/// <returns>
		/// The hex string serial
		/// </returns>
		string SerialAsString
		{ get; }
		
		/// <summary>
		/// Get the four digit year of the serial number
		/// </summary>
		int SerialYear
		{ get; }

		/// <summary>
		/// Get the week number (1-52) of the serial
		/// </summary>
		int SerialWeek
		{ get; }

		/// <summary>
		/// Indicates whether this is a LS type Modem
		/// </summary>
		bool IsLSModem
		{ get; }

		/// <summary>
		/// Indicates whether this is an RTE type Modem
		/// </summary>
		bool IsRTEModem
		{ get; }

		/// <summary>
		/// Indicates the type of modem as a string
		/// </summary>
		string TypeAsString
		{ get; }
	}
}
