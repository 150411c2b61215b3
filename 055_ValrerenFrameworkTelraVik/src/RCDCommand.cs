namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// Declaration order does not follow value; for example, RCDLSCmd is 5 and XDRVarLength is 69.
    /// </summary>
    public enum RCDCommand : byte
    {
        None = 0,
        /// <summary>
        /// Every member needs an explicit, distinct byte, because two members with the same value
        /// become aliases.
        /// </summary>
        DeviceDatalogRead = 33,
        RCDResetCode = 32,
        RCDParReadCode = 34,
        RCDAddrSPReadCode = 36,
        RCDAddrChangeCode = 38,
        RCDSPChangeCode = 40,
        RCDRamAbsAddrReadCode = 48,
        RCDRamOfsAddrReadCode = 50,
        RCDRamBatOfsAddrReadCode = 52,
        RCDRamDatOfsAddrReadCode = 54,
        RCDRamAbsAddrWriteCode = 64,
        RCDRamOfsAddrWriteCode = 66,
        RCDRamBatOfsAddrWriteCode = 68,
        RCDRamDatOfsAddrWriteCode = 70,
        RCDLSCmd = 5,
        RCDLSOpenFormatCmd = 84,
        RCDLSCode = 86,
        RMLioRequest = 110,
        RCDLSUntyped = 119,
        DeviceLink = 126,
        XDRVarLength = 69
    }
}
