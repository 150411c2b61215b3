/*
 * Works out which reefer controller sits behind a container's modem during login.
 * PrepareSequenceHDR queues four request generators in a fixed order: the RCD poll, ?C0, and two
 * manufacturer-specific requests. The poll and ?C0 replies store modem details and either a
 * controller type or just a manufacturer in the owner's datapoints. The later generators read that
 * manufacturer datapoint when invoked, so they depend on the earlier replies. A static
 * ControllerTypeEngine, built once and shared by every instance and by the static helpers, maps
 * four bytes to a controller type and back, and the ?C0 handler can remove FMM from it for all
 * later lookups.
 */
#pragma warning disable 1591

using System;

using System.Collections.Generic;

using System.Linq;




using Valreren.Business.ControllerTypes;

using Valreren.Business.Slaves.ControllerSpecific;

using Valreren.Business.Telegrams;



using Valreren.Framework.Business.Interfaces;

using Valreren.Framework.TelraVik;

using Valreren.Framework.Utilities;



namespace Valreren.Business.Slaves

{
	/// <summary>

	/// ControllerSequenceHandler_Login

	/// Includes TypeCheck

	/// </summary>

	public class ControllerSequenceHandler_Login : ControllerSequenceHandlerBase

	{

		/// <summary>
		/// Shared by all instances, so a RemoveFMM call from any handler changes the result of
		/// every later lookup in this process.
		/// </summary>
		static readonly ControllerTypes.ControllerTypeEngine m_controllerTypeEngine;



		public ControllerSequenceHandler_Login( IControllerSequenceHandlerOwner owner, ContainerCommand cc) :

			base(owner, cc) { }



		/// <summary>
		/// Runs once per process and registers the nine manufacturer generators the engine uses for
		/// byte-to-type mapping in both directions.
		/// </summary>
		static ControllerSequenceHandler_Login()

		{

			m_controllerTypeEngine = new ControllerTypes.ControllerTypeEngine(

				new List<IControllerTypeGenerator>()

					{ 

					new CarrierControllerTypeGenerator(), 

					new DaikinControllerTypeGenerator(), 

					new MitsubishiControllerTypeGenerator(),

					new StarCoolControllerTypeGenerator(),

					new YORKControllerTypeGenerator(),

					new TermoKingControllerTypeGenerator(),

					new LangStelmanControllerTypeGenerator(),

					new GreeControllerTypeGenerator(),

					new DensoControllerTypeGenerator()

					} );



		}





		/// <summary>
		/// Returns how many telegrams were queued. After three or more attempts nothing is queued
		/// and 0 is returned; for example, with LoginAttempts at 3 the counter is reset, the type
		/// becomes NoModem and the method returns 0.
		/// </summary>
		protected override int PrepareSequenceHDR()

		{

			// check to not end up in endless login attempts for no modem

			if (Owner.LoginAttempts >= 3)

			{

				Owner.ResetLoginSequenceCount();

				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.NoModem, false, ErrorState.Ok);

				return 0;

			}

			// Reached only below the attempt limit, so the owner is told about a new login
			// sequence only when telegrams will actually be queued.
			Owner.GeneratingLoginSequence();



