/*
 * Temperature is a 9-byte value whose unit must be C or F, converting between the two scales on
 * read.
 */
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Utilities;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class Temperature : AbstractValue, ITemperature
    {
        /// <summary>
        /// The unit match is case-sensitive, so a lowercase c or f is invalid.
        /// </summary>
        public override bool IsValid()
        {
            return base.IsValid() && (Unit == "F" || Unit == "C");
        }

        /// <summary>
        /// Returns double.MinValue when the field is invalid; a "-18.50  C" field gives -18.5
        /// directly, while an F field goes through TemperatureAndAirFlowHelper.
        /// </summary>
        public double TemperatureInCelsius
        {
            get
            {
                var result = double.MinValue;
                if (IsValid())
                    if (Unit == "C")
                        result = Value.Value;
                    else
                        result = TemperatureAndAirFlowHelper.ConvertFahrenheitToCelsius(Value.Value);
                return result;
            }
        }
        
        public double TemperatureInFahrenheit
        {
            get
            {
                double result = double.MinValue;

                if (IsValid())
                    if (Unit == "F")
                        result = Value.Value;
                    else
                        result = TemperatureAndAirFlowHelper.ConvertCelsiusToFahrenheit(Value.Value);
                return result;
            }
        }
    }
}
