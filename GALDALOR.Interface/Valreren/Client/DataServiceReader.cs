/*
 * Polls VALREREN through ValrerenInterface and, at each whole UTC hour or on request, enqueues an
 * old-format log for transmission to GALDALOR. StartService registers the plug-in and starts a
 * poll thread and a connected-announcer thread; the poll thread reads configuration first and only
 * then starts a third, event thread. The event thread reads new VALREREN events and sets flags
 * (m_ConfigChanged, m_TrigTestTransmission) that the poll thread reads on its next pass, while the
 * poll thread sets m_ValrerenRunning, which the event thread waits on. StopService signals the
 * stop events and joins every thread it started. The Build* methods turn service entities into
 * hour-log data objects, handing out one shared alarm list to its owners and removing each alarm
 * once it is used.
 */
using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using GALDALOR.Interface.Valreren.Client.DataObjects;
using GALDALOR.Interface.Valreren.Client.Valreren6Service;
using SELTEVIA.Util.Logging;
using GALDALOR.Interface.Valreren.Model;
using MelvoTix;
using ValrerenTimeHandling;
using Alarm_E = GALDALOR.Interface.Valreren.Client.Valreren6Service.Alarm_E;
using Container_E = GALDALOR.Interface.Valreren.Client.Valreren6Service.Container_E;
using Event_E = GALDALOR.Interface.Valreren.Client.Valreren6Service.Event_E;
using RMMMaster_E = GALDALOR.Interface.Valreren.Client.Valreren6Service.RMMMaster_E;
using RS2LAN_E = GALDALOR.Interface.Valreren.Client.Valreren6Service.RS2LAN_E;

namespace GALDALOR.Interface.Valreren.Client
{
  /// <summary>
  /// The stop events are created unsignaled in the constructor and are never reset, so once
  /// StopService has run, every loop waiting on them exits at its next wait.
  /// </summary>
  public class DataServiceReader
  {
    private const bool USE_OLD_LOG_FORMAT = true;

    /// <summary>
    /// ID of the newest event already handled; GetEventsSince is asked only for events after it,
    /// and the event loop replaces it with the latest ID whenever it resynchronizes.
    /// </summary>
    private long m_lastValrerenEventId;
    /// <summary>
    /// Copy of the configured interval, refreshed on every successful configuration read.
    /// </summary>
    private int m_containerUpdateIntervalMin;
    /// <summary>
    /// Next whole UTC hour at which a log is due; set by RecalcNextLogTime and compared against the
    /// current time in ShouldLogNow.
    /// </summary>
    private DateTime m_nextContainerUpdateTime;
    /// <summary>
    /// Signaled by StopService; the poll loop and the event loop both wait on it, and
    /// ReadSettingsFromValreren checks it between retries.
    /// </summary>
    private readonly ManualResetEvent m_stopEvent;
    private Thread m_workerThread;

    private readonly ManualResetEvent m_stopEventListner;
    private Thread m_workerThreadListner;

    /// <summary>
    /// Ends ConnectedAnnouncerLoop, which waits on it between announcements.
    /// </summary>
    private readonly ManualResetEvent m_StopConnectedAnnouncer;
    private Thread m_ConnectedAnnouncer;
    private readonly ManualResetEvent m_StopGettingValrerenConfig;
    

    private readonly ILog m_log;
    /// <summary>
    /// True after a successful configuration read and false after a failed one; while it is false
    /// the event thread idles and holds its counter at -1.
    /// </summary>
    private bool m_ValrerenRunning = false;
    /// <summary>
    /// Import time seen on the previous log; planning file bytes are fetched only when the reported
    /// import time differs from this value.
    /// </summary>
    private DateTime? m_LastPlanningDataImportTime = DateTime.MinValue;
    /// <summary>
    /// Starts true so the first ReadSettingsFromValreren call reads configuration; the event loop
    /// sets it on setup or UTC events, and it is cleared only after a successful read.
    /// </summary>
    private bool m_ConfigChanged = true;
    /// <summary>
    /// Set by the event loop when a setup event asks to send data; ShouldLogNow consumes it to
    /// force one log.
    /// </summary>
    private bool m_TrigTestTransmission = false;

    /// <summary>
    /// Only creates the logger and the unsignaled stop events; no thread runs until StartService.
    /// </summary>
    public DataServiceReader()
    {
      m_log = LogManager.GetLogger(this);
      m_stopEvent = new ManualResetEvent(false);
      m_StopGettingValrerenConfig = new ManualResetEvent(false);
      m_workerThread = null;

      m_stopEventListner = new ManualResetEvent(false);
      m_workerThreadListner = null;

      m_StopConnectedAnnouncer = new ManualResetEvent(false);
      m_ConnectedAnnouncer = null;
    }

