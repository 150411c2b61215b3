using System;
namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// Used by ValrerenManagerPro.Dataview assembly to add a Close node since 
	/// ValrerenManagerPro also can present scheduler events as a tree list
	/// </summary>
	public class SchedulerEventEnd : SchedulerEvent
	{
		#region	Constructors ******************************************
		/// <summary>
		/// Initializes a new instance of the SchedulerEventEnd class
		/// </summary>
		public SchedulerEventEnd(){}

		/// <summary>
		/// Initializes a new instance of the SchedulerEventEnd class
		/// </summary>
		/// <param name="type">The base class for the scheduler event that the SchedulerEventEnd is for</param>
		public SchedulerEventEnd(Type type) : this()
		{
			// Only the short type name is kept, without namespace.
			m_SchedulerEventName = type.Name;
		}

		/// <summary>
		/// Initializes a new instance of the SchedulerEventEnd class
		/// </summary>
		/// <param name="name">The name of the scheduler event that the SchedulerEventEnd is for</param>
		public SchedulerEventEnd(string name) : this()
		{
			m_SchedulerEventName = name;
		}

		/// <summary>
		/// Initializes a new instance of the SchedulerEventEnd class
		/// </summary>
		/// <param name="schedulerEvent">The scheduler event that the SchedulerEventEnd is for</param>
		public SchedulerEventEnd(SchedulerEvent schedulerEvent) : this(schedulerEvent.GetType())
		{
			// Copies the event's text and indent level at construction, so later changes to that
			// event are not reflected.
			m_ActiveEvent = schedulerEvent.ToString();
			m_IndentLevel = schedulerEvent.IndentLevel;
		}
		#endregion	***** Constructors *****************************************

		#region Member Variables ******************************************
		
        /// <summary>
		/// The name of the scheduler event that the SchedulerEventEnd is for
		/// </summary>
		private string m_SchedulerEventName;
		
        /// <summary>
		/// The ToString() result on the input SchedulerEvent
		/// </summary>
		private string m_ActiveEvent;
		
        /// <summary>
		/// The indent level that the SchedulerEvent has
		/// </summary>
		private int m_IndentLevel = 0;	
		
        #endregion	***** Member Variables *****************************************
        
		#region Property Properties ******************************************

		/// <summary>
		/// The name of the scheduler event that the SchedulerEventEnd is for
		/// </summary>
		public string SchedulerEventName
		{
			get {return m_SchedulerEventName;}
			set{ m_SchedulerEventName = value;}
		}

		/// <summary>
		/// The ToString() result on the input SchedulerEvent as a string
		/// </summary>
		public string ActiveEvent
		{
			get {return m_ActiveEvent;}
		}
		#endregion	***** Property Properties *****************************************
		
        #region Virtual Methods ******************************************
		/// <summary>
		/// Only SchedulerEventName is compared, so all end markers for the same event type are
		/// equal whatever their time or PubID.
		/// </summary>
		public override int CompareTo(object obj)
		{
			SchedulerEventEnd p = obj as SchedulerEventEnd;
			if ( p!=null)
			{
				return SchedulerEventName.CompareTo(p.SchedulerEventName);
			}
			else
				throw new System.ArgumentException("obj is not a SchedulerEventEnd","obj");
		}

		public override int IndentLevel
		{
			// Zero unless built from an event, in which case it matches that event so the close
			// node lines up with its opener.
			get {return m_IndentLevel;}
		}

		public override string ToString()
		{
			return string.Format("<End> {0} {1}",SchedulerEventName,ActiveEvent);
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
