/*
 * Declares channel writes for IIOchannel objects, each addressed by module ID and channel number,
 * with success reported as a bool.
 */
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  public interface IDigitalAndAnalogIOBroker : IBroker<IIOchannel>, ICommandable
  {
    bool SetDescription(string moduleID, byte channel, string newDescr);
    bool SetDigitalChannelIfAllowed(string moduleID, byte channel, bool newState);
  }
}
