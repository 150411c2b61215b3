/*
 * Holds socket connection settings: a server IP, a port, a maximum block size and six byte-sized
 * fields. Each setter marks SettingsChanged only when the new value differs from the stored one,
 * so assigning the current value leaves the flag as it was. CopyTo copies all nine values through
 * those setters, so a target's SettingsChanged is set for any value that actually differs. Clone
 * combines a fresh instance with CopyTo.
 */
using System;
using System.Collections.Generic;

namespace BelnoRen.Settings
{
    public class SocketInterfaceSettings : Settings
    {
        private string m_serverIP;
        private int m_serverPort;
        private int m_MaxBlockSize;

        /// <summary>
        /// The six byte fields each hold 0–255 and default to 0. They are only stored and copied
        /// here.
        /// </summary>
        private byte m_Task;
        private byte m_Opcode;
        private byte m_DestinationComputer;
        private byte m_DestinationTask;
        private byte m_SourceComputer;
        private byte m_SourceTask;

        /// <summary>
        /// Leaves ServerIP null and every numeric field 0.
        /// </summary>
        public SocketInterfaceSettings()
        {
        }

        public SocketInterfaceSettings(string name)
            : base(name)
        {
        }


        public string ServerIP
        {
            get
            {
                return m_serverIP;
            }
            set
            {
                // String == compares contents, so assigning an equal string is not a change. Going
                // from null to "" counts as a change.
                if (value != m_serverIP)
                {
                    m_serverIP = value;
                    SettingsChanged = true;
                }
            }
        }

        public int ServerPort
        {
            get
            {
                return m_serverPort;
            }
            set
            {
                // Assigning 0 to a fresh instance is not a change, because the field already
                // defaults to 0.
                if (value != m_serverPort)
                {
                    m_serverPort = value;
                    SettingsChanged = true;
                }
            }
        }

        public int MaxBlockSize
        {
            get
            {
                return m_MaxBlockSize;
            }
            set
            {
                if (value != m_MaxBlockSize)
                {
                    m_MaxBlockSize = value;
                    SettingsChanged = true;
                }
            }
        }

        public byte Task
        {
            get
            {
                return m_Task;
            }
            set
            {
                if (value != m_Task)
                {
                    m_Task = value;
                    SettingsChanged = true;
                }
            }
        }

        public byte Opcode
        {
            get
            {
                return m_Opcode;
            }
            set
            {
                if (value != m_Opcode)
                {
                    m_Opcode = value;
                    SettingsChanged = true;
                }
            }
        }

        public byte DestinationComputer
        {
            get
            {
                return m_DestinationComputer;
            }
            set
            {
                if (value != m_DestinationComputer)
                {
                    m_DestinationComputer = value;
                    SettingsChanged = true;
                }
            }
        }

        public byte DestinationTask
        {
            get
            {
                return m_DestinationTask;
            }
            set
            {
                if (value != m_DestinationTask)
                {
                    m_DestinationTask = value;
                    SettingsChanged = true;
                }
            }
        }

        public byte SourceComputer
        {
            get
            {
                return m_SourceComputer;
            }
            set
            {
                if (value != m_SourceComputer)
                {
                    m_SourceComputer = value;
                    SettingsChanged = true;
                }
            }
        }

        public byte SourceTask
        {
            get
            {
                return m_SourceTask;
            }
            set
            {
                if (value != m_SourceTask)
                {
                    m_SourceTask = value;
                    SettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Routes to the typed overload for a SocketInterfaceSettings target; any other target
        /// receives only the base fields.
        /// </summary>
        public override Settings CopyTo(Settings conf)
        {
            SocketInterfaceSettings newConf = conf as SocketInterfaceSettings;
            if (newConf != null) return CopyTo(newConf);

            return base.CopyTo(conf);
        }

        public SocketInterfaceSettings CopyTo(SocketInterfaceSettings conf)
        {
            // The base fields are copied first. The nine values follow only if the result is still
            // a SocketInterfaceSettings, and each differing value sets the target's
            // SettingsChanged through its setter.
            conf = base.CopyTo(conf) as SocketInterfaceSettings;
            if (conf != null)
            {
                conf.ServerIP = ServerIP;
                conf.ServerPort = ServerPort;
                conf.MaxBlockSize = MaxBlockSize;
                conf.Task = Task;
                conf.Opcode = Opcode;
                conf.DestinationComputer = DestinationComputer;
                conf.DestinationTask = DestinationTask;
                conf.SourceComputer = SourceComputer;
                conf.SourceTask = SourceTask;
            }
            return conf;
        }


        /// <summary>
        /// The fresh instance has a null IP and zero numbers, so CopyTo marks it changed for every
        /// value of this instance that is not null or 0.
        /// </summary>
        public override Object Clone()
        {
            SocketInterfaceSettings conf = new SocketInterfaceSettings();
            return CopyTo(conf);
        }


    }
}
