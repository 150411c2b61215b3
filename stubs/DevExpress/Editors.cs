// Stand-in for the DevExpress WinForms editors (DevExpress.XtraEditors and its Controls, Repository, Mask,
// DXErrorProvider namespaces) and XtraTab: only the members the client calls, each built on the
// Windows Forms control that does the work. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Combo, Ellipsis, Delete, DropDown, SpinUp, SpinDown, SpinRight, SpinLeft, Clear }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }
    public enum ProgressViewStyle { Solid, Broken }
    public enum CheckStyles { Standard = 0, Style6 = 6, Style8 = 8, Style16 = 16, UserDefined = 17, Radio = 18 }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class SpinEventArgs : HandledEventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; }
    }
    public delegate void SpinEventHandler(object sender, SpinEventArgs e);

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>A list whose owner is told of every change, so the Windows Forms control it feeds is refilled.</summary>
    public class NotifyingCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;
        public void AddRange(T[] items) { foreach (var i in items) base.InsertItem(Count, i); OnChanged(); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class ComboBoxItemCollection : NotifyingCollection<object>
    {
        int updating; bool changed;
        public void BeginUpdate() => updating++;
        public void EndUpdate() { if (--updating == 0 && changed) { changed = false; base.OnChanged(); } }
        public void AddRange(System.Collections.ICollection items) { var all = new object[items.Count]; items.CopyTo(all, 0); base.AddRange(all); }
        protected override void OnChanged() { if (updating > 0) changed = true; else base.OnChanged(); }
    }
    public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem> { }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, Numeric }
    public enum AutoCompleteType { Default, None }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool BeepOnError { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool SaveLiteral { get; set; } = true;
        public bool IgnoreMaskBlank { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public AutoCompleteType AutoComplete { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor; the editor applies them to its Windows Forms control whenever one changes.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        internal event EventHandler PropertiesChanged;
        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnPropertiesChanged();
            AppearanceDisabled.Changed += (s, e) => OnPropertiesChanged();
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public string Name { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public event EventHandler EditValueChanged;
        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
        protected void OnPropertiesChanged() => PropertiesChanged?.Invoke(this, EventArgs.Empty);
        public void BeginInit() { }
        public void EndInit() => OnPropertiesChanged();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength; char passwordChar; bool useSystemPasswordChar;
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool AutoComplete { get; set; } = true;
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal minValue, maxValue, increment = 1; bool isFloatValue = true;
        public decimal MinValue { get => minValue; set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get => increment; set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemDateTimeEdit : RepositoryItemButtonEdit
    {
        string editMask = "";
        /// <summary>The .NET date and time format the editor shows its value in.</summary>
        public string EditMask { get => editMask; set { editMask = value ?? ""; OnPropertiesChanged(); } }
    }

    public class RepositoryItemTimeEdit : RepositoryItemDateTimeEdit { }

    public class RepositoryItemDateEdit : RepositoryItemDateTimeEdit
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        ScrollBars scrollBars = ScrollBars.Vertical;
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public bool AutoWidth { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;
        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int maximum = 100;
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public bool ShowTitle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum NavigatorButtonsTextLocation { None, Begin, Center, End }

    /// <summary>A button that stays pressed: each click flips Checked.</summary>
    public class CheckButton : CheckBox
    {
        public CheckButton() { Appearance = System.Windows.Forms.Appearance.Button; }
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        ToolTip tip;
        public string ToolTip
        {
            get => tip?.GetToolTip(this) ?? "";
            set { if (tip == null) tip = new ToolTip(); tip.SetToolTip(this, value); }
        }
        public new BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple;
            set => base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None
                : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
        }
        public LabelControl() { AutoSize = true; Appearance.Changed += (s, e) => ApplyAppearance(); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
        void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            var h = Appearance.TextOptions.HAlignment;
            var v = Appearance.TextOptions.VAlignment;
            int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = v == VertAlignment.Center ? 1 : v == VertAlignment.Bottom ? 2 : 0;
            TextAlign = (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public new AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class DropDownButton : SimpleButton
    {
        public XtraBars.PopupMenu DropDownControl { get; set; }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            DropDownControl?.ShowPopup(PointToScreen(new Point(0, Height)));
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
        public PanelControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default;
            set => base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
        public GroupControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); AppearanceCaption.Changed += (s, e) => AppearanceCaption.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        string caption;
        /// <summary>Without a caption the box's title is left empty.</summary>
        public bool ShowCaption
        {
            get => caption == null;
            set { if (value == ShowCaption) return; if (value) { base.Text = caption; caption = null; } else { caption = base.Text; base.Text = ""; } }
        }
        public override string Text { get => caption ?? base.Text; set { if (caption != null) caption = value; else base.Text = value; } }
    }

    public class SplitGroupPanel : Panel { }

    /// <summary>Two panels with a movable splitter, on a Windows Forms SplitContainer.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        SplitPanelVisibility visibility;
        public SplitContainerControl()
        {
            Panel1.Dock = DockStyle.Fill; Panel2.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(Panel1); split.Panel2.Controls.Add(Panel2);
            split.SizeChanged += (s, e) => ApplyPosition();
            Controls.Add(split);
        }
        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();
        public bool Horizontal { get => split.Orientation == Orientation.Vertical; set => split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        int position;
        /// <summary>The splitter's distance from the first side; kept until the control is large enough to show it.</summary>
        public int SplitterPosition { get => position > 0 ? position : split.SplitterDistance; set { position = value; ApplyPosition(); } }
        void ApplyPosition()
        {
            int size = split.Orientation == Orientation.Vertical ? split.Width : split.Height;
            if (position > 0 && position < size - split.SplitterWidth) { split.SplitterDistance = position; position = 0; }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get => visibility;
            set { visibility = value; split.Panel1Collapsed = value == SplitPanelVisibility.Panel2; split.Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }
    }

    /// <summary>An editor: holds EditValue in a Windows Forms control, raises EditValueChanging (cancellable) and EditValueChanged.</summary>
    public abstract class BaseEdit : Control
    {
        object editValue;
        bool updating;
        readonly RepositoryItem properties;

        protected BaseEdit(RepositoryItem properties, Control inner)
        {
            this.properties = properties;
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            Size = new Size(100, 20);
            properties.PropertiesChanged += (s, e) => Apply();
            inner.Click += (s, e) => OnClick(e);
            inner.Enter += (s, e) => OnEnter(e);
            inner.Leave += (s, e) => OnLeave(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
        }

        protected Control Inner { get; }
        public RepositoryItem Properties => properties;
        ToolTip tip; string toolTip; SuperToolTip superTip;
        /// <summary>The tip shown when the mouse rests on the editor: ToolTip, else the super tip's texts.</summary>
        public string ToolTip { get => toolTip; set { toolTip = value; ShowTip(); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; ShowTip(); } }
        void ShowTip()
        {
            if (tip == null) tip = new ToolTip();
            tip.SetToolTip(Inner, toolTip ?? superTip?.ToString() ?? "");
        }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        public object EditValue { get => editValue; set => SetEditValue(value, false); }

        public override string Text
        {
            get => ValueText(editValue);
            set => EditValue = ParseText(value);
        }

        /// <summary>Sets the value; when the change is cancelled the control shows the old value again.</summary>
        protected bool SetEditValue(object value, bool fromControl)
        {
            value = ConvertEditValue(value);
            if (updating || Equals(value, editValue)) return true;
            var changing = new ChangingEventArgs(editValue, value);
            EditValueChanging?.Invoke(this, changing);
            if (changing.Cancel) { ShowValue(); return false; }
            editValue = changing.NewValue;
            if (!fromControl) ShowValue();
            OnEditValueChanged();
            return true;
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
            base.OnTextChanged(EventArgs.Empty);
        }

        void ShowValue() { updating = true; try { ShowValue(editValue); } finally { updating = false; } }
        protected abstract void ShowValue(object value);
        protected virtual string ValueText(object value) => value == null || value == DBNull.Value ? "" : properties.DisplayFormat.Format(value);
        protected virtual object ParseText(string text) => text;
        protected virtual object ConvertEditValue(object value) => value;

        protected virtual void ApplyProperties()
        {
            properties.Appearance.ApplyTo(Inner);
            if (!Enabled) properties.AppearanceDisabled.ApplyTo(Inner);
        }

        /// <summary>Applies the settings and shows the value again, without the control's own change events changing the value.</summary>
        void Apply()
        {
            updating = true;
            try { ApplyProperties(); ShowValue(editValue); } finally { updating = false; }
        }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Apply(); }
        protected override void OnCreateControl() { base.OnCreateControl(); Apply(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Inner.Focus(); }
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new RepositoryItemTextEdit(), new TextBox()) { EditValue = ""; }
        protected TextEdit(RepositoryItemTextEdit properties, Control inner) : base(properties, inner)
        {
            if (inner is TextBox box) box.TextChanged += (s, e) => SetEditValue(ParseText(box.Text), true);
            inner.KeyDown += (s, e) => { if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && OnSpin(e.KeyCode == Keys.Up)) e.Handled = true; };
            inner.MouseWheel += (s, e) => OnSpin(e.Delta > 0);
        }
        public event SpinEventHandler Spin;

        /// <summary>Raises Spin for an up or down step; a numeric text steps its value unless the handler took the step. True when taken.</summary>
        protected bool OnSpin(bool up)
        {
            var e = new SpinEventArgs(up);
            Spin?.Invoke(this, e);
            if (e.Handled) return true;
            if (Box != null && Properties.Mask.MaskType == Mask.MaskType.Numeric && decimal.TryParse(Box.Text, out var d)) { Box.Text = (d + (up ? 1 : -1)).ToString(); return true; }
            return false;
        }
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected TextBox Box => Inner as TextBox;
        protected override void ShowValue(object value) { if (Box != null) Box.Text = ValueText(value); }
        protected override object ParseText(string text)
        {
            var mask = Properties.Mask;
            if (mask.MaskType == Mask.MaskType.Numeric && decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var d)) return d;
            if (mask.MaskType == Mask.MaskType.DateTime && DateTime.TryParse(text, out var t)) return t;
            return text;
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Box == null) return;
            Box.ReadOnly = Properties.ReadOnly;
            Box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            Box.PasswordChar = Properties.PasswordChar;
            Box.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit(), new TextBox { Multiline = true, AcceptsReturn = true }) { EditValue = ""; }
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected override void ApplyProperties() { base.ApplyProperties(); Box.ScrollBars = Properties.ScrollBars; }
    }

    /// <summary>A list of choices in a Windows Forms ComboBox; DisableTextEditor makes it a drop-down list.</summary>
    public class ComboBoxEdit : TextEdit
    {
        public ComboBoxEdit() : base(new RepositoryItemComboBox(), new ComboBox())
        {
            Combo.SelectedIndexChanged += (s, e) => { SetEditValue(Combo.SelectedItem, true); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); };
            Combo.TextChanged += (s, e) => { if (Combo.SelectedIndex < 0) SetEditValue(Combo.Text, true); };
            Properties.Items.Changed += (s, e) => FillItems();
        }
        ComboBox Combo => (ComboBox)Inner;
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex { get => Combo.SelectedIndex; set => Combo.SelectedIndex = value; }
        public object SelectedItem { get => Combo.SelectedItem; set => Combo.SelectedItem = value; }
        /// <summary>Set to the text of one of the items, it selects that item.</summary>
        public string SelectedText { get => Combo.SelectedText; set { if (Combo.DropDownStyle == ComboBoxStyle.DropDownList || Properties.Items.Contains(value)) EditValue = value; else Combo.SelectedText = value; } }

        void FillItems()
        {
            Combo.BeginUpdate();
            Combo.Items.Clear();
            foreach (var i in Properties.Items) Combo.Items.Add(i);
            Combo.EndUpdate();
            ShowValue(EditValue);
        }
        protected override void ShowValue(object value)
        {
            int i = value == null ? -1 : Properties.Items.IndexOf(value);
            if (i < 0 && value != null) i = Combo.FindStringExact(value.ToString());
            if (i >= 0) Combo.SelectedIndex = i;
            else if (Combo.DropDownStyle == ComboBoxStyle.DropDownList) Combo.SelectedIndex = -1;
            else Combo.Text = ValueText(value);
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Combo.Enabled = !Properties.ReadOnly;
        }
    }

    /// <summary>A number in a Windows Forms NumericUpDown; Spin is raised before each step and may stop it.</summary>
    public class SpinEdit : TextEdit
    {
        class SpinBox : NumericUpDown
        {
            public SpinEdit Owner;
            public override void UpButton() { if (!Owner.RaiseSpin(true)) base.UpButton(); }
            public override void DownButton() { if (!Owner.RaiseSpin(false)) base.DownButton(); }
        }

        public SpinEdit() : base(new RepositoryItemSpinEdit(), new SpinBox())
        {
            Spinner.Owner = this;
            Spinner.Minimum = decimal.MinValue; Spinner.Maximum = decimal.MaxValue;
            Spinner.ValueChanged += (s, e) => SetEditValue(Spinner.Value, true);
            EditValue = 0m;
        }
        SpinBox Spinner => (SpinBox)Inner;
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        public decimal Value { get => Convert.ToDecimal(EditValue ?? 0m); set => EditValue = value; }
        bool RaiseSpin(bool up) => OnSpin(up);
        protected override object ParseText(string text) => decimal.TryParse(text, out var d) ? d : 0m;
        /// <summary>A spin edit holds its value as a decimal, whatever number it is given.</summary>
        protected override object ConvertEditValue(object value) => value == null || value == DBNull.Value ? value : Convert.ToDecimal(value);
        protected override void ShowValue(object value)
        {
            decimal d = value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value);
            Spinner.Value = Math.Max(Spinner.Minimum, Math.Min(Spinner.Maximum, d));
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            bool limited = Properties.MinValue != 0 || Properties.MaxValue != 0;
            Spinner.Minimum = limited ? Properties.MinValue : decimal.MinValue;
            Spinner.Maximum = limited ? Properties.MaxValue : decimal.MaxValue;
            Spinner.Increment = Properties.Increment;
            Spinner.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            Spinner.ReadOnly = Properties.ReadOnly;
            Spinner.Enabled = !Properties.ReadOnly;
        }
    }

    /// <summary>A date and time in a Windows Forms DateTimePicker.</summary>
    /// <summary>A date and time in a Windows Forms DateTimePicker; with no value (null) its check box is cleared.</summary>
    public abstract class DateTimeEditBase : TextEdit
    {
        readonly DateTimePickerFormat plainFormat;
        protected DateTimeEditBase(RepositoryItemDateTimeEdit properties, DateTimePicker picker) : base(properties, picker)
        {
            plainFormat = picker.Format;
            picker.ValueChanged += (s, e) => SetEditValue(picker.ShowCheckBox && !picker.Checked ? null : (object)picker.Value, true);
            EditValue = picker.Value;
        }
        protected DateTimePicker Picker => (DateTimePicker)Inner;
        protected DateTime ValueOrNow => EditValue is DateTime d ? d : DateTime.Now;
        protected override object ParseText(string text) => DateTime.TryParse(text, out var d) ? (object)d : null;
        protected override void ShowValue(object value)
        {
            if (value is DateTime d && d >= Picker.MinDate && d <= Picker.MaxDate) Picker.Value = d;
            // Without a value the picker's box is unchecked; checking it gives the editor the shown date.
            if (!(value is DateTime)) Picker.ShowCheckBox = true;
            if (Picker.ShowCheckBox) Picker.Checked = value is DateTime;
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Picker.Enabled = !Properties.ReadOnly;
            // The format: the edit mask, else a date display format, else the picker's own.
            var p = (RepositoryItemDateTimeEdit)Properties;
            string f = new[] { p.EditMask, p.DisplayFormat.FormatType == FormatType.DateTime ? p.DisplayFormat.FormatString : null, p.Mask.EditMask }.FirstOrDefault(x => !string.IsNullOrEmpty(x));
            if (f != null) { Picker.Format = DateTimePickerFormat.Custom; Picker.CustomFormat = f; }
            else Picker.Format = plainFormat;
        }
    }

    public class TimeEdit : DateTimeEditBase
    {
        public TimeEdit() : base(new RepositoryItemTimeEdit(), new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true }) { }
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;
        public DateTime Time { get => ValueOrNow; set => EditValue = value; }
    }

    public class DateEdit : DateTimeEditBase
    {
        public DateEdit() : base(new RepositoryItemDateEdit(), new DateTimePicker { Format = DateTimePickerFormat.Short }) { }
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        public DateTime DateTime { get => ValueOrNow; set => EditValue = value; }
    }

    /// <summary>A check box; boxes of one parent with the same RadioGroupIndex behave as radio buttons.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new RepositoryItemCheckEdit(), new CheckBox())
        {
            Box.CheckedChanged += (s, e) => SetEditValue(Box.Checked, true);
            EditValue = false;
        }
        CheckBox Box => (CheckBox)Inner;
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        public event EventHandler CheckedChanged;
        public bool Checked { get => EditValue is bool b && b; set => EditValue = value; }
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }

        protected override void OnEditValueChanged()
        {
            Box.Checked = Checked;
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                    if (c != this && c is CheckEdit other && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void ShowValue(object value) => Box.Checked = value is bool b && b;
        protected override object ParseText(string text) => bool.TryParse(text, out var b) && b;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
        }
    }

    public class PictureEdit : BaseEdit
    {
        public PictureEdit() : base(new RepositoryItemPictureEdit(), new PictureBox()) { }
        PictureBox Box => (PictureBox)Inner;
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        public Image Image { get => EditValue as Image; set => EditValue = value; }
        protected override void ShowValue(object value) => Box.Image = value as Image;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var m = Properties.SizeMode;
            Box.SizeMode = m == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : m == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Zoom;
        }
    }

    /// <summary>Radio buttons made from Properties.Items; EditValue is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        public RadioGroup() : base(new RepositoryItemRadioGroup(), new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown })
        {
            Properties.Items.Changed += (s, e) => FillItems();
        }
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex
        {
            get { for (int i = 0; i < Properties.Items.Count; i++) if (Equals(Properties.Items[i].Value, EditValue)) return i; return -1; }
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }
        void FillItems()
        {
            Inner.Controls.Clear();
            foreach (var item in Properties.Items)
            {
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Tag = item };
                rb.CheckedChanged += (s, e) => { if (rb.Checked) SetEditValue(((RadioGroupItem)rb.Tag).Value, true); };
                Inner.Controls.Add(rb);
            }
            ShowValue(EditValue);
        }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ShowValue(object value)
        {
            foreach (RadioButton rb in Inner.Controls) rb.Checked = Equals(((RadioGroupItem)rb.Tag).Value, value);
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() : base(new RepositoryItemProgressBar(), new ProgressBar()) { EditValue = 0; }
        ProgressBar Bar => (ProgressBar)Inner;
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        public int Position { get => Convert.ToInt32(EditValue ?? 0); set => EditValue = value; }
        protected override void ShowValue(object value) => Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, Convert.ToInt32(value ?? 0)));
        protected override void ApplyProperties() { base.ApplyProperties(); Bar.Maximum = Properties.Maximum; }
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        internal ListBoxDrawItemEventArgs(DrawItemEventArgs e, object item, AppearanceObject appearance)
        {
            Cache = new Utils.Drawing.GraphicsCache(e.Graphics); Bounds = e.Bounds; Index = e.Index; Item = item; State = e.State; Appearance = appearance;
        }
        public Utils.Drawing.GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public int Index { get; }
        public object Item { get; }
        public DrawItemState State { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>A Windows Forms ListBox whose owner may draw items itself through DrawItem.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        ListBoxDrawItemEventHandler drawItem;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new event ListBoxDrawItemEventHandler DrawItem
        {
            add { drawItem += value; DrawMode = DrawMode.OwnerDrawFixed; }
            remove { drawItem -= value; }
        }
        public ToolTipController ToolTipController { set => value?.Attach(this); }
        protected override ObjectCollection CreateItemCollection() => new ListBoxItemCollection(this);
        public new ListBoxItemCollection Items => (ListBoxItemCollection)base.Items;
        public object GetItem(int index) => index >= 0 && index < Items.Count ? Items[index] : null;
        public string GetItemText(int index) => GetItemText(GetItem(index));

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var appearance = new AppearanceObject { Font = Font, ForeColor = ForeColor, BackColor = BackColor };
            var args = new ListBoxDrawItemEventArgs(e, Items[e.Index], appearance);
            drawItem?.Invoke(this, args);
            if (args.Handled) return;
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>A list box's items; BeginUpdate/EndUpdate hold the box's repainting while they change.</summary>
    public class ListBoxItemCollection : ListBox.ObjectCollection
    {
        readonly ListBox owner;
        public ListBoxItemCollection(ListBox owner) : base(owner) { this.owner = owner; }
        public void BeginUpdate() => owner.BeginUpdate();
        public void EndUpdate() => owner.EndUpdate();
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Marks controls with an error text, on a Windows Forms ErrorProvider.</summary>
    public class DXErrorProvider : Component
    {
        readonly ErrorProvider provider = new ErrorProvider();
        readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container.Add(this); }
        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        public void SetError(Control control, string text) { errors[control] = text; provider.SetError(control, text ?? ""); }
        public string GetError(Control control) => errors.TryGetValue(control, out var t) ? t : "";
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(System.Drawing.Graphics graphics) { Graphics = graphics; }
        public System.Drawing.Graphics Graphics { get; }
        public void FillRectangle(Brush brush, Rectangle r) => Graphics.FillRectangle(brush, r);
        public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormat format) => Graphics.DrawString(s, font, brush, r, format);
    }
}

namespace DevExpress.XtraTab
{
    /// <summary>A tab page; a page that is not PageVisible is taken off its tab control until shown again.</summary>
    public class XtraTabPage : TabPage
    {
        TabControl owner; int index; bool hidden;
        public bool PageVisible
        {
            get => !hidden;
            set
            {
                if (value != hidden) return;
                hidden = !value;
                if (hidden)
                {
                    owner = Parent as TabControl;
                    if (owner != null) { index = owner.TabPages.IndexOf(this); owner.TabPages.Remove(this); }
                }
                else if (owner != null) { owner.TabPages.Insert(Math.Min(index, owner.TabPages.Count), this); owner = null; }
            }
        }
    }

    public class XtraTabControl : TabControl
    {
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
    }
}
