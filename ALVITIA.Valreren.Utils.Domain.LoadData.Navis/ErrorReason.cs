/*
 * Reasons a line can be rejected; Rejected.ErrorMsg turns each one into message text.
 */
namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	public enum ErrorReason
	{
		BadContainerID = 0,
		BadTemperature = 1,
		BadTemperatureUnit = 2,
		BadPosition = 3,
		BadType = 4,
		MissingDepartInfo = 5,
		MissingArrivalInfo = 6,
		MalformedLine = 7,
	}
}
