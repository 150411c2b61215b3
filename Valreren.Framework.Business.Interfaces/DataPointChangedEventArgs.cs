/*
 * Event data naming which ContainerDataPoint changed; the point is fixed at construction and
 * exposed read-only through ChangedDataPoint.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for DataPointChangedEventArgs.
	/// </summary>
	public class DataPointChangedEventArgs : EventArgs
	{
		private ContainerDataPoint m_ChangedDataPoint;
		
		public DataPointChangedEventArgs(ContainerDataPoint cdp) : base()
		{
			m_ChangedDataPoint = cdp;
		}
		
		public ContainerDataPoint ChangedDataPoint
		{
			get
			{
				return m_ChangedDataPoint;
			}
		}
	}
}
