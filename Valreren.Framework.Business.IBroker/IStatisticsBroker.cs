using System;
using Valreren.Utilities;
using Valreren.Utilities.Logging;


namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// Statistics interface to statistics broker
  /// </summary>
  public interface IStatisticsBroker : Valreren.Framework.Business.IBroker.IBroker<Valreren.Framework.Business.Interfaces.IStatistics>, ICommandable
  {
    /// <summary>
    /// returns an object with gets that tells the time o the server in servertime, UTC and LMT timezones
    /// </summary>
    Valreren.Framework.Business.Interfaces.DoubleTime GetServerTime();

    /// <summary>
    /// Get the server time in the three time zones, and the current time zone name, UTC time change amount
    /// and the unique ID for the last UTC change if any
    /// </summary>
    /// <param name="currentTimeZoneName">the xml node 'DescriptionOfThisUtcChoice->UtcName</param>
    /// <param name="largeUtcChange">the xml node 'DescriptionOfThisUtcChoice->OffsetChange</param>
    /// <param name="largeUtcChangeUniqueID">the xml node 'DescriptionOfThisUtcChoice->UniqueID</param>
    Valreren.Framework.Business.Interfaces.DoubleTime GetServerTime(out string currentTimeZoneName, out TimeSpan largeUtcChange, out int largeUtcChangeUniqueID);
    bool DemoMode { get; }

    /// <summary>
    /// Sets the serveres clock to the specified UTC
    /// </summary>
    /// <param name="newUTC">the new time as UTC</param>
    /// <returns>true on success</returns>
    bool SetServerTime_UTC(DateTime newUTC);

    /// <summary>
    /// Sets the server time by controlling the timezone.
    /// Does not change the systemclock, so UTC stays the same,LMT changes.
    /// </summary>
    /// <param name="newLMTOffset">minutes from UTC, like -1020.</param>
    /// <returns>true on success</returns>
    bool SetServerTime_LMTOffset(int newLMTOffset);

    /// <summary>
    /// Applies a time shift to the server time by advancing LMT by the specified amount
    /// </summary>
    /// <param name="minutesToAdvance">the number of minutes to add</param>
    /// <returns>true on success</returns>
    bool SetServerTime_AdvanceLMT(int minutesToAdvance);

    /// <summary>
    /// Applies a time shift to the server time by retarding LMT by the specified amount
    /// </summary>
    /// <param name="minutesToRetard">the number of minutes to retard</param>
    /// <returns>true on success</returns>
    bool SetServerTime_RetardLMT(int minutesToRetard);

    /// <summary>
    /// sets the server time by using a timezone name, like HawaiianAndthe like. There's no requirement for the system to pick the
    /// the timezone zone name, only to leave us the ability to do it. There's also no posibility on using IANA zone names like GMT.
    /// (the IANA zone names is until-indepenedent so should really be the ones used by system services.
    /// </summary>
    /// <param name="timeZoneName">a valid timezone name</param>
    /// <returns>true on success</returns>
    bool SetServerTime_TimeZone(string timeZoneName);


    /// <summary>
    /// Complements the SetServerTime members. SetServerTime_LMTOffset counts minutes from UTC, so
    /// -1020 means UTC-17:00 and 330 means UTC+05:30. Advance and retard take positive minute
    /// counts, so retarding 60 undoes advancing 60.
    /// </summary>
    TimeZoneData GetTimeZoneInformation();

    /// <summary>
    /// Returns plain text. This contract fixes no format, so do not parse it.
    /// </summary>
    string GetVersionString();

    void ToggleWriteStatisticsToTestFile();

    bool SupportsGALDALORWebService();
  }
}
