using System;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// Records where an alarm came from.
  /// </summary>
  public enum AlarmCreator { Controller, Modem, VALREREN, User, RDC, External,
		// Named so by the business layer (017).
		AlarmCreator_System = 6,
		AlarmOriginator_System_Internal,
		Client,
		Ems,
		Network,
		Other,
		Planning,
		PrintExportBroker,
		RMM,
		RdtDriver,
		ReeferContainerBroker,
		SYStem,
		Server,
		Slave,
		System,
		USER,
  }
  /// <summary>
  /// The values are explicit ints, so existing numbers must not change. Fourpole and External have
  /// gaps before them so that new makers can be added between.
  /// </summary>
  public enum AlarmGroupEnum   : int { 
    System       =  0 ,
    Valreren       =  1 ,
    StarCool     =  2 ,
    MP3000       =  3 ,
    Daikin       =  4 ,
    ISO          =  5 ,
    Carrier      =  6 ,
    Gree         =  7 ,
    Denso        =  8 ,
    Fourpole     = 50 ,
    External     =100 ,
    /// <summary>
    /// Bogus is used to test whether an alarm is present, not as a real group.
    /// </summary>
    Bogus        =4445, // just a strange number to test presence of alarm
    // Named so by the business layer (017).
    ALM_GROUP_CONTAINER = 4446,
    AlarmGroup_Container,
    AlarmGroup_System,
    AnyAlarm,
    Communication,
    CompAlarm,
    Config,
    ConnectionGeneric,
    Container,
    ContainerBase,
    DaikinIVAP,
    DummyControllerAlarmGroupNormalReefer,
    GreeCommonAlarm,
    Group1,
    NetworkUnitGeneral,
    ReeferDaikin,
    ReeferRCM,
    ReeferUSDA,
    Sensor,
    Settings,
    Slave,
    SlaveController,
    SoftwareAlarm,
    SystemAlarm,
    SystemGeneral,
    Te,
    Temperature,
    Undefined,
    Unit4pole,
    ValrerenContainerAlarms,
    ValrerenHwAlarmStart,
    // Named so by the business layer (017).
    GeneralAlarms = 4477,
  };
  public enum AlarmPriorityEnum { Important, NotInUse, Normal, DefaultPriority,
		// Named so by the business layer (017).
		A = 4,
		Critical,
		HighAlarm,
		Low,
		Major,
		Medium,
		MediumPriority,
		Notice,
		SHIPS_MID,
		StopPriority,
		Warning,
		WarningLow,
  };


	/// <summary>
  /// Summary description for IAlarm.
	/// </summary>
  public interface IAlarm : IBusinessObject
  {
    /// <summary>
    /// Identifies the owning IAlarmable, whose Id is a Guid.
    /// </summary>
    Guid              OwnerID { get; }
    string             OwnerName { get; }
    AlarmCreator        AlarmCreator { get; }
    string              GeneratedBy { get; }
    string              AlarmText { get; }
    /// <summary>
    /// Key holds the alarm identity. GALDALORAlarmNo and MakersDisplayNo are separate numbers kept
    /// alongside it.
    /// </summary>
    int                 GALDALORAlarmNo { get; }
    string              MakersDisplayNo { get; }
    AlarmKey            Key { get; }
    DoubleTime          AlarmTime { get; }
    DoubleTime          AckTime { get; }
    DoubleTime          NormalTime { get; }
    string              AckName { get; }
    bool                IsAcked { get; }
    bool                InAlarm { get; }
    /// <summary>
    /// DelayAppear and DelayDisappear set how long a state must hold before the alarm appears or
    /// clears.
    /// </summary>
    TimeSpan            DelayAppear { get; }
    TimeSpan					  DelayDisappear { get; }
    int                 AlarmCategory {get; }
    AlarmPriority       Priority { get; }
    AlarmActionCategory ActionCategory { get; }
  }
}
