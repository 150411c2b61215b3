/*
 * Byte codes that identify hardware types; several names are aliases for the same code.
 */
namespace Valreren.Framework.TelraVik.Events
{
    public enum DanBussHardwareType : byte
    {
        None,
        MPC2000 = 23,
        /// <summary>
        /// Implicitly 24, one above MPC2000, and IP3V200 follows as 25, so RMM equals 24 and
        /// AplInEpromMode equals 25.
        /// </summary>
        RmmMasterMKII,
        IP3V200,
        AplInEpromMode = IP3V200,
        Novenco = 30,
        UnisabII = 35,
        Fmu = 40,
        AplInFlashMode = 32,
        RmmMasterMKIII = 45,
        SerialPort = 254,
        RS2LAN = 255,
        RmmMasterMKIV = 48,
        DANBUSS_MASTER_AUGST = 50,
        RMM = RmmMasterMKII,
        RMM_3 = RmmMasterMKIII,
        RMM_4 = RmmMasterMKIV,
        DANBUSS_SERIAL_PORT = SerialPort,
        DANBUSS_RS2LAN = RS2LAN
    }
}
