/*
 * Builds lookup tables once, in the static constructor: data point names map to ContainerDataPoint
 * values, and Kind, Unit, UpdateSource and CLR types map to fixed text labels. The public methods
 * only read these tables, because all writes happen in the Build_ methods that the constructor
 * calls. Each data point is entered under both names that
 * ContainerDataPointConverter.WebServiceDataPointName returns for its two flag values. An
 * exception thrown during building makes the whole class unusable, since every later access then
 * fails with a TypeInitializationException.
 */
using Valreren.Framework.Business.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Business.Searching
{
  /// <summary>
  /// Helper class, extending functionality related to enums
  /// </summary>	
  static public class EnumDictionaries
  {
    /// <summary>
    /// Holds both converter names for each ContainerDataPoint member, so a member can be found by
    /// either name.
    /// </summary>
    private static Dictionary<string, ContainerDataPoint> m_DataPointNames = new Dictionary<string, ContainerDataPoint>();
    private static Dictionary<Kind, string> m_Kinds = new Dictionary<Kind, string>();
    private static Dictionary<Unit, string> m_Units = new Dictionary<Unit, string>();
    private static Dictionary<UpdateSource, string> m_UpdateSources = new Dictionary<UpdateSource, string>();
    private static Dictionary<Type, string> m_Types = new Dictionary<System.Type, string>();

    private static void Build_DataPointName_Dictionary()
    {
      // Records whether any name was already present, so that every duplicate is written to debug
      // output before one exception is thrown at the end.
      bool dupFound = false;
      foreach (ContainerDataPoint cdp in Enum.GetValues(typeof(ContainerDataPoint)))
      {
        string webServiceName = ContainerDataPointConverter.WebServiceDataPointName(cdp, true);
        string navisName = ContainerDataPointConverter.WebServiceDataPointName(cdp, false);
       
        if (m_DataPointNames.ContainsKey(webServiceName))
        {
          System.Diagnostics.Debug.WriteLine("****DUPLICATE: " + webServiceName + " *****");
          System.Diagnostics.Debug.WriteLine("   " + m_DataPointNames[webServiceName].ToString());
          System.Diagnostics.Debug.WriteLine("   " + cdp.ToString());

        }
        dupFound |= m_DataPointNames.ContainsKey(webServiceName);
        m_DataPointNames[webServiceName] = cdp;
        // When both names are equal, the second insertion is skipped; otherwise a member would
        // collide with its own entry and be reported as a duplicate.
        if (webServiceName != navisName)
        {
          if (m_DataPointNames.ContainsKey(navisName))
          {
            System.Diagnostics.Debug.WriteLine("****DUPLICATE: " + navisName + " *****");
            System.Diagnostics.Debug.WriteLine("   " + m_DataPointNames[navisName].ToString());
            System.Diagnostics.Debug.WriteLine("   " + cdp.ToString());

          }
          dupFound |= m_DataPointNames.ContainsKey(navisName);
          m_DataPointNames[navisName] = cdp;
        }
      }
      // Throwing from the static constructor path turns a name clash between two enum members into
      // a failure at first use of the class, not a silent overwrite.
      if (dupFound)
        throw new Exception("DUPLICATE DATAPOINT WEB SERVICE NAME");
    }
    
   

    private static void Build_Kind_Dictionary()
    {
      foreach (Kind kind in Enum.GetValues(typeof(Kind)))
      {
        switch (kind)
        {
          case Kind.Flow: m_Kinds[kind] = "FLOW"; break;
          case Kind.Concentration: m_Kinds[kind] = "CONCENTRATION"; break;
          case Kind.Current: m_Kinds[kind] = "CURRENT"; break;
          case Kind.Flag: m_Kinds[kind] = "FLAG"; break;
          case Kind.Frequency: m_Kinds[kind] = "FREQUENCY"; break;
          // Kind.None gets an empty label, and that empty string also appears in
          // GetAllDataPointCategories.
          case Kind.None: m_Kinds[kind] = ""; break;
          case Kind.Pressure: m_Kinds[kind] = "PRESSURE"; break;
          case Kind.Temperature: m_Kinds[kind] = "TEMPERATURE"; break;
          case Kind.Time: m_Kinds[kind] = "TIME"; break;
          case Kind.Timespan: m_Kinds[kind] = "TIMESPAN"; break;
          case Kind.Voltage: m_Kinds[kind] = "VOLTAGE"; break;
          // The default case makes a Kind member without a text fail at class initialization
          // rather than later, at lookup time.
          default: throw new Exception("MISSING KIND TEXT DEFINITION (did you expand or rename the Kind enumeration?");


        }
      }
    }

    private static void Build_Unit_Dictionary()
    {
      foreach (Unit unit in Enum.GetValues(typeof(Unit)))
      {
        switch (unit)
        {
          case Unit.Amps: m_Units[unit] = "A"; break;
          case Unit.Bar: m_Units[unit] = "Bar"; break;
          case Unit.Celcius: m_Units[unit] = "°C"; break;
          case Unit.Days: m_Units[unit] = "days"; break;
          case Unit.Hertz: m_Units[unit] = "Hz"; break;
          case Unit.Hours: m_Units[unit] = "h"; break;
          case Unit.M3PrHour: m_Units[unit] = "m3/h"; break;
          case Unit.Minutes: m_Units[unit] = "min"; break;
          case Unit.Months: m_Units[unit] = "months"; break;
          case Unit.None: m_Units[unit] = ""; break;
          case Unit.Percent: m_Units[unit] = "%"; break;
          case Unit.Seconds: m_Units[unit] = "sec"; break;
          case Unit.Volts: m_Units[unit] = "V"; break;
          case Unit.HoursMinutes: m_Units[unit] = "hh:mm"; break;
          case Unit.MinutesSeconds: m_Units[unit] = "mm.ss"; break;
          // As with Kind, a Unit member without a text here stops class initialization.
          default: throw new Exception("MISSING UNIT TEXT DEFINITION (did you expand or rename the Unit enumeration?");
        }
      }
    }

    private static void Build_UpdateSource_Dictionary()
    {
      foreach (UpdateSource updSrc in Enum.GetValues(typeof(UpdateSource)))
      {
        switch (updSrc)
        {
          case UpdateSource.PlanningData: m_UpdateSources[updSrc] = "PLANNING_DATA"; break;
          case UpdateSource.PowerLine: m_UpdateSources[updSrc] = "POWERLINE"; break;
          case UpdateSource.RdcRmmPlus: m_UpdateSources[updSrc] = "RDC_RMMPLUS"; break;
          case UpdateSource.RemoteMobileNetwork: m_UpdateSources[updSrc] = "CONTAINER_MOBILE_NETWORK"; break;
          case UpdateSource.RdcUser: m_UpdateSources[updSrc] = "RDC_USER"; break;
          case UpdateSource.System: m_UpdateSources[updSrc] = "SYSTEM"; break;
          case UpdateSource.User: m_UpdateSources[updSrc] = "USER"; break;
          case UpdateSource.ExternalSystem: m_UpdateSources[updSrc] = "EXTERNAL_SYSTEM"; break;
          case UpdateSource.FourPole: m_UpdateSources[updSrc] = "FOUR_POLE"; break;
          // An UpdateSource member without a text here also stops class initialization.
          default: throw new Exception("MISSING UPDATESORUCE TEXT DEFINITION (did you expand or rename the UpdateSource enumeration?");
        }
      }
    }

    /// <summary>
    /// Only these thirteen types get labels: all eight integer widths share "INT", and float and
    /// double share "FLOAT". Any other type falls back to "STRING" in GetDataType.
    /// </summary>
    private static void Build_Type_Dictionary()
    {
      m_Types[typeof(bool)] = "BOOL";
      m_Types[typeof(byte)] = "INT";
      m_Types[typeof(UInt16)] = "INT";
      m_Types[typeof(Int16)] = "INT";
      m_Types[typeof(UInt32)] = "INT";
      m_Types[typeof(Int32)] = "INT";
      m_Types[typeof(UInt64)] = "INT";
      m_Types[typeof(Int64)] = "INT";
      m_Types[typeof(float)] = "FLOAT";
      m_Types[typeof(double)] = "FLOAT";
      m_Types[typeof(string)] = "STRING";
      m_Types[typeof(System.TimeSpan)] = "TIMESPAN";
      m_Types[typeof(System.DateTime)] = "DATETIME";
    }



    /// <summary>
    /// The data point table is built first. If it throws, the remaining tables are never built.
    /// </summary>
    static EnumDictionaries()
    {
      Build_DataPointName_Dictionary();
      Build_Kind_Dictionary();
      Build_Unit_Dictionary();
      Build_UpdateSource_Dictionary();
      Build_Type_Dictionary();
    }

    /// <summary>
    /// An unknown name returns false and leaves cdp at Monitor_Alive as a placeholder, so callers
    /// must check the result. Lookup uses the default case-sensitive string comparison, and a null
    /// name makes ContainsKey throw.
    /// </summary>
    public static bool GetContainerDataPoint(string name, out ContainerDataPoint cdp)
    {
      bool found = false;
      cdp = ContainerDataPoint.Monitor_Alive;
      if (m_DataPointNames.ContainsKey(name))
      {
        cdp = m_DataPointNames[name];
        found = true;
      }
      return found;
    }
    
    /// <summary>
    /// Returns both names for each member whose two names differ, so the array can be longer than
    /// the number of enum members.
    /// </summary>
    public static string [] GetAllDataPointNames()
    {
      return m_DataPointNames.Keys.ToArray();
    }

    public static void DumpAllDataPointNames()
    {
      System.Diagnostics.Debug.WriteLine("---DATA POINT NAMES: ----");
      System.Diagnostics.Debug.WriteLine("");
      foreach (var item in m_DataPointNames)
        System.Diagnostics.Debug.WriteLine(item.Key);

      System.Diagnostics.Debug.WriteLine("-------------------------");
     
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for an integer cast to Kind that is not a defined
    /// member.
    /// </summary>
    public static string GetCategory(Kind kind)
    {
      return m_Kinds[kind];
    }

    public static string  GetUpdateSource(UpdateSource updateSource)
    {
      return m_UpdateSources[updateSource];
    }

    /// <summary>
    /// Example: typeof(Int64) gives "INT", while typeof(decimal) is not in the table and gives
    /// "STRING".
    /// </summary>
    public static string GetDataType(Type t)
    {
      string stringType = "STRING";      
      if (m_Types.ContainsKey(t))
        stringType = m_Types[t];
      return stringType;
    }

    /// <summary>
    /// Removes the duplicate labels: the thirteen types yield six distinct strings, BOOL, INT,
    /// FLOAT, STRING, TIMESPAN and DATETIME.
    /// </summary>
    public static string[] GetDataPointTypes()
    {
      List<string> types = new List<string>();
      foreach (string str in m_Types.Values)
        if (!types.Contains(str))
          types.Add(str);
      return types.ToArray();
    }

    public static string[] GetAllDataPointCategories()
    {
      return m_Kinds.Values.ToArray();      
    }

    /// <summary>
    /// Throws KeyNotFoundException for an undefined Unit value. Unit.None returns an empty string.
    /// </summary>
    public static string GetUnit(Unit dpUnit)
    {
      return m_Units[dpUnit];
    }

    /// <summary>
    /// Includes the empty label for Unit.None.
    /// </summary>
    public static string[] GetAllUnits()
    {
      return m_Units.Values.ToArray();
    }

    public static string[] GetAllUpdateSources()
    {
      return m_UpdateSources.Values.ToArray();
    }
  }
}
