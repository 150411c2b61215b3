/*
 * Part of the reefer container broker that creates container records on demand, hands load-data
 * files and walk-route requests to the load-data handler and plan generator, and turns PLS events
 * into container datapoint updates and PLS orders. Online and offline events feed
 * ContainerPlugStatusChanged, which counts plugged containers and, above the configured maximum,
 * gives each extra plug a PlugTimer. A periodic timer ticks those PlugTimers until they raise
 * container and system alarms. Plug counters, the timer list and container lookups share the
 * broker's object lock. A container ID seen again after removal gets its last known location back
 * from the recently-deleted list, marked as deleted.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Valreren.Business.Interfaces;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Business.Stats;
using Valreren.Framework.Utilities;
using Valreren.Business.Slaves;
using Valreren.Business.Telegrams;
using ContainerPlanModel.Generator;
using ContainerPlanModel;
using Valreren.Business.PLS;
using Valreren.Domain.DataInterChange.FileBasedGALDALORData;
using ValrerenTimeHandling;
using LGPRSserver;

namespace Valreren.Business.Broker
{
	public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>,IReeferContainerBrokerBusiness
	{
		/// <summary>
		/// Finds a container by ID or creates it, reporting creation through createdNew. The
		/// recently-deleted cleanup choice decides whether the ID is removed from that list before
		/// the lookup or whether true is passed to GetLastKnownLocationForContainer afterwards.
		/// </summary>
		private ReeferContainer GetNewOrExistingBasic(string containerID, ref bool createdNew, RecentlyDeletedListCleanup recentlyDeletedListCleanup)
		{
			// The Before cleanup runs outside the broker lock, ahead of the lookup.
			if (recentlyDeletedListCleanup == RecentlyDeletedListCleanup.Before)
				m_RecentlyDeletedContainers.RemoveContainer(containerID);

			ReeferContainer theContainer = null;

			// Lookup and creation share one lock, so two callers with the same new ID cannot both
			// create a record.
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			{
				createdNew = false;
				IReeferContainer thisContainer = GetContainerFromContainerId(containerID);

				if (thisContainer == null)
				{
					// A new record gets Guid.Empty here and is keyed by the container ID.
					theContainer = brokerObjects_.GetNewOrExisting<ReeferContainer>(Guid.Empty, containerID);
					createdNew = true;

					string lastKnownLocation = string.Empty;

					if (m_RecentlyDeletedContainers != null)
					{
						// The second argument is true only for the After cleanup, as used by
						// HandleEvent_SlaveOnline.
						lastKnownLocation = m_RecentlyDeletedContainers.GetLastKnownLocationForContainer(containerID, recentlyDeletedListCleanup == RecentlyDeletedListCleanup.After);

						if (!string.IsNullOrEmpty(lastKnownLocation))
						{
							// "E0" represents a location in a feeder bay. This location should not go on the recently deleted list
							if (lastKnownLocation != "E0")
								theContainer.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Location, AddDeletedIndicator(lastKnownLocation));
						}
					}

					// Logs the creation with the restored location, or an empty string when none
					// was found.
					RcGeneralEvent theEvent = new RcGeneralEvent(
						RcGeneralEvent.RcEventTypes.NotAssigned, 
						"Container data record creation",
						"",
						"",
						"",
						RcGeneralEvent.RcEventScopes.Slave, 
						theContainer.Id,
						containerID, 
						lastKnownLocation,
						RcGeneralEvent.RcEventTriggers.LoadData, 
						"ReeferContainerBroker");

					RcEventLogBroker.GetInstance().RcSubmitEvent(theEvent);

					// Each new container takes its modem-expected flag from the equipment service,
					// and the LGPRS broker is then told about the new ID.
					var ei = EquipmentService.GetEquiptmentInfo(theContainer.ContainerID);
					theContainer.UpdateDatapointValue(ContainerDataPoint.Generic_Internal_ModemExpected, ei.ModemExpected);
					LGPRSbroker.Instance.ContainerCreated(containerID);
				}
				else
				{
					theContainer = (ReeferContainer)thisContainer;
				}
			}

			return theContainer;
		}

		/// <summary>
		/// Always uses the Before cleanup. This is the creation callback attached to the load-data
		/// handler in initializeLoadDataHandler.
		/// </summary>
		public ReeferContainer GetNewOrExisting(string containerID, out bool createdNew, bool creatingFromPlanningData)
		{
			createdNew = false;
			ReeferContainer theContainer = GetNewOrExistingBasic(
				containerID, 
				ref createdNew, 
				RecentlyDeletedListCleanup.Before);
			return theContainer;
		}

		/// <summary>
		/// Returns null for an unknown ID. The direct cast throws InvalidCastException if the
		/// stored object is not a ReeferContainer.
		/// </summary>
		private ReeferContainer GetExisting(string containerID)
		{
			IReeferContainer thisContainer = GetContainerFromContainerId(containerID);
			return (ReeferContainer)thisContainer;
		}

		public IReeferContainer IGetExisting(string containerID)
		{
			return GetContainerFromContainerId(containerID);
		}

		private void initializeLoadDataHandler()
		{
			// Attaches the create, delete-missing and present-containers callbacks first, then
			// initializes the handler.
			LoadDataHandler.Handle.Attach(GetNewOrExisting, DeleteMissing, GetPresentContainersWithLocation);
            LoadDataHandler.Handle.initializeLoadDataHandler();
		}

		#region IReeferContainerBrokerBusiness Members

		/// <summary>
		/// Packs the file and its import settings into a non-blocking job and queues it. The
		/// returned text only confirms acceptance, not the import result.
		/// </summary>
		public string HandleLoadData(byte[] rawLoadData, string fileName, LoadDataImportStrictnesses strictness, LoadDataImportLocationRequirements locationRequirement, LoadDataImportBadSetpointResults badSetpointResult, LoadDataImportErrorAlarmSettings importErrorAlarmSetting, string requesterID)
		{
			LoadDataJob theJob = new LoadDataJob(rawLoadData, requesterID);
			theJob.status.Strictness = strictness;
			theJob.status.LocationRequirement = locationRequirement;
			theJob.status.BadSetpointResult = badSetpointResult;
			theJob.status.ImportErrorAlarmSetting = importErrorAlarmSetting;
			theJob.status.FileName = fileName;
			theJob.blockingCall = false;
			LoadDataHandler.Handle.HandleLoadData(theJob);

			// Note that the return value is deliberately different depending on whether this is or isn't a blocking call,
			// so don't try to presume the call in question is non-blocking.
			return "Job accepted";
		}

		/// <summary>
		/// Rebuilds the container plan from current locations and stores it as the default walk
		/// route.
		/// </summary>
		public void RecalcWalkRoute()
		{
			ContainerPlan thePlan = GenerateContainerPlan();
			CreateAndStoreWalkRoute(thePlan, RDCwalkRoute.DefaultWalkRouteTypes.Default, null, "DefaultWalkRoute", true);
		}

		/// <summary>
		/// Builds one PositionAndSize per distinct location. The size comes from the bay number in
		/// the first two characters: an odd bay means 20 ft and an even bay 40 ft. For example,
		/// "031204" gives bay 3, so 20 ft, and "041204" gives bay 4, so 40 ft.
		/// </summary>
		private ContainerPlan GenerateContainerPlan()
		{
			IEnumerable<IReeferContainer> allContainers = GetAll();

			Dictionary<string, PositionAndSize> presentPositionsAndSizes = new Dictionary<string, PositionAndSize>();

			foreach (IReeferContainer thisContainer in allContainers)
			{
				try
				{
					object location = thisContainer.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location);

					if (location != null)
					{
						// Note that we don't care about incomplete coordinates :
						// containers which are only known to lower or upper deck
						// are irrelevant when generating the walk route: we only
						// care about containers somewhere in E0.

						PositionAndSize positionAndSize = new PositionAndSize();
						positionAndSize.Position = (string)location;
						positionAndSize.Size = SizeInFeet.Feet40;

						// Byte.Parse throws on a short or non-numeric prefix, and the empty catch
						// below then skips that container.
						byte bay = Byte.Parse(positionAndSize.Position.Substring(0, 2));

						if (bay % 2 == 1)
							positionAndSize.Size = SizeInFeet.Feet20;

						// Keyed by position, so two containers reporting the same location leave
						// one entry, the last one seen.
						presentPositionsAndSizes[positionAndSize.Position] = positionAndSize;
					}
				}
				catch (Exception)
				{
				}

			}

			List<PositionAndSize> positions = new List<PositionAndSize>(presentPositionsAndSizes.Values);
			return Generator.GenerateContainerPlan(positions, PositionFormat.BBBRRTT, false);
		}

		public void CheckPeriodicLoadSetting()
		{
			LoadDataHandler.Handle.CheckPeriodicLoadSetting();
		}

		public bool VerifyLoadDataPath(string path)
		{
			return LoadDataHandler.Handle.VerifyPath(path);
		}
        
		#endregion
		#region Container plug status handling

		/// <summary>
		/// Runs once, guarded by m_PlugFirstTime. Toggling from the initial count of 0 sets the
		/// normal overlap count. The timer is created with its interval in milliseconds but not
		/// started; ContainerPlugStatusChanged starts it when the first over-limit plug gets a
		/// PlugTimer.
		/// </summary>
		private void InitPlugLimitHandling()
		{
			if (!m_PlugFirstTime)
				return;

			TogglePlugLimitingTest();
			int interval = c_PlugTimerInterval * 1000;
			m_MaxPlugTimer = new Timer(interval);
			m_MaxPlugTimer.Elapsed += new ElapsedEventHandler(PlugTimerOnceA20seconds);
			m_PlugFirstTime = false;
		}

		/// <summary>
		/// Makes sure statistics are loaded, because the system alert writes PlugLimitationActive
		/// on them, then simulates a plug change.
		/// </summary>
		public void ContainerPlugStatusChanged_UseForTestOnly(bool pluggedIn, string containerID)
		{
			if (m_Statistics == null)
				m_Statistics = StatisticsBroker.BusinessInstance.GetStatistics();

			ContainerPlugStatusChanged(pluggedIn, containerID);
		}

		/// <summary>
		/// Keeps m_ContainersOnlineCount and the PlugTimer list in step with plug-ins and
		/// plug-outs. The using statement without braces wraps the whole if/else that follows.
		/// </summary>
		private void ContainerPlugStatusChanged(bool pluggedIn, string containerID)
		{
			// The plug timers are guarded by the broker's list lock, which the container lookups
			// below take too and callers such as DeleteContainers already hold.
			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			if (pluggedIn)
			{
				m_ContainersOnlineCount++;

				// For example, with a maximum of 250, the 251st plug-in makes the count 251 and
				// gets a PlugTimer.
				if (m_ContainersOnlineCount > SystemSettingsBroker.ClientInstance.MaxNumberOfReefers)
				{
					InitPlugLimitHandling();

					// THis plug may be handled already (i.e. there may be an existing timer)
					bool processThisPlug;

					if (m_PlugTimers.Count > 0)
					{
						processThisPlug = (m_PlugTimers.Find(plugTimer => (plugTimer.ContainerID == containerID)) == null);
					}
					else
						processThisPlug = true;

					if (!processThisPlug)
					{
						// A container that already has a PlugTimer was counted before, so this
						// plug-in's increment is undone.
						m_ContainersOnlineCount--;
					}
					else
					{
						PlugTimer timer = new PlugTimer(containerID);
						m_PlugTimers.Add(timer);

						if (!m_MaxPlugTimer.Enabled)
							m_MaxPlugTimer.Start();
					}
				}
			}
			else
			{
				// Clamped at zero so that extra offline events cannot drive the count negative.
				m_ContainersOnlineCount--;

				if (m_ContainersOnlineCount < 0)
					m_ContainersOnlineCount = 0;

				if (m_PlugTimers.Count > 0)
				{
					// THis may be a plug that caused alarms earlier.
					// If so, it has a plug timer
					PlugTimer timer = m_PlugTimers.Find(plugTimer => (plugTimer.ContainerID == containerID));

					if (timer != null)
					{
						// If an alarm has been given by this plug remove the alarm
						m_PlugTimers.Remove(timer);
						IReeferContainer abstractSlave = GetContainerFromContainerId(containerID);
						ReeferContainer slave = abstractSlave as ReeferContainer;
						// The container alert is always cleared. The system alert is only released
						// if this timer had reached alarm, because only alarms raised the system
						// counter.
						HandlePlugLimitingContainerAlert(slave, false);
						if (timer.InAlarm)
							HandlePlugLimitingSystemAlert(false);
					}
					else
					{
						// We just plugged out, so take one off the alarm containers.
						// We must remove the oldest one still present

						int oldestTime = -1;
						// With no timer of its own, the unplugged container frees a slot. The
						// timer with the highest TimerCount is dropped; oldestTime starts at -1 so
						// any timer qualifies, and on a tie the first in list order wins.
						PlugTimer oldestPlugTimer = null;

						foreach (PlugTimer aTimer in m_PlugTimers)
							if (aTimer.TimerCount > oldestTime)
							{
								oldestTime = aTimer.TimerCount;
								oldestPlugTimer = aTimer;
							}

						if (oldestPlugTimer != null)
						{
							IReeferContainer abstractSlave = GetContainerFromContainerId(oldestPlugTimer.ContainerID);
							ReeferContainer slave = abstractSlave as ReeferContainer;
							HandlePlugLimitingContainerAlert(slave, false);
							// The system counter is decremented here whatever the timer's state,
							// but HandlePlugLimitingSystemAlert ignores a decrement once the
							// counter is zero.
							HandlePlugLimitingSystemAlert(false);
							m_PlugTimers.Remove(oldestPlugTimer);
						}
					}


					// The periodic timer stops once no PlugTimers remain and restarts on the next
					// over-limit plug.
					if (m_PlugTimers.Count == 0)
						m_MaxPlugTimer.Stop();
				}
			}
		}

		/// <summary>
		/// On each tick, every PlugTimer below the maximum count is advanced. The tick on which it
		/// reaches the maximum marks it InAlarm and raises the container and system alerts exactly
		/// once; for example, with a count of 6 that happens on the sixth tick after the plug was
		/// recorded.
		/// </summary>
		private void PlugTimerOnceA20seconds(object sender, ElapsedEventArgs e)
		{
			if (m_PlugTimers.Count == 0)
				return;

			using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
			foreach (PlugTimer plugTimer in m_PlugTimers)
			{
				// We stop if the max count has been reached because we want to keep the old plug timer, which
				// may cause an alarm if it plugs out.
				if (plugTimer.TimerCount < c_MaxPlugOverlapCount)
				{
					plugTimer.TimerCount++;

					if (plugTimer.TimerCount == c_MaxPlugOverlapCount)
					{
						plugTimer.InAlarm = true;
						IReeferContainer abstractSlave = GetContainerFromContainerId(plugTimer.ContainerID);
						ReeferContainer slave = abstractSlave as ReeferContainer;

						HandlePlugLimitingContainerAlert(slave, true);
						HandlePlugLimitingSystemAlert(true);
					}
				}
			}
		}

		/// <summary>
		/// Sets the container's extra-plug flag and raises or clears its alarm under the shared
		/// key. Does nothing for a null container, such as an ID that no longer resolves.
		/// </summary>
		private void HandlePlugLimitingContainerAlert(ReeferContainer cont, bool inAlarm)
		{
			if (cont == null)
				return;

			// Display the alert symbol on the container
			cont.IsOnExtraPlug = inAlarm;

			// To avoid creating a new scheme for this alarm, which presumably means creating a whole class of alarms, we use
			// an existing not-yet-in-use scheme and simply overload values in that. However, by making a copy of the alarm
			// key, we don't risk ever accessing this alarm directly by using AlarmKeys.PostCleaningGlitch;
			// all access must therefore be via AlarmKey, and we've included a big warning which will prevent that in the future.
			AlarmKey key = new AlarmKey(AlarmGroupEnum.AlarmGroup_Container, (int)SystemAlarm.PostCleaningGlitch);

			AlarmBroker.BusinessInstance.UpdateAlarm(key,
													 cont,
													 inAlarm, AlarmCreator.ReeferContainerBroker, AlarmCreator.ReeferContainerBroker.ToString());
		}

		/// <summary>
		/// Reference-counts containers in plug alarm. The system alarm and the statistics flag are
		/// set only when the counter goes from 0 to 1, and cleared only when it returns to 0. For
		/// example, two alarms give a count of 2; clearing one leaves the alarm active, and
		/// clearing the second removes it.
		/// </summary>
		private void HandlePlugLimitingSystemAlert(bool oneMore)
		{
			if (oneMore)
			{
				if (m_ContainersTooManyCount <= 0)
				{
					AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.AlarmGroup_System,
															 (int)SystemAlarm.ContainerCountOver250,
															 m_PlugMaxOwner,
															 true, AlarmCreator.ReeferContainerBroker, AlarmCreator.ReeferContainerBroker.ToString());

					((Statistics)m_Statistics).PlugLimitationActive = true;
				}

				m_ContainersTooManyCount++;
			}
			else
				if (m_ContainersTooManyCount > 0)
				{
					m_ContainersTooManyCount--;

					if (m_ContainersTooManyCount == 0)
					{
						AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.AlarmGroup_System,
																 (int)SystemAlarm.ContainerCountOver250,
																 m_PlugMaxOwner,
																 false, AlarmCreator.ReeferContainerBroker, AlarmCreator.ReeferContainerBroker.ToString());

						((Statistics)m_Statistics).PlugLimitationActive = false;
					}
				}
		}
		/// <summary>
		/// Switches between the normal overlap count and a test count of 6, returning true when
		/// test mode is now active. A count of 0 (first call) or 6 selects the normal value. For
		/// example, an overlap time of 10 with 60 seconds per minute and a 20 s interval would give
		/// 10*60/20 = 30 ticks.
		/// </summary>
		public bool TogglePlugLimitingTest()
		{
			if (c_MaxPlugOverlapCount == 0 || c_MaxPlugOverlapCount == 6)
			{
				c_MaxPlugOverlapCount = (c_MaxPlugOverlapTime * c_MaxPlugSecondsAminute) / c_PlugTimerInterval;
				return false;
			}
			else
			{
				// Pretty low value.
				c_MaxPlugOverlapCount = 6;
				return true;
			}
		}
		#endregion
		#region PLS Communication

		/// <summary>
		/// Initializes LGPRS every time, but only replays existing containers to the LGPRS broker
		/// if no node existed beforehand.
		/// </summary>
		public void EnableLGPRS()
		{
            // Read before InitializeLGPRS, because afterwards the node would exist.
            bool creating = LGPRSbroker.Instance.GetLGPRSnode() == null;            

            LGPRSbroker.Instance.InitializeLGPRS();

			if (!creating)
				return;

			IEnumerable<IReeferContainer> allContainers = GetAll();

			// For each container, notify the LGPRS broker that the container exists
			// and that it wasn't created by the broker itself
			foreach (IReeferContainer container in allContainers)
			{
				// Only containers with a DataExpected datapoint and a DateTime value for
				// LastConnectExpected are reported; the description falls back to an empty string.
				IDataPoint datapointIp = container.GetDataPoint(ContainerDataPoint.DataExpected);
				
				if (datapointIp != null)
				{
					IDataPoint datapoint = container.GetDataPoint(ContainerDataPoint.LastConnectExpected);
					IDataPoint datapointDescription = container.GetDataPoint(ContainerDataPoint.Description);
					string descriptionValue = string.Empty;
					if (datapointDescription != null) descriptionValue = datapointDescription.ValueString;

					if (datapoint != null)
					{
						object objTime = datapoint.ObjectValue;
						if (objTime is DateTime)
                            LGPRSbroker.Instance.ContainerRecreated(container.ContainerID, (DateTime)objTime, descriptionValue);
					}
				}
			}
		}

		public void TogglePLSWindow()
		{
			PLSInterface.SendOrderToPLS(new Framework.TelraVik.Orders.ValrerenOrderTelegram_ToggleDebugWindow(true));
		}

        #endregion
		#region Event Handlers

		/// <summary>
		/// Zeroes the message, invalid and no-response counters, skipping any counter that has no
		/// datapoint yet.
		/// </summary>
		private void ResetMessageCounters(ReeferContainer cont)
		{
			ContainerDataPoint dp = ContainerDataPoint.Generic_Diagnostic_MessageCount;
			IDataPoint datapoint;

			datapoint = cont.GetDataPoint(dp);

			if (datapoint != null)
				cont.UpdateDatapointValue(dp, 0, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);

			dp = ContainerDataPoint.Generic_Diagnostic_InvalidCount;

			datapoint = cont.GetDataPoint(dp);

			if (datapoint != null)
				cont.UpdateDatapointValue(dp, 0, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);

			dp = ContainerDataPoint.Generic_Diagnostic_NoResponseCount;

			datapoint = cont.GetDataPoint(dp);

			if (datapoint != null)
				cont.UpdateDatapointValue(dp, 0, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);            
		}

		/// <summary>
		/// Uses the After cleanup, so an unknown ID is created here.
		/// </summary>
		public void HandleEvent_SlaveOnline(Framework.TelraVik.Events.ValrerenEventTelegram_SlaveOnline telegram)
		{
			bool createdNew = false;
			ReeferContainer cont = GetNewOrExistingBasic(
				telegram.ContainerID, 
				ref createdNew, 
				RecentlyDeletedListCleanup.After);

			// Captured before Online is set, so the plug and login bookkeeping below runs only on
			// an offline-to-online change. A repeated online telegram only refreshes the master
			// net and node numbers.
			bool wasOnline = cont.Online;

			// Notify slave online
			cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_Online, true);

			if (!wasOnline)
			{
				// Update plug status
				ContainerPlugStatusChanged(true, cont.ContainerID);

				// Notify the slave of routing information
				cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_Routing, telegram.Routing);

				// Create the 'initial online' date.
				IDataPoint dp = cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_FirstLoginUTC);

				if (dp == null)
				{
					cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_FirstLoginUTC, ValrerenTime.UtcNow, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);
				}

				// Update the last online date
				cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LastLoginUTC, ValrerenTime.UtcNow, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);

				// Update the datapoint indicating the number of times the container came online
				int numberOfTimesOnline = 1;

				IDataPoint dataPoint = cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoginCount);

				if (dataPoint != null)
				{
					// For example, a stored count of 4 becomes 5. With no datapoint the count
					// starts at 1.
					numberOfTimesOnline = (int)dataPoint.ObjectValue + 1;
				}

				cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LoginCount, numberOfTimesOnline, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);

				ResetMessageCounters(cont);
			}

			cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo, (int)telegram.Network, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);
			cont.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo, (int)telegram.IDOnNetwork, UpdateSource.ReeferContainerBroker, false, ErrorState.NoError);
		}

		/// <summary>
		/// The online-time total and the plug-out run only if the container was online, so repeated
		/// offline events do not uncount a plug twice. Online is always set false afterwards.
		/// </summary>
		private void SetOffline(ReeferContainer container)
		{
			//If container just went offline, notify the datamodel
			//Will the datamodel then notify the stats broker?
			// A/ Yes, via container plug status changed
			if (container.Online)
			{
				// Update the total time online
				TimeSpan addedTimeOnline = container.TotalTimeOnline;
				// Read while the container still reports online, before the Online datapoint is
				// cleared below.
				container.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_TotalTimeOnline, addedTimeOnline);

				ContainerPlugStatusChanged(false, container.ContainerID);
			}

			container.UpdateDatapointValue(ContainerDataPoint.Generic_General_Online, false);

			string oldLocation = container.Location;

			if (!string.IsNullOrWhiteSpace(oldLocation))
			{
				// A location carrying the deleted indicator signals m_CheckNow.
				if (HasDeletedIndicator(oldLocation))
					m_CheckNow.Set();
			}
		}

		/// <summary>
		/// Unknown IDs are only logged; no record is created for an offline event.
		/// </summary>
		public void HandleEvent_SlaveOffline(Framework.TelraVik.Events.ValrerenEventTelegram_SlaveOffline telegram)
		{
			// We don't care whether this particular telegram was the reason why the container went 
			// offline, so just set it offline
			ReeferContainer container = GetExisting(telegram.ContainerID);

			if (container != null)
			{
				SetOffline(container);
			}
			else
				TextLog.WriteUnpleasantLog("ReeferContainerBroker:HandleEvent_SlaveOnline could not find slave " + telegram.ContainerID);
		}

		public void HandleEvent_QuerySequenceCount(Framework.TelraVik.Events.ValrerenEventTelegram_QuerySequenceCount telegram)
		{
			if (telegram.SequenceType == Framework.TelraVik.SequenceType.UnRenameContainer)
				TextLog.WriteToCustomLog("CommandSequenceLog", "ReeferContainerBroker.HandleEvent_QuerySequenceCount received telegram for " + telegram.ContainerID);

			ReeferContainer container = GetExisting(telegram.ContainerID);

			if (container != null)
			{
				bool typeWasKnownBefore = container.TypeKnown;
				// The value 999 from PrepareNewSequence means renaming is in progress; in that
				// case only a log line is written and no sequence count order goes to the PLS.
				int sequenceCount = container.PrepareNewSequence(telegram.SequenceType);

				if (sequenceCount == 999)
				{
					TextLog.WriteToCustomLog("CommandSequenceLog", "ReeferContainerBroker.HandleEvent_QuerySequenceCount aborted because renaming in progress");
				}
				else
				{
					// When the type became known during preparation, the PLS gets a slave update
					// before the sequence count.
					if (container.TypeKnown != typeWasKnownBefore)
						SendOrder_SlaveUpdate(container, 0, 0);

					PLSInterface.SendOrderToPLS(new Framework.TelraVik.Orders.ValrerenOrderTelegram_SequenceCount(container.ContainerID, telegram.SequenceType, 20));
				}
			}
			else
				TextLog.WriteUnpleasantLog("ReeferContainerBroker:HandleEvent_QuerySequenceCount could not find slave " + telegram.ContainerID);
		}

		public void HandleEvent_QuerySlaveTelegram(Framework.TelraVik.Events.ValrerenEventTelegram_QuerySlaveTelegram telegram)
		{
			if (telegram.SequenceType == Framework.TelraVik.SequenceType.UnRenameContainer)
				TextLog.WriteToCustomLog("CommandSequenceLog", "ReeferContainerBroker.HandleEvent_QuerySlaveTelegram received telegram for " + telegram.ContainerID);

			ReeferContainer container = GetExisting(telegram.ContainerID);

			if (container != null)
			{
				bool canSend;
				// When nothing can be sent, a Dummy telegram with a one-tick delay, zero reply
				// length and empty payload is still returned, so the PLS always gets an answer.
				ContainerTelegramRequest telegramToSend = container.GetTelegramToSend(telegram.SequenceType, telegram.PollIndex, out canSend);

				if (canSend)
				{
					container.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LastPollTryUTC, ValrerenTime.UtcNow);
					PLSInterface.SendOrderToPLS(new Framework.TelraVik.Orders.ValrerenOrderTelegram_SlaveTelegram(telegram.ContainerID, canSend, telegram.SequenceType,
						telegramToSend.XmitType, telegramToSend.InteractDelay, telegramToSend.ReplyLength, telegramToSend.Payload));
				}
				else
					PLSInterface.SendOrderToPLS(new Framework.TelraVik.Orders.ValrerenOrderTelegram_SlaveTelegram(telegram.ContainerID, canSend, telegram.SequenceType,
						Framework.TelraVik.TelegramCommandType.Dummy, new TimeSpan(1), 0, new byte[] { }));
			}
			else
				TextLog.WriteUnpleasantLog("ReeferContainerBroker:HandleEvent_QuerySlaveTelegram could not find slave " + telegram.ContainerID);
		}

		/// <summary>
		/// Copies the telegram's totals into the diagnostic counters, applies the reply to the
		/// container's sequence, and always reports a sequence result to the PLS.
		/// </summary>
		public void HandleEvent_FromSlave(Framework.TelraVik.Events.ValrerenEventTelegram_FromSlave telegram)
		{
			if (telegram.SequenceType == Framework.TelraVik.SequenceType.UnRenameContainer)
				TextLog.WriteToCustomLog("CommandSequenceLog", "ReeferContainerBroker.HandleEvent_FromSlave received telegram for " + telegram.ContainerID);

			ReeferContainer container = GetExisting(telegram.ContainerID);

			if (container != null)
			{
				container.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_MessageCount, (int)telegram.TelegramsTotal);
				container.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_InvalidCount, (int)telegram.TelegramsInvalid);
				container.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_NoResponseCount, (int)telegram.TelegramsNoResponse);

				if (telegram.ReplyType == Framework.TelraVik.ReplyType.ControlInformation)
				{
					container.UpdateDatapointValue(ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC, ValrerenTime.UtcNow, true, ErrorState.NoError);

					IDataPoint datapoint = container.GetDataPoint(ContainerDataPoint.DesiredReeferStatus);

					// A control-information reply switches a desired status of "Off" to "On".
					if (datapoint != null && datapoint.ValueString.Equals("Off"))
					{
						container.UpdateDatapointValue(ContainerDataPoint.DesiredReeferStatus, "On", UpdateSource.ReeferContainerBroker, true, ErrorState.NoError);
					}
				}

				ContainerTelegramReply reply = new ContainerTelegramReply(telegram);
				// Defaults to Completed, so if ResponseForTelegram throws, the PLS is told the
				// sequence completed.
				Framework.TelraVik.SequenceStatus continueSequence = Framework.TelraVik.SequenceStatus.Completed;

				bool typeWasKnownBefore = container.TypeKnown;
                bool runDelayedLGPRSnodeRemoval = false;

                try
				{
                    continueSequence = container.ResponseForTelegram(telegram.SequenceType, reply);

                    // Set only after ResponseForTelegram returns, for a completed polling
                    // sequence; an exception leaves it false and the RDC alarm cleanup is skipped.
                    runDelayedLGPRSnodeRemoval = (continueSequence == Framework.TelraVik.SequenceStatus.Completed && telegram.SequenceType == Framework.TelraVik.SequenceType.Polling);

					if (container.TypeKnown != typeWasKnownBefore)
						SendOrder_SlaveUpdate(container, 0, 0);
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex, ValreRenCategory.System);
					TextLog.WriteErrorLog("Exception while handling slave telegram: " + ex);
				}
				finally
				{
					if (telegram.SequenceType == Framework.TelraVik.SequenceType.UnRenameContainer)
						TextLog.WriteToCustomLog("CommandSequenceLog", "ReeferContainerBroker.HandleEvent_FromSlave sends order to PLS, continueSequence = " + continueSequence.ToString());

					if (runDelayedLGPRSnodeRemoval)
						container.ClearPossibleHangingRDCalarms();

					PLSInterface.SendOrderToPLS(new Framework.TelraVik.Orders.ValrerenOrderTelegram_SequenceResult(container.ContainerID, telegram.SequenceType, continueSequence));
				}
			}
			else
				TextLog.WriteUnpleasantLog("ReeferContainerBroker:HandleEvent_FromSlave could not find slave " + telegram.ContainerID);
		}

		/// <summary>
		/// Sets every container in the broker's collection offline, each through the same plug
		/// bookkeeping as a single offline event.
		/// </summary>
		public void HandleEvent_AllSlavesOffline()
		{
			foreach (ReeferContainer container in brokerObjects_)
			{
				SetOffline(container);
			}
		}
		
        /// <summary>
        /// Only a failed completion aborts the current command; a successful one changes nothing
        /// here.
        /// </summary>
        public void HandleEvent_PollRequestCompleted(Framework.TelraVik.Events.ValrerenEventTelegram_PollRequestCompleted telegram)
		{            
			if (m_CurrentCommand != null)
        	{
				if (!telegram.Success)
				{
					m_CurrentCommand.ReportFinished(Utilities.CommandStatus.Aborted, "Could not complete operation.");
				}				
			}
		}

		#endregion
		#region Private Methods
		/// <summary>
		/// Sends the container's type-known flag, location and routing to the PLS. Location falls
		/// back to an empty string and routing to None when their datapoints have no value, and
		/// isOnlyPod is always false.
		/// </summary>
		private void SendOrder_SlaveUpdate(ReeferContainer container, byte master_NetNo, byte master_NodeNo)
		{
			string containerID = container.ContainerID;
			bool knownType = container.TypeKnown;
			string location = "";

			object containerLocation = container.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location);
			if (containerLocation != null) location = (string)containerLocation;

			Framework.TelraVik.TelegramRoutingType telegramRouting = Framework.TelraVik.TelegramRoutingType.None;
			object routing = container.GetDataPointValue(ContainerDataPoint.Generic_Modem_Routing);
			if (routing != null) telegramRouting = (Framework.TelraVik.TelegramRoutingType)routing;

			bool isOnlyPod = false;

			PLSInterface.SendOrderToPLS(new Framework.TelraVik.Orders.ValrerenOrderTelegram_SlaveUpdate(containerID, knownType, location, telegramRouting, isOnlyPod, master_NetNo, master_NodeNo));
		}
		#endregion
		#region Persistation

		/// <summary>
		/// Persists with the default method.
		/// </summary>
		protected override PersistationMethod GetPersistationMethodToUse()
		{
			return PersistationMethod.Default;
		}

		/// <summary>
		/// This broker always allows persisting.
		/// </summary>
		protected override bool CanPersist()
		{
			return true;
		}

		#endregion
	}
}
