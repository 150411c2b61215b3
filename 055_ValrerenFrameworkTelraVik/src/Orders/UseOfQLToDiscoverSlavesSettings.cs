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
        QLOnAllMasters
    }
}
