using System;
namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller when a slave has been added using the API AddSlave telegram
	/// </summary>
	public class SlaveAdded : SchedulerSlaveEvent
	{

        #region member variables *******************************************

        /// <summary>
        /// time the slave was added
        /// </summary>
        private DateTime m_AddTime;

        #endregion member variables *******************************************

        #region constructors ******************************************
        /// <summary>
		/// Initializes a new instance of the SlaveAdded class
		/// </summary>
		public SlaveAdded(){}

		/// <summary>
		/// Initializes a new instance of the SlaveAdded class
		/// </summary>
		/// <param name="slave">the slave that was added</param>
		/// <param name="addTime">the time the slave was added</param>
		public SlaveAdded(string slave, DateTime addTime) : base(slave)
		{
            m_AddTime = addTime;
		}
        #endregion	***** Constructors *****************************************

        #region Property Properties ******************************************
        /// <summary>
        /// Being read-write, this is serialized as a tick count like other DateTime values.
        /// </summary>
        [SchedulerEvent(true)]
        public DateTime AddTime
        {
            get { return m_AddTime; }
            set { m_AddTime = value; }
        }
        #endregion	***** Property Properties *****************************************

        #region methods ****************************************************

        public override string ToString()
        {
            // Formats with the current culture, so the text depends on the machine's locale.
            return base.ToString() + "  TimeStamp: " + m_AddTime.ToString();
        }

        #endregion methods *****************************************************

    }
}
