/*
 * Part of the reefer container broker that handles the link to a planning system over a terminal
 * server connection, plus loading, persisting, counting and alarm upkeep for the broker's
 * containers. Enabling the terminal server subscribes this broker to the controller's message,
 * connection and timer events, and disabling removes the same handlers; the TerminalServerEnabled
 * flag keeps the two balanced. Outgoing monitor messages are built from container state when an
 * alarm is raised or the bulk-send timer fires. Connection events feed a single terminal server
 * alarm whose raising depends on TerminalServerEverConnected. The count and alarm methods walk
 * brokerObjects_ or the alarm broker's per-owner lists and do not keep state of their own.
 */
using System;
using System.Collections.Generic;

using Valreren.Business.Alarms;
using Valreren.Business.Slaves;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using ValrerenTimeHandling;
using Valreren.Domain.TechnicalServices.DataInterchange;
using Valreren.Domain.TechnicalServices.DataInterchange.Messages;
using LGPRSserver;

namespace Valreren.Business.Broker
{
	public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>, IReeferContainerBrokerBusiness
	{
		#region Valreren.Framework.Business.BrokerBase overrides
		protected override void AfterLoad()
		{
			// The base load runs first so brokerObjects_ is filled before the loops below read it.
			base.AfterLoad();
            if (!DemoMode)
            {
                 // Outside demo mode, demo containers left in the container log files are removed
                 // on every load.
                 ContainerLogFiles.DeleteDemoContainers();
            }
            
            // The equipment service is initialised and its controller-type callback is attached
            // before the loop, because the loop below asks it for equipment info.
            Valreren.Domain.DataInterChange.FileBasedGALDALORData.EquipmentService.InitTheEquipmentService();
            Valreren.Domain.DataInterChange.FileBasedGALDALORData.EquipmentService.NeedControllerType += new EventHandler<Valreren.Domain.DataInterChange.FileBasedGALDALORData.GetStringEventArgs>(EquipmentService_NeedControllerType);

            foreach (IReeferContainerBusiness cont in brokerObjects_)
            {
                ReeferContainer contSlave = (ReeferContainer)cont;
                IDataPoint dpModemExpected = contSlave.GetDataPoint(ContainerDataPoint.Generic_Internal_ModemExpected);

                // A container already marked as modem expected keeps that flag. Only containers
                // with no such data point, or with it set to false, take the value from the
                // equipment service.
                if (dpModemExpected != null && (bool)dpModemExpected.ObjectValue == true)
                    continue; // Don't change it

                // Set the modem expected flag on the containers
                Valreren.Domain.DataInterChange.FileBasedGALDALORData.EquipmentInfo equipInfo = Valreren.Domain.DataInterChange.FileBasedGALDALORData.EquipmentService.GetEquiptmentInfo(cont.ContainerID);
                contSlave.UpdateDatapointValue(ContainerDataPoint.Generic_Internal_ModemExpected, equipInfo.ModemExpected, false, ErrorState.Default);
            }

            // The GPRS broker is started only when the GPRS option is enabled. It is started after
            // the modem-expected flags are set.
            if (SystemSettingsBroker.ClientInstance.OptionEnabled(Valreren.Utilities.ConfigOptions.GPRS))
                LGPRSbroker.Instance.InitializeLGPRS();
            
        }

        /// <summary>
        /// Turns the source string into bytes two hex characters at a time, so "0A1B" gives 0x0A,
        /// 0x1B. A pair that does not parse is stored as 0, and a trailing odd character is
        /// dropped, as is anything past the nine bytes the buffer holds. Only the first four bytes
        /// decide the controller type, and any bytes not filled stay 0.
        /// </summary>
        void EquipmentService_NeedControllerType(object sender, Valreren.Domain.DataInterChange.FileBasedGALDALORData.GetStringEventArgs e)
        {
            // An empty or blank source leaves ResultString as the caller set it.
            if (string.IsNullOrWhiteSpace(e.SourceString))
                return;

            byte[] loginData = new byte[9];
            string data = e.SourceString;
            int cnt = 0;

            while (true)
            {
                // The loop ends when fewer than two characters remain or when all nine slots are
                // filled, whichever comes first. For example, "0A1B2" yields two bytes and drops
                // the "2".
                if (data.Length < 2 || cnt == loginData.Length)
                {
                    break;
                }

                string nextByte = data.Substring(0, 2);
                data = data.Substring(2);

                byte temp;
                if (Byte.TryParse(nextByte, System.Globalization.NumberStyles.HexNumber, null, out temp))
                    loginData[cnt] = temp; 
                else
                    loginData[cnt] = 0;
                cnt++;
            }

            // The first four bytes give the controller type. The result is turned into its
            // detailed text form, and the second argument passed is true.
            ReeferControllerType equipInfoSyst = ControllerSequenceHandler_Login.GetTypeFromBytes(loginData[0], loginData[1], loginData[2], loginData[3]);
            e.ResultString = ReeferControllerTypeConverter.GetDetailedTypeString(equipInfoSyst, true);
        }

        public Valreren.Framework.Business.IBroker.SelectedEquipmentData GetEquipmentData(string containerID)
        {
            // When the equipment service has no entry for the container, only the ID is put into
            // the result. All other fields are left to that constructor's defaults.
            Valreren.Domain.DataInterChange.FileBasedGALDALORData.EquipmentInfo ei = Valreren.Domain.DataInterChange.FileBasedGALDALORData.EquipmentService.GetEquiptmentInfo(containerID);
            if (ei == null)
                return new Valreren.Framework.Business.IBroker.SelectedEquipmentData(containerID);

            return new Valreren.Framework.Business.IBroker.SelectedEquipmentData(containerID, ei.ControllerType, ei.ModemSerial, ei.LastKnownComm, ei.ControllerSoftware, ei.ModemExpected);
        }

		protected override void AfterPersit()
		{
            // Persisting goes in a fixed order: the base broker first, then the GPRS broker's
            // post-persist step, then the GALDALOR data.
            base.AfterPersit();
            LGPRSbroker.Instance.AfterReeferContainersPersist();
            global::GlobalMonitoring.GALDALOR.PersistData();
        }

		#endregion

		#region DataInterChange

		private void TerminalServer_Enable()
		{
			// Locking on the controller serialises enabling, disabling and settings changes. The
			// flag check makes a second enable do nothing, so no handler is attached twice.
			lock (terminalServerController)
			{
				if (TerminalServerEnabled == false)
				{
					// The never-connected state is reset here, so a lost connection does not raise
					// the terminal server alarm until a new TCP connection has been made.
					TerminalServerEverConnected = false;
					// A delayed communication alarm (group Communication, number 0) is raised when
					// the server is enabled. TerminalServer_AlarmUpdate(false) clears it once a
					// connection is established.
					AlarmBroker.BusinessInstance.UpdateDelayedAlarm(new AlarmKey(AlarmGroupEnum.Communication, 0), terminalServerController, -1, 0, true, AlarmCreator.Planning, AlarmCreator.Planning.ToString());

					terminalServerController.MessageHandler.OnDataMessageRecieved += UpdateContainerData;
					terminalServerController.MessageHandler.OnDeleteMessageRecieved += DeleteContainer;
					terminalServerController.MessageHandler.OnKeyChangeMessageRecieved += ChangeKey;
					terminalServerController.MessageHandler.OnMonitorRequestMessageRecieved += HandleMonitorRequest;
					AlarmBroker.BusinessInstance.NewAlarm += BusinessInstance_NewAlarm;
					terminalServerController.OnNoTcpConnections += TerminalServer_OnTcpConnectionsLost;
					terminalServerController.OnTcpConnectionEstablished += TerminalServer_OnTcpConnectionEstablished;
                    terminalServerController.TimeIsInForSendAllReeferData += new EventHandler(terminalServerController_TimeIsInForSendAllReeferData);
                    terminalServerController.PlanningMessageExchanged += new EventHandler<PlanningSystemEventArgs>(terminalServerController_PlanningMessageExchanged);

                    TerminalServerEnabled = true;
				}
			}
		}
      
        void terminalServerController_PlanningMessageExchanged(object sender, PlanningSystemEventArgs e)
        {
            ((Valreren.Business.Stats.Statistics)m_Statistics).OnMessageExchanged(e);
        }

        void terminalServerController_TimeIsInForSendAllReeferData(object sender, EventArgs e)
        {
            // Messages are built while the container collection lock is held and sent only after
            // it is released. The per-message sleeps below therefore never block other users of
            // brokerObjects_.
            List<ReeferMonitorMessage> allReeferDataMessages = new List<ReeferMonitorMessage>();
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                foreach (ReeferContainer reefCont in brokerObjects_)
                {
                    bool sendIt = true;
                    // With IgnoreNonRMM set, only containers whose type is known are sent.
                    if (terminalServerController.CurrentSettings.IgnoreNonRMM)
                    {
                        sendIt = reefCont.TypeKnown;
                    } 
                    // With IgnoreNonCommPCT set, a PCT container that passed the first filter is
                    // sent only while it is online. Non-PCT containers are not affected by this
                    // setting.
                    if (terminalServerController.CurrentSettings.IgnoreNonCommPCT)
                    {
                        if (sendIt && reefCont.IsPCT())
                        {
                            sendIt = reefCont.Online;
                        }
                    }

                    if (sendIt)
                    {
                        // The timestamp is taken per container while the message is built. It is
                        // UTC when StampByUTC is set and local time otherwise.
                        DateTime time = ValrerenTime.Now;
                        if (terminalServerController.CurrentSettings.StampByUTC)
                            time = ValrerenTime.UtcNow;

                        ReeferMonitorMessage outMessage = new ReeferMonitorMessage
                        {
                            ClientId = Guid.Empty,
                            TimeOfActivity = time,
                            Ident = new Domain.TechnicalServices.DataInterchange.Messages.Fragments.Ident(reefCont.ContainerID),
                            
                            Attributes = new Domain.TechnicalServices.DataInterchange.Messages.Fragments.Attributes(reefCont),
                            ExtAttributes = new Domain.TechnicalServices.DataInterchange.Messages.Fragments.ExtAttributes(reefCont),
                            FirstCommunication = reefCont.FirstComm,
                            LastCommunication = reefCont.LastComm
                        };
                        allReeferDataMessages.Add(outMessage);
                    }
                }
            }

            foreach (ReeferMonitorMessage outMessage in allReeferDataMessages)
            {

                // The configured delay is read again for each message and raised to at least 10
                // ms. A setting of 0 waits 10 ms, and 50 waits 50 ms. The wait comes before every
                // send, including the first one.
                int t = terminalServerController.CurrentSettings.DelayBetweenMessages;
                if (t < 10)
                {
                    t = 10;
                }
                System.Threading.Thread.Sleep(t);
                terminalServerController.SendMessage(outMessage);

            }
        }

