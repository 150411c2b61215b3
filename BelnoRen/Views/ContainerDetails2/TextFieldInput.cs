/*
 * A borderless popup form that edits one text value at a given screen position and commits it
 * through a ComplexTextFieldLogicalView. Its background colour equals its TransparencyKey, so only
 * the controls show. TextChanged compares the text with the initial value to set m_BeingEdited,
 * which decides whether OK validates and activates and whether closing asks to discard changes.
 * For ComplexOperationDualDPLogicalView objects, Load adds keystroke and edit-value filters that
 * flash the field red on rejected input. Showing the tip calls ArrangeControls, which grows and
 * moves the form to keep the buttons and tip inside the primary monitor's maximized window area.
 */
namespace BelnoRen.Views.ContainerDetails2
{
    using Valreren.Remoting.Configuration;
    using Valreren.Translation;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class TextFieldInput : ValrerenForm
    {
        /// <summary>
        /// True only while the text differs from m_InitialValue; OK and FormClosing both branch on
        /// it.
        /// </summary>
        private bool m_BeingEdited = false;
        /// <summary>
        /// False until ArrangeControls first finishes; it limits the 2-pixel origin shift to one
        /// call and enables the overlap correction on later calls.
        /// </summary>
        private bool m_ControlsArranged = false;
        /// <summary>
        /// ArrangeControls shifts this in place, so its adjustments accumulate across calls.
        /// </summary>
        private Point m_myFieldsLocation;
        private int m_myFieldsWidth;
        private string m_InitialValue;
        private ComplexTextFieldLogicalView m_DataObject;
        private string m_ToolTipText;
        private DevExpress.XtraEditors.TextEdit txtEditField;
        private Button butOK;
        private Button butCancel;
        private DevExpress.XtraEditors.PanelControl pnlButtons;
        private DevExpress.XtraEditors.LabelControl lblTip;
        private DevExpress.XtraEditors.SimpleButton butTip;
        private System.ComponentModel.IContainer components = null;
        private Timer timer1;

        /// <summary>
        /// InitializeComponent must run first so txtEditField exists; m_InitialValue is stored
        /// before Text is set, so the TextChanged this raises leaves m_BeingEdited false.
        /// </summary>
        public TextFieldInput(Point myFieldsLocation, int myFieldsWidth, ComplexTextFieldLogicalView myDataObject, string myToolTipText, string myFieldsValue)
        {
            this.InitializeComponent();
            this.m_myFieldsLocation = myFieldsLocation;
            this.m_myFieldsWidth = myFieldsWidth;
            this.m_InitialValue = myFieldsValue;
            this.txtEditField.Text = myFieldsValue;
            this.m_DataObject = myDataObject;
            this.m_ToolTipText = myToolTipText;
        }

        private void TextFieldInput_Load(object sender, EventArgs e)
        {
            this.lblTip.Text = this.m_ToolTipText;
            // bug fix: MED2005006
            if (this.m_DataObject is ComplexOperationDualDPLogicalView)
            {
                // Only dual DP views get these filters; other data objects are checked only when
                // OK is pressed.
                this.txtEditField.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtEditField_EditValueChanging);
                this.txtEditField.KeyPress += new KeyPressEventHandler(txtEditField_KeyPress);
            }
        }

        void txtEditField_KeyPress(object sender, KeyPressEventArgs e)
        {
            string DecSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Inside the character class, \b is backspace, so the class allows backspace, digits,
            // the current culture's decimal separator and the hyphen; with a "," separator it
            // becomes [\b0-9,-], passing '5' and ',' but not 'a'.
            System.Text.RegularExpressions.Regex verifyapprox = new System.Text.RegularExpressions.Regex(@"[\b0-9" + DecSep + "-]");

            bool flag = !verifyapprox.IsMatch(@e.KeyChar.ToString());
            if (flag)
            {
                ErrorFlash();
                // Marking the key handled keeps the character out of the field.
                e.Handled = true;
            }
        }

