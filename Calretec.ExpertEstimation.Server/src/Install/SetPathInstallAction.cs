/*
 * Sets the machine-wide EEServer environment variable to the installation path after install and
 * removes it on uninstall.
 */
using System;
using Calretec.ProductSelector.InstallerContracts;

namespace Calretec.ExpertEstimation.Server.Install
{
    public class SetPathInstallAction : InstallAction
    {
        public override int PostInstallExecutionOrder => 3;

        public override void OnPostInstall(InstallActionContext context)
        {
            Environment.SetEnvironmentVariable("EEServer", context.InstallationPath, EnvironmentVariableTarget.Machine);
        }

        public override void OnUninstall(InstallActionContext context)
        {
            // Null removes the variable; a machine-level change needs administrator rights.
            Environment.SetEnvironmentVariable("EEServer", null, EnvironmentVariableTarget.Machine);
        }
    }
}
