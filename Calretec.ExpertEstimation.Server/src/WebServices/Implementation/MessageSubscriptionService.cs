/*
 * Keeps the server's register of connected clients, so messages can be routed to each client by
 * its open project and its linked projects. RegisterClient takes the caller's callback channel and
 * adds a client record to the shared _connectedClientManager. It returns the client's id and
 * token, plus the server token id that was read once when the service was built. The other
 * operations look the client up by the ClientId from that registration. They update the client's
 * open project or linked projects, and UnregisterClient removes the record.
 */
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;
using System;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation
{
    public partial class MessageSubscriptionService : IMessageSubscriptionService
    {
        private readonly ICallbackChannelProvider _callbackChannelProvider;
        /// <summary>
        /// Read only in the constructor, so every registration answered by this instance returns
        /// the same server token id.
        /// </summary>
        private readonly Guid _serverTokenId;

        public MessageSubscriptionService(
            IConnectedClientManager connectedClientManager,
            ICallbackChannelProvider callbackChannelProvider,
            IServerConfigurationRepository serverConfigurationRepository)
        {
            _connectedClientManager = connectedClientManager;
            _callbackChannelProvider = callbackChannelProvider;
            // The configuration is read once, at construction, so this instance never sees later
            // changes to the stored ServerTokenId.
            var serverConfiguration = serverConfigurationRepository.GetConfiguration();
            _serverTokenId = serverConfiguration.ServerTokenId;
        }

        public RegisterClientResponse RegisterClient(RegisterClientRequest request)
        {
            var currentContext = OperationContext.Current;
            // The callback channel belongs to the client making this call, and it is handed to the
            // client manager along with the caller's user and machine details.
            var subscriber = _callbackChannelProvider.GetCallbackChannel<IMessageSubscriber>();
            var connectedClient = _connectedClientManager.AddClient(subscriber, request.UserName, request.MachineName, request.MachineInformation, request.UserId);
            Log.Information("[MSS] [Id: {connectedClientId}, UserName: {connectedClientUserName}, MachineName:  {connectedClientMachineName}] - Client Registered", connectedClient.Id, request.UserName, request.MachineName);

            // The caller needs ClientId for every later call on this service; Token and
            // ServerTokenId go back with it unchanged.
            var registrationResult = new RegistrationResultDto
            {
                ClientId = connectedClient.Id,
                Token = connectedClient.Token,
                ServerTokenId = _serverTokenId
            };

            return new RegisterClientResponse
            {
                RegistrationResult = registrationResult
            };
        }

        public UnregisterClientResponse UnregisterClient(UnregisterClientRequest request)
        {
            // An unknown ClientId returns an empty response; nothing is logged and nothing is
            // removed.
            if (!_connectedClientManager.TryGetClient(request.ClientId, out var connectedClient))
            {
                return new UnregisterClientResponse();
            }
            Log.Information("[MSS] [Id: {connectedClientId}, UserName: {connectedClientUserName}, MachineName:  {connectedClientMachineName}] - Client Unsubscribed from Project {projectId}", 
                connectedClient.Id, connectedClient.UserName, connectedClient.Machine, connectedClient.ProjectId);
            // The record is removed after the log line, so the log still has the record's user
            // name, machine and project id.
            _connectedClientManager.RemoveClient(connectedClient);
            return new UnregisterClientResponse();
        }

        public SubscribeForProjectMessagesResponse SubscribeForProjectMessages(SubscribeForProjectMessagesRequest request)
        {
            // The lookup result is ignored, and connectedClient stays null when the id is unknown.
            // The log then falls back to the placeholder text, and the update below runs anyway.
            _connectedClientManager.TryGetClient(request.ClientId, out var connectedClient);
            Log.Information("[MSS] [Id: {connectedClientId}, UserName: {connectedClientUserName}, MachineName:  {connectedClientMachineName}] - Client subscribed to Messages from Project {projectId}",
                request.ClientId, connectedClient?.UserName ?? "## Subscription not found ##", connectedClient?.Machine ?? "## Subscription not found ##", request.ProjectId);
            // The update is keyed by the request's ClientId, not by the record looked up above.
            // What happens for an unknown id is decided by the client manager.
            _connectedClientManager.UpdateConnectedClientWithOpenedProject(request.ClientId, request.ProjectId);
            return new SubscribeForProjectMessagesResponse();
        }

        public UnsubscribeForProjectMessagesResponse UnsubscribeForProjectMessages(UnsubscribeForProjectMessagesRequest request)
        {
            // Logging only happens when a record is found and is not null; the project-closing
            // update below runs in either case.
            if (_connectedClientManager.TryGetClient(request.ClientId, out var connectedClient) && connectedClient != null)
            {
                // The log comes before UpdateConnectedClientWithClosedProject runs, so it reports
                // the project id the record held before that call.
                Log.Information("[MSS] [Id: {connectedClientId}, UserName: {connectedClientUserName}, MachineName:  {connectedClientMachineName}] - Client Unsubscribed from Messages for Project {projectId}",
                    connectedClient.Id, connectedClient.UserName, connectedClient.Machine, connectedClient.ProjectId);
            }
            
            _connectedClientManager.UpdateConnectedClientWithClosedProject(request.ClientId);
            return new UnsubscribeForProjectMessagesResponse();
        }

        public SubscribeToLinkedProjectsResponse SubscribeToLinkedProjects(SubscribeToLinkedProjectsRequest request)
        {
            _connectedClientManager.TryGetClient(request.ClientId, out var connectedClient);
            // ProjectId is turned into a string so that, when connectedClient is null, the whole
            // expression becomes null and the placeholder is used.
            Log.Information("[MSS] [Id: {connectedClientId}, UserName: {connectedClientUserName}, MachineName:  {connectedClientMachineName}] - Client subscribed to linked projects from Project {projectId}",
                request.ClientId, connectedClient?.UserName ?? "## Subscription not found ##", connectedClient?.Machine ?? "## Subscription not found ##", connectedClient?.ProjectId.ToString() ?? "## Subscription not found ##");
            _connectedClientManager.UpdateConnectedClientWithLinkedProjects(request.ClientId, request.LinkedProjectIds);
            return new SubscribeToLinkedProjectsResponse();
        }

        public UpdateLinkedProjectSubscriptionsResponse UpdateLinkedProjectSubscriptions(UpdateLinkedProjectSubscriptionsRequest request)
        {
            // The added and removed project ids are passed as separate lists, and no lookup or
            // logging is done here.
            _connectedClientManager.UpdateConnectedClientWithModifiedLinkedProjects(request.ClientId, request.AddedProjectIds, request.RemovedProjectIds);
            return new UpdateLinkedProjectSubscriptionsResponse();
        }
    }
}
