using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;

namespace Calretec.ExpertEstimation.Client.Features.Multiuser
{
    /// <summary>
    /// The clients connected to the open project, as the server last reported them.
    /// </summary>
    public class ConnectedClientManager : IConnectedClientManager
    {
        private readonly object _sync = new object();
        private Dictionary<int, ConnectedClientDto> _clients = new Dictionary<int, ConnectedClientDto>();

        public IEnumerable<ConnectedClientDto> All
        {
            get
            {
                lock (_sync)
                {
                    return _clients.Values.ToArray();
                }
            }
        }

        public void SetClients(IEnumerable<ConnectedClientDto> clients)
        {
            var byId = new Dictionary<int, ConnectedClientDto>();
            foreach (var client in clients ?? Enumerable.Empty<ConnectedClientDto>())
            {
                byId[client.Id] = client;
            }

            lock (_sync)
            {
                _clients = byId;
            }
        }

        /// <summary>
        /// The client with the id, or null when it is not connected.
        /// </summary>
        public ConnectedClientDto GetClient(int clientId)
        {
            lock (_sync)
            {
                return _clients.TryGetValue(clientId, out var client) ? client : null;
            }
        }
    }
}
