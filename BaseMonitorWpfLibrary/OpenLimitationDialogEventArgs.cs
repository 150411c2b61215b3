/*
 * Carries the caption, icon and texts of a license-limitation warning from the control that raises
 * it to the handler that opens the dialog. The constructor copies each argument unchanged into a
 * settable property.
 */
using System;


namespace BaseMonitorWpfLibrary
{
    public class OpenLimitationDialogEventArgs : EventArgs
    {
        public OpenLimitationDialogEventArgs(string warningCaption, LicenseLimIcons icon, string warningDescription, string immediateRemidy, string linkIntro)
        {
            WarningCaption = warningCaption;
            Icon = icon;
            WarningDescription = warningDescription;
            ImmediateRemidy = immediateRemidy;
            LinkIntro = linkIntro;
        }

        public string WarningCaption { get; set; }
        public LicenseLimIcons Icon { get; set; }
        public string WarningDescription { get; set; }
        public string ImmediateRemidy { get; set; }
        public string LinkIntro { get; set; }
    }
}
