/*
 * Known RDC software versions; RDCplus (0) is the only one.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum RDCversions
    {
        RDCplus = 0,
    }
}
