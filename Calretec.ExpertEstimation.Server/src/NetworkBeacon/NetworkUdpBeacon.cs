/*
 * Runs a UDP discovery responder: it binds a port, waits for probe datagrams and answers each
 * matching probe with a JSON description of the server. The constructor builds the reply once.
 * Start arms one asynchronous receive, and ProbeReceived checks the datagram, replies, then arms
 * the next receive. Dispose ends the loop by setting Stopped and closing the socket. A probe
 * matches when it starts with a two-byte big-endian length followed by the UTF-8 bytes of
 * BeaconType.
 */
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Calretec.ExpertEstimation.Server.NetworkBeacon
{
    public sealed class NetworkUdpBeacon : IDisposable
    {
        /// <summary>
        /// Port bound when the constructor gets a null discoveryPort.
        /// </summary>
        private const int DefaultUdpPort = 45891;

        private readonly UdpClient _udpClient;
        /// <summary>
        /// Reply sent unchanged to every matching probe, or empty if serialization failed.
        /// </summary>
        private readonly byte[] _responseData;

        public string BeaconType { get; }
        public string ServerName { get; }
        public string ServerHost { get; }
        public int ServerPort { get; }
        public bool Stopped { get; private set; }

        public NetworkUdpBeacon(string beaconType, string serverName, string serverHost, int serverPort, int? discoveryPort)
        {
            BeaconType = beaconType;
            ServerName = serverName;
            ServerHost = serverHost;
            ServerPort = serverPort;

            _udpClient = new UdpClient();
            // ReuseAddress only takes effect if it is set before Bind.
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, discoveryPort ?? DefaultUdpPort));

            _responseData = GetJsonResponseDataAsBytes(beaconType, serverName, serverHost, serverPort);

            try
            {
                // A failure here is only logged, and the beacon still works without it.
                _udpClient.AllowNatTraversal(true);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error switching on NAT traversal");
            }
        }

        private static byte[] GetJsonResponseDataAsBytes(string beaconType, string serverName, string serverHost, int serverPort)
        {
            try
            {
                var jsonResponseData = new NetworkUdpBeaconResponse(beaconType, serverName, serverHost, serverPort);
                var jsonString = JsonConvert.SerializeObject(jsonResponseData);
                return Encoding.UTF8.GetBytes(jsonString);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to convert");
            }
            // An empty reply makes Start return without listening, so the beacon stays silent.
            return Array.Empty<byte>();
        }

        public void Start()
        {
            if (_responseData.Length == 0)
                return;

            Stopped = false;
            // The callback re-arms itself, so this single call keeps the listener running until
            // Dispose.
            _udpClient.BeginReceive(ProbeReceived, null);
        }

        public void Dispose()
        {
            // Stopped is set before the socket closes, so a callback that finishes afterwards does
            // not re-arm.
            Stopped = true;
            try
            {
                _udpClient?.Dispose();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[Beacon] - Disposed failed.");
            }
        }

        private void ProbeReceived(IAsyncResult asyncResult)
        {
            try
            {
                var remoteEndpoint = new IPEndPoint(IPAddress.Any, 0);
                // EndReceive fills remoteEndpoint with the sender's address, which becomes the
                // reply target.
                var receivedData = _udpClient.EndReceive(asyncResult, ref remoteEndpoint);
                var expectedMessage = Encode(BeaconType);

                if (HasPrefix(receivedData, expectedMessage))
                    _udpClient.Send(_responseData, _responseData.Length, remoteEndpoint);
            }
            catch (ObjectDisposedException) { return; }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to Send Probe Response.");
            }

            // One receive is outstanding at a time, so each datagram, answered or failed, must
            // re-arm the next; Dispose sets Stopped to end the loop.
            try
            {
                if (!Stopped)
                    _udpClient.BeginReceive(ProbeReceived, null);
            }
            catch (ObjectDisposedException) { /* ignore */ }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to resume listening for probes.");
            }
        }

        /// <summary>
        /// Both sequences are counted first, because Zip stops at the shorter one and would
        /// otherwise accept a haystack shorter than the prefix.
        /// </summary>
        private static bool HasPrefix<T>(IEnumerable<T> haystack, IEnumerable<T> prefix)
            => haystack.Count() >= prefix.Count() && haystack.Zip(prefix, (a, b) => a.Equals(b)).All(a => a);

        private static IEnumerable<byte> Encode(string data)
        {
            var dataAsBytes = Encoding.UTF8.GetBytes(data);
            // For BeaconType "ab" this yields 00 02 61 62: the length in big-endian order, then
            // the text. Any bytes after that prefix are ignored. Lengths above 32767 overflow the
            // checked cast and throw, and ProbeReceived logs the error.
            return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(checked((short)dataAsBytes.Length)))
                .Concat(dataAsBytes);
        }
    }

    /// <summary>
    /// JSON.NET serializes these public properties, using their names as the JSON keys of the
    /// reply.
    /// </summary>
    internal sealed class NetworkUdpBeaconResponse
    {
        public string BeaconType { get; }
        public string ServerName { get; }
        public string ServerHost { get; }
        public int ServerPort { get; }

        public NetworkUdpBeaconResponse(string beaconType, string serverName, string serverHost, int serverPort)
        {
            BeaconType = beaconType;
            ServerName = serverName;
            ServerHost = serverHost;
            ServerPort = serverPort;
        }
    }

}