    /// <summary>
    /// Registers the plug-in with VALREREN and starts two threads; the event thread is started
    /// later by the poll thread, once configuration has been read.
    /// </summary>
    public void StartService()
    {
      // Text and version passed to ValrerenIntegrator.Start as the plug-in's registration details.
      string description = "Extracts data from VALREREN for transmission to Global Monitoring Server (GALDALOR)\r\n\r\nConfiguration is done in VALREREN Setup dialog.";
      Version version = new Version("0.9.2.0");
      // The help file and uninstaller paths are resolved next to the running assembly.
      string plugInPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
      string uninstaller = Path.Combine(plugInPath, "DummyUninstaller.exe");
      string helpFile = Path.Combine(plugInPath, "Help.txt");
      // Buffer folder under the common application data folder, named after the plug-in.
      string bufferDataPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
        @"Velledex\" + ValrerenInterface.PlugInName);

      // Must run before the worker threads start, since they call ValrerenInterface.
      ValrerenIntegrator.Start(ValrerenInterface.PlugInName, description, version, plugInPath, null, helpFile, bufferDataPath);

      // Store culture, should be equal for all classes
      DataHandler.SetUSCulture();

      // Rs2Server
      m_workerThread = new Thread(RunDataServiceReader);
      // A foreground thread keeps the process alive, so the process cannot exit until StopService
      // ends this loop.
      m_workerThread.IsBackground = false;
      m_workerThread.Priority = ThreadPriority.BelowNormal;
      m_workerThread.Name = "VALREREN6 - Data Reader (poll)";
      m_workerThread.Start();

      // Start Connected Announcer
      m_ConnectedAnnouncer = new Thread(ConnectedAnnouncerLoop);
      m_ConnectedAnnouncer.IsBackground = false;
      m_ConnectedAnnouncer.Name = "ConnectedAnnouncer loop";
      m_ConnectedAnnouncer.Start();
    }


    /// <summary>
    /// Signals every started thread before joining any of them, so the threads wind down together
    /// rather than one after another. Threads that were never created are skipped by the null
    /// checks, and any exception is logged as fatal and swallowed.
    /// </summary>
    public void StopService()
    {
      try
      {
        m_log.Debug("Stopping all threads");

        // Stop poll thread
        if (m_workerThread != null)
        {
          m_log.Debug(string.Format("Stopping {0}", m_workerThread.Name));
          // Both the poll loop and the event loop wait on this one event.
          m_stopEvent.Set();
          m_StopGettingValrerenConfig.Set();
        }

        // Stop event thread
        if (m_workerThreadListner != null)
        {
          m_log.Debug(string.Format("Stopping {0}", m_workerThreadListner.Name));
          m_stopEventListner.Set();
        }

        // Stop Connected Announcer
        if (m_ConnectedAnnouncer != null)
        {
          m_log.Debug(string.Format("Stopping {0}", m_ConnectedAnnouncer.Name));
          m_StopConnectedAnnouncer.Set();
        }

        // Wait for the worker thread to die
        if (m_workerThread != null)
        {
          // Join has no timeout, so this blocks until the loop reaches its next wait on the stop
          // event; a poll thread inside the five-second retry sleep of ReadSettingsFromValreren
          // finishes that sleep first.
          m_workerThread.Join();
        }

        // Wait for the listner thread to die
        if (m_workerThreadListner != null)
        {
          m_workerThreadListner.Join();
        }

        // Wait for the connected announcer thread to die
        if (m_ConnectedAnnouncer != null)
        {
          m_ConnectedAnnouncer.Join();
        }
        m_log.Debug("All threads stopped.");
      }
      catch (Exception e)
      {
        m_log.Fatal("Error stopping!", e);
      }
    }

    /// <summary>
    /// RunDataServiceReader calls this once, after the first successful configuration read, so
    /// m_ValrerenRunning is already true when the event thread begins.
    /// </summary>
    private void Init(bool startEventThread)
    {
      //=======================================================================
      // IF configured
      //  1. Start Valreren6 Listner thread, to drive all evnets to server and database
      //=======================================================================
      if (startEventThread)
      {
        //=======================================================================
        // Start Valreren6 Listner thread
        //=======================================================================
        m_log.Info("Starting Valreren6 event thread");


        m_workerThreadListner = new Thread(GetEventsSinceLastRequest);
        m_workerThreadListner.IsBackground = false;
        m_workerThreadListner.Priority = ThreadPriority.BelowNormal;
        m_workerThreadListner.Name = "VALREREN6 - Data Reader (event)";
        m_workerThreadListner.Start();
      }
    }