		private void TerminalServer_Disable()
		{
			lock (terminalServerController)
			{
				if (TerminalServerEnabled == true)
				{
					// Removing handlers mirrors TerminalServer_Enable. Removing a newly created
					// delegate still works because delegates compare equal when their target and
					// method match.
					terminalServerController.MessageHandler.OnDataMessageRecieved -= UpdateContainerData;
					terminalServerController.MessageHandler.OnDeleteMessageRecieved -= DeleteContainer;
					terminalServerController.MessageHandler.OnKeyChangeMessageRecieved -= ChangeKey;
					terminalServerController.MessageHandler.OnMonitorRequestMessageRecieved -= HandleMonitorRequest;
					AlarmBroker.BusinessInstance.NewAlarm -= BusinessInstance_NewAlarm;
					terminalServerController.OnNoTcpConnections -= TerminalServer_OnTcpConnectionsLost;
					terminalServerController.OnTcpConnectionEstablished -= TerminalServer_OnTcpConnectionEstablished;
                    terminalServerController.TimeIsInForSendAllReeferData -= new EventHandler(terminalServerController_TimeIsInForSendAllReeferData);
                    terminalServerController.PlanningMessageExchanged -= new EventHandler<PlanningSystemEventArgs>(terminalServerController_PlanningMessageExchanged);
                    TerminalServerEnabled = false;
				}
			}
		}

