using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;


namespace Valreren.Framework.Utilities
{
    /// <summary>
    /// Each Enqueue and each StopDispatchingEvents adds one semaphore count, and each Dequeue
    /// consumes one.
    /// </summary>
    public class EventQueue<T> : Queue, IDisposable
    {
        private Semaphore m_EventReady;

        public EventQueue()
        {
            // A Release past 100000 outstanding counts throws SemaphoreFullException.
            m_EventReady = new Semaphore(0, 100000);
        }

        public void Enqueue(T newEvent)
        {
            using (SmartMonitor.Lock(this))
            {
                base.Enqueue(newEvent);
                // Released inside the lock, after the add, so a woken Dequeue finds the item.
                m_EventReady.Release();
            }
        }
        
        /// <summary>
        /// Blocks until an item or a stop signal arrives. A stop on an empty queue returns
        /// default(T).
        /// </summary>
        public T Dequeue()
        {
            m_EventReady.WaitOne();

            T e = default(T);

            using (SmartMonitor.Lock(this))
            {
                if(this.Count > 0)
                    e = (T)base.Dequeue();
            }

            return e;
        }


        public void StopDispatchingEvents()
        {
            // Wakes only one blocked Dequeue, so call it once per waiting consumer.
            m_EventReady.Release();
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                m_EventReady.Close();
                // Indicate that the instance has been disposed. 
                disposed = true;
                if (disposing)
                {
                    // Take yourself off the finalization list
                    // to prevent finalization from occurring twice.
                    GC.SuppressFinalize(this);
                    
                }
            }
        }

        // This destructor will run only if the Dispose method 
        // does not get called.
        ~EventQueue()      
        {
            Dispose(false);
        }
    }
}
