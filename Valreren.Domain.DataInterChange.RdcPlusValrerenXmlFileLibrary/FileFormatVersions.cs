/*
 * File format versions; Undefined is -1, below the real versions 0 and 1.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum FileFormatVersions
    {
        Undefined = -1,
        v1_0 = 0,
        v1_1 = 1,
    }
}