    /// <summary>
    /// Returns true for one of three reasons, checked in this order: the scheduled hour has passed
    /// by less than a minute, a LogNow.txt file exists in the working directory, or an event
    /// requested a test transmission.
    /// </summary>
    private bool ShouldLogNow()
    {
      DateTime valrerenTime = ValrerenTime.UtcNow; // for "now / when"
      // Both conditions are needed: with the next time at 10:00:00, a check at 10:00:30 is 30 s
      // past and returns true, one at 09:59:50 is not yet past, and one at 10:01:10 is 70 s past
      // and so outside the window.
      if ((Math.Abs((valrerenTime - m_nextContainerUpdateTime).TotalMilliseconds) < 60000) && m_nextContainerUpdateTime < valrerenTime) //Math.Abs works on timespans
        return true;

      // File to test GALDALOR-import by sending a log
      else if (File.Exists("LogNow.txt"))
      {
        Thread.Sleep(200);
        // The file is deleted so it triggers only one log, and any pending test request is cleared
        // because this log serves it as well.
        File.Delete("LogNow.txt");
        m_TrigTestTransmission = false;
        return true;
      }
      else
      {
        if (m_TrigTestTransmission)
        {
          // Marks the run as a test. The poll loop checks ValrerenInterface.Testing and then leaves
          // the hourly schedule unchanged.
          ValrerenInterface.SetTesting();
          m_TrigTestTransmission = false;
          return true;
        }
      }

      return false; // It is not time for logging yet
    }

    /// <summary>
    /// Announces once at once, then every five seconds; WaitOne returns true as soon as the stop
    /// event is set, ending the loop without waiting out the interval.
    /// </summary>
    private void ConnectedAnnouncerLoop()
    {
      do
      {
        ValrerenInterface.AnnounceConnected();
      }
      while (!m_StopConnectedAnnouncer.WaitOne(5000));
    }


    /// <summary>
    /// Blocks in ReadSettingsFromValreren until VALREREN answers or stop is signaled; a false
    /// result there means stop was requested, and the method returns without starting the event
    /// thread.
    /// </summary>
    private void RunDataServiceReader()
    {
      m_log.Info("Starting Data Service Reader");


      //=====================================================================
      // 1. Read settings from VALREREN
      //=====================================================================
      int errorCntr;
      int cnt;
      if (ReadSettingsFromValreren())
      {
        try
        {
          // Starts the event thread now that configuration and m_ValrerenRunning are in place.
          Init(true);
        }
        catch (Exception e)
        {
          m_log.Fatal("Failed to init service reader", e);
          StopService();
          return;
        }



        //=======================================================================
        // 2. Proceed with reporting containers
        //=======================================================================

        // Calculate next log interval
        RecalcNextLogTime();

        // Run listner forever
        errorCntr = 0;

        // Each pass rereads configuration only when flagged, because ReadSettingsFromValreren
        // otherwise returns true at once, and then produces a log if one is due. A false result
        // means stop was requested during a retry, so the pass does nothing.
        do
        {
          try
          {
            //====================================================================
            // Read settings from Valreren
            //====================================================================
            if(ReadSettingsFromValreren())
            { 
              //====================================================================
              // FIRST: Check if it is time to GENERATE and Enqueue a 
              //        complete log (timed - every hour on the dot)
              //====================================================================

              if(ShouldLogNow())
              {

                // Status messages are posted to VALREREN before and after the log is built, so its
                // own event list shows progress.
                ValrerenInterface.GenerateValrerenEvent("Extracting GALDALOR data from VALREREN...", "");

                // Generate Hour log
                byte[] hourLogFileBA = ValrerenInterface.GenerateAndRetrieveOldFormatLog();

                // The bytes are queued as an old-format log file; sending them is left to
                // DataQueue.Instance.
                ValrerenInterface.GenerateValrerenEvent("Enqueuing GALDALOR data for processing...", "");
                // This is the old log format
                DataQueue.Instance.Enqueue(new QueueObject(false, QueueDataType.OldFormatValrerenLogFile, hourLogFileBA));

                // A test run leaves the schedule untouched, so the regular hourly log still
                // happens at the time already set.
                if (ValrerenInterface.Testing)
                {
                  m_log.Info("Generating a provoked log...");
                }
                else
                { RecalcNextLogTime(); }
              }

              // Reaching this point means a full pass succeeded, so any earlier failures are
              // logged as recovered once and the counter is cleared.
              if (errorCntr > 0)
              {
                m_log.Info(string.Format("Data Service Reader has recovered after {0} errors.", errorCntr));
                errorCntr = 0; // reset
              }
            }
            else
            {
              // Do nothing, there is no data to be logged yet
            }
          }
          catch (Exception e)
          {
            // The counter stays above zero until a pass succeeds, which drives the failure message
            // below.
            errorCntr++;
            m_log.Error(string.Format("Error in service reader, error counter = {0}", errorCntr), e);
          }
          
          // Wait for next execution
          if (errorCntr == 0) cnt = 60000; else
          { 
            // Posted on every pass that follows a failure, until a pass succeeds.
            ValrerenInterface.GenerateValrerenEvent("Could not extract and enqueue GALDALOR data from VALREREN", "failed");
            cnt = (Math.Min(errorCntr, 9) + 1) * 60000; 
          }
          // The loop therefore checks about every half second; log timing comes from ShouldLogNow,
          // not from this wait.
          cnt = 500; 
        }
        while (!m_stopEvent.WaitOne(cnt));



      }
    }

