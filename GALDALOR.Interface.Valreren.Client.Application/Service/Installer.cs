/*
 * Registers the executable as a Windows service that runs under the NetworkService account with
 * delayed automatic start. Before install or uninstall, it rewrites the "assemblypath" context
 * parameter so the service command line carries a "/service" argument. After install, it starts
 * the service. Before uninstall, it tries to stop the service, ignoring any failure, and then
 * calls ValrerenIntegrator.Uninstall with the display name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace GALDALOR.Interface.Valreren.Client.Application.Service
{
    /// <summary>
    /// Installer for service
    /// </summary>
    /// 
    /// <remarks>
    /// Adding this to your service lets you install from InstallUtil.
    ///</remarks>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// service process installer
        /// </summary>
        /// <remarks>
        /// contains properties that define user parameters in the service process client.</remarks>
        private ServiceProcessInstaller serviceProcessInstaller;
        /// <summary>
        /// service installer
        /// </summary>
        /// <remarks>
        /// Called by installers that are used to install server resources for a component.</remarks>
        private ServiceInstaller serviceInstaller;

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
        /// The process installer is added to Installers before the service installer, so the
        /// account settings are applied first.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Account = ServiceAccount.NetworkService;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.DelayedAutoStart = true;
            this.serviceInstaller.Description = "Communicates with VALREREN and sends data to GALDALOR";
            this.serviceInstaller.DisplayName = "VALREREN GALDALOR Plugin";
            this.serviceInstaller.ServiceName = "VALREREN_GALDALOR_Plugin";
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;
            this.serviceInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(serviceInstaller_AfterInstall);
            this.serviceInstaller.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(serviceInstaller_BeforeUninstall);
            // 
            // Installer
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstaller});
        }

        #endregion

        /// <summary>
        /// Required for the installer designer component.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Installer()
        {
            InitializeComponent();
            // These assignments run after InitializeComponent, so the Description set here
            // replaces the one set there. ServiceName must stay identical for the
            // ServiceController lookups in the event handlers below.
            this.serviceInstaller.Description = "Communicates with VALREREN and sends data to the GALDALOR Server";
            this.serviceInstaller.DisplayName = "VALREREN GALDALOR Plugin";
            this.serviceInstaller.ServiceName = "VALREREN_GALDALOR_Plugin";
        }

        protected override void OnBeforeInstall(System.Collections.IDictionary savedState)
        {
            // The rewrite happens before base.OnBeforeInstall, so the service is registered with
            // the quoted path plus the argument.
            AddServiceArgumentToAssemblyPath();
            System.Console.WriteLine("Install: " + Context.Parameters["assemblypath"]);
            base.OnBeforeInstall(savedState);
        }

        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState)
        {
            AddServiceArgumentToAssemblyPath();
            System.Console.WriteLine("Uninstall: " + Context.Parameters["assemblypath"]);
            base.OnBeforeUninstall(savedState);
        }

        private void AddServiceArgumentToAssemblyPath()
        {
            string assemblypath = Context.Parameters["assemblypath"];
            // Stripping existing quotes first prevents doubling them: both C:\app.exe and
            // "C:\app.exe" become "C:\app.exe" /service.
            assemblypath = assemblypath.Trim(new char[] { '"' });
            assemblypath = string.Format("\"{0}\" /service", assemblypath);
            Context.Parameters["assemblypath"] = assemblypath;
        }

        private void serviceInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            using (ServiceController serviceController = new ServiceController(this.serviceInstaller.ServiceName, System.Environment.MachineName))
            {
                // Start only sends the start request; it does not wait for the service to reach
                // Running.
                serviceController.Start();
            }
        }

        private void serviceInstaller_BeforeUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            // Any exception from Stop is discarded, so the uninstall still continues if the
            // service is already stopped or cannot be reached.
            try
            {
                using (ServiceController serviceController = new ServiceController(this.serviceInstaller.ServiceName, System.Environment.MachineName))
                {
                    serviceController.Stop();
                }
            }
            catch (Exception) {}

            // This passes the display name with spaces, not the underscored ServiceName.
            string serviceName = "VALREREN GALDALOR Plugin";
            MelvoTix.ValrerenIntegrator.Uninstall(serviceName);
        }
    }
}