		void BusinessInstance_NewAlarm(object sender, NewAlarmEventArgs e)
		{
			// Only alarms owned by a container are forwarded, and only when settings exist and
			// SendAlarms is on. Each alarm sends one monitor message straight away, with no delay.
			IReeferContainer cont = e.NewAlarm.Owner as IReeferContainer;
			if (cont != null && terminalServerController.CurrentSettings != null && terminalServerController.CurrentSettings.SendAlarms)
			{
				DateTime time = ValrerenTime.Now;
				if (terminalServerController.CurrentSettings.StampByUTC)
					time = ValrerenTime.UtcNow;

				ReeferMonitorMessage outMessage = new ReeferMonitorMessage
				{
					ClientId = Guid.Empty,
					Attributes = new Domain.TechnicalServices.DataInterchange.Messages.Fragments.Attributes(cont),
					ExtAttributes = new Domain.TechnicalServices.DataInterchange.Messages.Fragments.ExtAttributes(cont),
					TimeOfActivity = time,
					Ident = new Domain.TechnicalServices.DataInterchange.Messages.Fragments.Ident(cont.Name),
                    FirstCommunication = (cont as ReeferContainer).FirstComm,
					LastCommunication = (cont as ReeferContainer).LastComm
				};
				terminalServerController.SendMessage(outMessage);
			}
		}

