using System;
using System.Collections;
using System.Collections.Generic;
using Valreren.Framework.Utilities;
using System.Threading;
using System.Diagnostics;

namespace Valreren.Framework.TelraVik
{
	/// <summary>
	/// TelegramQueue administrates all telegrams sent on a specific Danbuss network.
	/// </summary>
	public class TelegramQueue : IDisposable
	{
		byte m_Network;
		Dictionary<byte, NodeQueue> m_Queues;	// Key = Destination node, value = NodeQueue
		Timer m_TickTimer; 				// Timer sending Tick... 
		int m_TickPeriod;				// and its period

		int m_MaxOutstandingTelegrams;	// the maximum telegrams to be set outstanding when  a new node is created
		TimeSpan m_TimeToResend;// the time to wait when  a new node is created
		int m_MaxRetransmit;	// max number of retries when a new node is created

		public event QueueChangedEventHandler QueueChanged;
		public event TelegramCallbackEventHandler TelegramSend;
		public event TelegramCancelledEventHandler TelegramCancel;
		public event TelegramRetransmittedEventHandler TelegramRetransmitted;

		private bool m_TimerStopped = false;

		public TelegramQueue(byte network)
		{
			m_Network = network;
			m_MaxRetransmit = 5;
			m_TimeToResend = new TimeSpan(0, 0, 55); // 55 seconds
			m_MaxOutstandingTelegrams = 10;
			m_TickPeriod = 1000; // 1s
			m_Queues = new Dictionary<byte, NodeQueue>();
			// A due time of 0 makes the first Tick run immediately. Ticks then repeat every
			// m_TickPeriod ms.
			m_TickTimer = new Timer(new TimerCallback(Tick), null, 0, m_TickPeriod); 
		}

