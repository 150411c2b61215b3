namespace Valreren.Business.Broker
{
    /// <summary>
    /// Start-up side of a broker: set true as the last step once it is initialized, and polled by
    /// clients before they connect.
    /// </summary>
    public interface IBrokerInitializer
    {
        bool ReadyForClientConnect { get; set; }
    }
}
