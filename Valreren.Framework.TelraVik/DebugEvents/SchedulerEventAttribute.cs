using System;

namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// An attribute that holds information about whether the scheduler event or property should be included in the Collector's DataView or not
	/// and what position the property should be located in the ValrerenManager's user interface
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SchedulerEventAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the SchedulerEventAttribute class. Has to be used by properties, since
		/// I can't but a SchedulerEventAttribute attribute on a SchedulerEvent
		/// </summary>
		/// <param name="includeInDataView">Flag that tells whether the property should be included in the DataView or not</param>
		public SchedulerEventAttribute(bool includeInDataView)
		{
			m_IncludeInDataView = includeInDataView;
			// int.MaxValue as the default index sorts properties without an explicit index after
			// all ordered ones.
			m_VisibleIndex = int.MaxValue;
		}

		/// <summary>
		/// Initializes a new instance of the SchedulerEventAttribute class
		/// </summary>
		/// <param name="includeInDataView">Flag that tells whether the property should be included in the DataView or not</param>
		/// <param name="visibleIndex">The column index in the ValrerenManager where the SchedulerEvent properties should be visible</param>
		public SchedulerEventAttribute(bool includeInDataView, int visibleIndex) : this(includeInDataView)
		{
			m_VisibleIndex = visibleIndex;
		}
		
		/// <summary>
		/// Flag that tells whether the property should be included in the DataView or not
		/// </summary>
		public bool IncludeInDataView
		{
			get { return m_IncludeInDataView;}
		}
		
		/// <summary>
		/// The column index in the ValrerenManager where the SchedulerEvent properties should be visible
		/// (ie the index where the properties should be located in the grid)
		/// </summary>
		public int VisibleIndex
		{
			get { return m_VisibleIndex;}
		}

		// Member variables 
		readonly bool m_IncludeInDataView;
		readonly int m_VisibleIndex;
	}
}
