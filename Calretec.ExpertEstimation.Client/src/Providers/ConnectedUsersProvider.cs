/*
 * Keeps a client-side map of known users by token id. Load fills it from the connected-users
 * query, and the four server message handlers then patch it. Every read and swap of the map
 * happens under one lock, and reads return array snapshots, so callers can enumerate them without
 * holding the lock. Each handler updates the user's session list and then publishes the matching
 * client message, whether or not a user was found. A user the map lacks is fetched only when a
 * session is added or a project opened, and project names for sessions are read from the projects
 * provider on each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.UserManagement;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.UserManagement;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// The users the server knows (AllConnectedUsers) and those of them online (ConnectedUsers),
    /// with the client sessions each has open and the project each session has open. Kept up to
    /// date from the server's session and project messages, each passed on as a client message.
    /// </summary>
    public class ConnectedUsersProvider : IConnectedUsersProvider,
        IHandle<UserClientSessionAddedMessage>,
        IHandle<UserClientSessionRemovedMessage>,
        IHandle<UserOpenedProjectMessage>,
        IHandle<UserClosedProjectMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IConnectedUsersQueryService _connectedUsersQueryService;
        private readonly IProjectsProvider _projectsProvider;
        /// <summary>
        /// Guards the reference in _usersByToken; Clear and Load replace the whole dictionary
        /// rather than editing it.
        /// </summary>
        private readonly object _usersLock = new object();
        private Dictionary<Guid, IConnectedUserModel> _usersByToken = new Dictionary<Guid, IConnectedUserModel>();

        public ConnectedUsersProvider(IClientEventBroker clientEventBroker,
            IConnectedUsersQueryService connectedUsersQueryService,
            IProjectsProvider projectsProvider)
        {
            _clientEventBroker = clientEventBroker;
            _connectedUsersQueryService = connectedUsersQueryService;
            _projectsProvider = projectsProvider;
        }

        public bool IsLoaded { get; private set; }

        public IEnumerable<IConnectedUserModel> ConnectedUsers
        {
            get
            {
                lock (_usersLock)
                {
                    // A user counts as connected when flagged online or when any client session is
                    // still held for them.
                    return _usersByToken.Values.Where(u => u.IsOnline || u.ConnectedInstances.Any()).ToArray();
                }
            }
        }

        public IEnumerable<IConnectedUserModel> AllConnectedUsers
        {
            get
            {
                lock (_usersLock)
                {
                    return _usersByToken.Values.ToArray();
                }
            }
        }

        public IConnectedUserModel GetUser(Guid userTokenId)
        {
            lock (_usersLock)
            {
                return _usersByToken.TryGetValue(userTokenId, out var user) ? user : null;
            }
        }

        /// <summary>
        /// The projects open in any online user's session.
        /// </summary>
        public HashSet<Guid> GetConnectedProjectIds()
        {
            // Reads the ConnectedUsers snapshot, so offline users without sessions are skipped;
            // the set drops duplicates, so a project open in two sessions appears once, and
            // sessions with no project are ignored.
            return new HashSet<Guid>(ConnectedUsers
                .SelectMany(u => u.ConnectedInstances)
                .Where(i => i.ProjectId.HasValue)
                .Select(i => i.ProjectId.Value));
        }

        public void Clear()
        {
            lock (_usersLock)
            {
                _usersByToken = new Dictionary<Guid, IConnectedUserModel>();
            }

            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            // IncludeRequestingUser asks the server to list this client's own user too.
            var response = _connectedUsersQueryService.GetConnectedUsers(new GetConnectedUsersRequest { IncludeRequestingUser = true });
            var projectNames = GetProjectNamesById();
            // A null list loads as empty; users are grouped by token id and only the first DTO of
            // each group is kept, so a repeated token does not make ToDictionary throw.
            var users = (response.ConnectedUsers?.KnownUsers ?? new List<ConnectedUserForMessagingDto>())
                .GroupBy(u => u.UserTokenId)
                .ToDictionary(g => g.Key, g => (IConnectedUserModel)new ConnectedUserModel(g.First(), projectNames));

            // Checked after the server calls but before the swap: a cancelled load throws and
            // leaves the previous users and IsLoaded untouched.
            cancelToken.ThrowIfCancellationRequested();

            lock (_usersLock)
            {
                _usersByToken = users;
            }

            IsLoaded = true;
        }

        public void Handle(UserClientSessionAddedMessage message)
        {
            // An unknown user is fetched from the server; if the server returns none, no session
            // is recorded, but the client message below is still published.
            var user = GetOrFetchUser(message.UserTokenId);
            user?.AddInstance(message.AddedInstanceDto, GetProjectNamesById());
            _clientEventBroker.PublishClientMessage(new UserSessionAddedClientMessage(message.UserTokenId));
        }

        public void Handle(UserClientSessionRemovedMessage message)
        {
            // Only users already held are updated; a removal for an unknown user does not trigger
            // a fetch.
            GetUser(message.UserTokenId)?.RemoveInstance(message.RemovedInstanceDto);
            _clientEventBroker.PublishClientMessage(new UserSessionRemovedClientMessage(message.UserTokenId));
        }

        public void Handle(UserOpenedProjectMessage message)
        {
            // The session is already known, so this updates its project.
            GetOrFetchUser(message.UserTokenId)?.AddInstance(message.InstanceWithOpenedProjectDto, GetProjectNamesById());
            _clientEventBroker.PublishClientMessage(new UserOpenedProjectClientMessage(message.UserTokenId));
        }

        public void Handle(UserClosedProjectMessage message)
        {
            // Handled through AddInstance like an opened project, but unknown users are not
            // fetched here.
            GetUser(message.UserTokenId)?.AddInstance(message.InstanceWithRemovedProject, GetProjectNamesById());
            _clientEventBroker.PublishClientMessage(new UserClosedProjectClientMessage(message.UserTokenId));
        }

        /// <summary>
        /// A user not known yet (e.g. one who signed in for the first time) is asked for.
        /// </summary>
        private IConnectedUserModel GetOrFetchUser(Guid userTokenId)
        {
            var user = GetUser(userTokenId);
            if (user != null)
            {
                return user;
            }

            // The server query runs outside the lock; a null DTO means the server returned no such
            // user, and nothing is stored.
            var userDto = _connectedUsersQueryService.GetConnectedUser(new GetConnectedUserRequest { ConnectedUserId = userTokenId }).ConenctedUsers;
            if (userDto == null)
            {
                return null;
            }

            user = new ConnectedUserModel(userDto, GetProjectNamesById());
            lock (_usersLock)
            {
                // Indexer rather than Add: if another handler stored this user meanwhile, this
                // instance replaces it instead of throwing.
                _usersByToken[userTokenId] = user;
            }

            return user;
        }

        private IDictionary<Guid, string> GetProjectNamesById()
        {
            // A null project list yields an empty map; a project id listed twice keeps the first
            // name.
            return (_projectsProvider.GetProjects() ?? Enumerable.Empty<ViewModels.File.Projects.ProjectInfoDataModel>())
                .GroupBy(p => p.Id)
                .ToDictionary(g => g.Key, g => g.First().Name);
        }
    }
}
