namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// A number with a one-character unit; Value is null when the field is blank.
    /// </summary>
    public interface IValue
    {
        double? Value { get; set; }

        string Unit { get; set; }

        bool IsValid();
    }
}