		private void TerminalServer_OnTcpConnectionEstablished()
		{
			// Recording that a connection has happened lets a later loss raise the terminal server
			// alarm.
			TerminalServerEverConnected = true;
			// A new connection clears both the terminal server alarm and the delayed communication
			// alarm, and marks the planning system as connected in the statistics.
			TerminalServer_AlarmUpdate(false);
            (m_Statistics as Valreren.Business.Stats.Statistics).PlanningSystemConnected = true;
		}

		private void TerminalServer_OnTcpConnectionsLost()
		{
			// The alarm is raised only if a connection has existed since the last enable.
			TerminalServer_AlarmUpdate(true);
            (m_Statistics as Valreren.Business.Stats.Statistics).PlanningSystemConnected = false;
		}

        /// <summary>
        /// Called from RDC when a setting has changed
        /// </summary>
		public void TerminalServer_SetSettings()
        {
            // If either planning interface option is off, the stored settings are forced to
            // disabled. This runs before the lock, so the branch below then takes the disable
            // path.
            if (!JALBERIO.ValreRen.Options.OptionControl.OptionEnabled(Valreren.Utilities.ConfigOptions.PlanningInterface) || !JALBERIO.ValreRen.Options.OptionControl.OptionEnabled(Valreren.Utilities.ConfigOptions.PlanningInterfaceServer))
                m_Settings.TerminalServerSettings.ServerEnabled = false;
		    lock (terminalServerController)
			{
				if (m_Settings.TerminalServerSettings.ServerEnabled == true)
				{
					// The controller receives the new settings in both branches, before handlers
					// are attached or removed.
					terminalServerController.Update(m_Settings.TerminalServerSettings);
					TerminalServer_Enable();
                    // After enabling, the alarm state follows the connection flag kept in the
                    // statistics: the alarm is raised if that flag says the planning system is not
                    // connected.
                    TerminalServer_AlarmUpdate(!(m_Statistics as Valreren.Business.Stats.Statistics).PlanningSystemConnected);
				}
				else
				{
                    terminalServerController.Update(m_Settings.TerminalServerSettings);
                    TerminalServer_Disable();
					// A disabled server leaves no terminal server or communication alarm behind.
					TerminalServer_AlarmUpdate(false);
				}
            }
		}

        /// <summary>
        /// Called from RDC to reload all data from TCMS
        /// </summary>
	    public void ReloadAllDataFromPlanningSystem()
        {
            ReloadAllReeferDataMessage reloadAllDataMessage = new ReloadAllReeferDataMessage();
            reloadAllDataMessage.ClientId = Guid.Empty;
            // This request is always stamped with local time, whatever StampByUTC is set to.
            reloadAllDataMessage.TimeOfActivity = ValrerenTime.Now;

            terminalServerController.SendMessage(reloadAllDataMessage);
        }

        /// <summary>
        /// Called from RDC to send all data to TCMS
        /// </summary>
        public void SendAllDataToPlanningSystem()
        {
            terminalServerController.SendAllReeferDataNow();
        }

