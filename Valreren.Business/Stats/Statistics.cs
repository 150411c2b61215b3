/*
 * Holds system-wide status for the business layer: alarm and container counts, poll-round timing,
 * the command in progress, import status, time-sync times and update information. Each value is a
 * virtual property whose setter carries the Propagate attribute. Most setters just store the
 * value. A few do more: LoadDataStatus derives NoOfContainersInLastImport, LastSlave counts real
 * changes, and ContainerLoggingLatestCompleted, UTCOffset and PlugLimitationActive raise events.
 * The identity fields are filled by RecalcSystemInformation from the option and licence settings
 * rather than through their setters.
 */
using System;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using Valreren.Utilities;

using Valreren.Framework.Business.Interfaces;

using Valreren.Business.Slaves;
using Valreren.Business.Alarms;

using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Business.Stats
{
	/// <summary>
	/// Most fields serialize with the object; the version and every event delegate field are marked
	/// NonSerialized.
	/// </summary>
	[Serializable()]
	[PrimaryClientInterfaceAttribute(typeof(IStatistics))]
    public class Statistics : BusinessObjectBase<Statistics>, IStatistics
	{
		#region Fields

		private string m_SystemName;
		private string m_SystemID;
		private string m_IMONumber;
		private bool m_IsTerminal;
		/// <summary>
		/// Because this is not serialized, a deserialized copy has a null version, so its next
		/// RecalcSystemInformation call fills the identity fields again.
		/// </summary>
		[NonSerialized] private string m_Version;
		private int m_NoOfAlarms;
		private int m_NoOfUnackedAlarms;
		private int m_NoOfSystemAlarms;
		private int m_NoOfUnackedSystemAlarms;
		private int m_NoOfStandardReeferAlarms;
		private int m_NoOfUnackedStandardReeferAlarms;
		private int m_NoOfSpecialReeferAlarms;
		private int m_NoOfUnackedSpecialReeferAlarms;
		private int m_NoOfContainers;
		private int m_NoOfContainersMissingModem;
		private int m_NoOfContainersShouldHaveModem;
		private int m_NoOfContainersNoController;
		private int m_NoOfLOSUcontainersWithData;
		private int m_NoOfObsoleteContainers;
		private int m_NoOfRDCmonitoredContainers;
		private int m_NoOfPCTmonitoredContainers;
		private int m_NoOfPlannedContainers;
		private int m_NoOfFourpoleMonitoredContainers;
		private int m_NoOfPCTContainers;
		private int m_NoOfCommunicatingContaineers;
		private int m_NoOfContainersWithData;
		private int m_NoOfCommunicatingContainersWithData;
		private int m_NoOfContainersInLastImport;
		private DoubleTime m_TimeOfLastImport;
		private LoadDataStatus _loadDataStatus;
		private TimeSpan m_RunningHours;
		private TimeSpan m_HoursAtSea;
		private string m_LastSlave;
		/// <summary>
		/// Incremented only by the LastSlave setter and exposed read-only through
		/// TimesLastSlaveChanged.
		/// </summary>
		private long m_TimesLastSlaveChanged;
		private bool m_PLSConnected;
		private int m_PollRoundsCompleted;
		private DateTime m_TimeLastPollRoundCompleted;
		private TimeSpan m_DurationOfLastPollRound;
		private float m_CommQuality;
		private float m_CommQuantity;

		private string m_CurrentCommand;
		private string m_CurrentCommandStep;
		private CommandStatus m_CurrentCommandStatus;
		private string m_CurrentCommandFaulureReason;
		private CommandRouting m_CurrentCommandRouting;
			 
		private DoubleTime m_ContainerLoggingLatestStart;
		private DoubleTime m_ContainerLoggingLatestCompleted;
		/// <summary>
		/// The event delegate fields are NonSerialized, so subscribers are not carried with a
		/// serialized copy and a deserialized instance starts with none.
		/// </summary>
		[NonSerialized] private EventHandler<EventArgs> m_ContainersLogged;

		private TimeSpan m_UTCOffset;
		private DoubleTime m_TimeOfLastExternalTUCTimeSync;
		private DoubleTime m_TimeOfLastExternalLMTChange;
		[NonSerialized] private EventHandler<EventArgs> m_MainPCtimeChanged;
		[NonSerialized] private EventHandler<PlanningSystemEventArgs> m_MessageExchanged;
		private bool m_PlanningSystemConnected;
		private string m_NextVersionName;
		private string m_NextVersionReleaseNotes;
		[NonSerialized] private EventHandler<EventArgs> m_UpdateAvailable;
		[NonSerialized] private EventHandler<OnlineWithSlaveEventArgs> m_DebugEventReceived;
		[NonSerialized] private EventHandler<EventArgs> m_PlugLimitationChanged;

		#endregion // Fields


        /// <summary>
        /// Fills identity only when the version is not yet known, or every time under the IsSYSALIX
        /// option. The demo values are set first and stay unless the licence file is accepted.
        /// </summary>
        public void RecalcSystemInformation()
        {
            if (m_Version == null || m_Version == "" || JALBERIO.ValreRen.Options.OptionControl.IsSYSALIX)
            {
                // The version is set before the licence check, so later calls skip this whole
                // block unless IsSYSALIX is set, whatever the licence outcome.
                m_Version = "VALREREN 6:" + global::Utilities.SubWCVersion.LatestRevision;
                m_SystemName = "DEMO MODE";
                m_IsTerminal = true;
                m_IMONumber = "Unknown";
                m_SystemID = "";
                // If the licence file is not accepted, the values above remain: SystemName "DEMO
                // MODE", terminal true, IMONumber "Unknown" and an empty SystemID.
                if (JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK())
                {
                    m_IsTerminal = JALBERIO.ValreRen.Options.OptionControl.GetFlag(ConfigFlags.IsTerminal);
                    m_SystemName = JALBERIO.ValreRen.Options.OptionControl.GetString(ConfigStrings.OlsuName);
                    // Reads the IsTerminal property just set from the flag, so terminal
                    // installations keep IMONumber "Unknown".
                    if (!IsTerminal) m_IMONumber = JALBERIO.ValreRen.Options.OptionControl.GetString(ConfigStrings.IMONo);
                    bool galdalorIsDongle;
                    // The out flag is not used afterwards; only the returned string is stored.
                    m_SystemID = JALBERIO.ValreRen.Options.OptionControl.GetString(ConfigStrings.GMSunitName, out galdalorIsDongle);
                }
            }
        }

		#region Construction & Destruction

		public Statistics() : base("")
		{
			// Both parts of the DoubleTime start at the same fixed 1980 noon value until
			// TimeOfLastImport is assigned.
			m_TimeOfLastImport = new DoubleTime(
				new DateTime(1980, 1, 1, 12, 0, 0), 
				new DateTime(1980, 1, 1, 12, 0, 0));
			// Since this text differs from real names, the first assignment of any other name to
			// LastSlave raises TimesLastSlaveChanged to 1.
			m_LastSlave = " -no container-";
			m_TimesLastSlaveChanged = 0;
			m_PollRoundsCompleted = 0;
			// The last poll-round time starts at construction time from ValrerenTime, not at a
			// zero date, with zero duration.
			m_TimeLastPollRoundCompleted = ValrerenTimeHandling.ValrerenTime.UtcNow;
			m_DurationOfLastPollRound = TimeSpan.Zero;
			_loadDataStatus = new LoadDataStatus();

			// The command state starts empty, so the string getters CurrentCommandStatus and
			// CurrentCommandRouting return "NotActive" and "Manual" until set.
			m_CurrentCommand = "";
			m_CurrentCommandStep = "";
			m_CurrentCommandStatus = CommandStatus.NotActive;
			m_CurrentCommandFaulureReason = "";
			m_CurrentCommandRouting = CommandRouting.Manual;

			m_NextVersionName = "?";
			m_NextVersionReleaseNotes = "<No update available>";
		}

		#endregion // Construction & Destruction

		#region Public Properties

        /// <summary>
        /// The alarm counters store whatever they are given; there is no range check, and no
        /// relation between total and unacknowledged counts is enforced.
        /// </summary>
        public virtual int NoOfAlarms
		{
			get { return m_NoOfAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfAlarms = value; }
		}

        public virtual int NoOfUnackedAlarms
		{
			get { return m_NoOfUnackedAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfUnackedAlarms = value; }
		}

        public virtual int NoOfSystemAlarms
		{
			get { return m_NoOfSystemAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfSystemAlarms = value; }
		}

        public virtual int NoOfUnackedSystemAlarms
		{
			get { return m_NoOfUnackedSystemAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfUnackedSystemAlarms = value; }
		}

        public virtual int NoOfStandardReeferAlarms
		{
			get { return m_NoOfStandardReeferAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfStandardReeferAlarms = value; }
		}

        public virtual int NoOfUnackedStandardReeferAlarms
		{
			get { return m_NoOfUnackedStandardReeferAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfUnackedStandardReeferAlarms = value; }
		}

        public virtual int NoOfSpecialReeferAlarms
		{
			get { return m_NoOfSpecialReeferAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfSpecialReeferAlarms = value; }
		}

        public virtual int NoOfUnackedSpecialReeferAlarms
		{
			get { return m_NoOfUnackedSpecialReeferAlarms; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfUnackedSpecialReeferAlarms = value; }
		}

        /// <summary>
        /// SystemID, SystemName, IMONumber, Version and IsTerminal are also written directly as
        /// fields by RecalcSystemInformation, bypassing these setters.
        /// </summary>
        public virtual string SystemID
		{
			get { return m_SystemID; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_SystemID = value; }
		}

        public virtual string SystemName
		{
			get { return m_SystemName; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_SystemName = value; }
		}

        public virtual string IMONumber
		{
			get { return m_IMONumber; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_IMONumber = value; }
		}

        public virtual string Version
		{
			get { return m_Version; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_Version = value; }
		}

        public virtual bool IsTerminal
		{
			get { return m_IsTerminal; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_IsTerminal = value; }
		}

        /// <summary>
        /// Writes the field directly rather than through the IsTerminal setter. A later
        /// RecalcSystemInformation call that enters its block overwrites it again.
        /// </summary>
        public void SetTerminalOrShipForTestOnly(bool isTerminal) { m_IsTerminal = isTerminal; }

        public virtual int PollRoundsCompleted
		{
			get { return m_PollRoundsCompleted; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_PollRoundsCompleted = value; }
		}

        public virtual DateTime TimeLastPollRoundCompleted
		{
			get { return m_TimeLastPollRoundCompleted; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_TimeLastPollRoundCompleted = value; }
		}

        public virtual TimeSpan DurationOfLastPollRound
		{
			get { return m_DurationOfLastPollRound; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_DurationOfLastPollRound = value; }
		}

        /// <summary>
        /// The container counts are independent; no relation between them, such as with data versus
        /// total, is checked here.
        /// </summary>
        public virtual int NoOfContainers
		{
			get { return m_NoOfContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfContainers = value; }
		}

        public virtual int NoOfContainersMissingModem
		{
			get { return m_NoOfContainersMissingModem; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfContainersMissingModem = value; }
		}

        public virtual int NoOfContainersShouldHaveModem
		{
			get { return m_NoOfContainersShouldHaveModem; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfContainersShouldHaveModem = value; }
		}

        public virtual int NoOfContainersNoController
		{
			get { return m_NoOfContainersNoController; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfContainersNoController = value; }
		}

        public virtual int NoOfObsoleteContainers
		{
			get { return m_NoOfObsoleteContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfObsoleteContainers = value; }
		}

        public virtual int NoOfRDCmonitoredContainers
		{
			get { return m_NoOfRDCmonitoredContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfRDCmonitoredContainers = value; }
		}

        public virtual int NoOfPCTmonitoredContainers
		{
			get { return m_NoOfPCTmonitoredContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfPCTmonitoredContainers = value; }
		}

        public virtual int NoOfFourpoleMonitoredContainers
		{
			get { return m_NoOfFourpoleMonitoredContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfFourpoleMonitoredContainers = value; }
		}

        public virtual int NoOfPlannedContainers
		{
			get { return m_NoOfPlannedContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfPlannedContainers = value; }
		}

        public virtual int NoOfPCTContainers
		{
			get { return m_NoOfPCTContainers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfPCTContainers = value; }
		}

        public virtual int NoOfCommunicatingContaineers
		{
			get { return m_NoOfCommunicatingContaineers; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfCommunicatingContaineers = value; }
		}

        public virtual int NoOfContainersWithData
		{
			get { return m_NoOfContainersWithData; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfContainersWithData = value; }
		}

        public virtual int NoOfCommunicatingContainersWithData
		{
			get { return m_NoOfCommunicatingContainersWithData; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfCommunicatingContainersWithData = value; }
		}

        public virtual int NoOfContainersInLastImport
		{
			get { return m_NoOfContainersInLastImport; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NoOfContainersInLastImport = value; }
		}

        public virtual DoubleTime TimeOfLastImport
		{
			get { return m_TimeOfLastImport; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_TimeOfLastImport = value; }
		}

        public virtual LoadDataStatus LoadDataStatus
        {
            get { return _loadDataStatus; }
            [Propagate(InterfaceType = typeof(Statistics))]
            set
            {
                _loadDataStatus = value;
                // Goes through the NoOfContainersInLastImport property, so that setter runs too.
                // Example: Imported 12 and Updated 3 store 15. The value must not be null, because
                // its members are read right after it is stored.
                NoOfContainersInLastImport = _loadDataStatus.Imported + _loadDataStatus.Updated;
            }
        }

        public virtual TimeSpan RunningHours
		{
			get { return m_RunningHours; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_RunningHours = value; }
		}

        public virtual TimeSpan HoursAtSea
		{
			get { return m_HoursAtSea; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_HoursAtSea = value; }
		}

        public virtual string LastSlave
		{
			get { return m_LastSlave; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set
			{
				// Only a different string counts. Example: starting from the initial text,
				// assigning "A", "A", then "B" adds 2 to the counter.
				if (m_LastSlave != value)
				{
					m_TimesLastSlaveChanged++;
					m_LastSlave = value;
				}
			}
		}

		public long TimesLastSlaveChanged
		{
			get { return m_TimesLastSlaveChanged; }
		}

        public virtual bool PLSConnected
		{
			get { return m_PLSConnected; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_PLSConnected = value; }
		}

        /// <summary>
        /// CommQuality and CommQuantity are stored as given, with no range enforced.
        /// </summary>
        public virtual float CommQuality
		{
			get { return m_CommQuality; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_CommQuality = value; }
		}

        public virtual float CommQuantity
		{
			get { return m_CommQuantity; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_CommQuantity = value; }
		}

        public virtual string CurrentCommand
		{
			get { return m_CurrentCommand; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_CurrentCommand = value; }
		}

        public virtual string CurrentCommandStep
		{
			get { return m_CurrentCommandStep; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_CurrentCommandStep = value; }
		}

        public virtual string CurrentCommandStatus
		{
			get { return m_CurrentCommandStatus.ToString(); }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_CurrentCommandStatus =
				(CommandStatus)Enum.Parse(typeof(CommandStatus), value); }
		}

        public virtual string CurrentCommandFailureReason
		{
			get { return m_CurrentCommandFaulureReason; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_CurrentCommandFaulureReason = value; }
		}

        public virtual string CurrentCommandRouting
		{
			get
			{
				return m_CurrentCommandRouting.ToString();
			}
			[Propagate(InterfaceType = typeof(Statistics))]
			set
			{
				// Same parsing rules as CurrentCommandStatus; only a CommandRouting name or number
				// is accepted.
				m_CurrentCommandRouting =
					(CommandRouting)Enum.Parse(typeof(CommandRouting), value);

			}
		}

        public virtual bool PlanningSystemConnected
		{
			get {  return m_PlanningSystemConnected; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_PlanningSystemConnected = value; }
		}

        public virtual string NextVersionName
		{
			get { return m_NextVersionName; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NextVersionName = value; }
		}

        public virtual string NextVersionReleaseNotes
		{
			get { return m_NextVersionReleaseNotes; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_NextVersionReleaseNotes = value; }
		}

        public virtual DoubleTime ContainerLoggingLatestStart
		{
			get { return m_ContainerLoggingLatestStart; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_ContainerLoggingLatestStart = value; }
		}

        public virtual DoubleTime ContainerLoggingLatestCompleted
		{
			get { return m_ContainerLoggingLatestCompleted; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set
			{
				m_ContainerLoggingLatestCompleted = value;
				// ContainersLogged is raised on every assignment, even of an unchanged value;
				// setting ContainerLoggingLatestStart raises nothing.
				if (m_ContainersLogged != null) m_ContainersLogged(this, new EventArgs());
			}
		}

        public virtual TimeSpan UTCOffset
		{
			get { return m_UTCOffset; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set
			{
				m_UTCOffset = value;
				// Every assignment raises MainPCtimeChanged through OnMainPCtimeChange, even when
				// the offset is unchanged.
				OnMainPCtimeChange();
			}
		}

        /// <summary>
        /// Explicit add and remove accessors route subscriptions to the NonSerialized delegate
        /// fields instead of compiler-generated ones.
        /// </summary>
        public event EventHandler<PlanningSystemEventArgs> MessageExchanged
        {
            add { m_MessageExchanged += value; }
            remove { m_MessageExchanged -= value; }
        }

        public event EventHandler<EventArgs> ContainersLogged
        {
            add { m_ContainersLogged += value; }
            remove { m_ContainersLogged -= value; }
        }

        public event EventHandler<EventArgs> MainPCtimeChanged
        {
            add { m_MainPCtimeChanged += value; }
            remove { m_MainPCtimeChanged -= value; }
        }

        [Propagate(InterfaceType = typeof(IStatistics))]
        public virtual void OnMainPCtimeChange()
        {
            if (m_MainPCtimeChanged != null)
                m_MainPCtimeChanged(this, new EventArgs());
        }

        [Propagate(InterfaceType = typeof(IStatistics))]
        public virtual void OnMessageExchanged(PlanningSystemEventArgs args)
        {
            if (m_MessageExchanged != null)
                m_MessageExchanged(this, args);
        }

        public event EventHandler<EventArgs> UpdateAvailable
        {
            add { m_UpdateAvailable += value; }
            remove { m_UpdateAvailable -= value; }
        }

        [Propagate(InterfaceType = typeof(IStatistics))]
        public virtual void OnUpdateAvailable()
        {
            if (m_UpdateAvailable != null)
                m_UpdateAvailable(this, new EventArgs());
        }

        public event EventHandler<OnlineWithSlaveEventArgs> DebugEventReceived
        {
            add { m_DebugEventReceived += value; }
            remove { m_DebugEventReceived -= value; }
        }

        [Propagate(InterfaceType = typeof(IStatistics))]
        public virtual void OnDebugEventReceived(OnlineWithSlaveEventArgs args)
        {
            if (m_DebugEventReceived != null)
                m_DebugEventReceived(this, args);
        }

        public virtual DoubleTime TimeOfLastExternalUTCTimeSync
		{
			// The field name differs in spelling from the property; both refer to the same value.
			get { return m_TimeOfLastExternalTUCTimeSync; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_TimeOfLastExternalTUCTimeSync = value; }
		}

        public virtual DoubleTime TimeOfLastExternalLMTChange
		{
			get { return m_TimeOfLastExternalLMTChange; }
			[Propagate(InterfaceType = typeof(Statistics))]
			set { m_TimeOfLastExternalLMTChange = value; }
		}

        private string m_GALDALORPlugInName = "";
        /// <summary>
        /// Starts as an empty string, while most other string fields not set in the constructor
        /// start as null.
        /// </summary>
        public virtual string GALDALORPlugInName { get { return m_GALDALORPlugInName; } [Propagate(InterfaceType = typeof(Statistics))] set { m_GALDALORPlugInName = value; } }

        private bool m_PlugLimitationActive = false;
        public virtual bool PlugLimitationActive
        {
            get { return m_PlugLimitationActive; }
            [Propagate(InterfaceType = typeof(Statistics))]
            set {
                // Raises PlugLimitationChanged only on a real change. Example: false, true, true
                // raises it once.
                if (m_PlugLimitationActive != value)
                {
                    m_PlugLimitationActive = value;
                    if (m_PlugLimitationChanged != null) m_PlugLimitationChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler<EventArgs> PlugLimitationChanged
        {
            add { m_PlugLimitationChanged += value; }
            remove { m_PlugLimitationChanged -= value; }
        }

        /// <summary>
        /// Backing field for TimeOfLastLossOfPowerSurveillanceEnable; it is not set in the
        /// constructor.
        /// </summary>
        private DoubleTime hs;

        public virtual DoubleTime TimeOfLastLossOfPowerSurveillanceEnable
        {
            get => hs;
            [Propagate(InterfaceType = typeof(Statistics))]
            set => hs = value;
        }


        #endregion // Public Properties


    }
}
