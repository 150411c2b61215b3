using System;
using System.Timers;
using Valreren.Business.Interfaces;
using Valreren.Domain.Protocol.Comspec;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;


namespace Valreren.Domain.TechnicalServices.DataInterchange
{
	/// <summary>
	/// <para>It is resposible for sending and receiving data over the TCP connection. </para>
	/// </summary>
	public class ServerController : IAlarmable
	{
		public event OnNoTcpConnectionsHandler OnNoTcpConnections;
		public event OnTcpConnectionEstablishedHandler OnTcpConnectionEstablished;
		public delegate void OnNoTcpConnectionsHandler();
		public delegate void OnTcpConnectionEstablishedHandler();    
		private readonly Server server;
		private readonly Guid id = Guid.NewGuid();

		/// <summary>
		/// Creator of the server controller instance.
		/// </summary>
		/// <remarks>
		///	<para>Creates a server</para>
		/// </remarks>
		public ServerController()
		{
			server=new Server(ProtocolVersion.V1_4, System.Net.IPAddress.Any);
			server.connections.OnClear += new Domain.Protocol.Comspec.Queues.EventDictionary<Guid, ConnectionState>.OnClearHandler(connections_OnClear);
			server.connections.OnRemove += new Domain.Protocol.Comspec.Queues.EventDictionary<Guid, ConnectionState>.OnRemoveHandler(connections_OnRemove);
			server.connections.OnAdd += new Domain.Protocol.Comspec.Queues.EventDictionary<Guid, ConnectionState>.OnAddHandler(connections_OnAdd);
			server.Started += new EventHandler(server_Started);
			server.Stopped += new EventHandler(server_Stopped);
			server.PlanningMessageExchanged += new EventHandler<PlanningSystemEventArgs>(server_PlanningMessageExchanged);

			m_SendAllTimer.Elapsed += new ElapsedEventHandler(m_SendAllTimer_Elapsed);
		}

		/// <summary>
		/// Public method to send a message.
		/// </summary>
		public void SendMessage( IPlanningInterfaceMessage message )
		{
			if( server != null)
				server.SendMessage( message);
		}

		private void server_PlanningMessageExchanged(object sender, PlanningSystemEventArgs e)
		{
			//Inform listeners that new data has been 
			//exchanged with the planning system
			OnPlanningMessageExchanged(e);
		}

		public event EventHandler TimeIsInForSendAllReeferData;

		private void OnPlanningMessageExchanged(PlanningSystemEventArgs args )
		{
			if( PlanningMessageExchanged != null)
				PlanningMessageExchanged( this, args );
		}

		private void OnTimeIsInForSendAllReeferData()
		{
			if( TimeIsInForSendAllReeferData != null)
				TimeIsInForSendAllReeferData( this, new EventArgs() );
		}
		/// <remarks>
		///		Fire an "SendAllTimer_Elapsed" event in hundred ms from now.
		/// </remarks>
		public void SendAllReeferDataNow()
		{
			m_SendAllTimer.Stop();
			m_SendAllTimer.Interval = 100;	// Make sure timer is enabled.
			m_SendAllTimer.Start();
		}

		public event EventHandler<PlanningSystemEventArgs> PlanningMessageExchanged;
		public bool Running
		{
			get
			{
                return CurrentSettings.ServerEnabled;
			}
		}
		private Timer m_SendAllTimer = new Timer();
        private void RecalcSendAllTimer()
        {
            if (m_HandlingTimeout)
                return;

            // Disarm send all timer
            m_SendAllTimer.Stop();
            if (!CurrentSettings.UseTimerBasedTransmission || !CurrentSettings.ServerEnabled)
                return;

            const long tickPerDay = ((long)(24 * 60 * 60)) * ((long)(1000*1000*10));

            long now = ValrerenTime.Now.TimeOfDay.Ticks;

            long time = CurrentSettings.FixedTimeOfTransmission.Ticks;

            // Calc difference, and its modulo interval
            long ticksPerInterval = tickPerDay / CurrentSettings.TransmissionsPerDay;
            long diff, modDiff;
            if (now > time)
            {
                diff = now - time;
                modDiff = ticksPerInterval - diff % ticksPerInterval;
            }
            else
            {
                diff = time - now;
                modDiff = diff % ticksPerInterval;
            }
            if (modDiff < 10000000)
                modDiff += ticksPerInterval;

            m_SendAllTimer.Interval = TimeSpan.FromTicks(modDiff).TotalMilliseconds;
            DateTime next = ValrerenTime.Now + TimeSpan.FromTicks(modDiff);  

            // Arm send all timer
            m_SendAllTimer.Start();
   
		}

		private bool m_HandlingTimeout = false;

        private void m_SendAllTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_SendAllTimer.Stop();
            m_HandlingTimeout = true;
            try
            {
                try
                {
                    OnTimeIsInForSendAllReeferData();
                }
                catch (Exception )
                {
                }
            }
            finally
            {
                m_HandlingTimeout = false;
                RecalcSendAllTimer();
            }
        }

