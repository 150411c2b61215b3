using System.Windows.Controls;

namespace WpfGraphicsLibrary
{
    /// <summary>
    /// Base of the library's pictures and icons whose artwork is not in the source: each one is a
    /// blank placeholder of its own type, so the callers that choose a picture by type still work.
    /// </summary>
    public abstract class PlaceholderIcon : UserControl
    {
        protected PlaceholderIcon()
        {
            Content = new Grid();
        }
    }

    /// <summary>Power-loss surveillance switched on (blank placeholder).</summary>
    public class IconLostPowerEnabled : PlaceholderIcon { }

    /// <summary>Power-loss surveillance switched off (blank placeholder).</summary>
    public class IconLostPowerDisabled : PlaceholderIcon { }

    /// <summary>Container whose controller type is known but has no picture (blank placeholder).</summary>
    public class PictContainerTypeNoPictAvailable : PlaceholderIcon { }
}
