namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// The three USDA probe temperatures.
    /// </summary>
    public interface IExtAttributes
    {
        ITemperature USDA1 { get; }

        ITemperature USDA2 { get; }

        ITemperature USDA3 { get; }
    }
}
