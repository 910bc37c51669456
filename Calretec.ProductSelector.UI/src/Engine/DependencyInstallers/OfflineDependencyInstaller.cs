/*
 * Installs dependencies from local media for offline installs, as its InstallType attribute marks.
 * For each dependency, in array order, it finds a file whose path contains the dependency name in
 * the bitness-specific folder of the source location. MSI packages are then installed through
 * Windows Installer, and anything else runs as a hidden process. The first missing file or failing
 * installer stops the loop with an exception, and dependencies installed before it stay installed.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.InstallerContracts;
using System.Diagnostics;

namespace Calretec.ProductSelector.UI.Engine.DependencyInstallers
{
    [InstallType(Engine.Models.InstallationType.Offline)]
    public class OfflineDependencyInstaller : IDependencyInstaller
    {
        private readonly ILog _logger;

        public OfflineDependencyInstaller(ILog logger)
        {
            _logger = logger;
        }

        public void InstallAll(InstallationDependencyInformation[] dependencies, InstallContext installationContext)
        {
            // An empty array returns before the source folder is touched, so a missing folder
            // doesn't matter in that case.
            if (!dependencies.Any())
            {
                return;
            }

            // Installers are looked for in a subfolder of SourceLocation named after the text of
            // the Bitness value.
            var fileLocation = Path.Combine(installationContext.SourceLocation, installationContext.Bitness.ToString());

            foreach (var dependency in dependencies)
            {
                // The match is a substring test on the full path, and the first hit in GetFiles
                // order is used.
                var files = Directory.GetFiles(fileLocation);
                var downloadedFile = files.FirstOrDefault(f => f.Contains(dependency.DependencyName));

                if (string.IsNullOrWhiteSpace(downloadedFile))
                {
                    throw new InstallationException($"Failed to locate dependency {dependency.DependencyName} in location {fileLocation}");
                }

                var fileInfo = new FileInfo(downloadedFile);
                var installLogName = fileInfo.Name;

                _logger.Info($"Installing dependency {dependency.DependencyName}");

                if (dependency.DependencyType == DependencyType.MSI)
                {
                    // Uses basic UI without a cancel button and a verbose log named after the
                    // package file in the logger's folder. ALLUSERS=2 with an empty
                    // MSIINSTALLPERUSER asks for a per-machine install, and the dependency's own
                    // switches are appended last.
                    Installer.SetInternalUI(InstallUIOptions.Basic | InstallUIOptions.HideCancel);
                    Installer.EnableLog(InstallLogModes.Verbose, Path.Combine(_logger.GetBasePath(), installLogName + ".log"));
                    Installer.InstallProduct(downloadedFile, $"ACTION=INSTALL ALLUSERS=2 MSIINSTALLPERUSER=\"\" {dependency.InstallationCommandLineSwitch}");
                }
                else
                {
                    
                    // Other installers run hidden, with the dependency's switches as their
                    // arguments, and the loop waits for each one to exit before moving on.
                    var startInfo = new ProcessStartInfo(downloadedFile, dependency.InstallationCommandLineSwitch)
                    {
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };

                    var process = new Process { StartInfo = startInfo };
                    process.Start();
                    process.WaitForExit();

                    // 3010 and 1641 mean success with a reboot needed or started, as for the MSI branch.
                    if (process.ExitCode != 0 && process.ExitCode != 3010 && process.ExitCode != 1641)
                    {
                        // Any other exit code stops the loop, so the dependencies after this one
                        // are not installed.
                        throw new InstallationException($"Dependency {dependency.DependencyName} installer exited with code {process.ExitCode}");
                    }
                }

                _logger.Info($"Finished installing dependency {dependency.DependencyName}");
            }
        }
    }
}
