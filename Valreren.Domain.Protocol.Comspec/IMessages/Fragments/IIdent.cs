namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// Container number: owner prefix and serial number.
    /// </summary>
    public interface IIdent
    {
        string Prefix { get; }

        string Number { get; }
    }
}
