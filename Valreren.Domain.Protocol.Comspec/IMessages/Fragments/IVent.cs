namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// Fresh air setting in percent or as an air flow.
    /// </summary>
    public interface IVent : IValue
    {
        double AirFlow_M3H { get; }
    }
}
