/*
 * Answers queries about who is online by combining the known users from the connected-users
 * manager with the live client connections from the client manager. GetConnectedUsers joins the
 * two by user name and attaches each user's connected instances. The other two methods look up a
 * single client's name or a single known user directly.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Features.Conversations;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public partial class ConnectedUsersQueryService: IConnectedUsersQueryService
    {
        private readonly IConnectedUsersManager _connectedUsersManager;

        public ConnectedUsersQueryService(IConnectedClientManager connectedClientManager, IConnectedUsersManager connectedUsersManager)
        {
            _connectedClientManager = connectedClientManager;
            _connectedUsersManager = connectedUsersManager;
        }

        /// <summary>
        /// Resolves a client id to its user name through TryGetClient, falling back to the fixed
        /// text "Unknown User" when no client with that id is found.
        /// </summary>
        public string GetConnectedClientDetails(int clientId)
        {
            IConnectedClient client;

            if (_connectedClientManager.TryGetClient(clientId, out client))
                return client.UserName;

            return "Unknown User";
        }

        public GetConnectedUsersResponse GetConnectedUsers(GetConnectedUsersRequest request)
        {
            // The requesting user is dropped unless IncludeRequestingUser is set, matched by token
            // id. A null result from the manager becomes an empty list.
            var knownUsers = _connectedUsersManager.GetAllKnownUsers()
                ?.Where(u => request.IncludeRequestingUser || u.UserTokenId != request.ClientTokenId)?.ToList() 
                             ?? new List<ConnectedUserForMessagingDto>();
            
            // Grouping by user name puts every connection of the same user under one dictionary
            // key, so a user connected twice does not cause a duplicate-key error.
            var connectedUsersLookup = _connectedClientManager.GetAllClients()
                .GroupBy(c => c.UserName)
                .ToDictionary(k => k.Key);

            // With no clients connected at all, the response carries an empty list rather than the
            // known users without instances.
            if (connectedUsersLookup.IsNullOrEmpty())
                return new GetConnectedUsersResponse
                {
                    ConnectedUsers = new ConnectedUsersDto
                    {
                        KnownUsers = new List<ConnectedUserForMessagingDto>()
                    }
                };

            foreach (var knownUser in knownUsers)
            {
                // Every known user starts with an empty instance list, so users with no live
                // connection still get a non-null list.
                knownUser.UserInstances = new List<ConnectedInstanceForMessagingDto>();
                if (connectedUsersLookup.ContainsKey(knownUser.Username))
                {
                    // For example, if two clients with ids 4 and 9 share the user name "ann", ann
                    // gets two instances, each carrying its client id and project id.
                    var userInstances = connectedUsersLookup[knownUser.Username].Select(c =>
                        new ConnectedInstanceForMessagingDto
                        {
                            ClientId = c.Id,
                            ProjectId = c.ProjectId
                        });
                    
                    knownUser.UserInstances = userInstances.ToList();
                }
            }

            return new GetConnectedUsersResponse
            {
                ConnectedUsers = new ConnectedUsersDto
                {
                    KnownUsers = knownUsers
                }
            };
        }

        public GetConnectedUserResponse GetConnectedUser(GetConnectedUserRequest request)
        {
            return new GetConnectedUserResponse
            {
                ConenctedUsers = _connectedUsersManager.GetKnownUser(request.ConnectedUserId)
            };
        }
    }
}