    /// <summary>
    /// Waits while VALREREN is down, resynchronizes the event position after a start, restart or
    /// error, then reads new events and raises flags for the poll thread. It polls every 50 ms
    /// while healthy and every second after an error, and logs only the first error of a run of
    /// failures.
    /// </summary>
    private void GetEventsSinceLastRequest()
    {
      try
      {
        DateTime t3 = ValrerenTime.UtcNow;

        // Run listner forever
        int errCounter = -1;
        bool errorSent = false;
        int waitMs;

        do
        {
          try
          {
            // While VALREREN is down the counter is held at -1, so the next pass resynchronizes.
            while (!m_ValrerenRunning)
            {
              // A stop during this wait ends the thread directly, and the one-second wait also
              // paces the idle loop.
              if (m_stopEvent.WaitOne(1000))
                return;
              errCounter = -1;
            }

            // A nonzero counter means first pass, VALREREN just restarted, or the last pass failed.
            // Resynchronizing to the latest ID skips events raised meanwhile and forces a config
            // reload.
            if (errCounter != 0)
            {
              m_log.Info("Synchronizing latest event ID");
              // First synchronize 
              m_lastValrerenEventId = ValrerenInterface.GetLastValrerenEventID();
              m_ConfigChanged = true; // Load config first time
            }

            // Returns only events after the stored ID; when it returns none, the stored ID stays
            // as it is.
            List<Event_E> events = ValrerenInterface.GetEventsSince(m_lastValrerenEventId);

            if (events.Count > 0)
            {
              // The ID of the last returned event becomes the new position for the next request.
              m_lastValrerenEventId = events.Select(t => t.ID).Last();

              foreach (var e in events)
              {
                Debug.WriteLine("Description: " + e.Description);
                Debug.WriteLine("ItemDesc: " + e.ItemDescription);
                Debug.WriteLine("Type: " + e.Type);
                Debug.WriteLine("Trigger: " + e.Trigger);
                Debug.WriteLine("TriggerId: " + e.TriggerID);
                Debug.WriteLine("Scope: " + e.Scope);
                Debug.WriteLine("");

                // Any setup event may change the GALDALOR configuration, so the poll thread is
                // told to reread it.
                if (e.Type == "VALREREN_Setup")
                  m_ConfigChanged = true;

                // This setup event is the request to send data now; ShouldLogNow turns it into a
                // test log.
                if (e.Type == "VALREREN_Setup" && e.Description.Contains("Initiating sending VALREREN data to GALDALOR"))
                  m_TrigTestTransmission = true;

                // Change of UTC_ON_OFF event
                // "Changing UTC_ON_OFF from 0 to 1"
                if (e.Description.Contains("UTC") && e.Type=="Work_action")
                  m_ConfigChanged = true;
              }
            }


            // Zero means the next pass reads on from the stored ID instead of resynchronizing.
            errCounter = 0; // reset 
            if (errorSent)
            {
              m_log.Info("Error in data reader (event) is now no longer present");
              errorSent = false;
            }
          }
          catch (Exception e)
          {
            errCounter++;
            // errorSent keeps repeated failures from filling the log; recovery is then logged
            // once, on the next successful pass.
            if (!errorSent)
            {
              m_log.Error(string.Format("Error in data reader (event), error counter = {0}", errCounter), e);
              errorSent = true;
            }
          }

          // Wait for next execution
          if (errCounter == 0) 
            waitMs = 50; 
          else 
            waitMs = 1000; 
        }
        while (!m_stopEvent.WaitOne(waitMs));
      }
      catch (Exception e)
      {
        // Catches anything escaping the loop itself, such as a failing wait; the thread then ends.
        m_log.Fatal("Failed to start Data Reader (event) thread", e);
      }

    }

    /// <summary>
    /// Refreshes system information, fetches every entity list, and stamps the log with a new GUID,
    /// the current UTC time and the next sequence number. BuildSystemData runs before
    /// BuildContainers because it removes the alarms it assigns from the shared list, so containers
    /// receive only what is left.
    /// </summary>
    private HourLog_Data ReadTimedLog()
    {
      ValrerenInterface.UpdateSystemInformation();

      // Further detailing of objects
      SystemData_E systemInfo = ValrerenInterface.GetSystemInfo();
      List<RMMMaster_E> rmmMasters = ValrerenInterface.GetRmmMasters();
      List<RS2LAN_E> rs2LANs = ValrerenInterface.GetRs2Lans();
      List<Container_E> containers = ValrerenInterface.GetContainers();
      List<Alarm_E> alarms = ValrerenInterface.GetAlarms();

      HourLog_Data hourlog = new HourLog_Data();
      hourlog.HourLogGuid = Guid.NewGuid();
      hourlog.LogTimeUTC = ValrerenTime.UtcNow; // for "now / when"

      // [SET COMMON SYSTEM SETTINGS]
      hourlog.SeqNo = SerialNoGenerator.GetNext("HourLogs");

      hourlog.SetSystemData(BuildSystemData(systemInfo, alarms, rmmMasters, rs2LANs, containers));
      hourlog.SetContainers(BuildContainers(containers, alarms));

      return hourlog;
    }

