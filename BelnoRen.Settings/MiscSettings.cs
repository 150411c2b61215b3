/*
 * Settings holding an SMTP server, a mail address and a log viewer path, with CopyTo and Clone
 * copying all three between instances.
 */
using System;
using System.Collections.Generic;

namespace BelnoRen.Settings
{
    public class MiscSettings : Settings
    {
        private string m_SMTPServer;
        private string m_MailAddress;
        private string m_LogViewPath;

        /// <summary>
        /// Names the settings after the class and fills in default values. The named constructor
        /// below leaves all three fields null.
        /// </summary>
        public MiscSettings()
            : base(typeof(MiscSettings).Name)
        {
            m_SMTPServer = "mail.vendor.example";
            m_MailAddress = "VALREREN@vendor.example";
            m_LogViewPath = @"C:\Program Files\Vendor\Ny LogView";

        }

        public MiscSettings(string name)
            : base(name)
        {
        }

        public string SMTPServer
        {
            get
            {
                return m_SMTPServer;
            }
            set
            {
                m_SMTPServer = value;
            }
        }

        public string MailAddress
        {
            get
            {
                return m_MailAddress;
            }
            set
            {
                m_MailAddress = value;
            }
        }

        public string LogViewPath
        {
            get
            {
                return m_LogViewPath;
            }
            set
            {
                m_LogViewPath = value;
            }
        }

        /// <summary>
        /// Routes to the typed overload when the target is a MiscSettings. For any other target,
        /// only the base fields are copied.
        /// </summary>
        public override Settings CopyTo(Settings conf)
        {
            MiscSettings newConf = conf as MiscSettings;
            if (newConf != null) return CopyTo(newConf);

            return base.CopyTo(conf);
        }

        public MiscSettings CopyTo(MiscSettings conf)
        {
            // The base fields are copied first. The three values are copied only if the result is
            // still a MiscSettings.
            conf = base.CopyTo(conf) as MiscSettings;
            if (conf != null)
            {
                conf.SMTPServer = SMTPServer;
                conf.MailAddress = MailAddress;
                conf.LogViewPath = LogViewPath;
            }
            return conf;
        }

        /// <summary>
        /// Starts from the defaults of the parameterless constructor, which CopyTo then overwrites
        /// with this instance's values.
        /// </summary>
        public override Object Clone()
        {
            MiscSettings conf = new MiscSettings();
            return CopyTo(conf);
        }


    }
}
