/*
 * Shows one read-out row as a WinForms user control: a description, optional bracketed text, a
 * colon, a value and an optional unit, each held in its own label. Assigning a
 * ComplexTextFieldLogicalView to MyDataObject binds the labels to it and subscribes to its
 * PropertyChanged, which then triggers re-layout and tooltip rebuilding. PositionControls lays the
 * row out from the colon position: bracket and description go leftward, the unit hugs the right
 * edge, and the value fills the gap. Clicking an editable value checks the current user's
 * permission and opens a TextFieldInput dialog at a point built by summing parent offsets up to
 * the form. ExtendedTextEdit is a TextEdit that claims Escape and Return while visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;

using Valreren.Translation;
using Valreren.Foundation.UserAuthenticationMonitor;

namespace BelnoRen.Views.ContainerDetails2
{
    /// <summary>
    /// The whole layout is anchored at the colon's x position, so every label's place depends on
    /// LocationOfColon and on the control's current width.
    /// </summary>
    public class ComplexTextFieldCtrlBase : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Pixel x of the colon's left edge; PositionControls reads it for every label, and the
        /// Load handler replaces it when it is out of range.
        /// </summary>
        private int m_LocationOfColon;
        /// <summary>
        /// Base text of every tooltip; GetToolTipText appends the bound object's extra sections to
        /// it.
        /// </summary>
        private string m_TooltipText;

        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.LabelControl lblColon;
        private DevExpress.XtraEditors.LabelControl lblValue;
        private DevExpress.XtraEditors.LabelControl lblParanthesy;
        private DevExpress.XtraEditors.LabelControl lblUnit;

        #region Properties
        [Localizable(true)]
        [Description("The piece of text naming the field. Take care it is short!\nIf code defines binding, this field is not used.")]
        public string Description
        {
            get { return m_Description; }
            set
            {
                // The label is only touched when the text actually changes, so reassigning the
                // same text does nothing.
                if (m_Description != value)
                {
                    m_Description = value;
                    lblDescription.Text = value;
                }
            }
        }

        /// <summary>
        /// Binding of the description is decided only when MyDataObject is assigned, so set this
        /// before binding.
        /// </summary>
        [Description("Select true to use the Description property, or false to use binding (by code).")]
        public bool DescriptionStatic
        {
            get { return m_DescriptionStatic; }
            set
            {
                if (m_DescriptionStatic != value)
                {
                    m_DescriptionStatic = value;
                    // Switching back to true restores the stored Description; switching to false
                    // leaves the label unchanged until a data object is bound.
                    if (m_DescriptionStatic)
                        lblDescription.Text = m_Description;
                }
            }
        }

        [Description("The position (in pixels) of the colon.\nMake sure it is less than the control's width.")]
        public int LocationOfColon
        {
            get { return m_LocationOfColon; }
            set
            {
                // Values at or beyond the width fall back to half the width, e.g. width 140 and
                // value 200 give 70; negative values are accepted.
                if (value < this.Size.Width)
                    m_LocationOfColon = value;
                else
                    m_LocationOfColon = this.Size.Width / 2;
                // Passing false resets the value to regular font and a transparent background,
                // even for an editable bound value, until a resize or a layout-relevant property
                // change restores it.
                PositionControls(false);
            }
        }

        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        [Description("The tooltip text shown at mouse-hover.\nText might be automatically added in new lines.")]
        public string TooltipText
        {
            get { return m_TooltipText; }
            set { m_TooltipText = value; }
        }

        [Browsable(false)]
        public ComplexTextFieldLogicalView MyDataObject
        {
            get
            {
                return m_MyDataObject;
            }
            set
            {
                // Null and an object equal to the current one are ignored, so assigning null never
                // unbinds the control.
                if (value != null && (m_MyDataObject == null || !m_MyDataObject.Equals(value)))
                {
                    m_MyDataObject = value;
                    // Each label's bindings are cleared first so that rebinding to a new object
                    // does not stack a second binding on the same property.
                    lblDescription.DataBindings.Clear();
                    if (!m_DescriptionStatic)
                        lblDescription.DataBindings.Add(new Binding("Text", m_MyDataObject, "Description"));
                    lblDescription.DataBindings.Add(new Binding("Enabled", m_MyDataObject, "DescriptionEnabled"));

                    lblValue.DataBindings.Clear();
                    lblValue.DataBindings.Add(new Binding("Text", m_MyDataObject, "ValueReading"));
                    lblValue.DataBindings.Add(new Binding("ForeColor", m_MyDataObject, "ValueColor"));

                    lblParanthesy.DataBindings.Clear();
                    lblParanthesy.DataBindings.Add(new Binding("Text", m_MyDataObject, "BracketContents"));
                    lblParanthesy.DataBindings.Add(new Binding("Visible", m_MyDataObject, "BracketVisible"));

                    lblUnit.DataBindings.Clear();
                    lblUnit.DataBindings.Add(new Binding("Text", m_MyDataObject, "UnitOfMeasure"));
                    lblUnit.DataBindings.Add(new Binding("Visible", m_MyDataObject, "UnitVisible"));

                    m_MyDataObject.PropertyChanged += new PropertyChangedEventHandler(m_MyDataObject_PropertyChanged);
                    // Layout and tooltip are refreshed once here because PropertyChanged only
                    // fires on later changes.
                    PositionControls(m_MyDataObject.ValueEditable);
                    SetupMyTooltip();
                }
            }
        }

        /// <summary>
        /// ValueEditable is in both lists, so it triggers both a re-layout and a tooltip rebuild.
        /// </summary>
        void m_MyDataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these properties change the bracket or unit width or the value style, so only
            // they need a new layout.
            if (e.PropertyName == "BracketVisible"
                || e.PropertyName == "BracketContents"
                || e.PropertyName == "UnitVisible"
                || e.PropertyName == "UnitOfMeasure"
                || e.PropertyName == "ValueEditable")
                PositionControls(m_MyDataObject.ValueEditable);
            if (e.PropertyName == "AdditionalTooltip"
               || e.PropertyName == "ValueReading"
               || e.PropertyName == "ValueNotBlackReason"
               || e.PropertyName == "ValueColor"
               || e.PropertyName == "ValueEditable"
               || e.PropertyName == "ValueNotEditableReason"
               || e.PropertyName == "ValidationDescription")
                SetupMyTooltip();
        }
        #endregion

        /// <summary>
        /// Matches the designer's initial label text, so the static description starts consistent
        /// with the label.
        /// </summary>
        private string m_Description = "Text";
        private bool m_DescriptionStatic = true;
        /// <summary>
        /// Stays null until the first binding; the click, hover, resize and tooltip code all check
        /// for null before reading it.
        /// </summary>
        private ComplexTextFieldLogicalView m_MyDataObject = null;

        /// <summary>
        /// Standard constructor, shall be used at a regular design process.
        /// </summary>
        public ComplexTextFieldCtrlBase()
        {
            InitializeComponent();
        }

        private void ComplexTextualFieldControl_Load(object sender, EventArgs e)
        {
            // A colon closer than 10 px to either edge is reset to 50, e.g. width 140 with colon
            // at 135 gives 50; an unset colon (0) also gets 50.
            if (m_LocationOfColon < 10 || m_LocationOfColon > this.Width - 10)
            {
                m_LocationOfColon = 50;
                PositionControls(false);
            }
        }

        /// <summary>
        /// Setting positions (and sizes) when initialising and when resizing.
        /// </summary>
        /// <param name="valueEditable">If true, the value is shown bold and with a highlighted background.</param>
        private void PositionControls(bool valueEditable)
        {
            // Centres the 13 px high labels vertically, e.g. height 20 gives (20 - 13) / 2 = 3.
            int ypos = (this.Height - lblColon.Height) / 2;

            // colon
            lblColon.SetBounds(m_LocationOfColon, ypos, lblColon.Width, 13);

            // paranthesised text
            int xpos = lblColon.Left - 2;
            // The bracket ends 2 px left of the colon, e.g. colon at 50 and bracket width 14 give
            // x = 48 - 14 = 34.
            xpos -= lblParanthesy.Width;
            lblParanthesy.SetBounds(xpos, ypos, lblParanthesy.Width, 13);

            // description
            xpos -= 2;
            // The description keeps its left position and is stretched to end 2 px before the
            // bracket, e.g. 34 - 2 = 32 px wide from x = 0.
            lblDescription.SetBounds(lblDescription.Location.X, ypos, xpos - lblDescription.Location.X, 13);

            // unit
            xpos = this.Width;
            // A hidden unit takes no room, so the value then reaches the right edge.
            if (lblUnit.Visible)
            {
                xpos -= lblUnit.Width;
                lblUnit.SetBounds(xpos, ypos, lblUnit.Width, 13);
                // xpos now marks where the value ends, e.g. width 140 and unit 7 give 140 - 7 - 2
                // = 131; with colon 50 and width 4, the value starts at 56 and is 131 - 4 - 50 - 2
                // = 75 wide.
                xpos -= 2;
            }

            // value
            lblValue.SetBounds(m_LocationOfColon + lblColon.Width + 2, ypos, xpos - lblColon.Width - m_LocationOfColon - 2, 13);
            FontStyle fs = FontStyle.Regular;
            if (valueEditable)
            {
                fs = FontStyle.Bold;
                // The grey background and bold font mark an editable value; the hover border adds
                // to this.
                lblValue.BackColor = Color.FromArgb(234, 232, 228);
            }
            else
                lblValue.BackColor = Color.Transparent;
            // The font is rebuilt from the current one on every layout, changing only its style.
            lblValue.Font = new Font(lblValue.Font, fs);
        }

        private void ComplexTextualFieldControl_SizeChanged(object sender, EventArgs e)
        {
            // This keeps the bold and background of an editable bound value across a resize.
            PositionControls(m_MyDataObject != null && m_MyDataObject.ValueEditable);
        }

        private void lblValue_Click(object sender, EventArgs e)
        {
            if (MyDataObject == null)
                return;

            // Shift only counts in demo mode, where it opens the dialog even for a non-editable
            // value.
            bool shiftPressed = MyDataObject.DemoMode
                && ((ModifierKeys & Keys.Shift) == Keys.Shift);

            if (MyDataObject.ValueEditable || shiftPressed)
            {
                // Starts with the label's offset inside this control plus this control's offset in
                // its parent; FindParentLocation adds the remaining ancestors.
                Point p = new Point(lblValue.Left + this.Left, lblValue.Top + this.Top);
                if (FindParentLocation(this.Parent, ref p))
                {
                    // The integer ActionID is converted to the RcUserActionIDs enum; without
                    // permission no dialog opens.
                    if (!UserAuthenticationMonitor.IsCurrentUserAllowed((Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs)Enum.ToObject(typeof(Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs), m_MyDataObject.ActionID), lblValue))
                        return;

                    // The dialog receives the tooltip without the current-reading line, plus the
                    // label's shown text.
                    TextFieldInput tfi = new TextFieldInput(
                        p,
                        lblValue.Width,
                        m_MyDataObject,
                        GetToolTipText(false),
                        lblValue.Text);
                    tfi.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Recursive search for point of the upper left border's left and upper (taking care of title bar)
        /// </summary>
        /// <param name="c">recursion argument</param>
        /// <param name="p">recursion argument</param>
        /// <returns>true if no error occurs</returns>
        private bool FindParentLocation(Control c, ref Point p)
        {
            // Each level adds its offset within its own parent, ending with the form's own Left
            // and Top.
            p.X += c.Left;
            p.Y += c.Top;
            if (c is Form)
            {
                Form f = c as Form;
                // Caption height is added only when the form has title text or a control box;
                // border widths are not added.
                if (f != null && (f.Text != "" || f.ControlBox))
                    p.Y += SystemInformation.CaptionHeight;
                return true;
            }
            else
                return FindParentLocation(c.Parent, ref p);
        }

        private void lblValue_MouseLeave(object sender, EventArgs e)
        {
            // The border is removed unconditionally, while MouseEnter shows it only for editable
            // values.
            lblValue.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        private void lblValue_MouseEnter(object sender, EventArgs e)
        {
            if (MyDataObject != null && MyDataObject.ValueEditable)
                lblValue.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        }

        private void SetupMyTooltip()
        {
            // Does nothing while unbound, so TooltipText alone never reaches the label before
            // binding.
            if (MyDataObject != null)
                lblValue.ToolTip = GetToolTipText(true);
        }

        private string GetToolTipText(bool includeCurrentValue)
        {
            // Callers ensure MyDataObject is set; each string property read below is trimmed, so
            // none may be null.
            string tooltip = TooltipText;

            // We do not use the lblValue's text for the current value since also there might be an extra message, 
            // like "required to pass data for train commissioning",
            // which shoud not be included in the tooltip
            if (includeCurrentValue && MyDataObject.ValueReading.Trim() != "")
                tooltip += "\n     " + Translator.Translate("Current reading:") + " \"" + MyDataObject.ValueReading + "\"";

            // Each section is added only when its text is not blank after trimming.
            if (MyDataObject.AdditionalTooltip.Trim() != "")
                tooltip += "\n\n" + MyDataObject.AdditionalTooltip;

            // The colour reason appears only when the bound ForeColor differs from Color.Black.
            if (lblValue.ForeColor != Color.Black && MyDataObject.ValueNotBlackReason.Trim() != "")
                tooltip += "\n\n" + Translator.Translate("The field is coloured because:") + "\n     " + MyDataObject.ValueNotBlackReason;

            // Exactly one of this and the validation section can appear, chosen by ValueEditable.
            if (!MyDataObject.ValueEditable && MyDataObject.ValueNotEditableReason.Trim() != "")
                tooltip += "\n\n" + Translator.Translate("The field is not editable because:") + "\n     " + MyDataObject.ValueNotEditableReason;

            if (MyDataObject.ValueEditable && MyDataObject.ValidationDescription.Trim() != "")
                tooltip += "\n\n" + Translator.Translate("Validation:") + "\n     " + MyDataObject.ValidationDescription;

            return tooltip;
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblColon = new DevExpress.XtraEditors.LabelControl();
            this.lblValue = new DevExpress.XtraEditors.LabelControl();
            this.lblParanthesy = new DevExpress.XtraEditors.LabelControl();
            this.lblUnit = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(0, 4);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(22, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Text";
            // 
            // lblColon
            // 
            this.lblColon.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblColon.Location = new System.Drawing.Point(59, 4);
            this.lblColon.Name = "lblColon";
            this.lblColon.Size = new System.Drawing.Size(4, 13);
            this.lblColon.TabIndex = 1;
            this.lblColon.Text = ":";
            // 
            // lblValue
            // 
            this.lblValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblValue.Location = new System.Drawing.Point(69, 4);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(26, 13);
            this.lblValue.TabIndex = 2;
            this.lblValue.Text = "Value";
            this.lblValue.MouseLeave += new System.EventHandler(this.lblValue_MouseLeave);
            this.lblValue.Click += new System.EventHandler(this.lblValue_Click);
            this.lblValue.MouseEnter += new System.EventHandler(this.lblValue_MouseEnter);
            // 
            // lblParanthesy
            // 
            this.lblParanthesy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblParanthesy.Location = new System.Drawing.Point(41, 4);
            this.lblParanthesy.Name = "lblParanthesy";
            this.lblParanthesy.Size = new System.Drawing.Size(14, 13);
            this.lblParanthesy.TabIndex = 5;
            this.lblParanthesy.Text = "(0)";
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblUnit.Location = new System.Drawing.Point(129, 4);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(7, 13);
            this.lblUnit.TabIndex = 7;
            this.lblUnit.Text = "U";
            // 
            // ComplexTextFieldCtrlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lblParanthesy);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.lblColon);
            this.Controls.Add(this.lblDescription);
            this.Name = "ComplexTextFieldCtrlBase";
            this.Size = new System.Drawing.Size(140, 20);
            this.Load += new System.EventHandler(this.ComplexTextualFieldControl_Load);
            this.SizeChanged += new System.EventHandler(this.ComplexTextualFieldControl_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

    }

    /// <summary>
    /// Reporting Escape and Return as input keys makes the editor receive them itself instead of
    /// the form treating them as dialog keys.
    /// </summary>
    public class ExtendedTextEdit : DevExpress.XtraEditors.TextEdit
    {
        protected override bool IsInputKey(Keys keyData)
        {
            // When hidden, key handling falls back to the default TextEdit behaviour.
            if (base.Visible)
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        return true;
                    case Keys.Return:
                        return true;

                }
                return base.IsInputKey(keyData);
            }
            else
                return base.IsInputKey(keyData);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

}
