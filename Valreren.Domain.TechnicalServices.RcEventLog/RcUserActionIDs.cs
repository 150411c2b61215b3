using System;

//------------------------------------------------------------
namespace Valreren.Domain.TechnicalServices.RcEventLog
{
	/// <summary>
	/// Action catalogue. The numbers are written to the XML log and looked up in RcUserActions, so
	/// they must stay fixed; gaps such as 8, 11 and 32 to 33 are numbers not in use and should not
	/// be reused casually.
	/// </summary>
	public enum RcUserActionIDs
	{
		/// <summary>
		/// Undefined - only used for backwards compatibility; do not use this entry explicitly
		/// </summary>
        Undefined = 1,

		#region Monitor Operation

		/// <summary>
		/// this covers the three alternatives (off/auto/on) for setting a fourpole plug as special reefer
		/// </summary>
        SelectSpecialReefer = 2,
        
		DeselectSpecialReefer = 3,
        
		/// <summary>
		/// this covers all defrost choices, since these three alternatives (off/auto/manual) are complemented by the defrost interval choices, which require an input
		/// anyway...
		/// </summary>
		StartDefrost = 4,
        
		/// <summary>
		/// adding a new column to the columnar list
		/// </summary>
		AddColumn = 5,

		/// <summary>
		/// removing a column from the columnar list, if not sorted according to the criterium of the column to be removed..
		/// </summary>
		RemoveColumn = 6,

		/// <summary>
		/// moving a column; SINGLE ACTIONS ARE MEANT HERE, NOT SEQUENCES
		/// </summary>
		MoveColumn = 7,

		/// <summary>
		/// The monitor's own temperature set point. The controller's set point is ChangeExpTempSP.
		/// </summary>
		ChangeActualTempSP = 9,
        
		ChangeContainerID = 10, 

		/// <summary>
		/// acknowledge alarm
		/// (does not trigger a log event, since it is distributed as AlarmNew/AlarmOk now...
		/// </summary>
		AcknowledgeAlarm = 12,
        
		SearchForContainers = 13,

		SortItems = 14,

		DisplayOnlineHelp = 15,

		DisplayContextHelp = 16,
        
		/// <summary>
		/// print window action (up to client setup) 
		/// </summary>
		PrintWindow = 17,

		ChangeDataloggerTime = 18,
        
		SelectDefrostInterval = 19,
        
		StartStaticPTI = 20,
        
		StartDynamicPTI = 21,
        
		StartShortPTI = 22,
        
		StartLongPTI = 23,
        
		StopPTI = 24,
        
		StartFunctionTest = 25,
        
		SetTripStart = 26,

		InitiateAlarmForContainer = 27,
        
		#endregion

		#region Monitor setup


		SelectMasterGroup = 28,
        
		/// <summary>
		/// individual device removed from monitor configuration
		/// </summary>
		RemoveDevice = 29,
        
		/// <summary>
		/// communications resetting is obsolete, but has been an entry since long
		/// </summary>
		ResetCommStatistics1 = 30, 
		#endregion

		#region VALREREN Setup

		/// <summary>
		/// reset communications statictics of a list of devices
		/// </summary>
		ResetCommStatistics2 = 31, 

		/// <summary>
		/// 32 and 33 are skipped between this and ResetCommStatistics2.
		/// </summary>
		BackupSettingsAndLogs = 34,
		#endregion

		#region Controller Action

		ChangeExpTempSP = 35,
		
		#endregion

		#region RDC/CMC related

		ChangeLocation = 36,
        
		SendListToRDC = 37,
        
		ReceiveListFromRDC = 38,

		SendNewSoftwareToRDC = 39,
        
		SetupPermanentWalkRoute = 40,
        
		SetupTemporaryWalkRoute = 41,
        
		CreateNewListLayout = 42,
        
		SaveListLayout = 43,
        
		#endregion

		#region Planning System Interface related

		SelectPlanningDataFileName = 44,
        
		FetchPlanningDataFileNow = 45,
        
		ToggleAutoPlanningDataFetch = 46,

		/// <summary>
		/// toggle "pay attention to dry reefers"
		/// </summary>
		ToggleDryReefers = 47,
        
