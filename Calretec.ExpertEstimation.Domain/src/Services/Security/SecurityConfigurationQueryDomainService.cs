/*
 * Answers read-only security queries against a server security configuration (groups, users,
 * logins, API keys, switches) and a set of node security configurations keyed by folder or project
 * id. A node's effective privileges come from its own group assignments, or, when the node is
 * marked inherited, from the nearest ancestor that is not inherited. Ancestors are found through a
 * parent map built by GetParentNodeIdsByNodeId or similar code, in which folders map to their
 * parent folder and projects map to their containing folder. Several public helpers take these
 * dictionaries as arguments so callers can build them once and reuse them across many nodes; the
 * per-user queries build them themselves on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Security;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Messages.Security.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.Services.Security;

public class SecurityConfigurationQueryDomainService : DomainService, ISecurityConfigurationQueryDomainService
{
    private readonly IServerSecurityConfigurationRepository _serverSecurityConfigurationRepository;
    private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;
    private readonly IProjectRepository _projectRepository;
    private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
    private readonly IProjectFoldersRepository _projectFoldersRepository;
    private readonly IServerConfigurationDomainService _serverConfigurationDomainService;
    private readonly ApiPrivileges _apiPrivileges;

    public SecurityConfigurationQueryDomainService(IServerSecurityConfigurationRepository serverSecurityConfigurationRepository,
        INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository, IProjectRepository projectRepository, IProjectScheduleQueryDomainService projectScheduleQueryDomainService,IProjectFoldersRepository projectFoldersRepository,  IServerConfigurationDomainService serverConfigurationDomainService, ApiPrivileges apiPrivileges)
    {
        _serverSecurityConfigurationRepository = serverSecurityConfigurationRepository;
        _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        _projectRepository = projectRepository;
        _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
        _projectFoldersRepository = projectFoldersRepository;
        _serverConfigurationDomainService = serverConfigurationDomainService;
        _apiPrivileges = apiPrivileges;
    }

    /// <summary>
    /// Returns null when no group carries the key; otherwise only the id, name and key are copied
    /// into the DTO.
    /// </summary>
    public GroupDto GetGroupByApiKey(string apiKey)
    {
        var group = _serverSecurityConfigurationRepository.GetConfiguration().GroupsManager.GetGroupByApiKey(apiKey);
        if (group == null)
        {
            return null;
        }
        return new GroupDto { Id = group.Id, GroupName = group.GroupName, ApiKey = group.ApiKey };
    }

    public bool? IsApiKeyValidationEnabled()
    {
        // The null-conditional makes the result null when no server configuration is returned, so
        // callers get three states: enabled, disabled or unknown.
        return _serverConfigurationDomainService.GetServerConfiguration()?.ApiKeysEnabled;
    }

    public ServerPrivilegeAssignmentOptionsResponse GetServerPrivilegeAssignmentOptions()
    {
        var config = _serverSecurityConfigurationRepository.GetConfiguration();
        return new ServerPrivilegeAssignmentOptionsResponse
        {
            InheritPrivilegesWhenCopyingProjects = config.InheritPrivilegesWhenCopyingProjects
        };
    }

    public GetServerSecurityStateResponse GetServerSecurityState()
    {
        var serverSecurityConfiguration = _serverSecurityConfigurationRepository.GetConfiguration();
        return new GetServerSecurityStateResponse
        {
            SecurityEnabled = serverSecurityConfiguration.IsSecurityEnabled
        };
    }

    public NodePrivilegesInheritedResponse AreNodePrivilegesInherited(Guid nodeId)
    {
        // TryGetValue leaves node null when nodeId has no configuration, so an unknown node is
        // reported as not inherited.
        _nodeSecurityConfigurationRepository.GetForRead().SecurityConfigurations.ToDictionaryWithCapacity(i => i.Id, i => i).TryGetValue(nodeId, out var node);
        return new NodePrivilegesInheritedResponse
        {
            NodePrivilegesInherited = node != null && node.IsInherited
        };
    }

    /// <summary>
    /// Yields a PrivilegeAtNodeResponse whose PrivilegeAtNode answers whether the user holds
    /// privilegeId on nodeId once inheritance is resolved.
    /// </summary>
    public PrivilegeAtNodeResponse HasPrivilegeAtNode(Guid userId, Guid nodeId, Guid privilegeId)
    {

        // With security switched off, every privilege is granted and no node data is read.
        if (!_serverSecurityConfigurationRepository.GetConfiguration().IsSecurityEnabled)
        {
            return new PrivilegeAtNodeResponse{PrivilegeAtNode = true};
        }

        // Resolves the privilege for every node at once, then reads one entry. For example, if the
        // user's group G has privilege P on non-inherited folder F and inherited node N has F as
        // parent, the map holds N -> true.
        Dictionary<Guid, bool> privilegesByNodeIds = GetEffectivePrivilegeForAllNodes(userId, privilegeId);
        if (privilegesByNodeIds.IsNullOrEmpty())
        {
            return new PrivilegeAtNodeResponse { PrivilegeAtNode = false };
        }

        // A node with no security configuration is missing from the map and is treated as not
        // granted.
        bool valid = privilegesByNodeIds.ContainsKey(nodeId) && privilegesByNodeIds[nodeId];
           
        return new PrivilegeAtNodeResponse { PrivilegeAtNode = valid };
    }

    public IsUserAdministratorResponse IsUserAdministrator(string authId, AuthenticationType authType)
    {
        var config = _serverSecurityConfigurationRepository.GetConfiguration();
        // The first login matching both authentication type and id decides which user is checked;
        // no login means not an administrator.
        var login = config.LoginsManager.Logins.FirstOrDefault(l => l.AuthType == authType && l.AuthenticationId == authId);
        if (login == null)
        {
            return new IsUserAdministratorResponse {IsUserAdministrator = false};
        }
        // SingleOrDefault throws if two users share the id, and yields false when the login points
        // to a user that no longer exists.
        var user = config.UsersManager.Users.SingleOrDefault(u => u.Id == login.UserId);
        return new IsUserAdministratorResponse {IsUserAdministrator = user != null && user.IsAdministrator};
    }

    public UserDto[] GetUsers()
    {
        return _serverSecurityConfigurationRepository.GetConfiguration().UsersManager.Users.Select(u => new UserDto(u.Id,u.Username, u.InvitationCode, u.IsAdministrator)).ToArray();
    }

    public string[] GetAllApiKeys()
    {
        // Groups whose key is null, empty or whitespace are left out, so the array can be shorter
        // than the group list.
        return _serverSecurityConfigurationRepository.GetConfiguration().GroupsManager.Groups
            .Where(g => !string.IsNullOrWhiteSpace(g.ApiKey)).Select(g => g.ApiKey).ToArray();
    }

    public GroupDto[] GetGroups()
    {
        return _serverSecurityConfigurationRepository.GetConfiguration().GroupsManager.Groups.Select(g => new GroupDto { GroupName = g.GroupName, Id = g.Id, ApiKey = g.ApiKey }).ToArray();
    }

    public UserDto[] GetUsersForGroup(Guid id)
    {
        // load once to keep config stable
        var config = _serverSecurityConfigurationRepository.GetConfiguration();

        // Single throws when no group, or more than one group, has this id.
        var userIds = config.GroupsManager.Groups.Single(g => g.Id == id).Users;

        return config.UsersManager.Users
            .Where(u => userIds.Contains(u.Id))
            .Select(u => new UserDto(u.Id, u.Username, u.InvitationCode, u.IsAdministrator))
            .ToArray();
    }

    /// <summary>
    /// Reports UserNotFound when no login matches, and NoPrivileges when the user belongs to no
    /// group. Otherwise User is filled and Result keeps the value LoginResponse starts with.
    /// </summary>
    public LoginResponse GetUserByLogin(string authenticationId, AuthenticationType authenticationType)
    {
        var config = _serverSecurityConfigurationRepository.GetConfiguration();
        var loginResponse = new LoginResponse();
        var login = config.LoginsManager.Logins.FirstOrDefault(l => l.AuthType == authenticationType && l.AuthenticationId == authenticationId);
        if (login == null)
        {
            loginResponse.Result = LoginResult.UserNotFound;
            return loginResponse;
        }

        bool isInGroup = config.GroupsManager.Groups.Any(g => g.Users.Contains(login.UserId));
        if (isInGroup)
        {
            // First throws if a group lists the user id but the user list does not contain it.
            var user = config.UsersManager.Users.First(u => u.Id == login.UserId);
            loginResponse.User = new UserDto(user.Id, user.Username, user.InvitationCode, user.IsAdministrator);
        }
        else
        {
            loginResponse.Result = LoginResult.NoPrivileges;
        }
        return loginResponse;
    }

    public GroupDto[] GetGroupsForUser(Guid id)
    {
        // The DTOs carry only id and name; ApiKey is not copied here, unlike GetGroups.
        return _serverSecurityConfigurationRepository.GetConfiguration().GroupsManager.Groups.Where(g => g.Users.Contains(id)).Select(g => new GroupDto { Id = g.Id, GroupName = g.GroupName }).ToArray();
    }

    private Guid[] GetGroupIdsForUserId(Guid userId)
    {
        return _serverSecurityConfigurationRepository.GetConfiguration().GroupsManager.Groups.Where(g => g.Users.Contains(userId)).Select(g => g.Id).ToArray();
    }

    /// <summary>
    /// Unions the privileges assigned directly on this node to each of the given groups, with
    /// duplicates removed; it does not look at IsInherited or at any parent. A null node gives an
    /// empty array.
    /// </summary>
    private Guid[] GetEffectivePrivilegesFromGroups(INodeSecurityConfiguration nodeConfig, Guid[] associatedGroupIds)
    {
        if (nodeConfig == null)
        {
            return [];
        }

        var effectivePrivileges = new List<Guid>();
        foreach (var groupId in associatedGroupIds)
        {
            effectivePrivileges.AddRange(nodeConfig.GetGroupPrivileges(groupId));
        }
        return effectivePrivileges.Distinct().ToArray();
    }

    public PrivilegeDto[] GetNodeGroupPrivileges(Guid nodeId, Guid groupId)
    {
        // SingleOrDefault throws on duplicate node ids; an unknown node gives an empty privilege
        // list.
        var node = _nodeSecurityConfigurationRepository.GetForRead().SecurityConfigurations.SingleOrDefault(i => i.Id == nodeId);
        var privileges = node?.GetGroupPrivileges(groupId) ?? [];
         
        return privileges.MapPrivilegeDtos();
    }

    /// <summary>
    /// Returns an empty array when the folder has no entry in nodesById, or a null entry, or when
    /// it is inherited and has no entry in parentFolderIdsByFolderIds. A non-inherited folder
    /// yields the union of the given groups' direct privileges on it.
    /// </summary>
    public Guid[] GetEffectivePrivilegesFromFolder(ProjectFolder folder, Guid[] associatedGroupIds, Dictionary<Guid, ProjectFolder> parentFolderIdsByFolderIds, Dictionary<Guid, NodeSecurityConfiguration> nodesById)
    {
        if (!nodesById.ContainsKey(folder.Id))
        {
            return [];
        }

        var nodeConfig = nodesById[folder.Id];

        if (nodeConfig == null)
        {
            return [];
        }

        if (nodeConfig.IsInherited)
        {
            //Folders are always part of a project folder hierarchy. No need to check for project nodeIds here.
            if (!parentFolderIdsByFolderIds.ContainsKey(folder.Id))
            {
                return [];
            }

            var parentFolder = parentFolderIdsByFolderIds[folder.Id];
            return GetEffectivePrivilegesFromFolder(parentFolder, associatedGroupIds,parentFolderIdsByFolderIds,nodesById );
        }

        return GetEffectivePrivilegesFromGroups(nodeConfig, associatedGroupIds);
    }
    /// <summary>
    /// Resolves the user's privileges on a project, either from its own assignments or, when it
    /// inherits, from its containing folder.
    /// </summary>
    public PrivilegeDto[] GetProjectUserPrivileges(Guid projectId, Guid userId)
    {
        var nodeConfigsById = _nodeSecurityConfigurationRepository.GetForRead().SecurityConfigurations.ToDictionaryWithCapacity(i => i.Id, i => i);;
        if (!nodeConfigsById.TryGetValue(projectId, out var nodeConfig))
        {
            return []; //No node configuration exists for the project.
        }

        // The user's groups are computed once and passed down, so the folder walk does not look
        // them up again.
        var associatedGroupIds = GetGroupIdsForUserId(userId);
        if (!nodeConfig.IsInherited)
        {
            //The project does not inherit effective privileges from its containing folder.
            return GetEffectivePrivilegesFromGroups(nodeConfig, associatedGroupIds).MapPrivilegeDtos();
        }

        //The project inherits effective privileges from the containing folder. Get the containing folder of the effective node.
        var projectInConstructionView = _projectRepository.GetForRead(projectId, false);
        // The dictionary maps each folder id to its ProjectFolder object, and is later passed to
        // GetEffectivePrivilegesFromFolder as parentFolderIdsByFolderIds.
        var parentFolderIdsByFolderIds = _projectFoldersRepository.GetForRead().Folders.ToDictionaryWithCapacity(i => i.Id, i => i);
           
        //Add root folder that is sometimes not in repository
        if (!parentFolderIdsByFolderIds.ContainsKey(ProjectFolder.RootFolderId))
        {
            // Without this entry, a project placed directly in the root folder would make the
            // lookup on the next line throw.
            parentFolderIdsByFolderIds.Add(ProjectFolder.RootFolderId, new ProjectFolder(ProjectFolder.RootFolderId,"Root",Guid.Empty));
        }
        // The indexer throws if the project's FolderId is neither a stored folder nor the root.
        return GetEffectivePrivilegesFromFolder(parentFolderIdsByFolderIds[projectInConstructionView.FolderId], associatedGroupIds, parentFolderIdsByFolderIds, nodeConfigsById).MapPrivilegeDtos();
    }

    /// <summary>
    /// Lists the ids of non-container nodes for which the user's effective privileges include the
    /// open-project privilege.
    /// </summary>
    public Guid[] GetProjectsAvailableToUser(Guid userId)
    {
        var nodeConfigsById = _nodeSecurityConfigurationRepository.GetForRead();
        var openProjectsPrivilegeId = typeof(OpenProjectPrivilege).GetPrivilegeId();
        //All nodes the user can access for opening a project.
        var canOpenProjectByNodeId = GetEffectivePrivilegeForAllNodes(userId, openProjectsPrivilegeId)
            .ToDictionaryWithCapacity(i => i.Key, v => v.Value);

        // The indexer throws for any non-container node that is missing from the map built above.
        return nodeConfigsById.SecurityConfigurations
            .Where(node => !node.IsContainerNode).Where(node => canOpenProjectByNodeId[node.Id])
            .Select(node => node.Id).ToArray();
    }

    /// <summary>
    /// Only projects returned by GetAllProjects appear in the result, so a configured node without
    /// a matching project is dropped.
    /// </summary>
    public IDictionary<Guid, IProjectAccessMetadata> GetProjectsAvailableToGroupMetadata(Guid groupId, Guid endPointPriviligeId)
    {
        //Get all nodes
        var configsById = _nodeSecurityConfigurationRepository.GetForRead().ItemsById;

        //Get all folders for passing into parentById
        var folders = _projectFoldersRepository.GetForRead().Folders;

        //Get all projects for passing into parentById
        var allProjects = _projectScheduleQueryDomainService.GetAllProjects();

        //Get all associated parentIds of the folders and projects
        var parentById = folders.ToDictionaryWithCapacity(f => f.Id, f => f.ParentId);
        // Project entries are written with the indexer after the folder entries, so a project id
        // that is also a folder id ends up mapped to the project's folder.
        Array.ForEach(allProjects, p => parentById[p.Id] = p.FolderId);

        //Get all Containers and nodes to which a group has privileges directly and via inheritance 
        var groupProjects = new HashSet<Guid>(configsById.Values.Where(cfg => !cfg.IsContainerNode && GetEffectivePrivilegesForGroupNode(cfg.Id, groupId, configsById, parentById).Contains(endPointPriviligeId)).Select(cfg => cfg.Id));
           
            return allProjects
            .Where(p => groupProjects.Contains(p.Id))
            .ToDictionary(k => k.Id, v => (IProjectAccessMetadata)new ProjectAccessMetadata(v));
    }

    /// <summary>
    /// Walks up from nodeId while nodes are inherited and returns the group's direct privileges on
    /// the first non-inherited node. It returns an empty set when a node has no configuration or an
    /// inherited node has no parent entry.
    /// </summary>
    private HashSet<Guid> GetEffectivePrivilegesForGroupNode(Guid nodeId, Guid groupId, IDictionary<Guid, NodeSecurityConfiguration> configsById, Dictionary<Guid, Guid> parentMap)
    {
        if (!configsById.TryGetValue(nodeId, out var node))
        {
            return new HashSet<Guid>();
        }
            if (!node.IsInherited)
            {
                return new HashSet<Guid>(node.GetGroupPrivileges(groupId));
            }
            if (!parentMap.TryGetValue(nodeId, out var parentId))
        {
            return new HashSet<Guid>();
        }

        return GetEffectivePrivilegesForGroupNode(parentId, groupId, configsById, parentMap);
    }

    /// <summary>
    /// Short-circuits to true when security is off, so the per-node privilege resolution runs only
    /// when it matters.
    /// </summary>
    public CanOpenProjectResponse CanOpenProject(Guid userId, Guid projectId)
    {
        var serverSecurityConfiguration = _serverSecurityConfigurationRepository.GetConfiguration();
        return new CanOpenProjectResponse
        {
            CanOpenProject = !serverSecurityConfiguration.IsSecurityEnabled || GetProjectsAvailableToUser(userId).Contains(projectId)
        };
    }

    public IEnumerable<Guid> GetGroupIdsForNode(Guid nodeId)
    {
        var node = _nodeSecurityConfigurationRepository.GetForRead().SecurityConfigurations
            .FirstOrDefault(i => i.Id == nodeId);
        // Only groups with an entry in the node's GroupPrivileges map are returned; an unknown
        // node gives an empty sequence.
        return node?.GroupPrivileges.Keys ?? Array.Empty<Guid>();
    }

    /// <summary>
    /// Reduces each node's full privilege set to one flag. For example, a node whose effective set
    /// is {P1, P2} maps to true for P2 and to false for P3.
    /// </summary>
    public Dictionary<Guid, bool> GetEffectivePrivilegeForAllNodes(Guid userId, Guid privilegeId)
    {
        return GetAllUserPrivilegesForNodes(userId).ToDictionaryWithCapacity(k=> k.Key, v => v.Value.Contains(privilegeId));
    }

    
    /// <summary>
    /// Does the same per-node resolution as GetAllUserPrivilegesForNodes, but keeps only the ids of
    /// nodes whose effective set contains the target privilege.
    /// </summary>
    public HashSet<Guid> GetNodesWithPrivilege(Guid userId, Guid targetPrivilegeId)
    {
        var userGroupIds = GetGroupIdsForUserId(userId);

        var parentByClonedIds = GetParentNodeIdsByNodeId();

        var allNodes = _nodeSecurityConfigurationRepository.GetForRead().ItemsById;

        var nodesWithPrivilege = new HashSet<Guid>();

        foreach (var nodeEntry in allNodes)
        {
            var node = nodeEntry.Value;
            var effectivePrivileges = GetEffectivePrivilegesForNode(node, userGroupIds, allNodes, parentByClonedIds);

            if (effectivePrivileges.Contains(targetPrivilegeId))
            {
                nodesWithPrivilege.Add(node.Id);
            }
        }

        return nodesWithPrivilege;
    }


    /// <summary>
    /// Unlike the other per-node queries, this one reads only the privileges assigned directly on
    /// each container and ignores IsInherited. Every container gets an entry, even when the user's
    /// groups hold nothing there, in which case the set is empty.
    /// </summary>
    public Dictionary<Guid, HashSet<Guid>> GetAllUserPrivilegesByContainerNodeId(Guid userId)
    {
        var userGroupIds = GetGroupIdsForUserId(userId);

        var containerNodes = _nodeSecurityConfigurationRepository.GetForRead()
            .SecurityConfigurations
            .Where(i => i.IsContainerNode)
            .ToList();

        var result = new Dictionary<Guid, HashSet<Guid>>();

        foreach (var container in containerNodes)
        {
            // Groups that have privileges directly on this calvetro container
            var groupIdsForNode = GetGroupIdsForNode(container.Id).ToList();

            var privilegesUnionForContainer = new HashSet<Guid>();

            foreach (Guid userGroupId in userGroupIds)
            {
                if (!groupIdsForNode.Contains(userGroupId))
                {
                    continue;
                }

                // Each call reads the node repository again and searches the configurations for
                // this container.
                var privilegesForGroupOnNode = GetNodeGroupPrivileges(container.Id, userGroupId);

                if (!privilegesForGroupOnNode.IsNullOrEmpty())
                {
                    var privilegeIds = privilegesForGroupOnNode
                        .Select(p => p.Id)
                        .ToHashSet();

                    privilegesUnionForContainer.UnionWith(privilegeIds);
                }
            }

            result.Add(container.Id, privilegesUnionForContainer);
        }

        return result;
    }

    /// <summary>
    /// Builds the parent map and the user's group list once, then resolves every node against them,
    /// giving one entry per node in ItemsById.
    /// </summary>
    public Dictionary<Guid, HashSet<Guid>> GetAllUserPrivilegesForNodes(Guid userId)
    {
 
        var groupIds = GetGroupIdsForUserId(userId);
        var parentNodeByNodeIds = GetParentNodeIdsByNodeId();
        var nodesByNodeId = _nodeSecurityConfigurationRepository.GetForRead().ItemsById;
        var result = new Dictionary<Guid, HashSet<Guid>>();

        foreach (var node in nodesByNodeId)
        {
            var effectivePrivileges = GetEffectivePrivilegesForNode(node.Value, groupIds, nodesByNodeId, parentNodeByNodeIds);
            result.Add(node.Key, effectivePrivileges);
        }
        return result;
    }

    /// <summary>
    /// Returns the privileges the node reports for the given groups when it is not inherited;
    /// otherwise it recurses to the parent node. For example, with project P inherited, folder F
    /// inherited and folder G not inherited, the chain P -&gt; F -&gt; G returns G's privileges for
    /// the groups.
    /// </summary>
    public HashSet<Guid> GetEffectivePrivilegesForNode(NodeSecurityConfiguration node, Guid[] groupIds, IDictionary<Guid, NodeSecurityConfiguration> nodesByNodeId,
        Dictionary<Guid, Guid> parentNodeByNodeIds)
    {
        if (node == null)
        {
            return new HashSet<Guid>();
        }

        if (!node.IsInherited)
        {
            return node.GetGroupPrivileges(groupIds);
        }

        // An inherited node whose parent is missing from the parent map or has no configuration
        // (such as a child of a root folder with no stored node) ends with no privileges.
        if (!parentNodeByNodeIds.TryGetValue(node.Id, out var parentId) || !nodesByNodeId.TryGetValue(parentId, out var parentNode))
        {
            return new HashSet<Guid>();
        }

        return GetEffectivePrivilegesForNode(parentNode, groupIds, nodesByNodeId, parentNodeByNodeIds);
    }

    /// <summary>
    /// Finds the configuration that currently decides privileges for the given project: the
    /// project's own configuration if it is not inherited, or else that of its nearest
    /// non-inherited ancestor.
    /// </summary>
    public NodeSecurityConfiguration ResolveCurrentEffectiveSecurityConfigurationForNode(Guid clonedProjectId)
    {
        //When the project is cloned, we need to calculate what is currently the effective parent id for nodes cloned after the project.
        var parentNodeIdByNodeIdFolders = _projectFoldersRepository.GetForRead().Folders.ToDictionaryWithCapacity(k => k.Id, v => v.ParentId);
        var parentNodeIdByNodeIdProjects = _projectScheduleQueryDomainService.GetProjectMetaDataById().Values.ToDictionaryWithCapacity(k=> k.Id, v=> v.FolderId);

        var parentNodeIdByNodeId = new Dictionary<Guid, Guid>(parentNodeIdByNodeIdFolders);
        // Project-to-folder entries are added to the folder-to-parent entries, so a single map
        // covers both kinds of node.
        parentNodeIdByNodeId.AddRange(parentNodeIdByNodeIdProjects);
        var nodeSecurityConfigurationById = _nodeSecurityConfigurationRepository.GetForRead().SecurityConfigurations.ToDictionaryWithCapacity(k => k.Id, v => v);

        //The parent of the newly cloned node is guaranteed to exist since we check if project can be cloned earlier
        var effectiveParentIdForClonedProject = GetEffectiveParentId(clonedProjectId, parentNodeIdByNodeId, nodeSecurityConfigurationById);

        //In case the parent folder of the cloned project is the root folder, the node configuration is not an actual stored node configuration.
        if (effectiveParentIdForClonedProject == null)
        {
            return new NodeSecurityConfiguration(clonedProjectId, true, false);
        }

        // A non-null id always came from a successful lookup in this same dictionary, so this
        // fallback is not reached by the walk itself.
        if (!nodeSecurityConfigurationById.ContainsKey(effectiveParentIdForClonedProject.Value))
        {
            return new NodeSecurityConfiguration(clonedProjectId, true, false);
        }
        return nodeSecurityConfigurationById[effectiveParentIdForClonedProject.Value];
    }

    /// <summary>
    /// Starts at id itself and returns the first id on the way up whose configuration is not
    /// inherited. For example, with P inherited, F inherited and G not inherited, it returns G. If
    /// any node on the chain has no configuration, it returns null.
    /// </summary>
    public Guid? GetEffectiveParentId(Guid id, Dictionary<Guid, Guid> parentNodeIdByNodeId, Dictionary<Guid, NodeSecurityConfiguration> securityConfigurationsById)
    {
        //returns null if parent node is the root folder.
        if (!securityConfigurationsById.TryGetValue(id, out var securityConfig) ) //no parentNode available
        {
            return null;
        }

        if (!securityConfig.IsInherited)
        {
            return id;
        }

        // The indexer throws if an inherited node has no entry in the parent map.
        return GetEffectiveParentId(parentNodeIdByNodeId[id], parentNodeIdByNodeId, securityConfigurationsById);
    }

    /// <summary>
    /// Wraps every project from the schedule query in a ProjectAccessMetadata, keyed by project id;
    /// ToDictionary throws on duplicate ids.
    /// </summary>
    public IDictionary<Guid, IProjectAccessMetadata> GetAllProjectAccessMetadata()
        => _projectScheduleQueryDomainService.GetAllProjects()
            .ToDictionary(k => k.Id, v => (IProjectAccessMetadata)new ProjectAccessMetadata(v));

    /// <summary>
    /// Produces one DTO per configured node, in the dictionary's enumeration order, each holding
    /// the privileges the given groups effectively have on that node.
    /// </summary>
    public UserPrivilegesDto[] GetAllUserPrivilegesForGroups(
        Guid[] usersGroups,
        IDictionary<Guid, NodeSecurityConfiguration> securityConfigurationsById,
        Dictionary<Guid, Guid> parentNodeIdsByNodeId)
    {
        var userEffectivePrivileges = new List<UserPrivilegesDto>(securityConfigurationsById.Count);

        //Cascade the permissions down from root
        foreach (var kvp in securityConfigurationsById)
        {
            var privileges = GetEffectivePrivilegesForNode(kvp.Value, usersGroups, securityConfigurationsById, parentNodeIdsByNodeId);
            userEffectivePrivileges.Add(new UserPrivilegesDto(kvp.Key, privileges));
        }
        return userEffectivePrivileges.ToArray();
    }

    /// <summary>
    /// Combines folder-to-parent and project-to-folder links into one child-to-parent map, which
    /// the inheritance walks use.
    /// </summary>
    public Dictionary<Guid, Guid> GetParentNodeIdsByNodeId()
    {
        var folders = _projectFoldersRepository.GetForRead().Folders;
        var projects = _projectScheduleQueryDomainService.GetProjectMetaDataById().Values.ToArray();
        // The capacity is preset to the total number of folders and projects, since each adds
        // exactly one entry.
        var parentByClonedIds = new Dictionary<Guid, Guid>(folders.Count + projects.Length);

        foreach (var f in folders)
        {
            // Dictionary.Add throws on a duplicate key, so an id used by two folders, or by both a
            // folder and a project, stops the whole map from being built.
            parentByClonedIds.Add(f.Id, f.ParentId);
        }

        foreach (var p in projects)
        {
            parentByClonedIds.Add(p.Id, p.FolderId);
        }

        return parentByClonedIds;
    }
}
