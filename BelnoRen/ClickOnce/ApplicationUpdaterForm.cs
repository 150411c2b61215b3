using System;
using System.Deployment.Application;
using System.Windows.Forms;
using Valreren.Translation;

namespace BelnoRen.ClickOnce
{
    /// <summary>
    /// Start-up update check of a ClickOnce-installed monitor: when the deployment server offers a
    /// newer version, the user may install it and the monitor restarts.
    /// </summary>
    public static class ApplicationUpdaterForm
    {
        /// <summary>
        /// True when an update was installed and the monitor is restarting, so the start must stop.
        /// Only a ClickOnce-installed monitor runs with an activation context; any other has nothing
        /// to check (and the runtime may have no ClickOnce at all, so nothing else touches it).
        /// </summary>
        public static bool CheckForUpdate()
        {
            return AppDomain.CurrentDomain.ActivationContext != null && UpdateDeployment();
        }

        private static bool UpdateDeployment()
        {
            if (!ApplicationDeployment.IsNetworkDeployed)
                return false;
            ApplicationDeployment deployment = ApplicationDeployment.CurrentDeployment;
            if (!deployment.CheckForUpdate())
                return false;
            if (MessageBox.Show(Translator.Translate("A new version of the monitor is available. Install it now?"), "VALREREN", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            deployment.Update();
            Application.Restart();
            return true;
        }
    }
}
