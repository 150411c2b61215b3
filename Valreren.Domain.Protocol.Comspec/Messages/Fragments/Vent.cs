/*
 * Checks that a vent reading uses one of three units and reports its air flow in both flow units,
 * passing the stored value through unchanged or converting it with TemperatureAndAirFlowHelper.
 */
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Utilities;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class Vent : AbstractValue, IVent
    {
        #region IFragment Members

        public override bool IsValid()
        {
            // A unit outside "%", "M" and "F" fails, even if the base check passes; the match is
            // case-sensitive.
            return base.IsValid() && (Unit == "%" || Unit == "M" || Unit == "F");
        }

        #endregion

        #region IVent Members

        public double AirFlow_CFM
        {
            get 
            {
                double result = double.MinValue;
                // Only "F" is returned as stored; any other unit is taken through the
                // cubic-metres-per-hour to cubic-feet-per-minute conversion.
                if(Unit=="F")
                    result = Value.Value;
                else
                {
                    result = TemperatureAndAirFlowHelper.ConvertM3PerHour_To_CFPerMinute(Value.Value);
                }

                return result;
            }
        }

        public double AirFlow_M3H
        {
            get 
            {
                double result = double.MinValue;
                // Only "M" is returned as stored; any other unit goes through the reverse
                // conversion.
                if (Unit == "M")
                    result = Value.Value;
                else result = TemperatureAndAirFlowHelper.ConvertCFPerMinute_To_M3PerHour(Value.Value);

                return result;
            }
        }

        #endregion
    }
}
