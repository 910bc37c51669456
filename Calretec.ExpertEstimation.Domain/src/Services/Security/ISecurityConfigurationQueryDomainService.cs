/*
 * Declares read-only security queries over users, groups, API keys, nodes and privileges. Most
 * take user, node, group or privilege ids and answer with response DTOs, id arrays, sets or
 * Guid-keyed dictionaries. GetAllUserPrivilegesForGroups takes maps as arguments, and their types
 * match what GetParentNodeIdsByNodeId and ResolveCurrentEffectiveSecurityConfigurationForNode
 * return, so callers can fetch those first and reuse them across calls.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Security
{
    using Domain.Entities.SecurityConfigurationAggregate;
    using Domain.Interfaces;
    using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
    using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;

    using System;
    using System.Collections.Generic;

    using WebServices.Messages.Security.NestedCollectionDtos;

    using ExpertEstimation.Security;

    public interface ISecurityConfigurationQueryDomainService
    {
        /// <summary>
        /// It answers for one user and project pair through a CanOpenProjectResponse rather than a
        /// bool.
        /// </summary>
        CanOpenProjectResponse CanOpenProject(Guid userId, Guid projectId);

        GetServerSecurityStateResponse GetServerSecurityState();

        NodePrivilegesInheritedResponse AreNodePrivilegesInherited(Guid nodeId);

        PrivilegeAtNodeResponse HasPrivilegeAtNode(Guid userId, Guid nodeId, Guid privilegeId);

        /// <summary>
        /// Looks the user up by authentication id and type, not by user id.
        /// </summary>
        IsUserAdministratorResponse IsUserAdministrator(string authId, AuthenticationType authType);

        NodeSecurityConfiguration ResolveCurrentEffectiveSecurityConfigurationForNode(Guid clonedProjectId);

        /// <summary>
        /// Returns all users.
        /// </summary>
        UserDto[] GetUsers();

        /// <summary>
        /// Returns all groups.
        /// </summary>
        GroupDto[] GetGroups();

        /// <summary>
        /// It returns plain strings, and GetGroupByApiKey takes one such string and returns a
        /// GroupDto.
        /// </summary>
        string[] GetAllApiKeys();

        UserDto[] GetUsersForGroup(Guid id);

        /// <summary>
        /// Like IsUserAdministrator, it looks a user up by authentication id and type, but it
        /// returns a LoginResponse rather than a UserDto.
        /// </summary>
        LoginResponse GetUserByLogin(string authenticationId, AuthenticationType authenticationType);

        GroupDto[] GetGroupsForUser(Guid id);

        /// <summary>
        /// Returns the set of privileges that the specified group have on the specified node.
        /// </summary>
        PrivilegeDto[] GetNodeGroupPrivileges(Guid nodeId, Guid groupId);

        /// <summary>
        /// Returns the set of privileges that the specified user have for the specified project.
        /// </summary>
        PrivilegeDto[] GetProjectUserPrivileges(Guid projectId, Guid userId);

        Guid[] GetProjectsAvailableToUser(Guid userId);

        /// <summary>
        /// The result is a HashSet, so the ids are unique and a membership check takes constant
        /// time on average.
        /// </summary>
        HashSet<Guid> GetNodesWithPrivilege(Guid userId, Guid targetPrivilegeId);

        IEnumerable<Guid> GetGroupIdsForNode(Guid nodeId);

        /// <summary>
        /// It maps each Guid key to a bool for the single privilege id passed in, whereas
        /// GetNodesWithPrivilege returns a set of ids instead of a map.
        /// </summary>
        Dictionary<Guid, bool> GetEffectivePrivilegeForAllNodes(Guid userId, Guid privilegeId);

        Dictionary<Guid, HashSet<Guid>> GetAllUserPrivilegesByContainerNodeId(Guid userId);

        /// <summary>
        /// Like GetAllUserPrivilegesByContainerNodeId, it maps Guid keys to sets of Guids for one
        /// user, and the two differ only in what their names say the key is.
        /// </summary>
        Dictionary<Guid, HashSet<Guid>> GetAllUserPrivilegesForNodes(Guid userId);

        ServerPrivilegeAssignmentOptionsResponse GetServerPrivilegeAssignmentOptions();

        /// <summary>
        /// The result is a nullable bool, so callers must treat null as a third state apart from
        /// true and false.
        /// </summary>
        bool? IsApiKeyValidationEnabled();

        GroupDto GetGroupByApiKey(string apiKey);

        /// <summary>
        /// The values are IProjectAccessMetadata keyed by Guid, and the second parameter names the
        /// endpoint privilege to check.
        /// </summary>
        IDictionary<Guid, IProjectAccessMetadata> GetProjectsAvailableToGroupMetadata(Guid groupId, Guid endPointPriviligeId); 

        IDictionary<Guid, IProjectAccessMetadata> GetAllProjectAccessMetadata();

        /// <summary>
        /// Both map parameters can be built before the call: the parent map has the type
        /// GetParentNodeIdsByNodeId returns, and the configurations hold NodeSecurityConfiguration
        /// values.
        /// </summary>
        UserPrivilegesDto[] GetAllUserPrivilegesForGroups(
            Guid[] usersGroups,
            IDictionary<Guid, NodeSecurityConfiguration> securityConfigurationsById, 
            Dictionary<Guid, Guid> parentNodeIdsByNodeId);

        Dictionary<Guid, Guid> GetParentNodeIdsByNodeId();
    }
}
