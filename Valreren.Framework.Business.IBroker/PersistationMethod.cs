namespace Valreren.Framework.Business.IBroker
{
    /// <summary>
    /// Format used to persist an object.
    /// </summary>
    public enum PersistationMethod
    {
        Binary,
        Xaml,
        CustomXml,
        DataContracts,
        // Named so by the business layer (Valreren.Business).
        DataContract = DataContracts,
        // The container broker's: its binary file (it names no types for a data contract).
        Default = Binary,
    }
}
