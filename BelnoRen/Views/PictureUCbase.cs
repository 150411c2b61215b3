/*
 * A base WinForms user control for picture views. Clicks on its hosted WPF buttons go through
 * OnVariousPictureButtonClick. That method first reports the control's MyUniqueName to
 * BaseMonitor.Instance. It then ignores the click, sends Print to PrintMe, or raises
 * VariousPictureButtonClicked. ShowHideVariousPictureButton finds a button's ElementHost by type
 * and toggles its visibility. The virtual members are empty or default hooks for subclasses to
 * override.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Valreren.Framework.Business.Interfaces;
using BelnoRen.Printing;
using System.Windows.Forms.Integration;
using BaseMonitorWpfLibrary;

namespace BelnoRen.Views
{
    public class PictureUCbase : UserControl
    {
        /// <summary>
        /// Raised only for buttons other than Print whose click was not already handled.
        /// </summary>
        public event EventHandler<VariousPictureButtonEventArgs> VariousPictureButtonClicked;
        public event EventHandler<ShowHideEventArgs> ChangeStatusChanged;

        public string MyUniqueName { get; set; }

        public bool AmIpermanent { get; set; }

        private System.ComponentModel.IContainer components = null;

        public PictureUCbase()
        {
            InitializeComponent();
        }

        public virtual void AlarmFlashInternal(System.Drawing.Color flashColor)
        {
        }

        public void OnVariousPictureButtonClick(BaseMonitorWpfLibrary.VariousPictureButtonTypes buttonType, Boolean alreadyHandled)
        {
            // This is reported before the switch, so a click is reported even when alreadyHandled
            // is true.
            BaseMonitor.Instance.SomeElementClicked(this.MyUniqueName);
            switch (alreadyHandled)
            {
                case true: // when the user control handled the button click by itself
                    break;
                case false: // when the button push is handled by this base class
                    // A Print click never reaches the event. PrintMe does nothing unless a
                    // subclass overrides it.
                    if (buttonType == BaseMonitorWpfLibrary.VariousPictureButtonTypes.Print)
                    {
                       PrintMe();
                    }
                    else if (VariousPictureButtonClicked != null)
                    {
                        // With no subscriber, the click goes no further than the BaseMonitor
                        // report.
                        VariousPictureButtonClicked(this, new VariousPictureButtonEventArgs(buttonType));
                    }

                    break;
            }
        }

        public void ShowHideVariousPictureButton(VariousPictureButtonTypes butType, Boolean doHide)
        {
            Control c = FindVariousPictureButton(this, butType);
            // If no matching button exists, nothing changes.
            if (c != null)
                c.Visible = !doHide;
        }
        
        protected void OnChangeStatusChange(bool listChanged)
        {
            // Copying to a local means a handler unsubscribing between the check and the call
            // cannot cause a null call.
            var delegateInstance = ChangeStatusChanged;
            if (delegateInstance != null)
                delegateInstance(this,new ShowHideEventArgs(listChanged));
        }

        /// <summary>
        /// Checks all direct children of top first, then recurses into each child in order, and
        /// returns the first match. The result is the ElementHost itself, so hiding it hides the
        /// whole host.
        /// </summary>
        private Control FindVariousPictureButton(Control top, VariousPictureButtonTypes butType)
        {
            foreach (Control c in top.Controls)
            {
                if (c is ElementHost)
                {
                    VariousPictureButton vpb = (c as ElementHost).Child as VariousPictureButton;
                    if (vpb != null && vpb.ThisButtonsType == butType)
                        return c;
                }
            }

            foreach (Control c in top.Controls)
            { 
                var res = FindVariousPictureButton(c, butType);
                if (res != null)
                    return res;
            }

            return null;
        }
   
        public virtual void PrintMe()
        {
        }

        public virtual HeaderAndFooterPrinter.PrintExportResult PrintExportMe(
            PrintExportTargets printExportTarget,
            string destination,
            bool landscape,
            string now
        )
        {
            // Without an override, every print or export request reports OtherError.
            return HeaderAndFooterPrinter.PrintExportResult.OtherError;
        }

        public virtual string GetViewCaption()
        {
            return "";
        }

        public virtual void Close()
        {
        }

        public virtual void ConstructionFinished()
        {
        }

        public virtual void Reset()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }
}
