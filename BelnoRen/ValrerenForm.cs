using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using BelnoRen.Help;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.Interfaces;
using Valreren.Graphics;
using Valreren.Translation;

namespace BelnoRen
{
    /// <summary>
    /// Lets the tray form pass the alarm flash colour on to a window.
    /// </summary>
    public interface IAlarmFlash
    {
        void AlarmFlash(Color flashColor);
    }

    /// <summary>
    /// When a window shows the wait form while it opens.
    /// </summary>
    public enum WaitFormOptions
    {
        Never,
        FirstTimeOpen,
        Always
    }

    /// <summary>
    /// Base of the monitor's windows: the signed-on user, the close lock of the tray form, the
    /// alarm flash, the wait form while a window opens, and F1 help.
    /// </summary>
    public class ValrerenForm : Form, IAlarmFlash
    {
        private static readonly HashSet<Type> s_OpenedOnce = new HashSet<Type>();

        /// <summary>
        /// While false, the user cannot close the application's first form (the tray form).
        /// </summary>
        public static bool AllowClose = true;

        public ValrerenForm()
        {
            KeyPreview = true;
        }

        /// <summary>
        /// The signed-on user, or "no person" when nobody is signed on.
        /// </summary>
        public static Person CurrentUser
        {
            get
            {
                var user = UserAuthenticationMonitor.CurrentUser;
                return user == null ? new Person() : new Person(user.UserID);
            }
        }

        protected virtual void LanguageChanged()
        {
            Text = Translator.Translate(Text);
        }

        protected virtual void Disconnected()
        {
        }

        public void AlarmFlash(Color flashColor)
        {
            AlarmFlashInternal(flashColor);
        }

        protected virtual void AlarmFlashInternal(Color flashColor)
        {
        }

        public void ApplyNightColor(bool night)
        {
            BackColor = night ? Color.DimGray : SystemColors.Control;
        }

        /// <summary>
        /// The window's own icon, set when it loads; null keeps the icon it has.
        /// </summary>
        protected virtual Icon WindowIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Gives the window the application's icon, in the colours of the active scheme.
        /// </summary>
        protected void SetValrerenResources()
        {
            Icon = GraphicResources.ValrerenIcon(ColorScheme.NightColorsActive);
        }

        /// <summary>
        /// Lines the buttons up in the given order, side by side 6 pixels apart and ending where the
        /// last one ends, so that buttons sized by their (translated) resources do not overlap.
        /// </summary>
        protected static void AlignButtons(params Control[] buttons)
        {
            Control last = buttons[buttons.Length - 1];
            int right = last.Right;
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                buttons[i].Location = new Point(right - buttons[i].Width, last.Top);
                right = buttons[i].Left - 6;
            }
        }

        public virtual bool CanPrint()
        {
            return false;
        }

        /// <summary>
        /// Prints the window as it is shown, on the printer the user picks.
        /// </summary>
        public virtual void Print()
        {
            using (var image = new Bitmap(Width, Height))
            using (var document = new PrintDocument { DocumentName = Text })
            using (var dialog = new PrintDialog { Document = document })
            {
                DrawToBitmap(image, new Rectangle(0, 0, Width, Height));
                document.PrintPage += (s, e) => e.Graphics.DrawImage(image, e.MarginBounds.Location);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    document.Print();
            }
        }

        protected virtual WaitFormOptions ShowWaitWindow()
        {
            return WaitFormOptions.Never;
        }

        protected virtual string WaitFormTitle()
        {
            return Translator.Translate("Initializing...");
        }

        /// <summary>
        /// The name under which F1 looks up help when no control is named; empty for the window's
        /// own entry.
        /// </summary>
        protected virtual string GetF1control()
        {
            return string.Empty;
        }

        public void HelpButtonAction(object sender, Control control)
        {
            HelpButtonAction(control != null ? control.Name : GetF1control());
        }

        public void HelpButtonAction(string controlName)
        {
            try
            {
                OnlineHelpInterface.ShowHelp(GetType(), controlName ?? string.Empty);
            }
            catch (FileNotFoundException ex)
            {
                MessageBox.Show(this, ex.Message + ": " + ex.FileName, Translator.Translate("Help"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            WaitFormOptions options = ShowWaitWindow();
            bool show = options == WaitFormOptions.Always || (options == WaitFormOptions.FirstTimeOpen && s_OpenedOnce.Add(GetType()));
            if (show)
                WaitForm.Show(WaitFormTitle(), true);
            if (WindowIcon != null)
                Icon = WindowIcon;
            try
            {
                base.OnLoad(e);
            }
            finally
            {
                if (show)
                    WaitForm.Close();
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            hevent.Handled = true;
            HelpButtonAction(GetF1control());
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!AllowClose && e.CloseReason == CloseReason.UserClosing && Application.OpenForms.Count > 0 && Application.OpenForms[0] == this)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
