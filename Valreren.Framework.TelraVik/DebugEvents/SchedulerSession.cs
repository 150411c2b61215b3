namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// Used in the ValrerenManagerPro to present the incoming scheduler events as a treelist
	/// ie every node that is added to the ValrerenManagerPro will start with a Session node
	/// and end with a SchedulerSessionEnd node
	/// </summary>
	public class SchedulerSession : SchedulerEvent
	{
		public SchedulerSession() : base(true)
		{}

		#region Virtual Methods ******************************************
		public override int IndentLevel
		{
			// A session is the root node that every tree of incoming events starts from.
			get {return 0;}
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
