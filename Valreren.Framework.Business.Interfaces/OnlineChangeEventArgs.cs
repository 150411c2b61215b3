/*
 * Event data reporting that a node's online status changed. A network number and a node number,
 * both single bytes, identify the node, and NewOnlineStatus gives its new status. All three are
 * fixed at construction.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for OnlineChangeEventArgs.
	/// </summary>
	public class OnlineChangeEventArgs : EventArgs
	{
		private byte m_NetworkNo;
		private byte m_NodeNo;
		private bool m_NewOnlineStatus;

		public OnlineChangeEventArgs( byte networkNo, byte nodeNo, bool newOnlineStatus)
		{
			m_NetworkNo = networkNo;
			m_NodeNo = nodeNo;
			m_NewOnlineStatus = newOnlineStatus;
		}
		
		public byte NetworkNo
		{
			get
			{
				return m_NetworkNo;
			}
		}
		
		public byte NodeNo
		{
			get
			{
				return m_NodeNo;
			}
		}
		
		public bool NewOnlineStatus
		{
			get
			{
				return m_NewOnlineStatus;
			}
		}
	}
}
