/*
 * Imports planning data files on one background worker thread and keeps per-import logs on the
 * file server. Callers pass LoadDataJob objects to HandleLoadData or EnqueueLoadData. The worker
 * thread, started by the singleton's constructor, takes them from a queue guarded by the shared
 * wait lock. For each job it picks a reader, runs it, removes containers that are no longer
 * present, publishes status to StatisticsBroker and raises events or alarms. ImportLog collects
 * timestamped text and XML in memory and stores it, with the raw input, on Close, while pruning
 * older logs in the background. After each job the transfer-stop alarm is re-evaluated and the
 * periodic timer read is restarted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using Valreren.Utilities;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using ImportJob = ALVITIA.Valreren6.Business.LoadData.LoadDataJob;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Utilities;
using Valreren.Remoting.Configuration;
using Valreren.Business;
using Valreren.Business.Alarms;
using Valreren.Business.Broker;
using ValrerenTimeHandling;
using Valreren.Domain.Protocol.IMessages;
using System.Xml;
using System.Runtime.Serialization;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Domain.LoadData.GenericCsvReader;
using Valreren.Business.Interfaces;

namespace ALVITIA.Valreren6.Business.LoadData
{
  /// <summary>
  /// Buffers an import log in memory as Encoding.Default bytes; nothing reaches the file server
  /// until Close, which stores the log and optionally the raw input under names derived from one
  /// time-stamped file name.
  /// </summary>
  public class ImportLog
  {
    /// <summary>
    /// Set by the public constructor and cleared by Close; a non-null value tells the finalizer
    /// that Close has not run yet.
    /// </summary>
    private string FileName = null;

    private const string LoadDataImportLogsFolder = "LoadDataImportLogs";
    private const string FilePostFix = ".txt";
    /// <summary>
    /// The prune keeps the 50 newest .txt files; raw-content files also end in ".txt", so they
    /// count toward this limit together with the logs.
    /// </summary>
    private const int MaxNumberOfLogsToRetain = 50;

    private readonly IFileServerBroker FileServer = FileServerBroker.ClientInstance;

    public List<byte> Data = new List<byte>();
    /// <summary>
    /// Stored in the same folder but with a .edi extension, so the "*.txt" prune never deletes it.
    /// </summary>
    private static readonly string LatestBaplieFileSentToGALDALORFileName = LoadDataImportLogsFolder + Path.DirectorySeparatorChar + "LatestBaplieFileSentToGALDALOR.edi";

    public ImportLog(ALVITIA.Valreren6.Business.LoadData.ReaderHandlerBase readerHandlerUsed, DoubleTime now)
    {
      // The UTC round-trip timestamp, with colons stripped so it is usable in a file name, leads
      // the name, so sorting names in descending order lists the newest first; both the prune and
      // GetLatestBaplieFileImported rely on that order.
      FileName = LoadDataImportLogsFolder + Path.DirectorySeparatorChar + now.UTC.ToUniversalTime().ToString("o").Replace(":", "") + "-ImportLog-" + readerHandlerUsed.GetType().Name + FilePostFix;

      // The flag is read here without the lock, so a second prune can be queued while one runs;
      // the lock in RemoveOldLogFiles makes such runs happen one after another.
      if (!AlreadRemovingOldLogFiles)
      {
        ThreadPool.QueueUserWorkItem(RemoveOldLogFiles);
      }
    }

    /// <summary>
    /// Lets the static helpers reach FileServer without building a file name or queuing a prune;
    /// such instances leave FileName null, so their finalizer does nothing.
    /// </summary>
    private ImportLog() { }

    public class BaplieFileInfo
    {
      public string FileName;
      public byte[] Content;
      public Encoding Encoding;
    }

    /// <summary>
    /// Returns the newest stored raw input whose name contains "RawContent-BaplieHandler", that is,
    /// raw content saved by Close for a log created with a BaplieHandler; returns null when there
    /// is none. Encoding is always reported as Encoding.Default.
    /// </summary>
    public static BaplieFileInfo GetLatestBaplieFileImported()
    {
      var loadDataImportLogs = new ImportLog();
      var files = loadDataImportLogs.FileServer.FilesInFolder(LoadDataImportLogsFolder, "*" + FilePostFix);
      // Descending name order puts the latest timestamp first, so FirstOrDefault picks the most
      // recent matching file.
      var fileName = files.OrderByDescending(z => z).FirstOrDefault(x => x.Contains("RawContent-BaplieHandler"));
      if (string.IsNullOrEmpty(fileName)) return null;
      var fileInfo = new BaplieFileInfo
      {
        FileName = fileName,
        Content = loadDataImportLogs.FileServer.ReadFile(fileName),
        Encoding = Encoding.Default
      };
      return fileInfo;
    }

    /// <summary>
    /// The getter returns null when the file is absent; the setter overwrites the single copy kept
    /// at the fixed path.
    /// </summary>
    public static byte[] LatestBaplieFileSentToGALDALOR
    {
      get
      {
        var loadDataImportLog = new ImportLog();
        return loadDataImportLog.FileServer.FileExists(LatestBaplieFileSentToGALDALORFileName) ? loadDataImportLog.FileServer.ReadFile(LatestBaplieFileSentToGALDALORFileName) : null;
      }

      set
      {
        var loadDataImportLog = new ImportLog();
        loadDataImportLog.FileServer.StoreFile(LatestBaplieFileSentToGALDALORFileName, value);
      }
    }

    /// <summary>
    /// Shared by all instances; it is set true only while a prune holds
    /// RemovingOldLogFilesLockObject.
    /// </summary>
    private static bool AlreadRemovingOldLogFiles = false;
    private static readonly object RemovingOldLogFilesLockObject = new object();
    /// <summary>
    /// Runs on a thread-pool thread; any failure while listing or deleting files is passed to
    /// ExceptionHelper, so the prune does not throw into the pool.
    /// </summary>
    private void RemoveOldLogFiles(object state)
    {
      lock (RemovingOldLogFilesLockObject)
      {
        AlreadRemovingOldLogFiles = true;
        try
        {
          // Example: with 53 matching files, Skip(50) leaves the 3 oldest names, and those are
          // deleted.
          var xs = FileServer.FilesInFolder(LoadDataImportLogsFolder, "*" + FilePostFix).OrderByDescending(z => z).Skip(MaxNumberOfLogsToRetain);
          foreach (var x in xs)
          {
            FileServer.DeleteFile(x);
          }
        }
        catch (Exception ex)
        {
          ExceptionHelper.HandleException(ex, ValreRenCategory.Other);
        }
        AlreadRemovingOldLogFiles = false;
      }
    }

    /// <summary>
    /// A null or empty message adds only a line break with no timestamp; any other message becomes
    /// one line prefixed with the current UTC time in round-trip format.
    /// </summary>
    public void WriteLine(string msg)
    {
      if (string.IsNullOrEmpty(msg))
      {
        Data.AddRange(Encoding.Default.GetBytes(Environment.NewLine));
      }
      else
      {
        Data.AddRange(Encoding.Default.GetBytes(ValrerenTime.UtcNow.ToString("o") + " : " + msg + Environment.NewLine));
      }
    }

    /// <summary>
    /// Serializes root with DataContractSerializer as indented XML into the log. Returns null on
    /// success. On failure it returns the caught exception, writes the failure text into the log
    /// instead and breaks into an attached debugger.
    /// </summary>
    public Exception WriteObjectAsXml(object root)
    {
      // A newline is a non-empty message, so this yields a timestamped line followed by an empty
      // one, which separates the XML from the text before it.
      WriteLine(Environment.NewLine);
      // 512000 is only the starting capacity; the stream grows if the XML is larger.
      using (var xml = new MemoryStream(512000))
      {
        try
        {
          var settings = new XmlWriterSettings();
          settings.Indent = true;
          using (XmlWriter xmlWriter = XmlWriter.Create(xml, settings))
          {
            var s = new DataContractSerializer(root.GetType());
            s.WriteObject(xmlWriter, root);
            xmlWriter.Flush();
            // The buffer is copied only after Flush, so the serializer's pending output is
            // included.
            Data.AddRange(xml.ToArray());
          }
        }
        catch (Exception ex)
        {
          // The StreamWriter writes into the same MemoryStream, so whatever the XmlWriter had
          // already flushed is copied into the log ahead of the failure text.
          using (var sw = new StreamWriter(xml))
          {
            sw.WriteLine("Log as XML failure cause: " + ex);
            sw.Flush();
            Data.AddRange(xml.ToArray());
            WriteLine(Environment.NewLine);

            if (System.Diagnostics.Debugger.IsAttached)
            {
              System.Diagnostics.Debugger.Break();
            }

            return ex;
          }
        }
      }

      // finishing with two line shifts before going back to normal log files.
      WriteLine(Environment.NewLine);

      return null;
    }

    /// <summary>
    /// Stores the raw input, when given, and the buffered log, then nulls FileName and Data. After
    /// Close the finalizer skips the object, and WriteLine must not be called again because Data is
    /// null.
    /// </summary>
    public void Close(byte[] rawContent)
    {
      lock (RemovingOldLogFilesLockObject) // to prevent deadlock when disposing on destructor and on app. close
      {
        if (null != rawContent)
        {
          // The raw input gets the log's name with the "-ImportLog-" marker swapped for
          // "-RawContent-", which is the marker GetLatestBaplieFileImported searches for.
          FileServer.StoreFile(FileName.Replace("-ImportLog-", "-RawContent-"), rawContent);
        }

        // A log with nothing buffered is not stored at all; the two closing lines are added only
        // when something was written.
        if (Data != null && Data.Count > 0)
        {
          WriteLine("");
          WriteLine(" Log.Close(null) called. ");
          FileServer.StoreFile(FileName, Data.ToArray());
        }
        FileName = null;
        Data = null;
      }
    }

    /// <summary>
    /// Stores the log from the finalizer thread when Close was never called on a constructed log.
    /// </summary>
    ~ImportLog()
    {
      if (FileName != null)
      {
        Close(null);
      }
    }
  }

  /// <summary>
  /// Singleton that owns the import queue, the worker thread, the reader choice remembered between
  /// jobs and the state of the transfer-stop alarm.
  /// </summary>
  public class LoadDataHandler
  {
    #region File import

    /// <summary>
    /// 3 is only the initial capacity; the queue grows without limit.
    /// </summary>
    private Queue<LoadDataJob> loadDataQueue = new Queue<LoadDataJob>(3);
    #endregion
    /// <summary>
    /// Guards loadDataQueue and serves as the monitor the worker waits on; EnqueueLoadData and
    /// Close pulse it.
    /// </summary>
    public readonly object wait = new object();
    private delegate void ThreadStartDelegate();

    private ThreadStartDelegate hLD = null;
    private Thread lHandlerThread = null;
    /// <summary>
    /// These three delegates are set by Attach and called during each import, so Attach has to run
    /// before jobs are processed.
    /// </summary>
    private GetNewOrExisting _dGetNewOrExisting = null;
    private DeleteRemovedContainers _dDeleteRemovedContainers = null;
    private GetPresentContainersIdDeletegate _dGetPresentContainersID = null;
    
    // this variable contain the name of the latest reader that has been used to   successfully import a planning data file
    private string m_LastSuccessfulReaderName = null; 

    /// <summary>
    /// Set by Close; the worker loop checks it before each wait and after waking.
    /// </summary>
    private bool _ShuttedDown = false;

    /// <summary>
    /// _StopAlarmActive is the current stop condition, _StopAlarmActiveBefore holds its previous
    /// value for edge detection, and _StopAlarmWentActive records when it last turned on.
    /// </summary>
    private bool _StopAlarmActive = false;
    private bool _StopAlarmActiveBefore = false;
    private DateTime _StopAlarmWentActive = ValrerenTime.UtcNow;
    /// <summary>
    /// When set, TransferStopAlarmDelay is applied as minutes instead of hours.
    /// </summary>
    internal bool _TestAtHighSpeed = false;
    private static AlarmOwner m_AlarmOwner = new AlarmOwner("PlanningDataReader");

    static LoadDataHandler instance = null;

    #region constructor and destructors and threads

    /// <summary>
    /// Registers itself with LoadDataTimer and starts the worker; it is a background thread, so it
    /// does not keep the process alive.
    /// </summary>
    private LoadDataHandler()
    {
      LoadDataTimer.LoadDataHandler = this;
      hLD = new ThreadStartDelegate(ThreadStarter);
      try
      {
        lHandlerThread = new Thread(hLD.Invoke);
        lHandlerThread.IsBackground = true;
        lHandlerThread.Start();
      }
      catch (Exception ex)
      {
        ExceptionHelper.HandleException(ex, ValreRenCategory.Other);
      }
    }

    public static LoadDataHandler Handle
    {
      get
      {
        // The handler, and with it the worker thread, is created on first access.
        instance = instance ?? new LoadDataHandler();

        return instance;
      }
    }

    /// <summary>
    /// After ShutDown, a later access to Handle builds a new handler and a new worker thread.
    /// </summary>
    public static void ShutDown()
    {
      if (instance != null)
      {
        instance.Close();
        instance = null;
      }
    }

    /// <summary>
    /// Pulsing under the lock wakes a waiting worker, which then sees _ShuttedDown and leaves its
    /// loop; a worker that is busy finishes draining the queue first.
    /// </summary>
    private void Close()
    {
      _ShuttedDown = true;
      lock (wait)
      {
        Monitor.Pulse(wait);
      }
    }
    #endregion

    public void Attach(GetNewOrExisting gNOE, DeleteRemovedContainers dRC, GetPresentContainersIdDeletegate gPCI)
    {
      _dGetNewOrExisting = gNOE;
      _dDeleteRemovedContainers = dRC;
      _dGetPresentContainersID = gPCI;
    }

    /// <summary> Enqueues an instance of a LoadData type</summary>
    public void EnqueueLoadData(LoadDataJob job)
    {
      // Enqueueing and PulseAll happen under the lock, so a worker about to wait sees the new job
      // or is woken by the pulse.
      lock (wait)
      {
        loadDataQueue.Enqueue(job);
        Monitor.PulseAll(wait);
      }
      // Submitted runs after the lock is released, so the worker may already be processing, or
      // have completed, the job by then.
      job.Submitted();
    }

    /// <summary>
    /// Starts periodic reading only when LoadDataParams.Active is set; failures reading settings
    /// are logged, not thrown.
    /// </summary>
    public void initializeLoadDataHandler()
    {
      bool active = false;
      try
      {
        active = SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.Active;
        if (active)
        {
          ActivateTimeBasedRead();
        }
      }
      catch (Exception ex)
      {
        ExceptionHelper.HandleException(ex, ValreRenCategory.Other);
      }
    }

    /// <summary> This function handles what to do with arriving contents</summary>
    public void HandleLoadData(LoadDataJob ldj)
    {
      EnqueueLoadData(ldj);
    }

    /// <summary>Depending on the new setting Loaddata is activated or de-activated</summary>
    public void CheckPeriodicLoadSetting()
    {
      // The "PeriodicRead" request is always stopped first, so turning Active off leaves no timer
      // running and turning it on restarts it with the current settings.
      StopTimerBasedRead("PeriodicRead");

      try
      {
        bool active = false;
        active = SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.Active;
        if (active)
        {
          ActivateTimeBasedRead();
        }
      }
      catch (Exception ex)
      {
        ExceptionHelper.HandleException(ex, ValreRenCategory.Other);
      }
    }

    /// <summary> verifies if the "path" exist based on the entire
    /// string</summary>
    public bool VerifyPath(string path)
    {
      // Returns false when GetDirectoryName rejects the path; for a root path it returns null, and
      // Directory.Exists then gives false.
      string realPath;
      try
      {
        realPath = Path.GetDirectoryName(path);
      }
      catch
      {
        return false;
      }

      return Directory.Exists(realPath);
    }

    /// <summary> Activates fileBasedtimeReader from system Settings .wb</summary>
    private void ActivateTimeBasedRead()
    {
      try
      {
        // Builds one job template, with no Data yet, from the current LoadDataParams and hands it
        // to LoadDataTimer together with the full file path.
        string fileName = Path.Combine(SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.FilePath,
                                      SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.FileName);
        var job = new LoadDataJob(null, "PeriodicRead")
        {
          status =
          {
            Strictness = SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.Strictness,
            LocationRequirement = SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.LocationRequirement,
            BadSetpointResult = SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.BadSetpointResult,
            ImportErrorAlarmSetting = SystemSettingsBroker.BusinessInstance.Settings.LoadDataParams.ImportErrorAlarmSetting,
            FileName = fileName,
          }
        };
        LoadDataTimer.RequestTimerBasedRead(job, fileName);
      }
      catch (Exception ex)
      {
        ExceptionHelper.HandleException(ex, ValreRenCategory.Other);
      }

    }

    /// <summary> De-activates time based Load Data</summary>
    private void StopTimerBasedRead(string requestId)
    {
      LoadDataTimer.StartStopTimeBasedRead(requestId, false, true);
    }

    private void ThreadStarter()
    {
      // The queue is drained before waiting; the empty-queue check and Wait share the lock that
      // EnqueueLoadData pulses, so a job added in between is not missed.
      while (!_ShuttedDown)
      {
        ProcessQueue();
        lock (wait)
        {
          if (loadDataQueue.Count == 0 && !_ShuttedDown)
            Monitor.Wait(wait);
        }
      }
    }

    private void ProcessQueue()
    {
      // Count and Dequeue run inside the wait lock, since EnqueueLoadData may add concurrently.
      while (true)
      {
        LoadDataJob job;
        lock (wait)
        {
          // Only the dequeue is locked; ProcessLoadData runs outside it, so enqueueing never
          // blocks on an import, and Complete follows each job.
          if (loadDataQueue.Count == 0) break;
          job = loadDataQueue.Dequeue();
        }
        ProcessLoadData(job);
        job.Complete();
      }
    }

    /// <summary>
    /// Runs one job: selects a reader, imports, deletes containers missing from the new data,
    /// publishes status and raises events or alarms, then updates the stop alarm and restarts the
    /// periodic read.
    /// </summary>
    private void ProcessLoadData(LoadDataJob cs)
    {
      bool processedWithErrors = false;
      ISystemSettings systemSettingsBusiness = SystemSettingsBroker.BusinessInstance.Settings;
      // Starts true when loading is inactive or the stop alarm is disabled; each branch where a
      // reader imported the file also sets it true, and its negation becomes _StopAlarmActive at
      // the end.
      processedWithErrors = (!systemSettingsBusiness.LoadDataParams.Active || !systemSettingsBusiness.LoadDataParams.EnableTransferStopAlarm);

      try
      {
        LoadDataJob job = cs;
        // Snapshot of container IDs before the import, later compared with job.UpdatedContainers
        // to find containers absent from the new data.
        string[] beforeImport = _dGetPresentContainersID();
        job.status.JobStatus = LoadDataJobStatusEnum.Validating;
        StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);

        ReaderHandlerBase optimalReader = null;
        ReaderHandlerBase bestReader = null;
        var foundOptimalReader = false;

        if (null != cs.Data)
        {
          try
          {
            // there is a File
            foundOptimalReader = GetReader(cs, out optimalReader, ref bestReader);

            if (foundOptimalReader)
            {
              optimalReader.HandleLoadData(job);
              var readerStat = job.status.ReaderData.Find(delegate(ReaderStatusData stat) { return stat.UniqueName == optimalReader.Name; });
              if (null != readerStat)
                job.status.Rejected = readerStat.TotalNoOfRecords - readerStat.NoOfGoodRecords - readerStat.NoOfBadButUsefulRecords;
              string[] ar2Remove = GetDifference(beforeImport, job.UpdatedContainers);
              // IDs present before but not among UpdatedContainers are passed for deletion
              // together with NewContainers; the delegate's result becomes the Removed value.
              job.status.Removed = _dDeleteRemovedContainers(ar2Remove, job.NewContainers);
              StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);

              var evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Information, "Planning data file import completed", (cs.status.Imported + cs.status.Updated).ToString(), 
                "", "", RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Planning data file import", "Handler:" + optimalReader.GetType().Name, RcGeneralEvent.RcEventTriggers.Application, "PlanningDataReader");
              RcEventLogBroker.GetInstance().RcSubmitEvent(evt);

              job.status.Failure = LoadDataJobFailure.FileRejected;
              job.status.JobStatus = LoadDataJobStatusEnum.Imported;
              job.status.Time = ValrerenTime.UtcNow;
              StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);
              processedWithErrors = true;
            }
            else if ((cs.status.Strictness != LoadDataImportStrictnesses.NominalPosition) && (null != bestReader))
            {
              bestReader.HandleLoadData(job);
              var readerStat = job.status.ReaderData.Find(delegate(ReaderStatusData stat) { return (stat.UniqueName == bestReader.Name); });
              if (null != readerStat)
                job.status.Rejected = readerStat.TotalNoOfRecords - readerStat.NoOfGoodRecords - readerStat.NoOfBadButUsefulRecords;
              string[] ar2Remove = GetDifference(beforeImport, job.UpdatedContainers);
              job.status.Removed = _dDeleteRemovedContainers(ar2Remove, job.NewContainers);
              StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);

              // Under WarnAndYardUpdated a partial import raises the record-level reject alarm (id
              // 14); other settings log an information event instead.
              if (job.status.ImportErrorAlarmSetting == LoadDataImportErrorAlarmSettings.WarnAndYardUpdated)
                GiveFileRejectAlarm(false);
              else
              {
                var evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Information, "Planning data file import completed with errors", (cs.status.Imported + cs.status.Updated).ToString(),
                  "", "", RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Planning data file import", "Handler:" + bestReader.GetType().Name, RcGeneralEvent.RcEventTriggers.Application, "PlanningDataReader");
                RcEventLogBroker.GetInstance().RcSubmitEvent(evt);
              }

              job.status.JobStatus = LoadDataJobStatusEnum.Imported;
              job.status.Failure = LoadDataJobFailure.FileRejected;
              job.status.Time = ValrerenTime.UtcNow;
              StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);
              processedWithErrors = true;
            }
            else
            {
              job.status.JobStatus = LoadDataJobStatusEnum.Imported;
              job.status.Failure = LoadDataJobFailure.CouldNotIdentiyImportHandler;
              job.status.Time = ValrerenTime.UtcNow;
              StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);
              // Every setting except WarnAndDontYardUpdate raises the whole-file reject alarm (id
              // 13); that one setting logs an event instead.
              if (cs.status.ImportErrorAlarmSetting != LoadDataImportErrorAlarmSettings.WarnAndDontYardUpdate) GiveFileRejectAlarm(true);
              else
              {
                var evt = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Information, "Planning data file import NOT performed", string.Empty,
                  "", "", RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Planning data file import", "Unable to identify correct handler!", RcGeneralEvent.RcEventTriggers.Application, "PlanningDataReader");
                RcEventLogBroker.GetInstance().RcSubmitEvent(evt);
              }
            }
          }
          catch (Exception ex)
          {
            string contentFilePath = "File saved as: C:\\LastImportFailure.txt";
            try
            {
              // The old copy is deleted first because the file is then marked hidden, and
              // File.WriteAllBytes fails on an existing hidden file; the event text says whether
              // the copy was saved.
              if (File.Exists("C:\\LastImportFailure.txt"))
              {
                File.Delete("C:\\LastImportFailure.txt");
              }
              File.WriteAllBytes("C:\\LastImportFailure.txt", cs.Data);
              File.SetAttributes("C:\\LastImportFailure.txt", FileAttributes.Hidden);
            }
            catch (Exception)
            {
              contentFilePath = "Unable to save file to: C:\\LastImportFailure.txt";
            }
            // Only optimalReader is checked, so a failure on the partial-reader path is reported
            // as "NotIdentified".
            string readerUsed = "NotIdentified";
            if (null != optimalReader)
            {
              readerUsed = optimalReader.GetType().Name;
            }
            var evt2 = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Information, "Load data file import failed", cs.RequestID,
              contentFilePath, "", RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Load data file import", "Handler:" + readerUsed, RcGeneralEvent.RcEventTriggers.Application, "LoadDataHandler");
            RcEventLogBroker.GetInstance().RcSubmitEvent(evt2);
            cs.status.JobStatus = LoadDataJobStatusEnum.Failure;
            cs.status.CurrentStatus = "Failure";
            cs.status.Failure = LoadDataJobFailure.CouldNotIdentiyImportHandler;
            cs.status.Time = ValrerenTime.UtcNow;
            StatisticsBroker.BusinessInstance.SetLoadDataStatus(cs.status);
            ExceptionHelper.HandleException(ex, ValreRenCategory.Other);
          }
        }
        else
        {
          // A job whose Data is null had no content to read, so it is recorded as FileNotFound.
          job.status.CurrentStatus = "No file found";
          job.status.JobStatus = LoadDataJobStatusEnum.Imported;
          job.status.Failure = LoadDataJobFailure.FileNotFound;
          job.status.Time = ValrerenTime.UtcNow;
          StatisticsBroker.BusinessInstance.SetLoadDataStatus(job.status);
        }
      }
      catch (Exception)
      {
      }

      _StopAlarmActive = !processedWithErrors;
      // onUpdate true keeps the value just set instead of recomputing it from the settings.
      UpdateLoaddataAutoTransferStopAlarm(true);

      // The periodic read is restarted after each processed job.
      LoadDataTimer.StartStopTimeBasedRead("PeriodicRead", true, false);
    }

    /// <summary>
    /// Raises Group1 alarm 13 for a whole-file reject or 14 otherwise, then clears it 50 ms later,
    /// so it shows up only as a momentary alarm.
    /// </summary>
    private void GiveFileRejectAlarm(bool allFile)
    {
      int alarmID = 14;
      if (allFile) alarmID = 13;
      AlarmKey alarmKey = new AlarmKey(AlarmGroupEnum.Group1, alarmID);
      AlarmParams alarmParams = AlarmParamsFactory.CreateAlarmParams(m_AlarmOwner, alarmKey);
      AlarmBroker.BusinessInstance.CreateAlarm(alarmParams, m_AlarmOwner, true, true, true, AlarmCreator.SYStem, AlarmCreator.SYStem.ToString());
      System.Threading.Thread.Sleep(50); // it should not care when the alarm has been cleared
      AlarmBroker.BusinessInstance.UpdateAlarm(alarmKey, m_AlarmOwner, false, AlarmCreator.SYStem, AlarmCreator.SYStem.ToString()); // let it clear directly for now

    }

    /// <summary>
    /// With onUpdate false the stop condition is recomputed from the settings; otherwise the value
    /// set by ProcessLoadData is used. The time of each off-to-on change is recorded, and the alarm
    /// is created only once the condition has lasted longer than TransferStopAlarmDelay; otherwise
    /// any existing alarm is cleared.
    /// </summary>
    internal void UpdateLoaddataAutoTransferStopAlarm(bool onUpdate)
    {
      AlarmKey alarmKey = new AlarmKey(AlarmGroupEnum.Group1, (int)TransferAlarm.TransferStopped);
      ISystemSettings systemSettingsBusiness = SystemSettingsBroker.BusinessInstance.Settings;
      if (!onUpdate) _StopAlarmActive = (systemSettingsBusiness.LoadDataParams.Active && systemSettingsBusiness.LoadDataParams.EnableTransferStopAlarm);
      if (_StopAlarmActive && !_StopAlarmActiveBefore) _StopAlarmWentActive = ValrerenTime.UtcNow;
      _StopAlarmActiveBefore = _StopAlarmActive;

      bool alarmIsActive = _StopAlarmActive;
      if (_StopAlarmActive)
      {
        // Example: with a delay of 6 and the condition turning on at 10:00, at 15:00 checkTime is
        // 09:00, still before the start, so there is no alarm; at 16:30 checkTime is 10:30 and the
        // alarm is created.
        DateTime checkTime = ValrerenTime.UtcNow.AddHours(-systemSettingsBusiness.LoadDataParams.TransferStopAlarmDelay);
        if (_TestAtHighSpeed) checkTime = ValrerenTime.UtcNow.AddMinutes(-systemSettingsBusiness.LoadDataParams.TransferStopAlarmDelay);
        if (_StopAlarmWentActive.CompareTo(checkTime) > 0) alarmIsActive = false;
      }

      global::Valreren.Business.Alarms.IAlarmBusiness alarmTC = AlarmBroker.BusinessInstance.GetSpecificAlarmForOwner(alarmKey, m_AlarmOwner);
      if (alarmIsActive)
      {
        // The alarm is created only when it does not already exist for this owner, so repeated
        // calls do not duplicate it.
        if (alarmTC == null)
        {
          AlarmParams alarmParams = AlarmParamsFactory.CreateAlarmParams(m_AlarmOwner, alarmKey);
          AlarmBroker.BusinessInstance.CreateAlarm(alarmParams, m_AlarmOwner, true, true, true, AlarmCreator.SYStem, AlarmCreator.SYStem.ToString()); // in production all settings are hardcoded to true!
        }
      }
      else
      {
        if (alarmTC != null) alarmTC.ClearAlarmCondition();
      }
    }

    /// <summary>
    /// Returns the entries of strings1 that are not in strings2, in their original order and with
    /// duplicates kept; {"A","B","C"} minus {"B"} gives {"A","C"}. Both arrays must be non-null.
    /// </summary>
    private string[] GetDifference(string[] strings1, string[] strings2)
    {
      string[] differenceResult = null;
      List<string> second = new List<string>(strings2);
      List<string> tmp = new List<string>();
      for (int i = 0; !i.Equals(strings1.Length); ++i)
      {
        if (!second.Contains(strings1[i]))
          tmp.Add(strings1[i]);
      }

      differenceResult = new string[tmp.Count];
      tmp.CopyTo(differenceResult);

      return differenceResult;
    }
    
    // this function determine which reader should be used to successfully import a Planning data file
    private bool GetReader(LoadDataJob ldj, out ReaderHandlerBase foundReader, ref ReaderHandlerBase bestReader)
    {
      // Empty content matches no reader; both outputs are set to null.
      if (0 == ldj.Data.Length)
      {
        foundReader = null;
        bestReader = null;
        return false;
      }
      
      // Fresh reader instances are made on each call; list order decides which one wins when
      // several identify the file.
      List<ReaderHandlerBase> readers = new List<ReaderHandlerBase>(
        new ReaderHandlerBase[] {
              new CsvHandler(_dGetNewOrExisting)
            , new NavisHandler(_dGetNewOrExisting)
            , new BaplieHandler(_dGetNewOrExisting)
            , new LoadStarHandler(_dGetNewOrExisting)
      }
      );

      // check to see if any settings has been changed in the readers since the last one was used to successfully import a loaddata file
      // doing it this should also allow us to handle more than the 4 supported readers within this function
      if (m_LastSuccessfulReaderName != null)
      {
        // Any configuration change in any reader drops the remembered reader, so every reader is
        // tried in list order.
        foreach (ReaderHandlerBase cReader in readers)
        {
          if (cReader.IsConfigChanged())
          {
            m_LastSuccessfulReaderName = null;
            break;
          }
        }
      }

      // try the reader that was used succesfully last time first
      if (m_LastSuccessfulReaderName != null)
      {
        foreach (ReaderHandlerBase cReader in readers)
        {
          if ((m_LastSuccessfulReaderName.Equals(cReader.Name)) && (cReader.Identify(ldj)))
          {
            foundReader = cReader;
            return true;
          }
        }
      }

      // then try the other readers just in case we have changed something when switching between different terminals
      foreach (ReaderHandlerBase cReader in readers)
      {
        // The remembered reader was already tried above and is skipped here; the first other
        // reader that identifies the file becomes the remembered one.
        if ((m_LastSuccessfulReaderName != null) && (m_LastSuccessfulReaderName.Equals(cReader.Name)))
          continue;

        if (cReader.Identify(ldj))
        {
          foundReader = cReader;
          m_LastSuccessfulReaderName = cReader.Name;
          return true;
        }
      }

      // no reader found that could handle the file in a perfect (i.e. 100%) way, then see which reader its results was the "closest/best"
      // if more than one have gotten good or useful records then we haven't been able to choose a perfect reader that can handle the planning data file in a perfect (i.e. 100%) way
      int noOfGoodReader = 0;
      string goodName = string.Empty;
      int noOfBadButUsefulReader = 0;
      string badButUsefulName = string.Empty;

      // Counts readers with good records and readers with only bad-but-useful ones, keeping the
      // last matching name of each kind; for example, CSV with 5 useful and Baplie with 12 good
      // makes Baplie the best reader.
      foreach (ReaderStatusData cStatRec in ldj.status.ReaderData)
      {
        if (cStatRec.NoOfGoodRecords > 0)
        {
          noOfGoodReader++;
          goodName = cStatRec.UniqueName;
        }
        else if (cStatRec.NoOfBadButUsefulRecords > 0)
        {
          noOfBadButUsefulReader++;
          badButUsefulName = cStatRec.UniqueName;
        }
      }

      // The out parameter must be assigned; bestReader is ref and stays unchanged when no
      // candidate is found.
      foundReader = null;
      if (noOfGoodReader > 0)
      {
        if (noOfGoodReader > 1)
          TextLog.WriteToCustomLog("PDimportLog", "No perfect reader, more than one \"good\" reader");

        foreach (ReaderHandlerBase cReader in readers)
        {
          if (cReader.Name.Equals(goodName))
          {
            bestReader = cReader;
            // A reader chosen for good records is remembered for the next job; one with only
            // useful records is not, and when neither kind is found the memory is cleared.
            m_LastSuccessfulReaderName = cReader.Name;
            return false;
          }
        }
      }

      if (noOfBadButUsefulReader > 0)
      {
        if (noOfBadButUsefulReader > 1)
          TextLog.WriteToCustomLog("PDimportLog", "No perfect reader, more than one \"useful\" reader");

        foreach (ReaderHandlerBase cReader in readers)
        {
          if (cReader.Name.Equals(badButUsefulName))
          {
            bestReader = cReader;
            return false;
          }
        }
      }

      m_LastSuccessfulReaderName = null;
      return false;
    }
  }
}
