using System;
using ValrerenTimeHandling;

// T = element type
namespace Valreren.Utilities.Collections
{
  /// <summary>
  /// Pairs an element with the UTC time it was wrapped, which is taken as its enqueue time.
  /// </summary>
  public class TimestampedElement<T>
  {
    private DateTime m_EnqueueTime;
    private T m_Element;

    public TimestampedElement(T newElement)
    {
      // The timestamp comes from ValrerenTime rather than DateTime, so age checks should pass a
      // reference time from the same clock.
      m_EnqueueTime = ValrerenTime.UtcNow;
      m_Element = newElement;
    }

    /// <summary>
    /// The time the element was enqueued
    /// </summary>
    public DateTime EnqueTime
    {
      get { return m_EnqueueTime; }
    }

    /// <summary>
    /// The actual non-timestamped element
    /// </summary>
    public T Element
    {
      get { return m_Element; }
    }

    /// <summary>
    /// Reports if a reference time minus time added is greater than the provided limit
    /// </summary>
    /// <param name="refTime">Reference time (i.e. ValrerenTime.UtcNOw)</param>
    /// <param name="timeLimit">Maximum elapsed time</param>
    /// <returns>True iff refTime - TimeAdded > timeLimit</returns>
    public bool TooOld(DateTime refTime, TimeSpan timeLimit)
    {
      TimeSpan dif = refTime - this.m_EnqueueTime;
      // Strictly greater: an age equal to the limit is not too old, e.g. 5 s with a 5 s limit
      // returns false.
      return dif > timeLimit;
    }

  }
}
