using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace Valreren.Graphics
{ 
    ///<summary>
    /// Helper class for the popupmenu objects.
    ///</summary>
    public partial class PopupMenuHelper
    {
        /// <summary>
        /// Process-wide, only the last merged menu is remembered, so any merge or CloseContextMenu
        /// hides whichever merged menu is currently tracked.
        /// </summary>
        private static PopupMenu m_LastMergedMenu = null;


        ///<summary>
        /// Closes the popupmenu.
        ///</summary>
        public static void CloseContextMenu()
        {
            // if a menu was saved, close it, then reset the reference
            if (m_LastMergedMenu != null)
            {
                m_LastMergedMenu.HidePopup();
                m_LastMergedMenu = null;
            }
        }


        private static BarManager CloneManager(BarManager manager)
        {
            // Returns the same manager, so the merged menu belongs to the source menu's
            // BarManager.
            return manager;
        }


        private static PopupMenu CloneMenu(PopupMenu menu, BarManager manager)
        {
            // The menu argument is unused. The result is an empty menu that MergeMenus fills with
            // links.
            return new PopupMenu(manager);
        }


        /// <summary>
        /// Adds a new link to the same BarItem, so the item is shared between menus. startNewGroup
        /// can only set BeginGroup, never clear it.
        /// </summary>
        private static void AddLink(PopupMenu menu, BarItemLink link, bool startNewGroup)
        {
            // создаем новый пункт и добавляем в первое меню
            BarItemLink newLink = menu.AddItem(link.Item);

            // Set the new group
            newLink.BeginGroup = link.BeginGroup;

            // and (forcebly) enable a new group
            if (startNewGroup) newLink.BeginGroup = true;
        }


        /// <summary>
        /// The menu's link to the given item, or null when the menu has none.
        /// </summary>
        private static BarItemLink GetLink(PopupMenu menu, BarItem searchItem)
        {
            foreach (BarItemLink link in menu.ItemLinks)
                if (link.Item == searchItem) return link;
            return null;
        }


        /// <summary>
        /// Shows or hides the link of the given item in the menu.
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="searchItem"></param>
        /// <param name="isVisible"></param>
        public static void SetVisible(PopupMenu menu, BarItem searchItem, bool isVisible)
        {
            // get the links
            BarItemLink link = GetLink(menu, searchItem);

            // show or hide the link
            if (link != null) link.Visible = isVisible;
        }


        /// <summary>
        /// Enables or disables the given item if the menu holds a link to it.
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="searchItem"></param>
        /// <param name="isEnabled"></param>
        public static void Enable(PopupMenu menu, BarItem searchItem, bool isEnabled)
        {
            // get the links
            BarItemLink link = GetLink(menu, searchItem);

            // enable the item
            if (link != null) searchItem.Enabled = isEnabled;
        }


        /// <summary>
        /// Суть в том, чтобы пройтись по каждой ссылке в первом меню click,
        /// добавить ее к новому меню, убедившись, что пункты меню нового меню отделяются в два меню,
        /// а затем добавить ссылки с меню два. Наконец создать меню, известное как приватное, где
        /// оно могло быть использовано снова и снова / при любых обстоятельствах.
        /// </summary>
        /// <param name="baseMenu">   Menu one </param>
        /// <param name="appendMenu">   Menu two </param>
        public static PopupMenu MergeMenus(PopupMenu baseMenu, PopupMenu appendMenu)
        {
            // close the previous merged menu
            if (m_LastMergedMenu != null)
            {
                m_LastMergedMenu.HidePopup();
                m_LastMergedMenu = null;
            }

            // get a manager
            BarManager baseBarManager = null;
            // At least one menu must be non-null, because appendMenu is read without a check when
            // baseMenu is null.
            PopupMenu newMenu = null;

            // prioritize this
            if (baseMenu != null)
            {
                baseBarManager = CloneManager(baseMenu.Manager);
                newMenu = CloneMenu(baseMenu, baseBarManager);
            }
            else
            {
                baseBarManager = CloneManager(appendMenu.Manager);
                newMenu = CloneMenu(appendMenu, baseBarManager);
            }

            // first append the base menu, then the append menu (but there's no difference)
            if (baseMenu != null)
            {
                foreach (BarItemLink link in baseMenu.ItemLinks)
                {
                    AddLink(newMenu, link, false);
                }
            }
            if (appendMenu != null)
            {
                // методу AddLink мы передаем свойство StartGroup, проверяя если это 
                // StartGroup. потом посылаем TRUE, чтобы оставить пункты разделенными.
                foreach (BarItemLink link in appendMenu.ItemLinks)
                {
                    // Passing link.BeginGroup keeps the append menu's groups as they are. Its
                    // first link gets a separator only if it already begins a group there.
                    AddLink(newMenu, link, link.BeginGroup);
                }
            }
            // Запоминаем и возвращаем меню
            m_LastMergedMenu = newMenu;
            return newMenu;
        }
    }
}
