// Stand-in for the wyDay.Controls AutomaticUpdaterBackend (the wyUpdate updater, a product with no
// served package). Only the members that MelvoTix calls. It drives no wyUpdate.exe: a check
// raises BeforeChecking and then CheckingFailed, so the caller's own "check failed" path runs.
using System;

namespace wyDay.Controls
{
    public enum UpdateType { Automatic, CheckAndDownload, OnlyCheck, DoNothing }

    public enum UpdateStepOn { Nothing, Checking, DownloadingUpdate, ExtractingUpdate, UpdateAvailable, UpdateDownloaded, UpdateReadyToInstall }

    public class BeforeArgs : EventArgs { public bool Cancel { get; set; } }

    public class SuccessArgs : EventArgs { public string Version { get; set; } }

    public class FailArgs : EventArgs
    {
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
    }

    public delegate void BeforeHandler(object sender, BeforeArgs e);
    public delegate void SuccessHandler(object sender, SuccessArgs e);
    public delegate void FailHandler(object sender, FailArgs e);
    public delegate void UpdateProgressChanged(object sender, int progress);

    public class AutomaticUpdaterBackend
    {
        public string GUID { get; set; }
        public UpdateType UpdateType { get; set; }
        public string ServiceName { get; set; }
        public string wyUpdateCommandline { get; set; }
        public UpdateStepOn UpdateStepOn { get; private set; }
        public string Changes { get; private set; } = "";
        public string Version { get; private set; } = "0.0.0.0";

        public event EventHandler ReadyToBeInstalled;
        public event FailHandler UpdateFailed;
        public event SuccessHandler UpdateSuccessful;
        public event BeforeHandler BeforeChecking;
        public event BeforeHandler BeforeDownloading;
        public event BeforeHandler BeforeExtracting;
        public event EventHandler Cancelled;
        public event FailHandler CheckingFailed;
        public event EventHandler CloseAppNow;
        public event EventHandler ClosingAborted;
        public event FailHandler DownloadingFailed;
        public event FailHandler ExtractingFailed;
        public event UpdateProgressChanged ProgressChanged;
        public event EventHandler UpdateAvailable;
        public event SuccessHandler UpToDate;
        public event EventHandler UpdateStepMismatch;

        public void Initialize() { }

        public void AppLoaded() { }

        public void ForceCheckForUpdate() { ForceCheckForUpdate(false); }

        public void ForceCheckForUpdate(bool recheck)
        {
            BeforeChecking?.Invoke(this, new BeforeArgs());
            UpdateStepOn = UpdateStepOn.Nothing;
            CheckingFailed?.Invoke(this, new FailArgs { ErrorTitle = "Checking failed", ErrorMessage = "wyUpdate is not available here." });
        }

        public void InstallNow()
        {
            UpdateFailed?.Invoke(this, new FailArgs { ErrorTitle = "Update failed", ErrorMessage = "wyUpdate is not available here." });
        }
    }
}
