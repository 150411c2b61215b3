/*
 * Groups a scheduler's statistics into a named container holding one slave statistic, one telegram
 * statistic and one general statistics object, and hands them out together as an array. The
 * poll-round and session subclasses each create a richer general statistics object and send the
 * array to it through the virtual GeneralStatisticsEvent property. SlaveStatistic keeps the latest
 * poll state for each slave name in a locked table and has a routine that tallies the entries by
 * state.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections;

using Valreren.Framework.TelraVik.DebugEvents;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.DebugEvents.Statistics {

    public class SchedulerStatistics : SchedulerEvent {

        private string m_Name;
        private SlaveStatistic m_SlaveStatistic;
        private PollRoundTelegramStatistics m_TelegramStatistics;
        private GeneralStatistics m_GeneralStatistics;

        /// <summary>
        /// Passes true to the base constructor and creates fresh child statistics. The general
        /// statistics object starts its clock here, at construction.
        /// </summary>
        public SchedulerStatistics() : base(true) {
        	m_GeneralStatistics = new GeneralStatistics();
        	m_SlaveStatistic = new SlaveStatistic();
        	m_TelegramStatistics = new PollRoundTelegramStatistics();
        }

        public SchedulerStatistics(string name) : this() {
            m_Name = name;
        }

        /// <summary>
        /// Builds a new array on each read, always in the order slave, general, telegram. The
        /// general entry comes from the virtual GeneralStatisticsEvent, so each subclass decides
        /// which general object appears.
        /// </summary>
        public SchedulerEvent[] SchedulerEvents {
            get {
                ArrayList eventList = new ArrayList();
                eventList.Add(SlaveStatistic);
                eventList.Add(GeneralStatisticsEvent);
                eventList.Add(TelegramStatistic);
                return eventList.ToArray(typeof(SchedulerEvent)) as SchedulerEvent[];
            }
        }

		public SlaveStatistic SlaveStatistic {
			get { return m_SlaveStatistic; }
		}

		public PollRoundTelegramStatistics TelegramStatistic {
			get { return m_TelegramStatistics; }
		}

		/// <summary>
		/// Subclasses override this to return their own general statistics object, because their
		/// GeneralStatistics properties hide the base property rather than override it.
		/// </summary>
		protected virtual GeneralStatistics GeneralStatisticsEvent {
			get { return GeneralStatistics; }
		}
		
		public GeneralStatistics GeneralStatistics {
			get { return m_GeneralStatistics; }
		}
		
        public override int IndentLevel {
            get { return 2; }
        }

        /// <summary>
        /// The name is null when the parameterless constructor is used, and string.Format then
        /// formats it as empty text.
        /// </summary>
        public override string ToString() {
            return string.Format("{0} {1}", base.ToString(), m_Name);
        }

    }

    /// <summary>
    /// Poll-round container that keeps its own GeneralPollRoundStatistic next to the inherited
    /// general statistics object and reports the former in SchedulerEvents. Its default name is
    /// PollRound.
    /// </summary>
    public class PollRoundStatistics : SchedulerStatistics {

        GeneralPollRoundStatistic m_GeneralPollRoundStatistic;

        public PollRoundStatistics() : this("PollRound") {
        }

        public PollRoundStatistics(string name) : base(name) {
        	m_GeneralPollRoundStatistic = new GeneralPollRoundStatistic();
        }
        
        /// <summary>
        /// Hides the base GeneralStatistics, so code holding a SchedulerStatistics reference still
        /// gets the plain GeneralStatistics object, not this one.
        /// </summary>
        public GeneralPollRoundStatistic GeneralStatistics {
        	get {return m_GeneralPollRoundStatistic;}
        }
		/// <summary>
		/// Inside this class, GeneralStatistics resolves to the poll-round property, so the array
		/// carries the poll-round statistic.
		/// </summary>
		protected override GeneralStatistics GeneralStatisticsEvent {
			get { return GeneralStatistics; }
		}
    }
    
    /// <summary>
    /// Telegram counters for a poll round, set by callers and compared field by field.
    /// </summary>
    public class PollRoundTelegramStatistics : SchedulerEvent {

        private int m_TotalTelegramsSent;
        private int m_TelegramsOK;
        private int m_TelegramsWithError;
        private int m_TelegramsNoResponse;
        private int m_TelegramsTuning;
        private TimeSpan m_MeanTimePerTelegram;

        public PollRoundTelegramStatistics() {
            m_TotalTelegramsSent = 0;
            m_TelegramsOK = 0;
            m_TelegramsWithError = 0;
            m_TelegramsNoResponse = 0;
            m_TelegramsTuning = 0;
            // The mean time per telegram has no public setter and starts at zero.
            m_MeanTimePerTelegram = TimeSpan.Zero;
        }
        
        [SchedulerEvent(true)]        
        public int TotalTelegramsSent {
            get { return m_TotalTelegramsSent; }
            set { m_TotalTelegramsSent = value; }
        }

        [SchedulerEvent(true)]        
        public int TelegramsOK {
            get { return m_TelegramsOK; }
            set { m_TelegramsOK = value; }
        }
        
        [SchedulerEvent(true)]        
        public int TelegramsWithError {
            get { return m_TelegramsWithError; }
            set { m_TelegramsWithError = value; }
        }

        [SchedulerEvent(true)]        
        public int TelegramsNoResponse {
            get { return m_TelegramsNoResponse; }
            set { m_TelegramsNoResponse = value; }
        }

        [SchedulerEvent(true)]        
        public int TelegramsTuning {
            get { return m_TelegramsTuning; }
            set { m_TelegramsTuning = value; }
        }
	
        [SchedulerEvent(true)]        
        public TimeSpan MeanTimePerTelegram {
            get { return m_MeanTimePerTelegram; }
        }
		
        public override int IndentLevel {
            get { return 3; }
        }
       
        /// <summary>
        /// Orders by the base comparison, then by total sent, OK, error, no-response, tuning and
        /// mean time. Each field is checked only when all earlier ones tie.
        /// </summary>
        public override int CompareTo(object obj) {
            PollRoundTelegramStatistics telegram = obj as PollRoundTelegramStatistics;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                if (result == 0) {
                    result = TotalTelegramsSent.CompareTo(telegram.TotalTelegramsSent);
                    if (result == 0) {
                        result = TelegramsOK.CompareTo(telegram.TelegramsOK);
                        if (result == 0) {
                            result = TelegramsWithError.CompareTo(telegram.TelegramsWithError);
                            if (result == 0) {
                                result = TelegramsNoResponse.CompareTo(telegram.TelegramsNoResponse);
                                if (result == 0) {
                                    result = TelegramsTuning.CompareTo(telegram.TelegramsTuning);
                                    if (result == 0)
                                        result = MeanTimePerTelegram.CompareTo(telegram.MeanTimePerTelegram);
                                }
                            }
                        }
                    }
                }
                return result;
            }
            throw new ArgumentException("object is not a PollRoundTelegramStatistics");
        }
    }
    
    /// <summary>
    /// Session container whose general object is a GeneralSessionStatistics, which the array
    /// reports. Its default name is Session. The poll-round statistic created by the base
    /// constructor can still be reached through a PollRoundStatistics reference.
    /// </summary>
    public class SessionStatistics : PollRoundStatistics {

        GeneralSessionStatistics m_GeneralSessionStatistics;

        public SessionStatistics() : this("Session") {
        }

        public SessionStatistics(string name) : base(name) {
    		m_GeneralSessionStatistics = new GeneralSessionStatistics();
        }       

        /// <summary>
        /// Declared new, so which general object a caller gets depends on the static type of its
        /// reference.
        /// </summary>
        public new GeneralSessionStatistics GeneralStatistics {
        	get {return m_GeneralSessionStatistics;}
        }

		protected override GeneralStatistics GeneralStatisticsEvent {
			get { return GeneralStatistics; }
		}
    }
    
    /// <summary>
    /// Slave statistic made of a table holding the latest poll state for each slave name, counters
    /// for each state, and settable counts of new, deleted and LostAni slaves.
    /// </summary>
    public class SlaveStatistic : SchedulerEvent {

        /// <summary>
        /// Maps a slave name to its SlaveElement, and every access goes through SmartMonitor.Lock
        /// on this table.
        /// </summary>
        private Hashtable m_CommSlaves;
        /// <summary>
        /// While true, AddSlave throws and CalculateCommStat leaves the counters as they are.
        /// </summary>
        private Boolean m_CommDeserialized;
        
        private int m_TotalSlaves;
        private int m_SlaveOK;
        private int m_SlaveMaybeOK;
        private int m_SlaveRecovering;
        private int m_SlaveSuspended;
        private int m_Out;
        private int m_NewSlaves;
        private int m_DeletedSlaves;
        private int m_LostAni;
    
        public SlaveStatistic() {
        	m_CommSlaves = new Hashtable();
			InitCommStat();
        	m_NewSlaves = 0;
        	m_DeletedSlaves = 0;
        	m_LostAni = 0;
        }
        
        /// <summary>
        /// Resets the communication counters.
        /// </summary>
        private void InitCommStat() {
            // Clearing the flag lets AddSlave and tallying run again.
            m_CommDeserialized = false;
            
            m_TotalSlaves = 0;
            m_SlaveOK = 0;
            m_SlaveMaybeOK = 0;
            m_SlaveRecovering = 0;
            m_SlaveSuspended = 0;
            m_Out = 0;
        }
                    
        public void AddSlave(string slave,SlavePollState state) {
			if (m_CommDeserialized) throw new NotSupportedException("Don't mix deserializeProperties");
			using(SmartMonitor.Lock(m_CommSlaves)) {
				// A repeated name replaces the earlier entry, so each slave appears once with its
				// latest state. For example, adding A as OK and then A as Out leaves one entry,
				// Out.
				if (m_CommSlaves.ContainsKey(slave)) m_CommSlaves.Remove(slave);
				m_CommSlaves.Add(slave, new SlaveElement(slave, state));
			}
        }
        
        /// <summary>
        /// Read-only pair of slave name and poll state stored in the table.
        /// </summary>
        private class SlaveElement {
            private readonly string m_Slave;
            private readonly SlavePollState m_State;
            public SlaveElement(string slave,SlavePollState state) {
                m_Slave = slave;
                m_State = state;
            }
            public string Slave {
                get { return m_Slave; }
            }
            public SlavePollState State {
                get { return m_State; }
            }           
		}
        
        /// <summary>
        /// Rebuilds the counters from scratch: it resets them, then walks the table under the lock.
        /// TotalSlaves counts every entry, including states with no case below. It returns at once
        /// while the deserialized flag is set.
        /// </summary>
        private void CalculateCommStat() {
        	if (m_CommDeserialized) return;
        	
			InitCommStat();
			using(SmartMonitor.Lock(m_CommSlaves)) {
				foreach (SlaveElement slave in m_CommSlaves.Values) {
                    m_TotalSlaves++;
                    switch (slave.State) {
                        case SlavePollState.Out:
                            m_Out++;
                            break;
                        case SlavePollState.MaybeOK:
                            m_SlaveMaybeOK++;
                            break;
						case SlavePollState.OK:
							m_SlaveOK++;
							break;
						case SlavePollState.Recovering:
							m_SlaveRecovering++;
							break;
						case SlavePollState.Suspended:
							m_SlaveSuspended++;
							break;
						default:
							// Unlisted states still count toward TotalSlaves but toward no state
							// counter, so the state counters can add up to less than the total.
							Debug.WriteLine(this,string.Format("Unexpected pollState={0}", slave.State));
							break;
                    }
				}
			}
        }
        
        [SchedulerEvent(true)]		
        public int TotalSlaves {
            get { return m_TotalSlaves; }
        }

        [SchedulerEvent(true)]
        public int SlaveOK {
            get { return m_SlaveOK; }
        }

        /// <summary>
        /// SlaveTuning always reads 0, because no case in the tally feeds it.
        /// </summary>
        [SchedulerEvent(true)]
        public int SlaveTuning {
            get { return 0; }
        }

        [SchedulerEvent(true)]
        public int SlaveSuspended {
            get { return m_SlaveSuspended; }
        }

        [SchedulerEvent(true)]
        public int Out {
            get { return m_Out; }
        }

        [SchedulerEvent(true)]
        public int SlaveRecovering {
            get { return m_SlaveRecovering; }
        }

        [SchedulerEvent(true)]
        public int SlaveMaybeOK {
            get { return m_SlaveMaybeOK; }
        }

        [SchedulerEvent(true)]        
        public int NewSlaves {
            get { return m_NewSlaves; }
            set { m_NewSlaves = value; }
        }
        
        [SchedulerEvent(true)]        
        public int DeletedSlaves {
            get { return m_DeletedSlaves; }
            set { m_DeletedSlaves = value; }
        }
        
        [SchedulerEvent(true)]        
        public int LostAni {
            get { return m_LostAni; }
            set { m_LostAni = value; }
        }
        
        public override int IndentLevel {
            get { return 3; }
        }
      
        /// <summary>
        /// Compares the base order, then total, OK, tuning, suspended, out, new, deleted and
        /// LostAni, in that order. The recovering and maybe-OK counts are not consulted.
        /// </summary>
        public override int CompareTo(object obj) {
            SlaveStatistic telegram = obj as SlaveStatistic;
            if (telegram != null) {
                int result = base.CompareTo(obj);
                if (result == 0) {
                    result = TotalSlaves.CompareTo(telegram.TotalSlaves);
                    if (result == 0) {
                        result = SlaveOK.CompareTo(telegram.SlaveOK);
                        if (result == 0) {
                            result = SlaveTuning.CompareTo(telegram.SlaveTuning);
                            if (result == 0) {
                                result = SlaveSuspended.CompareTo(telegram.SlaveSuspended);
                                if (result == 0) {
                                    result = Out.CompareTo(telegram.Out);
                                    if (result == 0) {
                                        result = NewSlaves.CompareTo(telegram.NewSlaves);
                                        if (result == 0) {
                                            result = DeletedSlaves.CompareTo(telegram.DeletedSlaves);
                                            if (result == 0)
                                                result = LostAni.CompareTo(telegram.LostAni);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return result;
            }
            throw new ArgumentException("object is not a SlaveStatistic");
        }
    }
}
