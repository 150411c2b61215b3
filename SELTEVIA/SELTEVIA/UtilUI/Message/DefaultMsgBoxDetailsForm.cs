/*
 * Builds a details dialog for a MsgBoxEventArgs. The constructor only stores the arguments, and
 * the text is built when the form loads. On Load the rich text box gets the message, the details
 * object or exception, environment facts and a sorted list of loaded assemblies. Copy places the
 * whole text on the clipboard, and the Close button ends the dialog with DialogResult.Ignore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using SELTEVIA.UtilUI.Resources;
using System.Globalization;
using SELTEVIA.Util.Encoding;

namespace SELTEVIA.UtilUI.Message {
    /// <summary>
    /// A form for showing <see cref="MsgBoxEventArgs"/>.
    /// </summary>
    internal class DefaultMsgBoxDetailsForm : Form {
        private readonly MsgBoxEventArgs m_args;

        private IContainer components;
        private RichTextBox rtbDetails;
        private Button bntClose;
        private Button btnCopy;
        private ToolTip toolTip;

        internal DefaultMsgBoxDetailsForm(MsgBoxEventArgs args) {
            InitializeComponent();
            this.m_args = args;
        }

        private void DefaultMsgBoxDetailsForm_Load(object sender, EventArgs e) {
            this.Icon = IconsAndImages.MsgBoxDetailsFormIcon;
            // SelectionFont is set before each AppendText, so the text appended next takes that
            // font: bold for headings and monospace for bodies.
            Font monospaceFont = new Font(FontFamily.GenericMonospace, rtbDetails.Font.Size);
            Font boldFont = new Font(rtbDetails.Font, FontStyle.Bold);

            // A null Text or Details leaves out its whole section. The Environment and Assemblies
            // sections are always written.
            if (m_args.Text != null) {
                rtbDetails.SelectionFont = boldFont;
                rtbDetails.AppendText("Message:\n");
                rtbDetails.SelectionFont = monospaceFont;
                rtbDetails.AppendText(m_args.Text);
            }

            if (m_args.Details != null) {
                rtbDetails.SelectionFont = boldFont;
                // An Exception gets an Exception heading. Any other object appears under Details
                // through its ToString.
                if (m_args.Details is Exception) {
                    rtbDetails.AppendText("\n\nException:\n");
                } else {
                    rtbDetails.AppendText("\n\nDetails:\n");
                }
                rtbDetails.SelectionFont = monospaceFont;
                rtbDetails.AppendText(m_args.Details.ToString());
            }

            rtbDetails.SelectionFont = boldFont;
            rtbDetails.AppendText("\n\nEnvironment:\n");
            rtbDetails.SelectionFont = monospaceFont;
            // With DateTime.Now the %K specifier appends the local offset, for example +02:00.
            rtbDetails.AppendText("System time:    \t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss %K", CultureInfo.InvariantCulture));
            rtbDetails.AppendText("\nMachine name:   \t" + Environment.MachineName);
            rtbDetails.AppendText("\nUser name:      \t" + Environment.UserName);
            rtbDetails.AppendText("\nOS version:     \t" + Environment.OSVersion);
            rtbDetails.AppendText("\n.NET version:   \t" + Environment.Version);
            rtbDetails.AppendText("\nProcessor count:\t" + Environment.ProcessorCount);
            rtbDetails.SelectionFont = boldFont;
            rtbDetails.AppendText("\n\nAssemblies:");
            rtbDetails.SelectionFont = monospaceFont;
            try {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                Array.Sort(assemblies, new AssemblyComparere());
                foreach (Assembly assembly in assemblies) {
                    // Each assembly has its own try, so a failure for one writes an ERROR line and
                    // the loop goes on.
                    try {
                        rtbDetails.AppendText(string.Format("\n{0}, Version={1}, File Version={2}, Public Key Token={3}, GAC={4}", assembly.ManifestModule.Name, assembly.GetName().Version, FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion, HexEncoding.ToString(assembly.GetName().GetPublicKeyToken()).ToLower(), assembly.GlobalAssemblyCache));
                    } catch (Exception ex) {
                        rtbDetails.AppendText(string.Format("\nERROR: {0} - {1}", assembly.FullName, ex.Message));
                    }
                }
            } catch (Exception ex) {
                rtbDetails.AppendText(string.Format("\nERROR: {0}", ex.Message));
            }
            // Putting the caret at 0 scrolls back to the top after all the appends.
            rtbDetails.SelectionStart = 0;
            rtbDetails.ScrollToCaret();
        }

        private class AssemblyComparere : IComparer<Assembly> {
            public int Compare(Assembly x, Assembly y) { return x.ManifestModule.Name.CompareTo(y.ManifestModule.Name); }
        }

        private void btnCopy_Click(object sender, EventArgs e) {
            // HideSelection is false, so the select-all highlight would stay visible after
            // copying. The selection is cleared afterwards for that reason.
            rtbDetails.SelectAll();
            rtbDetails.Copy();
            rtbDetails.SelectionStart = 0;
            rtbDetails.SelectionLength = 0;
            rtbDetails.ScrollToCaret();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// bntClose is both AcceptButton and CancelButton with DialogResult.Ignore, so Enter,
        /// Escape or a click closes the dialog with Ignore.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.rtbDetails = new RichTextBox();
            this.bntClose = new Button();
            this.btnCopy = new Button();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // rtbDetails
            this.rtbDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtbDetails.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rtbDetails.HideSelection = false;
            this.rtbDetails.Location = new Point(12, 12);
            this.rtbDetails.Name = "rtbDetails";
            this.rtbDetails.Size = new Size(568, 213);
            this.rtbDetails.TabIndex = 0;
            this.rtbDetails.Text = "";
            // bntClose
            this.bntClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bntClose.DialogResult = DialogResult.Ignore;
            this.bntClose.Location = new Point(505, 231);
            this.bntClose.Name = "bntClose";
            this.bntClose.Size = new Size(75, 23);
            this.bntClose.TabIndex = 2;
            this.bntClose.Text = "Close";
            this.toolTip.SetToolTip(this.bntClose, "Closes the dialog.");
            this.bntClose.UseVisualStyleBackColor = true;
            // btnCopy
            this.btnCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCopy.Location = new Point(424, 231);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(75, 23);
            this.btnCopy.TabIndex = 1;
            this.btnCopy.Text = "Copy";
            this.toolTip.SetToolTip(this.btnCopy, "Copies the details to the clipboard making it easy to send the information in an email.");
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // DefaultMsgBoxDetailsForm
            this.AcceptButton = this.bntClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bntClose;
            this.ClientSize = new Size(592, 266);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.bntClose);
            this.Controls.Add(this.rtbDetails);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "DefaultMsgBoxDetailsForm";
            this.ShowInTaskbar = false;
            this.Text = "Details";
            this.Load += new EventHandler(this.DefaultMsgBoxDetailsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
