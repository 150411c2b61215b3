/*
 * A temperature value that is valid only when ConcreteValue's own check passes and Unit is F or C.
 * It converts between the two scales when read.
 */
using Valreren.Utilities;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class Temperature : ConcreteValue, Protocol.IMessages.Fragments.ITemperature
    {
        public override bool IsValid()
        {
            return base.IsValid() && (Unit == "F" || Unit == "C");
        }

        /// <summary>
        /// Returns Value unchanged for C and converts it for F. An invalid temperature yields
        /// double.MinValue, so callers check IsValid first or test for that value.
        /// </summary>
        public double TemperatureInCelsius
        {
            get
            {
                double dbRes = double.MinValue;
                if (IsValid())
                    if (Unit == "C")
                        dbRes = (double)Value;
                    else
                        dbRes = TemperatureAndAirFlowHelper.ConvertFahrenheitToCelsius((double)Value);
                return dbRes;
            }
        }

        /// <summary>
        /// Mirrors TemperatureInCelsius: F passes through, C is converted and an invalid
        /// temperature gives double.MinValue.
        /// </summary>
        public double TemperatureInFahrenheit
        {
            get
            {
                double dbRes = double.MinValue;
                if (IsValid())
                    if (Unit == "F")
                        dbRes = (double)Value;
                    else
                        dbRes = TemperatureAndAirFlowHelper.ConvertCelsiusToFahrenheit((double)Value);
                return dbRes;
            }
        }

    }
}