		private void TerminalServer_AlarmUpdate(bool inAlarm)
		{
			if (inAlarm)
			{
				// A loss report with no earlier connection does nothing, so a server that never
				// connected raises no terminal server alarm.
				if (TerminalServerEverConnected)
				{
					AlarmBroker.BusinessInstance.UpdateAlarm(TerminalServer_AlarmKey, terminalServerController, true, AlarmCreator.Planning, AlarmCreator.Planning.ToString());
				}
			}
			else
			{
				AlarmBroker.BusinessInstance.UpdateAlarm(TerminalServer_AlarmKey, terminalServerController, false, AlarmCreator.Planning, AlarmCreator.Planning.ToString());

				AlarmKey comAlarm = new AlarmKey(AlarmGroupEnum.Communication, 0);

                // Clearing also ends the delayed communication alarm raised when the server was
                // enabled.
                AlarmBroker.BusinessInstance.UpdateDelayedAlarm(comAlarm, terminalServerController, 0, 0, false, AlarmCreator.Planning, AlarmCreator.Planning.ToString());
			}
		}
		#endregion

		#region ICorrectable implementation
		public string CorrectContID(string contID)
		{
			string retValue = contID;
			// IDs must be 10 or 11 characters long. An 11-character ID is returned unchanged
			// unless its last character is '0', and in that case the check digit is worked out
			// again.
			if(contID == null)
				throw new ArgumentException("got null cont ID");
			if(contID.Length < 10)
				throw new ArgumentException("contid must be at least 10 bytes");
			if(contID.Length > 11)
				throw new ArgumentException("contid must be at most 11 bytes");
			if(contID.Length == 11 && contID[10] != '0')
				return retValue;
			int sum = 0;
			int mulValue = 1;
			// Each of the first ten characters is given a value and weighted by 1, 2, 4 and so on
			// up to 512. Digits count as themselves, 'A' as 10, 'B' to 'K' as 12 to 21, and 'L' to
			// 'U' as 23 to 32. Any other character counts as 34 plus its distance from 'V'.
			for (int i = 0; i < 10; i ++)
			{
				char actChar = contID[i];
				if(actChar >= '0' && actChar <= '9')
					sum += mulValue * ((int)actChar - '0');
				else if(actChar == 'A')
					sum += mulValue * 10;
				else if(actChar >= 'B' && actChar <= 'K')
					sum += mulValue * ((int)actChar - 'B' + 12);
				else if(actChar >= 'L' && actChar <= 'U')
					sum += mulValue *((int)actChar - 'L' + 23);
				else
					sum += mulValue *((int)actChar - 'V' + 34);
				mulValue *= 2;
			}
			// The check digit is the sum mod 11, then mod 10, so a remainder of 10 becomes '0'.
			// For example, "0000000001" sums to 1×512 = 512, and 512 mod 11 = 6, which gives
			// "00000000016".
			char digit = (char)(sum % 11 % 10 + (int)'0');
			retValue = contID.Substring(0,10) + digit;
			return retValue;
		}
		#endregion

