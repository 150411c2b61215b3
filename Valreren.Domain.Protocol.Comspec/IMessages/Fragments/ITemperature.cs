namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    public interface ITemperature : IValue
    {
        double TemperatureInCelsius { get; }
    }
}