		/// <summary>
		/// Indicates the tick period of the timer. Range 0..10000 msec
		/// </summary>
		public int TickPeriod
		{
			get { return m_TickPeriod; }
			set
			{
				if (m_TickPeriod != value)
				{
					// The timer is replaced rather than changed. A period of 0 disables periodic
					// signalling of a System.Threading.Timer, so the queues would then be ticked
					// once and never again.
					m_TickTimer.Dispose();
					m_TickPeriod = value;
					m_TickTimer = new Timer(new TimerCallback(Tick), null, 0, m_TickPeriod); 
				}
			}
		}
		/// <summary>
		/// Indicates the maximum number of telegrams waiting for a response from all Danbuss nodes. This is a suggested value.
		/// If a Danbuss node requires a smaller value, this value is adjusted corresponding.
		/// Range 1..100
		/// </summary>
		public int MaxOutstandingTelegrams
		{
			get { return m_MaxOutstandingTelegrams; }
			set
			{
				if (m_MaxOutstandingTelegrams != value)
				{
					// The field and the queues change under the lock on m_Queues, the same lock
					// GetNodeQueue holds. A queue created meanwhile is either covered by the loop
					// or built with the new value.
					using (SmartMonitor.Lock(m_Queues))
					{
						m_MaxOutstandingTelegrams = value;
						foreach (NodeQueue queue in m_Queues.Values)
						{
							queue.MaxOutstandingTelegrams = value;	// value may be capped by the queue if <> suggested max. Danbuss node may require less.
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns the maximum number of telegrams waiting for a response from an individual Danbuss node. 
		/// Actual value may be less then this suggested max
		/// </summary>
		/// <param name="nodeId"></param>
		/// <returns></returns>
		public int GetMaxOutstandingTelegramsOnNode(byte nodeId)
		{
			// Does not create a queue. An unknown node reports the network-wide suggested value.
			NodeQueue queue = GetNodeQueue(nodeId, false);
			if (queue != null) return queue.MaxOutstandingTelegrams;
			return m_MaxOutstandingTelegrams;
		}
		/// <summary>
		/// Sets the suggested maximum number of telegrams waiting for a response from an individual Danbuss node. 
		/// Actual value may be less then this suggested max
		/// </summary>
		/// <param name="nodeId"></param>
		/// <param name="maxOutstandingTelegrams"></param>
		public void SetMaxOutstandingTelegramsOnNode(byte nodeId, int maxOutstandingTelegrams)
		{
			NodeQueue queue = GetNodeQueue(nodeId, true);
			queue.MaxOutstandingTelegrams = maxOutstandingTelegrams;	// may be adjusted by the queue
		}
		/// <summary>
		/// Indicates the time to resend a telegram, if no response is received form the Danbuss Node. This is a suggested value.
		/// If a Danbuss node requires a different value, this value is adjusted corresponding.
		/// </summary>
		public TimeSpan TimeToResend
		{
			get { return m_TimeToResend; }
			set
			{
				if (m_TimeToResend != value)
				{
					using (SmartMonitor.Lock(m_Queues))
					{
						m_TimeToResend = value;
						foreach (NodeQueue queue in m_Queues.Values)
						{
							queue.TimeToResend = value;	// value may be adjusted by the queue if different. Danbuss node may require more.
						}
					}
				}
			}
		}
		/// <summary>
		/// Indicates the maximum number of times to resend a telegram. This is a suggested value.
		/// If a Danbuss node requires a different value, this value is adjusted corresponding.
		/// </summary>
		public int MaxRetransmit
		{
			get { return m_MaxRetransmit; }
			set
			{
				if (m_MaxRetransmit != value)
				{
					using (SmartMonitor.Lock(m_Queues))
					{
						m_MaxRetransmit = value;
						foreach (NodeQueue queue in m_Queues.Values)
						{
							queue.MaxRetransmit = value;	// value may be adjusted by the queue if different. Danbuss node may require larger value.
						}
					}
				}
			}
		}


		/// <summary>
		/// Indicates the number of telegrams waiting for response for all Danbuss nodes.
		/// Read only
		/// </summary>
		public int AllOutstandingTelegrams
		{
			get
			{
				int num = 0;
				using (SmartMonitor.Lock(m_Queues))
				{
					foreach (NodeQueue queue in m_Queues.Values)
					{
						num += queue.OutstandingTelegrams;
					}
				}
				return num;
			}
		}
		/// <summary>
		/// Indicates the number of telegrams queued, waiting to be sent for all Danbuss nodes.
		/// Read only
		/// </summary>
		public int AllQueuedTelegrams
		{
			get
			{
				int num = 0;
				using (SmartMonitor.Lock(m_Queues))
				{
					foreach (NodeQueue queue in m_Queues.Values)
					{
						num += queue.QueuedTelegrams;
					}
				}
				return num;
			}
		}
		/// <summary>
		/// Indicates the number of telegrams waiting for response for an individual Danbuss node.
		/// Read only
		/// </summary>
		public int OutstandingTelegrams(byte node)
		{
			// Statistic queries never create a queue. An unknown node reports 0.
			NodeQueue queue = GetNodeQueue(node, false);
			if (queue != null) return queue.OutstandingTelegrams;
			else return 0;
		}
		/// <summary>
		/// Indicates the number of telegrams queued, waiting to be sent, for an individual Danbuss node.
		/// Read only
		/// </summary>
		public int QueuedTelegrams(byte node)
		{
			NodeQueue queue = GetNodeQueue(node, false);
			if (queue != null) return queue.QueuedTelegrams;
			else return 0;
		}
		/// <summary>
		/// Indicates the total number of telegrams for an individual Danbuss node.
		/// Reset to 0 on restart.
		/// Read only
		/// </summary>
		public int TotalTelegrams(byte node)
		{
			NodeQueue queue = GetNodeQueue(node, false);
			if (queue != null) return queue.TotalTelegrams;
			else return 0;
		}
		/// <summary>
		/// Indicates the number of telegrams cancelled because of NoResponse for an individual Danbuss node.
		/// Reset to 0 on restart.
		/// Read only
		/// </summary>
		public int NoOfCanceledTelegrams(byte node)
		{
			NodeQueue queue = GetNodeQueue(node, false);
			if (queue != null) return queue.NoOfCanceledTelegrams;
			else return 0;
		}
		/// <summary>
		/// Indicates the number of telegrams retransmitted for an individual Danbuss node because of NoResponse, NACK or BUSY.
		/// Reset to 0 on restart.
		/// Read only
		/// </summary>
		public int NoOfTelegramsResent(byte node)
		{
			NodeQueue queue = GetNodeQueue(node, false);
			if (queue != null) return queue.NoOfTelegramsResent;
			else return 0;
		}
		/// <summary>
		/// Get the complete queue of telegrams for a specific Danbuss node.
		/// used in diagnostics. Read Only.
		/// </summary>
		/// <param name="nodeId"></param>
		/// <returns></returns>
		public TelegramQueueElement[] AllQueuedTelegramElements(byte nodeId)
		{
			NodeQueue queue = GetNodeQueue(nodeId, false);
			if (queue != null) return queue.AllQueuedTelegramElements;
			return new TelegramQueueElement[0];
		}
		/// <summary>
		/// Add a new telegram to be sent to a Danbuss node. Default settings for the telegram is used.
		/// </summary>
		/// <param name="nodeId">Danbuss node, telegram sent to</param>
		/// <param name="requestTelegram">Telegram to be sent</param>
		/// <param name="callback">Function called when telegram has been sent</param>
		/// <returns></returns>
		public int Add(byte nodeId, object requestTelegram, Delegate callback)
		{
			// A null telegram throws. The node's queue is created on the first Add, and the value
			// returned is the element's UniqueId.
			if (requestTelegram != null)
			{
				NodeQueue nodeQueue = GetNodeQueue(nodeId, true);
				return nodeQueue.Add(requestTelegram, callback);
			}
			else
				throw new InvalidOperationException("Not active or requestTelegram null");
		}
		/// <summary>
		/// Add a new telegram to be sent to a Danbuss node after a delay.
		/// Default settings for the telegram is used.
		/// </summary>
		/// <param name="nodeId">Danbuss node, telegram sent to</param>
		/// <param name="requestTelegram">Telegram to be sent</param>
		/// <param name="callback">Function called when telegram has been sent</param>
		/// <param name="timedDelay">Time to wait before sending telegram</param>
		/// <returns></returns>
		public int Add(byte nodeId, object requestTelegram, Delegate callback, TimeSpan timedDelay)
		{
			if (requestTelegram != null)
			{
				NodeQueue nodeQueue = GetNodeQueue(nodeId, true);
				return nodeQueue.Add(requestTelegram, callback, timedDelay);
			}
			else
				throw new InvalidOperationException("Not active or requestTelegram null");
		}
		/// <summary>
		/// Add a new telegram to be sent to a Danbuss node.
		/// </summary>
		/// <param name="nodeId">Danbuss node, telegram sent to</param>
		/// <param name="requestTelegram">Telegram to be sent</param>
		/// <param name="callback">Function called when telegram has been sent</param>
		/// <param name="maxTimeToResend">Time to wait before retransmitting</param>
		/// <param name="maxRetransmit">Number of retransmits allowed</param>
		/// <returns></returns>
		public int Add(byte nodeId, object requestTelegram, Delegate callback, TimeSpan maxTimeToResend, int maxRetransmit)
		{
			if (requestTelegram != null)
			{
				// find node queue
				NodeQueue nodeQueue = GetNodeQueue(nodeId, true);
				return nodeQueue.Add(requestTelegram, callback, maxTimeToResend, maxRetransmit);
			}
			else
				throw new InvalidOperationException("Not active or requestTelegram null");
		}
		/// <summary>
		/// Add a new telegram to be sent to a Danbuss node after a delay.
		/// </summary>
		/// <param name="nodeId">Danbuss node, telegram sent to</param>
		/// <param name="requestTelegram">Telegram to be sent</param>
		/// <param name="callback">Function called when telegram has been sent</param>
		/// <param name="timedDelay">Time to wait before sending telegram</param>
		/// <param name="maxTimeToResend">Time to wait before retransmitting</param>
		/// <param name="maxRetransmit">Number of retransmits allowed</param>
		/// <returns></returns>
        public int Add(byte nodeId, object requestTelegram, Delegate callback,TimeSpan timedDelay, TimeSpan maxTimeToResend, int maxRetransmit)
		{
			if (requestTelegram != null)
			{
				NodeQueue nodeQueue = GetNodeQueue(nodeId, true);
                return nodeQueue.Add(requestTelegram, callback, timedDelay, maxTimeToResend, maxRetransmit);
			}
			else
                throw new InvalidOperationException("Not active or requestTelegram null");
		}

		// a telegram received, return corresponding request telegram if found
		//收到发送邮件应答后，发送邮件出队列操作
		public TelegramQueueElement TelegramReceived(byte nodeId, byte task)
		{
			NodeQueue nodeQueue = GetNodeQueue(nodeId, false);
			if (nodeQueue != null)
			{
				// Only outstanding telegrams are matched. A task number not in the table, or a
				// node without a queue, gives null.
				TelegramQueueElement element = nodeQueue.TelegramQueueElement(task);
				if (element != null)
				{
					//出队列操作
					nodeQueue.Remove(task);
					return element;
				}
				else
					Debug.WriteLine(string.Format("Task not found nodeId={0}, task={1}", nodeId, task));
			}
			else
			{
				Debug.WriteLine(string.Format("No queue for DanbussNode={0}", nodeId));
			}
			// not found
			return null;
		}
		/// <summary>
		/// Advances the node's counter and returns a number free at this moment. The number is not
		/// entered in the outstanding table, so it is not reserved. The node's queue is created if
		/// needed.
		/// </summary>
		public byte NextTaskNumber(byte nodeId)
		{
			NodeQueue nodeQueue = GetNodeQueue(nodeId, true);
			return nodeQueue.NextTaskNumber;
		}
		/// <summary>
		/// Cancel all telegrams in all node queues
		/// </summary>
		
		public void CancelTelegramsInAllQueues()
		{
			if(m_TimerStopped) return;
			using (SmartMonitor.Lock(m_Queues))
			{
				foreach (NodeQueue queue in m_Queues.Values)
				{
					queue.CancelTelegrams(false);
				}

			}
		}

		/// <summary>
		/// Stops the periodic processing of the node queues
		/// </summary>
		public void StopTimers() 
		{ 
			// Only sets a flag. The timer keeps firing but Tick returns at once, and
			// CancelTelegramsInAllQueues also becomes a no-op. Nothing in this class clears the
			// flag again.
			m_TimerStopped = true; 
		}

		/// <summary>
		/// Cancel all telegrams in a specific node queue
		/// </summary>
		/// <param name="nodeId"></param>
		/// <param name="waitForTimeout"></param>
		public void CancelTelegrams(byte nodeId, bool waitForTimeout)
		{
			NodeQueue queue = GetNodeQueue(nodeId, false);
			if (queue != null)
			{
				queue.CancelTelegrams(waitForTimeout);
			}

		}
		#region Access to object

		// callback from timer, if the queue exists and is running re tick!
		private void Tick(object state) 
		{
			if(m_TimerStopped) return;
			using (SmartMonitor.Lock(m_Queues))
			{
				foreach (NodeQueue queue in m_Queues.Values)
				{
					queue.Tick();
				}
			}
		}

		// receives a callback from nodequeue when a telegram is ready to be sent. Redirect it to the client
		private void SendTelegram(object sender, TelegramCallbackEventArgs e)
		{
			// Re-raised with this TelegramQueue as sender, because NodeQueue is private to it.
			if (TelegramSend != null) 
				TelegramSend(this, e); 			
		}

		// receives a callback from nodequeue when telegram is to be retransmitted. 
		private void TelegramRetransmittedInNodeQueue(object sender, TelegramRetransmittedEventArgs e)
		{
			if (TelegramRetransmitted != null)
				TelegramRetransmitted(this, e);	// ... do client
		}

		// receives a callback from nodequeue when a telegram has been cancelled
		private void TelegramCancelledInNodeQueue(object sender, TelegramCancelledEventArgs e)
		{
			if (TelegramCancel != null) 
				TelegramCancel(this, e);
		}


		// Returns the queue for a specific Danbuss node. Creates it if  requested.
		private NodeQueue GetNodeQueue(byte nodeId, bool create)
		{
			using (SmartMonitor.Lock(m_Queues))
			{
				NodeQueue queue = null;
				// Lookup and creation share one lock scope, so two callers cannot create two
				// queues for the same node. A new queue copies the current suggested settings.
				if (m_Queues.ContainsKey(nodeId))
				{
					queue = m_Queues[nodeId];
				}
				else
				{
					if (create)
					{
						queue = new NodeQueue(m_Network, nodeId, MaxRetransmit, TimeToResend, MaxOutstandingTelegrams);
						queue.SendTelegram += new TelegramCallbackEventHandler(SendTelegram);
						queue.CancelTelegram += new TelegramCancelledEventHandler(TelegramCancelledInNodeQueue);
                        queue.QueueChanged += new QueueChangedEventHandler(OnQueueChanged);
						queue.RetransmitTelegram += new TelegramRetransmittedEventHandler(TelegramRetransmittedInNodeQueue);
						m_Queues.Add(nodeId, queue);
					}
				}
				return queue;
			}
		}
		#endregion

        private void OnQueueChanged(object sender, QueueChangedEventArgs e)
        {
            if (QueueChanged != null)
                QueueChanged(this, e);
        }

		#region IDisposable Members

		public override string ToString()
		{
			return "TelegramQueue_Net" + m_Network;
		}




		bool disposed = false;
		/// <summary>
		/// Implementation of object as disposable
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The timer is disposed first so that no further ticks are scheduled during
					// teardown.
					if (m_TickTimer != null)
						m_TickTimer.Dispose();
					using (SmartMonitor.Lock(m_Queues))
					{
						foreach (NodeQueue queue in m_Queues.Values)
						{
							// Cancelling before unhooking lets clients still receive
							// TelegramCancel for every pending telegram.
							queue.CancelTelegrams(false);
							// A new delegate for the same target and method compares equal to the
							// one that was added, so -= removes it.
							queue.QueueChanged -= new QueueChangedEventHandler(OnQueueChanged);
							queue.SendTelegram -= new TelegramCallbackEventHandler(SendTelegram);
							queue.CancelTelegram -= new TelegramCancelledEventHandler(TelegramCancelledInNodeQueue);
							queue.RetransmitTelegram -= new TelegramRetransmittedEventHandler(TelegramRetransmittedInNodeQueue);
						}
					}
				}
			}
			disposed = true;
		}
		#endregion

		#region NodeQueue class
		/// <summary>
		/// NodeQueue administrates one telegram queue for one  Danbuss node
		/// </summary>
		private class NodeQueue
		{
			readonly byte m_NetNumber;
			readonly byte m_NodeNumber;
			byte taskNumber;			// counter discriminating between multiple send telegrams, max 255
			Hashtable m_OutstandingTelegrams;	// Key = taskNumber. Telegram sent, waiting for response
			SortedList m_RequestTelegramsToSend;	// Key = messageId. Telegram waiting to be sent.

			int m_MaxOutstandingTelegrams;
			TimeSpan m_TimeToResend;
			int m_MaxRetransmit;
			int m_TotalTelegrams;
			int m_NoOfCanceledTelegrams;
			int m_NoOfTelegramsResent;

            public event QueueChangedEventHandler QueueChanged;
			public event TelegramCallbackEventHandler SendTelegram;
			public event TelegramCancelledEventHandler CancelTelegram;
			public event TelegramRetransmittedEventHandler RetransmitTelegram;
			public NodeQueue(byte net, byte node, int maxRetransmit, TimeSpan timeToResend, int maxOutstanding)
			{
				m_NetNumber = net;
				m_MaxRetransmit = maxRetransmit;
				m_TimeToResend = timeToResend;
				m_MaxOutstandingTelegrams = maxOutstanding;
				m_NodeNumber = node;
				Random randomGenerator = new Random();
				// Random.Next(0xff) yields 0..254, so after the increment and wrap the first
				// number handed out is 1..254. Queues created within the same clock tick can share
				// a seed and a starting number. This is harmless because numbers need only be
				// unique within one node.
				taskNumber = (byte)randomGenerator.Next(0xff);
				m_OutstandingTelegrams = new Hashtable(); // Telegram sent, waiting for response
				m_RequestTelegramsToSend = new SortedList(); // Telegram waiting to be sent.
				m_TotalTelegrams = 0;
				m_NoOfCanceledTelegrams = 0;
				m_NoOfTelegramsResent = 0;
			}
			/// <summary>
			/// The Danbuss node Id
			/// </summary>
			public byte NodeNumber { get { return m_NodeNumber; } }
			/// <summary>
			/// Indicates the maximum number of telegrams waiting for a response from an individual Danbuss node.
			/// </summary>
			public int MaxOutstandingTelegrams
			{
				get
				{
					return m_MaxOutstandingTelegrams;
				}
				set
				{
					m_MaxOutstandingTelegrams = value;
				}
			}
			/// <summary>
			/// Indicates the time to resend a telegram if timeout before response is received
			/// </summary>
			public TimeSpan TimeToResend
			{
				get
				{
					return m_TimeToResend;
				}
				set
				{
					m_TimeToResend = value;
				}
			}
			/// <summary>
			/// Indicates the maximum number of times to resend a telegram, if timeout before response is received.
			/// </summary>
			public int MaxRetransmit
			{
				get
				{
					return m_MaxRetransmit;
				}
				set
				{
					m_MaxRetransmit = value;
				}
			}


			/// <summary>
			/// Tick called regularly by the Tick time.
			/// Do housekeeping
			/// </summary>
			public void Tick()
			{
				// TelegramQueue also holds the lock on m_Queues while calling this. SendTelegram,
				// RetransmitTelegram and CancelTelegram handlers raised from here therefore run
				// inside both lock scopes.
				using (SmartMonitor.Lock(this))
				{
				// 1. Check for timeout 
					ArrayList replay = new ArrayList();
					foreach (object obj in m_OutstandingTelegrams.Values)
					{
						TelegramQueueElement element = (TelegramQueueElement)obj;
						TimeSpan m_TimeToResend = element.TimeToResend;
						// The element's own timeout applies only when it is above zero, and its
						// own retry limit only when it is not negative. Otherwise the queue's
						// current values are used, so changing the queue settings also affects
						// telegrams already sent with the defaults.
						if (element.TimeToResend.TotalSeconds <= 0)
							m_TimeToResend = this.TimeToResend;
						// Timeouts are checked only on ticks. With the 1000 ms default period and
						// the 55 s resend time, a retransmit happens between 55 and 56 s after
						// sending. An element flagged CanceledByUser is picked up on the next
						// tick, whatever its age.
						if(element.ResponseTime >= m_TimeToResend || element.CanceledByUser)
							replay.Add(element);
					}
					// Elements are collected first and handled in this second pass because Cancel
					// and the retransmit path remove from and add to m_OutstandingTelegrams, and a
					// Hashtable must not change while its Values are being enumerated.
					foreach (object obj in replay)
					{
						TelegramQueueElement element = (TelegramQueueElement)obj;
						if (element.CanceledByUser)
						{	// timeout or cancelled by user
							m_NoOfCanceledTelegrams++;
							Cancel(element, CancelReason.CancelledByUser);
						}
						else
						{
							int maxResend = element.MaxRetransmit;
							if (maxResend < 0)
								maxResend = this.MaxRetransmit;
							if (element.SentOnNetwork < maxResend) 
							{
								// The element should be retransmitted,
								m_OutstandingTelegrams.Remove(element.TaskNumber);	// Remove it from list
								if (element.SentOnNetwork > 0) // has been sent more than once
									m_NoOfTelegramsResent++;
								AddToOutstandingTelegrams(element);
								if (RetransmitTelegram != null)
									RetransmitTelegram(this, new TelegramRetransmittedEventArgs(element, RetransReason.Timeout));
							}
							else
							{
								// The element has timed out so often, that it should be cancelled
								m_NoOfCanceledTelegrams++;
								Cancel(element, CancelReason.Timeout);
							}
						}
					}
					// Runs on every tick so that delayed telegrams go out once they are ready, and
					// so that slots freed by the cancels above are refilled even when no reply
					// arrives.
					SendWaitingTelegrams();
				}
			}
			/// <summary>
			/// Cancel all telegrams in this node queue
			/// </summary>
			/// <param name="waitForTimeout"></param>
			public void CancelTelegrams(bool waitForTimeout)
			{
				List<TelegramQueueElement> replay = new List<TelegramQueueElement>();
				TelegramQueueElement element;
				using (SmartMonitor.Lock(this))
				{
					 // Waiting telegrams are always cancelled, whatever waitForTimeout says.
					 foreach (TelegramQueueElement tel in TelegramElementsToSend)
					 {
						element = tel;
						element.CanceledByUser = true;
						m_NoOfCanceledTelegrams++;
						replay.Add(element);
					 }
				
					 // With waitForTimeout the outstanding telegrams are only flagged and stay in
					 // the table. A reply arriving before the next Tick is still matched, and that
					 // Tick cancels and counts the rest.
					 foreach (TelegramQueueElement tel in OutstandingTelegramElements)
					 {
						element = tel;
						element.CanceledByUser = true;
						if (!waitForTimeout)
						{
							m_NoOfCanceledTelegrams++;
							replay.Add(element);
						}
					 }
					// The telegrams are cancelled under the lock, as Tick cancels them, so a Tick
					// cannot change the tables meanwhile or cancel the same telegrams again.
					foreach (TelegramQueueElement tel in replay)
					{
						element = tel;
						Cancel(element, CancelReason.CancelledByUser);
					}
				}
			}

			/// <summary>
			/// Returns the number of telegrams waiting for a response from the Danbuss node
			/// </summary>
			public int OutstandingTelegrams { get { return m_OutstandingTelegrams.Count; } }
			/// <summary>
			/// Returns the number of telegrams waiting to be sent.
			/// </summary>
			public int QueuedTelegrams { get { return m_RequestTelegramsToSend.Count; } }
			/// <summary>
			/// Returns the total number of telegrams for this node.
			/// Reset to 0 on restart.
			/// </summary>
			public int TotalTelegrams { get { return m_TotalTelegrams; } }
			/// <summary>
			/// Returns the number of telegrams cancelled because of NoResponse for an individual Danbuss node.
			/// Reset to 0 on restart.
			/// </summary>
			public int NoOfCanceledTelegrams { get { return m_NoOfCanceledTelegrams; } }
			/// <summary>
			/// Returns the number of telegrams retransmitted for an individual Danbuss node because of NoResponse, NACK or BUSY.
			/// Reset to 0 on restart.
			/// </summary>
			public int NoOfTelegramsResent { get { return m_NoOfTelegramsResent; } }

			/// <summary>
			/// Adds a new telegram to be sent to the Danbuss node. Default settings for the telegram is used (backed by the queue).
			/// </summary>
			/// <param name="requestTelegram">Telegram to be sent</param>
			/// <param name="callBack">Function called when telegram is ready to be sent, and function called with response</param>
			/// <returns>telegram's unique Id</returns>
			public int Add(object requestTelegram, Delegate callBack)
			{
				using (SmartMonitor.Lock(this))
				{
					TelegramQueueElement element = new TelegramQueueElement(NodeNumber, requestTelegram, callBack);
					AddToTelegramsToSend(element);
					return element.UniqueId;
				}
			}
			/// <summary>
			/// Adds a new telegram to be sent to the Danbuss node after a delay. Default settings for the telegram is used (backed by the queue).
			/// </summary>
			/// <param name="requestTelegram">Telegram to be sent</param>
			/// <param name="callBack">Function called when telegram is ready to be sent, and function called with response</param>
			/// <param name="timedDelay">Time to wait before sending telegram</param>
			/// <returns>telegram's unique Id</returns>
            public int Add(object requestTelegram, Delegate callBack, TimeSpan timedDelay)
			{
				using (SmartMonitor.Lock(this))
				{
					TelegramQueueElement element = new TelegramQueueElement(NodeNumber, requestTelegram, callBack, timedDelay);
					AddToTelegramsToSend(element);
					return element.UniqueId;
				}
			}
			/// <summary>
			/// Adds a new telegram to be sent to the Danbuss node.
			/// </summary>
			/// <param name="requestTelegram">Telegram to be sent</param>
			/// <param name="callBack">Function called when telegram is ready to be sent, and function called with response</param>
			/// <param name="maxTimeToResend">Timeout for telegram</param>
			/// <param name="maxRetransmit">Max retransmit times</param>
			/// <returns>telegram's unique Id</returns>
			public int Add(object requestTelegram, Delegate callBack, TimeSpan maxTimeToResend, int maxRetransmit)
			{
				using (SmartMonitor.Lock(this))
				{
					TelegramQueueElement element = new TelegramQueueElement(NodeNumber, requestTelegram, callBack, maxTimeToResend, maxRetransmit);
					AddToTelegramsToSend(element);
					return element.UniqueId;
				}
			}
			/// <summary>
			/// Adds a new telegram to be sent to the Danbuss node after a delay
			/// </summary>
			/// <param name="requestTelegram">Telegram to be sent</param>
			/// <param name="callBack">Function called when telegram is ready to be sent, and function called with response</param>
			/// <param name="timedDelay">Time to wait before sending telegram</param>
			/// <param name="maxTimeToResend">Timeout for telegram</param>
			/// <param name="maxRetransmit">Max retransmit times</param>
			/// <returns>telegram's unique Id</returns>
			public int Add(object requestTelegram, Delegate callBack, TimeSpan timedDelay, TimeSpan maxTimeToResend, int maxRetransmit)
			{
				using (SmartMonitor.Lock(this))
				{
					TelegramQueueElement element = new TelegramQueueElement(NodeNumber, requestTelegram, callBack, timedDelay, maxTimeToResend, maxRetransmit);
					AddToTelegramsToSend(element);
					return element.UniqueId;
				}
			}


			/// <summary>
			/// A telegram has been received, remove the telegram from the queue
			/// </summary>
			/// <param name="task"></param>
			public void Remove(byte task)
			{
				using (SmartMonitor.Lock(this))
				{
					TelegramQueueElement element = TelegramQueueElement(task);
					if (element != null)
					{
						m_OutstandingTelegrams.Remove(element.TaskNumber);	// Remove it from list
						// A slot freed by a reply is refilled at once from the waiting list.
						SendWaitingTelegrams();
					}
				}
			}
			/// <summary>
			/// A telegram received, determine if it belongs to this queue, return telegram element if found
			/// </summary>
			/// <param name="task"></param>
			/// <returns></returns>
			public TelegramQueueElement TelegramQueueElement(byte task)
			{
				using (SmartMonitor.Lock(this))
				{
					if (m_OutstandingTelegrams.ContainsKey(task))
						return m_OutstandingTelegrams[task] as TelegramQueueElement;
				}
				return null;
			}
			/// <summary>
			/// Returns the complete queue, read only
			/// </summary>
			public TelegramQueueElement[] AllQueuedTelegramElements
			{
				get
				{
					using (SmartMonitor.Lock(this))
					{
						TelegramQueueElement[] outstanding = TelegramElementsToSend;
						TelegramQueueElement[] sent = OutstandingTelegramElements;
						// A snapshot with the waiting telegrams first and then the outstanding
						// ones. Later queue changes do not alter the returned array.
						TelegramQueueElement[] replay = new TelegramQueueElement[outstanding.Length + sent.Length];
						outstanding.CopyTo(replay, 0);
						sent.CopyTo(replay, outstanding.Length);
						return replay;
					}
				}
			}
			// Returns the OutstandingElements waiting for response, i.e. awaiting
			private TelegramQueueElement[] OutstandingTelegramElements
			{
				get
				{
					TelegramQueueElement[] list = new TelegramQueueElement[m_OutstandingTelegrams.Count];
					m_OutstandingTelegrams.Values.CopyTo(list, 0);
					return list;
				}
			}
			// Returns the elements waiting to be sent
			private TelegramQueueElement[] TelegramElementsToSend
			{
				get
				{
					TelegramQueueElement[] list = new TelegramQueueElement[m_RequestTelegramsToSend.Count];
					m_RequestTelegramsToSend.Values.CopyTo(list, 0);
					return list;
				}
			}

			private void Cancel(TelegramQueueElement element, CancelReason reason)
			{
				//	Still waiting for response, when told to wait no longer
				m_OutstandingTelegrams.Remove(element.TaskNumber);
				m_RequestTelegramsToSend.Remove(element.UniqueId);
				if (CancelTelegram != null)
					CancelTelegram(this, new TelegramCancelledEventArgs(element, reason));
				ReportQueueChanged();
			}



			private void ReportQueueChanged()
			{
				if (QueueChanged != null)
					QueueChanged(this, new QueueChangedEventArgs(this.NodeNumber, m_OutstandingTelegrams.Count, m_RequestTelegramsToSend.Count, m_TotalTelegrams, m_NoOfCanceledTelegrams, m_NoOfTelegramsResent));
			}

			/// <summary>
			/// Add a telegram to the list telegrams waiting for response
			/// </summary>
			/// <param name="element"></param>
			private void AddToOutstandingTelegrams(TelegramQueueElement element)
			{
				// get a new task number, mark it as used
				element.TaskNumber = NextTaskNumber;
				element.Sent();
				// Add element to hashtable
				m_OutstandingTelegrams.Add(element.TaskNumber, element);
				if (SendTelegram != null)
					SendTelegram(this, new TelegramCallbackEventArgs(element));
				ReportQueueChanged();
			}

			// Add a telegram to queue of telegrams to be sent.
			// if max waiting is not reached, then this should be sent now!!!
			private void AddToTelegramsToSend(TelegramQueueElement element)
			{
				// Counted whether the telegram is sent now or queued.
				m_TotalTelegrams++;
				// A telegram that can go out at once never enters the waiting list. It may
				// therefore leave ahead of older delayed telegrams that became ready since the
				// last tick.
				if (m_OutstandingTelegrams.Count < MaxOutstandingTelegrams && (element.ReadyToSend))
				{
					// if we can send immediately...!
					AddToOutstandingTelegrams(element);
				}
				else
					// Otherwise queue up
					m_RequestTelegramsToSend.Add(element.UniqueId, element);
				ReportQueueChanged();
			}

			// Send as of telegrams from node queue until either node queue is empty or there are to many outstanding telegrams
			private void SendWaitingTelegrams()
			{
				ArrayList sent = new ArrayList();
				using (SmartMonitor.Lock(this))
				{
					int num = 0;
					// Telegrams go out in ascending UniqueId order, which is the SortedList key.
					// Sending stops when the waiting list is exhausted or the outstanding limit is
					// reached.
					while (num < m_RequestTelegramsToSend.Count && m_OutstandingTelegrams.Count < MaxOutstandingTelegrams)
					{
						TelegramQueueElement element = (TelegramQueueElement)m_RequestTelegramsToSend.GetByIndex(num);
						if (element.ReadyToSend)
						{	// ready to send - send it
							AddToOutstandingTelegrams(element);
							sent.Add(element);
						}
						num++;
					}
					// Removal waits until the loop has finished, because removing from the
					// SortedList inside the loop would shift the indices that num walks over.
					// Elements not yet ReadyToSend, such as delayed ones, are stepped over and
					// stay queued.
					foreach (object obj in sent)
					{
						TelegramQueueElement element = (TelegramQueueElement)obj;
						m_RequestTelegramsToSend.Remove(element.UniqueId);
					}
					ReportQueueChanged();
				}
			}

			#region Queries
			// Returns a unused task number
			public byte NextTaskNumber
			{
				get
				{
					using (SmartMonitor.Lock(this))
					{
						do
						{
							taskNumber++;
							// Task numbers wrap from 254 back to 1, so 0 and 255 are never handed
							// out. The loop skips numbers still in the outstanding table and ends
							// only when a free one exists, so no more than 253 telegrams may be
							// outstanding on one node at once.
							if (taskNumber == 0xff)
								taskNumber = 1;
						} while (m_OutstandingTelegrams.ContainsKey(taskNumber));
						return taskNumber;
					}
				}
			}
			#endregion

			public override string ToString()
			{
				return "NodeQueue_Net" + m_NetNumber + "_Node" + m_NodeNumber;
			}
		}
		#endregion
	}
}
