using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Defines the API used in the business computer to get and issue commands to the input output
	/// gateways
	/// </summary>
	public interface IIOchannelBusiness : IIOchannel,
		IBusinessObject
	{
		/// <summary>
		/// Set the channel state. The semantics of the ChannelState depends on the type
		/// of the channel. If this is a Digital output type channel of the OC400 module
		/// the state is the one which will be issued to the relay supporting the channel.
		/// If this is a temperature input type channel of the TC444 module the state will
		/// have semantics similar to sensor failure.
		/// </summary>
		void SetOutput(bool state);

		/// <summary>
		/// Set the channel state. This method will have no effect on non output channels.
		/// </summary>
		void SetInput(bool state);
	}
}
