using System;
using SELTEVIA.Util.Configuration;

namespace GALDALOR.Interface.Valreren.Client
{
  /// <summary>
  /// Serial numbers, one series a name, kept across restarts in the machine-wide settings folder.
  /// </summary>
  public sealed class SerialNoGenerator : PersistentSettings
  {
    private static readonly SerialNoGenerator m_instance = new SerialNoGenerator();

    private SerialNoGenerator() : base(Environment.SpecialFolder.CommonApplicationData)
    {
    }

    /// <summary>
    /// The next number of the series: 1 for a new series, then one more each call.
    /// </summary>
    public static long GetNext(string seriesName)
    {
      lock (m_instance)
      {
        long next = m_instance.Get(seriesName, 0L) + 1;
        m_instance.Set(seriesName, next);
        m_instance.Save();
        return next;
      }
    }
  }
}
