using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Valreren.Business.Stats;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Utilities;
using ALVITIA.Valreren6.Business.LoadData;
using JALBERIO.ValreRen.Options;
using ValrerenTimeHandling;
using Valreren.Framework.Utilities;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// Holds the one Statistics object of the system: identity and version, alarm and container
    /// counts, PLS and command status. Clients read it and the server time through
    /// IStatisticsBroker; the server's own parts report into it through IStatisticsBrokerBusiness.
    /// </summary>
    [Serializable()]
    public class StatisticsBroker : BrokerBase<IStatistics>, IStatisticsBroker, IStatisticsBrokerBusiness
    {
        public static string RemotingName = "StatisticsBroker.rem";

        /// <summary>
        /// How often the alarm and container counts are gathered from their brokers.
        /// </summary>
        private const int c_RecalcPeriodMs = 5000;

        private static StatisticsBroker instance = null;

        private Statistics m_Statistics;
        private System.Threading.Timer m_RecalcTimer;
        private bool m_WriteStatisticsToTestFile;

        public StatisticsBroker()
            : base()
        {
            instance = this;
        }

        public static StatisticsBroker Instance
        {
            get
            {
                instance = instance ?? (StatisticsBroker)RemotingConfigBase.Instance.GetBroker<IStatisticsBroker, IStatistics>();
                return instance;
            }
        }

        public static IStatisticsBroker ClientInstance
        {
            get { return Instance; }
        }

        public static IStatisticsBrokerBusiness BusinessInstance
        {
            get { return Instance; }
        }

        #region Broker life cycle

        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting lease never expires.
            return null;
        }

        protected override void InternalInitialize()
        {
            // Statistics are recalculated, never stored, so one fresh object is made each start.
            m_Statistics = brokerObjects_.GetNewOrExisting<Statistics>(Guid.Empty);
            m_Statistics.RecalcSystemInformation();
        }

        protected override bool CanPersist()
        {
            return false;
        }

        public override void AllBrokersCreated()
        {
            m_RecalcTimer = new System.Threading.Timer(delegate { RecalcCounts(); }, null, 0, c_RecalcPeriodMs);
        }

        public override void OnShutDown()
        {
            if (m_RecalcTimer != null)
                m_RecalcTimer.Dispose();
            m_RecalcTimer = null;
        }

        /// <summary>
        /// Takes the alarm counts from the alarm broker and the container counts from the
        /// container broker into the statistics.
        /// </summary>
        public void RecalcCounts()
        {
            try
            {
                int alarms, unacked, system, unackedSystem, stdReefer, unackedStdReefer, special, unackedSpecial;
                string testString = string.Empty;
                ((AlarmBroker)AlarmBroker.BusinessInstance).GetAlarmStatistics(out alarms, out unacked, out system, out unackedSystem,
                    out stdReefer, out unackedStdReefer, out special, out unackedSpecial, m_WriteStatisticsToTestFile, ref testString);
                m_Statistics.NoOfAlarms = alarms;
                m_Statistics.NoOfUnackedAlarms = unacked;
                m_Statistics.NoOfSystemAlarms = system;
                m_Statistics.NoOfUnackedSystemAlarms = unackedSystem;
                m_Statistics.NoOfStandardReeferAlarms = stdReefer;
                m_Statistics.NoOfUnackedStandardReeferAlarms = unackedStdReefer;
                m_Statistics.NoOfSpecialReeferAlarms = special;
                m_Statistics.NoOfUnackedSpecialReeferAlarms = unackedSpecial;

                int containers = 0, pct = 0, comm = 0, withData = 0, commWithData = 0, missingModem = 0, shouldHaveModem = 0,
                    noController = 0, losuWithData = 0, obsolete = 0, rdcMonitored = 0, pctMonitored = 0, planned = 0,
                    hidden = 0, loggedIn = 0, fourpole = 0;
                ReeferContainerBroker.Instance.GetContainerCounts(ref containers, ref pct, ref comm, ref withData, ref commWithData,
                    ref missingModem, ref shouldHaveModem, ref noController, ref losuWithData, ref obsolete, ref rdcMonitored,
                    ref pctMonitored, ref planned, ref hidden, ref loggedIn, ref fourpole, m_WriteStatisticsToTestFile, ref testString);
                m_Statistics.NoOfContainers = containers;
                m_Statistics.NoOfPCTContainers = pct;
                m_Statistics.NoOfCommunicatingContaineers = comm;
                m_Statistics.NoOfContainersWithData = withData;
                m_Statistics.NoOfCommunicatingContainersWithData = commWithData;
                m_Statistics.NoOfContainersMissingModem = missingModem;
                m_Statistics.NoOfContainersShouldHaveModem = shouldHaveModem;
                m_Statistics.NoOfContainersNoController = noController;
                m_Statistics.NoOfObsoleteContainers = obsolete;
                m_Statistics.NoOfRDCmonitoredContainers = rdcMonitored;
                m_Statistics.NoOfPCTmonitoredContainers = pctMonitored;
                m_Statistics.NoOfPlannedContainers = planned;
                m_Statistics.NoOfFourpoleMonitoredContainers = fourpole;

                if (m_WriteStatisticsToTestFile)
                    System.IO.File.WriteAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StatisticsTest.txt"), testString);
            }
            catch (Exception ex)
            {
                TextLog.WriteErrorLog("StatisticsBroker.RecalcCounts: " + ex.Message);
            }
        }

        #endregion

        #region IStatisticsBrokerBusiness

        public Statistics GetStatistics()
        {
            return m_Statistics;
        }

        public void SetLastSlave(string containerID)
        {
            m_Statistics.LastSlave = containerID;
        }

        public void SetLoadDataStatus(LoadDataStatus status)
        {
            m_Statistics.LoadDataStatus = status;
        }

        public void SetPLSConnectionStatus(bool connected)
        {
            m_Statistics.PLSConnected = connected;
        }

        public void RegisterCommunicationStatistics(float commQuality, float commQuantity)
        {
            m_Statistics.CommQuality = commQuality;
            m_Statistics.CommQuantity = commQuantity;
        }

        /// <summary>
        /// Counts a completed poll round and records how long it took since the previous one.
        /// </summary>
        public void RegisterPollRoundCompleted(byte masterGroup)
        {
            DateTime now = ValrerenTime.UtcNow;
            m_Statistics.DurationOfLastPollRound = now - m_Statistics.TimeLastPollRoundCompleted;
            m_Statistics.TimeLastPollRoundCompleted = now;
            m_Statistics.PollRoundsCompleted = m_Statistics.PollRoundsCompleted + 1;
        }

        public void SetCurrentCommand(string command)
        {
            m_Statistics.CurrentCommand = command;
        }

        public void SetCurrentCommandStep(string step)
        {
            m_Statistics.CurrentCommandStep = step;
        }

        public void SetCurrentCommandStatus(string status)
        {
            m_Statistics.CurrentCommandStatus = status;
        }

        public void SetCurrentCommandFailureReason(string reason)
        {
            m_Statistics.CurrentCommandFailureReason = reason;
        }

        public void SetCurrentCommandRouting(string routing)
        {
            m_Statistics.CurrentCommandRouting = routing;
        }

        #endregion

        #region IStatisticsBroker

        public static bool DemoMode
        {
            get { return !OptionControl.LicenseFileOK(); }
        }

        bool IStatisticsBroker.DemoMode
        {
            get { return DemoMode; }
        }

        public DoubleTime GetServerTime()
        {
            return DoubleTime.Now;
        }

        public DoubleTime GetServerTime(out string currentTimeZoneName, out TimeSpan largeUtcChange, out int largeUtcChangeUniqueID)
        {
            currentTimeZoneName = ValrerenTime.CurrentTimeZoneName;
            largeUtcChangeUniqueID = ValrerenTime.LargeUtcChangeUniqueID;
            largeUtcChange = ValrerenTime.LargeUtcChange;
            return DoubleTime.Now;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetSystemTime(ref SystemTime time);

        /// <summary>
        /// Sets the machine clock (Windows; needs the right to change the system time). Returns
        /// false where that is refused or not possible.
        /// </summary>
        public bool SetServerTime_UTC(DateTime newUTC)
        {
            SystemTime st = new SystemTime
            {
                Year = (ushort)newUTC.Year,
                Month = (ushort)newUTC.Month,
                DayOfWeek = (ushort)newUTC.DayOfWeek,
                Day = (ushort)newUTC.Day,
                Hour = (ushort)newUTC.Hour,
                Minute = (ushort)newUTC.Minute,
                Second = (ushort)newUTC.Second,
                Millisecond = (ushort)newUTC.Millisecond
            };
            try
            {
                if (!SetSystemTime(ref st))
                    return false;
            }
            catch (Exception ex)
            {
                TextLog.WriteErrorLog("StatisticsBroker.SetServerTime_UTC: " + ex.Message);
                return false;
            }
            m_Statistics.TimeOfLastExternalUTCTimeSync = DoubleTime.Now;
            m_Statistics.OnMainPCtimeChange();
            return true;
        }

        /// <summary>
        /// LMT is the server's own offset from UTC; the clock itself is left alone.
        /// </summary>
        public bool SetServerTime_LMTOffset(int newLMTOffset)
        {
            ValrerenTime.LMTOffset = TimeSpan.FromMinutes(newLMTOffset);
            m_Statistics.UTCOffset = ValrerenTime.LMTOffset;
            m_Statistics.TimeOfLastExternalLMTChange = DoubleTime.Now;
            m_Statistics.OnMainPCtimeChange();
            return true;
        }

        public bool SetServerTime_AdvanceLMT(int minutesToAdvance)
        {
            return SetServerTime_LMTOffset(ValrerenTime.CalculateAdvanceRetardLMToffset((int)ValrerenTime.LMTOffset.TotalMinutes, minutesToAdvance));
        }

        public bool SetServerTime_RetardLMT(int minutesToRetard)
        {
            return SetServerTime_LMTOffset(ValrerenTime.CalculateAdvanceRetardLMToffset((int)ValrerenTime.LMTOffset.TotalMinutes, -minutesToRetard));
        }

        /// <summary>
        /// Takes the LMT offset of the named zone (its standard name) at this moment.
        /// </summary>
        public bool SetServerTime_TimeZone(string timeZoneName)
        {
            foreach (TimeZoneInfo tzi in TimeZoneInfo.GetSystemTimeZones())
            {
                if (tzi.StandardName == timeZoneName || tzi.Id == timeZoneName)
                {
                    ValrerenTime.LMTOffset = tzi.GetUtcOffset(DateTime.UtcNow);
                    ValrerenTime.CurrentTimeZoneName = tzi.StandardName;
                    m_Statistics.UTCOffset = ValrerenTime.LMTOffset;
                    m_Statistics.TimeOfLastExternalLMTChange = DoubleTime.Now;
                    m_Statistics.OnMainPCtimeChange();
                    return true;
                }
            }
            return false;
        }

        public TimeZoneData GetTimeZoneInformation()
        {
            TimeZoneData data = new TimeZoneData();
            data.allZones = new List<TimeZoneInfo>(TimeZoneInfo.GetSystemTimeZones());
            data.msg = ValrerenTime.CurrentTimeZoneName;
            return data;
        }

        /// <summary>
        /// The PLS reports that the main PC's clock was changed.
        /// </summary>
        public void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            m_Statistics.UTCOffset = ValrerenTime.LMTOffset;
            m_Statistics.OnMainPCtimeChange();
        }

        public string GetVersionString()
        {
            return m_Statistics.Version;
        }

        /// <summary>
        /// From now on (until toggled again) each recalculation also writes the counted containers
        /// and alarms to StatisticsTest.txt beside the program.
        /// </summary>
        public void ToggleWriteStatisticsToTestFile()
        {
            m_WriteStatisticsToTestFile = !m_WriteStatisticsToTestFile;
        }

        /// <summary>
        /// Delivery to the GALDALOR web service needs a unit name for this system in the licence.
        /// </summary>
        public bool SupportsGALDALORWebService()
        {
            return !string.IsNullOrEmpty(m_Statistics.SystemID);
        }

        #endregion
    }
}
