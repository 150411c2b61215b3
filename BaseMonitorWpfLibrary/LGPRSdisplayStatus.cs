using System;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// What the side panel shows for the LGPRS link: its connection and alarm state, the last
    /// container heard from, or a command text while a command runs over the link.
    /// </summary>
    public class LGPRSdisplayStatus
    {
        public LGPRSdisplayStatus()
        {
            CommandText = string.Empty;
            LastContainer = string.Empty;
        }

        /// <param name="commandText">The command in progress; empty when it has finished.</param>
        /// <param name="isEmprical">True when the text reports a finished command, not a running one.</param>
        public LGPRSdisplayStatus(string commandText, bool isEmprical)
            : this()
        {
            CommandText = commandText;
            IsEmprical = isEmprical;
            IsCommandStatus = true;
        }

        public bool IsInAlarm { get; set; }
        public bool IsAcknowledged { get; set; }
        public bool IsActive { get; set; }
        public bool CMNconnected { get; set; }
        public bool LGMSconnected { get; set; }
        public string LastContainer { get; set; }
        public TimeSpan TimeSinceUpdate { get; set; }

        public string CommandText { get; private set; }
        public bool IsEmprical { get; private set; }

        /// <summary>
        /// True when this status only carries a command text and leaves the link state as it was.
        /// </summary>
        public bool IsCommandStatus { get; private set; }
    }
}
