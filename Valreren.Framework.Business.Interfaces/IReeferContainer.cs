using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The different types of reefer controllers supported
	/// </summary>
	public enum ReeferControllerType
	{
		/// <summary>
		/// The controller type is unknown
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Controller types are grouped by hundreds per manufacturer, with implicit increments
		/// inside each group.
		/// </summary>
		Unknown_ISOSupport = 10,
		ModemWithoutController = 20,

		/// <summary>
		/// CarrierML1 is 100, so the Carrier members continue implicitly through
		/// CarrierML3_Naturaline at 112; adding a Carrier member must stay below 198.
		/// </summary>
		CarrierML1 = 100,
		CarrierML2,
		CarrierML2_DC,
		CarrierML2_DC_CA,
		CarrierML2simML1,

		CarrierML2i_3std,
		CarrierML2i_3_DC_ED,
		CarrierML2i_3_DC_CA_ED,
		CarrierML2i_3_Scroll_DC_ED,
		CarrierML2i_3_Scroll_Limited,

		CarrierML3_Std,
		CarrierML3_CA,
		CarrierML3_Naturaline,


		/// <summary>
		/// The Daikin group starts at 198, not 200, and runs implicitly to DaikinDecosV at 207.
		/// </summary>
		DaikinDecosIII = 198,
		DaikinDecosIIIa,
		DaikinDecosIIIb,
		DaikinDecosIIIc,
		DaikinDecosIIId,
		DaikinDecosIIId1,
		DaikinDecosIIIe,
		DaikinDecosIIIf,
		DaikinDecosIIIg,
		DaikinDecosV,

		/// <summary>
		/// Only one Mitsubishi value exists, with no sub-variants.
		/// </summary>
		Mitsubishi = 300,

		/// <summary>
		/// StarCool_SCC6 is 401; StarCool_Unknown is pinned at 449, so new StarCool models fit
		/// between 402 and 448.
		/// </summary>
		StarCool_RCCU5 = 400,
		StarCool_SCC6,
		StarCool_Unknown = 449,

		/// <summary>
		/// The LSM group runs implicitly from 500 to LSMPCII_0 at 505.
		/// </summary>
		LSMPCIINoController = 500,
		LSMPCIINoController_2,
		LSMPCIINoDatalogger,
		LSMPCII,
		LSMPCII_2,
		LSMPCII_0,

		/// <summary>
		/// The York group runs implicitly from 600 to YORKMP4000_DeepFreeze at 607.
		/// </summary>
		YORKMPC2000_NoUSDA = 600,
		YORKMPC2000,
		YORKMPC2000_NoCode,
		YORKMP3000_NoUSDA,
		YORKMP3000,
		YORKMP3000_DeepFreeze,
		YORKMP4000,
		YORKMP4000_DeepFreeze,

		/// <summary>
		/// The TermoKing group runs implicitly from 700 to TermoKinguPa_plus at 703.
		/// </summary>
		TermoKinguPa_NoUSDA3 = 700,
		TermoKinguPa_NoAlarms,
		TermoKinguPa,
		TermoKinguPa_plus,

		Gree = 800,
		Denso = 900,

		/// <summary>
		/// Fourpole and FMM sit apart from the manufacturer groups and are not reefer controllers
		/// in the usual sense.
		/// </summary>
		Fourpole = 990,
		FMM = 991,
		// Named so by the business layer (Valreren.Business).
		AtmosphereController = 992,
		AtmosphereControllerSoftware,
		AtmosphereControllerUnknown,
		Carrier_69NT40_511,
		Carrier_69NT40_541,
		Carrier_69NT40_541_1,
		Carrier_69NT40_541_129,
		Carrier_69NT40_541_130,
		Carrier_69NT40_541_131,
		Carrier_69NT40_541_132,
		Carrier_69NT40_541_133,
		Carrier_69NT40_541_2,
		Carrier_69NT40_541_3,
		Carrier_69NT40_672,
		Carrier_69NT40_672_147,
		Carrier_69NT40_672_150,
		Carrier_Natura_LINE,
		DPU,
		DaikinB310,
		DaikinDA580,
		DaikinDA580Horizon,
		DaikinE1_Blueline1_CO2Fresh,
		DaikinE1_MOptimized1,
		DaikinE1_MStandard,
		DaikinE2_FreshOptimizedOnePlus,
		DaikinE2_FreshOptimizedOnePlusAndO23G_CO2100,
		DaikinE2_FreshOptimizedOnePlusAndO23G_CO280,
		DaikinE2_FreshOptimizedOnePlusAndO2_CO2100,
		DaikinE2_FreshOptimizedOnePlusAndO2_CO280,
		DaikinE2_FreshPro80CO2,
		DaikinKoolStar,
		DaikinKoolstarHeat,
		DaikinKoolstarHeatCI,
		DaikinKoolstarLiteCI,
		DaikinKoolstarMaxCI,
		DaikinKoolstarMaxHE,
		DaikinKoolstarMaxHE_CA,
		DaikinPC,
		Daikin_Version0,
		Daikin_Version1,
		Daikin_Version2,
		Daikin_Version3,
		Daikin_Version4,
		Daikin_Version5,
		Daikin_Version6,
		Daikin_Version7,
		Daikin_Version8,
		Daikin_Version9,
		DunhamBushSmartModem,
		Gree_HGTF40T,
		HanazonoIC21,
		HyundaiDPM1000_98,
		IAC_actcont,
		LangStelman,
		LangStelmanLogger,
		LangStelmanNoType,
		LangStelmanV10,
		LangStelmanV10Controller,
		LangStelmanV10Logger,
		LangstelmanSTX,
		ML2,
		ML2IcF449,
		ML2PlusCF400,
		ML2_EX,
		ML2_LX,
		ML2_SX,
		ML2_TX,
		ML2_UX,
		ML2_XX,
		ML2i,
		ML2iCF401,
		ML3,
		MM3_Controller_1,
		MM3_Controller_2,
		MM3_Controller_3,
		MM3_Controller_4,
		MM3_Controller_5,
		MitsubishiPC,
		ModemKoolExpressUnit,
		ModemKoolKOOL400,
		ModemNovus4000NoBox,
		ModemUnknown,
		NaturaLINE,
		NoModem,
		NoQuad,
		None,
		RemoteDisplayUnit,
		Scroll,
		ScrollC,
		StarCool,
		StarCool_Carrier69NT40516_520,
		StarCool_MicroDataLogger,
		StarCool_MicroDataLogger2,
		StarCool_NOMISSMATCH,
		StarCool_TraxSingleT,
		TemperaturecontrollerCarrier16,
		TemperaturecontrollerCarrier2,
		TemperaturecontrollerCarrier3,
		TemperaturecontrollerCarrier4,
		TemperaturecontrollerCarrier5,
		TemperaturecontrollerIntermodal,
		TemperaturecontrollerIntermodalLiner,
		TemperaturecontrollerStar,
		TemperaturecontrollerThermoKing,
		Thermoking_MP3000,
		Thermoking_MP4000,
		Thermoking_SMXII,
		Thermoking_SMXi,
		USDA,
		Unknown_Reefer,
		YORK,
		YORK_FMM,
		YORK_MERIDIAN,
		YORK_MERIDIAN_FLEX,
		YORK_MERIDIAN_FLEX2Liner,
		YORK_MERIDIAN_FLEXGEN3_CELLMO,
		YORK_MERIDIAN_FLEX_1STFGMIGENCELLMOLSP,
		YORK_MERIDIAN_FLEX_GEN2FGM,
		YORK_MERIDIAN_FLEX_GEN2_3FGM,
		// Named so by the RDC and interface parts (ContainerPlanModel, Valreren.Domain.DataInterChange.RDCcommon, Valreren.Domain.DataInterChange.RDCserver, Valreren.Domain.TechnicalServices.DataInterchange.Messages).
		AirSampler_Confidex_503 = 1114,
		BulkMode_IC2501v2_2_201,
		BulkMode_IC2501v2_Monitoring_200,
		BulkMode_IC2501v3_202,
		BulkMode_IC2501v5_204,
		CALog_IC2501v2_203,
		CALog_IC2501v3_199,
		CALog_IC2501v5_205,
		CD12AirSamplingSystemUnit_Sampling_500,
		DEMU_IC2501_Monitoring_300,
		Default,
		Dimco_RSE_702,
		FridgescanDataLogger,
		GPS_Controller_ACM40_605,
		GPS_Controller_AWC11_606,
		GPS_Controller_AWC7_Monitoring_600,
		GPS_Controller_AWC7v5_601,
		GPS_Controller_NVipQV6_602,
		GPS_Controller_NVipQV7_603,
		GPS_Controller_SPX_607,
		GPS_Controller_V7Plus_604,
		Generator_703,
		MicroLink_IC2501_Monitoring_198,
		MicroLink_IC2505_Cooling_Carrier3_Scroll_105,
		MicroLink_IC2505_Cooling_CarrierType1_102,
		MicroLink_IC2505_Cooling_CarrierType2_103,
		MicroLink_IC2505_Cooling_CarrierType3_104,
		MicroLink_IC2505_Cooling_DaikinInverter_110,
		MicroLink_IC2505_Cooling_ThermoKingTypeB_100,
		NiceTb,
		PredefinedController,
		RDCPlusRFID_Monitoring_449,
		ReeferLink_IC2519_Cooling_DaikinGen1_109,
		ReeferLink_IC2519_Cooling_DaikinGen2_108,
		ReeferLink_IC2519_Cooling_DaikinType8_111,
		ReeferLink_IC2519_Cooling_ThermoKingTypeC_101,
		ReeferLink_IC2520_Cooling_DaikinGen1_107,
		ReeferManager_IC2520_Cooling_CarrierType5_106,
		ReeferManager_IC2520_DaikinType9_112,
		RemoteRFID_Monitoring_400,
		RemoteRFIDusingI7000Module_401,
		SampleUnitMiniVAC_501,
		SampleUnit_Pelican_502,
		SampleUnit_PerishableCore_504,
		SampleUnit_TransCore_505,
		SignalWitness_SW8_800,
		SpecializedController,
		Star_StarA_206,
		Star_StarB_207,
		VoltageLevelController_VoltageInjector_701,
		VoltageLevelController_XVoltageLevel_700,
		// Named so by the client (BelnoRen): the controller families its details view shows a picture
		// for, and the Qube3 default of its set point fields.
		RT_Backlit = 2000,
		RT_Carrier,
		RT_Carrier2,
		RT_Carrier2Mess,
		RT_CarrierChiller,
		RT_CarrierEverfresh,
		RT_CarrierMess,
		RT_CarrierNL,
		RT_CarrierUtkal,
		RT_CarrierVector,
		RT_CarrierVector2,
		RT_CarrierVector2Mess,
		RT_CarrierVectorMess,
		RT_Daikin,
		RT_Daikin2,
		RT_Daikin3,
		RT_Daikin4,
		RT_DaikinPT,
		RT_DaikinSL,
		RT_Denso,
		RT_DensoPatas,
		RT_Fourpole,
		RT_Frigoblock_F,
		RT_Frigoblock_G,
		RT_Frigoblock_GO,
		RT_Frigoblock_N,
		RT_Frigoblock_NV,
		RT_Frigoblock_R,
		RT_Frigoblock_R1,
		RT_Generic,
		RT_LgcModemITW,
		RT_Mitsubishi,
		RT_ModemOnly,
		RT_NSeries,
		RT_NewOldPlatform_Hanbell,
		RT_NewOldPlatform_Hanbell2,
		RT_NewPlatform_Hanbell,
		RT_NewPlatform_Hanbell2,
		RT_OldHanbell,
		RT_SSeries,
		RT_Star,
		RT_StarMess,
		RT_SullairCommDisp,
		RT_SullairCommServ,
		RT_ThermoKing,
		RT_ThermoKing_SB3,
		RT_ThermoKing_SB4,
		RT_ThermoKing_SB4_B,
		RT_ThermoKing_SB4plus,
		RT_ThermoKing_SB4plus_B,
		RT_ThermoKing_SB5,
		RT_Unknown,
		Qube3,
	}

	
	/// <summary>
	/// Defines the alarms possible to get for a container
	/// </summary>
	public enum ValrerenContainerAlarms : int
	{
		/// <summary>
		/// Numbered sequentially from zero; keep values fixed because they identify alarms.
		/// </summary>
		Actual_Expected_Setpoints_Differ = 0,
		Modem_Not_Connected_To_Controller = 1,
		User_generated_alarm = 2,
		User_generated_alarm_from_RDC = 3,
		Monitoring_restricted_due_to_license_limit = 4,
		Container_Operation_Failed = 5,
		UnexpectedLossOfConnection = 6,
		ContainerIDisMissing = 7,
		ContainerIDisWrong = 8
	}
	
	/// <summary>
	/// Defines the system alarms
	/// </summary>
	public enum SystemAlarms : int
	{
		/// <summary>
		/// Values 4 and all unused slots are gaps; do not reuse a number that may already be
		/// stored.
		/// </summary>
		Device_Never_Connected = 0,
		Device_Went_Offline = 1,
		/// <summary>
		/// Placeholder members keep their numbers occupied so old values never take a new meaning.
		/// </summary>
		UnusedAlarm_1 = 2,
		No_connection_to_terminal_system = 3,
		UnusedAlarm_2 = 5,
		PlanningData_Auto_File_Reading_Has_Stopped = 6,
		No_connection_to_Planning_Data_Import_file = 7,
		No_connection_to_container_log_files_folder = 8,
		UnusedAlarm_3 = 9,
		Max_No_of_reefer_plugs_exceeded = 10,
		Print_Export_job_failed = 11,
		Print_Export_job_overdue = 12,
		PlanningData_Import_File_Rejected = 13,
		PlanningData_Import_Record_Rejected = 14,
		LGPRS_No_Connection_LGMS = 15,
		LGPRS_Cannot_Open_Database = 16,
		LGPRS_Login_Failed = 17,
		LGPRS_Other_Error = 18,
		LGPRS_No_Connection_CMN = 19,
		LGPRS_Services_Not_Running = 20,
		LGPRS_Command_Execution_Error = 21,
		Fourpole_ConfigFile_Error = 22
	}

	/// <summary>
	/// Defines the business interface of a reefer containers
	/// that is exported to other modules.
	/// If another module needs something not exported here, it should
	/// export a new interface and not just cast the container to
	/// ReeferContainer. If you want to discourage casting the
	/// container into a ReeferContainer, just make it internal instead of
	/// public so that it will not be visible in the business interface.
	/// For now, ReeferContainer is public so that it can be used as a return
	/// type for IContainerCommandBoss, but future Valreren versions will
	/// have the inteface there too and the implementation will be made internal.
	/// </summary>
	[Propagate]
	public interface IReeferContainer : IBusinessObject,
		INotifyPropertyChanged
	{
		/// <summary>
		/// The container ID (four lettered prefix followed by a seven digit serial)
		/// </summary>
		string ContainerID
		{ get; }

		/// <summary>
		/// True if monitored as a special reefer. The people using the system will
		/// manually define wether a reefer is special or not.
		/// </summary>
		bool IsSpecialReefer
		{ get; }

		/// <summary>
		/// A string that indicates the current command if there is one, or "Idling"
		/// if there is no command.
		/// </summary>
		string CurrentCommandString
		{ get; }

		/// <summary>
		/// The alarm text defined by the people using the system to get a reefer from
		/// one monitor to another
		/// </summary>
		UserAlarmData UserAlarm
		{ get; }

		/// <summary>
		/// The text of the alarm set by the RDC (if any)
		/// </summary>
		string RDCalarmText
		{ get; }

		/// <summary>
		/// True if this is a PTI reefer (monitored by a PTI monitor)
		/// </summary>
		bool IsOnExtraPlug
		{ get; }

		/// <summary>
		/// True if this reefer is being monitored by a 4-pole monitor
		/// </summary>
		bool Is4poleMonitored
		{ get; }

		/// <summary>
		/// True if this container is only under 4pole monitoring
		/// </summary>
		bool Is4poleMonitoredOnly
		{ get; }

		/// <summary>
		/// The group that the controller is connected to (each LSM MPC
		/// controller has it's own group)
		/// </summary>
		int ControllerGroup
		{ get; }

		/// <summary>
		/// The text of alarms set by the RDC (if any)
		/// </summary>
		RDCalarmData RDCalarms
		{ get; }
		
		/// <summary>
		/// Return the number of minutes that this container has had connection for.
		/// Data is kept in a (24 hour rolling) queue, to be used in statistics.  The
		/// returned value is in minutes.
		/// </summary>
		/// <returns>
		/// A 24-hour out of 1440 minutes samples</returns>
		int GetOnlineRatio();

		/// <summary>
		/// Provides a collection of values for colour indication of container, to
		/// be used in the various GUIs
		/// </summary>
		/// <param name="isPlanned">True if it is in the plan</param>
		/// <param name="hasBeenPCTonline">True if it once has been monitored by a PCT</param>
		/// <param name="isPCTonline">True if it currently is monitored by a PCT</param>
		/// <param name="hasRDCplusData">True if an RDC ever has been connected, and an
		/// online container has data</param>
		/// <param name="isObsoleteLGPRScontainer">True if an LGPRS container is obsolete
		/// </param>
		/// <param name="isLGPRSonline">True if an LGPRS container is is online (or has
		/// been online and has data</param>
		void GetOriginInfo(out bool isPlanned, out bool hasBeenPCTonline, out bool isPCTonline, out bool hasRDCplusData, out bool isObsoleteLGPRScontainer, out bool isLGPRSonline);

		/// <summary>
		/// Provides a collection of values for colour indication of container, to
		/// be used in the various GUIs
		/// </summary>
		/// <param name="isNewAlarm">True if container has a new alarm</param>
		/// <param name="isAlarm">True if container has an alarm</param>
		/// <param name="isPlanned">True if it is in the plan</param>
		/// <param name="isModemMissing">True if it should have a modem but can not be communicated with</param>
		/// <param name="shouldHaveModem">True if it should have a modem</param>
		/// <param name="isNoController">True if it is known that the container doesn't have a controller</param>
		/// <param name="isObsolete">True if it is obsolete (not communicting anymore)</param>
		/// <param name="isRDCok">True if an RDC ever has been connected, and an online container has data</param>
		/// <param name="isPCTok">True if this once has been monitored by a PCT, and currently has data</param>
		/// <param name="isNeutral">True if none of the above</param>
		/// <param name="isFourpoleOK">True if online and in normal operational status</param>
		void GetColourIndicationInfo(out bool isNewAlarm, out bool isAlarm, out bool isPlanned, out bool isModemMissing, out bool shouldHaveModem, out bool isNoController, out bool isLOSUwithData, out bool isObsolete, out bool isRDCok, out bool isPCTok, out bool isNeutral, out bool isFourpoleOK);

		/// <summary>
		/// Provide access to a specific piece of information like setpotin values, read signals
		/// alarms etc.
		/// </summary>
		/// <param name="cdp">
		/// Identifies the item to get by it's container key, always of type ContainerDataPoint
		/// </param>
		/// <returns>The data point</returns>
		IDataPoint GetDataPoint(ContainerDataPoint cdp);

		/// <summary>
		/// Provide access to a specific piece of information like setpotin values, read signals
		/// alarms etc.
		/// </summary>
		/// <param name="cdp">
		/// Identifies the item to get by it's container key, always of type ContainerDataPoint
		/// </param>
		/// <returns>The value</returns>
		object GetDataPointValue(ContainerDataPoint cdp);

		/// <summary>
		/// Get all data points (for reports etc)
		/// </summary>
		/// <returns>A list of data points</returns>
		List<IDataPoint> GetAllDataPoints();

		/// <summary>
		/// Occurs when an item has been added, removed or changed in a
		/// reefer container.
		/// </summary>
		event EventHandler<DataPointChangedEventArgs> DataPointChanged;
	}
}
