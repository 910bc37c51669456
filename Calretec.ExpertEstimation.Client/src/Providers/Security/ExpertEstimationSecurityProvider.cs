/*
 * Answers privilege questions for the current user from a cache of privilege ids kept per node. It
 * asks the security service instead when a node is not cached or the caller asks to bypass the
 * cache. Load fills the cache when a CurrentUserChangedClientMessage requests a reload, each
 * UserPrivilegesChangedMessage replaces it wholesale, and switching to AuthenticationType.None
 * empties it. Load, when security is enabled, and the privileges-changed handler publish
 * SecurityUpdatedClientMessage after refilling. Every public check returns true while security is
 * disabled, and project checks reuse the node check with the current project's id as the node.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;

using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Security;

using Serilog;

namespace Calretec.ExpertEstimation.Client.Providers.Security
{
    public class ExpertEstimationSecurityProvider : ISecurityProvider,
                                                    IHandle<CurrentUserChangedClientMessage>,
                                                    IHandle<UserPrivilegesChangedMessage>
    {
        private readonly ISecurityService _securityService;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICurrentUser _currentUser;
        private readonly ICurrentProject _currentProject;
        private bool _isLoaded;
        private bool _isSecurityEnabled;
        /// <summary>
        /// Maps a node id to the privilege ids held there, and the Guid.Empty key holds
        /// server-level privileges. A node that is present with an empty set still counts as
        /// cached, so checks on it return false without asking the server.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, HashSet<Guid>> _privilegesByNodeId = new ConcurrentDictionary<Guid, HashSet<Guid>>();
        /// <summary>
        /// True only while the privileges-changed handler runs, and read only to enrich the text of
        /// thrown errors.
        /// </summary>
        private bool _isUpdatingUserPrivilegesChanged;

        public ExpertEstimationSecurityProvider(ISecurityService securityService,
                                                IClientEventBroker clientEventBroker,
                                                ICurrentUser currentUser,
                                                ICurrentProject currentProject)
        {
            _securityService = securityService;
            _clientEventBroker = clientEventBroker;
            _currentUser = currentUser;
            _currentProject = currentProject;
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
        }

        public bool IsSecurityEnabled
        {
            get { return _isSecurityEnabled; }
        }

        /// <summary>
        /// Leaves _isLoaded and _isSecurityEnabled unchanged, so after sign-out IsLoaded can still
        /// read true while every check on an enabled server goes to the service.
        /// </summary>
        private void Clear()
        {
            _privilegesByNodeId.Clear();
        }

        private void Load()
        {
            // Reset first so IsLoaded reads false during the reload. It stays false when security
            // is disabled, because that early return also skips the final flag set and the
            // SecurityUpdated publication.
            _isLoaded = false;

            var getServerSecurityStateResponse = _securityService.GetServerSecurityState(new GetServerSecurityStateRequest());

            _isSecurityEnabled = getServerSecurityStateResponse.SecurityEnabled;

            if (!_isSecurityEnabled)
            {
                return;
            }

            var getAllUserPrivilegesForNodesResponse = _securityService.GetAllUserPrivilegesForNodes(new GetAllUserPrivilegesForNodesRequest
                                                                                                     {
                                                                                                         UserId = _currentUser.UserId
                                                                                                     });

            // Both branches clear the cache, so a user with no node privileges ends with an empty
            // cache and every later node check is sent to the server.
            if (getAllUserPrivilegesForNodesResponse.UsersPrivilegeResults.PrivilegesByNodeId.IsNullOrEmpty())
            {
                _privilegesByNodeId.Clear();
            }
            else
            {
                _privilegesByNodeId.Clear();
                foreach (var privilegesForNodeIdKvp in getAllUserPrivilegesForNodesResponse.UsersPrivilegeResults.PrivilegesByNodeId)
                {
                    // Each set is copied into a new HashSet, and a null or empty list becomes an
                    // empty set, which keeps the node cached so its checks fail locally.
                    _privilegesByNodeId.TryAdd(privilegesForNodeIdKvp.Key,
                                               privilegesForNodeIdKvp.Value.IsNullOrEmpty() ? new HashSet<Guid> { } : new HashSet<Guid>(privilegesForNodeIdKvp.Value));
                }
            }

            _isLoaded = true;
            _clientEventBroker.PublishClientMessage(new SecurityUpdatedClientMessage());
        }

        public bool HasAccessAtNode<T>(Guid nodeId, bool bypassCache) where T : Privilege
        {
            var privilegeType = typeof(T);
            return HasAccessAtNode(nodeId, privilegeType, bypassCache);
        }

        /// <summary>
        /// The disabled-security test runs before the null test, so a null privilegeType returns
        /// true while security is off.
        /// </summary>
        public bool HasAccessAtNode(Guid nodeId, Type privilegeType, bool bypassCache)
        {
            var hasAccessAtNode = false;
            PrivilegeAtNodeResponse serverResponse = null;

            try
            {
                if (!_isSecurityEnabled)
                {
                    return true;
                }

                if (privilegeType == null)
                {
                    throw new ArgumentNullException(nameof(privilegeType));
                }

                var privilegeId = privilegeType.GetPrivilegeId();

                // Example: node A cached with {P1}; checking P1 returns true and checking P2
                // returns false, with no server call in either case. An uncached node B, or
                // bypassCache set to true, goes to the service.
                if (bypassCache || !_privilegesByNodeId.ContainsKey(nodeId))
                {
                    var retryCount = 0;
                    // Up to three calls are made, but only while the service returns null. A
                    // non-null answer of false ends the loop at once and is not retried.
                    while (retryCount < 3 && serverResponse == null)
                    {
                        serverResponse = _securityService.HasPrivilegeAtNode(new HasPrivilegeAtNodeRequest
                                                                             {
                                                                                 NodeId = nodeId,
                                                                                 UserId = _currentUser.UserId,
                                                                                 PrivilegeId = privilegeId
                                                                             });
                        retryCount++;
                    }

                    // The helper always throws, so three null responses end in an
                    // ExpertEstimationException rather than a false result. That exception is not
                    // a NullReferenceException, so the catch below lets it through, as it does the
                    // ArgumentNullException above.
                    if (serverResponse == null)
                    {
                        LogHasAccessAtNodeError(null, "Server provided a null response", privilegeType?.Name ?? "Type Missing", bypassCache, serverResponse);
                    }

                    hasAccessAtNode = serverResponse?.PrivilegeAtNode ?? false;
                }
                else
                {
                    // A cache hit never falls back to the server, even when the privilege is
                    // missing from the node's set.
                    hasAccessAtNode = _privilegesByNodeId[nodeId].Contains(privilegeId);
                }
            }
            catch (NullReferenceException e)
            {
                // The helper throws, so a NullReferenceException is rethrown wrapped with the
                // provider's state and never turns into a false result.
                LogHasAccessAtNodeError(e, "", privilegeType?.Name ?? "Type Missing", bypassCache, serverResponse);
            }

            return hasAccessAtNode;
        }

        /// <summary>
        /// Never returns. It throws an ExpertEstimationException that carries the detail text, the
        /// inner message and the current flags, with ex as the inner exception, which may be null.
        /// </summary>
        private void LogHasAccessAtNodeError(Exception ex, string detailMessage, string privilegeTypeName, bool bypassCache, PrivilegeAtNodeResponse serverResponse)
        {
            throw new ExpertEstimationException($"Expert Estimation Security Provider experienced an error: {detailMessage}.\r\n {ex?.Message}.\r\nState:" +
                                                $"Is Updating Privileges: {_isUpdatingUserPrivilegesChanged}\r\n" +
                                                $"Privilege Type {privilegeTypeName}\r\n" +
                                                $"Bypass Cache: {bypassCache}\r\n" +
                                                $"Privilege Collection is null: {_privilegesByNodeId == null}\r\n" +
                                                $"Server Response is null: {serverResponse == null}",
                                                ex);
        }

        public bool HasAccessForCurrentProject<T>() where T : Privilege
        {
            return HasAccessForCurrentProject(typeof(T));
        }

        public bool HasAccessForCurrentProject(Type privilegeType)
        {
            if (!_isSecurityEnabled)
            {
                return true;
            }

            if (privilegeType == null)
            {
                throw new ArgumentNullException(nameof(privilegeType));
            }

            // With no current project id the answer is false without any server call. Otherwise
            // the project id is checked as a node, always through the cache.
            return _currentProject.Id.HasValue && HasAccessAtNode(_currentProject.Id.Value, privilegeType, false);
        }

        public bool HasAccessForServerPrivilege<T>(T privilegeType) where T : Type
        {
            var hasAccessForServerPrivilege = false;
            PrivilegeAtNodeResponse serverResponse = null;

            try
            {
                if (!_isSecurityEnabled)
                {
                    return true;
                }

                if (privilegeType == null)
                {
                    throw new ArgumentNullException(nameof(privilegeType));
                }

                var privilegeId = privilegeType.GetPrivilegeId();

                // An empty privilege id is rejected with false before any cache or server lookup.
                if (privilegeId == Guid.Empty)
                {
                    return false;
                }

                // Server privileges are cached under the Guid.Empty node. When that key is absent,
                // one call is made with no retry, and a null response raises a
                // NullReferenceException that reaches the catch below.
                if (!_privilegesByNodeId.ContainsKey(Guid.Empty))
                {
                    serverResponse = _securityService.HasServerPrivilege(new HasServerPrivilegeRequest
                                                                         {
                                                                             UserId = _currentUser.UserId,
                                                                             ServerPrivilegeId = privilegeId
                                                                         });
                    hasAccessForServerPrivilege = serverResponse.PrivilegeAtNode;
                }
                else
                {
                    hasAccessForServerPrivilege = _privilegesByNodeId[Guid.Empty].Contains(privilegeId);
                }
            }
            catch (NullReferenceException e)
            {
                // Wraps and rethrows. Unlike the node check's error, this message carries no
                // detail text or bypass flag.
                throw new ExpertEstimationException($"Expert Estimation Security Provider experienced an error: {e.Message}.\r\nState:" +
                                                    $"Is Updating Privileges: {_isUpdatingUserPrivilegesChanged}\r\n" +
                                                    $"Privilege Type privilegeType\r\n" +
                                                    $"Privilege Collection is null: {_privilegesByNodeId == null}\r\n" +
                                                    $"Server Response is null: {serverResponse == null}",
                                                    e);
            }

            return hasAccessForServerPrivilege;
        }

        public void Handle(CurrentUserChangedClientMessage message)
        {
            // Signing out only empties the cache. Any other authentication reloads from the server
            // only when ReloadPrivileges is set, and otherwise keeps the existing cache.
            switch (message.AuthenticationType)
            {
                case AuthenticationType.None:
                    Clear();
                    break;
                default:
                    if (message.ReloadPrivileges)
                    {
                        Load();
                    }

                    break;
            }
        }

        public void Handle(UserPrivilegesChangedMessage message)
        {
            _isUpdatingUserPrivilegesChanged = true;
            _privilegesByNodeId.Clear();

            // The message's flag replaces the value Load read from the server, while _isLoaded is
            // left unchanged.
            _isSecurityEnabled = message.IsSecurityEnabled;

            if (!message.UserPrivilegesForNodeId.IsNullOrEmpty())
            {
                foreach (var userPrivilegesDto in message.UserPrivilegesForNodeId)
                {
                    var privileges = userPrivilegesDto.UserPrivileges;
                    // TryAdd keeps the first set when a NodeId repeats. Each set is stored as the
                    // message supplies it rather than copied as in Load.
                    _privilegesByNodeId.TryAdd(userPrivilegesDto.NodeId, privileges);
                }

                var totalNodes = message.UserPrivilegesForNodeId.Length;
                // Example: two nodes holding 3 and 5 privileges give an average of 4.
                var averagePrivilegeCount = message.UserPrivilegesForNodeId.Average(n => n.UserPrivileges.Count);

                Log.Debug("[EESP] - {NodeCount} nodes have had on average {AveragePrivilegeCount} Privileges loaded.", totalNodes, averagePrivilegeCount);
            }
            else
            {
                Log.Debug("[EESP] - Privileges have changed and there is none... Cleansing the privileges");
            }

            // Published whether or not any privileges arrived, so listeners also react to an
            // emptied cache.
            _clientEventBroker.PublishClientMessage(new SecurityUpdatedClientMessage());
            _isUpdatingUserPrivilegesChanged = false;
        }
    }
}
