using System.Globalization;

namespace Valreren.Utilities {
    /// <summary>
    /// Unit conversions for temperatures and air flows, and number parsing for values read from
    /// interface files and messages.
    /// </summary>
    public static class TemperatureAndAirFlowHelper {
        /// <summary>
        /// One cubic foot per minute in cubic metres per hour.
        /// </summary>
        private const double M3PerHourPerCFM = 1.6990108;

        public static double ConvertFahrenheitToCelsius(double fahrenheit) {
            return (fahrenheit - 32.0) * 5.0 / 9.0;
        }

        public static double ConvertCelsiusToFahrenheit(double celsius) {
            return celsius * 9.0 / 5.0 + 32.0;
        }

        public static double ConvertKelvinToCelsius(double kelvin) {
            return kelvin - 273.15;
        }

        public static double ConvertM3PerHour_To_CFPerMinute(double m3PerHour) {
            return m3PerHour / M3PerHourPerCFM;
        }

        public static double ConvertCFPerMinute_To_M3PerHour(double cfPerMinute) {
            return cfPerMinute * M3PerHourPerCFM;
        }

        /// <summary>
        /// Reads a number written with either a point or a comma as decimal separator, e.g. "-18,5"
        /// or "-18.5". On failure value is 0 and false is returned.
        /// </summary>
        public static bool TryParseDouble(string text, out double value) {
            value = 0.0;
            if (text == null)
                return false;
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
