/*
 * Starts a selected client inside its own AppDomain. After checking that the server details and
 * the client path are set, it roots a new domain at the client executable's folder and uses that
 * executable's .config file. It also adds the AppDomain subfolder to the probing path, so the
 * shell core assembly that ClientStore copied there can load. It then creates ClientAppDomainProxy
 * inside that domain and passes the shell, server and project details to LaunchExpertEstimation.
 */
using System;
using System.IO;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.Shell.Core;
using Calretec.ExpertEstimation.Shell.UI.Client;
using Calretec.ExpertEstimation.Shell.UI.Models;
using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI
{
    /// <summary>
    /// This static class initializes expert estimation and opens the application UI
    /// </summary>
    public static class Launcher
    {
        /// <summary>
        /// Launches the expert estimation UI.
        /// </summary>
        /// <param name="selectedServerDetails">Client launch details</param>
        /// <param name="shell">The shell hosting the viewmodels</param>
        public static void LaunchClient(SelectedServerDetails selectedServerDetails, IExpertEstimationShell shell)
        {
            if (selectedServerDetails == null)
            {
                throw new InvalidOperationException("Server details must be set before Launch");
            }

            if (selectedServerDetails.ClientPath == null)
            {
                throw new InvalidOperationException("Client path must be set before Launch");
            }

            Log.Information("Starting Client executable: " + selectedServerDetails.ClientPath);
            var fileInfo = new FileInfo(selectedServerDetails.ClientPath);
            // For a client path ending in Client.exe the config file is Client.exe.config. That is
            // the file CheckSumIsMatch skips and the legacy binding redirect edits.
            var expertEstimationAppDomainSetup = new AppDomainSetup
            {
                ApplicationBase = fileInfo.DirectoryName,
                ConfigurationFile = selectedServerDetails.ClientPath + ".config",
                ApplicationName = fileInfo.Name,
                PrivateBinPath = "AppDomain"
            };

            var appDomain = AppDomain.CreateDomain("ExpertEstimation", AppDomain.CurrentDomain.Evidence, expertEstimationAppDomainSetup);
            // CreateInstanceAndUnwrap creates the proxy inside the new domain and returns a
            // reference that this domain uses to call into it.
            var proxyWrapper = (ClientAppDomainProxy)appDomain.CreateInstanceAndUnwrap(typeof(ClientAppDomainProxy).Assembly.FullName, typeof(ClientAppDomainProxy).FullName);
            proxyWrapper.LaunchExpertEstimation(
                shell,
                selectedServerDetails.ServerName,
                selectedServerDetails.ServerUri,
                selectedServerDetails.ClientPath,
                selectedServerDetails.ProjectId);
        }
    }
}
