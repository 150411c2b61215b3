using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using GALDALOR.Interface.Valreren.Client.DataObjects;
using GALDALOR.Interface.Valreren.Client.Valreren6Service;
using ValrerenTimeHandling;

namespace GALDALOR.Interface.Valreren.Client
{
  /// <summary>
  /// The plug-in's access to VALREREN: its data service at
  /// "http://{ServerAdress}:{ServerPort}/ValrerenDataService" (entity sets and service operations).
  /// </summary>
  public static class ValrerenInterface
  {
    /// <summary>
    /// The name the plug-in is registered and announced under.
    /// </summary>
    public const string PlugInName = "VALREREN GALDALOR Plugin";

    private static readonly object m_lock = new object();
    private static SystemDataInfo m_systemData = new SystemDataInfo();
    private static bool m_testPending;

    /// <summary>
    /// VALREREN's installation details, read by <see cref="UpdateSystemInformation"/>.
    /// </summary>
    public static SystemDataInfo SystemData
    {
      get { lock (m_lock) return m_systemData; }
    }

    /// <summary>
    /// True when the last log generated was a provoked (test) one rather than the hourly log.
    /// </summary>
    public static bool Testing { get; private set; }

    /// <summary>
    /// Marks the next log generated as a provoked (test) log.
    /// </summary>
    public static void SetTesting()
    {
      m_testPending = true;
    }

    private static string ServiceRoot
    {
      get { return string.Format("http://{0}:{1}/ValrerenDataService", Settings.Instance.ServerAdress, Settings.Instance.ServerPort); }
    }

    private static ValrerenDataContext CreateContext()
    {
      ValrerenDataContext db = new ValrerenDataContext(new Uri(ServiceRoot));
      db.MergeOption = MergeOption.OverwriteChanges;
      db.IgnoreMissingProperties = true;
      db.Credentials = new NetworkCredential("Guest", "Guest");
      return db;
    }

    /// <summary>
    /// Calls a service operation with its parameters given as name, value pairs.
    /// </summary>
    private static List<T> Execute<T>(string operation, params object[] parameters)
    {
      StringBuilder uri = new StringBuilder(ServiceRoot).Append('/').Append(operation);
      for (int i = 0; i < parameters.Length; i += 2)
      {
        uri.Append(i == 0 ? '?' : '&').Append(parameters[i]).Append('=').Append(Uri.EscapeDataString(ToLiteral(parameters[i + 1])));
      }
      return CreateContext().Execute<T>(new Uri(uri.ToString())).ToList();
    }

    /// <summary>
    /// A value in the data service's URI literal form.
    /// </summary>
    private static string ToLiteral(object value)
    {
      if (value is string) return "'" + ((string)value).Replace("'", "''") + "'";
      if (value is long) return ((long)value).ToString(CultureInfo.InvariantCulture) + "L";
      if (value is bool) return (bool)value ? "true" : "false";
      return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Tells VALREREN that the plug-in is connected. While VALREREN is not running there is no one
    /// to tell, so a failed announcement is left for the next one.
    /// </summary>
    public static void AnnounceConnected()
    {
      try
      {
        Execute<bool>("AnnounceConnected", "plugInName", PlugInName);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Raises an event in VALREREN's event list.
    /// </summary>
    public static void GenerateValrerenEvent(string description, string status)
    {
      Execute<long>("GenerateValrerenEvent", "plugInName", PlugInName, "description", description, "status", status);
    }

    /// <summary>
    /// The plug-in's configuration as set in VALREREN's setup: "&lt;element&gt;Key=Value&lt;/element&gt;" lines.
    /// </summary>
    public static string GetGALDALORConfigurationString()
    {
      return Execute<string>("GetGALDALORConfigurationString").Single();
    }

    /// <summary>
    /// Has VALREREN generate its log of the hour and returns the file. A provoked log
    /// (<see cref="SetTesting"/>) is generated as a test log and sets <see cref="Testing"/>.
    /// </summary>
    public static byte[] GenerateAndRetrieveOldFormatLog()
    {
      Testing = m_testPending;
      m_testPending = false;
      return Execute<byte[]>("GenerateAndRetrieveOldFormatLog", "testing", Testing).Single();
    }

    public static long GetLastValrerenEventID()
    {
      return Execute<long>("GetLastEventID").Single();
    }

    /// <summary>
    /// The events raised after the given ID, oldest first.
    /// </summary>
    public static List<Event_E> GetEventsSince(long lastEventId)
    {
      return Execute<Event_E>("GetEventsSince", "lastEventId", lastEventId);
    }

    /// <summary>
    /// Reads VALREREN's system data: synchronizes <see cref="ValrerenTime"/> with VALREREN's clock
    /// and refreshes <see cref="SystemData"/>.
    /// </summary>
    public static void UpdateSystemInformation()
    {
      SystemData_E systemInfo = GetSystemInfo();
      ValrerenTime.SyncValrerenTime(systemInfo.CurrentTime_UTC);
      SystemDataInfo info = new SystemDataInfo
      {
        SiteId = Settings.Instance.SiteId,
        InstallationName = systemInfo.InstallationName,
        ValrerenVersion = systemInfo.ValrerenVersion,
        ImoNo = systemInfo.ImoNo,
        IsTerminal = systemInfo.IsTerminal
      };
      lock (m_lock) m_systemData = info;
    }

    public static SystemData_E GetSystemInfo()
    {
      return CreateContext().SystemData.ToList().First();
    }

    public static List<RMMMaster_E> GetRmmMasters()
    {
      return CreateContext().RMMMasters.ToList();
    }

    public static List<RS2LAN_E> GetRs2Lans()
    {
      return CreateContext().RS2LANs.ToList();
    }

    public static List<Container_E> GetContainers()
    {
      return CreateContext().Containers.ToList();
    }

    public static List<Alarm_E> GetAlarms()
    {
      return CreateContext().Alarms.ToList();
    }
  }
}
