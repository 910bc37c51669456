/*
 * Installs dependencies for online installs by downloading each installer, saving it into the
 * context's temporary install folder and running it. Downloads go through WebClient with the
 * user's proxy settings. Each package is then installed the same way as in the offline installer:
 * Windows Installer for MSI, a hidden process otherwise. Dependencies are handled one at a time in
 * array order. Any download or install failure ends the loop with an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using Microsoft.Deployment.WindowsInstaller;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Extensions;

namespace Calretec.ProductSelector.UI.Engine.DependencyInstallers
{
    [InstallType(Engine.Models.InstallationType.Online)]
    public class OnlineDependencyInstaller : IDependencyInstaller
    {
        #region Fields

        private readonly ILog _logger;
        private readonly IUserPreferenceStore _userPreferenceStore;
        private readonly IHttpClientFactory  _httpClientFactory;

        #endregion

        #region Constructor

        public OnlineDependencyInstaller(ILog logger, IUserPreferenceStore userPreferenceStore, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _userPreferenceStore = userPreferenceStore;
            _httpClientFactory = httpClientFactory;
        }

        #endregion

        #region Public Methods

        public void InstallAll(InstallationDependencyInformation[] dependencies, InstallContext installationContext)
        {
            // An empty array returns before any client is built.
            if (!dependencies.Any())
            {
                return;
            }

            // One client is built per call for the source location, with a one-hour timeout and
            // the user's proxy settings, and it is disposed after the last dependency.
            using (var httpClient = _httpClientFactory.Build(new Uri(installationContext.SourceLocation), new TimeSpan(1, 0, 0)))
            {
                httpClient.SetProxyParameters(_userPreferenceStore);

                foreach (var dependency in dependencies)
                {
                    _logger.Info($"Retrieving dependency {dependency.DependencyName}");

                    // The whole installer is read into memory before it is written to disk.
                    var installer = RetrieveDependencyInstaller(dependency.DependencyName, dependency.DownloadUri);

                    _logger.Info($"Finished retrieving dependency {dependency.DependencyName}");

                    // The saved file takes the last segment of its download URI as its name.
                    var installerFileName = GetFileNameFromUri(dependency.DownloadUri);
                    // The temporary folder must already exist, since WriteAllBytes doesn't create
                    // directories; it replaces any existing file of the same name.
                    var temporaryFilePath = Path.Combine(installationContext.TemporaryInstallPath, installerFileName);
                    File.WriteAllBytes(temporaryFilePath, installer);

                    _logger.Info($"Installing dependency {dependency.DependencyName}");

                    if (dependency.DependencyType == DependencyType.MSI)
                    {
                        // These are the same Windows Installer settings as in the offline
                        // installer, with the log named after the downloaded file.
                        Installer.SetInternalUI(InstallUIOptions.Basic | InstallUIOptions.HideCancel);
                        Installer.EnableLog(InstallLogModes.Verbose, Path.Combine(_logger.GetBasePath(), installerFileName + ".log"));
                        Installer.InstallProduct(temporaryFilePath, $"ACTION=INSTALL ALLUSERS=2 MSIINSTALLPERUSER=\"\" {dependency.InstallationCommandLineSwitch}");
                    }
                    else
                    {
                        var startInfo = new ProcessStartInfo(temporaryFilePath, dependency.InstallationCommandLineSwitch) { CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden };
                        var process = new Process {StartInfo = startInfo};
                        process.ErrorDataReceived += ErrorReceived;
                        process.OutputDataReceived += OutputReceived;
                        process.Start();
                        process.WaitForExit();
                        process.ErrorDataReceived -= ErrorReceived;
                        process.OutputDataReceived -= OutputReceived;
                        // 3010 and 1641 mean success with a reboot needed or started, as for the MSI branch.
                        if (process.ExitCode != 0 && process.ExitCode != 3010 && process.ExitCode != 1641)
                        {
                            // Unlike the offline installer, a bad exit code here raises
                            // InvalidOperationException rather than InstallationException.
                            throw new InvalidOperationException($"Installation of dependency {dependency.DependencyName} failed with exit code {process.ExitCode}");
                        }
                    }

                    _logger.Info($"Finished installing dependency {dependency.DependencyName}");
                }
            }
        }

        /// <summary>
        /// Forwards one line of the process's output to the log at Info level.
        /// </summary>
        private void OutputReceived(object sender, DataReceivedEventArgs e)
        {
            _logger.Info("Output data: " + e.Data);
        }

        /// <summary>
        /// Error lines are logged at Info level as well and differ only by their prefix.
        /// </summary>
        private void ErrorReceived(object sender, DataReceivedEventArgs e)
        {
            _logger.Info("Error data: " + e.Data);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// A blank URI fails before any request is made. Download errors are logged with their
        /// details and then rethrown unchanged, which stops the dependency loop.
        /// </summary>
        private byte[] RetrieveDependencyInstaller(string dependencyName, string downloadUri)
        {
            if (string.IsNullOrWhiteSpace(downloadUri))
            {
                throw new ArgumentException("Download URI cannot be empty", nameof(downloadUri));
            }

            try
            {
                using (var client = new WebClient())
                {
                    client.SetProxyParameters(_userPreferenceStore);
                    return client.DownloadData(downloadUri);
                }
            }
            catch (Exception ex)
            {
                _logger.Info($"There was an error retrieving dependency {dependencyName} from {downloadUri}.\nError:{ex.Format(true)}\nProceeding to retrieve from Calretec.");
                throw;
            }
        }

        private static string GetFileNameFromUri(string uri)
        {
            var index    = uri.LastIndexOf("/", StringComparison.OrdinalIgnoreCase) + 1;
            var fileName = uri.Length - index;
            return uri.Substring(index, fileName); 
        }

        #endregion
    }
}
