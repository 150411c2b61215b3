namespace Galdalor.Interface.Valreren.Utilities
{
    /// <summary>
    /// Contains the utilities of the VALREREN model.
    /// </summary>
    class NamespaceDoc
    {
    }
}
