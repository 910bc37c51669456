/*
 * Changes two kinds of security state: the server-wide configuration (server security on or off,
 * users, groups, logins, invitation codes, privilege options) and per-node configurations that
 * hold each group's privileges on a node. Server-side methods load the configuration from its
 * repository, change it through the aggregate or its managers, and pass it to UnitOfWork.Update.
 * Node methods get the node set with GetForWrite(UnitOfWork), change a node in place and raise a
 * ShardChanged domain fact instead of calling Update. A missing node id raises
 * ExpertEstimationException. Copying from an effective parent walks a child-to-parent id map built
 * from folders and projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Messages.Security;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.Security
{
    /// <summary>
    /// Holds no state of its own beyond the injected repositories and query service, so each call
    /// reloads what it changes.
    /// </summary>
    public class SecurityConfigurationUpdateDomainService : DomainServiceThatWritesAggregates, ISecurityConfigurationUpdateDomainService
    {
        private readonly IServerSecurityConfigurationRepository _serverSecurityConfigurationRepository;
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;

        /// <summary>
        /// The unit of work goes to the base class and comes back as UnitOfWork, which the node
        /// repository's GetForWrite also takes.
        /// </summary>
        public SecurityConfigurationUpdateDomainService(IUnitOfWork unitOfWork, IServerSecurityConfigurationRepository serverSecurityConfigurationRepository, INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository, IProjectFoldersRepository projectFoldersRepository, IProjectScheduleQueryDomainService projectScheduleQueryDomainService) : base(unitOfWork)
        {
            _serverSecurityConfigurationRepository = serverSecurityConfigurationRepository;
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
            _projectFoldersRepository = projectFoldersRepository;
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
        }

        /// <summary>
        /// Enable and Disable differ only in the flag passed to SetServerSecurity.
        /// </summary>
        public void EnableServerSecurity()
        {
            var config = _serverSecurityConfigurationRepository.GetConfiguration();
            config.SetServerSecurity(true);
            UnitOfWork.Update(config);
        }

        public void DisableServerSecurity()
        {
            var config = _serverSecurityConfigurationRepository.GetConfiguration();
            config.SetServerSecurity(false);
            UnitOfWork.Update(config);
        }

        public void CreateUser(string username)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            config.UsersManager.CreateUser(username);
            this.UnitOfWork.Update(config);
        }

        /// <summary>
        /// The id lookup runs first, so an unknown id reports "not found" even when the new name is
        /// also taken.
        /// </summary>
        public void RenameUser(Guid userId, string newUsername)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            var user = config.UsersManager.Users.FirstOrDefault(u => u.Id == userId);
            if (user == null)
            {
                throw new ExpertEstimationException($"User with Id {userId} not found.");
            }

            // The check skips the user being renamed, so renaming a user to their current name
            // passes. String == is ordinal and case-sensitive, so "Alice" and "alice" count as
            // different names.
            if (config.UsersManager.Users.Any(u => u.Id != userId && u.Username == newUsername))
            {
                throw new ExpertEstimationException("Username must be unique");
            }

            user.Username = newUsername;

            // The message carries both the id and the new name and is queued before the
            // configuration is passed to Update.
            UnitOfWork.QueueMessage(new UserRenamedServerMessage(userId, newUsername));

            this.UnitOfWork.Update(config);
        }

        public void RemoveUser(Guid userId)
        {
            // Wraps the id in a one-element array so a single removal shares the batch path: one
            // load, one Update.
            RemoveUsers(new[] { userId });
        }

        /// <summary>
        /// Removal goes through the aggregate's RemoveUser rather than UsersManager. An empty array
        /// still loads and updates the configuration with no change. A null array throws at the
        /// foreach before Update.
        /// </summary>
        public void RemoveUsers(Guid[] userIds)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            foreach (var userId in userIds)
            {
                config.RemoveUser(userId);
            }
            this.UnitOfWork.Update(config);
        }

        public GroupDto CreateGroup(string groupName, string apiKey)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            var securityGroup = config.GroupsManager.CreateGroup(groupName, apiKey);
            this.UnitOfWork.Update(config);

            // ApiKey in the result is the caller's argument, not a value read back from the
            // created group.
            return new GroupDto
            {
                GroupName = securityGroup.GroupName,
                Id = securityGroup.Id,
                ApiKey = apiKey
            };
        }

        public GroupDto UpdateGroupApiKey(Guid groupId, string apiKey)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            var securityGroup = config.GroupsManager.UpdateGroupApiKey(groupId, apiKey);
            this.UnitOfWork.Update(config);

            // As in CreateGroup, the returned ApiKey echoes the argument.
            return new GroupDto
            {
                GroupName = securityGroup.GroupName,
                Id = securityGroup.Id,
                ApiKey = apiKey
            };
        }

        /// <summary>
        /// Follows the same order as RenameUser: existence first, then a case-sensitive uniqueness
        /// check that ignores the group itself. No message is queued for a group rename.
        /// </summary>
        public void RenameGroup(Guid groupId, string newGroupName)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            var group = config.GroupsManager.Groups.FirstOrDefault(g => g.Id == groupId);
            if (group == null)
            {
                throw new ExpertEstimationException($"Group with Id {groupId} not found.");
            }

            if (config.GroupsManager.Groups.Any(g => g.Id != groupId && g.GroupName == newGroupName))
            {
                throw new ExpertEstimationException("Group name must be unique");
            }

            group.GroupName = newGroupName;
            this.UnitOfWork.Update(config);
        }

        public void RemoveGroup(Guid groupId)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            config.GroupsManager.RemoveGroup(groupId);
            this.UnitOfWork.Update(config);
        }

        /// <summary>
        /// All removals happen on one loaded configuration, followed by a single Update.
        /// </summary>
        public void RemoveGroups(Guid[] groupIds)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            foreach (var groupId in groupIds)
            {
                config.GroupsManager.RemoveGroup(groupId);
            }
            this.UnitOfWork.Update(config);
        }

        /// <summary>
        /// Both failure paths return the same message with one error and never call Update. Success
        /// clears the code, creates the login and then updates the configuration.
        /// </summary>
        public CreateLoginResponse CreateLoginWithInvitation(string authId, AuthenticationType authType, string invitationCode, string username)
        {
            var response = new CreateLoginResponse();

            // This check must stay ahead of the lookup. Used codes are set to null, so a null code
            // reaching FirstOrDefault would match any user whose code was already consumed.
            if (string.IsNullOrWhiteSpace(invitationCode))
            {
                response.Message = "Invitation code is invalid.";
                AddError(response, response.Message);
                return response;
            }

            var config = _serverSecurityConfigurationRepository.GetConfiguration();
            var loginUser = config.UsersManager.Users.FirstOrDefault(u => u.InvitationCode == invitationCode);
            if (loginUser == null)
            {
                response.Message = "Invitation code is invalid.";
                AddError(response, response.Message);
                return response;
            }

            //remove invitation code as it is single use only
            loginUser.InvitationCode = null;
            // Arguments go in the order username, authId, authType, then the id of the invited
            // user, which links the login to that user.
            config.LoginsManager.CreateLogin(username, authId, authType, loginUser.Id);

            // The third UserDto argument is an empty string.
            response.User = new UserDto(loginUser.Id, loginUser.Username, string.Empty, loginUser.IsAdministrator);
            this.UnitOfWork.Update(config);
            return response;
        }

        /// <summary>
        /// Replaces any existing ErrorMessages with a new one-item list, so earlier errors on the
        /// response are discarded. Each message gets a fresh Guid.
        /// </summary>
        private void AddError(ResponseBase response, string message)
        {
            response.ErrorMessages = new List<ResponseMessage> { new ResponseMessage(Guid.NewGuid(), message) };
        }

        /// <summary>
        /// Update is called even though this method only returns a value, so any change the
        /// aggregate makes while producing the code is passed on.
        /// </summary>
        public string GetInvitationCodeForUser(Guid userId)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            var invitationCode = config.GetInvitationCodeForUserId(userId);
            UnitOfWork.Update(config);
            return invitationCode;
        }

        public void SetGroupUsers(Guid groupId, Guid[] selectedUserIds)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            config.AddUsersToGroupId(groupId, selectedUserIds);
            this.UnitOfWork.Update(config);
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException if two users share the id. If the id is
        /// unknown, the administrator flag is skipped, but group assignment still runs. The
        /// returned ids come straight from AddUserIdToGroups.
        /// </summary>
        public Guid[] SetUserGroups(Guid userId, bool isAdministrator, Guid[] groupIds)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            var user = config.UsersManager.Users.SingleOrDefault(u => u.Id == userId);
            if (user != null)
            {
                user.IsAdministrator = isAdministrator;
            }

            var newGroupIds = config.AddUserIdToGroups(userId, groupIds);
            this.UnitOfWork.Update(config);
            return newGroupIds;
        }

        /// <summary>
        /// The node set is fetched for write through the unit of work. Its changes are signalled by
        /// ShardChanged, raised after the privileges are mapped to DTOs.
        /// </summary>
        public PrivilegeDto[] SetNodeGroupPrivileges(Guid nodeId, Guid groupId, Guid[] privilegeIds)
        {
            var node = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork).SecurityConfigurations
                           .SingleOrDefault(i => i.Id == nodeId);
            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }

            var groupPrivileges = node.SetGroupPrivileges(groupId, privilegeIds);
            var privilegeDtos = groupPrivileges.MapPrivilegeDtos();
            DomainFacts.Raise(new ShardChanged(node));
            return privilegeDtos;
        }

        /// <summary>
        /// The node is found by SingleOrDefault, so duplicate ids throw rather than picking one.
        /// </summary>
        public void SetNodeIsInherited(Guid nodeId, bool isInherited)
        {
            var node = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork).SecurityConfigurations
                           .SingleOrDefault(i => i.Id == nodeId);
            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }
            node.SetIsInherited(isInherited);
            DomainFacts.Raise(new ShardChanged(node));
        }

        public void RemoveGroupsFromNode(Guid nodeId, Guid[] groupIds)
        {
            var node = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork).SecurityConfigurations
                           .SingleOrDefault(i => i.Id == nodeId);
            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }
            foreach (var groupId in groupIds)
            {
                // A group that is not on the node is skipped; a removed group no longer holds any
                // privilege there.
                if (node.GroupPrivileges.Remove(groupId))
                {
                    // Each removed group gets a GroupPrivilegesChanged fact with an empty
                    // privilege list. ShardChanged is raised once after the loop, even if no group
                    // was removed.
                    DomainFacts.Raise(new GroupPrivilegesChanged(groupId, Array.Empty<Guid>()));
                }
            }
            DomainFacts.Raise(new ShardChanged(node));
        }

        /// <summary>
        /// Each id is passed to SetGroupPrivileges with a zero-length array, adding the group to
        /// the node without privileges. One ShardChanged follows the whole batch.
        /// </summary>
        public void AddGroupsToNode(Guid nodeId, Guid[] groupIds)
        {
            var node = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork).SecurityConfigurations
                           .SingleOrDefault(i => i.Id == nodeId);
            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }
            foreach (var groupId in groupIds)
            {
                node.SetGroupPrivileges(groupId, Enumerable.Empty<Guid>().ToArray());
            }
            DomainFacts.Raise(new ShardChanged(node));
        }

        /// <summary>
        /// Both nodes are looked up before either is checked, and the target is checked first, so
        /// with both missing the error names nodeId. The method returns true or throws; it never
        /// returns false.
        /// </summary>
        public bool CloneGroups(Guid nodeId, Guid donorNodeId)
        {
            var securityConfiguration = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork);
            var node = securityConfiguration.SecurityConfigurations.FirstOrDefault(i => i.Id == nodeId);
            var donorNode = securityConfiguration.SecurityConfigurations.FirstOrDefault(i => i.Id == donorNodeId);
            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }
            if (donorNode == null)
            {
                throw new ExpertEstimationException($"Node with Id {donorNodeId} not found.");
            }
            node.CloneFrom(donorNode);
            DomainFacts.Raise(new ShardChanged(node));
            return true;
        }

        public bool CloneGroupPrivilegesFromGroup(Guid nodeId, Guid groupId, Guid donorNodeId, Guid donorGroupId)
        {
            // With the same node on both sides, the work goes to the single-node variant, which
            // checks both groups on that one node.
            if (nodeId == donorNodeId)
            {
                return ClonePrivilegesBetweenTwoGroupsOnNode(nodeId, groupId, donorGroupId);
            }

            var securityConfiguration = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork);
            var node = securityConfiguration.SecurityConfigurations.FirstOrDefault(i => i.Id == nodeId);
            var donorNode = securityConfiguration.SecurityConfigurations.FirstOrDefault(i => i.Id == donorNodeId);

            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }
            if (donorNode == null)
            {
                throw new ExpertEstimationException($"Node with Id {donorNodeId} not found.");
            }

            // Checks run in this order: the target group on the target node, then the donor group
            // on the donor node. Only when both exist are privileges copied and ShardChanged
            // raised.
            if (node.GroupPrivileges.ContainsKey(groupId))
            {
                if (donorNode.GroupPrivileges.ContainsKey(donorGroupId))
                {
                    // ToArray materialises the donor's privileges into a new array before
                    // SetGroupPrivileges runs.
                    node.SetGroupPrivileges(groupId, donorNode.GetGroupPrivileges(donorGroupId).ToArray());
                    DomainFacts.Raise(new ShardChanged(node));
                }
                else
                {
                    throw new ExpertEstimationException($"Donor node does not contain group {donorGroupId}.");
                }
            }
            else
            {
                throw new ExpertEstimationException($"Node does not contain group {groupId}.");
            }

            return true;
        }

        /// <summary>
        /// Only this method calls Commit itself; the others stop at Update or at raising domain
        /// facts.
        /// </summary>
        public void SetPrivilegeAssignmentOptions(bool inheritPrivilegesWhenCopyingProjects)
        {
            var config = this._serverSecurityConfigurationRepository.GetConfiguration();
            config.UpdateInheritPrivilegesWhenCopyingProjects(inheritPrivilegesWhenCopyingProjects);
            this.UnitOfWork.Update(config);
            this.UnitOfWork.Commit();
        }

        /// <summary>
        /// Public, so it can also be called directly. Both groups must already be on the node. When
        /// groupId equals donorGroupId, ToArray takes the snapshot before the set, so the group is
        /// written back with its own privileges.
        /// </summary>
        public bool ClonePrivilegesBetweenTwoGroupsOnNode(Guid nodeId, Guid groupId, Guid donorGroupId)
        {
            var node = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork).SecurityConfigurations
                           .FirstOrDefault(i => i.Id == nodeId);
            if (node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }
            if (!node.GroupPrivileges.ContainsKey(groupId) || !node.GroupPrivileges.ContainsKey(donorGroupId))
            {
                throw new ExpertEstimationException("Groups being cloned did not exist in the node");
            }
            node.SetGroupPrivileges(groupId, node.GetGroupPrivileges(donorGroupId).ToArray());
            DomainFacts.Raise(new ShardChanged(node));
            return true;
        }

        /// <summary>
        /// Returns false, raising no fact, when the walk finds no effective parent. Otherwise it
        /// clones that node onto this one and returns true.
        /// </summary>
        public bool CopyEffectiveParentPrivilegesToNode(Guid nodeId)
        {
            var securityConfiguration = this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork);

            // ItemsById may hold a null value, so the null check is needed as well as TryGetValue.
            if (!securityConfiguration.ItemsById.TryGetValue(nodeId, out var node) || node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");
            }

            // Maps each folder id to its parent folder id.
            var folderParentIdsById = _projectFoldersRepository.GetForRead().Folders
                .ToDictionaryWithCapacity(k => k.Id, v => v.ParentId);

            // Adds project ids mapped to their folder ids, so a project's chain climbs into the
            // folder tree. For example: project P, then its folder F, then F's parent.
            folderParentIdsById.AddRange(_projectScheduleQueryDomainService.GetProjectMetaDataById().Values
                .ToDictionaryWithCapacity(k => k.Id, v => v.FolderId));

            // The walk starts at nodeId itself, not at its parent. A node that is not inherited,
            // or the Guid.Empty node, therefore resolves to itself.
            var effectiveParentNode = GetEffectiveParentNode(securityConfiguration, nodeId, folderParentIdsById);

            if (effectiveParentNode == null)
            {
                return false;
            }

            node.CloneFrom(effectiveParentNode);
            DomainFacts.Raise(new ShardChanged(node));
            return true;
        }

        public void ResetAllSecurityConfigurations()
        {
            foreach (var securityConfiguration in this._nodeSecurityConfigurationRepository.GetForWrite(this.UnitOfWork).SecurityConfigurations)
            {
                bool itemChanged;
                // The Guid.Empty node keeps its groups and loses only their privileges. Every
                // other node loses both groups and privileges.
                if (securityConfiguration.Id == Guid.Empty)
                {
                    itemChanged = securityConfiguration.ClearPrivileges();
                }
                else
                {
                    itemChanged = securityConfiguration.ClearGroupsAndPrivileges();
                }

                // ShardChanged is raised only for nodes the clear actually changed.
                if (itemChanged)
                {
                    DomainFacts.Raise(new ShardChanged(securityConfiguration));
                }
            }
        }

        /// <summary>
        /// Recurses up the parent map. It stops at the Guid.Empty node, or at the first node that
        /// is not inherited, and returns that node. It returns null when an id has no parent entry.
        /// A parent id that is missing from ItemsById throws. Trace: if P and F are inherited and
        /// F's parent is Guid.Empty, the Guid.Empty node is returned; if F is not inherited, F is
        /// returned.
        /// </summary>
        private static NodeSecurityConfiguration GetEffectiveParentNode(
            INodeSecurityConfigurations securityConfiguration,
            Guid nodeId,
            Dictionary<Guid, Guid> parentNodeIdsByNodeId)
        {
            if (!securityConfiguration.ItemsById.TryGetValue(nodeId, out var node) || node == null)
            {
                throw new ExpertEstimationException($"Node with Id {nodeId} not found.");

            }
            if (node.Id == Guid.Empty)
            {
                return node;
            }

            if (!node.IsInherited)
            {
                return node;
            }

            // Reaching an id with no parent entry means the chain ended before any non-inherited
            // node or the Guid.Empty node.
            if (!parentNodeIdsByNodeId.TryGetValue(nodeId, out var parentNodeId))
            {
                return null;
            }

            return GetEffectiveParentNode(securityConfiguration, parentNodeId, parentNodeIdsByNodeId);
        }
    }
}
