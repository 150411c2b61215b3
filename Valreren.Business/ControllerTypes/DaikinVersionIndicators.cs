namespace Valreren.Business.ControllerTypes
{
    /// <summary>
    /// Which Daikin version byte is handed to DaikinControllerTypeGenerator.GetDaikinControllerType;
    /// each one maps the byte through its own table.
    /// </summary>
    public enum DaikinVersionIndicators
    {
        Original,
        HardwareVersion,
        VersionForPC,
        VersionForRDC
    }
}
