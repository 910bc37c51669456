/*
 * Immutable result for one discovered server, built by NetworkProbe from a matching reply. It
 * holds the name, host and port from the reply and its local arrival time. ToString joins the
 * first three with spaces.
 */
using System;

namespace Calretec.ExpertEstimation.Shell.UI.Beacon
{
    public sealed class NetworkProbeResponse
    {
        public NetworkProbeResponse(string serverName, string serverHost, int serverPort, DateTime updated)
        {
            ServerName = serverName;
            ServerHost = serverHost;
            ServerPort = serverPort;
            Updated = updated;
        }

        public string ServerName { get; }

        public string ServerHost { get; }

        public int ServerPort { get; }

        public DateTime Updated { get; }

        public override string ToString()
        {
            return $"{ServerName} {ServerHost} {ServerPort}";
        }
    }
}
