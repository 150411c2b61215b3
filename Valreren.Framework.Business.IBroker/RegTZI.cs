/*
 * Time-zone data held as three bias integers plus standard and daylight dates.
 */
namespace Valreren.Framework.Business.IBroker
{
    public struct RegTZI
    {
        public int Bias;
        public int StandardBias;
        public int DaylightBias;
        public SystemTime StandardDate;
        public SystemTime DaylightDate;
    }
}
