namespace Valreren.Framework.TelraVik.Orders
{
    /// <summary>
    /// NeverQL is 0, so an unset setting means QL is never used.
    /// </summary>
    public enum UseOfQLToDiscoverSlavesSettings
    {
        NeverQL,
        QLOnPreferred,
        QLOnAllUseable,
        QLOnAllMasters,
        /// <summary>
        /// The setting the DataEngine sends: a master group is quick-logged once a telegram has been
        /// received from it.
        /// </summary>
        QLGroupIfReceived
    }
}
