/*
 * Event argument types that carry data with events: a panel's shown state, a picked picture's two
 * identifiers with a writable acceptance flag, a single string, and a dictionary of named option
 * entries for handlers to fill.
 */
using System;
using System.Collections.Generic;

namespace BaseMonitorWpfLibrary
{
    public class PanelHideShowChangedEventArgs : EventArgs
    {
        public bool IsShown;

        public PanelHideShowChangedEventArgs(bool isShown)
        {
            IsShown = isShown;
        }
    }

    public class MainPictureSelectedEventArgs : EventArgs
    {
        public string PictureUniqueID;
        public string PictureDisplayID;
        public bool Accepted { get; set; }

        public MainPictureSelectedEventArgs(string uniqueId, string displayId)
        {
            PictureUniqueID = uniqueId;
            PictureDisplayID = displayId;

            // Starts as not accepted; a handler may set it to true, and the code that raised the
            // event can read the flag back afterwards.
            Accepted = false;
        }
    }
    public class SingleStringArgs : EventArgs
    {
        public string TheString { get; set; }

        public SingleStringArgs(string s)
        {
            TheString = s;
        }
    }

    public class BuildPrepreparedListListArgs : EventArgs
    {
        /// <summary>
        /// Created empty so each handler can add entries straight away without a null check.
        /// </summary>
        public Dictionary<string, GeneralOptionData> Options = new Dictionary<string, GeneralOptionData>();

        public BuildPrepreparedListListArgs()
        {
        }
    }
}
