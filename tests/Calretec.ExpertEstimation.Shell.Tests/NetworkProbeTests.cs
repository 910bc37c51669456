/*
 * Checks UDP server discovery. A NetworkProbe broadcast on the port from the app settings is
 * answered by a NetworkUdpBeacon, and BeaconsUpdated reports the beacon's server name, host and
 * port. The second test first answers the probe from a plain socket with text that is not JSON,
 * then starts a real beacon and probes again. The probe must still report the real beacon after
 * that reply.
 */
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Server.NetworkBeacon;
using Calretec.ExpertEstimation.Shell.UI.Beacon;
using DevExpress.Xpf.Core;
using Xunit;

namespace Calretec.ExpertEstimation.Shell.Tests
{
    public class NetworkProbeTests
    {
        [Fact]
        public void TheProbeFindsTheServersBeaconAnsweringOnThisMachine()
        {
            // The beacon and the probe must use the same port, which is read from configuration.
            var port = int.Parse(ConfigurationManager.AppSettings["ServerDiscoverablePort"]);
            using var beacon = new NetworkUdpBeacon(NetworkUdpBeaconStarter.BeaconType, "Head Office", "localhost", 5002, port);
            beacon.Start();
            using var probe = new NetworkProbe(new DXMessageBoxService());
            var found = new TaskCompletionSource<NetworkProbeResponse>();
            // TrySetResult keeps the first answer; SetResult would throw when a later update
            // arrived.
            probe.BeaconsUpdated += response => found.TrySetResult(response);

            probe.BroadcastProbe();

            Assert.True(found.Task.Wait(5000), "No beacon answered the broadcast.");
            Assert.Equal("Head Office", found.Task.Result.ServerName);
            Assert.Equal("localhost", found.Task.Result.ServerHost);
            Assert.Equal(5002, found.Task.Result.ServerPort);
        }

        [Fact]
        public void TheProbeFindsTheBeaconAfterAnAnswerThatIsNotJson()
        {
            var port = int.Parse(ConfigurationManager.AppSettings["ServerDiscoverablePort"]);
            using var probe = new NetworkProbe(new DXMessageBoxService());
            var found = new TaskCompletionSource<NetworkProbeResponse>();
            probe.BeaconsUpdated += response => found.TrySetResult(response);
            using (var other = new UdpClient())
            {
                // ReuseAddress is set before Bind so this socket can share the port with other
                // sockets bound to it.
                other.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                other.Client.Bind(new IPEndPoint(IPAddress.Any, port));
                // Receive gives up after 5 seconds with a SocketException instead of blocking the
                // test.
                other.Client.ReceiveTimeout = 5000;
                probe.BroadcastProbe();
                var from = new IPEndPoint(IPAddress.Any, 0);
                // from is filled with the probe's endpoint, and the text answer goes back to it.
                other.Receive(ref from);
                var answer = Encoding.UTF8.GetBytes("PRINTER READY");
                other.Send(answer, answer.Length, from);
            }
            // The real beacon starts only after the text answer has been sent and its socket
            // closed.
            using var beacon = new NetworkUdpBeacon(NetworkUdpBeaconStarter.BeaconType, "Head Office", "localhost", 5002, port);
            beacon.Start();

            probe.BroadcastProbe();

            Assert.True(found.Task.Wait(5000), "No beacon answered the broadcast.");
            Assert.Equal("Head Office", found.Task.Result.ServerName);
        }
    }
}
