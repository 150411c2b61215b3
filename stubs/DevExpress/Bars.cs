// Stand-in for the DevExpress WinForms bars and menus (DevExpress.XtraBars): only the members the client
// calls. Bars become Windows Forms tool strips in their dock controls, pop-up menus become context menu
// strips, and every item raises ItemClick when it is clicked. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarButtonStyle { Default, DropDown, Check }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8 }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A command shown in bars and menus; each Windows Forms item made for it is kept in step with it.</summary>
    public class BarItem : Component
    {
        string caption = ""; bool enabled = true; BarItemVisibility visibility;
        readonly List<ToolStripItem> shown = new List<ToolStripItem>();

        public event ItemClickEventHandler ItemClick;
        public string Name { get; set; }
        public int Id { get; set; }
        public string Description { get; set; }
        public string Hint { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string Caption { get => caption; set { caption = value; Refresh(); } }
        public bool Enabled { get => enabled; set { enabled = value; Refresh(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Refresh(); } }

        protected internal virtual void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));

        internal ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            var item = CreateStripItem(inMenu);
            item.Tag = link;
            shown.RemoveAll(s => s.IsDisposed);
            shown.Add(item);
            Show(item);
            return item;
        }

        protected virtual ToolStripItem CreateStripItem(bool inMenu)
        {
            ToolStripItem item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            item.Click += (s, e) => OnClick(((ToolStripItem)s).Tag as BarItemLink);
            return item;
        }

        protected virtual void Show(ToolStripItem item)
        {
            var link = item.Tag as BarItemLink;
            item.Text = caption;
            item.Enabled = enabled;
            item.Visible = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing && (link == null || link.Visible);
            item.ToolTipText = Hint ?? SuperTip?.ToString();
        }

        protected void Refresh() { foreach (var s in shown) if (!s.IsDisposed) Show(s); }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public PopupMenu DropDownControl { get; set; }

        protected internal override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            if (DropDownControl != null && (ActAsDropDown || ButtonStyle == BarButtonStyle.DropDown)) DropDownControl.ShowPopup(Control.MousePosition);
        }
    }

    public class BarLargeButtonItem : BarButtonItem
    {
        public BarLargeButtonItem() { }
        public BarLargeButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public bool ShowCaptionOnBar { get; set; } = true;
    }

    /// <summary>An item with a check mark; a click flips it and raises CheckedChanged, then ItemClick.</summary>
    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public event ItemClickEventHandler CheckedChanged;
        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; Refresh(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); }
        }
        protected internal override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
        protected override void Show(ToolStripItem item)
        {
            base.Show(item);
            if (item is ToolStripMenuItem m) m.Checked = isChecked;
            else if (item is ToolStripButton b) b.Checked = isChecked;
        }
    }

    /// <summary>A sub-menu; its links are built afresh each time it opens.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }

        protected override ToolStripItem CreateStripItem(bool inMenu)
        {
            ToolStripDropDownItem item = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            item.DropDownItems.Add(new ToolStripMenuItem());   // lets the drop-down open
            item.DropDownOpening += (s, e) =>
            {
                OnClick(item.Tag as BarItemLink);
                BarManager.Fill(item.DropDownItems, ItemLinks, true);
            };
            return item;
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public string Caption => Item.Caption;
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { var link = new BarItemLink(item); Add(link); return link; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { Visible = visible; PaintStyle = paintStyle; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public bool Visible { get; } = true;
        public BarItemPaintStyle PaintStyle { get; }
    }

    /// <summary>The designer's list of links of a bar or menu: each one added becomes a link of its owner.</summary>
    public class LinksInfo
    {
        readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (var info in infos) { var link = links.Add(info.Item); link.BeginGroup = info.BeginGroup; link.Visible = info.Visible; }
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
    }

    public class Bar
    {
        bool visible = true;
        public Bar() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public bool IsFloating => DockStyle == BarDockStyle.None;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        internal ToolStrip Strip { get; set; }
        public bool Visible { get => visible; set { visible = value; if (Strip != null) Strip.Visible = value; } }
    }

    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
    }

    public class BarAndDockingControllerBarProperties
    {
        public bool AllowLinkLighting { get; set; } = true;
    }

    public class BarAppearances
    {
        public AppearanceObject MainMenu { get; } = new AppearanceObject();
        public AppearanceObject Bar { get; } = new AppearanceObject();
    }

    /// <summary>Appearance of bars; a bar manager without its own controller takes the default one's.</summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        internal static readonly BarAndDockingController Default = new BarAndDockingController();
        public BarAppearances AppearancesBar { get; } = new BarAppearances();
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BarAndDockingControllerBarProperties PropertiesBar { get; } = new BarAndDockingControllerBarProperties();
    }

    public class DefaultBarAndDockingController : Component
    {
        public DefaultBarAndDockingController() { }
        public DefaultBarAndDockingController(IContainer container) { container.Add(this); }
        public BarAndDockingController Controller => BarAndDockingController.Default;
    }

    /// <summary>Owns the bars of a form: at EndInit each bar is built as a tool strip (the main menu as a menu strip) in the dock control of its side.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public ItemList<Bar> Bars { get; } = new ItemList<Bar>();
        public ItemList<BarItem> Items { get; } = new ItemList<BarItem>();
        public Collection<BarDockControl> DockControls { get; } = new Collection<BarDockControl>();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public BarAndDockingController Controller { get; set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }

        public class ItemList<T> : Collection<T> { public void AddRange(T[] items) { foreach (var i in items) Add(i); } }

        public void BeginInit() { }
        public void EndInit()
        {
            foreach (var bar in Bars.OrderByDescending(b => b.DockRow).ThenByDescending(b => b.DockCol)) Build(bar);
        }

        void Build(Bar bar)
        {
            var dock = DockControls.FirstOrDefault(d => d.Dock.ToString() == bar.DockStyle.ToString());
            if (dock == null) return;
            bool menu = bar == MainMenu;
            var strip = menu ? new MenuStrip() : new ToolStrip();
            strip.Text = bar.Text;
            strip.Dock = bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
            strip.Visible = bar.Visible;
            (Controller ?? BarAndDockingController.Default).AppearancesBar.Bar.ApplyTo(strip);
            if (menu) (Controller ?? BarAndDockingController.Default).AppearancesBar.MainMenu.ApplyTo(strip);
            Fill(strip.Items, bar.ItemLinks, menu);
            bar.Strip = strip;
            dock.Controls.Add(strip);
        }

        internal static void Fill(ToolStripItemCollection target, IEnumerable<BarItemLink> links, bool inMenu)
        {
            var old = target.Cast<ToolStripItem>().ToList();
            target.Clear();
            foreach (var o in old) o.Dispose();
            foreach (var link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateStripItem(link, inMenu));
            }
        }

        /// <summary>Writes each bar's place and visibility to an XML file.</summary>
        public void SaveToXml(string fileName)
        {
            new XElement("Bars", Bars.Select(b => new XElement("Bar", new XAttribute("Name", b.BarName ?? ""),
                new XAttribute("Visible", b.Visible), new XAttribute("DockStyle", b.DockStyle)))).Save(fileName);
        }

        /// <summary>Reads back what SaveToXml wrote.</summary>
        public void RestoreFromXml(string fileName)
        {
            foreach (var e in XElement.Load(fileName).Elements("Bar"))
            {
                var bar = Bars.FirstOrDefault(b => (b.BarName ?? "") == (string)e.Attribute("Name"));
                if (bar == null) continue;
                bar.Visible = (bool)e.Attribute("Visible");
                bar.DockStyle = (BarDockStyle)Enum.Parse(typeof(BarDockStyle), (string)e.Attribute("DockStyle"));
            }
        }
    }

    /// <summary>A context menu of item links, shown through a Windows Forms ContextMenuStrip built when it pops up.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        ContextMenuStrip strip;
        public PopupMenu() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        public event CancelEventHandler BeforePopup;

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void ClearLinks() => ItemLinks.Clear();

        public void ShowPopup(Point screenPoint)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            HidePopup();
            strip = new ContextMenuStrip();
            BarManager.Fill(strip.Items, ItemLinks, true);
            strip.Show(screenPoint);
        }

        public void HidePopup() { strip?.Close(); }
        protected override void Dispose(bool disposing) { if (disposing) strip?.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraBars.Docking { internal class NamespaceMarker { } }
namespace DevExpress.XtraBars.Ribbon { internal class NamespaceMarker { } }
