/*
 * Abstract base for event telegrams whose first two bytes hold the event type as a big-endian
 * 16-bit value. Subclasses name their type, and TypeAsBytes turns it into that two-byte header.
 * FromBytes reads the header back and passes the whole array to the byte-array constructor of the
 * matching subclass, which parses the rest.
 */
using System;

namespace Valreren.Framework.TelraVik.Events {
	[Serializable]
	public abstract class ValrerenEventTelegram : ValrerenTelegram {
		public override byte[] TypeAsBytes {
			get { 
				// High byte first, so a type value of 258 becomes bytes 1 and 2, since 258/256 = 1
				// and 258%256 = 2.
				byte[] bytes = new byte[2];
				bytes[0] = (byte)(((short) TelegramType) / 256);
				bytes[1] = (byte)(((short) TelegramType) % 256);
				return bytes;
			}
		}		
						
		public abstract ValrerenEventTelegramType TelegramType {get;}
		
		/// <summary>
		/// Needs at least two bytes, because fewer raises IndexOutOfRangeException and a null array
		/// raises NullReferenceException. The header is rebuilt as bytes[0]*256+bytes[1], so 1 and
		/// 2 give 258.
		/// </summary>
		public static ValrerenEventTelegram FromBytes(byte[] bytes) {
			switch ((ValrerenEventTelegramType)(bytes[0]*256 + bytes[1])) {
				case ValrerenEventTelegramType.Ready:
					return new ValrerenEventTelegram_Ready(bytes);
				case ValrerenEventTelegramType.NetworkIsOnline :
					return new ValrerenEventTelegram_NetworkIsOnline(bytes);
				case ValrerenEventTelegramType.NetworkIsOffline :
					return new ValrerenEventTelegram_NetworkIsOffline(bytes);
				case ValrerenEventTelegramType.SlaveOnline :
					return new ValrerenEventTelegram_SlaveOnline(bytes);
				case ValrerenEventTelegramType.SlaveOffline :
					return new ValrerenEventTelegram_SlaveOffline(bytes);
				case ValrerenEventTelegramType.QuerySequenceCount :
					return new ValrerenEventTelegram_QuerySequenceCount(bytes);
				case ValrerenEventTelegramType.QuerySlaveTelegram :
					return new ValrerenEventTelegram_QuerySlaveTelegram(bytes);
				case ValrerenEventTelegramType.FromSlave :
					return new ValrerenEventTelegram_FromSlave(bytes);
				case ValrerenEventTelegramType.FromDanbuss :
					return new ValrerenEventTelegram_FromDanbuss(bytes);
				case ValrerenEventTelegramType.DanbussNodeTraffic :
					return new ValrerenEventTelegram_DanbussNodeTraffic(bytes);
				case ValrerenEventTelegramType.DanbussNodeText :
					return new ValrerenEventTelegram_DanbussNodeText(bytes);
				case ValrerenEventTelegramType.DanbussNodeContID :
					return new ValrerenEventTelegram_DanbussNodeContID(bytes);
				case ValrerenEventTelegramType.ActiveMaster :
					return new ValrerenEventTelegram_ActiveMaster(bytes);
				case ValrerenEventTelegramType.RoundCompleted :
					return new ValrerenEventTelegram_RoundCompleted(bytes);
				case ValrerenEventTelegramType.CommissionFormOpen :
					return new ValrerenEventTelegram_CommissionFormOpen(bytes);
				case ValrerenEventTelegramType.CommissionFormClosed :
					return new ValrerenEventTelegram_CommissionFormClosed(bytes);
				case ValrerenEventTelegramType.DanbussNodeState :
					return new ValrerenEventTelegram_DanbussNodeState(bytes);
				case ValrerenEventTelegramType.DanbussNodeStatistics :
					return new ValrerenEventTelegram_DanbussNodeStatistics(bytes);
				case ValrerenEventTelegramType.CommunicationQuality :
					return new ValrerenEventTelegram_CommunicationQuality(bytes);
				case ValrerenEventTelegramType.PollRequestCompleted :
					return new ValrerenEventTelegram_PollRequestCompleted(bytes);
				case ValrerenEventTelegramType.WindowsTimeChanged :
					return new ValrerenEventTelegram_WindowsTimeChanged(bytes);

				case ValrerenEventTelegramType.DebugResponse :
					return new ValrerenEventTelegram_DebugResponse(bytes);

				// Any header value without a case here is rejected, with both header bytes in the
				// message. A new event type therefore needs a case here as well as its own
				// subclass.
				default :
					throw new ArgumentException("ValrerenEventTelegram::FromBytes Could not find a matching telegram type for bytes " + bytes[0] + " " + bytes[1]);
			}
		}			
	}
}
