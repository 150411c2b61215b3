using System;
using Valreren.Framework.TelraVik.Events;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// A DanbussNode is a master or slave in the Danbuss subsystem.
	/// </summary>
	public interface IDanbussNode : IBusinessObject,
		System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// The network of the Danbuss node. The network together with NodeNumber uniquely identifies the node.
		/// </summary>
		Byte Network
		{ get; }

		/// <summary>
		/// The node number of the Danbuss node. The network together with NodeNumber uniquely identifies the node.
		/// </summary>
		Byte NodeNumber
		{ get; }

		/// <summary>
		/// Returns true if the Danbuss node is online.
		/// </summary>
		bool Online
		{ get; }

		/// <summary>
		/// The master group that the node belongs to.
		/// </summary>
		Byte MasterGroup
		{ get; }

		/// <summary>
		/// Free-form text reported by the node; nothing in this contract constrains its format.
		/// </summary>
		string SoftwareVersion
		{ get; }

		/// <summary>
		/// The hardware type of the node. Corresponds to a MAS or SMA etc.
		/// </summary>
		DanBussHardwareType HardwareType
		{ get; }

		/// <summary>
		/// Raised per traffic exchange with the node; OnlineChanged is raised separately, when
		/// Online flips.
		/// </summary>
		event EventHandler<DanbussNodeTrafficEventArgs> DanbussNodeTraffic;
		event EventHandler<OnlineChangeEventArgs> OnlineChanged;

		/// <summary>
		/// IsMaster, IsRS2LAN and IsComPort describe the node's role and connection path,
		/// independent of HardwareType.
		/// </summary>
		bool IsMaster
		{ get; }

		bool IsRS2LAN
		{ get; }

		bool IsComPort
		{ get; }

		string Activity
		{ get; }

		/// <summary>
		/// The method names mix PascalCase and camelCase; implementers must match each name
		/// exactly.
		/// </summary>
		string GetModel();
		string GetEpromDate();
		string getFlashDate();
		string getMode();

		/// <summary>
		/// Statistics deltas for the node, not running totals.
		/// </summary>
		DanbussNodeStatistics.Stats StatDeltas
		{ get; }

		string NodeDescription
		{ get;}

	}
}
