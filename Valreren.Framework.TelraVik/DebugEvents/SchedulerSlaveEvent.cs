using System;

namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// Base class for all events which needs a slave address param
	/// </summary>
	public abstract class SchedulerSlaveEvent : SchedulerEvent
	{
        #region Member Variables ******************************************
		
        /// <summary>
		/// Holds the slave address
		/// </summary>
		private string m_Slave;
		
		/// <summary>
		/// A global counter that is used to generate unique strings for the damper slaves
		/// </summary>
		private static int	 index = 0;
		
		#endregion  ***** Member Variables *****************************************

		#region Constructors ******************************************
		
        /// <summary>
		/// Initializes a new instance of the SchedulerSlaveEvent class
		/// </summary>
		protected SchedulerSlaveEvent()
		{			
			// The static counter makes each parameterless event get a distinct address, e.g. the
			// third one gets "LOSU0000003"; the increment is not synchronized.
			m_Slave = string.Format("LOSU{0}",(++index).ToString("d7"));	// Fake a slave address for scheduler (used by the damper demo)
		}

		/// <summary>
		/// Initializes a new instance of the SchedulerSlaveEvent class
		/// </summary>
		/// <param name="slave">The slave address</param>
		protected SchedulerSlaveEvent(string slave)
		{
			// The address is stored as given, including null; CompareTo then fails on a null
			// Slave.
			m_Slave = slave;
		}
		#endregion  ***** Constructors *****************************************
		
		#region Property Properties ******************************************

		/// <summary>
		/// The slave address
		/// </summary>
		[SchedulerEvent(true,6)]
		public string Slave
		{
			get{return m_Slave;}
			set{m_Slave=value;}
		}
		#endregion  ***** Property Properties *****************************************

		#region Virtual Methods ******************************************
		public override string  ToString()
		{
			return string.Format("{0} Slave={1}",base.ToString(),Slave);
		}

		public override int IndentLevel
		{
			// Slave events sit two levels into the tree, below the master change at level one.
			get {return 2;}
		}

		/// <summary>
		/// Only another SchedulerSlaveEvent may be compared; ties after the base keys are broken by
		/// slave address, ordinal-culture as string.CompareTo does.
		/// </summary>
		public override int  CompareTo(object obj)
		{
			SchedulerSlaveEvent p = obj as SchedulerSlaveEvent;
            if (p != null)
            {
                int ret = base.CompareTo(obj);
                if (ret == 0)
                    ret = Slave.CompareTo(p.Slave);
                return ret;
            }
            else
                throw new System.ArgumentException("object is not a SchedulerSlaveEvent");
		}

        #endregion  ***** Virtual Methods *****************************************
    }
}
