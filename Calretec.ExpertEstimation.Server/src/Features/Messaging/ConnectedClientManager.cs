/*
 * Tracks every connected messaging client in a concurrent map keyed by a sequential id. It keeps
 * each client's project interest subscriptions, held locks and broadcasts in step with the
 * client's lifecycle. AddClient registers a client and raises ClientAdded. The Update methods
 * subscribe to or unsubscribe from project interest and swap the stored entry for a fresh
 * ConnectedClient copy with the new project fields. RemoveClient and closing a project release
 * subscriptions, release all locks the client owns and tell all subscribers the project was
 * closed. Updates for ids not in the map are ignored, and the readers return array snapshots.
 */
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Infrastructure.Utils;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using SLog = Serilog.Log;

namespace Calretec.ExpertEstimation.Server.Features.Messaging
{
    public partial class ConnectedClientManager
    {
        public event EventHandler<ConnectedClientProjectEventArgs>? ClientOpenedProject;
        public event EventHandler<ConnectedClientProjectEventArgs>? ClientClosedProject;
        public event EventHandler<ConnectedClientEventArgs>? ClientAdded;
        public event EventHandler<ConnectedClientEventArgs>? ClientRemoved;

        private readonly IRandom _rnd;
        private readonly Lazy<IMessageSender> _messageSender;
        /// <summary>
        /// Last id handed out; it starts at zero, so the first client gets id 1.
        /// </summary>
        private int _sequenceNumber;

        public ConnectedClientManager(
            Lazy<ILockManager> lockManager,
            IRandom rnd,
            Lazy<IMessageSender> messageSender,
            IInterestSubscriptionManager interestSubscriptionManager)
        {
            _connectedClients = new ConcurrentDictionary<int, IConnectedClient>();
            _lockManager = lockManager;
            _rnd = rnd;
            _messageSender = messageSender;
            _interestSubscriptionManager = interestSubscriptionManager;
        }

        public IConnectedClient AddClient(
            IMessageSubscriber callback,
            string userName,
            string machine,
            List<string> machineInformation,
            Guid userId)
        {
            // Interlocked.Increment gives each concurrent caller a distinct id without a lock.
            var id = Interlocked.Increment(ref _sequenceNumber);
            var token = _rnd.GetString(20);
            var client = new ConnectedClient(id, token, callback, userName, machine, machineInformation, userId);
            // The update delegate only runs when the id is already present, for example if the
            // counter wrapped past int.MaxValue while a low id was still connected; it logs and
            // throws so the existing entry is never overwritten.
            _connectedClients.AddOrUpdate(id, client, (k, c) =>
            {
                SLog.Error("[CM] - AddClient - A client with the Id {ClientId} has already been added. Subscription: {SubscriptionInfo}", client.Id, client);
                throw new InvalidOperationException("A client with this id has already been added");
            });
            SLog.Debug("[CM] - AddClient - Added client {ClientId}. Subscription: {SubscriptionInfo}", client.Id, client);

            // The counter is set to the map's size after the insert rather than incremented, so it
            // shows the count at that moment.
            PerformanceCounters.UpdateCounter(ExpertEstimationPerformanceCounterType.ConnectedClientCount, _connectedClients.Count);

            HandleClientAdded(client);
            return client;
        }

        public bool RemoveClient(IConnectedClient connectedClient)
        {
            if (connectedClient == null)
            {
                return false;
            }

            SLog.Debug("[CM][RemoveClient] - Removing client {ClientId}. Subscription: {SubscriptionInfo}", connectedClient.Id, connectedClient);

            // Removal is by id, and the instance taken out of the map is used from here on: the
            // argument may be an older snapshot, while the stored one has the current project and
            // linked subscriptions.
            var removed = _connectedClients.TryRemove(connectedClient.Id, out var client);
            if (removed)
            {
                // Subscriptions are released first, then locks and the project-closed broadcast,
                // and ClientRemoved is raised last.
                UnsubscribeFromProjects(client);
                HandleClientClosingProject(client.Id, client.ProjectId);
                HandleClientRemoved(client);
                SLog.Verbose("[CM][RemoveClient] - Removed client {ClientId}. Subscription: {SubscriptionInfo}", connectedClient.Id, connectedClient);
            }
            else
            {
                SLog.Warning("[CM][RemoveClient] - KeyNotFound -  Connected Client {ClientId} was not found in the known Connected Clients. Subscription: {SubscriptionInfo}", connectedClient.Id, connectedClient);
            }

            // Runs whether or not the client was found.
            PerformanceCounters.UpdateCounter(ExpertEstimationPerformanceCounterType.ConnectedClientCount, _connectedClients.Count);
            return removed;
        }



