using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

using DevExpress.XtraEditors;

using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// Modal dialog for a setpoint in Celsius. Validation runs in FormClosing, so OK, Enter and the
    /// window close box all pass through it. Only Cancel or Escape skip it.
    /// </summary>
    public class SetpointEntryForm : Form
    {
        private readonly Double m_DefaultSetpoint;

        private double m_NewSetpoint;
        private bool m_ChangeCanceled;

        private DevExpress.XtraEditors.TextEdit te_NewSetpoint;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl lbl_ContID;
        private DevExpress.XtraEditors.SimpleButton but_OK;
        private DevExpress.XtraEditors.SimpleButton but_Cancel;

        /// <summary>
        /// Shows a dialog box to enter a new setpoint. If a default setpoint is given,
        /// it is displayed inside the edit-box. If no setpoint is given, the edit-box is blank.
        /// Enter setpoints in Celsius.
        /// A setpoint outside the range -70 to +40 °C is rejected with a warning.
        /// When NoSetpoint is returned, the entry was canceled.
        /// The container to which the setpoint should apply must be shown in the dialog.
        /// </summary>
        /// <param name="defaultSetpoint">Setpoint to display inside the edit-box. NoSetpoint is ok.</param>
        /// <param name="contID">The container to which the setpoint should apply.</param>
        /// <returns>The setpoint. May be NoSetpoint if entry was canceled.</returns>
        public static Double GetNewSetpoint(Double defaultSetpoint, string contID)
        {
            // Stays NoSetpoint unless the dialog returns OK, so a cancel never yields the default
            // setpoint.
            double newSetpoint = NoSetpoint;

            SetpointEntryForm dlg = new SetpointEntryForm(defaultSetpoint, contID);
            DialogResult res = dlg.ShowDialog();

            if (res == DialogResult.OK)
            {
                newSetpoint = dlg.NewSetpoint;
            }
            return newSetpoint;
        }

        /// <summary>The value returned if no setpoint was entered</summary>
        public static double NoSetpoint
        {
            // This sentinel lies outside the accepted -70 to +40 range, so it cannot equal an
            // entered value.
            get { return -999.9; }
        }

        /// <summary>
        /// Parses a string representing a temperature. Always uses US-culture / US-comma/dots
        /// for formatting. This is the same as used by load-data and the printer-XML-files etc.
        /// </summary>
        /// <param name="tempAsString">String representing a temperature. US-culture / US-comma/dots.</param>
        /// <returns>The decimal value represented by the string</returns>
        private static double ParseTemperature(String tempAsString)
        {
            // Treat all kinds of comma/point-characters as decimal-separator
            String cleaned = tempAsString.Replace(',', '.');

            // The thread culture is switched so that '.' is the decimal separator. The finally
            // block restores it even when parsing throws. Example: "-18,5" becomes "-18.5", which
            // parses to -18.5. Because commas are replaced, grouped input such as "1,000.5" fails
            // to parse.
            double d;
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            try
            {
                d = Double.Parse(cleaned);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }
            return d;
        }

        /// <summary>
        /// Formats a decimal-number as a temperature. Uses US-commas and dots to format the value. 
        /// This is the same as used by load-data and the printer-XML-files etc.
        /// </summary>
        /// <param name="d">Decimal value</param>
        /// <returns>Decimal value formatted as a temperature. US-culture / US-comma/dots.</returns>
        private static String TemperatureToUSString(double d)
        {
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            // Gives one decimal with a point. Example: -18.46 becomes "-18.5".
            String s = d.ToString("F1");
            Thread.CurrentThread.CurrentCulture = oldCulture;
            return s;
        }

        private void ShowDefaultSetpoint()
        {
            // Exact comparison works because both sides come from the same constant.
            if (m_DefaultSetpoint == SetpointEntryForm.NoSetpoint)
            {
                te_NewSetpoint.Text = "";
            }
            else
            {
                te_NewSetpoint.Text = SetpointEntryForm.TemperatureToUSString(m_DefaultSetpoint);
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SetpointEntryForm(Double defaultSetpoint, string contID)
        {
            InitializeComponent();

            m_DefaultSetpoint = defaultSetpoint;
            this.ShowDefaultSetpoint();
            this.lbl_ContID.Text = contID;

            m_ChangeCanceled = false;
        }

        private void SetpointEntryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool ok = true;     // Will become false if the setpoint entered by the user is not valid

            if (m_ChangeCanceled)
            {
                // Cancel skips validation, so the dialog can always close this way.
                m_NewSetpoint = m_DefaultSetpoint;
            }
            else
            {
                try
                {
                    // Empty or non-numeric text throws here and counts as invalid.
                    m_NewSetpoint = ParseTemperature(te_NewSetpoint.Text);
                }
                catch (Exception)
                {
                    ok = false;
                }

                if (ok)
                {
                    // Both bounds are inclusive, so -70.0 and 40.0 are accepted. A parsed NaN
                    // fails both comparisons and is rejected.
                    ok = m_NewSetpoint >= -70.0 && m_NewSetpoint <= 40.0;
                }

                if (!ok)
                {
                    MessageBox.Show(Translator.Translate("Setpoint must be within -70 to +40 °C"),
                                    Translator.Translate("Illegal setpoint value"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    // Keeps the dialog open. The field is reset to the default, which discards the
                    // invalid text.
                    e.Cancel = true;

                    // Roll back
                    this.ShowDefaultSetpoint();
                    te_NewSetpoint.Focus();
                }
            }
        }

        private double NewSetpoint
        {
            get { return m_NewSetpoint; }
        }

        private void but_Cancel_Click(object sender, EventArgs e)
        {
            // The flag must be set before Close, because FormClosing checks it to decide whether
            // to validate.
            m_ChangeCanceled = true;
            Close();
        }

        private void but_OK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetpointEntryForm));
            this.te_NewSetpoint = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ContID = new DevExpress.XtraEditors.LabelControl();
            this.but_OK = new DevExpress.XtraEditors.SimpleButton();
            this.but_Cancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.te_NewSetpoint.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // te_NewSetpoint
            // 
            resources.ApplyResources(this.te_NewSetpoint, "te_NewSetpoint");
            this.te_NewSetpoint.Name = "te_NewSetpoint";
            this.te_NewSetpoint.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.te_NewSetpoint.Properties.Appearance.Options.UseFont = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // lbl_ContID
            // 
            this.lbl_ContID.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ContID.Appearance.Options.UseFont = true;
            this.lbl_ContID.Appearance.Options.UseTextOptions = true;
            this.lbl_ContID.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lbl_ContID, "lbl_ContID");
            this.lbl_ContID.Name = "lbl_ContID";
            // 
            // but_OK
            // 
            this.but_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.but_OK, "but_OK");
            this.but_OK.Name = "but_OK";
            this.but_OK.Click += new System.EventHandler(this.but_OK_Click);
            // 
            // but_Cancel
            // 
            this.but_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.but_Cancel, "but_Cancel");
            this.but_Cancel.Name = "but_Cancel";
            this.but_Cancel.Click += new System.EventHandler(this.but_Cancel_Click);
            // 
            // SetpointEntryForm
            // 
            this.AcceptButton = this.but_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.but_Cancel;
            this.Controls.Add(this.but_Cancel);
            this.Controls.Add(this.but_OK);
            this.Controls.Add(this.lbl_ContID);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.te_NewSetpoint);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetpointEntryForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetpointEntryForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.te_NewSetpoint.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
