namespace Valreren.Framework.Business.Interfaces
{
	public enum ControllerManufacturer
	{
    /// <summary>
    /// These numbers are separate from AlarmGroupEnum, so Carrier is 1 here but 6 there. Do not
    /// convert one to the other by casting.
    /// </summary>
    Unknown=0,
		Carrier=1,
		Daikin=2,
		Mitsubishi=3,
		ThermoKing=4,
		Emerson=5,
		MCILodam=6,
		Gree=7,
		Denso=8,
    // Named so by the business layer (Valreren.Business).
    Hanazono = 9,
    Hyundai,
    LangStelman,
    MP3000,
    York,
	}
}