		private void server_Stopped(object sender, EventArgs e)
		{
			m_SendAllTimer.Stop();
		}

        private void server_Started(object sender, EventArgs e)
        {
            RecalcSendAllTimer();
        }

		private void connections_OnAdd(Guid key, ConnectionState value, int count)
		{
            if (OnTcpConnectionEstablished != null)
				OnTcpConnectionEstablished();
		}

		private void connections_OnRemove(Guid key, int count)
		{
            if (OnNoTcpConnections != null)
				if(  server.CurrentConnections == 0)
					OnNoTcpConnections();
		}

		private void connections_OnClear()
		{
			if(OnNoTcpConnections != null)
				OnNoTcpConnections();
		}

    

        public void Update(ITerminalServerSettings settings)
        {
            if (CurrentSettings == null || !settings.Equals( CurrentSettings ))
            {
                bool wasEnabled = false;
                bool IPAddrChanged = false;
                bool PortnumberChanged = false;
                bool SendAllDataSettingsChanged = false;
                bool SocketsettingsChanged = false;
                bool requiresStop = false;
                if (CurrentSettings != null)
                {
                    wasEnabled = CurrentSettings.ServerEnabled;
                    IPAddrChanged = settings.IPAddressString != CurrentSettings.IPAddressString;
                    PortnumberChanged = settings.Portnumber != CurrentSettings.Portnumber;
                    SendAllDataSettingsChanged = CurrentSettings != null && (settings.UseTimerBasedTransmission != CurrentSettings.UseTimerBasedTransmission || 
                                                                             settings.FixedTimeOfTransmission != CurrentSettings.FixedTimeOfTransmission || 
                                                                             settings.TransmissionsPerDay != CurrentSettings.TransmissionsPerDay);
                    SocketsettingsChanged = IPAddrChanged || (PortnumberChanged);
                    requiresStop = wasEnabled && (settings.ServerEnabled == false || settings.LogPath != CurrentSettings.LogPath)
                               || settings.ServerEnabled && SocketsettingsChanged;
                }

                bool requireStart = settings.ServerEnabled && (!wasEnabled || requiresStop);

                Configuration.TerminalServerSettings newSettings = new Configuration.TerminalServerSettings(settings);
                CurrentSettings = newSettings;
                if (requiresStop)
                {
                    server.Stop();
                }
                server.MaxConnections = newSettings.MaxTcpConnections;
                server.ProtocolVersion = newSettings.ProtocolVersion;

                if (SendAllDataSettingsChanged)
                    RecalcSendAllTimer();

                if (requireStart)
                {
                    InitLogs(newSettings.LogLevel, newSettings.LogName ?? Name, newSettings.LogPath ?? AppDomain.CurrentDomain.BaseDirectory + @"\Data\EventLogFiles", newSettings.DaysToKeepLogFiles);
                    server.Port = newSettings.Portnumber;
                    server.IPAddress = newSettings.GetIPAddress();
                    server.Start();
                }
            }
        }
        public ITerminalServerSettings CurrentSettings { get; private set; }

		public MessageHandler MessageHandler
		{
			get
			{
				return server.MessageHandler;
			}
		}
   
        private static void InitLogs(Foundation.LogHandling.LogLevel level, string name, string path, int DaysToKeep)
        {
            Foundation.LogHandling.UniLog.Sinks.Clear();
            Foundation.LogHandling.UniLog.SpecialSink = new Foundation.LogHandling.Sinks.SimpleFilePerDateSink(path + @"\log", DaysToKeep, level);
        }

		public string Name
		{
			get
			{
				return "Planning System";
			}
		}

		public Guid Id
		{
			get
			{
				return id;
			}

		}
		public int AckedAlarms
		{
			get
			{
				return 0;
				
			}
		}
		public int UnackedAlarms
		{
			get
			{
				return 0;
			}
		}
		public System.Collections.Generic.List<Guid> Alarms
		{
			get
			{
                return new System.Collections.Generic.List<Guid>();

			}
		}
		/// <remarks>
		///		Not applicable in the ServerController.
		/// </remarks>
		public void AlarmAdded(Guid whichAlarm, bool Acknowledged)
		{
			
		}
		/// <remarks>
		///		Not applicable in the ServerController.
		/// </remarks>
		public void AlarmRemoved(Guid whichAlarm, bool Acknowledged)
		{
			
		}
		/// <remarks>
		///		Not applicable in the ServerController.
		/// </remarks>
		public void AlarmAcknowledged()
		{
		
		}
		/// <remarks>
		///		Not applicable in the ServerController.
		/// </remarks>
		public void AlarmDeAcknowledged()
		{
			
		}
		/// <remarks>
		///		Not applicable in the ServerController.
		/// </remarks>
		public void ClearAlarms()
		{
			
		}
		
	}
}
