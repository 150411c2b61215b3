using System;
using BelnoRen.Settings;

namespace BelnoRen
{
    /// <summary>
    /// A grid layout handed to the listeners; Result is their answer (save it, keep it).
    /// </summary>
    public class LayoutSettingsEventArgs : EventArgs
    {
        public LayoutSettingsEventArgs(LayoutSetting layoutSetting)
        {
            LayoutSetting = layoutSetting;
        }

        public LayoutSetting LayoutSetting { get; private set; }

        public bool Result { get; set; }

        /// <summary>
        /// The name offered for a layout copied from another.
        /// </summary>
        public string ProposedName { get; set; }
    }
}
