// Stand-in for the DevExpress WinForms controls (DevExpress.Utils, Data, LookAndFeel, Skins):
// only the members the client calls, built on Windows Forms. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipLocation { Default, RightCenter }
    public enum ToolTipIconType { None }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        public string Format(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f)
                return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
            return value.ToString();
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        WordWrap wordWrap; HorzAlignment hAlignment; VertAlignment vAlignment;
        readonly Action changed;
        internal TextOptions(Action changed) { this.changed = changed; }
        public WordWrap WordWrap { get => wordWrap; set { wordWrap = value; changed(); } }
        public HorzAlignment HAlignment { get => hAlignment; set { hAlignment = value; changed(); } }
        public VertAlignment VAlignment { get => vAlignment; set { vAlignment = value; changed(); } }
    }

    /// <summary>Colours, font and text layout of a part of a control; Changed tells the owner to repaint.</summary>
    public class AppearanceObject
    {
        Font font; Color foreColor, backColor;
        public event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public AppearanceObject() { TextOptions = new TextOptions(OnChanged); }
        public TextOptions TextOptions { get; }
        public Font Font { get => font; set { font = value; Options.UseFont = true; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal void Assign(AppearanceObject other)
        {
            if (other.Options.UseFont) Font = other.Font;
            if (other.Options.UseForeColor) ForeColor = other.ForeColor;
            if (other.Options.UseBackColor) BackColor = other.BackColor;
            BackColor2 = other.BackColor2;
        }

        public StringFormat GetStringFormat()
        {
            var sf = new StringFormat();
            sf.Alignment = TextOptions.HAlignment == HorzAlignment.Center ? StringAlignment.Center : TextOptions.HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : TextOptions.VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (TextOptions.WordWrap != WordWrap.Wrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            return sf;
        }

        /// <summary>Applies the set colours and font to a Windows Forms control.</summary>
        internal void ApplyTo(Control c)
        {
            if (Options.UseFont && font != null) c.Font = font;
            if (Options.UseForeColor && !foreColor.IsEmpty) c.ForeColor = foreColor;
            if (Options.UseBackColor && !backColor.IsEmpty) c.BackColor = backColor;
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public void Setup(SuperToolTipSetupArgs args) { Items.Clear(); Items.Add(args.Title); Items.Add(args.Contents); }
        public override string ToString() => string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text));
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) : this(obj, text, "") { }
        public ToolTipControlInfo(object obj, string text, string title) { Object = obj; Text = text; Title = title; }
        public object Object { get; }
        public string Text { get; }
        public string Title { get; }
    }

    /// <summary>The tool tip controller of a form's DevExpress controls; whether tips may hold HTML is recorded per control (tips show plain text).</summary>
    public class DefaultToolTipController : Component
    {
        readonly Dictionary<Control, DefaultBoolean> allowHtml = new Dictionary<Control, DefaultBoolean>();
        public DefaultToolTipController() { }
        public DefaultToolTipController(IContainer container) { container.Add(this); }
        public ToolTipController DefaultController { get; } = new ToolTipController();
        public void SetAllowHtmlText(Control control, DefaultBoolean value) => allowHtml[control] = value;
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public Control SelectedControl { get; internal set; }
        public Point ControlMousePosition { get; internal set; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks its owner for a tip when the mouse rests on a control that uses it, and shows the answer.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        object shownObject;
        public ToolTipController()
        {
            tip.Draw += (s, e) =>
            {
                using (var back = new SolidBrush(Appearance.Options.UseBackColor ? Appearance.BackColor : SystemColors.Info)) e.Graphics.FillRectangle(back, e.Bounds);
                e.DrawBorder();
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, e.Bounds, Appearance.Options.UseForeColor ? Appearance.ForeColor : SystemColors.InfoText);
            };
            Appearance.Changed += (s, e) => tip.OwnerDraw = Appearance.Options.UseBackColor || Appearance.Options.UseForeColor;
        }
        public ToolTipController(IContainer container) : this() { container.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int AutoPopDelay { get; set; } = 5000;
        public ToolTipLocation ToolTipLocation { get; set; }

        internal void Attach(Control c) => Attach(c, c);
        /// <summary>Tips for owner, asked with the mouse positions over source (a control inside owner that takes the mouse).</summary>
        internal void Attach(Control owner, Control source) { source.MouseMove += (s, e) => Ask(owner, e.Location); source.MouseLeave += (s, e) => { tip.Hide(owner); shownObject = null; }; }

        void Ask(Control c, Point p)
        {
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs { SelectedControl = c, ControlMousePosition = p };
            GetActiveObjectInfo?.Invoke(this, args);
            if (args.Info == null) { if (shownObject != null) tip.Hide(c); shownObject = null; return; }
            if (Equals(args.Info.Object, shownObject)) return;
            shownObject = args.Info.Object;
            tip.ToolTipTitle = args.Info.Title ?? "";
            bool right = ToolTipLocation == ToolTipLocation.RightCenter;
            tip.Show(args.Info.Text, c, right ? p.X + 24 : p.X + 12, right ? p.Y - 8 : p.Y + 16, AutoPopDelay);
        }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum ColumnSortOrder { None, Ascending, Descending }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action) { Action = action; }
        public CollectionChangeAction Action { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, Style3D, Skin }

    /// <summary>The paint style a control asks for; Windows Forms paints its own way, so it is held only.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public string SkinName { get; set; } = "";
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel) { Style = style; UseDefaultLookAndFeel = useDefaultLookAndFeel; }
        public void Reset() { Style = LookAndFeelStyle.Skin; UseDefaultLookAndFeel = true; SkinName = ""; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    /// <summary>Keeps the assemblies that carry skins; a registered skin's name is taken from its SkinInfo.</summary>
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        readonly List<Assembly> assemblies = new List<Assembly>();
        public void RegisterAssembly(Assembly assembly) { if (!assemblies.Contains(assembly)) assemblies.Add(assembly); }
    }
}

// Namespaces the client names in using directives but takes no type from.
namespace DevExpress.Utils.Controls { internal class NamespaceMarker { } }
namespace DevExpress.Utils.Menu { internal class NamespaceMarker { } }
namespace DevExpress.Printing { internal class NamespaceMarker { } }
namespace DevExpress.XtraSplashScreen { internal class NamespaceMarker { } }
