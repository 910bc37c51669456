using System.Configuration;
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
            var port = int.Parse(ConfigurationManager.AppSettings["ServerDiscoverablePort"]);
            using var beacon = new NetworkUdpBeacon(NetworkUdpBeaconStarter.BeaconType, "Head Office", "localhost", 5002, port);
            beacon.Start();
            using var probe = new NetworkProbe(new DXMessageBoxService());
            var found = new TaskCompletionSource<NetworkProbeResponse>();
            probe.BeaconsUpdated += response => found.TrySetResult(response);

            probe.BroadcastProbe();

            Assert.True(found.Task.Wait(5000), "No beacon answered the broadcast.");
            Assert.Equal("Head Office", found.Task.Result.ServerName);
            Assert.Equal("localhost", found.Task.Result.ServerHost);
            Assert.Equal(5002, found.Task.Result.ServerPort);
        }
    }
}
