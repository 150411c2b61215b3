using System;

namespace Valreren.Framework.Business.Interfaces
{
  /// <summary>
  /// Records where an alarm came from.
  /// </summary>
  public enum AlarmCreator { Controller, Modem, VALREREN, User, RDC, External,
		// Named so by the business layer (Valreren.Business).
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
		SYStem = System,
		Server = 18,
		Slave,
		System,
		USER = User,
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
    // Named so by the business layer (Valreren.Business); each stands for the group of the alarm definitions it
    // belongs to. ValrerenHwAlarmStart is where the hardware alarm numbers start, not a group.
    ALM_GROUP_CONTAINER                    = Valreren,
    AlarmGroup_Container                   = Valreren,
    Container                              = Valreren,
    ContainerBase                          = Valreren,
    ValrerenContainerAlarms                = Valreren,
    CompAlarm                              = Valreren,
    DummyControllerAlarmGroupNormalReefer  = Valreren,
    Temperature                            = Valreren,
    Sensor                                 = Valreren,
    Te                                     = Valreren,
    Slave                                  = Valreren,
    SlaveController                        = Valreren,
    Communication                          = Valreren,
    ConnectionGeneric                      = Valreren,
    AlarmGroup_System                      = System,
    SystemAlarm                            = System,
    SystemGeneral                          = System,
    SoftwareAlarm                          = System,
    Settings                               = System,
    Config                                 = System,
    Group1                                 = System,
    GeneralAlarms                          = System,
    NetworkUnitGeneral                     = System,
    Undefined                              = System,
    AnyAlarm                               = System,
    DaikinIVAP                             = Daikin,
    ReeferDaikin                           = Daikin,
    GreeCommonAlarm                        = Gree,
    Unit4pole                              = Fourpole,
    ReeferRCM                              = External,
    ReeferUSDA                             = External,
    ValrerenHwAlarmStart                   = 4446,
  };
  public enum AlarmPriorityEnum { Important, NotInUse, Normal, DefaultPriority,
		// Named so by the business layer (Valreren.Business).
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
