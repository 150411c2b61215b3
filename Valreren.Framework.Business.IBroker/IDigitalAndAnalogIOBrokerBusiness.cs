/*
 * Declares output setting for IIOchannel objects by module ID and channel; one overload adds a
 * soft flag.
 */
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  public interface IDigitalAndAnalogIOBrokerBusiness : IBroker<IIOchannel>, ICommandable
  {
     bool SetOutput(string moduleID, byte channel, bool state);
     bool SetOutput(string moduleID, byte channel, bool state, bool soft);
  }
}
