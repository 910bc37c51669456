using System;
using System.Net;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.NetworkBeacon
{
    /// <summary>
    /// Starts the LAN discovery beacon when the server configuration makes the server discoverable:
    /// it answers the shell's "ExpertEstimationUdpBeacon" probes with the discoverable name, this
    /// machine's host name and the WCF port (of BaseAddress), on the configured discovery port
    /// (45891 when none is set).
    /// </summary>
    public class NetworkUdpBeaconStarter : Domain.Interfaces.IStartWhenAppStarts, IStopWhenAppStops
    {
        public const string BeaconType = "ExpertEstimationUdpBeacon";

        private NetworkUdpBeacon _beacon;

        public StartOrder Order => StartOrder.Last;

        public void Start()
        {
            using var scope = IoC.Container.BeginLifetimeScope();
            var configuration = scope.Resolve<IServerConfigurationRepository>().GetConfiguration();
            if (configuration == null || !configuration.IsServerDiscoverable)
            {
                return;
            }

            var serverPort = new Uri(ApplicationConfigurationHelper.GetValueOrDefault("BaseAddress", "net.tcp://localhost:5001/")).Port;
            var serverName = string.IsNullOrWhiteSpace(configuration.ServerDiscoverableName)
                ? Environment.MachineName
                : configuration.ServerDiscoverableName;

            _beacon = new NetworkUdpBeacon(BeaconType, serverName, Dns.GetHostName(), serverPort, configuration.ServerDiscoverablePort);
            _beacon.Start();
            Log.Information("[Beacon] - Answering discovery probes as {ServerName}.", serverName);
        }

        public void Stop()
        {
            _beacon?.Dispose();
            _beacon = null;
        }
    }
}
