/*
 * Runs this client's connection to the server's message subscription service. Connect builds a
 * channel and registers, Subscribe ties the client id to the current project and loads locks,
 * connected clients and project information, and Disconnect unregisters and closes. A timer set to
 * the heartbeat period and restarted by each PingMessage calls GoOffline when pings stop, and a
 * faulted channel or a ServiceCallFailedClientMessage does the same. GoOffline publishes
 * OfflineClientMessage and starts a loop that repeats Connect and Subscribe until one round
 * succeeds, then publishes OnlineClientMessage. _offlineLock and _disposed stop GoOffline from
 * starting a second loop or running after Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Diagnostics;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Messaging
{
    /// <summary>
    /// Keeps one subscription channel to the server for this client. If heartbeats stop, the
    /// channel faults or a service call fails, it goes offline and keeps retrying until it has
    /// registered and subscribed again. What the server tells every client (its alerts and
    /// broadcasts) is shown to the user as an alert.
    /// </summary>
    public class ClientMessageSubscriptionManager : IClientMessageSubscriptionManager, IDisposable, IHandle<PingMessage>, IHandle<ServiceCallFailedClientMessage>, IHandle<LinkedProjectsUpdatedMessage>,
        IHandle<ServerAlertMessage>, IHandle<WebServices.Messages.ServerBroadcast.ServerBroadcastMessage>
    {
        /// <summary>
        /// Makes a fresh service object each time CreateService runs. The result is cast to
        /// IClientChannel throughout, so the factory must return something that implements both.
        /// </summary>
        private readonly Func<IMessageSubscriptionService> _messageSubscriptionServiceFactory;
        private readonly ICurrentProject _currentProject;
        private readonly ILockManager _lockManager;
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IRecentProjectProvider _recentProjectProvider;
        private readonly IProjectInformationQueryService _projectInformationQueryService;
        private readonly ICurrentUser _currentUser;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private readonly IConnectedUsersCommandService _connectedUsersCommandService;
        /// <summary>
        /// Created disarmed with Timeout.Infinite. Connect arms it, GoOffline and Dispose disarm
        /// it, and Dispose finally sets it to null.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// The current channel: null before the first Connect and after Disconnect. CreateService
        /// replaces it and aborts the one it held.
        /// </summary>
        private IMessageSubscriptionService _messageSubscriptionService;
        /// <summary>
        /// True from GoOffline until a reconnect round succeeds. The reconnect loop runs while it
        /// stays true.
        /// </summary>
        private bool _isAttemptingToReconnect;
        /// <summary>
        /// Read by the reconnect loop on another thread, hence volatile. Dispose sets it under
        /// _offlineLock, so GoOffline's check and this write cannot interleave.
        /// </summary>
        private volatile bool _disposed;
        /// <summary>
        /// Read once at construction. It serves as both the timer's due time and its period.
        /// </summary>
        private readonly TimeSpan _heartbeat;
        private readonly object _offlineLock = new object();

        public ClientMessageSubscriptionManager(Func<IMessageSubscriptionService> messageSubscriptionServiceFactory, ICurrentProject currentProject, ILockManager lockManager, IConnectedClientManager connectedClientManager, ICurrentProjectInformationProvider currentProjectInformationProvider, IClientEventBroker clientEventBroker, IRecentProjectProvider recentProjectProvider, IProjectInformationQueryService projectInformationQueryService, ICurrentUser currentUser, IConnectedServerDetails connectedServerDetails, IConnectedUsersCommandService connectedUsersCommandService)
        {
            _heartbeat = Heartbeat.GetHeartBeat();

            _messageSubscriptionServiceFactory = messageSubscriptionServiceFactory;
            _currentProject = currentProject;
            _lockManager = lockManager;
            _connectedClientManager = connectedClientManager;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _clientEventBroker = clientEventBroker;
            _recentProjectProvider = recentProjectProvider;
            _projectInformationQueryService = projectInformationQueryService;
            _currentUser = currentUser;
            _connectedServerDetails = connectedServerDetails;
            _connectedUsersCommandService = connectedUsersCommandService;
            // The callback gets no state, and the timer stays idle until RestartTimer gives it a
            // due time.
            _timer = new Timer(_ =>
            {
                GoOffline();
            }, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Builds a new channel, aborting any previous one, then registers and stores the client id
        /// and token. The user's id on this server is known only once the server's token id is (the
        /// first registration of a session learns it): when it differs from the id registered, the
        /// client registers again under it and drops the first registration. A failure in
        /// RegisterClient propagates to the caller, so the timer is not armed.
        /// </summary>
        public void Connect()
        {
            var machineName = Environment.MachineName;
            Log.Information("Client machine '{clientMachineName}' connecting...", machineName);
            var userId = _currentUser.UserId;
            // The first registration uses the user id known at this point, which may be
            // Guid.Empty, on a channel fresh from CreateService.
            var registration = Register(CreateService(), userId);

            var serverTokenId = registration.ServerTokenId;
            _connectedServerDetails.ServerTokenId = serverTokenId;

            // The user as this server knows them (the Windows user): the server issues the user's
            // token once, and the user's privileges are then loaded for it.
            if (_currentUser.UserId == Guid.Empty)
            {
                _currentUser.SetUserId(_connectedUsersCommandService.RequestUserTokenId(new RequestUserTokenIdRequest
                {
                    ServerTokenId = serverTokenId,
                    Username = Environment.UserName,
                    WindowsUserSddl = System.Security.Principal.WindowsIdentity.GetCurrent().User?.Value
                }).TokenId);
            }

            // Example: UserId was Guid.Empty and the server issued token id T. Empty differs from
            // T, so the client registers again as T on the same channel and unregisters the first
            // client id. If the id did not change, only one registration is made.
            if (_currentUser.UserId != userId)
            {
                var firstClientId = registration.ClientId;
                registration = Register(_messageSubscriptionService, _currentUser.UserId);
                _messageSubscriptionService.UnregisterClient(new UnregisterClientRequest { ClientId = firstClientId });
            }

            // These are written only after the final registration, so a failure in the second
            // registration leaves the previous ClientId and ClientToken in place.
            _currentProject.ClientId = registration.ClientId;
            _currentProject.ClientToken = registration.Token;
            Log.Information("Client machine '{clientMachineName}' connected as client ID {connectedClientId}", machineName, registration.ClientId);

            // Privileges reload after every successful Connect, reconnects included.
            _clientEventBroker.PublishClientMessage(new CurrentUserChangedClientMessage(AuthenticationType.ActiveDirectory) { ReloadPrivileges = true });

            RestartTimer();
        }

        /// <summary>
        /// Static, so it registers on whichever channel it is given. Connect uses it on the fresh
        /// channel and again on that same channel for the second registration. MachineInformation
        /// holds one entry, the Windows version string.
        /// </summary>
        private static RegistrationResultDto Register(IMessageSubscriptionService service, Guid userId)
        {
            return service.RegisterClient(new RegisterClientRequest
            {
                MachineInformation = new List<string>(1) { SystemInformationDiagnostics.GetWindowsVersion() },
                MachineName = Environment.MachineName,
                UserId = userId,
                UserName = Environment.UserName,
            }).RegistrationResult;
        }

        /// <summary>
        /// Does nothing without a current project id. Project information is fetched first, so a
        /// null answer is logged and stops the method before any subscription. Without a client id
        /// no project subscription is sent, yet the locks, connected clients and project
        /// information below still load.
        /// </summary>
        public void Subscribe()
        {
            if (!_currentProject.Id.HasValue)
            {
                return;
            }
            var response = _projectInformationQueryService.GetProjectInformation(new GetProjectInformationRequest());
            var projectInformation = response.ProjectInformation;

            if (projectInformation is null)
            {
                Log.Error("[CMSM] ProjectInformationQueryService.GetProjectInformation() returned null - Can not subscribe to project");
                return;
            }

            // Subscribe
            if (_currentProject.ClientId.HasValue)
            {
                _messageSubscriptionService.SubscribeForProjectMessages(new SubscribeForProjectMessagesRequest () { ClientId = _currentProject.ClientId.Value, ProjectId = _currentProject.Id.Value });
            }
            // Get additional project detail
            var lockDtos = _projectInformationQueryService.GetCurrentLocks(new GetCurrentLocksRequest()).Locks;
            var clientDtos = _projectInformationQueryService.GetConnectedClients(new GetConnectedClientsRequest()).ConnectedClients;

            _lockManager.SetLocks(lockDtos);
            _connectedClientManager.SetClients(clientDtos);
            _currentProjectInformationProvider.LoadProjectInformation(projectInformation);
            var connectedServerUri = _connectedServerDetails.HostWithTransport;
            // new Uri throws for a host string that is not an absolute URI. In a reconnect round
            // that counts as a failed round, so the loop tries again.
            _recentProjectProvider.AddRecentProject(projectInformation.ProjectId, projectInformation.ProjectName, new Uri(connectedServerUri));
        }
        
        /// <summary>
        /// Sends nothing until the client has registered and holds a client id.
        /// </summary>
        public void SubscribeToLinkedProjects(HashSet<Guid> projectIds)
        {
            if (_currentProject.ClientId.HasValue)
            {
                _messageSubscriptionService.SubscribeToLinkedProjects(new SubscribeToLinkedProjectsRequest()
                {
                    ClientId = _currentProject.ClientId.Value,
                    LinkedProjectIds = new LinkedProjectsDto() { LinkedProjectIds = projectIds },
                });
            }
        }

        /// <summary>
        /// Forwards only the change. Added and Removed become hash sets, so duplicate ids collapse,
        /// and nothing is sent without a client id.
        /// </summary>
        public void Handle(LinkedProjectsUpdatedMessage message)
        {
            if (_currentProject.ClientId.HasValue)
            {
                _messageSubscriptionService.UpdateLinkedProjectSubscriptions(new UpdateLinkedProjectSubscriptionsRequest()
                {
                    ClientId = _currentProject.ClientId.Value,
                    AddedProjectIds = new LinkedProjectsDto() { LinkedProjectIds = message.Added.ToHashSet() },
                    RemovedProjectIds = new LinkedProjectsDto() { LinkedProjectIds = message.Removed.ToHashSet() },
                });
            }
        }

        /// <summary>
        /// Returns quietly when there is no channel or no client id, so Disconnect can call it in
        /// any state.
        /// </summary>
        public void UnsubscribeFromProject()
        {
            if (_messageSubscriptionService is null || !_currentProject.ClientId.HasValue)
            {
                return;
            }

            _messageSubscriptionService.UnsubscribeForProjectMessages(
                new UnsubscribeForProjectMessagesRequest { ClientId = _currentProject.ClientId.Value });
        }

        /// <summary>
        /// Unsubscribes, unregisters and closes the channel, and aborts it instead if it is faulted
        /// or the server breaks protocol. Other exceptions propagate, but the finally block still
        /// disposes the channel and clears the field, so a later CreateService finds no old channel
        /// to abort.
        /// </summary>
        public void Disconnect()
        {
            if (_messageSubscriptionService is null)
            {
                return;
            }

            // Taken before the try, so the catch and finally blocks act on the same channel.
            var clientChannel = (IClientChannel)_messageSubscriptionService;
            var machineName = Environment.MachineName;
            try
            {
                Log.Information("Client machine '{clientMachineName}' disconnecting...", machineName);

                UnsubscribeFromProject();

                if (_currentProject?.ClientId != null)
                {
                    _messageSubscriptionService?.UnregisterClient(new UnregisterClientRequest { ClientId = _currentProject.ClientId.Value });
                }

                clientChannel.Close();
            }
            catch (CommunicationObjectFaultedException)
            {
                clientChannel.Abort();
            }
            catch (ProtocolException)
            {
                clientChannel.Abort();
            }
            finally
            {
                clientChannel.Dispose();
                _messageSubscriptionService = null;
                Log.Information("Client machine '{clientMachineName}' disconnected.", machineName);
            }
        }

        /// <summary>
        /// Detaches the Faulted handler before aborting the old channel, so that channel can no
        /// longer call GoOffline. The aborted channel is not disposed as well: under Mono its Dispose
        /// (a Close) waits out the close timeout and throws, and the dead channel stayed here for
        /// every later reconnect attempt to meet again.
        /// </summary>
        private IMessageSubscriptionService CreateService()
        {
            if (_messageSubscriptionService is not null)
            {
                var clientChannel = (IClientChannel)_messageSubscriptionService;
                clientChannel.Faulted -= OnClientChannelFaulted;
                clientChannel.Abort();
            }

            _messageSubscriptionService = _messageSubscriptionServiceFactory();
            ((IClientChannel)_messageSubscriptionService).Faulted += OnClientChannelFaulted;
            return _messageSubscriptionService;
        }

        /// <summary>
        /// Repeated faults, or a fault that races the heartbeat timer, start at most one reconnect
        /// loop, because GoOffline checks and sets its flag under the lock.
        /// </summary>
        private void OnClientChannelFaulted(object sender, EventArgs eventArgs)
        {
            Log.Error($"Message subscription service channel faulted. Client will now disconnect.");
            GoOffline();
        }

        /// <summary>
        /// Reached from the timer callback, the channel's Faulted event and a
        /// ServiceCallFailedClientMessage. Under _offlineLock it returns if a loop is already
        /// running or the manager is disposed. Otherwise it marks the loop running, stops the
        /// timer, announces the offline state and hands the retry loop to
        /// TaskHelpers.RunAndCatchExceptions.
        /// </summary>
        private void GoOffline()
        {
            lock (_offlineLock)
            {
                if (_isAttemptingToReconnect || _disposed)
                {
                    return;
                }

                _isAttemptingToReconnect = true;
                
                // -1 is Timeout.Infinite for both due time and period, so no heartbeat fires until
                // RestartTimer.
                _timer.Change(-1, -1);
                _clientEventBroker.PublishClientMessage(new OfflineClientMessage());

                AttemptToReconnect();
            }
        }
        
        private void AttemptToReconnect()
        {
            TaskHelpers.RunAndCatchExceptions(() => 
            {
                // Waits 2 s before every attempt, including the first. The loop ends when an
                // attempt clears _isAttemptingToReconnect, or once the manager is disposed.
                do
                {
                    // Example: if two rounds fail and the third succeeds, about 6 s of sleep pass
                    // before the client is online, plus the time each attempt takes.
                    Thread.Sleep(2000);
                    if (_disposed)
                    {
                        break;
                    }
                    OfflineAttemptToCreateServiceAndSubscribeForMessages();
                } while (_isAttemptingToReconnect && !_disposed);
            });
        }

        /// <summary>
        /// One reconnect round. It remembers the previous client id, connects afresh, unregisters
        /// the old id on the new channel and subscribes again. The flag clears only after all of
        /// these succeed; any exception is logged and leaves it set, so the loop repeats. Example:
        /// old id A, Connect gives B and A is unregistered; if Subscribe then fails, the next round
        /// starts from B, registers C and unregisters B. A Connect that succeeds has already
        /// re-armed the timer, but its GoOffline returns at once while the flag is set.
        /// </summary>
        private void OfflineAttemptToCreateServiceAndSubscribeForMessages()
        {
            try
            {
                var clientId = _currentProject.ClientId;
                Connect();
                if (clientId != null)
                {
                    _messageSubscriptionService.UnregisterClient(new UnregisterClientRequest { ClientId = clientId.Value });    
                }
                
                Subscribe();
                _isAttemptingToReconnect = false;

                _clientEventBroker.PublishClientMessage(new OnlineClientMessage());
            }
            catch (Exception ex)
            {
                Log.Error(ex,"Error while attempting to reconnect to server.");
            }
        }

        /// <summary>
        /// The ?. covers the null that Dispose leaves in _timer.
        /// </summary>
        private void RestartTimer()
        {
            _timer?.Change(_heartbeat, _heartbeat);
        }
        
        /// <summary>
        /// A failed service call reported on the broker takes the client offline the same way a
        /// missed heartbeat does.
        /// </summary>
        public void Handle(ServiceCallFailedClientMessage clientMessage)
        {
            GoOffline();
        }

        /// <summary>
        /// Each ping pushes the next firing a full heartbeat away, so GoOffline runs only if no
        /// ping arrives within one heartbeat, and again every heartbeat while pings stay away.
        /// </summary>
        [HandleInBackground]
        public void Handle(PingMessage message)
        {
            RestartTimer();
        }

        /// <summary>
        /// A save that failed after its commit, a failed backup or access record.
        /// </summary>
        public void Handle(ServerAlertMessage message)
        {
            // Keeps the server's own severity and uses "Server" as the alert title.
            _clientEventBroker.PublishClientMessage(new DisplayAlertClientMessage("Server", message.Message, message.AlertSeverity));
        }

        /// <summary>
        /// The administrator's message to every connected client, with whom to contact.
        /// </summary>
        public void Handle(WebServices.Messages.ServerBroadcast.ServerBroadcastMessage message)
        {
            // Example: Message "Maintenance tonight" and ContactDetails "Call the helpdesk" appear
            // on two lines. Empty or whitespace contact details leave just the message.
            var text = string.IsNullOrWhiteSpace(message.ContactDetails) ? message.Message : message.Message + Environment.NewLine + message.ContactDetails;
            _clientEventBroker.PublishClientMessage(new DisplayAlertClientMessage("Server Message", text, AlertSeverity.Information));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing is false)
            {
                return;
            }

            lock (_offlineLock)
            {
                // After this, a later GoOffline returns at once, and a running loop stops at its
                // next check.
                _disposed = true;
            }

            _timer.Change(-1, -1);
            _clientEventBroker.UnSubscribe(this);
            if (_messageSubscriptionService is not null)
            {
                ((IClientChannel)_messageSubscriptionService).Faulted -= OnClientChannelFaulted;
            }
            Disconnect();

            _timer.Dispose();
            _timer = null;
        }
    }
}