        // bug fix: MED2005006
        void txtEditField_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            string DecSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            string newText = Convert.ToString(e.NewValue);
            // A lone minus sign skips IsValid, so a negative number can be started one character
            // at a time.
            if (newText.Equals("-")) return;

            bool flag = !this.m_DataObject.IsValid(newText);
            if (flag)
            {
                this.ErrorFlash();
                // Cancelling keeps the previous value in the field.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// timer1 has a 150 ms interval; its first Tick disables it and restores white, so each
        /// rejection gives one short flash.
        /// </summary>
        private void ErrorFlash()
        {
            this.txtEditField.BackColor = Color.Red;
            this.timer1.Enabled = true;
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TextFieldInput_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool flag4 = this.m_BeingEdited;
            // Unchanged text closes without asking; answering No cancels the close and returns
            // focus to the field.
            if (flag4)
            {
                DialogResult result = MessageBox.Show(Translator.Translate("Are you sure you want to discard your changes?"), Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    this.txtEditField.Focus();
                }
            }
        }

        /// <summary>
        /// With unchanged text OK just closes and never calls the data object; otherwise a
        /// validation or activation failure shows a message and keeps the form open.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            bool isBeingEdited = this.m_BeingEdited;
            if (isBeingEdited)
            {
                bool flag = this.m_DataObject.IsValid(this.txtEditField.Text);
                if (flag)
                {
                    if (this.m_DataObject.ActivateValue(this.txtEditField.Text))
                    {
                        // Cleared before Close so FormClosing does not ask to discard the
                        // committed value.
                        this.m_BeingEdited = false;
                        this.Close();
                        return;
                    }
                    MessageBox.Show(Translator.Translate("Your selection could not be activated.") + "\n" + Translator.Translate("Please report the problem to the VALREREN manufacturer."), Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show(Translator.Translate("Your selection is not valid.") + "\n" + Translator.Translate("Please apply to the following validation rules:") + "\n\n" + this.m_DataObject.ValidationDescription, Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                this.txtEditField.Focus();
            }
            else
            {
                this.Close();
            }
        }

        private void txtEditField_TextChanged(object sender, EventArgs e)
        {
            // Typing and then restoring the exact original text clears the flag again.
            this.m_BeingEdited = this.txtEditField.Text != this.m_InitialValue;
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            // Hiding the tip leaves the form size and layout as they are; only showing it
            // rearranges.
            if (this.lblTip.Visible)
                this.lblTip.Visible = false;
            else
            {
                this.lblTip.Visible = true;
                this.ArrangeControls();
            }
            this.txtEditField.Focus();
        }
        /// <summary>
        /// The form only grows here, never shrinks, with a 10-pixel margin on width and height.
        /// </summary>
        private void ArrangeControls()
        {
            // ARRANGE SIZE
            if (this.lblTip.Width + 10 > this.Width)
                this.Width = this.lblTip.Width + 10;
            int controlHeight = this.lblTip.Height + this.pnlButtons.Height + this.txtEditField.Height + 10;
            if (controlHeight > this.Height)
                this.Height = controlHeight;
            this.txtEditField.Width = this.m_myFieldsWidth + 3;
            // ARRANGE LOCATION
            if (!this.m_ControlsArranged)
            {
                // The origin moves up and left by 2 pixels on the first call only; later calls
                // reuse the shifted point.
                this.m_myFieldsLocation.X -= 2;
                this.m_myFieldsLocation.Y -= 2;
            }
            this.Location = this.m_myFieldsLocation;
            // SEE IF THE NEW LOCATION WORKS
            int extraWidth;
            if (this.Location.X + this.pnlButtons.Left + this.pnlButtons.Width > SystemInformation.PrimaryMonitorMaximizedWindowSize.Width ||
                (this.lblTip.Visible && this.Location.X + this.lblTip.Left + this.lblTip.Width > SystemInformation.PrimaryMonitorMaximizedWindowSize.Width))
            {
                // How far the buttons or tip reach past the text box's right edge. With 100 as the
                // field width the box spans 3 to 106 and the panel 3 to 147, giving 41; the form
                // moves left 41 and the box moves right 41, so the box keeps its screen X while
                // the buttons shift left.
                extraWidth = (this.pnlButtons.Left + this.pnlButtons.Width) - (this.txtEditField.Left + this.txtEditField.Width);
                int extraWidth2 = 0;
                if (this.lblTip.Visible)
                    extraWidth2 = (this.lblTip.Left + this.lblTip.Width) - (this.txtEditField.Left + this.txtEditField.Width);
                if (extraWidth2 > extraWidth)
                    extraWidth = extraWidth2;
                this.m_myFieldsLocation.X -= extraWidth;
                // Location still holds the previous position here, and 8 more pixels are taken off
                // as a margin.
                if (this.Location.X + this.txtEditField.Left + this.txtEditField.Width> SystemInformation.PrimaryMonitorMaximizedWindowSize.Width)
                    this.m_myFieldsLocation.X -= 8 + (this.Location.X + this.txtEditField.Left + this.txtEditField.Width - SystemInformation.PrimaryMonitorMaximizedWindowSize.Width);
                this.txtEditField.Left += extraWidth;
                this.Location = this.m_myFieldsLocation;
                // If the moved text box now ends past the panel, the panel is right-aligned to it.
                if (this.pnlButtons.Left + this.pnlButtons.Width < this.txtEditField.Left + this.txtEditField.Width)
                    this.pnlButtons.Left = this.txtEditField.Left + this.txtEditField.Width - this.pnlButtons.Width;
            }
            if (this.Location.Y + this.pnlButtons.Top + this.pnlButtons.Height > SystemInformation.PrimaryMonitorMaximizedWindowSize.Height ||
                (this.lblTip.Visible && this.Location.Y + this.lblTip.Top + this.lblTip.Height > SystemInformation.PrimaryMonitorMaximizedWindowSize.Height))
            {
                // With the default layout the buttons reach 26 - 23 + 30 = 33 pixels below the box
                // and the tip 58 + 17 - 23 = 52, so the form rises 52 and the box drops 52,
                // keeping its screen Y with the tip and buttons above it.
                extraWidth = this.pnlButtons.Top - (this.txtEditField.Top + this.txtEditField.Height) + this.pnlButtons.Height;
                int extraWidth2 = this.lblTip.Top + this.lblTip.Height - (this.txtEditField.Top + this.txtEditField.Height);
                if (extraWidth2 > extraWidth)
                    extraWidth = extraWidth2;
                this.m_myFieldsLocation.Y -= extraWidth;

                // The tip takes the box's old top and the buttons sit 2 pixels below the tip,
                // reversing their order.
                this.lblTip.Top = this.txtEditField.Top;
                this.pnlButtons.Top = this.lblTip.Top + this.lblTip.Height + 2;
                if (this.Location.Y + this.txtEditField.Top + this.txtEditField.Height > SystemInformation.PrimaryMonitorMaximizedWindowSize.Height - 5) //focus window could be set in the top corner, so 5 is just an extra margin
                    this.m_myFieldsLocation.Y -= 3 + (this.Location.Y + this.txtEditField.Top + this.txtEditField.Height - (SystemInformation.PrimaryMonitorMaximizedWindowSize.Height - 5));
                this.txtEditField.Top += extraWidth;
                this.Location = this.m_myFieldsLocation;
            }
            // On later calls a tip above the buttons that leaves less than a 2-pixel gap pushes
            // the buttons and box down and the form up by the overlap, so the box stays put on
            // screen.
            if (this.m_ControlsArranged && this.lblTip.Visible && this.lblTip.Top < this.pnlButtons.Top)
            {
                if (this.lblTip.Top + this.lblTip.Height + 2 > this.pnlButtons.Top)
                {
                    extraWidth = this.lblTip.Top + this.lblTip.Height + 2 - this.pnlButtons.Top;
                    this.pnlButtons.Top += extraWidth;
                    this.txtEditField.Top += extraWidth;
                    this.m_myFieldsLocation.Y -= extraWidth;
                    this.Location = this.m_myFieldsLocation;
                }
            }
            this.m_ControlsArranged = true;
        }

        /// <summary>
        /// Any tip size change reruns the layout, possibly as the first call while the tip is still
        /// hidden.
        /// </summary>
        private void lblTip_SizeChanged(object sender, EventArgs e)
        {
            this.ArrangeControls();
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabling first makes the timer one-shot per ErrorFlash.
            timer1.Enabled = false;
            this.txtEditField.BackColor = Color.White; 
        }
        protected override void Dispose(bool disposing)
        {
            // components holds timer1, so disposing it stops and releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelnoRen.Views.ContainerDetails2.TextFieldInput));
            this.txtEditField = new DevExpress.XtraEditors.TextEdit();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.pnlButtons = new DevExpress.XtraEditors.PanelControl();
            this.butTip = new DevExpress.XtraEditors.SimpleButton();
            this.lblTip = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtEditField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtEditField
            // 
            this.txtEditField.Location = new System.Drawing.Point(3, 3);
            this.txtEditField.Name = "txtEditField";
            this.txtEditField.Size = new System.Drawing.Size(100, 20);
            this.txtEditField.TabIndex = 0;
            this.txtEditField.TextChanged += new System.EventHandler(this.txtEditField_TextChanged);
            // 
            // butOK
            // 
            this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butOK.Location = new System.Drawing.Point(3, 4);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(55, 23);
            this.butOK.TabIndex = 5;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butCancel.Location = new System.Drawing.Point(60, 4);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(55, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "&Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlButtons.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.pnlButtons.Appearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.pnlButtons.Appearance.Options.UseBackColor = true;
            this.pnlButtons.Appearance.Options.UseBorderColor = true;
            this.pnlButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.pnlButtons.Controls.Add(this.butTip);
            this.pnlButtons.Controls.Add(this.butOK);
            this.pnlButtons.Controls.Add(this.butCancel);
            this.pnlButtons.Location = new System.Drawing.Point(3, 26);
            this.pnlButtons.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlButtons.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(144, 30);
            this.pnlButtons.TabIndex = 11;
            // 
            // butTip
            // 
            this.butTip.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butTip.Appearance.Options.UseFont = true;
            this.butTip.Location = new System.Drawing.Point(117, 4);
            this.butTip.Name = "butTip";
            this.butTip.Size = new System.Drawing.Size(25, 23);
            this.butTip.TabIndex = 6;
            this.butTip.Text = "?";
            this.butTip.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // lblTip
            // 
            this.lblTip.Appearance.BackColor = System.Drawing.SystemColors.Info;
            this.lblTip.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.lblTip.Location = new System.Drawing.Point(3, 58);
            this.lblTip.Name = "lblTip";
            this.lblTip.Padding = new System.Windows.Forms.Padding(2);
            this.lblTip.Size = new System.Drawing.Size(67, 17);
            this.lblTip.TabIndex = 12;
            this.lblTip.Text = "labelControl1";
            this.lblTip.Visible = false;
            this.lblTip.SizeChanged += new System.EventHandler(this.lblTip_SizeChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 150;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // TextFieldInput
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(312, 233);
            this.ControlBox = false;
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.txtEditField);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TextFieldInput";
            this.ShowInTaskbar = false;
            this.Text = "TextFieldInput";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextFieldInput_FormClosing);
            this.Load += new System.EventHandler(this.TextFieldInput_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtEditField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