		#region Get container counts
		/// <summary>
		/// The ref counters are only incremented and never reset, so callers must pass zeros or the
		/// counts will add onto earlier totals. testString is appended to and never replaced.
		/// </summary>
		public void GetContainerCounts(ref int NoOfContainers,
			ref int NoOfPCTContainers,
			ref int NoOfCommContainers,
			ref int NoOfContainersWithData,
			ref int NoOfCommContainersWithData,

			ref int NoOfContainersMissingModem,
			ref int NoOfContainersShouldHaveModem,
			ref int NoOfContainersNoController,
			ref int NoOfLOSUcontainersWithData,
			ref int NoOfObsoleteContainers,
			ref int NoOfRDCmonitoredContainers,
			ref int NoOfPCTmonitoredContainers,
			ref int NoOfPlannedContainers,
			ref int NoOfHiddenContainers,
			ref int NoOfLoggedInContainers,
			ref int NoOfFourpoleMonitoredContainers,

			bool doReturnTestString,
			ref string testString)
		{
			string retvalPCT = string.Empty;
			string retvalYellow = string.Empty;
			string retvalOrange = string.Empty;
			string retvalWhite = string.Empty;
			string retvalBlue = string.Empty;
			string retvalPurple = string.Empty;
            string retvalLoggedIn = string.Empty;

			foreach (ReeferContainer rEReeferContainer in brokerObjects_)
			{
				bool isPCT = rEReeferContainer.IsPCT();
				bool hasData = rEReeferContainer.HasData();
				bool isOnline = rEReeferContainer.Online;
                // A container counts as logged in once it has any first-communication time other
                // than DateTime.MinValue.
                bool hasFirstComm = rEReeferContainer.FirstComm != DateTime.MinValue;
				NoOfContainers++;
				if(isPCT)
					NoOfPCTContainers++;
				if(isOnline)
				{
					NoOfCommContainers++;
					if(hasData)
						NoOfCommContainersWithData++;
				}
				if(hasData)
					NoOfContainersWithData++;
				bool ar, as_, by, ca, cc, cs, di, dn, do_, dp, fn, id;
				// The colour flags come from the container. The counts use ca, cc, cs, di, dn,
				// do_, dp, id and by.
				rEReeferContainer.GetColourIndicationInfo(
					out ar, 
					out as_, 
					out by, 
					out ca, 
					out cc, 
					out cs, 
					out di, 
					out dn, 
					out do_, 
					out dp, 
					out fn,
					out id);

				if(ca)
				{
					NoOfContainersMissingModem = NoOfContainersMissingModem +1;
					// Containers on an extra plug are counted in every category but left out of
					// the colour lists. Instead they appear only in the hidden (purple) list.
					if(doReturnTestString && !rEReeferContainer.IsOnExtraPlug)
                        retvalWhite += rEReeferContainer.ContainerID + "\n";
				}
				if(cc)
				{
					// The cc and cs flags both add to the light blue list, so a container with
					// both flags appears there twice.
					NoOfContainersShouldHaveModem = NoOfContainersShouldHaveModem + 1;
					if(doReturnTestString && !rEReeferContainer.IsOnExtraPlug)
						retvalBlue += rEReeferContainer.ContainerID + "\n";
				}
				if(cs)
				{
					NoOfContainersNoController = NoOfContainersNoController + 1;
					if(doReturnTestString && !rEReeferContainer.IsOnExtraPlug)
						retvalBlue += rEReeferContainer.ContainerID + "\n";
				}
				if(di)
					NoOfLOSUcontainersWithData = NoOfLOSUcontainersWithData + 1;
				if(dn)
				{
					NoOfObsoleteContainers = NoOfObsoleteContainers + 1;
					if(doReturnTestString  && !rEReeferContainer.IsOnExtraPlug)
						retvalOrange += rEReeferContainer.ContainerID + "\n";
				}

				if(do_)
				{
					// The do_ flag feeds the list headed as lighter green, and the dp flag feeds
					// the list headed as darker green.
					NoOfRDCmonitoredContainers = NoOfRDCmonitoredContainers + 1;
					if(doReturnTestString && !rEReeferContainer.IsOnExtraPlug)
						retvalYellow += rEReeferContainer.ContainerID + "\n";
				}
				if(dp)
				{
					NoOfPCTmonitoredContainers = NoOfPCTmonitoredContainers + 1;
					if(doReturnTestString && !rEReeferContainer.IsOnExtraPlug)
						retvalPCT += rEReeferContainer.ContainerID + "\n";
				}
				if(id)
					NoOfFourpoleMonitoredContainers = NoOfFourpoleMonitoredContainers + 1;

				if(by)
					NoOfPlannedContainers = NoOfPlannedContainers + 1;

				if(rEReeferContainer.IsOnExtraPlug)
				{
					NoOfHiddenContainers = NoOfHiddenContainers + 1;
					if(doReturnTestString)
                        retvalPurple += rEReeferContainer.ContainerID + "\n";
				}

				if (hasFirstComm)
				{
                    NoOfLoggedInContainers = NoOfLoggedInContainers + 1;
                    if (doReturnTestString)
                        retvalLoggedIn += rEReeferContainer.ContainerID + "\n";
				}
            }
			if(doReturnTestString)
			{
				// Each section gets a header line and either its IDs, one per line, or "//None".
				// The section order is fixed.
				testString = testString + "//Darker green containers:\n";
				if(retvalPCT.Equals(string.Empty))
					testString = testString + "//None\n";
				else
					testString = testString + retvalPCT;
				testString = testString + "//Lighter green containers:\n";
				if(retvalYellow.Equals(string.Empty))
					testString = testString + "//None\n";
				else
					testString = testString + retvalYellow;
				testString = testString + "//Orange containers:\n";
				if(retvalOrange.Equals(string.Empty))
					testString = testString + "//None\n";
				else
					testString = testString + retvalOrange;
				testString = testString + "//White containers:\n";
				if(retvalWhite.Equals(string.Empty))
					testString = testString + "//None\n";
				else
					testString = testString + retvalWhite;
				testString = testString + "//Light blue containers:\n";
				if(retvalBlue.Equals(string.Empty))
					testString = testString + "//None\n";
				else
					testString = testString + retvalBlue;
				testString = testString + "//Hidden containers due to license limitation:\n";
				if(retvalPurple.Equals(string.Empty))
					testString = testString + "//None\n";
				else
					testString = testString + retvalPurple;
                testString = testString + "//Logged in containers:\n";
                if (retvalLoggedIn.Equals(string.Empty))
                    testString = testString + "//None\n";
                else
                    testString = testString + retvalLoggedIn;
			}

		}
		#endregion

