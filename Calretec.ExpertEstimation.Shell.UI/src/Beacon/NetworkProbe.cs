/*
 * Discovers servers on the local network by UDP broadcast. The constructor fixes the probe
 * payload, which is the beacon type as UTF-8 behind a two-byte big-endian length, and the target
 * port. The first BroadcastProbe binds the shared UdpClient to a port the OS chooses and starts a
 * receive loop; every call then sends the payload to the broadcast address. Replies are parsed as
 * JSON, and those whose BeaconType equals this probe's become NetworkProbeResponse objects raised
 * through BeaconsUpdated. Dispose drops subscribers and closes the socket, which ends the receive
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using DevExpress.Mvvm;
using Newtonsoft.Json.Linq;
using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Beacon
{
    public sealed class NetworkProbe : IDisposable, INetworkProbe
    {
        private readonly byte[] _probeData;

        private readonly UdpClient _udpClient = new UdpClient();
        private readonly IMessageBoxService _messageBoxService;
        private readonly int _serverDiscoverablePort;
        /// <summary>
        /// Set on the first BroadcastProbe, so the bind and the receive loop start only once per
        /// instance.
        /// </summary>
        private bool _udpClientInitialized;

        public NetworkProbe(IMessageBoxService messageBoxService, string beaconType = "ExpertEstimationUdpBeacon")
        {
            _messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));

            BeaconType = beaconType;

            _probeData = Encode(BeaconType).ToArray();

            // A missing or non-numeric ServerDiscoverablePort app setting falls back to
            // Constants.DefaultServerDiscoveryPort.
            if (!int.TryParse(ConfigurationManager.AppSettings["ServerDiscoverablePort"], out _serverDiscoverablePort))
            {
                _serverDiscoverablePort = Constants.DefaultServerDiscoveryPort;
            }
        }

        public string BeaconType { get; }

        public event Action<NetworkProbeResponse> BeaconsUpdated;

        public void BroadcastProbe()
        {
            try
            {
                InitSocketIfRequired();

                // Servers answer to the local port bound in InitSocketIfRequired, where the
                // pending receive picks up their replies.
                _udpClient.Send(_probeData, _probeData.Length, new IPEndPoint(IPAddress.Broadcast, _serverDiscoverablePort));
            }
            catch (Exception e)
            {
                Log.Error(e, "Unable to send network broadcast.");
                // Send failures are not rethrown: the caller only sees the log entry and the
                // message box.
                _messageBoxService.Show($"{"Unable to send network broadcast."} {e}", "Network Error", MessageBoxButton.OK);
            }
        }

        public void Dispose()
        {
            try
            {
                // Subscribers are dropped before the socket closes, and any exception while
                // closing is swallowed, so Dispose does not throw.
                BeaconsUpdated = null;
                _udpClient.Close();
                _udpClient.Dispose();
            }
            catch (Exception)
            {
            }
        }

        private void InitSocketIfRequired()
        {
            if (_udpClientInitialized)
            {
                return;
            }
            _udpClientInitialized = true;
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            // Port 0 lets the OS pick the local port; probes go out from it and replies come back
            // to it.
            _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0));

            try
            {
                // NAT traversal is optional: a failure here is only logged and setup continues.
                _udpClient.AllowNatTraversal(true);
            }
            catch (Exception e)
            {
                Log.Error(e, "Error switching on NAT traversal");
            }

            // Starts the single receive loop, which ResponseReceived re-arms after each datagram.
            _udpClient.BeginReceive(ResponseReceived, null);
        }

        /// <summary>
        /// Runs on the thread that completes the asynchronous receive, so BeaconsUpdated handlers
        /// are not guaranteed to run on the UI thread.
        /// </summary>
        private void ResponseReceived(IAsyncResult ar)
        {
            var endpoint = new IPEndPoint(IPAddress.Any, 0);
            byte[] bytes;
            try
            {
                bytes = _udpClient.EndReceive(ar, ref endpoint);
            }
            catch (ObjectDisposedException)
            {
                // Dispose closed the socket under the pending receive: the probe stops listening.
                return;
            }
            catch (SocketException e)
            {
                // A socket error (e.g. an unreachable peer) ends this receive only: the receive is
                // re-armed below.
                Log.Error(e, "Failed to receive a beacon response.");
                bytes = null;
            }

            if (bytes != null
                && bytes.Length != 0)
            {
                try
                {
                    var json = JObject.Parse(Encoding.UTF8.GetString(bytes));
                    // A reply must be a JSON object with BeaconType, ServerName, ServerHost and
                    // ServerPort. Other beacon types are dropped silently, and malformed or
                    // incomplete replies are logged by the catch below.
                    if (json != null
                        && BeaconType == json["BeaconType"].Value<string>())
                    {
                        var serverName = json["ServerName"].Value<string>();
                        var serverHost = json["ServerHost"].Value<string>();
                        var serverPort = json["ServerPort"].Value<int>();
                        // Updated is the local arrival time of this reply, not a time sent by the
                        // server.
                        var response = new NetworkProbeResponse(
                            serverName,
                            serverHost,
                            serverPort,
                            DateTime.Now
                        );

                        BeaconsUpdated?.Invoke(response);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e, "Failed to parse beacon response.");
                }
            }

            // The receive is re-armed after every outcome except disposal, including empty, failed
            // or rejected datagrams.
            _udpClient.BeginReceive(ResponseReceived, null);
        }

        /// <summary>
        /// Prefixes the UTF-8 bytes with their length as a big-endian short. The default
        /// "ExpertEstimationUdpBeacon" is 25 bytes, so the payload is 0x00 0x19 followed by those
        /// 25 bytes, 27 bytes in all.
        /// </summary>
        private static IEnumerable<byte> Encode(string data)
        {
            var bytes = Encoding.UTF8.GetBytes(data);

            return BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short) bytes.Length))
                .Concat(bytes);
        }
    }
}
