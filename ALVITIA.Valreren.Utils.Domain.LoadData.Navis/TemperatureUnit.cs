/*
 * Temperature units read from a setpoint's last letter, plus Invalid.
 */
namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	public enum TemperatureUnit
	{
		Celcius = 0,
		Fahrenheit = 1,
		Kelvin = 2,
		Invalid = 3
	}
}
