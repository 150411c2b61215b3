/*
 * Provides a blocking, thread-safe FIFO of objects that reports fill level with hysteresis. It
 * raises BufferLevelIsHigh once the count rises above LevelLimit plus a delta, and
 * BufferLevelIsLow once it falls to LevelLimit minus that delta or below. The delta is 80% of
 * LevelLimit. Enqueue, Dequeue and the LevelLimit setter all lock the instance and re-evaluate the
 * level, so events fire on the calling thread while that lock is held. Dequeue waits until Enqueue
 * pulses.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;

namespace Valreren.Utilities.Remoting
{
    public class FloodingBuffer
    {
        private Queue<object> m_Queue;
        private int m_LevelLimit;
        private int m_LevelLimitDelta;
        private bool m_BufferLevelHigh;

        public event EventHandler BufferLevelIsHigh;
        public event EventHandler BufferLevelIsLow;

        public FloodingBuffer()
        {
            m_Queue = new Queue<object>(LevelLimit*2);
            m_LevelLimit = 500;
            m_BufferLevelHigh = false;
            CalculateDelta();
        }

        private void OnBufferLevelHigh()
        {
            Debug.WriteLine("FloodingBuffer: Level is high!");

            if (BufferLevelIsHigh != null)
                BufferLevelIsHigh(this, new EventArgs());
        }

        private void OnBufferLevelLow()
        {
            Debug.WriteLine("FloodingBuffer: Level is low...");

            if (BufferLevelIsLow != null)
                BufferLevelIsLow(this, new EventArgs());
        }

        private void CalculateDelta()
        {
            // With the default limit of 500, the delta is 400, so the level turns high above 900
            // items and low at 100 items or fewer. The level is re-evaluated at once against the
            // new thresholds.
            m_LevelLimitDelta = (int)(0.8*m_LevelLimit);
            CalcNewLevel();
        }

        private void CalcNewLevel()
        {
            // The two thresholds apply by current state, so each event fires once per crossing
            // rather than on every item.
            if (m_BufferLevelHigh)
            {
                if(m_Queue.Count <= (m_LevelLimit - m_LevelLimitDelta))
                {
                    m_BufferLevelHigh = false;
                    OnBufferLevelLow();
                }
            }
            else
            {
                if(m_Queue.Count > (m_LevelLimit + m_LevelLimitDelta))
                {
                    m_BufferLevelHigh = true;
                    OnBufferLevelHigh();
                }
            }
        }

        public void Enqueue(object o)
        {
            lock(this)
            {
                m_Queue.Enqueue(o);
                CalcNewLevel();
                // Wakes one thread blocked in Dequeue.
                Monitor.Pulse(this);
            }
        }

        public object Dequeue()
        {
            object retVal;

            lock(this)
            {
                // A loop rather than an if, so a woken thread rechecks that an item is still there
                // before dequeuing.
                while(m_Queue.Count == 0)
                {
                    Monitor.Wait(this);
                }

                retVal = m_Queue.Dequeue();
                CalcNewLevel();
                return retVal;
            }
        }

        public bool BufferLevelHigh
        {
            // Read without taking the lock.
            get { return m_BufferLevelHigh; }
        }

        public int LevelLimit
        {
            get { return m_LevelLimit; }
            set
            {
                lock(this)
                {
                    m_LevelLimit = value;
                    CalculateDelta();
                }
            }
        }
    }
}
