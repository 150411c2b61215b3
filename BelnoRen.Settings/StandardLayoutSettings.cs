/*
 * Stores a layout name and list type on top of Settings, sets SettingsChanged only when either
 * actually changes, and copies both through a typed CopyTo that both the base-typed override and
 * Clone reach.
 */
using System;
using System.Collections.Generic;

namespace BelnoRen.Settings
{
    public class StandardLayoutSettings : Settings
    {
        private string m_LayoutName;
        private string m_ListType;

        public StandardLayoutSettings()
        {
        }

        public StandardLayoutSettings(string name)
            : base(name)
        {
        }

        public string ListType
        {
            get
            {
                return m_ListType;
            }
            // The changed flag is set before the value is stored.
            set
            {
                // Assigning the current value again, e.g. "Reefers" twice, leaves SettingsChanged
                // untouched.
                if (m_ListType != value)
                {
                    SettingsChanged = true;
                    m_ListType = value;
                }
            }
        }

        public string LayoutName
        {
            get
            {
                return m_LayoutName;
            }
            set
            {
                if (m_LayoutName != value)
                {
                    SettingsChanged = true;
                    m_LayoutName = value;
                }
            }
        }

        public override Settings CopyTo(Settings conf)
        {
            StandardLayoutSettings newConf = conf as StandardLayoutSettings;
            // A null target or one of another type gets only the base copy; a
            // StandardLayoutSettings target goes to the typed overload.
            if (newConf != null) return CopyTo(newConf);

            return base.CopyTo(conf);
        }

        /// <summary>
        /// LayoutName and ListType are copied here, and by Clone through this copy.
        /// </summary>
        public StandardLayoutSettings CopyTo(StandardLayoutSettings conf)
        {
            // The base call is not dispatched virtually, so it cannot loop back into the override
            // above; a base result of another type makes this return null.
            conf = base.CopyTo(conf) as StandardLayoutSettings;
            if (conf != null) conf.LayoutName = LayoutName;
            if (conf != null) conf.ListType = ListType;
            return conf;
        }

        public override Object Clone()
        {
            StandardLayoutSettings conf = new StandardLayoutSettings();
            return CopyTo(conf);
        }


    }
}
