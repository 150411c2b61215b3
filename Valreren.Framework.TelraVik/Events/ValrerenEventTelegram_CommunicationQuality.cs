/*
 * Event telegram carrying two floats, communication quality and quantity, in a fixed 10-byte
 * layout. Two type bytes come first, then the floats at offsets 2 and 6.
 */
using System;
using System.Text;

namespace Valreren.Framework.TelraVik.Events {
	[Serializable]
	public class ValrerenEventTelegram_CommunicationQuality : ValrerenEventTelegram {
		private float m_CommQuality;
		private float m_CommQuantity;
		public override ValrerenEventTelegramType TelegramType{get{return ValrerenEventTelegramType.CommunicationQuality;}}
		public ValrerenEventTelegram_CommunicationQuality(float commQuality, float commQuantity){
			m_CommQuality = commQuality;
			m_CommQuantity = commQuantity;
		}
		
		public ValrerenEventTelegram_CommunicationQuality(byte[] bytes) {
			// The header check rejects arrays built for another type. The BitConverter reads then
			// need at least 10 bytes, or they throw.
			if ((bytes[0]*256+bytes[1]) != (short)TelegramType) 
				throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]); 
			m_CommQuality = System.BitConverter.ToSingle(bytes,2);
			m_CommQuantity = System.BitConverter.ToSingle(bytes,6);
		}
		
		public override byte[] Bytes() {
			byte[] result = new byte[10];
			TypeAsBytes.CopyTo(result,0);
			// BitConverter uses the machine's byte order, so the float bytes follow that order
			// while the type header is always big-endian.
			byte[] temp = System.BitConverter.GetBytes(m_CommQuality);
			byte[] temp2 = System.BitConverter.GetBytes(m_CommQuantity);			
			System.Array.Copy(temp,0,result,2,4);
			System.Array.Copy(temp2,0,result,6,4);			
			return result;			
		}

		public override string ToString() {
			return TelegramType + ": CommQuality: " + m_CommQuality + ", CommQuantity: " + m_CommQuantity;
		}
		public float CommQuality { get{ return m_CommQuality;}}
		public float CommQuantity { get{ return m_CommQuantity;}}
	}
}
