/*
 * Runs each callback object on a dedicated thread of its own, caps how many such threads are
 * registered at once, and tracks each by an integer id. Start builds a ThreadElement, which wraps
 * the callback in a CallbackState whose ThreadProc is the thread body. When CallbackProc returns
 * or throws, CallbackState raises FinishedWork, ThreadElement re-raises it with itself as sender,
 * and the pool removes that entry from m_Threads. Ids come from a counter locked on the pool,
 * while the dictionary is locked on itself. Dispose calls Abort on every thread still registered.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace Valreren.Framework.Utilities
{
    public class CallbackThreadPool<TypeCallbackElement> : IDisposable
        where TypeCallbackElement : ICallback
    {
        private Dictionary<int, ThreadElement> m_Threads = new Dictionary<int, ThreadElement>();
        private int m_UniqueIdCounter = 0;
        private int m_MaxThreads = 20;

        /// <summary>
        /// Hands out 1, 2, 3 and so on under a lock on the pool; when the counter has reached
        /// int.MaxValue it is reset to 0, so the next id returned is 1 again.
        /// </summary>
        private int GetUniqueId()
        {
            using (SmartMonitor.Lock(this))
            {
                if (m_UniqueIdCounter == int.MaxValue)
                    m_UniqueIdCounter = 0;

                return ++m_UniqueIdCounter;
            }
        }

        /// <summary>
        /// The limit is checked only when a new element is created, so lowering it does not affect
        /// threads already registered.
        /// </summary>
        public int MaxThreads
        {
            get
            {
                return m_MaxThreads;
            }
            set
            {
                m_MaxThreads = value;
            }
        }

        /// <summary>
        /// With the default limit of 20 and 20 unfinished threads, a 21st call throws
        /// MaxThreadsExceededException and nothing is registered. The FinishedWork handler is
        /// attached before the thread starts so the pool learns of every finish.
        /// </summary>
        private ThreadElement CreateThreadElement(TypeCallbackElement callbackElement)
        {
            if (m_Threads.Count < MaxThreads)
            {
                var threadElement = new ThreadElement(GetUniqueId(), callbackElement);
                threadElement.FinishedWork +=new EventHandler(OnFinishedWork);
                using (SmartMonitor.Lock( m_Threads))
                {
                    m_Threads.Add(threadElement.UniqueId, threadElement);
                }
                return threadElement;
            }
            throw new MaxThreadsExceededException(String.Format("MaxThreads={0}", MaxThreads));
        }

        /// <summary>
        /// Runs on the worker thread from the finally block of ThreadProc, so an entry vanishes as
        /// soon as its callback ends; after that, GetThreadState and GetCallbackElement for that id
        /// throw from the dictionary indexer.
        /// </summary>
        private void OnFinishedWork(object sender, EventArgs e)
        {
            var threadElement = sender as ThreadElement;

            using (SmartMonitor.Lock( m_Threads))
            {
                m_Threads.Remove(threadElement.UniqueId);
            }
        }

        /// <summary>
        /// Counts only threads whose callbacks have not yet finished, since finished ones remove
        /// themselves.
        /// </summary>
        public int NoOfThreads
        {
            get
            {
                return m_Threads.Count;
            }
        }

        public ThreadState GetThreadState(int uniqueId)
        {
            return m_Threads[uniqueId].ThreadState;
        }

        public TypeCallbackElement GetCallbackElement(int uniqueId)
        {
            return m_Threads[uniqueId].CallbackElement;
        }

        /// <summary>
        /// The element is registered before its thread starts, so even a callback that ends at once
        /// finds its own entry to remove. The returned id is the key for GetThreadState and
        /// GetCallbackElement.
        /// </summary>
        public Int32 Start(TypeCallbackElement callbackElement)
        {
            var threadElement = CreateThreadElement(callbackElement);

            threadElement.Start();

            return threadElement.UniqueId;
        }

        #region IDisposable Members
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Setting the flag first makes any later Dispose call do nothing.
                disposed = true;
                if ( disposing)
                {
                    // Threads finishing during disposal change m_Threads, so this loop runs
                    // over a copy of the entries taken under the lock.
                    List<ThreadElement> threadElements;
                    using (SmartMonitor.Lock( m_Threads))
                    {
                        threadElements = new List<ThreadElement>(m_Threads.Values);
                    }
                    foreach (ThreadElement threadElement in threadElements)
                    {
                        threadElement.Dispose();
                    }
                    System.GC.SuppressFinalize(this);
                }
            }
        }
        #endregion

        class ThreadElement : IDisposable
        {
            readonly int m_Id;

            readonly CallbackState m_CallbackElement;

            readonly Thread m_Thread;

            public ThreadElement(int id, TypeCallbackElement callbackElement)
            {
                m_Id = id;
                m_CallbackElement = new CallbackState(callbackElement);
                m_CallbackElement.FinishedWork += new EventHandler(OnFinishedWork);
                // The thread runs CallbackState.ThreadProc and takes the callback's ThreadName as
                // its thread name.
                m_Thread = new Thread(m_CallbackElement.ThreadProc);
                m_Thread.Name = callbackElement.ThreadName;
            }

            public event EventHandler FinishedWork;
            /// <summary>
            /// Passes this element as sender because the pool's OnFinishedWork casts the sender to
            /// ThreadElement to find which id to remove.
            /// </summary>
            private void OnFinishedWork(object sender,EventArgs e)
            {
            if (FinishedWork != null) FinishedWork(this, new EventArgs());
            }

            public int UniqueId
            {
                get
                {
                    return m_Id;
                }
            }

            public void Start()
            {
                m_Thread.Start();
            }

            public ThreadState ThreadState
            {
                get
                {
                    return m_Thread.ThreadState;
                }
            }

            public TypeCallbackElement CallbackElement
            {
                get
                {
                    return m_CallbackElement.CallbackElement;
                }
            }

            public string ThreadName
            {
                get
                {
                    // For id 3 and a callback named Reader this yields "Thread id=3 Reader".
                    return String.Format("Thread id={0} {1}", UniqueId, CallbackElement.ThreadName);
                }
            }

            #region IDisposable Members
            private bool disposed = false;
            public void Dispose()
            {
                Dispose(true);
            }
            protected virtual void Dispose(bool disposing)
            {
                if (!disposed)
                {
                    disposed = true;
                    if (disposing)
                    {
                        m_Thread.Abort();
                        System.GC.SuppressFinalize(this);
                    }
                }
            }
            #endregion

            class CallbackState
            {
                readonly TypeCallbackElement m_CallbackElement;
                public CallbackState(TypeCallbackElement callbackElement)
                {
                    m_CallbackElement = callbackElement;
                }

                public event EventHandler FinishedWork;

                public TypeCallbackElement CallbackElement
                {
                    get
                    {
                        return m_CallbackElement;
                    }
                }

                /// <summary>
                /// The finally block raises FinishedWork even when CallbackProc throws; the
                /// exception then still continues out of the thread body after the event.
                /// </summary>
                public void ThreadProc()
                {
                    try
                    {
                        TypeCallbackElement callbackElement = m_CallbackElement;
                        callbackElement.CallbackProc();
                    }
                    finally
                    {
                        if (FinishedWork != null) FinishedWork(this, new EventArgs());
                    }
                }
            }
        }
    }
}
