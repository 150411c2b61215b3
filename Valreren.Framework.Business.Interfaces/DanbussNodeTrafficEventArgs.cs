/*
 * Event data carrying one DanbussNodeTrafficDirection value; the constructor sets it and the
 * Direction property lets handlers read or replace it afterwards.
 */
using System;
using Valreren.Framework.TelraVik.Events;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for DanbussNodeTrafficEventArgs.
	/// </summary>
	public class DanbussNodeTrafficEventArgs : EventArgs
	{
		private DanbussNodeTrafficDirection m_direction;
		
		public DanbussNodeTrafficEventArgs(DanbussNodeTrafficDirection direction)
		{
			m_direction = direction;
		}
		
		public DanbussNodeTrafficDirection Direction
		{
			get { return m_direction; }
			set { m_direction = value; }
		}
    }
}
