namespace Valreren.Business.Telegrams
{
    /// <summary>
    /// Carrier telegrams named by their code: CarrierTel_0C is "?0C".
    /// </summary>
    public enum TelType
    {
        CarrierTel_0C,
        CarrierTel_C0
    }

    public static class TelUtils
    {
        /// <summary>
        /// The ASCII code the controller echoes at the start of its reply, e.g. "?0C".
        /// </summary>
        public static string TelTypeCodeString(TelType type)
        {
            string name = type.ToString();
            return "?" + name.Substring(name.LastIndexOf('_') + 1);
        }
    }
}
