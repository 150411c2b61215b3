/*
 * Adds to the partial BaseMonitor view a private struct that holds a GUID, a container ID and a
 * location string. It also adds two static members, which every instance shares.
 */
using System;
using DevExpress.XtraEditors;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.LogHandling;
using Valreren.Foundation.LogHandling.SimpleLogger;
using Valreren.Framework.Business.IBroker;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.ModelViewController;
using System.Windows.Forms;
using BelnoRen.Printing;
using WpfContainerPlan;

namespace BelnoRen.Views
{
    public partial class BaseMonitor : MVCViewBase, IContainerActionHandler, IPrintable
    {
        private struct contInfo
        {
            public Guid Id;
            public string containerID;
            public string location;
        }

        public static string c_ContainerSummarydefault = "ContainerSummarydefault";
        /// <summary>
        /// Because this is static and starts false, one flag value is shared by all BaseMonitor
        /// instances.
        /// </summary>
        private static bool SuppressEditContainerPlanClick = false;
    }
}
