/*
 * Byte command codes whose declaration order is not numeric order; the later names add aliases and
 * extra codes.
 */
namespace Valreren.Framework.TelraVik
{
    public enum RCDCommand : byte
    {
        None = 0,
        /// <summary>
        /// DeviceDatalogRead is 33 but is listed before RCDResetCode at 32, so reading the list top
        /// to bottom does not give ascending values.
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
        /// <summary>
        /// A member without a value placed after this one would take 70, the same code as
        /// RCDRamDatOfsAddrWriteCode.
        /// </summary>
        XDRVarLength = 69,

        // The codes the controller handlers put first in a payload under their own names.
        Unknown = None,
        /// <summary>
        /// NEW_CONTROL_SETPT resolves to 40 and NEW_CONTAINER_ID to 38, so they are the same codes
        /// as the change commands above.
        /// </summary>
        NEW_CONTROL_SETPT = RCDSPChangeCode,
        NEW_CONTAINER_ID = RCDAddrChangeCode,
        /// <summary>
        /// ReadValues starts a run of distinct codes from 160 through 174, ending at ANS_ERROR.
        /// </summary>
        ReadValues = 160,
        ReadSpecial = 161,
        HeaterOn = 162,
        JBusRead = 163,
        HTTPSetReefer = 164,
        MockCommand = 165,
        CI_SpecificObjIn = 166,
        Call = 167,
        ModbusOverTCP = 168,
        SystemSlaveCmd = 169,
        RCD_NONSTD_REMOTE = 170,
        RCD_SPECIAL_DEVICE = 171,
        RCD_TEMPERATURES = 172,
        RCD_EQUIPMENT_ID = 173,
        ANS_ERROR = 174
    }
}
