using System.ComponentModel;
using System.ServiceProcess;

namespace GALDALOR.Interface.Valreren.Client.Application.Service
{
    /// <summary>
    /// Service base class for the plugin service
    /// </summary>
    public class Service : ServiceBase
    {
        /// <summary>
        /// Require for designer component
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// application controller that implements service operations
        /// </summary>
        /// <see cref="ApplicationController"/>
        private ApplicationController m_applicationController;

        /// <summary>
        /// Constructor creates <see cref="ApplicationController"/> and sets up this service
        /// </summary>
        public Service()
        {
            InitializeComponent();

            // Overrides the name set in InitializeComponent. This value must match the installer's
            // ServiceName, since ServiceManager reads it from a new Service to locate the
            // installed service.
            ServiceName = "VALREREN_GALDALOR_Plugin";
            // Created at construction, so even a Service built only to read its name creates a
            // controller.
            m_applicationController = new ApplicationController();
        }

        /// <summary>
        /// start service
        /// </summary>
        /// <remarks>calls <see cref="ApplicationController.Start"/>.</remarks>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // The service stays StartPending until this returns, and ServiceManager.Start waits
            // for Running.
            m_applicationController.Start();
        }

        /// <summary>
        /// stop service
        /// </summary>
        /// <remarks>calls <see cref="ApplicationController.Stop"/></remarks>
        protected override void OnStop()
        {
            m_applicationController.Stop();
        }

        /// <summary>
        /// On shutdown request, gracefully stop service.
        /// </summary>
        protected override void OnShutdown()
        {
            // Called at system shutdown only because CanShutdown is set in InitializeComponent. It
            // stops the controller as OnStop does.
            m_applicationController.Stop();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // Service
            // 
            this.CanShutdown = true;
            this.ServiceName = "GALDALOR.Interface.Valreren.Client";
        }

        #endregion
    }
}
