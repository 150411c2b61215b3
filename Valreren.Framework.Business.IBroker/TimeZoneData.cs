/*
 * Captures the local time zone when constructed and sets msg to Init; allZones starts empty for
 * callers to fill.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.Business.IBroker
{
  [Serializable]
  public class TimeZoneData
  {
    public TimeZone currentZone { get; set; }
    public List<TimeZoneInfo> allZones = new List<TimeZoneInfo>();
    public string msg { get; set; }

    public TimeZoneData()
    {
      currentZone = TimeZone.CurrentTimeZone;
      msg = "Init";
    }
  }
}
