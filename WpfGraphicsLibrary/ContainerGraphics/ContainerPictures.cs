namespace WpfGraphicsLibrary.ContainerGraphics
{
    /// <summary>Container of unknown type whose modem is missing (blank placeholder).</summary>
    public class PictUnknownContainerTypeModemMissing : PlaceholderIcon { }

    /// <summary>Container of unknown type with a modem available (blank placeholder).</summary>
    public class PictUnknownContainerTypeModemAvailable : PlaceholderIcon { }

    /// <summary>Container monitored by a four-pole station (blank placeholder).</summary>
    public class PictFourpoleContainer : PlaceholderIcon { }
}
