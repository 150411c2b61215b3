/*
 * Shows a license-limit dialog whose caption, icon and three text labels are set by callers
 * through properties. Each text setter re-runs AdjustFormSize, which stacks the labels and both
 * link rows downward and resizes the window so the Close button sits just below the last link.
 * Load runs the same layout once more. Either link click clears TopMost, opens contact help or a
 * web page, then closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BaseMonitorWpfLibrary;

namespace BelnoRen.Views
{
    public partial class LicenseLimitationWarning : ValrerenForm
    {
        /// <summary>
        /// Starts as Info to match the image the constructor loads.
        /// </summary>
        private LicenseLimIcons m_LicenseLimIcons = LicenseLimIcons.Info;

        public LicenseLimitationWarning()
        {
            InitializeComponent();
            // Loaded here because the property setter ignores a value equal to the current field,
            // so assigning Info would not set an image.
            picWarningType.Image = SystemIcons.Information.ToBitmap();
        }

        public LicenseLimIcons LicenseLimIcon
        {
            get
            {
                return m_LicenseLimIcons;
            }
            set
            {
                // Assigning the current value skips the switch, so the image is not rebuilt.
                if (value != this.m_LicenseLimIcons)
                {
                    this.m_LicenseLimIcons = value;
                    switch (value)
                    {
                        case LicenseLimIcons.Error:
                            picWarningType.Image = SystemIcons.Error.ToBitmap();
                            break;
                        case LicenseLimIcons.Warning:
                            picWarningType.Image = SystemIcons.Warning.ToBitmap();
                            break;
                        case LicenseLimIcons.Info:
                            picWarningType.Image = SystemIcons.Information.ToBitmap();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("value");
                    }
                }
            }
        }

        public string WarningCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string WarningDescription
        {
            get { return lblDescription.Text; }
            set
            {
                lblDescription.Text = value;
                // The labels autosize vertically, so new text can change their height and the
                // layout must follow.
                AdjustFormSize();
            }
        }

        public string ImmediateRemidy
        {
            get { return lblImmediateRemidy.Text; }
            set 
            {
                lblImmediateRemidy.Text = value;
                AdjustFormSize();
            }
        }

        public string LinkIntro
        {
            get { return lblPurchaseDescription.Text; }
            set
            {
                lblPurchaseDescription.Text = value;
                AdjustFormSize();
            }
        }

        private void AdjustFormSize()
        {
            // Each row goes below the previous label's current height plus a gap. For example, a
            // description at 13 with height 26 puts the remedy label at 49.
            lblImmediateRemidy.Top = lblDescription.Top + lblDescription.Height + 10;
            lblPurchaseDescription.Top = lblImmediateRemidy.Top + lblImmediateRemidy.Height + 10;
            lblHelpLink.Top = lblPurchaseDescription.Top + lblPurchaseDescription.Height + 5;
            lblHelpLinkExtro.Top = lblHelpLink.Top;
            lblMyValrerenLink.Top = lblHelpLink.Top + lblHelpLink.Height + 5;
            lblMyValrerenLinkExtro.Top = lblMyValrerenLink.Top;
            // The button is bottom-anchored and moves with the form's height. If the target is 120
            // and butOK.Top is 270, Height shrinks by 150 and the button lands at 120.
            Height += lblMyValrerenLink.Top + lblMyValrerenLink.Height + 10 - butOK.Top;
        }

        private void lblHelpLink_Click(object sender, EventArgs e)
        {
            // A topmost form would stay above the window opened next.
            TopMost = false;
            HelpButtonAction("ContactInformation");
            Close();
        }

        private void lblMyValrerenLink_Click(object sender, EventArgs e)
        {
            TopMost = false;
            System.Diagnostics.Process.Start("http://www.vendor-support.example/contacts.html");
            this.Close();
        }

        private void lblMyValrerenLink_MouseEnter(object sender, EventArgs e)
        {
            // Both link labels share these handlers, which set the cursor for the whole form.
            Cursor = Cursors.Hand;
        }

        private void lblMyValrerenLink_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void LicenseLimitationWarning_Load(object sender, EventArgs e)
        {
            // Covers the case where no text setter ran before the form was shown.
            AdjustFormSize();
        }
    }
}