		#region Alarms
		public string GetRDCalarmText(IReeferContainer cont)
		{
			// Alarms are looked up only when the container's own Alarms list is non-empty. The
			// text returned is from the first alarm that was created by RDC and is Config alarm
			// number 3. Otherwise the result is an empty string.
			if(cont.Alarms.Count > 0)
			{
                List<Business.Alarms.IAlarmBusiness> alarms = AlarmBroker.BusinessInstance.GetAllAlarmsForOwner(cont);
                foreach (Business.Alarms.IAlarmBusiness alarmB in alarms)
				{
                    IAlarm alarm = alarmB as IAlarm;
                    if (alarm != null &&
                        alarm.AlarmCreator == AlarmCreator.RDC &&
						alarm.Key.Group.Value == (int)AlarmGroupEnum.Config && alarm.Key.AlarmNo == 3)
						return alarm.AlarmText;
				}
			}
			return "";
		}

        public List<IAlarm> GetAlarmsForContainer(Valreren.Framework.Business.Interfaces.IReeferContainer cont)
        {
            List<Valreren.Framework.Business.Interfaces.IAlarm> ret = new List<Valreren.Framework.Business.Interfaces.IAlarm>();

            List<Business.Alarms.IAlarmBusiness> alarms = AlarmBroker.BusinessInstance.GetAllAlarmsForOwner(cont);
            foreach (Business.Alarms.IAlarmBusiness alarmB in alarms)
            {
                // Alarm business objects that do not also implement IAlarm are left out of the
                // result.
                IAlarm alarmI = alarmB as IAlarm;
                if (alarmI != null)
                    ret.Add(alarmI);
            }

            return ret;
        }

