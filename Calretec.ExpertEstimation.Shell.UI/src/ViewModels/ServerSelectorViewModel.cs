/*
 * Builds the server list once at construction, then keeps it current as beacon responses arrive
 * and as heartbeats run on background tasks. Each heartbeat both sets a server's online state and
 * stores its checksums, which the shell reads right after GetOnlineStatus. The list and the chosen
 * server are written back to user preferences only when Connect succeeds. Beacon-driven list
 * changes are marshalled to the SynchronizationContext captured at construction, or run under a
 * lock on the list when there is none. Dispose unhooks the beacon handler and disposes the probe.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Shell.UI.Beacon;
using Calretec.ExpertEstimation.Shell.UI.Client;
using Calretec.ExpertEstimation.Shell.UI.Models;
using Calretec.ExpertEstimation.Shell.UI.Wcf;
using DevExpress.Mvvm;
using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.ViewModels
{
    /// <summary>
    /// Lists the servers the user can connect to: the saved servers, the connections in the
    /// machine-wide config.xml and the servers that answer the discovery beacon. Each online check
    /// keeps the server's client file checksums under its uri with transport.
    /// </summary>
    public sealed class ServerSelectorViewModel : PropertyChangedBase, IDisposable
    {
        private readonly IMessageBoxService _messageBoxService;
        private readonly INetworkProbe _networkProbe;
        /// <summary>
        /// This is null when the view model is constructed on a thread without a context, and Post
        /// then runs actions inline.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext;
        private ServerInfo _currentServer;
        private string _newServerName;
        private string _newServerUri;

        public ServerSelectorViewModel(IMessageBoxService messageBoxService, INetworkProbe networkProbe)
        {
            _messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
            _networkProbe = networkProbe ?? throw new ArgumentNullException(nameof(networkProbe));
            _synchronizationContext = SynchronizationContext.Current;

            var preferences = UserStore.Get<UserPreferences>(false);
            // Saved servers come first, so when a uri is duplicated the saved entry wins, because
            // Distinct keeps the first occurrence. Null and invalid entries are dropped before
            // Distinct, so the comparer never sees null.
            var servers = (preferences.Servers ?? Array.Empty<ServerInfo>())
                .Concat(ClientConfigurationLoader.LoadServerListsFromConfigFile())
                .Where(server => server != null && server.IsValid())
                .Distinct(new ServerUriComparer())
                .ToList();
            Servers = new ObservableCollection<ServerInfo>(servers);
            // The saved current server is matched by uri, which selects the listed instance. When
            // it is no longer listed, or none was saved, the first server is chosen, or null if
            // the list is empty.
            _currentServer = preferences.CurrentServer == null
                ? Servers.FirstOrDefault()
                : Servers.FirstOrDefault(server => SameUri(server, preferences.CurrentServer)) ?? Servers.FirstOrDefault();

            // The handler is subscribed last, after Servers exists, because OnBeaconsUpdated reads
            // and adds to Servers.
            _networkProbe.BeaconsUpdated += OnBeaconsUpdated;
        }

        public ObservableCollection<ServerInfo> Servers { get; }

        public ServerInfo CurrentServer
        {
            get => _currentServer;
            set
            {
                // This is a reference comparison, so a different instance with the same uri still
                // replaces the current server and raises a notification.
                if (_currentServer == value)
                {
                    return;
                }

                _currentServer = value;
                NotifyOfPropertyChange();
            }
        }

        public string NewServerName
        {
            get => _newServerName;
            set
            {
                _newServerName = value;
                NotifyOfPropertyChange();
            }
        }

        public string NewServerUri
        {
            get => _newServerUri;
            set
            {
                _newServerUri = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Keyed by uri with transport. Each value maps a client file name to checksum bytes, or is
        /// null when the heartbeat sent no checksums. It is concurrent because heartbeats from
        /// parallel refresh tasks write to it.
        /// </summary>
        public IDictionary<string, Dictionary<string, byte[]>> ClientFileCheckSumsByFileNameByServer { get; } =
            new ConcurrentDictionary<string, Dictionary<string, byte[]>>();

        /// <summary>
        /// True when the server answers its heartbeat; the answer's client file checksums are then
        /// kept for the uri.
        /// </summary>
        public bool GetOnlineStatus(string uriWithTransport)
        {
            return GetHeartbeat(uriWithTransport) != null;
        }

        /// <summary>
        /// Asks the network for servers and checks every listed server again.
        /// </summary>
        public void Refresh()
        {
            // Servers that answer the broadcast come back through BeaconsUpdated and are handled
            // in OnBeaconsUpdated.
            _networkProbe.BroadcastProbe();
            // ToArray takes a snapshot, so servers added by beacon handlers during the loop don't
            // disturb the enumeration.
            foreach (var server in Servers.ToArray())
            {
                // Each server gets its own task, so a slow or unreachable server doesn't delay the
                // others; results are written to the ServerInfo objects from worker threads.
                Task.Run(() => RefreshServer(server));
            }
        }

        public void AddServer()
        {
            // Null inputs become empty strings, so IsValid is what rejects a blank name or uri.
            var server = new ServerInfo(NewServerName?.Trim() ?? string.Empty, NewServerUri?.Trim() ?? string.Empty);
            if (!server.IsValid())
            {
                _messageBoxService.Show(server.Error, "Add Server", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // A server already listed under the same uri is selected instead of added again, and
            // it keeps its existing name.
            var existing = Servers.FirstOrDefault(item => SameUri(item, server));
            if (existing == null)
            {
                Servers.Add(server);
                existing = server;
                // Only a newly added server is checked here; an existing one keeps its last known
                // state.
                Task.Run(() => RefreshServer(server));
            }

            CurrentServer = existing;
            // The inputs are cleared whether the server was added or was already listed.
            NewServerName = string.Empty;
            NewServerUri = string.Empty;
        }

        public void RemoveServer()
        {
            var server = CurrentServer;
            if (server == null)
            {
                return;
            }

            // Removal is not persisted until the next successful Connect saves the list.
            Servers.Remove(server);
            // Selection falls to the first remaining server, or to null when the list is now
            // empty.
            CurrentServer = Servers.FirstOrDefault();
        }

        /// <summary>
        /// Keeps the chosen server and the list for next time. Only a server that answered its
        /// heartbeat can be connected to.
        /// </summary>
        public bool Connect()
        {
            var server = CurrentServer;
            if (server == null)
            {
                _messageBoxService.Show("Select a server to connect to.", "Connect", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            // IsOnline has three states: null means unknown or still being checked. Anything but
            // true triggers a synchronous heartbeat, which also stores the checksums.
            if (server.IsOnline != true && !GetOnlineStatus(server.UriWithTransport))
            {
                _messageBoxService.Show("Server " + server.Name + " (" + server.Uri + ") is offline.", "Connect", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // The cached preferences instance is updated and saved, so the UserStore cache matches
            // the file afterwards.
            var preferences = UserStore.Get<UserPreferences>(false);
            preferences.Servers = Servers.ToArray();
            preferences.CurrentServer = server;
            UserStore.Save(preferences);
            return true;
        }

        public void CreateDesktopShortcut()
        {
            var server = CurrentServer;
            if (server == null)
            {
                return;
            }

            try
            {
                var invalid = Path.GetInvalidFileNameChars();
                // Each character not allowed in file names becomes an underscore; for example, the
                // name A/B becomes A_B on Windows.
                var fileName = new string(server.Name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
                var shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Expert Estimation - " + fileName + ".lnk");
                DesktopShortcutFactory.CreateShortcut("Expert Estimation on " + server.Name, server.Name, shortcutPath, server);
            }
            catch (Exception e)
            {
                Log.Error(e, "Unable to create a desktop shortcut.");
                _messageBoxService.Show("Unable to create a desktop shortcut. " + e.Message, "Desktop Shortcut", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void Dispose()
        {
            // The handler is removed before the probe is disposed, so no late beacon reaches this
            // instance.
            _networkProbe.BeaconsUpdated -= OnBeaconsUpdated;
            _networkProbe.Dispose();
        }

        private HeartbeatResponse GetHeartbeat(string uriWithTransport)
        {
            // A null result means no answer; nothing is stored for the uri in that case.
            var heartbeat = WcfService.Beat(uriWithTransport);
            if (heartbeat == null)
            {
                return null;
            }

            // Each checksum string becomes bytes through ISO-8859-1, which maps every char from 0
            // to 255 to one byte of the same value, so the chars 255 and 1 become the bytes 255
            // and 1. A null value stays null, and any earlier entry for the uri is overwritten.
            ClientFileCheckSumsByFileNameByServer[uriWithTransport] = heartbeat.ClientFileCheckSumsByFileName?
                .ToDictionary(item => item.Key, item => item.Value == null ? null : Encoding.GetEncoding("ISO-8859-1").GetBytes(item.Value));
            return heartbeat;
        }

        private void RefreshServer(ServerInfo server)
        {
            // IsOnline is set to null first, so the server shows as being checked while the
            // heartbeat runs.
            server.IsOnline = null;
            var stopwatch = Stopwatch.StartNew();
            var heartbeat = GetHeartbeat(server.UriWithTransport);
            // The elapsed time is recorded for failures too, so an offline server shows how long
            // the attempt took.
            server.ResponseTimeInMs = stopwatch.ElapsedMilliseconds;
            server.IsOnline = heartbeat != null;
            if (heartbeat == null)
            {
                return;
            }

            server.ServerVersion = heartbeat.ServerVersion;
            server.AdditionalDetails = heartbeat.AdditionalDetails;
            server.ClientDownloadUrl = GetClientDownloadUrl(heartbeat.ClientDownloadUrl, server.UriWithTransport);
            // This is true only when the server sent a version and a local client folder exists
            // for that version.
            server.HasClientVersion = !string.IsNullOrEmpty(heartbeat.ServerVersion) && ClientStore.TryGetClientFolder(heartbeat.ServerVersion, out _);
        }

        /// <summary>
        /// The server builds its download url from its web listening prefix, where "+" stands for
        /// any host name; the shell puts the server's host in its place.
        /// </summary>
        private static string GetClientDownloadUrl(string clientDownloadUrl, string uriWithTransport)
        {
            // The url is returned unchanged when it is empty or when the server uri can't be
            // parsed as absolute.
            if (string.IsNullOrEmpty(clientDownloadUrl) || !Uri.TryCreate(uriWithTransport, UriKind.Absolute, out var serverUri))
            {
                return clientDownloadUrl;
            }

            return clientDownloadUrl.Replace("://+:", "://" + serverUri.Host + ":").Replace("://*:", "://" + serverUri.Host + ":");
        }

        private void OnBeaconsUpdated(NetworkProbeResponse response)
        {
            // The beacon sends host and port separately; joining them as host:port gives the same
            // form that config.xml and manual entry use.
            var server = new ServerInfo(response.ServerName, response.ServerHost + ":" + response.ServerPort);
            if (!server.IsValid())
            {
                return;
            }

            // The list change is posted to the captured context because the beacon event may be
            // raised on another thread.
            Post(() =>
            {
                var existing = Servers.FirstOrDefault(item => SameUri(item, server));
                if (existing == null)
                {
                    Servers.Add(server);
                    existing = server;
                }

                // Every beacon starts a heartbeat, for new and already listed servers alike, so
                // repeated beacons keep a server's state fresh.
                Task.Run(() => RefreshServer(existing));
            });
        }

        private void Post(System.Action action)
        {
            if (_synchronizationContext == null)
            {
                // With no context, the lock stops concurrent beacon handlers from changing the
                // list at the same time.
                lock (Servers)
                {
                    action();
                }

                return;
            }

            // Post is asynchronous, so the beacon handler returns before the list has changed.
            _synchronizationContext.Post(_ => action(), null);
        }

        /// <summary>
        /// The comparison is ordinal and ignores case, so Host:1 and host:1 count as one server.
        /// </summary>
        private static bool SameUri(ServerInfo left, ServerInfo right) =>
            string.Equals(left.UriWithTransport, right.UriWithTransport, StringComparison.OrdinalIgnoreCase);

        private sealed class ServerUriComparer : IEqualityComparer<ServerInfo>
        {
            public bool Equals(ServerInfo x, ServerInfo y) => SameUri(x, y);

            /// <summary>
            /// The hash uses the same case-insensitive comparer as Equals, so uris that compare
            /// equal also hash equally, which Distinct relies on.
            /// </summary>
            public int GetHashCode(ServerInfo obj) => StringComparer.OrdinalIgnoreCase.GetHashCode(obj.UriWithTransport);
        }
    }
}