        public void UpdateConnectedClientWithOpenedProject(int clientId, Guid projectId)
        {
            if (!_connectedClients.ContainsKey(clientId))
            {
                return;
            }

            var client = _connectedClients[clientId];

            // The project subscription is made before the stored entry is replaced, so the new
            // copy can carry its id.
            var subscriptionId = _interestSubscriptionManager.SubscribeToProject(projectId);

            // If the client was removed after the ContainsKey check, the add delegate throws
            // instead of re-adding it. Otherwise the entry becomes a copy with the project set
            // and, through the copy constructor, an empty linked-project map.
            _connectedClients.AddOrUpdate(clientId,
                _ => { throw new InvalidOperationException("Client ID " + clientId + " is not connected"); },
                (id, cc) => new ConnectedClient(cc, projectId, subscriptionId));

            // Uses the instance read before the swap; only its id, machine and user name are sent,
            // and those carry over unchanged into the copy.
            HandleClientOpeningProject(client, projectId);
        }

        public void UpdateConnectedClientWithLinkedProjects(int clientId, LinkedProjectsDto linkedProjectIds)
        {
            if (!_connectedClients.ContainsKey(clientId))
            {
                return;
            }

            var client = _connectedClients[clientId];

            // Each listed project gets its own new subscription; the map goes from project id to
            // subscription id.
            var linkedProjectSubscriptionIds = new Dictionary<Guid, Guid>();
            foreach (var id in linkedProjectIds.LinkedProjectIds)
            {
                linkedProjectSubscriptionIds[id] = _interestSubscriptionManager.SubscribeToProject(id);
            }

            // The open project fields come from the snapshot read above, and the freshly built map
            // replaces whatever linked map the client had.
            _connectedClients.AddOrUpdate(clientId,
                _ => { throw new InvalidOperationException("Client ID " + clientId + " is not connected"); },
                (id, cc) => new ConnectedClient(cc, client.ProjectId, client.ProjectSubscriptionId, linkedProjectSubscriptionIds));
        }

        public void UpdateConnectedClientWithModifiedLinkedProjects(
            int clientId,
            LinkedProjectsDto addedLinkedProjectIds,
            LinkedProjectsDto removedLinkedProjectIds)
        {
            if (!_connectedClients.ContainsKey(clientId))
            {
                return;
            }

            var client = _connectedClients[clientId];
            // This is the stored client's own map. It is edited in place below and then handed to
            // the replacement copy, so both instances share it.
            var linkedProjectSubscriptionIds = client.LinkedProjectSubscriptionIds;

            // Removals run before additions, so a project listed in both is unsubscribed and then
            // subscribed again with a new subscription id. An id that was never linked skips the
            // unsubscribe, and its Remove does nothing.
            foreach (var linkedProjectId in removedLinkedProjectIds.LinkedProjectIds)
            {
                if (linkedProjectSubscriptionIds.TryGetValue(linkedProjectId, out var subscriptionId))
                {
                    _interestSubscriptionManager.UnsubscribeFromProject(subscriptionId, linkedProjectId);
                }
                _ = linkedProjectSubscriptionIds.Remove(linkedProjectId);
            }

            foreach (var linkedProjectId in addedLinkedProjectIds.LinkedProjectIds)
            {
                // Already-linked projects keep their existing subscription instead of getting a
                // second one.
                if (!linkedProjectSubscriptionIds.ContainsKey(linkedProjectId))
                {
                    linkedProjectSubscriptionIds[linkedProjectId] = _interestSubscriptionManager.SubscribeToProject(linkedProjectId);
                }
            }

            _connectedClients.AddOrUpdate(clientId,
                _ => { throw new InvalidOperationException("Client ID " + clientId + " is not connected"); },
                (id, cc) => new ConnectedClient(cc, client.ProjectId, client.ProjectSubscriptionId, linkedProjectSubscriptionIds));
        }

        public void UpdateConnectedClientWithClosedProject(int clientId)
        {
            if (!_connectedClients.ContainsKey(clientId))
            {
                return;
            }

            // The project id is read before the entry is replaced, since the copy below clears it
            // and the closing handler still needs it.
            var projectId = _connectedClients[clientId].ProjectId;
            UnsubscribeFromProjects(_connectedClients[clientId]);

            // The replacement keeps identity and machine details but has no project, no project
            // subscription and an empty linked map.
            _connectedClients.AddOrUpdate(clientId,
                _ => { throw new InvalidOperationException("Client Id " + clientId + " is not connected"); },
                (id, cc) => new ConnectedClient(cc, null, null));

            HandleClientClosingProject(clientId, projectId);
        }

