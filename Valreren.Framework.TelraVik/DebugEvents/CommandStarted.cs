namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller when a command has been executed in the slave
	/// </summary>
	public class CommandStarted : Command
	{

		#region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the CommandStarted class
        /// </summary>
        public CommandStarted(){}

		/// <summary>
		/// Initializes a new instance of the CommandStarted class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public CommandStarted(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
    }
}
