namespace Calretec.ExpertEstimation.Domain.Services.Security
{
    using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
    using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;

    using System;

    using ExpertEstimation.Security;

    /// <summary>
    /// Write side of security: switches server security on or off and manages users, groups,
    /// invitations and node privileges.
    /// </summary>
    public interface ISecurityConfigurationUpdateDomainService
    {
        void EnableServerSecurity();

        void DisableServerSecurity();

        /// <summary>
        /// Creates a new user that can be assigned to groups.
        /// </summary>
        /// <param name="username">The the friendly username of the new user to create.</param>
        void CreateUser(string username);

        /// <summary>
        /// Renames the specified user.
        /// </summary>
        /// <param name="userId">The the id of the user to rename.</param>
        /// <param name="newUsername">The new username of the user.</param>
        void RenameUser(Guid userId, string newUsername);

        /// <summary>
        /// Removes the specified user.
        /// </summary>
        /// <param name="userId">The the id of the user to remove.</param>
        void RemoveUser(Guid userId);

        /// <summary>
        /// Remove multiple users at once.
        /// </summary>
        /// <param name="userIds">The id of the users to remove.</param>
        void RemoveUsers(Guid[] userIds);

        /// <summary>
        /// Creates a login for an invitation code, using the given authentication id and
        /// authentication type.
        /// </summary>
        CreateLoginResponse CreateLoginWithInvitation(string authId, AuthenticationType authType, string invitationCode, string username);

        string GetInvitationCodeForUser(Guid userId);

        /// <summary>
        /// Creates a group together with its API key, which GetGroupByApiKey can later resolve.
        /// </summary>
        GroupDto CreateGroup(string groupName, string apiKey);

        GroupDto UpdateGroupApiKey(Guid groupId, string apiKey);

        /// <summary>
        /// Renames the specified group.
        /// </summary>
        /// <param name="groupId">The id of the group to rename.</param>
        /// <param name="newGroupName">The new group name.</param>
        void RenameGroup(Guid groupId, string newGroupName);

        /// <summary>
        /// Removes the specified group.
        /// </summary>
        /// <param name="groupId">The id of the group to remove.</param>
        void RemoveGroup(Guid groupId);

        /// <summary>
        /// Removes multiple groups at once.
        /// </summary>
        /// <param name="groupIds">The id of the groups to remove.</param>
        void RemoveGroups(Guid[] groupIds);

        /// <summary>
        /// Makes the specified list of users a member of the specified group.
        /// </summary>
        /// <param name="groupId">The id of the group.</param>
        /// <param name="selectedUserIds">The ids of the users to make a member of the specified group.</param>
        void SetGroupUsers(Guid groupId, Guid[] selectedUserIds);

        /// <summary>
        /// Sets the user's group memberships and administrator flag together, and returns group
        /// ids.
        /// </summary>
        Guid[] SetUserGroups(Guid userId, bool isAdministrator, Guid[] groupIds);

        /// <summary>
        /// Sets the privileges that the specified group have on the specified node.
        /// </summary>
        /// <param name="nodeId">The id of the node to assign privileges on.</param>
        /// <param name="groupId">The id of the group to assign the privileges to.</param>
        /// <param name="privilegeIds">The id of the privileges to assign.</param>
        PrivilegeDto[] SetNodeGroupPrivileges(Guid nodeId, Guid groupId, Guid[] privilegeIds);

        /// <summary>
        /// Turns inheritance of privileges from the parent node on or off for one node.
        /// </summary>
        void SetNodeIsInherited(Guid nodeId, bool isInherited);

        void RemoveGroupsFromNode(Guid nodeId, Guid[] groupIds);

        void AddGroupsToNode(Guid nodeId, Guid[] groupIds);

        /// <summary>
        /// Resets every security configuration, not just the one on a single node.
        /// </summary>
        void ResetAllSecurityConfigurations();

        /// <summary>
        /// Copies the effective privileges of the parent node onto this node and returns a success
        /// flag.
        /// </summary>
        bool CopyEffectiveParentPrivilegesToNode(Guid nodeId);

        /// <summary>
        /// Copies the groups of the donor node onto the node and returns a success flag.
        /// </summary>
        bool CloneGroups(Guid nodeId, Guid donorNodeId);

        /// <summary>
        /// Copies one donor group's privileges on the donor node to the target group on the target
        /// node.
        /// </summary>
        bool CloneGroupPrivilegesFromGroup(Guid nodeId, Guid groupId, Guid donorNodeId, Guid donorGroupId);

        /// <summary>
        /// Sets whether projects copied from others take their privileges along with them.
        /// </summary>
        void SetPrivilegeAssignmentOptions(bool inheritPrivilegesWhenCopyingProjects);
    }
}
