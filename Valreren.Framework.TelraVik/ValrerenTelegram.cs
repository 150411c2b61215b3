/*
 * Adds a type-header contract and helpers that pack a DateTime into seven bytes: the year as two
 * big-endian bytes, then month, day, hour, minute and second.
 */
using System;

namespace Valreren.Framework.TelraVik {
	[Serializable]
	public abstract class ValrerenTelegram : Telegram{
		public abstract byte[] TypeAsBytes {get;}			
		public static DateTime DateTimeFromBytes(byte[] bytes,int index) {
			// Reads that same layout back. An invalid field, such as month 0, makes the DateTime
			// constructor throw ArgumentOutOfRangeException.
			return new DateTime((bytes[index]*256+bytes[index+1]), bytes[index+2], bytes[index+3], 
									 bytes[index+4], bytes[index+5], bytes[index+6]);		
		}
		public static DateTime DateTimeFromBytes(byte[] bytes) {
			return DateTimeFromBytes(bytes,0);		
		}

		public static byte[] DateTimeToBytes(DateTime time) {
			// Fractions of a second are not stored, so a round trip truncates the time to whole
			// seconds.
			byte[] result = new byte[7];
			result[0] = (byte)(time.Year/256);
			result[1] = (byte)(time.Year%256);
			result[2] = (byte)time.Month;
			result[3] = (byte)time.Day;
			result[4] = (byte)time.Hour;
			result[5] = (byte)time.Minute;
			result[6] = (byte)time.Second;
			return result;
		}
		
		public static void DateTimeToBytes(DateTime time, byte[] bytes, int startIndex) {
			byte[] dateTimeBytes = DateTimeToBytes(time);
			Array.Copy(dateTimeBytes,0,bytes,startIndex,dateTimeBytes.Length);
		}		
	}
}