    /// <summary>
    /// One entry per container, in list order; each container takes its own alarms out of Alarms,
    /// so the caller's list shrinks as the loop runs.
    /// </summary>
    private List<ContainerData_Data> BuildContainers(List<Container_E> Containers, List<Alarm_E> Alarms)
    {
      List<ContainerData_Data> ret = new List<ContainerData_Data>();

      foreach (Container_E cont in Containers)
      {
        ContainerData_Data d = new ContainerData_Data();
        d.LastUpdateSource = cont.LastMonitored_Source;
        d.ContainerID = cont.ContainerID;
        d.LastUpdateTime_UTC = cont.LastMonitored_Time_UTC;
        d.SetAlarms(BuildContainerAlarms(cont, Alarms));
        d.SetControllerData(BuildControllerData(cont));
        d.SetMeasuredData(BuildMeasuredData(cont));
        d.SetModemData(BuildModemData(cont));
        d.SetPlanningData(BuildPlanningData(cont));
        d.SetPowerlineData(BuildPowerlineData(cont));
        ret.Add(d);
      }

      return ret;
    }

    /// <summary>
    /// Straight field copy with no conversion.
    /// </summary>
    private PowerLineData_Data BuildPowerlineData(Container_E c)
    {
      PowerLineData_Data d = new PowerLineData_Data()
      {
        CurrentMasterNetNo = c.CurrentMasterNetNo,
        CurrentMasterNodeNo = c.CurrentMasterNodeNo,
        FirstLoginUTC = c.FirstLoginUTC,
        InvalidCount = c.InvalidCount,
        IsOnline = c.Online,
        LastPollAnswerUTC = c.LastPollAnswerUTC,
        LoginCount = c.LoginCount,
        MessageCount = c.MessageCount,
        NoResponseCount = c.NoResponseCount,
        OnlineRatio = c.OnlineRatio
      };

      return d;
    }

    /// <summary>
    /// Copies the planned values from the container; Setpoint_Exp becomes the expected temperature
    /// setpoint.
    /// </summary>
    private PlanningData_Data BuildPlanningData(Container_E c)
    {
      PlanningData_Data d = new PlanningData_Data();

      d.BulbMode = c.BulpMode; // Enum value / Not set
      d.ClientCode = c.ClientCode;
      d.DefrostTemp = c.DefrostTemp;
      d.Drain = c.Drain;
      d.ExpCO2 = c.Co2_Exp;
      d.ExpDefrostIntervalMs = c.DefrostInterval_Exp;
      d.ExpFreshAirExchAbs = c.FreshAirExchangeAbs_Exp;
      d.ExpFreshAirExchRel = c.FreshAirExchangeRel_Exp;
      d.ExpHumidity = c.Hum_Exp;
      d.ExpO2 = c.O2_Exp;

      d.ExpTempSetpoint = c.Setpoint_Exp;
      d.Inbound = c.Inbound;
      d.Outbound = c.Outbound;
      d.LocationOnSite = c.Location;
      d.NatureOfCargo = c.NatureOfCargo;

      d.Note = c.FreeText;
      d.Outbound = c.Outbound;
      d.Size = c.Size;

      return d;
    }

    /// <summary>
    /// The software version bytes become a hex string in ModemType, so null bytes give a null
    /// ModemType.
    /// </summary>
    private ModemData_Data BuildModemData(Container_E c)
    {
      ModemData_Data d = new ModemData_Data()
      {
        ModemSerialNo = c.SlaveModemSerial,
        ModemType = ByteArrayToHexString(c.SlaveModemSoftwareVersion),
        ModemTypeName = c.SlaveModem
      };

      return d;
    }

    /// <summary>
    /// Converts a simple byte array of e.g. 4 bytes to a hex string on the form 11223344
    /// </summary>
    private string ByteArrayToHexString(byte[] p)
    {
      string hexstring = null;
      if (p != null)
      {
        hexstring = "";
        foreach(var b in p)
          hexstring += string.Format("{0:X2}", b);
      }
      return hexstring;
    }

    /// <summary>
    /// Field copy of current readings and their setpoints; Setpoint maps to Temp_SP.
    /// </summary>
    private MeasuredData_Data BuildMeasuredData(Container_E c)
    {
      MeasuredData_Data d = new MeasuredData_Data()
      {
        CO2 = c.Co2,
        CO2_SP = c.Co2_SP,
        Defrosting = c.Defrosting,
        FreshAirExchAbs = c.FreshAirExchangeAbs,
        FreshAirExchAbs_SP = c.FreshAirExchangeAbs_SP,
        FreshAirExchRel = c.FreshAirExchangeRel,
        FreshAirExchRel_SP = c.FreshAirExchangeRel_SP,
        Humidity = c.Hum,
        Humidity_SP = c.Hum_SP,
        N2 = c.N2,
        O2 = c.O2,
        O2_SP = c.O2_SP,
        Return = c.Return,
        Supply = c.Supply,
        Temp_SP = c.Setpoint,
        USDA1 = c.USDA1,
        USDA2 = c.USDA2,
        USDA3 = c.USDA3,
        USDA4 = c.USDA4,
      };


      return d;
    }

