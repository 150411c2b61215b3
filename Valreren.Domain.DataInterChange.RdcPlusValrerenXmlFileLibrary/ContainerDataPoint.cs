namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    /// <summary>
    /// Identifiers for each monitored value. The numbers are held in separate ranges per area, so
    /// new entries belong inside their own range.
    /// </summary>
    public enum ContainerDataPoint
    {
        /// <summary>
        /// GENERIC - GENERAL: ...
        /// </summary>
        Generic_General_ControllerType			= 0x00,	// List controller reported(Thermoking, StarCool...)
        Generic_General_Online					= 0x03,	// List Online (true / false)
        Generic_General_ControllerManufacturer	= 0x04,	// List controller model
        Generic_General_ControllerSoftwareVersion = 0x05,   // List controller software version reported
        Generic_General_ControllerTime          = 0x06,  // List controller's time
        Generic_General_ControllerSerial        = 0x07,	// List controller serial reported
        Generic_General_RunningMode				= 0x08,	// List container running mode(cooling, heating, null (off signal))
        Generic_General_TimeForNextDefrost		= 0x09,	// List time left from next defrost
        Generic_General_DefrostInterval			= 0x0a,	// List reported defrost interval
        Generic_General_LogInterval				= 0x0b,	// List reported log interval
        Generic_General_TripStart               = 0x0c,  // List trip start time
        Generic_General_Defrosting				= 0x0d,	// List defrosting (true | false)
        Generic_General_TimeForLastDefrost      = 0x0f,  // List time left to last defrost
        Generic_General_TimeForLastPassedPTI    = 0x10,   // List time for last pre-trip inspection (for scroll controllers only, 0 = no PTI)
        Generic_General_TimeForLastPassedBriefPTI = 0x11,   // List time for last pre-trip inspection (for scroll controllers only, 0 = no PTI)
        Generic_General_RunningState			= 0x12,	// List container running state (’empty’, ’ in range’, ’out of range’)
        Generic_General_InRange					= 0x13,	// List in range (true/false)
        Generic_General_IMEI					= 0x1e,	// List IMEI of the modem in the remote port.
        Generic_General_PowerStatus				= 0x1f,	// List controller power state (on, standby, off)
        Generic_General_ControllerConnected		= 0x20,	// List wiring status, discreet k-line connection status (connected,disconnected, no contact)
        Generic_General_OnPCT					= 0x21,	// List on PCT status (true/false)
        Generic_General_GPS_Longitude			= 0x22,	// List GPS longitude from PCT
        Generic_General_GPS_Latitude			= 0x23,	// List GPS latitude from PCT
        Generic_General_GPS_Location			= 0x24,	// List GPS location from PCT
        Generic_General_ExpectedWakeupPeriod	= 0x25,	// List PCT expected wakeup period
        Generic_General_ASCmode					= 0x26,	// List Autostart/Autostop mode (enabled/disabled)
        Generic_General_ACTmode					= 0x27,	// List Autocontrol mode(enabled/disabled)
        Generic_General_SmartPTIenabled			= 0x28,	// List Smart-PTI enabled flag
        Generic_General_DaysSmartPTIvalid		= 0x2a,	// List number of smart-pti validity days
        Generic_General_PTIstatus				= 0x2b,	// List PTI status
        Generic_General_CondenserMotorStatus	= 0x2c,	// List cond motor percentage
        Generic_General_EvaporatorMotorStatus	= 0x2d,	// List evap motor percentage

        /// <summary>
        /// GENERIC - INTERNAL: The basic data retrieved from local systems..
        /// </summary>
        Generic_Internal_OnlineDataOK           = 0x46,  // LIST Online data is current, container online data has not expired
        Generic_Internal_RDCdataOK              = 0x47,  // LIST RDC data is current, container information has not expired
        Generic_Internal_ContainerIsObsolete    = 0x48,
        Generic_Internal_ModemExpected          = 0x49,
        Generic_Internal_TemperatureSetpointIsOK= 0x5B,  // LIST = sp is within controller's set range
        Generic_Internal_SupplyDiffSP           = 0x5F,  // LIST difference between set point and supply temperature [Tsupp-Tset]
        Generic_Internal_ReturnDiffSP           = 0x60,  // LIST difference between set point and return temperature [Treturn-Tset]

        /// <summary>
        /// GENERIC - DIAGNOSTIC: The basic diagnostic data retrieved from local system data..
        /// </summary>
        Generic_Diagnostic_CurrentMaster        = 0x64,  // [3rd voyt ONLY]
        Generic_Diagnostic_MessageCount         = 0x65,  // [3rd voyt ONLY]
        Generic_Diagnostic_InvalidCount         = 0x66,  // [3rd voyt ONLY]
        Generic_Diagnostic_NoResponseCount      = 0x67,  // [3rd voyt ONLY]
        Generic_Diagnostic_LoginCount           = 0x68,  // [3rd voyt ONLY]
        // Precision version of the 0x6_C_
        Generic_Diagnostic_FirstLoginUTC        = 0x6A,  // yyyy/mm/dd HH:MM:SS.mmm
        Generic_Diagnostic_LastLoginUTC         = 0x6B,  // yyyy/mm/dd HH:MM:SS.mmm
        Generic_Diagnostic_LastPollTryUTC       = 0x6C,  // yyyy/mm/dd HH:MM:SS.mmm
        Generic_Diagnostic_LastPollAnswerUTC    = 0x6D,  // yyyy/mm/dd HH:MM:SS.mmm
        Generic_Diagnostic_TotalTimeOnline      = 0x6F,  // #h##m
        // New = 27/11-07 [3rd voyt ONLY]
        Generic_Diagnostic_CurrentMasterNodeNo  = 0x70,
        Generic_Diagnostic_CurrentMasterNetNo   = 0x71,
        // Since = 07/07-08
        Generic_Diagnostic_LoadData_FirstUpdateUTC = 0x73,  // when was the plan data updated first yyyy/mm/dd HH:MM:SS.mmm
        // Since = 28/07-08
        Generic_Diagnostic_LoadData_CouldNotBeDeleted = 0x74,


        /// <summary>
        /// GENERIC - DATA RETRIEVED FROM THE LOAD PLAN...
        /// </summary>
        Generic_LoadData_Temperature            = 0x1388, // set point set by the planner
        Generic_LoadData_Location               = 0x1389, // in case the CNTR is off, CNTR location where the planner expects it to be
        Generic_LoadData_LoadPort               = 0x138A, // not sure if RDCv2.1 ICD still holds
        Generic_LoadData_DischargePort          = 0x138B, // not sure if RDCv2.1 ICD still holds
        Generic_LoadData_FreeText               = 0x138C, // Placeholder for free text
        Generic_LoadData_NatureOfCargo          = 0x138D, // Description of what's in the CNTR set by the planner
        Generic_LoadData_Size                   = 0x138E, // not sure if RDCv2.1 ICD still holds
        Generic_LoadData_Humidity               = 0x138F, // Set point for humidity set by local RDC user
        Generic_LoadData_CO2                    = 0x1390, // Set point for CO2 set by local RDC user
        Generic_LoadData_O2                     = 0x1391, // Set point for O2 set by local RDC user
        Generic_LoadData_FreshAirExchangeRelative = 0x1392, // Set point for FAE set by local RDC user
        Generic_LoadData_FreshAirExchangeAbsolute = 0x1393, // Set point for FAE set by local RDC user
        Generic_LoadData_ClientCode             = 0x1394, // Client code (i.e. cargo owner) for the cargo in this CNTR 
        Generic_LoadData_FanSetting             = 0x1395, // Fan setting as planned
        Generic_LoadData_Drain                  = 0x1396, // Drain as planned
        Generic_LoadData_BulpMode               = 0x1397, // Bulp mode as planned
        Generic_LoadData_DefrostTemperature     = 0x1398, // Defrost temperature (MP 4000 only), as planned
        Generic_LoadData_DefrostInterval        = 0x1399, // Defrost interval, as planned

        /// <summary>
        /// GENERIC - MEASUREMENTS: Basic data retrieved measurements on CNTR
        /// </summary>
        Generic_Measurement_SupplyTemp          = 0x2710, // Blast Freezer / MP 4000
        Generic_Measurement_ReturnTemp          = 0x2711, // Chiller / MP 4000
        Generic_Measurement_EvaporatorTemp      = 0x2713, // Any controller
        Generic_Measurement_BatteryTemp         = 0x2714, // MP 4000
        Generic_Measurement_BatteryVoltage      = 0x2715, // MP 4000
        Generic_Measurement_USDA1Temp           = 0x2716, // Blast Freezer / MP 4000
        Generic_Measurement_USDA2Temp           = 0x2717, // MP 4000
        Generic_Measurement_USDA3Temp           = 0x2718, // MP 4000
        Generic_Measurement_USDA4Temp           = 0x2719, // MP 4000
        Generic_Measurement_AmbientTemp         = 0x271a, // Container's ambient temp
        Generic_Measurement_CO2                 = 0x271b, // Gas Atmosphere, CA
        Generic_Measurement_O2                  = 0x271c, // Gas Atmosphere, CA
        Generic_Measurement_Humidity            = 0x271d, // Gas Atmosphere, CA
        Generic_Measurement_SuctionPressure     = 0x271e, // Star Cool
        Generic_Measurement_DischargePressure   = 0x271f, // Star Cool
        Generic_Measurement_N2                  = 0x2720, // Gas Atmosphere, CA
        Generic_Measurement_Supply1Sensor       = 0x2723, // MP 4000
        Generic_Measurement_Supply2Sensor       = 0x2724, // MP 4000
        Generic_Measurement_FreshAirExchangeRelative = 0x2725, // Actual FAE on CNTR, % of max. 
        Generic_Measurement_FreshAirExchangeAbsolute = 0x2726, // Actual FAE on CNTR, % of max. scaled with app. 0-90 m3/h
        Generic_Measurement_CurrentDraw         = 0x2727, // Current reefer power
        Generic_Measurement_Return2Sensor       = 0x2728, // Star Cool
        Generic_Measurement_CondenserTemp       = 0x2729, // Star Cool
        Generic_Measurement_CompressorTemp      = 0x272a, // Star Cool
        Generic_Measurement_Compressor2Temp     = 0x272b, // Star Cool
        Generic_Measurement_FreshAirExchangeDelay = 0x272C,
        Generic_Measurement_Return1Sensor       = 0x272D,
        Generic_Measurement_CurrentPhaseA       = 0x2743, // Star Cool ... 
        Generic_Measurement_CurrentPhaseB       = 0x2744, // Star Cool ... 
        Generic_Measurement_CurrentPhaseC       = 0x2745, // Star Cool ... 
        Generic_Measurement_SuctionTemperature  = 0x2746, // For some reason its called mounting temperature = SuctTemp (BUT: not supported by the current ICD)
        Generic_Measurement_DischargeTemperature = 0x2747, // For some reason its called mounting temperature = DiscTemp (BUT: not supported by the current ICD)
        Generic_Measurement_Voltage             = 0x2748, // Average of voltage lines expectedly
        Generic_Measurement_Frequency           = 0x2749, // Expectedly the + and the negative side of this... 

        /// <summary>
        /// GENERIC - SETPOINTS: Basic CNTR set points and ranges
        /// </summary>
        Generic_Setpoint_Temperature            = 0x3A98, // Controller Set Point
        Generic_Setpoint_Humidity               = 0x3A99, // Controller Set Point
        Generic_Setpoint_CO2                    = 0x3A9A, // Controller Set Point
        Generic_Setpoint_O2                     = 0x3A9B, // Controller Set Point
        Generic_Setpoint_FreshAirExchangeRelative = 0x3A9C, // Controller Set Point of FAE, % of max
        Generic_Setpoint_FreshAirExchangeAbsolute = 0x3A9D, // Controller Set Point of FAE, m3/h
        Generic_Setpoint_DefrostTermination     = 0x3A9E, // Star Cool?/Whatever? Defrost Temp..

        /// <summary>
        /// GENERIC - MODEM: Modem info (if modem exists at all in reefer)
        /// </summary>
        Generic_Modem_SlaveModem                = 0x4E20, 
        Generic_Modem_Routing                   = 0x4E21, 
        Generic_Modem_BluetoothAddress          = 0x4E22, 

        /// <summary>
        /// THERMOKING - GENERAL: General information regarding a ThermoKing controller..
        /// </summary>
        ThermoKing_General_EvaporatorSpeed      = 0x186A0, // Get evaporator fan speed (thermoking specific) excluding info about evap fan state
        ThermoKing_General_Last_Power_Off       = 0x186A1, // The way of implementing telegram33 would make this to the time the telegram was received
        ThermoKing_General_Power_On             = 0x186A2, // The way of implementing telegram33 would make this to the time the telegram was received
        ThermoKing_General_Unit_Id              = 0x186A3, // Host (this specific program) unit number
        ThermoKing_General_ControllerId         = 0x186A4, // Controller id
        ThermoKing_General_UnitReengageTime     = 0x186A5, // Unit re-engage time (minutes?)
        ThermoKing_General_LimitedCapacity      = 0x186A6, // Limited capacity (what sort of data?)
        ThermoKing_General_RunningSubMode       = 0x186A7, // Running SUB mode (holding/pulldown) 
        ThermoKing_General_ControllerCaptionText = 0x186A8, // Controller caption text e.g. probe text

        /// <summary>
        /// THERMOKING - CONFIGURATION: Passive configuration items (perhaps to be added later)..
        /// </summary>
        ThermoKing_Config_Size                  = 0x18A88, // Get container size
        ThermoKing_Config_EvaporatorFanType     = 0x18A89, // Get evaporator fan type (two speed / inverter)
        ThermoKing_Config_CondenserFanType      = 0x18A8A, // Get condenser fan type
        ThermoKing_Config_AfamMotorType         = 0x18A8B, // Get fresh air exchange fan motor type (one/two speed)
        ThermoKing_Config_CaMode                = 0x18A8C, // Controlled atmos show (yes/no)
        ThermoKing_Config_EconomyMode           = 0x18A8D, // Economy mode enabled (yes/no)
        ThermoKing_Config_BulbMode              = 0x18A8E, // Bulb mode enabled (yes/no)
        ThermoKing_Config_HumidityMode          = 0x18A8F, // Humidity mode enabled (yes/no)
        ThermoKing_Config_FreshAirExchangeMode  = 0x18A90, // Fresh air exchange show (yes/no)
        ThermoKing_Config_WaterCooledOperation  = 0x18A91, // Water cooled condenser (yes/no)
        ThermoKing_Config_EconomyMin            = 0x18A92, // Out range limit Economy (setpoint - this value) 
        ThermoKing_Config_EconomyMax            = 0x18A93, // Out range limit Economy (setpoint + this value) 
        ThermoKing_Config_USDA1Correction       = 0x18A94, // USDA1 temperature correction value
        ThermoKing_Config_USDA2Correction       = 0x18A95, // USDA2 temperature correction value
        ThermoKing_Config_USDA3Correction       = 0x18A96, // USDA3 temperature correction value
        ThermoKing_Config_USDA4Correction       = 0x18A97, // USDA4 temperature correction value
        ThermoKing_Config_InRangeTempLimit      = 0x18A98, // In Range limit temp, if temp > this value and temp < setpointTemp - economyMin, then container is IN RANGE..

        /// <summary>
        /// CARRIER - GENERAL: General information regarding a Carrier controller..
        /// </summary>
        Carrier_General_HasExternalDatacorder   = 0x1ADB0, // Has datacorder connected? (1 = true, 0 = false)

        /// <summary>
        /// RDC - GENERAL: General information regarding a controller..
        /// </summary>
        RDC_General_NoteText                    = 0x1D4C0, // Note text (optional from user)
        RDC_General_LastUpdated                 = 0x1D4C1, // Last updated yyyymmddHHMMSS.mmm


    }
}
