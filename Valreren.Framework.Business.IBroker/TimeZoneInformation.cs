/*
 * Time-zone record laid out sequentially for native interop. The strings marshal as fixed
 * 32-character Unicode buffers of 64 bytes each and the ints as 4 bytes, so with two 16-byte
 * SystemTime fields the native size is 4+64+16+4+64+16+4 = 172 bytes.
 */
using System.Runtime.InteropServices;
using System;

namespace Valreren.Framework.Business.IBroker
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct TimeZoneInformation
	{
		[MarshalAs(UnmanagedType.I4)]
		public int Bias; // minutes *from* UTC

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string StandardName;

		public SystemTime StandardDate; // 16 bytes

		[MarshalAs(UnmanagedType.I4)]
		public int StandardBias;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string DaylightName;

		public SystemTime DaylightDate; // 16 bytes

		[MarshalAs(UnmanagedType.I4)]
		public int DaylightBias;
	}
	//struct TimeZoneInformation
}
