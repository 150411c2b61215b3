/*
 * Three alarm severities, numbered 0 to 2: warning, alarm, fatal.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum AlarmTypes
    {
        Warning = 0,
        Alarm = 1,
        Fatal = 2,
    }
}
