/*
 * Runs the InstallActions helper from the installation folder in a hidden window, with
 * ServiceStart after install and ServiceStop on uninstall, each followed by the installation path,
 * and waits for it to finish. Post-install order 4 places this after the project import and the
 * path step.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Calretec.ProductSelector.InstallerContracts;

namespace Calretec.ExpertEstimation.Server.Install
{
    public class ServiceInstallAction : InstallAction
    {
        // Needs to happen after any Project Imports have happened.
        public override int PostInstallExecutionOrder => 4;

        public override void OnPostInstall(InstallActionContext context)
        {
            // Both arguments are quoted so an installation path containing spaces stays one
            // argument.
            var arguments = string.Format("\"ServiceStart\" \"{0}\"", context.InstallationPath);
            var processstartInfo = new ProcessStartInfo(Path.Combine(context.InstallationPath, "Calretec.ExpertEstimation.InstallActions.exe"), arguments)
                {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
            using (var process = new Process { StartInfo = processstartInfo })
            {
                try
                {
                    process.Start();
                    // Waits with no time limit until the helper exits.
                    process.WaitForExit();
                }
                catch (Win32Exception)
                {
                    // Privilege escalation was likely cancelled by the user. Silently continue.
                }
            }
        }

        public override void OnUninstall(InstallActionContext context)
        {
            // Same steps as OnPostInstall, with ServiceStop in place of ServiceStart.
            var arguments = string.Format("\"ServiceStop\" \"{0}\"", context.InstallationPath);
            var processstartInfo = new ProcessStartInfo(Path.Combine(context.InstallationPath, "Calretec.ExpertEstimation.InstallActions.exe"), arguments)
                {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
            using (var process = new Process {StartInfo = processstartInfo})
            {
                try
                {
                    process.Start();
                    process.WaitForExit();
                }
                catch (Win32Exception)
                {
                    // Privilege escalation was likely cancelled by the user. Silently continue.
                }
            }
        }
    }
}
