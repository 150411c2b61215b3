using DevExpress.XtraBars;

namespace Valreren.Graphics
{
    public partial class PopupMenuHelper
    {
        /// <summary>
        /// The menu's link to the item, or null when the menu does not show it.
        /// </summary>
        private static BarItemLink GetLink(PopupMenu menu, BarItem searchItem)
        {
            foreach (BarItemLink link in menu.ItemLinks)
            {
                if (link.Item == searchItem)
                    return link;
            }
            return null;
        }
    }
}
