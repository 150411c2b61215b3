using System;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Serialization;
using Valreren.Utilities.Reflection;

namespace Valreren.Utilities.Collections
{
  /// <summary>
  /// Generic DBobject event arguments
  /// </summary>
  [Serializable()]
	public class BusinessObjectChangedEventArgs : EventArgs
	{
    public BusinessObjectChangedEventArgs()
    {
      // Zero means no serial has been assigned yet; numbering starts at 1.
      m_Serial_Created = 0;
      m_Serial_Transmitted = 0;
    }

    /// <summary>
    /// Increments the serial number and sets the corresponding property.
    /// </summary>
    public void SetNextSerialCreated()
    {
      // The counters are static and shared by every instance and subclass; the increment is not
      // atomic across threads.
      m_LastSerialCreated++;
      m_Serial_Created = m_LastSerialCreated;
    }

    /// <summary>
    /// Increments the serial number and sets the corresponding property.
    /// </summary>
    public void SetNextSerialTransmitted()
    {
      m_LastSerialTrasmitted++;
      m_Serial_Transmitted = m_LastSerialTrasmitted;
    }


    long m_Serial_Created;
    /// <summary>
    /// Gets or sets the Sequence ID for this object.
    /// </summary>
    public long Serial_Created
    {
      get { return m_Serial_Created; }
      set { m_Serial_Created = value; }
    }

    long m_Serial_Transmitted;
    /// <summary>
    /// Gets or sets the Sequence ID for this object.
    /// </summary>
    public long Serial_Transmitted
    {
      get { return m_Serial_Transmitted; }
      set { m_Serial_Transmitted = value; }
    }

    static long m_LastSerialCreated = 0;
    static long m_LastSerialTrasmitted = 0;

    /// <summary>
    /// Gets the last serial generated for this DBOjbect.
    /// </summary>
    /// <value>The last serial generated.</value>
    public long LastSerialGenerated
    {
      // This reads the shared static counter, not this instance's Serial_Created.
      get { return m_LastSerialCreated; }
    }
	}
}