    /// <summary>
    /// The controller ID bytes are turned into a hex string through ByteArrayToHexString.
    /// </summary>
    private ControllerData_Data BuildControllerData(Container_E c)
    {
      ControllerData_Data d = new ControllerData_Data()
      {
        ControllerID = ByteArrayToHexString(c.ControllerID),
        ControllerSerialNo = c.ControllerSerial,
        ControllerSw = c.ControllerSoftwareVersion,
        ControllerTime = c.ControllerTime
      };

      return d;
    }

    /// <summary>
    /// Matches alarms to the container by comparing AlarmOwner with ContainerID. Matches are
    /// removed only after the loop, because removing from a List&lt;T&gt; inside foreach over it
    /// would throw InvalidOperationException.
    /// </summary>
    private List<Alarm_Data> BuildContainerAlarms(Container_E cont, List<Alarm_E> Alarms)
    {
      List<Alarm_Data> ret = new List<Alarm_Data>();
      List<Alarm_E> usedAlarms = new List<Alarm_E>();

      foreach (Alarm_E a in Alarms)
      {
        if (a.AlarmOwner == cont.ContainerID)
        {
          usedAlarms.Add(a);
          string deviceID = ByteArrayToHexString(cont.ControllerID);
          string programVersion = cont.ControllerSoftwareVersion;
          // Alarm groups 0 and 1 (or lower) are tagged with the system device ID and the VALREREN
          // version rather than the controller's.
          if (!(a.AlarmGroup > 1))
          {
            deviceID = "00000300";
            programVersion = ValrerenInterface.SystemData.ValrerenVersion;
          }

          ret.Add(GetAlarmData(a, deviceID, programVersion));
        }
      }
      
      // Eliminate the alarms so that we do not include
      // them on the other units...
      foreach (Alarm_E a in usedAlarms)
      {
        // This changes the caller's list, which every later builder shares.
        Alarms.Remove(a);
      }

      return ret;
    }

    /// <summary>
    /// Call order matters: BuildEquipment removes the alarms owned by RMM masters and RS2LANs
    /// before BuildSystemAlarms takes the group 0 alarms from what remains.
    /// </summary>
    private System_Data BuildSystemData(SystemData_E SystemInfo, List<Alarm_E> alarms, List<RMMMaster_E> rmmMasters, List<RS2LAN_E> rs2LANs,List<Container_E> containers )
    {
      System_Data d = new System_Data();

      d.SetDiagnosticsData(BuildDiagnostics(SystemInfo, containers));
      d.SetEquipmentData(BuildEquipment(rs2LANs,rmmMasters,alarms));
      d.SetMasterGroupsData(BuildMasterGroups(SystemInfo));
      d.SetPlanningImportData(BuildPlanningImportData(SystemInfo));
      d.SetAlarms(BuildSystemAlarms(alarms));
      return d;
    }

    /// <summary>
    /// Copies the import status, casting the counts to int. The file bytes are attached only when
    /// the import time changes: the first log compares against DateTime.MinValue and fetches them,
    /// and later logs with the same import time leave them out.
    /// </summary>
    private PlanningDataImport_Data BuildPlanningImportData(SystemData_E SystemInfo)
    {
      PlanningDataImport_Data p = null;

      p = new PlanningDataImport_Data();
      p.BadSetpointResultUsed = SystemInfo.ImportBadSetpointResultsUsed;
      p.ContsCreated = (int)SystemInfo.ImportContsCreated;
      p.ContsDeleted = (int)SystemInfo.ImportContsDeleted;
      p.ContsIgnored = (int)SystemInfo.ImportContsAvoided;
      p.ContsRejected = (int)SystemInfo.ImportContsRejected;
      p.ContsUpdated = (int)SystemInfo.ImportContsUpdated;
      p.CurrentStatus = SystemInfo.ImportCurrentStatus;
      p.FailureDescription = SystemInfo.ImportFailureDescription;
      p.FileName = SystemInfo.ImportFileName;
      p.ImportTime_UTC = SystemInfo.ImportTime_UTC;
      p.JobStatus = SystemInfo.ImportJobStatus;
      p.LocationRequirementsUsed = SystemInfo.ImportLocationRequirementsUsed;
      p.StrictnessUsed = SystemInfo.ImportStrictnessUsed;

      if (p.ImportTime_UTC != m_LastPlanningDataImportTime)
      {
        p.SetLoadFileBytes(GetLoadfileBytes());
        m_LastPlanningDataImportTime = p.ImportTime_UTC;
      }

      return p;
    }

