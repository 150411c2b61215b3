using System;
using System.IO;
using System.Linq;
using System.Threading;
using GALDALOR.Interface.Valreren.Client.DataObjects;
using GALDALOR.Interface.Valreren.Client.ObjectCache;
using SELTEVIA.Util.Logging;

namespace GALDALOR.Interface.Valreren.Client
{
  /// <summary>
  /// The out queue: each <see cref="QueueObject"/> is kept as a file in the handler's folder until
  /// the handler (<see cref="IFileObjectQueue"/>) has handled it, so nothing is lost on a restart.
  /// Failed objects are retried after FastOutQueueSendTimeMin (HandleFast) or
  /// SlowOutQueueSendTimeMin minutes.
  /// </summary>
  public sealed class DataQueue
  {
    private const string FileExtension = ".queue";
    private static readonly DataQueue m_instance = new DataQueue();

    private readonly ILog m_log = LogManager.GetLogger(typeof(DataQueue));
    private readonly AutoResetEvent m_itemEnqueued = new AutoResetEvent(false);
    private readonly ManualResetEvent m_stopEvent = new ManualResetEvent(false);
    private IFileObjectQueue m_handler;
    private Thread m_workerThread;

    private DataQueue()
    {
    }

    public static DataQueue Instance
    {
      get { return m_instance; }
    }

    /// <summary>
    /// Starts handling the queued objects, those left from earlier runs first.
    /// </summary>
    public void Start(IFileObjectQueue handler)
    {
      m_handler = handler;
      Directory.CreateDirectory(handler.GetFilePath());
      m_stopEvent.Reset();
      m_workerThread = new Thread(Run);
      m_workerThread.IsBackground = false;
      m_workerThread.Name = "GALDALOR - Out queue";
      m_workerThread.Start();
    }

    public void Stop()
    {
      if (m_workerThread == null) return;
      m_stopEvent.Set();
      m_workerThread.Join();
      m_workerThread = null;
    }

    /// <summary>
    /// Adds an object to the queue; its data must be a byte array.
    /// </summary>
    public void Enqueue(QueueObject queueObject)
    {
      IFileObjectQueue handler = m_handler;
      if (handler == null) throw new InvalidOperationException("The queue has not been started.");
      if (!handler.GetQueueObjectTypes().Contains(queueObject.GetType()) || !(queueObject.Data is byte[]))
        throw new ArgumentException(string.Format("The queue does not take {0} with {1}.", queueObject.GetType().Name, queueObject.Data));

      string name = string.Format("{0:D12}_{1}_{2}{3}", SerialNoGenerator.GetNext("OutQueue"), (int)queueObject.DataType, queueObject.HandleFast ? 1 : 0, FileExtension);
      string path = Path.Combine(handler.GetFilePath(), name);
      File.WriteAllBytes(path + ".tmp", (byte[])queueObject.Data);
      File.Move(path + ".tmp", path);
      m_itemEnqueued.Set();
    }

    private void Run()
    {
      TimeSpan wait = Timeout.InfiniteTimeSpan;
      do
      {
        wait = Timeout.InfiniteTimeSpan;
        foreach (string file in Directory.GetFiles(m_handler.GetFilePath(), "*" + FileExtension).OrderBy(f => f, StringComparer.Ordinal))
        {
          string[] parts = Path.GetFileNameWithoutExtension(file).Split('_');
          bool fast = parts[2] == "1";
          QueueObject queueObject = new QueueObject(fast, (QueueDataType)int.Parse(parts[1]), File.ReadAllBytes(file));

          HandleObjectResult result;
          try
          {
            result = m_handler.HandleObject(queueObject);
          }
          catch (Exception e)
          {
            m_log.Error(string.Format("Failed to handle {0}", Path.GetFileName(file)), e);
            result = HandleObjectResult.Retry;
          }

          if (result == HandleObjectResult.Success || result == HandleObjectResult.ErrorDelete)
          {
            File.Delete(file);
          }
          else
          {
            // Objects are sent in order, so the rest waits for this one.
            wait = TimeSpan.FromMinutes(fast ? Settings.Instance.FastOutQueueSendTimeMin : Settings.Instance.SlowOutQueueSendTimeMin);
            break;
          }
          if (m_stopEvent.WaitOne(0)) return;
        }
      }
      while (WaitHandle.WaitAny(new WaitHandle[] { m_stopEvent, m_itemEnqueued }, wait) != 0);
    }
  }
}