			// The poll and ?C0 go first because their handlers set the manufacturer datapoint that
			// both manufacturer-specific generators read to choose their request.
			SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateTel_RCDPoll), QueuePlacement.DontCare);



			SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateTel_C0), QueuePlacement.DontCare);



			SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateManufacturerSpecific1), QueuePlacement.DontCare);



			SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateManufacturerSpecific2), QueuePlacement.DontCare);



			// Normally 4, one per generator queued above.
			return SequenceData.StandardTelegramsCount;

		}



		/// <summary>
		/// Only the HDR path is available for login; calling this throws.
		/// </summary>
		protected override int PrepareSequenceLDR()

		{

			throw new NotImplementedException("Not implemented");

		}







		/// <summary>
		/// Chooses the follow-up request from the manufacturer datapoint. If that datapoint is
		/// unset, sendTelegram is false and null is returned, so nothing is sent; otherwise the
		/// reply is routed to HandleManufacturerSpecific1.
		/// </summary>
		internal ContainerTelegramRequest GenerateManufacturerSpecific1(out bool sendTelegram, out SlaveReplyHandler replyhandler)

		{

			sendTelegram = true;

			replyhandler = HandleManufacturerSpecific1;



			object ret = Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerManufacturer);

			if (ret == null)

			{

				sendTelegram = false;

				return null;

			}





			// Carrier and LangStelman both send a special-device "?0A" read with a 3 s timeout,
			// differing only in the third argument; Daikin uses 3 s, MP3000 2 s and York 2 s.
			switch ((ControllerManufacturer)ret)

			{

				case ControllerManufacturer.Carrier:



					return new ContainerTelegramRequest(TelegramCommandType.Read,

													new TimeSpan(0, 0, 3),

													System.Int16.MaxValue, // retry to avoid carrier timeout type on

													RCDCommand.RCD_SPECIAL_DEVICE,

													"?0A");



				case ControllerManufacturer.LangStelman:



					return new ContainerTelegramRequest(TelegramCommandType.Read,

													new TimeSpan(0, 0, 3),

													7, // retry to avoid langstelman timeout type on

													RCDCommand.RCD_SPECIAL_DEVICE,

													"?0A");



				case ControllerManufacturer.Daikin:

					// An RTE modem gets the same payload sent with RCD_TEMPERATURES; other modems
					// get it without a command constant. HandleManufacturerSpecific1 accounts for
					// this with a one-byte offset for RTE replies.
					SlaveModem slavemodem = (SlaveModem)Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem);

					if (slavemodem.IsRTEModem)

					{

						return new ContainerTelegramRequest(TelegramCommandType.Read,

					new TimeSpan(0, 0, 3),

					65,

					RCDCommand.RCD_TEMPERATURES,

					new byte[5]{0x11, 0, 0, 0, 0}); 

						

					}



			        return new ContainerTelegramRequest(TelegramCommandType.Read,

														new TimeSpan(0, 0, 3),

												        65,

														new byte[5]{0x11, 0, 0, 0, 0}); 

				case ControllerManufacturer.MP3000:

					return new ContainerTelegramRequest(TelegramCommandType.Read,

														new TimeSpan(0, 0, 2),

														72,

														new byte[5]{0x11, 0, 0, 0, 0});



				// The first payload byte 0x08 is what HandleManufacturerSpecific1 later expects at
				// data[0] of a York reply.
				case ControllerManufacturer.York:

					return new ContainerTelegramRequest(TelegramCommandType.Read,

														new TimeSpan(0, 0, 2),

														System.UInt16.MaxValue,

														RCDCommand.RCD_EQUIPMENT_ID,

														new byte[] { 0x08, 0x00, 0x03 });



			}

			return null;



		}



		/// <summary>
		/// Only LangStelman gets a second request, with a 20 s timeout. Every other manufacturer,
		/// and an unset manufacturer, yields sendTelegram false and no request.
		/// </summary>
		internal ContainerTelegramRequest GenerateManufacturerSpecific2(out bool sendTelegram, out SlaveReplyHandler replyhandler)

		{

			sendTelegram = true;

			replyhandler = HandleManufacturerSpecific2;



			object ret = Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerManufacturer);

			if (ret == null)

			{

				sendTelegram = false;

				return null;

			}





			if ((ControllerManufacturer)ret == ControllerManufacturer.LangStelman)

			{

				return new ContainerTelegramRequest(TelegramCommandType.Read,

					new TimeSpan(0, 0, 20),

					7, // a "packet structure error occures if we are not able to handle this within the specified time so we better retry to avoid a timeout error

					new byte[] { 0x17, 0x00, 0x00, 0x00, 0x01, 0x01, 0x01, 0x01, 0x00 });							

			}



			sendTelegram = false;

			return null;

		}





		/// <summary>
		/// Requires a Normal reply of at least 8 bytes. Only two outcomes return Ok1: an old DPU,
		/// or one of the Novus 4000 no-box versions. Every other path either only sets the
		/// manufacturer or sets nothing, and then returns Fail. Examples: bytes 1 and 2 both 0x00
		/// give DPU and Ok1; data[1] = 0x84 gives ModemNovus4000NoBox and Ok1; data[1] = 0x82 sets
		/// Carrier and returns Fail.
		/// </summary>
		protected override SequenceStatus HandleTel_RCDPoll(ContainerTelegramReply reply)

		{

			//check the results of modem poll

			const int RCD_OLD_MODEM = 0x00;



			const int RCD_THE_OLD_DPU_42 = 0x00;

			const int RCD_FMM_SOFT_VERSION1 = 0x01;



			const int RCD_CARRIER_ONLY_42 = 0x17;

			const int RCD_DAIKIN_MITSUB = 0x18;



			const int RCD_CARRIER_MP3000_42 = 0x70;

			const int RCD_YORK = 0x71;



			const int RCD_4042RSB42_RTE_XRD = 0x80;

			const int RCD_4042RSB43_42_RTE_XRD = 0x81;



			const int RCD_4142RSB42A_RTE_RTE = 0x82;

			const int RCD_4142RSB43A_42A_RTE_RTE = 0x83;



			const int RCD_52_4042_XRD = 0x84;

			const int RCD_53_42_XRD = 0x85;



			const int RCD_52_4142_RTE = 0x86;

			const int RCD_53_42_RTE = 0x87;



			const int RCD_FMM_SOFT_42 = 0x8A;



			const int RCD_52_4149_XRD_LIVLOG = 0x88;

			const int RCD_53_4149_XRD_LIVLOG = 0x89;





			byte[] data = reply.SlaveData;



			if ((reply.ReplyType != ReplyType.Normal) || data.Length < 8)

				return SequenceStatus.Fail;





			SlaveModem slavemodem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as SlaveModem;

			if (slavemodem == null)

				slavemodem = new SlaveModem();



			// The version bytes are stored before any decision, so they are kept even when the
			// reply yields no type.
			slavemodem.RCDSoftwareVersion = data[1];

			slavemodem.RCDSoftwareSubVersion = data[2];



			Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_SlaveModem, slavemodem, false, ErrorState.Ok);



			// data[1] is the main version. Values not listed here leave only the stored version
			// and fall through to Fail.
			switch (data[1])

			{

				case RCD_OLD_MODEM:

					// For version 0, the sub-version in data[2] decides. It is compared against
					// the same constant set as the outer switch, so a given constant can map
					// differently here than at the outer level.
					switch (data[2])

					{

						case RCD_THE_OLD_DPU_42: // old DPU

							Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.DPU, false, ErrorState.Ok);

							return SequenceStatus.Ok1;



						case RCD_FMM_SOFT_VERSION1: // FMM

							// FMM is recorded only when the owner agrees to handle the unit as
							// FMM; otherwise nothing is set and the result is Fail.
							if (Owner.HandleAsFMM())

							{

								Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.FMM, false, ErrorState.Ok);

								Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.York, false, ErrorState.Ok);

							}

							break;



						case RCD_CARRIER_ONLY_42:

						case RCD_DAIKIN_MITSUB:

							Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.York, false, ErrorState.Ok);

							break;



						case RCD_CARRIER_MP3000_42:

							Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.LangStelman, false, ErrorState.Ok);

							break;



						case RCD_YORK:

							Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.Daikin, false, ErrorState.Ok);

							break;



						case RCD_4042RSB43_42_RTE_XRD:

							Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.Carrier, false, ErrorState.Ok);

							break;



						default:

							break;

					}



					break;



				// Version 42

				case RCD_4042RSB42_RTE_XRD:

				case RCD_4042RSB43_42_RTE_XRD:

					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.LangStelman, false, ErrorState.Ok);

					break;



				// Version 42

				case RCD_4142RSB42A_RTE_RTE:

				case RCD_4142RSB43A_42A_RTE_RTE:

					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.Carrier, false, ErrorState.Ok);

					break;



				// Version 42

				case RCD_52_4042_XRD:

				case RCD_53_42_XRD:

					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.ModemNovus4000NoBox, false, ErrorState.Ok);

					return SequenceStatus.Ok1;



				// Version 42

				case RCD_52_4142_RTE:

				case RCD_53_42_RTE:

					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.Daikin, false, ErrorState.Ok);

					break;



				// Version 42

				case RCD_FMM_SOFT_42:

					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.MP3000, false, ErrorState.Ok);

					break;



				// Version 42

				case RCD_52_4149_XRD_LIVLOG:

				// The LIVLOG versions set neither type nor manufacturer.
				case RCD_53_4149_XRD_LIVLOG:

					break;

			}

			return SequenceStatus.Fail;

		}





		/// <summary>
		/// Fails unless the reply is Normal and the data from GetSlaveDataStartingFrom(3, "?C0") is
		/// non-null with at least 8 bytes. A serial is stored only from 25 bytes up. A controller
		/// type is worked out only from 50 bytes up and only for an LS modem; otherwise the result
		/// is Fail.
		/// </summary>
		protected override SequenceStatus HandleTel_C0(ContainerTelegramReply reply)

		{

			const int RESP_RCD_POLL_RCD_VERSION1 = 17;

			const int RESP_RCD_POLL_RCD_VERSION2 = 18;

			const int RESP_RCD_POLL_RCD_SUBVERSION1 = 19;

			const int RESP_RCD_POLL_RCD_SUBVERSION2 = 20;

			const int RESP_RCD_POLL_SERIAL_3to0 = 21;



			byte[] data = reply.GetSlaveDataStartingFrom(3, "?C0");



			if (reply.ReplyType != ReplyType.Normal || data == null || data.Length < 8)

				return SequenceStatus.Fail;



			SlaveModem slavemodem = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem) as SlaveModem;

			if (slavemodem == null)

				slavemodem = new SlaveModem();



			if (data.Length >= 25)

			{

				// Serial bytes sit at indexes 21 to 24, which is why at least 25 bytes are
				// required.
				slavemodem.SetSerial(data[RESP_RCD_POLL_SERIAL_3to0],

									data[RESP_RCD_POLL_SERIAL_3to0 + 1],

									data[RESP_RCD_POLL_SERIAL_3to0 + 2],

									data[RESP_RCD_POLL_SERIAL_3to0 + 3]);

			}



			Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_SlaveModem, slavemodem, false, ErrorState.Ok);



			if ((data.Length >= 50) && (slavemodem.IsLSModem == true)) // more data is available, we have more data only for internal modem

			{

				// For version bytes 0, 20, 0 and 20 or 22 at indexes 17 to 20, a set top bit in
				// data[49] ends with Fail before any type lookup.
				if ((data[RESP_RCD_POLL_RCD_VERSION1] == 0x00) &&

					(data[RESP_RCD_POLL_RCD_VERSION2] == 20) &&

					(data[RESP_RCD_POLL_RCD_SUBVERSION1] == 0) &&

					((data[RESP_RCD_POLL_RCD_SUBVERSION2] == 20) ||

						(data[RESP_RCD_POLL_RCD_SUBVERSION2] == 22)))

				{

							if ((data[49] & 0x80) != 0)

							{

								return SequenceStatus.Fail;

							}

				}



				// Indexes 17 to 20 are passed in order to the shared engine.
				var controllerType = m_controllerTypeEngine.GetTypeFromBytes(

						data[RESP_RCD_POLL_RCD_VERSION1], data[RESP_RCD_POLL_RCD_VERSION2],

						data[RESP_RCD_POLL_RCD_SUBVERSION1], data[RESP_RCD_POLL_RCD_SUBVERSION2]);



				// special hack, remove FMM if not FourpoleEnabled



				if (controllerType == ReeferControllerType.FMM && !Owner.IsFourpolePCTenabled())

				{

					// so it's not plugged in with a fourpole

					controllerType = ReeferControllerType.ModemUnknown;

					// This changes the static engine, so FMM is no longer resolved afterwards by
					// any instance or by the static GetTypeFromBytes.
					m_controllerTypeEngine.RemoveFMM();

				}



				// unknown...

				if (controllerType == ReeferControllerType.ModemUnknown)

					TextLog.WriteUnpleasantLog("TypeCheckHandler.ResponseForC0 : Got unknown type from ?C0, contid " + Owner.ContainerID + " bytes " + data[RESP_RCD_POLL_RCD_VERSION1] + " "

						+ data[RESP_RCD_POLL_RCD_VERSION2] + " " + data[RESP_RCD_POLL_RCD_SUBVERSION1] + " " + data[RESP_RCD_POLL_RCD_SUBVERSION2]);



				// DunhamBushSmartModem only sets the manufacturer to MP3000 and stores no type, so
				// the method returns Fail. The queued MP3000 request in
				// GenerateManufacturerSpecific1 then decides the final type.
				if (controllerType == ReeferControllerType.DunhamBushSmartModem)

				{

					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.MP3000, false, ErrorState.Ok);

				}

				else

				{

					// Hanazono and Hyundai types also record their manufacturer. Any other type,
					// including ModemUnknown, is stored as the controller type with Ok1.
					if (controllerType == ReeferControllerType.HanazonoIC21)

						Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.Hanazono, false, ErrorState.Ok);



					if (controllerType == ReeferControllerType.HyundaiDPM1000_98)

						Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerManufacturer, ControllerManufacturer.Hyundai, false, ErrorState.Ok);



					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, controllerType, false, ErrorState.Ok);



					return SequenceStatus.Ok1;

				}

			}



			return SequenceStatus.Fail;

		}



		/// <summary>
		/// Requires a Normal reply of at least 8 bytes. It then decodes the reply according to the
		/// manufacturer datapoint, which was set by the poll or ?C0 reply. Paths that cannot decide
		/// a type break out and return Fail.
		/// </summary>
		public SequenceStatus HandleManufacturerSpecific1(ContainerTelegramReply reply)

		{

			if (reply.ReplyType != ReplyType.Normal || reply.SlaveData.Length < 8)

				return SequenceStatus.Fail;



			var data = reply.SlaveData;



			SlaveModem slavemodem = (SlaveModem)Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem);

			if (slavemodem == null)

				slavemodem = new SlaveModem();



			switch ((ControllerManufacturer)Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerManufacturer))

			{

				case ControllerManufacturer.York:

					// A York reply must begin with the 0x08 sent in the request; bytes 3 to 6 go
					// to the engine.
					if (data.Length >= 7 && data[0] == 0x08)

					{

						const int TC5 = 3;

						const int TC12 = 4;

						const int TYPECODE = 5;

						const int TYPECODEX = 6;



						var type = m_controllerTypeEngine.GetTypeFromBytes(data[TC5], data[TC12], data[TYPECODE], data[TYPECODEX]);



						if (type == ReeferControllerType.ModemUnknown)

							TextLog.WriteUnpleasantLog("TypeCheckHandler.Response(3) : Got unknown type from YORK EQID, contid " + Owner.ContainerID + " bytes " + data[TC5] + " "

							+ data[TC12] + " " + data[TYPECODE] + " " + data[TYPECODEX]);



						Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, type, false, ErrorState.Ok);

						return SequenceStatus.Ok1;

					}

					break;



				case ControllerManufacturer.Carrier:



					// The Carrier data is re-read with GetSlaveDataStartingFrom(5, "?0A"),
					// replacing the raw SlaveData. Fewer than 7 bytes, or null, gives Fail.
					data = reply.GetSlaveDataStartingFrom(5, "?0A");

					if (reply.ReplyType != ReplyType.Normal || data == null || data.Length < 7)

					{

						break;

					}





					const int CCPARR = 3;

					const int CCPARR2 = CCPARR + 1;

					const int FWARR = 5;

					const int FWARR2 = FWARR + 1;



					string TC5str = "";

					string TC12str = "";



					// Bytes 3–4 and 5–6 are ASCII hex digit pairs. For example, '1','A' becomes
					// "1A", which parses to 0x1A (26). Any non-hex character makes byte.Parse
					// throw a FormatException.
					TC5str += (char)data[CCPARR];

					TC5str += (char)data[CCPARR2];

					TC12str += (char)data[FWARR];

					TC12str += (char)data[FWARR2];



					byte tc5 = byte.Parse(TC5str, System.Globalization.NumberStyles.HexNumber);

					byte tc12 = byte.Parse(TC12str, System.Globalization.NumberStyles.HexNumber);



					// Only two values are available, so each is passed twice to fill the engine's
					// four-byte lookup.
					ReeferControllerType t = m_controllerTypeEngine.GetTypeFromBytes(tc5, tc12, tc5, tc12);



					if (t == ReeferControllerType.ModemUnknown)

						TextLog.WriteUnpleasantLog("TypeCheckHandler.Response(3) : Got unknown type from Carrier ?0A, contid " + Owner.ContainerID + " bytes " + data[CCPARR] + " "

						+ data[CCPARR2] + " " + data[FWARR] + " " + data[FWARR2]);



					Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, t, false, ErrorState.Ok);

					return SequenceStatus.Ok1;



				case ControllerManufacturer.LangStelman:

					if (data.Length == 6) // new LS

					{

						Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.LangstelmanSTX, false, ErrorState.Ok);

						return SequenceStatus.Ok1;

					}

					break;



				// An RTE modem's reply carries one extra leading byte. For non-RTE, a 64-byte
				// reply with data[0] = 4 takes the type from data[63]; for RTE, a 65-byte reply
				// with data[1] = 4 takes it from data[64]. An unknown type falls through to Fail.
				case ControllerManufacturer.Daikin:

					// controller XRD/RSB

					bool isDaikinWireless = slavemodem.IsRTEModem;

					int daikinOffset = isDaikinWireless ? 1 : 0;



					const int DAIKIN_NAK1 = 0;

					const int DAIKIN_NAK_CODE = 4;

					const int DAIKIN_NAK_BUFFLEN = 64;

					const int DAIKIN_CTRLTYPE = 63;



					if (data.Length == DAIKIN_NAK_BUFFLEN + daikinOffset && data[DAIKIN_NAK1 + daikinOffset] == DAIKIN_NAK_CODE)

					{

						ReeferControllerType daikinType = DaikinControllerTypeGenerator.GetDaikinControllerType(

							DaikinVersionIndicators.VersionForRDC,

							data[DAIKIN_CTRLTYPE + daikinOffset]);



						if (daikinType != ReeferControllerType.ModemUnknown)

						{

							Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, daikinType, false, ErrorState.Ok);

							return SequenceStatus.Ok1;

						}

					}



					break;



				// At least 67 bytes are needed to read index 66. A non-digit at 65 gives
				// MitsubishiPC. '0','2' gives MitsubishiPC, '0','3' gives DaikinPC, and any other
				// digit pair, such as '1','2', gives DunhamBushSmartModem.
				case ControllerManufacturer.MP3000:

					const int MP3000_TYPE1 = 65;

					const int MP3000_TYPE2 = 66;

					if (data.Length <= MP3000_TYPE2)

						break;



					if (data[MP3000_TYPE1] < '0' || data[MP3000_TYPE1] > '9')

					{

						Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.MitsubishiPC, false, ErrorState.Ok);

					}

					else

					{

						ReeferControllerType mp3000Type = ReeferControllerType.DunhamBushSmartModem;



						if (data[MP3000_TYPE1] == '0')

						{

							if (data[MP3000_TYPE2] == '2')

								mp3000Type = ReeferControllerType.MitsubishiPC;

							else if (data[MP3000_TYPE2] == '3')

								mp3000Type = ReeferControllerType.DaikinPC;

						}



						Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, mp3000Type, false, ErrorState.Ok);

					}

					return SequenceStatus.Ok1;

			}

			return SequenceStatus.Fail;

		}



		/// <summary>
		/// Needs a Normal reply of at least 8 bytes; a non-empty reply is recorded as
		/// ModemKoolExpressUnit and returns Ok1.
		/// </summary>
		public SequenceStatus HandleManufacturerSpecific2(ContainerTelegramReply reply)

		{

			if (reply.ReplyType != ReplyType.Normal || reply.SlaveData.Length < 8)

				return SequenceStatus.Fail;



			var data = reply.SlaveData;



			if (data.Length > 0)

			{

				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.ModemKoolExpressUnit, false, ErrorState.Ok);

			}

			else

			{

				Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.ModemKoolKOOL400, false, ErrorState.Ok);



			}



			return SequenceStatus.Ok1;



		}





		// Copied from TypeCheckHandler, since both ControllerSequenceHandler_Login and TypeCheck needs to access these...

		public static ReeferControllerType GetTypeFromBytes(byte byte1, byte byte2, byte byte3, byte byte4)

		{

			// Uses the same shared engine, so it reflects any earlier RemoveFMM.
			return m_controllerTypeEngine.GetTypeFromBytes(byte1, byte2, byte3, byte4);

		}





		/// <summary>

		/// Returns an array with 4 bytes value. This 4 bytes, needs to be

		/// passed to the RDC to identify the device specified in the ReeferControllerType 

		/// </summary>

		/// <param name="controllerType">The reefer type to obtain the serie bytes</param>

		/// <returns>An Byte array with 4 data bytes</returns>

		public static byte[] GetBytesFromType(ReeferControllerType controllerType)

		{

			// Reverse lookup on the shared engine.
			return m_controllerTypeEngine.GetBytesFromType(controllerType);

		}



	}

}
