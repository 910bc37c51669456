/*
 * Exercises the connected client manager with a message sender that drops everything and a user
 * service holding one user. NewClientManager wires a real lock manager and the given interest
 * manager to that sender. Each test then adds clients, attaches opened and linked projects, and
 * removes a client. Finally it checks what the interest manager or the user's online state shows
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Infrastructure.Locking;
using Calretec.ExpertEstimation.Infrastructure.Services;
using Calretec.ExpertEstimation.Server.Features.Conversations;
using Calretec.ExpertEstimation.Server.Features.Messaging;
using Calretec.ExpertEstimation.WebServices.Messages;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    public class ConnectedClientsTests
    {
        /// <summary>
        /// Every member is a no-op or returns a completed task, so the managers under test can send
        /// messages with no transport behind them.
        /// </summary>
        private sealed class NoMessageSender : IMessageSender
        {
            public void SendMessageToClient(int clientId, Message message) { }
            public void SendMessageToAllSubscribers<T>(T message) where T : Message { }
            public Task SendMessageToAllSubscribersAsync<T>(T message, string errorLogPrefix) where T : Message => Task.CompletedTask;
            public void SendMessagesToAllSubscribers(Message[] messages) { }
            public Task SendMessagesToAllSubscribersAsync(Message[] messages, string errorLogPrefix) => Task.CompletedTask;
            public void PingAllSubscribers() { }
        }

        /// <summary>
        /// Serves both the query and the update interface from one user. Lookups match only that
        /// user's Id, and SetOnlineStatus changes the same User object the second test reads.
        /// </summary>
        private sealed class OneUser : IUserQueryDomainService, IUserUpdateDomainService
        {
            private readonly User _user;

            public OneUser(User user) { _user = user; }

            public User GetUser(Guid userId) => userId == _user.Id ? _user : null;
            /// <summary>
            /// Unknown ids are dropped, so the result can be shorter than the input; with no match
            /// it is empty.
            /// </summary>
            public User[] GetUsers(Guid[] ids) => ids.Select(GetUser).Where(u => u != null).ToArray();
            public User[] GetAllUsers() => new[] { _user };
            public User AddUser(string userName, string windowsUserSddl) => throw new NotSupportedException();
            public void AddMany(User[] users) { }
            public bool UpdateUserDetails(User updatedUser) => false;
            public void SetOnlineStatus(Guid userId, bool online) => GetUser(userId)?.SetOnlineStatus(online);
            public bool TryAddOfflineEmailMessageId(Guid userId, Guid conversationId) => false;
            public void ClearOfflineMessageIds(Guid userId) { }
        }

        private static ConnectedClientManager NewClientManager(InterestSubscriptionManager interest)
        {
            var sender = new NoMessageSender();
            // Both lazies build on the same sender instance, so the lock manager and the client
            // manager send to one sink.
            return new ConnectedClientManager(new Lazy<Domain.Locking.ILockManager>(() => new LockManager(sender)),
                new ExpertEstimation.Infrastructure.Utils.Random(), new Lazy<IMessageSender>(() => sender), interest);
        }

        [Fact]
        public void A_client_that_disconnects_with_a_project_open_releases_its_linked_project_interest()
        {
            var interest = new InterestSubscriptionManager();
            var clients = NewClientManager(interest);
            // The last argument is a user id; a fresh Guid here ties the client to no user the
            // test knows.
            var client = clients.AddClient(null, "estimator", "desk", new List<string>(), Guid.NewGuid());
            var linked = Guid.NewGuid();
            // A project is opened before linked projects are set, matching the case in the test
            // name.
            clients.UpdateConnectedClientWithOpenedProject(client.Id, Guid.NewGuid());
            clients.UpdateConnectedClientWithLinkedProjects(client.Id, new LinkedProjectsDto { LinkedProjectIds = { linked } });

            clients.RemoveClient(client);

            // Removing the client has to drop the interest it held in the linked project, or this
            // still reports one.
            Assert.False(interest.DoesInterestExistForProject(linked));
        }

        [Fact]
        public void A_user_stays_online_while_another_of_their_sessions_is_connected()
        {
            var user = new User(Guid.NewGuid(), "estimator", "S-1-5-21-1", "Estimator");
            // Marked online up front, so the assertion fails only if removing the desk session
            // turns the user offline.
            user.SetOnlineStatus(true);
            var users = new OneUser(user);
            var clients = NewClientManager(new InterestSubscriptionManager());
            // Started before any client is added, so the users manager sees both sessions from
            // their start.
            new ConnectedUsersManager(clients, new NoMessageSender(), users, users).Start();
            var desk = clients.AddClient(null, "estimator", "desk", new List<string>(), user.Id);
            // A second session for the same user, so removing only the desk still leaves one
            // connected.
            clients.AddClient(null, "estimator", "laptop", new List<string>(), user.Id);

            clients.RemoveClient(desk);

            Assert.True(user.IsOnline);
        }
    }
}
