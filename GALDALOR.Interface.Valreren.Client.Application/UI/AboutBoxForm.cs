/*
 * Shows a fixed-size about dialog for the plugin. InitializeComponent creates and lays out the
 * controls with placeholder label texts and wires the Load and LinkClicked handlers. When the form
 * loads, the handler replaces the title, description and version texts, with the version read from
 * assembly metadata. Clicking the link label opens a web page, and Dispose releases the components
 * container before the base form cleans up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace GALDALOR.Interface.Valreren.Client.Application.UI
{
    /// <summary>
    /// About box for the plugin.
    /// </summary>
    public class AboutBoxForm : Form
    {
        private Button btnOk;
        private PictureBox pictureBoxECIMLogo;
        private Label lblAssemblyTitle;
        private Label lblAssemblyVersion;
        private Label label1;
        private Label label2;
        private LinkLabel linkLabel;
        private Label lblAssemblyDescription;
        /// <summary>
        /// Dispose disposes this container only when it is not null.
        /// </summary>
        private IContainer components = null;

        #region Center: Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public AboutBoxForm()
        {
            this.InitializeComponent();
        }

        #endregion Center: Constructors

        #region IN: EventHandlers

        /// <summary>
        /// Runs when the form first loads, after InitializeComponent has created the labels, so the
        /// texts set here overwrite the designer texts.
        /// </summary>
        private void AboutBoxForm_Load(object sender, EventArgs e)
        {
            // Set the title, description and version labels.
            this.lblAssemblyTitle.Text = "VALREREN GALDALOR Plugin";
            this.lblAssemblyDescription.Text = "Communicates with VALREREN and sends data to the GALDALOR Server";
            // Reads the version of the assembly that contains this form.
            this.lblAssemblyVersion.Text = string.Format("Version {0}", typeof(AboutBoxForm).Assembly.GetName().Version);
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the URL through the shell, so it opens in the user's default browser.
            Process.Start("http://www.northwind-devices.example");
        }

        #endregion IN: EventHandlers

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // Called whether or not components was disposed, so the base form's own cleanup always
            // runs.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The placeholder label texts set here are replaced by the Load handler. btnOk carries
        /// DialogResult.Cancel, so clicking it closes the dialog when it is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutBoxForm));
            this.btnOk = new Button();
            this.pictureBoxECIMLogo = new PictureBox();
            this.lblAssemblyTitle = new Label();
            this.lblAssemblyVersion = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.linkLabel = new LinkLabel();
            this.lblAssemblyDescription = new Label();
            ((ISupportInitialize)this.pictureBoxECIMLogo).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.Cancel;
            this.btnOk.Location = new Point(129, 336);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 24;
            this.btnOk.Text = "&OK";
            // 
            // pictureBoxECIMLogo
            // 
            this.pictureBoxECIMLogo.Anchor = AnchorStyles.None;
            this.pictureBoxECIMLogo.Image = (Image)resources.GetObject("pictureBoxECIMLogo.Image");
            this.pictureBoxECIMLogo.Location = new Point(57, 17);
            this.pictureBoxECIMLogo.Name = "pictureBoxECIMLogo";
            this.pictureBoxECIMLogo.Size = new Size(219, 91);
            this.pictureBoxECIMLogo.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxECIMLogo.TabIndex = 1;
            this.pictureBoxECIMLogo.TabStop = false;
            // 
            // lblAssemblyTitle
            // 
            this.lblAssemblyTitle.Anchor = AnchorStyles.None;
            this.lblAssemblyTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblAssemblyTitle.Location = new Point(-5, 130);
            this.lblAssemblyTitle.Name = "lblAssemblyTitle";
            this.lblAssemblyTitle.Size = new Size(342, 23);
            this.lblAssemblyTitle.TabIndex = 26;
            this.lblAssemblyTitle.Text = "lblAssemblyTitle";
            this.lblAssemblyTitle.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblAssemblyVersion
            // 
            this.lblAssemblyVersion.Anchor = AnchorStyles.None;
            this.lblAssemblyVersion.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblAssemblyVersion.Location = new Point(-3, 162);
            this.lblAssemblyVersion.Name = "lblAssemblyVersion";
            this.lblAssemblyVersion.Size = new Size(339, 18);
            this.lblAssemblyVersion.TabIndex = 28;
            this.lblAssemblyVersion.Text = "Version xxx";
            this.lblAssemblyVersion.TextAlign = ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.None;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(-5, 237);
            this.label1.Name = "label1";
            this.label1.Size = new Size(342, 18);
            this.label1.TabIndex = 29;
            this.label1.Text = "Northwind Devices";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.None;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(-5, 255);
            this.label2.Name = "label2";
            this.label2.Size = new Size(342, 53);
            this.label2.TabIndex = 30;
            this.label2.Text = "Sample Street 1\r\n1234 Sampletown\r\nDenmark";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = AnchorStyles.None;
            this.linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            this.linkLabel.Location = new Point(-5, 307);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new Size(342, 23);
            this.linkLabel.TabIndex = 31;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "www.northwind-devices.example";
            this.linkLabel.TextAlign = ContentAlignment.TopCenter;
            this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // lblAssemblyDescription
            // 
            this.lblAssemblyDescription.Anchor = AnchorStyles.None;
            this.lblAssemblyDescription.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAssemblyDescription.Location = new Point(12, 181);
            this.lblAssemblyDescription.Name = "lblAssemblyDescription";
            this.lblAssemblyDescription.Size = new Size(309, 49);
            this.lblAssemblyDescription.TabIndex = 32;
            this.lblAssemblyDescription.Text = "lblAssemblyDescription";
            this.lblAssemblyDescription.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AboutBoxForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.ClientSize = new Size(333, 370);
            this.Controls.Add(this.lblAssemblyDescription);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblAssemblyVersion);
            this.Controls.Add(this.lblAssemblyTitle);
            this.Controls.Add(this.pictureBoxECIMLogo);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBoxForm";
            this.Padding = new Padding(9);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About...";
            this.Load += new EventHandler(this.AboutBoxForm_Load);
            ((ISupportInitialize)this.pictureBoxECIMLogo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
