namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// Humidity in percent.
    /// </summary>
    public interface IHMC : IValue
    {
    }
}
