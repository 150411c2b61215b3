namespace Valreren.Business.Telegrams
{
    /// <summary>
    /// Command numbers of the controllers' framed telegrams (Gree, Denso), the first byte of the
    /// telegram's preface. The handlers send the reads by number: 1 equipment info, 150 dynamic
    /// values, 151 settings.
    /// </summary>
    public enum ControllerRequestType : byte
    {
        /// <summary>
        /// Start a defrost (0x9A), as the Denso defrost sends it.
        /// </summary>
        StartDefrost = 0x9A
    }
}
