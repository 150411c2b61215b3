using System;
using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// Eventargs used by the ValrerenManager Toolkit's SchedulerListener class (Implements the 
	/// GuardManager behaviour)
	/// </summary>
	public class SchedulerEventArgs : EventArgs
	{
		#region	Constructors ******************************************
		
        /// <summary>
		/// Initializes a new instance of the EventArgs class
		/// </summary>
		/// <param name="schedulerEvent"></param>
		public SchedulerEventArgs(SchedulerEvent schedulerEvent)
		{
			// The event is stored as passed, including null.
			m_Event = schedulerEvent;
		}
		#endregion	***** Constructors *****************************************
		
        #region Member Variables ******************************************
		
        /// <summary>
		/// The incoming SchedulerEvent
		/// </summary>
		readonly SchedulerEvent m_Event;
		#endregion	***** Member Variables *****************************************

		#region Property Properties ******************************************
		
        /// <summary>
		/// The incoming SchedulerEvent
		/// </summary>
		public SchedulerEvent SchedulerEvent
		{
			get{return m_Event;}
		}
		#endregion	***** Property Properties *****************************************
    }
}
