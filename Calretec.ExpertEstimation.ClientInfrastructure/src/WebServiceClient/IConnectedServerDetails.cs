/*
 * Connected-server details: host name, host with transport, and a server token id that callers can
 * reassign.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    public interface IConnectedServerDetails
    {
        string HostWithTransport { get; }
        string HostName { get; }
        Guid ServerTokenId { get; set; }
    }
}
