/*
 * Declares station and plug maintenance for IFMM_RMLNode objects; each call returns a bool and
 * passes back an error text through a ref string.
 */
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  public interface IFourpoleBroker : IBroker<IFMM_RMLNode>, ICommandable, IBrokerBase
  {
    bool ReplaceStation(string unconfigedLOSUno, int configedStationNo, ref string errorMessage);
    bool ExchangePlugLocations(int plug1StationNo, int plug1PlugNo, int plug2StationNo, int plug2PlugNo, ref string errorMessage);
    bool ChangeStationDescription(int stationNo, string newDescription, ref string errorMessage);
  }
}
