/*
 * Installer picked up by installer tools through RunInstaller(true). It registers a Windows
 * service that runs under the LocalSystem account and starts automatically. The service name set
 * here must equal the ServiceName assigned in the Service constructor ("Expert Estimation
 * Server"), or the service control manager will not match the installed entry to the running
 * service.
 */
using System.Collections.Generic;
using System.Configuration.Install;

using System.ComponentModel;
using System.Configuration;
using System.ServiceProcess;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer component container when it was created, then lets the base
        /// installer release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.Description = "Expert Estimation Server";
            this.serviceInstaller1.DisplayName = "Expert Estimation Server";
            this.serviceInstaller1.ServiceName = "Expert Estimation Server";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
        }

        #endregion Component Designer generated code
    }
}
