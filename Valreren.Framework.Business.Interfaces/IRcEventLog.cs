using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Interface to the Valreren Event Log
	/// </summary>
	public interface IRcEventLog : IBusinessObject,
		INotifyPropertyChanged
	{
		/// <summary>
		/// A counter that increments every time a new event is added
		/// </summary>
		int RcEventAddedTrigCounter
		{	get;	}

		/// <summary>
		/// The ID of the oldest event in the event log
		/// </summary>
		int OldestEventID
		{	get;	}
	}
}
