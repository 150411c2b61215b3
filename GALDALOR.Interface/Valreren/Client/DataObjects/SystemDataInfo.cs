namespace GALDALOR.Interface.Valreren.Client.DataObjects
{
    /// <summary>
    /// Informations about the valreren system, which shall be send on each data package
    /// </summary>
    public class SystemDataInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemDataInfo()
        {

        }

        /// <summary>
        /// The SystemId of the valreren system
        /// </summary>
        public string SiteId { get; set; }

        /// <summary>
        /// The Vessel name
        /// </summary>
        public string InstallationName { get; set; }

        /// <summary>
        /// The Version of the valreren system
        /// </summary>
        public string ValrerenVersion { get; set; }

        /// <summary>
        /// The IMO no of the vessel
        /// </summary>
        public string ImoNo { get; set; }

        /// <summary>
        /// Whether it's a terminal
        /// </summary>
        public bool IsTerminal { get; set; }
    }
}
