/*
 * Entry point of the shell: it sets the theme, parses the command line, starts logging under the
 * per-user logs folder, and then works out which client to start. A server given on the command
 * line is used first; otherwise the selection dialog runs. Each chosen client gets the shell core
 * assembly copied in and legacy contracts patched when needed, and is then launched with the
 * shared shell instance. A server picked through that shell raises ServerSelected, whose handler
 * queues it, so the loop keeps launching clients until nothing is queued.
 */
namespace Calretec.ExpertEstimation.Shell.UI
{
    using System;
    using System.IO;
    using DevExpress.Xpf.Core;
    using Calretec.ExpertEstimation.Shell.UI.Beacon;
    using Calretec.ExpertEstimation.Shell.UI.Client;
    using Calretec.ExpertEstimation.Shell.UI.Models;
    using Calretec.ExpertEstimation.Shell.UI.ViewModels;
    using Serilog;
    using Yaclp;

    public static class Startup
    {
        private static readonly ExpertEstimationShell _shell = new ExpertEstimationShell();
        private static SelectedServerDetails _selectedServerDetails;

        /// <summary>
        /// WPF windows, such as the dialogs shown here, need the main thread to be a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            CompatibilitySettings.UseLightweightThemes = true;
            ApplicationThemeHelper.ApplicationThemeName = LightweightTheme.Win10Light.Name;

            var shellArgs = DefaultParser.ParseOrExitWithUsageMessage<ShellArgs>(args);
            // Subscribed before any selection, so details chosen later through the shell instance
            // land in _selectedServerDetails.
            _shell.ServerSelected += OnShellServerSelected;

            var currentVersion = Constants.CurrentVersion;
            var fullLogFilePath = Path.Combine(Constants.UserLogsPath, "EEShell_" + currentVersion + "-.eelog");
            var errorLogFilePath = Path.Combine(Constants.UserLogsPath, "EEShell_Error_" + currentVersion + "-.eelog");
            LogBootstrapper.Bootstrap(fullLogFilePath, errorLogFilePath);

            try
            {
                var commandLineServerDetails = CommandLineParser.GetServerDetails(shellArgs.Executable, shellArgs.Uri, shellArgs.Port, shellArgs.DisplayName);
                if (commandLineServerDetails != null)
                {
                    _selectedServerDetails = GetServerDetailsFromCommandLineDetails(commandLineServerDetails);
                }

                if (_selectedServerDetails == null)
                {
                    _selectedServerDetails = _shell.ShowServerSelection();
                }

                while (_selectedServerDetails != null)
                {
                    var selectedServer = _selectedServerDetails;
                    // The field is cleared before each launch, so the loop continues only if
                    // ServerSelected fires again while that client runs.
                    _selectedServerDetails = null;

                    var shellCoreCopied = CopyShellCoreDll(selectedServer);
                    if (!shellCoreCopied)
                    {
                        // If the shell core assembly cannot be copied into the client folder, the
                        // loop stops and Main returns.
                        break;
                    }

                    LegacyBuildUpdateShellContracts(selectedServer);
                    Launcher.LaunchClient(selectedServer, _shell);
                }
            }
            catch (Exception e)
            {
                // The exception and any inner exception are both logged, and then the exception is
                // rethrown with its original stack trace.
                Log.Error(e, e.Message ?? "");
                
                if (e.InnerException != null)
                {
                    Log.Error(e.InnerException, e.Message);
                }

                throw;
            }
        }

        private static SelectedServerDetails GetServerDetailsFromCommandLineDetails(CommandLineServerDetails commandLineServerDetails)
        {
            // A client path given on the command line is used directly, with no online check,
            // checksum validation or download.
            if (string.IsNullOrWhiteSpace(commandLineServerDetails.ClientPath))
            {
                return CheckIfServerOnline(commandLineServerDetails);
            }

            return new SelectedServerDetails(
                commandLineServerDetails.ClientPath,
                commandLineServerDetails.DisplayName,
                commandLineServerDetails.ServerUri,
                null);
        }

        private static SelectedServerDetails CheckIfServerOnline(CommandLineServerDetails details)
        {
            var uri = Constants.GetServerUriWithTransport(details.ServerUri);
            
            var messageBoxService = new DevExpress.Xpf.Core.DXMessageBoxService();
            var selectorViewModel = new ServerSelectorViewModel(messageBoxService, new NetworkProbe(messageBoxService, "ExpertEstimationUdpBeacon"));
            
            var serverIsOnline = selectorViewModel.GetOnlineStatus(uri);
            if (serverIsOnline)
            {
                // Goes through the same loading view and validation as the dialog, using the
                // display name and the transport-prefixed address from the command line.
                return _shell.Load(selectorViewModel.ClientFileCheckSumsByFileNameByServer, new ServerInfo(details.DisplayName, uri));
            }

            ExpertEstimationShell.ShowErrorDialog("Failed to connect to server " + details.ServerUri + ". If the server is currently online ");
            return null;
        }

        private static bool CopyShellCoreDll(SelectedServerDetails selectedServerDetails)
        {
            var clientDirectory = Path.GetDirectoryName(selectedServerDetails.ClientPath);
            return ClientStore.CopyShellCoreDll(clientDirectory);
        }

        private static void LegacyBuildUpdateShellContracts(SelectedServerDetails selectedServerDetails)
        {
            var clientDirectory = Path.GetDirectoryName(selectedServerDetails.ClientPath);
            // The binding redirect is added only when ClientStore reports that it copied newer
            // shell contracts into the client folder.
            if (!ClientStore.LegacyBuildCopyNewShellContracts(clientDirectory))
            {
                return;
            }

            // The file name is the client executable's name plus .config, which is the standard
            // .NET application configuration file for that executable.
            var bindingRedirectConfigFile = Path.Combine(clientDirectory, "Calretec.ExpertEstimation.Client.exe.config");
            ClientStore.LegacyShellContractsAddBindingRedirect(bindingRedirectConfigFile);
        }

        private static void OnShellServerSelected(object sender, ServerSelectedEventArgs args)
        {
            _selectedServerDetails = args.SelectedServer;
        }
    }
}
