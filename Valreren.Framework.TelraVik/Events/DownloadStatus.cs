/*
 * Byte download states: 0x00 to 0x03 are contiguous, then come 0x0a and Unknown at 0xff.
 */
namespace Valreren.Framework.TelraVik.Events
{
    public enum DownloadStatus : byte
    {
        EpromRunningNoCode = 0x00, 
        EpromRunningDownloadInProgress = 0x01,
        EpromRunningValidFlashCode = 0x02,
        FlashRunning = 0x03, 
        MasterNotResponding = 0x0a,
        Unknown = 0xff
    }
}