    /// <summary>
    /// Calls the GetLastImportedPlanningDataFile operation on the data service at the configured
    /// address and port. It returns the first result, or null when there is none or the call
    /// throws.
    /// </summary>
    private byte[] GetLoadfileBytes()
    {
      byte[] ret = null;

      try
      {
        string hostService = string.Format("http://{0}:{1}/ValrerenDataService", Settings.Instance.ServerAdress,
                                           Settings.Instance.ServerPort);
        Uri svc = new Uri(hostService);
        ValrerenDataContext db = new ValrerenDataContext(svc);
        // OverwriteChanges makes results from the server replace any tracked entity state, and
        // IgnoreMissingProperties lets responses carrying properties unknown to the client types
        // still load.
        db.MergeOption = MergeOption.OverwriteChanges;
        db.IgnoreMissingProperties = true;
        db.Credentials = new NetworkCredential("Guest", "Guest");

        Uri getLastImportedPlanningDataFileUri = new Uri(hostService + "/GetLastImportedPlanningDataFile");

        ret = db.Execute<byte[]>(getLastImportedPlanningDataFileUri).FirstOrDefault();
      }
      catch (Exception)
      {
        ret = null;
      }

      return ret;
    }

    /// <summary>
    /// Copies the poll-round figures, cast to int.
    /// </summary>
    private MasterGroups_Data BuildMasterGroups(SystemData_E SystemInfo)
    {
      MasterGroups_Data d = null;

      d = new MasterGroups_Data();

      d.DurationOfSlowestLastPollRound = (int)SystemInfo.DurationOfLastPollRound_Minutes; ;
      d.TotalPollRoundsCompleted = (int)SystemInfo.PollRoundsCompleted;

      return d;
    }

    /// <summary>
    /// RMM masters are built before RS2LANs, so an alarm whose owner matches a master name is used
    /// up there first.
    /// </summary>
    private Equipment_Data BuildEquipment(List<RS2LAN_E> rs2LANs, List<RMMMaster_E> rmmMasters, List<Alarm_E> alarms)
    {
      Equipment_Data d = new Equipment_Data();
      d.SetRmmMasters(BuildRMMMasters(rmmMasters, alarms));
      d.SetRs2Lans(BuildRs2Lans(rs2LANs, alarms));

      return d;
    }

    /// <summary>
    /// Returns null rather than an empty object when there are no RS2LANs. The byte casts truncate
    /// in the default unchecked context, so a node number of 300 becomes 44. Alarms owned by the
    /// RS2LAN's name get a fixed device ID and no software version.
    /// </summary>
    private Rs2Lans_Data BuildRs2Lans(List<RS2LAN_E> rs2LaNs, List<Alarm_E> alarms)
    {
      Rs2Lans_Data ret = null;

      Rs2Lans_Data tmp = new Rs2Lans_Data();
      foreach (RS2LAN_E r in rs2LaNs)
      {
        Rs2Lan_Data l = new Rs2Lan_Data();
        l.IP = r.IP;
        l.Name = r.Name;
        l.NetworkNo = (byte)r.NetworkNo;
        l.NodeNo = (byte)r.NodeNo;
        l.Online = r.Online;
        l.Port = (int)r.Port;
        l.RMMMastersServed = (byte)r.NoOfMasters;

        List<Alarm_E> usedAlarms = new List<Alarm_E>();

        foreach (Alarm_E alarm in alarms)
        {
          if (alarm.AlarmOwner == r.Name)
          {
            l.m_Alarms.Add(GetAlarmData(alarm, "00000300" ,null));
            usedAlarms.Add(alarm);
          }
        }

        foreach (Alarm_E alarm in usedAlarms)
        {
          alarms.Remove(alarm);
        }

        tmp.AddRs2Lan(l);
      }

      if (tmp.GetRs2Lans().Count > 0)
        ret = tmp;

      return ret;
    }

    /// <summary>
    /// AlarmConditionCleared is the inverse of IsInAlarm; the caller supplies the device ID and
    /// software version, so each kind of owner decides how its alarms are tagged.
    /// </summary>
    private Alarm_Data GetAlarmData(Alarm_E a, string deviceIDToUse, string deviceSwToUse)
    {
      Alarm_Data a2 = new Alarm_Data()
        {
          AckName = a.AckName,
          AckTime_UTC = a.AckTimeUTC,
          AlarmConditionCleared = !a.IsInAlarm,
          AlarmTime_UTC = a.AlarmTimeUTC,
          MakersDisplayNo = a.MakersDisplayNo,
          ValrerenAlarmText = a.AlarmText,
          GALDALOR_AlarmNo = (int) a.GALDALORAlarmNo,
          DeviceID = deviceIDToUse,
          DeviceSwVersion = deviceSwToUse
        };

      return a2;
    }

