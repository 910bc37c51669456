/*
 * Connected client DTOs: SetClients supplies them, GetClient looks one up by its integer id, and
 * All lists them.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;

namespace Calretec.ExpertEstimation.Client.Features.Multiuser
{
    public interface IConnectedClientManager
    {
        void SetClients(IEnumerable<ConnectedClientDto> clients);
        ConnectedClientDto GetClient(int clientId);
        IEnumerable<ConnectedClientDto> All { get; }
    }
}
