/*
 * Two failure levels; Fatal is 0, so it is the enum's default value.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum ReadXmlFileContentFailures
    {
        Fatal   = 0,
        Warning = 1,
    }
}
