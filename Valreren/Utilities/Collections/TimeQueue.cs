/*
 * Queues elements stamped with their enqueue time, so callers can ask whether the oldest entry has
 * outlived the age limit fixed at construction.
 */
using System;
using System.Collections.Generic;

// T =  element type
namespace Valreren.Utilities.Collections
{
  public class TimeQueue<T> : Queue<TimestampedElement<T>>
  {
    public TimeQueue(TimeSpan timeLimit)
    {
      m_TimeLimit = timeLimit;
    }

    public new void Enqueue(T newElement)
    {
      TimestampedElement<T> elem = new TimestampedElement<T>(newElement);
      base.Enqueue(elem);
    }

    public new T Dequeue()
    {
      return base.Dequeue().Element;
    }

    public new T Peek()
    {
      return base.Peek().Element;
    }

    public bool OldestTooOld(DateTime refTime)
    {
      // Checking Count first keeps Peek from throwing on an empty queue, which reports false. An
      // age exactly equal to the limit is not too old.
      return Count > 0 && base.Peek().TooOld(refTime, m_TimeLimit);
    }

    TimeSpan m_TimeLimit;
  }
}
