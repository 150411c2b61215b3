namespace Valreren.Business.Broker
{
    /// <summary>
    /// The kind of unit that reports 4-pole plug signals to HandleFourpoleSignalData.
    /// </summary>
    public enum FourpoleUnitTypes
    {
        RML,
        FMM
    }
}
