namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// The event is logged by the mastercontroller when an operator has canceled a command that has been registered 
	/// but not yet executed
	/// </summary>
	public class CommandCanceled : Command
	{
		#region	Constructors ******************************************
		
		/// <summary>
		/// Initializes a new instance of the CommandCanceled class
		/// </summary>
		public CommandCanceled(){}

		/// <summary>
		/// Initializes a new instance of the CommandCanceled class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public CommandCanceled(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
    }
}
