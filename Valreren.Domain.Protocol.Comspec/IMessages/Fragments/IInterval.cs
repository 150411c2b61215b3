namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// Defrost interval in hours.
    /// </summary>
    public interface IInterval : IValue
    {
    }
}
