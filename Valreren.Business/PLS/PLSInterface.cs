/*
 * Keeps a client socket to a local endpoint on port 11000, turns each received byte block into an
 * event telegram and hands it to the node, container and statistics brokers, and sends order
 * telegrams back. A single instance, created by StartInterface and cleared by StopInterface, sits
 * in a static field that every static member goes through; SendOrderToPLS does nothing while that
 * field is null. On connect a reset order is sent. When an IncomingMessageFromPLS event arrives,
 * the handler sends the whole configuration (settings, networks, masters, slaves) and ends with a
 * start order. On disconnect all networks and slaves are marked offline. Decoded events are
 * handled under a lock on the instance, and failures are logged rather than thrown back to the
 * socket's thread.
 */
#region Using...
using System;
using System.Text;
using System.Runtime.InteropServices;
using Valreren.Framework.AsyncSockets;
using Valreren.Utilities.Exceptions;
using Valreren.Business.Broker;
using Valreren.Framework.TelraVik;
using Valreren.Framework.TelraVik.Events;
using Valreren.Framework.TelraVik.Orders;
using Valreren.Framework.TelraVik.Commands;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using System.Threading;
using Valreren.Utilities.Logging;
using JALBERIO.ValreRen.Options;
using Valreren.Remoting.Configuration;
using Valreren.Business.Slaves;
using Valreren.Business.Danbuss;

#endregion

namespace Valreren.Business.PLS
{
	public class PLSInterface
	{
		#region unmanaged stuff: dll imports and constants
		/// <summary>
		/// Handle value that Win32 messaging treats as "all top-level windows" when used as the
		/// target of a sent message.
		/// </summary>
		private static IntPtr HWND_BROADCAST = new IntPtr(0xffff);

		/// <summary>
		/// Win32 call that returns a message id for the given string; the same string gives the
		/// same id in every process, and zero means the call failed.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern uint RegisterWindowMessage(string lpString);
		
		/// <summary>
		/// Win32 call that sends a message and waits at most timeout milliseconds; a zero return
		/// means failure or timeout, and result receives the receiver's return value.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr SendMessageTimeout(IntPtr windowHandle, uint Msg, IntPtr wParam, IntPtr lParam, SendMessageTimeoutFlags flags, uint timeout, out IntPtr result);

		/// <summary>
		/// Bit flags that can be combined with OR, e.g. SMTO_BLOCK | SMTO_ABORTIFHUNG gives 0x3.
		/// </summary>
		[Flags]
		private enum SendMessageTimeoutFlags : uint
		{
			SMTO_NORMAL				= 0x0,
			SMTO_BLOCK				= 0x1,
			/// <summary>
			/// Makes the call return at once without waiting when the receiving thread is judged
			/// hung.
			/// </summary>
			SMTO_ABORTIFHUNG		= 0x2,
			/// <summary>
			/// Drops the timeout limit for as long as the receiver is not hung.
			/// </summary>
			SMTO_NOTIMEOUTIFNOTHUNG	= 0x8
		}
		#endregion
	
		/// <summary>
		/// The one live instance; null before StartInterface and after StopInterface. Connected
		/// dereferences it, and SendOrderToPLS checks it.
		/// </summary>
		private static PLSInterface m_instance;

		/// <summary>
		/// Client socket to loopback port 11000 for both sending and receiving; it is built with
		/// the object but does not connect until Start is called in the constructor.
		/// </summary>
		private AsyncSocket m_socket = new AsyncSocket("127.0.0.1", 11000, AsyncSocket.SocketType.Client, AsyncSocket.SocketMode.SendAndReceive, "DATA ENGINE PLS interface thread");

		private TextLog m_log = new TextLog("PLSCom");

		private IReeferContainerBrokerBusiness containerBroker;
		
		# region Constructor


		/// <summary>
		/// The handlers are attached before Start so that a connect or data event raised right
		/// after Start is not missed. m_instance is set before Start, so a connect raised during
		/// Start can already send through it.
		/// </summary>
		private PLSInterface()
		{
			m_socket.OnDataReceived += new OnDataReceivedEventHandler(m_socket_OnDataReceived);
			m_socket.OnConnect += new EventHandler(m_socket_OnConnect);
			m_socket.OnDisconnect += new OnDisconnectEventHandler(m_socket_OnDisconnect);

			m_instance = this;
			m_socket.Start();

			// Used by the slave, query, poll and debug cases of the data handler and by the
			// offline case; it is assigned only after Start returns.
			containerBroker = RemotingConfigBase.Instance.GetBroker<IReeferContainerBrokerBusiness, IReeferContainer>();
		}
		#endregion


