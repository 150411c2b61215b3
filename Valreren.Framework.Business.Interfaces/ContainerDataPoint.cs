namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Container data enumerator. This enumerator is base for many identifications 
	/// since e.g. a warning limit is correspond to a specific measurement point.
	/// </summary>
	public enum ContainerDataPoint
	{
		// General
		Generic_General_ControllerType           = 0,     // static
		/// <summary>
		/// Values are stable identifiers and must never be renumbered. Gaps, such as 1, 2 and 14,
		/// are left free, and new codes go into the range of their section.
		/// </summary>
		Generic_General_Online                   = 3,     // dynamic
		Generic_General_ControllerManufacturer   = 4,     // static
		Generic_General_ControllerSoftwareVersion= 5,     // static
		Generic_General_ControllerTime           = 6,     // dynamic
		Generic_General_ControllerSerial         = 7,     // static
		Generic_General_RunningMode              = 8,     // dynamic 
		Generic_General_TimeForNextDefrost       = 9,     // dynamic
		Generic_General_DefrostInterval          = 10,    // dynamic
		Generic_General_LogInterval              = 11,    // dynamic
		Generic_General_TripStart                = 12,    // dynamic
		Generic_General_Defrosting               = 13,    // dynamic
		Generic_General_TimeForLastDefrost       = 15,    // dynamic
		Generic_General_TimeForLastPassedPTI     = 16,    // dynamic
		Generic_General_TimeForLastPassedBriefPTI= 17,    // dynamic
		Generic_General_RunningState             = 18,    // dynamic
		Generic_General_InRange                  = 19,    // dynamic
    Generic_General_ControllerHardwareVersion= 20,    // static
		Generic_General_EfficiencyMode           = 21,    // dynamic
		Generic_General_HumidityControlMode      = 22,    // dynamic
		Generic_General_IMEI                     = 30,    // static
		Generic_General_PowerStatus              = 31,    // dynamic
		Generic_General_ControllerConnected      = 32,    // dynamic
		Generic_General_OnPCT                    = 33,    // dynamic
		Generic_General_GPS_Longitude            = 34,    // dynamic
		Generic_General_GPS_Latitude             = 35,    // dynamic
		Generic_General_GPS_Location             = 36,    // dynamic
		Generic_General_ExpectedWakeupPeriod     = 37,    // dynamic
		Generic_General_ASCmode                  = 38,    // static
		Generic_General_ACTmode                  = 39,    // static
		Generic_General_SmartPTIenabled          = 40,    // static
		Generic_General_DaysSmartPTIvalid        = 42,    // static
		Generic_General_PTIstatus                = 43,    // dynamic
		Generic_General_CondenserMotorStatus     = 44,    // dynamic
		Generic_General_EvaporatorMotorStatus    = 45,    // dynamic
		// Named so by the client (BelnoRen).
		Generic_General_ControllerGroup          = 46,
		CDA_GeoHasBeenAtSea                      = 47,    // dynamic: the container has been at sea
		CM_ControllerMessage                     = 48,    // dynamic: the controller's message

		// Internal: should not not be transmitted
		Generic_Internal_OnlineDataOK            = 70,    // dynamic
		Generic_Internal_RDCdataOK               = 71,    // dynamic
		Generic_Internal_ContainerIsObsolete     = 72,    // dynamic
		Generic_Internal_ModemExpected           = 73,    // this property determines whether an attached modem is to be expected
		Generic_Internal_Monitored               = 74,    // dynamic
		Generic_Internal_LGPRSmonitored          = 75,    // dynamic
		Generic_Internal_LGPRSmisc               = 76,    // dynamic LGPRS increments counter at each successfull and verified message.
		Generic_Internal_Source                  = 77,    // definition of source of the container information (controller/modem/rdc)
		COND_TrackingDevice                      = 78,    // named so by the client (BelnoRen): its update source tells what tracks the container (RDC/external)
		
		// Calculated: should not not be transmitted
		Generic_Internal_TemperatureSetpointIsOK         = 91, // dynamic
		Generic_Internal_SupplyDiffSP                    = 95,
		Generic_Internal_ReturnDiffSP                    = 96,
		
		// Diagnosics: "Would be nice to transmit" static
		Generic_Diagnostic_CurrentMaster         = 100,   // dynamic
		Generic_Diagnostic_MessageCount          = 101,   // dynamic
		Generic_Diagnostic_InvalidCount          = 102,   // dynamic
		Generic_Diagnostic_NoResponseCount       = 103,   // dynamic
		Generic_Diagnostic_LoginCount            = 104,   // dynamic
		Generic_Diagnostic_FirstLoginUTC         = 106,   // dynamic
		Generic_Diagnostic_LastLoginUTC          = 107,   // dynamic
		Generic_Diagnostic_LastPollTryUTC        = 108,   // dynamic
		Generic_Diagnostic_LastPollAnswerUTC     = 109,   // dynamic
		Generic_Diagnostic_TotalTimeOnline       = 111,   // dynamic
		Generic_Diagnostic_CurrentMasterNodeNo   = 112,   // dynamic
		Generic_Diagnostic_CurrentMasterNetNo    = 113,   // dynamic
		Generic_Diagnostic_LoadData_FirstUpdateUTC  = 115, // dynamic
		Generic_Diagnostic_LoadData_CouldNotBeDeleted = 116, // dynamic
		Generic_Diagnostic_LastUpdated_Externally   = 117, // dynamic
		Generic_Diagnostic_LastUpdated_LGPRS        = 118, // dynamic
		// Named so by the client (BelnoRen).
		Generic_Diagnostic_CurrentSlaveNodeNo       = 119,
		Generic_Diagnostic_CurrentSlaveNetNo        = 120,

		// Load data
		Generic_LoadData_Temperature             = 5000,  // dynamic
		Generic_LoadData_Location                = 5001,  // dynamic
		Generic_LoadData_LoadPort                = 5002,  // dynamic
		Generic_LoadData_DischargePort           = 5003,  // dynamic
		Generic_LoadData_FreeText                = 5004,  // dynamic
		Generic_LoadData_NatureOfCargo           = 5005,  // dynamic
		Generic_LoadData_Size                    = 5006,  // dynamic
		Generic_LoadData_Humidity                = 5007,  // dynamic
		Generic_LoadData_CO2                     = 5008,  // dynamic
		Generic_LoadData_O2                      = 5009,  // dynamic
		Generic_LoadData_FreshAirExchangeRelative = 5010,  // dynamic
		Generic_LoadData_FreshAirExchangeAbsolute = 5011,  // dynamic
		Generic_LoadData_ClientCode              = 5012,  // dynamic

		/// <summary>
		/// Codes from here to 5017 carry no static or dynamic note.
		/// </summary>
		Generic_LoadData_FanSetting              = 5013, 
		Generic_LoadData_Drain                   = 5014,
		Generic_LoadData_BulpMode                = 5015,
		Generic_LoadData_DefrostTemperature      = 5016,
		Generic_LoadData_DefrostInterval         = 5017,

		// Measuement data
		Generic_Measurement_SupplyTemp           = 10000, // dynamic
		Generic_Measurement_ReturnTemp           = 10001, // dynamic
		Generic_Measurement_EvaporatorTemp       = 10003, // dynamic
		Generic_Measurement_BatteryTemp          = 10004, // dynamic
		Generic_Measurement_BatteryVoltage       = 10005, // dynamic
		Generic_Measurement_USDA1Temp            = 10006, // dynamic
		Generic_Measurement_USDA2Temp            = 10007, // dynamic
		Generic_Measurement_USDA3Temp            = 10008, // dynamic
		Generic_Measurement_USDA4Temp            = 10009, // dynamic
		Generic_Measurement_AmbientTemp          = 10010, // dynamic
		Generic_Measurement_CO2                  = 10011, // dynamic
		Generic_Measurement_O2                   = 10012, // dynamic
		Generic_Measurement_Humidity             = 10013, // dynamic
		Generic_Measurement_SuctionPressure      = 10014, // dynamic
		Generic_Measurement_DischargePressure    = 10015, // dynamic
		Generic_Measurement_N2                   = 10016, // dynamic
		
		/// <summary>
		/// Supply and return sensor codes are not in order. Return1Sensor is 10029, and 10017,
		/// 10018 and 10030 to 10050 are free.
		/// </summary>
		Generic_Measurement_Supply1Sensor        = 10019,
		Generic_Measurement_Supply2Sensor        = 10020,
		
		Generic_Measurement_FreshAirExchangeRelative = 10021, // dynamic
		Generic_Measurement_FreshAirExchangeAbsolute = 10022, // dynamic
		Generic_Measurement_CurrentDraw          = 10023, // dynamic
		Generic_Measurement_Return2Sensor        = 10024,
		Generic_Measurement_CondenserTemp        = 10025,
		Generic_Measurement_CompressorTemp       = 10026,
		Generic_Measurement_Compressor2Temp      = 10027,
		Generic_Measurement_FreshAirExchangeDelay= 10028,
		Generic_Measurement_Return1Sensor        = 10029,

		/// <summary>
		/// Electrical and compressor-side readings start at 10051.
		/// </summary>
		Generic_Measurement_CurrentPhaseA        = 10051,
		Generic_Measurement_CurrentPhaseB        = 10052,
		Generic_Measurement_CurrentPhaseC        = 10053,
		Generic_Measurement_SuctionTemperature   = 10054,
		Generic_Measurement_DischargeTemperature = 10055,
		Generic_Measurement_Voltage              = 10056,
		Generic_Measurement_Frequency            = 10057,

		// Setpoints
		Generic_Setpoint_Temperature             = 15000, // dynamic
		Generic_Setpoint_Humidity                = 15001, // dynamic
		Generic_Setpoint_CO2                     = 15002, // dynamic
		Generic_Setpoint_O2                      = 15003, // dynamic
		Generic_Setpoint_FreshAirExchangeRelative = 15004, // dynamic
		Generic_Setpoint_FreshAirExchangeAbsolute = 15005, // dynamic
		Generic_Setpoint_DefrostTermination      = 15006, // dynamic
		// Named so by the client (BelnoRen).
		DeepFrozenTemp                           = 15007, // dynamic
		ROTempSP                                 = 15008, // dynamic: temperature set point by remote operation

		// Modem values
		Generic_Modem_SlaveModem                 = 20000, // Are you a slave?
		Generic_Modem_Routing                    = 20001, // How was a slave (last) reached?
		Generic_Modem_BluetoothAddress           = 20002, // What is your Bluetooth adress.
		// Named so by the client (BelnoRen).
		Generic_Modem_LGPRSavailable             = 20003,
		CDA_ModemAvailable                       = 20004, // Is a modem available?
		Ctrl00CommballOk                         = 20005, // Is the modem's communication OK?
		Generic_Modem_SoftwareVersion            = 20051, // Model specific software part
		Generic_Modem_FirmwareVersion            = 20052, // The modems own SW
		Generic_Modem_PowerlineCPU_HWversion     = 20053,
		Generic_Modem_PowerlineCPU_SWversion     = 20054,
		Generic_Modem_DIDAinfo                   = 20055, // How was the DIDA contacted?
		Generic_Modem_DefaultPowerlineID         = 20056, // We use mostly "free" powerline IDs. On gen 3 it might be possible to define one specific which could be used for an attached slave.

		// ThermoKing specific
		ThermoKing_General_EvaporatorSpeed       = 100000,

		ThermoKing_General_Last_Power_Off        = 100001, // dynamic
		ThermoKing_General_Power_On              = 100002, // dynamic
		ThermoKing_General_Unit_Id               = 100003, // static
		ThermoKing_General_ControllerId          = 100004, // dynamic
		ThermoKing_General_UnitReengageTime      = 100005, // dynamic
		ThermoKing_General_LimitedCapacity       = 100006, // dynamic
		ThermoKing_General_RunningSubMode        = 100007, // dynamic
    ThermoKing_General_ControllerCaptionText = 100008, 
		ThermoKing_General_ControllerModel       = 100009, // named so by the client (BelnoRen)

		/// <summary>
		/// ThermoKing configuration codes are marked static.
		/// </summary>
		ThermoKing_Config_Size                   = 101000, // static
		ThermoKing_Config_EvaporatorFanType      = 101001, // static
		ThermoKing_Config_CondenserFanType       = 101002, // static
		ThermoKing_Config_AfamMotorType          = 101003, // static
                           
		ThermoKing_Config_CaMode                 = 101004, // static
		ThermoKing_Config_EconomyMode            = 101005, // static
		ThermoKing_Config_BulbMode               = 101006, // static
		ThermoKing_Config_HumidityMode           = 101007, // static
		ThermoKing_Config_FreshAirExchangeMode   = 101008, // static
		ThermoKing_Config_WaterCooledOperation   = 101009, // static

		ThermoKing_Config_EconomyMin             = 101010, // static
		ThermoKing_Config_EconomyMax             = 101011, // static

		ThermoKing_Config_USDA1Correction        = 101012, // static
		ThermoKing_Config_USDA2Correction        = 101013, // static
		ThermoKing_Config_USDA3Correction        = 101014, // static
		ThermoKing_Config_USDA4Correction        = 101015, // static

		ThermoKing_Config_InRangeTempLimit       = 101016, 

		Carrier_General_HasExternalDatacorder    = 110000,

		RDC_General_NoteText                     = 120000, // dynamic
		RDC_General_LastUpdated                  = 120001, // dynamic

		// Fourpole FieldCom Protocol settings
    Fourpole_General_StationID               = 122000, // dynamic
		/// <summary>
		/// 122002 is unused.
		/// </summary>
		Fourpole_General_PlugNo                  = 122001, // dynamic
		Fourpole_General_CompressorRunning       = 122003, // dynamic
		Fourpole_General_Defrosting              = 122004, // dynamic
		Fourpole_General_InRange                 = 122005, // dynamic
		// Named so by the client (BelnoRen); 122006 on is taken by the names below.
		Fourpole_General_PlugStatus              = 123000,
		Fourpole_General_LastUpdated             = 123001,
		// Named so by the business layer (Valreren.Business).
		AlarmDateTime = 122006,
		BookingIsSoonToBeExported,
		CDP_AmbientPTItemp,
		CDP_AmbientSetTemperature,
		CDP_CAPressureAmperage,
		CDP_CAPressureVoltage,
		CDP_CA_FlowSupply,
		CDP_CompressedAirPressure,
		CDP_CompressorType,
		CDP_CondenserFanCommand_HighSpeed,
		CDP_CondenserFanControlSystem1,
		CDP_CondenserFanControlSystem2,
		CDP_ControllerFeedback,
		CDP_ControllerMode,
		CDP_DefrostSetTemperature,
		CDP_EconomyModeRemain,
		CDP_EvapAirTempDiff,
		CDP_EvapExpValve,
		CDP_FanCurrent,
		CDP_HasCompletedI_CheckAlarmConfig,
		CDP_HumContDeviceDisplay,
		CDP_L_AmbientRelativeHumidity,
		CDP_L_AmbientSensor,
		CDP_L_ReturnTemperatureSpan,
		CDP_L_SignalSetTemp,
		CDP_L_SupplyTemperatureSpan,
		CDP_LastAccessDateTime,
		CDP_MISCInformation,
		CDP_No_Run_Time,
		CDP_OutputControlActive,
		CDP_PartID,
		CDP_PowerConsumption,
		CDP_PowerCurrent,
		CDP_PowerOffTime,
		CDP_ProgramRunning,
		CDP_R_AmbientRelativeHumidity,
		CDP_R_AmbientSensor,
		CDP_R_ReturnTemperatureSpan,
		CDP_R_SignalSetTemp,
		CDP_R_SupplyTemperatureSpan,
		CDP_ReeferType,
		CDP_ReturnAirTemperature,
		CDP_ReturnPTItemp,
		CDP_ReturnSetTemperature,
		CDP_ReturnTemperatureFluctuations,
		CDP_SequenceNumber,
		CDP_SetPointMostLimited,
		CDP_Start_Stop_DelayTime,
		CDP_SuctionTemperature,
		CDP_SupplyEvapTemp1,
		CDP_SupplyPTItemp,
		CDP_SupplyReferenceTemperature,
		CDP_SupplySetTemperature,
		CDP_SupplyTemperature,
		CDP_TemperatureFluctuation,
		CDP_TemperatureFluctuation_97,
		CDP_TemperatureParameter,
		CDP_VentSpeed,
		ClassTemperatureInDegreesCelcius,
		ClockForSetpoints,
		Coil,
		Communication_CommunicationStatus,
		Config_SensorType,
		ConnectedAt,
		ContainerWeightInKilograms,
		Container_plug_location,
		ControllerID,
		ControllerMode,
		ControllerOperationalMode,
		ControllerOperationalStatus,
		ControllerSerialNo,
		ControllerTemperature,
		ControllerTypeEnum,
		CurrentGMDate,
		DEF_PowerInterruptReturnTime,
		DEF_RemoteSupervisionSystemPollCyclus,
		DEF_RemoteSupervisionSystemReturnPeriod,
		DEF_Status,
		DT_power_telegram_rec,
		DataExpected,
		DecodedStatus,
		DefrostStatus,
		Description,
		DesiredReeferStatus,
		DeviceID,
		DtmSwitch,
		ElcState,
		FlowAirRateOption,
		FlowElectricalLoadSelection,
		FreshAir,
		FreshAirSpeed,
		FreshAir_AM100Percent,
		FreshAir_VolumetricFlow,
		GeneralControllerType,
		GeneralRunningHours,
		HVB_Humidification,
		HighFrequency,
		HumidityCargoSpace,
		HumidityControlFanStatus,
		HumidityReturnAir,
		IrBoard,
		IsDedicatedToTruck,
		ItemCode,
		LastConnectExpected,
		LastLowStatusReceivedTimeUtc,
		LastQuickStatusReceivedTimeUtc,
		LastQuickStatusReceivedTimeUtcViaRDCplus,
		LastSeenAt,
		LastUpdateTimeFromRDC,
		Load1,
		LoadVoltage,
		LoggerTimestamp,
		MeasuredTemperatureML,
		MeasuredTemperatureRTSP,
		Monitor_Alive,
		MonitoredAndDataOK,
		OnHireDate,
		P1P5,
		PLS_tev_rec,
		PLS_tmgr_att,
		PLS_tsta_send,
		PhOffsetTemp,
		PlanAtVessel,
		PlugStatus,
		PresentContainerID,
		RDC_control_object_status,
		ReeferAlarm1,
		Rem_FirstCommunicationDate,
		Rem_LastSignalFromContainer,
		Rem_LastUpdateSource,
		RemoteTemperature,
		RetVentilation,
		ReturnAir,
		ReturnAirHeating,
		ReturnEvap,
		ReturnSensorOffsetTemp,
		ReturnSensorPhysicalTemp,
		SLT_Current,
		Status,
		Status_reefer_module_not_refresh_OCS,
		SuctionModuleRunHours,
		SuctionPressurePercent,
		SupplyAir,
		SupplyAirHeating,
		SupplySensorOffsetTemp,
		SupplySensorPhysicalTemp,
		SuppressTemperature,
		TEMP_Outlet,
		Tag_IP_InPlugStatus,
		TemperatureAir,
		TemperatureAmbientWet,
		TemperatureBMS,
		TemperatureSensor1,
		TemperatureSensor2,
		TemperatureSensor3,
		TemperatureSensor4,
		TemperatureSensorMax,
		TemperatureSensorMin,
		TemperatureSupplyAir2,
		TemperatureSupplyAir3,
		TerminalConnectionLost,
		UnitPosition,
		Ventilation_Setpoint,
		VoltageL2,
		VoltageL3,
		ZoneInformation,
		everChangedSlaveID,
		rdcms_container_fmm_config_net,
		rdcms_container_fmm_config_station,
		rdcms_container_rmlserver_version,
		// Named so by the business layer (Valreren.Business).
		AnotherSetting = 122411,
		CargoProbe1SetpointIdle,
		// Named so by the RDC and interface parts (ContainerPlanModel, Valreren.Domain.DataInterChange.RDCcommon, Valreren.Domain.DataInterChange.RDCserver, Valreren.Domain.TechnicalServices.DataInterchange.Messages).
		Archive_UpdatedRdpLmt = 122413,
		BmuData_CarrierIsDeleted,
		Connection,
		DefrostCyclingInterval,
		DeviceType,
		DischTemp1,
		DischTemp3,
		DischTemp5,
		Dummy_Used_For_Value_Without_Timestamp,
		LastDoneTime,
		LiveModuleCommunication_Hardware_ProgramBoardSerialNumber,
		LiveModuleCommunication_UtcToLmtDiff_hour_x2,
		LocationMonitored,
		LocationMonitoredByPort,
		LockCommunication,
		MonitoredContainerQuickStatusDataPoint0,
		Power1,
		ReeferController,
		ReturnCode,
		SystemReeferType,
		ThermoKing_DiagBackup_RetriveDateTime,
		// One past the last data point: marks a data point as not used.
		NUM_CONTAINER_DATA_POINTS,
	}
}