		SelectContDeleteTimeout = 48,
        
		ToggleContDeleteIfAlarm = 49,

		ToggleAutoContainerDeletion = 50,

		ToggleDataObsoletion = 51,

		SelectObsoletPCTtimeout = 52,
        
		SelectObsoletRDCtimeout = 53,
        
		TogglePeriodicLogging = 54,
        
		SelectPeriodicLogDuration = 55,
		
		/// <summary>
		/// 56 and 57 are skipped before this value.
		/// </summary>
		ToggleTempSPalarms = 58,
        
		SelectTempSPdelta = 59,
		#endregion

		ChangeUIlanguage = 60,

		ImportNewLicenseFile = 61,

		ToggleDisconnectAlarms = 62,

		/// <summary>
		/// this is only triggered by an explicit action of the user, but never by time-out or replacement-based removal...
		/// </summary>
		SelectDisconAlarmTimeout = 63,

        /// <summary>
        /// 64 is skipped before this value.
        /// </summary>
        UserDeletesContainers = 65,

		AlarmPrioChangeTemporary = 66,

		AlarmPrioChangePermanent = 67,

		DeleteListLayout = 68,

		UpdatePlanSysInterfaceSettings = 69,

    	/// <summary>
    	/// change origin port of container in the monitor
    	/// </summary>
        ChangeContainerOrigin = 70,

		/// <summary>
		/// change destination port of container in the monitor
		/// </summary>
		ChangeContainerDestination = 71,

		ChangeContainerContents = 72,

		ChangeContainerNote = 73, // only capability available...

		ChangeActualHumSP = 74,

		ChangeActualVentSP = 75,

		ChangeActualCO2SP = 76,

		ChangeActualO2SP = 77,

		RefreshContainerData = 78,

		EnableCommandAlarms = 79,

		EditCommandTimeout = 80,

		SelectPeriodicLogRecycleLimit = 81,

		ToggleEmailNotification = 82,

		ChangeEmailMailServer = 83,

		ChangeEmailIdOnMailServer = 84,

		ChangeEmailFromDomain = 85,

		ToggleEmailGroupEnable = 86,

		ChangeEmailGroupName = 87,

		ChangeEmailRecipientSelection = 88,

		ChangeEmailTemplateSelection = 89,

		ChangeEmailRecipientList = 90,

		TogglePDfileTransfStopAlarmEnable = 91,

		ChangePDfileTransfStopAlarmDelay = 92,

		ToggleGMSfileSendStopAlarmEnable = 93,

		ChangeGMSfileSendStopAlarmDelay = 94,

		ChangeLogStoreFolder = 95,

		EnableGALDALORExportFiles = 96,

		ChangeGALDALORFileFolder = 97,

		ChangeClockConfigMainRule = 98,

		ChangeClockConfigWhereToSet = 99,

		ChangeClockConfigLMThow = 100,

		ToggleClockConfigUTCwarning = 101,

		ChangeClockConfigUTCwarnLimit = 102,

		ChangeClockConfigAdvRetardStep = 103,

		ChangeLMToffset = 104,

		ChangeUTCDateTime = 105,

		ChangeTimeZone = 106,

		GenerateContainerPlan = 107,

		GenerateCSVreader = 108,

		ToggleUseUserAuthentication = 109,

		ToggleUsePasswords = 110,

		ToggleBindToWindowsLogon = 111,

		ToggleLogOffUserByTimer = 112,

		ChangeMaxUserLogOffTime = 113,

		ChangeActualUserLogOffTime = 114,

		CreateNewUser = 115,

		DeleteUser = 116,

		EditUser = 117,

		CreateNewUserRole = 118,

		DeleteUserRole = 119,

		EditUserRole = 120,

		CreateNewUserTheme = 121,

		DeleteUserTheme = 122,

		EditUserTheme = 123,

		SendToPlanningSystem = 124,

        ExitBelnoRen = 125,

		/// <summary>
		/// change user-oriented device description, given: device GUID, new description string
		/// </summary>
		EditSysDeviceDescr = 126,

