namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    /// <summary>
    /// Source of a record; Valreren (0) is the default in the constructors.
    /// </summary>
    public enum RdcDataOrigins
    {
        Valreren      = 0,
        RdcUser     = 1,
        RmmPlus     = 2,
    }
}
