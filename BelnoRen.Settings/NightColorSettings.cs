/*
 * Holds a single night-colour flag. Changing it marks the settings as changed and raises
 * NightColorChanged for subscribers.
 */
using System;
using System.Collections.Generic;

namespace BelnoRen.Settings
{
    public class NightColorSettings : Settings
    {
        private bool m_NightColorActive;
        public event EventHandler NightColorChanged;

        public NightColorSettings()
        {
        }

        public NightColorSettings(string name)
            : base(name)
        {
        }

        public bool NightColorActive
        {
            get
            {
                return m_NightColorActive;
            }
            set
            {
                // Assigning the current value does nothing, so neither SettingsChanged nor the
                // event fires.
                if (value != m_NightColorActive)
                {
                    m_NightColorActive = value;
                    SettingsChanged = true;
                    if (NightColorChanged != null) NightColorChanged(this, EventArgs.Empty);
                }
            }
        }


        /// <summary>
        /// Only a NightColorSettings target receives the flag; any other target gets just the base
        /// copy.
        /// </summary>
        public override Settings CopyTo(Settings conf)
        {
            NightColorSettings newConf = conf as NightColorSettings;
            if (newConf != null) return CopyTo(newConf);

            return base.CopyTo(conf);
        }

        public NightColorSettings CopyTo(NightColorSettings conf)
        {
            conf = base.CopyTo(conf) as NightColorSettings;
            // The flag is copied through the setter, so the target raises its own
            // NightColorChanged when its value differs.
            if (conf != null) conf.NightColorActive = NightColorActive;
            return conf;
        }

        /// <summary>
        /// A fresh instance starts with the flag false before CopyTo applies this one's value.
        /// </summary>
        public override Object Clone()
        {
            NightColorSettings conf = new NightColorSettings();
            return CopyTo(conf);
        }




    }
}
