using System;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Interface for the Lan GPRS Node
	/// </summary>
	public interface ILGPRSnode : IBusinessObject,
		INotifyPropertyChanged
	{

		/// <summary>
		/// Current status of LGPRS node
		/// </summary>
		LGPRSstates LGPRSstatus { get; }

		/// <summary>
		/// Last containerID
		/// </summary>
		string LastContainer { get; }

		/// <summary>
		/// Time since LGPRS activity
		/// </summary>
		TimeSpan TimeSinceActivity { get; }

	}
}