        /// <summary>
        /// Releases the open project's subscription and the linked projects' subscriptions, on
        /// close and in RemoveClient.
        /// </summary>
        private void UnsubscribeFromProjects(IConnectedClient client)
        {
            // The open project is only unsubscribed when both its subscription id and its project
            // id are set.
            if (client.ProjectSubscriptionId.HasValue)
            {
                if (client.ProjectId.HasValue)
                {
                    _interestSubscriptionManager.UnsubscribeFromProject(client.ProjectSubscriptionId.Value, client.ProjectId.Value);
                }
            }

            if (!client.LinkedProjectSubscriptionIds.IsNullOrEmpty())
            {
                // Each entry maps a linked project id to its subscription id; they are passed in
                // the order subscription, then project.
                client.LinkedProjectSubscriptionIds.ForEach(kvp => _interestSubscriptionManager.UnsubscribeFromProject(kvp.Value, kvp.Key));
            }
        }

        private void HandleClientAdded(IConnectedClient client) => OnClientAdded(client.Id, client.UserName);

        private void HandleClientRemoved(IConnectedClient client) => OnClientRemoved(client.Id, client.UserName);

        private void HandleClientOpeningProject(IConnectedClient client, Guid projectId)
        {
            SLog.Debug("[CM] - ClientOpeningProject - Client {ClientId} has opened project {ProjectId}. Subscription: {SubscriptionInfo}", client.Id, projectId, client);
            OnClientOpenedProject(client.Id, projectId);

            var message = new ClientOpenedProjectMessage(projectId)
            {
                Client = new ConnectedClientDto
                {
                    Id = client.Id,
                    Machine = client.Machine,
                    UserName = client.UserName
                }
            };

            // Explicitly provide the type argument to remove the compiler warning regarding ambiguity (nullable reference types)
            _messageSender.Value.SendMessageToAllSubscribers<ClientOpenedProjectMessage>(message);
        }

        private void HandleClientClosingProject(int clientId, Guid? projectId)
        {
            SLog.Debug("[CM] [Project Id: {ProjectId}] [Client Id:{ClientId}] - HandleClientClosingProject", projectId, clientId);
            // Locks owned by the client id are released on every call, even when no project is
            // open, so RemoveClient clears them for any client.
            _lockManager.Value.ReleaseAllOwned(clientId);

            // The event and the ClientClosedProjectMessage broadcast only happen when a project
            // was open.
            if (projectId.HasValue)
            {
                OnClientClosedProject(clientId, projectId.Value);

                var message = new ClientClosedProjectMessage(clientId, projectId.Value);
                _messageSender.Value.SendMessageToAllSubscribers<ClientClosedProjectMessage>(message);
            }
            SLog.Verbose("[CM] [Project Id: {ProjectId}] [Client Id:{ClientId}] - HandleClientClosingProject-End", projectId, clientId);
        }

        public IReadOnlyCollection<IConnectedClient> GetAllClientsForProject(Guid projectId)
        {
            // Comparing the nullable ProjectId with a Guid is false for clients with no open
            // project, so they are never included. The result is a copy taken at call time and
            // does not follow later changes.
            return _connectedClients.Count == 0
                ? Array.Empty<IConnectedClient>()
                : _connectedClients.Values.Where(s => s.ProjectId == projectId).ToArray();
        }

        public IReadOnlyCollection<IConnectedClient> GetAllClients() =>
            _connectedClients.Count == 0
                ? Array.Empty<IConnectedClient>()
                : _connectedClients.Values.ToArray();

        /// <summary>
        /// Here a client counts as subscribed when it has a project open; linked projects alone do
        /// not count.
        /// </summary>
        public IReadOnlyCollection<IConnectedClient> GetAllSubscribedClients()
        {
            return _connectedClients.Count == 0
                ? Array.Empty<IConnectedClient>()
                : _connectedClients.Values.Where(c => c.ProjectId.HasValue).ToArray();
        }

        public bool TryGetClient(int id, out IConnectedClient client) =>
            _connectedClients.TryGetValue(id, out client);

        public bool HasConnectedClients() =>
            _connectedClients.Count > 0;

        private void OnClientAdded(int clientId, string username) =>
            ClientAdded?.Invoke(this, new ConnectedClientEventArgs(clientId, username));

        private void OnClientRemoved(int clientId, string username) =>
            ClientRemoved?.Invoke(this, new ConnectedClientEventArgs(clientId, username));

        private void OnClientOpenedProject(int clientId, Guid projectId)
        {
            // With no handlers attached, nothing is logged or raised.
            if (ClientOpenedProject == null)
            {
                return;
            }

            SLog.Debug("[CM] [Project Id: {ProjectId}] [Client Id:{ClientId}] - OnClientOpenedProject-RaiseEvent", projectId, clientId);
            ClientOpenedProject.Invoke(this, new ConnectedClientProjectEventArgs(clientId, projectId));
        }

        private void OnClientClosedProject(int clientId, Guid projectId)
        {
            if (ClientClosedProject == null)
            {
                return;
            }

            SLog.Debug("[CM] [Project Id: {ProjectId}] [Client Id:{ClientId}] - OnClientClosingProject-RaiseEvent", projectId, clientId);
            ClientClosedProject.Invoke(this, new ConnectedClientProjectEventArgs(clientId, projectId));
        }
    }
}
