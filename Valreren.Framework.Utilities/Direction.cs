namespace Valreren.Framework.Utilities
{
    /// <summary>
    /// Which way a telegram went on the line.
    /// </summary>
    public enum Direction
    {
        transmit,
        receive
    }
}
