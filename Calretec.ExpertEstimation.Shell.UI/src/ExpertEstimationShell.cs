/*
 * Lets the user pick a server, makes sure a matching client build is present and intact on disk,
 * and reports that client's entry point. ShowServerSelection and both IExpertEstimationShell
 * methods lead into Select. Select fetches the client version if it is unknown, checks the local
 * client folder against the server's checksums, downloads and unpacks the client over HTTP or WCF
 * when needed, and then raises ServerSelected. Because the class derives from MarshalByRefObject,
 * a caller in another application domain works with a proxy to this same instance.
 */
namespace Calretec.ExpertEstimation.Shell.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using DevExpress.Xpf.Core;
    using Calretec.ExpertEstimation.Shell.Contracts;
    using Calretec.ExpertEstimation.Shell.UI.Beacon;
    using Calretec.ExpertEstimation.Shell.UI.Client;
    using Calretec.ExpertEstimation.Shell.UI.Models;
    using Calretec.ExpertEstimation.Shell.UI.ViewModels;
    using Calretec.ExpertEstimation.Shell.UI.Views;
    using Calretec.ExpertEstimation.Shell.UI.Wcf;
    using Serilog;

    [Serializable]
    public class ExpertEstimationShell : MarshalByRefObject, IExpertEstimationShell
    {
        /// <summary>
        /// Raised only after a client folder has passed checksum validation; Startup's handler
        /// stores the details to drive its launch loop.
        /// </summary>
        public event EventHandler<ServerSelectedEventArgs> ServerSelected;

        SelectionResult IExpertEstimationShell.SelectServer()
        {
            // Runs the same dialog as at startup but without the splash screen; the result is
            // positive only when a server was chosen and its client passed validation.
            return new SelectionResult(ShowServerSelection(showSplashScreen: false) != null);
        }

        SelectionResult IExpertEstimationShell.SelectProject(string serverUri, Guid projectId)
        {
            // Each check below returns the parameterless SelectionResult on failure: the project
            // must exist on the server, the server must be in the saved preferences, and the
            // server must answer as online.
            var projectExists = WcfService.CheckIfProjectExists(serverUri, projectId);
            if (!projectExists)
            {
                return new SelectionResult();
            }

            // The saved server is matched by an exact, case-sensitive comparison of its
            // UriWithTransport with serverUri as passed in, while the online check uses the
            // transport-prefixed form.
            var serverInfo = UserStore.Get<UserPreferences>(false).Servers.FirstOrDefault(
                item => item.UriWithTransport.Equals(serverUri));
            
            if (serverInfo == null)
            {
                return new SelectionResult();
            }

            var messageBoxService = new DXMessageBoxService();
            var selectorViewModel = new ServerSelectorViewModel(messageBoxService, new NetworkProbe(messageBoxService, "ExpertEstimationUdpBeacon"));
            var uri = Constants.GetServerUriWithTransport(serverUri);

            var serverIsOnline = selectorViewModel.GetOnlineStatus(uri);
            if (!serverIsOnline)
            {
                return new SelectionResult();
            }

            // No progress callback is passed, so this path downloads and validates without the
            // loading view, and the project id is carried into the selected details.
            var selectedServerDetails = Select(selectorViewModel.ClientFileCheckSumsByFileNameByServer, serverInfo, projectId: projectId);

            return new SelectionResult(selectedServerDetails != null);
        }

        public SelectedServerDetails ShowServerSelection(bool showSplashScreen = true)
        {
            if (showSplashScreen)
            {
                SplashScreenManager.Create(() => new SplashScreenWindow(), null).ShowOnStartup();
            }

            var messageBoxService = new DXMessageBoxService();
            var selectorViewModel = new ServerSelectorViewModel(messageBoxService, new NetworkProbe(messageBoxService, "ExpertEstimationUdpBeacon"));
            var selectorView = new ServerSelector(selectorViewModel);
            // Attaching the service to the selector view lets message boxes raised by the view
            // model appear over that dialog.
            messageBoxService.Attach(selectorView);

            var dialogResult = selectorView.ShowDialog();
            var selectedServer = selectorViewModel.CurrentServer;

            // ShowDialog returns a nullable bool, so a closed or cancelled dialog yields null, and
            // so does having no current server.
            if (dialogResult != true || selectedServer == null)
            {
                return null;
            }

            return Load(selectorViewModel.ClientFileCheckSumsByFileNameByServer, selectedServer);
        }

        public SelectedServerDetails Load(IDictionary<string, Dictionary<string, byte[]>> clientFileCheckSumsByFileNameByServer, ServerInfo server)
        {
            SelectedServerDetails selection = null;
            
            // Select runs inside the progress view's callback and reports through its SetProgress;
            // the captured result stays null unless Select returns details before ShowDialog
            // returns.
            new ClientLoadingProgressView(clientLoadingProgressView =>
            {
                selection = Select(clientFileCheckSumsByFileNameByServer, server, clientLoadingProgressView.SetProgress);
            }).ShowDialog();

            return selection;
        }

        private SelectedServerDetails Select(
            IDictionary<string, Dictionary<string, byte[]>> clientFileCheckSumsByFileNameByServerUri, 
            ServerInfo server,
            Action<double, string> updateProgress = null,
            Guid? projectId = null)
        {
            Log.Information("[Shell] Server Selected: " + server.UriWithTransport);
            
            // Only an empty version triggers the WCF lookup; a null version is not equal to
            // string.Empty, so it skips the lookup.
            if (server.ClientVersion == string.Empty)
            {
                server.ClientVersion = WcfService.GetServerVersion(server.UriWithTransport);
            }

            // A missing checksum entry is only logged; the work continues with a null checksum
            // map, and ClientStore decides the outcome.
            if (!clientFileCheckSumsByFileNameByServerUri.TryGetValue(server.UriWithTransport, out var versionFileCheckSums))
            {
                Log.Error("Client Files checksum for Version " + server.ClientVersion + " not found from " + server.UriWithTransport + ".");
            }

            // validate checksums
            var clientFolderOnServerIsPresent = ClientStore.TryGetClientFolder(server.ClientVersion, out var clientFolderPath);
            // The && short-circuit skips validation when no local folder exists, and either
            // failure leads to a fresh download.
            var clientFolderChecksumValid = clientFolderOnServerIsPresent && ClientStore.ValidateCheckSumsInFolder(versionFileCheckSums, clientFolderPath, updateProgress);
            if (!clientFolderOnServerIsPresent || !clientFolderChecksumValid)
            {
                var validationSuccess = DownloadAndRevalidateChecksums(server, updateProgress, versionFileCheckSums, out clientFolderPath);
                if (!validationSuccess)
                {
                    return null;
                }
            }

            var selectedServerDetails = new SelectedServerDetails(
                Path.Combine(clientFolderPath, Constants.DefaultEntryPoint),
                server.Name,
                server.UriWithTransport,
                projectId);

            // Raised before returning, so Startup's handler has already stored these details by
            // the time the caller receives them.
            ServerSelected?.Invoke(this, new ServerSelectedEventArgs(selectedServerDetails));

            return selectedServerDetails;
        }

        private bool DownloadAndRevalidateChecksums(
            ServerInfo server, 
            Action<double, string> updateProgress, 
            Dictionary<string, byte[]> versionFileCheckSums,
            out string clientFolderPath)
        {
            Log.Information("Client Files for Version " + server.ClientVersion + " not found. Downloading the client files from server " + server.UriWithTransport + ".");

            // When the download fails, clientFolderPath stays empty and the user has already seen
            // an error dialog.
            if (!DownloadClientAndUnzip(server, updateProgress, server.ClientVersion, out clientFolderPath))
            {
                return false;
            }

            // The unpacked files are checked again against the same checksums, so a corrupt
            // download is not reported as success.
            if (ClientStore.ValidateCheckSumsInFolder(versionFileCheckSums, clientFolderPath, updateProgress))
            {
                return true;
            }

            LogErrorAndShowMessageBox("Client location for " + server.ClientVersion + " was null for server " + server.UriWithTransport + ".");

            return false;
        }

        private bool DownloadClientAndUnzip(ServerInfo server, Action<double, string> updateProgress, string version, out string clientFolderPath)
        {
            clientFolderPath = string.Empty;
            var zipBytes = DownloadClientFromServer(server, updateProgress);

            if (zipBytes == null)
            {
                LogErrorAndShowMessageBox("Client Files for Version " + version + " not found. Failed to download files from server " + server.UriWithTransport + ".");
                return false;
            }

            clientFolderPath = ClientStore.Unzip(version, zipBytes, updateProgress);
            return true;
        }

        private byte[] DownloadClientFromServer(ServerInfo server, Action<double, string> updateProgress)
        {
            updateProgress?.Invoke(0, "Download Client Starting");

            // attempt download from url
            byte[] zipBytes = null;
            // HTTP is tried first when the server has a download URL; WCF is the fallback whenever
            // that URL is absent or the HTTP download yields no bytes.
            if (!string.IsNullOrEmpty(server.ClientDownloadUrl))
            {
                zipBytes = ClientDownloader.DownloadClientUsingHttp(server.ClientVersion, server.ClientDownloadUrl, updateProgress);
            }

            // attempt download from wcf
            if (zipBytes == null)
            {
                zipBytes = ClientDownloader.DownloadClientUsingWcf(server.UriWithTransport);
            }

            // Progress is reported as complete even when both downloads returned null; the caller
            // checks the bytes.
            updateProgress?.Invoke(100, "Download Client Complete");

            return zipBytes;
        }

        private static void LogErrorAndShowMessageBox(string error)
        {
            Log.Error(error);
            ShowErrorDialog(error);
        }

        public static void ShowErrorDialog(string error)
        {
            // Every message gets the support sentence appended and is shown with the hand (error)
            // icon under the shell's title.
            DXMessageBox.Show(error + " Please contact Support for assistance.", "Expert Estimation Shell", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
