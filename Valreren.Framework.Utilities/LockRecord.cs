/*
 * Pooled handle returned by SmartMonitor.Lock; disposing it exits the monitor on its target and
 * returns the record to the free pool.
 */
using System;

namespace Valreren.Framework.Utilities
{
	internal class LockRecord : IDisposable
	{
		public Object m_LockTarget;
		public LockRecord m_Next;

		public LockRecord()
		{
			m_LockTarget = null;
			m_Next = null;
		}

		public void Dispose()
		{
			SmartMonitor.Exit( m_LockTarget );
			m_LockTarget = null;
			SmartMonitor.AddToFreePool( this );
		}
	}
}
