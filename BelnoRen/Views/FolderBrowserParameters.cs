/*
 * Holds the options for a folder browser as one object. The constructor fixes the core options in
 * readonly fields and sets defaults for the extended properties. AddFileBrowsing and
 * AddShareSelection can then switch on file browsing and share selection. The extended properties
 * have private setters, so only the constructor and these two methods change them. Calling an Add
 * method again overwrites its earlier values.
 */
using System;

namespace BelnoRen.Views
{
    using Valreren.Business.IBroker;
    using Valreren.Framework.Business.IBroker;
    using Valreren.Framework.Business.Interfaces;
    using Valreren.Domain.TechnicalServices.RcEventLog;

    public class FolderBrowserParameters
    {
        // here are the members previously provided for the client:
        public readonly String StartFolder;
        public readonly IBrowsable FileSystem;
        public readonly bool NeedReadAccess;
        public readonly bool NeedWriteAccess;
        public readonly bool AskIfFileMove;
        public readonly bool RestrictToFixedDrives;
        public readonly bool RequireChosenFolderToExist;
        public readonly RcUserActionIDs FolderChangeAction;
        public readonly ISystemSettingsBroker SettBroker;     // IoC object for accessing settings storage
        public readonly ISystemSettings SystemSettings;   // IoC object for providing default settings
        public readonly IRcEventLogBroker RcEvLogBroker;      // IoC object for logging Configure actions
        public readonly ConfigureFileSettings Setter;
        public readonly ValidateFolder Validator;

        // and here are the extensions:
        private String startFile;
        /// <summary>
        /// Stays empty unless AddFileBrowsing supplies a value.
        /// </summary>
        public String StartFile
        {
            get { return startFile; }
            private set { startFile = value; }
        }

        private String fileMask;
        public String FileMask
        {
            get { return fileMask; }
            private set { fileMask = value; }
        }

        private bool shareIfLocal;
        public bool ShareIfLocal
        {
            get { return shareIfLocal; }
            private set { shareIfLocal = value; }
        }

        private bool includeFiles;
        public bool IncludeFiles
        {
            get { return includeFiles; }
            private set { includeFiles = value; }
        }

        // User actions to log into RcEventLog:
        private RcUserActionIDs fileChangeAction;
        public RcUserActionIDs FileChangeAction
        {
            get { return fileChangeAction; }
            private set { fileChangeAction = value; }
        }
        private RcUserActionIDs shareNameChangeAction;
        public RcUserActionIDs ShareNameChangeAction
        {
            get { return shareNameChangeAction; }
            private set { shareNameChangeAction = value; }
        }
        private RcUserActionIDs shareUserChangeAction;
        public RcUserActionIDs ShareUserChangeAction
        {
            get { return shareUserChangeAction; }
            private set { shareUserChangeAction = value; }
        }


        public FolderBrowserParameters(String startFolder,
            IBrowsable fileSystem,
            bool needReadAccess,
            bool needWriteAccess,
            bool askIfFileMove,
            bool restrictToFixedDrives,
            bool requireChosenFolderToExist,
            RcUserActionIDs folderChangeAction,
            ISystemSettingsBroker settBroker,
            ISystemSettings systemSettings,
            IRcEventLogBroker rcEvLogBroker,
            ConfigureFileSettings setter,
            ValidateFolder validator)
        {
            // Trim is called directly, so a null startFolder throws here. Whitespace such as "   "
            // trims to empty and selects the fallback. A non-empty value is stored untrimmed, so "
            // D:\Data " keeps its spaces.
            if (!startFolder.Trim().Equals(String.Empty))
                StartFolder = startFolder;
            else
                StartFolder = "C:\\";

            FileSystem = fileSystem;
            NeedReadAccess = needReadAccess;
            NeedWriteAccess = needWriteAccess;
            AskIfFileMove = askIfFileMove;
            RestrictToFixedDrives = restrictToFixedDrives;
            RequireChosenFolderToExist = requireChosenFolderToExist;
            FolderChangeAction = folderChangeAction;
            SettBroker = settBroker;
            SystemSettings = systemSettings;
            RcEvLogBroker = rcEvLogBroker;
            Setter = setter;
            Validator = validator;

            // The defaults describe folder-only browsing: an empty start file and a null mask, so
            // IncludeFiles is false.
            StartFile = String.Empty;
            FileMask = null;
            ShareIfLocal = false;
            IncludeFiles = false;                               // So shall ignore starting_file for TreeView mode

            // Each change action stays Undefined until the matching Add method
            // sets it, so file and share changes log with that value unless configured.
            FileChangeAction = RcUserActionIDs.Undefined;
            ShareNameChangeAction = RcUserActionIDs.Undefined;
            ShareUserChangeAction = RcUserActionIDs.Undefined;
        }

        /// <summary>
        /// The start file and action are stored even when fileMask is null. Only null disables
        /// files: an empty mask "" still sets IncludeFiles to true, while null leaves it false.
        /// </summary>
        public void AddFileBrowsing(String startFile, String fileMask, RcUserActionIDs fileChangeAction)
        {
            StartFile = startFile;
            FileMask = fileMask;
            IncludeFiles = (fileMask != null); // no fileMask means no file browsing (i.e. browsing folders only)
            FileChangeAction = fileChangeAction;
        }

        /// <summary>
        /// Share selection can only be switched on. Nothing in the class sets ShareIfLocal back to
        /// false once this runs.
        /// </summary>
        public void AddShareSelection(RcUserActionIDs shareNameChangeAction, RcUserActionIDs shareUserChangeAction)
        {
            ShareNameChangeAction = shareNameChangeAction;
            ShareUserChangeAction = shareUserChangeAction;
            ShareIfLocal = true;
        }
    }
}