    /// <summary>
    /// Returns null when there are no masters. Alarms whose owner equals the master name are
    /// attached, tagged with the VALREREN version, and removed from the shared list after each
    /// master's scan.
    /// </summary>
    private RmmMasters_Data BuildRMMMasters(List<RMMMaster_E> rmmMasters, List<Alarm_E> alarms)
    {
      RmmMasters_Data ret = null;

      RmmMasters_Data tmp = new RmmMasters_Data();
      foreach (RMMMaster_E c in rmmMasters)
      {
        RmmMaster_Data m = new RmmMaster_Data();
        m.ContainersServed = (int)c.NoOfContainers;
        m.EepromVersion = c.EpromProgramDate;
        m.FlashVersion = c.FlashProgramDate;
        m.MasterGroup = (byte)c.MasterGroup;
        m.Model = c.Model;
        m.Name = c.Name;
        m.NetworkNo = (byte)c.NetworkNo;
        m.NodeNo = (byte)c.NodeNo;
        m.Online = c.Online;
        m.RunningMode = c.RunningMode;
        m.UsersDescription = c.UsersDescription;
        m.CalculateAndSetMessagesSentDelta(c.MessagesSent);

        List<Alarm_E> usedAlarms = new List<Alarm_E>();

        foreach (Alarm_E a in alarms)
        {
          if (a.AlarmOwner == m.Name)
          {
            m.AddAlarm(GetAlarmData(a, "00000300", ValrerenInterface.SystemData.ValrerenVersion));
            usedAlarms.Add(a);
          }
        }

        foreach (Alarm_E alarm in usedAlarms)
        {
          alarms.Remove(alarm);
        }

        tmp.AddRmmMaster(m);
      }

      if (tmp.GetRmmMasters().Count>0)
        ret = tmp;

      return ret;
    }

    /// <summary>
    /// A container counts as planned when its Location is neither null nor empty; locations "A1",
    /// "" and null give a count of 1.
    /// </summary>
    private Diagnostics_Data BuildDiagnostics(SystemData_E SystemInfo, List<Container_E> containers)
    {
      Diagnostics_Data d = null;

      d = new Diagnostics_Data
      {
        ContainerCount = (int)SystemInfo.NoOfContainers,
        HoursSinceRestart = (int)SystemInfo.RunningHours,
        PlannedContainersCount = containers.Where(c => !string.IsNullOrEmpty(c.Location)).Count(),
      };

      return d;
    }

    /// <summary>
    /// Takes only the group 0 alarms still in the list after the equipment builders, and returns
    /// null when there are none.
    /// </summary>
    private Alarms_Data BuildSystemAlarms(List<Alarm_E> Alarms)
    {
      Alarms_Data ret = null;

      Alarms_Data tmp = new Alarms_Data();
      List<Alarm_E> usedAlarms = new List<Alarm_E>();

      foreach (Alarm_E a in Alarms)
      {
        if (a.AlarmGroup == 0) 
        {
          tmp.AddAlarm(GetAlarmData(a,"00000300", ValrerenInterface.SystemData.ValrerenVersion));
          usedAlarms.Add(a);
        }
      }

      foreach (Alarm_E alarm in usedAlarms)
      {
        Alarms.Remove(alarm);
      }


      if (tmp.GetAlarms().Count > 0)
        ret = tmp;

      return ret;
    }

    /// <summary>
    /// Returns true at once when VALREREN is running and no configuration change is pending.
    /// Otherwise it retries until a read succeeds or stop is signaled, and it returns false only in
    /// that stopped case.
    /// </summary>
    private bool ReadSettingsFromValreren()
    {
      bool success = false;

      // Do not generate config string if already running and if events list has no config change
      if (m_ValrerenRunning && !m_ConfigChanged)
        return true;

      bool continueToRead = false;
      do
      {
        try
        {
          // Sets the settings in the settings class
          string REFCONsetupString = ValrerenInterface.GetGALDALORConfigurationString();
          Settings.Instance.SetSettingsFromValreren(REFCONsetupString);
          // Save this value so that we know it even if we are shutting down
          m_containerUpdateIntervalMin = Settings.Instance.ContainerUpdateIntervalMin;

          ValrerenInterface.UpdateSystemInformation();
          // Every configuration read also moves the schedule to the next whole hour.
          RecalcNextLogTime();

          continueToRead = true;
          // Setting this releases the event thread from its idle wait.
          m_ValrerenRunning = true;
          m_ConfigChanged = false;
          success = true;

          Debug.WriteLine("Configuration read from VALREREN");
        }
        catch (Exception ex)
        {
          // If Valreren is not ready, sleep 5 otherwise 1 second and try again
          m_ValrerenRunning = false;
          m_log.Debug("Waiting for VALREREN to be started...", ex);
          // Thread.Sleep ignores the stop event, so a stop is noticed only after this sleep, in
          // the one-second WaitOne that follows.
          Thread.Sleep(5000);
        }
      } while (!continueToRead && !m_stopEvent.WaitOne(1000));

      return success;
    }

    /// <summary>
    /// Calculates when to update the containers
    /// </summary>
    private void RecalcNextLogTime()
    {
      DateTime t = ValrerenTime.UtcNow;
      // Truncates the current time to the whole hour and adds one: at 14:37:12 the next time is
      // 15:00:00, and at exactly 14:00:00 it is also 15:00:00.
      m_nextContainerUpdateTime = new DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0).AddHours(1d);
    }
  }
}
