using System;
using Valreren.Foundation.DigitalAndAnalogIO;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Defines the API used to get and issue commands to the input output gateways
	/// </summary>
	[Propagate]
	public interface IIOchannel : IBusinessObject,
		System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Get the channel's type
		/// </summary>
		IOchannelTypes ChannelType { get; }

		/// <summary>
		/// Get the Id of the module containing this channel
		/// </summary>
		string ModuleID { get; }

		/// <summary>
		/// Get the number of the channel
		/// </summary>
		byte ChannelNumber { get; }

		/// <summary>
		/// If this is an Output type, the current state of the channel is accessed through the
		/// OutputState property.
		/// If this is an Input type, the current state of the channel is accessed through the
		/// InputState property.
		/// </summary>
		bool ChannelState { get; }
		/// <summary>
		/// Get the channels given name (descriptive name)
		/// </summary>
		string ChannelName { get; }

		/// <summary>
		/// Get the channels user defined description (more detailed description than name)
		/// </summary>
		string ChannelDescription { get; }

		/// <summary>
		/// Defines the channel changed event
		/// </summary>
		event EventHandler<IOchannelChangedEventArgs> ChannelChanged;

		/// <summary>
		/// Defines the ChannelChangedOneDirection Event
		/// </summary>
		event EventHandler<IOchannelChangedEventArgs> ChannelChangedOneDirection;

		/// <summary>
		/// Defines the ChannelChangeTrigged event
		/// </summary>
		event EventHandler<IOchannelChangedEventArgs> ChannelChangeTrigged;

		/// <summary>
		/// Returns the channel object as a printable string
		/// </summary>
		/// <returns>The string</returns>
		string ToString();
	}
}