        public bool UpdateAlarmsForContainer(Valreren.Framework.Business.Interfaces.IReeferContainer cont, List<Valreren.Framework.Business.Interfaces.AlarmKey> alarms, AlarmCreator creator)
	    {
            // This snapshot is taken before any change and is used by both passes below. It syncs
            // the container's alarms with the given key list.
            List<Business.Alarms.IAlarmBusiness> alarmBs = AlarmBroker.BusinessInstance.GetAllAlarmsForOwner(cont);


            List<Valreren.Framework.Business.Interfaces.AlarmKey> removeAlarms = new List<Valreren.Framework.Business.Interfaces.AlarmKey>();
            foreach (Business.Alarms.IAlarmBusiness alarmB in alarmBs)
            {
                IAlarm alarm = alarmB as IAlarm;

                // Any current alarm whose key is not in the list is cleared, whatever its creator,
                // except Config alarm number 3. That alarm is kept, so GetRDCalarmText still finds
                // it.
                if (alarm != null && 
                    !alarms.Contains(alarm.Key) && 
                    !(alarm.Key.Group.Value == (int)AlarmGroupEnum.Config && alarm.Key.AlarmNo == 3))
                    removeAlarms.Add(alarm.Key);
            }

            foreach (Valreren.Framework.Business.Interfaces.AlarmKey key in removeAlarms)
            {
                AlarmParamsTemplate temp = AlarmParamsFactory.GetTemplate(key);
                // Keys with a template that has a priority are cleared through UpdateAlarm. Others
                // are cleared through UpdateAlarmDynamic with priority A.
                if(temp != null && temp.Priority != null)
                    AlarmBroker.BusinessInstance.UpdateAlarm(key, cont, false, creator, "");
                else
                    AlarmBroker.BusinessInstance.UpdateAlarmDynamic((AlarmGroupEnum)key.Group.Value, key.AlarmNo, cont, false, creator, AlarmPriorityEnum.A, "");

            }
            string creatorString = creator.ToString();
            // Alarms raised by RDC carry the text "RDC User". Other creators carry their enum
            // name.
            if (creator == AlarmCreator.RDC)
                creatorString = "RDC User";

            List<Valreren.Framework.Business.Interfaces.AlarmKeyNumeric> planAlarms = new List<Valreren.Framework.Business.Interfaces.AlarmKeyNumeric>();

            foreach (Valreren.Framework.Business.Interfaces.AlarmKey key in alarms)
            {
                // Every requested key is stored in numeric form, whether or not it is raised here.
                // Duplicates in the input are stored twice.
                planAlarms.Add(new Valreren.Framework.Business.Interfaces.AlarmKeyNumeric(key.Group.Value, key.AlarmNo));

                bool foundInList = false;
                // A key is matched against the first snapshot by group value and alarm number. For
                // example, with current alarms {X, Config/3} and requested {Y}: X is cleared,
                // Config/3 stays, and Y is raised.
                foreach (Business.Alarms.IAlarmBusiness alarmB in alarmBs)
                    if (alarmB.Key.Group.Value == key.Group.Value && alarmB.Key.AlarmNo == key.AlarmNo)
                    {
                        foundInList = true;
                        break;
                    }

                if (!foundInList)
                {
                    AlarmParamsTemplate temp = AlarmParamsFactory.GetTemplate(key);
                    if (temp != null && temp.Priority != null)
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, cont, true, creator, creatorString);
                    else
                        AlarmBroker.BusinessInstance.UpdateAlarmDynamic((AlarmGroupEnum)key.Group.Value, key.AlarmNo, cont, true, creator, AlarmPriorityEnum.A, creatorString);
                }
            }

            (cont as Valreren.Business.Slaves.ReeferContainer).RDCalarms.RDCalarms = planAlarms;

	        // The result is always true.
	        return true;
	    }

        #endregion

        public bool UpdateControllerGroup(int group, IReeferContainer cont)
        {
            (cont as ReeferContainer).ControllerGroup = group;
            // The group is set with no validation, and the result is always true.
            return true;
        }

        #region Service only methods
        /// <summary>
        /// Deletes all containers. Just for service mode. Not used in real installations
        /// </summary>
        public void DeleteAllContainers(bool force)
        {
            // All IDs are gathered first and deleted afterwards, so the container collection is
            // not changed while it is being enumerated.
            List<string> contIDs = new List<string>();
            IEnumerator<IReeferContainer> cEnum = (IEnumerator<IReeferContainer>)GetContainers().GetEnumerator();
            while (cEnum.MoveNext())
            {
                contIDs.Add(cEnum.Current.ContainerID);
            }
            // The force flag is passed through, and the third argument is false.
            DeleteContainers(contIDs, force, false);
        }

        /// <summary>
        /// Returns all containers present with datapoint 5001 (location) !=null. Is equal to how GALDALOR chooses which containers to monitor
        /// </summary>
        public string[] GetPresentContainersWithLocation()
        {
            List<string> retCont = new List<string>();

            IEnumerator<IReeferContainer> cEnum = (IEnumerator<IReeferContainer>)GetContainers().GetEnumerator();
            while (cEnum.MoveNext())
            {
                // A container is included only when its UnitPosition data point value is non-null.
                if (cEnum.Current.GetDataPointValue(ContainerDataPoint.UnitPosition) != null)
                    retCont.Add(cEnum.Current.ContainerID);
            }

            // The list is copied into a new array of the same length, in enumeration order.
            string[] retArray = new string[retCont.Count];
            retCont.CopyTo(retArray);
            
            return retArray;
        }
        #endregion
    }
}
