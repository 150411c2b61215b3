using System;
using System.Collections.Generic;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Interface for the Fourpole Monitor RML (Relay MAIN LAN) Node
	/// </summary>
	public interface IFMM_RMLNode : IBusinessObject,
		System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// True if online
		/// </summary>
		bool IsOnline
		{ get; }


		/// <summary>
		/// Container ID with leading zeroes stripped if any
		/// </summary>
		string MyPseudoContainersID
		{ get; }


		/// <summary>
		/// Is true if my PseudoContainer (fourpole container) exists
		/// </summary>
		bool MyPseudoContainerExists
		{ get; }

		/// <summary>
		/// Software version
		/// </summary>
		string SoftwareVersion 
		{ get; }
		/// <summary>
		/// Node Description - used for GUIs
		/// </summary>
		string NodeDescription 
		{ get; }

		/// <summary>
		/// Station number
		/// </summary>
		int StationNo 
		{ get; }
		/// <summary>
		/// Connected count
		/// </summary>
		int ConnectedCount 
		{ get; }
		/// <summary>
		/// Master LAN Network Adress
		/// </summary>
		int MasterNet 
		{ get; }
		/// <summary>
		/// Master LAN Node
		/// </summary>
		int MasterNode 
		{ get; }
		/// <summary>
		/// Message count
		/// </summary>
		int MsgCount 
		{ get; }
		/// <summary>
		/// Invalid message count
		/// </summary>
		int Invalids 
		{ get; }
		/// <summary>
		/// On line count (No Response)
		/// </summary>
		int NoRespons 
		{ get; }
		/// <summary>
		/// Logins
		/// </summary>
		int Logins 
		{ get; }
		/// <summary>
		/// Time of last poll-response as DateTime
		/// </summary>
		string LastPollAnswerUTC 
		{ get; }

		/// <summary>
		/// Get the IDs of the fourpole plugs, if any (there will be only one)
		/// </summary>
		List<FourpolePlugSettings> Plugs { get; }



	}
}