		/// <summary>
		/// edit data for a new auto-print export job, given: export job parameters
		/// </summary>
		CreateAutoPrintExportJob = 127,

		/// <summary>
		/// edit data for an existing auto-print export job, given: export job GUID, and parameters
		/// </summary>
		EditAutoPrintExportJob = 128,

		/// <summary>
		/// delete an existing auto-print export job, given: export job GUID
		/// </summary>
		DeleteAutoPrintExportJob = 129,

		/// <summary>
		/// change network share name on source machine containing the file to be imported, given: new name
		/// </summary>
		SelectPDimportFolderShareName = 130,

		/// <summary>
		/// change network share name of source machine user/password containing the file to be imported, given: new name
		/// </summary>
		SelectPDimportFolderShareUser = 131,

		/// <summary>
		/// change setting specifying whether file parsing/import is strict or less strict
		/// </summary>
		ChangePDimportStrictness = 132,

		/// <summary>
		/// change setting specifying whether location info is important for an import
		/// </summary>
		ChangePDimportLocationRequirements = 133,

		/// <summary>
		/// change setting specifying the expected result of any import, given: new value
		/// </summary>
		ChangePDimportExpSPresult = 134,

		/// <summary>
		/// change setting specifying whether ana alarm is generated on unsuccessful import, given: new value
		/// </summary>
		ChangePDimportErrorAlarmSetting = 135, 

		/// <summary>
		/// change name of own machine, for applicable scenarios, given: new machine name
		/// </summary>
		SelectValrerenDefinedWindowsUser = 136,

		SelectGMSexportFolderShareName = 137,

		SelectGMSexportFolderShareUser = 138,

		SelectPlanningDataFolder = 139,

		ChangeEmailMailServerPort = 140,

		ChangeEmailMailServerPassword = 141,

		ChangeEmailMailServerDomain = 142,

		ToggleEmailMailServerUseSSL = 143,

		ToggleSuspendLossOfPowerSurveillance = 144,

		ToggleEnableWrongIDalarm = 145,

		SelectWrongIDalarmDelay = 146,

		ReadFromPlanningSystem = 147,

		ChangeGALDALORPlugInParams_StoreInLocalFolder = 148,

		ChangeGALDALORPlugInParams_DeliverByEmail = 149,

		ChangeGALDALORPlugInParams_DeliverByWebService = 150,

		ChangeGALDALORPlugInParams_ReceiverAddress = 151,

		ChangeGALDALORPlugInParams_WebServiceURL = 152,

		/// <summary>
		/// The spelling Extarnal is part of the name in use and must stay as is wherever it is
		/// referenced.
		/// </summary>
		ToggleAllowUTCSyncFromExtarnalSource = 153,

		ToggleAllowLMTSyncFromExtarnalSource = 154,

		DecidePreparationListForRdc = 155,

		SelectObsoletEXTtimeout = 156,

		SelectObsoletLGPRStimeout = 157,

		ToggleCutOffOutOfRangeAlarmWhileTimerIsRunning = 158,

		ChangeTimeFromAllSignalsOffToDisconnected = 159,

		ChangeCutOffTimeAfterPlugIn = 160,

		ChangeCutoffTimeAfterDefrost = 161,

		ToggleDefrostingTooLongAlarmEnabled = 162,

		ChangeDefrostingTooLongTimeLimit = 163,

		ToggleFMMOfflineAlarmEnabled = 164,

		ChangeFMMOfflineAlarmDelay = 165,

		ChangeFourpoleStationUsersDescription = 166,

		ReplaceFourpoleStation = 167,

		/// <summary>
		/// Last value. New actions need a new number above this and a matching entry in the
		/// catalogue, or the user-action constructor throws.
		/// </summary>
		SwapFourpolePlugLocation = 168,
        // Named so by the business layer (Valreren.Business).
        AUA_PartnerDataConfiguration = 169,
        ChangeId,
        ChangeSetpoint,
        None,
        Poll,
        StartPTI,
        // Named so by the client (BelnoRen).
        SwitchHarbourSeaMode,
        TS_RicStringChanged,
        LogWhenPushButtonLogOff,
        UserActionSettingGridLayout,
	}

}
