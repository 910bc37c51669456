/*
 * Starts the network beacon on a free local UDP port and sends it a probe built the way the shell
 * builds one. It then checks that the JSON reply gives the server name, host and port.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Calretec.ExpertEstimation.Server.NetworkBeacon;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    public class NetworkUdpBeaconTests
    {
        [Fact]
        public void The_beacon_answers_a_probe_of_its_type_with_the_server_address()
        {
            int port;
            // Binding to port 0 lets the system pick a free port. The socket closes at once so the
            // beacon can bind that port.
            using (var free = new UdpClient(0)) port = ((IPEndPoint)free.Client.LocalEndPoint).Port;
            using var beacon = new NetworkUdpBeacon(NetworkUdpBeaconStarter.BeaconType, "Estimating", "estimating-host", 5001, port);
            beacon.Start();

            using var probe = new UdpClient();
            probe.Client.ReceiveTimeout = 5000;
            // Length of the type name (2 bytes, big-endian), then the name, as the shell's probe sends it.
            var type = Encoding.UTF8.GetBytes(NetworkUdpBeaconStarter.BeaconType);
            // For example, a 9-byte name gives prefix bytes 0 and 9, followed by the 9 name bytes.
            var data = new[] { (byte)(type.Length >> 8), (byte)type.Length }.Concat(type).ToArray();
            probe.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
            var from = new IPEndPoint(IPAddress.Any, 0);
            // Receive blocks for up to the 5-second timeout set above and then throws, which fails
            // the test.
            var answer = JObject.Parse(Encoding.UTF8.GetString(probe.Receive(ref from)));

            Assert.Equal("Estimating", (string)answer["ServerName"]);
            Assert.Equal("estimating-host", (string)answer["ServerHost"]);
            Assert.Equal(5001, (int)answer["ServerPort"]);
        }
    }
}
