/*
 * Wraps System.Threading.Monitor in static methods and adds Lock, which enters a monitor and
 * returns a disposable record so a using block releases it. Records are recycled through a singly
 * linked free list guarded by a private lock object. GetFromPool pops a record or creates one, and
 * LockRecord.Dispose exits the monitor and pushes the record back.
 */
using System;
using System.Threading;

namespace Valreren.Framework.Utilities
{
	[Serializable()]
	public class SmartMonitor
	{
		// Allocate pool space here.
		static LockRecord m_FreePool = null;
		static Object m_LockObject = new Object();

		// Routines to get and release pool objects.
		internal static void AddToFreePool( LockRecord temp )
		{
			bool lockWasTaken = false;
			try
			{
				Monitor.Enter( m_LockObject, ref lockWasTaken );
				{
					// Pushes the record at the head: it becomes m_FreePool and its m_Next points
					// at the old head, or null when the list was empty.
					if (m_FreePool == null)
					{
						m_FreePool = temp;
						temp.m_Next = null;
					}
					else
					{
						temp.m_Next = m_FreePool;
						m_FreePool = temp;
					}
				}
			}
			finally
			{
				if (lockWasTaken)
					Monitor.Exit( m_LockObject );
			}
		}

		internal static LockRecord GetFromPool()
		{
			LockRecord retVal = null;
			bool lockWasTaken = false;
			try
			{
				Monitor.Enter( m_LockObject, ref lockWasTaken );
				if (m_FreePool != null)
				{
					retVal = m_FreePool;
					// Pops the head and clears its link so the handed-out record holds no
					// reference into the pool.
					m_FreePool = retVal.m_Next;
					retVal.m_Next = null;
				}
			}
			finally
			{
				if (lockWasTaken)
					Monitor.Exit( m_LockObject );
			}

			// An empty pool yields a new record, allocated after the lock is released.
			if (retVal == null)
			{
				retVal = new LockRecord();
			}

			return retVal;
		}

		public class Deadlock_EventArgs : EventArgs
		{
			public String ErrorText;
		}

		public class Lock_EventArgs : EventArgs
		{
		}

		public delegate void DeadlockDelegate( Object sender, Deadlock_EventArgs args );

		public delegate void LockDelegate( Object sender, Lock_EventArgs args );


		public static event DeadlockDelegate Deadlock;

		public static event EventHandler HashCodeChanged;

		public static event LockDelegate LockDeleted;

		public static event LockDelegate DeadlockCheckLog;

		public static void Enter( Object o )
		{
			Monitor.Enter( o );
		}

		public static void Exit( Object o )
		{
			Monitor.Exit( o );
		}

		public static IDisposable Lock( Object o )
		{
			// The target is stored before entering, so disposing the returned record exits the
			// same object the using block locked.
			LockRecord lockRecord = GetFromPool();
			lockRecord.m_LockTarget = o;
			Enter( o );
			return lockRecord;
		}

		public static bool TryEnter( Object o, int millisecondsTimeout )
		{
			return Monitor.TryEnter( o, millisecondsTimeout );
		}

		public static void Wait( Object o )
		{
			Monitor.Wait( o );
		}

		public static bool Wait( Object o, TimeSpan timeout )
		{
			return Monitor.Wait( o, timeout );
		}

		public static bool Wait( Object o, int millisecondsTimeout )
		{
			return Monitor.Wait( o, millisecondsTimeout );
		}

		public static void Pulse( Object o )
		{
			Monitor.Pulse( o );
		}

		public static void PulseAll( Object o )
		{
			Monitor.PulseAll( o );
		}
	}
}
