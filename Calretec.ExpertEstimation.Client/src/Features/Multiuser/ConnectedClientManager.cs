using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Features.Multiuser
{
    /// <summary>
    /// The clients connected to the open project, as the server last reported them; a client that
    /// opens the project later is added when the server announces it.
    /// </summary>
    public class ConnectedClientManager : IConnectedClientManager, IHandle<ClientOpenedProjectMessage>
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
        public void Handle(ClientOpenedProjectMessage message)
        {
            if (message.Client == null)
            {
                return;
            }

            lock (_sync)
            {
                _clients = new Dictionary<int, ConnectedClientDto>(_clients) { [message.Client.Id] = message.Client };
            }
        }

        public ConnectedClientDto GetClient(int clientId)
        {
            lock (_sync)
            {
                return _clients.TryGetValue(clientId, out var client) ? client : null;
            }
        }
    }
}
