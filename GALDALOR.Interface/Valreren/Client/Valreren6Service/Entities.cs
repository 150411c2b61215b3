using System;
using System.Data.Services.Common;

namespace GALDALOR.Interface.Valreren.Client.Valreren6Service
{
  /// <summary>An alarm of a container, a master, an RS2LAN or the system (AlarmOwner names which).</summary>
  [DataServiceKey("ID")]
  public class Alarm_E
  {
    public long ID { get; set; }
    public string AlarmOwner { get; set; }
    public int AlarmGroup { get; set; }
    public string AlarmText { get; set; }
    public DateTime AlarmTimeUTC { get; set; }
    public bool IsInAlarm { get; set; }
    public string AckName { get; set; }
    public DateTime? AckTimeUTC { get; set; }
    public string MakersDisplayNo { get; set; }
    public long GALDALORAlarmNo { get; set; }
  }

  /// <summary>A reefer container with its planning, measured, controller, modem and power-line data.</summary>
  [DataServiceKey("ContainerID")]
  public class Container_E
  {
    public string ContainerID { get; set; }
    public string LastMonitored_Source { get; set; }
    public DateTime? LastMonitored_Time_UTC { get; set; }
    // Power line
    public int? CurrentMasterNetNo { get; set; }
    public int? CurrentMasterNodeNo { get; set; }
    public DateTime? FirstLoginUTC { get; set; }
    public int? InvalidCount { get; set; }
    public bool? Online { get; set; }
    public DateTime? LastPollAnswerUTC { get; set; }
    public int? LoginCount { get; set; }
    public int? MessageCount { get; set; }
    public int? NoResponseCount { get; set; }
    public int? OnlineRatio { get; set; }
    // Planning
    public string BulpMode { get; set; }
    public string ClientCode { get; set; }
    public double? DefrostTemp { get; set; }
    public string Drain { get; set; }
    public double? Co2_Exp { get; set; }
    public long? DefrostInterval_Exp { get; set; }
    public double? FreshAirExchangeAbs_Exp { get; set; }
    public double? FreshAirExchangeRel_Exp { get; set; }
    public double? Hum_Exp { get; set; }
    public double? O2_Exp { get; set; }
    public double? Setpoint_Exp { get; set; }
    public string Inbound { get; set; }
    public string Outbound { get; set; }
    public string Location { get; set; }
    public string NatureOfCargo { get; set; }
    public string FreeText { get; set; }
    public string Size { get; set; }
    // Modem
    public string SlaveModemSerial { get; set; }
    public byte[] SlaveModemSoftwareVersion { get; set; }
    public string SlaveModem { get; set; }
    // Measured
    public double? Co2 { get; set; }
    public double? Co2_SP { get; set; }
    public bool? Defrosting { get; set; }
    public double? FreshAirExchangeAbs { get; set; }
    public double? FreshAirExchangeAbs_SP { get; set; }
    public double? FreshAirExchangeRel { get; set; }
    public double? FreshAirExchangeRel_SP { get; set; }
    public double? Hum { get; set; }
    public double? Hum_SP { get; set; }
    public double? N2 { get; set; }
    public double? O2 { get; set; }
    public double? O2_SP { get; set; }
    public double? Return { get; set; }
    public double? Supply { get; set; }
    public double? Setpoint { get; set; }
    public double? USDA1 { get; set; }
    public double? USDA2 { get; set; }
    public double? USDA3 { get; set; }
    public double? USDA4 { get; set; }
    // Controller
    public byte[] ControllerID { get; set; }
    public string ControllerSerial { get; set; }
    public string ControllerSoftwareVersion { get; set; }
    public DateTime? ControllerTime { get; set; }
  }

  /// <summary>An event raised in VALREREN; IDs grow with time.</summary>
  [DataServiceKey("ID")]
  public class Event_E
  {
    public long ID { get; set; }
    public DateTime TimeUTC { get; set; }
    public string Type { get; set; }
    public string Description { get; set; }
    public string ItemDescription { get; set; }
    public string Trigger { get; set; }
    public string TriggerID { get; set; }
    public string Scope { get; set; }
  }

  /// <summary>An RMM master (power-line modem master).</summary>
  [DataServiceKey("Name")]
  public class RMMMaster_E
  {
    public string Name { get; set; }
    public long NoOfContainers { get; set; }
    public string EpromProgramDate { get; set; }
    public string FlashProgramDate { get; set; }
    public int MasterGroup { get; set; }
    public string Model { get; set; }
    public int NetworkNo { get; set; }
    public int NodeNo { get; set; }
    public bool Online { get; set; }
    public string RunningMode { get; set; }
    public string UsersDescription { get; set; }
    public long MessagesSent { get; set; }
  }

  /// <summary>An RS2LAN (serial-to-network converter serving masters).</summary>
  [DataServiceKey("Name")]
  public class RS2LAN_E
  {
    public string Name { get; set; }
    public string IP { get; set; }
    public int NetworkNo { get; set; }
    public int NodeNo { get; set; }
    public bool Online { get; set; }
    public long Port { get; set; }
    public long NoOfMasters { get; set; }
  }

  /// <summary>The installation and the state of VALREREN: one row.</summary>
  [DataServiceKey("ID")]
  public class SystemData_E
  {
    public long ID { get; set; }
    public DateTime CurrentTime_UTC { get; set; }
    public string InstallationName { get; set; }
    public string ImoNo { get; set; }
    public bool IsTerminal { get; set; }
    public string ValrerenVersion { get; set; }
    public long NoOfContainers { get; set; }
    public long RunningHours { get; set; }
    public long DurationOfLastPollRound_Minutes { get; set; }
    public long PollRoundsCompleted { get; set; }
    public DateTime? ImportTime_UTC { get; set; }
    public long ImportContsCreated { get; set; }
    public long ImportContsUpdated { get; set; }
    public long ImportContsDeleted { get; set; }
    public long ImportContsAvoided { get; set; }
    public long ImportContsRejected { get; set; }
    public string ImportStrictnessUsed { get; set; }
    public string ImportLocationRequirementsUsed { get; set; }
    public string ImportBadSetpointResultsUsed { get; set; }
    public string ImportCurrentStatus { get; set; }
    public string ImportJobStatus { get; set; }
    public string ImportFailureDescription { get; set; }
    public string ImportFileName { get; set; }
  }
}
