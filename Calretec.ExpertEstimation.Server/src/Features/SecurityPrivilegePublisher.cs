/*
 * Queues a privilege-changed message for every connected client, grouped by user id. Clients with
 * an empty user id get an empty privilege list. For other users, when server security is enabled,
 * privileges come from the user's groups, resolved against node security configurations and a
 * parent-id map that are loaded at most once per call and shared by all users. When security is
 * disabled, logged-in users also get an empty list, and each message carries the enabled flag.
 * Messages are queued on the given unit of work, not sent here.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Messages.Security;
using Calretec.ExpertEstimation.WebServices.Messages.Security.NestedCollectionDtos;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Features
{
	public class SecurityPrivilegePublisher : ISecurityPrivilegePublisher
	{
		private readonly IConnectedClientManager _connectedClientManager;
		private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
		private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;
		private readonly IServerSecurityConfigurationRepository _serverSecurityConfigurationRepository;

		public SecurityPrivilegePublisher(
			IConnectedClientManager connectedClientManager,
			ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
			INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository,
			IServerSecurityConfigurationRepository serverSecurityConfigurationRepository)
		{
			_connectedClientManager = connectedClientManager;
			_securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
			_nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
			_serverSecurityConfigurationRepository = serverSecurityConfigurationRepository;
		}

		public void PublishUserPrivilegeMessages(Domain.Interfaces.IUnitOfWork unitOfWork)
		{
			var serverSecurityConfiguration = _serverSecurityConfigurationRepository.GetConfiguration();
			var securityEnabled = serverSecurityConfiguration.IsSecurityEnabled;
			// Both lookups stay null until the first logged-in user is handled with security
			// enabled, so neither is read when no such user is connected.
			var allNodeSecurityConfigurations = default(System.Collections.Generic.IDictionary<Guid, Domain.Entities.SecurityConfigurationAggregate.NodeSecurityConfiguration>);
			var allParentIdsByIds = default(System.Collections.Generic.Dictionary<Guid, Guid>);

			// Checked once per call so each message skips the logging work when verbose output is
			// off.
			var verboseLoggingEnabled = Log.IsEnabled(Serilog.Events.LogEventLevel.Verbose);

			// The grouping is materialised into an array before any message is queued.
			foreach (var group in _connectedClientManager.GetAllClients().GroupBy(client => client.UserId).ToArray())
			{
				var userId = group.Key;
				var clients = group.ToArray();

				// An empty user id marks a client that is not logged in.
				if (userId == Guid.Empty)
				{
					SendPrivilegesToNonLoggedInUsers(unitOfWork, clients, securityEnabled);
				}
				else
				{
					var dtos = default(UserPrivilegesDto[]);
					if (securityEnabled)
					{
						#region Lookup All Needed Resources
						if (allNodeSecurityConfigurations == null)
							allNodeSecurityConfigurations = ((Interfaces.IShardOwner<Domain.Entities.SecurityConfigurationAggregate.NodeSecurityConfiguration>)_nodeSecurityConfigurationRepository.GetForRead()).ItemsById;

						if (allParentIdsByIds == null)
							allParentIdsByIds = _securityConfigurationQueryDomainService.GetParentNodeIdsByNodeId();
						#endregion

						var relevantGroupIds = serverSecurityConfiguration.GroupsManager.GetGroupIdsForUserId(userId);
						dtos = _securityConfigurationQueryDomainService.GetAllUserPrivilegesForGroups(relevantGroupIds, allNodeSecurityConfigurations, allParentIdsByIds);
					}

					// Null when security is disabled or the query returns null; an empty array
					// keeps every message's privilege list non-null.
					if (dtos == null)
					{
						dtos = new UserPrivilegesDto[0];
					}

					foreach (var client in clients)
					{
						// Every client of the same user receives the same privilege array
						// instance.
						var message = new UserPrivilegesChangedMessage(client.UserId, dtos, securityEnabled) { ClientId = client.Id };

						LogVerbose(verboseLoggingEnabled, message);

						unitOfWork.QueueMessage(message);
					}
				}
			}
		}

		private static void LogVerbose(bool verboseLoggingEnabled, UserPrivilegesChangedMessage message)
		{
			if (verboseLoggingEnabled)
			{
				var nodeCount = message.UserPrivilegesForNodeId.Length;
				// Average throws on an empty sequence, so the Any guard returns 0 when no node has
				// privileges. Example: nodes holding 2 and 4 privileges give an average of 3.
				var averagePrivilegeCount = message.UserPrivilegesForNodeId.Any(k => k.UserPrivileges.Any()) ? message.UserPrivilegesForNodeId.Average(n => n.UserPrivileges.Count) : 0;
				Log.Verbose("[SPP] - Sending {NodeCount} privileges to Client {ClientId} with average privilege count of {AveragePrivCount}", nodeCount, message.ClientId, averagePrivilegeCount);
			}
		}

		private static void SendPrivilegesToNonLoggedInUsers(Domain.Interfaces.IUnitOfWork unitOfWork, IConnectedClient[] clients, bool securityEnabled)
		{
			//blank out all users privileges when we're not logged in - this ensures we're not actively displaying content/features that we can no longer see
			foreach (var client in clients)
			{
				// Each client gets its own empty array, while the security flag is still passed
				// through.
				var message = new UserPrivilegesChangedMessage(client.UserId, new UserPrivilegesDto[0], securityEnabled) { ClientId = client.Id };
				unitOfWork.QueueMessage(message);
			}
		}

	}
}
