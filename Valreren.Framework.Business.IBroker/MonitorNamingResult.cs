/*
 * Outcomes of naming a monitor, with values fixed explicitly from 0 to 3.
 */
namespace Valreren.Framework.Business.IBroker
{
    public enum MonitorNamingResult
    {
        NotUnique   = 0,
        NotValid    = 1,
        AlreadyNamed = 2,
        Success = 3
    }
}
