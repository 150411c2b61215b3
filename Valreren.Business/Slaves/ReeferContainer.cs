using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Valreren.Business.Broker;
using Valreren.Business.DataPoints;
using Valreren.Business.Slaves.ControllerSpecific;
using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves
{
    /// <summary>
    /// One monitored reefer container: its data points (set points, readings, status), the
    /// sequences that poll its controller through the PLS, the command it is running, and the
    /// user and RDC alarms set on it. The container ID is the business object's name.
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryClientInterface(typeof(IReeferContainer))]
    public class ReeferContainer : BusinessObjectBase<ReeferContainer>, IReeferContainerBusiness
    {
        /// <summary>
        /// Login sequences tried before the container is polled as it is (the login handler
        /// itself gives up at this count).
        /// </summary>
        private const int c_MaxLoginAttempts = 3;

        /// <summary>
        /// Reply length of a J-bus telegram that answers with seven bytes.
        /// </summary>
        public const int jbus_Seven_Bytes = 7;

        /// <summary>
        /// PrepareNewSequence returns this count while the container's ID is being changed: the
        /// PLS then gets no sequence for it.
        /// </summary>
        private const int c_RenameInProgress = 999;

        private Dictionary<ContainerDataPoint, IDataPoint> m_DataPoints = new Dictionary<ContainerDataPoint, IDataPoint>();
        private Dictionary<string, object> m_PersistentSequenceData = new Dictionary<string, object>();
        private bool m_IsSpecialReefer;
        private bool m_IsOnExtraPlug;
        private bool m_Is4poleMonitored;
        private bool m_Is4poleDummy;
        private int m_ControllerGroup;
        private UserAlarmData m_UserAlarm = new UserAlarmData();
        private string m_RDCalarmText = string.Empty;
        private RDCalarmData m_RDCalarms = new RDCalarmData();

        [NonSerialized]
        private List<ControllerSequenceHandlerBase.MonitoredByteArray> m_MonitoredByteArrays = new List<ControllerSequenceHandlerBase.MonitoredByteArray>();
        [NonSerialized]
        private Dictionary<SequenceType, ControllerSequenceHandlerBase> m_SequenceHandlers = new Dictionary<SequenceType, ControllerSequenceHandlerBase>();
        [NonSerialized]
        private ContainerCommand m_Command;
        [NonSerialized]
        private bool m_BeingRenamed;
        [NonSerialized]
        private int m_LoginAttempts;
        [NonSerialized]
        private Queue<bool> m_OnlineSamples = new Queue<bool>();
        [NonSerialized]
        private EventHandler<DataPointChangedEventArgs> m_DataPointChanged;

        /// <summary>
        /// Raised when a container creates a data point it did not have, e.g. so that set point
        /// supervision can attach to it.
        /// </summary>
        public static event EventHandler<DataPointCreatedEventArgs> DataPointCreated;

        public ReeferContainer(string containerID)
            : base(containerID)
        {
        }

        protected ReeferContainer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region Identity and flags

        public virtual string ContainerID
        {
            get { return Name; }
        }

        public virtual bool IsSpecialReefer
        {
            get { return m_IsSpecialReefer; }
            [Propagate(InterfaceType = typeof(IReeferContainer))]
            set { m_IsSpecialReefer = value; }
        }

        public virtual bool IsOnExtraPlug
        {
            get { return m_IsOnExtraPlug; }
            [Propagate(InterfaceType = typeof(IReeferContainer))]
            set { m_IsOnExtraPlug = value; }
        }

        public virtual bool Is4poleMonitored
        {
            get { return m_Is4poleMonitored; }
            [Propagate(InterfaceType = typeof(IReeferContainer))]
            set { m_Is4poleMonitored = value; }
        }

        /// <summary>
        /// A record the 4-pole broker made for a plug with no known container yet.
        /// </summary>
        public virtual bool Is4poleDummy
        {
            get { return m_Is4poleDummy; }
            set { m_Is4poleDummy = value; }
        }

        public virtual bool Is4poleMonitoredOnly
        {
            get { return m_Is4poleMonitored && FirstComm == DateTime.MinValue; }
        }

        public virtual int ControllerGroup
        {
            get { return m_ControllerGroup; }
            [Propagate(InterfaceType = typeof(IReeferContainer))]
            set { m_ControllerGroup = value; }
        }

        public virtual UserAlarmData UserAlarm
        {
            get { return m_UserAlarm; }
            [Propagate(InterfaceType = typeof(IReeferContainer))]
            set { m_UserAlarm = value ?? new UserAlarmData(); }
        }

        public virtual string RDCalarmText
        {
            get { return m_RDCalarmText; }
            [Propagate(InterfaceType = typeof(IReeferContainer))]
            set { m_RDCalarmText = value ?? string.Empty; }
        }

        public virtual RDCalarmData RDCalarms
        {
            get { return m_RDCalarms; }
        }

        public virtual void ClearPersistedRDCalarm(int group, int alarmNo)
        {
            m_RDCalarms.Remove(group, alarmNo);
        }

        /// <summary>
        /// RDC alarms that stayed set from an earlier session are dropped once a full poll of the
        /// controller has completed: the controller's own alarms are then known.
        /// </summary>
        public virtual void ClearPossibleHangingRDCalarms()
        {
            m_RDCalarms.Clear();
        }

        public virtual string CurrentCommandString
        {
            get { return m_Command == null ? "Idling" : m_Command.Description; }
        }

        /// <summary>
        /// The command running on this container; the broker clears it when the command is done.
        /// </summary>
        public virtual ContainerCommand CurrentCommand
        {
            get { return m_Command; }
            set { m_Command = value; OnPropertyChanged("CurrentCommandString"); }
        }

        /// <summary>
        /// True from the start of a change of container ID until the broker has finished it.
        /// </summary>
        public virtual bool BeingRenamed
        {
            get { return m_BeingRenamed; }
            set { m_BeingRenamed = value; }
        }

        #endregion

        #region Data points

        public virtual IDataPoint GetDataPoint(ContainerDataPoint cdp)
        {
            lock (m_DataPoints)
            {
                IDataPoint dp;
                m_DataPoints.TryGetValue(cdp, out dp);
                return dp;
            }
        }

        public virtual object GetDataPointValue(ContainerDataPoint cdp)
        {
            IDataPoint dp = GetDataPoint(cdp);
            return dp == null ? null : dp.ObjectValue;
        }

        public virtual string GetDataPointValueString(ContainerDataPoint cdp)
        {
            IDataPoint dp = GetDataPoint(cdp);
            return dp == null ? string.Empty : dp.ValueString;
        }

        public virtual bool ContainsKey(ContainerDataPoint cdp)
        {
            lock (m_DataPoints)
                return m_DataPoints.ContainsKey(cdp);
        }

        /// <summary>
        /// Time since the data point was last written; TimeSpan.MaxValue if the container does
        /// not have it, so a handler polls for it at once.
        /// </summary>
        public virtual TimeSpan GetDataPointAge(ContainerDataPoint cdp)
        {
            IDataPoint dp = GetDataPoint(cdp);
            if (dp == null || dp.LastUpdate == null)
                return TimeSpan.MaxValue;
            return DoubleTime.Now.UTC - dp.LastUpdate.UTC;
        }

        public virtual List<IDataPoint> GetAllDataPoints()
        {
            lock (m_DataPoints)
                return new List<IDataPoint>(m_DataPoints.Values);
        }

        /// <summary>
        /// Writes a value read from the controller: noError marks a live reading, which becomes
        /// obsolete when it is not refreshed.
        /// </summary>
        public virtual void UpdateDatapointValue(ContainerDataPoint cdp, object value, bool noError = false, ErrorState errorState = ErrorState.OK)
        {
            UpdateDatapointValue(cdp, value, UpdateSource.System, noError, errorState, null);
        }

        /// <summary>
        /// Writes a data point, creating it on first use with the type of the value (a float is
        /// kept as a double, as all measured values are). A value of another type than the data
        /// point already has replaces the data point. DataPointChanged is raised when the value
        /// changed or the data point is new.
        /// </summary>
        [Propagate(InterfaceType = typeof(IReeferContainer))]
        public virtual void UpdateDatapointValue(ContainerDataPoint cdp, object value, UpdateSource source, bool obsoletable = false, ErrorState errorState = ErrorState.OK, DoubleTime when = null)
        {
            if (value is float)
                value = (double)(float)value;
            if (value == null)
                return;

            bool changed;
            IDataPoint created = null;
            lock (m_DataPoints)
            {
                IDataPoint dp;
                if (m_DataPoints.TryGetValue(cdp, out dp) && dp.DataPointType == value.GetType())
                {
                    changed = (bool)dp.GetType().GetMethod("Update").Invoke(dp, new object[] { value, source, obsoletable, errorState, when });
                }
                else
                {
                    created = (IDataPoint)Activator.CreateInstance(typeof(DataPoint<>).MakeGenericType(value.GetType()),
                        cdp, value, source, obsoletable, errorState, when);
                    m_DataPoints[cdp] = created;
                    changed = true;
                }
            }

            if (created != null && DataPointCreated != null)
                DataPointCreated(this, new DataPointCreatedEventArgs(created, this));
            if (changed)
                OnDataPointChanged(cdp);
        }

        /// <summary>
        /// One value to write with UpdateChangedDatapointValues.
        /// </summary>
        public class DatapointValueUpdate
        {
            public ContainerDataPoint datapoint;
            public object value;
        }

        /// <summary>
        /// Writes only the values that differ from the stored ones (or are not stored yet).
        /// </summary>
        public virtual void UpdateChangedDatapointValues(List<DatapointValueUpdate> updates, UpdateSource source, bool obsoletable = false, ErrorState errorState = ErrorState.OK, DoubleTime when = null)
        {
            foreach (DatapointValueUpdate update in updates)
            {
                object value = update.value is float ? (double)(float)update.value : update.value;
                if (!Equals(GetDataPointValue(update.datapoint), value))
                    UpdateDatapointValue(update.datapoint, value, source, obsoletable, errorState, when);
            }
        }

        /// <summary>
        /// Writes an existing data point again with its own value, so it counts as fresh.
        /// </summary>
        public virtual void RenewDataPointIfExists(ContainerDataPoint cdp, UpdateSource source)
        {
            IDataPoint dp = GetDataPoint(cdp);
            if (dp != null)
                UpdateDatapointValue(cdp, dp.ObjectValue, source, dp.Obsoletable, dp.State, DoubleTime.Now);
        }

        /// <summary>
        /// Takes over the data points of another record of the same container (a renamed one)
        /// that this record does not have yet.
        /// </summary>
        public virtual void TransferDataPoints(ReeferContainer from)
        {
            foreach (IDataPoint dp in from.GetAllDataPoints())
            {
                if (!ContainsKey(dp.Key))
                    UpdateDatapointValue(dp.Key, dp.ObjectValue, dp.LastUpdateSource, dp.Obsoletable, dp.State, dp.LastUpdate);
            }
        }

        /// <summary>
        /// Marks obsolete every obsoletable data point that was not refreshed within the time to
        /// live of its source: the RDC time (minutes) for RDC-written values, pwrTTL otherwise.
        /// </summary>
        public virtual void CheckForObsoletion(DateTime nowUtc, TimeSpan pwrTTL, int rdciTTL)
        {
            foreach (IDataPoint dp in GetAllDataPoints())
            {
                if (!dp.Obsoletable || dp.State == ErrorState.ValueObsolete || dp.LastUpdate == null)
                    continue;
                TimeSpan ttl = dp.LastUpdateSource == UpdateSource.RDCuser || dp.LastUpdateSource == UpdateSource.RDCrmmPlus
                    ? TimeSpan.FromMinutes(rdciTTL) : pwrTTL;
                if (nowUtc - dp.LastUpdate.UTC > ttl)
                {
                    dp.GetType().GetMethod("Obsolete").Invoke(dp, null);
                    OnDataPointChanged(dp.Key);
                }
            }
        }

        /// <summary>
        /// Writes the current data points that have a log column as one snapshot of the container's temperature log,
        /// each under its log name.
        /// </summary>
        public virtual void LogDataPoints()
        {
            LogDataPoints(DoubleTime.Now.UTC);
        }

        public virtual void LogDataPoints(DateTime logTimeUtc)
        {
            ContainerLogFiles.BeginNewContainer(ContainerID, ControllerType.ToString(), logTimeUtc);
            foreach (IDataPoint dp in GetAllDataPoints())
            {
                string logName = ContainerDataPointConverter.KeyToLogName(dp.Key);
                if (logName == ContainerDataPointConverter.DataPointNotLogged)
                    continue;
                ContainerLogFiles.AddValue(logName, dp.Kind.ToString(), dp.UnitString, dp.State != ErrorState.ValueUnknown,
                    Convert.ToString(dp.ObjectValue, System.Globalization.CultureInfo.InvariantCulture), dp.LastUpdate == null ? logTimeUtc : dp.LastUpdate.UTC, dp.Key.ToString());
            }
            ContainerLogFiles.EndNewContainer(ContainerID, false);
        }

        public virtual event EventHandler<DataPointChangedEventArgs> DataPointChanged
        {
            add { m_DataPointChanged += value; }
            remove { m_DataPointChanged -= value; }
        }

        protected virtual void OnDataPointChanged(ContainerDataPoint cdp)
        {
            EventHandler<DataPointChangedEventArgs> handler = m_DataPointChanged;
            if (handler != null)
                handler(this, new DataPointChangedEventArgs(cdp));
            OnPropertyChanged(cdp.ToString());
        }

        public virtual Dictionary<string, object> PersistentSequenceData
        {
            get { return m_PersistentSequenceData; }
        }

        public virtual List<ControllerSequenceHandlerBase.MonitoredByteArray> MonitoredByteArrays
        {
            get { return m_MonitoredByteArrays ?? (m_MonitoredByteArrays = new List<ControllerSequenceHandlerBase.MonitoredByteArray>()); }
        }

        #endregion

        #region Communication state

        public virtual bool Online
        {
            get { return true.Equals(GetDataPointValue(ContainerDataPoint.Generic_General_Online)); }
        }

        public virtual DateTime FirstComm
        {
            get { return GetTime(ContainerDataPoint.Generic_Diagnostic_FirstLoginUTC); }
        }

        public virtual DateTime LastComm
        {
            get { return GetTime(ContainerDataPoint.Generic_Diagnostic_LastLoginUTC); }
        }

        private DateTime GetTime(ContainerDataPoint cdp)
        {
            object value = GetDataPointValue(cdp);
            if (value is DateTime)
                return (DateTime)value;
            DoubleTime dt = value as DoubleTime;
            return dt == null ? DateTime.MinValue : dt.UTC;
        }

        /// <summary>
        /// The online time stored so far plus the time since the container last came online.
        /// </summary>
        public virtual TimeSpan TotalTimeOnline
        {
            get
            {
                object stored = GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_TotalTimeOnline);
                TimeSpan total = stored is TimeSpan ? (TimeSpan)stored : TimeSpan.Zero;
                if (Online && LastComm != DateTime.MinValue)
                    total += DoubleTime.Now.UTC - LastComm;
                return total;
            }
        }

        /// <summary>
        /// True if the container was offline longer than timeLimit since it last communicated.
        /// </summary>
        public virtual bool CalcLostConnection(TimeSpan timeLimit, DateTime nowUtc)
        {
            if (Online || FirstComm == DateTime.MinValue)
                return false;
            IDataPoint online = GetDataPoint(ContainerDataPoint.Generic_General_Online);
            return online != null && online.LastUpdate != null && nowUtc - online.LastUpdate.UTC > timeLimit;
        }

        public virtual byte GetMasterNetNo()
        {
            object value = GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo);
            return value == null ? (byte)0 : Convert.ToByte(value);
        }

        public virtual byte GetMasterNodeNo()
        {
            object value = GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo);
            return value == null ? (byte)0 : Convert.ToByte(value);
        }

        public virtual string Location
        {
            get
            {
                object value = GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location);
                return value == null ? string.Empty : value.ToString();
            }
        }

        public virtual bool IsDeleted()
        {
            return ReeferContainerBroker.HasDeletedIndicator(Location);
        }

        /// <summary>
        /// Watched by a PLS (power-line modem): it has talked to the server through the PLS.
        /// </summary>
        public virtual bool IsPCT()
        {
            return FirstComm != DateTime.MinValue;
        }

        /// <summary>
        /// Has data: any data point written by the controller or an RDC, beyond what the server
        /// and the planning data set.
        /// </summary>
        public virtual bool HasData()
        {
            foreach (IDataPoint dp in GetAllDataPoints())
            {
                if (dp.LastUpdateSource != UpdateSource.System && dp.LastUpdateSource != UpdateSource.LoadData && dp.State == ErrorState.OK)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A container ID of the form the planning system uses for plug positions with no known
        /// container (LOSU and a serial).
        /// </summary>
        public virtual bool IsLOSU()
        {
            return ContainerID.StartsWith("LOSU", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A container is monitored while it is online, has a plan position, or is on a 4-pole
        /// plug.
        /// </summary>
        public virtual bool Monitored
        {
            get { return Online || m_Is4poleMonitored || !string.IsNullOrEmpty(Location); }
        }

        public virtual void UpdateMonitoredAndDataOK(object monitored, object dataOK, object lastUpdate, object source)
        {
            UpdateDatapointValue(ContainerDataPoint.MonitoredAndDataOK, Monitored && HasData());
        }

        /// <summary>
        /// Of the last 1440 samples (one a minute, taken by RecordOnlineSample), the number with
        /// the container online.
        /// </summary>
        public virtual int GetOnlineRatio()
        {
            int online = 0;
            lock (OnlineSamples)
                foreach (bool sample in OnlineSamples)
                    if (sample)
                        online++;
            return online;
        }

        public virtual void RecordOnlineSample()
        {
            lock (OnlineSamples)
            {
                OnlineSamples.Enqueue(Online);
                while (OnlineSamples.Count > 1440)
                    OnlineSamples.Dequeue();
            }
        }

        private Queue<bool> OnlineSamples
        {
            get { return m_OnlineSamples ?? (m_OnlineSamples = new Queue<bool>()); }
        }

        public virtual void GetOriginInfo(out bool isPlanned, out bool hasBeenPCTonline, out bool isPCTonline, out bool hasRDCplusData, out bool isObsoleteLGPRScontainer, out bool isLGPRSonline)
        {
            isPlanned = !string.IsNullOrEmpty(Location);
            hasBeenPCTonline = IsPCT();
            isPCTonline = Online;
            hasRDCplusData = HasSourceData(UpdateSource.RDCrmmPlus);
            isLGPRSonline = HasSourceData(UpdateSource.CMN);
            isObsoleteLGPRScontainer = !isLGPRSonline && HasSourceData(UpdateSource.CMN, true);
        }

        private bool HasSourceData(UpdateSource source, bool obsoleteToo = false)
        {
            foreach (IDataPoint dp in GetAllDataPoints())
                if (dp.LastUpdateSource == source && (obsoleteToo || dp.State == ErrorState.OK))
                    return true;
            return false;
        }

        public virtual void GetColourIndicationInfo(out bool isNewAlarm, out bool isAlarm, out bool isPlanned, out bool isModemMissing, out bool shouldHaveModem, out bool isNoController, out bool isLOSUwithData, out bool isObsolete, out bool isRDCok, out bool isPCTok, out bool isNeutral, out bool isFourpoleOK)
        {
            bool hasData = HasData();
            isNewAlarm = UnackedAlarms > 0;
            isAlarm = Alarms.Count > 0;
            isPlanned = !string.IsNullOrEmpty(Location);
            shouldHaveModem = true.Equals(GetDataPointValue(ContainerDataPoint.Generic_Internal_ModemExpected));
            isModemMissing = shouldHaveModem && isPlanned && !Online;
            isNoController = TypeKnown && IsModemOnly(ControllerType);
            isLOSUwithData = IsLOSU() && hasData;
            bool anyObsolete = false;
            foreach (IDataPoint dp in GetAllDataPoints())
                anyObsolete |= dp.State == ErrorState.ValueObsolete;
            isObsolete = anyObsolete && !Online;
            isRDCok = HasSourceData(UpdateSource.RDCuser) || HasSourceData(UpdateSource.RDCrmmPlus);
            isPCTok = IsPCT() && Online && hasData;
            isFourpoleOK = m_Is4poleMonitored && HasSourceData(UpdateSource.Fourpole);
            isNeutral = !(isNewAlarm || isAlarm || isPlanned || isModemMissing || shouldHaveModem || isNoController || isObsolete || isRDCok || isPCTok || isFourpoleOK);
        }

        #endregion

        #region Controller sequences

        /// <summary>
        /// The controller type found by the login sequence (RdcStatus), Unknown before that.
        /// </summary>
        public virtual ReeferControllerType ControllerType
        {
            get
            {
                object value = GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);
                return value is ReeferControllerType ? (ReeferControllerType)value : ReeferControllerType.Unknown;
            }
        }

        public virtual bool TypeKnown
        {
            get
            {
                ReeferControllerType type = ControllerType;
                return type != ReeferControllerType.Unknown && type != ReeferControllerType.ModemUnknown;
            }
        }

        private static bool IsModemOnly(ReeferControllerType type)
        {
            return type == ReeferControllerType.NoModem || type == ReeferControllerType.ModemWithoutController;
        }

        public virtual int LoginAttempts
        {
            get { return m_LoginAttempts; }
        }

        public virtual void GeneratingLoginSequence()
        {
            m_LoginAttempts++;
        }

        public virtual void ResetLoginSequenceCount()
        {
            m_LoginAttempts = 0;
        }

        public virtual bool HandleAsFMM()
        {
            return ReeferContainerBroker.Instance.HandleAsFMM(this);
        }

        public virtual bool IsFourpolePCTenabled()
        {
            return JALBERIO.ValreRen.Options.OptionControl.OptionEnabled(Valreren.Utilities.ConfigOptions.FourPoleByPCT);
        }

        /// <summary>
        /// Reached through a remote terminal (RT) modem rather than a power-line modem.
        /// </summary>
        public virtual bool IsRTESlave()
        {
            return ControllerType.ToString().StartsWith("RT_");
        }

        /// <summary>
        /// A controller the server reaches through the ISO protocol rather than its maker's own.
        /// </summary>
        public virtual bool IsISOTreated()
        {
            ReeferControllerType type = ControllerType;
            return type == ReeferControllerType.Unknown_ISOSupport;
        }

        /// <summary>
        /// Starts the command on this container: it runs as the next command sequence the PLS
        /// asks for.
        /// </summary>
        public virtual void ExecuteContainerCommand(ContainerCommand command)
        {
            BeingRenamed = command.CommandKey == Valreren.Framework.Business.IBroker.ContainerAction.ChangeContainerID;
            CurrentCommand = command;
            // The PLS runs the command sequence when it is asked for one.
            Valreren.Business.PLS.PLSInterface.SendOrderToPLS(new Valreren.Framework.TelraVik.Orders.ValrerenOrderTelegram_PollRequest(ContainerID, SequenceType.Command));
        }

        /// <summary>
        /// Builds the handler for the sequence the PLS asks for and returns its telegram count.
        /// Before the type is known every sequence is a login.
        /// </summary>
        public virtual int PrepareNewSequence(SequenceType sequenceType)
        {
            if (m_BeingRenamed && sequenceType != SequenceType.Command)
                return c_RenameInProgress;
            SequenceType toRun = sequenceType;
            if (!TypeKnown && m_LoginAttempts < c_MaxLoginAttempts && sequenceType != SequenceType.Command)
                toRun = SequenceType.Login;
            else if (sequenceType == SequenceType.Polling)
                toRun = SequenceType.Standard;

            ControllerSequenceHandlerBase handler = ControllerSequenceFactory.CreateSequenceHandler(toRun, ControllerType, this, m_Command);
            lock (SequenceHandlers)
            {
                if (handler == null)
                {
                    SequenceHandlers.Remove(sequenceType);
                    return 0;
                }
                SequenceHandlers[sequenceType] = handler;
            }
            return handler.PrepareSequence();
        }

        public virtual ContainerTelegramRequest GetTelegramToSend(SequenceType sequenceType, int indexInSequence, out bool sendTelegram)
        {
            ControllerSequenceHandlerBase handler = GetHandler(sequenceType);
            if (handler == null)
            {
                sendTelegram = false;
                return null;
            }
            return handler.GetTelegramToSend(indexInSequence, out sendTelegram);
        }

        public virtual SequenceStatus ResponseForTelegram(SequenceType sequenceType, ContainerTelegramReply reply)
        {
            ControllerSequenceHandlerBase handler = GetHandler(sequenceType);
            if (handler == null)
                return SequenceStatus.Completed;

            SequenceStatus status = handler.ResponseForTelegram(reply);
            if (status == SequenceStatus.Completed)
            {
                lock (SequenceHandlers)
                    SequenceHandlers.Remove(sequenceType);
                if (TypeKnown)
                    ResetLoginSequenceCount();
                if (sequenceType == SequenceType.Command)
                {
                    // A data-poll handler run for a command (quick poll, controller initialisation)
                    // reports no end of its own: the command ends with its poll.
                    bool answered = reply.ReplyType == ReplyType.Container;
                    if (handler.Command != null && !(handler is ControllerCommandSequenceHandler))
                        handler.Command.ReportFinished(answered ? Valreren.Utilities.CommandStatus.FinishedOk : Valreren.Utilities.CommandStatus.FinishedWithErrors,
                            answered ? "" : "No answer from container");
                    m_Command = null;
                }
            }
            return status;
        }

        private ControllerSequenceHandlerBase GetHandler(SequenceType sequenceType)
        {
            lock (SequenceHandlers)
            {
                ControllerSequenceHandlerBase handler;
                SequenceHandlers.TryGetValue(sequenceType, out handler);
                return handler;
            }
        }

        private Dictionary<SequenceType, ControllerSequenceHandlerBase> SequenceHandlers
        {
            get { return m_SequenceHandlers ?? (m_SequenceHandlers = new Dictionary<SequenceType, ControllerSequenceHandlerBase>()); }
        }

        #endregion

        public override string ToString()
        {
            return ContainerID;
        }
    }
}
