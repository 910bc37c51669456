/*
 * Turns connected-client events into user online-status changes and broadcast messages, and builds
 * messaging DTOs from the stored users. Start subscribes four handlers to the client manager's
 * events. Each handler, except the one for added clients, resolves the user token by user name and
 * skips its work when no user matches. RegisterUserTokenId ties a client to a user: it syncs the
 * user's details, marks the user online, clears the stored offline-message ids and announces the
 * session. Every broadcast goes through SendMessageToSubscribers, which tags the message with the
 * name of the calling method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.UserManagement;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    public partial class ConnectedUsersManager : IConnectedUsersManager
    {
        private readonly IMessageSender _messageSender;
        public ConnectedUsersManager(
            IConnectedClientManager connectedClientManager,
            IMessageSender messageSender,
            IUserUpdateDomainService userUpdateDomainService,
            IUserQueryDomainService userQueryDomainService)
        {
            _connectedClientManager = connectedClientManager;
            _messageSender = messageSender;
            _userUpdateDomainService = userUpdateDomainService;
            _userQueryDomainService = userQueryDomainService;

            _userQueryDomainService.GetAllUsers();
        }

        public StartOrder Order => StartOrder.AfterPersistence;

        /// <summary>
        /// The handlers fire only after Start is called. Calling Start twice subscribes each
        /// handler twice, so every event would send its message twice.
        /// </summary>
        public void Start()
        {
            _connectedClientManager.ClientOpenedProject += OnClientOpenedProject;
            _connectedClientManager.ClientClosedProject += OnClientClosedProject;
            _connectedClientManager.ClientAdded += OnClientAdded;
            _connectedClientManager.ClientRemoved += OnClientRemoved;
        }

        /// <summary>
        /// No user is known for a brand-new client, so the message is keyed by the client id
        /// instead of a user token. ProjectId is null because the client has no project open yet.
        /// </summary>
        private void OnClientAdded(object sender, ConnectedClientEventArgs e)
        {
            var message = new UserClientTokenIdRequiredTargetedMessage(
                e.ClientId,
                new ConnectedInstanceForMessagingDto
                {
                    ClientId = e.ClientId,
                    ProjectId = null
                });
            SendMessageToSubscribers(message);
        }

        private void OnClientRemoved(object sender, ConnectedClientEventArgs e)
        {
            var userTokenId = GetUserTokenByUserName(e.UserName);
            // An empty Guid means no stored user has this user name, so the online status is left
            // alone and no message is sent.
            if (userTokenId == Guid.Empty)
            {
                return;
            }

            // The user stays online while another client with the same user id is still connected.
            // For example, closing one of two sessions leaves IsOnline true; closing the last one
            // sets it false.
            if (!_connectedClientManager.GetAllClients().Any(c => c.UserId == userTokenId && c.Id != e.ClientId))
            {
                _userUpdateDomainService.SetOnlineStatus(userTokenId, false);
            }

            var message = new UserClientSessionRemovedMessage(
                userTokenId,
                new ConnectedInstanceForMessagingDto
                {
                    ClientId = e.ClientId,
                    ProjectId = null
                });
            SendMessageToSubscribers(message);
        }

        private void OnClientOpenedProject(object sender, ConnectedClientProjectEventArgs e)
        {

            // A client id the manager does not know is ignored silently, and no message is sent.
            if (!_connectedClientManager.TryGetClient(e.ClientId, out var client))
            {
                return;
            }

            var userTokenId = GetUserTokenByUserName(client.UserName);
            if (userTokenId == Guid.Empty)
            {
                return;
            }

            var message = new UserOpenedProjectMessage(
                userTokenId,
                new ConnectedInstanceForMessagingDto
                {
                    ClientId = e.ClientId,
                    ProjectId = e.ProjectId
                });
            SendMessageToSubscribers(message);
        }

        private void OnClientClosedProject(object sender, ConnectedClientProjectEventArgs e)
        {
            if (!_connectedClientManager.TryGetClient(e.ClientId, out var client))
            {
                return;
            }

            var userTokenId = GetUserTokenByUserName(client.UserName);
            if (userTokenId == Guid.Empty)
            {
                return;
            }

            var message = new UserClosedProjectMessage(
                userTokenId,
                new ConnectedInstanceForMessagingDto()
                {
                    ClientId = e.ClientId,
                    ProjectId = e.ProjectId
                });
            SendMessageToSubscribers(message);
        }

        /// <summary>
        /// Compares the four editable fields and writes only when at least one differs, so
        /// repeating a registration with identical details causes no update. Returns false for a
        /// null user or when nothing changed; otherwise returns the update service's result.
        /// </summary>
        private bool UpdateUserDetails(User user, RegisterUserDetailsConnectedDto updateDto)
        {
            if (user == null)
            {
                return false;
            }

            var changed = user.DisplayName != updateDto.DisplayName;
            changed = changed || user.EmailAddress != updateDto.EmailAddress;
            changed = changed || user.PhoneNumber != updateDto.PhoneNumber; 
            changed = changed || user.EnableOfflineMessages != updateDto.EnableOfflineMessages;

            if (!changed)
            {
                return false;
            }

            user.SetUserDetails(
                updateDto.DisplayName,
                updateDto.EmailAddress,
                updateDto.PhoneNumber, 
                updateDto.EnableOfflineMessages);
            return _userUpdateDomainService.UpdateUserDetails(user);
        }

        public bool UpdateUserDetails(RegisterUserDetailsConnectedDto dto)
        {
            // An unknown token gives a null user, which the private overload turns into false.
            var user = _userQueryDomainService.GetUser(dto.UserTokenId);
            return UpdateUserDetails(user, dto);
        }

        /// <summary>
        /// Unlike GetAllKnownUsers, this fills UserInstances from the live clients whose UserId
        /// matches the token. For example, two connected clients for the user give two instances,
        /// each with its own ProjectId.
        /// </summary>
        public ConnectedUserForMessagingDto GetKnownUser(Guid userTokenId)
        {
            var foundUser = _userQueryDomainService.GetUser(userTokenId);
            var connectedUserForMessagingDto = new ConnectedUserForMessagingDto
            {
                UserTokenId = foundUser.Id,
                Username = foundUser.UserName,
                DisplayName = foundUser.DisplayName,
                LastOnline = foundUser.LastOnline,
                IsOnline = foundUser.IsOnline,
                EmailAddress = foundUser.EmailAddress,
                PhoneNumber= foundUser.PhoneNumber,
                EnableOfflineMessages = foundUser.EnableOfflineMessages,
                OfflineEmailMessagesSentConversationIds = foundUser.OfflineEmailMessagesSentConversationIds.ToArray()
            };
            var allClientInstances = _connectedClientManager.GetAllClients()
                .Where(c => c.UserId == userTokenId)
                .ToArray();
            // When no client matches, UserInstances is an empty list rather than null.
            connectedUserForMessagingDto.UserInstances = allClientInstances.IsNullOrEmpty()
                    ? new List<ConnectedInstanceForMessagingDto>()
                    : allClientInstances.Select(i => new ConnectedInstanceForMessagingDto
                    {
                        ClientId = i.Id,
                        ProjectId = i.ProjectId
                    }).ToList();

            return connectedUserForMessagingDto;
        }

        /// <summary>
        /// The details are saved before the client lookup. An unknown clientId therefore still
        /// updates the details, but it skips the online flag, the clearing of offline ids and the
        /// broadcast.
        /// </summary>
        public void RegisterUserTokenId(RegisterUserDetailsConnectedDto userRegistrationDto, int clientId)
        {
            var userTokenId = userRegistrationDto.UserTokenId;
            var user = _userQueryDomainService.GetUser(userTokenId);

            if(user is null)
                return;

            UpdateUserDetails(user, userRegistrationDto);

            _connectedClientManager.TryGetClient(clientId, out var client);
            if (client is null)
            {
                return;
            }

            _userUpdateDomainService.SetOnlineStatus(userTokenId, true);
            // Going online empties the list of conversation ids recorded for offline emails.
            _userUpdateDomainService.ClearOfflineMessageIds(userTokenId);

            var message = new UserClientSessionAddedMessage(
                userTokenId,
                new ConnectedInstanceForMessagingDto
                {
                    ClientId = clientId,
                    ProjectId = client.ProjectId
                });
            SendMessageToSubscribers(message);
        }
        /// <summary>
        /// Scans all users for an exact user-name match. The first match wins if names repeat, and
        /// Guid.Empty is returned when nothing matches.
        /// </summary>
        private Guid GetUserTokenByUserName(string userName)
        {
            return _userQueryDomainService.GetAllUsers()
                .FirstOrDefault(u => u.UserName == userName)?.Id ?? Guid.Empty;
        }

        private User CreateUser(string userName, string windowsUserSddl)
        {
            return _userUpdateDomainService.AddUser(userName, windowsUserSddl);
        }
        /// <summary>
        /// Users are matched by Windows SDDL, not by name. An existing match returns its id even if
        /// the username differs; otherwise a new user is added with both values.
        /// </summary>
        public Guid CreateKnownUserId(string username, string windowsUserSddl)
        {
            var foundUser = _userQueryDomainService.GetAllUsers()
                .FirstOrDefault(u => u.WindowsUserSddl == windowsUserSddl);
            return foundUser?.Id ?? CreateUser(username, windowsUserSddl).Id;
        }
        /// <summary>
        /// UserInstances is always empty here; the live client instances for a user are filled only
        /// by GetKnownUser.
        /// </summary>
        public ConnectedUserForMessagingDto[] GetAllKnownUsers()
        {
            var connectedBackingUsers = _userQueryDomainService.GetAllUsers();
            return connectedBackingUsers.Select(u => new ConnectedUserForMessagingDto
            {
                UserTokenId = u.Id,
                Username = u.UserName,
                DisplayName = u.DisplayName,
                LastOnline = u.LastOnline,
                IsOnline = u.IsOnline,
                EmailAddress = u.EmailAddress,
                PhoneNumber = u.PhoneNumber,
                EnableOfflineMessages = u.EnableOfflineMessages,
                OfflineEmailMessagesSentConversationIds = u.OfflineEmailMessagesSentConversationIds.ToArray(),
                UserInstances = new List<ConnectedInstanceForMessagingDto>()
            }).ToArray();
        }

        public bool TryAddOfflineConversationId(Guid userId, Guid conversationId)
        {
            return _userUpdateDomainService.TryAddOfflineEmailMessageId(userId, conversationId);
        }

        /// <summary>
        /// CallerMemberName fills memberName with the caller's name, which gives a tag such as
        /// [ConnectedUsersManager][OnClientAdded] for the sender.
        /// </summary>
        private void SendMessageToSubscribers(
            Message message,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = "")
        {
            _messageSender.SendMessageToAllSubscribersAsync(message, $"[{nameof(ConnectedUsersManager)}][{memberName}]");
        }
    }
}