		#region public methods

		public static bool Connected
		{
			// Needs StartInterface to have run first; with no instance, reading this throws a
			// NullReferenceException.
			get { return m_instance.m_socket.Connected; }
		}
        
		/// <summary>
		/// Static, so subscribers stay attached across stop and start; both socket handlers raise
		/// it with the current Connected value.
		/// </summary>
		public static event ConnectionStatusChangedHandler ConnectionStatusChanged;

		/// <summary>
		/// Runs on the socket's thread for each received block; it decodes first, then dispatches
		/// on the telegram type under the instance lock.
		/// </summary>
		private void m_socket_OnDataReceived(object sender, DataReceivedEventArgs e)
		{
			ValrerenEventTelegram eventTelegram;

            try
            {
                // A block that cannot be decoded is logged as a hex dump and dropped; no lock is
                // taken and no broker is called.
                eventTelegram = ValrerenEventTelegram.FromBytes(e.GetData());
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder("Error constructing eventtelegram from reveived bytes: ");
                foreach (byte bite in e.GetData())
                    sb.Append(bite.ToString("X2") + " ");
                m_log.WriteToLog(sb.ToString(), true, LogLevel.Error);
                m_log.WriteToLog("     " + ex.ToString(), true, LogLevel.Error);
                return;
            }

			// Incoming telegrams are logged with " << ", outgoing orders in SendOrderToPLS with "
			// >> ".
			m_log.WriteToLog(" << " + eventTelegram, true, LogLevel.Debug);
            // The lock is held for the whole switch and released when the using block ends, so two
            // events are never dispatched at the same time on this instance.
            using (SmartMonitor.Lock(this))
            {
                try
                {
                    // Most cases convert with "as", so a mismatched subclass reaches the handler
                    // as null; the cases that cast directly throw InvalidCastException instead,
                    // and the catch below logs it.
                    switch (eventTelegram.TelegramType)
                    {
                        // Sends the full configuration in a fixed order: settings, networks,
                        // masters, slaves, then start. SendOrderToPLS throws if the socket drops
                        // midway, so the remaining orders are skipped and the catch below logs the
                        // failure.
                        case ValrerenEventTelegramType.IncomingMessageFromPLS:
                            {
                                SendOrderToPLS(new ValrerenOrderTelegram_Settings(true, UseOfQLToDiscoverSlavesSettings.QLGroupIfReceived, false, false, TimeSpan.FromSeconds(10)));

                                // The same 128-byte array, every byte set to 1, is passed to each
                                // network order below.
                                byte[] masterGroupsOfInterest = new byte[128];
                                for(int i = 0; i < masterGroupsOfInterest.Length; i++)
                                    masterGroupsOfInterest[i] = 0x1;

                                // Any exception from the flag lookup or from this one send is
                                // swallowed, so the fixed networks are still sent.
                                try
                                {
                                    if (OptionControl.GetFlag(Valreren.Utilities.ConfigFlags.OffGateSlaverHeatExist))
                                    {
                                        // Special network for the off-gate terminal:
                                        SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.DANBUSS, 1, new byte[]{ 127, 0, 0, 01 }, 1234, 125, 1016, 4, 19200, masterGroupsOfInterest));
                                    }
                                }
                                catch
                                {
                                    // Do nothing...
                                }

                                // Special network for GALDALOR_Trafic:                           
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 21, new byte[]{ 127, 0, 0, 01 }, 12001, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                // Special network for GALDALOR_Performance_A:                           
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 22, new byte[]{ 127, 0, 0, 01 }, 12002, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                // Special network for GALDALOR_Performance_B:                           
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 23, new byte[]{ 127, 0, 0, 01 }, 12003, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                // Special network for GALDALOR_Performance_C:                           
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 24, new byte[]{ 127, 0, 0, 01 }, 12004, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                // Special network for GALDALOR_Performance_D:                           
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 25, new byte[]{ 127, 0, 0, 01 }, 12005, 125, 1016, 4, 19200, masterGroupsOfInterest));              

                                // Networks 21 to 40 share loopback, type and settings; network n
                                // uses port 11980 + n, e.g. 30 uses 12010.
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 26, new byte[] { 127, 0, 0, 01 }, 12006, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 27, new byte[] { 127, 0, 0, 01 }, 12007, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 28, new byte[] { 127, 0, 0, 01 }, 12008, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 29, new byte[] { 127, 0, 0, 01 }, 12009, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 30, new byte[] { 127, 0, 0, 01 }, 12010, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 31, new byte[] { 127, 0, 0, 01 }, 12011, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 32, new byte[] { 127, 0, 0, 01 }, 12012, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 33, new byte[] { 127, 0, 0, 01 }, 12013, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 34, new byte[] { 127, 0, 0, 01 }, 12014, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 35, new byte[] { 127, 0, 0, 01 }, 12015, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 36, new byte[] { 127, 0, 0, 01 }, 12016, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 37, new byte[] { 127, 0, 0, 01 }, 12017, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 38, new byte[] { 127, 0, 0, 01 }, 12018, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 39, new byte[] { 127, 0, 0, 01 }, 12019, 125, 1016, 4, 19200, masterGroupsOfInterest));              
                                SendOrderToPLS(new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 40, new byte[] { 127, 0, 0, 01 }, 12020, 125, 1016, 4, 19200, masterGroupsOfInterest));              

                                // Create a network for each master on the specified networks:
                                foreach(DanbussNode node in DanbussNodeBroker.Instance.GetAll())
                                {
                                    if (node.IsMaster)
                                    {
                                        // Only master nodes are sent, and the node number is
                                        // passed both as the second and as the fourth argument.
                                        SendOrderToPLS(new ValrerenOrderTelegram_MasterUpdate(node.Network, node.NodeNumber, node.MasterGroup, node.NodeNumber));
                                    }
                                }

                                #region For each ReeferContainer
                                // Counters are used only for the summary log line after the loop.
                                int containersOmitted = 0;
                                int containersUpdated = 0;
                                foreach (ReeferContainer reefer in ReeferContainerBroker.Instance.GetAll())
                                {
                                    // Stays empty when the container has no device ID value, which
                                    // sends such a container a slave update.
                                    string deviceID = "";
                                    object temp_DeviceID = reefer.GetDataPointValue(ContainerDataPoint.DeviceID);
                                    if (temp_DeviceID != null)
                                        deviceID = ReeferContainerBroker.RemoveDeletedIndicator((string)temp_DeviceID);
                                    // Default used when the container has no routing value.
                                    TelegramRoutingType routingType = TelegramRoutingType.DanbussNetwork;
                                    object temp_RoutingType = reefer.GetDataPointValue(ContainerDataPoint.Generic_Modem_Routing);
                                    if (temp_RoutingType != null)
                                        routingType = (TelegramRoutingType)temp_RoutingType;
                                    // A container with a non-blank device ID on DanbussNetwork
                                    // routing gets no update; one with a blank ID, or with any
                                    // other routing, gets one. Example: ID "A" with no routing
                                    // value is skipped, and the same ID with another routing type
                                    // is sent.
                                    if (!string.IsNullOrWhiteSpace(deviceID) && routingType == TelegramRoutingType.DanbussNetwork)
                                    {
                                        containersOmitted++;
                                    }
                                    else
                                    {
                                        containersUpdated++;
                                        TextLog.WriteToCustomLog("HPLsLog", "ValrerenOrderTelegram_SlaveUpdate was sent for " + reefer.ContainerID);
                                        SendOrderToPLS(new ValrerenOrderTelegram_SlaveUpdate(reefer.ContainerID, reefer.TypeKnown, deviceID, routingType, false, 0, 0));
                                    }
                                    
                                }
                                // Logged once after the loop, e.g. 3 sent and 5 omitted; the start
                                // order follows as the final order of this branch.
                                TextLog.WriteToCustomLog("HPLsLog", "ValrerenOrderTelegram_SlaveUpdate was sent to " + containersUpdated + " containers and omitted for " + containersOmitted);

                                // Start Danbuss communications
                                SendOrderToPLS(new ValrerenOrderTelegram_Start());
                                #endregion
                                break;
                            }
                        case ValrerenEventTelegramType.EnteredNodeText:
                            {
                                // Node text, container ID, traffic, type and statistics events are
                                // static calls on DanbussNodeBroker, not on the instance broker.
                                DanbussNodeBroker.HandleEvent_DanbussNodeText(eventTelegram as ValrerenEventTelegram_DanbussNodeText);
                                break;
                            }
                        case ValrerenEventTelegramType.EnteredNodeContID:
                            {
                                DanbussNodeBroker.HandleEvent_DanbussNodeContID(eventTelegram as ValrerenEventTelegram_DanbussNodeContID);
                                break;
                            }
                        case ValrerenEventTelegramType.Trafic:
                            {
                                DanbussNodeBroker.HandleEvent_DanbussNodeTraffic(eventTelegram as ValrerenEventTelegram_DanbussNodeTraffic);
                                break;
                            }                            
                        case ValrerenEventTelegramType.EnteredNodeType:
                            {
                                DanbussNodeBroker.HandleEvent_DanbussNodeType(eventTelegram as ValrerenEventTelegram_DanbussNodeState);
                                break;
                            }
                        case ValrerenEventTelegramType.DanbussNodeStatistics:
                            {
                                DanbussNodeBroker.HandleEvent_DanbussNodeStatistics(eventTelegram as ValrerenEventTelegram_DanbussNodeStatistics);
                                break;
                            }                            
                        case ValrerenEventTelegramType.NetworkIsOnline:
                            {
                                ValrerenEventTelegram_NetworkIsOnline netEvent = eventTelegram as ValrerenEventTelegram_NetworkIsOnline;
                                // If the cast returns null, reading Network throws and the catch
                                // below logs it.
                                DanbussNodeBroker.HandleEvent_DanbussNetOnline(netEvent.Network, netEvent.SoftwareVersion);
                                break;
                            }                            
                        case ValrerenEventTelegramType.NetworkIsOffline:
                            {
                                ValrerenEventTelegram_NetworkIsOffline offlineEvent = eventTelegram as ValrerenEventTelegram_NetworkIsOffline;
                                DanbussNodeBroker.HandleEvent_DanbussNetOffline(offlineEvent.Network);
                                // A network going offline also marks all slaves offline through
                                // the instance broker, not just those on that network.
                                containerBroker.HandleEvent_AllSlavesOffline();
                                break;
                            }
                        case ValrerenEventTelegramType.MasterRoundCompleted:
                            {
                                // Direct cast, so a telegram of the wrong class throws here
                                // instead of passing null on.
                                StatisticsBroker.BusinessInstance.RegisterPollRoundCompleted(((ValrerenEventTelegram_RoundCompleted)eventTelegram).MasterGroup);
                                break;
                            }
                        // Accepted and ignored, so it does not reach the default case.
                        case ValrerenEventTelegramType.MasterUpdated:
                            {
                                // NOT in use. Rc6 does not need this event if handled properly...
                                break;
                            }                            
                        case ValrerenEventTelegramType.SlaveOnline:
                            {
                                containerBroker.HandleEvent_SlaveOnline(eventTelegram as ValrerenEventTelegram_SlaveOnline);
                                break;
                            }

                        case ValrerenEventTelegramType.SlaveOffline:
                            {
                                containerBroker.HandleEvent_SlaveOffline(eventTelegram as ValrerenEventTelegram_SlaveOffline);
                                break;
                            }

                        case ValrerenEventTelegramType.QuerySequenceCount:
                            {
                                containerBroker.HandleEvent_QuerySequenceCount(eventTelegram as ValrerenEventTelegram_QuerySequenceCount);
                                break;
                            }

                        case ValrerenEventTelegramType.QuerySlaveTelegram:
                            {
                                containerBroker.HandleEvent_QuerySlaveTelegram(eventTelegram as ValrerenEventTelegram_QuerySlaveTelegram);
                                break;
                            }

                        case ValrerenEventTelegramType.TelegramFromSlave:
                            {
                                containerBroker.HandleEvent_FromSlave(eventTelegram as ValrerenEventTelegram_FromSlave);
                                break;
                            }

                        case ValrerenEventTelegramType.CommunicationQuality:
                            {
                                // Quality and quantity are read from the same telegram and
                                // recorded together.
                                StatisticsBroker.BusinessInstance.RegisterCommunicationStatistics(((ValrerenEventTelegram_CommunicationQuality)eventTelegram).CommQuality, ((ValrerenEventTelegram_CommunicationQuality)eventTelegram).CommQuantity);
                                break;
                            }

                        case ValrerenEventTelegramType.PollRequestCompleted:
                            {
                                containerBroker.HandleEvent_PollRequestCompleted(eventTelegram as ValrerenEventTelegram_PollRequestCompleted);
                                break;
                            }

                        // Calls the statistics broker's time-change handler with null sender and
                        // args; the "as" cast yields null if the business instance is another
                        // type, and the call then throws into the catch below.
                        case ValrerenEventTelegramType.TimeChanged:
                            {
                                (StatisticsBroker.BusinessInstance as StatisticsBroker).SystemEvents_TimeChanged(null, null);
                                break;
                            }

                        case ValrerenEventTelegramType.DebugResponse:
                            {
                                containerBroker.HandleEvent_DebugResponse(eventTelegram as ValrerenEventTelegram_DebugResponse);
                                break;
                            }

                        // An unlisted type throws ArgumentException, which the catch below logs
                        // and reports like any other handling error.
                        default:
                            {
                                throw new ArgumentException("Received unknown eventtype from PLS: " + eventTelegram.TelegramType);
                            }
                    }
                }
                catch (Exception ex)
                {
                    m_log.WriteToLog("Error handling PLS event:", true, LogLevel.Error);
                    m_log.WriteToLog("     Event: " + eventTelegram.ToString(), true, LogLevel.Error);
                    m_log.WriteToLog("     Exception: " + ex.ToString(), true, LogLevel.Error);

                    // The exception is reported to the shared handler after the three log lines;
                    // the telegram text is logged so the failing input can be found.
                    ExceptionHelper.HandleException(ex, ValreRenCategory.Unhandled);

                    // swallow exception to protect from thread abort
                    return;
                }
            } // end lock
		}		

		/// <summary>
		/// Listeners are told first, then the statistics status, then the reset order. The reset
		/// can throw if the socket is already gone again.
		/// </summary>
		private void m_socket_OnConnect(object sender, EventArgs e)
		{
			if (ConnectionStatusChanged != null)
				ConnectionStatusChanged(this, new ConnectionStatusChangedEventArgs(Connected));

			StatisticsBroker.BusinessInstance.SetPLSConnectionStatus(true);

			// Send reset after connection established.
			SendOrderToPLS(new ValrerenOrderTelegram_Reset(true));

		}

		private void m_socket_OnDisconnect(object sender, DisconnectEventArgs e)
		{
			// Here the status is set before listeners are told, the opposite order to the connect
			// handler.
			StatisticsBroker.BusinessInstance.SetPLSConnectionStatus(false);

			if (ConnectionStatusChanged != null)
				ConnectionStatusChanged(this, new ConnectionStatusChangedEventArgs(Connected));

            // Marks every network and every slave offline, since no events arrive while the socket
            // is down; the static container broker is used here, not the instance field.
            DanbussNodeBroker.HandleEvent_AllDanbussNetsOffline();
            ReeferContainerBroker.Instance.HandleEvent_AllSlavesOffline();
		}

		
		/// <summary>
		/// Fails silently when no instance exists, but throws InvalidOperationException when an
		/// instance exists and its socket is not connected; callers that must not fail wrap the
		/// call in try/catch.
		/// </summary>
		public static void SendOrderToPLS(ValrerenOrderTelegram order)
		{
			if (m_instance != null)
			{
				m_instance.m_log.WriteToLog(" >> " + order.ToString(), true, LogLevel.Debug);

				if (m_instance.m_socket.Connected)
				{
					long seqOut;
					// The outgoing sequence number is not used.
					m_instance.m_socket.SendData(order.Bytes(), out seqOut);
				}
				else
					throw new InvalidOperationException("Socket not connected to PLS");
			}
		}


		/// <summary>
		/// Always throws; restarting is done by sending reset or restart orders through
		/// SendOrderToPLS.
		/// </summary>
		public static void RestartPLS()
		{
			throw new NotImplementedException("Use reset or restart orders instead");
		}
		
		#endregion

		#region Start, Sync and Stop methods

		public static void StartInterface()
		{
			// The constructor has already stored itself in m_instance, so this stores the same
			// object again.
			m_instance = new PLSInterface();
		}

        /// <summary>
        /// Every failure is swallowed, including "not connected", and nothing is sent when no
        /// instance exists.
        /// </summary>
        public static void SyncPLSTime()
        {
            try
            {
                SendOrderToPLS(new ValrerenOrderTelegram_ValrerenTimeChanged());
            }
            catch
            {
                // Do nothing...
            }
        }
		public static void StopInterface()
		{
			if (m_instance != null)
			{
				// Stop runs while m_instance is still set, because its exit order goes through
				// SendOrderToPLS, which sends nothing once the field is null.
				m_instance.Stop();
				m_instance = null;
			}
		}

		private void Stop()
		{
			// Removing with new delegate objects works because delegates compare equal when target
			// and method match. Removing them first keeps the shutdown below from running the
			// disconnect handler.
			m_socket.OnDataReceived -= new OnDataReceivedEventHandler(m_socket_OnDataReceived);
			m_socket.OnConnect -= new EventHandler(m_socket_OnConnect);
			m_socket.OnDisconnect -= new OnDisconnectEventHandler(m_socket_OnDisconnect);

			// Tell PLS.dll to exit
			try{SendOrderToPLS(new ValrerenOrderTelegram_Exit());}catch{}

			// Allow PLS.dll a chance to exit
			Thread.Sleep(500);

			// Shutdown runs after the 500 ms wait, and each step has its own try so a failed
			// shutdown still lets Dispose run.
			try{m_socket.Shutdown();}catch{}
			try{m_socket.Dispose();}catch{}
		}
		#endregion
	}
}
