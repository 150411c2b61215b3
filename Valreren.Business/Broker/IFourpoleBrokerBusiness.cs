using Valreren.Framework.Business.IBroker;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// The server-side face of the 4-pole broker: FMM units hand it their plug signals.
    /// </summary>
    public interface IFourpoleBrokerBusiness : IFourpoleBroker
    {
        void HandleFourpoleSignalData(FourpoleUnitTypes unitType, string unitID, byte[] data);
    }
}
