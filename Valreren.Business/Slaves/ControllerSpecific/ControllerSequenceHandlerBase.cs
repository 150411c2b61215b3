using System;
using System.Diagnostics;
using System.Linq;
using Valreren.Framework.TelraVik;
using Valreren.Business.Telegrams;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Business.Broker;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    /// <summary>
    /// Base for the handlers that build and run one telegram sequence against a container
    /// controller. Each instance keeps its own queue of request generators, while the alarm broker
    /// is shared by all instances.
    /// </summary>
    public abstract class ControllerSequenceHandlerBase
    {
        readonly SequenceData m_sequenceData = new SequenceData();
        private static readonly IAlarmBrokerBusiness alarmBroker;

        private readonly IControllerSequenceHandlerOwner m_owner;
        private string                                   m_GeneratedBy = "";
        private ReeferControllerType                     m_ReeferControllerType = ReeferControllerType.None;
        private ContainerCommand m_Command;
        private string m_ControllerSoftwareVersion = string.Empty;

        internal ControllerSequenceHandlerBase(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
        {
            m_owner = owner;
            m_Command = cc;
        }

        /// <summary>
        /// The broker instance is fetched once per process, so every handler reports alarms through
        /// the same broker.
        /// </summary>
        static ControllerSequenceHandlerBase()
        {
            alarmBroker = Valreren.Business.Broker.AlarmBroker.BusinessInstance;
        }

        /// <summary>
        /// Returns whatever the routing-specific preparation returns. A null routing value falls
        /// back to HDR, and any other unknown value throws.
        /// </summary>
        public int PrepareSequence()
        {
            object routingValue = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_Routing);
            // If routingValue is not known create a HDR routing telegram
            // because it corresponds to those of the controllers that do not support secondary routing
            if (routingValue == null)
            {
                routingValue = TelegramRoutingType.ROUTING_HDR;
                TextLog.WriteUnpleasantLog("Prepared sequence for container with unknown routing: " + Owner.ContainerID);
            }
            switch ((TelegramRoutingType)routingValue)
            {
                case TelegramRoutingType.ROUTING_HDR:
                    return PrepareSequenceHDR();
                case TelegramRoutingType.ROUTING_LDR:
                    return PrepareSequenceLDR();
                default:
                    throw new ArgumentException("Unknown routing");
            }
        }

        protected abstract int PrepareSequenceHDR();
        protected abstract int PrepareSequenceLDR();

        protected int TelegramsInSequence { get { return m_sequenceData.TelegrmsInSequence; } }

        /// <summary>
        /// The index is 1-based here, while the queue is 0-based. For example, index 3 runs the
        /// generator at position 2. Past the end of the queue it returns null with sendTelegram
        /// false.
        /// </summary>
        public virtual ContainerTelegramRequest GetTelegramToSend(int indexInSequence, out bool sendTelegram)
        {
            if (SequenceData.StandardTelegramsCount <= (indexInSequence - 1))
            {
                sendTelegram = false;
                return null;
            }
            // The generator and index are stored so that Retransmit and ResponseForTelegram can
            // refer to the telegram just sent.
            SequenceData.RequestGenerator = SequenceData.GetStandardTelegram(indexInSequence - 1);
            SequenceData.CurrentIndex = indexInSequence - 1;

            SlaveReplyHandler replyhandler;
            ContainerTelegramRequest request = SequenceData.RequestGenerator(out sendTelegram, out replyhandler);
            // The generator decides its own reply handler, so a generator can send nothing and
            // still install a handler.
            SequenceData.ReplyHandler = replyhandler;
            if (sendTelegram)
                BaseReportProgress("Transmitting telegram no. " + indexInSequence);
            return request;
        }

        /// <summary>
        /// The stored reply handler is called for every reply, including missing ones, so handlers
        /// must check ReplyType themselves.
        /// </summary>
        public virtual SequenceStatus ResponseForTelegram(ContainerTelegramReply reply)
        {
            if (reply.ReplyType == ReplyType.Container)
                BaseReportProgress("received reply");
            else
                BaseReportProgress("No reply");

            SequenceStatus status = SequenceData.ReplyHandler(reply);
            if (status != SequenceStatus.Completed && reply.ReplyType == ReplyType.Container)
            {
                // A container reply to the last queued telegram ends the sequence even if its
                // handler still reports Executing.
                if (SequenceData.CurrentIndex >= (SequenceData.StandardTelegramsCount - 1))
                {
                    status = SequenceStatus.Completed;
                    BaseReportProgress("OK.");
                }
            }
            return status;
        }

        protected static IAlarmBrokerBusiness AlarmBroker
        {
            get { return alarmBroker; }
        }

        protected SequenceData SequenceData { get { return m_sequenceData; } }
        protected IControllerSequenceHandlerOwner Owner { get { return m_owner; } }
        /// <summary>
        /// The value is cached after the first non-null lookup. None and USDA are not treated as
        /// final, so they are looked up again on each access.
        /// </summary>
        protected ReeferControllerType OwnersType
        {
            get
            {
                if(m_ReeferControllerType == ReeferControllerType.None || m_ReeferControllerType == ReeferControllerType.USDA)
                {
                    // only ask/assume once as it is prone not to change during one sequence.
                    object o = Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);
                    if (o != null)
                        m_ReeferControllerType = (ReeferControllerType)o;
                }

                return m_ReeferControllerType;
            }
        }
        /// <summary>
        /// The value is read from the ControllerSerialNo data point despite the property name. An
        /// empty or whitespace result is looked up again on the next access.
        /// </summary>
        protected string OwnersSoftwareVersion
        {
            get
            {
                if (string.IsNullOrWhiteSpace(m_ControllerSoftwareVersion))
                {
                    // only ask/assume once as it is prone not to chage during one sequence.
                    object o = Owner.GetDataPointValue(ContainerDataPoint.ControllerSerialNo);
                    if (o != null)
                        m_ControllerSoftwareVersion = o.ToString();
                }

                return m_ControllerSoftwareVersion;
            }
        }

        /// <summary>
        /// Defaults to the RDC creator name when there is no ControllerType data point. The empty
        /// string marks a value that has not been computed yet.
        /// </summary>
        protected string GeneratedBy
        {
            get
            {
                if (m_GeneratedBy == "")
                {
                    m_GeneratedBy = AlarmCreator.RDC.ToString();
                    IDataPoint dp = Owner.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
                    if (dp != null)
                        m_GeneratedBy = dp.ValueString;
                }

                return m_GeneratedBy;
            }
        }
        #region modem info telegrams

        /// <summary>
        /// Requests the modem info block. The reply is parsed by HandleTel_C0 from offset 3 after
        /// the "?C0" echo.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_C0(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = HandleTel_C0;
            return new ContainerTelegramRequest(TelegramCommandType.Get_Data,
                        new TimeSpan(0, 0, 2),
                        59,
                        RCDCommand.RCD_NONSTD_REMOTE,
                        "?C0");
        }

        /// <summary>
        /// Replies shorter than 25 bytes, or with no data, are ignored. Bytes 21 to 24 carry the
        /// serial, so at least 25 bytes are needed. It always returns Executing, so the sequence
        /// end is decided by the base class.
        /// </summary>
        protected virtual SequenceStatus HandleTel_C0(ContainerTelegramReply reply)
        {
            byte[] data = reply.GetSlaveDataStartingFrom(3, "?C0");
            if ((reply.ReplyType != ReplyType.Container) 
                || (data == null) 
                || (data.Length < 25))
                return SequenceStatus.Executing;

            // The existing modem object is updated in place to keep fields filled by the poll
            // telegram.
            SlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.ZoneInformation) as SlaveModem;
            if (modem == null)
                modem = new SlaveModem();
            modem.SetSerial(data[21], data[22], data[23], data[24]);
            Owner.UpdateDatapointValue(ContainerDataPoint.ZoneInformation, modem, false, ErrorState.OkWithoutCommunication);
            return SequenceStatus.Executing;
        }

        protected virtual ContainerTelegramRequest GenerateTel_RCDPoll(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = HandleTel_RCDPoll;
            return new ContainerTelegramRequest(TelegramCommandType.Poll);
        }

        /// <summary>
        /// A reply needs 8 bytes, although only bytes 1 and 2, the software version and
        /// sub-version, are stored.
        /// </summary>
        protected virtual SequenceStatus HandleTel_RCDPoll(ContainerTelegramReply reply)
        {
            byte[] data = reply.SlaveData;
            if ((reply.ReplyType != ReplyType.Container) || data.Length < 8)
                return SequenceStatus.Executing;

            SlaveModem modem = Owner.GetDataPointValue(ContainerDataPoint.ZoneInformation) as SlaveModem;
            if (modem == null)
                modem = new SlaveModem();
            modem.RCDSoftwareVersion = data[1];
            modem.RCDSoftwareSubVersion = data[2];
            Owner.UpdateDatapointValue(ContainerDataPoint.ZoneInformation, modem, false, ErrorState.OkWithoutCommunication);
            return SequenceStatus.Executing;
        }

        /// <summary>
        /// The modem telegrams are queued when the modem info is a day old or more. They are also
        /// queued when it is older than the last controller time stamp, because the controller has
        /// reported since the modem was last read.
        /// </summary>
        protected void GetModemInfoIfNecessary()
        {
            bool queueModemtelegs = false;
            TimeSpan age = Owner.GetDataPointAge(ContainerDataPoint.ZoneInformation);
            if (age.TotalDays >= 1.0)
                queueModemtelegs = true;

            if (!queueModemtelegs)
            {
                object o = Owner.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerTime);
                if (o != null)
                {
                    TimeSpan timediff = ValrerenTimeHandling.ValrerenTime.UtcNow - (DateTime)o;
                    if (age > timediff)
                        queueModemtelegs = true;
                }
            }
            if (queueModemtelegs)
            {
                // Adding only if not already present prevents duplicates when this is called more
                // than once in one preparation.
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_RCDPoll, QueuePlacement.DontCare);
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_C0, QueuePlacement.DontCare);
            }
        }
        #endregion

        #region monitored bytes

        /// <summary>
        /// Tracks the last received byte array for one caller and byte range, so unchanged data can
        /// be skipped.
        /// </summary>
        public class MonitoredByteArray
        {
            private byte[] m_bytes;
            private string m_decodingMethod;
            private int m_indexFirstMonitoredByte;
            private int m_bytesToMonitor;

            public MonitoredByteArray(string decodingMethod, int indexFirstMonitoredByte, int bytesToMonitor)
            {
                DecodingMethod = decodingMethod;
                IndexFirstMonitoredByte = indexFirstMonitoredByte;
                BytesToMonitor = bytesToMonitor;
            }

            /// <summary>
            /// Returns true if the received bytes are different from the last time the method was 
            /// called for this controller (For exactly the same monitored byte range and the same decoding method).
            /// Calling the first time for a given monitored byte range and a given decoding method will always return true.
            /// 
            /// Although this method does NOT check bytes outside the monitored range it does update the status of the
            /// monitored bytes so calling this method with two different monitored byte ranges means that one
            /// of the ranges will give a false positive for 'true returned = changed data' the following time it is called.
            /// </summary>
            /// <param name="received"></param>
            /// <returns></returns>
            public bool CheckReceivedBytes(byte[] received)
            {
                // Throws when the array cannot cover the monitored range. For example, index 10
                // with 4 bytes needs at least 14 bytes.
                if (received.Length < IndexFirstMonitoredByte + BytesToMonitor)
                    throw new ArgumentException("To few bytes: " +
                                               received.Length.ToString() + " " +
                                               IndexFirstMonitoredByte.ToString() + " " +
                                               BytesToMonitor.ToString());

                // Always treat data as new if the controller has not transmitted it since the temperature-
                // control was created.
                if (m_bytes == null)
                {
                    m_bytes = received;
                    return true;
                }

                bool changed = false;
                for (int i = IndexFirstMonitoredByte; i < (IndexFirstMonitoredByte + BytesToMonitor); i++)
                {
                    if (received[i] != m_bytes[i])
                    {
                        changed = true;
                        // The whole array is stored, including bytes outside the range, which is
                        // why sharing one array across ranges gives false positives.
                        m_bytes = received;
                        break;
                    }
                }
                return changed;
            }

            public int BytesToMonitor
            {
                get { return m_bytesToMonitor; }
                set { m_bytesToMonitor = value; }
            }

            public int IndexFirstMonitoredByte
            {
                get { return m_indexFirstMonitoredByte; }
                set { m_indexFirstMonitoredByte = value; }
            }

            public string DecodingMethod
            {
                get { return m_decodingMethod; }
                set { m_decodingMethod = value; }
            }

            public byte[] Bytes
            {
                get { return m_bytes; }
            }
        }

        /// <summary>
        /// Returns true if the monitored bytes differ from those received the last time the same calling method
        /// checked the same range of bytes, or if the range is checked for the first time.
        /// 
        /// A stack trace is used to find the name of the calling method. The caller name and the byte range
        /// identify the monitored bytes, because a byte array can be decoded by more than one method and each
        /// method may check different ranges of bytes.
        /// Usage:
        ///     byte [] data = reply.SlaveData;
        ///     if (!CheckMonitoredBytesChanged(data, 0, 10))
        ///         return;
        /// 
        /// The real filtering algorithm is placed in the MonitoredByteArray. That class can be used
        /// if the algorithm in this method is not what you want
        /// </summary>
        /// <param name="data">All the received bytes. Only the bytes at the monitored indexes will be taken into account.</param>
        /// <param name="indexFirstMonitoredByte">Index of the first byte to monitor</param>
        /// <param name="bytesToMonitor">Number of bytes to monitor</param>
        /// <returns></returns>
        public bool CheckMonitoredBytesChanged(byte[] data, int indexFirstMonitoredByte, int bytesToMonitor)
        {
            // Frame 1 is the direct caller. Calling through a helper or wrapper changes the key,
            // and inlining can change which frame is found.
            StackFrame frame = new StackTrace().GetFrame(1);
            string decodingMethod = frame.GetMethod().DeclaringType.Name + 
                                    "." + 
                                    frame.GetMethod().Name;

            MonitoredByteArray monitoredByteArray = FindOrCreateMonitoredBytes(decodingMethod, indexFirstMonitoredByte, bytesToMonitor);

            return monitoredByteArray.CheckReceivedBytes(data);
        }

        private MonitoredByteArray FindOrCreateMonitoredBytes(string decodingMethod, int indexFirstMonitoredByte, int bytesToMonitor)
        {
            // A linear search over the owner's list. The list lives on the owner, so change
            // tracking survives across handler instances.
            foreach (MonitoredByteArray byteArray in Owner.MonitoredByteArrays)
            {
                if (byteArray.DecodingMethod == decodingMethod &&
                    byteArray.IndexFirstMonitoredByte == indexFirstMonitoredByte &&
                    byteArray.BytesToMonitor == bytesToMonitor)
                {
                    return byteArray;
                }
            }
            MonitoredByteArray newarray = new MonitoredByteArray(decodingMethod, indexFirstMonitoredByte, bytesToMonitor);
            Owner.MonitoredByteArrays.Add(newarray);
            return newarray;
        }

        /// <summary>
        /// Queues the last generator again at the back. It is only valid after GetTelegramToSend
        /// has set RequestGenerator.
        /// </summary>
        public void Retransmit()
        {
            SequenceData.AddStandardTelegram(SequenceData.RequestGenerator, QueuePlacement.Back);
        }
        #endregion

        /// <summary>
        /// A null command makes CommandAborted true in subclasses and silences all progress
        /// reporting.
        /// </summary>
        public void ClearCommand()
        {
            m_Command = null;
        }

        public ContainerCommand Command
        {
            get { return m_Command; }
        }

        void BaseReportProgress(string message)
        {
            if (ShouldBaseGenerateProgressMessages)
            {
                if (m_Command != null)
                    m_Command.ReportProgress(message);
            }
        }

        protected void ReportProgress(string message)
        {
            if (m_Command != null)
                m_Command.ReportProgress(message);
        }

        protected void ReportNack()
        {
            if (m_Command != null)
                m_Command.ReportNack();
        }

        protected virtual bool ShouldBaseGenerateProgressMessages
        {
            get { return true; }
        }

        protected void DoUpdateAlarm(AlarmGroupEnum group, int alarmNo, bool inAlarm, AlarmPriorityEnum dynamicPriority = AlarmPriorityEnum.DefaultPriority)
        {
            var key = new AlarmKey(group, alarmNo);
            DoUpdateAlarm(key, inAlarm, dynamicPriority);
        }

        /// <summary>
        /// Clearing an alarm also removes the persisted RDC alarm for the same group and number.
        /// </summary>
        protected void DoUpdateAlarm(AlarmKey key, bool inAlarm, AlarmPriorityEnum dynamicPriority = AlarmPriorityEnum.DefaultPriority)
        {
            if (dynamicPriority == AlarmPriorityEnum.DefaultPriority)
                AlarmBroker.UpdateAlarm(key, Owner, inAlarm, AlarmCreator.RDC, GeneratedBy);
            else
                AlarmBroker.UpdateAlarmDynamic((AlarmGroupEnum)key.Group.Value, key.AlarmNo, Owner, inAlarm, AlarmCreator.RDC, dynamicPriority, GeneratedBy);

            if (!inAlarm)
                Owner.ClearPersistedRDCalarm(key.Group.Value, key.AlarmNo);
        }
    }
}
