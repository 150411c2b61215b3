namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// A fixed-width part of a planning system message.
    /// </summary>
    public interface IFragment
    {
    }
}
