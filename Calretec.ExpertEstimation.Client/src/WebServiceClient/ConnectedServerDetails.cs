using System;
using Calretec.ExpertEstimation.Client;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// The server the shell launched this client for (App.ServerDetails). The server token id is
    /// learnt when the client registers with the server.
    /// </summary>
    public class ConnectedServerDetails : IConnectedServerDetails
    {
        private const string Transport = "net.tcp://";

        public ConnectedServerDetails()
        {
            var serverDetails = Client.App.ServerDetails ?? throw new InvalidOperationException("The client was launched without a server.");

            HostWithTransport = serverDetails.Uri.StartsWith(Transport, StringComparison.OrdinalIgnoreCase)
                ? serverDetails.Uri
                : Transport + serverDetails.Uri;

            // The shell names a server by its uri when the user gave it no name.
            HostName = string.IsNullOrWhiteSpace(serverDetails.Name)
                ? new Uri(HostWithTransport).Host
                : serverDetails.Name;
        }

        public string HostWithTransport { get; }

        public string HostName { get; }

        public Guid ServerTokenId { get; set; }
    }
}
